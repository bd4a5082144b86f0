/*
 * Defines an asset for an NPC sound, created from the Audio menu. Its category and id form the
 * same pair that CAudioHandle passes when it is asked to play an ENpcType.
 */
using UnityEngine;

namespace CraftingDead
{
    [CreateAssetMenu (menuName = "Audio/NPC sound")]
    public class CNpcSoundClip : CAudioClip
    {
        [SerializeField]
        private ENpcType soundType;

        #region implemented abstract members of CAudioClip

        public override int GetId()
        {
            return (int)soundType;
        }

        public override int GetCategory()
        {
            return (int)CAudioCategory.Npc;
        }

        #endregion
    }
}
