// Stand-in for UnityEngine.Sprite (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>A rectangle of a texture, in pixels.</summary>
	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}
}
