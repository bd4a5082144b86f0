/*
 * Static lookup tables for fusion, all keyed by EBlockType. fusionEnergy lists the blocks offered
 * on the energy tab with an integer for each. The three combo tables share the same five keys and
 * give, per fusion item, a product, an input resource and an energy amount. GetAllItems and
 * GetAllEnergies expose the keys of fusionCombosProduct and fusionEnergy, and CheckFusionItemTab
 * tests membership in those same two tables.
 */
using System.Collections.Generic;

namespace CraftingDead
{
	public static class CConfigFusion
	{
		#region ENERGY
		public static readonly Dictionary<EBlockType, int> fusionEnergy = new Dictionary<EBlockType, int>
	{
		{ EBlockType.Wood, 1 },
		{ EBlockType.Gold, 5 },
	};
		#endregion

		#region RESOURCE
		/// <summary>
		/// The keys here match those of fusionCombosResource and fusionCombosEnergy one to one, so
		/// a new fusion item needs an entry in all three tables to keep them aligned.
		/// </summary>
		public static readonly Dictionary<EBlockType, SProduct> fusionCombosProduct = new Dictionary<EBlockType, SProduct>(new EBlockTypeComparer())
	{
		{ EBlockType.Heart, new SProduct(new SResource(EBlockType.Heart, 1), 15) },
		{ EBlockType.Gold, new SProduct(new SResource(EBlockType.Gold, 1), 5f) },
		{ EBlockType.Iron, new SProduct(new SResource(EBlockType.Iron, 1), 10f) },
		{ EBlockType.Steel, new SProduct(new SResource(EBlockType.Steel, 1), 5f) },
		{ EBlockType.Diamond, new SProduct(new SResource(EBlockType.Diamond, 1), 15f) },
	};

		public static readonly Dictionary<EBlockType, SResource> fusionCombosResource = new Dictionary<EBlockType, SResource>(new EBlockTypeComparer())
	{
	   { EBlockType.Heart, new SResource(EBlockType.HalfHeart, 1) },
	   { EBlockType.Gold, new SResource(EBlockType.Wood, 1) },
	   { EBlockType.Iron, new SResource(EBlockType.Stone, 1) },
	   { EBlockType.Steel, new SResource(EBlockType.LittleRock, 1) },
	   { EBlockType.Diamond, new SResource(EBlockType.Ruby, 1) },
	};

		public static readonly Dictionary<EBlockType, int> fusionCombosEnergy = new Dictionary<EBlockType, int>(new EBlockTypeComparer())
	{
		 { EBlockType.Heart, 1 },
		 { EBlockType.Gold, 1 },
		 { EBlockType.Iron, 1 },
		 { EBlockType.Steel, 1 },
		 { EBlockType.Diamond, 1 },
	};
		#endregion

		#region GetListOfKeys
		public static List<EBlockType> GetAllItems()
		{
			// Returns a new list copied from the keys, so a caller may change it without touching
			// the table.
			return new List<EBlockType>(fusionCombosProduct.Keys);
		}

		public static List<EBlockType> GetAllEnergies()
		{
			return new List<EBlockType>(fusionEnergy.Keys);
		}
		#endregion

		public static bool CheckFusionItemTab(EBlockType pFusionItem, EFusionTab pTab)
		{
			// The Resource tab checks fusionCombosProduct and the Energy tab checks fusionEnergy;
			// any other tab value falls through to false.
			switch (pTab)
			{
				case EFusionTab.Resource:
					return fusionCombosProduct.ContainsKey(pFusionItem);

				case EFusionTab.Energy:
					return fusionEnergy.ContainsKey(pFusionItem);
			}

			return false;
		}
	}
}
