/*
 * Handler that ignores all damage, with one shared instance whose health and maximum are both the
 * largest short value. Die and GainHealth are inherited unchanged, so any change to the shared
 * instance's health is seen by every holder of it.
 */
namespace CraftingDead
{
    using System;

    public class CDamageImmortalHandler : CDamageHandlerBase
    {
        #region FIELDS

        public static CDamageImmortalHandler sharedInstance = new CDamageImmortalHandler();

        #endregion

        #region CONSTRUCTORS

        protected CDamageImmortalHandler() : base(Int16.MaxValue, Int16.MaxValue)
        {
        }

        #endregion

        #region METHODS

        public override void Damage(DamageInfo pDamageInfo)
        {
        }

        public override void Damage(int pRawDamage)
        {
        }

        #endregion
    }
}
