// Stand-in for UnityEngine.SphereCollider (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>A sphere in the object's local space; its radius grows with the largest scale axis.</summary>
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;

		public float radius { get; set; } = 0.5f;

		internal override bool GetShape(out PhysicsQuery.Shape pShape)
		{
			PhysicsQuery.GetPose(transform, out Vector3 lPosition, out Quaternion lRotation, out Vector3 lScale);
			float lScaleMax = Math.Max(Math.Abs(lScale.x), Math.Max(Math.Abs(lScale.y), Math.Abs(lScale.z)));
			pShape = new PhysicsQuery.Shape
			{
				isSphere = true,
				center = lPosition + lRotation * Vector3.Scale(lScale, center),
				radius = Math.Abs(radius) * lScaleMax,
			};
			return true;
		}
	}
}
