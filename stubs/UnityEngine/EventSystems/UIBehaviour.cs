// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity engine API), written from the project's call sites.
namespace UnityEngine.EventSystems
{
	/// <summary>Base of the UI components (Graphic, Selectable, CanvasScaler).</summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
