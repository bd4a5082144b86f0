// Breaking blocks (helper MINEBUILD), beside MiningTests: the block just built, spikes, and a multi-cell object hit with a tool.
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class BreakBlockTests : CPlayerActionTest
	{
		[Fact]
		public void TheBlockJustBuiltBreaksAtOnceAndSpikesGiveNothingBack()
		{
			NewWorld("Instant");
			TakeInHand(EBlockType.Stone);
			CPosition3 lStone = PlaceInFront(out int _);
			Assert.Equal(29, Amount(EBlockType.Stone));

			// Stone takes several hits; within 5 s of building it goes at the first.
			Run("hold 1");
			Assert.Null(game.world.GetBlock(lStone));
			Assert.Equal(30, Amount(EBlockType.Stone));

			game.playerManager.AddItem(EBlockType.WoodSpikes, 2);
			TakeInHand(EBlockType.WoodSpikes);
			CPosition3 lSpikes = PlaceInFront(out int _);
			Run("hold 1");
			Assert.Null(game.world.GetBlock(lSpikes));
			Assert.Equal(1, Amount(EBlockType.WoodSpikes));
		}

		[Fact]
		public void APickaxeOnTheTopOfADoorBreaksTheWholeDoor()
		{
			NewWorld("Door");
			game.playerManager.AddItem(EBlockType.DoorWood, 1);
			TakeInHand(EBlockType.DoorWood);
			CPosition3 lDoor = PlaceInFront(out int _);
			TakeInHand(EBlockType.StonePickAxe);
			Run("frames 180");
			LookAt(lDoor + CPosition3.up);
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lTop));
			Assert.Equal(EBlockType.Placeholder, lType);

			Run("hold 15");

			Assert.Null(game.world.GetBlock(lTop));
			Assert.Null(game.world.GetBlock(lDoor));
			Assert.False(game.world.doorStateMap.ContainsKey(lDoor));
			Assert.Equal(1, Amount(EBlockType.DoorWood));
		}
	}
}
