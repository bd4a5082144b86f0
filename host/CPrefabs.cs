// Registers the prefabs that Resources.Load asks for, built as the prefab files would hold them.
namespace Host
{
	using CraftingDead;
	using SolvoTix;
	using UnityEngine;
	using UnityEngine.Audio;

	public static class CPrefabs
	{
		public static void Register()
		{
			// The global services: CCraftingDead.Init reads the other three from its own object,
			// so it comes after them.
			GameObject lGame = Asset("Singletons/#CCraftingDead");
			lGame.AddComponent<CAdController>();
			lGame.AddComponent<CThreadController>();
			CUiBuilder.Add<CSoundManager>(lGame, "mixer", new AudioMixer { name = "mixer" });
			lGame.AddComponent<CCraftingDead>();

			GameObject lAnalytics = Asset("Singletons/#CraftingDead.CGoogleAnalytics");
			lAnalytics.AddComponent<GoogleAnalyticsV4>();
			lAnalytics.AddComponent<CGoogleAnalytics>();
		}

		private static GameObject Asset(string pPath)
		{
			GameObject lAsset = new GameObject(pPath.Substring(pPath.LastIndexOf('/') + 1));
			Resources.Register(pPath, lAsset);
			return lAsset;
		}
	}
}
