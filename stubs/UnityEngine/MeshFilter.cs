// Stand-in for UnityEngine.MeshFilter (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Holds the mesh an object shows. Reading mesh first gives the object its own copy of the shared mesh.</summary>
	public sealed class MeshFilter : Component
	{
		// The copy made for this filter; the id tells a clone (which gets these fields) it is not its own.
		private Mesh ownMesh;
		private int ownMeshFor;

		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			get
			{
				if (sharedMesh != null && !(ReferenceEquals(ownMesh, sharedMesh) && ownMeshFor == GetInstanceID()))
				{
					ownMesh = sharedMesh.Duplicate();
					ownMeshFor = GetInstanceID();
					sharedMesh = ownMesh;
				}

				return sharedMesh;
			}
		}
	}
}
