/*
 * Builds one desert chunk layer from the shared height generator. It reuses the chunk object or
 * takes one from the recycler, may place one POI, and then fills every column of the layer. In the
 * bottom layer, a bedrock block and a noise-shaped band of sandstone and rare blocks come first.
 * Desert stone then reaches up to the surface, which gets sand. Columns whose terrain ends inside
 * the layer may get an NPC (at most one per chunk), a dead bush or a cactus. Finally the POI
 * offset is stored and the ground around the POI outside this chunk is levelled.
 */
using UnityEngine;

namespace CraftingDead {
	public class CDesertChunkGenerator : CChunkGenerator {
		public CDesertChunkGenerator(EBiomeType pBiomeType) : base(pBiomeType) {}

		public override void GenerateRandomChunk(CPosition3 pChunkPos, ESource pSource) {
			CWorld world = this.world;
			float totalRareBlocksProbability = this.totalRareBlocksProbability;
			// max is the first height above this layer, and maxTerrainGenerateRange1 is its top
			// row, the highest surface this layer may hold.
			int chunkPosY = pChunkPos.y, max = chunkPosY + CChunk.smallSize, maxTerrainGenerateRange1 = max - 1;
			int y, firstFreeY;
			bool isSurfaceChunk = pChunkPos.y == 0;
			int surfaceHeight = 0;
			bool spawnedNpc = true;
			// The cactus chance is rolled once per chunk, between the configured tree limits.
			float naturalBushChance = UnityEngine.Random.Range(CConfigTerrain.C_TREES_PROBABILITY_MIN, CConfigTerrain.C_TREES_PROBABILITY_MAX);
			SPoiPosInfo poiPositions = SPoiPosInfo.empty;
			int poiHeight = 0;
			Rect poiRect = emptyRect;
			bool generatedPoi = false;
			CPosition3 poiPosition = CPosition3.zero;
			CChunk chunk = world.GetChunkByChunkPosition(pChunkPos);
			// An existing chunk with poiY of 0 or more already holds a POI, so no new one is
			// rolled and cacti stay off. A missing chunk comes from the recycler, and generation
			// stops if none is available.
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
			chunk.biomeType = EBiomeType.Desert;
			if(!generatedPoi && UnityEngine.Random.value <= CConfigTerrain.CHANCE_TO_POI_CREATE) {
				// The int Range excludes its maximum, so offsets run from 2 to smallSize-3. This
				// keeps the POI anchor at least two blocks from each chunk edge.
				const int minRand = 2, maxRand = CChunk.smallSize - 2;
				int poiPosX = pChunkPos.x + UnityEngine.Random.Range(minRand, maxRand);
				int poiPosZ = pChunkPos.z + UnityEngine.Random.Range(minRand, maxRand);
				int randomHeight = terrainGenerator.GetRandomHeight(poiPosX, poiPosZ);
				// The POI must stand on terrain inside this layer, below its top row, and the
				// debug config must allow POIs.
				if(randomHeight >= chunkPosY && randomHeight < maxTerrainGenerateRange1 && !SolvoTix.CScriptableSingleton<CConfigDebug>.Instance.noGeneratePOI) {
					string poiName = CConfigTerrain.GetRandomPoi(EBiomeType.Desert);
					poiPosition.x = poiPosX;
					poiPosition.y = randomHeight;
					poiPosition.z = poiPosZ;
					if(poiName != null && poiGenerator.SetPoi(poiPosition, poiName, out poiPositions)) {
						poiHeight = randomHeight;
						generatedPoi = true;
						// The rect covers limitMin through limitMax inclusive, hence the +1. For
						// example, x limits of -2 and 3 give width 6 starting at poiPosX-2.
						poiRect = new Rect(poiPosX + poiPositions.limitMin.x, poiPosZ + poiPositions.limitMin.y, poiPositions.limitMax.x - poiPositions.limitMin.x + 1, poiPositions.limitMax.y - poiPositions.limitMin.y + 1);
					}
				}
			}
			int posXIterator = pChunkPos.x + CChunk.smallSize, posZIterator = pChunkPos.z + CChunk.smallSize;
			for(int posX = pChunkPos.x; posX < posXIterator; posX++) {
				for(int posZ = pChunkPos.z; posZ < posZIterator; posZ++) {
					y = terrainGenerator.GetRandomHeight(posX, posZ);
					bool isPoiTerrain = generatedPoi && poiRect.Contains(new Vector2(posX, posZ));
					// The surface lies below this chunk, so the column stays empty here, except under the POI.
					if(y < chunkPosY && !isPoiTerrain) continue;
					firstFreeY = chunkPosY;
					// Under the POI the surface is forced to the POI height. Elsewhere it is
					// clamped to the top row, so the sand block stays inside this layer.
					if(isPoiTerrain) surfaceHeight = poiHeight;
					else surfaceHeight = System.Math.Min(y, maxTerrainGenerateRange1);
					if(isSurfaceChunk) {
						world.CreateBlock(EBlockType.Rock2, posX, 0, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						// Perlin noise sampled at a 0.1 scale sets the band height, which is then
						// capped at the surface.
						int noiseHeight = (int)(Mathf.PerlinNoise(posX * 0.1f, posZ * 0.1f) * CConfigTerrain.C_RARES_HEIGHT_DIFF) + CConfigTerrain.C_RARES_MIN_HEIGHT;
						noiseHeight = Mathf.Min(noiseHeight, surfaceHeight);
						for(int posY = 1; posY < noiseHeight; posY++) {
							EBlockType block = EBlockType.SandStones;
							float random = UnityEngine.Random.value;
							// A value under the total weight picks a rare block; otherwise the
							// layer keeps sandstone.
							if(random < totalRareBlocksProbability) {
								block = GetRareBlock(random);
							}
							world.CreateBlock(block, posX, posY, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						}
						firstFreeY = noiseHeight;
					}
					// firstFreeY is the first layer not yet filled. The filler runs up to the surface, and
					// the surface block is placed only if firstFreeY has not passed it.
					if(firstFreeY < max) {
						for(int posY = firstFreeY; posY < surfaceHeight; posY++) {
							world.CreateBlock(EBlockType.DesertStones, posX, posY, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						}
						if(firstFreeY <= surfaceHeight) {
							EBlockType type = y <= max && world.GetBlock(new CPosition3(posX, surfaceHeight+1, posZ)) == null ? EBlockType.Sand : EBlockType.Sand;
							world.CreateBlock(type, posX, surfaceHeight, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						}
					}
					// Decoration needs the column's terrain to end inside this layer and not lie
					// under the POI.
					if(y < max && !isPoiTerrain) {
						// The NPC roll comes first, and its flag clears after one successful
						// spawn. A column that passes the NPC roll gets no bush or cactus.
						if(spawnedNpc && UnityEngine.Random.value < CConfigNPC.NPC_PROBABILITY_PER_BLOCK) {
							if(npcManager.GenerateRandomNpcOnBlock(posX, surfaceHeight, posZ))
								spawnedNpc = false;
						}
						else if(UnityEngine.Random.value < CConfigTerrain.C_GRASS_PROBABILITY)
							GenerateRandomPlant(posX, surfaceHeight + 1, posZ);
						else if(!generatedPoi && UnityEngine.Random.value < naturalBushChance)
							GenerateRandomCactus(posX, surfaceHeight + 1, posZ);
					}
				}
			}
			// poiY is stored relative to the layer, so a later pass over this chunk can see the
			// POI; -1 marks a chunk without one.
			if(generatedPoi)
				chunk.poiY = (short)(poiPosition.y - pChunkPos.y);
			else
				chunk.poiY = -1;
			// Levels the ground around the POI only outside this chunk's own square.
			if(generatedPoi) SetTerrainUnderPoi(poiPosition, new Rect(pChunkPos.x, pChunkPos.z, CChunk.smallSize, CChunk.smallSize), poiPositions, 0);
			world.SetProcessedAllVerticalChunks(pChunkPos, 5);
		}

		private void GenerateRandomPlant(int x, int y, int z) {
			// The int Range excludes its maximum, so randomInt is 0 and a dead bush is placed.
			int randomInt = UnityEngine.Random.Range(0, 1);
			switch(randomInt) {
				case 0: {
					world.CreateBlock(EBlockType.DeadBush, x, y, z, SDirectionInfo.defaultDirection, ESource.BushGenerator);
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

		public void GenerateRandomCactus(int x, int y, int z) {
			// The base block is always placed, and each higher block follows with a one-half
			// chance. Heights 1, 2 and 3 therefore come out at 50, 25 and 25 percent. A debug flag
			// turns this off.
			if(SolvoTix.CScriptableSingleton<CConfigDebug>.Instance.noGenerateTrees) return;
			world.CreateBlock(EBlockType.Cactus, x, y, z, SDirectionInfo.defaultDirection, ESource.BushGenerator);
			for(int i = 1; i < 3; i++) {
				if(UnityEngine.Random.value < 0.5f) {
					world.CreateBlock(EBlockType.Cactus, x, y + i, z, SDirectionInfo.defaultDirection, ESource.BushGenerator);
				}
				else break;
			}
		}
	}
}
