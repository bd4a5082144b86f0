// Stand-in for UnityEngine.Random (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>The global random stream, backed by System.Random; a lock makes it safe from any thread.</summary>
	public static class Random
	{
		private static readonly System.Random generator = new System.Random();
		private static readonly object sync = new object();

		/// <summary>Steps of value: 2^24, the float mantissa resolution.</summary>
		private const int C_STEPS = 1 << 24;

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value
		{
			get
			{
				lock (sync)
				{
					return generator.Next(C_STEPS + 1) / (float)C_STEPS;
				}
			}
		}

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;

		/// <summary>An int in [min, max), the upper bound excluded; min when max <= min.</summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			lock (sync)
			{
				return (int)(min + generator.NextInt64((long)max - min));
			}
		}

		/// <summary>A uniform random point inside the unit disc.</summary>
		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle, radius;
				lock (sync)
				{
					angle = generator.NextDouble() * 2.0 * Math.PI;
					radius = Math.Sqrt(generator.NextDouble());
				}
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}
}
