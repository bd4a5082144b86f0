// Stand-in for UnityEngine.SystemInfo (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Device facts; fixed values for the console stand-in.</summary>
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return "console-device"; }
		}

		/// <summary>Video memory in MB.</summary>
		public static int graphicsMemorySize
		{
			get { return 1024; }
		}
	}
}
