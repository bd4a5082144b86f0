// Job D.16 (helper ITEMS): the inventory (cross menu) and the hot bar.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class InventoryTests : CItemsTest
	{
		[Fact]
		public void AnInventoryTileSwapsWithTheSelectedHotBarSlotWhileThePlayerStands()
		{
			NewWorld("Inventory");
			// Slot 2 starts with a stone knife in a new world here.
			Run("click ButtonSlot2");
			Assert.Contains("Holding StoneKnife (1)", Run("where"));

			// With a hot-bar slot selected, clicking a tile swaps them: the stone goes to the hand
			// and the knife into the grid.
			Run("click ButtonInventory", "click ItemStone");
			Assert.Contains("Holding Stone (30)", Run("where"));
			Assert.Contains("[ItemStoneKnife]", Run("screen"));
			Vector3 lStanding = game.playerTransform.position;
			// While the inventory is open, movement is paused, so this move leaves the player
			// where he stood.
			Run("move 0 1 1");
			Assert.Equal(lStanding, game.playerTransform.position);

			Run("click ButtonBack");
			Assert.False(game.firstPersonController.movementPaused);
			// BackpackItems is zero-based: slot 2 is index 1.
			Assert.Equal(EBlockType.Stone, game.bottomBar.BackpackItems[1]);
		}

		[Fact]
		public void AHotBarSlotClickedWhileTheInventoryIsOpenGoesBackIntoIt()
		{
			NewWorld("Inventory");
			// A slot clicked while the inventory is open is emptied back into the grid, so the
			// hand holds nothing.
			Run("click ButtonInventory", "click ButtonSlot2");

			Assert.Equal(EBlockType.None, game.bottomBar.BackpackItems[1]);
			Assert.Contains("[ItemStoneKnife]", Run("screen"));
			Assert.Contains("Holding None", Run("where"));
		}

		[Fact]
		public void AWornPieceThatGainsAnotherStaysOutOfTheBlocksTabWhenWornAgain()
		{
			NewWorld("Inventory");
			game.crossMenu.inventoryManager.AddItem(EBlockType.StoneHelmetBottom);
			Run("click ButtonInventory", "click ButtonArmor", "click ItemAStoneHelmetBottom");
			// The second copy is added after the first is worn; it is the one that must not show
			// among blocks.
			game.crossMenu.inventoryManager.AddItem(EBlockType.StoneHelmetBottom);

			Run("click WornHelmet", "click ItemAStoneHelmetBottom", "click ButtonBlocks");
			Assert.DoesNotContain("[ItemStoneHelmetBottom]", Run("screen"));
		}
	}
}
