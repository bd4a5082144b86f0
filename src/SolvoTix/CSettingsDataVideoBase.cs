/*
 * Holds the player's video settings as serializable fields and pushes them into Unity's
 * QualitySettings and Screen in Apply. Apply writes most engine settings only when they differ
 * from the stored values, but lights and shadows are reapplied on every call through their switch
 * tables. LoadDefaults only sets fields, so Apply must run afterwards for them to take effect.
 */
using System;
using UnityEngine;

namespace SolvoTix
{
	[Serializable]
	public class CSettingsDataVideoBase : CSettingsDataBase
	{
		public bool FullScreen;
		public bool VerticalSync;
		public int Width;
		public int Height;

		public ETextureQuality Texture;
		public ELightsQuality Lights;
		public AnisotropicFiltering AnisotropicFiltering;
		public EShadowsQuality Shadows;
		public EOverallQuality QualityLevel;

		public override void Apply()
		{
			base.Apply();

			// The quality level is set first because switching levels loads that level's preset,
			// which would replace the individual settings written below.
			if (UnityEngine.QualitySettings.GetQualityLevel() != (int)QualityLevel)
				UnityEngine.QualitySettings.SetQualityLevel((int)QualityLevel);

			// Only 0 or 1 is used: either wait for every vertical blank or do not sync.
			int vSyncCount = VerticalSync ? 1 : 0;
			if (UnityEngine.QualitySettings.vSyncCount != vSyncCount)
				UnityEngine.QualitySettings.vSyncCount = vSyncCount;

			// Texture maps onto the master texture limit (mip levels dropped): Ultra (3) gives
			// 4 - 1 - 3 = 0, full resolution, and Low (0) gives 3, an eighth.
			if (UnityEngine.QualitySettings.masterTextureLimit != (Enum.GetNames(typeof(ETextureQuality)).Length - 1 - (int)Texture))
				UnityEngine.QualitySettings.masterTextureLimit = Enum.GetNames(typeof(ETextureQuality)).Length - 1 - (int)Texture;

			if (UnityEngine.QualitySettings.anisotropicFiltering != AnisotropicFiltering)
				UnityEngine.QualitySettings.anisotropicFiltering = AnisotropicFiltering;

			// A difference in any of width, height or full-screen triggers one SetResolution call
			// with all three values.
			if (UnityEngine.Screen.width != Width || UnityEngine.Screen.height != Height || UnityEngine.Screen.fullScreen != FullScreen)
				SetScreenResolution(Width, Height, FullScreen);

			AppyLightsQuality(Lights);
			AppyShadowsQuality(Shadows);
		}

		/// <summary>
		/// True forces anisotropic filtering on for all textures, and false disables it, so the
		/// per-texture Enable mode is never chosen here.
		/// </summary>
		public void SetAnisotropicFiltering(bool pValue)
		{
			AnisotropicFiltering = pValue ? AnisotropicFiltering.ForceEnable : AnisotropicFiltering.Disable;
		}

		public void SetResolution(int pWidth, int pHeight)
		{
			Width = pWidth;
			Height = pHeight;
		}

		public override void LoadDefaults()
		{
			// Height is index 2, so Apply selects the third entry in the project's quality levels
			// list.
			QualityLevel = EOverallQuality.Height;
			// SystemInfo reports video memory in megabytes. Above 1900 the Ultra profile is used;
			// 1900 or less gets Height textures with Medium shadows and lights.
			if(UnityEngine.SystemInfo.graphicsMemorySize > 1900){
				Texture = ETextureQuality.Ultra;
				Shadows = EShadowsQuality.Ultra;
				Lights = ELightsQuality.Ultra;
				SetAnisotropicFiltering(true);
			}else{
				Texture = ETextureQuality.Height;
				Shadows = EShadowsQuality.Medium;
				Lights = ELightsQuality.Medium;
				SetAnisotropicFiltering(true);
			}
			VerticalSync = false;
			FullScreen = true;
			SetDefaultResolution();
		}

		/// <summary>
		/// Changes the display mode and then flushes PlayerPrefs to disk.
		/// </summary>
		private void SetScreenResolution(int pWidth, int pHeight, bool pFullScreen)
		{
			UnityEngine.Screen.SetResolution(pWidth, pHeight, pFullScreen);
			UnityEngine.PlayerPrefs.Save();
		}

		private void SetDefaultResolution()
		{
			// The last entry becomes the default, e.g. index 2 of three resolutions. An empty list
			// fails on index -1.
			var resolutions = CUtils.GetAvalibleResolutions();
			SetResolution(resolutions[resolutions.Count - 1].width, resolutions[resolutions.Count - 1].height);
		}

		#region Shadows

		private void AppyShadowsQuality(EShadowsQuality pQuality)
		{
			// Each level sets distance, cascade count (0, 2 or 4 only) and resolution together;
			// any value outside the enum throws.
			switch (pQuality) {
			case EShadowsQuality.None:
				UnityEngine.QualitySettings.shadowDistance = 0f;
				UnityEngine.QualitySettings.shadowCascades = 0;
				UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Low;
				break;
			case EShadowsQuality.Low:
				UnityEngine.QualitySettings.shadowDistance = 10f;
				UnityEngine.QualitySettings.shadowCascades = 2;
				UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Low;
				break;
			case EShadowsQuality.Medium:
				UnityEngine.QualitySettings.shadowDistance = 20f;
				UnityEngine.QualitySettings.shadowCascades = 2;
				UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Medium;
				break;
			case EShadowsQuality.Height:
				UnityEngine.QualitySettings.shadowDistance = 50f;
				UnityEngine.QualitySettings.shadowCascades = 4;
				UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.High;
				break;
			case EShadowsQuality.Ultra:
				UnityEngine.QualitySettings.shadowDistance = 100f;
				UnityEngine.QualitySettings.shadowCascades = 4;
				UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.VeryHigh;
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}
		#endregion

		#region Lights
		/// <summary>
		/// Maps each level to Unity's pixel light count (0, 2, 5, 10 or 15); a value outside the
		/// enum throws.
		/// </summary>
		private void AppyLightsQuality(ELightsQuality pQuality)
		{
			switch (pQuality) {
			case ELightsQuality.None:
				UnityEngine.QualitySettings.pixelLightCount = 0;
				break;
			case ELightsQuality.Low:
				UnityEngine.QualitySettings.pixelLightCount = 2;
				break;
			case ELightsQuality.Medium:
				UnityEngine.QualitySettings.pixelLightCount = 5;
				break;
			case ELightsQuality.Height:
				UnityEngine.QualitySettings.pixelLightCount = 10;
				break;
			case ELightsQuality.Ultra:
				UnityEngine.QualitySettings.pixelLightCount = 15;
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		#endregion

		/// <summary>
		/// Values are cast straight to quality level indices, so their order must match the
		/// project's quality levels list.
		/// </summary>
		public enum EOverallQuality
		{
			Low,
			Medium,
			Height
		}

		public enum ELightsQuality
		{
			None,
			Low,
			Medium,
			Height,
			Ultra
		}

		/// <summary>
		/// The member count feeds the texture limit formula in Apply, so adding a member shifts
		/// every mapping.
		/// </summary>
		public enum ETextureQuality
		{
			Low,
			Medium,
			Height,
			Ultra
		}

		public enum EShadowsQuality
		{
			None,
			Low,
			Medium,
			Height,
			Ultra
		}
	}
}
