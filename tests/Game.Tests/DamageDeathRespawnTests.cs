// Job E.21 (helper COMBAT): the player takes damage, dies and respawns.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	/// <summary>No enemies but the zombie that a test makes.</summary>
	public class DamageDeathRespawnTests : CCombatTest
	{
		public DamageDeathRespawnTests()
		{
			debug.noGenerateEnemies = true;
		}

		[Fact]
		public void AZombieBesideThePlayerKillsHimAndHeRespawnsOnTheGround()
		{
			NewWorldOnTheGround("Death");
			Run("click ButtonSlot2");
			ZombieInReach();

			PlayUntil(() => game.playerManager.damageHandler.Health < 100, 5f);
			Assert.Equal(90, game.playerManager.damageHandler.Health);
			PlayUntil(() => game.playerManager.dead, 15f);
			string lWhere = Run("where");
			Assert.Contains("Health 0", lWhere);
			Assert.Contains("Menu DeathMenu", lWhere);

			Run("click ButtonRespawn");
			lWhere = Run("where");
			Assert.Contains("Health 100, armor 0", lWhere);
			Assert.Contains("Menu InGameMenu", lWhere);
			Assert.Contains("Holding StoneKnife", lWhere);
			// No bed: a random column, on its top.
			Vector3 lAt = Landed();
			AssertOnGround(lAt);

			Run("move 0 1 1");
			Assert.NotEqual(lAt, game.playerTransform.position);
		}

		[Fact]
		public void SpikesHurtThePlayerWhoStepsOnThemAndWearOut()
		{
			NewWorldOnTheGround("Spikes");
			CPosition3 lCell = SpikesInFront();
			CBlock lSpikes = game.world.GetBlock(lCell);
			short lSpikesHealth = lSpikes.health;

			// He drops onto them.
			game.playerTransform.position = new Vector3(lCell.x, lCell.y + 1f, lCell.z);
			PlayUntil(() => game.playerManager.damageHandler.Health < 100, 2f);

			Assert.True(lSpikes.health < lSpikesHealth);
		}

		[Fact]
		public void LoadingFromTheDeathMenuBringsTheSavedPlayerBackAlive()
		{
			NewWorldOnTheGround("Again");
			// A new world is listed once it is saved: on the way out.
			Run("click ButtonPause", "click ButtonMainMenu");
			Load("Again");
			KilledByAZombie();

			Load("Again");

			string lWhere = Run("where");
			Assert.Contains("Health 100", lWhere);
			Assert.Contains("Menu InGameMenu", lWhere);
		}

		[Fact]
		public void AWorldLeftFromTheDeathMenuLoadsIntoItAndHeRespawns()
		{
			NewWorldOnTheGround("Dead");
			KilledByAZombie();

			Run("click ButtonMainMenu");
			Load("Dead");
			string lWhere = Run("where");
			Assert.Contains("Health 0", lWhere);
			Assert.Contains("Menu DeathMenu", lWhere);

			Run("click ButtonRespawn");
			Vector3 lAt = Landed();
			lWhere = Run("where", "move 0 1 1");
			Assert.Contains("Health 100", lWhere);
			Assert.Contains("Menu InGameMenu", lWhere);
			Assert.NotEqual(lAt, game.playerTransform.position);
		}

		/// <summary>A zombie beside the player on his ground, facing him: within its damage range, where it attacks at once.</summary>
		private void ZombieInReach()
		{
			CNpcBase lZombie = SpawnNear(ENpcType.Zombie, 1f, true);
			lZombie.SetLookingDirection(game.playerTransform.position);
		}

		private void KilledByAZombie()
		{
			ZombieInReach();
			PlayUntil(() => game.playerManager.dead, 20f);
		}
	}
}
