// Job E.21 (helper COMBAT): the player takes damage, dies and respawns.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class DamageDeathRespawnTests : CCombatTest
	{
		[Fact]
		public void AZombieBesideThePlayerKillsHimAndHeRespawnsOnTheGround()
		{
			NewWorldOnTheGround("Death");
			EnemyBeside(ENpcType.Zombie);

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
			// No bed: a random column, on its top.
			Vector3 lAt = game.playerTransform.position;
			AssertOnGround(lAt);

			Run("move 0 1 1");
			Assert.NotEqual(lAt, game.playerTransform.position);
		}

		[Fact]
		public void SpikesHurtThePlayerWhoStepsOnThemAndWearOut()
		{
			NewWorldOnTheGround("Spikes");
			game.playerManager.AddItem(EBlockType.WoodSpikes, 1);
			TakeInHand(EBlockType.WoodSpikes);
			CPosition3 lCell = PlaceInFront(out int _);
			CBlock lSpikes = game.world.GetBlock(lCell);
			short lSpikesHealth = lSpikes.health;

			// He drops onto them.
			game.playerTransform.position = new Vector3(lCell.x, lCell.y + 1f, lCell.z);
			Run("frames 15");

			Assert.True(game.playerManager.damageHandler.Health < 100);
			Assert.True(lSpikes.health < lSpikesHealth);
		}

		[Fact]
		public void LoadingFromTheDeathMenuBringsTheSavedPlayerBackAlive()
		{
			NewWorldOnTheGround("Again");
			// A new world is listed once it is saved: on the way out.
			Run("click ButtonPause", "click ButtonMainMenu", "click ButtonLoadGame", "click ButtonLoadWorld_Again", "frames 30");
			EnemyBeside(ENpcType.Zombie);
			PlayUntil(() => game.playerManager.dead, 20f);

			Run("click ButtonLoadGame", "click ButtonLoadWorld_Again", "frames 30");

			string lWhere = Run("where");
			Assert.Contains("Health 100", lWhere);
			Assert.Contains("Menu InGameMenu", lWhere);
		}
	}
}
