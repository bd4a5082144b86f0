// Job D.20 (helper ITEMS): wearing armor from the inventory's armor tab.
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	/// <summary>
	/// Each test starts a new world, puts helmet pieces straight into the inventory, then wears
	/// them by clicking through the armor tab as a player would.
	/// </summary>
	public class ArmorTests : CItemsTest
	{
		[Fact]
		public void AWornHelmetGivesArmorThatLessensTheDamageTaken()
		{
			NewWorld("Armor");
			// A wooden helmet as from crafting.
			game.crossMenu.inventoryManager.AddItem(EBlockType.StoneHelmetBottom);
			Run("click ButtonInventory", "click ButtonArmor", "click ItemAStoneHelmetBottom", "click ButtonBack");
			Assert.Contains("Health 100, armor 10", Run("where"));

			// Health drops from 100 to 77: 25 × 115 is 2875, and 2875 / 125 is exactly 23, so the
			// check does not depend on rounding.
			game.playerManager.GetDamage(new DamageInfo(25, EWeaponType.Hand));
			// 25 x (125 - 10) / 125
			Assert.Equal(100 - 23, game.playerManager.damageHandler.Health);
		}

		[Fact]
		public void AHelmetSwapsWithTheWornOneAndTheWornOneComesOffWhenClicked()
		{
			NewWorld("Armor");
			game.crossMenu.inventoryManager.AddItem(EBlockType.StoneHelmetBottom);
			game.crossMenu.inventoryManager.AddItem(EBlockType.StoneHelmetTop);
			// Clicking the second piece while the first is worn swaps them, so the armor reads the
			// top piece's 15 rather than 10 + 15.
			Run("click ButtonInventory", "click ButtonArmor", "click ItemAStoneHelmetBottom", "click ItemAStoneHelmetTop");
			Assert.Contains("armor 15", Run("where"));

			Run("click WornHelmet");
			Assert.Contains("armor 0", Run("where"));
			Assert.Contains("Armor: 0 %", Run("screen"));
			Run("click ButtonBlocks");
			string lScreen = Run("screen");
			Assert.Contains("[ItemStoneHelmetBottom]", lScreen);
			Assert.Contains("[ItemStoneHelmetTop]", lScreen);
		}

		[Fact]
		public void AWornHelmetWhoseLastPieceLeavesTheInventoryComesOff()
		{
			NewWorld("Armor");
			game.crossMenu.inventoryManager.AddItem(EBlockType.StoneHelmetBottom);
			Run("click ButtonInventory", "click ButtonArmor", "click ItemAStoneHelmetBottom");

			// The piece leaves the inventory without any menu click, yet the worn slot still
			// empties and the armor falls to 0.
			game.crossMenu.inventoryManager.RemoveItem(EBlockType.StoneHelmetBottom);
			Assert.Contains("armor 0", Run("where"));
			Assert.Equal(EBlockType.None, Tile<CArmorItemComponent>("WornHelmet").Type);
		}
	}
}
