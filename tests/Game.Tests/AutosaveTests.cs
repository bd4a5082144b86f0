// Job G.26 (helper TIMEPERSIST): the autosave countdown, stopped while paused, and what it writes.
namespace Game.Tests
{
	using System.IO;
	using UnityEngine;
	using Xunit;

	public class AutosaveTests : CPlayerActionTest
	{
		/// <summary>The scene's autosave period (CMainGameScene), in frames, and a little more.</summary>
		private const int C_PERIOD_FRAMES = 120 * 30 + 60;

		[Fact]
		public void TheAutosaveWaitsOutPausesAndLeavesAWorldThatLoadsAfterTheAppIsKilled()
		{
			// Creative: no enemies push the player about.
			NewCreativeWorld("Auto");
			// The NPC file is the last of the three the autosave writes; the new world's own save wrote it first.
			string lNpcFile = Path.Combine(Application.persistentDataPath, "Saves", "Auto", "NPC");
			System.DateTime lWritten = File.GetLastWriteTimeUtc(lNpcFile);

			Run("click ButtonPause", "frames " + C_PERIOD_FRAMES);
			Assert.Equal(lWritten, File.GetLastWriteTimeUtc(lNpcFile));

			// Played on (ad breaks pause it too), it saves.
			Run("click ButtonBackToGame", "move 0 1 1");
			for (int i = 0; i < 2 * C_PERIOD_FRAMES / 30 && File.GetLastWriteTimeUtc(lNpcFile) == lWritten; i++)
			{
				Run("frames 30");
			}
			Assert.NotEqual(lWritten, File.GetLastWriteTimeUtc(lNpcFile));
			Vector3 lPlayer = game.playerTransform.position;

			// Killed without the save of the way out: the autosave is what is left.
			Restart();
			Load("Auto");
			Assert.True(Vector3.Distance(lPlayer, game.playerTransform.position) < 0.01f);
		}
	}
}
