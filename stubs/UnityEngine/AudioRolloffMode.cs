// Stand-in for UnityEngine.AudioRolloffMode (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>How a 3D sound fades with distance; values as in the engine.</summary>
	public enum AudioRolloffMode
	{
		Logarithmic = 0,
		Custom = 2,
	}
}
