using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// The sun light: its own intensity by day, none at night.
	/// </summary>
	public class CSun : MonoBehaviour
	{
		private Light sunLight;
		private float dayIntensity;

		/// <summary>
		/// pDelta is 0 for full day and 1 for full night. The light may be inactive, so it is
		/// looked up here rather than in Awake.
		/// </summary>
		public void SetIntensity(float pDelta)
		{
			if (sunLight == null)
			{
				sunLight = GetComponent<Light>();
				dayIntensity = sunLight.intensity;
			}
			sunLight.intensity = dayIntensity * (1f - Mathf.Clamp01(pDelta));
		}
	}
}
