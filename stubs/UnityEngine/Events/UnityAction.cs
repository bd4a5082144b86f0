// Stand-in for UnityEngine.Events.UnityAction (Unity engine API), written from the project's call sites.
namespace UnityEngine.Events
{
	/// <summary>A parameterless callback for UnityEvent.</summary>
	public delegate void UnityAction();
}
