// Stand-in for UnityEngine.Resources (Unity engine API), written from the project's call sites.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Assets by path: those the host registers, text files under &lt;dataPath&gt;/Resources as TextAsset (read
	/// again when the file changed), and ScriptableObjects stored as &lt;path&gt;.json of their serialized fields.
	/// Anything else is null.
	/// </summary>
	public static class Resources
	{
		static readonly string[] textExtensions = { ".bytes", ".txt", ".json", ".csv", ".xml" };
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		#region Load
		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>The path is relative to Resources, with "/" and no extension. Null when missing.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			path = Normalize(path);
			Object asset;
			if (registered.TryGetValue(path, out asset))
			{
				if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
				GameObject go = asset as GameObject;
				if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
				return null;
			}
			bool scriptable = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract;
			if (!scriptable && !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = FindFile(path, scriptable ? new[] { ".json" } : textExtensions);
			if (file == null) return null;
			string key = file + "|" + systemTypeInstance.FullName + (scriptable ? "" : "|" + File.GetLastWriteTimeUtc(file).Ticks);
			if (loaded.TryGetValue(key, out asset) && asset) return asset;
			if (scriptable)
			{
				ScriptableObject instance = ScriptableObject.CreateInstance(systemTypeInstance);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(file), instance);
				asset = instance;
			}
			else
			{
				asset = new TextAsset(File.ReadAllBytes(file));
			}
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			loaded[key] = asset;
			return asset;
		}

		/// <summary>Forgets a loaded asset; the next Load reads it again.</summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			List<string> keys = new List<string>();
			foreach (KeyValuePair<string, Object> pair in loaded)
			{
				if (ReferenceEquals(pair.Value, assetToUnload)) keys.Add(pair.Key);
			}
			foreach (string key in keys) loaded.Remove(key);
		}
		#endregion

		#region Host registration (stand-in extra)
		/// <summary>Registers an asset under a Resources path. A GameObject leaves the scene and becomes a prefab.</summary>
		public static void Register(string pPath, Object pAsset)
		{
			registered[Normalize(pPath)] = pAsset;
			GameObject go = pAsset as GameObject;
			if (go != null) go.LeaveScene();
		}

		/// <summary>Forgets all (Engine.Reset). Registered assets stay alive, as the game's static caches keep them for the process.</summary>
		internal static void Clear()
		{
			registered.Clear();
			loaded.Clear();
		}
		#endregion

		#region Files
		static string Normalize(string pPath)
		{
			return pPath.Replace('\\', '/').Trim('/');
		}

		/// <summary>File of the path with one of the extensions under the Resources root; names match ignoring case.</summary>
		static string FindFile(string pPath, string[] pExtensions)
		{
			string directory = Path.Combine(Application.dataPath, "Resources");
			string[] parts = pPath.Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(directory)) return null;
				directory = Match(Directory.GetDirectories(directory), parts[i]);
				if (directory == null) return null;
			}
			if (!Directory.Exists(directory)) return null;
			string[] files = Directory.GetFiles(directory);
			foreach (string extension in pExtensions)
			{
				string file = Match(files, parts[parts.Length - 1] + extension);
				if (file != null) return file;
			}
			return null;
		}

		static string Match(string[] pEntries, string pName)
		{
			foreach (string entry in pEntries)
			{
				if (Path.GetFileName(entry) == pName) return entry;
			}
			foreach (string entry in pEntries)
			{
				if (string.Equals(Path.GetFileName(entry), pName, StringComparison.OrdinalIgnoreCase)) return entry;
			}
			return null;
		}
		#endregion
	}
}
