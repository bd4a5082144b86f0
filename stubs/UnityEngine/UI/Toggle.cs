// Stand-in for UnityEngine.UI.Toggle (Unity engine API), written from the project's call sites.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>An on/off switch. Changing isOn raises onValueChanged with the new state.</summary>
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool on;

		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;

				on = value;
				onValueChanged.Invoke(on);
			}
		}
	}
}
