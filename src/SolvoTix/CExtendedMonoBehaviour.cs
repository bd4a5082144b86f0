using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Framework MonoBehaviour base with cached GameObject and RectTransform references.
	/// </summary>
	public class CExtendedMonoBehaviour : MonoBehaviour
	{
		private GameObject cachedGameObject;
		private RectTransform cachedRectTransform;

		public GameObject gObject
		{
			get
			{
				if ((object)cachedGameObject == null)
				{
					cachedGameObject = gameObject;
				}
				return cachedGameObject;
			}
		}

		/// <summary>
		/// Null when the object has a plain Transform.
		/// </summary>
		public RectTransform rectTrans
		{
			get
			{
				if ((object)cachedRectTransform == null)
				{
					cachedRectTransform = transform as RectTransform;
				}
				return cachedRectTransform;
			}
		}

		protected virtual void OnApplicationQuit()
		{
		}
	}
}
