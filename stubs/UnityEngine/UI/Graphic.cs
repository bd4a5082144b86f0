// Stand-in for UnityEngine.UI.Graphic (Unity engine API), written from the project's call sites.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Base of the drawn UI elements. Nothing is drawn; the colour is held.</summary>
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;

		public RectTransform rectTransform => transform as RectTransform;
	}
}
