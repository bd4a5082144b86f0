using System.Collections.Generic;

namespace CraftingDead
{
	/// <summary>
	/// Value comparer for dictionaries keyed by column.
	/// </summary>
	public struct CPosition2Comparer : IEqualityComparer<CPosition2>
	{
		public bool Equals(CPosition2 a, CPosition2 b)
		{
			return a == b;
		}

		public int GetHashCode(CPosition2 pPosition)
		{
			return pPosition.GetHashCode();
		}
	}
}
