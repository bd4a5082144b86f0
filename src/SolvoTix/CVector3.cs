/*
 * Holds fixed Vector3 values as static readonly fields, plus two Euclidean distance helpers that
 * square the axis differences in float and take the root through System.Math.Sqrt in double before
 * casting back to float.
 */
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Cached Vector3 constants and distance helpers.
	/// </summary>
	public static class CVector3
	{
		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);
		public static readonly Vector3 one = new Vector3(1f, 1f, 1f);
		public static readonly Vector3 up = new Vector3(0f, 1f, 0f);
		public static readonly Vector3 down = new Vector3(0f, -1f, 0f);
		public static readonly Vector3 left = new Vector3(-1f, 0f, 0f);
		public static readonly Vector3 right = new Vector3(1f, 0f, 0f);
		public static readonly Vector3 forward = new Vector3(0f, 0f, 1f);
		public static readonly Vector3 back = new Vector3(0f, 0f, -1f);

		public static float Distance3D(Vector3 pA, Vector3 pB)
		{
			float x = pA.x - pB.x;
			float y = pA.y - pB.y;
			float z = pA.z - pB.z;
			// Example: (0,0,0) to (1,2,2) gives 1+4+4 = 9, so the distance is 3.
			return (float)System.Math.Sqrt(x * x + y * y + z * z);
		}

		/// <summary>
		/// Distance on the horizontal XZ plane; height is ignored.
		/// </summary>
		public static float Distance2D(Vector3 pA, Vector3 pB)
		{
			float x = pA.x - pB.x;
			float z = pA.z - pB.z;
			// Example: (0,5,0) to (3,-1,4) gives 9+16 = 25, so 5, whatever the y values.
			return (float)System.Math.Sqrt(x * x + z * z);
		}
	}
}
