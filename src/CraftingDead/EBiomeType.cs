namespace CraftingDead {
	/// <summary>
	/// None (0) means no biome and is never a generator biome; All is a wildcard in the config
	/// tables only.
	/// </summary>
	public enum EBiomeType {
		None = 0,
		All,
		Field,
		Desert,
		Tundra
	}
}
