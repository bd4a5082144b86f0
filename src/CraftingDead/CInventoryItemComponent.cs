/*
 * Shows one block type as a slot in the inventory grid: its sprite, a count whose display depends
 * on the game mode, and a frame sprite that the parent menu sets. Select passes the slot to
 * CInventoryMenuScript and plays a short pop animation. Hide and Equip remove the slot from view
 * by deactivating it. Equality and hashing use only the block type.
 */
using UnityEngine;
using UnityEngine.UI;

using SolvoTix;

namespace CraftingDead
{
    public class CInventoryItemComponent : CMonoBehaviour
    {
        #region components

        [Tooltip("Obrazek polozky")]
        [SerializeField]
        private Image frameImage;

        [Tooltip("Obrazek ohraniceni polozky")]
        [SerializeField]
        private Image itemImage;

        [Tooltip("Pocet kusu polozky")]
        [SerializeField]
        private Text itemAmountText;

        #endregion

        #region variables

        // typ bloku v temto polozce
        public EBlockType type
        {
            get;
            set;
        }
        /// <summary>
        /// Cleared by Hide and set again only by Init.
        /// </summary>
        public bool isInInventory;
        /// <summary>
        /// Equip sets this flag and hides or shows the slot in the same step.
        /// </summary>
        public bool isEquiped;

        /// <summary>
        /// Peak scale of the selection pop, 20% larger than normal.
        /// </summary>
        private static Vector3 scaleSize = CVector3.one * 1.2f;

        // reference na parent
        public CInventoryMenuScript inventoryMenuScript;
        /// <summary>
        /// The running tween is kept so a new Select can cancel it before it starts another.
        /// </summary>
        private LTDescr tween;
        #endregion

        #region public functions

        // inicializace inventare polozky
        public void Init(CInventoryMenuScript pParent, EBlockType pType, int pItemAmount, bool pEquiped = false)
        {
            inventoryMenuScript = pParent;
            type = pType;
            itemImage.sprite = CConfigBlocks.GetBlockSprite(type);
            isInInventory = true;
            isEquiped = pEquiped;

            // A negative amount hides the counter completely, which is different from the empty
            // text of the creative and editor modes.
            if (pItemAmount < 0)
            {
                // skryj hodnotu kusu itemu
                itemAmountText.gameObject.SetActive(false);
            }
            else
            {
                itemAmountText.gameObject.SetActive(true);
                // Survival shows the count, while creative and both editor modes show empty text.
                // Any other mode leaves the text as it was.
                switch (CSingleton<CInGameController>.Instance.gameMode)
                {
                    case CCraftingDead.EGameMode.SurvivalMode:
                        itemAmountText.text = pItemAmount.ToString();
                        break;
                    case CCraftingDead.EGameMode.CreativeMode:
                    case CCraftingDead.EGameMode.EditorPoi:
                    case CCraftingDead.EGameMode.EditorMap:
                        itemAmountText.text = string.Empty;
                        break;
                }
            }
        }

        // oznaceni polozky jako selected
        public void Select()
        {
            // The parent is told about the selection even when this component is disabled; only
            // the animation depends on enabled.
            inventoryMenuScript.SelectedItem(this);
            // vizualni oznaceni
            if (enabled)
            {
                if (tween != null)
                {
                    // Cancelling stops rapid selections from stacking scale tweens.
                    tween.cancel();
                }
                tween = LeanTween.scale(gameObject, scaleSize, 0.1f);
                tween.setOnComplete(() =>
                {
                    // The shrink tween replaces the handle, so a later Select can cancel either
                    // phase.
                    tween = LeanTween.scale(gameObject, CVector3.one, 0.1f);
                }
                );
            }
        }

        // meni obrazek ohraniceni
        public void SetFrameImage(Sprite pImage)
        {
            frameImage.sprite = pImage;
        }

        // schova blok z inventare
        public void Hide()
        {
            gameObject.SetActive(false);
            isInInventory = false;
        }

        // je posledni v barvore nebo uz neni - skryti z inventare
        public void Equip(bool pValue = true)
        {
            if (pValue)
            {
                gameObject.SetActive(false);
                isEquiped = true;
            }
            else
            {
                gameObject.SetActive(true);
                isEquiped = false;
            }
        }

        // meni pocet veci v inventary
        public void ChangeAmountText(int pAmount)
        {
            // Zero or negative amounts leave the previous text in place.
            if (pAmount > 0)
            {
                itemAmountText.text = pAmount.ToString();
            }
        }

        /// <summary>
        /// Entries are equal when their runtime types are exactly the same and they hold the same
        /// block type, so two separate slots of one type compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If 'obj' is null or not of type CInventoryItemComponent return false.
            if ((obj == null) || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                // Return true if the fields match - comparing blocks by type
                CInventoryItemComponent item = (CInventoryItemComponent)obj;
                return item.type == type;
            }
        }

        /// <summary>
        /// The hash follows the block type only, which matches Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // useless - its type enum!
            return type.GetHashCode();
        }
        #endregion
    }
}
