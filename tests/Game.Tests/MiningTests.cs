/*
 * Mines the block under the player's feet by holding on it, then checks that the cell no longer
 * holds that type and that the inventory has more of it.
 */
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class MiningTests : CInGameTest
	{
		[Fact]
		public void HoldingOnABlockRemovesItAndAddsItToTheInventory()
		{
			NewWorld("Mine");
			Run("look 0 -90");
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lCell));
			int lBefore = Amount(lType);

			Run("hold 10");

			CBlock lLeft = game.world.GetBlock(lCell);
			Assert.True(lLeft == null || lLeft.type != lType);
			Assert.True(Amount(lType) > lBefore);
		}
	}
}
