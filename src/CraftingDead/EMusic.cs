/*
 * Serializable music choices numbered in declaration order: None 0, Day 1, Night 2.
 */
using System;

namespace CraftingDead {
	[Serializable]
	public enum EMusic {
		None,
		Day    ,
		Night  ,
	}
}
