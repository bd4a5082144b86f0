/*
 * Checks that booting to the main menu sets up the game's global state: the language, the default
 * world name, the game mode and texture pack, the settings, the master volume, the service
 * objects, and a thread manager that runs queued work.
 */
namespace Game.Tests
{
	using System.Threading;
	using CraftingDead;
	using SolvoTix;
	using Xunit;

	public class BootTests : CEngineTest
	{
		[Fact]
		public void TheMainMenuBootsTheGlobalServices()
		{
			host.Boot();
			CCraftingDead lGame = CCraftingDead.Instance;

			Assert.Equal("en", CTranslation.Instance.CurrentLanguage);
			Assert.Equal("My World", lGame.worldName);
			Assert.Equal((CCraftingDead.EGameMode.SurvivalMode, CTexturePackManager.ETexturePack.Normal), (lGame.gameMode, lGame.selectedTexturePack));
			Assert.Equal((50f, 40f, true, true), (lGame.settings.RenderDistance, lGame.settings.TouchSensitivity, lGame.settings.BloodEnabled, lGame.settings.adsEnabled));
			Assert.Equal(0.5f, lGame.soundManager.MasterVolume, 3);
			Assert.All(new object[] { lGame.storage, lGame.facebook, lGame.adController, lGame.ga }, Assert.NotNull);
			using (ManualResetEventSlim lDone = new ManualResetEventSlim())
			{
				// The delegate sets the event, so a wait that ends within 5000 ms shows the queued
				// work was actually run.
				lGame.threadManager.InvokeAsync(lDone.Set);
				Assert.True(lDone.Wait(5000));
			}
		}
	}
}
