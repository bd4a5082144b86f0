// Job F.25 (helper TIMEPERSIST): the HUD's world helpers: what the HUD shows around a pause, the bed on the compass, tooltips.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class HudHelpersTests : CPlayerActionTest
	{
		[Fact]
		public void ThePauseGivesBackTheHudAsItWasAndAPlacedBedShowsOnTheCompass()
		{
			NewCreativeWorld("Hud");
			GameObject lBedIcon = Object.FindObjectOfType<CCompass>().transform.Find("BedIcon").gameObject;
			Assert.False(lBedIcon.activeSelf);

			// The pause hides the HUD and gives it back as it was: the rotate buttons only with a block in hand.
			Assert.DoesNotContain("[ButtonInventory]", Run("click ButtonPause", "screen"));
			string lScreen = Run("click ButtonBackToGame", "screen");
			Assert.Contains("[ButtonInventory]", lScreen);
			Assert.DoesNotContain("[ButtonRotateLeft]", lScreen);
			TakeInHand(EBlockType.BedWood);
			Assert.Contains("[ButtonRotateLeft]", Run("click ButtonPause", "click ButtonBackToGame", "screen"));

			Assert.Equal(PlaceInFront(out int _), Assert.Single(game.world.bedPositions));
			Assert.Contains("Respawn point was set.", Run("screen"));
			Assert.True(lBedIcon.activeSelf);
		}
	}
}
