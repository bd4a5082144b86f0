// Stand-in for UnityEngine.Events.UnityEvent (Unity engine API), written from the project's call sites.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// A list of parameterless listeners. Invoke calls them in the order they were added; a listener
	/// added or removed during Invoke takes effect from the next Invoke.
	/// </summary>
	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (UnityAction lListener in listeners.ToArray())
				lListener();
		}
	}
}
