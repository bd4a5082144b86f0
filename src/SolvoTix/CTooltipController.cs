/*
 * Shows queued text tooltips one at a time, with fade-in and fade-out tweens. AddTooltip only
 * enqueues. Update starts the next tooltip when none is showing and sets isShowing, and the
 * coroutine then sizes the frame to the text, fades in and schedules the hide after the entry's
 * time. isShowing is cleared only when the background fade-out completes, so the next tooltip
 * waits until the previous one is fully hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix
{
	public struct STooltipData
	{
		public string text;
		public float time;

		public STooltipData(string pText, float pTime)
		{
			text = pText;
			time = pTime;
		}
	}

	public class CTooltipController : MonoBehaviour
	{
		[Tooltip("Povinne. Objekt zobrazujici tooltipText napovedy.")]
		[SerializeField]
		private Text tooltipText;

		[Tooltip("Povinne. Pozadi napovedy.")]
		[SerializeField]
		private Image tooltipBg;

		[Tooltip("Velikost okraje ramecku napovedy")]
		[SerializeField]
		private Vector2 borderSize = new Vector2(30, 5);

		[Tooltip("Pruhlednost zobrazeneho textu")]
		[SerializeField]
		private float alphaText = 1f;

		[Tooltip("Pruhlednost zobrazeneho pozadi")]
		[SerializeField]
		private float alphaBg = 0.5f;

		[Tooltip("Doba prechodu zobrazeni/skryti napovedy")]
		[SerializeField]
		private float fadeTime = 0.25f;

		public Action OnTooltipShowAction { get; set; }

		private Queue<STooltipData> waitingList;
		private bool isShowing;

		private Vector2 tooltipSize;

		/// <summary>
		/// Includes the tooltip on screen, so two waiting while one is showing gives 3.
		/// </summary>
		public int QueueSize { get { return isShowing ? waitingList.Count + 1 : waitingList.Count; } }

		private void Awake()
		{
			CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);

			// Both graphics start fully transparent, so nothing shows until a tween raises their
			// alpha.
			var color = tooltipText.color;
			color.a = 0f;
			tooltipText.color = color;

			color = tooltipBg.color;
			color.a = 0f;
			tooltipBg.color = color;

			isShowing = false;

			waitingList = new Queue<STooltipData>();
		}

		private void Update()
		{
			if (waitingList.Count > 0 && !isShowing)
			{
				isShowing = true;
				var tooltipData = waitingList.Dequeue();
				StartCoroutine(ShowTooltip(tooltipData));
			}
		}

		public void SetParams(float pAlphaText, float pAlphaBg, float pTweenTime)
		{
			// A zero or negative fade time rejects the whole call and leaves all three values
			// unchanged. Otherwise the alphas are clamped to 0..1, e.g. 1.4 becomes 1.
			if(pTweenTime <= 0.0f)
			{
				CDebug.Log("Tooltip ma nulovy cas");
				return;
			}

			alphaText = pAlphaText;
			alphaBg = pAlphaBg;
			fadeTime = pTweenTime;
			if(pAlphaText > 1) alphaText = 1;
			else if(pAlphaText < 0) alphaText = 0;
			if(pAlphaBg > 1) alphaBg = 1;
			else if(pAlphaBg < 0) alphaBg = 0;
		}

		public void AddTooltip(string pText, float pTime = 4f)
		{
			waitingList.Enqueue(new STooltipData(pText, pTime));
		}

		public void AddTooltip(STooltipData pTooltipData)
		{
			waitingList.Enqueue(pTooltipData);
		}

		private IEnumerator ShowTooltip(STooltipData pTooltipData)
		{
			tooltipText.text = pTooltipData.text;

			// Waits one frame before running the callback and measuring the text.
			yield return null;

			if (OnTooltipShowAction != null)
				OnTooltipShowAction();

			tooltipSize.x = tooltipText.preferredWidth;
			tooltipSize.y = tooltipText.preferredHeight;
			((RectTransform)transform).sizeDelta = tooltipSize + borderSize;

			LeanTween.textAlpha(tooltipText.rectTransform, alphaText, fadeTime);
			LeanTween.alpha(tooltipBg.rectTransform, alphaBg, fadeTime);

			this.Timer(HideTooltip, pTooltipData.time, true);
		}


		private void HideTooltip()
		{
			LeanTween.textAlpha(tooltipText.rectTransform, 0f, fadeTime);
			// Clearing isShowing in this completion callback is what lets Update dequeue the next
			// tooltip.
			LeanTween.alpha(tooltipBg.rectTransform, 0f, fadeTime).setOnComplete(() => { isShowing = false; });
		}
	}
}
