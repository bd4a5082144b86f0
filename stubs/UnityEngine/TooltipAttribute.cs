// Stand-in for UnityEngine.TooltipAttribute (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Inspector tooltip of a field (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}
