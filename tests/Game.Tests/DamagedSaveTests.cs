// A damaged save: loading it goes back to the main menu with the code's error line.
namespace Game.Tests
{
	using System.IO;
	using System.Linq;
	using UnityEngine;
	using Xunit;

	public class DamagedSaveTests : CInGameTest
	{
		/// <summary>The loader's log of the cut file and the code's own error line.</summary>
		private static readonly string[] expected = { "Error: Unexpected end of content while loading JObject. Path 'x', line 1, position 5.", "Error: Can not load player, attempting to restart..." };

		[Fact]
		public void AWorldWithACutPlayerFileGoesBackToTheMainMenu()
		{
			NewWorld("Cut");
			Run("click ButtonPause", "click ButtonMainMenu");
			string lFile = Path.Combine(Application.persistentDataPath, "Saves", "Cut", "player");
			File.WriteAllText(lFile, File.ReadAllText(lFile).Substring(0, 5));

			Assert.Contains("[ButtonLoadGame]", Run("click ButtonLoadGame", "click ButtonLoadWorld_Cut", "frames 30", "screen"));
		}

		protected override string Unexpected(string pErrors)
		{
			return string.Join("\n", base.Unexpected(pErrors).Split('\n').Where(pLine => !expected.Contains(pLine.TrimEnd('\r'))));
		}
	}
}
