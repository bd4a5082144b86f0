/*
 * The game's sound manager. It adds a debug flag, a lazily created CAudioHandle bound to the
 * manager's own GameObject, music playback by EMusic value, and a master volume property. That
 * property reads and writes the exposed "MasterVolume" mixer parameter in decibels while callers
 * work with linear values.
 */
using SolvoTix;
using SolvoTix.Audio;
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

namespace CraftingDead
{

	public class CSoundManager : CSoundManagerBase
	{
		[SerializeField]
		private AudioMixer mixer;
		private CAudioHandle audioHandle;

		public bool Debug;

		/// <summary>
		/// The handle is created on first access and then reused, so every caller shares one handle
		/// tied to this manager's gameObject.
		/// </summary>
		public CAudioHandle AudioHandle
		{
			get
			{
				if (audioHandle == null)
				{
					audioHandle = new CAudioHandle (gameObject);
				}
				return audioHandle;
			}
		}

		#region Volume control
        public void PlayMusic(EMusic pMusic)
        {
            if (Debug)
			{
				CDebug.Log ("Play " + pMusic);
			}
            base.PlayMusic((int)pMusic);
        }

        public float MasterVolume
		{
			get
			{
				//Returns the saved audio volume
				float decibels;
				mixer.GetFloat ("MasterVolume", out decibels);
				// The mixer stores decibels, and this converts the value back to the linear scale
				// that the setter accepts.
				return CSoundManagerBase.DecibelsToLinear(decibels);
			}
			set
			{
				StartCoroutine (ChangeVolume (value));
			}
		}

		/// <summary>
		/// Waits one frame before converting and applying the value. A read of MasterVolume made in
		/// the same frame as a set therefore still returns the old volume.
		/// </summary>
		IEnumerator ChangeVolume (float value)
		{
			//linear volume for the audio mixer
			yield return null;
            value = CSoundManagerBase.LinearToDecibels(value);

            mixer.SetFloat ("MasterVolume", value);
		}
		#endregion
	}
}
