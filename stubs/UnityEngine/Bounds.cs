// Stand-in for UnityEngine.Bounds (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Axis-aligned box given by its centre and full size.</summary>
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		/// <summary>Half the size.</summary>
		public Vector3 extents => size * 0.5f;
	}
}
