/*
 * Damage rule for hard targets, where only the pickaxe deals full damage. Each weapon type maps to
 * a reduced or zero amount. That amount then goes through the base int overload, including its
 * game-mode rule.
 */
namespace CraftingDead
{
    using System;
    using SolvoTix;
    using UnityEngine;

    [Serializable]
    public sealed class CDamageHardHandler : CDamageHandlerBase
    {
        #region CONSTRUCTORS

        public CDamageHardHandler(short pHealth, short pMaxHealth) : base(pHealth, pMaxHealth)
        {
        }

        #endregion

        #region METHODS

        public override void Damage(DamageInfo pDamageInfo)
        {
            int damage;

            switch(pDamageInfo.weaponType)
            {
                case EWeaponType.Pickaxe:
                    damage = pDamageInfo.damage;
                    break;
                case EWeaponType.Shovel:
                    // The divisions round down but are floored at 1, so any tool hit counts:
                    // damage 20 gives 5 and damage 3 gives 1.
                    damage = Math.Max(pDamageInfo.damage / 4, 1);
                    break;
                case EWeaponType.Axe:
                case EWeaponType.Sharp:
                case EWeaponType.Knife:
                case EWeaponType.Spear:
                    // Blades and axes take an eighth: 40 gives 5, and anything under 16 gives 1.
                    damage = Math.Max(pDamageInfo.damage / 8, 1);
                    break;
                case EWeaponType.Hammer:
                    damage = Math.Max(pDamageInfo.damage / 2, 1);
                    break;
                // These deal nothing in survival mode; outside it the base overload still empties
                // health.
                case EWeaponType.Hand:
                case EWeaponType.Arrow:
                case EWeaponType.Bow:
                    damage = 0;
                    break;
                // Unlisted weapon types log an error and deal nothing.
                default:
                    CDebug.LogError(pDamageInfo.weaponType + " neni definovany v DamageHandleri");
                    damage = 0;
                    break;
            }

            this.Damage(damage);
        }

        #endregion
    }
}
