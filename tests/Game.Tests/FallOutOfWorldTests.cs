// Falling out of the world (helper MINEBUILD): back onto the ground, or a respawn where there is none.
namespace Game.Tests
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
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

		[Fact]
		public void APlayerJustPastTheSandMapsEdgeIsRescuedAndDoesNotFallAgain()
		{
			host.Boot(CCraftingDead.mainCSGameSceneName);
			WaitLoaded();
			// The sand map's top blocks are at x -32..32, y 31: x 32.9 is over the empty column 33.
			game.playerTransform.position = new Vector3(32.9f, 31.5f, 0f);

			PlayUntil(() => OnTheMap(game.playerTransform.position), 5f);
			Vector3 lRescued = game.playerTransform.position;
			Run("frames 60");
			Vector3 lPlayer = game.playerTransform.position;
			Assert.True(OnTheMap(lPlayer));
			Assert.Equal(lRescued.x, lPlayer.x);
			Assert.Equal(lRescued.z, lPlayer.z);
		}

		[Fact]
		public async Task APlayerFallingFromAPoiLevelMinedBareRespawnsWhereHeFellAndTheGameGoesOn()
		{
			debug.gameMode = CCraftingDead.EGameMode.EditorPoi;
			host.Boot(CCraftingDead.mainGameSceneName);
			WaitLoaded();
			Vector3 lStart = game.playerTransform.position;
			foreach (CChunk lChunk in game.world.currentChunks.Values)
			{
				foreach (CPosition3 lCell in lChunk.currentBlocks.Keys.ToList())
				{
					game.world.RemoveBlock(lChunk.position + lCell, ESource.PlayerOrNPC);
				}
			}

			// No ground anywhere to respawn on: the frames still run (a hang would stop them).
			Task lFrames = Task.Run(() => Run("frames 30"));
			Assert.Same(lFrames, await Task.WhenAny(lFrames, Task.Delay(TimeSpan.FromMinutes(2))));
			Assert.Equal((float)Math.Round(lStart.x), game.playerTransform.position.x);
			Assert.Equal((float)Math.Round(lStart.z), game.playerTransform.position.z);
		}

		/// <summary>Standing on the sand map's top.</summary>
		private static bool OnTheMap(Vector3 pFeet)
		{
			return System.Math.Abs(pFeet.x) < 32.5f && System.Math.Abs(pFeet.z) < 32.5f && System.Math.Abs(pFeet.y - 31.5f) < 0.1f;
		}

		/// <summary>The game logs the respawn as an error.</summary>
		protected override string Unexpected(string pErrors)
		{
			return string.Join("\n", base.Unexpected(pErrors).Split('\n').Where(pLine => !pLine.StartsWith("Error: Player is under world, can not fix his position")));
		}
	}
}
