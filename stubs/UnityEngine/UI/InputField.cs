// Stand-in for UnityEngine.UI.InputField (Unity engine API), written from the project's call sites.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>
	/// A text entry. Setting text raises onValueChanged when it changes; the host raises onEndEdit
	/// when it finishes typing.
	/// </summary>
	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public class SubmitEvent : UnityEvent<string>
		{
		}

		private string current = string.Empty;

		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

		public string text
		{
			get { return current; }
			set
			{
				string lValue = value ?? string.Empty;
				if (current == lValue)
					return;

				current = lValue;
				onValueChanged.Invoke(current);
			}
		}
	}
}
