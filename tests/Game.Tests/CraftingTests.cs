// Job D.17 (helper ITEMS): crafting from the cross menu's craft tab.
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	/// <summary>
	/// Builds on CItemsTest: Wait turns seconds into frames at 30 per second, so Wait(10f) runs
	/// "frames 300". Place takes one item from the inventory and places it in front.
	/// </summary>
	public class CraftingTests : CItemsTest
	{
		[Fact]
		public void AFurnaceCraftedFromStoneArrivesAfterItsTime()
		{
			NewWorld("Craft");
			// One furnace costs 5 stone. The stone drops from 30 to 25 at once, but the furnace
			// count stays at its starting 8 until the craft's time has run.
			Run("click ButtonInventory", "click ButtonCraft", "click ItemFurnace", "click ButtonCraftItem");
			Assert.Equal(25, Amount(EBlockType.Stone));
			Assert.Equal(8, Amount(EBlockType.Furnace));

			Run(Wait(10f));
			Assert.Equal(9, Amount(EBlockType.Furnace));
		}

		/// <summary>
		/// The furnace is placed first because the coal slab recipe is only active near one (see
		/// ARecipeOfTheFurnaceCanBeCraftedOnlyNearOne).
		/// </summary>
		[Fact]
		public void TheQueueStacksARecipeRunsItsPiecesInTurnAndACancelRefunds()
		{
			NewWorld("Craft");
			Place(EBlockType.Furnace);
			// A second click on the selected recipe adds a piece; the same product stacks in its slot.
			Run("tap", "click ButtonCraftTabBlock", "click ItemFurnace", "click ItemFurnace", "click ButtonCraftItem",
				"click ItemUpSlabOreCoal", "click ButtonCraftItem", "click ItemFurnace", "click ButtonCraftItem");
			// Three furnace pieces at 5 stone each, plus 1 stone for the slab: 30 - 15 - 1 = 14.
			// The "3x" and "1x" below are the stacked furnace slot and the slab's slot.
			Assert.Equal(30 - 3 * 5 - 1, Amount(EBlockType.Stone));
			string lScreen = Run("screen");
			Assert.Contains("3x", lScreen);
			Assert.Contains("1x", lScreen);

			// The second waiting slot holds the slab. Cancelling it refunds its 1 stone (14 + 1 =
			// 15) and removes its "1x".
			Run("click ButtonCraftWaiting2");
			Assert.Equal(15, Amount(EBlockType.Stone));
			Assert.DoesNotContain("1x", Run("screen"));

			Run(Wait(10f));
			// Place used one of the 8 furnaces, leaving 7. One piece arrives within 10 s, and all
			// three within the 20 s after that.
			Assert.Equal(7 + 1, Amount(EBlockType.Furnace));
			Run(Wait(20f));
			Assert.Equal(7 + 3, Amount(EBlockType.Furnace));
			// The cancelled slab never arrives.
			Assert.Equal(0, Amount(EBlockType.UpSlabOreCoal));
		}

		[Fact]
		public void TheSecondOfTheSameNamedPlanksRecipesMakesPlanksFromBigOak()
		{
			NewWorld("Craft");
			game.playerManager.AddItem(EBlockType.BigOak, 1);
			// "ItemPlanksOak 2" clicks the second tile with that name. The tuple checks that the
			// one BigOak was used and that 32 planks came, within 90 frames.
			Run("click ButtonInventory", "click ButtonCraft", "click ButtonCraftTabBlock", "click ItemPlanksOak 2", "click ButtonCraftItem", Wait(3f));
			Assert.Equal((0, 32), (Amount(EBlockType.BigOak), Amount(EBlockType.PlanksOak)));
		}

		[Fact]
		public void ARecipeOfTheFurnaceCanBeCraftedOnlyNearOne()
		{
			NewWorld("Craft");
			Run("click ButtonInventory", "click ButtonCraft", "click ButtonCraftTabBlock");
			// Without a furnace the tile is inactive, and the click run's output reports "Nothing
			// to click".
			Assert.False(Tile<CCraftingItemComponent>("ItemUpSlabOreCoal").IsActive);
			Assert.Contains("Nothing to click", Run("click ItemUpSlabOreCoal", "click ButtonCraftItem"));
			Run("click ButtonBack");

			Place(EBlockType.Furnace);
			Run("click ButtonInventory", "click ButtonCraft");
			Assert.True(Tile<CCraftingItemComponent>("ItemUpSlabOreCoal").IsActive);
			Run("click ItemUpSlabOreCoal", "click ButtonCraftItem", Wait(5f));
			// One craft of this recipe gives 2 slabs within 150 frames.
			Assert.Equal(2, Amount(EBlockType.UpSlabOreCoal));
		}

		[Fact]
		public void ARecipeMadeAFavoriteIsListedInTheFavoriteTabUntilRemoved()
		{
			NewWorld("Craft");
			try
			{
				Run("click ButtonInventory", "click ButtonCraft", "click ButtonCraftTabBlock", "click ItemFenceWood", "click ButtonFavorite",
					"click ButtonCraftTabFavorite");
				Assert.Contains("[ItemFenceWood]", Run("screen"));

				Run("click ItemFenceWood", "click ButtonFavorite");
				Assert.DoesNotContain("[ItemFenceWood]", Run("screen"));
			}
			finally
			{
				// The finally block clears the Fence01 favorite even when an assert fails, so the
				// mark kept in CConfigCrafting does not carry into later tests.
				CConfigCrafting.SetCraftComboFavorite(ECraftingCombo.Fence01, false);
			}
		}
	}
}
