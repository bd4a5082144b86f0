/*
 * Changes each options control from the main menu, restarts the game and checks that the options
 * menu shows the new values again and that the sound manager's master volume is the 0.2 set.
 */
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class OptionsTests : CEngineTest
	{
		[Fact]
		public void ChangedOptionsAreShownAgainAfterARestart()
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance 8", "slide SliderSensitivity 70", "slide SliderVolume 0.2", "toggle ToggleBlood off", "key Escape");
			Restart();

			string lScreen = Run("click ButtonOptions", "screen");
			Assert.Contains("SliderRenderDistance <8>", lScreen);
			Assert.Contains("SliderSensitivity <70>", lScreen);
			Assert.Contains("SliderVolume <0.2>", lScreen);
			Assert.Contains("[ ] ToggleBlood", lScreen);
			Assert.Equal(0.2f, CCraftingDead.Instance.soundManager.MasterVolume, 3);
		}
	}
}
