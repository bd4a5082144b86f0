using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix.Audio
{
	/// <summary>
	/// Plays a sound each time the toggle on this object changes.
	/// </summary>
	[RequireComponent(typeof(Toggle))]
	public abstract class CToogleSoundBase : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Povinne. Zvuk prepnuti")]
		private CAudioClipBase sound;

		protected abstract CSoundManagerBase GetSoundManager();

		private void Awake()
		{
			GetComponent<Toggle>().onValueChanged.AddListener(PlaySound);
		}

		private void PlaySound(bool pIsOn)
		{
			GetSoundManager().PlayInterfaceSound(sound);
		}
	}
}
