// Stand-in for UnityEngine.Ray (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Half-line from origin along a unit direction (Camera.ScreenPointToRay, Physics.Raycast).</summary>
	public struct Ray
	{
		private Vector3 m_Direction;

		/// <summary>The direction is stored normalised.</summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get; set; }

		public Vector3 direction
		{
			get => m_Direction;
			set => m_Direction = value.normalized;
		}
	}
}
