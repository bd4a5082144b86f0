// Registers the art assets the game loads by path: blank texture atlases and block model prefabs.
namespace Host
{
	using CraftingDead;
	using UnityEngine;

	public static class CGameAssets
	{
		/// <summary>Atlas side in pixels; the art is a blank placeholder.</summary>
		private const int C_ATLAS_SIZE = 256;

		/// <summary>The models that CConfigBlocks loads from Prefabs/.</summary>
		private static readonly string[] blockModels =
		{
			"Axe", "Bed", "Bow", "Door", "Fence01a", "Fence01b", "Fence01c", "Fence01d", "Fence01e", "Fence01f",
			"Hammer", "Knife", "PickAxe", "Shovel", "Spear", "Spikes", "Torch",
		};

		public static void Register()
		{
			foreach (CTexturePackManager.ETexturePack lPack in new[] { CTexturePackManager.ETexturePack.Normal, CTexturePackManager.ETexturePack.Realistic, CTexturePackManager.ETexturePack.Savanna })
			{
				Resources.Register("TexturePacks/" + lPack + "/AtlasBlocks", new Texture2D(C_ATLAS_SIZE, C_ATLAS_SIZE) { name = "AtlasBlocks" });
				Resources.Register("TexturePacks/" + lPack + "/AtlasIcons", new Texture2D(C_ATLAS_SIZE, C_ATLAS_SIZE) { name = "AtlasIcons" });
			}

			foreach (string lName in blockModels)
			{
				GameObject lModel = new GameObject(lName);
				lModel.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = lName };
				lModel.AddComponent<MeshRenderer>();
				// CBlock turns an open door's model about its CGameObjectDoor pivot.
				if (lName == "Door")
				{
					lModel.AddComponent<CGameObjectDoor>();
				}
				else
				{
					lModel.AddComponent<CGameObjectComponent>();
				}
				Resources.Register("Prefabs/" + lName, lModel);
			}
		}
	}
}
