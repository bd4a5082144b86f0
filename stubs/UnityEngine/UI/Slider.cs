// Stand-in for UnityEngine.UI.Slider (Unity engine API), written from the project's call sites.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>
	/// A value between minValue and maxValue (0 and 1 by default). A set value is clamped, rounded
	/// if wholeNumbers, and raises onValueChanged when it changes.
	/// </summary>
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float current;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float minValue { get; set; } = 0f;

		public float maxValue { get; set; } = 1f;

		public bool wholeNumbers { get; set; }

		public float value
		{
			get { return current; }
			set
			{
				float lValue = Math.Min(Math.Max(value, Math.Min(minValue, maxValue)), Math.Max(minValue, maxValue));
				if (wholeNumbers)
					lValue = (float)Math.Round(lValue);

				if (current == lValue)
					return;

				current = lValue;
				onValueChanged.Invoke(current);
			}
		}
	}
}
