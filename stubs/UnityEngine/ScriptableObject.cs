// Stand-in for UnityEngine.ScriptableObject (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Base of data assets (configs, sound clip sets).</summary>
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}
}
