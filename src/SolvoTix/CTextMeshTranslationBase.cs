/*
 * Base component that shows the translation of key and refreshes it whenever CTranslation raises
 * OnLanguageChanged. Awake caches the singleton, OnEnable subscribes and refreshes, and OnDisable
 * unsubscribes; subclasses supply SetText. A refresh resets showModifier, fetches the text, stops
 * on a missing key, and otherwise stores the key's modifier before calling SetText.
 */
using UnityEngine;

namespace SolvoTix
{
	public abstract class CTextMeshTranslationBase : MonoBehaviour
	{
		[Space(10)]
		public string key;

		protected abstract void SetText(string text);

		private CTranslation translation;

		protected CTranslation.ShowModifier showModifier;

		protected virtual void Awake()
		{
			translation = CSingleton<CTranslation>.Instance;
		}

		protected virtual void Start()
		{
			OnLanguageChanged(translation);
		}

		protected virtual void OnEnable()
		{
			translation.OnLanguageChanged += OnLanguageChanged;
			OnLanguageChanged(translation);
		}

		protected virtual void OnDisable()
		{
			translation.OnLanguageChanged -= OnLanguageChanged;
		}

		protected virtual void OnDestroy()
		{
			translation = null;
		}

		protected virtual void OnLanguageChanged(CTranslation trans)
		{
			showModifier.modifier = CTranslation.TextShowModifier.none;
			showModifier.value = 0;
			var text = trans.GetText(key);
			if (text == null) return;

			if (trans.GetTextShowModifier(key, out showModifier))
			{
			}

			SetText(text);
		}
	}
}
