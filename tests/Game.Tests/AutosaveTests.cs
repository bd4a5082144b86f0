// Job G.26 (helper TIMEPERSIST): the autosave countdown, stopped while paused, and what it writes.
namespace Game.Tests
{
	using System.IO;
	using UnityEngine;
	using Xunit;

	public class AutosaveTests : CInGameTest
	{
		/// <summary>The scene's autosave period (CMainGameScene), in frames, and a little more.</summary>
		private const int C_PERIOD_FRAMES = 120 * 30 + 60;

		[Fact]
		public void TheAutosaveWaitsOutPausesAndLeavesAWorldThatLoadsAfterTheAppIsKilled()
		{
			NewWorld("Auto");
			string lWorldFile = Path.Combine(Application.persistentDataPath, "Saves", "Auto", "world");

			Run("click ButtonPause", "frames " + C_PERIOD_FRAMES);
			Assert.Equal(0, new FileInfo(lWorldFile).Length);

			// Played on (ad breaks pause it too), it saves.
			Run("click ButtonBackToGame", "move 0 1 1");
			for (int i = 0; i < 2 * C_PERIOD_FRAMES / 300 && new FileInfo(lWorldFile).Length == 0; i++)
			{
				Run("frames 300");
			}
			Assert.NotEqual(0, new FileInfo(lWorldFile).Length);
			Vector3 lPlayer = game.playerTransform.position;

			// Killed without the save of the way out: the autosave is what is left.
			Restart();
			Run("click ButtonLoadGame", "click ButtonLoadWorld_Auto", "frames 30");
			Assert.True(Vector3.Distance(lPlayer, game.playerTransform.position) < 0.01f);
		}
	}
}
