// Builds the HUD canvas of the scene MainGame: the in-game menu manager, the HUD and every in-game menu panel, wired as the scene wires them.
namespace Host
{
	using System;
	using CraftingDead;
	using SolvoTix;
	using SolvoTix.Mobile;
	using UnityEngine;
	using UnityEngine.UI;
	using static CUiBuilder;

	/// <summary>
	/// Builds the whole HUD tree in its constructor and hands the parts the scene needs out through
	/// the public read-only fields. The constructor leaves the rotate buttons without listeners, so
	/// Wire has to be called once the player's CPlayerManager exists. Every helper below builds
	/// under either root or prefabs, and most of them share the two frame sprites.
	/// </summary>
	public class CMainGameHud
	{
		/// <summary>The reference size of the HUD, in pixels.</summary>
		private static readonly Vector2 hudSize = new Vector2(1280f, 720f);

		/// <summary>Side of one tile of the inventory, armor and craft lists.</summary>
		private const float C_TILE_SIZE = 75f;

		/// <summary>
		/// The object under which item and button templates are built (load-world button, craft and
		/// fusion items, inventory and armor tiles, POI buttons, pain arrow), so they sit apart
		/// from root's tree.
		/// </summary>
		private readonly GameObject prefabs;
		/// <summary>
		/// The default frame given to the bottom bar, inventory and armor tiles, tab frames, item
		/// sources and queue slots; frameSelected is its counterpart for the chosen entry. Field
		/// initializers run before the constructor body, so both exist when the helpers read them.
		/// </summary>
		private readonly Sprite frame = BlankSprite("Frame");
		private readonly Sprite frameSelected = BlankSprite("FrameSelected");
		/// <summary>
		/// Kept only so Wire can reach the two rotate buttons: index 0 turns left, index 1 turns
		/// right.
		/// </summary>
		private Button[] rotateButtons;

		#region Parts the scene refers to
		/// <summary>
		/// The canvas object named "HUD"; every menu and overlay is a descendant of it.
		/// </summary>
		public readonly GameObject root;
		public readonly CInGameManager inGameManager;
		public readonly CUIInGameMenu hudMenu;
		public readonly CBottomBarManager bottomBar;
		public readonly CCrossMenuManager crossMenu;
		public readonly CChestMenuManager chestMenu;
		public readonly CTooltipController tooltipController;
		public readonly CUIItemPickedManager itemPickedManager;
		public readonly CUICommercialBreak commercialBreak;
		public readonly CUILoadingScreen loadingScreen;
		public readonly CHealthSlider healthSlider;
		public readonly CInfoPlayerManager infoPlayer;
		public readonly CAdHealthController adHealth;
		public readonly CraftingDead.CPainHUD painHud;
		public readonly Joystick joystick;
		public readonly CTouchController touchController;
		public readonly Text clockText;
		public readonly Text healthText;
		public readonly Text armorText;
		public readonly CFadeImageComponent nightBegins;
		public readonly Image filterImage;
		public readonly RectTransform blackScreen;
		/// <summary>
		/// Holds only the RotateButtons group.
		/// </summary>
		public readonly GameObject[] guiBuild;
		#endregion

		/// <summary>pMapEditor: the map test scene's pause menu, which also saves and loads maps.</summary>
		public CMainGameHud(GameObject pPrefabs, bool pMapEditor = false)
		{
			// Must be set first: the pain arrow, the load menus and the cross menu all build their
			// templates under it during this constructor.
			prefabs = pPrefabs;
			root = Root("HUD");
			RectTransform lRootRect = root.AddComponent<RectTransform>();
			// Root size and the scaler's reference resolution are both 1280 by 720, so the root is
			// laid out at the size the scaler scales from; CrossMenu later receives both the rect
			// and the scaler.
			lRootRect.sizeDelta = hudSize;
			CanvasScaler lScaler = root.AddComponent<CanvasScaler>();
			lScaler.referenceResolution = hudSize;
			inGameManager = root.AddComponent<CInGameManager>();
			// The rate controller's home menu is the literal "InGameMenu", the name the HUD menu
			// gets below; the controller itself is passed to inGameManager only at the end, after
			// every menu exists.
			CRateController lRate = Add<CRateController>(root, "menuManager", inGameManager, "homeMenuName", "InGameMenu");

			// The touch areas come first: they read the fingers before the player moves and aims.
			joystick = Node(root, "Joystick").AddComponent<Joystick>();
			// The joystick is created first because the look area's CTouchController takes it as a
			// field.
			touchController = Add<CTouchController>(Node(root, "LookArea"), "joystick", joystick);

			// The HUD: the menu shown while playing.
			GameObject lHud = CUiBuilder.Menu(root, "InGameMenu", null);
			// The HUD menu comes straight from CUiBuilder.Menu, not the private Menu helper, so it
			// is not deactivated and gets no modal value.
			hudMenu = lHud.AddComponent<CUIInGameMenu>();
			GameObject lPause = Button(lHud, "ButtonPause", "InGameMenu.Pause", hudMenu.ButtonPausaMenuAction).gameObject;
			clockText = Label(lHud, "Clock", null);
			GameObject lPlayerInfo = Node(lHud, "PlayerInfo");
			GameObject lHealthIcon = Image(lPlayerInfo, "HealthIcon").gameObject;
			healthText = Label(lPlayerInfo, "HealthText", null);
			GameObject lArmorIcon = Image(lPlayerInfo, "ArmorIcon").gameObject;
			armorText = Label(lPlayerInfo, "ArmorText", null);
			infoPlayer = Add<CInfoPlayerManager>(lPlayerInfo, "healthIcon", lHealthIcon, "armorIcon", lArmorIcon);
			GameObject lHealthAd = Node(lHud, "HealthAd", false);
			// adHealth is created with its text first and its button set afterwards, because the
			// button's action is a method group on adHealth; building a delegate from a null
			// reference would throw.
			adHealth = Add<CAdHealthController>(lHealthAd, "healthText", Label(lHealthAd, "HealthAdText", null));
			CSerialized.Set(adHealth, "healthButton", Button(lHealthAd, "ButtonHealthAd", null, adHealth.ButtonShowAdAction));
			GameObject lTarget = Node(lHud, "TargetHealth", false);
			Slider lTargetBar = Node(lTarget, "TargetHealthBar").AddComponent<Slider>();
			// A Slider defaults to the range 0..1 and clamps its value to it, so a value of, say,
			// 75 would show as 1 without this maximum.
			lTargetBar.maxValue = 100f;
			healthSlider = Add<CHealthSlider>(lTarget, "text", Label(lTarget, "TargetHealthText", null), "slider", lTargetBar);
			GameObject lNight = Node(lHud, "NightBegins", false);
			nightBegins = Add<CFadeImageComponent>(lNight, "image", lNight.AddComponent<Image>(), "fadeDuration", 2f);
			Label(lNight, "Text", "InGameMenu.NightBegins");
			// The bottom bar is built before the inventory button, whose action is
			// bottomBar.ItemInventoryClick and needs a non-null bottomBar.
			bottomBar = BottomBar(lHud);
			GameObject lInventory = Button(lHud, "ButtonInventory", "InGameMenu.Inventory", bottomBar.ItemInventoryClick).gameObject;
			GameObject lRotate = Node(lHud, "RotateButtons", false);
			// Both buttons get a null action here; Wire adds their listeners.
			rotateButtons = new[] { Button(lRotate, "ButtonRotateLeft", "InGameMenu.RotateLeft", null), Button(lRotate, "ButtonRotateRight", "InGameMenu.RotateRight", null) };
			guiBuild = new[] { lRotate };
			GameObject lBanner = Node(lHud, "BannerBackground", false);
			// Lists the pause button, player info, bottom bar, inventory button, rotate group and
			// joystick; the clock, health ad, target health and night notice are not among them.
			CSerialized.Set(hudMenu, "hudObjects", new[] { lPause, lPlayerInfo, bottomBar.gameObject, lInventory, lRotate, joystick.gameObject },
				"bannerBackground", (RectTransform)lBanner.transform);

			// Overlays above the HUD.
			filterImage = Image(root, "Filter");
			GameObject lPain = Node(root, "PainHud");
			// The arrow template is an Image built under prefabs; CPainHUD receives it as
			// arrowPrefab, with the "Arrows" node as arrowHolder.
			RectTransform lArrow = (RectTransform)Image(prefabs, "PainArrow").transform;
			painHud = Add<CraftingDead.CPainHUD>(lPain, "painImage", Image(lPain, "PainImage"), "arrowPrefab", lArrow, "arrowHolder", (RectTransform)Node(lPain, "Arrows").transform);
			GameObject lTooltip = Node(root, "Tooltip");
			tooltipController = Add<CTooltipController>(lTooltip, "tooltipBg", Image(lTooltip, "TooltipBackground"), "tooltipText", Label(lTooltip, "TooltipText", null));
			GameObject lPicked = Node(root, "ItemsPicked");
			// Three slots named ItemPicked1 to ItemPicked3.
			CUIItemPickedComponent[] lPickedItems = new CUIItemPickedComponent[3];
			for (int i = 0; i < lPickedItems.Length; i++)
			{
				GameObject lItem = Node(lPicked, "ItemPicked" + (i + 1), false);
				// defaultYPosition steps down 40 per slot: slot 0 at 0, slot 1 at -40, slot 2 at
				// -80; every slot has moveYPosition 40.
				lPickedItems[i] = Add<CUIItemPickedComponent>(lItem, "image", lItem.AddComponent<Image>(), "itemImage", Image(lItem, "Icon"),
					"itemText", Label(lItem, "Text", null), "fadeSpeed", 0.5f, "defaultYPosition", -40f * i, "moveYPosition", 40f);
			}
			// The manager gets the slots in the same order as their names.
			itemPickedManager = Add<CUIItemPickedManager>(lPicked, "uiItems", lPickedItems);
			GameObject lBlack = Node(root, "BlackScreen", false);
			// An Image is white by default, so the colour is set to black.
			lBlack.AddComponent<Image>().color = Color.black;
			blackScreen = (RectTransform)lBlack.transform;
			GameObject lBreak = Node(root, "CommercialBreak", false);
			commercialBreak = Add<CUICommercialBreak>(lBreak, "numberText", Label(lBreak, "Number", null));
			GameObject lLoading = Node(root, "LoadingScreen", false);
			// Label's third argument is a text key, as the craft item's Name label below shows by
			// carrying a CTextTranslation; a null key leaves the text to the scripts.
			loadingScreen = Add<CUILoadingScreen>(lLoading, "progressText", Label(lLoading, "ProgressText", "LoadingScreen.Loading"));

			// The menus over the HUD.
			GameObject lPausa = Menu(root, "PausaMenu", lHud, true);
			CUIPausaMenu lPausaUi = Add<CUIPausaMenu>(lPausa, "versionText", Label(lPausa, "Version", null));
			Label(lPausa, "Title", "PausaMenu.Title");
			Button(lPausa, "ButtonBackToGame", "PausaMenu.BackToGame", lPausaUi.ButtonBackToGameAction);
			Button(lPausa, "ButtonOptions", "MainMenu.Options", lPausaUi.ButtonOptionsMenuAction);
			Button(lPausa, "ButtonLoadGame", "MainMenu.LoadGame", lPausaUi.ButtonLoadGameMenuAction);
			Button(lPausa, "ButtonRename", "PausaMenu.Rename", lPausaUi.ButtonRenameGameMenuAction);
			Button(lPausa, "ButtonMainMenu", "PausaMenu.MainMenu", lPausaUi.ButtonBackToMainMenuAction);
			// Only in the map test scene does the pause menu also get the save and load buttons.
			if (pMapEditor)
			{
				Button(lPausa, "ButtonSave", "EditorMenu.Save", lPausaUi.ButtonSaveEditorMenuAction);
				Button(lPausa, "ButtonLoad", "EditorMenu.Load", lPausaUi.ButtonLoadEditorMenuAction);
			}

			// The editor menu is built in either scene and uses the same CUIPausaMenu script, with
			// save and load in place of load game and rename.
			GameObject lEditor = Menu(root, "EditorMenu", lHud, true);
			CUIPausaMenu lEditorUi = Add<CUIPausaMenu>(lEditor, "versionText", Label(lEditor, "Version", null));
			Button(lEditor, "ButtonBackToGame", "PausaMenu.BackToGame", lEditorUi.ButtonBackToGameAction);
			Button(lEditor, "ButtonOptions", "MainMenu.Options", lEditorUi.ButtonOptionsMenuAction);
			Button(lEditor, "ButtonSave", "EditorMenu.Save", lEditorUi.ButtonSaveEditorMenuAction);
			Button(lEditor, "ButtonLoad", "EditorMenu.Load", lEditorUi.ButtonLoadEditorMenuAction);
			Button(lEditor, "ButtonMainMenu", "PausaMenu.MainMenu", lEditorUi.ButtonBackToMainMenuAction);

			// Each options menu is a separate panel with its own CUIOptionsMenu, one under the
			// pause menu and one under the editor menu.
			GameObject lOptions = OptionsMenu("InGameOptionsMenu", lPausa);
			GameObject lEditorOptions = OptionsMenu("InGameEditorOptionsMenu", lEditor);
			// Not modal, unlike the pause menu.
			GameObject lDeath = Menu(root, "DeathMenu", lHud, false);
			CUIDeathMenu lDeathUi = lDeath.AddComponent<CUIDeathMenu>();
			Label(lDeath, "Title", "DeathMenu.Title");
			Button(lDeath, "ButtonRespawn", "DeathMenu.Respawn", lDeathUi.ButtonRespawnAction);
			Button(lDeath, "ButtonLoadGame", "MainMenu.LoadGame", lDeathUi.ButtonLoadGameMenuAction);
			Button(lDeath, "ButtonMainMenu", "PausaMenu.MainMenu", lDeathUi.ButtonBackToMainMenuAction);
			// Each call builds its own ButtonLoadWorld template under prefabs, so two templates of
			// that name exist; the death menu's load list is not modal, as the death menu is not.
			GameObject lLoadPausa = LoadMenu("LoadGamePausaMenu", lPausa, true);
			GameObject lLoadDeath = LoadMenu("LoadGameDeathMenu", lDeath, false);

			GameObject lRename = Menu(root, "RenameMenu", lPausa, true);
			GameObject lInput = Node(lRename, "InputWorldName");
			InputField lField = lInput.AddComponent<InputField>();
			Text lFieldText = Label(lInput, "Text", null);
			// The label mirrors every change of the field's text through this listener.
			lField.onValueChanged.AddListener(pText => lFieldText.text = pText);
			CUIRenameMenu lRenameUi = Add<CUIRenameMenu>(lRename, "inputField", lField);
			Button(lRename, "ButtonRenameWorld", "PausaMenu.Rename", lRenameUi.ButtonRenameGameAction);
			Button(lRename, "ButtonBack", "Menu.Back", lRenameUi.ButtonBackToGameAction);

			// The cross menu must come before the chest menu, which takes the cross menu's
			// inventory manager.
			crossMenu = CrossMenu(lHud, lRootRect, lScaler);
			chestMenu = ChestMenu(lHud, crossMenu.inventoryManager);

			GameObject lPromo = Menu(root, "PromoMenu", lHud, true);
			CPromoMenu lPromoUi = Add<CPromoMenu>(lPromo, "promoText", Label(lPromo, "PromoText", null), "promoImage", Image(lPromo, "PromoImage"));
			Button(lPromo, "ButtonInstall", "PromoMenu.Install", lPromoUi.ButtonInstall);
			Button(lPromo, "ButtonBack", "Menu.Back", lPromoUi.ButtonBack);

			GameObject lHelp = Menu(root, "FirstStartHelp", lHud, true);
			CUIStartHelp lHelpUi = lHelp.AddComponent<CUIStartHelp>();
			Label(lHelp, "Text", "FirstStartHelp.Text");
			Button(lHelp, "ButtonOK", "FirstStartHelp.OK", lHelpUi.ButtonOK);

			// The parent is the pause menu in the map test scene, where the save button lives, and
			// the editor menu otherwise; the load menu below follows the same rule.
			GameObject lSaveEditor = Menu(root, "SaveEditorMenu", pMapEditor ? lPausa : lEditor, true);
			InputField lPoiName = Node(lSaveEditor, "InputPoiName").AddComponent<InputField>();
			// The save list's template gets only poiNameText; poiInputText is set only on the
			// Create new slot below.
			CUISaveWorldPoiMenu lSaveUi = Add<CUISaveWorldPoiMenu>(lSaveEditor, "saveButtonPrefab", PoiButtonPrefab(true), "poiNameInputField", lPoiName,
				"containerTransform", (RectTransform)Node(lSaveEditor, "Container").transform, "scrollBarGameObject", Node(lSaveEditor, "Scrollbar").AddComponent<Scrollbar>());
			// The list's first slot: "Create new" saves under the typed name; the dialog's answers go to it.
			Button lCreateNew = Button(lSaveEditor, "ButtonCreateNew", null, null);
			// Create new is given a literal text, not a key, after the button is built with
			// neither key nor action.
			Text lCreateNewName = Label(lCreateNew.gameObject, "Name", null);
			lCreateNewName.text = "Create new";
			CUISaveWorldPoiButton lCreateNewUi = Add<CUISaveWorldPoiButton>(lCreateNew.gameObject, "poiNameText", lCreateNewName, "poiInputText", lPoiName);
			// The listener is added only now, once lCreateNewUi exists.
			lCreateNew.onClick.AddListener(lCreateNewUi.ButtonClick);
			// The lambda reads inGameManager when clicked; the field is already set by then.
			Button(lSaveEditor, "ButtonBack", "Menu.Back", () => inGameManager.CloseActualMenu(true));
			GameObject lLoadEditor = Menu(root, "LoadEditorMenu", pMapEditor ? lPausa : lEditor, true);
			Add<CUILoadWorldPoiMenu>(lLoadEditor, "loadButtonPrefab", PoiButtonPrefab(false), "containerTransform", (RectTransform)Node(lLoadEditor, "Container").transform,
				"scrollBarGameObject", Node(lLoadEditor, "Scrollbar").AddComponent<Scrollbar>());
			Button(lLoadEditor, "ButtonBack", "Menu.Back", () => inGameManager.CloseActualMenu(true));
			// The dialog's parent is the save editor menu; Yes confirms with an empty string and
			// No denies, both on the Create new slot.
			GameObject lConfirm = Menu(root, "ConfirmationDialogMenu", lSaveEditor, true);
			Label(lConfirm, "Question", "ConfirmationDialogMenu.Question");
			Button(lConfirm, "ButtonYes", "RemoveSaveMapMenu.Yes", () => lCreateNewUi.ButtonConfirmationClick(string.Empty));
			Button(lConfirm, "ButtonNo", "RemoveSaveMapMenu.No", lCreateNewUi.ButtonDeniedClick);

			GameObject lRateMenu = Menu(root, "RateMenu", lHud, true);
			// CRateMenu gets the same inGameManager, with inGame set to true.
			CRateMenu lRateUi = Add<CRateMenu>(lRateMenu, "inGameManager", inGameManager, "inGame", true);
			Label(lRateMenu, "Question", "RateMenu.Question");
			Button(lRateMenu, "ButtonRate", "RateMenu.Rate", lRateUi.ButtonRate);
			Button(lRateMenu, "ButtonLater", "RateMenu.Later", lRateUi.ButtonLater);

			// Runs last because every menu must exist first. The seventeen panels are turned into
			// their CAddMenuComponent; a panel without one would give null in the array. Only the
			// HUD's RectTransform is listed in uiRectTransforms.
			CSerialized.Set(inGameManager, "rateController", lRate, "uiRectTransforms", new[] { (RectTransform)lHud.transform },
				"menus", Array.ConvertAll(new[] { lHud, lPausa, lEditor, lOptions, lEditorOptions, lDeath, lLoadPausa, lLoadDeath, lRename, crossMenu.gameObject,
					chestMenu.gameObject, lPromo, lHelp, lSaveEditor, lLoadEditor, lConfirm, lRateMenu }, pMenu => pMenu.GetComponent<CAddMenuComponent>()));
		}

		/// <summary>Wires the HUD buttons that act on the player.</summary>
		public void Wire(CPlayerManager pPlayer)
		{
			// Each call adds another listener, so calling Wire twice would run SwitchAxisMode
			// twice per click.
			rotateButtons[0].onClick.AddListener(() => pPlayer.SwitchAxisMode(false));
			rotateButtons[1].onClick.AddListener(() => pPlayer.SwitchAxisMode(true));
		}

		/// <summary>A panel registered by name; a modal one pauses the game while it is open.</summary>
		private static GameObject Menu(GameObject pParent, string pName, GameObject pParentMenu, bool pModal)
		{
			// The panel starts inactive; pModal is written into its CAddMenuComponent's "modal"
			// field.
			GameObject lMenu = CUiBuilder.Menu(pParent, pName, pParentMenu);
			lMenu.SetActive(false);
			CSerialized.Set(lMenu.GetComponent<CAddMenuComponent>(), "modal", pModal);
			return lMenu;
		}

		/// <summary>The hot bar: seven slots, each a button with its frame, the item's icon and its count.</summary>
		private CBottomBarManager BottomBar(GameObject pParent)
		{
			GameObject lBar = Node(pParent, "BottomBar");
			CBottomBarManager lManager = lBar.AddComponent<CBottomBarManager>();
			// The slot count comes from CConfigPlayer.C_BOTTOM_BAR_ITEM_COUNT, and the three
			// arrays share it, so index i is the same slot in each.
			Image[] lFrames = new Image[CConfigPlayer.C_BOTTOM_BAR_ITEM_COUNT];
			Image[] lImages = new Image[lFrames.Length];
			Text[] lCounters = new Text[lFrames.Length];
			for (int i = 0; i < lFrames.Length; i++)
			{
				// A copy per pass: a for loop has a single i, so lambdas capturing i would all see
				// its final value, and with seven slots every click would call ItemClick(7).
				int lIndex = i;
				Button lSlot = Button(lBar, "ButtonSlot" + (i + 1), null, () => lManager.ItemClick(lIndex));
				// The Image added to the slot's own object is its frame; the child "Item" holds
				// the icon.
				lFrames[i] = lSlot.gameObject.AddComponent<Image>();
				lImages[i] = Image(lSlot.gameObject, "Item");
				lCounters[i] = Label(lSlot.gameObject, "Count", null);
			}
			// Set returns the manager it fills, which becomes this method's result.
			return CSerialized.Set(lManager, "defaultBarItemImage", frame, "selectedBarItemImage", frameSelected,
				"barItemFrames", lFrames, "barItemImages", lImages, "barItemCounters", lCounters);
		}

		private GameObject OptionsMenu(string pName, GameObject pParentMenu)
		{
			GameObject lOptions = Menu(root, pName, pParentMenu, true);
			CUIOptionsMenu lOptionsUi = lOptions.AddComponent<CUIOptionsMenu>();
			Label(lOptions, "Title", "OptionsMenu.Title");
			Toggle lBlood;
			// Ranges: render distance 1 to 10, sensitivity 1 to 100, volume 0 to 1; the blood
			// toggle is built with true.
			CSerialized.Set(lOptionsUi, "inGame", true,
				"renderDistanceSlider", Slider(lOptions, "SliderRenderDistance", "OptionsMenu.RenderDistance", 1f, 10f, lOptionsUi.SliderRenderDistanceMove),
				"sensitivitySlider", Slider(lOptions, "SliderSensitivity", "OptionsMenu.Sensitivity", 1f, 100f, lOptionsUi.SliderSensitivityMove),
				"soundVolumeSlider", Slider(lOptions, "SliderVolume", "OptionsMenu.Volume", 0f, 1f, lOptionsUi.SliderSoundVolumeMove),
				"bloodEnabled", lBlood = Toggle(lOptions, "ToggleBlood", "OptionsMenu.Blood", true));
			// lBlood is assigned inside the argument list so its listener can be added here; the
			// listener ignores the new state and calls ToggleBloodEnabled.
			lBlood.onValueChanged.AddListener(pOn => lOptionsUi.ToggleBloodEnabled());
			Button(lOptions, "ButtonBack", "Menu.Back", lOptionsUi.ButtonBack);
			return lOptions;
		}

		/// <summary>The list of saved worlds inside the game; a world is loaded from its button.</summary>
		private GameObject LoadMenu(string pName, GameObject pParentMenu, bool pModal)
		{
			GameObject lLoad = Menu(root, pName, pParentMenu, pModal);
			Label(lLoad, "Title", "LoadGameMenu.Title");
			GameObject lPrefab = Node(prefabs, "ButtonLoadWorld");
			lPrefab.AddComponent<Button>();
			CUILoadGameButton lLoadButton = Add<CUILoadGameButton>(lPrefab, "worldNameText", Label(lPrefab, "WorldName", null));
			// CPrefabClick is given the target and the name of its click method rather than a
			// delegate.
			Add<CPrefabClick>(lPrefab, "target", lLoadButton, "method", nameof(CUILoadGameButton.ButtonClick));
			Scrollbar lScroll = Node(lLoad, "Scrollbar").AddComponent<Scrollbar>();
			CUILoadingBlockMenu lLoadUi = Add<CUILoadingBlockMenu>(lLoad, "loadButtonPrefab", lPrefab, "containerTransform", (RectTransform)Node(lLoad, "Container").transform,
				"scrollBarGameObject", lScroll, "emptyInfoBlock", Label(lLoad, "EmptyInfo", "LoadGameMenu.Empty").gameObject);
			// The scroll listener is added after lLoadUi exists, since it is a method on it.
			lScroll.onValueChanged.AddListener(lLoadUi.ScrollBarValueChanged);
			// The back action comes from a CUIPauseLoadGameMenu added to the load menu itself.
			Button(lLoad, "ButtonBack", "Menu.Back", lLoad.AddComponent<CUIPauseLoadGameMenu>().ButtonBack);
			return lLoad;
		}

		/// <summary>The inventory: armor, crafting, blocks and furnace tabs.</summary>
		private CCrossMenuManager CrossMenu(GameObject pHud, RectTransform pRootRect, CanvasScaler pScaler)
		{
			GameObject lCross = Menu(root, "CrossMenu", pHud, false);
			// Tab order is armor, craft, blocks, fusion; the indexes used below (0 armor, 2
			// blocks) depend on it.
			GameObject[] lTabs = { Node(lCross, "ArmorTab"), Node(lCross, "CraftTab"), Node(lCross, "BlocksTab"), Node(lCross, "FusionTab") };
			// Each tab is 10 by 6 tiles, 750 by 450 pixels; the sizes must be set before Table and
			// InventoryList copy them.
			foreach (GameObject lTab in lTabs)
			{
				((RectTransform)lTab.transform).sizeDelta = new Vector2(10f * C_TILE_SIZE, 6f * C_TILE_SIZE);
			}

			// The inventory is built first because the armor manager takes it as blockManager.
			CInventoryManager lInventory = lTabs[2].AddComponent<CInventoryManager>();
			CInventoryMenuScript lInventoryUi = InventoryList<CInventoryMenuScript>(lTabs[2], "inventoryItemPrefab", ItemPrefab("InventoryItem"));
			CSerialized.Set(lInventory, "inventoryMenuScript", lInventoryUi);

			CCrossMenuManager lManager = lCross.AddComponent<CCrossMenuManager>();
			CArmorManager lArmor = lTabs[0].AddComponent<CArmorManager>();
			// Four worn slots, Helmet, Vest, Pants and Boots, each marked equipped; the list's
			// template is built separately under prefabs.
			CArmorItemComponent[] lWorn = new CArmorItemComponent[4];
			string[] lWornNames = { "Helmet", "Vest", "Pants", "Boots" };
			for (int i = 0; i < lWorn.Length; i++)
			{
				lWorn[i] = ArmorItem(lTabs[0], "Worn" + lWornNames[i], lArmor);
				lWorn[i].IsEquiped = true;
			}
			GameObject lArmorList = Table(lTabs[0], "ArmorList");
			CSerialized.Set(lArmor, "blockManager", lInventory, "armorItemPrefab", ArmorItem(prefabs, "ArmorItem", lArmor).gameObject, "defaultFrame", frame,
				"selectedFrame", frameSelected, "itemsTableTransform", (RectTransform)lArmorList.transform, "playerArmor", lWorn,
				"scrollbar", Node(lTabs[0], "Scrollbar").AddComponent<Scrollbar>(), "armorText", Label(lTabs[0], "ArmorText", null), "playerModel", Node(lTabs[0], "PlayerModel"));

			// The craft and fusion tabs are built inside this call, in argument order, before the
			// manager's fields are set.
			CSerialized.Set(lManager, "hudRectTransform", pRootRect, "hudCanvasScaler", pScaler, "tabsObject", lTabs, "inventoryManager", lInventory,
				"craftingManager", CraftTab(lTabs[1]), "armorManager", lArmor, "fusionManager", FusionTab(lTabs[3]),
				"tabsManager", Add<CBookmarks>(lCross, "bookmarkObjects", lTabs));
			Button(lCross, "ButtonArmor", "CrossMenu.Armor", lManager.ArmorClick);
			Button(lCross, "ButtonCraft", "CrossMenu.Craft", lManager.CraftClick);
			Button(lCross, "ButtonBlocks", "CrossMenu.Blocks", lManager.BlockClick);
			Button(lCross, "ButtonFusion", "CrossMenu.Fusion", lManager.FusionClick);
			Button(lCross, "ButtonBack", "Menu.Back", lManager.ButtonBackToGameAction);
			return lManager;
		}

		private CCraftingManager CraftTab(GameObject pTab)
		{
			CCraftingManager lCraft = pTab.AddComponent<CCraftingManager>();
			// One tab button per ECraftingTab value, named from the value cast from i; lIndex
			// again keeps each click's own index.
			int lTabCount = Enum.GetValues(typeof(ECraftingTab)).Length;
			Image[] lTabs = new Image[lTabCount];
			Image[] lIcons = new Image[lTabCount];
			for (int i = 0; i < lTabCount; i++)
			{
				int lIndex = i;
				Button lTab = Button(pTab, "ButtonCraftTab" + (ECraftingTab)i, null, () => lCraft.CraftingMenuClick(lIndex));
				lTabs[i] = lTab.gameObject.AddComponent<Image>();
				lIcons[i] = Image(lTab.gameObject, "Icon");
			}
			// Five sources: Resource1 to Resource4 at indexes 0 to 3, Product at index 4.
			GameObject[] lResources = new GameObject[5];
			for (int i = 0; i < lResources.Length; i++)
			{
				lResources[i] = ItemSource(pTab, i < 4 ? "Resource" + (i + 1) : "Product");
			}
			// Six queue slots, ButtonCraftWaiting1 to ButtonCraftWaiting6, each clicking with its
			// 0-based index.
			GameObject[] lWaiting = new GameObject[6];
			for (int i = 0; i < lWaiting.Length; i++)
			{
				int lIndex = i;
				lWaiting[i] = Waiting<CCraftingItemWaiting>(pTab, "ButtonCraftWaiting" + (i + 1), () => lCraft.CraftingItemWaitClick(lIndex));
			}
			GameObject lPrefab = Node(prefabs, "CraftItem");
			lPrefab.AddComponent<Image>();
			lPrefab.AddComponent<Button>();
			// abilityIcons gets four blank sprites, Ability0 to Ability3, and sourceIcons two,
			// Source0 and Source1.
			CCraftingItemComponent lItem = Add<CCraftingItemComponent>(lPrefab, "itemImage", Image(lPrefab, "Icon"),
				"itemName", Label(lPrefab, "Name", "CrossMenu.CraftItem.Air").GetComponent<CTextTranslation>(),
				"abilityIcon", Image(lPrefab, "AbilityIcon"), "sourceIcon", Image(lPrefab, "SourceIcon"), "abilityNum", Label(lPrefab, "AbilityNum", null),
				"productTime", Label(lPrefab, "ProductTime", null), "timeTransform", Node(lPrefab, "Time").transform,
				"abilityIcons", Sprites("Ability", 4), "sourceIcons", Sprites("Source", 2));
			Add<CPrefabClick>(lPrefab, "target", lItem, "method", nameof(CCraftingItemComponent.Select));
			Button lFavorite = Button(pTab, "ButtonFavorite", null, lCraft.SetFavorite);
			// tabsFrame holds frame then frameSelected; the selected and unselected tab icon
			// arrays have one sprite per tab.
			CSerialized.Set(lCraft, "craftItemPrefab", lPrefab, "favoriteButton", lFavorite, "favoriteImage", lFavorite.gameObject.AddComponent<Image>(),
				"tabs", lTabs, "tabsIcon", lIcons, "tabsFrame", new[] { frame, frameSelected }, "tabsIconSelected", Sprites("TabSelected", lTabCount),
				"tabsIconNonSelected", Sprites("Tab", lTabCount), "craftTableTransform", (RectTransform)Table(pTab, "CraftList").transform,
				"scrollbar", Node(pTab, "Scrollbar").AddComponent<Scrollbar>(), "itemActive", frameSelected, "itemInActive", frame,
				"resourceList", lResources, "productList", lWaiting, "craftButton", Button(pTab, "ButtonCraftItem", "CrossMenu.CraftButton", lCraft.CraftingButtonClick));
			return lCraft;
		}

		private CFusionManager FusionTab(GameObject pTab)
		{
			CFusionManager lFusion = pTab.AddComponent<CFusionManager>();
			// Same pattern as the craft tab, but the fusion tab has no resource list: its source,
			// energy and product are three single item sources.
			int lTabCount = Enum.GetValues(typeof(EFusionTab)).Length;
			Image[] lTabs = new Image[lTabCount];
			Image[] lIcons = new Image[lTabCount];
			for (int i = 0; i < lTabCount; i++)
			{
				int lIndex = i;
				Button lTab = Button(pTab, "ButtonFusionTab" + (EFusionTab)i, null, () => lFusion.FusionMenuClick(lIndex));
				lTabs[i] = lTab.gameObject.AddComponent<Image>();
				lIcons[i] = Image(lTab.gameObject, "Icon");
			}
			GameObject[] lWaiting = new GameObject[6];
			for (int i = 0; i < lWaiting.Length; i++)
			{
				int lIndex = i;
				lWaiting[i] = Waiting<CFusionItemWaiting>(pTab, "ButtonFusionWaiting" + (i + 1), () => lFusion.FusionItemWaitClick(lIndex));
			}
			GameObject lPrefab = Node(prefabs, "FusionItem");
			lPrefab.AddComponent<Image>();
			lPrefab.AddComponent<Button>();
			CFusionItemComponent lItem = Add<CFusionItemComponent>(lPrefab, "itemImage", Image(lPrefab, "Icon"),
				"itemName", Label(lPrefab, "Name", "CrossMenu.CraftItem.Air").GetComponent<CTextTranslation>(),
				"energyAmountText", Label(lPrefab, "Energy", null), "timeText", Label(lPrefab, "Time", null), "timeObject", Node(lPrefab, "TimeIcon"));
			Add<CPrefabClick>(lPrefab, "target", lItem, "method", nameof(CFusionItemComponent.Select));
			CSerialized.Set(lFusion, "fusionItemPrefab", lPrefab, "tabs", lTabs, "tabsIcon", lIcons, "tabsFrame", new[] { frame, frameSelected },
				"tabsIconSelected", Sprites("TabSelected", lTabCount), "tabsIconNonSelected", Sprites("Tab", lTabCount),
				"fusionTableTransform", (RectTransform)Table(pTab, "FusionList").transform, "scrollbar", Node(pTab, "Scrollbar").AddComponent<Scrollbar>(),
				"itemActive", frameSelected, "itemInActive", frame, "sourceGO", ItemSource(pTab, "Source"), "energyGO", ItemSource(pTab, "Energy"),
				"productGO", ItemSource(pTab, "Product"), "energyNeededText", Label(pTab, "EnergyNeeded", null), "productList", lWaiting,
				"fusionButton", Button(pTab, "ButtonFuse", "CrossMenu.FusionButton", lFusion.FusionButtonClick));
			return lFusion;
		}

		/// <summary>A chest's content beside the player's inventory.</summary>
		private CChestMenuManager ChestMenu(GameObject pHud, CInventoryManager pInventory)
		{
			// Not modal, like the cross menu.
			GameObject lChest = Menu(root, "ChestMenu", pHud, false);
			CChestMenuManager lManager = lChest.AddComponent<CChestMenuManager>();
			GameObject lInventoryPane = Node(lChest, "InventoryPane");
			GameObject lChestPane = Node(lChest, "ChestPane");
			((RectTransform)lInventoryPane.transform).sizeDelta = new Vector2(5f * C_TILE_SIZE, 6f * C_TILE_SIZE);
			((RectTransform)lChestPane.transform).sizeDelta = new Vector2(5f * C_TILE_SIZE, 6f * C_TILE_SIZE);
			// A single template serves both lists.
			GameObject lTile = ItemPrefab("ChestItem");
			CInventoryChestMenuScript lInventoryUi = InventoryList<CInventoryChestMenuScript>(lInventoryPane, "inventoryItemPrefab", lTile);
			CChestChestMenuScript lChestUi = InventoryList<CChestChestMenuScript>(lChestPane, "inventoryItemPrefab", lTile);
			// The inventory list that ToogleMenu marks for a new layout is the cross menu's, whose tiles the inventory pane borrows.
			CSerialized.Set(lManager, "inventoryMenuScript", pInventory.inventoryMenuScript, "chestChestMenuScript", lChestUi, "inventoryChestMenuScript", lInventoryUi,
				"inventoryManager", pInventory);
			Button(lChest, "ButtonBack", "Menu.Back", lManager.ButtonBackToGameAction);
			return lManager;
		}

		/// <summary>A scrolled list and the table its items are laid out in, both as large as the tab.</summary>
		private static GameObject Table(GameObject pTab, string pName)
		{
			// Returns the inner table, not the list; both copy the tab's size, so the tab must be
			// sized before the call.
			GameObject lList = Node(pTab, pName);
			GameObject lTable = Node(lList, "Table");
			((RectTransform)lList.transform).sizeDelta = ((RectTransform)pTab.transform).sizeDelta;
			((RectTransform)lTable.transform).sizeDelta = ((RectTransform)pTab.transform).sizeDelta;
			return lTable;
		}

		/// <summary>An item list of a pane: the tiles go into a table; the list script lays them out.</summary>
		private T InventoryList<T>(GameObject pPane, params object[] pFields) where T : CInventoryMenuScript
		{
			// The list copies the pane's size, so the pane must be sized first.
			GameObject lList = Node(pPane, "List");
			((RectTransform)lList.transform).sizeDelta = ((RectTransform)pPane.transform).sizeDelta;
			// The list script goes on the pane itself; the caller's fields are set first, then the
			// frames and the table.
			T lScript = Add<T>(pPane, pFields);
			return CSerialized.Set(lScript, "defaultFrame", frame, "selectedFrame", frameSelected, "itemsTableTransform", (RectTransform)Node(lList, "Table").transform);
		}

		/// <summary>The tile of one item in an inventory list; a click selects it.</summary>
		private GameObject ItemPrefab(string pName)
		{
			// A 75 by 75 template; the Image on the tile's own object is its frame.
			GameObject lPrefab = Node(prefabs, pName);
			((RectTransform)lPrefab.transform).sizeDelta = new Vector2(C_TILE_SIZE, C_TILE_SIZE);
			lPrefab.AddComponent<Button>();
			CInventoryItemComponent lItem = Add<CInventoryItemComponent>(lPrefab, "frameImage", lPrefab.AddComponent<Image>(), "itemImage", Image(lPrefab, "Icon"),
				"itemAmountText", Label(lPrefab, "Amount", null));
			Add<CPrefabClick>(lPrefab, "target", lItem, "method", nameof(CInventoryItemComponent.Select));
			return lPrefab;
		}

		/// <summary>
		/// Used both for the four worn slots under the armor tab and for the list template under
		/// prefabs.
		/// </summary>
		private CArmorItemComponent ArmorItem(GameObject pParent, string pName, CArmorManager pManager)
		{
			GameObject lItem = Node(pParent, pName);
			((RectTransform)lItem.transform).sizeDelta = new Vector2(C_TILE_SIZE, C_TILE_SIZE);
			lItem.AddComponent<Button>();
			CArmorItemComponent lArmor = Add<CArmorItemComponent>(lItem, "frameImage", lItem.AddComponent<Image>(), "itemImage", Image(lItem, "Icon"),
				"defaultIcon", frame, "itemAmountText", Label(lItem, "Amount", null), "armorManager", pManager);
			Add<CPrefabClick>(lItem, "target", lArmor, "method", nameof(CArmorItemComponent.Select));
			return lArmor;
		}

		private GameObject ItemSource(GameObject pParent, string pName)
		{
			GameObject lSource = Node(pParent, pName);
			// A source starts with the default frame as its sprite, an Icon image and an Amount
			// label.
			Add<CItemSource>(lSource, "resourceDefaultSprite", frame, "sourceIcon", Image(lSource, "Icon"), "sourceAmount", Label(lSource, "Amount", null));
			return lSource;
		}

		/// <summary>A slot of the production queue; a click cancels it.</summary>
		private GameObject Waiting<T>(GameObject pParent, string pName, UnityEngine.Events.UnityAction pOnClick) where T : CItemWaiting
		{
			GameObject lSlot = Button(pParent, pName, null, pOnClick).gameObject;
			// The slot's own button carries the cancel action; the item script fills its icon,
			// time and multiplier.
			Add<T>(lSlot, "itemDefaultIcon", frame, "itemIcon", Image(lSlot, "Icon"), "timeText", Label(lSlot, "Time", null), "multiplier", Label(lSlot, "Multiplier", null));
			return lSlot;
		}

		/// <summary>The button of a saved POI or map in the editor's save or load list.</summary>
		private GameObject PoiButtonPrefab(bool pSave)
		{
			// The save and load templates differ only in their script and its click method.
			GameObject lPrefab = Node(prefabs, pSave ? "ButtonSavePoi" : "ButtonLoadPoi");
			lPrefab.AddComponent<Button>();
			Text lName = Label(lPrefab, "Name", null);
			if (pSave)
			{
				CUISaveWorldPoiButton lButton = Add<CUISaveWorldPoiButton>(lPrefab, "poiNameText", lName);
				Add<CPrefabClick>(lPrefab, "target", lButton, "method", nameof(CUISaveWorldPoiButton.ButtonClick));
			}
			else
			{
				CUILoadWorldPoiButton lButton = Add<CUILoadWorldPoiButton>(lPrefab, "nameText", lName);
				Add<CPrefabClick>(lPrefab, "target", lButton, "method", nameof(CUILoadWorldPoiButton.ButtonClick));
			}
			return lPrefab;
		}

		/// <summary>
		/// A member of this class is found before the names imported by using static, so calls to
		/// Image here use this helper.
		/// </summary>
		private static Image Image(GameObject pParent, string pName)
		{
			return Node(pParent, pName).AddComponent<Image>();
		}

		/// <summary>
		/// Names are the prefix plus a 0-based index: Sprites("Tab", 3) gives Tab0, Tab1 and Tab2.
		/// </summary>
		private static Sprite[] Sprites(string pName, int pCount)
		{
			Sprite[] lSprites = new Sprite[pCount];
			for (int i = 0; i < pCount; i++)
			{
				lSprites[i] = BlankSprite(pName + i);
			}
			return lSprites;
		}

		/// <summary>A sprite of a small blank texture: the art is a blank placeholder.</summary>
		private static Sprite BlankSprite(string pName)
		{
			// The sprite covers the whole 4 by 4 texture, with its pivot at the bottom-left
			// corner.
			Sprite lSprite = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero);
			lSprite.name = pName;
			return lSprite;
		}
	}
}
