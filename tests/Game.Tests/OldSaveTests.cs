// Job G.28 (helper TIMEPERSIST): saves of old versions, written with the game's own serializers, load.
namespace Game.Tests
{
	using System.IO;
	using System.Linq;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class OldSaveTests : CPlayerActionTest
	{
		private string folder
		{
			get { return Path.Combine(Application.persistentDataPath, "Saves", "Old"); }
		}

		[Fact]
		public void OldSavesLoadTextChunksGetTheirBedsBackAndTurnNoneNpcsIntoZombies()
		{
			NewCreativeWorld("Old");
			TakeInHand(EBlockType.BedWood);
			CPosition3 lBed = PlaceInFront(out int _);
			Run("click ButtonPause", "click ButtonMainMenu");

			// Version 8: text chunks (chunk_version 0) and no bed list.
			CSerializedWorld lWorld = Downgrade(8);
			lWorld.bedPositions.Clear();
			lWorld.Save(Path.Combine(folder, "world"));
			foreach (string lChunk in Directory.GetFiles(folder, "chunk_*"))
			{
				File.WriteAllText(lChunk, JsonUtility.ToJson(CSerializedChunk.Load(lChunk, true)));
			}
			Load("Old");
			Assert.Equal(8, game.world.version);
			Assert.Equal(EBlockType.BedWood, game.world.GetBlock(lBed).type);
			Assert.Equal(lBed, Assert.Single(game.world.bedPositions));
			Run("click ButtonPause", "click ButtonMainMenu");

			// Version 5: its NPCs of type None are zombies. Its chunks are left out: a column without chunk bits
			// (all of them before version 6) is generated anew over its stored chunks, from a new random height.
			lWorld = Downgrade(5);
			lWorld.map2D.Clear();
			lWorld.map2D_chunkBitArray.Clear();
			lWorld.Save(Path.Combine(folder, "world"));
			foreach (string lChunk in Directory.GetFiles(folder, "chunk_*"))
			{
				File.Delete(lChunk);
			}
			SerializedNPCs lNpcs = SerializedNPCs.Load(Path.Combine(folder, "NPC"));
			// Above the highest terrain, as that is generated anew.
			lNpcs.npcs.Add(new CSerializedNPC { type = ENpcType.None, health = 20, position = new Vector3(3f, 70f, 0f), rotation = Quaternion.identity });
			lNpcs.Save(Path.Combine(folder, "NPC"));
			Run("click ButtonLoadGame", "click ButtonLoadWorld_Old", "frames 30");
			Assert.Single(game.npcManager.GetNpcsByType(ENpcType.Zombie, false).ToList());
		}

		private CSerializedWorld Downgrade(int pVersion)
		{
			CSerializedWorld lWorld = CSerializedWorld.Load(Path.Combine(folder, "world"));
			lWorld.version = pVersion;
			lWorld.chunk_version = 0;
			return lWorld;
		}
	}
}
