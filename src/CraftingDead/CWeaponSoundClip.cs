using UnityEngine;

namespace CraftingDead
{
    [CreateAssetMenu(menuName = "Audio/Weapon sound")]
    public class CWeaponSoundClip : CAudioClip
    {
        [SerializeField]
        private EWeaponType soundType;

        #region implemented abstract members of CAudioClip

        public override int GetId()
        {
            // Cast to byte, unlike the other clips: weapon values above 255 would wrap and no
            // longer match the int id used by CAudioHandle.
            return (byte)soundType;
        }

        public override int GetCategory()
        {
            return (int)CAudioCategory.Weapon;
        }

        #endregion
    }
}
