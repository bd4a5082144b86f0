/*
 * Serializable NPC categories numbered 0 to 5, with None as the default.
 */
using System;
using UnityEngine;


namespace CraftingDead {
	[Serializable]
	public enum ENpcCategory {
		None = 0,
		Friendly,
		Enemy,
		Zombified,
		Guard,
		Animal,
	}
}
