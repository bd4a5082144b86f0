// Job B.7 (helper EDITOR): terrain by biome; the debug configuration forces one.
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class BiomeTests : CDebugConfigTest
	{
		[Fact]
		public void AForcedBiomeMakesTheGroundOfThatBiome()
		{
			debug.biome = new CConfigDebug.BiomeSettings { enabled = true, type = EBiomeType.Tundra };
			NewWorld("Frost");

			int lSnow = 0;
			foreach (CChunk lChunk in game.world.currentChunks.Values)
			{
				// Only the chunks at height 0 are checked for the forced biome.
				if (lChunk.position.y == 0)
				{
					Assert.Equal(EBiomeType.Tundra, lChunk.biomeType);
				}
			}
			// None of the top blocks of the 21 columns from x −10 to 10 at z 0 may be grass, and
			// at least one must be snow.
			for (int x = -10; x <= 10; x++)
			{
				CBlock lTop = game.world.GetHighestBlock(x, 0);
				Assert.NotEqual(EBlockType.Grass, lTop.type);
				lSnow += lTop.type == EBlockType.SnowGround || lTop.type == EBlockType.Snow ? 1 : 0;
			}
			Assert.True(lSnow > 0);
		}
	}
}
