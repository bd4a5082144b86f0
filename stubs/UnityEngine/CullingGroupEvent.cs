// Stand-in for UnityEngine.CullingGroupEvent (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>A visibility change of one sphere of a CullingGroup.</summary>
	public struct CullingGroupEvent
	{
		public bool isVisible { get; }
	}
}
