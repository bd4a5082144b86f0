// Job H.29 (helper MENUSADS): the pause menu and the menus it opens.
namespace Game.Tests
{
	using Xunit;

	public class PauseMenuTests : CInGameTest
	{
		[Fact]
		public void ThePauseMenuStopsTheGameUntilThePlayerGoesBackFromItAndItsOptions()
		{
			NewWorld("Alpha");
			string lScreen = Run("click ButtonPause", "screen");
			Assert.True(game.paused);
			Assert.Contains("[ButtonBackToGame]", lScreen);
			Assert.DoesNotContain("[ButtonPause]", lScreen);
			float lTime = game.gameTime;
			Run("frames 60");
			Assert.Equal(lTime, game.gameTime);

			// Options over the pause menu, and back to it: still paused.
			Assert.Contains("SliderRenderDistance", Run("click ButtonOptions", "screen"));
			Run("click ButtonBack");
			Assert.Equal("PausaMenu", game.inGameManager.GetActualMenu());
			Assert.True(game.paused);

			lScreen = Run("click ButtonBackToGame", "screen");
			Assert.False(game.paused);
			Assert.Contains("[ButtonPause]", lScreen);
			Assert.DoesNotContain("[ButtonBackToGame]", lScreen);
			Run("frames 60");
			Assert.True(game.gameTime > lTime);
		}

		[Fact]
		public void TheLoadListAndTheRenameDialogOfThePauseMenuGoBackToIt()
		{
			// A new world is saved at once, so the list holds it rather than deleting it.
			NewWorld("Alpha");

			Assert.Contains("[ButtonLoadWorld_Alpha]", Run("click ButtonPause", "click ButtonLoadGame", "screen"));
			Assert.True(game.paused);
			Run("click ButtonBack");
			Assert.Equal("PausaMenu", game.inGameManager.GetActualMenu());

			Assert.Contains("InputWorldName \"Alpha\"", Run("click ButtonRename", "screen"));
			Run("click ButtonBack");
			Assert.Equal("PausaMenu", game.inGameManager.GetActualMenu());
			Assert.True(game.paused);
		}
	}
}
