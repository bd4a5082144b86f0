using UnityEngine;

namespace SolvoTix.Audio
{
	/// <summary>
	/// A custom volume rolloff curve with an id; sounds name the curve they use by that id.
	/// </summary>
	public abstract class CCustomAudioCurveIdBase : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Hlasitost podle vzdalenosti (0 = minDistance, 1 = maxDistance)")]
		private AnimationCurve rolloff = new AnimationCurve();

		public abstract int GetCurveId();

		public void Apply(AudioSource pSource)
		{
			pSource.rolloffMode = AudioRolloffMode.Custom;
			pSource.SetCustomCurve(AudioSourceCurveType.CustomRolloff, rolloff);
		}
	}
}
