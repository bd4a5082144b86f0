// Job F.24 (helper TIMEPERSIST): the day/night cycle, its clock, environment and the time kept in the world file.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class DayNightTests : CDebugConfigTest
	{
		/// <summary>The game's own debug switch for a 10 s day (about 7 s of night), so a whole day fits a short test.</summary>
		[Fact]
		public void NightFallsAt21AndIsKeptByTheSaveUntilTheMorningOfDay2()
		{
			debug.dayNight = new CConfigDebug.DayNight(true) { quickDay = true };
			// The night's enemies may not end the test early.
			debug.immortality = true;
			NewWorld("Clock");
			Assert.Contains("Day 1", Run("screen"));

			PlayUntil(() => game.dayController.isNight, 20f);
			string lScreen = Run("screen");
			Assert.Contains("21:", lScreen);
			Assert.Contains("Night 1", lScreen);
			Assert.Contains("The night begins", lScreen);
			Assert.True(RenderSettings.fogColor.b < 0.1f);
			Assert.Equal(0f, game.dayController.sun.GetComponent<Light>().intensity);

			// The world file keeps the time: the loaded world goes on at night.
			float lSeconds = game.dayController.seconds;
			Run("click ButtonPause", "click ButtonMainMenu", "click ButtonLoadGame", "click ButtonLoadWorld_Clock", "frames 5");
			Assert.True(game.dayController.isNight);
			Assert.InRange(game.dayController.seconds, lSeconds, lSeconds + 5f);
			Assert.Contains("Night 1", Run("screen"));

			// The night goes past midnight; the morning is day 2.
			PlayUntil(() => game.dayController.isDay, 20f);
			Assert.Contains("Day 2", Run("screen"));
			Assert.Equal(2, game.dayController.dayCount);
			Assert.True(RenderSettings.fogColor.b > 0.5f);
		}

	}
}
