// Placing and rotating (helper MINEBUILD): rotation modes, multi-cell objects, where nothing is built, building over a plant.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	/// <summary>
	/// Each test starts a new world and drives it through console commands, then reads the world,
	/// the placed blocks and the hot bar counts to check the result.
	/// </summary>
	public class PlaceBlockTests : CPlayerActionTest
	{
		[Fact]
		public void RotatingBackWrapsToTheLastModeForBlocksAndForObjects()
		{
			// A single left rotation from the starting mode must wrap to the last mode; the
			// expected values pin that last mode for a block and for an object.
			NewWorld("Rotate");
			TakeInHand(EBlockType.Stone);
			Run("click ButtonRotateLeft");
			CBlock lStone = game.world.GetBlock(PlaceInFront(out int _));
			Assert.Equal(EDirection.Up, lStone.directions.blockDirection);
			Assert.Equal(ERotation.R180, lStone.directions.blockRotationX);
			Assert.Equal(ERotation.R270, lStone.directions.blockRotationZ);

			// The door is added to the inventory first so that it can be taken in hand.
			game.playerManager.AddItem(EBlockType.DoorWood, 1);
			TakeInHand(EBlockType.DoorWood);
			Run("click ButtonRotateLeft");
			CBlock lDoor = game.world.GetBlock(PlaceInFront(out int _));
			Assert.Equal(EDirection.Left, lDoor.directions.textureDirection);
			Assert.Equal(ERotation.R0, lDoor.directions.blockRotationX);
		}

		[Fact]
		public void ADoorGetsItsUpperCellAndADoorAndABedAreRegistered()
		{
			NewWorld("Objects");
			game.playerManager.AddItem(EBlockType.DoorWood, 1);
			game.playerManager.AddItem(EBlockType.BedWood, 1);
			TakeInHand(EBlockType.DoorWood);
			CPosition3 lDoor = PlaceInFront(out int _);
			// A door fills two cells: the one above it holds a Placeholder whose parentBlock
			// points back to the door's cell.
			CBlock lTop = game.world.GetBlock(lDoor + CPosition3.up);
			Assert.Equal(EBlockType.Placeholder, lTop.type);
			Assert.Equal(lDoor, lTop.parentBlock.globalPosition);
			// A newly placed door is registered in doorStateMap with the value false.
			Assert.False(game.world.doorStateMap[lDoor]);
			// The one door that was added is used up by the placement, so none is left.
			Assert.Equal(0, Amount(EBlockType.DoorWood));

			TakeInHand(EBlockType.BedWood);
			CPosition3 lBed = PlaceInFront(out int _);
			Assert.Contains(lBed, game.world.bedPositions);
			Assert.Equal(0, Amount(EBlockType.BedWood));
		}

		[Fact]
		public void NothingIsBuiltInThePlayersOwnCell()
		{
			NewWorld("Self");
			TakeInHand(EBlockType.Stone);
			// The cell under the feet is one unit below the player, rounded on each axis, so (3.4,
			// 33.0, 7.6) gives the cell (3, 32, 8).
			Vector3 lFeet = game.playerTransform.position + Vector3.down;
			CPosition3 lGround = new CPosition3(Mathf.RoundToInt(lFeet.x), Mathf.RoundToInt(lFeet.y), Mathf.RoundToInt(lFeet.z));
			// No plant in his cell: a plant is built over.
			game.world.RemoveBlock(lGround + CPosition3.up, ESource.PlayerOrNPC);
			LookAt(lGround);
			Assert.True(LookedAt(out EBlockType _, out CPosition3 lAimed));
			Assert.Equal(lGround, lAimed);

			// The ground is aimed at, so a block built there would go into the player's own cell
			// above it.
			Run("tap");

			Assert.Null(game.world.GetBlock(lGround + CPosition3.up));
			// The count stays at 30, the stone the world gives, so no stone was spent.
			Assert.Equal(30, Amount(EBlockType.Stone));
		}

		[Fact]
		public void ABlockBuiltOnAPlantTakesThePlantsCell()
		{
			NewWorld("Plant");
			game.playerManager.AddItem(EBlockType.Plant1, 1);
			TakeInHand(EBlockType.Plant1);
			CPosition3 lPlant = PlaceInFront(out int _);
			TakeInHand(EBlockType.Stone);

			Run("tap");

			// The stone replaces the plant in its cell rather than going above it, and one stone
			// is spent, taking the count from 30 to 29.
			Assert.Equal(EBlockType.Stone, game.world.GetBlock(lPlant).type);
			Assert.Null(game.world.GetBlock(lPlant + CPosition3.up));
			Assert.Equal(29, Amount(EBlockType.Stone));
		}
	}
}
