// Stand-in for UnityEngine.Vector3 (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Left-handed, Y up, Z forward, as in the engine.</summary>
	[Serializable]
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			this.z = 0f;
		}

		#region Constants
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);
		#endregion

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		/// <summary>Unit length copy; zero when the length is 1e-5 or less.</summary>
		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1E-05f ? new Vector3(x / m, y / m, z / m) : zero;
			}
		}

		#region Static methods
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 Cross(Vector3 a, Vector3 b) =>
			new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		/// <summary>Component-wise product.</summary>
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		/// <summary>Unsigned angle in degrees, 0..180; 0 if either vector is (near) zero.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			double denominator = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
			if (denominator < 1E-15)
			{
				return 0f;
			}
			double cos = Math.Clamp(Dot(from, to) / denominator, -1.0, 1.0);
			return (float)(Math.Acos(cos) * (180.0 / Math.PI));
		}
		#endregion

		#region Operators
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		/// <summary>Approximate: equal when the squared distance is below 1e-10.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		#endregion

		public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}
}
