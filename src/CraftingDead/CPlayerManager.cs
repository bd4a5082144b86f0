/*
 * Drives the player character: health and armor through a CDamageEnemyHandler, inventory and
 * bottom bar filled per game mode or from a save, rotation of the held block, and damage, death
 * and respawn. Awake caches the controllers from CInGameController, so it must run before Init,
 * Load or any damage call. Death runs from GetDamage through OnPlayerDead. That path deactivates
 * liveCoroutines, which stops every coroutine started with pContinueOnPlayerDeath false, and Init
 * turns it back on. Save and Load carry position, camera rotation, health, armor, survival
 * inventory and the bottom bar through one reused CSerializedPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
	[RequireComponent(typeof(Animator))]
	public class CPlayerManager : CMonoBehaviour, IDamageable
	{
		/// <summary>
		/// Steps of the held-item rotation ring. Blocks cycle through all twelve, objects with
		/// their own model through the first four.
		/// </summary>
		private enum ERotationMode
		{
			Mode01,
			Mode02,
			Mode03,
			Mode04,
			
			Mode05,
			Mode06,
			Mode07,
			Mode08,
			
			Mode09,
			Mode10,
			Mode11,
			Mode12
		}
		

		[SerializeField] private CInHandChunk handChunk;

		[SerializeField] private Text healthText;
		[SerializeField] private Text armorText;

		[SerializeField] private CPainHUD painHud = null;
		[SerializeField] [CanBeNull] private CFilterController hudFilterController;

		[Tooltip(@"")]
		public CAdHealthController healthAdButtonController;
		/// <summary>
		/// Host for coroutines that must end on death. OnPlayerDead deactivates its GameObject, and
		/// Unity stops coroutines on deactivated objects.
		/// </summary>
		[SerializeField] public CLiveCoroutines liveCoroutines;
		[SerializeField] private CCameraShaker cameraShaker;

		private Animator animator;
		private CDFpsController fpsController;
		private CHandPicker handPicker;
		private CBottomBarManager bottomBar;
		private CInventoryManager inventory;
		private CWorld world;
		private CUIItemPickedManager uiItemPickedManager;
		private CSerializedPlayer serializedPlayer;
		
		[SerializeField] private RectTransform blackScreen;
		[SerializeField] private CPlayerLight playerLight;

		public bool canGetDamage { get; private set; }
		public CAudioHandle audioHandle { get; private set; }
		
		/// <summary>
		/// Damage dealt back to a spike block the player touches. Its source needs the transform,
		/// so Awake fills it in.
		/// </summary>
		private DamageInfo spikesDamageInfo = new DamageInfo(1, EWeaponType.Hand, 0, null);
		
		/// <summary>
		/// True while no handler exists, so Update does nothing before the first InitHealth. alive
		/// is false in that same state.
		/// </summary>
		public bool dead
		{ get { return damageHandler == null || damageHandler.Dead; }
		}
		
		public bool alive
		{ get { return damageHandler != null && damageHandler.Alive; }
		}

		/// <summary>
		/// Set in Awake. bottomPosition subtracts it, so a position with y 10 gives a bottom at y
		/// 9.0615845.
		/// </summary>
		private Vector3 halfHeightVec;
		public Vector3 bottomPosition
		{
			get { return transform.position - halfHeightVec; }
		}
		public CDamageEnemyHandler damageHandler { get; private set; }
		
		public EDirection frontSide = EDirection.Front;
		
		/// <summary>
		/// Separate cursors, so block and object rotation each keep their own step. Both start at
		/// Mode01, the enum default.
		/// </summary>
		private ERotationMode actualModeBlock;
		private ERotationMode actualModeObject;
		
		public ERotation rotationX;
		public ERotation rotationZ;

		#region MonoBehaviour

		private void Awake()
		{
			CAssert.AutoCheck(this);

			var inGameController = CInGameController.Instance;

			if(CConfigDebug.Instance.flyMode)
				inGameController.firstPersonController.TurnFlyMode(true);			
			// fpsController comes from this GameObject. The other references come from
			// CInGameController, which must already exist when Awake runs.
			fpsController = GetComponent<CDFpsController>();
			uiItemPickedManager = inGameController.uItemPickedManager;
			handPicker = inGameController.handPicker;
			bottomBar = inGameController.bottomBar;
			inventory = inGameController.crossMenu.inventoryManager;
			canGetDamage = true;
			
			halfHeightVec = new Vector3(0.0f, 0.9384155f, 0.0f);
			world = inGameController.world;
			spikesDamageInfo.source = new DamageSource(transform, this);
			// Created once and reused by every Save.
			serializedPlayer = new CSerializedPlayer().Init();
			audioHandle = new CAudioHandle(gameObject);

			animator = GetComponent<Animator>();
			
			var rigidBody = GetComponent<Rigidbody>();
			if (rigidBody)
				rigidBody.freezeRotation = true;
		}

		public void Init(bool pRespawned = false)
		{
			InitHealth(CConfigPlayer.C_START_HEALTH, CConfigPlayer.C_START_ARMOR);
			healthAdButtonController.Init();
			// Turns the death-stopped coroutine host back on.
			liveCoroutines.gameObject.SetActive(true);

			// A respawn keeps the current inventory and only refreshes the selected bar item. A
			// fresh start fills both from the config of the current game mode, and a mode not
			// listed leaves them untouched.
			if (pRespawned)
				bottomBar.ReloadSelectedGuiItem();
			else
			{
				switch (CInGameController.Instance.gameMode)
				{
					case CCraftingDead.EGameMode.SurvivalMode:
						inventory.Init(CConfigPlayer.SurvivalMode.inventoryItems, CConfigPlayer.SurvivalMode.backpackItems);
						bottomBar.Init(CConfigPlayer.SurvivalMode.backpackItems);
						break;
					
					case CCraftingDead.EGameMode.CreativeMode:
						inventory.Init(CConfigPlayer.CreativeMode.inventoryItems, CConfigPlayer.CreativeMode.backpackItems);
						bottomBar.Init(CConfigPlayer.CreativeMode.backpackItems);
						break;
					
					case CCraftingDead.EGameMode.EditorPoi:
						inventory.Init(CConfigPlayer.EditorPoi.inventoryItems, CConfigPlayer.EditorPoi.backpackItems);
						bottomBar.Init(CConfigPlayer.EditorPoi.backpackItems);
						break;
					
					case CCraftingDead.EGameMode.EditorMap:
						inventory.Init(CConfigPlayer.EditorMap.inventoryItems, CConfigPlayer.EditorMap.backpackItems);
						bottomBar.Init(CConfigPlayer.EditorMap.backpackItems);
						break;	
				}
			}
		}

		public void ToggleLight(bool pValue)
		{
			playerLight.gameObject.SetActive(pValue);
		}
		
		private void Update()
		{
			// Covers both a dead player and one whose health is not initialized yet.
			if(dead)
				return;

			if(transform.position.y < 0f)
				OnPlayerUnderWorld();
		}

		private void OnPlayerUnderWorld()
		{
			var position = transform.position;
			// Blocks sit at whole coordinates, so the column under the player is the rounded one.
			var block = world.GetHighestBlock(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z));

			if (block != null)
			{
				CDebug.LogWarning("Player is under world, fixing his position");
				// Puts the player half a unit above the top block's position, so a block at y 12
				// gives y 12.5.
				position.y = block.globalPosition.y + 0.5f;
				transform.position = position;
			}
			else
			{
				// With no block in the column there is nothing to stand on. Respawn resets health
				// and state but does not set the position itself.
				CDebug.LogError("Player is under world, can not fix his position, respawning...");
				Respawn();
			}
		}

		#endregion
		
		public void InitHealth(short pHealth, short pArmor)
		{
			// The armor-loss flag is true in every mode except survival.
			var damageLossArmor = CInGameController.Instance.gameMode != CCraftingDead.EGameMode.SurvivalMode;
			// Replaces the handler, so earlier health, armor and death state are discarded. Both
			// labels are refreshed at once to match.
			damageHandler = new CDamageEnemyHandler(pHealth, 100, pArmor, damageLossArmor);
			
			UpdateHealthGUI();
			UpdateArmorGUI();	
		}

		public void SetAxis(EDirection pFrontSide, ERotation pRotationX, ERotation pRotationZ)
		{
			this.frontSide = pFrontSide;
			this.rotationX = pRotationX;
			this.rotationZ = pRotationZ;
		}

		public void SwitchAxisMode(bool pIsForward)
		{
			// Sends an analytics event naming the held block before rotating.
			CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(
				new EventHitBuilder()
				                .SetEventCategory("Game")
				                .SetEventAction("Block Rotated")
				                .SetEventLabel(handPicker.HandedBlock.ToString())
				                .SetEventValue(0));
			
			// Blocks with their own GameObject model only turn between four horizontal facings.
			// Other blocks use the twelve-step ring.
			if (CConfigBlocks.HasBlockGameobjectModel(handPicker.HandedBlock))
			{
				SetObjectAxis(pIsForward);
			}
			else
			{
				SetBlockAxis(pIsForward);
			}

		}

		private void SetObjectAxis(bool pIsForward)
		{
			// Moves one step: forward goes Mode01, 02, 03, 04 and back to 01, and backward goes
			// the other way. Only these four values are ever stored here.
			switch (actualModeObject)
			{
				case ERotationMode.Mode01:
					actualModeObject = pIsForward ? ERotationMode.Mode02 : ERotationMode.Mode04;
					break;
				case ERotationMode.Mode02:
					actualModeObject = pIsForward ? ERotationMode.Mode03 : ERotationMode.Mode01;
					break;
				case ERotationMode.Mode03:
					actualModeObject = pIsForward ? ERotationMode.Mode04 : ERotationMode.Mode02;
					break;
				case ERotationMode.Mode04:
					actualModeObject = pIsForward ? ERotationMode.Mode01 : ERotationMode.Mode03;
					break;
			}

			// Each step faces Front, Right, Back or Left with no extra rotation. The same axes go
			// to SetAxis and handPicker.SetDirection, then the hand mesh is rebuilt to show them.
			switch (actualModeObject)
			{
				case ERotationMode.Mode01:
					SetAxis(EDirection.Front, ERotation.R0, ERotation.R0);
					handPicker.SetDirection(EDirection.Front, ERotation.R0, ERotation.R0);
					handChunk.UpdateMesh();
					return;
				case ERotationMode.Mode02:
					SetAxis(EDirection.Right, ERotation.R0, ERotation.R0);
					handPicker.SetDirection(EDirection.Right, ERotation.R0, ERotation.R0);
					handChunk.UpdateMesh();
					return;
				case ERotationMode.Mode03:
					SetAxis(EDirection.Back, ERotation.R0, ERotation.R0);
					handPicker.SetDirection(EDirection.Back, ERotation.R0, ERotation.R0);
					handChunk.UpdateMesh();
					return;
				case ERotationMode.Mode04:
					SetAxis(EDirection.Left, ERotation.R0, ERotation.R0);
					handPicker.SetDirection(EDirection.Left, ERotation.R0, ERotation.R0);
					handChunk.UpdateMesh();
					return;

			}
		}

		private void SetBlockAxis(bool pIsForward)
		{
			// Twelve-step ring that wraps both ways: forward from Mode12 gives Mode01, backward
			// from Mode01 gives Mode12.
			switch (actualModeBlock)
			{
				case ERotationMode.Mode01:
					actualModeBlock = pIsForward ? ERotationMode.Mode02 : ERotationMode.Mode12;
					break;
				case ERotationMode.Mode02:
					actualModeBlock = pIsForward ? ERotationMode.Mode03 : ERotationMode.Mode01;
					break;
				case ERotationMode.Mode03:
					actualModeBlock = pIsForward ? ERotationMode.Mode04 : ERotationMode.Mode02;
					break;
				case ERotationMode.Mode04:
					actualModeBlock = pIsForward ? ERotationMode.Mode05 : ERotationMode.Mode03;
					break;
				
				case ERotationMode.Mode05:
					actualModeBlock = pIsForward ? ERotationMode.Mode06 : ERotationMode.Mode04;
					break;
				case ERotationMode.Mode06:
					actualModeBlock = pIsForward ? ERotationMode.Mode07 : ERotationMode.Mode05;
					break;
				case ERotationMode.Mode07:
					actualModeBlock = pIsForward ? ERotationMode.Mode08 : ERotationMode.Mode06;
					break;
				case ERotationMode.Mode08:
					actualModeBlock = pIsForward ? ERotationMode.Mode09 : ERotationMode.Mode07;
					break;
				
				case ERotationMode.Mode09:
					actualModeBlock = pIsForward ? ERotationMode.Mode10 : ERotationMode.Mode08;
					break;
				case ERotationMode.Mode10:
					actualModeBlock = pIsForward ? ERotationMode.Mode11 : ERotationMode.Mode09;
					break;
				case ERotationMode.Mode11:
					actualModeBlock = pIsForward ? ERotationMode.Mode12 : ERotationMode.Mode10;
					break;
				case ERotationMode.Mode12:
					actualModeBlock = pIsForward ? ERotationMode.Mode01 : ERotationMode.Mode11;
					break;
			}

			// Modes 1 to 4 face Front with X at 0, 90, 180 and 270. Modes 5 to 8 repeat that
			// facing Left. Modes 9 to 12 face Up with (X, Z) pairs (0, 270), (0, 90), (180, 90)
			// and (180, 270). Example: forward from Mode04 gives Mode05, which is Left with R0.
			switch (actualModeBlock)
			{
				case ERotationMode.Mode01:
					SetAxis(EDirection.Front, ERotation.R0, ERotation.R0);
					handPicker.SetDirection(EDirection.Front, ERotation.R0, ERotation.R0);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode02:
					SetAxis(EDirection.Front, ERotation.R90, ERotation.R0);
					handPicker.SetDirection(EDirection.Front, ERotation.R90, ERotation.R0);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode03:
					SetAxis(EDirection.Front, ERotation.R180, ERotation.R0);
					handPicker.SetDirection(EDirection.Front, ERotation.R180, ERotation.R0);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode04:
					SetAxis(EDirection.Front, ERotation.R270, ERotation.R0);
					handPicker.SetDirection(EDirection.Front, ERotation.R270, ERotation.R0);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode05:
					SetAxis(EDirection.Left, ERotation.R0, ERotation.R0);
					handPicker.SetDirection(EDirection.Left, ERotation.R0, ERotation.R0);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode06:
					SetAxis(EDirection.Left, ERotation.R90, ERotation.R0);
					handPicker.SetDirection(EDirection.Left, ERotation.R90, ERotation.R0);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode07:
					SetAxis(EDirection.Left, ERotation.R180, ERotation.R0);
					handPicker.SetDirection(EDirection.Left, ERotation.R180, ERotation.R0);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode08:
					SetAxis(EDirection.Left, ERotation.R270, ERotation.R0);
					handPicker.SetDirection(EDirection.Left, ERotation.R270, ERotation.R0);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode09:
					SetAxis(EDirection.Up, ERotation.R0, ERotation.R270);
					handPicker.SetDirection(EDirection.Up, ERotation.R0, ERotation.R270);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode10:
					SetAxis(EDirection.Up, ERotation.R0, ERotation.R90);
					handPicker.SetDirection(EDirection.Up, ERotation.R0, ERotation.R90);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode11:
					SetAxis(EDirection.Up, ERotation.R180, ERotation.R90);
					handPicker.SetDirection(EDirection.Up, ERotation.R180, ERotation.R90);
					handChunk.UpdateMesh();

					return;
				case ERotationMode.Mode12:
					SetAxis(EDirection.Up, ERotation.R180, ERotation.R270);
					handPicker.SetDirection(EDirection.Up, ERotation.R180, ERotation.R270);
					handChunk.UpdateMesh();

					return;
			}
		}
		
		/// <summary>
		/// Restores the state written by Save. Call it after Awake, since it uses the cached world,
		/// inventory and bottom bar.
		/// </summary>
		public void Load(CSerializedPlayer pPlayerData)
		{
			transform.position = pPlayerData.position;
			transform.rotation = pPlayerData.rotation;
			handPicker.transform.rotation = pPlayerData.cameraRotation;
			InitHealth(pPlayerData.health, pPlayerData.armor);
			healthAdButtonController.Init();

			Dictionary<EBlockType, SInventoryItem> saveInventoryItems;

			// In survival the inventory is rebuilt from the parallel key and value lists, in the
			// order Save wrote them. The values list must be at least as long as the keys list,
			// and a repeated key makes Dictionary.Add throw. Every other mode loads the
			// creative-mode inventory from config.
			if (world.gameMode == CCraftingDead.EGameMode.SurvivalMode)
			{
				var count = pPlayerData.inventoryItemsKeys.Count;
				saveInventoryItems = new Dictionary<EBlockType, SInventoryItem>(count, default(EBlockTypeComparer));

				for (var i = 0; i < count; ++i)
				{
					saveInventoryItems.Add(pPlayerData.inventoryItemsKeys[i], pPlayerData.inventoryItemsValues[i]);
				}
			}
			else
			{
				saveInventoryItems = CConfigPlayer.CreativeMode.inventoryItems;
			}

			// Passes null for the backpack items, while Init passes a config list.
			inventory.Init(saveInventoryItems, null);
			bottomBar.Init(pPlayerData.bottomBarItems, pPlayerData.bottomBarItemSelected);
		}

		public bool HasSpace(CPosition3 pPosition3)
		{
			// True only when both the cell and the one above it are empty, giving a two-block-tall
			// gap.
			return (world.GetBlock(pPosition3) == null) && (world.GetBlock(pPosition3 + CPosition3.up) == null);
		}

		public CSerializedPlayer Save()
		{
			// Writes into and returns the same instance on every call, so an earlier result
			// changes along with it.
			var data = serializedPlayer;
			data.position = transform.position;
			data.rotation = transform.rotation;
			data.cameraRotation = handPicker.transform.rotation;
			// Health and armor are saved as 0 when no handler exists.
			data.health = damageHandler == null ? (short)0 : damageHandler.Health;
			data.armor = damageHandler == null ? (short)0 : damageHandler.armor;

			// Outside survival the inventory lists are left as they were.
			if (world.gameMode == CCraftingDead.EGameMode.SurvivalMode)
			{
				data.inventoryItemsKeys.Clear();
				data.inventoryItemsValues.Clear();
				
				foreach (var item in inventory.itemsAll)
				{
					data.inventoryItemsKeys.Add(item.Key);
					data.inventoryItemsValues.Add(item.Value);
				}
			}

			// Copied element by element, so data.bottomBarItems must be at least as long as
			// BackpackItems.
			var count = bottomBar.BackpackItems.Length;
			for (var i = 0; i < count; ++i)
			{
				data.bottomBarItems[i] = bottomBar.BackpackItems[i];
			}
			
			data.bottomBarItemSelected = bottomBar.SelectedIndex;
						
			return data;
		}
		
		public void Respawn()
		{
			// Resets health and armor to their start values and clears the damage HUD, the hand
			// and the death overlay before telling the game controller.
			InitHealth(CConfigPlayer.C_START_HEALTH, CConfigPlayer.C_START_ARMOR);
			painHud.HudDamageStop();
			hudFilterController.Reset();

			handChunk.RemoveBlock(); //if player selected block, it should disappear
			handPicker.SetHand(null);
			handChunk.gameObject.SetActive(true);
			healthAdButtonController.HideButton();
			
			SetDeadAnimation(false);
			CInGameController.Instance.OnRespawned();
		}
		
		public void OnWorldGenerated(bool pNewTerrainGenerated)
		{
			if (pNewTerrainGenerated)
			{
				var pos = transform.position;
				// Places the player one unit above the highest block of the rounded column: a
				// height of 20 gives y 21.
				pos.y = world.GetHighestBlockHeight(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.z)) + 1;
				transform.position = pos;
			}

			// Gravity is enabled only once the world exists. Freeze is the matching way to turn it
			// off.
			fpsController.ActivateGravity();
			CheckHeartButton();
			// A player saved dead is loaded dead, into the death menu.
			if (dead)
				OnPlayerDead();
		}

		public void Freeze()
		{
			fpsController.DeactivateGravity();
		}

		public void AddItem(EBlockType pType, int pAmount = 1, bool pShowGUI = true)
		{
			// The pickup popup is shown only on request, and the inventory is changed either way.
			if(pShowGUI)
				uiItemPickedManager.PickedItem(pType, pAmount);

			inventory.AddItem(pType, pAmount);
		}

		public void RemoveItem(EBlockType pType, int pAmount = 1)
		{
			inventory.RemoveItem(pType, pAmount);
		}

		public int GetAmountItem(EBlockType pType)
		{
			return inventory.GetItemAmount(pType);
		}

		/// <summary>
		/// Returns true when the player is dead afterwards, or already was, and false when alive or
		/// immortal. It reads damageHandler without a null check, so InitHealth must have run.
		/// </summary>
		public bool GetDamage(DamageInfo pDamageInfo, bool pInstantKill = false)
		{
			if (CConfigDebug.Instance.immortality)
				return false;
		
			if(damageHandler.Dead)
			{
				CDebug.LogWarning("Damage to dead player");
				return true;
			}
			// A positive damageToPlayer replaces the generic damage value for the player.
			if(pDamageInfo.damageToPlayer > 0)
				pDamageInfo.damage = pDamageInfo.damageToPlayer;	
			
			// The order matters: the handler applies the hit first, so the heart button, pain HUD
			// and health label all see the new state. The armor label is not refreshed here.
			damageHandler.Damage (pDamageInfo);
			
			CheckHeartButton();
			
			audioHandle.PlaySound (EPlayerSound.PlayerDamaged, false);

			painHud.HudDamageApply(pDamageInfo.source.attacker, pDamageInfo.damage);
			StartCoroutine (cameraShaker.Shake (1f, 20f, 0.25f));

			UpdateHealthGUI();

			if (damageHandler.Dead)
			{
				OnPlayerDead();
				return true;
			}

			return false;
		}

		private void CheckHeartButton()
		{
			// Shows the ad button on every call, whatever the health.
			healthAdButtonController.ShowButton();
		}

		private void OnPlayerDead()
		{
			CDebug.Log("Player died");
			
			// The hand is hidden and liveCoroutines deactivated before the game controller is
			// told.
			SetDeadAnimation(true);
			
			handChunk.gameObject.SetActive(false);
			liveCoroutines.gameObject.SetActive(false);
			
			CInGameController.Instance.OnPlayerDead();
		}

		private void SetDeadAnimation(bool pValue)
		{
			animator.SetBool("dead", pValue);

			// On true the black screen is shown and faded to 0.8 alpha over two seconds. On false
			// it is hidden at once, and the tween brings its alpha back to 0 for the next death.
			blackScreen.gameObject.SetActive(pValue);
			const float deadAlpha = 0.8f;
			LeanTween.alpha(blackScreen, pValue ? deadAlpha : 0f, 2f);
		}
		
		/// <summary>
		/// Each change goes through the handler first, then refreshes the matching label.
		/// </summary>
		public void LoseArmor(int pDamage)
		{
			damageHandler.LoseArmor(pDamage);
			UpdateArmorGUI();
		}

		
		public void GainHealth(int pValue)
		{
			damageHandler.GainHealth(pValue);
			UpdateHealthGUI();
		}
		
		public void GainArmor(int pValue)
		{
			damageHandler.GainArmor(pValue);
			UpdateArmorGUI();
		}

		/// <summary>
		/// Works before InitHealth too, and the label shows pValue as given rather than reading it
		/// back from the handler.
		/// </summary>
		public void UpdateArmor(int pValue)
		{
			if(damageHandler != null)
				damageHandler.UpdateArmor(pValue);

			armorText.text =  pValue.ToString();
		}
		
		private void UpdateHealthGUI()
		{
			healthText.text = damageHandler.Health.ToString();
		}

		private void UpdateArmorGUI()
		{
			armorText.text = damageHandler.armor.ToString();			
		}
		
		public void SelectItem(EBlockType pType)
		{
			var blockData = CConfigBlocks.GetBlockData(pType);
			
			// The same block data goes to the hand mesh and to the hand picker, so they stay in
			// step.
			handChunk.SetBlock(blockData);
			handPicker.SetHand(blockData);
		}

		/// <summary>
		/// With true, the coroutine runs on the player and survives death. With false it runs on
		/// liveCoroutines and stops on death. Stop it with the same flag, because Unity stops a
		/// coroutine only on the behaviour that started it.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator pEnumerator, bool pContinueOnPlayerDeath)
		{
			if (pContinueOnPlayerDeath)
			{
				return StartCoroutine(pEnumerator);					
			}
			else
			{
				return liveCoroutines.StartCoroutine(pEnumerator);				
			}
		}

		public void StopCoroutine(Coroutine pCoroutine, bool pContinueOnPlayerDeath)
		{
			if (pContinueOnPlayerDeath)
			{
				StopCoroutine(pCoroutine);
			}
			else
			{
				liveCoroutines.StopCoroutine(pCoroutine);				
			}
		}

		public bool TryToGetDamage(CBlock pBlock)
		{
			// A spike block hurts the player with its own weapon info and takes spikesDamageInfo
			// back. canGetDamage then stays false until this.Timer resets it one second later.
			if (pBlock != null && pBlock.isSpikes)
			{
				audioHandle.PlaySound(EOthersSound.Spikes, false);
				GetDamage(pBlock.weaponInfo.CreateDamageInfo(null));
				pBlock.GetDamage(spikesDamageInfo);
				canGetDamage = false;
				this.Timer(() => canGetDamage = true, 1.00f);

				return true;
			}

			return false;
		}


		public bool IsBlockTypeNear(EBlockType pBlockType, int pRange)
		{
			// Each offset runs from -pRange to pRange - 1 and is subtracted from the position, so
			// each axis covers pos - (pRange - 1) to pos + pRange. For pRange 2 that is pos - 1 to
			// pos + 2, 64 cells in all; pRange 0 checks nothing and returns false.
			CPosition3 pos = transform.localPosition;
			CBlock block;
			for (var i = -pRange; i < pRange; i++)
			{
				for (var j = -pRange; j < pRange; j++)
				{
					for (var k = -pRange; k < pRange; k++)
					{
						block = world.GetBlock(pos - new CPosition3(i, j, k));

						if (block != null && block.type == pBlockType)
							return true;
					}	
				}				
			}
			
			return false;
		}
	}
}
