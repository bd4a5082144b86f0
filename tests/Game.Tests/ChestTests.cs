// Job D.19 (helper ITEMS): storing items in a placed chest, kept in the world file.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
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

		[Fact]
		public void ThePlayerStandsWhileTheChestIsOpenAndWalksAgainAfterIt()
		{
			NewWorld("Chest");
			game.crossMenu.inventoryManager.AddItem(EBlockType.Chest);
			Place(EBlockType.Chest);
			Run("tap");
			Vector3 lStanding = game.playerTransform.position;
			Run("move 0 -1 1");
			Assert.Equal(lStanding, game.playerTransform.position);

			Run("click ButtonBack");
			Assert.False(game.firstPersonController.movementPaused);
		}
	}
}
