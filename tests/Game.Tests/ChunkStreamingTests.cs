// Job B.8 (helper EDITOR): the world streamed around the player: chunks far behind go, chunks ahead come.
namespace Game.Tests
{
	using System.Collections.Generic;
	using System.Linq;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class ChunkStreamingTests : CDebugConfigTest
	{
		[Fact]
		public void FlyingFarRecyclesTheChunksLeftBehindAndKeepsTheLiveSetBounded()
		{
			// Flying straight up, then level, clears the terrain (at most 64 high) without trees and POIs on the way.
			debug.flyMode = true;
			debug.noGenerateTrees = true;
			debug.noGeneratePOI = true;
			NewWorld("Far");
			Assert.NotNull(game.world.GetChunkByWorldPosition(CPosition3.zero));

			Run("look 0 89", "move 0 1 5", "look 0 0", "move 0 1 10", "frames 60");

			Vector3 lPlayer = game.playerTransform.position;
			CPosition3 lHere = CWorld.GetClosestChunkPosition(lPlayer);
			Assert.True(lPlayer.z > 60f);
			Assert.NotNull(game.world.GetHighestBlock(lHere.x, lHere.z));
			// Chunks are kept up to two columns away (render distance 1, plus one); the rest are recycled.
			Assert.Null(game.world.GetChunkByWorldPosition(CPosition3.zero));
			foreach (CChunk lChunk in game.world.currentChunks.Values)
			{
				Assert.InRange(lChunk.position.z - lHere.z, -20, 20);
				Assert.InRange(lChunk.position.x - lHere.x, -20, 20);
			}
		}

		[Fact]
		public void ChunksRecycledAllAtOnceAreNotRecycledAgainWhenThePlayerMovesOn()
		{
			debug.flyMode = true;
			debug.noGenerateTrees = true;
			debug.noGeneratePOI = true;
			NewWorld("Again");
			game.chunkRecycler.RecycleAllChunks();

			Run("look 0 89", "move 0 1 3", "look 0 0", "move 0 1 5", "frames 60");

			// Each chunk is listed once, under its own position.
			Assert.NotEmpty(game.world.currentChunks);
			foreach (KeyValuePair<CPosition3, CChunk> lPair in game.world.currentChunks)
			{
				Assert.Equal(lPair.Key * 10, lPair.Value.position);
			}
			Assert.Equal(game.world.currentChunks.Count, game.world.currentChunks.Values.Distinct().Count());
		}
	}
}
