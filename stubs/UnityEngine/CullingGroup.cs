// Stand-in for UnityEngine.CullingGroup (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds the spheres, camera and callback given to it. Nothing is culled, so every sphere stays
	/// as it starts (visible) and onStateChanged is never raised.
	/// </summary>
	public class CullingGroup : IDisposable
	{
		public delegate void StateChanged(CullingGroupEvent sphere);

		private BoundingSphere[] spheres = new BoundingSphere[0];

		public bool enabled { get; set; } = true;

		public StateChanged onStateChanged { get; set; }

		public Camera targetCamera { get; set; }

		public void SetBoundingSpheres(BoundingSphere[] array)
		{
			spheres = array ?? new BoundingSphere[0];
		}

		public void SetBoundingSphereCount(int count)
		{
		}

		public void Dispose()
		{
			spheres = new BoundingSphere[0];
			onStateChanged = null;
			targetCamera = null;
		}
	}
}
