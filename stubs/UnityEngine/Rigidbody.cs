// Stand-in for UnityEngine.Rigidbody (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>
	/// A body moved by the physics step (PhysicsStep): a position set here is reached at the next
	/// step, as far as colliders let it, and with useGravity it falls until it stands on one. A
	/// kinematic body is only placed where it is told. SweepTest is a real query.
	/// </summary>
	public class Rigidbody : Component
	{
		private bool hasTarget;
		private Vector3 target;

		public Rigidbody()
		{
			PhysicsStep.Add(this);
		}

		/// <summary>The body's position; a new value is applied to the transform at the next physics step.</summary>
		public Vector3 position
		{
			get { return hasTarget ? target : transform.position; }
			set
			{
				target = value;
				hasTarget = true;
			}
		}

		public float drag { get; set; }

		public bool freezeRotation { get; set; }

		public bool useGravity { get; set; } = true;

		/// <summary>Moved by its scripts only: no gravity and no stop at colliders.</summary>
		public bool isKinematic { get; set; }

		/// <summary>Downward speed gained by gravity since the body last stood on something (m/s).</summary>
		internal float fallSpeed;

		/// <summary>Hands the position set since the last step to the step, once.</summary>
		internal bool TakeTarget(out Vector3 pTarget)
		{
			pTarget = target;
			bool lHad = hasTarget;
			hasTarget = false;
			return lHad;
		}

		/// <summary>
		/// Would the body's solid colliders touch another collider if moved up to maxDistance along
		/// direction? A zero direction tests for overlap where they are. Hits of the body's own
		/// colliders are skipped; triangles and faces merely touching are not hits.
		/// </summary>
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance, QueryTriggerInteraction queryTriggerInteraction)
		{
			return PhysicsQuery.Sweep(this, direction, maxDistance, queryTriggerInteraction, out hitInfo);
		}
	}
}
