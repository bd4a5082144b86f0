// The hot bar and the held item (helper MINEBUILD).
namespace Game.Tests
{
	using System.Text.RegularExpressions;
	using CraftingDead;
	using UnityEngine;
	using Xunit;

	public class HotBarTests : CPlayerActionTest
	{
		[Fact]
		public void ClickingASlotPutsItsItemInTheHand()
		{
			NewWorld("Slots");

			// Slot 2 holds one stone knife.
			Assert.Contains("Holding StoneKnife (1)", Run("click ButtonSlot2", "where"));
			Assert.Equal(EBlockType.StoneKnife, game.handPicker.handWeapon.GetHandedWeapon());

			Run("click ButtonSlot4");
			Assert.True(game.handPicker.handWeapon.IsBowInHand);

			// Slot 1 is empty, so nothing is held.
			Assert.Contains("Holding None", Run("click ButtonSlot1", "where"));
			Assert.False(game.handPicker.handWeapon.IsAnyWeaponInHand);
		}

		[Fact]
		public void AnotherSlotRunningOutLeavesTheHeldItemInTheHand()
		{
			NewWorld("Slots");
			Run("click ButtonSlot2");

			// Removes one item from a slot other than the held one.
			game.playerManager.RemoveItem(game.bottomBar.BackpackItems[3], 1);
			Assert.Contains("Holding StoneKnife (1)", Run("where"));
		}

		[Fact]
		public void RemovingAllItemsEmptiesEverySlot()
		{
			NewWorld("Slots");

			game.bottomBar.RemoveAllItems();
			// After the removal, slot 2, which held the knife, gives nothing to hold.
			Assert.Contains("Holding None", Run("click ButtonSlot2", "where"));
		}

		[Fact]
		public void AHeldTorchLightsAroundThePlayerUntilItIsPutAway()
		{
			NewWorld("Torch");
			// The light is a child of the player, found by name.
			GameObject lLight = game.playerManager.transform.Find("PlayerLight").gameObject;
			game.playerManager.AddItem(EBlockType.Torch, 1);

			TakeInHand(EBlockType.Torch);
			Assert.True(lLight.activeSelf);

			Run("click ButtonSlot2");
			Assert.False(lLight.activeSelf);
		}

		[Fact]
		public void TheCreativeHotBarShowsNoCounts()
		{
			NewCreativeWorld("NoCounts");

			string lScreen = Run("screen");

			Assert.Contains("[ButtonSlot7]", lScreen);
			// No slot label may be followed, on the next line, by an indented number, which is how
			// a count would show.
			Assert.DoesNotMatch(new Regex(@"\[ButtonSlot\d\]\r?\n\s+\d"), lScreen);
		}
	}
}
