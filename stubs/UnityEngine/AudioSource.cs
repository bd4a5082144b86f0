// Stand-in for UnityEngine.AudioSource (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>
	/// Plays nothing audible; holds its settings. After Play it counts as playing until Stop or,
	/// unless it loops, until its clip's length has passed in game time; a one-shot counts as
	/// playing for its clip's length too.
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		private bool started;
		private float startTime;
		private AnimationCurve customRolloff;
		private float oneShotEnd;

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
				if (Time.time < oneShotEnd)
					return true;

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
			oneShotEnd = 0f;
		}

		/// <summary>A one-shot plays over the clip.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				oneShotEnd = System.Math.Max(oneShotEnd, Time.time + clip.length);
		}

		/// <summary>Only the custom rolloff curve is held.</summary>
		public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve)
		{
			if (type == AudioSourceCurveType.CustomRolloff)
				customRolloff = curve;
		}
	}
}
