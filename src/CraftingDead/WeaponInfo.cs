/*
 * Serializable weapon stats edited in the inspector and turned into DamageInfo values by three
 * CreateDamageInfo overloads, which differ only in how the damage source is given. Each overload
 * passes damage, type and force plus a final 0, and none of them passes speed.
 */
using SolvoTix;
using System;
using UnityEngine;


namespace CraftingDead
{
	[Serializable]
	public struct WeaponInfo
	{
		[Tooltip("Hodnota damage")]
		public int damage;

		[Tooltip("Typ zbrane")]
		public EWeaponType type;

		[Tooltip("Rychlost utoceni")]
		public float speed;

		[Tooltip("Sila odhodenia")]
		public float force;

		/// <summary>
		/// Force comes before speed in the parameters, the reverse of the assignment order; speed
		/// defaults to 0.15 and force to 0.
		/// </summary>
		public WeaponInfo(int pDamage, EWeaponType pType, float pForce = 0.0f, float pSpeed = 0.15f)
		{
			this.damage = pDamage;
			this.type = pType;
			this.speed = pSpeed;
			this.force = pForce;
		}

		public DamageInfo CreateDamageInfo(DamageSource? pSource = null)
		{
			return new DamageInfo(damage, type, force, pSource, 0);
		}

		public DamageInfo CreateDamageInfo(Transform pSource, Transform pWeapon, IDamageable pDamageable)
		{
			return new DamageInfo(damage, type, force, new DamageSource(pSource, pWeapon, pDamageable), 0);
		}

		public DamageInfo CreateDamageInfo(Transform pTransform, IDamageable pDamageable)
		{
			return new DamageInfo(damage, type, force, new DamageSource(pTransform, pDamageable), 0);
		}
	}
}
