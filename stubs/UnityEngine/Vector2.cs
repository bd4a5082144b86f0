// Stand-in for UnityEngine.Vector2 (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 one => new Vector2(1f, 1f);

		public float sqrMagnitude => x * x + y * y;
		public float magnitude => (float)Math.Sqrt(x * x + y * y);

		/// <summary>Unit length copy; zero when the length is 1e-5 or less.</summary>
		public Vector2 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1E-05f ? new Vector2(x / m, y / m) : zero;
			}
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

		/// <summary>Approximate: equal when the squared distance is below 1e-10.</summary>
		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

		public override bool Equals(object other) => other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}
}
