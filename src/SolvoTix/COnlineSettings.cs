using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SolvoTix
{
	/// <summary>
	/// Settings from the settings JSON object of the promo document. A missing or unreadable value
	/// is reported as absent, so callers keep their defaults.
	/// </summary>
	[CSingleton(true)]
	public class COnlineSettings : CSingleton<COnlineSettings>
	{
		private readonly Dictionary<string, JsonElement> settings = new Dictionary<string, JsonElement>();

		/// <summary>
		/// Replaces all settings; text that is not a JSON object leaves the current ones.
		/// </summary>
		public void SetSettingsJson(string pJson)
		{
			if (string.IsNullOrEmpty(pJson))
			{
				return;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(pJson))
				{
					if (document.RootElement.ValueKind != JsonValueKind.Object)
					{
						CDebug.LogWarning("Online settings are not a JSON object");
						return;
					}
					settings.Clear();
					foreach (JsonProperty property in document.RootElement.EnumerateObject())
					{
						settings[property.Name] = property.Value.Clone();
					}
				}
			}
			catch (JsonException ex)
			{
				CDebug.LogWarning("Online settings not read: " + ex.Message);
			}
		}

		/// <summary>
		/// Accepts a JSON number or a numeric string.
		/// </summary>
		public bool FloatSetting(string pKey, out float pValue)
		{
			pValue = 0f;
			JsonElement element;
			if (!settings.TryGetValue(pKey, out element))
			{
				return false;
			}
			if (element.ValueKind == JsonValueKind.Number)
			{
				return element.TryGetSingle(out pValue);
			}
			return element.ValueKind == JsonValueKind.String
				&& float.TryParse(element.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out pValue);
		}

		/// <summary>
		/// Accepts JSON true/false or the strings "true"/"false".
		/// </summary>
		public bool BoolSetting(string pKey, out bool pValue)
		{
			pValue = false;
			JsonElement element;
			if (!settings.TryGetValue(pKey, out element))
			{
				return false;
			}
			if (element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False)
			{
				pValue = element.GetBoolean();
				return true;
			}
			return element.ValueKind == JsonValueKind.String && bool.TryParse(element.GetString(), out pValue);
		}
	}
}
