// Builds what the scene MainMenu would hold: the main game controller, the menu manager and its panels, wired as the scene wires them.
namespace Host
{
	using System;
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using UnityEngine.UI;
	using static CUiBuilder;

	public static class CMainMenuScene
	{
		/// <summary>Builds the scene and returns its root objects, awake.</summary>
		public static GameObject[] Build()
		{
			GameObject lCamera = Root("MainCamera");
			lCamera.tag = "MainCamera";
			lCamera.AddComponent<Camera>();
			CCameraShaker lShaker = lCamera.AddComponent<CCameraShaker>();
			// The scenery: the camera plays one of its flights (helper EDITOR).
			lCamera.AddComponent<Animator>();
			// The camera's movement gets two empty clips, named Flight1 and Flight2.
			Add<CCameraMovement>(lCamera, "animations", new[] { new AnimationClip { name = "Flight1" }, new AnimationClip { name = "Flight2" } });

			GameObject lCanvas = Root("Canvas");
			CMainMenuManager lManager = lCanvas.AddComponent<CMainMenuManager>();
			CRateController lRate = Add<CRateController>(lCanvas, "menuManager", lManager);

			// The main screen is the panels' parent but no menu of its own: back from a panel shows it with no menu open, where Escape quits.
			GameObject lMain = Node(lCanvas, "MainMenu");
			Add<CAddMenuComponent>(lMain, "nameMenu", string.Empty);
			CUIMainMenu lMainUi = lMain.AddComponent<CUIMainMenu>();
			// Button takes a parent, a name, a text key and a click action.
			Button lNewGame = Button(lMain, "ButtonNewGame", "MainMenu.NewGame", lMainUi.ButtonCreateNewWorldAction);
			// Its pulse is off until the first-run arrow hint is done (CHelperMenuController).
			lNewGame.gameObject.AddComponent<CScaleAnimationComponent>().enabled = false;
			// This string has to match the name given to the load panel below for ShowMenu to open
			// it.
			Button(lMain, "ButtonLoadGame", "MainMenu.LoadGame", () => lManager.ShowMenu("LoadGameMenu"));
			Button(lMain, "ButtonOptions", "MainMenu.Options", lMainUi.ButtonOptionsAction);
			Button(lMain, "ButtonMoreGames", "MainMenu.MoreGames", lMainUi.ButtonMoreGamesAction);
			Button(lMain, "ButtonRate", "MainMenu.Rate", lMainUi.ButtonRate);
			Button(lMain, "ButtonExit", "MainMenu.Exit", lManager.ExitApp);

			// The loading screen node is created inactive and is handed to the new-world panel.
			GameObject lLoading = Node(lCanvas, "LoadingScreen", false);
			CUILoadingScreen lLoadingScreen = Add<CUILoadingScreen>(lLoading, "progressText", Label(lLoading, "ProgressText", "LoadingScreen.Loading"));

			// Each Menu call gets a third argument: lMain for the top panels, lLoad for the delete
			// prompt.
			GameObject lCreate = Menu(lCanvas, "CreateNewWorld", lMain);
			Label(lCreate, "Title", "CreateNewGameMenu.Title");
			GameObject lInput = Node(lCreate, "InputWorldName");
			InputField lField = lInput.AddComponent<InputField>();
			// Both labels get a null key, so no key is set on either.
			Text lPlaceholder = Label(lInput, "Placeholder", null);
			Text lWorldName = Label(lInput, "Text", null);
			// The input field shows its text in its Text child, and the placeholder while empty.
			lField.onValueChanged.AddListener(pText =>
			{
				lWorldName.text = pText;
				lPlaceholder.gameObject.SetActive(pText.Length == 0);
			});
			Toggle lSurvival = Toggle(lCreate, "ToggleSurvival", "CreateNewGameMenu.Survival", true);
			// Survival is on and Creative off at the start.
			Toggle lCreative = Toggle(lCreate, "ToggleCreative", "CreateNewGameMenu.Creative", false);
			// A toggle group of two: one of them is on.
			lSurvival.onValueChanged.AddListener(pOn => lCreative.isOn = !pOn);
			lCreative.onValueChanged.AddListener(pOn => lSurvival.isOn = !pOn);
			Button lRight;
			// The right arrow comes back out, because the helper controller below needs it.
			CTexturePackManager lPacks = TexturePackPicker(lCreate, out lRight);
			CUICreateNewWorld lCreateUi = Add<CUICreateNewWorld>(lCreate, "toggleCreative", lCreative, "toggleSurvival", lSurvival,
				"worldNameText", lWorldName, "worldNamePlaceholder", lPlaceholder, "loadingScreen", lLoadingScreen, "texturePackManager", lPacks);
			Button(lCreate, "ButtonStart", "CreateNewGameMenu.Start", lCreateUi.ButtonNewGameAction);
			Button(lCreate, "ButtonBack", "Menu.Back", lCreateUi.ButtonBackAction);

			GameObject lOptions = Menu(lCanvas, "OptionsMenu", lMain);
			CUIOptionsMenu lOptionsUi = lOptions.AddComponent<CUIOptionsMenu>();
			Label(lOptions, "Title", "OptionsMenu.Title");
			Toggle lBlood;
			// The slider ranges are 1 to 10 for render distance, 1 to 100 for sensitivity and 0 to
			// 1 for volume.
			CSerialized.Set(lOptionsUi,
				"renderDistanceSlider", Slider(lOptions, "SliderRenderDistance", "OptionsMenu.RenderDistance", 1f, 10f, lOptionsUi.SliderRenderDistanceMove),
				"sensitivitySlider", Slider(lOptions, "SliderSensitivity", "OptionsMenu.Sensitivity", 1f, 100f, lOptionsUi.SliderSensitivityMove),
				"soundVolumeSlider", Slider(lOptions, "SliderVolume", "OptionsMenu.Volume", 0f, 1f, lOptionsUi.SliderSoundVolumeMove),
				"bloodEnabled", lBlood = Toggle(lOptions, "ToggleBlood", "OptionsMenu.Blood", true));
			// The listener drops the toggle's value and calls ToggleBloodEnabled on each change.
			lBlood.onValueChanged.AddListener(pOn => lOptionsUi.ToggleBloodEnabled());
			Button(lOptions, "ButtonBack", "Menu.Back", lOptionsUi.ButtonBack);

			GameObject lLoad = Menu(lCanvas, "LoadGameMenu", lMain);
			Label(lLoad, "Title", "LoadGameMenu.Title");
			GameObject lList = Node(lLoad, "Container");
			Scrollbar lScroll = Node(lLoad, "Scrollbar").AddComponent<Scrollbar>();
			GameObject lEmpty = Label(lLoad, "EmptyInfo", "LoadGameMenu.Empty").gameObject;
			// The list container is cast to RectTransform, so Node has to give UI objects.
			CUILoadingBlockMenu lLoadUi = Add<CUILoadingBlockMenu>(lLoad, "loadButtonPrefab", LoadButtonPrefab(lCanvas),
				"containerTransform", (RectTransform)lList.transform, "scrollBarGameObject", lScroll, "emptyInfoBlock", lEmpty);
			lScroll.onValueChanged.AddListener(lLoadUi.ScrollBarValueChanged);
			// The two buttons beside the scrollbar move it up and down by a tenth.
			CScrollbarButton lScrollButtons = Add<CScrollbarButton>(lScroll.gameObject, "scrollBar", lScroll);
			Button(lLoad, "ButtonScrollUp", null, () => lScrollButtons.OnScrollButtonClick(false));
			// False scrolls up and true scrolls down, per the two button names.
			Button(lLoad, "ButtonScrollDown", null, () => lScrollButtons.OnScrollButtonClick(true));
			Button(lLoad, "ButtonBack", "Menu.Back", lLoadUi.CloseMenu);

			GameObject lRemove = Menu(lCanvas, "RemoveSaveMapMenu", lLoad);
			Label(lRemove, "Question", "RemoveSaveMapMenu.Question");
			Button(lRemove, "ButtonYes", "RemoveSaveMapMenu.Yes", lLoadUi.RemoveSave);
			// No closes the delete prompt through the manager rather than through the load panel.
			Button(lRemove, "ButtonNo", "RemoveSaveMapMenu.No", () => lManager.CloseActualMenu());

			GameObject lRateMenu = Menu(lCanvas, "RateMenu", lMain);
			CRateMenu lRateUi = Add<CRateMenu>(lRateMenu, "mainMenuManager", lManager);
			Label(lRateMenu, "Question", "RateMenu.Question");
			Button(lRateMenu, "ButtonRate", "RateMenu.Rate", lRateUi.ButtonRate);
			Button(lRateMenu, "ButtonLater", "RateMenu.Later", lRateUi.ButtonLater);

			// Five panels are listed, and the main screen is left out. GetComponent yields null
			// for any panel without a CAddMenuComponent.
			CSerialized.Set(lManager, "rateController", lRate, "menus", Array.ConvertAll(new[] { lCreate, lOptions, lLoad, lRemove, lRateMenu },
				pMenu => pMenu.GetComponent<CAddMenuComponent>()));

			GameObject lController = Root("MainGameController");
			// The helper controller holds the right arrow and the New Game button, whose pulse
			// starts disabled.
			CHelperMenuController lHelp = Add<CHelperMenuController>(lController, "buttonArrowRight", lRight.gameObject, "buttonNewGame", lNewGame.gameObject);
			Add<CMainGameController>(lController, "MenuManager", lManager, "helpController", lHelp, "mainCamera", lShaker);

			// The roots wake in this order: camera, controller, canvas.
			GameObject[] lRoots = { lCamera, lController, lCanvas };
			foreach (GameObject lRoot in lRoots)
			{
				lRoot.SetActive(true);
			}
			return lRoots;
		}

		/// <summary>The texture pack picker of the new-world panel: arrows, three preview images and the pack name.</summary>
		private static CTexturePackManager TexturePackPicker(GameObject pParent, out Button pRight)
		{
			GameObject lPicker = Node(pParent, "TexturePack");
			Label(lPicker, "Title", "CreateNewGameMenu.TexturePack");
			Button lLeft = Button(lPicker, "ArrowLeft", null, null);
			GameObject lContainer = Node(lPicker, "Container");
			Image lPrev = Node(lContainer, "ImagePrev").AddComponent<Image>();
			Image lImage = Node(lContainer, "Image").AddComponent<Image>();
			Image lNext = Node(lContainer, "ImageNext").AddComponent<Image>();
			Text lName = Label(lPicker, "TextPack", null);
			pRight = Button(lPicker, "ArrowRight", null, null);
			// Unlike New Game's pulse, this arrow's scale animation is left enabled.
			pRight.gameObject.AddComponent<CScaleAnimationComponent>();

			// Three packs are listed in this order: Normal, Realistic, Savanna.
			CTexturePackManager lPacks = Add<CTexturePackManager>(lPicker, "texturePacks", Array.ConvertAll(
				new[] { CTexturePackManager.ETexturePack.Normal, CTexturePackManager.ETexturePack.Realistic, CTexturePackManager.ETexturePack.Savanna },
				pPack => new CTexturePack { namePack = pPack }));
			CUITexturePack lPickerUi = Add<CUITexturePack>(lPicker, "arrowRight", pRight.gameObject, "arrowLeft", lLeft.gameObject,
				"imageIlustration", lImage, "imageIlustrationNext", lNext, "imageIlustrationPrev", lPrev, "textIlustration", lName,
				"containerIlustration", lContainer, "menuMaterial", new Material((Shader)null) { name = "menuMaterial" });
			// The arrows were made with null actions and are wired only now, once the picker UI
			// exists.
			lLeft.onClick.AddListener(lPickerUi.button_Left);
			pRight.onClick.AddListener(lPickerUi.button_Right);
			return lPacks;
		}

		/// <summary>The prefab of one saved-world button, kept in an inactive holder as the scene keeps it.</summary>
		private static GameObject LoadButtonPrefab(GameObject pParent)
		{
			// The Prefabs holder is made inactive, so the button template inside it stays inactive
			// in the hierarchy and its components do not wake.
			GameObject lPrefab = Node(Node(pParent, "Prefabs", false), "ButtonLoadWorld");
			lPrefab.AddComponent<Button>();
			CUILoadGameButton lLoadButton = Add<CUILoadGameButton>(lPrefab, "worldNameText", Label(lPrefab, "WorldName", null));
			// nameof keeps the method string in step with CUILoadGameButton.ButtonClick if that
			// method is renamed.
			Add<CPrefabClick>(lPrefab, "target", lLoadButton, "method", nameof(CUILoadGameButton.ButtonClick));
			Button lRemove = Button(lPrefab, "ButtonRemove", "LoadGameMenu.Delete", null);
			// The delete button was made with no action; its click reaches ShowDialog on the same
			// load button through CPrefabClick.
			Add<CPrefabClick>(lRemove.gameObject, "target", lLoadButton, "method", nameof(CUILoadGameButton.ShowDialog));
			return lPrefab;
		}
	}
}
