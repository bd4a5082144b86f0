using System.Collections.Generic;

namespace SolvoTix
{
	/// <summary>
	/// Dictionary holding a set of values per key.
	/// </summary>
	public class MultiValueDictionary<TKey, TValue> : Dictionary<TKey, HashSet<TValue>>
	{
		public MultiValueDictionary(IEqualityComparer<TKey> pComparer) : base(pComparer)
		{
		}

		/// <summary>
		/// Adds the value to the key's set, creating the set when needed.
		/// </summary>
		public void Add(TKey pKey, TValue pValue)
		{
			HashSet<TValue> values;
			if (!TryGetValue(pKey, out values))
			{
				values = new HashSet<TValue>();
				this[pKey] = values;
			}
			values.Add(pValue);
		}
	}
}
