/*
 * Shows or hides a UI Text at once, or fades it with LeanTween.textColor. ShowFade zeroes the
 * alpha before activating the object so no opaque frame appears, then tweens to opaque white;
 * HideFade tweens to transparent white and deactivates the object through Hide when done.
 * fadeDuration feeds the parameterless overloads.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
	public class CFadeTextComponent : CMonoBehaviour
	{		
		[Tooltip("Nastavi text, ktery se bude fadovat")]
		[SerializeField] private Text text;
		[Tooltip("Jak dlouho bude trvat fadovani")]
		[SerializeField] private float fadeDuration;
		
		public void Show()
		{
			SetTextAlpha(1f);
			gameObject.SetActive(true);
		}

		public void ShowFade()
		{
			ShowFade(fadeDuration);
		}

		public void ShowFade(float pSeconds)
		{
			SetTextAlpha(0f);
			
			gameObject.SetActive(true);
			LeanTween.textColor(text.rectTransform, new Color(1f, 1f, 1f, 1f), pSeconds);
		}

		public void HideFade()
		{
			HideFade(fadeDuration);
		}

		public void HideFade(float pSeconds)
		{
			LeanTween.textColor(text.rectTransform, new Color(1f, 1f, 1f, 0f), pSeconds)
				.onComplete = Hide;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		
		private void SetTextAlpha(float pAlpha)
		{
			var newColor = text.color;
			newColor.a = pAlpha;
			text.color = newColor;
		}
		
	}

}
