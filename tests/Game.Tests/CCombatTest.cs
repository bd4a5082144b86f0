// Set-up shared by the combat and NPC job tests (helper COMBAT): an NPC on the ground beside the player, facing it, playing on.
namespace Game.Tests
{
	using System;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public abstract class CCombatTest : CPlayerActionTest
	{
		/// <summary>The ground the terrain is made of, where NPCs are made (the scene's spawning blocks).</summary>
		private static readonly EBlockType[] ground = { EBlockType.Grass, EBlockType.Ground, EBlockType.Sand, EBlockType.SnowGround };

		/// <summary>
		/// A new survival world without trees and POIs, with the player on open ground: when he starts
		/// on a plant he is put on the nearest column whose top is ground.
		/// </summary>
		protected void NewWorldOnTheGround(string pName, int pRenderDistance = 1)
		{
			debug.noGenerateTrees = true;
			debug.noGeneratePOI = true;
			NewWorld(pName, pRenderDistance);
			Vector3 lPlayer = game.playerTransform.position;
			for (int lRadius = 0; lRadius < 8; lRadius++)
			{
				for (int x = -lRadius; x <= lRadius; x++)
				{
					for (int z = -lRadius; z <= lRadius; z++)
					{
						CBlock lTop = game.world.GetHighestBlock(Mathf.RoundToInt(lPlayer.x) + x, Mathf.RoundToInt(lPlayer.z) + z);
						if (lTop != null && Array.IndexOf(ground, lTop.type) >= 0)
						{
							game.playerTransform.position = new Vector3(lTop.globalPosition.x, lTop.globalPosition.y + 1f, lTop.globalPosition.z);
							Run("frames 10");
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// The NPC made by the game's NPC manager on the top block of a column pDistance from the
		/// player (the first direction where it fits), standing still.
		/// </summary>
		protected CNpcBase SpawnNear(ENpcType pType, float pDistance, bool pLevel = false)
		{
			CNpcBase lNpc = TrySpawnNear(pType, pDistance, pLevel);
			Assert.True(lNpc != null, "No room for a " + pType);
			return lNpc;
		}

		/// <summary>As SpawnNear; null when the manager makes none. pLevel: only on the ground the player stands on.</summary>
		protected CNpcBase TrySpawnNear(ENpcType pType, float pDistance, bool pLevel = false)
		{
			Vector3 lPlayer = game.playerTransform.position;
			for (int i = 0; i < 16; i++)
			{
				float lAngle = i * MathF.PI / 8f;
				int x = (int)MathF.Round(lPlayer.x + pDistance * MathF.Sin(lAngle));
				int z = (int)MathF.Round(lPlayer.z + pDistance * MathF.Cos(lAngle));
				CBlock lTop = game.world.GetHighestBlock(x, z);
				if (lTop == null || (pLevel && lTop.globalPosition.y != Mathf.RoundToInt(lPlayer.y - 0.5f)))
				{
					continue;
				}
				CNpcBase lNpc = Generate(pType, new Vector3(x, lTop.globalPosition.y + 1, z));
				if (lNpc != null)
				{
					return lNpc;
				}
			}
			return null;
		}

		/// <summary>The NPC made two cells in front of the player, amid the ground made level there (AimAtGroundAhead): no step stops an arrow.</summary>
		protected CNpcBase SpawnAhead(ENpcType pType)
		{
			CNpcBase lNpc = Generate(pType, AimAtGroundAhead(0).ToVector3());
			Assert.True(lNpc != null, "No room for a " + pType);
			return lNpc;
		}

		/// <summary>The NPC made by the game's NPC manager at pAt, also in a world that makes none of its own (debug.noGenerateEnemies).</summary>
		protected CNpcBase Generate(ENpcType pType, Vector3 pAt)
		{
			bool lNone = debug.noGenerateEnemies;
			debug.noGenerateEnemies = false;
			try
			{
				return game.npcManager.GenerateNPC(pType, pAt, false, false);
			}
			finally
			{
				debug.noGenerateEnemies = lNone;
			}
		}

		/// <summary>
		/// An enemy beside the player, on his ground, that has noticed him: it faces him, as the
		/// player's collision trigger (CPlayerCollisionController) turns an enemy that comes near.
		/// </summary>
		protected CNpcBase EnemyBeside(ENpcType pType)
		{
			CNpcBase lEnemy = TrySpawnNear(pType, 2f, true) ?? SpawnNear(pType, 3f, true);
			lEnemy.SetLookingDirection(game.playerTransform.position);
			return lEnemy;
		}

		/// <summary>Feet resting on the top of the block under them.</summary>
		protected void AssertOnGround(Vector3 pFeet)
		{
			Assert.NotNull(game.world.GetBlock(new CPosition3(Mathf.RoundToInt(pFeet.x), Mathf.RoundToInt(pFeet.y) - 1, Mathf.RoundToInt(pFeet.z))));
			Assert.Equal(Mathf.RoundToInt(pFeet.y) - 0.5f, pFeet.y, 1);
		}

		/// <summary>Wooden spikes placed on the ground in front of the player; returns their cell.</summary>
		protected CPosition3 SpikesInFront()
		{
			game.playerManager.AddItem(EBlockType.WoodSpikes, 1);
			TakeInHand(EBlockType.WoodSpikes);
			return PlaceInFront(out int _);
		}

		/// <summary>Taps at the NPC until it is hurt, at most three times: one that walked off after the aim is missed.</summary>
		protected void Hit(CNpcBase pNpc)
		{
			short lHealth = pNpc.damageHandler.Health;
			for (int i = 0; i < 3 && pNpc.damageHandler.Health == lHealth; i++)
			{
				Face(pNpc);
				Run("tap");
			}
		}

		/// <summary>Turns the player to look at the NPC's body.</summary>
		protected void Face(CNpcBase pNpc)
		{
			Vector3 lTo = pNpc.centerPosition - game.handPicker.transform.position;
			float lYaw = MathF.Atan2(lTo.x, lTo.z) * 180f / MathF.PI;
			float lPitch = MathF.Atan2(lTo.y, MathF.Sqrt(lTo.x * lTo.x + lTo.z * lTo.z)) * 180f / MathF.PI;
			Run(FormattableString.Invariant($"look {lYaw:0.#} {lPitch:0.#}"));
		}
	}
}
