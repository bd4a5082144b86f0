/*
 * Drives one armor slot in the armor menu. Init fills the slot with a block type's sprite and an
 * amount, Select reports the slot to its CArmorManager and plays a short scale pulse, and Reset
 * returns it to the empty default icon. Equality and hashing go by the stored block type, so two
 * slots holding the same type compare equal.
 */
using SolvoTix;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CArmorItemComponent : CMonoBehaviour
    {
        /// Ohraniceni polozky v inventory menu.
        [TooltipAttribute("Obrazek polozky")]
        [SerializeField]
        private Image frameImage;

        /// Ikona polozky.
        [TooltipAttribute("Obrazek ohraniceni polozky")]
        [SerializeField]
        private Image itemImage;

        [TooltipAttribute("Defaultni ikona pokud zadny predmet oblecen")]
        [SerializeField]
        private Sprite defaultIcon;

        /// Pocet kusu obekktu v inventari.
        [TooltipAttribute("Pocet kusu polozky")]
        [SerializeField]
        private Text itemAmountText;

        /// Skript parentu.
        [TooltipAttribute("Reference na rodicovsky skript")]
        [SerializeField]
        [CanBeNull]
        private CArmorManager armorManager;

        private LTDescr tween;
        /// <summary>
        /// Shared by all slots: the pulse target, 1.2 times normal size on each axis.
        /// </summary>
        private static Vector3 scaleSize = CVector3.one * 1.2f;
        public EBlockType Type;
        public bool IsEquiped;

        /// <summary>
        /// Awake this instance.
        /// Je volana pri vytvareni instance scriptu.
        /// </summary>
        private void Awake()
        {
            /// Kontrola public promennych.
            CAssert.AutoCheck(this);
        }


        /// <summary>
        /// Initialize reference.
        /// </summary>
        /// <param name="pParent">P parent.</param>
        public void Init(CArmorManager pParent, EBlockType pType, int pItemAmount)
        {
            armorManager = pParent;
            Type = pType;
            itemImage.sprite = CConfigBlocks.GetBlockSprite(Type);
            // A negative amount hides the count text entirely; zero or more shows it, with the
            // content chosen by the current game mode.
            if (pItemAmount < 0)
            {
                itemAmountText.gameObject.SetActive(false);
            }
            else
            {
                itemAmountText.gameObject.SetActive(true);
                // Only survival shows the number; creative and both editor modes blank it, and any
                // other mode leaves whatever text was there before.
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
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Raises the click on Item Component event.
        /// </summary>
        public void Select()
        {
            if (armorManager != null)
            {
                // The manager is told first, even for an empty or disabled slot; the pulse below
                // runs only for an enabled slot holding a real type.
                armorManager.SelectedItem(this);
                if (enabled && Type != EBlockType.None)
                {
                    // Cancelling a running tween keeps repeated clicks from stacking scales. The
                    // completion handler then shrinks the slot back to one over another 0.1 s, so
                    // a full pulse takes 0.2 s.
                    if (tween != null)
                    {
                        tween.cancel();
                    }
                    tween = LeanTween.scale(gameObject, scaleSize, 0.1f);
                    tween.setOnComplete(delegate ()
                    {
                        tween = LeanTween.scale(gameObject, CVector3.one, 0.1f);
                    });
                }
            }
            else
            {
                CDebug.LogWarning("Prefab v armor menu nema prirazeni armor manager!");
            }
        }

        public void Reset()
        {
            itemAmountText.text = string.Empty;
            itemImage.sprite = defaultIcon;
            Type = EBlockType.None;
        }

        public void SetFrameImage(Sprite pImage)
        {
            frameImage.sprite = pImage;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void ChangeAmountText(int pAmount)
        {
            // Zero or negative amounts leave the previous text untouched rather than clearing it.
            if (pAmount > 0)
            {
                itemAmountText.text = pAmount.ToString();
            }
        }

        public override bool Equals(object obj)
        {

            // Objects of a different runtime type, subclasses included, never compare equal,
            // because GetType must match exactly.
            if (obj == null || GetType() != obj.GetType())
                return false;

            CArmorItemComponent p = (CArmorItemComponent)obj;
            return p.Type == Type;
        }

        public override int GetHashCode()
        {
            // Consistent with Equals, which looks only at Type.
            return Type.GetHashCode();
        }

    }
}
