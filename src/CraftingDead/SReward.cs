/*
 * Serializable reward entry holding an item type, an amount and a drop probability. Unity's Range
 * attribute limits the probability to 0 to 1, but only in the Inspector.
 */
using UnityEngine;

namespace CraftingDead {
	[System.Serializable]
	public struct SReward {		
		[Tooltip("Typ itemu")]
		public EBlockType type;			

		[Tooltip("Pocet kusov")]
		public int amount;		

		[Range( 0f, 1f )]
		[Tooltip("Pravdepodobnost, ze spadne")]
		public float probability;					
	}

}
