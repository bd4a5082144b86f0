/*
 * Tests single game components outside a running game. Each test builds a small scene with the
 * CUiBuilder helpers (Root, Node, Label), sets the components' fields by name through Add,
 * activates the roots and then steps the host a set number of frames before asserting on text,
 * alpha, positions, active children or engine settings. Tests share no state with each other,
 * except that the hour bonus test writes a stored countdown and the thread test boots the whole
 * game through the host.
 */
namespace Game.Tests
{
	using System;
	using System.Reflection;
	using System.Threading;
	using CraftingDead;
	using Host;
	using SolvoTix;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;
	using Xunit;
	using static Host.CUiBuilder;
	using CPainHUD = CraftingDead.CPainHUD;

	public class FrameworkTests : CEngineTest
	{
		/// <summary>A crosshair as a game would derive one: only its type id.</summary>
		private class CTestCrosshair : CCrosshairBase
		{
			/// <summary>
			/// Set by name through Add; the controller picks a crosshair by this id, so each test
			/// crosshair gets its own index.
			/// </summary>
			public int type;
			public override int GetCrosshairType() { return type; }
			/// <summary>
			/// The id is a plain int, so no enum type lies behind it.
			/// </summary>
			public override Type GetCrosshairEnumType() { return typeof(int); }
		}

		[Fact]
		public void TooltipsShowOneAtATimeFadingInAndOut()
		{
			GameObject lCanvas = Root("Canvas");
			GameObject lTip = Node(lCanvas, "Tooltip");
			Text lText = Label(lTip, "Text", null);
			Image lBg = Node(lTip, "Background").AddComponent<Image>();
			CTooltipController lTooltips = Add<CTooltipController>(lTip, "tooltipText", lText, "tooltipBg", lBg);
			lCanvas.SetActive(true);

			lTooltips.AddTooltip("First", 1f);
			lTooltips.AddTooltip("Second", 1f);
			host.Frames(15);
			// After 15 frames the first tip shows with full text alpha and half background alpha,
			// and both tips are still counted in the queue.
			Assert.Equal(("First", 1f, 0.5f, 2), (lText.text, lText.color.a, lBg.color.a, lTooltips.QueueSize));
			host.Frames(30);
			// After 45 frames the first tip has gone and the second shows; one remains queued.
			Assert.Equal(("Second", 1), (lText.text, lTooltips.QueueSize));
			host.Frames(60);
			// After 105 frames both have faded out and the queue is empty.
			Assert.Equal((0f, 0f, 0), (lText.color.a, lBg.color.a, lTooltips.QueueSize));
		}

		[Fact]
		public void TheCrosshairChosenByTypeSpreadsOnAnImpulseAndSettlesToTheMinimum()
		{
			GameObject lCanvas = Root("Canvas");
			CCrosshairBase[] lCrosshairs = new CCrosshairBase[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject lNode = Node(lCanvas, "Crosshair" + i);
				// Each crosshair has one part, whose local x the spread moves, and a type equal to
				// its index in the array.
				lCrosshairs[i] = Add<CTestCrosshair>(lNode, "type", i, "parts", new[] { Node(lNode, "Part").AddComponent<CCrosshairPart>() });
			}
			CCrosshairController lController = Add<CCrosshairController>(lCanvas, "crosshairs", lCrosshairs);
			lCanvas.SetActive(true);
			Transform lPart = lCrosshairs[1].transform.GetChild(0);

			lController.EnableCrosshair(0);
			// Enabling crosshair 1 must hide crosshair 0: only one crosshair is shown at a time.
			lController.EnableCrosshair(1);
			Assert.Equal((false, true), (lCrosshairs[0].gameObject.activeSelf, lCrosshairs[1].gameObject.activeSelf));
			lController.SetMinimumSpread(0.2f);
			lController.AddImpulse(10f);
			host.Frames(15);
			// An impulse of 10 pushes the part past x = 10 within 15 frames.
			Assert.True(lPart.localPosition.x > 10f);
			host.Frames(300);
			// With no further impulse the spread settles, and a minimum spread of 0.2 leaves the
			// part at x = 1 within two decimals.
			Assert.Equal(1f, lPart.localPosition.x, 2);
			// Turning the crosshair off hides even the enabled one.
			lController.SetCrossharActive(false);
			Assert.False(lCrosshairs[1].gameObject.activeSelf);
		}

		[Fact]
		public void APainHitFlashesAndTurnsAPooledArrowToTheAttackerUntilItFades()
		{
			GameObject lCamera = Root("Camera");
			GameObject lAttacker = Root("Zombie");
			lAttacker.transform.position = new Vector3(10f, 0f, 0f);
			GameObject lHud = Root("PainHud");
			Image lPain = Node(lHud, "Pain").AddComponent<Image>();
			GameObject lArrow = Node(Node(lHud, "Prefabs", false), "Arrow");
			lArrow.AddComponent<Image>();
			GameObject lArrows = Node(lHud, "Arrows");
			// The pain HUD gets its flash image, a template arrow, a holder for the arrow copies
			// and the camera it measures directions from.
			CPainHUD lPainHud = Add<CPainHUD>(lHud, "painImage", lPain, "arrowPrefab", lArrow.transform, "arrowHolder", lArrows.transform, "cameraTransform", lCamera.transform);
			foreach (GameObject lRoot in new[] { lCamera, lAttacker, lHud })
			{
				lRoot.SetActive(true);
			}

			lPainHud.HudDamageApply(lAttacker.transform, 2f);
			host.Frames(1);
			Assert.InRange(lPain.color.a, 0.3f, 0.4f);
			// One hit fills a pool of five arrows in the holder, of which only one is shown.
			Assert.Equal((5, 1), (lArrows.transform.childCount, ActiveChildren(lArrows)));
			Transform lShown = lArrows.transform.GetChild(0);
			// With the attacker at x = 10 and the camera at the origin, the shown arrow turns to
			// 45 degrees.
			Assert.Equal(45f, lShown.eulerAngles.z, 2);
			host.Frames(60);
			// After 60 frames the arrow has faded and is hidden but stays in the pool: the holder
			// still has five children.
			Assert.Equal((5, 0), (lArrows.transform.childCount, ActiveChildren(lArrows)));

			lPainHud.HudDamageApply(lAttacker.transform, 2f);
			// A stop straight after a hit clears both the flash and the arrows by the next frame.
			lPainHud.HudDamageStop();
			host.Frames(1);
			Assert.Equal((0f, 0), (lPain.color.a, ActiveChildren(lArrows)));
		}

		[Fact]
		public void ACameraShakeMovesTheCameraAndLeavesItWhereItWouldBe()
		{
			GameObject lCamera = Root("Camera");
			CCameraShaker lShaker = lCamera.AddComponent<CCameraShaker>();
			lCamera.SetActive(true);

			lShaker.StartCoroutine(lShaker.Shake(1f, 20f, 0.25f));
			// The noise may be level where the shake's random start puts it: it moves within a third of the shake.
			for (int i = 0; i < 10 && lCamera.transform.localPosition == Vector3.zero; i++)
			{
				host.Frames(1);
			}
			Assert.NotEqual(Vector3.zero, lCamera.transform.localPosition);
			// The camera is moved one unit up during the shake; once the shake ends, it must sit
			// at that moved position, so the shake does not restore a position saved at its start.
			lCamera.transform.localPosition += Vector3.up;
			host.Frames(30);
			Assert.True((lCamera.transform.localPosition - Vector3.up).magnitude < 1e-4f);
		}

		[Fact]
		public void AUiEffectFliesItsPooledImagesTowardTheTargetAndHidesThem()
		{
			GameObject lCanvas = Root("Canvas");
			GameObject lFrom = Node(lCanvas, "From");
			GameObject lTo = Node(lCanvas, "To");
			lTo.transform.position = new Vector3(100f, 50f, 0f);
			Image lCoin = Node(lCanvas, "Coin").AddComponent<Image>();
			GameObject lPool = Node(lCanvas, "Effects");
			// ParticleType and Effect are non-public nested types, so the test reaches them
			// through reflection. It builds the array with Array.CreateInstance, creates the
			// element with Activator (non-public allowed) and sets its fields through
			// CSerialized.Set.
			Type lType = typeof(CUIEffects).GetNestedType("ParticleType", BindingFlags.NonPublic);
			Array lTypes = Array.CreateInstance(lType, 1);
			lTypes.SetValue(CSerialized.Set(Activator.CreateInstance(lType, true), "sourceImageToPool", lCoin, "localPoolSize", 3, "fromPosition", lFrom.transform, "toPosition", lTo.transform), 0);
			CUIEffects lEffect = Add<CUIEffects>(lPool, "particleTypes", lTypes,
				"tweenEffect", Enum.Parse(typeof(CUIEffects).GetNestedType("Effect", BindingFlags.NonPublic), "tweenStraight"));
			lCanvas.SetActive(true);
			host.Frames(1);

			for (int lCall = 0; lCall < 2; lCall++)
			{
				lEffect.CallParticleEffect();
				host.Frames(15);
				// Each call shows all three pooled images; the pool keeps three children rather
				// than making new ones.
				Assert.Equal((3, 3), (lPool.transform.childCount, ActiveChildren(lPool)));
				foreach (Transform lParticle in lPool.transform)
				{
					// After 15 frames each image is on its way: its x lies between the start and
					// the target at x = 100.
					Assert.InRange(lParticle.position.x, 1f, 99f);
				}
				host.Frames(45);
				// After 60 frames in all, every image has arrived and is hidden. The second pass
				// checks that the same pool is used again.
				Assert.Equal(0, ActiveChildren(lPool));
			}
		}

		[Fact]
		public void TheHourBonusUnlocksWhenItsStoredCountdownHasEndedAndAClickRestartsIt()
		{
			// The stored countdown under "bonus" ended one second ago, written as
			// DateTime.ToBinary, so the button starts unlocked.
			CPlayerPrefsX.SetString("bonus", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
			CHourBonusButton lBonus = HourBonusButton();
			host.Frames(10);
			// Unlocked, the button is clickable, shows the text of its finalTextId and is scaled
			// up by its scale animation.
			Assert.Equal((true, "New game"), (lBonus.GetComponent<Button>().interactable, lBonus.GetComponentInChildren<Text>().text));
			Assert.True(lBonus.transform.localScale.x > 1f);

			// Locked, then hidden and shown as a menu switch does, it stays still.
			lBonus.ResetClickAction();
			lBonus.gameObject.SetActive(false);
			lBonus.gameObject.SetActive(true);
			host.Frames(5);
			// A hide and show must not restart the scale animation on a locked button.
			Assert.Equal((false, 1f), (lBonus.GetComponent<Button>().interactable, lBonus.transform.localScale.x));
			Assert.StartsWith("00:59:5", lBonus.GetComponentInChildren<Text>().text);

			// After a restart a new button reads the stored countdown and stays locked.
			Restart();
			lBonus = HourBonusButton();
			host.Frames(1);
			Assert.False(lBonus.GetComponent<Button>().interactable);
			Assert.StartsWith("00:59:5", lBonus.GetComponentInChildren<Text>().text);
		}

		/// <summary>
		/// Builds an active hour bonus button with a one-hour countdown, stored under the key
		/// "bonus".
		/// </summary>
		private static CHourBonusButton HourBonusButton()
		{
			GameObject lRoot = Root("HourBonus");
			lRoot.AddComponent<CScaleAnimationComponent>();
			Button lButton = lRoot.AddComponent<Button>();
			CHourBonusButton lBonus = Add<CHourBonusButton>(lRoot, "key", "bonus", "timeToCountdown", 3600, "thisButton", lButton,
				"timeText", Label(lRoot, "Time", null), "finalTextId", "MainMenu.NewGame");
			lRoot.SetActive(true);
			return lBonus;
		}

		[Fact]
		public void WorkHandedToTheMainThreadFromTheWorkerRunsThereAtTheNextFrame()
		{
			host.Boot();
			CThreadController lThreads = CCraftingDead.Instance.threadManager;
			int lRanOn = 0;
			using (ManualResetEventSlim lQueued = new ManualResetEventSlim())
			{
				// The worker queues work for the main thread and then signals the event, so once
				// Wait returns, the main work is surely queued.
				lThreads.InvokeAsync(() =>
				{
					lThreads.InvokeMain(() => lRanOn = Environment.CurrentManagedThreadId);
					lQueued.Set();
				});
				// Waits at most 5000 ms for the worker.
				Assert.True(lQueued.Wait(5000));
			}
			// 0 means the queued work has not run: it waits for a frame.
			Assert.Equal(0, lRanOn);
			host.Frames(1);
			// One frame runs it on the thread that steps the host.
			Assert.Equal(Environment.CurrentManagedThreadId, lRanOn);
		}

		[Fact]
		public void ABookmarkShowsOnlyItsOwnTab()
		{
			GameObject lTabs = Root("Tabs");
			GameObject[] lPages = { Node(lTabs, "Crafting"), Node(lTabs, "Armor"), Node(lTabs, "Fusion") };
			CBookmarks lBookmarks = Add<CBookmarks>(lTabs, "bookmarkObjects", lPages);
			lTabs.SetActive(true);

			lBookmarks.SetBookmark(2);
			// SetBookmark(2) shows only the third page, hides the others and records 2 as the
			// active bookmark.
			Assert.Equal((false, false, true, 2), (lPages[0].activeSelf, lPages[1].activeSelf, lPages[2].activeSelf, lBookmarks.activeBookmark));
		}

		[Fact]
		public void AFadeMenuAppearsOnceTheScreenIsBlackAndAFadeCanEndInASceneLoad()
		{
			GameObject lCanvas = Root("Canvas");
			CMenuManager lManager = lCanvas.AddComponent<CMenuManager>();
			GameObject lMain = Menu(lCanvas, "Main", null);
			// Shop's parent menu is Main, and Shop is shown with a fade.
			GameObject lShop = Menu(lCanvas, "Shop", lMain);
			lShop.AddComponent<CAnimatedMenuComponent>().showAnimation = CAnimatedMenuComponent.EAnimationType.Fade;
			lManager.AddMenu(lMain.GetComponent<CAddMenuComponent>());
			lManager.AddMenu(lShop.GetComponent<CAddMenuComponent>());
			lCanvas.SetActive(true);

			lManager.ShowMenu("Shop");
			host.Frames(5);
			// Five frames into the fade neither menu is shown, because the screen is still fading.
			Assert.Equal((false, false), (lMain.activeSelf, lShop.activeSelf));
			host.Frames(30);
			// By 35 frames Shop is shown and the fade singleton reports that it has completed.
			Assert.Equal((true, true), (lShop.activeSelf, CSceneFadeOutSingleton.Instance.IsCompleted()));

			bool lLoaded = false;
			// The registered callback records that the scene named "Next" was loaded when the fade
			// ended.
			SceneManager.RegisterScene("Next", () => lLoaded = true);
			CSceneFadeOutSingleton.Instance.LoadSceneInEnd("Next");
			CSceneFadeOutSingleton.Instance.StartScenePlay();
			host.Frames(30);
			Assert.True(lLoaded);
		}

		[Fact]
		public void ThePreloaderWakesTheObjectAndRendersItFromAbove()
		{
			GameObject lCamera = Root("PreloadCamera");
			lCamera.AddComponent<Camera>();
			CAssetGPULoader lLoader = lCamera.AddComponent<CAssetGPULoader>();
			lCamera.SetActive(true);
			GameObject lModel = new GameObject("Model");
			lModel.transform.position = new Vector3(5f, 0f, 5f);
			// The model starts inactive; the preloader has to wake it.
			lModel.SetActive(false);

			lLoader.PreLoadObject(lModel);
			Assert.True(lModel.activeSelf);
			// The camera moves 40 units above the model, at (5, 0, 5), and looks straight down
			// (forward.y is -1).
			Assert.Equal(new Vector3(5f, 40f, 5f), lCamera.transform.position);
			Assert.Equal(-1f, lCamera.transform.forward.y, 3);
		}

		[Fact]
		public void ThePreloaderKeepsTheCameraOnItsTextureForLaterObjects()
		{
			GameObject lCamera = Root("PreloadCamera");
			Camera lView = lCamera.AddComponent<Camera>();
			CAssetGPULoader lLoader = lCamera.AddComponent<CAssetGPULoader>();
			lCamera.SetActive(true);
			// The texture is taken before any preload; both preloads must leave the camera on this
			// same texture.
			RenderTexture lTexture = lView.targetTexture;

			lLoader.PreLoadObject(new GameObject("First"));
			lLoader.PreLoadObject(new GameObject("Second"));
			Assert.NotNull(lTexture);
			Assert.Same(lTexture, lView.targetTexture);
		}

		[Fact]
		public void ClosingWithNoMenuShownLeavesTheMenuStackAlone()
		{
			CMenuManager2 lManager = Root("Menus").AddComponent<CMenuManager2>();

			// With no menu shown, closing does nothing: no menu becomes the current one.
			lManager.CloseActualMenu();
			Assert.Null(lManager.actualMenu);
		}

		[Fact]
		public void LowerTextureQualityDropsMoreOfTheTextureResolution()
		{
			// The settings use the current screen width, height and full-screen flag, so the test
			// varies only the texture quality.
			CSettingsDataVideoBase lVideo = new CSettingsDataVideoBase { Width = Screen.width, Height = Screen.height, FullScreen = Screen.fullScreen };
			int[] lLimits = new int[4];
			for (int i = 0; i < lLimits.Length; i++)
			{
				lVideo.Texture = (CSettingsDataVideoBase.ETextureQuality)i;
				lVideo.Apply();
				lLimits[i] = QualitySettings.masterTextureLimit;
			}
			// Quality indices 0 to 3 give texture limits 3 down to 0; for example, the lowest
			// quality, 0, drops three mip levels of resolution.
			Assert.Equal(new[] { 3, 2, 1, 0 }, lLimits);
		}

		[Fact]
		public void EveryShadowQualitySetsACascadeCountTheEngineTakes()
		{
			CSettingsDataVideoBase lVideo = new CSettingsDataVideoBase { Width = Screen.width, Height = Screen.height, FullScreen = Screen.fullScreen };
			// Checks every value of the shadow enum, and each one must give 0, 2 or 4 cascades.
			foreach (CSettingsDataVideoBase.EShadowsQuality lQuality in Enum.GetValues(typeof(CSettingsDataVideoBase.EShadowsQuality)))
			{
				lVideo.Shadows = lQuality;
				lVideo.Apply();
				Assert.Contains(QualitySettings.shadowCascades, new[] { 0, 2, 4 });
			}
		}

		[Fact]
		public void ADeathSplatIsAnActiveEffectMirroredOrNot()
		{
			GameObject lHud = Root("PainHud");
			// This is the SolvoTix pain HUD; the using alias binds the plain name CPainHUD to the
			// CraftingDead one.
			SolvoTix.CPainHUD lPainHud = lHud.AddComponent<SolvoTix.CPainHUD>();
			lHud.SetActive(true);

			// Half the deaths mirror the splat: forty take both sides all but surely.
			for (int i = 0; i < 40; i++)
			{
				lPainHud.DeadStart();
				Assert.True(lPainHud.AnyEffectActive);
			}
			lPainHud.DeadStop();
			// One stop clears the effect left by all forty starts.
			Assert.False(lPainHud.AnyEffectActive);
		}

		/// <summary>
		/// Counts the direct children whose own active flag is set; childCount counts hidden ones
		/// as well.
		/// </summary>
		private static int ActiveChildren(GameObject pParent)
		{
			int lCount = 0;
			foreach (Transform lChild in pParent.transform)
			{
				lCount += lChild.gameObject.activeSelf ? 1 : 0;
			}
			return lCount;
		}
	}
}
