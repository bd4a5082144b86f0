/*
 * Grows a tree of trunk and leaf blocks from a base position. GenerateRandomTree draws a size from
 * the weighted treeTypes table and picks block types for the biome. GenerateTree then gathers
 * every trunk and leaf cell into two reused lists before creating anything. Blocks are placed only
 * when every gathered cell was empty, so a tree that would hit an existing block leaves the world
 * untouched. The lists are cleared at the start of each GenerateTree, so one instance builds one
 * tree at a time.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CTreeGenerator
    {
        //Cache
        private CWorld world;

        /// <summary>
        /// Small trees take 0.6 of draws, medium 0.25 and large the remaining 0.15.
        /// </summary>
        private const float smallTreeProbability = 0.6f;
        private const float mediumTreeProbability = 0.25f;
        // Subarray
        private List<CPosition3> leafs;
        private List<CPosition3> woods;

        /// <summary>
        /// Only Field and Tundra have entries; for any other biome GenerateRandomTree logs a
        /// warning and builds nothing.
        /// </summary>
        public static readonly Dictionary<EBiomeType, EBlockType[]> leafBlocks =
            new Dictionary<EBiomeType, EBlockType[]>
            {
                {
                    EBiomeType.Field,
                    new EBlockType[] { EBlockType.Leafs1, EBlockType.Leafs2, EBlockType.Leafs3 }
                },
                {
                    EBiomeType.Tundra,
                    new EBlockType[] { EBlockType.SnowLeaf, EBlockType.SnowLeaf2 }
                }
            };

        public static readonly Dictionary<EBiomeType, EBlockType[]> logBlocks =
            new Dictionary<EBiomeType, EBlockType[]>
            {
                {
                    EBiomeType.Field,
                    new EBlockType[] { EBlockType.Oak, EBlockType.BigOak, EBlockType.Birch, EBlockType.TreeJungle,
                    EBlockType.Spruce }
                },
                {
                    EBiomeType.Tundra,
                    new EBlockType[] { EBlockType.Birch, EBlockType.Spruce }
                }
            };

        /// <summary>
        /// Item1 is the trunk height and Item2 how much the leaf layer radius shrinks per layer, as
        /// passed to GenerateTree.
        /// </summary>
        public static readonly Tuple<int, int>[] treeTypes = {
            new Tuple<int, int>(1, 1), new Tuple<int, int>(2, 1), new Tuple<int, int>(3, 1), new Tuple<int, int>(4, 1),
            new Tuple<int, int>(4, 2), new Tuple<int, int>(5, 1), new Tuple<int, int>(5, 2), new Tuple<int, int>(6, 1),
            new Tuple<int, int>(6, 2), new Tuple<int, int>(7, 1), new Tuple<int, int>(7, 2), new Tuple<int, int>(8, 1),
            new Tuple<int, int>(8, 2), new Tuple<int, int>(9, 1), new Tuple<int, int>(9, 2), new Tuple<int, int>(10, 1),
            new Tuple<int, int>(10, 2), new Tuple<int, int>(11, 1), new Tuple<int, int>(11, 2), new Tuple<int, int>(12, 1),
            new Tuple<int, int>(12, 2)
        };

        //Constructor
        public CTreeGenerator(CWorld pWorld)
        {
            world = pWorld;

            leafs = new List<CPosition3>(32);
            woods = new List<CPosition3>(32);
        }

        //Methods
        private Tuple<int, int> GetTreeType()
        {
            // One draw for both branches, so the medium chance is 0.25.
            float random = UnityEngine.Random.value;
            if(random <= smallTreeProbability)
            {
                // The int overload excludes the upper bound, so this picks indices 0 to 4, with
                // trunk heights 1 to 4.
                return treeTypes[UnityEngine.Random.Range(0, 5)];
            }
            else if(random <= (smallTreeProbability + mediumTreeProbability))
            {
                // Indices 5 to 7, with trunk heights 5 and 6.
                return treeTypes[UnityEngine.Random.Range(5, 8)];
            }
            else
            {
                // Large trees come from the whole tail, indices 8 to the last.
                return treeTypes[UnityEngine.Random.Range(8, treeTypes.Length)];
            }
        }

        public void GenerateRandomTree(int x, int y, int z, EBiomeType pBiome)
        {
            // The debug config can switch tree generation off entirely.
            if(CScriptableSingleton<CConfigDebug>.Instance.noGenerateTrees)
            {
                return;
            }

            Tuple<int,int> treeType = GetTreeType();

            EBlockType[] leafTypes;

            bool hasLeafTypes = leafBlocks.TryGetValue(pBiome, out leafTypes);
            EBlockType[] trunkTypes;

            // Both tables must hold the biome; the earlier leaf lookup result is checked here too.
            if(!logBlocks.TryGetValue(pBiome, out trunkTypes) || !hasLeafTypes)
            {
                CDebug.LogWarning("Neni zadefinovany typ listi pro generovany biom");
                return;
            }

            GenerateTree(x, y, z, treeType.Item1, treeType.Item2, trunkTypes.RandomValue(), leafTypes.RandomValue());
        }

        public void GenerateTree(int x, int y, int z, int pTrunkHeight, int pLeafsDifHeight, EBlockType pTrunkType,
            EBlockType pLeafsType)
        {
            woods.Clear();
            leafs.Clear();

            // trunkTop is an absolute Y. The loop leaves y one above the top of the trunk.
            int trunkTop = y + pTrunkHeight;

            bool creatable = true;

            //pridani kmenu do listu
            while(y < trunkTop)
            {
                creatable &= AddToListIfBlockNotExist(x, y++, z, woods);
            }

            // The crown radius is the trunk height less 0 to 3, never below 1.
            int edgeSize = pTrunkHeight - UnityEngine.Random.Range(0, 4);
            if(edgeSize < 1)
            {
                edgeSize = 1;
            }

            if(pTrunkHeight > 2)
            {
                // Trunks taller than 2 get a sparse skirt on the trunk's top level, each cell with
                // a 1 in 4 chance.
                y -= 1;
                for(int i = -edgeSize; i <= edgeSize; i++)
                {
                    if(UnityEngine.Random.Range(0, 4) == 0)
                    {
                        creatable &= AddToListIfBlockNotExist(x, y, z + i, leafs);
                    }
                }
                // Rows shrink by one per step outward, so the skirt has the same diamond outline
                // as the layers above it.
                int pixelizationSize = edgeSize - 1;
                for(int i = 1; i <= edgeSize; i++)
                {
                    for(int j = -pixelizationSize; j <= pixelizationSize; j++)
                    {
                        if(UnityEngine.Random.Range(0, 4) == 0)
                        {
                            creatable &= AddToListIfBlockNotExist(x + i, y, z + j, leafs);
                        }
                        if(UnityEngine.Random.Range(0, 4) == 0)
                        {
                            creatable &= AddToListIfBlockNotExist(x + i, y, z - j, leafs);
                        }
                        if(UnityEngine.Random.Range(0, 4) == 0)
                        {
                            creatable &= AddToListIfBlockNotExist(x - i, y, z + j, leafs);
                        }
                        if(UnityEngine.Random.Range(0, 4) == 0)
                        {
                            creatable &= AddToListIfBlockNotExist(x - i, y, z - j, leafs);
                        }
                    }

                    pixelizationSize--;
                }
                ++y;
            }

            // Each layer is a diamond of Manhattan radius edgeSize, one block above the last, and
            // the radius drops by pLeafsDifHeight per layer. An edgeSize of 5 with a step of 2
            // gives radii 5, 3 and 1, and then a single leaf caps the top.
            for(;edgeSize > 0; edgeSize -= pLeafsDifHeight)
            {
                for(int i = -edgeSize; i <= edgeSize; i++)
                {
                    creatable &= AddToListIfBlockNotExist(x, y, z + i, leafs);
                }

                int pixelizationSize = edgeSize - 1;

                for(int i = 1; i <= edgeSize; i++)
                {
                    for(int j = -pixelizationSize; j <= pixelizationSize; j++)
                    {
                        // Looping j over both signs while also using z - j reaches each off-axis
                        // cell twice, so leafs can hold the same cell more than once.
                        creatable &= AddToListIfBlockNotExist(x + i, y, z + j, leafs);
                        creatable &= AddToListIfBlockNotExist(x + i, y, z - j, leafs);
                        creatable &= AddToListIfBlockNotExist(x - i, y, z + j, leafs);
                        creatable &= AddToListIfBlockNotExist(x - i, y, z - j, leafs);
                    }

                    // One random cell per row, at distance edgeSize + 1, roughens the edge of the
                    // diamond.
                    switch(UnityEngine.Random.Range(0, 4))
                    {
                        case 0:
                            creatable &= AddToListIfBlockNotExist(x + i, y, z + edgeSize - i + 1, leafs);
                            break;

                        case 1:
                            creatable &= AddToListIfBlockNotExist(x - i, y, z + edgeSize - i + 1, leafs);
                            break;

                        case 2:
                            creatable &= AddToListIfBlockNotExist(x + i, y, z - edgeSize + i - 1, leafs);
                            break;

                        case 3:
                            creatable &= AddToListIfBlockNotExist(x - i, y, z - edgeSize + i - 1, leafs);
                            break;
                    }

                    pixelizationSize--;
                }

                ++y;
            }

            creatable &= AddToListIfBlockNotExist(x, y, z,
                    leafs);


            // & on bools does not short-circuit, so every check runs and both lists keep filling
            // after a failure; blocks are created only if no check failed.
            if(creatable)
            {
                for(int i = 0; i < woods.Count; i++)
                {
                    CPosition3 position = woods[i];
                    world.CreateBlock(pTrunkType,
                        position.x, position.y, position.z,
                        SDirectionInfo.defaultDirection, ESource.TreeGenerator);
                }
                for(int i = 0; i < leafs.Count; i++)
                {
                    CPosition3 position = leafs[i];
                    world.CreateBlock(pLeafsType,
                        position.x, position.y, position.z,
                        SDirectionInfo.defaultDirection, ESource.TreeGenerator);
                }
            }
        }

        private bool AddToListIfBlockNotExist(int pX, int pY, int pZ, List<CPosition3> pList)
        {
            CPosition3 position = new CPosition3(pX, pY, pZ);

            // Only cells with no block at check time are added. This tree's own cells are not
            // created yet, so they never block each other.
            if(world.GetBlock(position, true) == null)
            {
                pList.Add(position);

                return true;
            }

            return false;
        }
    }
}
