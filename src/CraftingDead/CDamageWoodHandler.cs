/*
 * Damage rule for wooden targets, where the axe deals full damage and other tools deal less. Bare
 * hands and bows always chip off a single point. The result goes through the base int overload
 * with its game-mode rule.
 */
namespace CraftingDead
{
    using System;
    using SolvoTix;
    using UnityEngine;

    [Serializable]
    public sealed class CDamageWoodHandler : CDamageHandlerBase
    {
        #region CONSTRUCTORS

        public CDamageWoodHandler(short pHealth, short pMaxHealth) : base(pHealth, pMaxHealth)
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
                    // A quarter of the damage, floored at 1: 20 gives 5 and 3 gives 1.
                    damage = Math.Max(pDamageInfo.damage / 4, 1);
                    break;
                case EWeaponType.Shovel:
                    // The shovel is weakest here: 40 gives 5, and anything under 16 gives 1.
                    damage = Math.Max(pDamageInfo.damage / 8, 1);
                    break;
                case EWeaponType.Hammer:
                case EWeaponType.Sharp:
                case EWeaponType.Knife:
                case EWeaponType.Spear:
                    // Halved and floored at 1: 9 gives 4.
                    damage = Math.Max(pDamageInfo.damage / 2, 1);
                    break;
                // Arrows do nothing in survival mode, while hands and bows below deal exactly 1
                // whatever the stated damage.
                case EWeaponType.Arrow:
                    damage = 0;
                    break;
                case EWeaponType.Hand:
                case EWeaponType.Bow:
                    damage = 1;
                    break;
                case EWeaponType.Axe:
                    damage = pDamageInfo.damage;
                    break;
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
