// Job A.3 (helper MENUSADS): a new world of the mode and texture pack picked in the new-world panel.
namespace Game.Tests
{
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using Xunit;

	public class NewWorldModeAndPackTests : CInGameTest
	{
		[Fact]
		public void ACreativeWorldInTheNextPackStartsWithTheCreativeInventoryInThatPack()
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance 1", "key Escape");
			// One right arrow from the default pack moves to Realistic.
			Assert.Contains("Realistic", Run("click ButtonNewGame", "click ArrowRight", "screen"));
			Run("toggle ToggleCreative on", "type InputWorldName Creative", "click ButtonStart", "frames 30");

			Assert.Equal(CCraftingDead.EGameMode.CreativeMode, game.gameMode);
			Assert.Equal(CTexturePackManager.ETexturePack.Realistic, game.spriteCache.ActualTexturePack);
			// The creative inventory holds C_ITEM_COUNT of each item; wood and diamond are
			// sampled.
			Assert.Equal(CConfigPlayer.CreativeMode.C_ITEM_COUNT, Amount(EBlockType.Wood));
			Assert.Equal(CConfigPlayer.CreativeMode.C_ITEM_COUNT, Amount(EBlockType.Diamond));
			Assert.Equal("InGameMenu", game.inGameManager.GetActualMenu());
		}

		[Fact]
		public void TheLeftArrowWrapsToTheLastPackAndOnlyTheRightArrowEndsTheArrowHintForGood()
		{
			host.Boot();
			// From the first pack, the left arrow wraps round to the last, Savanna, and the hint
			// still pulses.
			Assert.Contains("Savanna", Run("click ButtonNewGame", "click ArrowLeft", "screen"));
			Assert.Equal(CTexturePackManager.ETexturePack.Savanna, CCraftingDead.Instance.selectedTexturePack);
			Assert.True(ArrowPulses());

			// The right arrow from Savanna wraps back to Normal and ends the hint.
			Assert.Contains("Normal", Run("click ArrowRight", "screen"));
			Assert.False(ArrowPulses());

			// After a restart the hint stays off, so its end was stored beyond the run.
			Restart();
			Run("click ButtonNewGame");
			Assert.False(ArrowPulses());
		}

		/// <summary>Whether the right arrow of the pack picker pulses to draw the eye.</summary>
		private static bool ArrowPulses()
		{
			// The pulse is the enabled state of the scale animation on the ArrowRight child.
			return Object.FindObjectOfType<CUITexturePack>().transform.Find("ArrowRight").GetComponent<CScaleAnimationComponent>().enabled;
		}
	}
}
