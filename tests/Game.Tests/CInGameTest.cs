// Set-up shared by the tests that play in the game scene: a new world as a player makes one, and what the player sees.
namespace Game.Tests
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using Xunit;

	public abstract class CInGameTest : CEngineTest, IDisposable
	{
		/// <summary>The debug asset's fields as loaded; a test may change them in memory, they are put back after it.</summary>
		private readonly string shipped = JsonUtility.ToJson(CConfigDebug.Instance);

		/// <summary>The debug configuration that the next boot reads.</summary>
		protected static CConfigDebug debug
		{
			get { return CConfigDebug.Instance; }
		}

		/// <summary>The game's own error logs of data it lacks: block data and a start inventory that does not hold the hot bar's items.</summary>
		private static readonly Regex dataGaps = new Regex(@"^Error: .*( neni definovany v CConfigBlocks\.| neni v CConfigBlocks\.| je v spodnom panelu \(BackpackItems\), ale nie je v inventari)");

		protected CInGameController game
		{
			get { return CSingleton<CInGameController>.Instance; }
		}

		/// <summary>Boots, sets the render distance (in chunks, the smallest by default), starts a new survival world and closes the first-start help.</summary>
		protected void NewWorld(string pName, int pRenderDistance = 1)
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance " + pRenderDistance, "key Escape",
				"click ButtonNewGame", "type InputWorldName " + pName, "click ButtonStart", "frames 30", "click ButtonOK");
		}

		/// <summary>Loads the world from the main menu's load list.</summary>
		protected void Load(string pName)
		{
			Run("click ButtonLoadGame", "click ButtonLoadWorld_" + pName);
			WaitLoaded();
		}

		/// <summary>Plays on until the world is loaded and shown.</summary>
		protected void WaitLoaded()
		{
			PlayUntil(() => !game.loadingScreen.gameObject.activeSelf, 10f);
		}

		/// <summary>Plays on, a third of a second at a time, until the condition holds; at most pSeconds.</summary>
		protected void PlayUntil(Func<bool> pCondition, float pSeconds)
		{
			for (int i = 0; i < pSeconds * 3f && !pCondition(); i++)
			{
				Run("frames 10");
			}
			Assert.True(pCondition());
		}

		/// <summary>Where the player comes to rest (a start or respawn on a plant's top drops him through it).</summary>
		protected Vector3 Landed()
		{
			Vector3 lAt = Vector3.zero;
			PlayUntil(() => lAt == (lAt = game.playerTransform.position), 3f);
			return lAt;
		}

		/// <summary>The block in the middle of the screen, as the status line tells it; false when it is none.</summary>
		protected bool LookedAt(out EBlockType pType, out CPosition3 pCell)
		{
			Match lMatch = Regex.Match(Run("where"), @"Looking at (\w+) at (-?\d+) (-?\d+) (-?\d+)");
			pType = lMatch.Success ? Enum.Parse<EBlockType>(lMatch.Groups[1].Value) : EBlockType.None;
			pCell = lMatch.Success ? new CPosition3(Int(lMatch, 2), Int(lMatch, 3), Int(lMatch, 4)) : CPosition3.zero;
			return lMatch.Success;
		}

		/// <summary>
		/// Makes the ground in front of the player (towards pYaw, a multiple of 90), three cells long and
		/// wide, level with his feet with room above for a two-cell object or an NPC, as the build rule asks, and
		/// aims at it two cells ahead, with no NPC near; returns the cell a tap builds in.
		/// </summary>
		protected CPosition3 AimAtGroundAhead(int pYaw)
		{
			CPosition3 lFeet = game.playerTransform.position + new Vector3(0f, 0.5f, 0f);
			CPosition3 lAhead = Quaternion.Euler(0f, pYaw, 0f) * Vector3.forward;
			CPosition3 lSide = Quaternion.Euler(0f, pYaw + 90, 0f) * Vector3.forward;
			for (int i = 1; i <= 3; i++)
			{
				for (int j = -1; j <= 1; j++)
				{
					CPosition3 lCell = lFeet + lAhead * i + lSide * j;
					game.world.CreateBlock(EBlockType.Stone, lCell + CPosition3.down, SDirectionInfo.defaultDirection, ESource.PlayerOrNPC);
					for (int y = 0; y < 4; y++)
					{
						game.world.RemoveBlock(lCell + CPosition3.up * y, ESource.PlayerOrNPC);
					}
				}
			}
			// An NPC that walks in would take the tap.
			foreach (CNpcBase lNpc in game.npcManager.GetNpcsByType<CNpcBase>(false).ToList())
			{
				if (Vector3.Distance(lNpc.transform.position, game.playerTransform.position) < 8f)
				{
					lNpc.Remove();
				}
			}
			CPosition3 lTarget = lFeet + lAhead * 2;
			LookAt(lTarget.ToVector3() + new Vector3(0f, -0.6f, 0f));
			return lTarget;
		}

		/// <summary>Turns the view to the centre of the cell.</summary>
		protected void LookAt(CPosition3 pCell)
		{
			LookAt(pCell.ToVector3());
		}

		/// <summary>Turns the view to the point.</summary>
		protected void LookAt(Vector3 pPoint)
		{
			Vector3 lDelta = pPoint - Camera.main.transform.position;
			double lYaw = Math.Atan2(lDelta.x, lDelta.z) * Mathf.Rad2Deg;
			double lPitch = Math.Atan2(lDelta.y, Math.Sqrt(lDelta.x * lDelta.x + lDelta.z * lDelta.z)) * Mathf.Rad2Deg;
			Run(string.Format(CultureInfo.InvariantCulture, "look {0} {1}", lYaw, lPitch));
		}

		protected int Amount(EBlockType pType)
		{
			return game.crossMenu.inventoryManager.GetItemAmount(pType);
		}

		protected override string Unexpected(string pErrors)
		{
			return string.Join("\n", pErrors.Split('\n').Where(pLine => !dataGaps.IsMatch(pLine.TrimEnd('\r'))));
		}

		void IDisposable.Dispose()
		{
			try
			{
				Dispose();
			}
			finally
			{
				JsonUtility.FromJsonOverwrite(shipped, CConfigDebug.Instance);
			}
		}

		private static int Int(Match pMatch, int pGroup)
		{
			return int.Parse(pMatch.Groups[pGroup].Value, CultureInfo.InvariantCulture);
		}
	}
}
