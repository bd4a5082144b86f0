// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine API), written from the project's call sites.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are builders the host registers by name; loading one replaces the scene objects.</summary>
	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static string pendingScene;
		static bool loading;

		/// <summary>Stand-in extra: the code that builds the scene of this name.</summary>
		public static void RegisterScene(string pName, Action pBuilder)
		{
			builders[pName] = pBuilder;
		}

		/// <summary>Destroys the scene objects (not DontDestroyOnLoad ones) and runs the builder; inside a frame at its end.</summary>
		public static void LoadScene(string sceneName)
		{
			pendingScene = sceneName;
			if (!Engine.inFrame && !loading) RunPending();
		}

		internal static void RunPending()
		{
			loading = true;
			try
			{
				while (pendingScene != null)
				{
					string sceneName = pendingScene;
					pendingScene = null;
					Action builder;
					if (!builders.TryGetValue(sceneName, out builder))
					{
						Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
						continue;
					}
					Engine.UnloadScene();
					builder();
				}
			}
			finally
			{
				loading = false;
			}
		}

		internal static void Clear()
		{
			builders.Clear();
			pendingScene = null;
		}
	}
}
