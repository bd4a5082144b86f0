// Stand-in for UnityEngine.WaitForEndOfFrame (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Suspends a coroutine until the end of the current frame (after LateUpdate).</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
