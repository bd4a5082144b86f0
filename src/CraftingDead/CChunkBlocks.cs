/*
 * Serializes the blocks of one chunk either as JSON, using parallel lists of cell positions and
 * SBlockInfo values, or as a compact binary file. Every non-empty block takes 15 bytes, and the
 * file ends with one byte for the p flag. The constructor holds on to the live chunk and its block
 * array, and Save picks the format from the binnary flag. Either save path then marks the chunk as
 * saved. Load rebuilds only the k and v lists, which works the same way for both formats.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SolvoTix;

namespace CraftingDead
{
	#region helper classes
	[Serializable]
	public struct SBlockInfo
	{
		/// <summary>
		/// Each field carries a single-letter name to keep the serialized JSON short, and the
		/// trailing comments give each field's meaning.
		/// </summary>
		public EBlockType t; //blocktype
		public EDirection f; //face direction
		public EDirection y; //textureDirection
		public ERotation x; //x rotation
		public ERotation z; //z rotation
        public short h; //Health;
        
		public SBlockInfo(
            EBlockType pBlockType, 
            EDirection pDirection, 
            EDirection pTextureDir,
			ERotation pRotationX, 
            ERotation pRotationZ,
            short pHealth)
		{
			t = pBlockType;
			f = pDirection;
			y = pTextureDir;
			x = pRotationX;
			z = pRotationZ;
            h = pHealth;
        }

        public override String ToString()
        {
            return CStringBuilder.Instance.ToString(
                "Type: ", t, 
                ", Block direction: ", f,
                ", Texture direction: ", y,
                ", X rotation: ", x,
                ", Y rotation: ", z);
        }
	}
	#endregion

	#region class CSerializedChunk
	[Serializable]
	public class CSerializedChunk : JsonSerializableBase
	{
		/// <summary>
		/// Each binary record takes 15 bytes: two bytes each for x, y and z, one byte each for
		/// type, face direction and texture direction, and two bytes each for x rotation, z
		/// rotation and health.
		/// </summary>
		private const int BLOCK_SIZE = 15;
		private const int BLOCK_COUNT = CChunk.smallSize;
		/// <summary>
		/// This is the number of cells in a cube with BLOCK_COUNT cells per side, which is the
		/// largest number of records a save can write.
		/// </summary>
		private const int CHUNK_TOTAL_SIZE = BLOCK_COUNT * BLOCK_COUNT * BLOCK_COUNT;

		public List<CPosition3> k;
		public List<SBlockInfo> v;

		public bool p;

		private CBlock[][][] blocks;

		private CChunk chunk;

		#region privates

		//data array stores binary save data
		private byte[] data;
		#endregion

        private CSerializedChunk() { }

		public CSerializedChunk(
			CChunk pChunk, 
			CBlock[][][] pBlocks, 
			bool pBinnary)
		{
			chunk = pChunk;
			blocks = pBlocks;
			binnary = pBinnary;

			if(pBinnary)
			{
				// The buffer is sized for every cell to be filled, plus one byte for the trailing
				// p flag.
				data = new byte[BLOCK_SIZE * CHUNK_TOTAL_SIZE + 1];
			}
			else
			{
				k = new List<CPosition3> (CHUNK_TOTAL_SIZE);

				v = new List<SBlockInfo> (CHUNK_TOTAL_SIZE);
			}
		}

		public static CSerializedChunk Load(string pFilePath, bool pBinnary)
        {
            if(pBinnary)
            {
				return LoadBinnary (pFilePath);
            }
            return LoadFromJson<CSerializedChunk>(pFilePath);
        }

		private static CSerializedChunk LoadBinnary(string pFilePath)
		{
			try
			{
				byte[] chunkData = File.ReadAllBytes (pFilePath);

				// A file written by SaveBinnary always ends with the flag byte, so its length
				// leaves a remainder of 1 when divided by 15. A length that is an exact multiple
				// of 15 holds records only.
				bool hasProcessedFlag = chunkData.Length % BLOCK_SIZE == 1;

				// For example, 3 blocks plus the flag give 46 bytes: 46 % 15 is 1, so blocksCount
				// is (46 - 1) / 15 = 3, and the flag is read from byte 45.
				int blocksCount = hasProcessedFlag 
					? (chunkData.Length - 1) / BLOCK_SIZE 
					: chunkData.Length / BLOCK_SIZE;
				var save = new CSerializedChunk
				{
					k = new List<CPosition3>(blocksCount),
					v = new List<SBlockInfo>(blocksCount)
				};
				int byteCount = 0;

				for (int i = 0; i < blocksCount; i++)
				{
					// Each coordinate is rebuilt from two little-endian bytes, low byte first,
					// which reverses the order SaveBinnary writes them in.
					save.k.Add(new CPosition3
					{
						x = chunkData[byteCount] | (chunkData[byteCount + 1] << 8),
						y = chunkData[byteCount + 2] | (chunkData[byteCount + 3] << 8),
						z = chunkData[byteCount + 4] | (chunkData[byteCount + 5] << 8)
					});

					save.v.Add(new SBlockInfo
						{
							t = (EBlockType)chunkData[byteCount + 6],
							f = (EDirection)chunkData[byteCount + 7],
							y = (EDirection)chunkData[byteCount + 8],
							x = (ERotation)(chunkData[byteCount + 9] | (chunkData[byteCount + 10] << 8)),
							z = (ERotation)(chunkData[byteCount + 11] | (chunkData[byteCount + 12] << 8)),
							h = (short)(chunkData[byteCount + 13] | (chunkData[byteCount + 14] << 8))
						});

					byteCount += BLOCK_SIZE;
				}

				if (hasProcessedFlag)
				{
					save.p = chunkData[byteCount] == 1;
				}
				return save;
			}
			catch (Exception ex)
			{
				CDebug.LogError(ex.Message);
				// The error message is logged and the exception is then rethrown, so callers still
				// see the failure.
				throw;
			}
		}
			
		public override void Save(string pFilePath)
		{
			if(binnary)
			{
				SaveBinnary (pFilePath);
			}
			else
			{
				SaveJson (pFilePath);
			}
		}

		private void SaveBinnary(string pFilePath)
		{
			int byteCounter = 0;
			using (var writer = new BinaryWriter(new FileStream(pFilePath, FileMode.Create)))
			{
				var cell = CPosition3.zero;
				// The x-y-z nested loops visit every cell, and cells with type None are skipped,
				// so the file holds only records for occupied cells, written in loop order.
				for(cell.x = 0; cell.x < BLOCK_COUNT; cell.x++)
				{
					for(cell.y = 0; cell.y < BLOCK_COUNT; cell.y++)
					{
						for(cell.z = 0; cell.z < BLOCK_COUNT; cell.z++)
						{
							CBlock block = blocks[cell.x][cell.y][cell.z];
							if(block.type == EBlockType.None)
							{
								continue;
							}
							data[byteCounter] = (byte)block.x;
							data[byteCounter + 1] = (byte)(block.x >> 8);

							data[byteCounter + 2] = (byte)block.y;
							data[byteCounter + 3] = (byte)(block.y >> 8);

							data[byteCounter + 4] = (byte)block.z;
							data[byteCounter + 5] = (byte)(block.z >> 8);

							data[byteCounter + 6] = (byte)block.type;
							data[byteCounter + 7] = (byte)block.directions.blockDirection;
							data[byteCounter + 8] = (byte)block.directions.textureDirection;

							short value;
							value = (short)block.directions.blockRotationX;
							data[byteCounter + 9] = (byte)value;
							data[byteCounter + 10] = (byte)(value >> 8);

							value = (short)block.directions.blockRotationZ;
							data[byteCounter + 11] = (byte)value;
							data[byteCounter + 12] = (byte)(value >> 8);

							value = block.health;
							data[byteCounter + 13] = (byte)value;
							data[byteCounter + 14] = (byte)(value >> 8);

							byteCounter += BLOCK_SIZE;
						}
					}
				}

				// After the last record, the flag byte is written as 1 or 0. This is the extra
				// byte that LoadBinnary detects through the length remainder.
				data[byteCounter++] = p ? (byte)1 : (byte)0;

				// Only the filled part of the buffer is written, so the file length is 15 times
				// the number of blocks, plus 1.
				writer.Write(data, 0, byteCounter);
			}
			// The chunk is marked Saved only after the using block has closed the file.
			chunk.saveState = CChunk.SaveState.Saved;
		}

		private void SaveJson(string pFilePath)
		{
			// The lists are cleared first, so saving the same object again rewrites the lists
			// instead of adding to them.
			k.Clear ();
			v.Clear ();
			// When the chunk reports no current blocks, the block array is not scanned at all and
			// the JSON holds empty lists.
			if(chunk.currentBlocks.Count > 0)
			{
				var cell = CPosition3.zero;
				for(cell.x = 0; cell.x < BLOCK_COUNT; cell.x++)
				{
					for(cell.y = 0; cell.y < BLOCK_COUNT; cell.y++)
					{
						for(cell.z = 0; cell.z < BLOCK_COUNT; cell.z++)
						{
							CBlock block = blocks[cell.x][cell.y][cell.z];
							if(block.type == EBlockType.None)
							{
								continue;
							}
							k.Add(cell);
							v.Add(block.blockInfo);
						}
					}
				}
			}

			chunk.saveState = CChunk.SaveState.Saved;

			this.SaveToJson(pFilePath);
		}
	}
	#endregion
}
