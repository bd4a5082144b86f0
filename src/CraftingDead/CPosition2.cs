using System;

namespace CraftingDead
{
	/// <summary>
	/// Integer pair: a column (x, z) of the world, an atlas tile (column, row) or a ring offset.
	/// A struct: callers copy it and change the copy. JSON names are x, y.
	/// </summary>
	[Serializable]
	public struct CPosition2 : IEquatable<CPosition2>
	{
		public int x;
		public int y;

		public static readonly CPosition2 zero = new CPosition2(0, 0);

		public CPosition2(int pX, int pY)
		{
			x = pX;
			y = pY;
		}

		public static bool operator ==(CPosition2 a, CPosition2 b)
		{
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(CPosition2 a, CPosition2 b)
		{
			return !(a == b);
		}

		public bool Equals(CPosition2 pOther)
		{
			return this == pOther;
		}

		public override bool Equals(object pOther)
		{
			return pOther is CPosition2 && this == (CPosition2)pOther;
		}

		public override int GetHashCode()
		{
			return (x * 73856093) ^ (y * 19349663);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}
}
