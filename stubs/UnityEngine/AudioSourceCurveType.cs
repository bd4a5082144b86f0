// Stand-in for UnityEngine.AudioSourceCurveType (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Which distance curve of an AudioSource is set; values as in the engine.</summary>
	public enum AudioSourceCurveType
	{
		CustomRolloff = 0,
	}
}
