/*
 * Defines an asset for an "other" sound, created from the Audio menu. Its category and id form the
 * same pair that CAudioHandle passes when it is asked to play an EOthersSound.
 */
using UnityEngine;

namespace CraftingDead
{
    [CreateAssetMenu(menuName = "Audio/Other sound")]
    public class COthersSoundClip : CAudioClip
    {
        [SerializeField]
        private EOthersSound soundType;

        #region implemented abstract members of CAudioClip

        public override int GetId()
        {
            return (int)soundType;
        }

        public override int GetCategory()
        {
            return (int)CAudioCategory.Others;
        }

        #endregion
    }
}
