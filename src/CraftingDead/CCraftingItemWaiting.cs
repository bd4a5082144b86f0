/*
 * Adds the crafting combo and product type to the base waiting slot, and sets, copies and clears
 * them together with the base state.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{
  public class CCraftingItemWaiting : CItemWaiting
  {
    public ECraftingCombo CraftCombo { get; private set; }
    public EBlockType ProductType { get; private set; }

    public void SetParams(ECraftingCombo pCraftCombo, SProduct pProduct, int pAmount = 1)
    {
      this.CraftCombo = pCraftCombo;
      this.ProductType = pProduct.product.blockType;
      base.SetParams(pProduct, pAmount);
    }

    public void SetItem(CCraftingItemWaiting item)
    {
      this.CraftCombo = item.CraftCombo;
      this.ProductType = item.ProductType;
      base.SetItem(item);
    }

    /// <summary>
    /// Hides the base method instead of overriding it. A call through a CItemWaiting reference,
    /// such as the one in the base SubMultiplier, therefore resets only the base state and leaves
    /// CraftCombo and ProductType set.
    /// </summary>
    public new void ResetTimer(bool pResetTimer = true)
    {
      this.CraftCombo = ECraftingCombo.None;
      this.ProductType = EBlockType.None;
      base.ResetTimer(pResetTimer);
    } 
  }
}
