using UnityEngine;

namespace SolvoTix.Audio
{
	/// <summary>
	/// Plays sounds, found by category and id, on an audio source of its owner object.
	/// </summary>
	public abstract class CAudioHandleBase
	{
		protected readonly AudioSource soundSource;

		/// <summary>
		/// Uses the owner's audio source, adding one when it has none.
		/// </summary>
		protected CAudioHandleBase(GameObject pOwner)
		{
			soundSource = pOwner.GetComponent<AudioSource>();
			if (soundSource == null)
			{
				soundSource = pOwner.AddComponent<AudioSource>();
			}
		}

		protected abstract CSoundManagerBase GetManager();

		/// <summary>
		/// Returns the source the sound plays on; a sound that is not found only logs a warning.
		/// </summary>
		protected AudioSource PlaySound(int pCategory, int pId, bool pLoop, bool pIs2D)
		{
			CAudioClipBase sound = GetManager().GetSound(pCategory, pId);
			if (sound == null)
			{
				CDebug.LogWarning("Sound " + pCategory + "/" + pId + " not found", soundSource);
				return soundSource;
			}
			sound.Play(soundSource, pLoop, pIs2D);
			return soundSource;
		}
	}
}
