/*
 * Generates one field chunk layer. The chunk is reused or taken from the recycler, a POI may be
 * placed, and each column is filled to the height the shared height generator gives. The bottom
 * layer gets bedrock and a noise band of stone and rare blocks, and the rest up to the surface is
 * rock. The surface is grass or ground. Columns whose terrain ends in this layer may get an NPC
 * (at most one per chunk), a plant, a mushroom or a tree. After the columns, the POI offset is
 * saved and the ground around the POI outside the chunk is levelled.
 */
using UnityEngine;

namespace CraftingDead {
	public class CFieldChunkGenerator : CChunkGenerator {
		public CFieldChunkGenerator(EBiomeType pBiomeType) : base(pBiomeType) {}

		public override void GenerateRandomChunk(CPosition3 pChunkPos, ESource pSource) {
			CWorld world = this.world;
			float totalRareBlocksProbability = this.totalRareBlocksProbability;
			int chunkPosY = pChunkPos.y, max = chunkPosY + CChunk.smallSize, maxTerrainGenerateRange1 = max - 1;
			int y, firstFreeY;
			bool isSurfaceChunk = pChunkPos.y == 0;
			int surfaceHeight = 0;
			bool spawnedNpc = true;
			// The tree chance is rolled once and used by every column of this chunk.
			float naturalBushChance = UnityEngine.Random.Range(CConfigTerrain.C_TREES_PROBABILITY_MIN, CConfigTerrain.C_TREES_PROBABILITY_MAX);
			SPoiPosInfo poiPositions = SPoiPosInfo.empty;
			int poiHeight = 0;
			Rect poiRect = emptyRect;
			bool generatedPoi = false;
			CPosition3 poiPosition = CPosition3.zero;
			CChunk chunk = world.GetChunkByChunkPosition(pChunkPos);
			// A chunk that already records poiY of 0 or more is treated as holding a POI, so no
			// new POI is rolled and no trees are planted.
			if(chunk) {
				if(chunk.poiY > -1) {
					generatedPoi = true;
					poiPosition.y = pChunkPos.y + chunk.poiY;
				}
			}
			else if(!(chunk = SolvoTix.CSingleton<CInGameController>.Instance.chunkRecycler.ReceiveNewChunk(pChunkPos))) {
				SolvoTix.CDebug.LogError($"Cannot generate chunk in {pChunkPos}, {pSource}");
				return;
			}
			chunk.biomeType = EBiomeType.Field;
			if(!generatedPoi && UnityEngine.Random.value <= CConfigTerrain.CHANCE_TO_POI_CREATE) {
				// The int Range excludes 2 as its upper bound offset, so the anchor lands from 2
				// to smallSize-3, at least two blocks inside each edge.
				const int minRand = 2, maxRand = CChunk.smallSize - 2;
				int poiPosX = pChunkPos.x + UnityEngine.Random.Range(minRand, maxRand);
				int poiPosZ = pChunkPos.z + UnityEngine.Random.Range(minRand, maxRand);
				int randomHeight = terrainGenerator.GetRandomHeight(poiPosX, poiPosZ);
				// The POI height must fall inside this layer and below its top row.
				if(randomHeight >= chunkPosY && randomHeight < maxTerrainGenerateRange1 && !SolvoTix.CScriptableSingleton<CConfigDebug>.Instance.noGeneratePOI) {
					string poiName = CConfigTerrain.GetRandomPoi(EBiomeType.Field);
					poiPosition.x = poiPosX;
					poiPosition.y = randomHeight;
					poiPosition.z = poiPosZ;
					if(poiName != null && poiGenerator.SetPoi(poiPosition, poiName, out poiPositions)) {
						poiHeight = randomHeight;
						generatedPoi = true;
						// Width and depth count both limits inclusively, so limits from -1 to 1
						// give a span of 3.
						poiRect = new Rect(poiPosX + poiPositions.limitMin.x, poiPosZ + poiPositions.limitMin.y, poiPositions.limitMax.x - poiPositions.limitMin.x + 1, poiPositions.limitMax.y - poiPositions.limitMin.y + 1);
					}
				}
			}
			int posXIterator = pChunkPos.x + CChunk.smallSize, posZIterator = pChunkPos.z + CChunk.smallSize;
			for(int posX = pChunkPos.x; posX < posXIterator; posX++) {
				for(int posZ = pChunkPos.z; posZ < posZIterator; posZ++) {
					y = terrainGenerator.GetRandomHeight(posX, posZ);
					bool isPoiTerrain = generatedPoi && poiRect.Contains(new Vector2(posX, posZ));
					// The surface is below this chunk, so the column stays empty here, except under the POI.
					if(y < chunkPosY && !isPoiTerrain) continue;
					firstFreeY = chunkPosY;
					// The POI columns take the POI height; others are clamped so the surface block
					// never leaves this layer.
					if(isPoiTerrain) surfaceHeight = poiHeight;
					else surfaceHeight = System.Math.Min(y, maxTerrainGenerateRange1);
					if(isSurfaceChunk) {
						world.CreateBlock(EBlockType.Rock2, posX, 0, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						// Noise sampled at a 0.1 scale sets where the stone band ends; it is
						// capped at the surface height.
						int noiseHeight = (int)(Mathf.PerlinNoise(posX * 0.1f, posZ * 0.1f) * CConfigTerrain.C_RARES_HEIGHT_DIFF) + CConfigTerrain.C_RARES_MIN_HEIGHT;
						noiseHeight = Mathf.Min(noiseHeight, surfaceHeight);
						for(int posY = 1; posY < noiseHeight; posY++) {
							EBlockType block = EBlockType.Stones;
							float random = UnityEngine.Random.value;
							if(random < totalRareBlocksProbability) {
								block = GetRareBlock(random);
							}
							world.CreateBlock(block, posX, posY, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						}
						// Rock starts right above the stone band.
						firstFreeY = noiseHeight;
					}
					// In higher layers firstFreeY is the layer base, so rock starts there.
					if(firstFreeY < max) {
						for(int posY = firstFreeY; posY < surfaceHeight; posY++) {
							world.CreateBlock(EBlockType.Rock, posX, posY, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						}
						if(firstFreeY <= surfaceHeight) {
							// Grass needs the column's terrain to end in this layer and the block
							// above the surface to be empty; otherwise the surface is Ground.
							EBlockType type = y < max && world.GetBlock(new CPosition3(posX, surfaceHeight+1, posZ)) == null ? EBlockType.Grass : EBlockType.Ground;
							world.CreateBlock(type, posX, surfaceHeight, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						}
					}
					// Only columns whose terrain ends inside this layer and that are not under the
					// POI get decoration, tried in order: NPC, plant, mushroom, tree.
					if(y < max && !isPoiTerrain) {
						// The flag clears after one successful spawn, so a chunk gets at most one
						// NPC.
						if(spawnedNpc && UnityEngine.Random.value < CConfigNPC.NPC_PROBABILITY_PER_BLOCK) {
							if(npcManager.GenerateRandomNpcOnBlock(posX, surfaceHeight, posZ))
								spawnedNpc = false;
						}
						else if(UnityEngine.Random.value < CConfigTerrain.C_GRASS_PROBABILITY)
							GenerateRandomPlant(posX, surfaceHeight + 1, posZ);
						else if(UnityEngine.Random.value < CConfigTerrain.C_MUSHROOM_PROBABILITY)
							GenerateMushroom(posX, surfaceHeight + 1, posZ);
						else if(!generatedPoi && UnityEngine.Random.value < naturalBushChance)
							treeGenerator.GenerateRandomTree(posX, surfaceHeight + 1, posZ, EBiomeType.Field);
					}
				}
			}
			// Stores the POI height relative to this layer, or -1 when there is none.
			if(generatedPoi)
				chunk.poiY = (short)(poiPosition.y - pChunkPos.y);
			else
				chunk.poiY = -1;
			// Fills and levels the ground around the POI in neighbouring columns outside this
			// chunk.
			if(generatedPoi) SetTerrainUnderPoi(poiPosition, new Rect(pChunkPos.x, pChunkPos.z, CChunk.smallSize, CChunk.smallSize), poiPositions, 0);
			world.SetProcessedAllVerticalChunks(pChunkPos, 5);
		}

		private void GenerateRandomPlant(int x, int y, int z) {
			// The int Range excludes its maximum, so randomInt is 0 and Plant1 is placed.
			int randomInt = UnityEngine.Random.Range(0, 1);
			switch(randomInt) {
				case 0: {
					world.CreateBlock(EBlockType.Plant1, x, y, z, SDirectionInfo.defaultDirection, ESource.BushGenerator);
					// Low
					break;
				}
				default: {
					break;
				}
			}
		}

		private void GenerateMushroom(int x, int y, int z) {
			// Values 0 and 1 place Mushroom1, 2 places Mushroom2, and 3 places nothing.
			switch(UnityEngine.Random.Range(0, 4)) {
				case 0: case 1: {
					world.CreateBlock(EBlockType.Mushroom1, x, y, z, SDirectionInfo.defaultDirection, ESource.BushGenerator);
					break;
				}
				case 2: {
					world.CreateBlock(EBlockType.Mushroom2, x, y, z, SDirectionInfo.defaultDirection, ESource.BushGenerator);
					break;
				}
			}
		}
	}
}
