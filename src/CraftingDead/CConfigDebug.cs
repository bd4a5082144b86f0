/*
 * Holds developer-only switches in a scriptable singleton whose fields are edited in the Unity
 * inspector, where Header attributes group them and tooltips describe them. The nested DayNight
 * and BiomeSettings structs each carry their own enabled flag next to the override values they
 * guard. ResetDefaults turns most switches back off and clears the game mode, texture pack and
 * biome selection. Fields it does not assign keep whatever value they already had, such as
 * developer, mobileMode, loggingCategories, noGeneratePOI, MapNameCS and the item and NPC choices.
 */
using SolvoTix;
using System;
using UnityEngine;

namespace CraftingDead
{
	[CAssetPath("CConfigDebug")]
	public class CConfigDebug : CScriptableSingleton<CConfigDebug>
	{
		/// <summary>
		/// Flags lets several developers be selected at once by OR-ing values, since each single
		/// member occupies its own bit.
		/// </summary>
		[Flags]
		public enum EDeveloper
		{
			None = 0,
			Ales = 0x1,
			Henrich = 0x2,
			Karel = 0x4,
			Adam = 0x8,
			/// <summary>
			/// AllLogs is 0x1 | 0x2 | 0x4 | 0x8, so it equals every single-developer bit combined.
			/// </summary>
			AllLogs = 0xF
		}

		[Tooltip("Jake logy se mi budou zobrazovat")]
		public EDeveloper developer;

		[Tooltip("Urcuje zda chceme pouzit mobilni ovladani nebo automaticky vybrat dle cilove platformy")]
		public bool mobileMode;

		[Tooltip("Povolit logovanie kategorii")]
		public string[] loggingCategories;

		[Header("Player")]
		[Tooltip("Nastaveni nesmrtelnosti")]
		public bool immortality;

		[Tooltip("Letaci mod")]
		public bool flyMode;

		[Serializable]
		public struct DayNight
		{
			[Tooltip("Ci pouzivat nastavenie z CConfigDebugu")]
			public bool enabled;

			[Tooltip("Jeden den bude mit 30 sekund")]
			public bool quickDay;

			[Tooltip("Nonstop svetlo")]
			public bool nonstopDay;

			[Tooltip("Nonstop tma")]
			public bool nonstopNight;

			[Tooltip("Od ktereho dne zacne hra")]
			public int dayCount;

			/// <summary>
			/// A struct constructor has to assign every field, so all overrides start off here and
			/// dayCount starts at 1 rather than 0.
			/// </summary>
			public DayNight(bool pEnabled)
			{
				enabled = pEnabled;
				quickDay = false;
				nonstopDay = false;
				nonstopNight = false;
				dayCount = 1;
			}
		}

		/// <summary>
		/// Built with enabled set to false, so the day/night overrides stay inactive until switched
		/// on in the inspector.
		/// </summary>
		public DayNight dayNight = new DayNight(false);

		[Serializable]
		public struct BiomeSettings
		{
			[Tooltip("Ci pouzivat nastavenie z CConfigDebugu")]
			public bool enabled;

			public EBiomeType type;
		}

		[Header("World")]
		[Tooltip("Herni mod")]
		public CCraftingDead.EGameMode gameMode;

		[Tooltip("Texture pack")]
		public CTexturePackManager.ETexturePack texturePack;

		/// <summary>
		/// default gives enabled false and leaves type at the enum's zero value.
		/// </summary>
		public BiomeSettings biome = default(BiomeSettings);

		[Tooltip("Vzdy pouzit nahodny nazov sveta")]
		public bool randomWorldName;

		[Tooltip("Nezobrazovat napovedu")]
		public bool noShowHelp;

		[Tooltip("Nezobrazovat reklamu")]
		public bool noShowInterstitialAds;

		[Tooltip("Nezobrazovat banner")]
		public bool noShowBanner;

		[Tooltip("Nezobrazovat rate menu")]
		public bool noShowRateMenu;

		[Tooltip("Nezobrazovat promo")]
		public bool noShowPromo;

		[Tooltip("Zakaz generovani stromov")]
		public bool noGenerateTrees;

		[Tooltip("Zakaz generovani POI")]
		public bool noGeneratePOI;

		[Tooltip("Zakaz generovani nepratel")]
		public bool noGenerateEnemies;

		[Tooltip("Zakaz zobrazeni pomocniku v editor modu")]
		public bool noEditorModeHelpers;

		[Tooltip("Zmenu sa nebudu zapisovat do savu/mapy")]
		public bool readOnly;

		[Tooltip("Nazev nacitane mapy v Counter Craft")]
		public string MapNameCS = string.Empty;

		[Tooltip("Item na vygenerovanie")]
		public EBlockType itemType;

		[Tooltip("Item na vygenerovanie")]
		public string itemName;

		[Tooltip("Typ NPC na spawnovanie")]
		public ENpcType npcType;

		[Tooltip("Stav NPC")]
		public EMovingState npcState;

		[Header("Logs")]
		public bool soundLogging = true;

		public CConfigDebug()
		{
		}

		/// <summary>
		/// This also sets soundLogging to false, although its field initializer makes it true on a
		/// freshly created instance.
		/// </summary>
		public void ResetDefaults()
		{
			immortality = false;
			dayNight = new DayNight(false);
			noShowHelp = false;
			noShowInterstitialAds = false;
			noShowRateMenu = false;
			noShowPromo = false;
			noShowBanner = false;
			noGenerateTrees = false;
			noGenerateEnemies = false;
			biome.type = EBiomeType.None;
			readOnly = false;
			itemName = string.Empty;
			flyMode = false;
			randomWorldName = false;
			soundLogging = false;
			biome.enabled = false;
			gameMode = CCraftingDead.EGameMode.None;
			texturePack = CTexturePackManager.ETexturePack.None;
		}
	}
}
