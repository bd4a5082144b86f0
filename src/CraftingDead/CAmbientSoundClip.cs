/*
 * Defines an asset for an ambient sound, created from the Audio menu. Its category and id form the
 * same pair that CAudioHandle passes when it is asked to play an EAmbientSound.
 */
using UnityEngine;

namespace CraftingDead
{
    [CreateAssetMenu(menuName = "Audio/Ambient sound")]
    public class CAmbientSoundClip : CAudioClip
    {
        [SerializeField]
        private EAmbientSound soundType;

        #region implemented abstract members of CAudioClip

        public override int GetId()
        {
            return (int)soundType;
        }

        public override int GetCategory()
        {
            return (int)CAudioCategory.Ambient;
        }

        #endregion
    }
}
