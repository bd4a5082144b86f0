using UnityEngine;

namespace SolvoTix.Mobile
{
	/// <summary>
	/// On-screen movement stick: a touch that begins inside its screen area holds it until the
	/// finger is lifted.
	/// </summary>
	public class Joystick : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Oblast joysticku na obrazovce, v podilech sirky a vysky (0,0 = vlevo dole)")]
		private Rect screenArea = new Rect(0f, 0f, 0.5f, 0.5f);

		// -1 while no finger holds the stick.
		private int fingerId = -1;

		public bool IsJoystickHolded()
		{
			return fingerId >= 0;
		}

		/// <summary>
		/// Whether a screen point in pixels lies in the joystick's area.
		/// </summary>
		public bool Contains(Vector2 pScreenPosition)
		{
			return screenArea.Contains(new Vector2(pScreenPosition.x / Screen.width, pScreenPosition.y / Screen.height));
		}

		private void Update()
		{
			Touch[] touches = Input.touches;
			if (fingerId >= 0)
			{
				int index = System.Array.FindIndex(touches, t => t.fingerId == fingerId);
				if (index < 0 || touches[index].phase == TouchPhase.Ended || touches[index].phase == TouchPhase.Canceled)
				{
					fingerId = -1;
				}
			}
			if (fingerId < 0)
			{
				foreach (Touch touch in touches)
				{
					if (touch.phase == TouchPhase.Began && Contains(touch.position))
					{
						fingerId = touch.fingerId;
						break;
					}
				}
			}
		}
	}
}
