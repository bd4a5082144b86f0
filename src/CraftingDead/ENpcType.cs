using System;
using UnityEngine;
using System.Collections.Generic;

namespace CraftingDead {
    /// <summary>
    /// The order matches the category comments. Save data stores this type, so reordering changes
    /// which NPC a saved value loads as.
    /// Serialized by number. Append new creatures after Camel (15) so existing assignments keep
    /// their type.
    /// </summary>
    [Serializable]
    public enum ENpcType {
        None = 0,
        ZombieFatBoy,
        Sheep,
        Horse,
        Cow,
        Skeleton,
        ZombieBee,
        ZombieSpider,
        FingerDog,
        ZombieBasicPro,
        Chicken,
        Zombie,
        Bear,
        Pig,
        Doe,
        Camel,

        // 16 on: names only (no pool prefab, config entry or sound yet).
        // Zombified
        ZombieNormal,
        ZombieCop,
        ZombieMayor,
        ZombieNoob,
        ZombieNun,
        ZombieSanta,
        ZombieClown,
        ZombieCaptain,
        ZombiePolice,
        
        ZombieArcher,
        
        // Guard
        GuardHound,
        
        // Animal
        AnimalRooster,      
        AnimalChicken,
        AnimalPig,
        AnimalBear,
        AnimalCow,
        AnimalShark,
        AnimalHorse,
        AnimalDoe,
        AnimalDeer,
        
        // Friendly
        BrainPlayer,
        BrainSkeletor,
        BrainRobot,
        BrainDemon,
        BrainGhoul,
        BrainBlob,
        BrainVillain,
        BrainTroll,
        BrainNun,
        BrainNoob,
        BrainCasper
    }

    /// <summary>
    /// A struct comparer that hashes by the enum's numeric value, so dictionaries with these keys
    /// avoid the default enum comparison.
    /// </summary>
    public struct ENpcCategoryComparer : IEqualityComparer<ENpcCategory>
    {
        public bool Equals(ENpcCategory x, ENpcCategory y)
        {
            return x == y;
        }

        public int GetHashCode(ENpcCategory obj)
        {
            return (int)obj;
        }
    }

    public struct ENpcTypeComparer : IEqualityComparer<ENpcType>
    {
        public bool Equals(ENpcType x, ENpcType y)
        {
            return x == y;
        }

        public int GetHashCode(ENpcType obj)
        {
            return (int)obj;
        }
    }
}
