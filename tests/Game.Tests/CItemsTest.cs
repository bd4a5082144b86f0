// Set-up shared by the item job tests (helper ITEMS: inventory, crafting, furnace, chest, armor): placing a held block and the tiles of the lists.
namespace Game.Tests
{
	using System;
	using System.Collections.Generic;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public abstract class CItemsTest : CInGameTest
	{
		/// <summary>Frames of the given seconds of play, as the frames action takes them.</summary>
		protected static string Wait(float pSeconds)
		{
			return "frames " + (int)Math.Ceiling(pSeconds * 30f);
		}

		/// <summary>Puts the item from the inventory's blocks tab into the selected hot bar slot and places it on the ground made level in front.</summary>
		protected void Place(EBlockType pType)
		{
			Run("click ButtonInventory", "click ButtonBlocks", "click Item" + pType, "click ButtonBack");
			CPosition3 lCell = AimAtGroundAhead(0);
			Run("tap");
			Assert.Equal(pType, game.world.GetBlock(lCell)?.type);
		}

		/// <summary>The list tile of that name under the cross menu: a recipe or a furnace item.</summary>
		protected T Tile<T>(string pName) where T : Component
		{
			List<T> lFound = new List<T>();
			Find(game.crossMenu.transform, pName, lFound);
			return lFound.Count > 0 ? lFound[0] : null;
		}

		private static void Find<T>(Transform pParent, string pName, List<T> pFound) where T : Component
		{
			T lTile = pParent.GetComponent<T>();
			if (lTile != null && pParent.name == pName)
			{
				pFound.Add(lTile);
			}
			foreach (Transform lChild in pParent)
			{
				Find(lChild, pName, pFound);
			}
		}
	}
}
