using System.Collections.Generic;
using System.Linq;

namespace SolvoTix
{
	/// <summary>
	/// Random picks from collections, using UnityEngine.Random.
	/// </summary>
	public static class CCollectionExtensions
	{
		public static T RandomValue<T>(this T[] pArray)
		{
			return pArray[UnityEngine.Random.Range(0, pArray.Length)];
		}

		/// <summary>
		/// An empty dictionary throws.
		/// </summary>
		public static TValue RandomValue<TKey, TValue>(this Dictionary<TKey, TValue> pDictionary)
		{
			return pDictionary.Values.ElementAt(UnityEngine.Random.Range(0, pDictionary.Count));
		}
	}
}
