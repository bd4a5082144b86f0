// Stand-in for UnityEngine.UI.Selectable (Unity engine API), written from the project's call sites.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>Base of the interactive UI controls.</summary>
	public class Selectable : UIBehaviour
	{
		/// <summary>Whether the control takes input. The host checks it before it "clicks".</summary>
		public bool interactable { get; set; } = true;
	}
}
