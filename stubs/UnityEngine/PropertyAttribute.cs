// Stand-in for UnityEngine.PropertyAttribute (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Base of the inspector field attributes (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute
	{
	}
}
