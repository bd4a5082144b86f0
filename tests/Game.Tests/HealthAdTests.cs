// Job I.37 (helper MENUSADS): 50 health for watching a rewarded video.
namespace Game.Tests
{
	using System;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	/// <summary>No enemies: only a test's own hits hurt the player.</summary>
	public class HealthAdTests : CInGameTest
	{
		public HealthAdTests()
		{
			debug.noGenerateEnemies = true;
		}

		[Fact]
		public void AHurtPlayerGetsFiftyHealthForAVideoAndTheButtonGoesAtFullHealth()
		{
			NewWorld("Hurt");
			// At full health the video button is not shown.
			Assert.DoesNotContain("[ButtonHealthAd]", Run("screen"));
			Hit(30);
			Assert.Contains("[ButtonHealthAd]", Run("screen"));

			Run("click ButtonHealthAd");
			// A video adds 50 health, with health capped at 100: 70 + 50 gives 100.
			Assert.Equal(100, game.playerManager.damageHandler.Health);
			Assert.DoesNotContain("[ButtonHealthAd]", Run("screen"));
		}

		[Fact]
		public void AfterAVideoTheButtonWaitsTwentySecondsAlsoWhenHeIsHurtAgainAfterItHealedHim()
		{
			NewWorld("Hurt");
			Hit(80);
			Run("click ButtonHealthAd");
			// 100 - 80 = 20, and the video adds 50, giving 70.
			Assert.Equal(70, game.playerManager.damageHandler.Health);
			// Right after a video the button cannot be clicked, though health is still below full.
			Assert.Contains("Nothing to click named 'ButtonHealthAd'", Run("click ButtonHealthAd"));
			Run("frames 600", "click ButtonHealthAd");
			Assert.Equal(100, game.playerManager.damageHandler.Health);

			Hit(30);
			// After a hit the button is shown again, but the wait is still running, so a click
			// finds nothing.
			string lSeen = Run("screen", "click ButtonHealthAd");
			Assert.Contains("[ButtonHealthAd]", lSeen);
			Assert.Contains("Nothing to click named 'ButtonHealthAd'", lSeen);
			Run("frames 600", "click ButtonHealthAd");
			Assert.Equal(100, game.playerManager.damageHandler.Health);
		}

		[Fact]
		public void WithAdsTurnedOffTheVideoGivesNothing()
		{
			// A stored promo response with ads disabled, stamped with the current time, is read
			// when the world starts.
			PlayerPrefs.SetString("CPromoManager.response", "<xml><list/><settings>{\"adsEnabled\":false}</settings></xml>");
			PlayerPrefs.SetString("CPromoManager.hitTime", DateTime.UtcNow.Ticks.ToString());
			NewWorld("Hurt");
			Hit(30);
			Run("click ButtonHealthAd");
			Assert.Equal(70, game.playerManager.damageHandler.Health);
		}

		/// <summary>An attacker's hit, as an NPC's attack deals it.</summary>
		private void Hit(int pDamage)
		{
			GameObject lAttacker = new GameObject("Attacker");
			// The attacker stands one unit in front of the player and is given as the hit's
			// source.
			lAttacker.transform.position = game.playerTransform.position + Vector3.forward;
			game.playerManager.GetDamage(new DamageInfo(pDamage, EWeaponType.Hand, 0f, new DamageSource(lAttacker.transform, null)));
			// One frame lets the HUD show the health change.
			Run("frames 1");
		}
	}
}
