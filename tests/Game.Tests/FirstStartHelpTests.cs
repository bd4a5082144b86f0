// Job H.30 (helper MENUSADS): the help shown at the first start of a survival game.
namespace Game.Tests
{
	using Xunit;

	public class FirstStartHelpTests : CInGameTest
	{
		[Fact]
		public void TheHelpPausesTheFirstSurvivalGameOfARunAndOkClosesItForTheRestOfTheRun()
		{
			Boot();
			string lScreen = Run("click ButtonNewGame", "click ButtonStart", "frames 30", "screen");
			Assert.Contains("[ButtonOK]", lScreen);
			Assert.True(game.paused);

			Run("click ButtonOK");
			Assert.False(game.paused);
			Assert.Equal("InGameMenu", game.inGameManager.GetActualMenu());

			Run("click ButtonPause", "click ButtonMainMenu", "click ButtonNewGame", "type InputWorldName Second", "click ButtonStart", "frames 30");
			Assert.Equal("InGameMenu", game.inGameManager.GetActualMenu());

			// A new run shows it again.
			Restart();
			Assert.Contains("[ButtonOK]", Run("click ButtonNewGame", "type InputWorldName Third", "click ButtonStart", "frames 30", "screen"));
		}

		[Fact]
		public void TheBackKeyClosesTheHelpAsOkDoes()
		{
			Boot();
			Run("click ButtonNewGame", "click ButtonStart", "frames 30", "key Escape");
			Assert.False(game.paused);
			Assert.True(CraftingDead.CCraftingDead.Instance.firstStartHelpShown);
		}

		[Fact]
		public void NeitherACreativeGameNorALoadedGameShowsTheHelp()
		{
			Boot();
			Run("click ButtonNewGame", "toggle ToggleCreative on", "type InputWorldName Creative", "click ButtonStart", "frames 30");
			Assert.Equal("InGameMenu", game.inGameManager.GetActualMenu());
			Run("click ButtonPause", "click ButtonMainMenu");

			// Loading marks the help shown: a survival game started after it shows none.
			Restart();
			Load("Creative");
			Run("click ButtonPause", "click ButtonMainMenu",
				"click ButtonNewGame", "type InputWorldName Survival", "click ButtonStart", "frames 30");
			Assert.Equal(CraftingDead.CCraftingDead.EGameMode.SurvivalMode, game.gameMode);
			Assert.Equal("InGameMenu", game.inGameManager.GetActualMenu());
		}

		/// <summary>Boots with the smallest render distance, so that a world loads in a few frames.</summary>
		private void Boot()
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance 1", "key Escape");
		}
	}
}
