/*
 * Turns a block column (x, z) into an integer terrain height, using simplex noise plus a diagonal
 * sine wave scaled into the min–max range given at construction.
 */
using System;

namespace CraftingDead
{
    public class CDynamicTerrainGenerator
    {
        private const float SIMPLEX_SCALE = 0.0025f;
        private const float SIN_SCALE = 0.008f;

        private readonly int minHeight;

        private readonly int heightDifference;

        public int Seed
        {
            get { return SimplexNoise.Seed; }
            set { SimplexNoise.Seed = value; }
        }

        public CDynamicTerrainGenerator(int pMinHeight, int pMaxHeight, int pSeed = 0)
        {
            minHeight = pMinHeight;
            heightDifference = pMaxHeight - pMinHeight;
            Seed = pSeed;
        }

        public int GetRandomHeight(int pX, int pZ)
        {
            float valueX = Math.Abs(pX * SIMPLEX_SCALE);
            float valueZ = Math.Abs(pZ * SIMPLEX_SCALE);

            // A sum of 2 lands halfway: with a min of 10 and a max of 50, 2 / 4 * 40 + 10 = 30.
            float result = SimplexNoise.Generate(valueX, valueZ) + (float)Math.Sin((pX + pZ) * SIN_SCALE) + 2;

            return (int)(result / 4 * heightDifference + minHeight);
        }
    }
}
