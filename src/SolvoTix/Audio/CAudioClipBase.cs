using UnityEngine;

namespace SolvoTix.Audio
{
	/// <summary>
	/// Sound asset found by (category, id); CSoundManagerBase lists these assets.
	/// </summary>
	public abstract class CAudioClipBase : ScriptableObject
	{
		[SerializeField]
		[Tooltip("Povinne. Zvuk")]
		private AudioClip clip;

		[SerializeField]
		[Tooltip("Hlasitost 0-1")]
		private float volume = 1f;

		public abstract int GetId();

		public abstract int GetCategory();

		protected abstract CSoundManagerBase GetManager();

		/// <summary>
		/// Id of the CCustomAudioCurveIdBase whose rolloff curve the sound uses; an id no curve has
		/// keeps the source's own rolloff.
		/// </summary>
		protected abstract int GetCustomCurveId();

		/// <summary>
		/// A looped sound replaces the source's clip; a single one is played over what is playing.
		/// pIs2D makes the source non-spatial.
		/// </summary>
		public void Play(AudioSource pSource, bool pLoop, bool pIs2D)
		{
			pSource.spatialBlend = pIs2D ? 0f : 1f;
			GetManager().ApplyCustomCurve(pSource, GetCustomCurveId());
			if (pLoop)
			{
				pSource.clip = clip;
				pSource.loop = true;
				pSource.volume = volume;
				pSource.Play();
			}
			else
			{
				pSource.PlayOneShot(clip, volume);
			}
		}
	}
}
