/*
 * Holds spawn chances for one NPC kind: separate day and night values, plus a per-day increase
 * that only enemy data receive.
 */
using System;
using UnityEngine;
using Random = System.Random;
namespace CraftingDead
{
    using SolvoTix;

    [Serializable]
    public struct SNpcGeneratorData
    {
        [TooltipAttribute("Od ktoreho dna sa zacne objavovat")]
        [SerializeField]
        public int minDaysCount;
        [TooltipAttribute("Pravdepodobnost generovania cez den")]
        [SerializeField]
        private float dayProbability;
        [TooltipAttribute("Pravdepodobnost generovania cez noc")]
        [SerializeField]
        private float nightProbability;
        [TooltipAttribute("Zvysenie pravdepodobnosti pri kazdom novom dni")]
        [SerializeField]
        private float probabilityIncreasePerDay;

        /// <summary>
        /// Uses one probability for both day and night and defaults to non-enemy, while the
        /// four-argument form defaults to enemy.
        /// </summary>
        public SNpcGeneratorData(int pMinDaysCount, float pProbability, bool pIsEnemy = false) : this(pMinDaysCount, pProbability, pProbability, pIsEnemy)
        {

        }

        public SNpcGeneratorData(int pMinDaysCount, float pDayProbability, float pNightProbability, bool pIsEnemy = true)
        {
            minDaysCount = pMinDaysCount;
            dayProbability = pDayProbability;
            nightProbability = pNightProbability;
            // Enemy data gain 0.01 per day; other data keep the base value.
            probabilityIncreasePerDay = pIsEnemy ? 0.01f : 0;
        }

        public float GetProbability(bool pIsDay, int pDayCount)
        {
            // With a zero increase, the base day or night value is returned unchanged, whatever
            // the day count.
            var result = pIsDay ? dayProbability : nightProbability;
            // The modulo repeats the extra term every five days, so days 1 and 6 both read index
            // 0.
            if (probabilityIncreasePerDay > 0)
            {
                // For example, on day 7: base + 0.07 + additionalEnemyProbabilityPerDay[1].
                // pDayCount must be at least 1, because day 0 gives index -1 and the lookup throws.
                result += probabilityIncreasePerDay*pDayCount + CConfigNPC.additionalEnemyProbabilityPerDay[(pDayCount - 1)%5];
            }
            return result;
        }

    }
}
