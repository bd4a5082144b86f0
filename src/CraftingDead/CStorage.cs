/*
 * Maps world names to folders on disk and moves worlds, players, NPCs, chunks and POIs between
 * those files and the game. Saves live in Saves/<name>/ under the persistent data path, and editor
 * maps live in the maps folder. The save-mode methods use the paths that SetWorldName computes, so
 * it must be called first, while the map-mode methods build paths from the world name. Every write
 * goes through SaveSerializableData, either inline or on the thread controller. Save-mode world,
 * player and NPC writes go to a *_tmp file that then replaces the real one. Renaming moves the
 * folder on a worker and sets a static flag, and while the flag is set, pending callbacks redirect
 * their file names into the new folder.
 */
namespace CraftingDead
{
    using SolvoTix;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using UnityEngine;

    public class CStorage
    {
        /// <summary>
        /// One entry of the world list. isSave is false for a folder found among the maps.
        /// </summary>
        public struct SFileInfo
        {
            public string name;
            public System.DateTime lastModified;
            public bool isSave;

            public SFileInfo(string pName, System.DateTime pLastModified, bool pIsSave = true)
            {
                this.name = pName;
                this.lastModified = pLastModified;
                this.isSave = pIsSave;
            }
        }

        /// <summary>
        /// Ends with '/', so file names are appended directly. It is set only by SetWorldName.
        /// </summary>
        public string actualWorldFolderName;
        private string actualWorldFileName;
        private string actualPlayerFileName;
        private string actualNpcFileName;

        private string tempWorldFileName;
        private string tempPlayerFileName;
        private string tempNpcFileName;

        private CThreadController threadManager;

        /// <summary>
        /// Cached by the constructor. Until a CStorage exists, saveFolderName asks Application
        /// directly.
        /// </summary>
        private static string persistentDataPath;
        /// <summary>
        /// The empty string means the default Maps folder under the persistent data path. A null
        /// value is returned as it is.
        /// </summary>
        private static string _mapFolderName = string.Empty;

        public CStorage()
        {
            this.threadManager = CSingleton<CCraftingDead>.Instance.threadManager;
            persistentDataPath = Application.persistentDataPath;
        }

        public static string saveFolderName
        {
            get { return Path.Combine(string.IsNullOrEmpty(persistentDataPath) ? Application.persistentDataPath : persistentDataPath, "Saves"); }
        }

        public static string mapFolderName
        {
            get
            {
                if (_mapFolderName == string.Empty)
                {
                    return Path.Combine(Application.persistentDataPath, "Maps");
                }

                return _mapFolderName;
            }
            set
            {
                _mapFolderName = value;
            }
        }

        public const string savePOIResourcesFolderName = "POIData/";

        public static string savePOIFolderName
        {
            // The project's Resources folder under Application.dataPath. The resource path
            // savePOIResourcesFolderName addresses the same files through Resources.Load.
            get { return Application.dataPath + "/Resources/" + savePOIResourcesFolderName; }
        }

        /// <summary>
        /// For example, SetWorldName("A") gives the folder ".../Saves/A/", the world file
        /// ".../Saves/A/world" and the temporary file ".../Saves/A/world_tmp".
        /// </summary>
        public void SetWorldName(string pWorldName, bool isSave = true)
        {
            if (isSave)
            {
                this.actualWorldFolderName = saveFolderName + "/" + pWorldName + "/";
            }
            else
            {
                this.actualWorldFolderName = mapFolderName + "/" + pWorldName + "/";
            }

            this.actualWorldFileName = this.actualWorldFolderName + "world";
            this.actualPlayerFileName = this.actualWorldFolderName + "player";
            this.actualNpcFileName = this.actualWorldFolderName + "NPC";

            this.tempWorldFileName = this.actualWorldFolderName + "world_tmp";
            this.tempPlayerFileName = this.actualWorldFolderName + "player_tmp";
            this.tempNpcFileName = this.actualWorldFolderName + "NPC_tmp";
        }

        public string GetNewSaveFile(string oldFile)
        {
            // Keeps only the text after the last '/' and prefixes the current folder. For example,
            // ".../Saves/Old/world_tmp" becomes ".../Saves/New/world_tmp" once the folder is New.
            return this.actualWorldFolderName + oldFile.Substring(oldFile.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// Runs asynchronously, so actualWorldFolderName still names the old folder until
        /// renameWorldCallback has run.
        /// </summary>
        public void SetNewWorldName(string pWorldName)
        {
            RenameWorldArgs args = new RenameWorldArgs
            {
                oldName = this.actualWorldFolderName,
                newName = pWorldName,
                storage = this
            };

            this.threadManager.InvokeAsync(renameWorldCallback, args);
        }

        /// <summary>
        /// A save counts as valid only with an ok marker and non-empty player, world and npc files.
        /// </summary>
        private bool CheckSaveValidity(string directory)
        {
            string message = "Save " + directory + " - missing files: ";

            bool result = true;

            {
                // Only the existence of the ok marker is checked. OnWorldGenerated creates it
                // empty.
                if (!File.Exists(directory + "/ok"))
                {
                    message += "ok ";
                    result = false;
                }
            }

            {
                var fileInfo = new System.IO.FileInfo(directory + "/player");
                // A zero-length file counts as missing. OnWorldGenerated creates player, world and
                // NPC empty, so a new save becomes valid only after all three have been written
                // once.
                if (!fileInfo.Exists || fileInfo.Length == 0)
                {
                    message += "player ";
                    result = false;
                }
            }

            {
                var fileInfo = new System.IO.FileInfo(directory + "/world");
                if (!fileInfo.Exists || fileInfo.Length == 0)
                {
                    message += "world ";
                    result = false;
                }
            }

            {
                var fileInfo = new System.IO.FileInfo(directory + "/NPC");
                if (!fileInfo.Exists || fileInfo.Length == 0)
                {
                    message += "npc ";
                    result = false;
                }
            }

            if (result == false)
            {
                // The number of chunk files is added to the error log only, to help judge how much
                // was lost.
                message += ", chunks: " + new System.IO.DirectoryInfo(directory).GetFiles("chunk_*").Length;
                CDebug.LogError(message);
            }

            return result;
        }

        public Dictionary<CPosition3, CSerializedChunk> GetSavedChunks(string pWorldName, bool pBinnary)
        {
            // Builds the path from the name itself and does not use SetWorldName.
            string worldFolder = Path.Combine(CStorage.saveFolderName, pWorldName);
            Dictionary<CPosition3, CSerializedChunk> result = new Dictionary<CPosition3, CSerializedChunk>(new CPosition3Comparer());
            if (System.IO.Directory.Exists(worldFolder))
            {
                var files = new System.IO.DirectoryInfo(worldFolder).GetFiles("chunk_*");
                foreach (var fileInfo in files)
                {
                    // Substring(6) drops "chunk_". For example, "chunk_16,0,-32" gives the key
                    // (16,0,-32). A chunk_* file without three integer parts makes int.Parse
                    // throw.
                    string[] xyz = fileInfo.Name.Substring(6).Split(',');
                    CPosition3 key = new CPosition3(int.Parse(xyz[0]), int.Parse(xyz[1]), int.Parse(xyz[2]));
                    CSerializedChunk value = CSerializedChunk.Load(fileInfo.FullName, pBinnary);
                    result.Add(key, value);
                }
            }

            return result;
        }

        public List<CStorage.SFileInfo> GetSavedWorlds()
        {
            List<SFileInfo> result = new List<SFileInfo>();

            if (System.IO.Directory.Exists(CStorage.saveFolderName))
            {
                string[] directories = System.IO.Directory.GetDirectories(CStorage.saveFolderName);
                foreach (string directory in directories)
                {
                    // A save folder that fails the check is deleted with its whole contents.
                    if (CheckSaveValidity(directory))
                    {
                        var dirInfo = new System.IO.DirectoryInfo(directory);
                        // CheckSaveValidity has confirmed that "world" exists, so index 0 is
                        // present. The date comes from the world file.
                        result.Add(new CStorage.SFileInfo(dirInfo.Name, dirInfo.GetFiles("world")[0].LastWriteTime));
                    }
                    else
                    {
                        Directory.Delete(directory, true);
                    }
                }
            }

            if (System.IO.Directory.Exists(CStorage.mapFolderName))
            {
                string[] directories = System.IO.Directory.GetDirectories(CStorage.mapFolderName);
                foreach (string directory in directories)
                {
                    // A map folder needs only the ok marker. Without it the folder is deleted.
                    if (File.Exists(directory + "/ok"))
                    {
                        var dirInfo = new System.IO.DirectoryInfo(directory);
                        bool exists = false;

                        // A map with the same name as a save already listed is skipped, so the
                        // save entry wins.
                        for (int i = 0; i < result.Count; ++i)
                        {
                            if (result[i].name.Equals(dirInfo.Name))
                            {
                                exists = true;
                            }
                        }

                        if (!exists)
                        {
                            // If the map has no world file, GetFiles returns an empty array and
                            // [0] throws. The map is then only logged and left out.
                            try
                            {
                                result.Add(new CStorage.SFileInfo(dirInfo.Name,
                                dirInfo.GetFiles("world")[0].LastWriteTime,
                                false));
                            }
                            catch (System.Exception ex)
                            {
                                Debug.LogWarning("CStorage: Mapa je pozkozena: " + ex.Message);
                            }
                        }
                    }
                    else
                    {
                        Directory.Delete(directory, true);
                    }
                }
            }

            return result;
        }

        public static bool WorldExistOnDisk(string pName, bool isSave = true)
        {
            if (isSave)
            {
                return System.IO.Directory.Exists(CStorage.GetWorldFolderName(pName));
            }

            return System.IO.Directory.Exists(CStorage.GetMapFolderName(pName));
        }

        static string GetWorldFolderName(string pWorldName)
        {
            return CStorage.saveFolderName + "/" + pWorldName + "/";
        }

        static string GetMapFolderName(string pWorldName)
        {
            return mapFolderName + "/" + pWorldName + "/";
        }

        static string GetChunkFileName(CPosition3 pChunkLocation)
        {
            // Same format that GetSavedChunks parses. For example, (16,0,-32) gives
            // "chunk_16,0,-32".
            return CStringBuilder.Instance.ToString("chunk_", pChunkLocation.x, ",", pChunkLocation.y, ",", pChunkLocation.z);
        }

        private string GetChunkFullFileName(CPosition3 pChunkLocation)
        {
            // Full path of the chunk inside the folder set by SetWorldName.
            return CStringBuilder.Instance.ToString(this.actualWorldFolderName, "chunk_", pChunkLocation.x, ",", pChunkLocation.y, ",", pChunkLocation.z);
        }

        public static void DeleteSave(string pWorldName, bool isSave = true)
        {
            string worldFolder;
            if (isSave)
            {
                worldFolder = GetWorldFolderName(pWorldName);
            }
            else
            {
                worldFolder = GetMapFolderName(pWorldName);
            }

            try
            {
                // A missing folder raises DirectoryNotFoundException, which is an IOException, so
                // it is logged rather than thrown.
                Directory.Delete(worldFolder, true);
                CDebug.Log("Removed " + pWorldName);
            }
            catch (IOException ex)
            {
                CDebug.LogError("Cannot remove " + pWorldName + " (" + ex.Message + ")");
            }
        }

        public static void DeleteAllSaves()
        {
            // Directory.GetDirectories throws if the Saves folder does not exist.
            string[] directories = Directory.GetDirectories(CStorage.saveFolderName);
            foreach (string item in directories)
            {
                Directory.Delete(item, true);
                CDebug.Log("Removed " + item);
            }
        }

        public static void DeleteAllMaps()
        {
            string[] directories = Directory.GetDirectories(CStorage.mapFolderName);
            foreach (string item in directories)
            {
                Directory.Delete(item, true);
                CDebug.Log("Removed " + item);
            }
        }

        public void SaveGame(bool pAsync)
        {
            CWorld world = CSingleton<CInGameController>.Instance.world;
            // isSave is the negation of EditorLoadMap, so while an editor map is loaded, all three
            // writes go to the maps folder. They run in the order world, player, NPC.
            this.SaveWorld(world, !world.EditorLoadMap, pAsync);
            this.SavePlayer(world.worldName, !world.EditorLoadMap, pAsync);
            this.SaveNPCs(world.worldName, !world.EditorLoadMap, pAsync);
            this.WriteLogsToFile();
        }

        public void SaveWorld(CWorld pWorld, bool isSave = true, bool pAsync = true)
        {
            CSerializedWorld data = pWorld.Save();
            string fileName;
            if (isSave)
            {
                // Save mode writes to the temporary file, and saveCallback then replaces the real
                // file with it.
                fileName = this.tempWorldFileName;
            }
            else
            {
                // Map mode writes the final file directly, with no temporary step.
                fileName = GetMapFolderName(pWorld.worldName) + "world";
            }

            this.SaveSerializableData(fileName, data, pAsync);
        }

        public void CreateWorldFolder(string pWorldName, bool isSave = true)
        {
            string folderName;
            if (isSave)
            {
                // In save mode pWorldName is ignored and the folder from SetWorldName is used.
                folderName = this.actualWorldFolderName;
            }
            else
            {
                folderName = GetMapFolderName(pWorldName);
            }

            if (!System.IO.Directory.Exists(folderName))
            {
                System.IO.Directory.CreateDirectory(folderName);
            }
        }

        public void CheckMapFolder()
        {
            if (!Directory.Exists(mapFolderName))
            {
                Directory.CreateDirectory(mapFolderName);
            }
        }

        public void OnWorldGenerated(string pWorldName, bool isSave = true)
        {
            string fileName;
            if (isSave)
            {
                fileName = this.actualWorldFolderName + "ok";
                // Creates, or empties, the three data files. File.Replace in saveCallback needs
                // them as existing targets.
                File.Create(this.actualWorldFileName).Dispose();
                File.Create(this.actualPlayerFileName).Dispose();
                File.Create(this.actualNpcFileName).Dispose();
            }
            else
            {
                fileName = GetMapFolderName(pWorldName) + "ok";
            }

            // In save mode the ok marker is created after the three data files.
            File.Create(fileName).Dispose();
        }

        public void LoadWorld(string pWorldName, bool isSave = true)
        {
            string file;
            if (isSave)
            {
                file = this.actualWorldFileName;
            }
            else
            {
                file = GetMapFolderName(pWorldName) + "world";
            }

            // A missing file returns silently, and nothing is loaded.
            if (!File.Exists(file))
            {
                return;
            }

            CSerializedWorld data = CSerializedWorld.Load(file);
            // LoadFromJson returns null on any read or parse error. The game then goes back to the
            // main menu instead of continuing with partial state.
            if (data == null)
            {
                Debug.LogError("Can not load world, attempting to restart...");
                CSingleton<CCraftingDead>.Instance.LoadMainMenuScene();
                return;
            }

            var inGame = CSingleton<CInGameController>.Instance;
            // The texture pack and game mode are applied before the world data and the day cycle
            // are loaded.
            inGame.spriteCache.SetTexturePack(data.texturePack);
            inGame.OnGameLoaded(data.gameMode);
            inGame.world.Load(pWorldName, data);
            inGame.dayController.Init(data.seconds, data.isDay, data.dayCount);
        }

        public void SavePlayer(string pWorldName, bool isSave = true, bool pAsync = true)
        {
            string fileName;
            if (isSave)
            {
                fileName = this.tempPlayerFileName;
            }
            else
            {
                fileName = GetMapFolderName(pWorldName) + "player";
            }

            CSerializedPlayer data = CSingleton<CInGameController>.Instance.playerManager.Save();
            this.SaveSerializableData(fileName, data, pAsync);
        }

        public void LoadPlayer(string pWorldName, bool isSave = true)
        {
            string file;
            if (isSave)
            {
                file = this.actualPlayerFileName;
            }
            else
            {
                file = GetMapFolderName(pWorldName) + "player";
            }

            if (!File.Exists(file))
            {
                return;
            }

            CSerializedPlayer data = CSerializedPlayer.Load(file);
            if (data == null)
            {
                Debug.LogError("Can not load player, attempting to restart...");
                CSingleton<CCraftingDead>.Instance.LoadMainMenuScene();
                return;
            }

            CSingleton<CInGameController>.Instance.playerManager.Load(data);
        }

        public void SaveNPCs(string pWorldName, bool isSave = true, bool pAsync = true)
        {
            string fileName;
            if (isSave)
            {
                fileName = this.tempNpcFileName;
            }
            else
            {
                fileName = GetMapFolderName(pWorldName) + "NPC";
            }

            SerializedNPCs data = CSingleton<CInGameController>.Instance.npcManager.Save();
            this.SaveSerializableData(fileName, data, pAsync);
        }

        public void LoadNPCs(string pWorldName, int pVersion, bool isSave = true)
        {
            string file;
            if (isSave)
            {
                file = this.actualNpcFileName;
            }
            else
            {
                file = GetMapFolderName(pWorldName) + "NPC";
            }

            if (!File.Exists(file))
            {
                return;
            }

            SerializedNPCs data = SerializedNPCs.Load(file);
            if (data == null)
            {
                Debug.LogError("Can not load NPCs, attempting to restart...");
                CSingleton<CCraftingDead>.Instance.LoadMainMenuScene();
                return;
            }

            // pVersion is passed to the NPC manager unchanged.
            CSingleton<CInGameController>.Instance.npcManager.Load(data, pVersion);
        }

        public bool IsChunkInDisk(CPosition3 pos)
        {
            return System.IO.File.Exists(this.actualWorldFolderName + GetChunkFileName(pos));
        }

        public CSerializedChunk LoadChunkFromDisk(CPosition3 pos, bool pBinnary)
        {
            string name = this.GetChunkFullFileName(pos);
            if (System.IO.File.Exists(name))
            {
                return CSerializedChunk.Load(name, pBinnary);
            }

            return null;
        }

        public void SaveChunk(CChunk pChunk, string pWorldName, bool pBinnary, bool isSave = true, bool pAsync = true)
        {
            string fileName;
            if (isSave)
            {
                // In save mode the chunk's own saveFileName is used under the current folder, and
                // pWorldName is ignored.
                fileName = this.actualWorldFolderName + pChunk.saveFileName;
            }
            else
            {
                fileName = GetMapFolderName(pWorldName) + GetChunkFileName(pChunk.position);
            }

            CSerializedChunk serializedChunk = pChunk.CreateSaveData();

            this.SaveSerializableData(fileName, serializedChunk, pAsync);
        }

        public void LoadVerticalChunks(int pChunkPosX, int pChunkPosZ, CBitField64 pChunksMap, CWorld pWorld, ESource pSource, bool pBinnary, bool isSave = true)
        {
            // A zero bit field means the column has no mask, so every chunk height is tried.
            if ((ulong)pChunksMap == 0)
            {
                // old version (without chunksMask)
                this.LoadVerticalChunksOld(pChunkPosX, pChunkPosZ, pWorld, pSource, isSave);
            }
            else
            {
                this.LoadVerticalChunksNew(pChunkPosX, pChunkPosZ, pChunksMap, pWorld, pSource, pBinnary, isSave);
            }
        }

        private void LoadVerticalChunksNew(int pChunkPosX, int pChunkPosZ, CBitField64 pChunksMap, CWorld pWorld, ESource pSource, bool pBinnary, bool isSave)
        {
            CPosition3 chunk = new CPosition3(pChunkPosX, 0, pChunkPosZ);

            // Bit n marks that the chunk n chunks up exists. The scan runs from the top down and
            // converts n to blocks. For example, with chunkSize 16, bit 3 gives y = 48.
            int maxChunkY = pWorld.MaxWorldSizeChunks.y;
            for (int chunkY = maxChunkY; chunkY >= 0; --chunkY)
            {
                if (pChunksMap.GetBit(chunkY))
                {
                    chunk.y = chunkY * pWorld.chunkSize;
                    try
                    {
                        if (isSave)
                        {
                            this.LoadChunkFromSave(pWorld, chunk, pSource, pBinnary);
                        }
                        else
                        {
                            this.LoadChunkFromMap(pWorld, chunk, pSource);
                        }
                    }
                    catch
                    {
                        CDebug.Log("Nepodarilo sa nacitat chunk " + chunk + ", nacitanie sa zopakuje");
                        pWorld.AddPositionToGenerateQueue(chunk, pSource);
                    }
                }
            }
        }

        private void LoadVerticalChunksOld(int pChunkPosX, int pChunkPosZ, CWorld pWorld, ESource pSource, bool isSave)
        {
            // Steps from y = 0 in chunkSize increments up to the world height in blocks. Heights
            // without a file are skipped inside LoadChunkFromSave and LoadChunkFromMap.
            int maxY = pWorld.MaxWorldSizeBlocks.y;

            if (isSave)
            {
                CPosition3 chunk = new CPosition3(pChunkPosX, 0, pChunkPosZ);
                while (chunk.y < maxY)
                {
                    try
                    {
                        // Saves without a mask are always read in the text format.
                        this.LoadChunkFromSave(pWorld, chunk, pSource, false);
                    }
                    catch
                    {
                        CDebug.Log("Nepodarilo sa nacitat chunk " + chunk + ", nacitanie sa zopakuje");
                        pWorld.AddPositionToGenerateQueue(chunk, pSource);
                    }

                    chunk.y += pWorld.chunkSize;
                }
            }
            else
            {
                CPosition3 chunk = new CPosition3(pChunkPosX, 0, pChunkPosZ);
                while (chunk.y < maxY)
                {
                    // Unlike the save branch, an exception here is not caught.
                    this.LoadChunkFromMap(pWorld, chunk, pSource);

                    chunk.y += pWorld.chunkSize;
                }
            }
        }

        public void LoadChunkFromMap(CWorld pWorld, CPosition3 pChunkPosition, ESource pSource)
        {
            string name = GetMapFolderName(pWorld.worldName) + GetChunkFileName(pChunkPosition);
            if (System.IO.File.Exists(name))
            {
                // Map chunks are always read as binary.
                CSerializedChunk data = CSerializedChunk.Load(name, true);
                pWorld.CreateBlocksFromSave(data, pChunkPosition, pSource);
            }
        }

        public void LoadChunkFromSave(CWorld pWorld, CPosition3 pChunkPosition, ESource pSource, bool pBinnary)
        {
            string name = this.GetChunkFullFileName(pChunkPosition);
            if (System.IO.File.Exists(name))
            {
                CSerializedChunk data = CSerializedChunk.Load(name, pBinnary);
                pWorld.CreateBlocksFromSave(data, pChunkPosition, pSource);
            }
        }

        public List<string> GetSavedPOI()
        {
            List<string> result = new List<string>();

            if (System.IO.Directory.Exists(savePOIFolderName))
            {
                // Lists both .txt and .bytes names, so a POI stored in both formats appears twice.
                var fileNames = Directory.GetFiles(savePOIFolderName, "*.txt", SearchOption.TopDirectoryOnly);
                foreach (var fileName in fileNames)
                {
                    result.Add(Path.GetFileNameWithoutExtension(fileName));
                }

                fileNames = System.IO.Directory.GetFiles(CStorage.savePOIFolderName, "*.bytes", SearchOption.TopDirectoryOnly);
                foreach (var fileName in fileNames)
                {
                    result.Add(Path.GetFileNameWithoutExtension(fileName));
                }
            }

            return result;
        }

        public List<string> GetSavedMaps()
        {
            List<string> result = new List<string>();
            if (System.IO.Directory.Exists(CStorage.mapFolderName))
            {
                string[] directories = System.IO.Directory.GetDirectories(CStorage.mapFolderName);
                foreach (string directory in directories)
                {
                    result.Add(new System.IO.DirectoryInfo(directory).Name);
                }
            }

            return result;
        }

        public void SavePoi(CSerializedPoi pData, string pPoiName)
        {
            string ext = pData.binnary ? ".bytes" : ".txt";
            // Written synchronously, with the extension matching the data's format.
            this.SaveSerializableData(savePOIFolderName + pPoiName + ext, pData, false);
        }

        /// <summary>
        /// Text is chosen only when a .txt file and no .bytes file exists on disk; without either
        /// (a built player has no Resources folder on disk) it is binary, as POIs are saved. The
        /// data is then read through Resources.Load.
        /// </summary>
        public static CSerializedPoi LoadPoi(string pPoiName)
        {
            // True unless a .txt file exists and no .bytes file does.
            bool binnary = System.IO.File.Exists(CStorage.savePOIFolderName + pPoiName + ".bytes")
                || !System.IO.File.Exists(CStorage.savePOIFolderName + pPoiName + ".txt");
            return CSerializedPoi.Load(CStorage.savePOIResourcesFolderName + pPoiName, binnary);
        }

        private struct LoadChunkArgs
        {
            public System.Action<CSerializedChunk> action;
            public string fileName;
            public bool binnary;
        }

        /// <summary>
        /// The callback is called only when the chunk loads without an exception. Failures are
        /// silently dropped.
        /// </summary>
        private void LoadJsonChunkData(string pSaveFile, System.Action<CSerializedChunk> pOnLoadAction, bool pBinnary, bool pAsync = true)
        {
            LoadChunkArgs args = new LoadChunkArgs
            {
                action = pOnLoadAction,
                fileName = pSaveFile,
                binnary = pBinnary
            };

            if (pAsync)
            {
                this.threadManager.InvokeAsync(readChunkCallback, args);
            }
            else
            {
                readChunkCallback(args);
            }
        }

        private struct SaveArgs
        {
            public JsonSerializableBase data;
            public string fileName;
        }

        private void SaveSerializableData(string pSaveFile, JsonSerializableBase pClass, bool pAsync = true)
        {
            // A null file name, or the read-only debug setting, means nothing is written.
            if (pSaveFile == null || CScriptableSingleton<CConfigDebug>.Instance.readOnly)
            {
                return;
            }

            SaveArgs args = new SaveArgs
            {
                data = pClass,
                fileName = pSaveFile
            };

            if (pAsync)
            {
                // Only the object reference is queued. The data is serialized when the worker runs
                // saveCallback, not at the time of this call.
                this.threadManager.InvokeAsync(saveCallback, args);
            }
            else
            {
                saveCallback(args);
            }
        }

        private static readonly WaitCallback saveCallback = delegate (object param)
        {
            SaveArgs args = (SaveArgs)param;
            // While a rename is in progress, the path is moved into the new world folder.
            if (worldRenamed)
            {
                args.fileName = CSingleton<CCraftingDead>.Instance.storage.GetNewSaveFile(args.fileName);
            }

            args.data.Save(args.fileName);
            if (args.fileName.EndsWith("_tmp"))
            {
                // Strips the 4-character "_tmp" suffix, so "world_tmp" replaces "world". No backup
                // is kept, and the target must already exist, otherwise File.Replace throws.
                File.Replace(args.fileName, args.fileName.Substring(0, args.fileName.Length - 4), null, true);
            }
        };

        private static readonly WaitCallback readChunkCallback = delegate (object param)
        {
            LoadChunkArgs args = (LoadChunkArgs)param;
            if (worldRenamed)
            {
                args.fileName = CSingleton<CCraftingDead>.Instance.storage.GetNewSaveFile(args.fileName);
            }

            try
            {
                // Any load error is swallowed, and the action is then not called.
                CSerializedChunk chunk = CSerializedChunk.Load(args.fileName, args.binnary);
                args.action(chunk);
            }
            catch
            {
            }
        };

        private struct RenameWorldArgs
        {
            public string oldName;
            public string newName;
            public CStorage storage;
        }

        /// <summary>
        /// Static, so it is shared by all instances and the worker threads. Both callbacks read it.
        /// </summary>
        private static bool worldRenamed = false;

        private static readonly WaitCallback renameWorldCallback = delegate (object args)
        {
            RenameWorldArgs worldArgs = (RenameWorldArgs)args;
            // SetWorldName runs with its default, so the new folder is always under Saves. If the
            // new path equals the old one, nothing moves and the flag stays unset.
            worldArgs.storage.SetWorldName(worldArgs.newName);
            if (worldArgs.oldName == worldArgs.storage.actualWorldFolderName)
            {
                return;
            }

            CDebug.Log("World renaming begin");
            // Directory.Move throws if the target folder already exists.
            Directory.Move(worldArgs.oldName, worldArgs.storage.actualWorldFolderName);
            worldRenamed = true;
            // The flag stays set until renamedFinished runs through the thread controller.
            worldArgs.storage.threadManager.AddToAsyncThread(renamedFinished, null);
        };

        private static readonly WaitCallback renamedFinished = delegate (object args)
        {
            CDebug.Log("World renaming end");
            worldRenamed = false;
        };

        public void Log(string text)
        {
        }

        public void WriteLogsToFile()
        {
        }
    }
}
