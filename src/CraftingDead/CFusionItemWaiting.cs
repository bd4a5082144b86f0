using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Komponenta s daty pro cas a prvni polozku v listu. (Furnace)
    /// </summary>
    public class CFusionItemWaiting : CItemWaiting
    {
        private int actualUsingEnergy;      // Aktualni vyuzivana energie
        private int neededEnergyOnPiece;    // Potrebna energie pro jednu polozku


        //######################################################################
        public EBlockType ProductType { get; private set; } // Typ produktu, ktery se dela

        // Vkladana energie, ktera se zacala vyuzivat na zpracovani surovin
        public LinkedList<SResource> InsertedEnergy { get; private set; }


        //######################################################################


        private void Awake()
        {
            // Created before base.Awake so the list exists before the base initialisation runs.
            InsertedEnergy = new LinkedList<SResource>();
            base.Awake();
        }

        /// <summary>
        /// Pridani energie, aby se zvysil multiplikator.
        /// </summary>
        /// <param name="pMultiplier">O kolik se ma navysit multiplikator.</param>
        public void AddMultiplier(EBlockType pEnergy, int pEnergyAmount, int pMultiplier = 1)
        {
            InsertedEnergy.AddLast(new SResource(pEnergy, pEnergyAmount));
            AddMultiplier(pMultiplier);
        }


        public void SetParams(EBlockType pEnergy, int pEnergyAmount, SProduct pProduct, int pAmount = 1)
        {
            actualUsingEnergy = 0;
            CConfigFusion.fusionCombosEnergy.TryGetValue(pProduct.product.blockType, out neededEnergyOnPiece);

            // Resets energy use for the new product and stores the first batch of fuel.
            InsertedEnergy.AddLast(new SResource(pEnergy, pEnergyAmount));
            ProductType = pProduct.product.blockType;

            SetParams(pProduct, pAmount);
        }


        public void SetItem(CFusionItemWaiting item)
        {
            actualUsingEnergy = item.actualUsingEnergy;
            neededEnergyOnPiece = item.neededEnergyOnPiece;
            // The destination takes over the source's list and the source gets a new one, so the
            // two slots never share their fuel.
            InsertedEnergy = item.InsertedEnergy;
            item.InsertedEnergy = new LinkedList<SResource>();
            ProductType = item.ProductType;

            base.SetItem(item);
        }


        public void ResetTimer(bool pResetTimer = true)
        {
            if (pResetTimer)
            {
                InsertedEnergy.Clear();
            }

            ProductType = EBlockType.None;

            base.ResetTimer(pResetTimer);
        }


        /// <summary>
        /// Metoda pro ziskani spotrebovane energie jako surovina.
        /// </summary>
        public void FuseItem()
        {
            // Charges one piece's energy, then burns fuel from the front of the list until the
            // balance is no longer negative; for example needing 5 with 3-energy fuel burns two
            // blocks and leaves 1.
            actualUsingEnergy -= neededEnergyOnPiece;
            while (actualUsingEnergy < 0)
            {
                int energyOnBlock;
                SResource blockResource = InsertedEnergy.First.Value;
                CConfigFusion.fusionEnergy.TryGetValue(blockResource.blockType, out energyOnBlock);

                // SResource is copied out of the list, so the lowered amount is written back by
                // replacing the first node; a used-up entry gives no energy and is dropped.
                if (blockResource.amount > 0)
                {
                    actualUsingEnergy += energyOnBlock;
                    blockResource.amount--;
                    InsertedEnergy.RemoveFirst();
                    InsertedEnergy.AddFirst(blockResource);
                }
                else
                {
                    InsertedEnergy.RemoveFirst();
                }
            }
        }
    }
}
