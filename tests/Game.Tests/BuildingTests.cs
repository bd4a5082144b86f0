namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class BuildingTests : CInGameTest
	{
		[Fact]
		public void TappingWithABlockInHandPlacesIt()
		{
			NewWorld("Build");
			// The stone of the start inventory goes into the selected hot bar slot.
			Run("click ButtonInventory", "click ItemStone", "click ButtonBack");
			Assert.Contains("Holding Stone (30)", Run("where"));

			// Where the ground in front is a step up, the block would stand in the player: he turns.
			for (int lYaw = 0; lYaw < 360 && Amount(EBlockType.Stone) == 30; lYaw += 90)
			{
				Run("look " + lYaw + " -50", "tap");
			}

			Assert.Equal(29, Amount(EBlockType.Stone));
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lCell));
			Assert.Equal(EBlockType.Stone, lType);
		}
	}
}
