// Job 34: sound and music. Every sound the code plays has its clip, the music follows the day and the buttons click.
namespace Game.Tests
{
	using System;
	using System.IO;
	using System.Reflection;
	using CraftingDead;
	using SolvoTix;
	using SolvoTix.Audio;
	using UnityEngine;
	using Xunit;

	public class SoundTests : CCombatTest
	{
		[Fact]
		public void TheSoundsOfAFightAreFoundAndTheNightMusicStartsAtDusk()
		{
			TextWriter lStdout = Console.Out;
			StringWriter lLog = new StringWriter();
			Console.SetOut(lLog);
			try
			{
				NewWorldOnTheGround("Sounds");
				Assert.Equal("Day", Source("musicSource").clip.name);
				// The knife hits a cow; spikes hurt the player.
				Run("click ButtonSlot2");
				CNpcBase lCow = SpawnNear(ENpcType.Cow, 2f, true);
				Hit(lCow);
				Assert.True(lCow.damageHandler.Health < 20);
				CPosition3 lSpikes = SpikesInFront();
				game.playerTransform.position = new Vector3(lSpikes.x, lSpikes.y + 1f, lSpikes.z);
				PlayUntil(() => game.playerManager.damageHandler.Health < 100, 2f);
				// The clock as at 20:59 of day 1.
				CDayController lDay = game.dayController;
				lDay.Init(lDay.totalSeconds * 21f / 24f - 0.001f, true, 1);
				Run("frames 5");
				Assert.Equal("Night", Source("musicSource").clip.name);
			}
			finally
			{
				Console.SetOut(lStdout);
			}
			Assert.DoesNotContain("not found", lLog.ToString());
		}

		[Fact]
		public void AButtonClickPlaysTheClickSound()
		{
			host.Boot();
			Assert.False(Source("interfaceSource").isPlaying);
			Run("click ButtonOptions");
			Assert.True(Source("interfaceSource").isPlaying);
		}

		/// <summary>One of the sound manager's own sources.</summary>
		private static AudioSource Source(string pField)
		{
			return (AudioSource)typeof(CSoundManagerBase).GetField(pField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CSingleton<CCraftingDead>.Instance.soundManager);
		}
	}
}
