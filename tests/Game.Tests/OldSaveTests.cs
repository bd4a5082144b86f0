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

			// Version 5: no chunk bits, so its columns load from all their stored chunks: a block mined in it
			// stays mined and no new plants stand on its ground. Its NPCs of type None are zombies.
			Load("Old");
			Run("look 0 -90");
			Assert.True(LookedAt(out EBlockType _, out CPosition3 lMined));
			Run("hold 3", "click ButtonPause", "click ButtonMainMenu");
			Downgrade(5).Save(Path.Combine(folder, "world"));
			CPosition3 lColumn = CWorld.GetClosestChunkPosition(lMined);
			int lStored = Directory.GetFiles(folder, "chunk_" + lColumn.x + ",*," + lColumn.z).Sum(pFile => CSerializedChunk.Load(pFile, false).k.Count);
			SerializedNPCs lNpcs = SerializedNPCs.Load(Path.Combine(folder, "NPC"));
			// Above the highest terrain.
			lNpcs.npcs.Add(new CSerializedNPC { type = ENpcType.None, health = 20, position = new Vector3(3f, 70f, 0f), rotation = Quaternion.identity });
			lNpcs.Save(Path.Combine(folder, "NPC"));
			Load("Old");
			Assert.Null(game.world.GetBlock(lMined));
			Assert.Equal(lStored, Enumerable.Range(0, 64).Select(pY => game.world.GetChunkByChunkPosition(new CPosition3(lColumn.x, pY * 10, lColumn.z)))
				.Where(pChunk => pChunk).Sum(pChunk => pChunk.currentBlocks.Count));
			Assert.Single(game.npcManager.GetNpcsByType(ENpcType.Zombie, false).ToList());
		}

		[Fact]
		public void ASaveWithNoChunkSizeLoadsItsChunks()
		{
			NewCreativeWorld("Old");
			CPosition3 lFeet = game.playerTransform.position;
			Run("click ButtonPause", "click ButtonMainMenu");
			CSerializedWorld lWorld = CSerializedWorld.Load(Path.Combine(folder, "world"));
			lWorld.chunkSize = 0;
			lWorld.Save(Path.Combine(folder, "world"));

			Load("Old");
			Assert.Equal(game.world.MaxWorldSizeChunks * 10, game.world.MaxWorldSizeBlocks);
			Assert.NotNull(game.world.GetHighestBlock(lFeet.x - 10, lFeet.z - 10));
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
