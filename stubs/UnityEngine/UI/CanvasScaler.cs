// Stand-in for UnityEngine.UI.CanvasScaler (Unity engine API), written from the project's call sites.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Holds the reference resolution the UI was laid out for (800 x 600 by default).</summary>
	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
	}
}
