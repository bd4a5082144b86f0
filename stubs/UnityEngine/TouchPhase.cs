// Stand-in for UnityEngine.TouchPhase (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>The stage of a touch in its frame; values as in the engine.</summary>
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}
}
