using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
	public static class CUtils
	{
		/// <summary>
		/// The screen's resolutions without duplicate sizes, smallest first, so the last entry is
		/// the largest.
		/// </summary>
		public static List<Resolution> GetAvalibleResolutions()
		{
			List<Resolution> result = new List<Resolution>();
			foreach (Resolution resolution in Screen.resolutions)
			{
				if (!result.Exists(r => r.width == resolution.width && r.height == resolution.height))
				{
					result.Add(resolution);
				}
			}
			result.Sort((a, b) => (a.width * a.height).CompareTo(b.width * b.height));
			return result;
		}
	}
}
