// Falling out of the world (helper MINEBUILD): back onto the ground, or a respawn where there is none.
namespace Game.Tests
{
	using System.Linq;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class FallOutOfWorldTests : CPlayerActionTest
	{
		[Fact]
		public void APlayerBelowTheWorldIsPutBackOnTheGround()
		{
			NewWorld("Below");
			Vector3 lStand = game.playerTransform.position;
			int lX = Mathf.RoundToInt(lStand.x);
			int lZ = Mathf.RoundToInt(lStand.z);

			game.playerTransform.position = new Vector3(lX, -3f, lZ);
			Run("frames 1");

			Assert.Equal(game.world.GetHighestBlockHeight(lX, lZ) + 0.5f, game.playerTransform.position.y, 1);
		}

		[Fact]
		public void APlayerBelowTheWorldWhereNoGroundIsLoadedRespawnsAtHisBed()
		{
			NewWorld("NoGround");
			game.playerManager.AddItem(EBlockType.BedWood, 1);
			TakeInHand(EBlockType.BedWood);
			CPosition3 lBed = PlaceInFront(out int _);

			game.playerTransform.position = new Vector3(500f, -3f, 500f);
			Run("frames 5");

			Vector3 lPlayer = game.playerTransform.position;
			Assert.Equal(lBed.x, lPlayer.x);
			Assert.Equal(lBed.z, lPlayer.z);
			Assert.InRange(lPlayer.y, lBed.y, lBed.y + 1.5f);
		}

		/// <summary>The game logs the respawn as an error.</summary>
		protected override string Unexpected(string pErrors)
		{
			return string.Join("\n", base.Unexpected(pErrors).Split('\n').Where(pLine => !pLine.StartsWith("Error: Player is under world, can not fix his position")));
		}
	}
}
