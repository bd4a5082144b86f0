// Stand-in for UnityEngine.HeaderAttribute (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Inspector header above a field (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}
