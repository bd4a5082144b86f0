// Job A.5 (helper TIMEPERSIST): deleting saved worlds from the list.
namespace Game.Tests
{
	using System.IO;
	using UnityEngine;
	using Xunit;

	public class DeleteWorldTests : CInGameTest
	{
		[Fact]
		public void DeletingBothWorldsOfTheListRemovesTheirFoldersAndButtons()
		{
			NewWorld("First");
			Run("click ButtonPause", "click ButtonMainMenu");
			string lSaves = Path.Combine(Application.persistentDataPath, "Saves");
			Directory.CreateDirectory(Path.Combine(lSaves, "Second"));
			foreach (string lFile in Directory.GetFiles(Path.Combine(lSaves, "First")))
			{
				File.Copy(lFile, Path.Combine(lSaves, "Second", Path.GetFileName(lFile)));
			}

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
	}
}
