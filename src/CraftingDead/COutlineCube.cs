using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// The cube that marks the block that will be built or broken.
	/// </summary>
	public class COutlineCube : MonoBehaviour
	{
		/// <summary>
		/// Moves the cube onto the block centred at pPosition and shows it.
		/// </summary>
		public void Show(Vector3 pPosition)
		{
			transform.position = pPosition;
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
