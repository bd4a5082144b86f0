// Job J.43 (helper EDITOR): the debug configuration asset's switches, changed in memory before the boot.
namespace Game.Tests
{
	using System.IO;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	/// <summary>
	/// Each switch is set on debug before host.Boot or Play, so it is read when that run starts.
	/// </summary>
	public class DebugConfigTests : CDebugConfigTest
	{
		[Fact]
		public void WithoutHelpAndReadOnlyANewWorldStartsPlayingAndWritesNoWorldFiles()
		{
			debug.noShowHelp = true;
			debug.readOnly = true;
			host.Boot();
			Run("click ButtonNewGame", "type InputWorldName Quiet", "click ButtonStart", "frames 30");

			Assert.Contains("Menu InGameMenu", Run("where"));
			Run("click ButtonPause", "click ButtonMainMenu");
			// Leaving to the main menu is when a new world gets saved. With readOnly set, neither
			// the world file nor the player file exists afterwards.
			Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Saves", "Quiet", "world")));
			Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Saves", "Quiet", "player")));
		}

		[Fact]
		public void TheMapTestSceneMakesTheMapNamedInTheConfiguration()
		{
			// The map name must be set before Play. The scene then names the world after it and
			// creates its folder under Maps.
			debug.MapNameCS = "aim_map";
			Play(CCraftingDead.mainCSGameSceneName);

			Assert.Equal("aim_map", game.world.worldName);
			Assert.True(Directory.Exists(Path.Combine(Application.persistentDataPath, "Maps", "aim_map")));
		}
	}
}
