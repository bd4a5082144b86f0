/*
 * Describes what a hit struck: a damageable, a damage handler and a game object, any of which may
 * be missing. It converts to true when at least one of them is set.
 */
namespace CraftingDead
{
    using UnityEngine;

    public struct DamagedObjectInfo
    {
        #region FIELDS

        /// <summary>
        /// All three fields are null, so this converts to false.
        /// </summary>
        public static readonly DamagedObjectInfo none = new DamagedObjectInfo
            {
                damageable = null,
                gameObject = null,
                damageHandler = null
            };

        public IDamageable damageable;
        public CDamageHandlerBase damageHandler;
        public GameObject gameObject;

        #endregion

        #region OPERATORS

        public static implicit operator bool(DamagedObjectInfo info)
        {
            // Any one field being present makes this true; the game object is checked last.
            return info.damageable != null || info.damageHandler != null || info.gameObject.IsNotNull();
        }

        #endregion

        #region METHODS

        public override string ToString()
        {
            // Concatenation turns the damageable into text and does not throw when it is null.
            return this.damageable + string.Empty;
        }

        #endregion
    }
}
