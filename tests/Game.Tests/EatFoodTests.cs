// Eating (helper MINEBUILD): raw food hurts, cooked food heals up to the maximum, and a bite is always used up.
namespace Game.Tests
{
	using CraftingDead;
	using Xunit;

	public class EatFoodTests : CPlayerActionTest
	{
		[Fact]
		public void RawFoodTakesHealthAndCookedFoodGivesItBackUpToTheMaximum()
		{
			NewCreativeWorld("Meal");
			Run("click ButtonInventory", "click ItemBottomRightCrudeIron", "click ButtonBack", "tap");
			Assert.Contains("Health 99,", Run("where"));

			Run("click ButtonInventory", "click ItemGasMask", "click ButtonBack", "tap");
			Assert.Contains("Health 100,", Run("where"));
		}

		[Fact]
		public void FoodEatenAtFullHealthIsStillUsedUp()
		{
			NewWorld("Full");
			game.playerManager.AddItem(EBlockType.GasMask, 2);
			TakeInHand(EBlockType.GasMask);

			Run("tap");

			Assert.Equal(1, Amount(EBlockType.GasMask));
		}
	}
}
