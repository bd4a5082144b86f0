using System;
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// Integer block position, y up. A struct: callers copy it and change the copy. The fields
	/// x, y, z are the JSON names in saves.
	/// </summary>
	[Serializable]
	public struct CPosition3 : IEquatable<CPosition3>
	{
		public int x;
		public int y;
		public int z;

		public static readonly CPosition3 zero = new CPosition3(0, 0, 0);
		public static readonly CPosition3 up = new CPosition3(0, 1, 0);
		public static readonly CPosition3 down = new CPosition3(0, -1, 0);
		public static readonly CPosition3 left = new CPosition3(-1, 0, 0);
		public static readonly CPosition3 right = new CPosition3(1, 0, 0);
		public static readonly CPosition3 forward = new CPosition3(0, 0, 1);
		public static readonly CPosition3 back = new CPosition3(0, 0, -1);

		public CPosition3(int pX, int pY, int pZ)
		{
			x = pX;
			y = pY;
			z = pZ;
		}

		/// <summary>
		/// pRound true rounds each component to the nearest integer, false floors it.
		/// </summary>
		public CPosition3(Vector3 pVector, bool pRound)
		{
			if (pRound)
			{
				x = (int)Math.Round(pVector.x);
				y = (int)Math.Round(pVector.y);
				z = (int)Math.Round(pVector.z);
			}
			else
			{
				x = (int)Math.Floor(pVector.x);
				y = (int)Math.Floor(pVector.y);
				z = (int)Math.Floor(pVector.z);
			}
		}

		/// <summary>
		/// Rounds, so rotated offsets such as 0.99999994 become 1.
		/// </summary>
		public static implicit operator CPosition3(Vector3 pVector)
		{
			return new CPosition3(pVector, true);
		}

		public static CPosition3 operator +(CPosition3 a, CPosition3 b)
		{
			return new CPosition3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static CPosition3 operator -(CPosition3 a, CPosition3 b)
		{
			return new CPosition3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static CPosition3 operator *(CPosition3 a, int b)
		{
			return new CPosition3(a.x * b, a.y * b, a.z * b);
		}

		/// <summary>
		/// Truncating integer division, the same as dividing each field with /=.
		/// </summary>
		public static CPosition3 operator /(CPosition3 a, int b)
		{
			return new CPosition3(a.x / b, a.y / b, a.z / b);
		}

		/// <summary>
		/// Rotates the point as a Vector3, then rounds.
		/// </summary>
		public static CPosition3 operator *(CPosition3 a, Quaternion b)
		{
			return b * a.ToVector3();
		}

		public static bool operator ==(CPosition3 a, CPosition3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(CPosition3 a, CPosition3 b)
		{
			return !(a == b);
		}

		public static float Distance3D(CPosition3 a, CPosition3 b)
		{
			float dx = a.x - b.x;
			float dy = a.y - b.y;
			float dz = a.z - b.z;
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		public Vector3 ToVector3()
		{
			return new Vector3(x, y, z);
		}

		/// <summary>
		/// The ground plane: (x, z).
		/// </summary>
		public CPosition2 ToPosition2()
		{
			return new CPosition2(x, z);
		}

		public CPosition3 Append(int pX, int pY, int pZ)
		{
			return new CPosition3(x + pX, y + pY, z + pZ);
		}

		public bool Equals(CPosition3 pOther)
		{
			return this == pOther;
		}

		public override bool Equals(object pOther)
		{
			return pOther is CPosition3 && this == (CPosition3)pOther;
		}

		public override int GetHashCode()
		{
			return (x * 73856093) ^ (y * 19349663) ^ (z * 83492791);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}
}
