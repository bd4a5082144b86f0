// Stand-in for UnityEngine.RaycastHit (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>What a physics query hit. A default value has no collider.</summary>
	public struct RaycastHit
	{
		private Collider hitCollider;

		internal RaycastHit(Collider pCollider, Vector3 pPoint, Vector3 pNormal, float pDistance)
		{
			hitCollider = pCollider;
			point = pPoint;
			normal = pNormal;
			distance = pDistance;
		}

		public Collider collider => hitCollider;

		/// <summary>World-space point of impact.</summary>
		public Vector3 point { get; set; }

		/// <summary>Surface normal at the point.</summary>
		public Vector3 normal { get; set; }

		/// <summary>From the ray origin (or the swept body) to the point.</summary>
		public float distance { get; set; }

		/// <summary>The Rigidbody the collider belongs to, or null.</summary>
		public Rigidbody rigidbody => hitCollider != null ? hitCollider.attachedRigidbody : null;

		/// <summary>The transform of the collider's Rigidbody if it has one, otherwise of the collider.</summary>
		public Transform transform
		{
			get
			{
				if (hitCollider == null)
					return null;

				Rigidbody lBody = hitCollider.attachedRigidbody;
				return lBody != null ? lBody.transform : hitCollider.transform;
			}
		}
	}
}
