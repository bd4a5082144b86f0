// Stand-in for UnityEngine.UI.Button (Unity engine API), written from the project's call sites.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>
	/// A push button. Scenes wire clicks to project methods through onClick; the host clicks by
	/// invoking it.
	/// </summary>
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
