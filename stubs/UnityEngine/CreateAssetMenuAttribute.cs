// Stand-in for UnityEngine.CreateAssetMenuAttribute (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Editor asset-menu entry of a ScriptableObject type (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string menuName { get; set; }

		public string fileName { get; set; }
	}
}
