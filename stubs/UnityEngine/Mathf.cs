// Stand-in for UnityEngine.Mathf (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		#region Rounding
		public static float Ceil(float f) => (float)Math.Ceiling(f);

		/// <summary>Nearest int; halves go to the even neighbour (42.5 -> 42, 43.5 -> 44).</summary>
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);

		/// <summary>1 for f >= 0 (so Sign(0) == 1), else -1.</summary>
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		#endregion

		#region Clamping and min/max
		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
			{
				value = min;
			}
			else if (value > max)
			{
				value = max;
			}
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min)
			{
				value = min;
			}
			else if (value > max)
			{
				value = max;
			}
			return value;
		}

		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		public static int Min(int a, int b) => a < b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		#endregion

		#region Interpolation
		/// <summary>a + (b - a) * t with t clamped to [0, 1].</summary>
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

		/// <summary>Like Lerp, but in degrees and along the shorter way round the 360 wrap.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = (b - a) - (float)Math.Floor((b - a) / 360f) * 360f;
			if (delta > 180f)
			{
				delta -= 360f;
			}
			return a + delta * Clamp01(t);
		}
		#endregion

		/// <summary>Smooth 2-D gradient noise in [0, 1]; 0.5 on whole-number coordinates.</summary>
		public static float PerlinNoise(float x, float y) => CPerlin.Noise(x, y);

		/// <summary>Classic 2-D Perlin noise over a fixed permutation made once from a fixed seed.</summary>
		private static class CPerlin
		{
			private static readonly int[] perm = BuildPermutation(1234567);

			private static int[] BuildPermutation(int pSeed)
			{
				int[] p = new int[256];
				for (int i = 0; i < 256; i++)
				{
					p[i] = i;
				}
				// Fisher-Yates with a small fixed LCG, so the table never depends on the runtime.
				uint state = (uint)pSeed;
				for (int i = 255; i > 0; i--)
				{
					state = state * 1664525u + 1013904223u;
					int j = (int)((state >> 8) % (uint)(i + 1));
					int t = p[i];
					p[i] = p[j];
					p[j] = t;
				}
				int[] doubled = new int[512];
				for (int i = 0; i < 512; i++)
				{
					doubled[i] = p[i & 255];
				}
				return doubled;
			}

			private static double Fade(double t) => t * t * t * (t * (t * 6.0 - 15.0) + 10.0);

			private static double Grad(int pHash, double pX, double pY)
			{
				switch (pHash & 7)
				{
					case 0: return pX + pY;
					case 1: return -pX + pY;
					case 2: return pX - pY;
					case 3: return -pX - pY;
					case 4: return pX;
					case 5: return -pX;
					case 6: return pY;
					default: return -pY;
				}
			}

			public static float Noise(float pX, float pY)
			{
				double fx = Math.Floor(pX), fy = Math.Floor(pY);
				int xi = (int)((long)fx & 255), yi = (int)((long)fy & 255);
				double x = pX - fx, y = pY - fy;
				double u = Fade(x), v = Fade(y);

				int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1];
				int ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];

				double x1 = Lerp(Grad(aa, x, y), Grad(ba, x - 1.0, y), u);
				double x2 = Lerp(Grad(ab, x, y - 1.0), Grad(bb, x - 1.0, y - 1.0), u);
				double n = Lerp(x1, x2, v);

				// n lies within about [-1, 1]; map to [0, 1].
				return Clamp01((float)(0.5 + 0.5 * n));
			}

			private static double Lerp(double a, double b, double t) => a + (b - a) * t;
		}
	}
}
