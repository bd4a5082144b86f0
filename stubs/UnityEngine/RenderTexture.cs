// Stand-in for UnityEngine.RenderTexture (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>An off-screen render target; nothing is rendered into it.</summary>
	public class RenderTexture : Texture
	{
		/// <summary>The target that reads go to; only held.</summary>
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public bool Create()
		{
			return true;
		}
	}
}
