/*
 * Coordinates the chest screen, which shows the player's inventory beside the currently open chest
 * through two menu scripts. CacheMenu must run before the menu is first shown, because it is the
 * only place the controller and manager references are set. The move calls transfer whole stacks
 * between inventory and chest, and the single-item moves reload both views afterwards.
 */
using SolvoTix;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
    public class CChestMenuManager : CInventoryManager
    {
        [TooltipAttribute("Povinne. skript řídící komunikaci mezi aktuální chestkou a inventářem")]
        [SerializeField]
        public CChestChestMenuScript chestChestMenuScript;

        [TooltipAttribute("Povinne. skript řídící komunikaci mezi aktuální chestkou a inventářem")]
        [SerializeField]
        public CInventoryChestMenuScript inventoryChestMenuScript;

        [TooltipAttribute("Povinne. správce inventáře")]
        [SerializeField]
        private CInventoryManager inventoryManager;

        private CInGameController inGameController;
        private CInGameManager inGameManager;

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        private void OnEnable()
        {
            // Hides the bottom bar while the chest screen is up and rebuilds both views; OnDisable
            // restores the bar. Both handlers rely on inGameController, which only CacheMenu
            // assigns.
            GC.Collect();
            inGameController.bottomBar.gameObject.SetActive(false);
            ReloadGUI(false);
        }

        private void OnDisable()
        {
            inGameController.bottomBar.gameObject.SetActive(true);
            GC.Collect();
        }

        public IEnumerator CacheMenu()
        {
            // The references are set before SetActive(true) because activating the object triggers
            // OnEnable, which already uses inGameController.
            inGameController = CSingleton<CInGameController>.Instance;
            inGameManager = inGameController.inGameManager;

            gameObject.SetActive(true);
            // Each script's SetSize is waited on while the object is active, and the object is
            // hidden again afterwards.
            yield return inventoryChestMenuScript.SetSize();
            yield return chestChestMenuScript.SetSize();
            gameObject.SetActive(false);
        }

        public void ToogleMenu()
        {
            // The menu is identified by its name string, and the same name is used to open it
            // below.
            if (inGameManager.GetActualMenu() == "ChestMenu")
            {
                inGameManager.CloseActualMenu();
                inGameController.SetPauseMovement(false);
            }
            else
            {
                inGameManager.ShowMenu("ChestMenu", false);
                inGameController.SetPauseMovement(true);
                inGameController.bottomBar.gameObject.SetActive(false);
                inventoryMenuScript.needToReloadGUI = true;
            }
        }

        public void Close()
        {
            if (inGameManager.GetActualMenu() == "ChestMenu")
            {
                inGameManager.CloseActualMenu();
                // This flips the pause state instead of setting it to false as ToogleMenu does.
                inGameController.TooglePauseMovement();
            }
        }

        public void ButtonBackToGameAction()
        {
            Close();
        }

        public override List<EBlockType> GetAllItemsType(bool pIgnoreBottomBar)
        {
            // The parameter is not consulted. The list follows the chest's item order and keeps
            // duplicate types.
            List<EBlockType> result = new List<EBlockType>();
            foreach (var item in inGameController.world.currentChest.items)
            {
                result.Add(item.type);
            }
            return result;
        }

        public void MoveItemToChest(EBlockType pItemType, CObjectChest pChest)
        {
            // The full amount is read before removal. For example, 12 of a type in the inventory
            // gives one RemoveItem of 12 and a new chest entry of 12.
            var amount = inventoryManager.GetItemAmount(pItemType);
            inventoryManager.RemoveItem(pItemType, amount);
            pChest.AddItem(new ChestItem(pItemType, amount));
            chestChestMenuScript.ReloadGUI(Menu.ChestChest);
            inventoryChestMenuScript.ReloadGUI(Menu.InventoryChest);
        }
        public void MoveItemFromChest(ChestItem pItem, CObjectChest pChest)
        {
            // The amount is captured before the item leaves the chest.
            var amount = pItem.amount;
            pChest.RemoveItem(pItem);
            inventoryManager.AddItem(pItem.type, amount, false);
            inventoryChestMenuScript.ReloadGUI(Menu.InventoryChest);
            chestChestMenuScript.ReloadGUI(Menu.ChestChest);
        }

        public void MoveAllItemsFromChest(CObjectChest pChest)
        {
            // Walking backwards keeps the indices of not-yet-visited items stable as each one is
            // removed. No views are reloaded here.
            for (var i = pChest.items.Count - 1; i >= 0; i--)
            {
                var item = pChest.items[i];
                var amount = item.amount;
                pChest.RemoveItem(item);
                inventoryManager.AddItem(item.type, amount, false);
            }
        }

        /// <summary>
        /// pReloadAnyway is ignored: both views are reloaded on every call, inventory first.
        /// </summary>
        public override void ReloadGUI(bool pReloadAnyway = false)
        {
            inventoryChestMenuScript.ReloadGUI(Menu.InventoryChest);
            chestChestMenuScript.ReloadGUI(Menu.ChestChest);
        }
    }
}
