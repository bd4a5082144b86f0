using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Logging facade over UnityEngine.Debug, with per-category switches. Safe to call from worker
	/// threads.
	/// </summary>
	public static class CDebug
	{
		private static readonly HashSet<string> enabledCategories = new HashSet<string>();

		public static void SetEnableLogging(string pCategory, bool pEnable)
		{
			lock (enabledCategories)
			{
				if (pEnable)
				{
					enabledCategories.Add(pCategory);
				}
				else
				{
					enabledCategories.Remove(pCategory);
				}
			}
		}

		public static void Log(object pMessage)
		{
			Debug.Log(pMessage);
		}

		public static void Log(object pMessage, Object pContext)
		{
			Debug.Log(pMessage, pContext);
		}

		/// <summary>
		/// Logged only while the category is enabled by SetEnableLogging.
		/// </summary>
		public static void Log(object pMessage, string pCategory)
		{
			lock (enabledCategories)
			{
				if (!enabledCategories.Contains(pCategory))
				{
					return;
				}
			}
			Debug.Log("[" + pCategory + "] " + pMessage);
		}

		public static void LogWarning(object pMessage)
		{
			Debug.LogWarning(pMessage);
		}

		public static void LogWarning(object pMessage, Object pContext)
		{
			Debug.LogWarning(pMessage, pContext);
		}

		public static void LogError(object pMessage)
		{
			Debug.LogError(pMessage);
		}

		public static void LogError(object pMessage, Object pContext)
		{
			Debug.LogError(pMessage, pContext);
		}

		/// <summary>
		/// Draws the 12 edges of an oriented box with Debug.DrawLine.
		/// </summary>
		public static void DrawBox(Vector3 pCenter, Vector3 pHalfExtents, Quaternion pOrientation, Color pColor)
		{
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
			{
				Vector3 local = new Vector3(
					(i & 1) == 0 ? -pHalfExtents.x : pHalfExtents.x,
					(i & 2) == 0 ? -pHalfExtents.y : pHalfExtents.y,
					(i & 4) == 0 ? -pHalfExtents.z : pHalfExtents.z);
				corners[i] = pCenter + pOrientation * local;
			}

			// Corners differing in exactly one bit share an edge.
			for (int i = 0; i < 8; i++)
			{
				for (int bit = 1; bit < 8; bit <<= 1)
				{
					if ((i & bit) == 0)
					{
						Debug.DrawLine(corners[i], corners[i | bit], pColor);
					}
				}
			}
		}
	}
}
