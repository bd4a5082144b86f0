// Stand-in for UnityEngine.Application (Unity engine API), written from the project's call sites.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>Paths, language, URLs and quitting.</summary>
	public static class Application
	{
		/// <summary>Env var PERSISTENT_DATA_PATH, else &lt;temp&gt;/persistent; the folder is created.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>Env var DATA_PATH, else the program folder (the editor's Assets folder): &lt;dataPath&gt;/Resources is the Resources root.</summary>
		public static string dataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("DATA_PATH");
				return (string.IsNullOrEmpty(path) ? AppContext.BaseDirectory : path).TrimEnd('/', '\\');
			}
		}

		/// <summary>From the current UI culture; English when unknown.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "cs": return SystemLanguage.Czech;
					case "sk": return SystemLanguage.Slovak;
					case "de": return SystemLanguage.German;
					case "ru": return SystemLanguage.Russian;
					case "it": return SystemLanguage.Italian;
					case "es": return SystemLanguage.Spanish;
					case "pt": return SystemLanguage.Portuguese;
					case "fr": return SystemLanguage.French;
					case "zh": return SystemLanguage.Chinese;
					case "vi": return SystemLanguage.Vietnamese;
					case "ja": return SystemLanguage.Japanese;
					default: return SystemLanguage.English;
				}
			}
		}

		/// <summary>The application's bundle identifier (a neutral placeholder).</summary>
		public static string identifier
		{
			get { return "com.example.app"; }
		}

		/// <summary>Set by Quit(); the host reads it and stops.</summary>
		public static bool quitRequested { get; internal set; }

		/// <summary>Nothing is opened; the URL is logged.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		/// <summary>Sends OnApplicationQuit to the scene and sets quitRequested.</summary>
		public static void Quit()
		{
			quitRequested = true;
			Engine.SendToAll("OnApplicationQuit");
		}
	}
}
