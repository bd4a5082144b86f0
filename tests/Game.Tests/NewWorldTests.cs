namespace Game.Tests
{
	using System.IO;
	using UnityEngine;
	using Xunit;

	public class NewWorldTests : CInGameTest
	{
		[Fact]
		public void NewWorldGeneratesTerrainAroundThePlayerAndItsSaveFolder()
		{
			NewWorld("Alpha");

			Vector3 lPlayer = game.playerTransform.position;
			for (int x = -10; x <= 10; x += 10)
			{
				for (int z = -10; z <= 10; z += 10)
				{
					Assert.NotNull(game.world.GetHighestBlock(x, z));
				}
			}
			// He stands on the top of his column, not in the air and not in the ground.
			Assert.Equal(game.world.GetHighestBlockHeight(Mathf.RoundToInt(lPlayer.x), Mathf.RoundToInt(lPlayer.z)) + 0.5f, lPlayer.y, 1);
			Assert.Contains("Day 1", Run("screen"));
			foreach (string lFile in new[] { "ok", "world", "player", "NPC" })
			{
				Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Saves", "Alpha", lFile)), lFile);
			}
		}
	}
}
