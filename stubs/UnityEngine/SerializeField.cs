// Stand-in for UnityEngine.SerializeField (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Marks a non-public field as serialized (copied by Instantiate, written by JsonUtility).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
