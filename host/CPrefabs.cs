// Registers the prefabs that Resources.Load asks for, built as the prefab files would hold them.
namespace Host
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CraftingDead;
	using SolvoTix;
	using SolvoTix.Audio;
	using UnityEngine;
	using UnityEngine.Audio;

	public static class CPrefabs
	{
		/// <summary>The click sound asset, which the scenes' button and toggle sounds hold.</summary>
		public static CAudioClipBase clickSound { get; private set; }

		public static void Register()
		{
			// The global services: CCraftingDead.Init reads the other three from its own object,
			// so it comes after them.
			GameObject lGame = Asset("Singletons/#CCraftingDead");
			lGame.AddComponent<CAdController>();
			lGame.AddComponent<CThreadController>();
			// Each category and id the code plays has a clip; the art is a blank placeholder.
			CAudioClipBase[] lSounds = Sounds<CPlayerSoundClip>(Enum.GetValues(typeof(EPlayerSound)).Cast<object>().Skip(1).ToArray())
				.Concat<CAudioClipBase>(Sounds<CNpcSoundClip>(Enumerable.Range(1, (int)ENpcType.Camel).Select(pId => (object)(ENpcType)pId).ToArray()))
				.Concat<CAudioClipBase>(Sounds<CAmbientSoundClip>(EAmbientSound.DayStart, EAmbientSound.NightStart))
				.Concat<CAudioClipBase>(Sounds<CWeaponSoundClip>(EWeaponType.Bow, EWeaponType.BowWithoutArrow))
				.Concat<CAudioClipBase>(Sounds<COthersSoundClip>(EOthersSound.Doors, EOthersSound.Spikes, EOthersSound.ButtonClick)).ToArray();
			// The last: ButtonClick.
			clickSound = lSounds.Last();
			CUiBuilder.Add<CSoundManager>(lGame, "mixer", new AudioMixer { name = "mixer" }, "sounds", lSounds, "music",
				Sounds<CAudioMusicClip>(EMusic.Day, EMusic.Night).ToArray());
			lGame.AddComponent<CCraftingDead>();

			GameObject lAnalytics = Asset("Singletons/#CraftingDead.CGoogleAnalytics");
			lAnalytics.AddComponent<GoogleAnalyticsV4>();
			lAnalytics.AddComponent<CGoogleAnalytics>();
		}

		/// <summary>A clip asset of type T for each id, holding a silent placeholder clip of one second named after it.</summary>
		private static IEnumerable<T> Sounds<T>(params object[] pIds) where T : ScriptableObject
		{
			foreach (object lId in pIds)
			{
				T lSound = (T)ScriptableObject.CreateInstance(typeof(T));
				lSound.name = lId.ToString();
				yield return CSerialized.Set(lSound, typeof(T) == typeof(CAudioMusicClip) ? "music" : "soundType", lId, "clip", AudioClip.Create(lSound.name, 44100, 1, 44100, false));
			}
		}

		private static GameObject Asset(string pPath)
		{
			GameObject lAsset = new GameObject(pPath.Substring(pPath.LastIndexOf('/') + 1));
			Resources.Register(pPath, lAsset);
			return lAsset;
		}
	}
}
