// Stand-in for UnityEngine.Texture (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Base of the textures: a pixel size.</summary>
	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }
	}
}
