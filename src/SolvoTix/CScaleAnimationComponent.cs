using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Pulses the object's scale to draw attention. The pulse starts when the component is enabled
	/// and runs while it stays enabled; StopPulse ends it and restores the scale, and it stays
	/// stopped across disable and enable until StartPulse.
	/// </summary>
	public class CScaleAnimationComponent : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Nejvetsi nasobek puvodni velikosti")]
		private float pulseScale = 1.1f;

		[SerializeField]
		[Tooltip("Pocet pulzu za sekundu")]
		private float pulsesPerSecond = 1f;

		private bool pulsing;
		private bool stopped;
		private float pulseTime;
		private Vector3 originalScale;

		private void OnEnable()
		{
			if (!stopped)
			{
				StartPulse();
			}
		}

		public void StartPulse()
		{
			stopped = false;
			if (pulsing)
			{
				return;
			}
			pulsing = true;
			pulseTime = 0f;
			originalScale = transform.localScale;
		}

		public void StopPulse()
		{
			stopped = true;
			if (!pulsing)
			{
				return;
			}
			pulsing = false;
			transform.localScale = originalScale;
		}

		/// <summary>
		/// Unscaled time, so the pulse also runs in paused menus.
		/// </summary>
		private void Update()
		{
			if (!pulsing)
			{
				return;
			}
			pulseTime += Time.unscaledDeltaTime;
			// 0 at the start of each pulse, 1 at its middle.
			float phase = (1f - (float)System.Math.Cos(pulseTime * pulsesPerSecond * 2.0 * System.Math.PI)) * 0.5f;
			transform.localScale = originalScale * (1f + (pulseScale - 1f) * phase);
		}
	}
}
