/*
 * Serializable particle kinds: None is 0, Blood is 1 and BloodSmall is 2.
 */
using System;

namespace CraftingDead {
	[Serializable]
	public enum EParticleType {
		None,
		Blood,
		BloodSmall,
	}
}
