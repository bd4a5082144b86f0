/*
 * Defines an asset for a player sound, created from the Audio menu. Its category and id form the
 * same pair that CAudioHandle passes when it is asked to play an EPlayerSound.
 */
using UnityEngine;

namespace CraftingDead
{
    [CreateAssetMenu(menuName = "Audio/Player sound")]
    public class CPlayerSoundClip : CAudioClip
    {
        [SerializeField]
        private EPlayerSound soundType;

        #region implemented abstract members of CAudioClip

        public override int GetId()
        {
            return (int)soundType;
        }

        public override int GetCategory()
        {
            return (int)CAudioCategory.Player;
        }

        #endregion
    }
}
