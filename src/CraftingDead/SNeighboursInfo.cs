namespace CraftingDead
{
	/// <summary>
	/// The six chunks around a chunk being meshed; any of them may be null (not loaded).
	/// </summary>
	public struct SNeighboursInfo
	{
		public CChunk right;
		public CChunk left;
		public CChunk up;
		public CChunk down;
		public CChunk forward;
		public CChunk back;
	}
}
