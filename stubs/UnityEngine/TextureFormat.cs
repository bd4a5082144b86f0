// Stand-in for UnityEngine.TextureFormat (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Pixel layout of a texture; values as in the engine.</summary>
	public enum TextureFormat
	{
		RGBA32 = 4,
		ARGB32 = 5,
	}
}
