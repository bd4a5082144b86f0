// Job A.5 (helper TIMEPERSIST): deleting saved worlds from the list.
namespace Game.Tests
{
	using System.IO;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class DeleteWorldTests : CInGameTest
	{
		[Fact]
		public void DeletingBothWorldsOfTheListRemovesTheirFoldersAndButtons()
		{
			string lSaves = TwoWorlds();

			// The first button's delete asks first; "No" keeps the world.
			Run("click ButtonLoadGame", "click ButtonRemove", "click ButtonNo");
			Assert.Equal(2, Directory.GetDirectories(lSaves).Length);

			// After the first is deleted, the other button takes its place and deletes its own world.
			Run("click ButtonRemove", "click ButtonYes");
			Assert.Single(Directory.GetDirectories(lSaves));
			Run("click ButtonRemove", "click ButtonYes");
			Assert.Empty(Directory.GetDirectories(lSaves));
			string lScreen = Run("screen");
			Assert.DoesNotContain("ButtonLoadWorld_", lScreen);
			Assert.Contains("No saved worlds", lScreen);
		}

		[Fact]
		public void TheListsContainerLosesARowOnlyWhenADeletedWorldEmptiesIt()
		{
			TwoWorlds();
			Run("click ButtonLoadGame");
			RectTransform lContainer = Object.FindObjectOfType<CUILoadingBlockMenu>().containerTransform;
			float lOneRow = lContainer.sizeDelta.y;

			// The two buttons share a row: the one left keeps it.
			Run("click ButtonRemove", "click ButtonYes");
			Assert.Equal(lOneRow, lContainer.sizeDelta.y);
			Run("click ButtonRemove", "click ButtonYes");
			Assert.Equal(lOneRow - 120f, lContainer.sizeDelta.y);
		}

		/// <summary>A new world "First" and its copy "Second", back in the main menu; the saves' folder.</summary>
		private string TwoWorlds()
		{
			NewWorld("First");
			Run("click ButtonPause", "click ButtonMainMenu");
			string lSaves = Path.Combine(Application.persistentDataPath, "Saves");
			Directory.CreateDirectory(Path.Combine(lSaves, "Second"));
			foreach (string lFile in Directory.GetFiles(Path.Combine(lSaves, "First")))
			{
				File.Copy(lFile, Path.Combine(lSaves, "Second", Path.GetFileName(lFile)));
			}
			return lSaves;
		}
	}
}
