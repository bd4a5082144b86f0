/*
 * Abstract base for the game's sound clip assets. Every subclass gets the sound manager from the
 * CCraftingDead singleton and a serialized curve id, and supplies its own id and category.
 */
using SolvoTix;
using SolvoTix.Audio;
using UnityEngine;

namespace CraftingDead
{
    public abstract class CAudioClip : CAudioClipBase
    {
        [SerializeField]
        private ECustomCurveId id;

        #region implemented abstract members of CAudioClipBase

        /// <summary>
        /// The singleton lookup runs on each call, so CCraftingDead and its soundManager must exist
        /// whenever the base class asks for the manager.
        /// </summary>
        protected override CSoundManagerBase GetManager()
        {
            return CSingleton<CCraftingDead>.Instance.soundManager;
        }

        protected override int GetCustomCurveId()
        {
            return (int)id;
        }

        #endregion
    }
}
