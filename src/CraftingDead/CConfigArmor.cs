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
			{ EBlockType.ITEM_HELMET_WOOD, EArmorType.Helmet },
			{ EBlockType.ITEM_HELMET_IRON, EArmorType.Helmet },
			{ EBlockType.ITEM_HELMET_GOLD, EArmorType.Helmet },
			{ EBlockType.ITEM_HELMET_DIAMOND, EArmorType.Helmet },
			{ EBlockType.ITEM_VEST_WOOD, EArmorType.Vest },
			{ EBlockType.ITEM_VEST_IRON, EArmorType.Vest },
			{ EBlockType.ITEM_VEST_GOLD, EArmorType.Vest },
			{ EBlockType.ITEM_VEST_DIAMOND, EArmorType.Vest },
			{ EBlockType.ITEM_PANTS_WOOD, EArmorType.Pants },
			{ EBlockType.ITEM_PANTS_IRON, EArmorType.Pants },
			{ EBlockType.ITEM_PANTS_GOLD, EArmorType.Pants },
			{ EBlockType.ITEM_PANTS_DIAMOND, EArmorType.Pants },
			{ EBlockType.ITEM_BOOTS_WOOD, EArmorType.Boots },
			{ EBlockType.ITEM_BOOTS_IRON, EArmorType.Boots },
			{ EBlockType.ITEM_BOOTS_GOLD, EArmorType.Boots },
			{ EBlockType.ITEM_BOOTS_DIAMOND, EArmorType.Boots }
		};

		/// <summary>
		/// Armor percent of one piece: wood 10, iron 15, gold 20, diamond 25, in the order of the
		/// crafting tiers.
		/// </summary>
		public static readonly Dictionary<EBlockType, int> armorPower = new Dictionary<EBlockType, int>(new EBlockTypeComparer())
		{
			{ EBlockType.ITEM_HELMET_WOOD, 10 },
			{ EBlockType.ITEM_HELMET_IRON, 15 },
			{ EBlockType.ITEM_HELMET_GOLD, 20 },
			{ EBlockType.ITEM_HELMET_DIAMOND, 25 },
			{ EBlockType.ITEM_VEST_WOOD, 10 },
			{ EBlockType.ITEM_VEST_IRON, 15 },
			{ EBlockType.ITEM_VEST_GOLD, 20 },
			{ EBlockType.ITEM_VEST_DIAMOND, 25 },
			{ EBlockType.ITEM_PANTS_WOOD, 10 },
			{ EBlockType.ITEM_PANTS_IRON, 15 },
			{ EBlockType.ITEM_PANTS_GOLD, 20 },
			{ EBlockType.ITEM_PANTS_DIAMOND, 25 },
			{ EBlockType.ITEM_BOOTS_WOOD, 10 },
			{ EBlockType.ITEM_BOOTS_IRON, 15 },
			{ EBlockType.ITEM_BOOTS_GOLD, 20 },
			{ EBlockType.ITEM_BOOTS_DIAMOND, 25 }
		};
	}
}
