/*
 * Finds every BedWood block in a world's saved chunk data by reading the chunks from storage and
 * converting each match to a world position.
 */
namespace CraftingDead
{
    using System.Collections.Generic;
    using SolvoTix;

    public class CWorldFixer
    {

        public CWorldFixer(CWorld pWorld)
        {
            world = pWorld;
        }

        public List<CPosition3> FixBeds()
        {
            List<CPosition3> bedPositions = new List<CPosition3>();
            Dictionary<CPosition3, CSerializedChunk> savedChunks = CSingleton<CCraftingDead>.Instance.storage.GetSavedChunks(world.worldName, world.SupportBinnarySave);
            foreach (KeyValuePair<CPosition3, CSerializedChunk> pair in savedChunks)
            {
                CSerializedChunk chunk = pair.Value;
                int length = chunk.v.Count;
                // v and k are read at the same index, so k must be at least as long as v. Each
                // position is the chunk's dictionary key plus k at that index.
                for (int i = 0; i < length; i++)
                {
                    if (chunk.v[i].t == EBlockType.BedWood)
                    {
                        bedPositions.Add(pair.Key + chunk.k[i]);
                    }
                }
            }

            return bedPositions;
        }

        #region VariablesInternal
        private CWorld world;
        #endregion
    }
}
