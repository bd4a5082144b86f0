using System.Collections.Generic;

namespace CraftingDead
{
	/// <summary>
	/// Value comparer for dictionaries keyed by block or chunk position.
	/// </summary>
	public struct CPosition3Comparer : IEqualityComparer<CPosition3>
	{
		public bool Equals(CPosition3 a, CPosition3 b)
		{
			return a == b;
		}

		public int GetHashCode(CPosition3 pPosition)
		{
			return pPosition.GetHashCode();
		}
	}
}
