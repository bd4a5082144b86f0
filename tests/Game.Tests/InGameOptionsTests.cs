// Job H.31 (helper MENUSADS): the options changed in game reach the world and the controls at once.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class InGameOptionsTests : CInGameTest
	{
		[Fact]
		public void ALongerRenderDistanceBringsFartherTerrainAndTheSensitivityReachesTheControls()
		{
			// No tree at the edge reaches into the columns not made yet.
			debug.noGenerateTrees = true;
			NewWorld("Far");
			Vector3 lPlayer = game.playerTransform.position;
			int x = Mathf.RoundToInt(lPlayer.x) + 20;
			int z = Mathf.RoundToInt(lPlayer.z);
			Assert.Null(game.world.GetHighestBlock(x, z));

			Run("click ButtonPause", "click ButtonOptions", "slide SliderRenderDistance 2", "slide SliderSensitivity 80", "click ButtonBack", "click ButtonBackToGame");
			PlayUntil(() => game.world.GetHighestBlock(x, z) != null, 10f);
			Assert.Equal(80f, game.firstPersonController.sensitivity);
			Assert.Equal(20f, CCraftingDead.Instance.settings.RenderDistance);
		}
	}
}
