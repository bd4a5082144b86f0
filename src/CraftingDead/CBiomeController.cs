/*
 * Chooses the biome generator for each new chunk. Init prepares every registered generator and
 * picks the starting one. GetRandomGenerator keeps that biome for a run of chunks and then may
 * switch to another one. The current generator, the remaining run length and the last switch
 * position carry over from call to call, so Init must run first.
 */
namespace CraftingDead {
	public class CBiomeController {
		private CChunkGenerator actualGenerator;
		// ---
		private float minimalSizeBiome;
		private int minimalSize, actualSize;
		private float chanceToBiotopChange;
		private CPosition3 chunkposBiomeChange;

		public CBiomeController() {}

		public CChunkGenerator Init(int pMinimalNumChunks, int pMinimalBiomeSize, EBiomeType pBiomeType, float pChanceToBiotopChange) {
			// This is the distance a switch needs from the last switch point, ten times the given
			// size; for example, 5 gives 50.
			minimalSizeBiome = pMinimalBiomeSize * 10;
			minimalSize = pMinimalNumChunks; actualSize = pMinimalNumChunks; chanceToBiotopChange = pChanceToBiotopChange;
			foreach(var item in CConfigTerrain.chunkGenerators) {
				item.Value.Init();
			}
			CConfigTerrain.chunkGenerators.TryGetValue(pBiomeType, out actualGenerator);
			return actualGenerator;
		}

		public CChunkGenerator GetGenerator(EBiomeType pBiomeType) {
			CChunkGenerator chunkGenerator;
			CConfigTerrain.chunkGenerators.TryGetValue(pBiomeType, out chunkGenerator);
			return chunkGenerator;
		}

		public CChunkGenerator GetRandomGenerator(CPosition3 pChunkPos) {
			// After Init or a switch, the next minimalSize calls keep the current biome without
			// rolling; for example, 3 gives three such calls.
			if(actualSize > 0) {
				actualSize--;
				return actualGenerator;
			}
			if(UnityEngine.Random.value <= chanceToBiotopChange) {
				// Passing the chance roll is not enough: the chunk must also lie farther than
				// minimalSizeBiome from the previous switch point.
				if(CPosition3.Distance3D(chunkposBiomeChange, pChunkPos) > minimalSizeBiome) {
					chunkposBiomeChange = pChunkPos;
					actualSize = minimalSize;
					EBiomeType orgType = actualGenerator.generatorType;
					// Draws again until the type differs from the one in use. A null draw is
					// logged and falls back to the Field generator.
					while(orgType == actualGenerator.generatorType) {
						actualGenerator = CConfigTerrain.GetRandomBiomeGenerator(actualGenerator.generatorType);
						if(actualGenerator == null) {
							SolvoTix.CDebug.LogError("Spatne definovane biomy (EBiomeType) - nedostatecny pocet");
							return actualGenerator = GetGenerator(EBiomeType.Field);
						}
					}
				}
			}
			return actualGenerator;
		}
	}
}
