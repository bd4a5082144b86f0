using UnityEngine;
using System.Collections.Generic;

namespace CraftingDead
{
    /// <summary>
    /// Category groups of ENpcType. The values are byte-sized, so there can be at most 256.
    /// </summary>
    public enum ENpcCategory : byte
    {
        Zombified,
        Guard,
        Animal,
        Friendly,   
    }
    
    /// <summary>
    /// The order matches the category comments. Save data stores this type, so reordering changes
    /// which NPC a saved value loads as.
    /// </summary>
    public enum ENpcType : byte
    {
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
        ZombieSpider,
        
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
