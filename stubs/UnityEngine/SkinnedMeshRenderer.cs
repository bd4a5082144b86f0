// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Shows its own sharedMesh; there is no skinning.</summary>
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }

		internal override Mesh GetMesh()
		{
			return sharedMesh;
		}
	}
}
