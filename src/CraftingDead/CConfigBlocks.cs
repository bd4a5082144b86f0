/*
 * Holds the static configuration for block and item types. One table maps each EBlockType to a
 * render-data object, and separate tables give a food number, an inventory category and a damage
 * type. Init walks the main table once: it stamps each data object with its key, reads its sprite
 * and texture early, and records which types use a game-object model for HasBlockGameobjectModel.
 * The getters log an error naming the type and the table when an entry is missing, then return
 * null or the default value. Air and Placeholder are answered before the lookup in several of
 * them. GetBlockData keeps the last hit in a one-entry slot so repeated calls for the same type
 * skip the dictionary.
 */
using SolvoTix;
using System.Collections.Generic;
using UnityEngine;

namespace CraftingDead {
    /// <summary>
    /// Everything is static. The tables are static readonly fields filled by their initializers, in
    /// the order written, when the class is first used, and every member reads them without
    /// locking. The collection initializers call Add, so a duplicate key in any table throws during
    /// type initialization, and every later use of the class then fails with a
    /// TypeInitializationException. Readonly only fixes the field references, not the dictionaries'
    /// contents. No code here changes a table after initialization, and GetBlockData's remembered
    /// entry relies on that.
    /// </summary>
    public static class CConfigBlocks {
        // musi odpovidat CEditorModelItems.C_TILE_SIZE
        public const float C_TILE_SIZE = 0.0625f;
        /// <summary>
        /// The half size is written as its own literal rather than computed: 0.0625 / 2 = 0.03125.
        /// Changing C_TILE_SIZE means changing this value by hand as well. Both are const, so their
        /// values are compiled into the code that uses them, and callers in another assembly keep
        /// the old numbers until they are rebuilt.
        /// </summary>
        public const float C_TILE_HALF_SIZE = 0.03125f;

        /// <summary>
        /// Main table from block type to its data object, read by Init, ClearCache, GetBlockData
        /// and GetBlockSprite. The concrete class chosen for an entry decides the shape built from
        /// its arguments. Examples: C1TextureBlockData with two tile positions,
        /// C1MidTextureBlockData with an extra float (0f for both liquids, 0.49f for FlatSnow),
        /// C3TexturesBlockData with four positions, C1BillboardBlockData with a category,
        /// CGameObjectBlockData with a name string, CGameObjectFenceData with six names, and
        /// CEmptyBlockData for Placeholder. Every value is its own instance, even where the
        /// arguments repeat another entry's, such as Grass and Dirt. This matters because Init
        /// calls SetType once per entry, and one shared object would receive two keys.
        /// </summary>
        private static readonly Dictionary<EBlockType, CBlockDataBase> blocks = new Dictionary<EBlockType, CBlockDataBase>(new EBlockTypeComparer()) {
            {EBlockType.Dirt, new C1TextureBlockData(new CPosition2(0, 3), new CPosition2(0, 3), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.DirtBrick, new C1TextureBlockData(new CPosition2(7, 5), new CPosition2(7, 5), new CBlockDataBase.SBlockInfo(5, true, true, false, false, false, 9f, false))},
            {EBlockType.Coal, new C1TextureBlockData(new CPosition2(0, 6), new CPosition2(0, 6), new CBlockDataBase.SBlockInfo(80, true, true, false, false, false, 9f, false))},
            {EBlockType.OreCoal, new C1TextureBlockData(new CPosition2(3, 6), new CPosition2(3, 6), new CBlockDataBase.SBlockInfo(120, true, true, false, false, false, 9f, false))},
            {EBlockType.Stone, new C1TextureBlockData(new CPosition2(1, 0), new CPosition2(1, 0), new CBlockDataBase.SBlockInfo(6, true, true, false, false, false, 9f, false))},
            {EBlockType.Limestone, new C1TextureBlockData(new CPosition2(8, 5), new CPosition2(7, 10), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},
            {EBlockType.LimestoneBrick, new C1TextureBlockData(new CPosition2(9, 5), new CPosition2(8, 10), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},
            {EBlockType.Sand, new C1TextureBlockData(new CPosition2(10, 5), new CPosition2(10, 10), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.Granite, new C1TextureBlockData(new CPosition2(11, 5), new CPosition2(11, 10), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.Diorite, new C1TextureBlockData(new CPosition2(12, 5), new CPosition2(12, 10), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.DioriteBrick, new C1TextureBlockData(new CPosition2(13, 5), new CPosition2(13, 10), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.Snow, new C1TextureBlockData(new CPosition2(14, 5), new CPosition2(14, 10), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},
            {EBlockType.Basalt, new C1TextureBlockData(new CPosition2(15, 5), new CPosition2(9, 10), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.Clay, new C1TextureBlockData(new CPosition2(8, 6), new CPosition2(14, 2), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Glass, new C1TextureBlockData(new CPosition2(5, 6), new CPosition2(12, 3), new CBlockDataBase.SBlockInfo(20, false, true, true, false, false, 3f, true))},
            {EBlockType.ConcreteStone, new C1TextureBlockData(new CPosition2(4, 2), new CPosition2(4, 2), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.Log, new C1TextureBlockData(new CPosition2(8, 1), new CPosition2(7, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.LeavesOak, new C1TextureBlockData(new CPosition2(2, 1), new CPosition2(2, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, true, false, 9f, false))},
            {EBlockType.PlanksOak, new C1TextureBlockData(new CPosition2(3, 1), new CPosition2(3, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.PlanksSpruce, new C1TextureBlockData(new CPosition2(0, 15), new CPosition2(0, 15), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.PlanksBirch, new C1TextureBlockData(new CPosition2(1, 15), new CPosition2(1, 15), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.CrudeIron, new C1TextureBlockData(new CPosition2(1, 3), new CPosition2(1, 3), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Snow2, new C1TextureBlockData(new CPosition2(10, 6), new CPosition2(13, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.OreIron, new C1TextureBlockData(new CPosition2(3, 3), new CPosition2(3, 3), new CBlockDataBase.SBlockInfo(100, true, true, false, false, false, 9f, false))},
            {EBlockType.IronBrick, new C1TextureBlockData(new CPosition2(2, 3), new CPosition2(2, 3), new CBlockDataBase.SBlockInfo(400, true, true, false, false, false, 9f, false))},
            {EBlockType.Diamond, new C1TextureBlockData(new CPosition2(0, 2), new CPosition2(0, 2), new CBlockDataBase.SBlockInfo(50, true, true, false, false, false, 9f, false))},
            {EBlockType.OreDiamond, new C1TextureBlockData(new CPosition2(2, 2), new CPosition2(2, 2), new CBlockDataBase.SBlockInfo(100, true, true, false, false, false, 9f, false))},
            {EBlockType.DiamondBrick, new C1TextureBlockData(new CPosition2(3, 2), new CPosition2(3, 2), new CBlockDataBase.SBlockInfo(200, true, true, false, false, false, 9f, false))},
            {EBlockType.GoldBrick, new C1TextureBlockData(new CPosition2(5, 0), new CPosition2(4, 0), new CBlockDataBase.SBlockInfo(200, true, true, false, false, false, 9f, false))},
            {EBlockType.Cobblestone, new C1TextureBlockData(new CPosition2(0, 5), new CPosition2(0, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Gravel, new C1TextureBlockData(new CPosition2(1, 5), new CPosition2(1, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.CobblestoneBrick, new C1TextureBlockData(new CPosition2(2, 5), new CPosition2(2, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.ClayBrick, new C1TextureBlockData(new CPosition2(3, 5), new CPosition2(3, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Marble, new C1TextureBlockData(new CPosition2(4, 5), new CPosition2(4, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Charcoal, new C1TextureBlockData(new CPosition2(7, 6), new CPosition2(13, 2), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},
            {EBlockType.Bedrock, new C1TextureBlockData(new CPosition2(6, 7), new CPosition2(7, 9), new CBlockDataBase.SBlockInfo(32767, true, true, false, false, false, 9f, false))},

            {EBlockType.UpSlabDirt, new C1HalfTextureBlockData(new CPosition2(0, 3), new CPosition2(8, 2), new CBlockDataBase.SBlockInfo(10, true, true, true, true, false, 9f, false), pBottomUV: true)},
            {EBlockType.UpSlabCoal, new C1HalfTextureBlockData(new CPosition2(0, 6), new CPosition2(8, 6), new CBlockDataBase.SBlockInfo(40, true, true, true, true, false, 9f, false), pBottomUV: true)},
            {EBlockType.UpSlabOreCoal, new C1HalfTextureBlockData(new CPosition2(3, 6), new CPosition2(11, 6), new CBlockDataBase.SBlockInfo(60, true, true, true, true, false, 9f, false), pBottomUV: true)},
            {EBlockType.UpSlabDirtBrick, new C1HalfTextureBlockData(new CPosition2(1, 5), new CPosition2(7, 4), new CBlockDataBase.SBlockInfo(5, true, true, true, true, false, 9f, false), pBottomUV: true)},
            {EBlockType.UpSlabCharcoal, new C1HalfTextureBlockData(new CPosition2(7, 6), new CPosition2(12, 6), new CBlockDataBase.SBlockInfo(5, true, true, true, true, false, 9f, false), pBottomUV: true)},

            {EBlockType.UpStairsDirt, new C1StairTextureBlockData(new CPosition2(0, 3), new CPosition2(8, 3), new CBlockDataBase.SBlockInfo(10, true, false, true, true, false, 9f, false))},
            {EBlockType.UpStairsCoal, new C1StairTextureBlockData(new CPosition2(0, 6), new CPosition2(4, 6), new CBlockDataBase.SBlockInfo(45, true, false, true, true, false, 9f, false))},
            {EBlockType.UpStairsOreCoal, new C1StairTextureBlockData(new CPosition2(3, 6), new CPosition2(7, 6), new CBlockDataBase.SBlockInfo(30, true, false, true, true, false, 9f, false))},
            {EBlockType.UpStairsDirtBrick, new C1StairTextureBlockData(new CPosition2(0, 5), new CPosition2(8, 5), new CBlockDataBase.SBlockInfo(30, true, false, true, true, false, 9f, false))},
            {EBlockType.UpStairsCobblestoneBrick, new C1StairTextureBlockData(new CPosition2(1, 5), new CPosition2(9, 5), new CBlockDataBase.SBlockInfo(30, true, false, true, true, false, 9f, false))},
            {EBlockType.UpStairsCharcoal, new C1StairTextureBlockData(new CPosition2(7, 6), new CPosition2(11, 4), new CBlockDataBase.SBlockInfo(10, true, false, true, true, false, 9f, false))},

            {EBlockType.UpObliqueTopDirt, new C1ObliqueTextureBlockData(new CPosition2(0, 3), new CPosition2(9, 7), new CBlockDataBase.SBlockInfo(10, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopCharcoal, new C1ObliqueTextureBlockData(new CPosition2(4, 5), new CPosition2(12, 8), new CBlockDataBase.SBlockInfo(15, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopClay, new C1ObliqueTextureBlockData(new CPosition2(0, 5), new CPosition2(8, 8), new CBlockDataBase.SBlockInfo(15, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopCobblestone, new C1ObliqueTextureBlockData(new CPosition2(1, 5), new CPosition2(9, 8), new CBlockDataBase.SBlockInfo(15, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopCobblestoneBrick, new C1ObliqueTextureBlockData(new CPosition2(2, 5), new CPosition2(10, 8), new CBlockDataBase.SBlockInfo(15, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopClayBrick, new C1ObliqueTextureBlockData(new CPosition2(3, 5), new CPosition2(11, 8), new CBlockDataBase.SBlockInfo(15, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopIronBrick, new C1ObliqueTextureBlockData(new CPosition2(2, 2), new CPosition2(10, 7), new CBlockDataBase.SBlockInfo(50, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopGoldBrick, new C1ObliqueTextureBlockData(new CPosition2(3, 2), new CPosition2(11, 7), new CBlockDataBase.SBlockInfo(75, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopDiamondBrick, new C1ObliqueTextureBlockData(new CPosition2(4, 2), new CPosition2(12, 7), new CBlockDataBase.SBlockInfo(20, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopCharcoalBrick, new C1ObliqueTextureBlockData(new CPosition2(7, 6), new CPosition2(8, 7), new CBlockDataBase.SBlockInfo(10, true, true, true, true, false, 9f, false))},
            {EBlockType.UpObliqueTopPlanksSpruce, new C1ObliqueTextureBlockData(new CPosition2(0, 6), new CPosition2(13, 7), new CBlockDataBase.SBlockInfo(40, true, true, true, true, false, 9f, false))},

            {EBlockType.LiquidWater, new C1MidTextureBlockData(new CPosition2(10, 3), new CPosition2(10, 1), new CBlockDataBase.SBlockInfo(40, true, true, true, true, false, 9f, false), 0f)},
            {EBlockType.LiquidLava, new C1MidTextureBlockData(new CPosition2(6, 3), new CPosition2(6, 3), new CBlockDataBase.SBlockInfo(10, true, true, true, true, false, 3f, true), 0f)},
            {EBlockType.FlatSnow, new C1MidTextureBlockData(new CPosition2(11, 3), new CPosition2(11, 0), new CBlockDataBase.SBlockInfo(5, true, true, true, true, false, 9f, false), 0.49f)},

            {EBlockType.CrossedPlanksOakSticks, new C2TexturesBlockData(new CPosition2(4, 0), new CPosition2(4, 5), new CPosition2(3, 0), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},

            {EBlockType.Workbench, new C3TexturesBlockData(new CPosition2(1, 1), new CPosition2(0, 0), new CPosition2(1, 0), new CPosition2(0, 0), new CBlockDataBase.SBlockInfo(5, true, true, false, false, false, 9f, false))},
            {EBlockType.CraftTable, new C3TexturesBlockData(new CPosition2(7, 5), new CPosition2(4, 3), new CPosition2(1, 0), new CPosition2(4, 3), new CBlockDataBase.SBlockInfo(5, true, true, false, false, false, 9f, false))},
            {EBlockType.Furnace, new C3TexturesBlockData(new CPosition2(3, 0), new CPosition2(2, 0), new CPosition2(3, 0), new CPosition2(2, 0), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Sign, new C3TexturesBlockData(new CPosition2(1, 4), new CPosition2(0, 4), new CPosition2(1, 4), new CPosition2(0, 4), new CBlockDataBase.SBlockInfo(160, true, true, false, false, false, 9f, false))},
            {EBlockType.Salmon, new C3TexturesBlockData(new CPosition2(3, 4), new CPosition2(2, 4), new CPosition2(3, 4), new CPosition2(1, 4), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},
            {EBlockType.Cod, new C3TexturesBlockData(new CPosition2(5, 4), new CPosition2(4, 4), new CPosition2(5, 4), new CPosition2(2, 4), new CBlockDataBase.SBlockInfo(80, true, true, false, false, false, 9f, false))},
            {EBlockType.TropicalCod, new C3TexturesBlockData(new CPosition2(7, 4), new CPosition2(6, 4), new CPosition2(7, 4), new CPosition2(3, 4), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.Information, new C3TexturesBlockData(new CPosition2(8, 3), new CPosition2(7, 3), new CPosition2(8, 3), new CPosition2(6, 0), new CBlockDataBase.SBlockInfo(5, true, true, false, false, false, 9f, false))},
            {EBlockType.Beehive, new C3TexturesBlockData(new CPosition2(8, 0), new CPosition2(7, 0), new CPosition2(6, 0), new CPosition2(5, 0), new CBlockDataBase.SBlockInfo(5, true, true, false, false, false, 9f, false))},

            {EBlockType.GasMask, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.HelmetDiaBase, new C1BillboardBlockData(new CPosition2(14, 11), new CPosition2(14, 8), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.HelmetDiaHead, new C1BillboardBlockData(new CPosition2(15, 11), new CPosition2(15, 8), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.HelmetGoldBase, new C1BillboardBlockData(new CPosition2(14, 10), new CPosition2(14, 7), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.HelmetGoldHead, new C1BillboardBlockData(new CPosition2(15, 10), new CPosition2(15, 7), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.Sunglasses, new C1BillboardBlockData(new CPosition2(14, 9), new CPosition2(14, 6), 2, 3, EBlockCategory.Armor)},

            {EBlockType.StoneHelmetBottom, new C1BillboardBlockData(new CPosition2(6, 12), new CPosition2(7, 14), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneHelmetTop, new C1BillboardBlockData(new CPosition2(6, 11), new CPosition2(7, 13), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneHelmetEars, new C1BillboardBlockData(new CPosition2(6, 10), new CPosition2(7, 12), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneHelmetMouth, new C1BillboardBlockData(new CPosition2(6, 9), new CPosition2(7, 11), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneChestplateBottom, new C1BillboardBlockData(new CPosition2(7, 12), new CPosition2(8, 14), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneChestplateTop, new C1BillboardBlockData(new CPosition2(7, 11), new CPosition2(8, 13), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneChestplateSleeves, new C1BillboardBlockData(new CPosition2(7, 10), new CPosition2(8, 12), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneChestplateSleevesEnd, new C1BillboardBlockData(new CPosition2(7, 9), new CPosition2(8, 11), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneLeggingsBottom, new C1BillboardBlockData(new CPosition2(8, 12), new CPosition2(9, 14), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneLeggingsTop, new C1BillboardBlockData(new CPosition2(8, 11), new CPosition2(9, 13), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneLeggingsUpperHalf, new C1BillboardBlockData(new CPosition2(8, 10), new CPosition2(9, 12), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneLeggingsThreads, new C1BillboardBlockData(new CPosition2(8, 9), new CPosition2(9, 11), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneBootsBottom, new C1BillboardBlockData(new CPosition2(9, 12), new CPosition2(10, 14), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneBootsTop, new C1BillboardBlockData(new CPosition2(9, 11), new CPosition2(10, 13), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneBootsTube, new C1BillboardBlockData(new CPosition2(9, 10), new CPosition2(10, 12), 2, 3, EBlockCategory.Armor)},
            {EBlockType.StoneBootsHigherHalf, new C1BillboardBlockData(new CPosition2(9, 9), new CPosition2(10, 11), 2, 3, EBlockCategory.Armor)},

            {EBlockType.StoneHelmet, new C1BillboardBlockData(new CPosition2(14, 7), new CPosition2(14, 4), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.StoneChestplate, new C1BillboardBlockData(new CPosition2(13, 7), new CPosition2(13, 4), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.StoneLeggings, new C1BillboardBlockData(new CPosition2(15, 7), new CPosition2(15, 4), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.StoneBoots, new C1BillboardBlockData(new CPosition2(15, 8), new CPosition2(15, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.IronHelmet, new C1BillboardBlockData(new CPosition2(14, 6), new CPosition2(14, 3), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.GoldHelmet, new C1BillboardBlockData(new CPosition2(15, 6), new CPosition2(15, 3), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.DiaHelmet, new C1BillboardBlockData(new CPosition2(15, 9), new CPosition2(15, 6), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.IronChestplate, new C1BillboardBlockData(new CPosition2(11, 6), new CPosition2(6, 9), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.GoldChestplate, new C1BillboardBlockData(new CPosition2(12, 7), new CPosition2(6, 8), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.DiaChestplate, new C1BillboardBlockData(new CPosition2(11, 7), new CPosition2(5, 8), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.IronLeggings, new C1BillboardBlockData(new CPosition2(10, 7), new CPosition2(4, 8), 0, 3, EBlockCategory.CraftItem)},


            {
                EBlockType.BedWood,
                new CGameObjectBlockData(
                    new CPosition2(13, 0),
                    new Vector2(0, 0),
                    "Bed",
                    new CBlockDataBase.SBlockInfo(10, true, true, true, true, false, 5f, false),
                    new CPosition3[] {new CPosition3(0, 0, 0), new CPosition3(0, 0, 1)},
                    0
                )
            },

            {
                EBlockType.DoorWood,
                new CGameObjectBlockData(
                    new CPosition2(12, 1),
                    new Vector2(0, 0),
                    "Door",
                    new CBlockDataBase.SBlockInfo(40, true, true, true, true, false, 5f, false),
                    new CPosition3[] {new CPosition3(0, 0, 0), new CPosition3(0, 1, 0)},
                    0
                )
            },

            {
                EBlockType.DoorIron,
                new CGameObjectBlockData(
                    new CPosition2(13, 1),
                    new Vector2(1, 0),
                    "Door",
                    new CBlockDataBase.SBlockInfo(10, true, true, true, true, false, 5f, false),
                    new CPosition3[] {new CPosition3(0, 0, 0), new CPosition3(0, 1, 0)},
                    0
                )
            },

            {
                EBlockType.DoorGold,
                new CGameObjectBlockData(
                    new CPosition2(7, 7),
                    new Vector2(2, 0),
                    "Door",
                    new CBlockDataBase.SBlockInfo(80, true, true, true, true, false, 5f, false),
                    new CPosition3[] {new CPosition3(0, 0, 0), new CPosition3(0, 1, 0)},
                    0
                )
            },

            {
                EBlockType.DoorDia,
                new CGameObjectBlockData(
                    new CPosition2(6, 7),
                    new Vector2(3, 0),
                    "Door",
                    new CBlockDataBase.SBlockInfo(160, true, true, true, true, false, 5f, false),
                    new CPosition3[] {new CPosition3(0, 0, 0), new CPosition3(0, 1, 0)},
                    0
                )
            },

            {
                EBlockType.FenceWood,
                new CGameObjectFenceData(
                    new CPosition2(14, 0),
                    new Vector2(0, 0),
                    "Fence01a", "Fence01b", "Fence01c", "Fence01d", "Fence01e", "Fence01f",
                    new CBlockDataBase.SBlockInfo(10, true, true, true, true, false, 5f, false)
                )
            },

            {
                EBlockType.GoldSpikes,
                new CGameObjectBlockData(
                    new CPosition2(12, 0),
                    new Vector2(1, 0),
                    "Spikes",
                    new CBlockDataBase.SBlockInfo(10, false, true, true, true, false, 5f, false)
                )
            },

            {
                EBlockType.DiaSpikes,
                new CGameObjectBlockData(
                    new CPosition2(8, 9),
                    new Vector2(0, 0),
                    "Spikes",
                    new CBlockDataBase.SBlockInfo(20, false, true, true, true, false, 5f, false)
                )
            },

            {
                EBlockType.IronSpikes,
                new CGameObjectBlockData(
                    new CPosition2(9, 9),
                    new Vector2(2, 0),
                    "Spikes",
                    new CBlockDataBase.SBlockInfo(40, false, true, true, true, false, 5f, false)
                )
            },

            {
                EBlockType.WoodSpikes,
                new CGameObjectBlockData(
                    new CPosition2(10, 9),
                    new Vector2(3, 0),
                    "Spikes",
                    new CBlockDataBase.SBlockInfo(60, false, true, true, true, false, 5f, false)
                )
            },

            {
                EBlockType.Torch,
                new CGameObjectBlockData(
                    new CPosition2(14, 1),
                    new Vector2(0, 0),
                    "Torch",
                    new CBlockDataBase.SBlockInfo(5, true, true, true, true, false, 5f, false)
                )
            },

            {
                EBlockType.IronHammer,
                new CGameObjectBlockData(
                    new CPosition2(0, 10),
                    new Vector2(0, 0),
                    "Hammer",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 3f, false)
                )
            },

            {
                EBlockType.StoneHammer,
                new CGameObjectBlockData(
                    new CPosition2(0, 11),
                    new Vector2(0, 0),
                    "Hammer",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 3f, false)
                )
            },

            {
                EBlockType.DiaHammer,
                new CGameObjectBlockData(
                    new CPosition2(0, 12),
                    new Vector2(0, 0),
                    "Hammer",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 3f, false)
                )
            },

            {
                EBlockType.GoldHammer,
                new CGameObjectBlockData(
                    new CPosition2(0, 13),
                    new Vector2(0, 0),
                    "Hammer",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 3f, false)
                )
            },

            {
                EBlockType.IronPickAxe,
                new CGameObjectBlockData(
                    new CPosition2(6, 10),
                    new Vector2(0, 0),
                    "PickAxe",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 4f, false)
                )
            },

            {
                EBlockType.StonePickAxe,
                new CGameObjectBlockData(
                    new CPosition2(6, 11),
                    new Vector2(0, 0),
                    "PickAxe",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 4f, false)
                )
            },

            {
                EBlockType.DiaPickAxe,
                new CGameObjectBlockData(
                    new CPosition2(6, 12),
                    new Vector2(0, 0),
                    "PickAxe",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 4f, false)
                )
            },

            {
                EBlockType.GoldPickAxe,
                new CGameObjectBlockData(
                    new CPosition2(6, 13),
                    new Vector2(0, 0),
                    "PickAxe",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 4f, false)
                )
            },

            {
                EBlockType.IronShovel,
                new CGameObjectBlockData(
                    new CPosition2(4, 10),
                    new Vector2(0, 0),
                    "Shovel",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 3f, false)
                )
            },

            {
                EBlockType.StoneShovel,
                new CGameObjectBlockData(
                    new CPosition2(4, 11),
                    new Vector2(0, 0),
                    "Shovel",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 3f, false)
                )
            },

            {
                EBlockType.DiaShovel,
                new CGameObjectBlockData(
                    new CPosition2(4, 12),
                    new Vector2(0, 0),
                    "Shovel",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 3f, false)
                )
            },

            {
                EBlockType.GoldShovel,
                new CGameObjectBlockData(
                    new CPosition2(4, 13),
                    new Vector2(0, 0),
                    "Shovel",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 3f, false)
                )
            },

            {
                EBlockType.IronAxe,
                new CGameObjectBlockData(
                    new CPosition2(2, 10),
                    new Vector2(0, 0),
                    "Axe",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.StoneAxe,
                new CGameObjectBlockData(
                    new CPosition2(2, 11),
                    new Vector2(0, 0),
                    "Axe",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.DiaAxe,
                new CGameObjectBlockData(
                    new CPosition2(2, 12),
                    new Vector2(0, 0),
                    "Axe",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.GoldAxe,
                new CGameObjectBlockData(
                    new CPosition2(2, 13),
                    new Vector2(0, 0),
                    "Axe",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.IronBow,
                new CGameObjectBlockData(
                    new CPosition2(1, 10),
                    new Vector2(0, 0),
                    "Bow",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.StoneBow,
                new CGameObjectBlockData(
                    new CPosition2(1, 11),
                    new Vector2(0, 0),
                    "Bow",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.DiaBow,
                new CGameObjectBlockData(
                    new CPosition2(1, 12),
                    new Vector2(0, 0),
                    "Bow",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.GoldBow,
                new CGameObjectBlockData(
                    new CPosition2(1, 13),
                    new Vector2(0, 0),
                    "Bow",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.IronKnife,
                new CGameObjectBlockData(
                    new CPosition2(3, 10),
                    new Vector2(0, 0),
                    "Knife",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.StoneKnife,
                new CGameObjectBlockData(
                    new CPosition2(3, 11),
                    new Vector2(0, 0),
                    "Knife",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.DiaKnife,
                new CGameObjectBlockData(
                    new CPosition2(3, 12),
                    new Vector2(0, 0),
                    "Knife",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.GoldKnife,
                new CGameObjectBlockData(
                    new CPosition2(3, 13),
                    new Vector2(0, 0),
                    "Knife",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 2f, false)
                )
            },

            {
                EBlockType.IronSpear,
                new CGameObjectBlockData(
                    new CPosition2(5, 10),
                    new Vector2(0, 0),
                    "Spear",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 5f, false)
                )
            },

            {
                EBlockType.StoneSpear,
                new CGameObjectBlockData(
                    new CPosition2(5, 11),
                    new Vector2(0, 0),
                    "Spear",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 5f, false)
                )
            },

            {
                EBlockType.DiaSpear,
                new CGameObjectBlockData(
                    new CPosition2(5, 12),
                    new Vector2(0, 0),
                    "Spear",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 5f, false)
                )
            },

            {
                EBlockType.GoldSpear,
                new CGameObjectBlockData(
                    new CPosition2(5, 13),
                    new Vector2(0, 0),
                    "Spear",
                    new CBlockDataBase.SBlockInfo(10, true, true, false, true, false, 5f, false)
                )
            },

            {
                EBlockType.Wardrobe,
                new C4TexturesBlockData(new CPosition2(7, 1), new CPosition2(7, 1), new CPosition2(6, 1), new CPosition2(5, 1), new CPosition2(5, 1), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))
            },

            {
                EBlockType.WashingBasin,
                new C4TexturesBlockData(new CPosition2(9, 8), new CPosition2(9, 6), new CPosition2(9, 7), new CPosition2(8, 7), new CPosition2(13, 6), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))
            },

            {
                EBlockType.TimberedTable,
                new C4TexturesBlockData(new CPosition2(8, 2), new CPosition2(8, 2), new CPosition2(6, 2), new CPosition2(7, 2), new CPosition2(6, 2), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))
            },

            {
                EBlockType.BottomLeftPlanksOak,
                new C1DiagonalTexturesBlockData(new CPosition2(0, 7), new CPosition2(0, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))
            },

            {
                EBlockType.TopRightPlanksOak,
                new C1DiagonalTexturesBlockData(new CPosition2(2, 7), new CPosition2(2, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, false, 9f, false))
            },

            {
                EBlockType.BottomRightPlanksOak,
                new C1DiagonalTexturesBlockData(new CPosition2(3, 7), new CPosition2(3, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))
            },

            {
                EBlockType.TopLeftPlanksOak,
                new C1DiagonalTexturesBlockData(new CPosition2(4, 7), new CPosition2(4, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, false, 9f, false))
            },

            {
                EBlockType.BottomLeftPlanksSpruce,
                new C1DiagonalTexturesBlockData(new CPosition2(5, 7), new CPosition2(5, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, false, 9f, false))
            },

            {
                EBlockType.TopRightCrudeIron,
                new C1DiagonalTexturesBlockData(new CPosition2(4, 9), new CPosition2(4, 9), new CBlockDataBase.SBlockInfo(1, false, true, true, true, false, 9f, false))
            },

            {
                EBlockType.BottomRightCrudeIron,
                new C1DiagonalTexturesBlockData(new CPosition2(5, 9), new CPosition2(5, 9), new CBlockDataBase.SBlockInfo(1, false, true, true, true, false, 9f, false))
            },

            {
                EBlockType.TopLeftPlanksSpruce,
                new C1DiagonalTexturesBlockData(new CPosition2(2, 15), new CPosition2(2, 15), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))
            },

            {
                EBlockType.BottomLeftPlanksBirch,
                new C1DiagonalTexturesBlockData(new CPosition2(3, 15), new CPosition2(3, 15), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))
            },

            // kinds the generators place, world code tests or the player configs hand out
            {EBlockType.Grass, new C1TextureBlockData(new CPosition2(0, 3), new CPosition2(0, 3), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Ground, new C1TextureBlockData(new CPosition2(0, 3), new CPosition2(0, 3), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.SnowGround, new C1TextureBlockData(new CPosition2(14, 5), new CPosition2(14, 10), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},
            {EBlockType.WasteLand, new C1TextureBlockData(new CPosition2(1, 5), new CPosition2(1, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Rock, new C1TextureBlockData(new CPosition2(1, 0), new CPosition2(1, 0), new CBlockDataBase.SBlockInfo(6, true, true, false, false, false, 9f, false))},
            {EBlockType.Stones, new C1TextureBlockData(new CPosition2(0, 5), new CPosition2(0, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Rock2, new C1TextureBlockData(new CPosition2(6, 7), new CPosition2(7, 9), new CBlockDataBase.SBlockInfo(32767, true, true, false, false, false, 9f, false))},
            {EBlockType.SandStones, new C1TextureBlockData(new CPosition2(8, 5), new CPosition2(7, 10), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},
            {EBlockType.DesertStones, new C1TextureBlockData(new CPosition2(11, 5), new CPosition2(11, 10), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.Atom, new C1TextureBlockData(new CPosition2(4, 2), new CPosition2(4, 2), new CBlockDataBase.SBlockInfo(40, true, true, false, false, false, 9f, false))},
            {EBlockType.Void, new C1TextureBlockData(new CPosition2(5, 6), new CPosition2(12, 3), new CBlockDataBase.SBlockInfo(20, false, true, true, false, false, 3f, true))},
            {EBlockType.Oak, new C1TextureBlockData(new CPosition2(8, 1), new CPosition2(7, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.BigOak, new C1TextureBlockData(new CPosition2(8, 1), new CPosition2(7, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.Birch, new C1TextureBlockData(new CPosition2(8, 1), new CPosition2(7, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.TreeJungle, new C1TextureBlockData(new CPosition2(8, 1), new CPosition2(7, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.Spruce, new C1TextureBlockData(new CPosition2(8, 1), new CPosition2(7, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.Wood, new C1TextureBlockData(new CPosition2(8, 1), new CPosition2(7, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.Leafs1, new C1TextureBlockData(new CPosition2(2, 1), new CPosition2(2, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, true, false, 9f, false))},
            {EBlockType.Leafs2, new C1TextureBlockData(new CPosition2(2, 1), new CPosition2(2, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, true, false, 9f, false))},
            {EBlockType.Leafs3, new C1TextureBlockData(new CPosition2(2, 1), new CPosition2(2, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, true, false, 9f, false))},
            {EBlockType.SnowLeaf, new C1TextureBlockData(new CPosition2(2, 1), new CPosition2(2, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, true, false, 9f, false))},
            {EBlockType.SnowLeaf2, new C1TextureBlockData(new CPosition2(2, 1), new CPosition2(2, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, true, false, 9f, false))},
            {EBlockType.Cactus, new C1TextureBlockData(new CPosition2(2, 1), new CPosition2(2, 1), new CBlockDataBase.SBlockInfo(10, true, true, false, false, false, 9f, false))},
            {EBlockType.Iron, new C1TextureBlockData(new CPosition2(3, 3), new CPosition2(3, 3), new CBlockDataBase.SBlockInfo(100, true, true, false, false, false, 9f, false))},
            {EBlockType.Gold, new C1TextureBlockData(new CPosition2(5, 0), new CPosition2(4, 0), new CBlockDataBase.SBlockInfo(100, true, true, false, false, false, 9f, false))},
            {EBlockType.Ruby, new C1TextureBlockData(new CPosition2(2, 2), new CPosition2(2, 2), new CBlockDataBase.SBlockInfo(100, true, true, false, false, false, 9f, false))},
            {EBlockType.Chest, new C1TextureBlockData(new CPosition2(3, 1), new CPosition2(3, 1), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.PlankBigOak, new C1TextureBlockData(new CPosition2(3, 1), new CPosition2(3, 1), new CBlockDataBase.SBlockInfo(1, true, true, false, false, false, 9f, false))},
            {EBlockType.GreyBrick, new C1TextureBlockData(new CPosition2(2, 5), new CPosition2(2, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.RedBrick, new C1TextureBlockData(new CPosition2(3, 5), new CPosition2(3, 5), new CBlockDataBase.SBlockInfo(20, true, true, false, false, false, 9f, false))},
            {EBlockType.Plant1, new C1DiagonalTexturesBlockData(new CPosition2(0, 7), new CPosition2(0, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.Mushroom1, new C1DiagonalTexturesBlockData(new CPosition2(2, 7), new CPosition2(2, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.Mushroom2, new C1DiagonalTexturesBlockData(new CPosition2(3, 7), new CPosition2(3, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.Bush1, new C1DiagonalTexturesBlockData(new CPosition2(4, 7), new CPosition2(4, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.Bush2, new C1DiagonalTexturesBlockData(new CPosition2(5, 7), new CPosition2(5, 7), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.DeadBush, new C1DiagonalTexturesBlockData(new CPosition2(4, 9), new CPosition2(4, 9), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.SaplingOak, new C1DiagonalTexturesBlockData(new CPosition2(5, 9), new CPosition2(5, 9), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.WheatStage4, new C1DiagonalTexturesBlockData(new CPosition2(2, 15), new CPosition2(2, 15), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.WheatStage6, new C1DiagonalTexturesBlockData(new CPosition2(3, 15), new CPosition2(3, 15), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},
            {EBlockType.WheatStage7, new C1DiagonalTexturesBlockData(new CPosition2(3, 15), new CPosition2(3, 15), new CBlockDataBase.SBlockInfo(1, false, true, true, true, true, 9f, false))},

            // items that smelting and crafting make or use (their atlas tiles are unknown: GasMask's stand in)
            {EBlockType.Heart, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.HalfHeart, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.Steel, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.LittleRock, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.StoneArrow, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.IronArrow, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.GoldArrow, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.DiaArrow, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.HIDE, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.ITEM_EMPTY_BOWL, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.CraftItem)},
            {EBlockType.ITEM_MEAT_RAW, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.Food)},
            {EBlockType.ITEM_MUSHROOM_SOUP, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.Food)},
            {EBlockType.ITEM_MEAT_COOKED, new C1BillboardBlockData(new CPosition2(14, 8), new CPosition2(14, 5), 0, 3, EBlockCategory.Food)},

            {EBlockType.Placeholder, new CEmptyBlockData()}
        };

        /// <summary>
        /// Integer per type, read only by GetFoodData. Unlisted types read as 0, the same as
        /// StoneHelmet's explicit 0, so an entry of 0 has no effect on the result. Values may be
        /// negative: BottomRightCrudeIron is -1. GetFoodData does not check the category, so keys
        /// here need not be Food in categories: StoneChestplate is CraftItem there and
        /// TopRightCrudeIron is Normal, and both still return their numbers.
        /// </summary>
        private static readonly Dictionary<EBlockType, int> foodData = new Dictionary<EBlockType, int>(new EBlockTypeComparer()) {
            {EBlockType.GasMask, 5},
            {EBlockType.BottomRightCrudeIron, -1},
            {EBlockType.TopRightCrudeIron, 1},
            {EBlockType.StoneHelmet, 0},
            {EBlockType.StoneChestplate, 10},
            {EBlockType.HelmetDiaBase, 25},
            {EBlockType.HelmetDiaHead, 2},
            {EBlockType.HelmetGoldBase, 10},
            {EBlockType.HelmetGoldHead, 15}
        };

        /// <summary>
        /// Category per type, read by GetBlockCategory, GetItemsByCategory and GetAllItems, so this
        /// table alone decides what those three return. The EBlockCategory passed to the
        /// C1BillboardBlockData constructors in blocks is a separate value: GasMask is CraftItem
        /// there and Food here. Air and Placeholder have no entry, so they appear in neither
        /// listing. Like the other tables, it is built with EBlockTypeComparer, so key equality and
        /// hashing come from that comparer rather than the default one.
        /// </summary>
        private static readonly Dictionary<EBlockType, EBlockCategory> categories = new Dictionary<EBlockType, EBlockCategory>(new EBlockTypeComparer()) {
            {EBlockType.Dirt, EBlockCategory.Normal},
            {EBlockType.Coal, EBlockCategory.Normal},
            {EBlockType.OreCoal, EBlockCategory.Normal},
            {EBlockType.Stone, EBlockCategory.Normal},
            {EBlockType.Limestone, EBlockCategory.Normal},
            {EBlockType.LimestoneBrick, EBlockCategory.Normal},
            {EBlockType.Sand, EBlockCategory.Normal},
            {EBlockType.Granite, EBlockCategory.Normal},
            {EBlockType.Diorite, EBlockCategory.Normal},
            {EBlockType.DioriteBrick, EBlockCategory.Normal},
            {EBlockType.Snow, EBlockCategory.Normal},
            {EBlockType.Basalt, EBlockCategory.Normal},
            {EBlockType.Clay, EBlockCategory.Normal},
            {EBlockType.ConcreteStone, EBlockCategory.Normal},
            {EBlockType.UpSlabDirt, EBlockCategory.Normal},
            {EBlockType.UpSlabCoal, EBlockCategory.Normal},
            {EBlockType.UpSlabOreCoal, EBlockCategory.Normal},
            {EBlockType.UpSlabDirtBrick, EBlockCategory.Normal},
            {EBlockType.UpStairsDirtBrick, EBlockCategory.Normal},
            {EBlockType.UpStairsDirt, EBlockCategory.Normal},
            {EBlockType.UpStairsCoal, EBlockCategory.Normal},
            {EBlockType.UpStairsOreCoal, EBlockCategory.Normal},
            {EBlockType.UpStairsCobblestoneBrick, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopDirt, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopPlanksSpruce, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopCharcoal, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopClay, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopCobblestone, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopCobblestoneBrick, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopClayBrick, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopIronBrick, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopGoldBrick, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopDiamondBrick, EBlockCategory.Normal},
            {EBlockType.LiquidWater, EBlockCategory.Normal},
            {EBlockType.LiquidLava, EBlockCategory.Normal},
            {EBlockType.FlatSnow, EBlockCategory.Normal},
            {EBlockType.Glass, EBlockCategory.Normal},
            {EBlockType.Log, EBlockCategory.Normal},
            {EBlockType.LeavesOak, EBlockCategory.Normal},
            {EBlockType.PlanksOak, EBlockCategory.Normal},
            {EBlockType.PlanksSpruce, EBlockCategory.Normal},
            {EBlockType.PlanksBirch, EBlockCategory.Normal},
            {EBlockType.Workbench, EBlockCategory.Normal},
            {EBlockType.TopLeftPlanksSpruce, EBlockCategory.Normal},
            {EBlockType.BottomLeftPlanksBirch, EBlockCategory.Normal},
            {EBlockType.Furnace, EBlockCategory.Normal},
            {EBlockType.Sign, EBlockCategory.Normal},
            {EBlockType.Salmon, EBlockCategory.Normal},
            {EBlockType.Cod, EBlockCategory.Normal},
            {EBlockType.TropicalCod, EBlockCategory.Normal},
            {EBlockType.CrudeIron, EBlockCategory.Normal},
            {EBlockType.Snow2, EBlockCategory.Normal},
            {EBlockType.OreIron, EBlockCategory.Normal},
            {EBlockType.IronBrick, EBlockCategory.Normal},
            {EBlockType.Diamond, EBlockCategory.Normal},
            {EBlockType.OreDiamond, EBlockCategory.Normal},
            {EBlockType.DiamondBrick, EBlockCategory.Normal},
            {EBlockType.GoldBrick, EBlockCategory.Normal},
            {EBlockType.CrossedPlanksOakSticks, EBlockCategory.Normal},
            {EBlockType.Information, EBlockCategory.Normal},
            {EBlockType.Beehive, EBlockCategory.Normal},
            {EBlockType.Cobblestone, EBlockCategory.Normal},
            {EBlockType.Gravel, EBlockCategory.Normal},
            {EBlockType.CobblestoneBrick, EBlockCategory.Normal},
            {EBlockType.ClayBrick, EBlockCategory.Normal},
            {EBlockType.Marble, EBlockCategory.Normal},
            {EBlockType.BedWood, EBlockCategory.Normal},
            {EBlockType.DoorWood, EBlockCategory.Normal},
            {EBlockType.DoorIron, EBlockCategory.Normal},
            {EBlockType.DoorGold, EBlockCategory.Normal},
            {EBlockType.DoorDia, EBlockCategory.Normal},
            {EBlockType.FenceWood, EBlockCategory.Normal},
            {EBlockType.GoldSpikes, EBlockCategory.Normal},
            {EBlockType.DiaSpikes, EBlockCategory.Normal},
            {EBlockType.IronSpikes, EBlockCategory.Normal},
            {EBlockType.WoodSpikes, EBlockCategory.Normal},
            {EBlockType.Torch, EBlockCategory.Normal},
            {EBlockType.Wardrobe, EBlockCategory.Normal},
            {EBlockType.WashingBasin, EBlockCategory.Normal},
            {EBlockType.TimberedTable, EBlockCategory.Normal},
            {EBlockType.Charcoal, EBlockCategory.Normal},
            {EBlockType.UpStairsCharcoal, EBlockCategory.Normal},
            {EBlockType.BottomLeftPlanksOak, EBlockCategory.Normal},
            {EBlockType.TopRightPlanksOak, EBlockCategory.Normal},
            {EBlockType.BottomRightPlanksOak, EBlockCategory.Normal},
            {EBlockType.TopLeftPlanksOak, EBlockCategory.Normal},
            {EBlockType.BottomLeftPlanksSpruce, EBlockCategory.Normal},
            {EBlockType.TopRightCrudeIron, EBlockCategory.Normal},
            {EBlockType.BottomRightCrudeIron, EBlockCategory.Normal},
            {EBlockType.Bedrock, EBlockCategory.Normal},
            {EBlockType.UpSlabCharcoal, EBlockCategory.Normal},
            {EBlockType.UpObliqueTopCharcoalBrick, EBlockCategory.Normal},
            {EBlockType.CraftTable, EBlockCategory.Normal},
            {EBlockType.DirtBrick, EBlockCategory.Normal},
            {EBlockType.Grass, EBlockCategory.Normal},
            {EBlockType.Ground, EBlockCategory.Normal},
            {EBlockType.SnowGround, EBlockCategory.Normal},
            {EBlockType.WasteLand, EBlockCategory.Normal},
            {EBlockType.Rock, EBlockCategory.Normal},
            {EBlockType.Stones, EBlockCategory.Normal},
            {EBlockType.Rock2, EBlockCategory.Normal},
            {EBlockType.SandStones, EBlockCategory.Normal},
            {EBlockType.DesertStones, EBlockCategory.Normal},
            {EBlockType.Atom, EBlockCategory.Normal},
            {EBlockType.Void, EBlockCategory.Normal},
            {EBlockType.Oak, EBlockCategory.Normal},
            {EBlockType.BigOak, EBlockCategory.Normal},
            {EBlockType.Birch, EBlockCategory.Normal},
            {EBlockType.TreeJungle, EBlockCategory.Normal},
            {EBlockType.Spruce, EBlockCategory.Normal},
            {EBlockType.Wood, EBlockCategory.Normal},
            {EBlockType.Leafs1, EBlockCategory.Normal},
            {EBlockType.Leafs2, EBlockCategory.Normal},
            {EBlockType.Leafs3, EBlockCategory.Normal},
            {EBlockType.SnowLeaf, EBlockCategory.Normal},
            {EBlockType.SnowLeaf2, EBlockCategory.Normal},
            {EBlockType.Cactus, EBlockCategory.Normal},
            {EBlockType.Iron, EBlockCategory.Normal},
            {EBlockType.Gold, EBlockCategory.Normal},
            {EBlockType.Ruby, EBlockCategory.Normal},
            {EBlockType.Chest, EBlockCategory.Normal},
            {EBlockType.PlankBigOak, EBlockCategory.Normal},
            {EBlockType.GreyBrick, EBlockCategory.Normal},
            {EBlockType.RedBrick, EBlockCategory.Normal},
            {EBlockType.Plant1, EBlockCategory.Normal},
            {EBlockType.Mushroom1, EBlockCategory.Normal},
            {EBlockType.Mushroom2, EBlockCategory.Normal},
            {EBlockType.Bush1, EBlockCategory.Normal},
            {EBlockType.Bush2, EBlockCategory.Normal},
            {EBlockType.DeadBush, EBlockCategory.Normal},
            {EBlockType.SaplingOak, EBlockCategory.Normal},
            {EBlockType.WheatStage4, EBlockCategory.Normal},
            {EBlockType.WheatStage6, EBlockCategory.Normal},
            {EBlockType.WheatStage7, EBlockCategory.Normal},
            {EBlockType.StoneHammer, EBlockCategory.Equipment},
            {EBlockType.StonePickAxe, EBlockCategory.Equipment},
            {EBlockType.StoneShovel, EBlockCategory.Equipment},
            {EBlockType.StoneAxe, EBlockCategory.Equipment},
            {EBlockType.StoneBow, EBlockCategory.Equipment},
            {EBlockType.StoneKnife, EBlockCategory.Equipment},
            {EBlockType.StoneSpear, EBlockCategory.Equipment},
            {EBlockType.DiaHammer, EBlockCategory.Equipment},
            {EBlockType.DiaPickAxe, EBlockCategory.Equipment},
            {EBlockType.DiaShovel, EBlockCategory.Equipment},
            {EBlockType.DiaAxe, EBlockCategory.Equipment},
            {EBlockType.DiaBow, EBlockCategory.Equipment},
            {EBlockType.DiaKnife, EBlockCategory.Equipment},
            {EBlockType.DiaSpear, EBlockCategory.Equipment},
            {EBlockType.GoldHammer, EBlockCategory.Equipment},
            {EBlockType.GoldPickAxe, EBlockCategory.Equipment},
            {EBlockType.GoldShovel, EBlockCategory.Equipment},
            {EBlockType.GoldAxe, EBlockCategory.Equipment},
            {EBlockType.GoldBow, EBlockCategory.Equipment},
            {EBlockType.GoldKnife, EBlockCategory.Equipment},
            {EBlockType.GoldSpear, EBlockCategory.Equipment},
            {EBlockType.IronHammer, EBlockCategory.Equipment},
            {EBlockType.IronPickAxe, EBlockCategory.Equipment},
            {EBlockType.IronShovel, EBlockCategory.Equipment},
            {EBlockType.IronAxe, EBlockCategory.Equipment},
            {EBlockType.IronBow, EBlockCategory.Equipment},
            {EBlockType.IronKnife, EBlockCategory.Equipment},
            {EBlockType.IronSpear, EBlockCategory.Equipment},
            {EBlockType.GasMask, EBlockCategory.Food},
            {EBlockType.HelmetDiaBase, EBlockCategory.Food},
            {EBlockType.HelmetDiaHead, EBlockCategory.Food},
            {EBlockType.HelmetGoldBase, EBlockCategory.Food},
            {EBlockType.HelmetGoldHead, EBlockCategory.Food},
            {EBlockType.Sunglasses, EBlockCategory.Armor},
            {EBlockType.StoneHelmetBottom, EBlockCategory.Armor},
            {EBlockType.StoneChestplateBottom, EBlockCategory.Armor},
            {EBlockType.StoneLeggingsBottom, EBlockCategory.Armor},
            {EBlockType.StoneBootsBottom, EBlockCategory.Armor},
            {EBlockType.StoneHelmetTop, EBlockCategory.Armor},
            {EBlockType.StoneChestplateTop, EBlockCategory.Armor},
            {EBlockType.StoneLeggingsTop, EBlockCategory.Armor},
            {EBlockType.StoneBootsTop, EBlockCategory.Armor},
            {EBlockType.StoneHelmetEars, EBlockCategory.Armor},
            {EBlockType.StoneChestplateSleeves, EBlockCategory.Armor},
            {EBlockType.StoneLeggingsUpperHalf, EBlockCategory.Armor},
            {EBlockType.StoneBootsTube, EBlockCategory.Armor},
            {EBlockType.StoneHelmetMouth, EBlockCategory.Armor},
            {EBlockType.StoneChestplateSleevesEnd, EBlockCategory.Armor},
            {EBlockType.StoneLeggingsThreads, EBlockCategory.Armor},
            {EBlockType.StoneBootsHigherHalf, EBlockCategory.Armor},
            {EBlockType.StoneHelmet, EBlockCategory.CraftItem},
            {EBlockType.StoneChestplate, EBlockCategory.CraftItem},
            {EBlockType.StoneLeggings, EBlockCategory.CraftItem},
            {EBlockType.StoneBoots, EBlockCategory.CraftItem},
            {EBlockType.IronHelmet, EBlockCategory.CraftItem},
            {EBlockType.GoldHelmet, EBlockCategory.CraftItem},
            {EBlockType.DiaHelmet, EBlockCategory.CraftItem},
            {EBlockType.IronChestplate, EBlockCategory.CraftItem},
            {EBlockType.GoldChestplate, EBlockCategory.CraftItem},
            {EBlockType.DiaChestplate, EBlockCategory.CraftItem},
            {EBlockType.IronLeggings, EBlockCategory.CraftItem},
            {EBlockType.Heart, EBlockCategory.CraftItem},
            {EBlockType.HalfHeart, EBlockCategory.CraftItem},
            {EBlockType.Steel, EBlockCategory.CraftItem},
            {EBlockType.LittleRock, EBlockCategory.CraftItem},
            {EBlockType.StoneArrow, EBlockCategory.CraftItem},
            {EBlockType.IronArrow, EBlockCategory.CraftItem},
            {EBlockType.GoldArrow, EBlockCategory.CraftItem},
            {EBlockType.DiaArrow, EBlockCategory.CraftItem},
            {EBlockType.HIDE, EBlockCategory.CraftItem},
            {EBlockType.ITEM_EMPTY_BOWL, EBlockCategory.CraftItem},
            {EBlockType.ITEM_MEAT_RAW, EBlockCategory.Food},
            {EBlockType.ITEM_MUSHROOM_SOUP, EBlockCategory.Food},
            {EBlockType.ITEM_MEAT_COOKED, EBlockCategory.Food}
        };

        /// <summary>
        /// Damage type per block type, read only by GetDamageType, which uses four values:
        /// BurningEnemy, FrozenEnemy, DamageEnemy and BlockedEnemy. The groups are independent of
        /// the shape class in blocks: for example, Stone is BurningEnemy and Cobblestone
        /// FrozenEnemy. Tools and billboard items have no entry here, so GetDamageType logs an
        /// error for them and returns default(EDamageType). A new type given to blocks needs a line
        /// here too, or the same happens for it.
        /// </summary>
        private static readonly Dictionary<EBlockType, EDamageType> damageTypes = new Dictionary<EBlockType, EDamageType>(new EBlockTypeComparer()) {
			// casti s napalem
			{EBlockType.Log, EDamageType.BurningEnemy},
			{EBlockType.LeavesOak, EDamageType.BurningEnemy},
			{EBlockType.PlanksOak, EDamageType.BurningEnemy},
			{EBlockType.PlanksSpruce, EDamageType.BurningEnemy },
			{EBlockType.PlanksBirch, EDamageType.BurningEnemy },
			{EBlockType.Stone, EDamageType.BurningEnemy},
			{EBlockType.Workbench, EDamageType.BurningEnemy},
			{EBlockType.TopLeftPlanksSpruce, EDamageType.BurningEnemy},
			{EBlockType.BottomLeftPlanksBirch, EDamageType.BurningEnemy},
			{EBlockType.BottomLeftPlanksOak, EDamageType.BurningEnemy},
			{EBlockType.TopRightPlanksOak, EDamageType.BurningEnemy},
			{EBlockType.BottomRightPlanksOak, EDamageType.BurningEnemy},
			{EBlockType.TopLeftPlanksOak, EDamageType.BurningEnemy},
			{EBlockType.BottomLeftPlanksSpruce, EDamageType.BurningEnemy},
			{EBlockType.TopRightCrudeIron, EDamageType.BurningEnemy},
			{EBlockType.BottomRightCrudeIron, EDamageType.BurningEnemy},
			{EBlockType.GoldBrick, EDamageType.BurningEnemy},
			{EBlockType.Information, EDamageType.BurningEnemy},
			{EBlockType.Beehive, EDamageType.BurningEnemy},
			{EBlockType.LiquidLava, EDamageType.BurningEnemy},
			{EBlockType.Limestone, EDamageType.BurningEnemy},
			{EBlockType.LimestoneBrick, EDamageType.BurningEnemy},
			{EBlockType.Sand, EDamageType.BurningEnemy},
			{EBlockType.Snow, EDamageType.BurningEnemy},
			{EBlockType.Glass, EDamageType.BurningEnemy},
			{EBlockType.CraftTable, EDamageType.BurningEnemy},
			{EBlockType.DirtBrick, EDamageType.BurningEnemy},
			{EBlockType.Rock, EDamageType.BurningEnemy},
			{EBlockType.SandStones, EDamageType.BurningEnemy},
			{EBlockType.SnowGround, EDamageType.BurningEnemy},
			{EBlockType.Void, EDamageType.BurningEnemy},
			{EBlockType.Oak, EDamageType.BurningEnemy},
			{EBlockType.BigOak, EDamageType.BurningEnemy},
			{EBlockType.Birch, EDamageType.BurningEnemy},
			{EBlockType.TreeJungle, EDamageType.BurningEnemy},
			{EBlockType.Spruce, EDamageType.BurningEnemy},
			{EBlockType.Wood, EDamageType.BurningEnemy},
			{EBlockType.Leafs1, EDamageType.BurningEnemy},
			{EBlockType.Leafs2, EDamageType.BurningEnemy},
			{EBlockType.Leafs3, EDamageType.BurningEnemy},
			{EBlockType.SnowLeaf, EDamageType.BurningEnemy},
			{EBlockType.SnowLeaf2, EDamageType.BurningEnemy},
			{EBlockType.Cactus, EDamageType.BurningEnemy},
			{EBlockType.PlankBigOak, EDamageType.BurningEnemy},
			{EBlockType.Plant1, EDamageType.BurningEnemy},
			{EBlockType.Mushroom1, EDamageType.BurningEnemy},
			{EBlockType.Mushroom2, EDamageType.BurningEnemy},
			{EBlockType.Bush1, EDamageType.BurningEnemy},
			{EBlockType.Bush2, EDamageType.BurningEnemy},
			{EBlockType.DeadBush, EDamageType.BurningEnemy},
			{EBlockType.SaplingOak, EDamageType.BurningEnemy},
			{EBlockType.WheatStage4, EDamageType.BurningEnemy},
			{EBlockType.WheatStage6, EDamageType.BurningEnemy},
			{EBlockType.WheatStage7, EDamageType.BurningEnemy},

			// casti s ledem
			{EBlockType.UpStairsDirtBrick, EDamageType.FrozenEnemy},
			{EBlockType.Furnace, EDamageType.FrozenEnemy},
			{EBlockType.Sign, EDamageType.FrozenEnemy},
			{EBlockType.Salmon, EDamageType.FrozenEnemy},
			{EBlockType.Cod, EDamageType.FrozenEnemy},
			{EBlockType.TropicalCod, EDamageType.FrozenEnemy},
			{EBlockType.Cobblestone, EDamageType.FrozenEnemy},
			{EBlockType.Gravel, EDamageType.FrozenEnemy},
			{EBlockType.CobblestoneBrick, EDamageType.FrozenEnemy},
			{EBlockType.ClayBrick, EDamageType.FrozenEnemy},
			{EBlockType.Marble, EDamageType.FrozenEnemy},
			{EBlockType.CrossedPlanksOakSticks, EDamageType.FrozenEnemy},
			{EBlockType.UpSlabDirtBrick, EDamageType.FrozenEnemy},
			{EBlockType.UpStairsCobblestoneBrick, EDamageType.FrozenEnemy},
			{EBlockType.FlatSnow, EDamageType.FrozenEnemy},
			{EBlockType.Charcoal, EDamageType.FrozenEnemy},
			{EBlockType.Clay, EDamageType.FrozenEnemy},
			{EBlockType.UpObliqueTopCharcoal, EDamageType.FrozenEnemy},
			{EBlockType.UpObliqueTopClay, EDamageType.FrozenEnemy},
			{EBlockType.UpObliqueTopCobblestone, EDamageType.FrozenEnemy},
			{EBlockType.UpObliqueTopCobblestoneBrick, EDamageType.FrozenEnemy},
			{EBlockType.UpObliqueTopClayBrick, EDamageType.FrozenEnemy},
			{EBlockType.BedWood, EDamageType.FrozenEnemy},
			{EBlockType.DoorWood, EDamageType.FrozenEnemy},
			{EBlockType.DoorIron, EDamageType.FrozenEnemy},
			{EBlockType.DoorGold, EDamageType.FrozenEnemy},
			{EBlockType.DoorDia, EDamageType.FrozenEnemy},
			{EBlockType.FenceWood, EDamageType.FrozenEnemy},
			{EBlockType.GoldSpikes, EDamageType.FrozenEnemy},
			{EBlockType.Wardrobe, EDamageType.FrozenEnemy},
			{EBlockType.WashingBasin, EDamageType.FrozenEnemy},
			{EBlockType.Torch, EDamageType.FrozenEnemy},
			{EBlockType.UpSlabCharcoal, EDamageType.FrozenEnemy},
			{EBlockType.UpObliqueTopCharcoalBrick, EDamageType.FrozenEnemy},
			{EBlockType.UpStairsCharcoal, EDamageType.FrozenEnemy},
			{EBlockType.Stones, EDamageType.FrozenEnemy},
			{EBlockType.WasteLand, EDamageType.FrozenEnemy},
			{EBlockType.Chest, EDamageType.FrozenEnemy},
			{EBlockType.GreyBrick, EDamageType.FrozenEnemy},
			{EBlockType.RedBrick, EDamageType.FrozenEnemy},

			{EBlockType.Dirt, EDamageType.DamageEnemy},
			{EBlockType.Coal, EDamageType.DamageEnemy},
			{EBlockType.OreCoal, EDamageType.DamageEnemy},
			{EBlockType.UpSlabDirt, EDamageType.DamageEnemy},
			{EBlockType.UpSlabCoal, EDamageType.DamageEnemy},
			{EBlockType.UpSlabOreCoal, EDamageType.DamageEnemy},
			{EBlockType.UpStairsDirt, EDamageType.DamageEnemy},
			{EBlockType.UpStairsCoal, EDamageType.DamageEnemy},
			{EBlockType.UpStairsOreCoal, EDamageType.DamageEnemy},
			{EBlockType.CrudeIron, EDamageType.DamageEnemy},
			{EBlockType.Snow2, EDamageType.DamageEnemy},
			{EBlockType.OreIron, EDamageType.DamageEnemy},
			{EBlockType.IronBrick, EDamageType.DamageEnemy},
			{EBlockType.Diamond, EDamageType.DamageEnemy},
			{EBlockType.OreDiamond, EDamageType.DamageEnemy},
			{EBlockType.DiamondBrick, EDamageType.DamageEnemy},
			{EBlockType.LiquidWater, EDamageType.DamageEnemy},
			{EBlockType.TimberedTable, EDamageType.DamageEnemy},
			{EBlockType.UpObliqueTopDirt, EDamageType.DamageEnemy},
			{EBlockType.UpObliqueTopPlanksSpruce, EDamageType.DamageEnemy},
			{EBlockType.UpObliqueTopIronBrick, EDamageType.DamageEnemy},
			{EBlockType.UpObliqueTopGoldBrick, EDamageType.DamageEnemy},
			{EBlockType.UpObliqueTopDiamondBrick, EDamageType.DamageEnemy},
			{EBlockType.Granite, EDamageType.DamageEnemy},
			{EBlockType.Diorite, EDamageType.DamageEnemy},
			{EBlockType.DioriteBrick, EDamageType.DamageEnemy},
			{EBlockType.Basalt, EDamageType.DamageEnemy},
			{EBlockType.ConcreteStone, EDamageType.DamageEnemy},
			{EBlockType.DiaSpikes, EDamageType.DamageEnemy},
			{EBlockType.IronSpikes, EDamageType.DamageEnemy},
			{EBlockType.WoodSpikes, EDamageType.DamageEnemy},
			{EBlockType.Grass, EDamageType.DamageEnemy},
			{EBlockType.Ground, EDamageType.DamageEnemy},
			{EBlockType.DesertStones, EDamageType.DamageEnemy},
			{EBlockType.Atom, EDamageType.DamageEnemy},
			{EBlockType.Iron, EDamageType.DamageEnemy},
			{EBlockType.Gold, EDamageType.DamageEnemy},
			{EBlockType.Ruby, EDamageType.DamageEnemy},

			// obcantilny blok
			{EBlockType.Rock2, EDamageType.BlockedEnemy},
			{ EBlockType.Bedrock, EDamageType.BlockedEnemy}
        };

        /// <summary>
        /// Set of the types whose data object is a CGameObjectBlockData or derives from it. Init is
        /// the only code that fills it and HasBlockGameobjectModel the only code that reads it, so
        /// it stays empty until Init runs. Checking membership costs one hash lookup, with no
        /// dictionary fetch and type test on each query.
        /// </summary>
        private static readonly HashSet<EBlockType> gameObjectTypesCache = new HashSet<EBlockType>(new EBlockTypeComparer());

        /// <summary>
        /// Finishes setting up every data object in blocks. It must run before
        /// HasBlockGameobjectModel can return true, and before any code relies on a data object
        /// holding its own key. A second call repeats SetType with the same keys, reads the getters
        /// again and re-adds to a HashSet, which ignores duplicates, so the set comes out the same.
        /// </summary>
        public static void Init() {
            // The loop takes entries in the dictionary's enumeration order. Each step touches only
            // its own entry and the shared set, so that order does not change the result.
            foreach (var pair in blocks) {
                var blockData = pair.Value;

                // Gives the shared data object the key it is stored under. An object returned
                // later by GetBlockData therefore carries its type without the caller passing it
                // along.
                blockData.SetType(pair.Key);

                // The sprite and texture are read and their instance IDs taken only so that any
                // work these getters do happens here during Init, not on the first lookup in play.
                // The results are discarded on purpose; a null one (Placeholder's sprite, or a
                // failed load the getter logged) is skipped.
                var sprite = blockData.sprite;
                if (sprite != null) {
                    sprite.GetInstanceID();
                }
                var texture = blockData.texture;
                if (texture != null) {
                    texture.GetInstanceID();
                }

                // The is test also matches subclasses, so any data class derived from
                // CGameObjectBlockData goes into the set. Whether FenceWood counts depends on
                // CGameObjectFenceData's base class, which this loop does not decide.
                if (blockData is CGameObjectBlockData) {
                    gameObjectTypesCache.Add(pair.Key);
                }
            }
        }

        /// <summary>
        /// Forwards ClearCache to each data object in blocks and does nothing else.
        /// gameObjectTypesCache and GetBlockData's remembered entry are left as they are. The
        /// remembered entry points at the same object that was just cleared, so it stays valid. The
        /// set depends only on which classes the entries use, which ClearCache does not change. The
        /// early sprite and texture reads that Init performs are not repeated here.
        /// </summary>
        public static void ClearCache() {
            foreach (var pair in blocks) {
                pair.Value.ClearCache();
            }
        }

        /// <summary>
        /// Answers from the set built by Init. It returns false for every type before Init has run,
        /// and afterwards for types missing from blocks, including Air, and for types with any
        /// other data class. Example: after Init, BedWood and Torch give true, Dirt and Sunglasses
        /// give false.
        /// </summary>
        public static bool HasBlockGameobjectModel(EBlockType pType) {
            return gameObjectTypesCache.Contains(pType);
        }

        /// <summary>
        /// True for exactly four types, which are also the four entries in blocks built with the
        /// "Spikes" name. Nothing here reads that table, so a fifth spike type needs a case added
        /// here as well as its entry in blocks. Every other type falls to default and gives false,
        /// Air included.
        /// </summary>
        public static bool IsBlockSpikes(EBlockType pType) {
            switch (pType) {
                case EBlockType.GoldSpikes:
                case EBlockType.DiaSpikes:
                case EBlockType.WoodSpikes:
                case EBlockType.IronSpikes:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for the four door types. In blocks these are the entries built with the "Door"
        /// name and the offsets (0,0,0) and (0,1,0). BedWood also lists two offsets, (0,0,0) and
        /// (0,0,1), but falls to default here and gives false. The switch is fixed, so a new door
        /// type needs a case here as well as its entry in blocks.
        /// </summary>
        public static bool IsBlockDoor(EBlockType pType) {
            switch (pType) {
                case EBlockType.DoorIron:
                case EBlockType.DoorWood:
                case EBlockType.DoorGold:
                case EBlockType.DoorDia: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Decides by category, not by data class: Food, CraftItem and Armor give true; Normal,
        /// Equipment, None and any other value give false. A type whose billboard constructor names
        /// one category and whose categories entry names another is judged by whichever category
        /// the caller passes in. Example: for GasMask, GetBlockCategory returns Food, and passing
        /// that gives true. For StoneAxe it returns Equipment, and passing that gives false.
        /// </summary>
        public static bool IsBlockBillboard(EBlockCategory pCategory) {
            return pCategory == EBlockCategory.Food || pCategory == EBlockCategory.CraftItem || pCategory == EBlockCategory.Armor;
        }

        /// <summary>
        /// True only for the seven listed types. Plant1, Bush1 and Bush2 use the same
        /// C1DiagonalTexturesBlockData class in blocks but fall to default and give false. This
        /// test and the data class do not line up, so a new plant or mushroom type needs a case
        /// here; putting it in blocks is not enough.
        /// </summary>
        public static bool IsBlockPlantOrMushroom(EBlockType pType) {
            switch (pType) {
                case EBlockType.DeadBush:
                case EBlockType.Mushroom1:
                case EBlockType.Mushroom2:
                case EBlockType.SaplingOak:
                case EBlockType.WheatStage4:
                case EBlockType.WheatStage6:
                case EBlockType.WheatStage7:
                    return true;
                default: return false;
            }
        }

        /// <summary>
        /// One remembered result of GetBlockData: the type asked for and the data object found for
        /// it. It is a struct held in a static field, so assigning its members through that field
        /// changes the stored value in place, with no new object allocated.
        /// </summary>
        private struct LastBlockDataCache {
            /// <summary>
            /// False in a fresh struct. The flag is needed because type in a fresh struct holds
            /// EBlockType's zero value and data holds null. Without the flag, a first query for
            /// that zero value would match and return null.
            /// </summary>
            public bool hasValue;
            public EBlockType type;
            public CBlockDataBase data;
        }

        /// <summary>
        /// A single slot shared by every caller of GetBlockData. It is written only after a
        /// successful lookup and never cleared, so after a miss it still holds the previous hit.
        /// Its three fields are assigned one at a time, with no lock around them.
        /// </summary>
        private static LastBlockDataCache lastFoundBlockData = new LastBlockDataCache();
        /// <summary>
        /// Returns the data object for a type, or null when blocks has no entry; callers must
        /// handle null. Trace on a fresh slot: GetBlockData(Dirt) misses the slot, finds Dirt in
        /// blocks and stores it. A second GetBlockData(Dirt) returns from the slot.
        /// GetBlockData(Air) then misses, finds nothing, logs nothing and returns null. A third
        /// GetBlockData(Dirt) still hits, because the failed lookup left the slot unchanged.
        /// </summary>
        public static CBlockDataBase GetBlockData(EBlockType pBlockType) {
            // The type must match and the slot must have been filled. Both tests are needed, for
            // the reason given on hasValue.
            if (lastFoundBlockData.type == pBlockType && lastFoundBlockData.hasValue) {
                return lastFoundBlockData.data;
            }

            // All three fields are set only on success, so the next call for this same type
            // returns from the slot without the dictionary.
            if (blocks.TryGetValue(pBlockType, out var data)) {
                lastFoundBlockData.hasValue = true;
                lastFoundBlockData.type = pBlockType;
                lastFoundBlockData.data = data;
            }
            else {
                // Air is expected to have no entry and comes back as null with nothing logged. Any
                // other missing type logs an error naming it. On both paths data is null, because
                // TryGetValue sets its out value to the default when the key is absent.
                if (pBlockType != EBlockType.Air) {
                    CDebug.LogError(pBlockType + " neni definovany v CConfigBlocks.blocks");
                }
            }

            return data;
        }

        /// <summary>
        /// Returns the foodData value, or 0 for an unlisted type. The bool from TryGetValue is
        /// ignored and food keeps its default of 0 on a miss, so nothing is logged and a missing
        /// entry cannot be told from an explicit 0. Example: GetFoodData(GasMask) is 5,
        /// GetFoodData(BottomRightCrudeIron) is -1, and GetFoodData(StoneHelmet) and
        /// GetFoodData(Dirt) are both 0.
        /// </summary>
        public static int GetFoodData(EBlockType pBlockType) {
            foodData.TryGetValue(pBlockType, out var food);
            return food;
        }

        /// <summary>
        /// Looks a type up in damageTypes. Air and Placeholder have no entry there and are answered
        /// DamageEnemy before the lookup, so they never log. Example: GetDamageType(Bedrock) is
        /// BlockedEnemy, GetDamageType(Log) is BurningEnemy, GetDamageType(Air) is DamageEnemy, and
        /// GetDamageType(StoneAxe) logs an error because tools are not in the table.
        /// </summary>
        public static EDamageType GetDamageType(EBlockType pBlockType) {
            if (pBlockType == EBlockType.Air || pBlockType == EBlockType.Placeholder) {
                return EDamageType.DamageEnemy;
            }

            // On a miss the error names the type and the table. Execution then continues, so the
            // caller still receives damageType, which TryGetValue left at default(EDamageType).
            // The returned value alone does not show that a miss happened.
            if (!damageTypes.TryGetValue(pBlockType, out var damageType)) {
                CDebug.LogError(pBlockType + " neni definovany v CConfigBlocks.damageTypes");
            }
            return damageType;
        }

        /// <summary>
        /// Reads the sprite straight from blocks, not through the GetBlockData slot, so it does not
        /// change that slot. Air has no special case here. It logs that it is not in blocks and
        /// returns null, whereas GetBlockData returns null for Air without logging.
        /// </summary>
        public static Sprite GetBlockSprite(EBlockType pBlockType) {
            if (blocks.TryGetValue(pBlockType, out var blockData)) {
                var sprite = blockData.sprite;
                // Only Placeholder may return a null sprite without logging. For any other type, a
                // null sprite is logged but still returned, so callers get null from this path as
                // well as from the miss below.
                if (pBlockType != EBlockType.Placeholder && sprite == null) {
                    CDebug.LogError(pBlockType + " nema definovany sprite");
                }
                return sprite;
            }

            // Reached for Air and for any type with no entry in blocks. The null returned here
            // looks the same to a caller as a null sprite returned above.
            CDebug.LogError(pBlockType + " neni v CConfigBlocks.blocks");
            return null;
        }

        /// <summary>
        /// Air and Placeholder give None without a lookup. Every other type comes from categories.
        /// Example: GetBlockCategory(Sunglasses) is Armor, and GetBlockCategory(GasMask) is Food,
        /// taken from this table and not from the CraftItem given to its billboard data.
        /// </summary>
        public static EBlockCategory GetBlockCategory(EBlockType pBlockType) {
            if (pBlockType == EBlockType.Air || pBlockType == EBlockType.Placeholder) {
                return EBlockCategory.None;
            }

            // A missing type logs an error naming it, then returns default(EBlockCategory) from
            // the failed TryGetValue. The caller receives that value as if it were a real
            // category.
            if (!categories.TryGetValue(pBlockType, out var category)) {
                CDebug.LogError(pBlockType + " neni v CConfigBlocks.categories");
            }
            return category;
        }

        /// <summary>
        /// Scans every entry of categories and collects the keys whose value equals pCategory. A
        /// new list is built on each call, so a caller may change it without affecting the table or
        /// later calls. None matches no entry, because Air and Placeholder are not stored, and
        /// gives an empty list. Asking for Equipment gives the 28 tools, seven per material. The
        /// order is the dictionary's enumeration order, which Dictionary does not promise to match
        /// the order written.
        /// </summary>
        public static List<EBlockType> GetItemsByCategory(EBlockCategory pCategory) {
            var list = new List<EBlockType>();
            foreach (var entry in categories) {
                if (entry.Value == pCategory) {
                    list.Add(entry.Key);
                }
            }
            return list;
        }

        /// <summary>
        /// Lists every key of categories, not of blocks, in a new list built on each call. Air and
        /// Placeholder are absent. A type that is in blocks but not in categories will not appear.
        /// Each call makes one full pass over the table.
        /// </summary>
        public static List<EBlockType> GetAllItems() {
            var list = new List<EBlockType>();
            foreach (var entry in categories) {
                list.Add(entry.Key);
            }
            return list;
        }

        /// <summary>
        /// Maps the four main directions to multiples of 90: Front 0, Right 90, Back 180 and Left
        /// 270. The four diagonals get 45, 135, 225 and 315, as paired in the cases. The result is
        /// in degrees from 0 to 315, and never negative.
        /// </summary>
        public static int GetAngleFromDirection(EDirection pDirection) {
            switch (pDirection) {
                case EDirection.Front: return 0;
                case EDirection.Right: return 90;
                case EDirection.Back: return 180;
                case EDirection.Left: return 270;
                // The diagonal angles are fixed literals rather than computed from neighbouring
                // directions. Changing a main direction's angle does not move any diagonal, so
                // each case has to be edited on its own.
                case EDirection.LeftFrontDiag: return 45;
                case EDirection.LeftBackDiag: return 135;
                case EDirection.RightBackDiag: return 225;
                case EDirection.RightFrontDiag: return 315;
            }
            // Reached for any EDirection value without a case. It returns 0 with no error, the
            // same as Front, so an unhandled direction cannot be told from Front. The compiler
            // requires this return because a switch over an enum is not treated as covering every
            // value.
            return 0;
        }

        /// <summary>
        /// Maps each of the 28 tool types to its material through a fixed switch, seven per
        /// material: hammer, bow, axe, knife, shovel, spear and pickaxe. Nothing here reads the
        /// tables. A new tool type therefore needs a case here, or it falls to the default below.
        /// </summary>
        public static EWeaponMaterial GetWeaponMaterial(EBlockType pWeapon) {
            switch (pWeapon) {
                case EBlockType.StoneBow:
                case EBlockType.StoneHammer:
                case EBlockType.StonePickAxe:
                case EBlockType.StoneShovel:
                case EBlockType.StoneAxe:
                case EBlockType.StoneKnife:
                case EBlockType.StoneSpear:
                    return EWeaponMaterial.Stone;

                case EBlockType.IronKnife:
                case EBlockType.IronSpear:
                case EBlockType.IronShovel:
                case EBlockType.IronAxe:
                case EBlockType.IronPickAxe:
                case EBlockType.IronHammer:
                case EBlockType.IronBow:
                    return EWeaponMaterial.Iron;

                case EBlockType.GoldHammer:
                case EBlockType.GoldBow:
                case EBlockType.GoldAxe:
                case EBlockType.GoldKnife:
                case EBlockType.GoldShovel:
                case EBlockType.GoldSpear:
                case EBlockType.GoldPickAxe:
                    return EWeaponMaterial.Gold;

                case EBlockType.DiaHammer:
                case EBlockType.DiaBow:
                case EBlockType.DiaAxe:
                case EBlockType.DiaKnife:
                case EBlockType.DiaShovel:
                case EBlockType.DiaSpear:
                case EBlockType.DiaPickAxe:
                    return EWeaponMaterial.Diamond;

                // Non-tools, Air included, also come back as Stone. A result of Stone therefore
                // does not show that the input was a stone tool. A caller that needs to know can
                // first check that GetBlockCategory returns Equipment.
                default:
                    return EWeaponMaterial.Stone;
            }
        }
    }
}
