/*
 * One slot of the item-pickup popup. PickedItem fills in the block's sprite and amount, restores
 * full opacity and the base Y position, and activates the slot. Update then fades the frame, icon
 * and text together and deactivates the slot once alpha runs out. Move shifts an active slot by
 * moveYPosition, so newer pickups push older ones along.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class CUIItemPickedComponent : CMonoBehaviour
    {
        #region Serialized Fields

        [Tooltip("Obrazek ramecku pridane polozky")]
        [SerializeField]
        private UI.Image image;

        [Tooltip("Obrazek pridane polozky")]
        [SerializeField]
        private UI.Image itemImage;

        [Tooltip("Pocet pridanych kusu polozky")]
        [SerializeField]
        private UI.Text itemText;

        [Tooltip("Rychlost zobrazeni/skryti polozky")]
        [SerializeField]
        private float fadeSpeed;

        [Tooltip("Pozice UI polozky")]
        [SerializeField]
        private float defaultYPosition;

        [Tooltip("Kam se bude UI polozky pohybovat na Y ose")]
        [SerializeField]
        private float moveYPosition;

        #endregion Serialized Fields

        #region Unity Callback Methods

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        private void Update()
        {
            // The frame image's alpha drives all three elements; fadeSpeed is alpha lost per
            // second, so 0.5 fades a fresh slot out in 2 seconds.
            var color = this.image.color;
            color.a -= this.fadeSpeed * Time.deltaTime;

            // The final step is not written back because the slot deactivates; PickedItem resets
            // every color to white on reuse.
            if (color.a > 0f)
            {
                this.image.color = color;
                this.itemImage.color = color;
                this.itemText.color = color;
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        #endregion Unity Callback Methods

        #region Methods

        public void PickedItem(EBlockType pType, int pAmount = 1)
        {
            this.itemImage.sprite = CConfigBlocks.GetBlockSprite(pType);
            this.itemText.text = "+" + pAmount;

            this.image.color = Color.white;
            this.itemImage.color = Color.white;
            this.itemText.color = Color.white;

            // The two-argument Vector3 constructor sets local z to 0.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.defaultYPosition);
            this.gameObject.SetActive(true);
        }

        public void Move()
        {
            // Inactive slots are not moved, so a reused slot always starts from defaultYPosition.
            if (this.gameObject.activeSelf == true)
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + this.moveYPosition);
            }
        }

        #endregion Methods
    }
}
