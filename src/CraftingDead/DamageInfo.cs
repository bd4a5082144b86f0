/*
 * Carries one hit: base damage, damage meant for the player, weapon type, force and who dealt it.
 * Damage handlers pick their damage rule from weaponType and scale damage by it.
 */
namespace CraftingDead
{
    using System;
    using UnityEngine;

    [Serializable]
    public struct DamageInfo
    {
        #region FIELDS

        public int damage;
        public int damageToPlayer;
        public EWeaponType weaponType;
        public float force;
        public DamageSource source;

        #endregion

        #region CONSTRUCTORS

        public DamageInfo(int pDamage, EWeaponType pWeaponType, float pForce = 0, DamageSource? pSource = null, int pDamageToPlayer = 0)
        {
            this.damage = pDamage;
            this.weaponType = pWeaponType;
            this.force = pForce;
            // A missing source becomes DamageSource.None, whose fields are all null.
            this.source = pSource == null ? DamageSource.None : (DamageSource)pSource;
            this.damageToPlayer = pDamageToPlayer;
        }

        #endregion
    }
}
