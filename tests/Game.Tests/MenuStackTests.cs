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
			Assert.Equal((true, true, 0f), (lMain.activeSelf, lDialog.activeSelf, Time.timeScale));
			lManager.CloseActualMenu();
			Assert.Equal((true, false, 1f), (lMain.activeSelf, lDialog.activeSelf, Time.timeScale));
		}
	}
}
