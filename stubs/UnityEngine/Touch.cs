// Stand-in for UnityEngine.Touch (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>One finger on the screen, as the host hands it to Input.SetTouches.</summary>
	public struct Touch
	{
		public int fingerId { get; set; }

		/// <summary>Pixels, origin bottom-left.</summary>
		public Vector2 position { get; set; }

		public TouchPhase phase { get; set; }
	}
}
