using System.Collections;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// Hub of the game scene. In-game components read its references in their Awake, so they are
	/// all serialized; it turns the loaded scene into a running game and handles pause, death,
	/// respawn and the way back to the main menu.
	/// </summary>
	public class CInGameController : CSingleton<CInGameController>
	{
		#region Serialized Fields

		[Tooltip("Povinne. Svet")]
		public CWorld world;

		[Tooltip("Povinne. Manazer herniho menu")]
		public CInGameManager inGameManager;

		[Tooltip("Povinne. Hrac")]
		public CPlayerManager playerManager;

		[Tooltip("Povinne. Inventar, crafting, armor a taveni")]
		public CCrossMenuManager crossMenu;

		[Tooltip("Povinne. Spodni panel")]
		public CBottomBarManager bottomBar;

		[Tooltip("Povinne. Tooltipy")]
		public CTooltipController tooltipController;

		[Tooltip("Povinne. Recyklace chunku okolo hrace")]
		public CChunkRecycler chunkRecycler;

		[Tooltip("Povinne. NPC")]
		public CNpcManager npcManager;

		[Tooltip("Povinne. Koren hrace")]
		public Transform playerTransform;

		[Tooltip("Povinne. Den a noc")]
		public CDayController dayController;

		[Tooltip("Povinne. Menu truhly")]
		public CChestMenuManager chestMenu;

		[Tooltip("Povinne. Generator levelu")]
		public CLevelGenerator levelGenerator;

		[Tooltip("Povinne. Oznameni o sebranych predmetech")]
		public CUIItemPickedManager uItemPickedManager;

		[Tooltip("Povinne. Atlasy textur")]
		public CSpriteCache spriteCache;

		[Tooltip("Povinne. Ovladani ruky")]
		public CHandPicker handPicker;

		[Tooltip("Povinne. Zbran v ruce a sipy")]
		public CHandItemController handItemController;

		[Tooltip("Povinne. Odpocet pred reklamou")]
		public CUICommercialBreak commercialBreakScreen;

		[Tooltip("Povinne. Nacitaci obrazovka")]
		public CUILoadingScreen loadingScreen;

		[Tooltip("Povinne. HUD")]
		public CUIInGameMenu hudMenu;

		[Tooltip("Povinne. Pohyb hrace")]
		public CDFpsController firstPersonController;

		[SerializeField]
		[Tooltip("Povinne. Automaticke ukladani")]
		private CAutosaveController autosave;

		#endregion Serialized Fields

		#region Properties

		public CCraftingDead.EGameMode gameMode { get; private set; }

		public bool paused { get; private set; }

		/// <summary>
		/// Seconds played in this scene, not counting pauses.
		/// </summary>
		public float gameTime { get; private set; }

		#endregion Properties

		/// <summary>
		/// Seconds for which NPCs leave a respawned player alone.
		/// </summary>
		private const float C_RESPAWN_IGNORE_TIME = 5f;

		private bool started;

		#region Unity Callback Methods

		/// <summary>
		/// Runs on the first Instance access, inside some component's Awake. The mode must be
		/// right from then on (NPC OnEnable, CLevelGenerator.Start), so the pending game of
		/// CCraftingDead is given to the world here.
		/// </summary>
		protected override void Init()
		{
			CCraftingDead craftingDead = CSingleton<CCraftingDead>.Instance;
			gameMode = craftingDead.gameMode;
			world.SetName(craftingDead.worldName, gameMode, craftingDead.selectedTexturePack);
		}

		private void Start()
		{
			StartCoroutine(StartGame());
		}

		private void Update()
		{
			if (started && !paused)
			{
				gameTime += Time.deltaTime;
			}
		}

		#endregion Unity Callback Methods

		#region Methods

		/// <summary>
		/// Load or create the world, generate the level with progress, initialise menus, player,
		/// NPCs, day timer and autosave, then show ads and hide the loading screen.
		/// </summary>
		private IEnumerator StartGame()
		{
			loadingScreen.Show();
			// Every Start runs first: CDayController.Start writes the default time (a loaded world
			// overwrites it) and CLevelGenerator.Start takes the chunk generator.
			yield return null;

			CCraftingDead craftingDead = CSingleton<CCraftingDead>.Instance;
			CStorage storage = craftingDead.storage;
			string worldName = craftingDead.worldName;
			bool load = craftingDead.loadAtStartup;

			// A map loader (CMapLoader) sets the map size and blocks before the map may be made.
			if (load && gameMode == CCraftingDead.EGameMode.EditorMap)
			{
				while (!world.EditorCanGenerateMap)
				{
					yield return null;
				}
			}

			// A map picked from the load list lives in Maps, and is saved back there.
			if (load && !world.EditorLoadMap && !CStorage.WorldExistOnDisk(worldName) && CStorage.WorldExistOnDisk(worldName, false))
			{
				world.StartGenerate(true);
			}
			bool isSave = !world.EditorLoadMap;
			bool newWorld = !load || !System.IO.File.Exists((isSave ? CStorage.saveFolderName : CStorage.mapFolderName) + "/" + worldName + "/world");

			// 1. Load the world, or create a new one.
			storage.SetWorldName(worldName, isSave);
			ApplyRenderDistance();
			ApplySensitivity();
			if (newWorld)
			{
				world.SetName(worldName, gameMode, craftingDead.selectedTexturePack);
				storage.CreateWorldFolder(worldName, isSave);
			}
			else
			{
				storage.LoadWorld(worldName, isSave);
			}
			spriteCache.SetTexturePack(world.texturePack);
			CConfigBlocks.ClearCache();
			CConfigBlocks.Init();
			// The hot bar asks the cross menu whether it is open when the player's items are set.
			crossMenu.Init();
			if (!newWorld)
			{
				storage.LoadPlayer(worldName, isSave);
			}

			// 2. Generate the level around the player, with the progress on the loading screen.
			// Saved columns are read from disk; InitDiskLoader would leave the columns never saved
			// (beyond an earlier render distance) empty, so both cases use InitWorldGenerator.
			playerManager.Freeze();
			Vector3 position = playerTransform.position;
			IEnumerator generation = levelGenerator.GenerateLevel(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z), ESource.InitWorldGenerator);
			while (generation.MoveNext())
			{
				loadingScreen.SetText(generation.Current);
				yield return null;
			}
			if (gameMode == CCraftingDead.EGameMode.EditorMap)
			{
				world.ProcessAllQueues();
			}
			world.UpdateAllChunks();
			levelGenerator.ComputeBorders();
			levelGenerator.SetEditorHelpers();

			// 3. Menus, player, NPCs, day timer and autosave. The inventory is filled before the
			// menus are cached, since the armor tab lists the armor held.
			if (newWorld)
			{
				playerManager.Init();
			}
			yield return StartCoroutine(crossMenu.CacheMenu());
			yield return StartCoroutine(chestMenu.CacheMenu());
			playerManager.OnWorldGenerated(newWorld);
			if (levelGenerator.generatorType == ETerrainType.Dynamic)
			{
				chunkRecycler.OnDynamicWorldGenerated();
			}
			if (!newWorld)
			{
				storage.LoadNPCs(worldName, world.version, isSave);
			}
			npcManager.OnWorldGenerated();
			dayController.StartTimer();
			autosave.StartTimer();
			if (newWorld)
			{
				storage.OnWorldGenerated(worldName, isSave);
				// The files are empty until saved, and a load list deletes a save with empty files.
				if (isSave)
				{
					storage.SaveGame(true);
				}
			}
			inGameManager.EnableRateMenu = true;
			inGameManager.StartRateTimer();

			// 4. Ads, then the game is shown.
			CAdController adController = craftingDead.adController;
			adController.SetInGame();
			// The banner is shown (by SetInGame) under these conditions only.
			if (craftingDead.settings.adsEnabled && !CConfigDebug.Instance.noShowInterstitialAds && !CConfigDebug.Instance.noShowBanner)
			{
				hudMenu.OnBannerLoaded(adController.BannerSizePx);
			}
			loadingScreen.Hide();
			started = true;
		}

		/// <summary>
		/// The pause action of the menu manager (modal menus) and of the ad break: stops the
		/// clock, NPCs, autosave and hand, and hides the HUD until the pause ends.
		/// </summary>
		public void SetPause(bool pPause)
		{
			if (paused == pPause)
			{
				return;
			}

			paused = pPause;
			npcManager.OnPause(pPause);
			if (pPause)
			{
				hudMenu.SaveHudState();
				hudMenu.SetHud(false);
			}
			else
			{
				hudMenu.LoadHudState();
			}
		}

		/// <summary>
		/// Stops (true) or resumes (false) the player's movement, e.g. while the cross or chest
		/// menu is open.
		/// </summary>
		public void SetPauseMovement(bool pPause)
		{
			firstPersonController.movementPaused = pPause;
		}

		public void TooglePauseMovement()
		{
			SetPauseMovement(!firstPersonController.movementPaused);
		}

		/// <summary>
		/// Saves the game, then loads the main menu scene.
		/// </summary>
		public void GoToMainMenu()
		{
			autosave.StopTimer();
			dayController.StopTimer();
			world.SaveChunksFromQueue();
			CCraftingDead craftingDead = CSingleton<CCraftingDead>.Instance;
			craftingDead.storage.SaveGame(true);
			craftingDead.adController.StopDisplayingAds();
			craftingDead.LoadMainMenuScene();
		}

		/// <summary>
		/// Called by the player after the death animation has started.
		/// </summary>
		public void OnPlayerDead()
		{
			SetPauseMovement(true);
			inGameManager.ShowMenu("DeathMenu");
		}

		/// <summary>
		/// Called by the player at the end of Respawn: moves him to the respawn point (last bed,
		/// else a random top block), makes the ground there, sets him up as respawned (the
		/// selected item back in hand) and lets him move again.
		/// </summary>
		public void OnRespawned()
		{
			Vector3 position = world.GetRespawnPosition();
			playerTransform.position = position;
			if (levelGenerator.generatorType == ETerrainType.Dynamic)
			{
				IEnumerator generation = levelGenerator.GenerateLevel(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z), ESource.RespawnLoader);
				while (generation.MoveNext())
				{
				}
			}
			npcManager.IgnorePlayerFor(C_RESPAWN_IGNORE_TIME);
			playerManager.Init(true);
			SetPauseMovement(false);
		}

		/// <summary>
		/// Called when a saved world is loaded; CCraftingDead keeps the same mode.
		/// </summary>
		public void OnGameLoaded(CCraftingDead.EGameMode pGameMode)
		{
			gameMode = pGameMode;
			CSingleton<CCraftingDead>.Instance.OnGameLoaded(pGameMode);
		}

		public void ApplySensitivity()
		{
			firstPersonController.sensitivity = CSingleton<CCraftingDead>.Instance.settings.TouchSensitivity;
		}

		/// <summary>
		/// The setting is in blocks (slider value x 10) and chunks are 10 blocks wide, so 50 gives
		/// 5 chunk columns on each side of the player.
		/// </summary>
		public void ApplyRenderDistance()
		{
			int chunksVisibility = Mathf.Max(1, Mathf.RoundToInt(CSingleton<CCraftingDead>.Instance.settings.RenderDistance / 10f));
			levelGenerator.SetChunkVisibility(chunksVisibility);
			chunkRecycler.SetChunkVisibility(chunksVisibility);
			world.SetChunkVisibility(chunksVisibility);
		}

		#endregion Methods
	}
}
