/*
 * Central NPC settings: spawn probabilities and distances, shooting offsets, per-day scaling
 * tables, per-type generator data and, for each category, lists of types per biome. The static
 * constructor runs once before the class is first used, after the field initializers, and fills
 * enemyWaveManager with 98 waves from a fixed formula. GetCategory sorts a type into Friendly,
 * Enemy or None. GetPossibleNPC reads npcCategoriesData to gather candidate types for a category
 * in a biome, and merges in that category's All list.
 */
using SolvoTix;
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
	public static class CConfigNPC
	{
		public const float NPC_HEADSHOT_MULTIPLIER = 3f;

		/// <summary>
		/// The friendly and enemy chances per chunk add up to 0.075, the value of
		/// NPC_PROBABILITY_PER_CHUNK.
		/// </summary>
		public const float FRIENDLY_NPC_PROBABILITY_PER_CHUNK = 0.0375f;
		public const float ENEMY_NPC_PROBABILITY_PER_CHUNK = 0.0375f;
		private const float NPC_PROBABILITY_PER_CHUNK = 0.075f;
		public const float NPC_PROBABILITY_PER_BLOCK = 0.00075f;

		public const float MAX_NPC_COUNT_PER_CHUNK = 0.7f;
		public const int MAX_LIMIT_NPC_COUNT = int.MaxValue;

		public const float MIN_SPAWNING_DISTANCE_FROM_BED = 8f;
		public const float MIN_SPAWNING_DISTANCE_FROM_PLAYER = 8f;

		public const float MIN_HORIZONTAL_SHOOTING_OFFSET = -1.9f;
		public const float MAX_HORIZONTAL_SHOOTING_OFFSET = 1.9f;

		public const float MIN_VERTICAL_SHOOTING_OFFSET = -2f;
		public const float MAX_VERTICAL_SHOOTING_OFFSET = 18f;

		/// <summary>
		/// Holds five entries, the same length as increaseEnemyVisibilityRangeAtNightPerDay.
		/// </summary>
		public static readonly float[] additionalEnemyProbabilityPerDay = new float[] {
			0f,
			0.05f,
			0.1f,
			0.15f,
			0.5f
		};
		public const float additionalEnemyProbabilityEachDay = 0.01f;

		public static readonly float[] increaseEnemyVisibilityRangeAtNightPerDay = new float[] {
			0.5f,
			1.0f,
			1.1f,
			1.2f,
			2.0f
		};

		/// <summary>
		/// Declared readonly but assigned in the static constructor, which is the one place C#
		/// allows a static readonly field to be set.
		/// </summary>
		public static readonly CEnemyWaveManager enemyWaveManager;

		/// <summary>
		/// There is an entry for each of the 15 types GetCategory recognises. The seven friendly
		/// types share the same two arguments, while the eight enemy types pass two more and their
		/// first argument rises from 1 up to 10.
		/// </summary>
		public static readonly Dictionary<ENpcType, SNpcGeneratorData> npcGeneratorData = new Dictionary<ENpcType, SNpcGeneratorData>(new ENpcTypeComparer()) {
			{ENpcType.Sheep, new SNpcGeneratorData(1, 0.5f)},
			{ENpcType.Horse, new SNpcGeneratorData(1, 0.5f)},
			{ENpcType.Cow, new SNpcGeneratorData(1, 0.5f)},
			{ENpcType.Chicken, new SNpcGeneratorData(1, 0.5f)},
			{ENpcType.Pig, new SNpcGeneratorData(1, 0.5f)},
			{ENpcType.Doe, new SNpcGeneratorData(1, 0.5f)},
			{ENpcType.Camel, new SNpcGeneratorData(1, 0.5f)},
			{ENpcType.Zombie, new SNpcGeneratorData(1, 0.3f, 1f, true)},
			{ENpcType.Bear, new SNpcGeneratorData(1, 0.1f, 1f, true)},
			{ENpcType.FingerDog, new SNpcGeneratorData(1, 0.3f, 1f, true)},
			{ENpcType.ZombieBasicPro, new SNpcGeneratorData(2, 0.3f, 1f, true)},
			{ENpcType.ZombieFatBoy, new SNpcGeneratorData(3, 0.3f, 1f, true)},
			{ENpcType.ZombieBee, new SNpcGeneratorData(6, 0.3f, 1f, true)},
			{ENpcType.Skeleton, new SNpcGeneratorData(8, 0.3f, 1f, true)},
			{ENpcType.ZombieSpider, new SNpcGeneratorData(10, 0.3f, 1f, true)}
		};

		public static readonly EBlockType[] prioritizedBlocksForEnemy = new EBlockType[] {
			EBlockType.FenceWood,
			EBlockType.DoorWood,
			EBlockType.DoorIron,
			EBlockType.DoorGold,
			EBlockType.DoorDia,
			EBlockType.Chest,
			EBlockType.Furnace,
			EBlockType.BedWood
		};

		/// <summary>
		/// The Enemy All list already holds every enemy type, and each biome adds Zombie again, so
		/// Zombie is counted twice in any enemy query for a biome.
		/// </summary>
		public static readonly Dictionary<ENpcCategory, Dictionary<EBiomeType, ENpcType[]>> npcCategoriesData = new Dictionary<ENpcCategory, Dictionary<EBiomeType, ENpcType[]>>(new ENpcCategoryComparer()) {
			{
				ENpcCategory.Friendly,
				new Dictionary<EBiomeType, ENpcType[]>(new EBiomeTypeComparer())
				{
					{
						EBiomeType.All,
						new ENpcType[] {
							ENpcType.Horse
						}
					},
					{
						EBiomeType.Field,
						new ENpcType[] {
							ENpcType.Sheep,
							ENpcType.Cow,
							ENpcType.Chicken,
							ENpcType.Pig,
							ENpcType.Doe
						}
					},
					{
						EBiomeType.Desert,
						new ENpcType[] {
							ENpcType.Chicken,
							ENpcType.Pig,
							ENpcType.Camel
						}
					},
					{
						EBiomeType.Tundra,
						new ENpcType[] {
							ENpcType.Sheep,
							ENpcType.Doe,
						}
					}
				}
			},
			{
				ENpcCategory.Enemy,
				new Dictionary<EBiomeType, ENpcType[]>(new EBiomeTypeComparer())
				{
					{
						EBiomeType.All,
						new ENpcType[] {
							ENpcType.Zombie,
							ENpcType.ZombieFatBoy,
							ENpcType.ZombieBasicPro,
							ENpcType.ZombieBee,
							ENpcType.ZombieSpider,
							ENpcType.FingerDog,
							ENpcType.Skeleton,
							ENpcType.Bear
						}
					},
					{
						EBiomeType.Field,
						new ENpcType[] {
							ENpcType.Zombie
						}
					},
					{
						EBiomeType.Desert,
						new ENpcType[] {
							ENpcType.Zombie
						}
					},
					{
						EBiomeType.Tundra,
						new ENpcType[] {
							ENpcType.Zombie
						}
					}
				}
			}
		};

		static CConfigNPC()
		{
			enemyWaveManager = new CEnemyWaveManager();
			enemyWaveManager.MinDistanceFromPlayer = 10.0f;

			int _firstWave = 2;

			for (int i = 1; i < 99; i++)
			{
				// Worked values: wave 1 gives 0+2 = 2, wave 6 gives 5+2 = 7, wave 7 gives
				// (6-5)+7+2 = 10, wave 8 drops to (7-5)+2 = 4, and wave 14 gives (13-10)+14+2 =
				// 19. Within each block of seven the value climbs by one, every seventh wave
				// jumps, and each block starts two higher than the last (2, 4, 6).
				int _counter = i / 7;

				int _result = (i - 1) - (5 * (_counter));

				if (i % 7 == 0)
				{
					_result += 7 * _counter;
				}

				_result += _firstWave;

				enemyWaveManager.Add(i, _result);
			}
		}

		public static ENpcCategory GetCategory(ENpcType pType)
		{
			switch (pType)
			{
				case ENpcType.Sheep:
				case ENpcType.Horse:
				case ENpcType.Cow:
				case ENpcType.Chicken:
				case ENpcType.Pig:
				case ENpcType.Doe:
				case ENpcType.Camel:
					return ENpcCategory.Friendly;

				case ENpcType.ZombieFatBoy:
				case ENpcType.Skeleton:
				case ENpcType.ZombieBee:
				case ENpcType.ZombieSpider:
				case ENpcType.FingerDog:
				case ENpcType.ZombieBasicPro:
				case ENpcType.Zombie:
				case ENpcType.Bear:
					return ENpcCategory.Enemy;

				default:
					return ENpcCategory.None;
			}
		}

		/// <summary>
		/// Returns false with a null array when the category has no entry. Otherwise the result is
		/// the flag from the last All lookup, so it can be true even when the biome itself has no
		/// list.
		/// </summary>
		public static bool GetPossibleNPC(ENpcCategory pCategory, EBiomeType pBiome, out ENpcType[] npcs)
		{
			Dictionary<EBiomeType, ENpcType[]> _npcs = new Dictionary<EBiomeType, ENpcType[]>();
			List<ENpcType> _npcsTypes = new List<ENpcType>();

			if (npcCategoriesData.TryGetValue(pCategory, out _npcs))
			{
				bool _Result = false;
				int _count = _npcs.Count;

				// The loop body never uses i, so each of the _count passes appends the biome list
				// and the All list again. For example, Friendly in Field gives (5 + 1) × 4 biome
				// entries = 24 entries, each type repeated four times. An empty category
				// dictionary skips the loop and yields an empty array with false.
				for (int i = 0; i < _count; i++)
				{
					ENpcType[] _npcsTmp;

					_Result = _npcs.TryGetValue(pBiome, out _npcsTmp);

					if (_Result)
					{
						_npcsTypes.AddRange(_npcsTmp);
					}

					_Result = _npcs.TryGetValue(EBiomeType.All, out _npcsTmp);

					if (_Result)
					{
						_npcsTypes.AddRange(_npcsTmp);
					}
				}

				npcs = _npcsTypes.ToArray();
				return _Result;
			}

			npcs = null;
			return false;
		}
	}
}
