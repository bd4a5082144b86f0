/*
 * Player starting values and per-mode starting inventories, with each nested struct used only as a
 * holder of static members. SurvivalMode has a fixed item table. CreativeMode, EditorPoi and
 * EditorMap build theirs lazily on the first read of inventoryItems: they take every EBlockType
 * value, give each 99, and skip a small excluded set. The built dictionary is cached, and the same
 * instance is returned on every later read, so changes a caller makes to it are seen by all later
 * callers.
 */
using SolvoTix;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead
{
	public static class CConfigPlayer
	{
		public const int C_START_HEALTH = 100;
		public const int C_START_ARMOR = 0;
		public const float DEFAULT_RANGE = 9f;
		public const float DEFAULT_NPC_RANGE = 2f;
		public const int C_BOTTOM_BAR_ITEM_COUNT = 7;
		public const int C_CRAFT_SOURCE_RANGE = 8;

		/// <summary>
		/// Settings: SurvivalMode
		/// </summary>
		public struct SurvivalMode
		{
			public static readonly Dictionary<EBlockType, SInventoryItem> inventoryItems = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer())
			{
				{ EBlockType.Wood, new SInventoryItem(100, false, false) },
				{ EBlockType.StoneKnife, new SInventoryItem(1, false, false) },
				{ EBlockType.StoneBow, new SInventoryItem(1, false, false) },
				{ EBlockType.Stone, new SInventoryItem(30, false, false) },
				{ EBlockType.StonePickAxe, new SInventoryItem(1, false, false) },
				{ EBlockType.Furnace, new SInventoryItem(8, false, false) },
				{ EBlockType.Placeholder, new SInventoryItem(20, false, false) }
			};

			public static readonly EBlockType[] backpackItems = new EBlockType[] {
				EBlockType.PlanksOak,
				EBlockType.StoneKnife,
				EBlockType.StoneAxe,
				EBlockType.StoneBow,
				EBlockType.Torch
			};
		}

		/// <summary>
		/// Settings: CreativeMode
		/// </summary>
		public struct CreativeMode
		{
			public const int C_ITEM_COUNT = 99;

			private static Dictionary<EBlockType, SInventoryItem> _inventoryItems;
			public static Dictionary<EBlockType, SInventoryItem> inventoryItems
			{
				get
				{
					// Built only on the first read; Enum.GetValues yields each declared value, and
					// any value found in forbiddenBlocks is left out.
					if (_inventoryItems == null)
					{
						Dictionary<EBlockType, SInventoryItem> _Items = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer());
						Array _blockTypes = Enum.GetValues(typeof(EBlockType));

						foreach (EBlockType blockType in _blockTypes)
						{
							// Reading forbiddenBlocks here works even though it is declared below,
							// because all static field initializers run before the getter can be
							// called.
							if (Array.IndexOf(forbiddenBlocks, blockType) == -1)
							{
								_Items.Add(blockType, new SInventoryItem(C_ITEM_COUNT, false, false));
							}
						}
						// The cache is assigned only after the loop finishes, so if an exception
						// stops the loop, the field stays null and the next read rebuilds it.
						_inventoryItems = _Items;
					}
					return _inventoryItems;
				}
			}

			/// <summary>
			/// Creative mode leaves out DarkMaterial as well as None and Placeholder, whereas the
			/// two editor modes leave out only None and Placeholder.
			/// </summary>
			private static readonly EBlockType[] forbiddenBlocks = new EBlockType[]
			{
				EBlockType.None,
				EBlockType.Placeholder,
				EBlockType.DarkMaterial,
			};

			public static readonly EBlockType[] backpackItems = new EBlockType[] {
				EBlockType.StonePickAxe,
				EBlockType.GreyBrick,
				EBlockType.PlankBigOak,
				EBlockType.RedBrick,
				EBlockType.Stones,
				EBlockType.DoorIron,
				EBlockType.WoodSpikes
			};
		}

		/// <summary>
		/// Settings: EditorPoi
		/// </summary>
		public struct EditorPoi
		{
			public const int C_ITEM_COUNT = 99;

			private static Dictionary<EBlockType, SInventoryItem> _inventoryItems;
			public static Dictionary<EBlockType, SInventoryItem> inventoryItems
			{
				get
				{
					if (_inventoryItems == null)
					{
						Dictionary<EBlockType, SInventoryItem> _Items = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer());
						Array _blockTypes = Enum.GetValues(typeof(EBlockType));

						foreach (EBlockType blockType in _blockTypes)
						{
							// Unlike CreativeMode, this keeps DarkMaterial, so the POI editor
							// inventory also offers it.
							if (blockType == EBlockType.None || blockType == EBlockType.Placeholder)
								continue;

							_Items.Add(blockType, new SInventoryItem(C_ITEM_COUNT, false, false));
						}
						_inventoryItems = _Items;
					}
					return _inventoryItems;
				}
			}

			public static readonly EBlockType[] backpackItems = new EBlockType[] {
				EBlockType.StonePickAxe,
				EBlockType.GreyBrick,
				EBlockType.PlankBigOak,
				EBlockType.RedBrick,
				EBlockType.Stones
			};
		}

		/// <summary>
		/// Settings: EditorMap
		/// </summary>
		public struct EditorMap
		{
			public const int C_ITEM_COUNT = 99;

			private static Dictionary<EBlockType, SInventoryItem> _inventoryItems;
			/// <summary>
			/// Same lazy pattern as EditorPoi but with its own cache field, so the two editors
			/// never share a dictionary instance.
			/// </summary>
			public static Dictionary<EBlockType, SInventoryItem> inventoryItems
			{
				get
				{
					if (_inventoryItems == null)
					{
						Dictionary<EBlockType, SInventoryItem> _Items = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer());
						Array _blockTypes = Enum.GetValues(typeof(EBlockType));

						foreach (EBlockType blockType in _blockTypes)
						{
							if (blockType == EBlockType.None || blockType == EBlockType.Placeholder)
								continue;

							_Items.Add(blockType, new SInventoryItem(C_ITEM_COUNT, false, false));
						}
						_inventoryItems = _Items;
					}
					return _inventoryItems;
				}
			}

			public static readonly EBlockType[] backpackItems = new EBlockType[] {
				EBlockType.StonePickAxe,
				EBlockType.GreyBrick,
				EBlockType.PlankBigOak,
				EBlockType.RedBrick,
				EBlockType.Stones
			};
		}
	}
}
