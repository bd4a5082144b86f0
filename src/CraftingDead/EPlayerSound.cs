/*
 * Player sound identifiers numbered 0 to 9, with None first as the default.
 */
namespace CraftingDead {

	public enum EPlayerSound {
		None,

		BuildBlock, 
		DestroyBlockSoft, 
		DestroyBlockWood,
		DestroyBlockHard, 
		CraftingComplete, 
		NpcKilled,
		PlayerDamaged, 
		EatFood,
        FusionComplete
	}
}
