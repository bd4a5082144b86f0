/*
 * Keeps the loaded voxel world: the chunks currently in the scene, the queues of chunks waiting to
 * load, generate, re-mesh, shrink their collider or save, and lookups for doors, chests and beds
 * by block position. Each frame, Update works through those queues under a per-frame budget, and
 * the chunk closest to the player is taken first. Block placement goes through CreateBlock and
 * CreateOneBlock, which find or request the target chunk, may first pull that chunk's saved
 * contents from disk, and then schedule a mesh update and a save. Load and Save move world
 * settings to and from a CSerializedWorld, and older save versions fall back to defaults. Chunk
 * positions are kept in block units at the chunk origin, while the chunk dictionary is keyed by
 * the chunk index (the origin divided by CChunk.smallSize).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public class CWorld : CMonoBehaviour
    {
        /// <summary>
        /// Kept as a double so the coordinate helpers divide in floating point and floor the
        /// result, instead of truncating toward zero with integer division.
        /// </summary>
        private const double C_CHUNK_SIZE_D = CChunk.smallSize;

        [SerializeField]
        [Tooltip("Prefab chunku")]
        private GameObject chunkPrefabGO;
        [SerializeField]
        [Tooltip("Parent GO pre vsetky chunky")]
        private Transform chunkContainer;
        [SerializeField]
        private CPoolControllerBase poolManager;

        /// <summary>
        /// Set by SetName, or by Load through SetName; SetGeneratorInfo clears it to an empty
        /// string.
        /// </summary>
        public string worldName { get; private set; }
        public int version { get; private set; }
        public int chunk_version { get; private set; }
        public CCraftingDead.EGameMode gameMode { get; private set; }
        public CTexturePackManager.ETexturePack texturePack { get; private set; }
        public CTreeGenerator treeGenerator { get; protected set; }
        public CPoiGenerator poiGenerator { get; protected set; }

        /// <summary>
        /// Reads and writes the seed on the chunk recycler's current terrain generator, so
        /// chunkRecycler has to be assigned (in Awake) before this property is used.
        /// </summary>
        public int Seed
        {
            get
            {
                return chunkRecycler.ActualChunkGenerator.terrainGenerator.Seed;
            }
            set
            {
                chunkRecycler.ActualChunkGenerator.terrainGenerator.Seed = value;
            }
        }

        /// <summary>
        /// Keyed by chunk index, not block position: RemoveChunk and UpdateNearNeighbourChunks
        /// divide a chunk's block-unit position by CChunk.smallSize before using it as a key.
        /// </summary>
        public Dictionary<CPosition3, CChunk> currentChunks { get; private set; }

        /// <summary>
        /// Filled in Awake; nothing here writes to it.
        /// </summary>
        public HashSet<CPosition2> currentProcessedChunks2D { get; private set; }
        /// <summary>
        /// One entry per x/z column of chunks, keyed by chunk index. Each bit marks whether the
        /// chunk at that vertical index has been processed, and CreateOneBlock reads the bit to
        /// decide whether saved contents must be loaded.
        /// </summary>
        public Dictionary<CPosition2, CBitField64> allProcessedChunks2D { get; private set; }

        /// <summary>
        /// Drained by Update within the frame budget, and cleared by UpdateAllChunks and
        /// ProcessAllQueues.
        /// </summary>
        public Queue<CChunk> chunksToUpdate { get; private set; }

        /// <summary>
        /// Chunky ktore sa musia vygenerovat
        /// </summary>
        public HashSet<Tuple<CPosition3, ESource>> chunksToGenerate { get; private set; }

        #region END SAVE
        /// <summary>
        /// Chunky ktore sa musia ulozit
        /// </summary>
        public List<CChunk> chunksToSave { get; private set; }
        #endregion

        /// <summary>
        /// Chunky u ktorych sa bude znizovat z
        /// </summary>
        public Queue<CChunk> chunksToReduceMesh { get; private set; }

        /// <summary>
        /// Chunky ktore sa musia nacitat
        /// </summary>
        public HashSet<Tuple<CPosition3, ESource>> chunksToLoad { get; private set; }
        
        /// <summary>
        /// Pozicie vsetkych dveri
        /// </summary>
        public Dictionary<CPosition3, bool> doorStateMap { get; private set; }

        /// <summary>
        /// Pozicie vsetkych postelí
        /// </summary>
        public List<CPosition3> bedPositions { get; private set; }

        /// <summary>
        /// Instancie chestov vo svete
        /// </summary>
        public Dictionary<CPosition3, CObjectChest> chestMap { get; private set; }

        /// <summary>
        /// Set by OnBlockRemoved to the chest that is being removed, so the caller can still reach
        /// it after it has been dropped from chestMap.
        /// </summary>
        public CObjectChest currentChest { get; set; }

        public CPosition3 randomExistingPositionOnTop
        {
            get
            {
                // With no loaded chunk that has blocks, the player's own position is returned.
                if (!currentChunks.Values.Any(pChunk => !pChunk.empty))
                {
                    return playerTransform.position;
                }

                CChunk randomChunk;
                do
                {
                    // This keeps looping until it finds a non-empty chunk, which exists here.
                    randomChunk = currentChunks.RandomValue();
                } while (randomChunk.empty);

                // The y of the random position is thrown away and replaced by the first empty
                // height in that column, found by scanning upward from 0.
                CPosition3 randomPos = randomChunk.randomPosition;
                randomPos.y = GetLowestEmptyBlock(randomPos.x, randomPos.z);
                return randomPos;
            }
        }

        /// <summary>
        /// These bounds are in chunk units; the Blocks variants below are the same bounds
        /// multiplied by the chunk size.
        /// </summary>
        public CPosition3 MinWorldSizeChunks { get; private set; }
        public CPosition3 MaxWorldSizeChunks { get; private set; }
        public CPosition3 MinWorldSizeBlocks { get; private set; }
        public CPosition3 MaxWorldSizeBlocks { get; private set; }
        public CPosition3 WorldSizeBlocks { get; private set; }

        public CPosition3 EditorMapSize { get; private set; }
        public EBlockType EditorInsideBlock { get; private set; }
        public EBlockType EditorTopBlock { get; private set; }
        public bool EditorCanGenerateMap { get; private set; }
        public bool EditorLoadMap { get; private set; }

        /// <summary>
        /// Worlds created in Awake get chunk_version 1 and so use binary saves; a loaded save with
        /// chunk_version 0 turns them off.
        /// </summary>
        public bool SupportBinnarySave { get { return chunk_version >= 1; } }

        /// <summary>
        /// Starts at CChunk.smallSize and is replaced from the save in Load. Chunk-size arithmetic
        /// in this class uses CChunk.smallSize, apart from the vertical steps in
        /// SetProcessedAllVerticalChunks and the bit lookup in CreateOneBlock.
        /// </summary>
        public int chunkSize;

        private CInGameController gameController;
        private Transform playerTransform;
        private CSerializedWorld serializedWorld;
        private CChunkRecycler chunkRecycler;
        /// <summary>
        /// One-entry cache for GetChunkByChunkPosition, so repeated lookups into the same chunk
        /// skip the dictionary.
        /// </summary>
        private CWorld.LastChunkCache lastFoundChunk;
        /// <summary>
        /// Number of work items Update may perform per frame; SetChunkVisibility derives it from
        /// the view distance.
        /// </summary>
        private int processChunksLimit = 1;
        /// <summary>
        /// Indexed by the block type's value cast to byte, so it holds 256 slots, one per possible
        /// byte value; LoadCache fills it.
        /// </summary>
        private CBlockDataBase[] blocksCache;

        private struct LastChunkCache
        {
            public bool hasValue;
            public CPosition3 position;
            public CChunk chunk;
        }

        /// <summary>
        /// Builds every collection with the position comparers, sets the default world bounds and
        /// versions, and initialises the generators, the pool and the block cache. Load later
        /// overwrites many of these values from a save. The defaults span chunks -1000 to 999 in x
        /// and z and 0 to 63 in y; the block bounds are those numbers multiplied by
        /// CChunk.smallSize, and WorldSizeBlocks is their difference, i.e. 1999, 63, 1999 chunks'
        /// worth of blocks.
        /// </summary>
        private void Awake()
        {
            currentChunks = new Dictionary<CPosition3, CChunk>(new CPosition3Comparer());
            doorStateMap = new Dictionary<CPosition3, bool>(new CPosition3Comparer());
            chestMap = new Dictionary<CPosition3, CObjectChest>(new CPosition3Comparer());
            bedPositions = new List<CPosition3>();

            allProcessedChunks2D = new Dictionary<CPosition2, CBitField64>(new CPosition2Comparer());
            currentProcessedChunks2D = new HashSet<CPosition2>(new CPosition2Comparer());

            chunksToGenerate = new HashSet<Tuple<CPosition3, ESource>>();
            chunksToSave = new List<CChunk>();
            chunksToLoad = new HashSet<Tuple<CPosition3, ESource>>();
            chunksToUpdate = new Queue<CChunk>();
            chunksToReduceMesh = new Queue<CChunk>();

            MinWorldSizeChunks = new CPosition3(-1000, 0, -1000);
            MaxWorldSizeChunks = new CPosition3(999, 63, 999);
            MinWorldSizeBlocks = MinWorldSizeChunks * CChunk.smallSize;
            MaxWorldSizeBlocks = MaxWorldSizeChunks * CChunk.smallSize;
            WorldSizeBlocks = MaxWorldSizeBlocks - MinWorldSizeBlocks;

            gameController = CSingleton<CInGameController>.Instance;
            chunkRecycler = gameController.chunkRecycler;
            playerTransform = gameController.playerTransform;
            version = 9;
            chunk_version = 1;
            chunkSize = CChunk.smallSize;

            EditorMapSize = new CPosition3(30, 1, 30);

            // Created once and reused: Save refills this same instance each time it is called.
            serializedWorld = new CSerializedWorld().Init();
            lastFoundChunk = default(CWorld.LastChunkCache);
            blocksCache = new CBlockDataBase[256];

            treeGenerator = new CTreeGenerator(this);
            poiGenerator = new CPoiGenerator(this);

            // The pool has to be initialised here, because CreateLight and ReturnObjectToPool rely
            // on it.
            poolManager.Init();
            LoadCache();

            CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
        }

        /// <summary>
        /// Looks up the block data for every EBlockType value once, so that GetBlockDataFromCache
        /// is a single array index during block creation.
        /// </summary>
        private void LoadCache()
        {
            System.Array values = System.Enum.GetValues(typeof(EBlockType));
            for (int i = 0, imax = values.Length; i < imax; i++)
            {
                EBlockType type = (EBlockType)values.GetValue(i);
                blocksCache[(byte)type] = CConfigBlocks.GetBlockData(type);
            }
        }

        /// <summary>
        /// Applies a save on top of the defaults from Awake. Each feature is gated by save.version,
        /// so older saves keep the defaults or empty collections for data they do not contain.
        /// Calling it before Awake has run would fail, because it uses the collections and the
        /// chunkRecycler set there.
        /// </summary>
        public void Load(string pWorldName, CSerializedWorld save)
        {
            SetName(pWorldName, save.gameMode, save.texturePack);

            this.version = save.version;
            this.chunk_version = save.chunk_version;
            this.EditorMapSize = save.mapSize;
            // A chunk size of 0 in the save is treated as absent and falls back to
            // CChunk.smallSize.
            this.chunkSize = save.chunkSize == 0 ? CChunk.smallSize : save.chunkSize;

            // The stored bounds are used only from version 7 on, and only when the maximum height
            // is positive; otherwise the defaults from Awake stay.
            if (save.version >= 7 && save.maxWorldSize.y > 0)
            {
                MinWorldSizeChunks = save.minWorldSize;
                MaxWorldSizeChunks = save.maxWorldSize;
                MinWorldSizeBlocks = save.minWorldSize * this.chunkSize;
                MaxWorldSizeBlocks = save.maxWorldSize * this.chunkSize;
                WorldSizeBlocks = MaxWorldSizeBlocks - MinWorldSizeBlocks;
            }

            // The column map is replaced, not merged, so processed state from a previously loaded
            // world does not carry over.
            this.allProcessedChunks2D.Clear();
            for (int i = 0, imax = save.map2D.Count; i < imax; i++)
            {
                // Saves older than version 6 hold no per-height bits, so every height of their
                // columns is loaded; an empty mask would have the column generated again.
                this.allProcessedChunks2D.Add(save.map2D[i], (CBitField64)(save.version >= 6 ? save.map2D_chunkBitArray[i] : ulong.MaxValue));
            }

            if (save.version >= 4)
            {
                // The door dictionary is rebuilt from parallel key and value lists, using the same
                // position comparer as in Awake.
                doorStateMap = CUtility.CreateDictionary(save.doors_k, save.doors_v, new CPosition3Comparer());
            }
            else
            {
                doorStateMap.Clear();
            }

            if (save.version >= 5)
            {
                var chests_k = save.serializedChests.GetChestsPositions();
                var chests_v = save.serializedChests.GetChestObjects();
                chestMap = CUtility.CreateDictionary(chests_k, chests_v, new CPosition3Comparer());

                // A stored seed of 0 is replaced with 512. Saves older than version 5 do not set
                // the seed at all, so the generator keeps whatever seed it already had.
                Seed = save.seed == 0 ? 512 : save.seed;
            }
            else
            {
                chestMap.Clear();
            }

            if (save.version >= 9)
            {
                // From version 9 on, the saved list is used directly. Older saves rebuild the bed
                // list with CWorldFixer, queued onto the main thread, so bedPositions is only
                // filled once that queued work has run.
                bedPositions = save.bedPositions;
            }
            else
            {
                gameController.loadingScreen.SetText("Converting old save");
                CSingleton<CCraftingDead>.Instance.threadManager.AddToMainThread(() => 
                {
                    var fixer = new CWorldFixer(this);
                    this.bedPositions = fixer.FixBeds();
                });
            }

            CDebug.Log("Loaded world " + worldName + ", version: " + version +
                       ", binnary saves: " + SupportBinnarySave);
        }

        /// <summary>
        /// Integer division makes the budget grow by one every five visibility steps: a visibility
        /// of 12 gives 1 + 12 / 5 = 3 work items per frame, and any value from 0 to 4 gives 1.
        /// </summary>
        public void SetChunkVisibility(int pChunksVisibility)
        {
            this.processChunksLimit = 1 + pChunksVisibility / 5;
        }

        /// <summary>
        /// The last entry is the most recently added bed, because OnMultiBlocksSucceded appends
        /// beds in the order they are built. With no beds, the given position is returned
        /// unchanged.
        /// </summary>
        public Vector3 GetLastBedPosition(Vector3 pPosition)
        {
            if (bedPositions.Count > 0)
            {
                return bedPositions[bedPositions.Count - 1].ToVector3();
            }

            return pPosition;
        }

        /// <summary>
        /// Same rule as GetLastBedPosition; with no beds it returns false and sets the output to
        /// CPosition3.zero.
        /// </summary>
        public bool TryGetLastBedPosition(out CPosition3 pPosition)
        {
            if (bedPositions.Count > 0)
            {
                pPosition = bedPositions[bedPositions.Count - 1];
                return true;
            }

            pPosition = CPosition3.zero;
            return false;
        }

        public void SetName(string pWorldName, CCraftingDead.EGameMode pGameMode, CTexturePackManager.ETexturePack pTexturePack)
        {
            this.worldName = pWorldName;
            this.gameMode = pGameMode;
            this.texturePack = pTexturePack;
        }

        public void SetName(string pWorldName)
        {
            this.worldName = pWorldName;
        }

        /// <summary>
        /// Runs every frame. Pending saves are always processed first and are not counted against
        /// the budget. Mesh updates then use up the budget, followed by at most one load, one
        /// generation and one collider reduction, each only while budget remains. With a budget of
        /// 3 and five queued updates, three meshes are rebuilt and nothing is loaded or generated
        /// that frame.
        /// </summary>
        private void Update()
        {
            int processedChunksCount = this.processChunksLimit;

            SaveChunksFromQueue();

            while (processedChunksCount > 0 && this.chunksToUpdate.Count > 0)
            {
                // Chunks that are no longer registered for an update are dequeued and dropped
                // without using any of the budget.
                CChunk chunk = this.chunksToUpdate.Dequeue();
                if (chunk.registeredToUpdate)
                {
                    chunk.UpdateMesh();
                    processedChunksCount--;
                }
            }

            if (processedChunksCount > 0 && this.chunksToLoad.Count > 0)
            {
                this.LoadClosestChunkFromQueue();
                processedChunksCount--;
            }

            if (processedChunksCount > 0 && this.chunksToGenerate.Count > 0)
            {
                this.GenerateClosestChunkFromQueue();
                processedChunksCount--;
            }

            if (processedChunksCount > 0 && this.chunksToReduceMesh.Count > 0)
            {
                this.chunksToReduceMesh.Dequeue().ReduceColliderMesh();
                processedChunksCount--;
            }

            // A spare chunk is pre-created only when budget is left over and fewer than 3 unused
            // chunks remain in the recycler.
            if (processedChunksCount > 0 && chunkRecycler.UnusedChunks < 3)
            {
                chunkRecycler.PreinstantiateChunks(1);
            }
        }

        /// <summary>
        /// A null save returns silently and an empty one logs a warning. A chunk that is not loaded
        /// yet is requested from the recycler, and only such a fresh chunk takes its processed flag
        /// from the save.
        /// </summary>
        public void CreateBlocksFromSave(CSerializedChunk pSerializedChunk, CPosition3 pChunkPosition, ESource pSource)
        {
            if (pSerializedChunk == null)
            {
                return;
            }

            if (pSerializedChunk.k.Count == 0)
            {
                this.LogWarning("Chunk " + pChunkPosition + " has 0 size");
                return;
            }

            var chunk = this.GetChunkByChunkPosition(pChunkPosition);
            if (!chunk)
            {
                chunk = chunkRecycler.ReceiveNewChunk(pChunkPosition);
                // ReceiveNewChunk returning no chunk is treated as the position lying outside the
                // world size limit.
                if (!chunk)
                {
                    CDebug.LogWarning("Cannot load chunk at" + pChunkPosition + " because of world size limit.");
                    return;
                }
                chunk.processed = pSerializedChunk.p;
            }

            CreateBlocksFromSave(pSerializedChunk, pChunkPosition, pSource, chunk);
        }

        /// <summary>
        /// Also called straight from CreateOneBlock with a chunk it has just received, which is why
        /// the empty-list check is repeated here.
        /// </summary>
        private void CreateBlocksFromSave(CSerializedChunk pSerializedChunk, CPosition3 pChunkPosition, ESource pSource, CChunk pChunk)
        {
            var listSize = pSerializedChunk.k.Count;
            if (listSize == 0)
            {
                this.LogWarning("Chunk " + pChunkPosition + " has 0 size");
                return;
            }

            // Cleared before any block is placed, so that SaveChunksFromQueue may save this chunk
            // once the blocks below have queued it.
            pChunk.needsToLoad = false;
            SDirectionInfo directions = SDirectionInfo.defaultDirection;
            CPosition3 blockPos; SBlockInfo blockInfo;
            for (int i = 0; i < listSize; i++)
            {
                // Saved positions are offsets inside the chunk; adding the chunk's block-unit
                // origin turns them into world positions for CreateBlock.
                blockPos = pSerializedChunk.k[i];
                blockPos.x += pChunkPosition.x;
                blockPos.y += pChunkPosition.y;
                blockPos.z += pChunkPosition.z;

                blockInfo = pSerializedChunk.v[i];
                directions.blockDirection = blockInfo.f;
                directions.textureDirection = blockInfo.y;
                directions.blockRotationX = blockInfo.x;
                directions.blockRotationZ = blockInfo.z;

                CreateBlock(blockInfo.t, blockPos.x, blockPos.y, blockPos.z, 
                            directions, pSource, pChunk, blockInfo.h);
            }
        }

        /// <summary>
        /// Walks the list backwards so that RemoveAt never shifts an entry that has not been
        /// checked yet. Chunks that are not yet in the WantsToSave state, or are still waiting for
        /// their saved data, stay in the list for a later call.
        /// </summary>
        public void SaveChunksFromQueue(bool pAsync = true)
        {
            for (int i = chunksToSave.Count - 1; i >= 0; i--)
            {
                CChunk chunk = this.chunksToSave[i];
                if (chunk.saveState == CChunk.SaveState.WantsToSave && !chunk.needsToLoad)
                {
                    chunk.Save(pAsync);
                    this.chunksToSave.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Linear scan over the load set, measuring from the player to each chunk position shifted
        /// by 5 on every axis; the nearest entry is handed to storage. The entry is removed only
        /// after the load returns without throwing, so a failed load leaves it in the set to be
        /// picked again on a later frame.
        /// </summary>
        private void LoadClosestChunkFromQueue()
        {
            Vector3 playerPosition = playerTransform.position;
            Tuple<CPosition3, ESource> closestChunk = null;
            float closestDistance = float.MaxValue;
            Vector3 pos = CVector3.zero;
            foreach (Tuple<CPosition3, ESource> kvp in this.chunksToLoad)
            {
                if (kvp == null)
                {
                    CDebug.LogError("LoadClosestChunkFromQueue: kvp in chunksToLoad is null");
                    continue;
                }

                pos.x = kvp.Item1.x + 5;
                pos.y = kvp.Item1.y + 5;
                pos.z = kvp.Item1.z + 5;

                float distance = CVector3.Distance3D(playerPosition, pos);

                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closestChunk = kvp;
                }
            }

            try
            {
                // Binary or text loading follows SupportBinnarySave, which comes from the loaded
                // chunk_version.
                CSingleton<CCraftingDead>.Instance.storage.LoadChunkFromSave(this, closestChunk.Item1, closestChunk.Item2, this.SupportBinnarySave);
                this.chunksToLoad.Remove(closestChunk);
            }
            catch
            {
                //pri chybe pristupu k nullnutemu kluca, skusi najst este jeden chunk
                closestDistance = float.MaxValue;
                foreach (Tuple<CPosition3, ESource> kvp in this.chunksToLoad)
                {
                    if (kvp == null || kvp.Item1 == closestChunk.Item1)
                    {
                        continue;
                    }

                    pos.x = kvp.Item1.x + 5;
                    pos.y = kvp.Item1.y + 5;
                    pos.z = kvp.Item1.z + 5;

                    float distance = CVector3.Distance3D(playerPosition, pos);

                    if (distance < closestDistance)
                    {
                        closestDistance = distance;
                        closestChunk = kvp;
                    }
                }
            }
        }

        /// <summary>
        /// Same nearest-first selection as LoadClosestChunkFromQueue, applied to the generation
        /// set. Update calls it only when the set is non-empty, and the chosen entry is removed
        /// after its content has been created.
        /// </summary>
        private void GenerateClosestChunkFromQueue()
        {
            Vector3 playerPosition = playerTransform.position;
            Tuple<CPosition3, ESource> closestChunk = null;
            float closestDistance = float.MaxValue;
            Vector3 pos = CVector3.zero;
            foreach (Tuple<CPosition3, ESource> kvp in this.chunksToGenerate)
            {
                if (kvp == null)
                {
                    CDebug.LogError("GenerateClosestChunkFromQueue: chunk in chunksToGenerate is null");
                    continue;
                }

                pos.x = kvp.Item1.x + 5;
                pos.y = kvp.Item1.y + 5;
                pos.z = kvp.Item1.z + 5;

                float distance = CVector3.Distance3D(playerPosition, pos);

                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closestChunk = kvp;
                }
            }
            this.gameController.chunkRecycler.ActualChunkGenerator.CreateChunkContent(closestChunk.Item1, closestChunk.Item2);
            this.chunksToGenerate.Remove(closestChunk);
        }

        /// <summary>
        /// Entries wait here until Update or ProcessAllQueues generates them.
        /// </summary>
        public void AddPositionToGenerateQueue(CPosition3 pPos, ESource pSource)
        {
            this.chunksToGenerate.Add(new Tuple<CPosition3, ESource>(pPos, pSource));
        }

        /// <summary>
        /// Also used by CreateOneBlock to retry a chunk whose synchronous disk load threw.
        /// </summary>
        public void AddChunkToLoadQueue(CPosition3 pChunkPosition, ESource pSource)
        {
            chunksToLoad.Add(new Tuple<CPosition3, ESource>(pChunkPosition, pSource));
        }

        /// <summary>
        /// Sets up the editor map parameters; StartGenerate is the separate step that raises the
        /// generation flags.
        /// </summary>
        public void SetGeneratorInfo(CPosition3 pMapSize, EBlockType pInsideBlock, EBlockType pTopBlock)
        {
            this.worldName = string.Empty;
            this.EditorMapSize = pMapSize;
            this.EditorInsideBlock = pInsideBlock;
            this.EditorTopBlock = pTopBlock;
        }

        public void StartGenerate(bool pLoadMap)
        {
            EditorCanGenerateMap = true;
            EditorLoadMap = pLoadMap;
        }

        /// <summary>
        /// Rebuilds every loaded chunk's mesh immediately. The pending update queue is then
        /// cleared, because all of its chunks have just been rebuilt.
        /// </summary>
        public void UpdateAllChunks()
        {
            foreach (CChunk chunk in this.currentChunks.Values)
            {
                chunk.UpdateNext();
                chunk.UpdateMesh();
            }
            this.chunksToUpdate.Clear();
        }

        private CBlockDataBase GetBlockDataFromCache(EBlockType pBlockType)
        {
            return blocksCache[(byte)pBlockType];
        }

        /// <summary>
        /// Convenience overload that places the block with health 0.
        /// </summary>
        public CBlock CreateBlock(EBlockType pBlockType, CPosition3 pPosition, SDirectionInfo pDirectionInfo, 
                                  ESource pSource, CChunk pChunk = null)
        {
            return CreateBlock(pBlockType, pPosition.x, pPosition.y, pPosition.z, 
                               pDirectionInfo, pSource, pChunk, 0);
        }

        /// <summary>
        /// Unpacks a serialized SBlockInfo: t is the type, f and y the block and texture
        /// directions, x and z the rotations, h the health.
        /// </summary>
        public CBlock CreateBlock(SBlockInfo pBlockInfo, CPosition3 pPosition, ESource pSource, CChunk pChunk = null)
        {
            return CreateBlock(pBlockInfo.t, pPosition.x, pPosition.y, pPosition.z,
                               new SDirectionInfo(pBlockInfo.f, pBlockInfo.y, pBlockInfo.x, pBlockInfo.z),
                               pSource, pChunk, pBlockInfo.h);
        }

        /// <summary>
        /// Places one block, or a multi-block object made of a parent and filler placeholder
        /// blocks. It returns null for None, for a direct Placeholder request, and when any part
        /// cannot be placed. For multi-blocks, blockPositions[0] is the parent's offset, used
        /// unrotated. Every other offset is rotated by the parent's block and texture direction,
        /// with the X and Z rotations set to R0. On success the blocks are chained: the parent
        /// points to the first filler, and each filler records the parent and the next filler.
        /// </summary>
        public CBlock CreateBlock(EBlockType pBlockType, int x, int y, int z,
                                  SDirectionInfo pDirectionInfo,
                                  ESource pSource, CChunk pChunk = null, short pHealth = 0)
        {
            if (pBlockType == EBlockType.None)
            {
                CDebug.LogWarning("BlockType je None: " + x + ", " + y + ", " + z);
                return null;
            }
            // Placeholders are only created inside this method, as fillers passed straight to
            // CreateOneBlock, so a direct request for one places nothing.
            if (pBlockType == EBlockType.Placeholder)
            {
                return null;
            }

            var blockData = this.GetBlockDataFromCache(pBlockType);
            var multiBlockData = blockData as CGameObjectBlockData;
            if (multiBlockData == null)
            {
                CBlock block = CreateOneBlock(blockData, x, y, z, ref pDirectionInfo, pSource, pChunk, pHealth);
                if (block != null)
                {
                    block.SetSingleObject();
                }
                return block;
            }

            // multi block handling
            CPosition3 parentPos = multiBlockData.blockPositions[0];
            CBlock parent = CreateOneBlock(multiBlockData, x + parentPos.x, y + parentPos.y, z + parentPos.z,
                                           ref pDirectionInfo, pSource, pChunk, pHealth);
            if (parent == null)
            {
                return null;
            }

            // Multi-block data that has just one position behaves like a single block: no fillers
            // are made and no door or bed bookkeeping runs.
            if (multiBlockData.blockPositions.Length == 1)
            {
                parent.SetSingleObject();
                return parent;
            }

            CBlock previousChild = null;
            CBlock[] restPlaceholders = new CBlock[multiBlockData.blockPositions.Length - 1];

            SDirectionInfo placeholderDirection = new SDirectionInfo(parent.directions.blockDirection,
                                                                     parent.directions.textureDirection,
                                                                     ERotation.R0,
                                                                     ERotation.R0);

            CPosition3 processedPos;
            for (int i = 1; i <= restPlaceholders.Length; i++)
            {
                // napolnovacie bloky
                processedPos = CUtility.Rotate2(multiBlockData.blockPositions[i], placeholderDirection);
                CBlock child = CreateOneBlock(this.GetBlockDataFromCache(EBlockType.Placeholder),
                                              x + processedPos.x, y + processedPos.y, z + processedPos.z,
                                              ref pDirectionInfo, pSource, pChunk, pHealth);
                // If a filler cannot be placed, every filler created so far (indices 0 to i-2) and
                // the parent are removed, so that a half-built object does not stay in the world.
                if (child == null)
                {
                    for (int j = 0; j < i - 1; j++)
                    {
                        restPlaceholders[j].Remove(pSource);
                    }
                    parent.Remove(pSource);
                    parent = null;
                    break;
                }

                if (i == 1)
                {
                    parent.SetMultiObject(null, child);
                }
                else
                {
                    previousChild.SetMultiObject(parent, child); // populate child's parent
                }

                restPlaceholders[i - 1] = child;
                previousChild = child;
            }

            // After a rollback previousChild still points at a removed filler and parent is null, so
            // this final link is written onto a block that is already removed.
            if (previousChild != null)
            {
                previousChild.SetMultiObject(parent, null);
            }

            // Door and bed bookkeeping runs only when the whole object was built.
            if (parent != null)
            {
                this.OnMultiBlocksSucceded(parent, pSource);
            }

            return parent;
        }

        /// <summary>
        /// Places a single block of the given data at world coordinates, finding or creating its
        /// chunk first. DiskLoader and WorldGenerator use the supplied chunk directly, which
        /// therefore must not be null. The Init sources use it when given and otherwise look it up
        /// by position. All other sources always look it up. Returns null when no chunk can be
        /// obtained, or when the cell is occupied and this source may not replace what is there.
        /// </summary>
        private CBlock CreateOneBlock(CBlockDataBase pBlockData, int x, int y, int z,
                                      ref SDirectionInfo pDirectionInfo, ESource pSource,
                                      CChunk chunk, short pHealth)
        {
            CPosition3 chunkPos;
            switch (pSource)
            {
                case ESource.DiskLoader:
                case ESource.WorldGenerator:
                    chunkPos = chunk.position;
                    break;
                case ESource.InitWorldGenerator:
                case ESource.InitDiskLoader:
                    if (chunk)
                    {
                        chunkPos = chunk.position;
                    }
                    else
                    {
                        chunkPos = GetClosestChunkPosition(x, y, z);
                        chunk = GetChunkByChunkPosition(chunkPos);
                    }
                    break;
                default:
                    chunkPos = GetClosestChunkPosition(x, y, z);
                    chunk = GetChunkByChunkPosition(chunkPos);
                    break;
            }

            if (!chunk)
            {
                // The POI generator only places blocks into chunks that are already loaded; it
                // never creates new ones.
                if (pSource == ESource.PoiTerrainGenerator)
                {
                    return null;
                }

                chunk = chunkRecycler.ReceiveNewChunk(chunkPos);
                if (!chunk)
                {
                    return null;
                }

                // For a chunk that was only just obtained, a source that may not mark it processed
                // checks the column bitmap. If the chunk was processed before, its saved blocks
                // are loaded first, so that the new block is added to the saved contents rather
                // than to an empty chunk.
                if (CConfigTerrain.CanSetProcessedState(pSource))
                {
                    chunk.processed = true;

                }
                else
                {
                    CBitField64 chunksInColumn;
                    // The column key divides by CChunk.smallSize, while the bit index on the next
                    // line divides by chunkSize. For example, a chunk origin at y = 3 * chunkSize
                    // reads bit 3.
                    if (allProcessedChunks2D.TryGetValue(new CPosition2(chunkPos.x / CChunk.smallSize, chunkPos.z / CChunk.smallSize), 
                                                         out chunksInColumn))
                    {
                        chunk.processed = chunksInColumn.GetBit(chunkPos.y / chunkSize);
                        if (chunk.processed)
                        {
                            try
                            {
                                CSerializedChunk serializedChunk = CSingleton<CCraftingDead>.Instance.storage.LoadChunkFromDisk(chunkPos, this.SupportBinnarySave);
                                this.CreateBlocksFromSave(serializedChunk, chunkPos, pSource, chunk);
                            }
                            catch
                            {
                                CDebug.Log("Nepodarilo sa nacitat chunk " + chunkPos + ", nacitanie sa zopakuje");
                                // When the synchronous load throws, the chunk is marked as still
                                // needing data, which keeps SaveChunksFromQueue from saving it,
                                // and it is queued for a later retry.
                                chunk.needsToLoad = true;
                                this.AddChunkToLoadQueue(chunkPos, pSource);
                            }
                        }
                    }
                    else
                    {
                        chunk.processed = false;
                    }
                }
            }
            else if (!chunk.processed && CConfigTerrain.CanSetProcessedState(pSource))
            {
                chunk.processed = true;
            }

            CPosition3 blockPos = chunk.GetLocalBlockPosition(x, y, z);
            // An occupied cell is cleared only when the source may replace blocks, or when the POI
            // generator is placing over a plant or mushroom; in every other case the new block is
            // refused.
            if (chunk.HasBlockAt(blockPos))
            {
                if (CConfigTerrain.CanRemoveActualBlock(pSource) || 
                   (pSource == ESource.PoiTerrainGenerator && 
                    CConfigBlocks.IsBlockPlantOrMushroom(chunk.GetBlock(blockPos, false).type)))
                {
                    chunk.RemoveBlock(blockPos, pSource);
                }
                else
                {
                    return null;
                }
            }

            var block = chunk.SetBlock(pBlockData, blockPos, ref pDirectionInfo, pSource, pHealth);

            // Water on the chunk's border also refreshes the neighbouring chunk's mesh; other
            // block types leave neighbours alone.
            switch (pBlockData.type) // update other chunk only for special blocks and only after created
            {
                case EBlockType.LiquidWater:
                    UpdateNearNeighbourChunks(chunkPos, blockPos);
                    break;
            }

            chunk.UpdateNext();

            // Blocks coming from disk are not re-saved, and nothing is saved while in map editor
            // mode.
            if (pSource != ESource.DiskLoader && pSource != ESource.InitDiskLoader && this.gameMode != CCraftingDead.EGameMode.EditorMap)
            {
                chunk.SaveNext();
            }

            return block;
        }

        /// <summary>
        /// Marks already-loaded chunks above pChunkPos as processed, stepping by chunkSize. The
        /// start chunk itself is skipped: with pCount = 3, only the chunks at y + chunkSize and y +
        /// 2 * chunkSize are checked. Chunks that are not loaded are left alone.
        /// </summary>
        public void SetProcessedAllVerticalChunks(CPosition3 pChunkPos, int pCount)
        {
            int max = pChunkPos.y + pCount * chunkSize;
            pChunkPos.y += chunkSize;
            while (pChunkPos.y < max)
            {
                var chunk = this.GetChunkByChunkPosition(pChunkPos);
                if (chunk && !chunk.processed)
                {
                    chunk.processed = true;
                }
                pChunkPos.y += chunkSize;
            }
        }

        /// <summary>
        /// Records in the column bitmap whether a chunk has been processed. The column is x and z
        /// divided by CChunk.smallSize, and the bit is y divided by it, so a chunk at y = 2 *
        /// CChunk.smallSize uses bit 2. A column that has no entry yet gets a new field with only
        /// this bit set as requested.
        /// </summary>
        public void SetProcessedChunkBit(CPosition3 pChunkPos, bool pValue = true)
        {
            CPosition2 column = new CPosition2(pChunkPos.x / CChunk.smallSize, pChunkPos.z / CChunk.smallSize);
            int bitIndex = pChunkPos.y / CChunk.smallSize;

            CBitField64 bitArray;
            if (allProcessedChunks2D.TryGetValue(column, out bitArray))
            {
                bitArray.SetBit(bitIndex, pValue);
                allProcessedChunks2D[column] = bitArray;
            }
            else
            {
                bitArray = new CBitField64().SetBit(bitIndex, pValue);
                allProcessedChunks2D.Add(column, bitArray);
            }
        }

        /// <summary>
        /// A new door starts closed, but only when a player or NPC placed it; doors from other
        /// sources keep whatever entry doorStateMap already has. Beds are added once per position
        /// whatever the source, and only a player or NPC placement shows the respawn tooltip.
        /// </summary>
        private void OnMultiBlocksSucceded(CBlock pParentBlock, ESource pSource)
        {
            switch (pParentBlock.type)
            {
                case EBlockType.DoorIron:
                case EBlockType.DoorWood:
                case EBlockType.DoorGold:
                case EBlockType.DoorDia:
                    if (pSource == ESource.PlayerOrNPC)
                    {
                        this.doorStateMap[pParentBlock.globalPosition] = false;
                    }
                    break;
                case EBlockType.BedWood:
                    CPosition3 bedPos = pParentBlock.globalPosition;
                    if (!this.bedPositions.Contains(bedPos))
                    {
                        this.bedPositions.Add(bedPos);
                    }

                    if (pSource == ESource.PlayerOrNPC)
                    {
                        gameController.tooltipController.AddTooltip("Respawn point was set.", 2.0f);
                    }
                    break;
            }
        }

        /// <summary>
        /// vrati poziciu v 1. volbe na poslednu postel, ak neexistuje, vrati obycajnu poziciu na zemi,
        /// v 1. aj 2. volbe to overuje volnu poziciu pre hraca, ak nejde o volnu poziciu, vrati
        /// poziciu na top blocku
        /// </summary>
        /// <returns></returns>
        public Vector3 GetRespawnPosition()
        {
            CPosition3 bedPosition;
            Vector3 respawnPoint = CVector3.zero;
            bool isPointFound = false;

            if (this.TryGetLastBedPosition(out bedPosition))
            {
                bedPosition.y++; // one above the bed

                if (this.gameController.playerManager.HasSpace(bedPosition))
                {
                    isPointFound = true;
                    respawnPoint = bedPosition.ToVector3();
                }
                else
                {
                    bedPosition.y--;

                    CPosition2[] positions2 = CUtility.GetNearPositionsToRange(bedPosition.ToPosition2(), 2);
                    foreach (CPosition2 pos2 in positions2)
                    {
                        CPosition3 pos3 = new CPosition3(pos2.x, bedPosition.y, pos2.y);
                        if (this.gameController.playerManager.HasSpace(pos3))
                        {
                            isPointFound = true;
                            respawnPoint = pos3.ToVector3();
                            break;
                        }
                    }
                }
            }

            // The fallback is a random column in a loaded chunk that has blocks (else the player's
            // own position), raised to stand on top of the highest block there.
            if (!isPointFound)
            {
                respawnPoint = this.randomExistingPositionOnTop.ToVector3();
                CBlock block = this.GetHighestBlock((int)respawnPoint.x, (int)respawnPoint.z);
                if (block != null)
                {
                    respawnPoint.y = block.globalPosition.y + 1;
                }
            }

            return respawnPoint;
        }

        /// <summary>
        /// Kedze mesh sa generuje iba pri vzniku chunku, je potrebne updatnut susedne chunky, predtym ako
        /// sa blok vymaze alebo vznikne aby sa nezobrazovali plochy, ktore chunk najblizie k chunku,
        /// v ktorom vznikol/bol vymazany blok, neda zobrazit, lebo nema info o susednom bloku
        /// <param name="pBlockPos">lokalna pozicia bloku v chunku</param>
        /// </summary>
        private void UpdateNearNeighbourChunks(CPosition3 pChunkPos, CPosition3 pBlockPos)
        {
            // refresh near chunks
            pChunkPos /= CChunk.smallSize;
            CChunk chunk;
            // A local coordinate of 0 refreshes the neighbour on the negative side of that axis,
            // and 9 the neighbour on the positive side. Neighbours that are not loaded are
            // skipped, because the lookup leaves the chunk unset.
            if (pBlockPos.x == 0)
            {
                this.currentChunks.TryGetValue(pChunkPos + CPosition3.left, out chunk);
                if (chunk) chunk.UpdateNext();
            }

            if (pBlockPos.x == 9)
            {
                this.currentChunks.TryGetValue(pChunkPos + CPosition3.right, out chunk);
                if (chunk) chunk.UpdateNext();
            }


            if (pBlockPos.y == 0)
            {
                this.currentChunks.TryGetValue(pChunkPos + CPosition3.down, out chunk);
                if (chunk) chunk.UpdateNext();
            }

            if (pBlockPos.y == 9)
            {
                this.currentChunks.TryGetValue(pChunkPos + CPosition3.up, out chunk);
                if (chunk) chunk.UpdateNext();
            }

            if (pBlockPos.z == 0)
            {
                this.currentChunks.TryGetValue(pChunkPos + CPosition3.back, out chunk);
                if (chunk) chunk.UpdateNext();
            }

            if (pBlockPos.z == 9)
            {
                this.currentChunks.TryGetValue(pChunkPos + CPosition3.forward, out chunk);
                if (chunk) chunk.UpdateNext();
            }
        }

        /// <summary>
        /// Instantiates the chunk prefab under chunkContainer and returns its CChunk component.
        /// </summary>
        public CChunk CreateNewChunk()
        {
            GameObject chunkGO = Instantiate(chunkPrefabGO);
            chunkGO.transform.SetParent(chunkContainer);
            return chunkGO.GetComponent<CChunk>();
        }

        public GameObject CreateLight(Vector3 pPosition)
        {
            // Takes a pooled object with id 68 from the pool manager and moves it to the requested
            // position.
            var lightGO = poolManager.Get<CObjectsPoolId>(68);
            lightGO.transform.position = pPosition;
            return lightGO.gameObject;
        }

        public void ReturnObjectToPool(GameObject pLight)
        {
            poolManager.Return(pLight, false);
        }

        /// <summary>
        /// Removes the chunk's NPCs before the chunk is disabled, then removes its entry under its
        /// chunk index.
        /// </summary>
        public void RemoveChunk(CChunk pChunk)
        {
            this.gameController.npcManager.RemoveNpcsAtChunk(pChunk.position);
            pChunk.Disable();
            // A recycled chunk comes back active at another position, so the cache forgets it.
            lastFoundChunk.hasValue = false;
            CPosition3 chunkPos = pChunk.position / CChunk.smallSize;

            this.currentChunks.Remove(chunkPos);
        }

        /// <summary>
        /// The local position is the world position minus the chunk's block-unit origin. When no
        /// loaded chunk covers the position, nothing is removed and true is returned.
        /// </summary>
        public bool RemoveBlock(CPosition3 pPosition, ESource pSource)
        {
            CChunk chunk = this.GetChunkByWorldPosition(pPosition);
            if (chunk)
            {
                return chunk.RemoveBlock(pPosition - chunk.position, pSource);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Keeps the position-based lookups in step with block removal. A removed fence makes its
        /// surroundings recompute their fence direction in removal mode, and a removed chest is
        /// kept in currentChest before its map entry is dropped.
        /// </summary>
        public void OnBlockRemoved(CPosition3 pPosition, EBlockType pType)
        {
            switch (pType)
            {
                case EBlockType.BedWood:
                    bedPositions.Remove(pPosition);
                    break;
                case EBlockType.FenceWood:
                    this.ComputeFenceDirection(pPosition, SDirectionInfo.defaultDirection, true);
                    break;
                case EBlockType.DoorIron:
                case EBlockType.DoorWood:
                case EBlockType.DoorGold:
                case EBlockType.DoorDia:
                    doorStateMap.Remove(pPosition);
                    break;
                case EBlockType.Chest:
                    currentChest = GetChest(pPosition);
                    chestMap.Remove(pPosition);
                    break;
            }
        }

        /// <summary>
        /// Returns the block-unit origin of the chunk containing val. Flooring sends negative
        /// coordinates to the lower chunk: -1 gives -CChunk.smallSize, where integer division would
        /// give 0.
        /// </summary>
        public static int GetClosestChunkCoord(float val)
        {
            return (int)(System.Math.Floor(val / C_CHUNK_SIZE_D) * CChunk.smallSize);
        }

        public static int GetClosestChunkCoord(int val)
        {
            return (int)(System.Math.Floor(val / C_CHUNK_SIZE_D) * CChunk.smallSize);
        }

        /// <summary>
        /// Same floor-based mapping as GetClosestChunkCoord, applied to each axis.
        /// </summary>
        public static CPosition3 GetClosestChunkPosition(int x, int y, int z)
        {
            return new CPosition3() 
            {
                x = (int)(System.Math.Floor(x / C_CHUNK_SIZE_D) * CChunk.smallSize),
                y = (int)(System.Math.Floor(y / C_CHUNK_SIZE_D) * CChunk.smallSize),
                z = (int)(System.Math.Floor(z / C_CHUNK_SIZE_D) * CChunk.smallSize),
            };
        }

        public static CPosition3 GetClosestChunkPosition(CPosition3 pPosition)
        {
            pPosition.x = (int)(System.Math.Floor(pPosition.x / C_CHUNK_SIZE_D) * CChunk.smallSize);
            pPosition.y = (int)(System.Math.Floor(pPosition.y / C_CHUNK_SIZE_D) * CChunk.smallSize);
            pPosition.z = (int)(System.Math.Floor(pPosition.z / C_CHUNK_SIZE_D) * CChunk.smallSize);
            return pPosition;
        }

        public static CPosition3 GetClosestChunkPosition(Vector3 pPosition)
        {
            return new CPosition3()
            {
                x = (int)(System.Math.Floor(pPosition.x / C_CHUNK_SIZE_D) * CChunk.smallSize),
                y = (int)(System.Math.Floor(pPosition.y / C_CHUNK_SIZE_D) * CChunk.smallSize),
                z = (int)(System.Math.Floor(pPosition.z / C_CHUNK_SIZE_D) * CChunk.smallSize),
            };
        }

        /// <summary>
        /// Turns any block position into its chunk origin, then looks that chunk up.
        /// </summary>
        public CChunk GetChunkByWorldPosition(CPosition3 pPos)
        {
            return GetChunkByChunkPosition(GetClosestChunkPosition(pPos));
        }

        /// <summary>
        /// Expects a chunk origin in block units. Integer division is exact here, because origins
        /// are multiples of CChunk.smallSize.
        /// </summary>
        public CChunk GetChunkByChunkPosition(CPosition3 pPos)
        {
            pPos.x /= CChunk.smallSize;
            pPos.y /= CChunk.smallSize;
            pPos.z /= CChunk.smallSize;

            // The cache is keyed by chunk index and trusted only while its chunk object is still
            // active; RemoveChunk clears it, so a chunk that was recycled for another position is
            // never returned from here.
            if (lastFoundChunk.position == pPos && lastFoundChunk.hasValue && lastFoundChunk.chunk.gameObject.activeSelf)
            {
                return lastFoundChunk.chunk;
            }

            CChunk chunk;
            // Only successful lookups update the cache; a miss leaves the previous entry in place.
            if (this.currentChunks.TryGetValue(pPos, out chunk))
            {
                lastFoundChunk.hasValue = true;
                lastFoundChunk.position = pPos;
                lastFoundChunk.chunk = chunk;
            }
            return chunk;
        }

        /// <summary>
        /// The offset is added in chunk units after dividing, so (0, 1, 0) means the chunk directly
        /// above. This overload bypasses the single-entry cache.
        /// </summary>
        public CChunk GetChunkByChunkPosition(CPosition3 pPos, CPosition3 pOffset)
        {
            pPos.x = pPos.x / CChunk.smallSize + pOffset.x;
            pPos.y = pPos.y / CChunk.smallSize + pOffset.y;
            pPos.z = pPos.z / CChunk.smallSize + pOffset.z;

            CChunk chunk;
            this.currentChunks.TryGetValue(pPos, out chunk);
            return chunk;
        }

        /// <summary>
        /// Returns the first height from 0 upward that has no non-empty block, or -1 when the whole
        /// column below the maximum height is filled. A column whose chunks are not loaded returns
        /// 0, because GetBlock returns null there.
        /// </summary>
        public int GetLowestEmptyBlock(int x, int z)
        {
            int maxY = MaxWorldSizeBlocks.y;
            CPosition3 pos = new CPosition3(x, 0, z);

            while (pos.y < maxY)
            {
                if (this.GetBlock(pos, true) == null)
                {
                    return pos.y;
                }
                pos.y++;
            }

            return -1;
        }

        /// <summary>
        /// Height of the topmost non-None block in the column, or -1 when there is none.
        /// </summary>
        public int GetHighestBlockHeight(int x, int z)
        {
            CBlock block = this.GetHighestBlock(x, z);
            if (block != null)
            {
                return block.globalPosition.y;
            }
            else
            {
                return -1;
            }
        }

        public CBlock GetHighestBlock(int x, int z)
        {
            return this.GetHighestBlock(x, z, MaxWorldSizeBlocks.y - 1);
        }

        /// <summary>
        /// Scans downward from start to 0. Empty cells are fetched too (pOnlyNonEmpty is false),
        /// and only blocks whose type is not None count as a hit.
        /// </summary>
        public CBlock GetHighestBlock(int x, int z, int start)
        {
            CPosition3 pos = new CPosition3(x, start, z);
            CBlock block;
            while (pos.y >= 0)
            {
                block = GetBlock(pos, false);
                if (block != null && block.type != EBlockType.None)
                {
                    return block;
                }
                pos.y--;
            }

            return null;
        }

        /// <summary>
        /// A door with no entry counts as closed.
        /// </summary>
        public bool IsDoorOpen(CPosition3 pPos)
        {
            bool open;
            return this.doorStateMap.TryGetValue(pPos, out open) && open;
        }

        /// <summary>
        /// A missing entry reads as closed, so the first toggle stores true, i.e. open.
        /// </summary>
        public void InverseDoorOpen(CPosition3 pPos)
        {
            bool open;
            this.doorStateMap.TryGetValue(pPos, out open);
            this.doorStateMap[pPos] = !open;
        }

        /// <summary>
        /// Returns null when there is no chest at the position.
        /// </summary>
        public CObjectChest GetChest(CPosition3 pPos)
        {
            CObjectChest chest;
            this.chestMap.TryGetValue(pPos, out chest);
            return chest;
        }

        /// <summary>
        /// Returns null when the chunk covering the position is not loaded.
        /// </summary>
        public CBlock GetBlock(CPosition3 pPosition, bool pOnlyNonEmpty = true)
        {
            CChunk chunk = this.GetChunkByWorldPosition(pPosition);
            if (!chunk)
            {
                return null;
            }

            return chunk.GetBlock(chunk.GetLocalBlockPosition(pPosition), pOnlyNonEmpty);
        }

        /// <summary>
        /// Vyvola vytvorenie blokov, metoda je urobena pre mapu ktora potrebuje vygenerovat
        /// cely svet naraz
        /// </summary>
        public void ProcessAllQueues()
        {
            // create chunk content from queue
            foreach (var kvp in this.chunksToGenerate)
            {
                this.gameController.chunkRecycler.ActualChunkGenerator.CreateChunkContent(kvp.Item1, kvp.Item2);
            }
            this.chunksToGenerate.Clear();
            this.chunksToUpdate.Clear();

            this.SaveChunksFromQueue(false);
        }

        /// <summary>
        /// Ulozi vsetky chunky v scene
        /// </summary>
        public void SaveAllChunks()
        {
            foreach (CChunk chunk in this.currentChunks.Values)
            {
                chunk.Save(true);
            }
        }

        /// <summary>
        /// Passes its own parameter by ref, so the caller's variable is never reassigned; the
        /// overload below passes the caller's variable instead.
        /// </summary>
        public int ComputeFenceDirection(CPosition3 pPos, SDirectionInfo pDirection, bool pIsRemoving)
        {
            return CFenceUtility.ComputeFenceDirection(this, pPos, ref pDirection, pIsRemoving);
        }

        public int ComputeFenceDirection(CPosition3 pPos, ref SDirectionInfo pDirection, bool pIsRemoving)
        {
            return CFenceUtility.ComputeFenceDirection(this, pPos, ref pDirection, pIsRemoving);
        }

        /// <summary>
        /// Refills the serializedWorld instance created in Awake from this world and the day
        /// controller, and returns that same instance.
        /// </summary>
        public CSerializedWorld Save()
        {
            return this.serializedWorld.Set(this, this.gameController.dayController);
        }
    }
}
