// Job D.19 (helper ITEMS): storing items in a placed chest, kept in the world file.
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class ChestTests : CItemsTest
	{
		[Fact]
		public void StoneStoredInAChestIsThereAfterLoadingAndComesBack()
		{
			NewWorld("Chest");
			// A chest as from crafting or a pick-up.
			game.crossMenu.inventoryManager.AddItem(EBlockType.Chest);
			Place(EBlockType.Chest);
			Run("tap");
			Assert.Contains("Menu ChestMenu", Run("where"));
			Assert.DoesNotContain("[ButtonSlot1]", Run("screen"));

			Run("click ItemStone", "click ButtonBack");
			Assert.Equal(0, Amount(EBlockType.Stone));

			Run("click ButtonPause", "click ButtonMainMenu");
			Load("Chest");
			Assert.Equal(0, Amount(EBlockType.Stone));
			Run("tap", "click ItemStone", "click ButtonBack");
			Assert.Equal(30, Amount(EBlockType.Stone));
			Assert.Empty(game.world.currentChest.items);
		}

		[Fact]
		public void TheInventoryShowsItsItemsAgainAfterAChestWasOpened()
		{
			NewWorld("Chest");
			game.crossMenu.inventoryManager.AddItem(EBlockType.Chest);
			Place(EBlockType.Chest);
			Run("click ButtonInventory", "click ButtonBack", "tap", "click ButtonBack");

			// The chest's inventory pane borrowed the tiles; a click in the inventory fills the hot bar, not the chest.
			Run("click ButtonInventory", "click ItemStone", "click ButtonBack");
			Assert.Contains("Holding Stone (30)", Run("where"));
			Assert.Empty(game.world.currentChest.items);
		}
	}
}
