// Stand-in for UnityEngine.Input (Unity engine API), written from the project's call sites.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Input state set by the host (SetKey, SetAxis, SetTouches, mousePosition). A key pressed
	/// counts as "down" until the end of the frame (Engine.EndOfFrame).
	/// </summary>
	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static Touch[] currentTouches = new Touch[0];

		static Input()
		{
			Engine.EndOfFrame += EndFrame;
		}

		#region Keys
		/// <summary>True during the frame in which the key went down.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		/// <summary>Host: presses (true) or releases (false) a key.</summary>
		public static void SetKey(KeyCode pKey, bool pDown)
		{
			if (pDown && held.Add(pKey))
				pressed.Add(pKey);
			else if (!pDown)
				held.Remove(pKey);
		}
		#endregion

		#region Axes
		/// <summary>The value the host set for the axis, 0 if none.</summary>
		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float lValue) ? lValue : 0f;
		}

		/// <summary>Host: sets an axis value (usually -1..1).</summary>
		public static void SetAxis(string pAxisName, float pValue)
		{
			axes[pAxisName] = pValue;
		}
		#endregion

		#region Touches and mouse
		public static Touch[] touches => (Touch[])currentTouches.Clone();

		/// <summary>Host: the fingers on the screen from now on (kept until set again).</summary>
		public static void SetTouches(Touch[] pTouches)
		{
			currentTouches = pTouches == null ? new Touch[0] : (Touch[])pTouches.Clone();
		}

		/// <summary>Pixels, origin bottom-left; set by the host.</summary>
		public static Vector3 mousePosition { get; set; }
		#endregion

		private static void EndFrame()
		{
			pressed.Clear();
		}
	}
}
