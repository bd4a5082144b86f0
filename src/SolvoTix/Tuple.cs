/*
 * Both Equals and GetHashCode compare each item through EqualityComparer<T>.Default, so pairs with
 * equal items also hash equally.
 */
using System.Collections.Generic;

namespace SolvoTix
{
	/// <summary>
	/// Immutable pair with value equality, so equal pairs collapse in sets.
	/// </summary>
	public class Tuple<T1, T2>
	{
		public T1 Item1 { get; private set; }

		public T2 Item2 { get; private set; }

		public Tuple(T1 pItem1, T2 pItem2)
		{
			Item1 = pItem1;
			Item2 = pItem2;
		}

		public override bool Equals(object pOther)
		{
			Tuple<T1, T2> other = pOther as Tuple<T1, T2>;
			return other != null
				&& EqualityComparer<T1>.Default.Equals(Item1, other.Item1)
				&& EqualityComparer<T2>.Default.Equals(Item2, other.Item2);
		}

		public override int GetHashCode()
		{
			// Example: item hashes 2 and 5 give 2*31+5 = 67, while (5,2) gives 157.
			return EqualityComparer<T1>.Default.GetHashCode(Item1) * 31 + EqualityComparer<T2>.Default.GetHashCode(Item2);
		}
	}
}
