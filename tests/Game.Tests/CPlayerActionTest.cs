// Set-up shared by the tests of the player's hand (helper MINEBUILD): a creative world, taking an item into the hand, placing it in front.
namespace Game.Tests
{
	using System;
	using System.Globalization;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public abstract class CPlayerActionTest : CInGameTest
	{
		/// <summary>Boots, sets the smallest render distance and starts a new creative world.</summary>
		protected void NewCreativeWorld(string pName)
		{
			host.Boot();
			Run("click ButtonOptions", "slide SliderRenderDistance 1", "key Escape",
				"click ButtonNewGame", "type InputWorldName " + pName, "toggle ToggleCreative on", "click ButtonStart", "frames 30");
		}

		/// <summary>Moves the item from the inventory into the selected hot bar slot.</summary>
		protected void TakeInHand(EBlockType pType)
		{
			Run("click ButtonInventory", "click Item" + pType, "click ButtonBack");
			Assert.Equal(pType, game.handPicker.HandedBlock);
		}

		/// <summary>Turns the view to the centre of the cell.</summary>
		protected void LookAt(CPosition3 pCell)
		{
			Vector3 lDelta = pCell.ToVector3() - Camera.main.transform.position;
			double lYaw = Math.Atan2(lDelta.x, lDelta.z) * Mathf.Rad2Deg;
			double lPitch = Math.Atan2(lDelta.y, Math.Sqrt(lDelta.x * lDelta.x + lDelta.z * lDelta.z)) * Mathf.Rad2Deg;
			Run(string.Format(CultureInfo.InvariantCulture, "look {0} {1}", lYaw, lPitch));
		}

		/// <summary>
		/// Taps on the ground in front, turning round until the held item is placed there (the ground
		/// may be a step up, or no room); returns the cell of the placed block or object.
		/// </summary>
		protected CPosition3 PlaceInFront(out int pYaw)
		{
			return PlaceInFront(0, out pYaw);
		}

		/// <summary>As PlaceInFront(out int), turning from pFromYaw (away from an object placed before, which a tap would open).</summary>
		protected CPosition3 PlaceInFront(int pFromYaw, out int pYaw)
		{
			EBlockType lHeld = game.handPicker.HandedBlock;
			string lSeen = string.Empty;
			for (pYaw = pFromYaw; pYaw < pFromYaw + 360; pYaw += 90)
			{
				lSeen += Run("look " + pYaw + " -50", "where", "tap", "where");
				if (LookedAt(out EBlockType lType, out CPosition3 lCell))
				{
					CBlock lBlock = game.world.GetBlock(lCell);
					CBlock lMain = lBlock.parentBlock ?? lBlock;
					if (lMain.type == lHeld)
					{
						return lMain.globalPosition;
					}
				}
			}
			Assert.Fail("Nowhere to place " + lHeld + "\n" + lSeen);
			return CPosition3.zero;
		}
	}
}
