// Stand-in for UnityEngine.BoundingSphere (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Sphere handed to a CullingGroup.</summary>
	public struct BoundingSphere
	{
		public Vector3 position;
		public float radius;
	}
}
