// Jobs J.40-J.42 (helper EDITOR): the POI and map editors' save and load, and the map test scene.
namespace Game.Tests
{
	using System;
	using System.IO;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class EditorTests : CDebugConfigTest
	{
		[Fact]
		public void APoiBuiltInThePoiEditorIsSavedIntoTheResourcesAndLoadsBack()
		{
			// The game mode is set before Play, so the main scene starts as the POI editor.
			debug.gameMode = CCraftingDead.EGameMode.EditorPoi;
			Play(CCraftingDead.mainGameSceneName);
			// The editor's level: flat ground of 61 x 61 around the origin, with its helpers shown.
			Assert.Equal(EBlockType.Grass, game.world.GetBlock(new CPosition3(30, 0, -30)).type);
			// Ground of 61 x 61 around the origin covers x and z from -30 to 30. So (30, 0, -30)
			// is a corner, and x 31 is already empty.
			Assert.Null(game.world.GetBlock(new CPosition3(31, 0, 0)));
			Assert.True(game.levelGenerator.transform.Find("EditorHelpers").gameObject.activeSelf);

			// Slot 2 holds a block. Looking down 60 degrees and tapping places it, and LookedAt
			// reports its type and cell.
			Run("click ButtonSlot2", "look 0 -60", "tap");
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lBrick));
			// The save goes into the project's own Resources folder, so the finally block deletes
			// the file even when an assert fails.
			string lFile = Path.Combine(Application.dataPath, "Resources", "POIData", "EditorTestPoi.bytes");
			try
			{
				Run("click ButtonPause", "click ButtonSave", "type InputPoiName EditorTestPoi", "click ButtonCreateNew", "click ButtonYes");
				Assert.True(File.Exists(lFile));
				// Holding with slot 1 mines the brick away, so the load below has to bring it
				// back.
				Run("click ButtonSlot1", "hold 3");
				Assert.Null(game.world.GetBlock(lBrick));

				Run("click ButtonPause", "click ButtonLoad", "click ButtonLoadWorldPoi_EditorTestPoi");
				Assert.Equal(lType, game.world.GetBlock(lBrick).type);
				Assert.Contains("Menu InGameMenu", Run("where"));
			}
			finally
			{
				File.Delete(lFile);
			}
		}

		[Fact]
		public void APoiSavedAgainAfterItWasLoadedLoadsAsLastSaved()
		{
			// Runs on a copy of the data files, so saving over MyHut leaves the shipped files
			// untouched.
			InPoiEditorOnACopy(() =>
			{
				Run("click ButtonSlot2", "look 0 -60", "tap", "click ButtonPause", "click ButtonSave", "type InputPoiName MyHut", "click ButtonCreateNew", "click ButtonYes");
				Run("click ButtonPause", "click ButtonLoad", "click ButtonLoadWorldPoi_MyHut", "look 90 -60", "tap");
				Assert.True(LookedAt(out EBlockType lType, out CPosition3 lSecond));
				// Saving over MyHut's own button replaces the loaded POI. Reloading then must show
				// the second brick placed after the load.
				Run("click ButtonPause", "click ButtonSave", "click ButtonSavePOI_MyHut", "click ButtonYes");
				Run("click ButtonPause", "click ButtonLoad", "click ButtonLoadWorldPoi_MyHut");
				Assert.Equal(lType, game.world.GetBlock(lSecond)?.type);
			});
		}

		[Fact]
		public void AShippedPoiSavedOverInThePoiEditorLoadsAsSaved()
		{
			InPoiEditorOnACopy(() =>
			{
				Run("click ButtonSlot2", "look 0 -60", "tap");
				Assert.True(LookedAt(out EBlockType lType, out CPosition3 lBrick));
				// The shipped MiniWood is overwritten, but only in the copy set up by
				// InPoiEditorOnACopy.
				Run("click ButtonPause", "click ButtonSave", "click ButtonSavePOI_MiniWood", "click ButtonYes");
				// A shipped POI loads as shipped, over the brick; then the saved MiniWood loads as saved.
				Run("click ButtonPause", "click ButtonLoad", "click ButtonLoadWorldPoi_Well");
				Assert.Equal(EBlockType.Cobblestone, game.world.GetBlock(lBrick)?.type);
				Run("click ButtonPause", "click ButtonLoad", "click ButtonLoadWorldPoi_MiniWood");
				Assert.Equal(lType, game.world.GetBlock(lBrick)?.type);
			});
		}

		[Fact]
		public void LoadingAPoiFillsTheGroundHolesNearTheOriginAndLeavesTheGrassElsewhere()
		{
			debug.gameMode = CCraftingDead.EGameMode.EditorPoi;
			Play(CCraftingDead.mainGameSceneName);
			CPosition3 lHole = new CPosition3(-2, 0, -2);
			LookAt(lHole);
			Run("click ButtonSlot1", "hold 3");
			Assert.Null(game.world.GetBlock(lHole));

			Run("click ButtonPause", "click ButtonLoad", "click ButtonLoadWorldPoi_Well");
			// The mined hole near the origin is filled with Atom after the load. Grass farther
			// out, at (8, 0, 8) and the corner (30, 0, 30), stays.
			Assert.Equal(EBlockType.Atom, game.world.GetBlock(lHole)?.type);
			Assert.Equal(EBlockType.Grass, game.world.GetBlock(new CPosition3(8, 0, 8))?.type);
			Assert.Equal(EBlockType.Grass, game.world.GetBlock(new CPosition3(30, 0, 30))?.type);
		}

		[Fact]
		public void ABinaryPoiPackedInTheResourcesLoadsWithoutItsFileOnDisk()
		{
			// A built player has its POIs packed, with no Resources folder on disk: records of 21 bytes, the bounds and one block.
			string lData = string.Empty;
			foreach (int[] lRecord in new[] { new[] { 1, 2, 3, 0 }, new[] { 1, 2, 3, 0 }, new[] { 1, 2, 3, (int)EBlockType.DirtBrick } })
			{
				// Each record is built from its four numbers: three are padded with three nulls
				// each, and the last with eight, giving 4 + 4 + 4 + 1 + 8 = 21 characters.
				lData += (char)lRecord[0] + "\0\0\0" + (char)lRecord[1] + "\0\0\0" + (char)lRecord[2] + "\0\0\0" + (char)lRecord[3] + new string('\0', 8);
			}
			Resources.Register(CStorage.savePOIResourcesFolderName + "PackedPoi", new TextAsset(lData));
			// No file exists on disk, so LoadPoi must read the asset registered under the
			// resources folder name.
			Assert.False(File.Exists(CStorage.savePOIFolderName + "PackedPoi.bytes"));

			CSerializedPoi lPoi = CStorage.LoadPoi("PackedPoi");
			// Index 2 is the third record, the one that carries the block.
			Assert.Equal(new CPosition3(1, 2, 3), lPoi._k[2]);
			Assert.Equal(EBlockType.DirtBrick, lPoi._v[2].t);
		}

		[Fact]
		public void AMapSavedInTheMapEditorIsListedAndLoadsBackWithoutLaterChanges()
		{
			Play(CCraftingDead.mainCSGameSceneName);
			Run("click ButtonSlot2", "look 0 -60", "tap");
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lSaved));
			Run("click ButtonPause", "click ButtonSave", "type InputPoiName Arena", "click ButtonCreateNew", "click ButtonYes");
			// A saved map is a folder under Maps holding the three files ok, world and player.
			foreach (string lFile in new[] { "ok", "world", "player" })
			{
				Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Maps", "Arena", lFile)), lFile);
			}

			// This brick is placed after the save, so the reloaded map must not have it.
			Run("look 90 -60", "tap");
			Assert.True(LookedAt(out lType, out CPosition3 lLater));
			Assert.Contains("[ButtonLoadWorldPoi_Arena]", Run("click ButtonPause", "click ButtonLoad", "screen"));
			Run("click ButtonLoadWorldPoi_Arena");
			Assert.Equal(lType, game.world.GetBlock(lSaved).type);
			Assert.Null(game.world.GetBlock(lLater));

			Run("click ButtonPause", "click ButtonMainMenu");
			// The saved map also appears as a world in the main menu's load list.
			Assert.Contains("[ButtonLoadWorld_Arena]", Run("click ButtonLoadGame", "screen"));
		}

		[Fact]
		public void TheMapTestSceneMakesASandMapAndThenLoadsTheDust2MapSavedFromIt()
		{
			Play(CCraftingDead.mainCSGameSceneName);
			// No map on disk: a new sand block of 65 x 65, 32 high.
			Assert.Equal(EBlockType.Sand, game.world.GetBlock(new CPosition3(32, 31, -32)).type);
			Assert.Null(game.world.GetBlock(new CPosition3(0, 32, 33)));
			Run("click ButtonSlot2", "look 0 -60", "tap");
			Assert.True(LookedAt(out EBlockType lType, out CPosition3 lBrick));
			// Saving over de_dust2 makes it the map that the restarted scene loads.
			Run("click ButtonPause", "click ButtonSave", "click ButtonSavePOI_de_dust2", "click ButtonYes");

			Restart(CCraftingDead.mainCSGameSceneName);
			Assert.Equal("de_dust2", game.world.worldName);
			Assert.Equal(lType, game.world.GetBlock(lBrick).type);
			Assert.Equal(EBlockType.Sand, game.world.GetBlock(new CPosition3(-32, 0, 32)).type);
		}

		[Fact]
		public void AMapTestSceneLeftUnsavedStartsAsANewMapAgain()
		{
			// No map of this name exists, and Play saves none. The restart must build a new map
			// again and put a live player on it.
			debug.MapNameCS = "nosuchmap";
			Play(CCraftingDead.mainCSGameSceneName);
			Restart(CCraftingDead.mainCSGameSceneName);
			Assert.Contains("Health 100", Run("where"));
		}

		/// <summary>Plays in the POI editor on a copy of the data files (DATA_PATH), so that its saves leave the shipped POIs as they are.</summary>
		private void InPoiEditorOnACopy(Action pTest)
		{
			string lResources = Path.Combine(Application.dataPath, "Resources");
			string lData = Path.Combine(Application.persistentDataPath, "Data");
			// Every file under Resources is copied to the same relative path under Data/Resources,
			// in the persistent data folder.
			foreach (string lFile in Directory.GetFiles(lResources, "*", SearchOption.AllDirectories))
			{
				string lCopy = Path.Combine(lData, "Resources", Path.GetRelativePath(lResources, lFile));
				Directory.CreateDirectory(Path.GetDirectoryName(lCopy));
				File.Copy(lFile, lCopy);
			}
			// DATA_PATH points the game at the copy. The finally block clears it, so later tests
			// use the project files again.
			Environment.SetEnvironmentVariable("DATA_PATH", lData);
			try
			{
				debug.gameMode = CCraftingDead.EGameMode.EditorPoi;
				Play(CCraftingDead.mainGameSceneName);
				pTest();
			}
			finally
			{
				Environment.SetEnvironmentVariable("DATA_PATH", null);
			}
		}
	}
}
