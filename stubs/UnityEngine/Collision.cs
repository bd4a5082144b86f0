// Stand-in for UnityEngine.Collision (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>
	/// The argument of OnCollisionEnter: the other collider and the contacts. The physics step
	/// (PhysicsStep) makes one without contacts.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; internal set; }

		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];

		public GameObject gameObject => collider != null ? collider.gameObject : null;

		/// <summary>The transform of the other Rigidbody if it has one, otherwise of the other collider.</summary>
		public Transform transform
		{
			get
			{
				if (collider == null)
					return null;

				Rigidbody lBody = collider.attachedRigidbody;
				return lBody != null ? lBody.transform : collider.transform;
			}
		}
	}
}
