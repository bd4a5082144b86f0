// Set-up shared by the tests that play in the game scene: a new world as a player makes one, and what the player sees.
namespace Game.Tests
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;
	using CraftingDead;
	using SolvoTix;

	public abstract class CInGameTest : CEngineTest
	{
		/// <summary>The game's own error logs of data it lacks: block data and a start inventory that does not hold the hot bar's items.</summary>
		private static readonly Regex dataGaps = new Regex(@"^Error: .*( neni definovany v CConfigBlocks\.| neni v CConfigBlocks\.| je v spodnom panelu \(BackpackItems\), ale nie je v inventari)");

		protected CInGameController game
		{
			get { return CSingleton<CInGameController>.Instance; }
		}

		/// <summary>Boots, sets the smallest render distance, starts a new survival world and closes the first-start help.</summary>
		protected void NewWorld(string pName)
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance 1", "key Escape",
				"click ButtonNewGame", "type InputWorldName " + pName, "click ButtonStart", "frames 30", "click ButtonOK");
		}

		/// <summary>The block in the middle of the screen, as the status line tells it; false when it is none.</summary>
		protected bool LookedAt(out EBlockType pType, out CPosition3 pCell)
		{
			Match lMatch = Regex.Match(Run("where"), @"Looking at (\w+) at (-?\d+) (-?\d+) (-?\d+)");
			pType = lMatch.Success ? Enum.Parse<EBlockType>(lMatch.Groups[1].Value) : EBlockType.None;
			pCell = lMatch.Success ? new CPosition3(Int(lMatch, 2), Int(lMatch, 3), Int(lMatch, 4)) : CPosition3.zero;
			return lMatch.Success;
		}

		protected int Amount(EBlockType pType)
		{
			return game.crossMenu.inventoryManager.GetItemAmount(pType);
		}

		protected override string Unexpected(string pErrors)
		{
			return string.Join("\n", pErrors.Split('\n').Where(pLine => !dataGaps.IsMatch(pLine.TrimEnd('\r'))));
		}

		private static int Int(Match pMatch, int pGroup)
		{
			return int.Parse(pMatch.Groups[pGroup].Value, CultureInfo.InvariantCulture);
		}
	}
}
