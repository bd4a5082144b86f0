// Stand-in for UnityEngine.ContactPoint (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>One contact of a Collision.</summary>
	public struct ContactPoint
	{
		public Vector3 point { get; }

		public Vector3 normal { get; }
	}
}
