// Stand-in for UnityEngine.Gizmos (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Editor debug drawing: the colour is held, nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}
}
