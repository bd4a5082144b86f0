/*
 * Byte-backed serializable weapon kinds numbered 0 to 10, with Hand at 0 as the default.
 */
using System;

namespace CraftingDead {

	[Serializable]
	public enum EWeaponType : byte {
		Hand = 0,
		Pickaxe,
		Axe,
		Shovel,
		Hammer,
		Sharp,
		Arrow,
		Knife,
		Bow,
		Spear,
		BowWithoutArrow
	}

}
