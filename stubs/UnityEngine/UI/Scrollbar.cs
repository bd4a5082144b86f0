// Stand-in for UnityEngine.UI.Scrollbar (Unity engine API), written from the project's call sites.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>A scroll position in 0..1. A set value is clamped and raises onValueChanged when it changes.</summary>
	public class Scrollbar : Selectable
	{
		public class ScrollEvent : UnityEvent<float>
		{
		}

		private float current;

		public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

		public float value
		{
			get { return current; }
			set
			{
				float lValue = Math.Min(Math.Max(value, 0f), 1f);
				if (current == lValue)
					return;

				current = lValue;
				onValueChanged.Invoke(current);
			}
		}
	}
}
