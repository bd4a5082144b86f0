using UnityEngine;

namespace SolvoTix.Audio
{
	/// <summary>
	/// Music asset found by its music id.
	/// </summary>
	public abstract class CAudioMusicClipBase : ScriptableObject
	{
		[SerializeField]
		[Tooltip("Povinne. Hudba")]
		private AudioClip clip;

		[SerializeField]
		[Tooltip("Hlasitost 0-1")]
		private float volume = 1f;

		public abstract int GetMusicId();

		/// <summary>
		/// Plays the music on pSource in a loop.
		/// </summary>
		public void Play(AudioSource pSource)
		{
			pSource.clip = clip;
			pSource.loop = true;
			pSource.volume = volume;
			pSource.Play();
		}
	}
}
