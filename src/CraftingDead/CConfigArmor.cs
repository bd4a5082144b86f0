using System.Collections.Generic;

namespace CraftingDead
{
	/// <summary>
	/// Armor slots and the armor value of each crafted piece. The four slots hold at most 4 x 25 =
	/// 100, the armor cap of CDamageEnemyHandler.
	/// </summary>
	public static class CConfigArmor
	{
		/// <summary>
		/// Slot of a piece; the value indexes CArmorManager.playerArmor, so keep 0..3 in this order.
		/// </summary>
		public enum EArmorType
		{
			Helmet = 0,
			Vest = 1,
			Pants = 2,
			Boots = 3
		}

		public static readonly Dictionary<EBlockType, EArmorType> armorCategory = new Dictionary<EBlockType, EArmorType>(new EBlockTypeComparer())
		{
			{ EBlockType.StoneHelmetBottom, EArmorType.Helmet },
			{ EBlockType.StoneHelmetTop, EArmorType.Helmet },
			{ EBlockType.StoneHelmetEars, EArmorType.Helmet },
			{ EBlockType.StoneHelmetMouth, EArmorType.Helmet },
			{ EBlockType.StoneChestplateBottom, EArmorType.Vest },
			{ EBlockType.StoneChestplateTop, EArmorType.Vest },
			{ EBlockType.StoneChestplateSleeves, EArmorType.Vest },
			{ EBlockType.StoneChestplateSleevesEnd, EArmorType.Vest },
			{ EBlockType.StoneLeggingsBottom, EArmorType.Pants },
			{ EBlockType.StoneLeggingsTop, EArmorType.Pants },
			{ EBlockType.StoneLeggingsUpperHalf, EArmorType.Pants },
			{ EBlockType.StoneLeggingsThreads, EArmorType.Pants },
			{ EBlockType.StoneBootsBottom, EArmorType.Boots },
			{ EBlockType.StoneBootsTop, EArmorType.Boots },
			{ EBlockType.StoneBootsTube, EArmorType.Boots },
			{ EBlockType.StoneBootsHigherHalf, EArmorType.Boots }
		};

		/// <summary>
		/// Armor percent of one piece: wood 10, iron 15, gold 20, diamond 25, in the order of the
		/// crafting tiers.
		/// </summary>
		public static readonly Dictionary<EBlockType, int> armorPower = new Dictionary<EBlockType, int>(new EBlockTypeComparer())
		{
			{ EBlockType.StoneHelmetBottom, 10 },
			{ EBlockType.StoneHelmetTop, 15 },
			{ EBlockType.StoneHelmetEars, 20 },
			{ EBlockType.StoneHelmetMouth, 25 },
			{ EBlockType.StoneChestplateBottom, 10 },
			{ EBlockType.StoneChestplateTop, 15 },
			{ EBlockType.StoneChestplateSleeves, 20 },
			{ EBlockType.StoneChestplateSleevesEnd, 25 },
			{ EBlockType.StoneLeggingsBottom, 10 },
			{ EBlockType.StoneLeggingsTop, 15 },
			{ EBlockType.StoneLeggingsUpperHalf, 20 },
			{ EBlockType.StoneLeggingsThreads, 25 },
			{ EBlockType.StoneBootsBottom, 10 },
			{ EBlockType.StoneBootsTop, 15 },
			{ EBlockType.StoneBootsTube, 20 },
			{ EBlockType.StoneBootsHigherHalf, 25 }
		};
	}
}
