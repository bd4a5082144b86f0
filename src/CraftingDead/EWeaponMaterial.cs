using System;

namespace CraftingDead {

	/// <summary>
	/// Byte-backed and serialized by number. The values run in declaration order, from Stone 0 to
	/// Wooden 4.
	/// </summary>
	[Serializable]
	public enum EWeaponMaterial : byte {
		Stone = 0,
		Iron,
		Gold,
		Diamond,
		Wooden
	}
}
