// Stand-in for UnityEngine.Collider (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>
	/// Base of the colliders. It takes part in physics queries while it is enabled and its object is
	/// in the scene and active. The physics step (PhysicsStep) sends its collision and trigger messages.
	/// </summary>
	public class Collider : Component
	{
		public Collider()
		{
			PhysicsQuery.Add(this);
		}

		/// <summary>A collider has its own enabled flag (it is not a Behaviour).</summary>
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		/// <summary>Whether physics queries see this collider now.</summary>
		internal bool takesPart => enabled && gameObject != null && gameObject.inScene && gameObject.activeInHierarchy;

		/// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody lBody = t.GetComponent<Rigidbody>();
					if (lBody != null)
						return lBody;
				}

				return null;
			}
		}

		#region Shape queries (overridden by each collider type)
		internal virtual bool RaycastShape(Vector3 pOrigin, Vector3 pDirection, float pMaxDistance, out float pDistance, out Vector3 pNormal)
		{
			if (GetShape(out PhysicsQuery.Shape lShape))
			{
				if (lShape.isSphere)
					return PhysicsQuery.RaySphere(lShape.center, lShape.radius, pOrigin, pDirection, pMaxDistance, out pDistance, out pNormal);
				return PhysicsQuery.RayBox(lShape, pOrigin, pDirection, pMaxDistance, out pDistance, out pNormal);
			}

			pDistance = 0f;
			pNormal = Vector3.zero;
			return false;
		}

		internal virtual bool OverlapShape(PhysicsQuery.Shape pShape)
		{
			return GetShape(out PhysicsQuery.Shape lShape) && PhysicsQuery.ShapeShape(pShape, lShape);
		}

		/// <summary>The first distance along pDirection (at most pDistance) at which pShape touches this collider.</summary>
		internal virtual bool SweepShape(PhysicsQuery.Shape pShape, Vector3 pDirection, float pDistance, out float pTime)
		{
			pTime = 0f;
			if (!GetShape(out PhysicsQuery.Shape lShape))
				return false;

			lShape.GetAabb(out Vector3 lMin, out Vector3 lMax);
			return PhysicsQuery.SweepByOverlap(pShape, pDirection, pDistance, lMin, lMax, s => PhysicsQuery.ShapeShape(s, lShape), out pTime);
		}

		/// <summary>Contact point and surface normal for a shape touching this collider.</summary>
		internal virtual void GetContact(PhysicsQuery.Shape pShape, Vector3 pDirection, out Vector3 pPoint, out Vector3 pNormal)
		{
			pPoint = pShape.center;
			pNormal = -pDirection;
			if (!GetShape(out PhysicsQuery.Shape lShape))
				return;

			if (lShape.isSphere)
			{
				Vector3 lOut = pShape.isSphere ? pShape.center - lShape.center : PhysicsQuery.ClosestOnBox(pShape, lShape.center) - lShape.center;
				pNormal = lOut.sqrMagnitude > 1e-12f ? lOut.normalized : -pDirection;
				pPoint = lShape.center + pNormal * lShape.radius;
			}
			else
			{
				pPoint = PhysicsQuery.ClosestOnBox(lShape, pShape.center);
				pNormal = PhysicsQuery.BoxFaceNormal(lShape, pShape.center);
			}
		}

		/// <summary>The collider as a world-space box or sphere; false for colliders that are neither.</summary>
		internal virtual bool GetShape(out PhysicsQuery.Shape pShape)
		{
			pShape = default;
			return false;
		}
		#endregion
	}
}
