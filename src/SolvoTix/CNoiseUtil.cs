using System;

namespace SolvoTix
{
	/// <summary>
	/// Smooth 3D gradient (Perlin-type) noise, mapped to [0, 1].
	/// </summary>
	public static class CNoiseUtil
	{
		private static readonly int[] permutation = CreatePermutation();

		/// <summary>
		/// Coherent noise in [0, 1]; nearby inputs give nearby values, and integer lattice points
		/// give 0.5.
		/// </summary>
		public static float GetNoise(float pX, float pY, float pZ)
		{
			int xi = (int)Math.Floor(pX);
			int yi = (int)Math.Floor(pY);
			int zi = (int)Math.Floor(pZ);
			float x = pX - xi;
			float y = pY - yi;
			float z = pZ - zi;
			xi &= 255;
			yi &= 255;
			zi &= 255;

			float u = Fade(x);
			float v = Fade(y);
			float w = Fade(z);

			int a = permutation[xi] + yi;
			int aa = permutation[a] + zi;
			int ab = permutation[a + 1] + zi;
			int b = permutation[xi + 1] + yi;
			int ba = permutation[b] + zi;
			int bb = permutation[b + 1] + zi;

			float value = Lerp(w,
				Lerp(v,
					Lerp(u, Grad(permutation[aa], x, y, z), Grad(permutation[ba], x - 1, y, z)),
					Lerp(u, Grad(permutation[ab], x, y - 1, z), Grad(permutation[bb], x - 1, y - 1, z))),
				Lerp(v,
					Lerp(u, Grad(permutation[aa + 1], x, y, z - 1), Grad(permutation[ba + 1], x - 1, y, z - 1)),
					Lerp(u, Grad(permutation[ab + 1], x, y - 1, z - 1), Grad(permutation[bb + 1], x - 1, y - 1, z - 1))));

			float result = (value + 1f) * 0.5f;
			return result < 0f ? 0f : (result > 1f ? 1f : result);
		}

		/// <summary>
		/// A fixed shuffle of 0..255, repeated twice so lookups need no wrap.
		/// </summary>
		private static int[] CreatePermutation()
		{
			int[] table = new int[256];
			for (int i = 0; i < 256; i++)
			{
				table[i] = i;
			}
			Random random = new Random(1337);
			for (int i = 255; i > 0; i--)
			{
				int j = random.Next(i + 1);
				int swap = table[i];
				table[i] = table[j];
				table[j] = swap;
			}

			int[] doubled = new int[512];
			for (int i = 0; i < 512; i++)
			{
				doubled[i] = table[i & 255];
			}
			return doubled;
		}

		private static float Fade(float pT)
		{
			return pT * pT * pT * (pT * (pT * 6f - 15f) + 10f);
		}

		private static float Lerp(float pT, float pA, float pB)
		{
			return pA + pT * (pB - pA);
		}

		/// <summary>
		/// Dot product with one of 12 cube-edge gradient directions picked by the hash.
		/// </summary>
		private static float Grad(int pHash, float pX, float pY, float pZ)
		{
			int h = pHash & 15;
			float u = h < 8 ? pX : pY;
			float v = h < 4 ? pY : (h == 12 || h == 14 ? pX : pZ);
			return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
		}
	}
}
