/*
 * Damage contract: GetDamage takes a DamageInfo and an instant-kill flag that defaults to false,
 * alongside separate alive and dead getters.
 */
using UnityEngine;

namespace CraftingDead {
	public interface IDamageable {

		bool GetDamage( DamageInfo pDamageInfo, bool pInstantKill = false );

		bool alive { get; }
		bool dead { get; }
	}
}
