// Stand-in for UnityEngine.RangeAttribute (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Inspector slider range of a field (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
