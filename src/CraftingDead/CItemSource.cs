/*
 * Displays one crafting ingredient or product slot as an icon and an amount text.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
  public class CItemSource : CMonoBehaviour
  {
    [TooltipAttribute("Obrazek, ktery se bude nastavovat, pokud neni nastavena surovina/produkt")]
    [SerializeField]
    private Sprite resourceDefaultSprite;
    [TooltipAttribute("Komponenta zobrazujici obrazek suroviny/produktu")]
    [SerializeField]
    private Image sourceIcon;
    [TooltipAttribute("Mnozstvi")]
    [SerializeField]
    private Text sourceAmount;

    private void Awake()
    {
      CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
    }

    public void SetResource(EBlockType pBlockType, int pAmount)
    {
      // None clears the sprite to null, unlike ResetResource, which puts back the default sprite.
      if (pBlockType == EBlockType.None)
      {
        this.sourceIcon.sprite = null;
        this.sourceAmount.text = string.Empty;
      }
      else
      {
        this.sourceIcon.sprite = CConfigBlocks.GetBlockSprite(pBlockType);
        this.sourceAmount.text = pAmount.ToString();
      }
    }

    /// <summary>
    /// Parses the shown text, so a number must be there. After ResetResource or a None resource the
    /// empty text makes int.Parse throw.
    /// </summary>
    public void AddAmount(int pAmount)
    {
      this.sourceAmount.text = (int.Parse(this.sourceAmount.text) + pAmount).ToString();
    }

    public void ResetResource()
    {
      this.sourceIcon.sprite = this.resourceDefaultSprite;
      this.sourceAmount.text = string.Empty;
    }
  }
}
