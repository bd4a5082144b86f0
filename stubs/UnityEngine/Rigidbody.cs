// Stand-in for UnityEngine.Rigidbody (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>
	/// A body that is not simulated: its settings are held, and position moves the transform
	/// directly. SweepTest is a real query.
	/// </summary>
	public class Rigidbody : Component
	{
		/// <summary>The world position of the transform.</summary>
		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public float drag { get; set; }

		public bool freezeRotation { get; set; }

		public bool useGravity { get; set; } = true;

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
