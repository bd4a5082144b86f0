// Stand-in for UnityEngine.Screen (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Screen size and density; the setters are for the host.</summary>
	public static class Screen
	{
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;

		public static float dpi { get; set; } = 96f;

		public static bool fullScreen { get; set; } = true;

		/// <summary>The supported sizes: the current one only.</summary>
		public static Resolution[] resolutions
		{
			get { return new[] { new Resolution { width = width, height = height } }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
