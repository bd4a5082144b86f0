using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// A chest placed in the world: one stack per item type. The chest menu (a CInventoryManager)
	/// shows the world's current chest, so changes to that chest are copied to the menu.
	/// </summary>
	public class CObjectChest
	{
		public List<ChestItem> items;

		private Vector3 position;

		public CObjectChest(Vector3 pPosition)
		{
			position = pPosition;
			items = new List<ChestItem>();
		}

		/// <summary>
		/// Adds to the stack of the same type, or adds a new stack.
		/// </summary>
		public void AddItem(ChestItem pItem)
		{
			ChestItem item = GetItem(pItem.type);
			if (item != null)
			{
				item.amount += pItem.amount;
			}
			else
			{
				items.Add(pItem);
			}
			RefreshMenu();
		}

		public void RemoveItem(ChestItem pItem)
		{
			items.Remove(pItem);
			RefreshMenu();
		}

		/// <summary>
		/// The stack of that type, or null.
		/// </summary>
		public ChestItem GetItem(EBlockType pType)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].type == pType)
				{
					return items[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Fills the chest menu with this chest's stacks, replacing what it showed.
		/// </summary>
		public void LoadItemsToMenu()
		{
			CChestMenuManager menu = CSingleton<CInGameController>.Instance.chestMenu;
			menu.chestChestMenuScript.UnloadAllItemPrefabs();
			menu.itemsAll.Clear();
			for (int i = 0; i < items.Count; i++)
			{
				menu.itemsAll[items[i].type] = new SInventoryItem(items[i].amount);
				menu.chestChestMenuScript.LoadItemPrefab(items[i].type);
			}
			menu.ReloadGUI();
		}

		private void RefreshMenu()
		{
			if (CSingleton<CInGameController>.Instance.world.currentChest == this)
			{
				LoadItemsToMenu();
			}
		}

		public CSerializedChest Save()
		{
			return new CSerializedChest
			{
				position = position,
				items = items
			};
		}
	}
}
