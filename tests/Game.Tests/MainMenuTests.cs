/*
 * Boots the main menu and checks that each menu opened from it returns to the main screen by its
 * button or Escape, and that Escape on the main screen or the exit button quits the host.
 */
namespace Game.Tests
{
	using Xunit;

	public class MainMenuTests : CEngineTest
	{
		[Fact]
		public void EachMenuOpensAndClosesWithItsButtonOrEscape()
		{
			host.Boot();
			Assert.Contains("[ButtonOptions]", Run("screen"));

			Assert.Contains("SliderVolume", Run("click ButtonOptions", "screen"));
			Assert.Contains("[ButtonOptions]", Run("click ButtonBack", "screen"));
			Assert.DoesNotContain("[ButtonOptions]", Run("click ButtonNewGame", "screen"));
			Assert.Contains("[ButtonOptions]", Run("key Escape", "screen"));
			Assert.Contains("No saved worlds", Run("click ButtonLoadGame", "screen"));
			Assert.Contains("[ButtonOptions]", Run("key Escape", "screen"));

			// Back on the main screen no menu is open: Escape quits.
			Run("key Escape");
			Assert.True(host.quit);

			// The host has quit, so it is restarted before trying the exit button.
			Restart();
			Run("click ButtonExit");
			Assert.True(host.quit);
		}
	}
}
