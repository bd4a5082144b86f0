// Stand-in for UnityEngine.UI.MaskableGraphic (Unity engine API), written from the project's call sites.
namespace UnityEngine.UI
{
	/// <summary>Base of Image and Text.</summary>
	public abstract class MaskableGraphic : Graphic
	{
	}
}
