/*
 * Names who dealt a hit, what it was dealt with, and a damageable. It converts to a bool that
 * tells whether all three are present.
 */
namespace CraftingDead
{
    using UnityEngine;

    public struct DamageSource
    {
        #region FIELDS

        /// <summary>
        /// default leaves every field null, so None converts to false.
        /// </summary>
        public static readonly DamageSource None = default(DamageSource);

        public Transform attacker;
        public Transform weapon;
        public IDamageable damageable;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// One transform serves as both attacker and weapon.
        /// </summary>
        public DamageSource(Transform pSource, IDamageable pDamageable) : this(pSource, pSource, pDamageable)
        {
        }

        public DamageSource(Transform pAttacker, Transform pWeapon, IDamageable pDamageable)
        {
            this.attacker = pAttacker;
            this.weapon = pWeapon;
            this.damageable = pDamageable;
        }

        #endregion

        #region OPERATORS

        public static implicit operator bool(DamageSource source)
        {
            // Unity's bool check on the transforms also fails for destroyed objects, so a source
            // turns false once its attacker or weapon is gone.
            return source.attacker && source.weapon && source.damageable != null;
        }

        #endregion
    }
}
