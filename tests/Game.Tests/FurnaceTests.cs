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

		[Fact]
		public void APieceAddedToARunningJobBurnsItsOwnFuelOnce()
		{
			FuseIronWithWood("click ButtonFusionTabResource", "click ItemIron", "click ButtonFuse");

			PlayUntil(() => Amount(EBlockType.Iron) == 2, 25f);
			Assert.Equal(98, Amount(EBlockType.Wood));
		}

		[Fact]
		public void ACancelledJobGetsBackTheFuelOfPiecesAddedToIt()
		{
			FuseIronWithWood("click ButtonFusionTabResource", "click ItemIron", "click ItemIron", "click ButtonFuse");
			Assert.Equal(97, Amount(EBlockType.Wood));

			// The first piece has burned its wood as it started.
			Run("click ButtonFusionWaiting1");
			Assert.Equal(30, Amount(EBlockType.Stone));
			Assert.Equal(99, Amount(EBlockType.Wood));
		}

		[Fact]
		public void AJobMovedUpTheQueueBurnsItsFuel()
		{
			FuseIronWithWood("click ButtonFusionTabResource", "click ItemGold", "click ButtonFuse");

			PlayUntil(() => Amount(EBlockType.Gold) == 1, 20f);
			Assert.Equal(1, Amount(EBlockType.Iron));
			Assert.Equal(100 - 3, Amount(EBlockType.Wood));
		}

		[Fact]
		public void AJobQueuedBehindAMovedOneKeepsItsOwnFuel()
		{
			FuseIronWithWood("click ButtonFusionTabResource", "click ItemGold", "click ItemGold", "click ButtonFuse");
			PlayUntil(() => Amount(EBlockType.Iron) == 1, 15f);

			// Gold moved to the first slot; the iron queued now and cancelled gets back only its own wood.
			Run("click ItemIron", "click ButtonFuse", "click ButtonFusionWaiting2");
			Assert.Equal(100 - 1 - 2 - 2, Amount(EBlockType.Wood));
		}

		[Fact]
		public void ACancelOnTheFuelTabShowsNoMaterialOfTheOtherTab()
		{
			FuseIronWithWood();

			Run("click ButtonFusionWaiting1");
			Assert.DoesNotContain("[ItemDiamond]", Run("screen"));
		}

		[Fact]
		public void ACancelAwayFromTheFurnaceLeavesTheMaterialsUnusable()
		{
			NewWorld("Smelt");
			Place(EBlockType.Furnace);
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lFurnace));
			Run("tap", "click ButtonFusion", "click ItemIron", "click ButtonFusionTabEnergy", "click ItemWood", "click ButtonFuse",
				"click ButtonFusionTabResource", "click ButtonBack");

			game.world.RemoveBlock(lFurnace, ESource.PlayerOrNPC);
			Run("click ButtonInventory", "click ButtonFusion", "click ButtonFusionWaiting1");
			Assert.Equal(30, Amount(EBlockType.Stone));
			Assert.False(Tile<CFusionItemComponent>("ItemIron").IsActive);
		}

		/// <summary>A new world with a furnace in front: one piece of iron is fused with wood, then the further steps run.</summary>
		private void FuseIronWithWood(params string[] pThen)
		{
			NewWorld("Smelt");
			Place(EBlockType.Furnace);
			Run("tap", "click ButtonFusion", "click ItemIron", "click ButtonFusionTabEnergy", "click ItemWood", "click ButtonFuse");
			Run(pThen);
		}
	}
}
