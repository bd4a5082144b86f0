/*
 * Holds an editable list of level and bet pairs as a Unity asset created from the
 * Configs/BetsConfig menu. It also exposes a fixed asset path string for that asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
    [CreateAssetMenu(fileName = "BetsConfig", menuName = "Configs/BetsConfig")]
    public class BetsConfig : ScriptableObject
    {
        [System.Serializable]
        public struct Bet
        {
            public int level;
            public int bet;
            public Bet(int level, int bet)
            {
                this.level = level;
                this.bet = bet;
            }
        }
        /// <summary>
        /// Starts empty, and entries come from the serialized asset; nothing here sorts the entries
        /// by level or removes duplicates.
        /// </summary>
        public List<Bet> bets = new List<Bet>();

        public static string AssetPath
        {
            get
            {
                return "Configs/Bets/BetsConfig";
            }
        }

    }
}
