/*
 * Keeps a pool of reusable chunks and, while enabled, watches the player's chunk column. When the
 * player crosses into a new column on x or z, or the visibility radius changes, chunks beyond the
 * radius plus one ring go back to the pool and each column in the near-positions pattern is
 * generated again. ReceiveNewChunk hands out pooled chunks and registers them in the world's chunk
 * map. SetChunkVisibility must run before the first rebuild, because CreateNewChunks reads the
 * nearPositions it fills. OnDynamicWorldGenerated sets the starting column and then enables the
 * component.
 */
using SolvoTix;
using System.Collections.Generic;
using UnityEngine;
namespace CraftingDead
{
    public class CChunkRecycler : CMonoBehaviour
    {
        /// <summary>
        /// Radius in chunks around the player's column; SetChunkVisibility keeps it in step with
        /// lastVisibleChunkPos and nearPositions.
        /// </summary>
        public int chunksVisibility
        {
            get;
            private set;
        }

        private Transform playerTransform;
        private CWorld world;
        /// <summary>
        /// Chunks ready for reuse; ReceiveNewChunk takes from here first and creates a new chunk
        /// only when it is empty.
        /// </summary>
        private Queue<CChunk> chunksQueue;
        /// <summary>
        /// Scratch list shared by both removal methods and cleared after each use, so it carries
        /// nothing between calls.
        /// </summary>
        private List<CChunk> chunksToRemove;
        private CPosition3 oldChunkPosition;
        private int lastVisibleChunkPos;
        private bool chunksVisibilityChanged;
        private CPosition2[] nearPositions;

        private CBiomeController biomeController;

        public CChunkGenerator ActualChunkGenerator
        {
            get;
            private set;
        }

        public int UnusedChunks
        {
            get { return chunksQueue.Count; }
        }

        private void Awake()
        {
            CInGameController controller = CSingleton<CInGameController>.Instance;
            world = controller.world;
            playerTransform = controller.playerTransform;

            chunksQueue = new Queue<CChunk>();
            biomeController = new CBiomeController();

            chunksToRemove = new List<CChunk>();

            // The debug config can pin one biome type; otherwise the configured initial type
            // limits the biome controller.
            EBiomeType limitOnBiomeType = CScriptableSingleton<CConfigDebug>.Instance.biome.enabled
                ? CScriptableSingleton<CConfigDebug>.Instance.biome.type
                : CConfigTerrain.INITIAL_BIOME_TYPE;

            ActualChunkGenerator = biomeController.Init(CConfigTerrain.MINIMAL_CHUNKS_BIOME, CConfigTerrain.MINIMAL_BIOME_SIZE, limitOnBiomeType, CConfigTerrain.CHANCE_TO_BIOTOP_CHANGE);

            CAssert.AutoCheck(this);
        }

        public void PreinstantiateChunks(int pChunksCount)
        {
            for(int i = 0; i < pChunksCount; i++)
            {
                chunksQueue.Enqueue(world.CreateNewChunk());
            }
        }

        public void SetChunkVisibility(int pChunksVisibility)
        {
            chunksVisibility = pChunksVisibility;
            // The removal distance in blocks keeps one extra ring of chunks beyond the radius.
            // With a radius of 4 and a smallSize of 16 it is 80, so a chunk 80 blocks away stays
            // and one 96 away is removed.
            lastVisibleChunkPos = (pChunksVisibility + 1) * CChunk.smallSize;
            chunksVisibilityChanged = true;
            // Offsets are in chunk units around zero; CreateNewChunks skips the entry at index 0.
            nearPositions = CUtility.GetNearPositionsToRange(CPosition2.zero, chunksVisibility);
        }

        public void OnDynamicWorldGenerated()
        {
            Vector3 playerPosition = playerTransform.position;
            // Starting from the player's current column keeps the first Update from rebuilding
            // unless the visibility changed.
            oldChunkPosition = CWorld.GetClosestChunkPosition(new CPosition3((int)playerPosition.x,
                (int)playerPosition.y,
                (int)playerPosition.z));
            PreinstantiateChunks(20);
            // Update runs only once the component is enabled, so chunk tracking starts here.
            enabled = true;
        }

        public CChunk ReceiveNewChunk(CPosition3 pPosition)
        {
            CChunk newChunk;

            // Bounds are inclusive block coordinates; a position outside them returns null and
            // takes nothing from the pool.
            if((pPosition.x < world.MinWorldSizeBlocks.x || pPosition.x > world.MaxWorldSizeBlocks.x) ||
                (pPosition.y < world.MinWorldSizeBlocks.y || pPosition.y > world.MaxWorldSizeBlocks.y) ||
                (pPosition.z < world.MinWorldSizeBlocks.z || pPosition.z > world.MaxWorldSizeBlocks.z))
            {
                return null;
            }

            if(chunksQueue.Count > 0)
            {
                newChunk = chunksQueue.Dequeue();
            }
            else
            {
                newChunk = world.CreateNewChunk();
            }

            // Init gets the block position, and the map key below is that position divided by
            // chunkSize: (32, 0, -16) with a chunkSize of 16 becomes (2, 0, -1).
            newChunk.Init(pPosition);

            pPosition.x /= world.chunkSize;
            pPosition.y /= world.chunkSize;
            pPosition.z /= world.chunkSize;
            world.currentChunks.Add(pPosition, newChunk);

            return newChunk;
        }

        private void Update()
        {
            CPosition3 newChunkPosition = CWorld.GetClosestChunkPosition(playerTransform.position);

            // y is not compared, so vertical movement alone never triggers a rebuild.
            if(newChunkPosition.x != oldChunkPosition.x || newChunkPosition.z != oldChunkPosition.z ||
                chunksVisibilityChanged)
            {
                chunksVisibilityChanged = false;
                oldChunkPosition = newChunkPosition;
                // Removing first lets freed chunks return to the pool before new columns are
                // generated.
                RemoveOldChunks(newChunkPosition);
                CreateNewChunks(newChunkPosition);
            }
        }

        private void RemoveOldChunks(CPosition3 pChunkPosition)
        {
            CPosition2 removedColumn = CPosition2.zero;

            foreach (KeyValuePair<CPosition3, CChunk> keyValuePair in world.currentChunks)
            {
                CPosition3 chunkPosition = keyValuePair.Value.position;

                // Distances are in blocks from the player's chunk position, against the threshold
                // set by SetChunkVisibility.
                if(chunkPosition.x - pChunkPosition.x > lastVisibleChunkPos ||
                    chunkPosition.x - pChunkPosition.x < -lastVisibleChunkPos ||
                    chunkPosition.z - pChunkPosition.z > lastVisibleChunkPos ||
                    chunkPosition.z - pChunkPosition.z < -lastVisibleChunkPos)
                {
                    CChunk chunk = world.GetChunkByChunkPosition(chunkPosition);
                    if(!chunk)
                    {
                        continue;
                    }

                    chunksToRemove.Add(chunk);
                    // The column key is the block position divided by smallSize. It is dropped
                    // from currentProcessedChunks2D even if RecycleChunk later declines the chunk.
                    removedColumn.x = chunkPosition.x / CChunk.smallSize;
                    removedColumn.y = chunkPosition.z / CChunk.smallSize;

                    world.currentProcessedChunks2D.Remove(removedColumn);
                }
            }

            // Recycling after the loop keeps world.RemoveChunk from running while currentChunks is
            // being enumerated.
            for(int i = 0, iMax = chunksToRemove.Count; i < iMax; i++)
            {
                RecycleChunk(chunksToRemove[i]);
            }

            chunksToRemove.Clear();
        }

        public void RecycleAllChunks()
        {
            chunksToRemove.Clear();
            foreach (KeyValuePair<CPosition3, CChunk> keyValuePair in world.currentChunks)
            {
                chunksToRemove.Add(keyValuePair.Value);
            }

            for(int i = 0, iMax = chunksToRemove.Count; i < iMax; i++)
            {
                RecycleChunk(chunksToRemove[i]);
            }

            chunksToRemove.Clear();
        }

        public void RecycleChunk(CChunk chunk)
        {
            // Chunks still loading, or with a pending or running save, are left in the world and
            // not pooled.
            if(chunk.needsToLoad || chunk.saveState == CChunk.SaveState.WantsToSave ||
                chunk.saveState == CChunk.SaveState.Saving)
            {
                return;
            }

            world.RemoveChunk(chunk);
            chunksQueue.Enqueue(chunk);
        }

        private void CreateNewChunks(CPosition3 chunkPosition)
        {
            for(int j = 1, jMax = nearPositions.Length; j < jMax; j++)
            {
                CPosition2 columnPosition = nearPositions[j];
                // The chunk-unit offset is scaled to blocks and added to the player's column:
                // offset (1, -2) with a smallSize of 16 around (32, *, 48) gives column (48, 16).
                columnPosition.x = columnPosition.x * CChunk.smallSize + chunkPosition.x;
                columnPosition.y = columnPosition.y * CChunk.smallSize + chunkPosition.z;

                // The generator is chosen from the player's chunk position, not the column's, and
                // is stored in ActualChunkGenerator.
                ActualChunkGenerator = biomeController.GetRandomGenerator(chunkPosition);
                ActualChunkGenerator.GenerateVerticalChunks(columnPosition.x, columnPosition.y, ESource.ChunkRecycler);
            }
        }
    }
}
