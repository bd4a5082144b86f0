/*
 * Shows or hides a UI image, either at once or by tweening its color with LeanTween. ShowFade sets
 * the alpha to 0, activates the object and tweens to opaque white; HideFade tweens to transparent
 * white and calls Hide when done, which deactivates the object. Show and SetImageAlpha change only
 * the alpha and keep the tint, but both fades end on white.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
	public class CFadeImageComponent : CMonoBehaviour
	{
		[SerializeField, Tooltip("Povinne. Reference na image, ktery se bude fadeovat")] private Image image;
		[SerializeField, Tooltip("Jak dlouho bude trvat")] private float fadeDuration;

		private static readonly Color whiteColor = new Color(1f, 1f, 1f, 1f);

		#region MonoBehaviour

		private void Awake()
		{
			CAssert.AutoCheck(this);
		}

		#endregion
		
		public void Show()
		{
			SetImageAlpha(1f);
			gameObject.SetActive(true);
		}

		public void ShowFade()
		{
			ShowFade(fadeDuration);
		}

		public void ShowFade(float pSeconds)
		{
			SetImageAlpha(0f);
			
			gameObject.SetActive(true);
			LeanTween.color(image.rectTransform, whiteColor, pSeconds);
		}

		public void HideFade()
		{
			HideFade(fadeDuration);
		}

		public void HideFade(float pSeconds)
		{
			LeanTween.color(image.rectTransform, new Color(1f, 1f, 1f, 0f), pSeconds)
			         .onComplete = Hide;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		
		private void SetImageAlpha(float pAlpha)
		{
			var newColor = image.color;
			newColor.a = pAlpha;
			image.color = newColor;
		}
	}
}
