// Stand-in for UnityEngine.Renderer (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Base of the renderers: holds its material and enabled flag; nothing is drawn. Reading
	/// material first gives the renderer its own copy of the shared material.
	/// </summary>
	public class Renderer : Component
	{
		// The copy made for this renderer; the id tells a clone (which gets these fields) it is not its own.
		private Material ownMaterial;
		private int ownMaterialFor;

		/// <summary>A renderer has its own enabled flag (it is not a Behaviour).</summary>
		public bool enabled { get; set; } = true;

		public Material sharedMaterial { get; set; }

		public Material material
		{
			get
			{
				if (sharedMaterial != null && !(ReferenceEquals(ownMaterial, sharedMaterial) && ownMaterialFor == GetInstanceID()))
				{
					ownMaterial = new Material(sharedMaterial);
					ownMaterialFor = GetInstanceID();
					sharedMaterial = ownMaterial;
				}

				return sharedMaterial;
			}
		}

		/// <summary>The world-space box around the shown mesh (a point at the position if there is none).</summary>
		public Bounds bounds
		{
			get
			{
				Mesh lMesh = GetMesh();
				if (lMesh == null)
					return new Bounds(transform.position, Vector3.zero);

				PhysicsQuery.GetPose(transform, out Vector3 lPosition, out Quaternion lRotation, out Vector3 lScale);
				Bounds lLocal = lMesh.bounds;
				Vector3 lMin = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
				Vector3 lMax = -lMin;
				for (int i = 0; i < 8; i++)
				{
					Vector3 lCorner = lLocal.center + Vector3.Scale(lLocal.extents, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
					Vector3 v = lPosition + lRotation * Vector3.Scale(lScale, lCorner);
					lMin = new Vector3(Math.Min(lMin.x, v.x), Math.Min(lMin.y, v.y), Math.Min(lMin.z, v.z));
					lMax = new Vector3(Math.Max(lMax.x, v.x), Math.Max(lMax.y, v.y), Math.Max(lMax.z, v.z));
				}

				return new Bounds((lMin + lMax) * 0.5f, lMax - lMin);
			}
		}

		internal virtual Mesh GetMesh()
		{
			return null;
		}
	}
}
