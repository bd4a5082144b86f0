// Job A.6 (helper TIMEPERSIST): renaming the running world from the pause menu.
namespace Game.Tests
{
	using System.IO;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class RenameWorldTests : CInGameTest
	{
		[Fact]
		public void RenamingMovesTheFolderAndLaterSavesGoToTheNewName()
		{
			NewWorld("Before");
			// The world is renamed through the pause menu's rename dialog.
			Run("click ButtonPause", "click ButtonRename", "type InputWorldName After", "click ButtonRenameWorld", "click ButtonBackToGame");
			string lSaves = Path.Combine(Application.persistentDataPath, "Saves");
			// The save folder is moved rather than copied, and the "ok" file is found under the
			// new name.
			Assert.False(Directory.Exists(Path.Combine(lSaves, "Before")));
			Assert.True(File.Exists(Path.Combine(lSaves, "After", "ok")));

			// The aimed block and cell are recorded after this look and hold, and must match after
			// "After" is loaded from the main menu.
			Run("look 0 -90", "hold 10");
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lCell));
			Run("click ButtonPause", "click ButtonMainMenu");
			Assert.DoesNotContain("Before", Run("click ButtonLoadGame", "screen"));
			Run("click ButtonLoadWorld_After");
			WaitLoaded();
			Assert.True(LookedAt(out EBlockType lTypeAfter, out CPosition3 lCellAfter));
			Assert.Equal(lCell, lCellAfter);
			Assert.Equal(lType, lTypeAfter);
		}
	}
}
