// Job E.23 (helper COMBAT): the NPC population of a world and the enemy waves of the nights.
namespace Game.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class NpcPopulationTests : CCombatTest
	{
		private List<CNpcBase> npcs
		{
			get { return game.npcManager.GetNpcsByType<CNpcBase>(true).ToList(); }
		}

		[Fact]
		public void NpcsAppearOnTheGroundAwayFromThePlayer()
		{
			OpenGround();
			NewWorld("Life");
			// Besides those the terrain generator put on it.
			List<CNpcBase> lFirst = npcs;

			PlayUntil(() => npcs.Except(lFirst).Any(), 40f);

			CNpcBase lNpc = npcs.Except(lFirst).First();
			Assert.True(Vector3.Distance(lNpc.transform.position, game.playerTransform.position) > 7f);
			// It stands on the block under it (the lowest empty cell of a column is where it is made).
			Run("frames 30");
			AssertOnGround(lNpc.transform.position);
		}

		[Fact]
		public void ACreativeWorldGetsOnlyAnimals()
		{
			OpenGround();
			NewCreativeWorld("Farm");
			// Besides those the terrain generator put on it (animals in any mode).
			List<CNpcBase> lFirst = npcs;

			PlayUntil(() => npcs.Except(lFirst).Count() >= 3, 90f);

			Assert.All(npcs.Except(lFirst), pNpc => Assert.Equal(ENpcCategory.Friendly, CConfigNPC.GetCategory(pNpc.typeOfNpc)));
		}

		[Fact]
		public void TheTerrainMakesEnemiesAsWellAsAnimals()
		{
			OpenGround();
			NewWorld("Wild");
			CPosition3 lGround = GrassAhead();
			// Behind him: the player does not see it made.
			Run("look 180 0");

			// As a new chunk's generator makes them, one at a time: each goes before the next.
			HashSet<ENpcCategory> lMade = new HashSet<ENpcCategory>();
			for (int i = 0; i < 30; i++)
			{
				CNpcBase lNpc = game.npcManager.GenerateRandomNpcOnBlock(lGround.x, lGround.y, lGround.z);
				lMade.Add(CConfigNPC.GetCategory(lNpc.typeOfNpc));
				lNpc.Remove();
			}

			Assert.Contains(ENpcCategory.Enemy, lMade);
			Assert.Contains(ENpcCategory.Friendly, lMade);
		}

		[Fact]
		public void ABeeMadeOverGroundNotMadeYetComesWhenThePlayerGetsThere()
		{
			debug.flyMode = true;
			OpenGround();
			NewWorld("Hive");
			// Four columns off, high in the air: no ground is made there yet.
			Vector3 lThere = game.playerTransform.position + new Vector3(0f, 0f, 40f);
			lThere.y = 70f;
			CNpcBase lBee = game.npcManager.GenerateNPC(ENpcType.ZombieBee, lThere, false, false);
			Assert.False(lBee.gameObject.activeSelf);

			// He is put in the next column: the columns around his are made.
			game.playerTransform.position = lThere + new Vector3(10f, 0f, 0f);
			PlayUntil(() => lBee.gameObject.activeSelf, 10f);
		}

		[Fact]
		public void EveryAnimalThatABiomeMakesCountsAsFriendly()
		{
			// The camel of the desert too: a creative world gets only animals.
			foreach (ENpcType[] lTypes in CConfigNPC.npcCategoriesData[ENpcCategory.Friendly].Values)
			{
				Assert.All(lTypes, pType => Assert.Equal(ENpcCategory.Friendly, CConfigNPC.GetCategory(pType)));
			}
		}

		[Fact]
		public void NoMoreNpcsAreMadeThanSevenTenthsOfTheChunks()
		{
			NewWorld("Crowd");
			int lCap = (int)Math.Round(0.7 * game.levelGenerator.totalChunksCount);

			for (int i = 0; i < 2 * lCap; i++)
			{
				TrySpawnNear(ENpcType.Sheep, 2f + i % 7);
			}

			Assert.Equal(lCap, game.npcManager.GetNpcsByType<CNpcBase>(false).Count());
		}

		[Fact]
		public void AnNpcThatFellBelowTheWorldIsRemoved()
		{
			NewWorld("Void");
			CNpcBase lCow = SpawnNear(ENpcType.Cow, 3f);

			lCow.transform.position = new Vector3(500f, -2f, 500f);
			PlayUntil(() => !npcs.Contains(lCow), 7f);
		}

		[Fact]
		public void TheNightWaveComesForThePlayerAndTheMorningsSendItAway()
		{
			OpenGround();
			NewWorld("Wave");
			// Only the wave on the world: the terrain generator's NPCs go.
			npcs.ForEach(pNpc => pNpc.Remove());
			CDayController lDay = game.dayController;
			float lNight = lDay.totalSeconds * 21f / 24f, lMorning = lDay.totalSeconds * 7f / 24f;

			// The clock as a saved world at 20:59 of day 1 would set it. Day 1 sends 2 enemies (one
			// may find no room, or stand on ground not shown yet): the night is had again until one comes.
			List<CNpcBase> lWave = npcs;
			for (int i = 0; i < 3 && lWave.Count == 0; i++)
			{
				lDay.Init(lNight - 0.001f, true, 1);
				Run("frames 5");
				lWave = npcs;
			}
			Assert.InRange(lWave.Count, 1, 2);
			Assert.All(lWave, pNpc => Assert.True(CConfigNPC.GetCategory(pNpc.typeOfNpc) == ENpcCategory.Enemy && Flat(pNpc).magnitude > 9f));
			// In the night they come for him.
			Run("frames 15");
			List<CNpcBase> lFollowing = lWave.Where(pNpc => pNpc.movingState == EMovingState.Following).ToList();
			Assert.NotEmpty(lFollowing);

			// The morning of day 2 calls off those that follow him: they turn their backs on him and
			// walk; the others go.
			lDay.Init(lMorning - 0.001f, false, 1);
			Run("frames 1");
			Assert.Equal(2, lDay.dayCount);
			Assert.True(new HashSet<CNpcBase>(npcs.Intersect(lWave)).SetEquals(lFollowing));
			Assert.All(lFollowing, pNpc => Assert.True(pNpc.movingState == EMovingState.Walking && Facing(pNpc) < -0.5f));
			// The next morning takes them away.
			lDay.Init(lMorning - 0.001f, false, 2);
			Run("frames 5");
			Assert.Empty(npcs.Intersect(lWave));
		}

		[Fact]
		public void AWaveEnemyUnderAFloatingBlockIsMadeOnTheGroundBelowIt()
		{
			OpenGround();
			NewWorld("Ledge");
			CPosition3 lGround = GrassAhead();
			// A block it may not stand on, with room below for it: a wave puts its enemy on the top block of a column.
			CPosition3 lStone = lGround + CPosition3.up * 4;
			game.world.CreateBlock(EBlockType.Stone, lStone, SDirectionInfo.defaultDirection, ESource.PlayerOrNPC);

			CNpcBase lZombie = game.npcManager.GenerateNPC(ENpcType.Zombie, (lStone + CPosition3.up).ToVector3(), false, true, true);

			Assert.NotNull(lZombie);
			Assert.Equal(lGround.y + 1, lZombie.transform.position.y);
		}

		/// <summary>
		/// Grass under the cell two ahead of the player, amid ground made level with room above (AimAtGroundAhead), and
		/// no other NPC: one made there fits, however it is turned.
		/// </summary>
		private CPosition3 GrassAhead()
		{
			npcs.ForEach(pNpc => pNpc.Remove());
			CPosition3 lGround = AimAtGroundAhead(0) + CPosition3.down;
			game.world.RemoveBlock(lGround, ESource.PlayerOrNPC);
			game.world.CreateBlock(EBlockType.Grass, lGround, SDirectionInfo.defaultDirection, ESource.PlayerOrNPC);
			return lGround;
		}

		/// <summary>
		/// No trees and POIs on the next world: the tops of its columns are ground, where NPCs are made, about
		/// as high as the player's (a night's wave is within the enemies' sight).
		/// </summary>
		private static void OpenGround()
		{
			debug.noGenerateTrees = true;
			debug.noGeneratePOI = true;
		}

		/// <summary>From the player to the NPC, on the ground plane.</summary>
		private Vector3 Flat(CNpcBase pNpc)
		{
			Vector3 lTo = pNpc.transform.position - game.playerTransform.position;
			return new Vector3(lTo.x, 0f, lTo.z);
		}

		/// <summary>1 when the NPC looks straight at the player, -1 when straight away.</summary>
		private float Facing(CNpcBase pNpc)
		{
			return -Vector3.Dot(pNpc.transform.forward, Flat(pNpc).normalized);
		}
	}
}
