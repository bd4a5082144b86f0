/*
 * Leaves a world through the pause menu to the main menu, loads it back from the list, and checks
 * that the player's position comes back within 0.01 and the aimed block keeps its cell and type.
 */
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class SaveLoadTests : CInGameTest
	{
		[Fact]
		public void AWorldLeftToTheMainMenuLoadsWithItsChanges()
		{
			NewWorld("Keep");
			Run("look 0 -90", "hold 10");
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lCell));
			Vector3 lPlayer = game.playerTransform.position;

			Run("click ButtonPause", "click ButtonMainMenu");
			Assert.Contains("[ButtonLoadWorld_Keep]", Run("click ButtonLoadGame", "screen"));
			Run("click ButtonLoadWorld_Keep");
			WaitLoaded();

			Assert.True(Vector3.Distance(lPlayer, game.playerTransform.position) < 0.01f);
			Assert.True(LookedAt(out EBlockType lTypeAfter, out CPosition3 lCellAfter));
			Assert.Equal(lCell, lCellAfter);
			Assert.Equal(lType, lTypeAfter);
		}
	}
}
