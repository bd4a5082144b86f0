/*
 * Terrain generation settings and the random choices built on them. EBiomeTypeComparer compares
 * biomes by their integer value and is used for the biome-keyed dictionaries in CConfigNPC.
 * biotopPoi holds relative POI weights per biome, and chunkGeneratorsChances holds relative
 * weights per biome generator. GetRandomPoi and GetRandomBiomeGenerator each normalise the weights
 * that apply, draw UnityEngine.Random.value and walk a running sum until it reaches the draw,
 * falling back with a warning when it never does. CanRemoveActualBlock and CanSetProcessedState
 * sort ESource values into two groups each.
 */
using SolvoTix;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace CraftingDead
{
	public struct EBiomeTypeComparer : IEqualityComparer<EBiomeType>
	{
		public bool Equals(EBiomeType x, EBiomeType y)
		{
			return x == y;
		}

		public int GetHashCode(EBiomeType obj)
		{
			// The enum's underlying integer serves directly as the hash, so equal values always
			// give equal hashes, as Equals requires.
			return (int)obj;
		}
	}

	public struct SPoiPosInfo
	{
		public SPoiPosInfo(CPosition2 pLimitMin, CPosition2 pLimitMax)
		{
			limitMin = pLimitMin;
			limitMax = pLimitMax;
		}

		public CPosition2 limitMin;
		public CPosition2 limitMax;

		/// <summary>
		/// Made with the parameterless constructor, so both limits hold CPosition2's default.
		/// </summary>
		public static readonly SPoiPosInfo empty = new SPoiPosInfo();
	}

	public struct SPoiInfo
	{
		public SPoiInfo(EBiomeType pBiomeType, string pName, float pProbability)
		{
			biome = pBiomeType;
			name = pName;
			probability = pProbability;
		}

		public EBiomeType biome;
		public string name;
		public float probability;
	}

	public static class CConfigTerrain
	{
		#region BIOME SETTINGS
		/// <summary>
		/// Weights are relative, because GetRandomPoi divides each by the sum for the biome.
		/// MiniStone appears twice, so its combined weight is 0.0025 + 0.005 = 0.0075.
		/// </summary>
		private static readonly List<SPoiInfo> biotopPoi = new List<SPoiInfo>()
		{
			new SPoiInfo(EBiomeType.All, "Tower", 0.0005f),
			new SPoiInfo(EBiomeType.All, "Small zombie fort", 0.0005f),
			new SPoiInfo(EBiomeType.All, "Small ruin", 0.0005f),
			new SPoiInfo(EBiomeType.Field, "Well", 0.0005f),
			new SPoiInfo(EBiomeType.All, "Pyramid", 0.0005f),

			new SPoiInfo(EBiomeType.All, "MiniStone", 0.0025f),
			new SPoiInfo(EBiomeType.All, "MiniStoneIron", 0.008f),
			new SPoiInfo(EBiomeType.All, "MiniStoneCoal", 0.005f),
			new SPoiInfo(EBiomeType.All, "MiniStoneGold", 0.0025f),
			new SPoiInfo(EBiomeType.All, "MiniWood", 0.005f),

			new SPoiInfo(EBiomeType.Field, "Lake", 0.0007f),
			new SPoiInfo(EBiomeType.All, "MiniStone", 0.005f),
		};

		public static string[] GetAllPoiNames()
		{
			// Names come out in table order, so MiniStone appears twice in the returned array.
			return biotopPoi.Select(x => x.name).ToArray();
		}

		public const int C_RARE_BLOCKS_GROUP_COUNT = 4;

		public static readonly List<SolvoTix.Tuple<EBlockType, float>> blocksRareGeneratorData = new List<SolvoTix.Tuple<EBlockType, float>>()
		{
			new SolvoTix.Tuple<EBlockType, float>(EBlockType.Coal, 0.05f),
			new SolvoTix.Tuple<EBlockType, float>(EBlockType.Diamond, 0.005f),
			new SolvoTix.Tuple<EBlockType, float>(EBlockType.Ruby, 0.005f),
			new SolvoTix.Tuple<EBlockType, float>(EBlockType.Gold, 0.01f),
			new SolvoTix.Tuple<EBlockType, float>(EBlockType.Iron, 0.05f),
		};

		#region GRASS
		public const float C_GRASS_PROBABILITY = 0.06f;
		public const float C_MUSHROOM_PROBABILITY = 0.0025f;
		#endregion

		#region TREES
		public const float C_TREES_PROBABILITY_MIN = 0.0f;
		public const float C_TREES_PROBABILITY_MAX = 0.016f;
		public const float C_TREE_SMALL_PROBABILITY = 0.6f;
		public const float C_TREE_MEDIUM_PROBABILITY = 0.25f;
		#endregion

		#region ORE
		public const int C_GEN_MIN_HEIGHT = 5;
		public const int C_GEN_MAX_HEIGHT = 64;
		#endregion

		#region RARES
		public const int C_RARES_MIN_HEIGHT = 4;
		public const int C_RARES_MAX_HEIGHT = 10;
		/// <summary>
		/// Equals C_RARES_MAX_HEIGHT minus C_RARES_MIN_HEIGHT, that is 10 - 4.
		/// </summary>
		public const int C_RARES_HEIGHT_DIFF = 6;
		#endregion

		#region PLAIN
		public const int C_PLAIN_WORLD_SIZE = 30;
		#endregion

		#region GENERATORS
		public const EBiomeType INITIAL_BIOME_TYPE = EBiomeType.Field;
		public const int MINIMAL_CHUNKS_BIOME = 150;
		public const int MINIMAL_BIOME_SIZE = 15;
		public const float CHANCE_TO_BIOTOP_CHANGE = 0.003f;
		public const float CHANCE_TO_POI_CREATE = 0.05f;
		#endregion

		public static readonly Dictionary<EBiomeType, CChunkGenerator> chunkGenerators = new Dictionary<EBiomeType, CChunkGenerator>()
		{
			{ EBiomeType.Field, new CFieldChunkGenerator(EBiomeType.Field) },
			{ EBiomeType.Desert, new CDesertChunkGenerator(EBiomeType.Desert) },
			{ EBiomeType.Tundra, new CTundraChunkGenerator(EBiomeType.Tundra) },
		};

		/// <summary>
		/// These are relative weights, not probabilities: with nothing excluded, Field gets 1/21 of
		/// the draws and Desert and Tundra get 10/21 each.
		/// </summary>
		public static readonly Dictionary<EBiomeType, float> chunkGeneratorsChances = new Dictionary<EBiomeType, float>()
		{
			{ EBiomeType.Field, 1 },
			{ EBiomeType.Desert, 10 },
			{ EBiomeType.Tundra, 10 },
		};

		/// <summary>
		/// pBiomeType is left out of the draw, so a caller can ask for a biome other than a given
		/// one. The default None excludes nothing, since no weight is keyed by None.
		/// </summary>
		public static CChunkGenerator GetRandomBiomeGenerator(EBiomeType pBiomeType = EBiomeType.None)
		{
			float _Normalization = 0.0f;

			// Compute _Normalization:
			foreach (var _Value in chunkGeneratorsChances)
			{
				if (pBiomeType != _Value.Key)
				{
					_Normalization += _Value.Value;
				}
			}

			// Random.value can be anything from 0 to 1, both ends included.
			float _RandomValue = UnityEngine.Random.value;

			// Find a biome coresponding to _RandomValue:
			float _Sum = 0.0f;
			foreach (var _Value in chunkGeneratorsChances)
			{
				if (pBiomeType != _Value.Key)
				{
					// Example: with Field excluded, the weights normalise to 10/20 each, so the
					// first biome in enumeration order covers draws up to 0.5 and the other covers
					// the rest.
					_Sum += _Value.Value / _Normalization;
				}
				// The second test stops the excluded biome from being returned when the draw is 0
				// and it comes first; its sum is still 0, which already satisfies 0 >= 0.
				if (_Sum >= _RandomValue && pBiomeType != _Value.Key)
				{
					CChunkGenerator _Result;
					chunkGenerators.TryGetValue(_Value.Key, out _Result);
					return _Result;
				}
			}

			// Reached only if rounding leaves the final running sum just below the draw, such as a
			// draw of exactly 1; the Desert generator is then returned.
			CDebug.LogWarning("Spatny vypocet pravdepodobnosti zmeny biomu");

			// An emergency exit:
			return chunkGenerators[EBiomeType.Desert];
		}

		public static string GetRandomPoi(EBiomeType pBiomeType)
		{
			float _Normalization = 0.0f;

			// Compute _Normalization:
			foreach (var _Value in biotopPoi)
			{
				if (pBiomeType == _Value.biome || _Value.biome == EBiomeType.All)
				{
					_Normalization += _Value.probability;
				}
			}

			// Example for Desert: Well and Lake are skipped, the remaining weights sum to 0.03,
			// and MiniStoneIron takes 0.008 / 0.03, about 27% of draws.
			float _RandomValue = UnityEngine.Random.value;

			// Find a POI coresponding to _RandomValue:
			float _Sum = 0.0f;
			foreach (var _Value in biotopPoi)
			{
				if (pBiomeType == _Value.biome || _Value.biome == EBiomeType.All)
				{
					_Sum += _Value.probability / _Normalization;
					if (_Sum >= _RandomValue)
					{
						return _Value.name;
					}
				}
			}

			// Reached only when rounding keeps the running sum below the draw, and in that case
			// callers receive null rather than a name.
			CDebug.LogWarning("Spatny vypocet pravdepodobnosti vygenerovani POI");

			// An emergency exit:
			return null;
		}
		#endregion

		#region CHUNK
		/// <summary>
		/// True only for PoiGenerator and DiskLoader; every other source, including the tree and
		/// bush generators, gets false.
		/// </summary>
		public static bool CanRemoveActualBlock(ESource pSource)
		{
			switch (pSource)
			{
				case ESource.PoiGenerator:
				case ESource.DiskLoader:
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// The four generator sources listed return false, and every other source, including
		/// DiskLoader, returns true. PoiGenerator gets true from CanRemoveActualBlock but false
		/// here.
		/// </summary>
		public static bool CanSetProcessedState(ESource pSource)
		{
			switch (pSource)
			{
				case ESource.BushGenerator:
				case ESource.TreeGenerator:
				case ESource.PoiGenerator:
				case ESource.PoiTerrainGenerator:
					return false;

				default:
					return true;
			}
		}
		#endregion

		#region BIOME - TUNDRA

		public struct Tundra
		{
			public const float C_SNOW_PROBABILITY = 0.0025f;
		}

		#endregion
	}
}
