/*
 * Source identifiers numbered 0 to 12. PlayerOrNPC is 0, so an unset value reads as PlayerOrNPC.
 */
namespace CraftingDead {
	public enum ESource {
		PlayerOrNPC = 0,
		ChunkRecycler,
		WorldGenerator,
		BushGenerator,
		TreeGenerator,
		PoiGenerator,
		PoiTerrainGenerator,
		DiskLoader,
		FastBuilder,
		InitWorldGenerator,
		InitDiskLoader,
		RespawnLoader,
		AllWorldLoader
	}
}
