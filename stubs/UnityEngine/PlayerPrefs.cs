// Stand-in for UnityEngine.PlayerPrefs (Unity engine API), written from the project's call sites.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	/// <summary>Preferences kept in &lt;persistentDataPath&gt;/playerprefs.json, loaded lazily and written on every change.</summary>
	public static class PlayerPrefs
	{
		/// <summary>The file content: one table per value type; a key is in one table only.</summary>
		sealed class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static readonly object sync = new object();
		static Store store;
		static string storePath;

		#region Get / Set
		public static int GetInt(string key, int defaultValue = 0)
		{
			lock (sync)
			{
				int value;
				return Load().ints.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			lock (sync)
			{
				float value;
				return Load().floats.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		public static string GetString(string key, string defaultValue = "")
		{
			lock (sync)
			{
				string value;
				return Load().strings.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		public static void SetInt(string key, int value)
		{
			lock (sync)
			{
				Remove(key);
				store.ints[key] = value;
				Save();
			}
		}

		public static void SetFloat(string key, float value)
		{
			lock (sync)
			{
				Remove(key);
				store.floats[key] = value;
				Save();
			}
		}

		public static void SetString(string key, string value)
		{
			lock (sync)
			{
				Remove(key);
				store.strings[key] = value;
				Save();
			}
		}

		public static bool HasKey(string key)
		{
			lock (sync)
			{
				Store s = Load();
				return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
			}
		}

		public static void DeleteKey(string key)
		{
			lock (sync)
			{
				Remove(key);
				Save();
			}
		}

		public static void DeleteAll()
		{
			lock (sync)
			{
				Load();
				store = new Store();
				Save();
			}
		}

		/// <summary>Writes the preferences file.</summary>
		public static void Save()
		{
			lock (sync)
			{
				Store s = Load();
				File.WriteAllText(storePath, JsonConvert.SerializeObject(s, Formatting.Indented));
			}
		}
		#endregion

		#region Engine internals
		static void Remove(string pKey)
		{
			Store s = Load();
			s.ints.Remove(pKey);
			s.floats.Remove(pKey);
			s.strings.Remove(pKey);
		}

		/// <summary>The store of the current persistentDataPath, read from disk when first needed.</summary>
		static Store Load()
		{
			string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
			if (store != null && path == storePath) return store;
			storePath = path;
			store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : null;
			if (store == null) store = new Store();
			return store;
		}

		/// <summary>Forgets the loaded store; the next access reads the file again.</summary>
		internal static void Reload()
		{
			lock (sync)
			{
				store = null;
				storePath = null;
			}
		}
		#endregion
	}
}
