// Stand-in for SimplexNoise (2D simplex noise helper, global namespace), written from the project's call sites.
using System;

/// <summary>
/// 2D simplex noise in [-1, 1]. The static Seed picks the permutation table, so the same seed
/// always gives the same values (worlds are regenerated from their saved seed).
/// </summary>
public static class SimplexNoise
{
	/// <summary>Skew factor (sqrt(3) - 1) / 2: input space to the grid of triangles.</summary>
	private static readonly double F2 = (Math.Sqrt(3.0) - 1.0) / 2.0;
	/// <summary>Unskew factor (3 - sqrt(3)) / 6: back to input space.</summary>
	private static readonly double G2 = (3.0 - Math.Sqrt(3.0)) / 6.0;
	/// <summary>Brings the sum of the three corner contributions to about [-1, 1].</summary>
	private const double C_SCALE = 70.0;

	private static int seed;
	/// <summary>A permutation of 0..255 written twice, so indexes up to 511 need no wrapping.</summary>
	private static int[] perm = BuildPermutation(0);

	public static int Seed
	{
		get { return seed; }
		set
		{
			seed = value;
			perm = BuildPermutation(value);
		}
	}

	public static float Generate(float x, float y)
	{
		// A local copy keeps one table for the whole call, even if Seed changes meanwhile.
		int[] p = perm;

		// Find the triangle (simplex) that holds the point: skew, floor, unskew.
		double s = (x + y) * F2;
		int i = (int)Math.Floor(x + s);
		int j = (int)Math.Floor(y + s);
		double t = (i + j) * G2;
		double x0 = x - (i - t);
		double y0 = y - (j - t);

		// The lower triangle (x0 > y0) has its middle corner at (1,0), the upper one at (0,1).
		int i1 = (x0 > y0) ? 1 : 0;
		int j1 = 1 - i1;

		double x1 = x0 - i1 + G2;
		double y1 = y0 - j1 + G2;
		double x2 = x0 - 1.0 + 2.0 * G2;
		double y2 = y0 - 1.0 + 2.0 * G2;

		int ii = i & 255;
		int jj = j & 255;
		double n0 = Corner(p[ii + p[jj]], x0, y0);
		double n1 = Corner(p[ii + i1 + p[jj + j1]], x1, y1);
		double n2 = Corner(p[ii + 1 + p[jj + 1]], x2, y2);

		double result = C_SCALE * (n0 + n1 + n2);
		return (float)Math.Max(-1.0, Math.Min(1.0, result));
	}

	/// <summary>One corner's contribution: a radial falloff times the dot product with its gradient.</summary>
	private static double Corner(int pHash, double pX, double pY)
	{
		double falloff = 0.5 - pX * pX - pY * pY;
		if (falloff <= 0.0)
		{
			return 0.0;
		}

		falloff *= falloff;
		return falloff * falloff * Gradient(pHash, pX, pY);
	}

	/// <summary>Dot product with one of 8 gradients: the 4 diagonals and the 4 axis directions.</summary>
	private static double Gradient(int pHash, double pX, double pY)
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

	/// <summary>Shuffles 0..255 with a xorshift generator seeded from pSeed (Fisher-Yates).</summary>
	private static int[] BuildPermutation(int pSeed)
	{
		int[] values = new int[256];
		for (int k = 0; k < 256; k++)
		{
			values[k] = k;
		}

		uint state = unchecked((uint)pSeed * 2654435761u + 0x9E3779B9u);
		if (state == 0)
		{
			state = 1;
		}

		for (int k = 255; k > 0; k--)
		{
			state ^= state << 13;
			state ^= state >> 17;
			state ^= state << 5;
			int swap = (int)(state % (uint)(k + 1));
			int tmp = values[k];
			values[k] = values[swap];
			values[swap] = tmp;
		}

		int[] table = new int[512];
		for (int k = 0; k < 512; k++)
		{
			table[k] = values[k & 255];
		}
		return table;
	}
}
