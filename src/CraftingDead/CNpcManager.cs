/*
 * Keeps the list of NPCs taken from a pool and spawns new ones. After OnWorldGenerated, one
 * coroutine spawns NPCs periodically at random surface positions away from the player, and another
 * removes active NPCs below y = 0. Spawning picks a type by weighted random among those unlocked
 * by the day count (and, per category, by biome). It then checks the count limit, the distance to
 * the player and bed, and the block below, and takes an instance from the pool. An NPC whose chunk
 * is not ready is parked inactive in npcToActivate until OnChunkLoaded. Day, night and pause
 * events are forwarded to the NPCs, Save and Load convert active NPCs to and from serialized data,
 * and OnNpcDied returns an NPC to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// NPC = non-player character
	/// </summary>
	public class CNpcManager : CMonoBehaviour
	{
		#region private variables

		/// <summary>
		/// Generovat nove NPC po nejakom case
		/// </summary>
		[SerializeField, Tooltip("Generovat nove NPC po nejakom case")]
		private float spawningTimer;

		/// <summary>
		/// Bloky, na ktorych sa NPC budu generovat
		/// </summary>
		[SerializeField, Tooltip("Bloky, na ktorych sa NPC budu generovat")]
		private EBlockType[] spawningBlocks;

		/// <summary>
		/// Instances are fetched by (int)ENpcType in GenerateNPC and returned in OnNpcDied. Awake
		/// calls Init before any use.
		/// </summary>
		[SerializeField]
		private CPoolControllerBase poolManager;

		/// <summary>
		/// Holds every NPC that GenerateNPC accepted, including ones parked inactive. The limit
		/// check counts all of them.
		/// </summary>
		private List<CNpcBase>					  npcList;
		private Dictionary<ENpcType, SNpcGeneratorData> npcGeneratorData;
		/// <summary>
		/// NPCs waiting for their chunk, keyed by the x,z of a chunk column. OnChunkLoaded
		/// activates them.
		/// </summary>
		private MultiValueDictionary<CPosition2, CNpcBase> npcToActivate;
		/// <summary>
		/// A scratch buffer that GetRandomNPC clears and refills on each call.
		/// </summary>
		private List<KeyValuePair<ENpcType, float>> probabilityTable;

		private CWorld world;
		private SerializedNPCs serializedNpcs;
		private CDayController dayController;
		private CEnemyWaveManager waveManager;

		/// <summary>
		/// Builds a new list on every read, keeping types whose minDaysCount is at most the current
		/// dayCount. On day 3, a type with minDaysCount 5 is left out.
		/// </summary>
		private List<KeyValuePair<ENpcType, SNpcGeneratorData>> possibleNpcsToGenerate
		{
			get
			{
				int dayCount = CSingleton<CInGameController>.Instance.dayController.dayCount;

				var res = new List<KeyValuePair<ENpcType, SNpcGeneratorData>>();
				foreach (var keyValuePair in npcGeneratorData)
				{
					if (keyValuePair.Value.minDaysCount <= dayCount)
					{
						res.Add(keyValuePair);
					}
				}

				return res;
			}
		}

		private Quaternion randomHorizontalRotation
		{
			// A yaw around the up axis in whole degrees, 0 to 359, because the int overload of
			// Random.Range excludes its maximum.
			get {  return Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), CVector3.up); }
		}

		private int maxNpcCount
		{
			get
			{
				// Per-chunk density times chunk count, rounded, then capped. Example: a per-chunk
				// value of 0.5 over 30 chunks gives 15, unless MAX_LIMIT_NPC_COUNT is lower.
				double v = Math.Round(CConfigNPC.MAX_NPC_COUNT_PER_CHUNK * CSingleton<CInGameController>.Instance.levelGenerator.totalChunksCount);
				return (int)Math.Min(v, CConfigNPC.MAX_LIMIT_NPC_COUNT);
			}
		}

		#endregion

		#region MonoBehaviour

		/// <summary>
		/// Must run before OnWorldGenerated or any Generate call, because the collections, the pool
		/// and the controllers are set here.
		/// </summary>
		private void Awake()
		{
			CAssert.AutoCheck(this);
			world = CSingleton<CInGameController>.Instance.world;
			npcList = new List<CNpcBase>();
			npcGeneratorData = new Dictionary<ENpcType, SNpcGeneratorData>(CConfigNPC.npcGeneratorData, new ENpcTypeComparer());
			npcToActivate = new MultiValueDictionary<CPosition2, CNpcBase>(new CPosition2Comparer());
			probabilityTable = new List<KeyValuePair<ENpcType, float>>();
			serializedNpcs = new SerializedNPCs().Init();
			dayController = CSingleton<CInGameController>.Instance.dayController;
			poolManager.Init();
			waveManager = CConfigNPC.enemyWaveManager;
		}

		public void OnWorldGenerated()
		{
			// The debug flag stops both loops from starting; GenerateNPC also checks it.
			if (CScriptableSingleton<CConfigDebug>.Instance.noGenerateEnemies)
			{
				return;
			}

			StartCoroutine(SpawningLoop());
			StartCoroutine(RemovingLoop());
		}

		#endregion

		#region private methods

		private bool PositionTooCloseToPlayer(CPosition3 pos)
		{
			// Uses 3D distance with <=, whereas GenerateNPC uses 2D distance with a strict <.
			return CVector3.Distance3D(CSingleton<CInGameController>.Instance.playerTransform.position, pos.ToVector3()) <= CConfigNPC.MIN_SPAWNING_DISTANCE_FROM_PLAYER;
		}

		/// <summary>
		/// With no NPCs it returns without starting the timer. Otherwise it turns off attacking for
		/// the alive enemies now listed, and calls StopIgnoringPlayer after pDuration. Enemies
		/// spawned in between are not changed.
		/// </summary>
		public void IgnorePlayerFor(float pDuration)
		{
			if (npcList.Count == 0)
			{
				return;
			}

			SetCanAttackAtPlayerToAllZombies(false);
			this.Timer(StopIgnoringPlayer, pDuration, true);
		}

		public void StopIgnoringPlayer()
		{
			SetCanAttackAtPlayerToAllZombies(true);
		}

		private void SetCanAttackAtPlayerToAllZombies(bool pValue)
		{
			// Only enemies that are isActive are changed; parked, inactive ones keep their value.
			foreach (var npc in GetNpcsByType<CEnemyNpc>(true))
			{
				npc.canAttackAtPlayer = pValue;
			}
		}

		/// <summary>
		/// Waits spawningTimer seconds, then waits until the game is unpaused. It rerolls the
		/// position once per frame until the position is outside the minimum distance from the
		/// player. GenerateRandomNPC runs its own checks and may still refuse to spawn.
		/// </summary>
		private IEnumerator SpawningLoop()
		{
			while (true)
			{
				yield return new WaitForSeconds(spawningTimer);
				while (CSingleton<CInGameController>.Instance.paused) 
				{ 
					yield return null; 
				}

				// get position on the ground that is not very close to player
				var pos = world.randomExistingPositionOnTop;
				while (PositionTooCloseToPlayer(pos))
				{
					pos = world.randomExistingPositionOnTop;
					yield return null;
				}

				GenerateRandomNPC(pos.ToVector3());
			}
		}

		/// <summary>
		/// Every 5 seconds (after any pause), it removes active NPCs whose y is below 0. Parked,
		/// inactive NPCs are skipped. The walk goes from the end of the list.
		/// </summary>
		private IEnumerator RemovingLoop()
		{
			while (true)
			{
				yield return new WaitForSeconds(5);
				while (CSingleton<CInGameController>.Instance.paused)
				{
					yield return null;
				}

				int size = npcList.Count;
				for (int i = size - 1; i >= 0; i--)
				{
					var npc = npcList[i];
					if (npc.gameObject.activeSelf)
					{
						if (npc.transform.position.y < 0)
						{
							npc.Remove();
						}
					}
				}
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// The NPC is friendly when a draw in [0, 0.075) falls below
		/// FRIENDLY_NPC_PROBABILITY_PER_CHUNK, so the chance is that value divided by 0.075; for
		/// example, 0.015 gives 20%. The NPC is placed 0.6 above the given block y.
		/// </summary>
		public CNpcBase GenerateRandomNpcOnBlock(int x, int y, int z)
		{
			// Creative mode keeps to friendly NPCs, as GenerateRandomNPC does.
			ENpcCategory category = UnityEngine.Random.Range(0f, 0.075f) < CConfigNPC.FRIENDLY_NPC_PROBABILITY_PER_CHUNK || world.gameMode == CCraftingDead.EGameMode.CreativeMode ? ENpcCategory.Friendly : ENpcCategory.Enemy;
			return GenerateRandomNPC(category, new Vector3(x, y + 0.6f, z));
		}

		/// <summary>
		/// In Survival mode it picks from all unlocked types without filtering by biome. Creative
		/// mode is routed through the friendly-category overload. Any other mode returns null.
		/// </summary>
		public CNpcBase GenerateRandomNPC(Vector3 pPosition, bool pCheckDistances = true, bool pCheckDownBlocks = true, bool pFixHeight = false)
		{
			switch (CSingleton<CInGameController>.Instance.gameMode)
			{
				case CCraftingDead.EGameMode.CreativeMode:
					return GenerateRandomNPC(ENpcCategory.Friendly, pPosition, pCheckDistances, pCheckDownBlocks, pFixHeight);

				case CCraftingDead.EGameMode.SurvivalMode:
					ENpcType npcType = GetRandomNPC(possibleNpcsToGenerate);
					return GenerateNPC(npcType, pPosition, randomHorizontalRotation, CVector3.zero, pCheckDistances, pCheckDownBlocks, pFixHeight);

				default:
					return null;
			}
		}

		public CNpcBase GenerateRandomNPC(ENpcCategory pCategory, Vector3 pPosition, bool pCheckDistances = true, bool pCheckDownBlocks = true, bool pFixHeight = false)
		{
			// The biome comes from the chunk at the position, or None when there is no chunk. The
			// unlocked types are intersected with the config list for the category and biome. If
			// the intersection is empty, GetRandomNPC yields None, and GenerateNPC logs an error
			// and returns null.
			var chunk = world.GetChunkByWorldPosition(pPosition);
			EBiomeType biome = (chunk == null) ? EBiomeType.None : chunk.biomeType;
			ENpcType[] availableNpcs;

			if (!CConfigNPC.GetPossibleNPC(pCategory, biome, out availableNpcs))
			{
				CDebug.LogWarning("Nejsou specifikovane NPC pro biom" + biome);
				return null;
			}

			// filter npcs
			List<KeyValuePair<ENpcType, SNpcGeneratorData>> npcsToGenerate = new List<KeyValuePair<ENpcType, SNpcGeneratorData>>();
			var possibleNpcs = possibleNpcsToGenerate;
			for (int i = 0, n = possibleNpcs.Count; i < n; i++)
			{
				var possibleNpc = possibleNpcs[i];
				foreach (ENpcType availableNpc in availableNpcs)
				{
					if (possibleNpc.Key == availableNpc)
					{
						npcsToGenerate.Add(possibleNpc);
						break;
					}
				}
			}

			// generate random npc
			ENpcType npcType = GetRandomNPC(npcsToGenerate);
			return GenerateNPC(npcType, pPosition, randomHorizontalRotation, CVector3.zero, pCheckDistances, pCheckDownBlocks, pFixHeight);
		}

		public CNpcBase GenerateNPC(ENpcType pNpcType, Vector3 pPosition, bool pCheckDistances = true, bool pCheckDownBlocks = true, bool pFixHeight = false)
		{
			return GenerateNPC(pNpcType, pPosition, randomHorizontalRotation, CVector3.zero, pCheckDistances, pCheckDownBlocks, pFixHeight);
		}

		/// <summary>
		/// Runs its checks in order and returns null at the first one that fails. Only after all
		/// checks pass does it take an instance from the pool.
		/// </summary>
		private CNpcBase GenerateNPC(ENpcType pNpcType, Vector3 pPosition, Quaternion pRotation, Vector3 pVelocity, bool pCheckDistances, bool pCheckDownBlocks, bool pFixHeight,
			EMovingState pMovingState = EMovingState.Standing, short pHealth = 0, short pArmor = 0, bool pClimbing = false)
		{
			if (CScriptableSingleton<CConfigDebug>.Instance.noGenerateEnemies)
			{
				return null;
			}

			if (pNpcType == ENpcType.None)
			{
				CDebug.LogError("Cannot generate " + pNpcType);
				return null;
			}

			if (npcList.Count >= maxNpcCount)
			{
				CDebug.LogWarning("Cannot generate new NPC, there is " + npcList.Count + "/" + maxNpcCount + " NPCs in world");
				return null;
			}

			// This only warns; the enemy is still generated.
			if (world.gameMode == CCraftingDead.EGameMode.CreativeMode)
			{
				if (CConfigNPC.GetCategory(pNpcType) == ENpcCategory.Enemy)
				{
					CDebug.LogWarning("Generating enemy (" + pNpcType + ") in Creative mode!");
				}
			}

			if (pCheckDistances)
			{
				// A viewport point with z > 0 and x,y inside (0,1) is in front of the camera and
				// on screen. The spawn is refused only when the point is both visible and close,
				// so a spot near the player but behind the camera is allowed. The bed check does
				// not depend on visibility.
				var pos = Camera.main.WorldToViewportPoint(pPosition);
				bool visibleInCamera = pos.z > 0 && (pos.x > 0 && pos.x < 1) && (pos.y > 0 && pos.y < 1);
				if (visibleInCamera && CVector3.Distance2D(pPosition, CSingleton<CInGameController>.Instance.playerTransform.position) < CConfigNPC.MIN_SPAWNING_DISTANCE_FROM_PLAYER)
				{
					CDebug.LogWarning("Cannot generate " + pNpcType + ", it will be too close to player");
					return null;
				}

				CPosition3 lastBedPosition;
				if (CSingleton<CInGameController>.Instance.world.TryGetLastBedPosition(out lastBedPosition))
				{
					if (CVector3.Distance2D(pPosition, lastBedPosition.ToVector3()) < CConfigNPC.MIN_SPAWNING_DISTANCE_FROM_BED)
					{
						CDebug.LogWarning("Cannot generate " + pNpcType + ", it will be too close to bed");
						return null;
					}
				}
			}

			// Checks the block one below the position. With pFixHeight, it calls GetHighestBlock
			// with belowPosition.y as the third argument. If the returned block's type is not
			// allowed, it moves to just below that block and asks again. The loop ends with the
			// NPC placed one above an allowed block, or with null.
			if (pCheckDownBlocks)
			{
				CPosition3 belowPosition = pPosition;
				belowPosition.y--;

				CBlock downBlock = world.GetBlock(belowPosition, false);
				if (downBlock == null || Array.IndexOf(spawningBlocks, downBlock.type) == -1)
				{
					if (pFixHeight)
					{
						while (true)
						{
							downBlock = world.GetHighestBlock(belowPosition.x, belowPosition.z, belowPosition.y);
							if (downBlock == null)
							{
								CDebug.LogWarning("Cannot generate " + pNpcType);
								return null;
							}

							if (Array.IndexOf(spawningBlocks, downBlock.type) >= 0)
							{
								pPosition.y = downBlock.globalPosition.y + 1;
								break;
							}

							belowPosition.y = downBlock.globalPosition.y - 1;
						}
					}
					else
					{
						CDebug.LogWarning("Cannot generate " + pNpcType + ((downBlock == null) ? " on empty space" : " on unsupported block (" + downBlock.type + ")"));

						return null;
					}
				}
			}

			// Position and rotation are set before Spawn so the NPC starts in its final pose.
			var poolId = poolManager.Get<CNpcPoolId>((int)pNpcType);
			var t = poolId.transform;
			t.position = pPosition;
			t.rotation = pRotation;

			CNpcBase npc = poolId.GetComponent<CNpcBase>();
			npc.Spawn(pMovingState, pVelocity, pHealth, pArmor, pClimbing);

			bool success = true;
			// A flier needs its 2D chunk in currentProcessedChunks2D. A ground NPC needs the chunk
			// of the block below its feet to exist and be visible; that is why y is decremented
			// first. Otherwise the NPC is parked inactive.
			if (npc.typeOfMove == EMovingType.Flying)
			{
				CPosition2 chunkPos2D = new CPosition2(CWorld.GetClosestChunkCoord(pPosition.x) / world.chunkSize, CWorld.GetClosestChunkCoord(pPosition.z) / world.chunkSize);
				if (world.currentProcessedChunks2D.Contains(chunkPos2D))
				{
					success = OnNpcGenerated(npc);
				}
				else
				{
					// It waits, as a ground NPC does, for a chunk of its column to be shown.
					npcToActivate.Add(new CPosition2(CWorld.GetClosestChunkCoord(pPosition.x), CWorld.GetClosestChunkCoord(pPosition.z)), npc);
					poolId.gameObject.SetActive(false);
				}
			}
			else
			{
				pPosition.y--;
				CPosition3 chunkPos = CWorld.GetClosestChunkPosition(pPosition);
				CChunk chunk = world.GetChunkByChunkPosition(chunkPos);
				if (chunk != null && chunk.visible)
				{
					success = OnNpcGenerated(npc);
				}
				else
				{
					npcToActivate.Add(new CPosition2(chunkPos.x, chunkPos.z), npc);
					poolId.gameObject.SetActive(false);
				}
			}

			// A parked NPC also counts as success, so it is added to the list and returned while
			// still inactive.
			if (success)
			{
				npcList.Add(npc);
				return npc;
			}
			return null;
		}

		private bool OnNpcGenerated(CNpcBase npc)
		{
			// A sweep with a zero direction and zero distance reports overlap at the current pose.
			// An NPC that overlaps is removed, and false is returned.
			var rigidBody = npc.GetComponent<Rigidbody>();
			if (rigidBody.SweepTest(CVector3.zero, 0, QueryTriggerInteraction.Ignore))
			{
				CDebug.LogWarning("Cannot generate " + npc + " in occupied space", npc.gameObject);
				npc.Remove();
				return false;
			}

			return true;
		}

		/// <summary>
		/// A weighted roulette. Example: weights A = 1 and B = 3 give sum 4. A draw of 2.5 is not
		/// under 1, so 1 is subtracted; the remaining 1.5 is under 3, so B is chosen. An empty
		/// list, or one where all weights are zero, returns None.
		/// </summary>
		private ENpcType GetRandomNPC(List<KeyValuePair<ENpcType, SNpcGeneratorData>> pNpcsToGenerate)
		{
			// build probability table
			probabilityTable.Clear();
			float sum = 0;
			for (int i = 0, n = pNpcsToGenerate.Count; i < n; i++)
			{
				var npcGeneratorData = pNpcsToGenerate[i];
				float p = npcGeneratorData.Value.GetProbability(dayController.isDay, dayController.dayCount);

				sum += p;
				probabilityTable.Add(new KeyValuePair<ENpcType, float>(npcGeneratorData.Key, p));
			}

			// select npc
			float random = UnityEngine.Random.Range(0f, sum);
			for (int i = 0, n = probabilityTable.Count; i < n; i++)
			{
				var pair = probabilityTable[i];
				if (random < pair.Value)
				{
					return pair.Key;
				}

				random -= pair.Value;
			}

			return ENpcType.None;
		}

		public void RemoveNpcsAtChunk(CPosition3 pChunkPos)
		{
			// Matches x and z within [chunk, chunk + smallSize) but bounds y only from below, so
			// it removes everything in that column from the chunk's bottom upward.
			var endPos = new CPosition3(pChunkPos.x + CChunk.smallSize, pChunkPos.y + CChunk.smallSize, pChunkPos.z + CChunk.smallSize);
			for (int i = npcList.Count - 1; i >= 0; i--)
			{
				var npc = npcList[i];
				Vector3 p = npc.transform.position;
				if (p.x >= pChunkPos.x && p.x < endPos.x && p.z >= pChunkPos.z && p.z < endPos.z && p.y >= pChunkPos.y)
				{
					npc.Remove();
				}
			}
		}

		public void OnChunkLoaded(CPosition3 pChunkPos)
		{
			// Keyed by the x,z of the chunk, as in GenerateNPC's parking. Each waiting NPC is
			// activated and then runs the overlap test; an occupied spot removes the NPC.
			CPosition2 pos = new CPosition2(pChunkPos.x, pChunkPos.z);
			HashSet<CNpcBase> npcs;
			if (npcToActivate.TryGetValue(pos, out npcs))
			{
				foreach (var npc in npcs)
				{
					npc.gameObject.SetActive(true);
					npcToActivate.Remove(pos);
					OnNpcGenerated(npc);
				}
			}
		}

		/// <summary>
		/// Removes the NPC from the list and gives its object back to the pool.
		/// </summary>
		public void OnNpcDied(CNpcBase npc)
		{
			npcList.Remove(npc);

			poolManager.Return(npc.gameObject, false);
		}

		/// <summary>
		/// Only runs in Survival mode. Wave enemies are hidden first, then each listed NPC is
		/// notified; OnNightStart mirrors this with SpawnEnemies.
		/// </summary>
		public void OnDayStart()
		{
			if (world.gameMode != CCraftingDead.EGameMode.SurvivalMode)
			{
				return;
			}
			waveManager.HideEnemies();
			for (int i = 0, n = npcList.Count; i < n; i++)
			{
				npcList[i].OnDayStart();
			}
		}

		public void OnNightStart()
		{
			if (world.gameMode != CCraftingDead.EGameMode.SurvivalMode)
			{
				return;
			}
			waveManager.SpawnEnemies();
			for (int i = 0, n = npcList.Count; i < n; i++)
			{
				npcList[i].OnNightStart();
			}
		}

		public void OnPause(bool pValue)
		{
			// Applies to every listed NPC, including parked ones.
			for (int i = 0, n = npcList.Count; i < n; i++)
			{
				npcList[i].Pause(pValue);
			}
		}


		/// <summary>
		/// A lazy iterator that walks from the end of the list. With pAliveOnly set, it yields only
		/// NPCs whose isActive is true.
		/// </summary>
		public IEnumerable<T> GetNpcsByType<T>(bool pAliveOnly) where T : CNpcBase
		{
			for (int i = npcList.Count - 1;i >= 0;i--)
			{
				var npc = npcList[i] as T;
				if (npc != null) 
				{
					if (!pAliveOnly || npc.isActive)
					{
						yield return npc;
					}
				}
			}
		}

		/// <summary>
		/// Also lazy, but walks from the start and matches on the NPC's own type value.
		/// </summary>
		public IEnumerable<CNpcBase> GetNpcsByType(ENpcType pType, bool pAliveOnly)
		{
			for (int i = 0; i < npcList.Count; i++)
			{
				var npc = npcList[i];
				if (npc.typeOfNpc == pType)
				{
					if (!pAliveOnly || npc.isActive)
					{
						yield return npc;
					}
				}
			}
		}

		#endregion

		#region save/load

		/// <summary>
		/// A null input is ignored. In data from version 5 or earlier, type None is read as Zombie.
		/// The distance, block and height checks are all off, so saved positions are kept, but the
		/// count limit and chunk parking still apply.
		/// </summary>
		public void Load(SerializedNPCs pNpcData, int pVersion)
		{
			if (pNpcData == null)
			{
				return;
			}

			for (int i = pNpcData.npcs.Count, j = 0; j < i; j++)
			{
				var npcData = pNpcData.npcs[j];
				if (pVersion <= 5 && npcData.type == ENpcType.None)
				{
					npcData.type = ENpcType.Zombie;
				}
				GenerateNPC(npcData.type, npcData.position, npcData.rotation, npcData.velocity, false, false, false, npcData.state, npcData.health, npcData.armor, npcData.climb);
			}
		}

		/// <summary>
		/// Fills the same SerializedNPCs instance each time, so a later Save overwrites what an
		/// earlier call returned. Only isActive NPCs are written.
		/// </summary>
		public SerializedNPCs Save()
		{
			serializedNpcs.npcs.Clear();
			for (int i = 0; i < npcList.Count; i++)
			{
				var npc = npcList[i];
				if (npc.isActive)
				{
					serializedNpcs.npcs.Add(npc.Save());
				}
			}

			return serializedNpcs;
		}

		#endregion
	}
}
