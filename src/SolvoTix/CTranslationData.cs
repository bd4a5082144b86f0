/*
 * Loads one language's translation file from Resources and keeps its entries in a dictionary keyed
 * by string. Parse reads the file line by line. The first Font line sets the font name. Each
 * matching entry line stores its text with escaped newlines made real, plus a new flag and an
 * optional show modifier. Lookups go through KeyExists, so null, empty or unknown keys yield no
 * result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using System.IO;
using Object = UnityEngine.Object;

namespace SolvoTix
{
	public class CTranslationData
	{
		/// <summary>
		/// The values are bits 1 and 2, and none is not zero, so a default entry has flag 0 and
		/// matches neither.
		/// </summary>
		public enum TranslationFlags
		{
			none = (1 << 0),
			isNew = (1 << 1)
		}

		public struct TranslationValue
		{
			public string text;
			public TranslationFlags flag;
			public CTranslation.ShowModifier showModifier;
		}

		private Dictionary<string, TranslationValue> data = new Dictionary<string,TranslationValue>();
		private string currentLang = "en";

		private string currentFont = String.Empty;
		public string CurrentFont { get { return currentFont; } }

		public CTranslationData() { }

		public CTranslationData(string lang)
		{
			Load(lang);
		}

		public void Load(string lang)
		{
			currentLang = lang;

			var txt = Resources.Load<TextAsset>("Localizations/" + lang);
			// A missing resource returns before Parse, so the entries and font from any earlier
			// load stay.
			if (txt == null) return;

			Parse(txt.text);

			txt = null;
		}

		private void Parse(string txt)
		{
			data.Clear();
			// An entry line is "key":"comment":"value" with an optional :"modifier" part. Fields
			// cannot contain quotes, and key and value must be non-empty.
			var regex = new Regex("^\"(?<key>[^\"]+)\":\"(?<comment>[^\"]*)\":\"(?<value>[^\"]+)\"(:\"(?<showModifier>[^\"]*)\")*$");
			var fontRegex = new Regex("^Font:\"(?<fontName>[^\"]*)\"$");

			bool isFontParsed = false;

			using (StringReader reader = new StringReader(txt))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					var m = regex.Match(line);
					// Only the first Font line is taken; any later one falls through to the entry
					// regex and is dropped unless it matches.
					if (!isFontParsed)
					{
						Match mFont = fontRegex.Match(line);

						if (mFont.Success)
						{
							currentFont = mFont.Groups["fontName"].Value;
							isFontParsed = true;
							continue;
						}
					}
					if (m.Success)
					{
						TranslationValue entry;
						entry = new TranslationValue();
						entry.text = m.Groups["value"].Value;
						entry.text = entry.text.Replace("\\n", "\n");
						// Any value containing <new> is flagged, and GetText then returns null for
						// it, so CTranslation falls back to English.
						if (entry.text.IndexOf("<new>") != -1)
							entry.flag |= TranslationFlags.isNew;

						string mod = m.Groups["showModifier"].Value;
						entry.showModifier = new CTranslation.ShowModifier(CTranslation.TextShowModifier.none , 0);
						if (!string.IsNullOrEmpty(mod))
						{
							// The modifier is "id;value", e.g. "2;150" gives scaleToWidth with
							// value 150. An id alone sets only the mode, three or more parts leave
							// value 0, and unparsable parts stay 0.
							string[] mParams = mod.Split(new []{ ';' });
							if (mParams.Length >= 1)
							{
								int modifierId = 0;
								if(int.TryParse(mParams[0], out modifierId))
								{
									entry.showModifier.modifier = (CTranslation.TextShowModifier)modifierId;
								}
							}

							if (mParams.Length == 2)
							{
								int modifierValue = 0;
								if (int.TryParse(mParams[1], out modifierValue))
								{
									entry.showModifier.value = modifierValue;
								}
							}
						}

						// Add throws on a duplicate key, and the exception stops the parse and
						// escapes Load.
						data.Add(m.Groups["key"].Value, entry);
					}
					m = null;
				}
			}

			regex = null;
		}

		public bool KeyExists(string key)
		{
			if (string.IsNullOrEmpty(key))
				return false;

			return data.ContainsKey(key);
		}

		public bool GetTextShowModififer(string key, out CTranslation.ShowModifier modifier)
		{
			modifier.modifier = CTranslation.TextShowModifier.none;
			modifier.value = 0;

			if (string.IsNullOrEmpty(key))
				return false;

			if (!KeyExists(key))
				return false;

			modifier = data[key].showModifier;
			return true;
		}

		public string GetText(string key)
		{
			if (!KeyExists(key))
				return null;

			if (HasFlag(key, TranslationFlags.isNew))
				return null;
			return data[key].text;
		}

		private bool HasFlag(string key, TranslationFlags flag)
		{
			if (!KeyExists(key)) return false;
			return (data[key].flag & flag) == flag;
		}

		public void Clear()
		{
			data.Clear();
		}

		public string GetFont()
		{
			return null;
		}
	}
}
