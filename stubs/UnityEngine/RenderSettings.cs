// Stand-in for UnityEngine.RenderSettings (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Scene lighting settings, only held.</summary>
	public static class RenderSettings
	{
		public static Color fogColor { get; set; }

		public static Color ambientSkyColor { get; set; }
	}
}
