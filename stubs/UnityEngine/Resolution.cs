// Stand-in for UnityEngine.Resolution (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>A screen size in pixels.</summary>
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
