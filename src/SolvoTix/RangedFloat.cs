using System;

namespace SolvoTix
{
	/// <summary>
	/// A float range set in the inspector; see MinMaxRangeAttribute.
	/// </summary>
	[Serializable]
	public struct RangedFloat
	{
		public float minValue;
		public float maxValue;
	}
}
