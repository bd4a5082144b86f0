namespace CraftingDead
{
	/// <summary>
	/// Layer masks passed to ray casts and overlap tests, built from the indices in Layer.
	/// </summary>
	public static class LayerMasks
	{
		/// <summary>
		/// Chunk colliders only: the ground NPCs walk on.
		/// </summary>
		public const int Chunk = 1 << Layer.Chunk;

		/// <summary>
		/// The player and live NPCs: a block is not built where they stand.
		/// </summary>
		public const int Living = (1 << Layer.Player) | (1 << Layer.NPC);

		/// <summary>
		/// Every solid thing: default objects, chunks, the player and live NPCs.
		/// </summary>
		public const int Collidable = (1 << Layer.Default) | Chunk | Living;

		/// <summary>
		/// Solid things except the player: the obstacles an NPC sees in front of it.
		/// </summary>
		public const int NotPlayer = Collidable & ~(1 << Layer.Player);

		/// <summary>
		/// The player's aim: everything but light triggers, the player himself, dead NPCs and
		/// Ignore Raycast.
		/// </summary>
		public const int WithoutLight = ~((1 << Layer.Light) | (1 << Layer.Player) | (1 << Layer.NPCDead) | (1 << Layer.IgnoreRaycast));
	}
}
