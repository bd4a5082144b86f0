// Job D.18 (helper ITEMS): smelting in the furnace tab (fusion).
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class FurnaceTests : CItemsTest
	{
		[Fact]
		public void StoneSmeltedWithWoodBurnedNearAFurnaceGivesIronPieceByPiece()
		{
			NewWorld("Smelt");
			Place(EBlockType.Furnace);
			// A tap on the furnace opens the inventory; two clicks on iron make two pieces, wood is the fuel.
			Run("tap", "click ButtonFusion", "click ItemIron", "click ItemIron", "click ButtonFusionTabEnergy", "click ItemWood", "click ButtonFuse");
			Assert.Equal(28, Amount(EBlockType.Stone));
			Assert.Equal(98, Amount(EBlockType.Wood));

			Run(Wait(10f));
			Assert.Equal(1, Amount(EBlockType.Iron));
			Run(Wait(10f));
			Assert.Equal(2, Amount(EBlockType.Iron));
			Assert.Equal(98, Amount(EBlockType.Wood));
		}

		[Fact]
		public void AwayFromAFurnaceNothingCanBeSmelted()
		{
			NewWorld("Smelt");
			Run("click ButtonInventory", "click ButtonFusion");

			Assert.False(Tile<CFusionItemComponent>("ItemIron").IsActive);
			Assert.Contains("Nothing to click", Run("click ItemIron", "click ButtonFusionTabEnergy", "click ItemWood", "click ButtonFuse"));
			Assert.Equal(30, Amount(EBlockType.Stone));
		}

		[Fact]
		public void ACancelledSmeltingReturnsTheMaterialAndTheFuelNotYetBurned()
		{
			NewWorld("Smelt");
			Place(EBlockType.Furnace);
			Run("tap", "click ButtonFusion", "click ItemIron", "click ItemIron", "click ButtonFusionTabEnergy", "click ItemWood", "click ButtonFuse");

			// The first piece has burned its wood as it started.
			Run("click ButtonFusionWaiting1");
			Assert.Equal(30, Amount(EBlockType.Stone));
			Assert.Equal(99, Amount(EBlockType.Wood));
			Run(Wait(10f));
			Assert.Equal(0, Amount(EBlockType.Iron));
		}
	}
}
