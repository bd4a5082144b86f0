// Stand-in for UnityEngine.HideInInspector (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Hides a field in the inspector (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
