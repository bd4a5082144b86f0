/*
 * Central lookup for weapon stats keyed by block type. A static table maps each tool, weapon,
 * arrow and spike block to a WeaponInfo, and callers can ask for the full record or only test its
 * weapon category. Arrow blocks can also be picked from a weapon material, one per tier. The table
 * hashes its enum keys through its own struct comparer.
 */
namespace CraftingDead
{
    using System.Collections.Generic;
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// Static, with only readonly state, so no instance or setup call is needed before use. The
    /// table is built once at type initialization, and no method here writes to it. The stone
    /// entries, the bows, the arrows and the spikes pass four arguments to WeaponInfo. Most other
    /// iron, gold and diamond entries pass three and rely on the constructor's default for the last
    /// one. Bows carry the same damage as that tier's hammers, pickaxes, shovels and axes.
    /// </summary>
    public static class CConfigWeapons
    {
        #region VariablesInternal
        /// <summary>
        /// Each tier roughly doubles or adds damage: hammers 2/4/6/10, knives and spears 3/6/12/16,
        /// arrows 5/10/20/40, spikes 2/4/6/10 and typed as Hand.
        /// </summary>
        private static readonly Dictionary<EBlockType, WeaponInfo> weaponDamages = new Dictionary<EBlockType, WeaponInfo>(new EBlockTypeComparer())
                                                                                       {
                                                                                               {EBlockType.StoneHammer, new WeaponInfo(2, EWeaponType.Hammer, 0.15f, 0.15f)},
                                                                                               {EBlockType.StonePickAxe, new WeaponInfo(2, EWeaponType.Pickaxe, 0.15f, 0.15f)},
                                                                                               {EBlockType.StoneShovel, new WeaponInfo(2, EWeaponType.Shovel, 0.15f, 0.15f)},
                                                                                               {EBlockType.StoneAxe, new WeaponInfo(2, EWeaponType.Axe, 0.15f, 0.15f)},
                                                                                               {EBlockType.StoneBow, new WeaponInfo(2, EWeaponType.Bow, 0.15f, 2f)},
                                                                                               {EBlockType.StoneArrow, new WeaponInfo(5, EWeaponType.Arrow, 0f, 0.15f)},
                                                                                               {EBlockType.StoneKnife, new WeaponInfo(3, EWeaponType.Knife, 0.15f, 0.15f)},
                                                                                               {EBlockType.StoneSpear, new WeaponInfo(3, EWeaponType.Spear, 0.15f, 0.15f)},
                                                                                               {EBlockType.IronHammer, new WeaponInfo(4, EWeaponType.Hammer, 0.2f)},
                                                                                               {EBlockType.IronPickAxe, new WeaponInfo(4, EWeaponType.Pickaxe, 0.2f)},
                                                                                               {EBlockType.IronShovel, new WeaponInfo(4, EWeaponType.Shovel, 0.2f)},
                                                                                               {EBlockType.IronAxe, new WeaponInfo(4, EWeaponType.Axe, 0.2f)},
                                                                                               {EBlockType.IronBow, new WeaponInfo(4, EWeaponType.Bow, 0.2f, 2f)},
                                                                                               {EBlockType.IronArrow, new WeaponInfo(10, EWeaponType.Arrow, 0f, 0.15f)},
                                                                                               {EBlockType.IronKnife, new WeaponInfo(6, EWeaponType.Knife, 0.2f)},
                                                                                               {EBlockType.IronSpear, new WeaponInfo(6, EWeaponType.Spear, 0.2f)},
                                                                                               {EBlockType.GoldHammer, new WeaponInfo(6, EWeaponType.Hammer, 0.25f)},
                                                                                               {EBlockType.GoldPickAxe, new WeaponInfo(6, EWeaponType.Pickaxe, 0.25f)},
                                                                                               {EBlockType.GoldShovel, new WeaponInfo(6, EWeaponType.Shovel, 0.25f)},
                                                                                               {EBlockType.GoldAxe, new WeaponInfo(6, EWeaponType.Axe, 0.25f)},
                                                                                               {EBlockType.GoldBow, new WeaponInfo(6, EWeaponType.Bow, 0.25f, 2f)},
                                                                                               {EBlockType.GoldArrow, new WeaponInfo(20, EWeaponType.Arrow, 0f, 0.15f)},
                                                                                               {EBlockType.GoldKnife, new WeaponInfo(12, EWeaponType.Knife, 0.25f)},
                                                                                               {EBlockType.GoldSpear, new WeaponInfo(12, EWeaponType.Spear, 0.25f)},
                                                                                               {EBlockType.DiaHammer, new WeaponInfo(10, EWeaponType.Hammer, 0.3f)},
                                                                                               {EBlockType.DiaPickAxe, new WeaponInfo(10, EWeaponType.Pickaxe, 0.3f)},
                                                                                               {EBlockType.DiaShovel, new WeaponInfo(10, EWeaponType.Shovel, 0.3f)},
                                                                                               {EBlockType.DiaAxe, new WeaponInfo(10, EWeaponType.Axe, 0.3f)},
                                                                                               {EBlockType.DiaBow, new WeaponInfo(10, EWeaponType.Bow, 0.3f, 2f)},
                                                                                               {EBlockType.DiaArrow, new WeaponInfo(40, EWeaponType.Arrow, 0f, 0.15f)},
                                                                                               {EBlockType.DiaKnife, new WeaponInfo(16, EWeaponType.Knife, 0.3f)},
                                                                                               {EBlockType.DiaSpear, new WeaponInfo(16, EWeaponType.Spear, 0.3f)},
                                                                                               {EBlockType.WoodSpikes, new WeaponInfo(2, EWeaponType.Hand, 0.15f, 0.15f)},
                                                                                               {EBlockType.IronSpikes, new WeaponInfo(4, EWeaponType.Hand, 0.2f, 0.15f)},
                                                                                               {EBlockType.GoldSpikes, new WeaponInfo(6, EWeaponType.Hand, 0.25f, 0.15f)},
                                                                                               {EBlockType.DiaSpikes, new WeaponInfo(10, EWeaponType.Hand, 0.3f, 0.15f)},
                                                                                       };


        /// <summary>
        /// Not an entry in the table, so neither GetWeaponInfo nor IsWeaponType returns or matches
        /// it; it is reachable only through this field.
        /// </summary>
        public static readonly WeaponInfo C_HAND_WEAPON_INFO = new WeaponInfo(1, EWeaponType.Hand, 0f, 0.15f);
        #endregion



        public static WeaponInfo GetWeaponInfo(EBlockType pWeapon)
        {
            // On a miss the error is only logged and no exception is thrown. The method returns
            // whatever default value TryGetValue left in result, so callers get
            // default(WeaponInfo), not these hand stats.
            WeaponInfo result;
            if (!weaponDamages.TryGetValue(pWeapon, out result))
            {
                CDebug.LogError(pWeapon + " neni v CConfigBlocks.weaponDamages");
            }
            return result;
        }

        public static bool IsWeaponType(EBlockType pWeapon, EWeaponType pWeaponType)
        {
            WeaponInfo weapon;
            // Unlike GetWeaponInfo, an absent type simply yields false without logging. For
            // example, StoneBow with Bow gives true, StoneBow with Arrow gives false, and
            // WoodSpikes with Hand gives true.
            return weaponDamages.TryGetValue(pWeapon, out weapon) && weapon.type == pWeaponType;
        }

        public static EBlockType GetArrowType(EWeaponMaterial pWeaponMaterial)
        {
            // Each of the four materials maps to its own arrow block. Any other material returns
            // EBlockType.None, which has no table entry, so passing it on to GetWeaponInfo would
            // log an error.
            switch (pWeaponMaterial)
            {
                case EWeaponMaterial.Stone:
                    return EBlockType.StoneArrow;
                case EWeaponMaterial.Iron:
                    return EBlockType.IronArrow;
                case EWeaponMaterial.Gold:
                    return EBlockType.GoldArrow;
                case EWeaponMaterial.Diamond:
                    return EBlockType.DiaArrow;
                default:
                    return EBlockType.None;
            }
        }
    }

    /// <summary>
    /// Compares enum values directly and hashes by truncating each value to a byte. Equality still
    /// decides every match, so values that share a low byte only share a hash bucket.
    /// </summary>
    public struct EBlockTypeComparer : IEqualityComparer<EBlockType>
    {

        public bool Equals(EBlockType x, EBlockType y)
        {
            return (x == y);
        }

        public int GetHashCode(EBlockType obj)
        {
            // The cast drops the higher bits under the default unchecked context. If values go
            // past 255, 5 and 261 both hash to 5 but are still told apart by Equals.
            return (byte)obj;
        }
    }



}
