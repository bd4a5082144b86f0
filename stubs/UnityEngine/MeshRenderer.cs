// Stand-in for UnityEngine.MeshRenderer (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Shows the mesh of the object's MeshFilter.</summary>
	public class MeshRenderer : Renderer
	{
		internal override Mesh GetMesh()
		{
			MeshFilter lFilter = GetComponent<MeshFilter>();
			return lFilter != null ? lFilter.sharedMesh : null;
		}
	}
}
