// Stand-in for UnityEngine.Events.UnityEvent<T0> (Unity engine API), written from the project's call sites.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// A list of one-argument listeners. Invoke calls them in the order they were added; a listener
	/// added or removed during Invoke takes effect from the next Invoke.
	/// </summary>
	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			listeners.Remove(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> lListener in listeners.ToArray())
				lListener(arg0);
		}
	}
}
