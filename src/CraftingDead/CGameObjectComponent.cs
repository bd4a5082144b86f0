using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// Sits on a block model prefab under Resources/Prefabs/. The model mesh is merged into the
	/// chunk mesh (from the prefab) or shown as an instance in the hand.
	/// </summary>
	public class CGameObjectComponent : MonoBehaviour
	{
		[Tooltip("Offset of the model from the block centre")]
		public Vector3 posOffset;

		private MeshFilter meshFilter;

		/// <summary>
		/// The model's shared mesh (read from the prefab).
		/// </summary>
		public Mesh sharedMesh
		{
			get { return MeshFilter.sharedMesh; }
		}

		/// <summary>
		/// This object's own mesh instance.
		/// </summary>
		public Mesh mesh
		{
			get { return MeshFilter.mesh; }
		}

		private MeshFilter MeshFilter
		{
			get
			{
				if (meshFilter == null)
				{
					meshFilter = GetComponent<MeshFilter>();
				}
				return meshFilter;
			}
		}
	}
}
