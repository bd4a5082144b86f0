// Job A.4 (helper TIMEPERSIST): the list of saved worlds and maps, and loading a world from it.
namespace Game.Tests
{
	using System.IO;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;

	public class LoadWorldListTests : CInGameTest
	{
		[Fact]
		public void TheListDeletesIncompleteSavesAndMapsAndLoadsAMapFromTheMapsFolder()
		{
			NewWorld("Kept");
			// Kept to check that the map loaded later puts the player back at the same place.
			Vector3 lPlayer = Landed();
			Run("click ButtonPause", "click ButtonMainMenu");
			string lSaves = Path.Combine(Application.persistentDataPath, "Saves");
			string lMaps = Path.Combine(Application.persistentDataPath, "Maps");
			// Broken lacks its NPC file and Unmarked lacks its ok file; the list must delete both
			// folders and show neither.
			Copy(Path.Combine(lSaves, "Kept"), Path.Combine(lSaves, "Broken"));
			File.Delete(Path.Combine(lSaves, "Broken", "NPC"));
			Copy(Path.Combine(lSaves, "Kept"), Path.Combine(lMaps, "Map"));
			Copy(Path.Combine(lSaves, "Kept"), Path.Combine(lMaps, "Unmarked"));
			File.Delete(Path.Combine(lMaps, "Unmarked", "ok"));

			// Opening the list is what checks the folders, so the disk asserts below follow it.
			string lScreen = Run("click ButtonLoadGame", "screen");
			Assert.Contains("[ButtonLoadWorld_Kept]", lScreen);
			Assert.Contains("[ButtonLoadWorld_Map]", lScreen);
			Assert.DoesNotContain("Broken", lScreen);
			Assert.DoesNotContain("Unmarked", lScreen);
			Assert.False(Directory.Exists(Path.Combine(lSaves, "Broken")));
			Assert.False(Directory.Exists(Path.Combine(lMaps, "Unmarked")));

			Run("click ButtonLoadWorld_Map");
			WaitLoaded();
			// A world from the Maps folder loads as a map, named after its folder.
			Assert.True(game.world.EditorLoadMap);
			Assert.Equal("Map", game.world.worldName);
			Assert.True(Vector3.Distance(lPlayer, game.playerTransform.position) < 0.01f);
		}

		[Fact]
		public void TheScrollButtonsMoveTheListsScrollbarByATenth()
		{
			host.Boot();
			Run("click ButtonLoadGame", "click ButtonScrollUp", "click ButtonScrollUp");
			Scrollbar lScroll = Object.FindObjectOfType<Scrollbar>();
			// Each press moves 0.1, so two presses up from 0 give 0.2 and one press down gives
			// 0.1; three decimals absorb float rounding.
			Assert.Equal(0.2f, lScroll.value, 3);
			Run("click ButtonScrollDown");
			Assert.Equal(0.1f, lScroll.value, 3);
		}

		[Fact]
		public void TheListOpenedAgainScrollsOverTheSameHeight()
		{
			NewWorld("Kept");
			Run("click ButtonPause", "click ButtonMainMenu", "click ButtonLoadGame");
			RectTransform lContainer = Object.FindObjectOfType<CraftingDead.CUILoadingBlockMenu>().containerTransform;
			// Reopening must leave the container's height as it was, not grow it with entries
			// added again.
			float lHeight = lContainer.sizeDelta.y;
			Run("click ButtonBack", "click ButtonLoadGame");
			Assert.Equal(lHeight, lContainer.sizeDelta.y);
		}

		/// <summary>The list's own log of the save it deletes is expected.</summary>
		protected override string Unexpected(string pErrors)
		{
			// Drops only the log lines about the Broken save's missing npc file; any other
			// unexpected line still fails the test.
			return string.Join("\n", base.Unexpected(pErrors).Split('\n').Where(pLine => !pLine.Contains("/Broken - missing files: npc")));
		}

		private static void Copy(string pFrom, string pTo)
		{
			// Copies only the top-level files; File.Copy throws if a target file already exists.
			Directory.CreateDirectory(pTo);
			foreach (string lFile in Directory.GetFiles(pFrom))
			{
				File.Copy(lFile, Path.Combine(pTo, Path.GetFileName(lFile)));
			}
		}
	}
}
