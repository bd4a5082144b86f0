/*
 * Generates one tundra chunk layer by the same column pass as the other biome generators. It
 * reuses or takes the chunk, may place a POI, and fills each column of the layer to the terrain
 * height. The bottom layer gets bedrock and a noise band of stone and rare blocks, and rock fills
 * up to the surface. The surface is snow ground or ground. Columns topping out in the layer may
 * get an NPC (at most one per chunk), a snow patch, a bush or a tree. The POI offset is then saved
 * and the ground around the POI outside the chunk is levelled.
 */
using UnityEngine;

namespace CraftingDead {
	public class CTundraChunkGenerator : CChunkGenerator {
		public CTundraChunkGenerator(EBiomeType pBiomeType) : base(pBiomeType) {}

		public override void GenerateRandomChunk(CPosition3 pChunkPos, ESource pSource) {
			CWorld world = this.world;
			float totalRareBlocksProbability = this.totalRareBlocksProbability;
			// max is the first height above the layer, and maxTerrainGenerateRange1 is the highest
			// row a surface may use here.
			int chunkPosY = pChunkPos.y, max = chunkPosY + CChunk.smallSize, maxTerrainGenerateRange1 = max - 1;
			int y, firstFreeY;
			bool isSurfaceChunk = pChunkPos.y == 0;
			int surfaceHeight = 0;
			bool spawnedNpc = true;
			// The tree chance is fixed for the whole chunk, between the configured limits.
			float naturalBushChance = UnityEngine.Random.Range(CConfigTerrain.C_TREES_PROBABILITY_MIN, CConfigTerrain.C_TREES_PROBABILITY_MAX);
			SPoiPosInfo poiPositions = SPoiPosInfo.empty;
			int poiHeight = 0;
			Rect poiRect = emptyRect;
			bool generatedPoi = false;
			CPosition3 poiPosition = CPosition3.zero;
			CChunk chunk = world.GetChunkByChunkPosition(pChunkPos);
			// A poiY of 0 or more on an existing chunk marks a POI already placed, which blocks a
			// new POI and trees; without a chunk and without a recycled one, generation stops.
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
			chunk.biomeType = EBiomeType.Tundra;
			if(!generatedPoi && UnityEngine.Random.value <= CConfigTerrain.CHANCE_TO_POI_CREATE) {
				// The anchor offsets run from 2 to smallSize-3 because the int Range excludes its
				// maximum.
				const int minRand = 2, maxRand = CChunk.smallSize - 2;
				int poiPosX = pChunkPos.x + UnityEngine.Random.Range(minRand, maxRand);
				int poiPosZ = pChunkPos.z + UnityEngine.Random.Range(minRand, maxRand);
				int randomHeight = terrainGenerator.GetRandomHeight(poiPosX, poiPosZ);
				// The POI needs terrain inside this layer below its top row, and the debug flag
				// must allow POIs.
				if(randomHeight >= chunkPosY && randomHeight < maxTerrainGenerateRange1 && !SolvoTix.CScriptableSingleton<CConfigDebug>.Instance.noGeneratePOI) {
					string poiName = CConfigTerrain.GetRandomPoi(EBiomeType.Tundra);
					poiPosition.x = poiPosX;
					poiPosition.y = randomHeight;
					poiPosition.z = poiPosZ;
					if(poiName != null && poiGenerator.SetPoi(poiPosition, poiName, out poiPositions)) {
						poiHeight = randomHeight;
						generatedPoi = true;
						// Both limits are inclusive, hence the +1 on width and depth.
						poiRect = new Rect(poiPosX + poiPositions.limitMin.x, poiPosZ + poiPositions.limitMin.y, poiPositions.limitMax.x - poiPositions.limitMin.x + 1, poiPositions.limitMax.y - poiPositions.limitMin.y + 1);
					}
				}
			}
			int posXIterator = pChunkPos.x + CChunk.smallSize, posZIterator = pChunkPos.z + CChunk.smallSize;
			for(int posX = pChunkPos.x; posX < posXIterator; posX++) {
				for(int posZ = pChunkPos.z; posZ < posZIterator; posZ++) {
					y = terrainGenerator.GetRandomHeight(posX, posZ);
					bool isPoiTerrain = generatedPoi && poiRect.Contains(new Vector2(posX, posZ));
					// The surface is below this chunk, so nothing is placed, except under the POI.
					if(y < chunkPosY && !isPoiTerrain) continue;
					firstFreeY = chunkPosY;
					// The POI height overrides the terrain under the POI; other surfaces are
					// clamped to the layer's top row.
					if(isPoiTerrain) surfaceHeight = poiHeight;
					else surfaceHeight = System.Math.Min(y, maxTerrainGenerateRange1);
					if(isSurfaceChunk) {
						world.CreateBlock(EBlockType.Rock2, posX, 0, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						// Noise at a 0.1 scale sets the band height, capped at the surface.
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
						firstFreeY = noiseHeight;
					}
					// Rock fills from firstFreeY up to just below the surface, and the surface
					// block follows only when firstFreeY has not passed it.
					if(firstFreeY < max) {
						for(int posY = firstFreeY; posY < surfaceHeight; posY++) {
							world.CreateBlock(EBlockType.Rock, posX, posY, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						}
						if(firstFreeY <= surfaceHeight) {
							// SnowGround needs the terrain to end in this layer and an empty block
							// above the surface; otherwise the surface is Ground.
							EBlockType type = y < max && world.GetBlock(new CPosition3(posX, surfaceHeight+1, posZ)) == null ? EBlockType.SnowGround : EBlockType.Ground;
							world.CreateBlock(type, posX, surfaceHeight, posZ, SDirectionInfo.defaultDirection, pSource, chunk);
						}
					}
					// Decoration is tried in order: NPC, snow patch at a chance of 0.0025, bush,
					// and then a tree only in chunks without a POI.
					if(y < max && !isPoiTerrain) {
						// One successful spawn clears the flag, giving at most one NPC per chunk.
						if(spawnedNpc && UnityEngine.Random.value < CConfigNPC.NPC_PROBABILITY_PER_BLOCK) {
							if(npcManager.GenerateRandomNpcOnBlock(posX, surfaceHeight, posZ))
								spawnedNpc = false;
						}
						else if(UnityEngine.Random.value < 0.0025f)
							GenerateSnow(posX, surfaceHeight + 1, posZ);
						else if(UnityEngine.Random.value < CConfigTerrain.C_GRASS_PROBABILITY)
							GenerateRandomPlant(posX, surfaceHeight + 1, posZ);
						else if(!generatedPoi && UnityEngine.Random.value < naturalBushChance)
							treeGenerator.GenerateRandomTree(posX, surfaceHeight + 1, posZ, EBiomeType.Tundra);
					}
				}
			}
			// The POI height is kept relative to this layer; -1 means no POI.
			if(generatedPoi)
				chunk.poiY = (short)(poiPosition.y - pChunkPos.y);
			else
				chunk.poiY = -1;
			// The ground around the POI is levelled only outside this chunk's square.
			if(generatedPoi) SetTerrainUnderPoi(poiPosition, new Rect(pChunkPos.x, pChunkPos.z, CChunk.smallSize, CChunk.smallSize), poiPositions, 0);
			world.SetProcessedAllVerticalChunks(pChunkPos, 5);
		}

		private void GenerateRandomPlant(int x, int y, int z) {
			// Range(0, 2) gives 0 or 1, so Bush2 and Bush1 each come up half the time.
			switch(UnityEngine.Random.Range(0, 2)) {
				case 0: {
					world.CreateBlock(EBlockType.Bush2, x, y, z, SDirectionInfo.defaultDirection, ESource.BushGenerator);
					// Low
					break;
				}
				default: {
					world.CreateBlock(EBlockType.Bush1, x, y, z, SDirectionInfo.defaultDirection, ESource.BushGenerator);
					// Middle
					break;
				}
			}
		}

		private void GenerateSnow(int pX, int pY, int pZ) {
			int zPointer, yPointer, xPointer;
			// Scatters snow over a 3 by 3 patch from the given corner. Each row and each column of
			// the patch is skipped with a 35 percent chance. Each kept cell stacks snow from one
			// below the given height upward and stops at the first failed half-chance roll, so it
			// holds at most three blocks.
			for(int z = 0; z < 3; z++) {
				if(UnityEngine.Random.value < 0.35f) continue;
				else zPointer = z + pZ;
				for(int x = 0; x < 3; x++) {
					if(UnityEngine.Random.value < 0.35f) continue;
					else xPointer = x + pX;
					for(int y = -1; y < 2; y++) {
						if(UnityEngine.Random.value < 0.5f) break;
						else yPointer = y + pY;
						world.CreateBlock(EBlockType.Snow, xPointer, yPointer, zPointer, SDirectionInfo.defaultDirection, ESource.BushGenerator);
					}
				}
			}
		}
	}
}
