// Stand-in for UnityEngine.BoxCollider (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>A box in the object's local space, oriented and scaled by its transform.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;

		public Vector3 size { get; set; } = Vector3.one;

		internal override bool GetShape(out PhysicsQuery.Shape pShape)
		{
			PhysicsQuery.GetPose(transform, out Vector3 lPosition, out Quaternion lRotation, out Vector3 lScale);
			pShape = new PhysicsQuery.Shape
			{
				center = lPosition + lRotation * Vector3.Scale(lScale, center),
				axisX = lRotation * Vector3.right,
				axisY = lRotation * Vector3.up,
				axisZ = lRotation * Vector3.forward,
				half = new Vector3(Math.Abs(lScale.x * size.x), Math.Abs(lScale.y * size.y), Math.Abs(lScale.z * size.z)) * 0.5f,
			};
			return true;
		}
	}
}
