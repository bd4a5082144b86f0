/*
 * Sound categories numbered 0 to 6, with None as the default.
 */
namespace CraftingDead {

	public enum ESoundCat {
		None,

		Player,
		Npc,
		Ambient,
		Block,
		Weapon,
		Others
	}
}
