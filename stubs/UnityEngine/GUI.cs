// Stand-in for UnityEngine.GUI (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Immediate-mode GUI state used from OnGUI: held, nothing is drawn.</summary>
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static int depth { get; set; }

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}
}
