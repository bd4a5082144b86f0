using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix.Audio
{
	/// <summary>
	/// Plays a sound on each click of the button on this object.
	/// </summary>
	[RequireComponent(typeof(Button))]
	public abstract class CButtonSoundBase : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Povinne. Zvuk kliknuti")]
		private CAudioClipBase sound;

		protected abstract CSoundManagerBase GetSoundManager();

		private void Awake()
		{
			GetComponent<Button>().onClick.AddListener(PlaySound);
		}

		private void PlaySound()
		{
			GetSoundManager().PlayInterfaceSound(sound);
		}
	}
}
