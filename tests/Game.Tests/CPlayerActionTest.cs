// Set-up shared by the tests of the player's hand (helper MINEBUILD): a creative world, taking an item into the hand, placing it in front.
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public abstract class CPlayerActionTest : CInGameTest
	{
		/// <summary>Boots, sets the smallest render distance and starts a new creative world.</summary>
		protected void NewCreativeWorld(string pName)
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance 1", "key Escape",
				"click ButtonNewGame", "type InputWorldName " + pName, "toggle ToggleCreative on", "click ButtonStart", "frames 30");
		}

		/// <summary>Moves the item from the inventory into the selected hot bar slot.</summary>
		protected void TakeInHand(EBlockType pType)
		{
			Run("click ButtonInventory", "click Item" + pType, "click ButtonBack");
			Assert.Equal(pType, game.handPicker.HandedBlock);
		}

		/// <summary>Taps on the ground made level in front (AimAtGroundAhead); returns the cell of the placed block or object.</summary>
		protected CPosition3 PlaceInFront(out int pYaw)
		{
			return PlaceInFront(0, out pYaw);
		}

		/// <summary>As PlaceInFront(out int), towards pFromYaw (away from an object placed before, which a tap would open).</summary>
		protected CPosition3 PlaceInFront(int pFromYaw, out int pYaw)
		{
			pYaw = pFromYaw;
			EBlockType lHeld = game.handPicker.HandedBlock;
			CPosition3 lCell = AimAtGroundAhead(pYaw);
			Run("tap");
			Assert.Equal(lHeld, game.world.GetBlock(lCell)?.type);
			return lCell;
		}
	}
}
