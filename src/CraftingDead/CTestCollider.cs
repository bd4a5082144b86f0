/*
 * Holds two inspector-assigned fields: an NPC reference and an integer height.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	public class CTestCollider : CMonoBehaviour
	{
		[SerializeField]
		private CNpcBase npc;

		[SerializeField]
		private int height;
	}
}
