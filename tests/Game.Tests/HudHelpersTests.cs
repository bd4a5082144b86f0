// Job F.25 (helper TIMEPERSIST): the HUD's world helpers: what the HUD shows around a pause, the bed on the compass, tooltips.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class HudHelpersTests : CInGameTest
	{
		[Fact]
		public void ThePauseGivesBackTheHudAsItWasAndAPlacedBedShowsOnTheCompass()
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance 1", "key Escape", "click ButtonNewGame", "type InputWorldName Hud",
				"toggle ToggleCreative on", "click ButtonStart", "frames 30");
			GameObject lBedIcon = Object.FindObjectOfType<CCompass>().transform.Find("BedIcon").gameObject;
			Assert.False(lBedIcon.activeSelf);

			// The pause hides the HUD and gives it back as it was: the rotate buttons only with a block in hand.
			Assert.DoesNotContain("[ButtonInventory]", Run("click ButtonPause", "screen"));
			string lScreen = Run("click ButtonBackToGame", "screen");
			Assert.Contains("[ButtonInventory]", lScreen);
			Assert.DoesNotContain("[ButtonRotateLeft]", lScreen);
			Run("click ButtonInventory", "click ItemBedWood", "click ButtonBack", "click ButtonPause", "click ButtonBackToGame");
			Assert.Contains("[ButtonRotateLeft]", Run("screen"));

			for (int lYaw = 0; lYaw < 360 && game.world.bedPositions.Count == 0; lYaw += 90)
			{
				Run("look " + lYaw + " -50", "tap");
			}
			Assert.Single(game.world.bedPositions);
			Assert.Contains("Respawn point was set.", Run("screen"));
			Assert.True(lBedIcon.activeSelf);
		}
	}
}
