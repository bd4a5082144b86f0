using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix.Audio
{
	/// <summary>
	/// Registry of the sound and music assets and of the custom rolloff curves; plays music and
	/// 2D interface sounds on sources of its own.
	/// </summary>
	public abstract class CSoundManagerBase : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Zvuky, hledane podle kategorie a id")]
		private CAudioClipBase[] sounds = new CAudioClipBase[0];

		[SerializeField]
		[Tooltip("Hudba, hledana podle id")]
		private CAudioMusicClipBase[] music = new CAudioMusicClipBase[0];

		[SerializeField]
		[Tooltip("Krivky hlasitosti podle vzdalenosti")]
		private CCustomAudioCurveIdBase[] customCurves = new CCustomAudioCurveIdBase[0];

		private Dictionary<long, CAudioClipBase> soundTable;
		private AudioSource musicSource;
		private AudioSource interfaceSource;
		private CAudioMusicClipBase playingMusic;

		/// <summary>
		/// Creates the music and interface sources on a child of pOwner, so they live as long as it
		/// does and sound handles on this object get a source of their own.
		/// </summary>
		public void Init(MonoBehaviour pOwner)
		{
			GameObject sources = new GameObject("Audio");
			sources.transform.SetParent(pOwner.transform, false);
			musicSource = sources.AddComponent<AudioSource>();
			musicSource.spatialBlend = 0f;
			interfaceSource = sources.AddComponent<AudioSource>();
			interfaceSource.spatialBlend = 0f;
		}

		/// <summary>
		/// Music already playing goes on without restarting.
		/// </summary>
		public void PlayMusic(int pMusicId)
		{
			CAudioMusicClipBase clip = System.Array.Find(music, m => m != null && m.GetMusicId() == pMusicId);
			if (clip == null)
			{
				CDebug.LogWarning("Music " + pMusicId + " not found", this);
				return;
			}
			if (clip == playingMusic && musicSource.isPlaying)
			{
				return;
			}
			playingMusic = clip;
			clip.Play(musicSource);
		}

		public void StopMusic()
		{
			playingMusic = null;
			if (musicSource != null)
			{
				musicSource.Stop();
			}
		}

		/// <summary>
		/// Null when no asset has this category and id.
		/// </summary>
		public CAudioClipBase GetSound(int pCategory, int pId)
		{
			if (soundTable == null)
			{
				soundTable = new Dictionary<long, CAudioClipBase>();
				foreach (CAudioClipBase sound in sounds)
				{
					if (sound != null)
					{
						soundTable[SoundKey(sound.GetCategory(), sound.GetId())] = sound;
					}
				}
			}
			CAudioClipBase result;
			soundTable.TryGetValue(SoundKey(pCategory, pId), out result);
			return result;
		}

		/// <summary>
		/// Plays a sound once as a non-spatial interface sound.
		/// </summary>
		public void PlayInterfaceSound(CAudioClipBase pSound)
		{
			if (pSound != null && interfaceSource != null)
			{
				pSound.Play(interfaceSource, false, true);
			}
		}

		public void ApplyCustomCurve(AudioSource pSource, int pCurveId)
		{
			CCustomAudioCurveIdBase curve = System.Array.Find(customCurves, c => c != null && c.GetCurveId() == pCurveId);
			if (curve != null)
			{
				curve.Apply(pSource);
			}
		}

		public static float DecibelsToLinear(float pDecibels)
		{
			return (float)System.Math.Pow(10.0, pDecibels / 20.0);
		}

		/// <summary>
		/// Silence maps to -80 dB, the mixer's lowest level.
		/// </summary>
		public static float LinearToDecibels(float pLinear)
		{
			return pLinear > 0.0001f ? 20f * (float)System.Math.Log10(pLinear) : -80f;
		}

		private static long SoundKey(int pCategory, int pId)
		{
			return ((long)pCategory << 32) | (uint)pId;
		}
	}
}
