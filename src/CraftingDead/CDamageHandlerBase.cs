/*
 * Shared health state and default damage rules for every damage handler. Subclasses change the
 * protected health and maxHealth fields, and Alive and Dead only read health. The DamageInfo
 * overload forwards the raw damage unchanged to the int overload. Subclasses usually reach that
 * overload after scaling the hit by weapon type.
 */
namespace CraftingDead
{
    using System;
    using SolvoTix;
    using UnityEngine;

    [Serializable]
    public abstract class CDamageHandlerBase
    {
        #region FIELDS

        protected short health;
        protected short maxHealth;

        #endregion

        #region CONSTRUCTORS

        protected CDamageHandlerBase(short pHealth, short pMaxHealth)
        {
            this.health = pHealth;
            this.maxHealth = pMaxHealth;
        }

        #endregion

        #region PROPERTIES AND INDEXERS

        public short Health
        {
            get
            {
                return this.health;
            }
        }

        public short MaxHealth
        {
            get
            {
                return this.maxHealth;
            }
        }

        public bool Alive
        {
            get
            {
                return this.health > 0;
            }
        }

        public bool Dead
        {
            get
            {
                return this.health <= 0;
            }
        }

        #endregion

        #region METHODS

        public virtual void Damage(DamageInfo pDamageInfo)
        {
            this.Damage(pDamageInfo.damage);
        }

        public virtual void Die()
        {
            this.health = 0;
        }

        /// <summary>
        /// Outside survival mode the hit is replaced by the current health, so any hit, even one of
        /// 0, empties health at once. In survival mode a hit of 30 on 100 health leaves 70, and the
        /// result is clamped at 0.
        /// </summary>
        public virtual void Damage(int pRawDamage)
        {
            if(CSingleton<CInGameController>.Instance.gameMode != CCraftingDead.EGameMode.SurvivalMode)
            {
                pRawDamage = this.health;
            }

            this.health -= (short)pRawDamage;

            if(this.health < 0)
            {
                this.health = 0;
            }
        }

        /// <summary>
        /// Healing stops at maxHealth: 90 plus 20 with a maximum of 100 gives 100.
        /// </summary>
        public virtual void GainHealth(int pValue)
        {
            this.health = (short)Mathf.Min(this.health + pValue, this.maxHealth);
        }

        #endregion
    }
}
