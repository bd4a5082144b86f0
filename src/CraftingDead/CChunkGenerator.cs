/*
 * Base class of the biome chunk generators. It decides which vertical chunk layers of a column
 * need work and hands them to loading or generation. It also offers helpers that the biome
 * subclasses share. GenerateVerticalChunks either loads the layers recorded for a column or, for a
 * new column, walks down from its highest terrain layer. Each layer reaches CreateChunkContent
 * directly or through the world queue; that method loads stored data and calls the subclass's
 * GenerateRandomChunk only for sources other than disk loading. Init must run first, because it
 * fills the world, storage and NPC references and builds the height generator.
 */
using UnityEngine;

namespace CraftingDead {
	public abstract class CChunkGenerator {
		protected CWorld world;
		protected CStorage storage;
		protected CNpcManager npcManager;
		protected readonly Rect emptyRect = new Rect(0, 0, 0, 0);
		/// <summary>
		/// This is the sum of all rare block weights. Subclasses compare a random value against it
		/// before calling GetRareBlock.
		/// </summary>
		protected float totalRareBlocksProbability;

		public readonly EBiomeType generatorType;
		public abstract void GenerateRandomChunk(CPosition3 pChunkPos, ESource pSource);

		protected CChunkGenerator(EBiomeType pBiomeType) {
			generatorType = pBiomeType;
		}
		public CTreeGenerator treeGenerator { get { return world.treeGenerator; } }
		public CPoiGenerator poiGenerator { get { return world.poiGenerator; } }
		public CDynamicTerrainGenerator terrainGenerator { get; protected set; }

		/// <summary>
		/// Reads the shared services from singletons, so it must run after they exist. Each call
		/// builds a fresh height generator with a random seed from 1 to 1023 and recomputes the
		/// weight sum from zero.
		/// </summary>
		public void Init() {
			storage = SolvoTix.CSingleton<CCraftingDead>.Instance.storage;
			world = SolvoTix.CSingleton<CInGameController>.Instance.world;
			npcManager = SolvoTix.CSingleton<CInGameController>.Instance.npcManager;
			terrainGenerator = new CDynamicTerrainGenerator(CConfigTerrain.C_GEN_MIN_HEIGHT, CConfigTerrain.C_GEN_MAX_HEIGHT, UnityEngine.Random.Range(1, 1024));
			totalRareBlocksProbability = 0;
			for(int i = 0; i < CConfigTerrain.blocksRareGeneratorData.Count; i++) {
				totalRareBlocksProbability += CConfigTerrain.blocksRareGeneratorData[i].Item2;
			}
		}

		public void GenerateVerticalChunks(int x, int z, ESource pSource) {
			// Vezmu a overim zda dane chunky s danou pozici x, z uz byli vygenerované
			CPosition2 chunkPosition2D = new CPosition2(x / CChunk.smallSize, z / CChunk.smallSize);
			// The column key is the block position divided by smallSize. Add fails while this
			// column is already in the processed set, so repeated requests return here.
			if(!world.currentProcessedChunks2D.Add(chunkPosition2D)) {
				return;
			}
			CBitField64 loadStateChunksMap = 0;

			bool wasChunkAlreadyChecked = world.allProcessedChunks2D.TryGetValue(chunkPosition2D, out loadStateChunksMap);
			// A stored nonzero bit map means the column's layers were recorded earlier. Init and
			// respawn sources load them at once through storage; other sources queue them from the
			// bit map.
			if(wasChunkAlreadyChecked && (ulong)loadStateChunksMap > 0) {
				switch(pSource) {
					case ESource.InitWorldGenerator:
					case ESource.InitDiskLoader:
					case ESource.RespawnLoader: {
						storage.LoadVerticalChunks(x, z, loadStateChunksMap, world, pSource, world.SupportBinnarySave, true);
						break;
					}
					default: {
						LoadVerticalChunks(x, z, loadStateChunksMap);
						break;
					}
				}
			}
			else {
				// Recording 0 marks the column as checked before its layers exist.
				world.allProcessedChunks2D[chunkPosition2D] = 0;

				// The walk starts at the column's highest terrain, snapped by
				// GetClosestChunkCoord. For example, with smallSize 16 and a snapped start of 32,
				// the loop handles layers 32, 16 and 0.
				int posY = GetMax(x, z);
				posY = CWorld.GetClosestChunkCoord(posY);
				CPosition3 chunkPos = new CPosition3(x, posY, z);

				// Projdu vsechny chunky v y-ovem smeru a vygenerujeme vsechny nenalezene
				while(chunkPos.y >= 0) {
					// Init and respawn sources build each layer immediately; every other source
					// queues it as world generation.
					switch(pSource) {
						case ESource.InitWorldGenerator:
						case ESource.InitDiskLoader:
						case ESource.RespawnLoader: {
							CreateChunkContent(chunkPos, pSource);
							break;
						}
						default: {
							world.AddPositionToGenerateQueue(chunkPos, ESource.WorldGenerator);
							break;
						}
					}
					chunkPos.y -= CChunk.smallSize; // Jdu o jedno patro dolu
				}
			}
		}

		public void LoadVerticalChunks(int pChunkPosX, int pChunkPosZ, CBitField64 pChunksMap) {
			// A zero map has no per-layer bits, so every layer from 0 up to the world height in
			// blocks is queued.
			if((ulong)pChunksMap == 0) { // Old save loader
				LoadVerticalChunksOld(pChunkPosX, pChunkPosZ);
			}
			else { // Super fast save loader
				LoadVerticalChunksNew(pChunkPosX, pChunkPosZ, pChunksMap);
			}
		}

		private void LoadVerticalChunksOld(int pChunkPosX, int pChunkPosZ) {
			const int smallSize = CChunk.smallSize;
			int max = world.MaxWorldSizeBlocks.y;
			CPosition3 chunkPos = new CPosition3(pChunkPosX, 0, pChunkPosZ);
			while(chunkPos.y < max) {
				world.AddPositionToGenerateQueue(chunkPos, ESource.DiskLoader);
				chunkPos.y += smallSize;
			}
		}

		private void LoadVerticalChunksNew(int pChunkPosX, int pChunkPosZ, CBitField64 pChunksMap) {
			CPosition3 chunkPos = new CPosition3(pChunkPosX, 0, pChunkPosZ);
			// Bit i stands for the layer at height i * smallSize. Layers are queued from the top
			// bit down, and only where the bit is set.
			for(int chunkPosY = world.MaxWorldSizeChunks.y; chunkPosY >= 0; chunkPosY--) {
				if(pChunksMap.GetBit(chunkPosY)) {
					chunkPos.y = chunkPosY * CChunk.smallSize;
					world.AddPositionToGenerateQueue(chunkPos, ESource.DiskLoader);
				}
			}
		}

		public void CreateChunkContent(CPosition3 pChunkPos, ESource pSource) {
			try {
				if(world.EditorLoadMap)
					storage.LoadChunkFromMap(world, pChunkPos, pSource);
				else
					storage.LoadChunkFromSave(world, pChunkPos, pSource, world.SupportBinnarySave);

			}
			catch {
				// A failed load is logged and the same position is queued again with the same
				// source; nothing is generated on this attempt.
				SolvoTix.CDebug.Log("Nepodarilo sa nacitat chunk " + pChunkPos + ", nacitanie sa zopakuje");
				world.AddPositionToGenerateQueue(pChunkPos, pSource);
				return;
			}
			// Loading from disk ends the work here; every other source goes on to random
			// generation over the loaded data.
			if(pSource == ESource.DiskLoader || pSource == ESource.InitDiskLoader) {
				// Na generovanie chunku nepotrebujem centroid!
				return;
			}
			GenerateRandomChunk(pChunkPos, pSource);
		}

		// Metoda vrati maximálna výšku v chunku, ktorá by mala byť generovaná.
		// Pomocou tohot maxima sa dá jednoducho algoritmicky vypocitat aké chunky sa majú generovaž smerom hore a dole.
		private int GetMax(int pChunkPosX, int pChunkPosZ) {
			int max = 0;
			int y;
			// Scans the smallSize by smallSize columns from the given corner. The result is never
			// below 0, even if every height is lower.
			for(int posX = pChunkPosX, endX = pChunkPosX + CChunk.smallSize; posX < endX; posX++) {
				for(int posZ = pChunkPosZ, endZ = pChunkPosZ + CChunk.smallSize; posZ < endZ; posZ++) {
					y = terrainGenerator.GetRandomHeight(posX, posZ);
					if(y > max) max = y;
				}
			}
			return max;
		}

		/// <summary>Pripravi teren pod POI, zarovna plochu</summary>
		protected void SetTerrainUnderPoi(CPosition3 pPoiPosition, Rect pChunkRect, SPoiPosInfo pLimits, int pPlusRadius) {
			int posXStart, posZStart, posXMax, posZMax, posY, fillY;
			// The area is the POI limits moved to the POI position and widened by pPlusRadius on
			// every side.
			posXStart = pPoiPosition.x +pLimits.limitMin.x -pPlusRadius;
			posZStart = pPoiPosition.z +pLimits.limitMin.y -pPlusRadius;
			posXMax = pPoiPosition.x +pLimits.limitMax.x +pPlusRadius;
			posZMax = pPoiPosition.z +pLimits.limitMax.y +pPlusRadius;
			Vector2 setPosition = new Vector2();
			for(int posX = posXStart; posX <= posXMax; posX++) {
				setPosition.x = posX;
				for(int posZ = posZStart; posZ <= posZMax; posZ++) {
					setPosition.y = posZ;
					// Columns inside pChunkRect are skipped. Callers pass the chunk they just
					// generated, where the columns under the POI already took the POI height.
					if(pChunkRect.Contains(setPosition)) continue;
					posY = terrainGenerator.GetRandomHeight(posX, posZ);
					// Only columns at or below the POI base are raised. For example, height 10
					// with POI y 13 gets Rock at 10, 11 and 12 and WasteLand at 13. Higher ground
					// is left untouched.
					if(posY <= pPoiPosition.y) {
						for(fillY = posY; fillY < pPoiPosition.y; fillY++)
							world.CreateBlock(EBlockType.Rock, posX, fillY, posZ, SDirectionInfo.defaultDirection, ESource.PoiTerrainGenerator);
						world.CreateBlock(EBlockType.WasteLand, posX, pPoiPosition.y, posZ, SDirectionInfo.defaultDirection, ESource.PoiTerrainGenerator);
					}
				}
			}
		}

		protected EBlockType GetRareBlock(float pRandomValue) {
			float probabilityCounter = 0;
			// Walks the weights as a running sum and returns the first block whose sum reaches the
			// value. For example, weights 0.01 and 0.02 with value 0.015 give the second block. A
			// value above the total falls through to Stones.
			for(int i = 0, iMax = CConfigTerrain.blocksRareGeneratorData.Count; i < iMax; i++) {
				SolvoTix.Tuple<EBlockType, float> value = CConfigTerrain.blocksRareGeneratorData[i];
				probabilityCounter += value.Item2;
				if(pRandomValue <= probabilityCounter) return value.Item1;
			}
			return EBlockType.Stones;
		}
	}
}
