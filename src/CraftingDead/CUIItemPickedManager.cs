/*
 * Rotates pickups through three popup slots. Each call fills the slot at the pointer and moves the
 * other two, then advances the pointer.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    public class CUIItemPickedManager : CMonoBehaviour
    {
        #region Serialized Fields

        [Tooltip("UI ziskanych polozek")]
        [SerializeField]
        private CUIItemPickedComponent[] uiItems;

        #endregion Serialized Fields

        private int uiItemPointer = 0;

        #region Unity Callback Methods

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        #endregion Unity Callback Methods

        #region Methods

        public void PickedItem(EBlockType pType, int pAmount = 1)
        {
            // The loop is fixed at three, so uiItems needs at least three entries and any beyond
            // the third are never used.
            for (var i = 0; i < 3; i++)
            {
                if (i == this.uiItemPointer)
                {
                    this.uiItems[i].PickedItem(pType, pAmount);
                }
                else
                {
                    this.uiItems[i].Move();
                }
            }
            // Wraps around: pointer 2 goes back to 0, reusing the oldest slot.
            this.uiItemPointer = (this.uiItemPointer + 1) % 3;
        }

        #endregion Methods
    }
}
