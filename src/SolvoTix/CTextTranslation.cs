/*
 * Writes translated text into the Text component on the same object, which is fetched once and
 * cached; null text is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix
{
	public class CTextTranslation : CTextMeshTranslationBase
	{
		private Text _textComponent;
		protected Text textComponent
		{
			get
			{
				if(_textComponent == null)
				{
					_textComponent = GetComponent<Text>();
				}
				return _textComponent;
			}
		}

		protected override void SetText(string text)
		{
			if(text == null) return;
			textComponent.text = text;
		}
	}
}
