using JetBrains.Annotations;
using UnityEngine;

namespace SolvoTix.Mobile
{
	/// <summary>
	/// State of the newest touch on the first-person look area (touches that begin on the
	/// joystick are left out). A tap is a touch lifted without moving; a hold is a touch kept
	/// down without moving for holdTime seconds.
	/// </summary>
	public class CTouchController : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Cas v sekundach, od ktereho je dotyk drzeni")]
		private float holdTime = 0.7f;

		[SerializeField]
		[Tooltip("Posun v pixelech, od ktereho se dotyk pohnul")]
		private float moveThreshold = 10f;

		[SerializeField]
		[Tooltip("Nepovinne. Joystick, jehoz dotyky se ignoruji")]
		[CanBeNull]
		private Joystick joystick;

		// -1 while no touch is followed.
		private int fingerId = -1;
		private Vector3 startPosition;

		/// <summary>
		/// True only in the frame the touch was lifted without having moved.
		/// </summary>
		public bool isTap { get; private set; }

		/// <summary>
		/// Seconds since the touch began; after it ends, its whole length.
		/// </summary>
		public float timeFromStart { get; private set; }

		/// <summary>
		/// Whether the current (or just ended) touch has been a hold.
		/// </summary>
		public bool wasHold { get; private set; }

		public bool isHold { get; private set; }

		public bool isAnyTouch { get; private set; }

		/// <summary>
		/// Cleared when a touch begins; callers set it to use a tap once per touch.
		/// </summary>
		public bool firstTap { get; set; }

		public bool hasMoved { get; private set; }

		/// <summary>
		/// Screen position in pixels of the followed touch, or of the last one.
		/// </summary>
		public Vector3 lastTouchPosition { get; private set; }

		private void Update()
		{
			isTap = false;
			Touch[] touches = Input.touches;

			if (fingerId >= 0)
			{
				int index = System.Array.FindIndex(touches, t => t.fingerId == fingerId);
				timeFromStart += Time.unscaledDeltaTime;
				if (index >= 0)
				{
					lastTouchPosition = touches[index].position;
					if ((lastTouchPosition - startPosition).magnitude > moveThreshold)
					{
						hasMoved = true;
					}
				}

				if (index < 0 || touches[index].phase == TouchPhase.Ended || touches[index].phase == TouchPhase.Canceled)
				{
					isTap = index >= 0 && touches[index].phase == TouchPhase.Ended && !hasMoved;
					isHold = false;
					isAnyTouch = false;
					fingerId = -1;
				}
				else
				{
					isHold = !hasMoved && timeFromStart >= holdTime;
					wasHold |= isHold;
				}
			}

			// A newer touch takes over from the followed one.
			foreach (Touch touch in touches)
			{
				if (touch.phase == TouchPhase.Began && touch.fingerId != fingerId && (joystick == null || !joystick.Contains(touch.position)))
				{
					fingerId = touch.fingerId;
					startPosition = touch.position;
					lastTouchPosition = startPosition;
					timeFromStart = 0f;
					hasMoved = false;
					firstTap = false;
					isHold = false;
					wasHold = false;
					isAnyTouch = true;
				}
			}
		}
	}
}
