// Stand-in for UnityEngine.SystemLanguage (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Operating system language; the values are the engine's.</summary>
	public enum SystemLanguage
	{
		Chinese = 6,
		Czech = 7,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Portuguese = 28,
		Russian = 30,
		Slovak = 32,
		Spanish = 34,
		Vietnamese = 39,
		Unknown = 42,
	}
}
