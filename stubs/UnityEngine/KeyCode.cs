// Stand-in for UnityEngine.KeyCode (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Keyboard keys; values as in the engine.</summary>
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}
}
