/*
 * Collects the blocks of several chunks into two parallel arrays of absolute positions and block
 * infos, and stores them either as JSON or as fixed-size binary records. The constructor skips
 * some blocks and then puts two extra entries at the front that hold the bounding box of the kept
 * positions. Load reads a Resources asset, while Save writes to a file system path. In each case
 * the binnary flag picks the format.
 */
namespace CraftingDead
{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class CSerializedPoi : JsonSerializableBase
    {
        /// <summary>
        /// Size of one binary record: three 4-byte coordinates (12 bytes), three single bytes, and
        /// three 2-byte values (6 bytes), which gives 12 + 3 + 6 = 21.
        /// </summary>
        private const int BLOCK_SIZE = 21;

        /// <summary>
        /// Parallel to _v, so _k[i] is the position of _v[i]. After the constructor, index 0 is the
        /// minimum corner and index 1 is the maximum corner.
        /// </summary>
        public CPosition3[] _k;
        public SBlockInfo[] _v;

        private CSerializedPoi() : base()
        {
            // New instances default to the binary format.
            this.binnary = true;
        }

        /// <summary>
        /// pChunkPos[i] is the offset added to every key of pBlocks[i], so pChunkPos must have at
        /// least as many entries as pBlocks.
        /// </summary>
        public CSerializedPoi(List<Dictionary<CPosition3, CBlock>> pBlocks, List<CPosition3> pChunkPos) : this()
        {
            List<CPosition3> positions = new List<CPosition3>();
            List<SBlockInfo> blockInfos = new List<SBlockInfo>();

            int maxX = int.MinValue;
            int maxY = int.MinValue;
            int maxZ = int.MinValue;
            int minX = int.MaxValue;
            int minY = int.MaxValue;
            int minZ = int.MaxValue;

            for (int i = 0; i < pBlocks.Count; ++i)
            {
                var blocks = pBlocks[i];
                CPosition3 chunkPos = pChunkPos[i];

                foreach (var block in blocks)
                {
                    // Absolute position: local key plus chunk offset. For example, key (1,2,3) in
                    // the chunk at (16,0,32) gives (17,2,35).
                    var p = block.Key + chunkPos;

                    // Blocks whose globalPosition.y is 0, and Void blocks, are neither stored nor
                    // counted in the bounds.
                    if (block.Value.globalPosition.y == 0 || block.Value.type == EBlockType.Void)
                    {
                        continue;
                    }

                    if (maxX < p.x) maxX = p.x;
                    if (maxY < p.y) maxY = p.y;
                    if (maxZ < p.z) maxZ = p.z;

                    if (minX > p.x) minX = p.x;
                    if (minY > p.y) minY = p.y;
                    if (minZ > p.z) minZ = p.z;

                    positions.Add(p);
                    blockInfos.Add(block.Value.blockInfo);
                }
            }

            // If no block was kept, the minimum corner stays (int.MaxValue, …) and the maximum
            // stays (int.MinValue, …), and the arrays hold only these two entries.
            positions.Insert(0, new CPosition3(minX, minY, minZ));
            // A default block info keeps _v the same length as _k.
            blockInfos.Insert(0, default(SBlockInfo));

            positions.Insert(1, new CPosition3(maxX, maxY, maxZ));
            blockInfos.Insert(1, default(SBlockInfo));

            this._k = positions.ToArray();
            this._v = blockInfos.ToArray();
        }

        public static CSerializedPoi Load(string pFilePath, bool pBinnary)
        {
            // The path is relative to a Resources folder and has no extension.
            TextAsset data = Resources.Load<TextAsset>(pFilePath);
            if (pBinnary)
            {
                byte[] dataBytes = data.bytes;

                // Integer division drops a trailing partial record. For example, 430 bytes give 20
                // records, and the last 10 bytes are ignored.
                int size = dataBytes.Length / BLOCK_SIZE;

                CSerializedPoi result = new CSerializedPoi();
                result._k = new CPosition3[size];
                result._v = new SBlockInfo[size];
                result.binnary = true;

                int index = 0;
                for (int i = 0; i < size; i++)
                {
                    // Each coordinate is read little-endian. For example, the bytes 0x10, 0x01,
                    // 0x00, 0x00 give 16 + 256 = 272.
                    result._k[i] = new CPosition3
                    {
                        x = dataBytes[index + 0] | dataBytes[index + 1] << 8 | dataBytes[index + 2] << 16 | dataBytes[index + 3] << 24,
                        y = dataBytes[index + 4] | dataBytes[index + 5] << 8 | dataBytes[index + 6] << 16 | dataBytes[index + 7] << 24,
                        z = dataBytes[index + 8] | dataBytes[index + 9] << 8 | dataBytes[index + 10] << 16 | dataBytes[index + 11] << 24
                    };

                    // Bytes 12 to 14 are single-byte enums, and bytes 15 to 20 are three
                    // little-endian 16-bit values.
                    result._v[i] = new SBlockInfo
                    {
                        t = (EBlockType)dataBytes[index + 12],
                        f = (EDirection)dataBytes[index + 13],
                        y = (EDirection)dataBytes[index + 14],
                        x = (ERotation)(dataBytes[index + 15] | dataBytes[index + 16] << 8),
                        z = (ERotation)(dataBytes[index + 17] | dataBytes[index + 18] << 8),
                        h = (short)(dataBytes[index + 19] | dataBytes[index + 20] << 8)
                    };

                    index += BLOCK_SIZE;
                }

                return result;
            }

            return JsonUtility.FromJson<CSerializedPoi>(data.text);
        }

        public override void Save(string pFilePath)
        {
            if (this.binnary)
            {
                // The record count comes from _k, so _v must be at least as long.
                var size = this._k.Length;
                List<byte> dataBytes = new List<byte>();

                for (int i = 0; i < size; ++i)
                {
                    var key = this._k[i];
                    dataBytes.AddRange(CUtility.IntToByte(key.x));
                    dataBytes.AddRange(CUtility.IntToByte(key.y));
                    dataBytes.AddRange(CUtility.IntToByte(key.z));

                    var value = this._v[i];
                    dataBytes.Add((byte)value.t);
                    dataBytes.Add((byte)value.f);
                    dataBytes.Add((byte)value.y);
                    dataBytes.AddRange(CUtility.ShortToByte((short)value.x));
                    dataBytes.AddRange(CUtility.ShortToByte((short)value.z));
                    dataBytes.AddRange(CUtility.ShortToByte(value.h));
                }

                // The bytes are written directly to a file path and replace any existing file.
                System.IO.File.WriteAllBytes(pFilePath, dataBytes.ToArray());
            }
            else
            {
                this.SaveToJson(pFilePath);
            }
        }
    }
}
