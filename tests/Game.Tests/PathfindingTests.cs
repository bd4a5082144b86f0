// Job J.45 (helper EDITOR): the A* console test run in a live world through the host.
namespace Game.Tests
{
	using System.Linq;
	using CraftingDead;
	using Xunit;

	public class PathfindingTests : CDebugConfigTest
	{
		[Fact]
		public void TheSearchCrossesTheSandMapsOpenSideDiagonallyAndFindsNoWayInsideIt()
		{
			Play(CCraftingDead.mainCSGameSceneName);

			// Floor at z 32 (the map's last sand layer), head room at z 33: every cell is open.
			string[] lGrid = Run("astar 33 1").Split('\n').Skip(1).Take(10).ToArray();
			for (int i = 0; i < 10; i++)
			{
				Assert.Equal(string.Concat(Enumerable.Range(0, 10).Select(x => x == i ? "S " : ". ")), lGrid[i].TrimEnd('\r'));
			}
			// Inside the sand there is no head room: every cell is blocked and nothing is found.
			string lBlocked = Run("astar 5 1");
			Assert.DoesNotContain("S", lBlocked.Replace("Starting", string.Empty));
			Assert.Equal(100, lBlocked.Count(c => c == 'X'));
		}
	}
}
