// Stand-in for UnityEngine.SpaceAttribute (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Inspector spacing above a field (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}
