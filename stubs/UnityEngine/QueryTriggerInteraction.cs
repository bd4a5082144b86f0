// Stand-in for UnityEngine.QueryTriggerInteraction (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Whether physics queries hit trigger colliders.</summary>
	public enum QueryTriggerInteraction
	{
		UseGlobal = 0,
		Ignore = 1,
		Collide = 2,
	}
}
