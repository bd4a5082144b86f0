// Job E.22 (helper COMBAT): fighting NPCs, with the player's weapons and with theirs.
namespace Game.Tests
{
	using System.Linq;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	/// <summary>No NPCs but those a test makes: another one in the way would take a hit, an arrow or a bump.</summary>
	public class FightNpcTests : CCombatTest
	{
		public FightNpcTests()
		{
			debug.noGenerateEnemies = true;
		}

		[Fact]
		public void TheKnifeKillsAnAttackingZombieWhoseLootGoesToTheInventory()
		{
			NewWorldOnTheGround("Fight");
			Run("click ButtonSlot2");
			Assert.Contains("Holding StoneKnife", Run("where"));
			CNpcBase lZombie = EnemyBeside(ENpcType.Zombie);
			int lHeart = Amount(EBlockType.HalfHeart), lRock = Amount(EBlockType.LittleRock);

			for (int i = 0; i < 10 && lZombie.alive; i++)
			{
				Face(lZombie);
				Run("hold 1");
			}

			Assert.True(lZombie.dead);
			Assert.True(game.playerManager.alive);
			// An enemy's drops, shown by the item toast.
			Assert.Equal(lHeart + 1, Amount(EBlockType.HalfHeart));
			Assert.Equal(lRock + 1, Amount(EBlockType.LittleRock));
			Assert.Contains("+1", Run("screen"));
			// It fades out and goes back to the pool.
			PlayUntil(() => !game.npcManager.GetNpcsByType<CNpcBase>(false).Contains(lZombie), 6f);
			Assert.False(lZombie.gameObject.activeSelf);
		}

		[Fact]
		public void AHitAnimalRunsForFiveSecondsAndThenStands()
		{
			// It runs some 15 m: two chunks of ground around the player's, whichever way it goes.
			NewWorldOnTheGround("Flee", 2);
			Run("click ButtonSlot2");
			CNpcBase lSheep = TrySpawnNear(ENpcType.Sheep, 2f, true) ?? SpawnNear(ENpcType.Sheep, 3f, true);
			Run("frames 10");

			Hit(lSheep);
			Assert.True(lSheep.damageHandler.Health < 20);
			Assert.Equal(EMovingState.Running, lSheep.movingState);
			Run("frames 120");
			Assert.Equal(EMovingState.Running, lSheep.movingState);
			PlayUntil(() => lSheep.movingState == EMovingState.Standing, 2f);
		}

		[Fact]
		public void AnArrowOfTheBowsTierHurtsTheNpcItHits()
		{
			NewWorldOnTheGround("Bow");
			game.playerManager.AddItem(EBlockType.StoneArrow, 4);
			Run("click ButtonSlot4");
			Assert.Contains("Holding StoneBow", Run("where"));
			CNpcBase lCow = SpawnAhead(ENpcType.Cow);
			Run("frames 10");

			// A shot at a cow that walked off after the aim misses: another.
			int lShots = 0;
			for (; lShots < 3 && lCow.damageHandler.Health == 20; lShots++)
			{
				Face(lCow);
				Run("tap", "frames 30");
			}

			Assert.Equal(4 - lShots, Amount(EBlockType.StoneArrow));
			Assert.True(lCow.damageHandler.Health < 20);
		}

		[Fact]
		public void ASkeletonShootsArrowsAtThePlayer()
		{
			NewWorldOnTheGround("Archer");
			// Within its bow's range it sees him whichever way it faces.
			SpawnAhead(ENpcType.Skeleton);

			PlayUntil(() => game.playerManager.damageHandler.Health < 100, 8f);

			// One stone arrow.
			Assert.Equal(95, game.playerManager.damageHandler.Health);
			Assert.Equal(EMovingState.Attacking, game.npcManager.GetNpcsByType(ENpcType.Skeleton, true).Single().movingState);
		}

		[Fact]
		public void AZombieBelowCannotHitThePlayerOnAPillar()
		{
			NewWorldOnTheGround("Pillar");
			// Beside the pillar; its arm would reach him, but he stands higher than the zombie is tall.
			CNpcBase lZombie = BelowThePlayerOnAPillar(ENpcType.Zombie, 2, 1);

			Run("frames 90");

			Assert.True(lZombie.alive);
			Assert.Equal(100, game.playerManager.damageHandler.Health);
		}

		[Fact]
		public void ASpiderSavedWhileClimbingGoesOnWithItsClimbWhenLoaded()
		{
			NewWorldOnTheGround("Web");
			CNpcBase lSpider = BelowThePlayerOnAPillar(ENpcType.ZombieSpider, 3, 2);
			float lGround = lSpider.transform.position.y;
			// It climbs the pillar after him and stops on its side, still holding on.
			PlayUntil(() => lSpider.transform.position.y > lGround + 2f && lSpider.movingState == EMovingState.Standing, 10f);
			Run("click ButtonPause", "click ButtonMainMenu");
			debug.noGenerateEnemies = false;
			Load("Web");
			debug.noGenerateEnemies = true;
			lSpider = game.npcManager.GetNpcsByType(ENpcType.ZombieSpider, true).Single();

			// A block over its head ends the climb; in the night it goes after him again.
			game.world.CreateBlock(EBlockType.Bedrock, (CPosition3)lSpider.transform.position + CPosition3.up * 2, SDirectionInfo.defaultDirection, ESource.PlayerOrNPC);
			game.dayController.Init(game.dayController.totalSeconds * 23f / 24f, false, 1);
			PlayUntil(() => lSpider.movingState == EMovingState.Following || lSpider.movingState == EMovingState.Attacking, 10f);
		}

		/// <summary>The NPC pAhead cells in front of a bedrock pillar (no enemy breaks it) pHeight blocks high, the player on it, facing him.</summary>
		private CNpcBase BelowThePlayerOnAPillar(ENpcType pType, int pHeight, int pAhead)
		{
			AimAtGroundAhead(0);
			CPosition3 lFeet = game.playerTransform.position + new Vector3(0f, 0.5f, 0f);
			// Made before the pillar, which one made turned would touch.
			CNpcBase lNpc = Generate(pType, (lFeet + CPosition3.forward * pAhead).ToVector3());
			for (int y = 0; y < pHeight + 3; y++)
			{
				game.world.RemoveBlock(lFeet + CPosition3.up * y, ESource.PlayerOrNPC);
				if (y < pHeight)
				{
					game.world.CreateBlock(EBlockType.Bedrock, lFeet + CPosition3.up * y, SDirectionInfo.defaultDirection, ESource.PlayerOrNPC);
				}
			}
			game.playerTransform.position += new Vector3(0f, pHeight, 0f);
			lNpc.SetLookingDirection(game.playerTransform.position);
			return lNpc;
		}

		[Fact]
		public void AnNpcThatLandsOnSpikesIsHurt()
		{
			NewWorldOnTheGround("Trap");
			CPosition3 lCell = SpikesInFront();

			// It is made just above them (where there is room) and falls.
			CNpcBase lPig = null;
			for (int y = lCell.y + 1; lPig == null && y < lCell.y + 4; y++)
			{
				lPig = Generate(ENpcType.Pig, new Vector3(lCell.x, y + 0.2f, lCell.z));
			}
			Run("frames 30");

			Assert.True(lPig.damageHandler.Health < 20);
		}
	}
}
