/*
 * Singleton that serves localized strings from two CTranslationData tables: an English one loaded
 * in Init and a current-language one loaded by SetLanguage or ChangeLanguage. GetText tries the
 * current table and falls back to English when the result is null or empty, which includes entries
 * flagged new. Language changes raise OnLanguageChanged so listening components can refresh. Init
 * maps the system language to a short code, and SetLanguage uses that code when it receives null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace SolvoTix
{
	[CSingleton(true)]
	public class CTranslation : CSingleton<CTranslation>
	{
		public event Action<CTranslation> OnLanguageChanged;

		public string CurrentLanguage { get; private set; }
		public string FontName { get { return translationData == null ? string.Empty : translationData.CurrentFont; } }
		public string DefaultFontName { get { return defaultTranslationData == null ? string.Empty : defaultTranslationData.CurrentFont; } }

		private string systemLanguage;
		private CTranslationData defaultTranslationData;
		private CTranslationData translationData;

		private bool inited;

		protected override void Init()
		{
			// The flag makes repeated Init calls do nothing, so the English table is loaded only
			// once.
			if (inited)
				return;

			inited = true;

			AssignLanguageFromSystem();

			defaultTranslationData = new CTranslationData();
			defaultTranslationData.Load("en");
		}

		public void SetLanguage(string lang)
		{
			// Null selects the code derived from the system language; each call builds a fresh
			// table.
			CurrentLanguage = lang == null ? systemLanguage : lang;
			translationData = new CTranslationData();
			translationData.Load(CurrentLanguage);
			if (OnLanguageChanged != null)
				OnLanguageChanged(this);
		}

		private void AssignLanguageFromSystem()
		{
			// Unlisted languages fall to default and get "en"; Slovak shares "cs" and Vietnamese
			// shares "zh".
			switch (Application.systemLanguage)
			{
				default:
				case SystemLanguage.English:
					systemLanguage = "en";
					break;
				case SystemLanguage.Slovak:
				case SystemLanguage.Czech:
					systemLanguage = "cs";
					break;
				case SystemLanguage.German:
					systemLanguage = "de";
					break;
				case SystemLanguage.Russian:
					systemLanguage = "ru";
					break;
				case SystemLanguage.Italian:
					systemLanguage = "it";
					break;
				case SystemLanguage.Spanish:
					systemLanguage = "es";
					break;
				case SystemLanguage.Portuguese:
					systemLanguage = "br";
					break;
				case SystemLanguage.French:
					systemLanguage = "fr";
					break;
				case SystemLanguage.Chinese:
				case SystemLanguage.Vietnamese:
					systemLanguage = "zh";
					break;
				case SystemLanguage.Japanese:
					systemLanguage = "jp";
					break;
			}
		}

		/// <summary>
		/// Checks only the English table, so a key present only in another language counts as
		/// missing.
		/// </summary>
		public bool KeyExists(string key)
		{
			return defaultTranslationData.KeyExists(key);
		}

		public string GetText(string key)
		{
			string text = translationData == null ? null : translationData.GetText(key);
			if (string.IsNullOrEmpty(text))
			{
				text = defaultTranslationData.GetText(key);
			}
			return text;
		}

		//0- None 1- Scale to parent of this text 2- Scale to width of text 3- Scale to parent of parent
		public struct ShowModifier
		{
			public TextShowModifier modifier;
			public int value;
			public ShowModifier(TextShowModifier mod, int val)
			{
				modifier = mod;
				value = val;
			}
		}

		/// <summary>
		/// The numeric values match the modifier ids written in translation files and cast directly
		/// in CTranslationData.Parse.
		/// </summary>
		public enum TextShowModifier
		{
			none = 0,
			scale = 1,
			scaleToWidth = 2,
			scaleToParentSprite = 3,
		}

		public bool GetTextShowModifier(string key, out ShowModifier modifier)
		{
			modifier.modifier = TextShowModifier.none;
			modifier.value = 0;

			// Modifiers come only from the current-language table and never from English, so with
			// no language set the result is none, 0 and false.
			if (translationData != null && translationData.GetTextShowModififer(key, out modifier))
				return true;

			return false;
		}

		/// <summary>
		/// Formats the resolved text, e.g. "{0} of {1}" with 3 and 5 gives "3 of 5". An empty key,
		/// or one missing from English, gives null, and a placeholder index beyond args makes
		/// string.Format throw.
		/// </summary>
		public string GetText(string key, params object[] args)
		{
			if (string.IsNullOrEmpty(key))
				return null;

			if (!KeyExists(key))
				return null;

			var text = GetText(key);
			return string.Format(text, args);
		}

		/// <summary>
		/// Reloads the existing table in place rather than creating one, so SetLanguage must have
		/// run first. If the file is missing, Load keeps the old entries while CurrentLanguage
		/// still changes.
		/// </summary>
		public void ChangeLanguage(string lang)
		{
			CurrentLanguage = lang;
			translationData.Load(lang);

			if(OnLanguageChanged != null)
				OnLanguageChanged(this);
		}

		/// <summary>
		/// Reads one language code per line from the build resource, and returns null rather than
		/// an empty list when the resource is missing.
		/// </summary>
		public List<string> GetSuppotedLanguages()
		{
			List<string> supportedLanguages = new List<string>();
			TextAsset txt = Resources.Load<TextAsset>("Localizations/build");
			if (txt == null) return null;
			using (StringReader reader = new StringReader(txt.text))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					supportedLanguages.Add(line);
				}
			}

			return supportedLanguages;
		}

		/// <summary>
		/// Drops all event subscribers and empties both tables before the base singleton teardown.
		/// </summary>
		protected override void OnDestroy()
		{
			OnLanguageChanged = null;
			if (defaultTranslationData != null)
			{
				defaultTranslationData.Clear();
				defaultTranslationData = null;
			}
			if (translationData != null)
			{
				translationData.Clear();
				translationData = null;
			}
			base.OnDestroy();
		}
	}
}
