using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// PlayerPrefs wrapper that adds bool values; it uses the same store as PlayerPrefs.
	/// </summary>
	public static class CPlayerPrefsX
	{
		public static float GetFloat(string pKey, float pDefaultValue)
		{
			return PlayerPrefs.GetFloat(pKey, pDefaultValue);
		}

		public static void SetFloat(string pKey, float pValue)
		{
			PlayerPrefs.SetFloat(pKey, pValue);
		}

		/// <summary>
		/// Bools are stored as the ints 1 and 0.
		/// </summary>
		public static bool GetBool(string pKey, bool pDefaultValue)
		{
			return PlayerPrefs.GetInt(pKey, pDefaultValue ? 1 : 0) == 1;
		}

		public static void SetBool(string pKey, bool pValue)
		{
			PlayerPrefs.SetInt(pKey, pValue ? 1 : 0);
		}

		public static string GetString(string pKey, string pDefaultValue)
		{
			return PlayerPrefs.GetString(pKey, pDefaultValue);
		}

		public static void SetString(string pKey, string pValue)
		{
			PlayerPrefs.SetString(pKey, pValue);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}
	}
}
