// Stand-in for UnityEngine.QualitySettings (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Graphics quality settings, only held.</summary>
	public static class QualitySettings
	{
		private static int qualityLevel;

		public static int GetQualityLevel()
		{
			return qualityLevel;
		}

		public static void SetQualityLevel(int index)
		{
			qualityLevel = index;
		}

		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;

		public static int masterTextureLimit { get; set; }

		public static int pixelLightCount { get; set; }

		public static int shadowCascades { get; set; }

		public static float shadowDistance { get; set; }

		public static ShadowResolution shadowResolution { get; set; }

		public static int vSyncCount { get; set; }
	}
}
