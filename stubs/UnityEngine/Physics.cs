// Stand-in for UnityEngine.Physics (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Scene queries against the enabled colliders of active objects (boxes, spheres and mesh
	/// triangles). Only colliders whose layer is in the mask are seen; a ray hits the nearest one
	/// within the distance. The simulation is PhysicsStep.
	/// </summary>
	public static class Physics
	{
		public const int AllLayers = -1;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return PhysicsQuery.Raycast(ray.origin, ray.direction, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			return PhysicsQuery.Raycast(origin, direction, maxDistance, layerMask, queryTriggerInteraction, out RaycastHit lHit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			return PhysicsQuery.Raycast(origin, direction, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
		}

		/// <summary>The colliders that overlap the box (centre, half size, rotation).</summary>
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			PhysicsQuery.Shape lBox = new PhysicsQuery.Shape
			{
				center = center,
				axisX = orientation * Vector3.right,
				axisY = orientation * Vector3.up,
				axisZ = orientation * Vector3.forward,
				half = new Vector3(Math.Abs(halfExtents.x), Math.Abs(halfExtents.y), Math.Abs(halfExtents.z)),
			};
			return PhysicsQuery.OverlapBox(lBox, layerMask, queryTriggerInteraction);
		}
	}
}
