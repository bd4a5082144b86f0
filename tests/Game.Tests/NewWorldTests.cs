namespace Game.Tests
{
	using System.IO;
	using CraftingDead;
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
			// He stands on the top of his column (in a plant on it: that is built over), not in the air and not in the ground.
			CBlock lTop = game.world.GetHighestBlock(Mathf.RoundToInt(lPlayer.x), Mathf.RoundToInt(lPlayer.z));
			Assert.Equal(lTop.globalPosition.y - (CConfigBlocks.GetBlockData(lTop.type).rebuildable ? 0.5f : -0.5f), lPlayer.y, 1);
			Assert.Contains("Day 1", Run("screen"));
			foreach (string lFile in new[] { "ok", "world", "player", "NPC" })
			{
				Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Saves", "Alpha", lFile)), lFile);
			}
		}
	}
}
