namespace CraftingDead {
	/// <summary>
	/// Bit set: callers test (oCategory &amp; pCategory) == oCategory, and None (0) passes any test.
	/// The table assigns Normal to blocks and Equipment to tools, while consumers test Block and
	/// Weapon, so those two are the same bits under a second name.
	/// </summary>
	[System.Flags]
	public enum EBlockCategory {
		None = 0,
		Normal = 1,
		Block = Normal,
		Equipment = 2,
		Weapon = Equipment,
		Food = 4,
		Armor = 8,
		CraftItem = 16
	}
}
