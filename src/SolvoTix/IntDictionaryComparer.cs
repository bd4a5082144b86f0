using System.Collections.Generic;

namespace SolvoTix
{
	/// <summary>
	/// Plain int key comparer for dictionaries.
	/// </summary>
	public class IntDictionaryComparer : IEqualityComparer<int>
	{
		public bool Equals(int pX, int pY)
		{
			return pX == pY;
		}

		public int GetHashCode(int pValue)
		{
			return pValue;
		}
	}
}
