// Stand-in for UnityEngine.Events.UnityAction<T0> (Unity engine API), written from the project's call sites.
namespace UnityEngine.Events
{
	/// <summary>A one-argument callback for UnityEvent&lt;T0&gt;.</summary>
	public delegate void UnityAction<T0>(T0 arg0);
}
