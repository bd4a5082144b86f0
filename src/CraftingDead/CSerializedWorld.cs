/*
 * Holds a JSON snapshot of a world and its day cycle. Init creates the empty collections, Set
 * copies the current state of a CWorld and a CDayController into them, and Save and Load go
 * through the JSON helpers of the base class. Set clears the lists before filling them, so they
 * must already exist, either from Init or from a loaded file.
 */
namespace CraftingDead
{
    using System.Collections.Generic;

    [System.Serializable]
    public class CSerializedWorld : JsonSerializableBase
    {
        public int version = 9;
        public int chunk_version;
        /// <summary>
        /// Paired by index with map2D_chunkBitArray: entry i of one belongs to entry i of the
        /// other.
        /// </summary>
        public List<CPosition2> map2D;
        public List<ulong> map2D_chunkBitArray;
        public CCraftingDead.EGameMode gameMode;
        public CTexturePackManager.ETexturePack texturePack;
        public int seed;
        public int chunkSize;
        public CPosition3 minWorldSize;
        public CPosition3 maxWorldSize;
        public CPosition3 mapSize;
        /// <summary>
        /// Paired by index with doors_v. The dictionary is stored as two lists because JsonUtility
        /// does not serialize dictionaries.
        /// </summary>
        public List<CPosition3> doors_k;
        public List<bool> doors_v;
        public float seconds;
        public CSerializedChests serializedChests;
        public List<CPosition3> bedPositions;
        public bool isDay;
        public int dayCount;

        public CSerializedWorld() { }

        public CSerializedWorld Init()
        {
            this.map2D = new List<CPosition2>();
            this.map2D_chunkBitArray = new List<ulong>();
            this.doors_k = new List<CPosition3>();
            this.doors_v = new List<bool>();
            this.serializedChests = new CSerializedChests().Init();

            return this;
        }

        public CSerializedWorld Set(CWorld pWorld, CDayController pDayController)
        {
            gameMode = pWorld.gameMode;
            seed = pWorld.Seed;
            chunkSize = pWorld.chunkSize;
            mapSize = pWorld.EditorMapSize;
            minWorldSize = pWorld.MinWorldSizeChunks;
            maxWorldSize = pWorld.MaxWorldSizeChunks;
            chunk_version = pWorld.chunk_version;

            // Clearing first lets Set be called again without producing duplicate entries.
            map2D.Clear();
            map2D_chunkBitArray.Clear();
            foreach (var kv in pWorld.allProcessedChunks2D)
            {
                map2D.Add(kv.Key);
                map2D_chunkBitArray.Add((ulong)kv.Value);
            }

            doors_k.Clear();
            doors_v.Clear();
            foreach (var kv in pWorld.doorStateMap)
            {
                doors_k.Add(kv.Key);
                doors_v.Add(kv.Value);
            }

            this.serializedChests.chests.Clear();
            foreach (var kv in pWorld.chestMap)
            {
                // Each chest contributes the result of its own Save call.
                this.serializedChests.chests.Add(kv.Value.Save());
            }

            this.seconds = pDayController.seconds;
            this.isDay = pDayController.isDay;
            this.dayCount = pDayController.dayCount;
            this.texturePack = pWorld.texturePack;
            // This is a list reference, so later changes to the world's bed list also show up in
            // this object.
            this.bedPositions = pWorld.bedPositions;

            return this;
        }

        public static CSerializedWorld Load(string pFilePath)
        {
            // Returns null when the file can not be read or parsed.
            return LoadFromJson<CSerializedWorld>(pFilePath);
        }

        public override void Save(string pFilePath)
        {
            this.SaveToJson(pFilePath);
        }
    }
}
