namespace CraftingDead {
	/// <summary>
	/// Free way around an obstacle: Left or Right is the free side, Left | Right both, Front none.
	/// </summary>
	[System.Flags]
	public enum ECompositeDirection {
		None = 0,
		Left = 1,
		Right = 2,
		Front = 4
	}
}
