/*
 * Shows the time left on a persisted countdown as hh:mm:ss on a button. When the countdown ends it
 * switches to a translated final text, enables the button and starts its pulse, and
 * ResetClickAction locks it again and restarts the countdown. The final text is reloaded whenever
 * the translation singleton reports a language change.
 */
namespace SolvoTix
{
	using System;

	using UnityEngine;
	using UnityEngine.UI;

	[RequireComponent(typeof(CScaleAnimationComponent))]
	public class CHourBonusButton : CRealTimeCounter
	{
		[SerializeField, Tooltip("Povinné! Button, na kterém tato komponenta je")]
		private Button thisButton;

		[SerializeField, Tooltip("Povinné! Text, kde se zobrazí zbývající čas")]
		private Text timeText;

		[SerializeField, Tooltip("Povinné! Id textu (v CTextTranslation), který se zobrazí po skončení odpočtu")]
		private string finalTextId;

		[SerializeField, Tooltip("Nepovinné. Animátor tlačítka")]
		private CScaleAnimationComponent scaleAnimation;

		private string finalText;


		private void Awake()
		{
			// The default key is set before base.Awake, which reads the stored end time under key.
			if( key.Length == 0 )
			{
				key = "hourButton";
			}

			base.Awake();

			// Asserty
			this.IsAssigned( thisButton );
			this.IsAssigned( timeText );

			if( scaleAnimation == null )
			{
				scaleAnimation = GetComponent<CScaleAnimationComponent>();
			}

			// The button starts locked and still; the base Update calls OnCountdownFinished on the
			// first frame if the stored time has already passed.
			StopAnimation();
			thisButton.interactable = false;

			finalText = CSingleton<CTranslation>.Instance.GetText( finalTextId );
			CSingleton<CTranslation>.Instance.OnLanguageChanged += OnLanguageChanged;
		}


		private void Update()
		{
			base.Update();

			TimeSpan time = GetTimeRemaining();
			string textToSet = finalText;
			// Zero or negative time left shows finalText; 1 h 2 min 3 s shows 01:02:03.
			if( time.TotalSeconds > 0 )
			{
				textToSet = string.Format( "{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds );
			}

			timeText.text = textToSet;
		}


		public override void OnCountdownFinished()
		{
			StartAnimation();
			thisButton.interactable = true;
		}


		public void ResetClickAction()
		{
			StopAnimation();
			thisButton.interactable = false;
			ResetTimer();
		}

		private void OnDestroy()
		{
			// The translation singleton outlives the button, so the handler leaves with it.
			if( !CSingleton<CTranslation>.IsNull )
			{
				CSingleton<CTranslation>.Instance.OnLanguageChanged -= OnLanguageChanged;
			}
		}

		private void OnLanguageChanged( CTranslation pTranslation )
		{
			finalText = CSingleton<CTranslation>.Instance.GetText( finalTextId );
		}


		private void StartAnimation()
		{
			if( scaleAnimation == null )
			{
				return;
			}

			scaleAnimation.StartPulse();
		}

		private void StopAnimation()
		{
			if( scaleAnimation == null )
			{
				return;
			}

			scaleAnimation.StopPulse();
		}
	}
}
