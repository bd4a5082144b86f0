/*
 * Byte-backed damage kinds numbered 0 to 8 in declaration order, None first.
 */
using UnityEngine;

namespace CraftingDead {
	public enum EDamageType : byte {
		None,
		DamageSoft,
		DamageWood,
		DamageHard,
		DamageEnemy,
		DamageNone,
		BurningEnemy,
		FrozenEnemy,
		BlockedEnemy
	}
}
