/*
 * Builds the starting terrain as a coroutine that yields progress percentages. The terrain is
 * either a flat plain filled block by block or a square of columns around a center, handed to the
 * chunk generator taken from the chunk recycler. It also places four boundary colliders just
 * outside the world limits and scales editor helper objects to the editor map size. Start must run
 * before GenerateLevel, ComputeBorders or SetEditorHelpers, since it fetches the world.
 * SetChunkVisibility sets the radius that fixes how many dynamic columns are built.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SolvoTix;
namespace CraftingDead
{
    public class CLevelGenerator : CMonoBehaviour
    {
        public int chunksVisibility
        {
            get;
            private set;
        }

        public int lineChunksCount
        {
            // Columns per side of the square: a radius of 4 gives 9 per side and 81 in
            // totalChunksCount.
            get { return 2 * chunksVisibility + 1; }
        }

        public int totalChunksCount
        {
            get
            {
                int lineChunksCount = this.lineChunksCount;
                return lineChunksCount * lineChunksCount;
            }
        }

        public ETerrainType generatorType { get { return terrainType; } }

        [SerializeField]
        [Tooltip("Kostka oznacujici center editoru")]
        private GameObject editorHelpers;

        [SerializeField]
        [Tooltip("Collider")]
        private GameObject groundCollider;

        [SerializeField]
        [Tooltip("Collider")]
        private BoxCollider northCollider;
        [SerializeField]
        [Tooltip("Collider")]
        private BoxCollider southCollider;
        [SerializeField]
        [Tooltip("Collider")]
        private BoxCollider eastCollider;
        [SerializeField]
        [Tooltip("Collider")]
        private BoxCollider westCollider;

        [SerializeField]
        [Tooltip("Typ generovaneho sveta")]
        private ETerrainType terrainType = ETerrainType.Dynamic;

        private CWorld world;
        private CChunkGenerator chunkGenerator;

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        private void Start()
        {
            CInGameController controller = CSingleton<CInGameController>.Instance;
            world = controller.world;

            // Read once here, so later changes the recycler makes to its ActualChunkGenerator are
            // not seen by this class.
            chunkGenerator = controller.chunkRecycler.ActualChunkGenerator;

            // Editor modes always build a plain world, overriding the serialized terrainType.
            if((world.gameMode == CCraftingDead.EGameMode.EditorPoi ||
                world.gameMode == CCraftingDead.EGameMode.EditorMap))
            {
                terrainType = ETerrainType.Plain;
            }
        }

        public void SetChunkVisibility(int pChunksVisibility)
        {
            chunksVisibility = pChunksVisibility;
        }

        public void ComputeBorders()
        {
            Vector3 position;
            Vector3 size;

            // Each wall keeps its inspector values for the other center and size components; only
            // the coordinate across the wall and the length along it change.
            position = northCollider.center;
            size = northCollider.size;
            // The north wall sits one chunkSize past the max z. With a max of 100 and a chunkSize
            // of 16 it is at 116, and the south wall mirrors it at -117.
            position.z = world.MaxWorldSizeBlocks.z + world.chunkSize;
            northCollider.center = position;
            // The wall is twice the world size in blocks along its length.
            size.x = world.WorldSizeBlocks.x * 2;
            northCollider.size = size;

            position = southCollider.center;
            size = southCollider.size;
            position.z = -world.MaxWorldSizeBlocks.z - world.chunkSize - 1;
            southCollider.center = position;
            size.x = world.WorldSizeBlocks.x * 2;
            southCollider.size = size;

            position = eastCollider.center;
            size = eastCollider.size;
            position.x = world.MaxWorldSizeBlocks.x + world.chunkSize;
            eastCollider.center = position;
            size.z = world.WorldSizeBlocks.z * 2;
            eastCollider.size = size;

            position = westCollider.center;
            size = westCollider.size;
            position.x = -world.MaxWorldSizeBlocks.x - world.chunkSize - 1;
            westCollider.center = position;
            size.z = world.WorldSizeBlocks.z * 2;
            westCollider.size = size;
        }

        public void SetEditorHelpers()
        {
            if(world.gameMode == CCraftingDead.EGameMode.EditorPoi ||
                world.gameMode == CCraftingDead.EGameMode.EditorMap)
            {
                if(!CScriptableSingleton<CConfigDebug>.Instance.noEditorModeHelpers)
                {
                    editorHelpers.SetActive(true);
                    // Placed at EditorMapSize.y - 1, the height where GeneratePlainVerticalChunks
                    // puts the top block for an editor map.
                    editorHelpers.transform.position = new Vector3(0,
                        world.EditorMapSize.y - 1,
                        0);

                    // Evaluates to 0.2, so an EditorMapSize.x of 50 scales the x helper to 10.
                    float singleTileMultiplier = 10.0f / 50;

                    float sizeX = world.EditorMapSize.x * singleTileMultiplier;
                    float sizeZ = world.EditorMapSize.z * singleTileMultiplier;

                    // Children at index 1 and 2 must exist; they are stretched along x and along z
                    // respectively and stay thin on the other axis.
                    editorHelpers.transform.GetChild(1).localScale = new Vector3(sizeX,
                        0.6f,
                        0.005f);

                    editorHelpers.transform.GetChild(2).localScale = new Vector3(0.005f,
                        0.6f,
                        sizeZ);
                }

                if(world.gameMode == CCraftingDead.EGameMode.EditorMap)
                {
                    // 2 * size + 1 counts the blocks from -size to size inclusive, so a size of 50
                    // gives a scale of 10.1.
                    groundCollider.transform.localScale = new Vector3((world.EditorMapSize.x * 2 + 1) / 10f, 1, (world.EditorMapSize.z * 2 + 1) / 10f);
                }
            }
        }


        public IEnumerator GenerateLevel(int x, int z, ESource pSource)
        {
            IEnumerator generation = null;

            // In EditorMap the plain uses the editor map size and blocks; any other plain uses the
            // configured plain size and the default blocks.
            switch(terrainType)
            {
                case ETerrainType.Plain:
                    if(world.gameMode ==
                        CCraftingDead.EGameMode.EditorMap)
                    {
                        generation = GeneratePlainBlocks(true, world.EditorInsideBlock, world.EditorTopBlock);
                    }
                    else
                    {
                        generation = GeneratePlainBlocks();
                    }
                    break;

                case ETerrainType.Dynamic:
                    generation = GenerateDynamicInitialChunks(x, z, pSource);
                    break;
            }

            // Each yielded value is a progress percentage passed through from the chosen
            // generator. Any terrain type not handled in the switch leaves generation null.
            while (generation.MoveNext())
            {
                yield return generation.Current;
            }
        }

		private IEnumerator GenerateDynamicInitialChunks(int centerX, int centerZ, ESource pSource)
        {
            int chunksToMove = lineChunksCount;
            // The chunk count is divided by 100 so that index / totalChunksF is a percentage: with
            // 81 columns this is 0.81, and the last column yields 100.
            float totalChunksF = (chunksToMove * chunksToMove) / 100f;

            int index = 0;
            int limit = CChunk.smallSize * chunksVisibility;
            // Snapping the center to its chunk keeps every column origin on a chunk boundary.
            CPosition3 nearestChunk = CWorld.GetClosestChunkPosition(centerX, 0, centerZ);

            int minX = -limit + nearestChunk.x;
            int maxX = limit + nearestChunk.x;

            int minZ = -limit + nearestChunk.z;
            int maxZ = limit + nearestChunk.z;

            // Inclusive bounds from center - limit to center + limit, in steps of smallSize, visit
            // lineChunksCount columns per axis.
            for(int x = minX; x <= maxX; x += CChunk.smallSize)
            {
                for(int z = minZ; z <= maxZ; z += CChunk.smallSize)
                {
                    chunkGenerator.GenerateVerticalChunks(x, z, pSource);
                    yield return ++index / totalChunksF;
                }
            }
        }

        private IEnumerator GeneratePlainBlocks(bool pCustomSize = false,
            EBlockType pInsideBlock = EBlockType.Ground,
            EBlockType pTopBlock = EBlockType.Grass)
        {
            int cPlainWorldSizeX;
            int cPlainWorldSizeZ;
            int groundHeight;
            if(pCustomSize)
            {
                cPlainWorldSizeX = world.EditorMapSize.x;
                cPlainWorldSizeZ = world.EditorMapSize.z;
                groundHeight = world.EditorMapSize.y;
            }
            else
            {
                cPlainWorldSizeX = CConfigTerrain.C_PLAIN_WORLD_SIZE;
                cPlainWorldSizeZ = CConfigTerrain.C_PLAIN_WORLD_SIZE;
                groundHeight = 1;
            }

            // Estimated column count for progress: a size of 50 gives ceil(5) * 2 = 10, squared to
            // 100, divided by 100 to 1, so each column adds one to the yielded value.
            float totalChunksF = Mathf.Ceil(cPlainWorldSizeX / 10.0f) * 2;
            totalChunksF *= totalChunksF;
            totalChunksF /= 100f;

            int index = 0;
            // The loops cover every chunk column that overlaps -size to size on x and z.
            CPosition3 firstChunkPos = CWorld.GetClosestChunkPosition(-cPlainWorldSizeX, 0, -cPlainWorldSizeZ);
            CPosition3 lastChunkPos = CWorld.GetClosestChunkPosition(cPlainWorldSizeX, 0, cPlainWorldSizeZ);
            for(int x = firstChunkPos.x; x <= lastChunkPos.x; x += CChunk.smallSize)
            {
                for(int z = firstChunkPos.z; z <= lastChunkPos.z; z += CChunk.smallSize)
                {
                    GeneratePlainVerticalChunks(x, z, groundHeight, pCustomSize, pInsideBlock, pTopBlock);
                    yield return ++index / totalChunksF;
                }
            }

        }

        public void GeneratePlainVerticalChunks(int pChunkPosX, int pChunkPosZ, int pHeight,
            bool pCustomSize = false,
            EBlockType pInsideBlock = EBlockType.Ground,
            EBlockType pTopBlock = EBlockType.Grass)
        {
            CBitField64 chunkSubchunks;
            // The column key is the block position divided by smallSize. A nonzero subchunk
            // bitfield means saved data exists, so the column is loaded from storage and nothing
            // is generated.
            if(world.allProcessedChunks2D.TryGetValue(
                new CPosition2(pChunkPosX / CChunk.smallSize, pChunkPosZ / CChunk.smallSize), out chunkSubchunks) && (ulong)chunkSubchunks > 0)
            {
                CSingleton<CCraftingDead>.Instance.storage.LoadVerticalChunks(pChunkPosX, pChunkPosZ, chunkSubchunks,
                    world,
                    ESource.InitWorldGenerator,
                    world.SupportBinnarySave,
                    !world.EditorLoadMap);
                return;
            }

            int cPlainWorldSizeX;
            int cPlainWorldSizeZ;
            if(pCustomSize)
            {
                cPlainWorldSizeX = world.EditorMapSize.x;
                cPlainWorldSizeZ = world.EditorMapSize.z;
            }
            else
            {
                cPlainWorldSizeX = CConfigTerrain.C_PLAIN_WORLD_SIZE;
                cPlainWorldSizeZ = CConfigTerrain.C_PLAIN_WORLD_SIZE;
            }
                
            // Clamps the chunk's block span to the plain. The min is the larger of the chunk start
            // and -size, and the exclusive max is at most size + 1, so blocks -size to size are
            // filled. With a size of 20 and a smallSize of 16, the chunk at -32 fills x from -20
            // to -17.
            int minBlockX = pChunkPosX >= -cPlainWorldSizeX ? pChunkPosX : -cPlainWorldSizeX;
            int minBlockZ = pChunkPosZ >= -cPlainWorldSizeZ ? pChunkPosZ : -cPlainWorldSizeZ;
            int maxBlockX = Mathf.Min(pChunkPosX + CChunk.smallSize, cPlainWorldSizeX + 1);
            int maxBlockZ = Mathf.Min(pChunkPosZ + CChunk.smallSize, cPlainWorldSizeZ + 1);

            // The fill goes below the decremented height and the top block sits at it: a height of
            // 3 fills y 0 and 1 and tops y 2, while a height of 1 places only the top block at y
            // 0.
            pHeight--;

            for(int x = minBlockX; x < maxBlockX; x++)
            {
                for(int z = minBlockZ; z < maxBlockZ; z++)
                {
                    for (int y = 0; y < pHeight; y++)
                    {
                        world.CreateBlock(pInsideBlock, x, y, z, 
                            SDirectionInfo.defaultDirection, ESource.InitWorldGenerator);
                    }
                    world.CreateBlock(pTopBlock, x, pHeight, z,
                        SDirectionInfo.defaultDirection, ESource.InitWorldGenerator);
                }
            }

            // Marks every chunk currently in the world as processed, not only those in this
            // column.
            foreach (KeyValuePair<CPosition3, CChunk> keyValuePair in world.currentChunks)
            {
                keyValuePair.Value.processed = true;
            }
        }
    }
}
