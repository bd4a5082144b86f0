/*
 * Health model for enemies that scales each hit by weapon type and then reduces it by armor,
 * unless the enemy is immortal. The DamageInfo overload picks a weapon multiplier, passes the
 * result to the int overload and records who hit last. The int overload applies armor and clamps
 * health at zero. The armor methods keep later armor changes within 0 to 100.
 */
namespace CraftingDead
{
    using System;
    using SolvoTix;
    using UnityEngine;

    [Serializable]
    public sealed class CDamageEnemyHandler : CDamageHandlerBase
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Armor is stored as given here; only the armor methods below clamp it to 0..100.
        /// </summary>
        public CDamageEnemyHandler(short pHealth, short pMaxHealth, short pArmor, bool pImmortal = false) : base(pHealth, pMaxHealth)
        {
            this.armor = pArmor;
            this.immortal = pImmortal;
        }

        #endregion

        #region PROPERTIES AND INDEXERS

        public short armor
        {
            get;
            private set;
        }

        public bool immortal
        {
            get;
            private set;
        }

        /// <summary>
        /// Set after every DamageInfo hit, including hits that an immortal enemy ignores.
        /// </summary>
        public DamageSource lastDamageSource
        {
            get;
            private set;
        }

        #endregion

        #region METHODS

        public override void Damage(DamageInfo pDamageInfo)
        {
            int damage;

            switch(pDamageInfo.weaponType)
            {
                case EWeaponType.Hand:
                case EWeaponType.Pickaxe:
                case EWeaponType.Axe:
                case EWeaponType.Hammer:
                case EWeaponType.Arrow:
                case EWeaponType.Bow:
                    damage = pDamageInfo.damage;
                    break;
                case EWeaponType.Sharp:
                case EWeaponType.Knife:
                case EWeaponType.Spear:
                    // Blades do one and a half times damage, truncated toward zero: 10 becomes 15
                    // and 5 becomes 7.
                    damage = (int)(pDamageInfo.damage * 1.5f);
                    break;
                case EWeaponType.Shovel:
                    // Half damage, but never below 1, so a hit of 1 still deals 1 instead of 0.
                    damage = Math.Max(pDamageInfo.damage / 2, 1);
                    break;
                // Unlisted weapon types log an error and deal nothing.
                default:
                    CDebug.LogError(pDamageInfo.weaponType + " neni definovany v DamageHandleri");
                    damage = 0;
                    break;
            }

            this.Damage(damage);
            this.lastDamageSource = pDamageInfo.source;
        }

        public override void Damage(int pRawDamage)
        {
            if(this.immortal)
            {
                return;
            }

            // Armor lowers damage in proportion on a scale of 125: raw 40 with armor 25 gives
            // 40*100/125 = 32, and with armor 100 it gives 8, so full armor still lets a fifth
            // through. This override does not call the base, so the base game-mode rule does not
            // apply to enemies.
            this.health -= (short)(pRawDamage * (125 - this.armor) / 125);

            if(this.health < 0)
            {
                this.health = 0;
            }
        }

        public void GainArmor(int pValue)
        {
            this.armor = (short)Mathf.Min(this.armor + pValue, 100);
        }

        public void LoseArmor(int pValue)
        {
            this.armor = (short)Mathf.Max(this.armor - pValue, 0);
        }

        /// <summary>
        /// Sets armor outright, clamped to 0..100: -5 gives 0 and 150 gives 100.
        /// </summary>
        public void UpdateArmor(int pValue)
        {
            this.armor = (short)Mathf.Min(Mathf.Max(pValue, 0), 100);
        }

        public override string ToString()
        {
            return "HP: " + this.health + ", Armor: " + this.armor + ", Immortal: " + this.immortal;
        }

        #endregion
    }
}
