// Stand-in for UnityEngine.RequireComponent (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>AddComponent first adds the named component when the GameObject lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}
}
