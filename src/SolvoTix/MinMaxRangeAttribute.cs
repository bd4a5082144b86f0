using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Limits for a RangedFloat field in the inspector.
	/// </summary>
	public class MinMaxRangeAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;

		public MinMaxRangeAttribute(float pMin, float pMax)
		{
			min = pMin;
			max = pMax;
		}
	}
}
