// Item data (helper DATA): an item that smelting makes from an item-only input is listed, made and held.
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class ItemDataTests : CItemsTest
	{
		[Fact]
		public void SteelSmeltedFromALittleRockNearAFurnaceCanBeHeld()
		{
			NewWorld("Steel");
			game.playerManager.AddItem(EBlockType.LittleRock, 1);
			Place(EBlockType.Furnace);
			Run("tap", "click ButtonFusion", "click ItemSteel", "click ButtonFusionTabEnergy", "click ItemWood", "click ButtonFuse");
			Assert.Equal(0, Amount(EBlockType.LittleRock));

			Run(Wait(5f));
			Assert.Equal(1, Amount(EBlockType.Steel));
			Run("click ButtonBlocks", "click ItemSteel", "click ButtonBack");
			Assert.Equal(EBlockType.Steel, game.handPicker.HandedBlock);
		}
	}
}
