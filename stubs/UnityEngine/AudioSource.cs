// Stand-in for UnityEngine.AudioSource (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>
	/// Plays nothing audible; holds its settings. After Play it counts as playing until Stop or,
	/// unless it loops, until its clip's length has passed in game time.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		private bool started;
		private float startTime;
		private AnimationCurve customRolloff;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool loop { get; set; }

		/// <summary>0 = 2D, 1 = fully 3D.</summary>
		public float spatialBlend { get; set; }

		public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;

		public bool isPlaying
		{
			get
			{
				if (!started)
					return false;

				return loop || clip == null || Time.time - startTime < clip.length;
			}
		}

		public void Play()
		{
			started = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			started = false;
		}

		/// <summary>A one-shot plays over the clip and does not change isPlaying.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		/// <summary>Only the custom rolloff curve is held.</summary>
		public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve)
		{
			if (type == AudioSourceCurveType.CustomRolloff)
				customRolloff = curve;
		}
	}
}
