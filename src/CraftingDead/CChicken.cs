/*
 * A friendly NPC that adds one thing to the base class: at each day start, while alive, it calls
 * LayEgg with chance eggProbability, which is 60% by default.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	public sealed class CChicken : CFriendlyNpc
	{
		[SerializeField, Tooltip("S jakou pravdepodobnosti snese vejce")]
		private float eggProbability = 0.6f;

		#region MonoBehaviour

		private void Awake()
		{
			base.Awake();
		}

		private void OnEnable()
		{
			base.OnEnable();
		}

		#endregion

		#region CNpcBase implementation

		public override void OnDayStart()
		{
			if (alive && Random.value < eggProbability)
			{
				LayEgg();
			}
		}

		#endregion

		#region private methods

		private void LayEgg()
		{
		}

		#endregion

	}
}
