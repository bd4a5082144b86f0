namespace CraftingDead
{
	/// <summary>
	/// Layer indices of the project (user layers start at 8), compared with and assigned to
	/// gameObject.layer.
	/// </summary>
	public static class Layer
	{
		public const int Default = 0;
		public const int IgnoreRaycast = 2;
		public const int Chunk = 8;
		public const int Player = 9;
		public const int NPC = 10;
		public const int NPCDead = 11;
		public const int Light = 12;
	}
}
