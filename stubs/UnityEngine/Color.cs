// Stand-in for UnityEngine.Color (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>RGBA colour with float channels, normally 0..1.</summary>
	[Serializable]
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>Opaque colour (a = 1).</summary>
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color clear => new Color(0f, 0f, 0f, 0f);

		/// <summary>Channel-wise a + (b - a) * t with t clamped to [0, 1].</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}
}
