// Stand-in for UnityEngine.AnimationClip (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>An animation asset; only referenced.</summary>
	public sealed class AnimationClip : Object
	{
	}
}
