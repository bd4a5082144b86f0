// Stand-in for UnityEngine.UI.Image (Unity engine API), written from the project's call sites.
namespace UnityEngine.UI
{
	/// <summary>A UI picture: holds its sprite.</summary>
	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}
}
