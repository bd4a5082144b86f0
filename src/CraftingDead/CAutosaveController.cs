/*
 * Runs a periodic autosave as a small state machine driven by Update. StartTimer arms the
 * countdown and StopTimer disarms it. When the countdown runs out, the world, the player and the
 * NPCs are each saved on three consecutive frames, one step per frame, and then the countdown
 * starts again.
 */
using UnityEngine;

namespace CraftingDead
{
	public class CAutosaveController : CMonoBehaviour
	{
		private enum ESavingState
		{
			None,
			Waiting,
			World,
			Player,
			NPCs
		}

		/// <summary>
		/// Seconds of unpaused play between autosaves.
		/// </summary>
		[SerializeField]
		[Tooltip("Po akom case sa hra bude ukladat")]
		private float autoSaveTimer;

		private float timer;

		private ESavingState savingState;

		private CStorage storage;
		private CWorld world;

		/// <summary>
		/// Both singletons are read here, so CCraftingDead and CInGameController must already exist
		/// when this component wakes.
		/// </summary>
		private void Awake()
		{
			storage = CCraftingDead.Instance.storage;
            world = CInGameController.Instance.world;
		}

		public void StartTimer()
		{
			// In the two editor modes the call does nothing at all, leaving the state and the
			// enabled flag as they were.
			if (world.gameMode == CCraftingDead.EGameMode.EditorMap || world.gameMode == CCraftingDead.EGameMode.EditorPoi)
			{
				return;
			}
			timer = autoSaveTimer;
			savingState = ESavingState.Waiting;
			enabled = true;
		}

		public void StopTimer()
		{
			timer = 0;
			savingState = ESavingState.None;
			enabled = false;
		}

		private void Update()
		{
			switch (savingState)
			{
				case ESavingState.None:
					break;

				case ESavingState.Waiting:
					// While the game is paused the countdown is frozen, so pause time never counts
					// toward the next save.
					if (CInGameController.Instance.paused)
					{
						break;
					}
					timer -= Time.deltaTime;
					if (timer <= 0)
					{
						// The timer is reset at this point and is only decremented in the Waiting
						// state. With autoSaveTimer = 300, the next save starts 300 unpaused
						// seconds after the NPC step ends, and the three save frames do not count.
						timer = autoSaveTimer;

						savingState = ESavingState.World;
					}
					break;

				case ESavingState.World:
					// Each of the three saves passes the negation of world.EditorLoadMap and true,
					// so all three parts are written with the same flags.
					storage.SaveWorld(world, !world.EditorLoadMap, true);
					savingState = ESavingState.Player;
					break;

				case ESavingState.Player:
					storage.SavePlayer(world.worldName, !world.EditorLoadMap, true);
					savingState = ESavingState.NPCs;
					break;

				case ESavingState.NPCs:
					storage.SaveNPCs(world.worldName, !world.EditorLoadMap, true);
					savingState = ESavingState.Waiting;
					break;
			}
		}
	}
}
