namespace CraftingDead
{
	/// <summary>
	/// Link of a cell in a multi-cell object: the main cell holds (null, first filler), each
	/// filler holds (main cell, next filler), the last filler (main cell, null).
	/// </summary>
	public class CMultipleBlocksData
	{
		public CBlock parentBlock { get; private set; }
		public CBlock nextBlock { get; private set; }

		public CMultipleBlocksData(CBlock pParent, CBlock pNext)
		{
			parentBlock = pParent;
			nextBlock = pNext;
		}
	}
}
