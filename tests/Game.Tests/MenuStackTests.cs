/*
 * Builds a canvas with a CMenuManager and menus made by CUiBuilder, each with a parent menu or
 * none, and drives the manager directly without booting the game. Menus are registered with
 * AddMenu and then shown by name. The tests check that showing a menu hides its parent, that a
 * modal menu keeps its parent shown and sets Time.timeScale to 0 until it is closed, and that a
 * switch back waits until the hide animation of the menu being hidden has finished.
 */
namespace Game.Tests
{
	using Host;
	using SolvoTix;
	using UnityEngine;
	using Xunit;

	public class MenuStackTests : CEngineTest
	{
		[Fact]
		public void MenusReplaceTheirParentAndAModalDialogPausesUntilClosed()
		{
			GameObject lCanvas = new GameObject("Canvas");
			CMenuManager lManager = lCanvas.AddComponent<CMenuManager>();
			GameObject lMain = CUiBuilder.Menu(lCanvas, "Main", null);
			GameObject lOptions = CUiBuilder.Menu(lCanvas, "Options", lMain);
			GameObject lDialog = CUiBuilder.Menu(lCanvas, "Dialog", lMain);
			// modal is set by name through CSerialized rather than through a public member.
			CSerialized.Set(lDialog.GetComponent<CAddMenuComponent>(), "modal", true);
			foreach (GameObject lMenu in new[] { lMain, lOptions, lDialog })
			{
				lManager.AddMenu(lMenu.GetComponent<CAddMenuComponent>());
			}

			lManager.ShowMenu("Options");
			Assert.Equal((false, true, "Options"), (lMain.activeSelf, lOptions.activeSelf, lManager.GetActualMenu()));
			lManager.CloseActualMenu();
			Assert.Equal((true, false, "Main"), (lMain.activeSelf, lOptions.activeSelf, lManager.GetActualMenu()));

			lManager.ShowMenu("Dialog", false);
			// The modal dialog leaves Main shown and stops time; closing it brings timeScale back
			// to 1.
			Assert.Equal((true, true, 0f), (lMain.activeSelf, lDialog.activeSelf, Time.timeScale));
			lManager.CloseActualMenu();
			Assert.Equal((true, false, 1f), (lMain.activeSelf, lDialog.activeSelf, Time.timeScale));
		}

		[Fact]
		public void AModalDialogWithoutAParentResumesPlayWhenClosed()
		{
			GameObject lCanvas = new GameObject("Canvas");
			CMenuManager lManager = lCanvas.AddComponent<CMenuManager>();
			GameObject lDialog = CUiBuilder.Menu(lCanvas, "Dialog", null);
			CSerialized.Set(lDialog.GetComponent<CAddMenuComponent>(), "modal", true);
			lManager.AddMenu(lDialog.GetComponent<CAddMenuComponent>());

			lManager.ShowMenu("Dialog");
			Assert.Equal(0f, Time.timeScale);
			lManager.CloseActualMenu();
			Assert.Equal((false, 1f), (lDialog.activeSelf, Time.timeScale));
			lManager.ShowMenu("Dialog");
			// Closing all menus must also restore timeScale after a modal dialog.
			lManager.CloseAllMenus();
			Assert.Equal((false, 1f), (lDialog.activeSelf, Time.timeScale));
		}

		[Fact]
		public void AMenuSwitchWaitsForTheAnimationOfTheMenuItHides()
		{
			GameObject lCanvas = new GameObject("Canvas");
			CMenuManager lManager = lCanvas.AddComponent<CMenuManager>();
			GameObject lMain = CUiBuilder.Menu(lCanvas, "Main", null);
			GameObject lOptions = CUiBuilder.Menu(lCanvas, "Options", lMain);
			// Only Main has a hide animation, and it runs when Options replaces it.
			CSerialized.Set(lMain.AddComponent<CAnimatedMenuComponent>(), "menuSize", new Vector2(100f, 100f)).hideAnimation = CAnimatedMenuComponent.EAnimationType.Scale;
			lManager.AddMenu(lMain.GetComponent<CAddMenuComponent>());
			lManager.AddMenu(lOptions.GetComponent<CAddMenuComponent>());

			lManager.ShowMenu("Options");
			// Called while Main's hide animation still runs, this close leaves Options as the
			// current menu.
			lManager.CloseActualMenu();
			Assert.Equal((true, "Options"), (lOptions.activeSelf, lManager.GetActualMenu()));
			// Waits up to 300 frames for the animation to end and Main to turn off.
			for (int i = 0; i < 300 && lMain.activeSelf; i++)
			{
				host.Frames(1);
			}
			lManager.CloseActualMenu();
			Assert.Equal((true, false, "Main"), (lMain.activeSelf, lOptions.activeSelf, lManager.GetActualMenu()));
		}
	}
}
