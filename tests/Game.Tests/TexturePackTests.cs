// Job B.9 (helper MENUSADS): the world's texture pack on the chunks, the block in hand and the icons.
namespace Game.Tests
{
	using CraftingDead;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;

	public class TexturePackTests : CInGameTest
	{
		[Fact]
		public void TheChunksTheHandAndTheIconsAreDrawnFromThePackOfTheWorld()
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance 1", "key Escape",
				"click ButtonNewGame", "click ArrowLeft", "type InputWorldName Savanna", "click ButtonStart", "frames 30", "click ButtonOK");
			AssertDrawnIn("Savanna");

			// Loaded in a later run, while the picker shows the first pack, it keeps its own.
			Run("click ButtonPause", "click ButtonMainMenu");
			Restart();
			Load("Savanna");
			Assert.Equal(CTexturePackManager.ETexturePack.Normal, CCraftingDead.Instance.selectedTexturePack);
			AssertDrawnIn("Savanna");
		}

		private void AssertDrawnIn(string pPack)
		{
			Texture2D lBlocks = Resources.Load<Texture2D>("TexturePacks/" + pPack + "/AtlasBlocks");
			Texture2D lIcons = Resources.Load<Texture2D>("TexturePacks/" + pPack + "/AtlasIcons");
			Assert.Same(lBlocks, Object.FindObjectOfType<CChunk>().GetComponent<MeshRenderer>().sharedMaterial.mainTexture);
			Assert.Same(lBlocks, game.playerTransform.Find("Camera/HandChunk").GetComponent<MeshRenderer>().sharedMaterial.mainTexture);
			// The second slot of the hot bar holds the knife.
			Image lIcon = game.bottomBar.transform.Find("ButtonSlot2/Item").GetComponent<Image>();
			Assert.Same(lIcons, lIcon.sprite.texture);
		}
	}
}
