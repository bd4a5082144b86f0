using System;

namespace CraftingDead {
	/// <summary>
	/// Serialized by number. Append new creatures after Camel (15) so existing assignments keep
	/// their type.
	/// </summary>
	[Serializable]
	public enum ENpcType {
		None = 0,
		ZombieFatBoy,
		Sheep,
		Horse,
		Cow,
		Skeleton,
		ZombieBee,
		ZombieSpider,
		FingerDog,
		ZombieBasicPro,
		Chicken,
		Zombie,
		Bear,
		Pig,
		Doe,
		Camel,
	}
}
