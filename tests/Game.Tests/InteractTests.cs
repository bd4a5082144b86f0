// Tapping doors, chests and the furnace (helper MINEBUILD).
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	/// <summary>
	/// The upper cell answers the tap, so a test aiming only at the lower cell would not open the
	/// door.
	/// </summary>
	public class InteractTests : CPlayerActionTest
	{
		[Fact]
		public void TappingADoorOpensItAndTheWorldKeepsItOpen()
		{
			NewCreativeWorld("Doors");
			Run("click ButtonSlot6");
			// PlaceInFront returns the cell it filled with what slot 6 put in hand, which the
			// reload below checks is an iron door.
			CPosition3 lDoor = PlaceInFront(out int _);
			Assert.False(game.world.IsDoorOpen(lDoor));

			// The upper cell answers for the door.
			LookAt(lDoor + CPosition3.up);
			Run("tap");
			Assert.True(game.world.IsDoorOpen(lDoor));

			// Going to the main menu and loading again checks that the open state is stored with
			// the world.
			Run("click ButtonPause", "click ButtonMainMenu");
			Load("Doors");
			Assert.Equal(EBlockType.DoorIron, game.world.GetBlock(lDoor).type);
			Assert.True(game.world.IsDoorOpen(lDoor));
		}

		[Fact]
		public void TappingAChestOpensItsMenuAndTappingAFurnaceOpensCrafting()
		{
			NewWorld("Menus");
			game.playerManager.AddItem(EBlockType.Chest, 1);
			TakeInHand(EBlockType.Chest);
			// lYaw keeps the chest's facing so the furnace goes at a right angle to it, in another
			// cell.
			CPosition3 lChest = PlaceInFront(out int lYaw);

			Assert.Contains("Menu ChestMenu", Run("tap", "where"));
			Assert.NotNull(game.world.currentChest);
			Assert.Same(game.world.GetChest(lChest), game.world.currentChest);

			Run("click ButtonBack");
			TakeInHand(EBlockType.Furnace);
			LookAt(PlaceInFront(lYaw + 90, out int _));

			Assert.Contains("Menu CrossMenu", Run("tap", "where"));
			Assert.True(game.crossMenu.GetCraftManager().IsNearFurnace);
			Assert.Contains("[ButtonCraftItem]", Run("screen"));
		}
	}
}
