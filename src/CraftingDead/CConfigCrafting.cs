/*
 * Holds the game's crafting tables in static memory and answers queries about them. Three tables
 * are keyed by ECraftingCombo: the ingredients a combo uses, what it yields, and its category,
 * which is a tab, a source station and a favorite flag. The key sets differ between the tables, so
 * a combo can have a product but no category, or a category but no product. The lookup methods
 * read only the category table and fall back to Other, None or false when a combo has no entry
 * there. SetCraftComboFavorite is the only shown code that changes table contents, and every later
 * category query sees its change.
 */
using System.Collections.Generic;

namespace CraftingDead
{
    /// <summary>
    /// The three tables are static field initializers, so they run in textual order the first time
    /// the class is used. Each is built with its own ECraftingComboComparer instance, so every
    /// table matches keys the same way. Because the class is static, favorite flags are one shared
    /// state for the whole process rather than per player or per view.
    /// </summary>
    public static class CConfigCrafting
    {
        /// <summary>
        /// Lists the ingredients each combo consumes. An entry with two SResource values needs both
        /// materials; for example, DoorIron takes 50 PlanksOak plus 1 Iron. Glass01 and
        /// Glass02 are two routes to the same Glass, from 2 Sand or from 2 Stone. The
        /// collection initializer calls Add, so a duplicate key, as judged by
        /// ECraftingComboComparer, throws while the static class initializes and leaves
        /// CConfigCrafting unusable. readonly fixes only the reference, so entries can still be
        /// changed through this public field.
        /// </summary>
        public static readonly Dictionary<ECraftingCombo, SResource[]> craftingCombosResources = new Dictionary<ECraftingCombo, SResource[]>(new ECraftingComboComparer())
        {
            { ECraftingCombo.Glass01,          new SResource[] { new SResource( EBlockType.Sand, 2 ) } },
            { ECraftingCombo.Glass02,          new SResource[] { new SResource( EBlockType.Stone, 2 ) } },
            { ECraftingCombo.PlankWood01,        new SResource[] { new SResource( EBlockType.Birch, 1 ) } },
            { ECraftingCombo.PlankWood02,        new SResource[] { new SResource( EBlockType.BigOak, 1 ) } },
            { ECraftingCombo.PlankWood03,        new SResource[] { new SResource( EBlockType.Spruce, 1 ) } },
            { ECraftingCombo.PlankWood04,        new SResource[] { new SResource( EBlockType.Oak, 1 ) } },
            { ECraftingCombo.PlankWood05,        new SResource[] { new SResource( EBlockType.TreeJungle, 1 ) } },
            { ECraftingCombo.PlankBirch01,      new SResource[] { new SResource( EBlockType.Birch, 4 ) } },
            { ECraftingCombo.PlankBigOak01,     new SResource[] { new SResource( EBlockType.BigOak, 4 ) } },
            { ECraftingCombo.PlankSpruce01,     new SResource[] { new SResource( EBlockType.Spruce, 4 ) } },
            { ECraftingCombo.PlankOak01,        new SResource[] { new SResource( EBlockType.Oak, 4 ) } },
            { ECraftingCombo.PlankJungle01,     new SResource[] { new SResource(EBlockType.TreeJungle, 4 ) } },
            { ECraftingCombo.ObliquePlank,       new SResource[] { new SResource( EBlockType.Cobblestone, 1 ) } },
            { ECraftingCombo.ObliqueBigOak,      new SResource[] { new SResource( EBlockType.PlankBigOak, 1 ) } },
            { ECraftingCombo.ObliqueBirch,       new SResource[] { new SResource( EBlockType.PlanksBirch, 1 ) } },
            { ECraftingCombo.ObliqueJungle,      new SResource[] { new SResource( EBlockType.SLAB_WOOD_JUNGLE, 1 ) } },
            { ECraftingCombo.ObliqueOak,         new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.ObliqueGreyBrick,   new SResource[] { new SResource( EBlockType.GreyBrick, 1 ) } },
            { ECraftingCombo.ObliqueStone,       new SResource[] { new SResource( EBlockType.Stone, 1 ) } },
            { ECraftingCombo.ObliquePlankWood,   new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.ObliqueStoneBrick, new SResource[] { new SResource( EBlockType.CobblestoneBrick, 1 ) } },
            { ECraftingCombo.StoneBrick01,       new SResource[] { new SResource( EBlockType.Stone, 4 ) } },
            { ECraftingCombo.StairStone01,       new SResource[] { new SResource( EBlockType.Stone, 1 ) } },
            { ECraftingCombo.StairBigOak,        new SResource[] { new SResource( EBlockType.PlankBigOak, 1 ) } },
            { ECraftingCombo.StairPlankWood,     new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.StairStoneBrick,    new SResource[] { new SResource( EBlockType.CobblestoneBrick, 1 ) } },
            { ECraftingCombo.StairBirch,         new SResource[] { new SResource( EBlockType.PlanksBirch, 1 ) } },
            { ECraftingCombo.StairMossy,         new SResource[] { new SResource( EBlockType.SLAB_STONE_BRICK_MOSSY, 1 ) } },
            { ECraftingCombo.HalfStone01,        new SResource[] { new SResource( EBlockType.Stone, 1 ) } },
            { ECraftingCombo.HalfPlankWood,      new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.StoneShovel01,      new SResource[] { new SResource( EBlockType.Stone, 1 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.StoneKnife,         new SResource[] { new SResource( EBlockType.Stone, 1 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.StoneSpear,         new SResource[] { new SResource( EBlockType.Stone, 2 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.StoneAxe01,         new SResource[] { new SResource( EBlockType.Stone, 1 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.StonePickAxe01,     new SResource[] { new SResource( EBlockType.Stone, 2 ), new SResource( EBlockType.PlanksOak, 2 ) } },
            { ECraftingCombo.StoneHammer01,      new SResource[] { new SResource( EBlockType.Stone, 1 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.StoneBow,           new SResource[] { new SResource( EBlockType.PlanksOak, 5 ) } },
            { ECraftingCombo.Arrow,              new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.IronArrow,         new SResource[] { new SResource( EBlockType.Iron, 1 ), new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.GoldArrow,         new SResource[] { new SResource( EBlockType.Gold, 1 ), new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.DiaArrow,          new SResource[] { new SResource( EBlockType.Diamond, 1 ), new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.IronShovel,        new SResource[] { new SResource( EBlockType.Iron, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.IronKnife,         new SResource[] { new SResource( EBlockType.Iron, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.IronSpear,         new SResource[] { new SResource( EBlockType.Iron, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.IronAxe,           new SResource[] { new SResource( EBlockType.Iron, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.IronPickAxe,       new SResource[] { new SResource( EBlockType.Iron, 5 ), new SResource( EBlockType.PlanksOak, 2 ) } },
            { ECraftingCombo.IronHammer,        new SResource[] { new SResource( EBlockType.Iron, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.IronBow,           new SResource[] { new SResource( EBlockType.Iron, 5 ), new SResource( EBlockType.PlanksOak, 5 ) } },
            { ECraftingCombo.GoldShovel,        new SResource[] { new SResource( EBlockType.Gold, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.GoldKnife,         new SResource[] { new SResource( EBlockType.Gold, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.GoldSpear,         new SResource[] { new SResource( EBlockType.Gold, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.GoldAxe,           new SResource[] { new SResource( EBlockType.Gold, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.GoldPickAxe,       new SResource[] { new SResource( EBlockType.Gold, 5 ), new SResource( EBlockType.PlanksOak, 2 ) } },
            { ECraftingCombo.GoldHammer,        new SResource[] { new SResource( EBlockType.Gold, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.GoldBow,           new SResource[] { new SResource( EBlockType.Gold, 5 ), new SResource( EBlockType.PlanksOak, 5 ) } },
            { ECraftingCombo.DiaShovel,         new SResource[] { new SResource( EBlockType.Diamond, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.DiaKnife,          new SResource[] { new SResource( EBlockType.Diamond, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.DiaSpear,          new SResource[] { new SResource( EBlockType.Diamond, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.DiaAxe,            new SResource[] { new SResource( EBlockType.Diamond, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.DiaPickAxe,        new SResource[] { new SResource( EBlockType.Diamond, 5 ), new SResource( EBlockType.PlanksOak, 2 ) } },
            { ECraftingCombo.DiaHammer,         new SResource[] { new SResource( EBlockType.Diamond, 5 ), new SResource( EBlockType.PlanksOak, 4 ) } },
            { ECraftingCombo.DiaBow,            new SResource[] { new SResource( EBlockType.Diamond, 5 ), new SResource( EBlockType.PlanksOak, 5 ) } },
            { ECraftingCombo.WoodSpikes,        new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.IronSpikes,        new SResource[] { new SResource( EBlockType.Iron, 1 ), new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.GoldSpikes,        new SResource[] { new SResource( EBlockType.Gold, 1 ), new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.DiaSpikes,         new SResource[] { new SResource( EBlockType.Diamond, 1 ), new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.Bed01,              new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.DoorIron,           new SResource[] { new SResource( EBlockType.PlanksOak, 50 ), new SResource( EBlockType.Iron, 1 ) } },
            { ECraftingCombo.DoorWood,           new SResource[] { new SResource( EBlockType.PlanksOak, 5 ) } },
            { ECraftingCombo.DoorGold,           new SResource[] { new SResource( EBlockType.PlanksOak, 50 ), new SResource( EBlockType.Gold, 1 ) } },
            { ECraftingCombo.DoorDia,            new SResource[] { new SResource( EBlockType.PlanksOak, 50 ), new SResource( EBlockType.Diamond, 1 ) } },
            { ECraftingCombo.CraftingTable,     new SResource[] { new SResource( EBlockType.PlanksOak, 5 ) } },
            { ECraftingCombo.Chest,             new SResource[] { new SResource( EBlockType.PlanksOak, 10 ) } },
            { ECraftingCombo.Furnace,           new SResource[] { new SResource( EBlockType.Stone, 5 ) } },
            { ECraftingCombo.Bookshelf,         new SResource[] { new SResource( EBlockType.PlanksOak, 5 ) } },
            { ECraftingCombo.WoodLadder,        new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.MetalBar,          new SResource[] { new SResource( EBlockType.Iron, 1 ) } },
            { ECraftingCombo.Fence01,            new SResource[] { new SResource( EBlockType.PlanksOak, 2 ) } },
            { ECraftingCombo.BowlEmpty,         new SResource[] { new SResource( EBlockType.PlanksOak, 1 ) } },
            { ECraftingCombo.BowlMushroom,       new SResource[] { new SResource( EBlockType.ITEM_EMPTY_BOWL, 1 ), new SResource( EBlockType.Mushroom1, 6 ) } },
            { ECraftingCombo.RoastedMeat,       new SResource[] { new SResource( EBlockType.ITEM_MEAT_RAW, 1 ), new SResource( EBlockType.Coal, 1 ) } },
            { ECraftingCombo.Hat,               new SResource[] { new SResource( EBlockType.HIDE, 10 ) } },
            { ECraftingCombo.Helmet,            new SResource[] { new SResource( EBlockType.HIDE, 10 ) } },
            { ECraftingCombo.IronHelmet,        new SResource[] { new SResource( EBlockType.Iron, 10 ) } },
            { ECraftingCombo.GoldHelmet,        new SResource[] { new SResource( EBlockType.Gold, 10 ) } },
            { ECraftingCombo.DiaHelmet,         new SResource[] { new SResource( EBlockType.Diamond, 10 ) } },
            { ECraftingCombo.Vest,              new SResource[] { new SResource( EBlockType.HIDE, 10 ) } },
            { ECraftingCombo.IronVest,          new SResource[] { new SResource( EBlockType.Iron, 10 ) } },
            { ECraftingCombo.GoldVest,          new SResource[] { new SResource( EBlockType.Gold, 10 ) } },
            { ECraftingCombo.DiaVest,           new SResource[] { new SResource( EBlockType.Diamond, 10 ) } },
            { ECraftingCombo.Pants,             new SResource[] { new SResource( EBlockType.HIDE, 10 ) } },
            { ECraftingCombo.IronPants,         new SResource[] { new SResource( EBlockType.Iron, 10 ) } },
            { ECraftingCombo.GoldPants,         new SResource[] { new SResource( EBlockType.Gold, 10 ) } },
            { ECraftingCombo.DiaPants,          new SResource[] { new SResource( EBlockType.Diamond, 10 ) } },
            { ECraftingCombo.Boots,             new SResource[] { new SResource( EBlockType.HIDE, 10 ) } },
            { ECraftingCombo.IronBoots,         new SResource[] { new SResource( EBlockType.Iron, 10 ) } },
            { ECraftingCombo.GoldBoots,         new SResource[] { new SResource( EBlockType.Gold, 10 ) } },
            { ECraftingCombo.DiaBoots,          new SResource[] { new SResource( EBlockType.Diamond, 10 ) } },
            { ECraftingCombo.Torch,             new SResource[] { new SResource( EBlockType.Coal, 1 ), new SResource( EBlockType.PlanksOak, 1 ) } }
        };

        /// <summary>
        /// Maps each combo to what it yields, plus a second SProduct value that rises with material
        /// tier. Stone, iron, gold and diamond tools use 10, 15, 20 and 30. Helmet, Vest, Pants and
        /// Boots use 20, and their iron, gold and diamond versions use 30, 40 and 50. Yield from a
        /// single log differs by wood: one Birch gives 2 PlanksOak, Oak gives 4,
        /// Spruce 8, TreeJungle 16 and BigOak 32. ObliquePlank turns one
        /// Cobblestone into two UpObliqueTopCobblestone. This table has fewer combos than
        /// craftingCombosResources, and only combos with an entry here are returned by GetAllItems.
        /// A duplicate key throws while the class initializes.
        /// </summary>
        public static readonly Dictionary<ECraftingCombo, SProduct> craftingCombosProducts = new Dictionary<ECraftingCombo, SProduct>(new ECraftingComboComparer())
        {
            { ECraftingCombo.Glass01,          new SProduct( new SResource( EBlockType.Glass, 1 ), 5 ) },
            { ECraftingCombo.Glass02,          new SProduct( new SResource( EBlockType.Glass, 1 ), 5 ) },
            { ECraftingCombo.PlankWood01,        new SProduct( new SResource( EBlockType.PlanksOak, 2 ), 3 ) },
            { ECraftingCombo.PlankWood02,        new SProduct( new SResource( EBlockType.PlanksOak, 32 ), 3 ) },
            { ECraftingCombo.PlankWood03,        new SProduct( new SResource( EBlockType.PlanksOak, 8 ), 3 ) },
            { ECraftingCombo.PlankWood04,        new SProduct( new SResource( EBlockType.PlanksOak, 4 ), 3 ) },
            { ECraftingCombo.PlankWood05,        new SProduct( new SResource( EBlockType.PlanksOak, 16 ), 3 ) },
            { ECraftingCombo.ObliquePlank,       new SProduct( new SResource( EBlockType.UpObliqueTopCobblestone, 2 ), 5 ) },
            { ECraftingCombo.ObliqueBigOak,      new SProduct( new SResource( EBlockType.OBLIQUE_WOOD_BIG_OAK, 2 ), 5 ) },
            { ECraftingCombo.ObliqueBirch,       new SProduct( new SResource( EBlockType.OBLIQUE_WOOD_BIRCH, 2 ), 5 ) },
            { ECraftingCombo.ObliqueJungle,      new SProduct( new SResource( EBlockType.OBLIQUE_WOOD_JUNGLE, 2 ), 5 ) },
            { ECraftingCombo.ObliqueOak,         new SProduct( new SResource( EBlockType.OBLIQUE_WOOD_OAK, 2 ), 5 ) },
            { ECraftingCombo.ObliqueStone,       new SProduct( new SResource( EBlockType.UpObliqueTopCobblestone, 2 ), 5 ) },
            { ECraftingCombo.ObliqueStoneBrick, new SProduct( new SResource( EBlockType.UpObliqueTopCobblestoneBrick, 2 ), 5 ) },
            { ECraftingCombo.ObliquePlankWood,   new SProduct( new SResource( EBlockType.UpObliqueTopPlanksSpruce, 2 ), 5 ) },
            { ECraftingCombo.StairStone01,       new SProduct( new SResource( EBlockType.UpStairsOreCoal, 1 ), 5 ) },
            { ECraftingCombo.StairStoneBrick,    new SProduct( new SResource( EBlockType.UpStairsCobblestoneBrick, 1 ), 5 ) },
            { ECraftingCombo.HalfStone01,        new SProduct( new SResource( EBlockType.UpSlabOreCoal, 2 ), 5 ) },
            { ECraftingCombo.HalfPlankWood,      new SProduct( new SResource( EBlockType.UpSlabCharcoal, 2 ), 5 ) },
            { ECraftingCombo.StairPlankWood,     new SProduct( new SResource( EBlockType.UpStairsCharcoal, 1 ), 5 ) },
            { ECraftingCombo.StoneShovel01,      new SProduct( new SResource( EBlockType.StoneShovel, 1 ), 10 ) },
            { ECraftingCombo.IronShovel,        new SProduct( new SResource( EBlockType.IronShovel, 1 ), 15 ) },
            { ECraftingCombo.GoldShovel,        new SProduct( new SResource( EBlockType.GoldShovel, 1 ), 20 ) },
            { ECraftingCombo.DiaShovel,         new SProduct( new SResource( EBlockType.DiaShovel, 1 ), 30 ) },
            { ECraftingCombo.StoneAxe01,         new SProduct( new SResource( EBlockType.StoneAxe, 1 ), 10 ) },
            { ECraftingCombo.IronAxe,           new SProduct( new SResource( EBlockType.IronAxe, 1 ), 15 ) },
            { ECraftingCombo.GoldAxe,           new SProduct( new SResource( EBlockType.GoldAxe, 1 ), 20 ) },
            { ECraftingCombo.DiaAxe,            new SProduct( new SResource( EBlockType.DiaAxe, 1 ), 30 ) },
            { ECraftingCombo.StonePickAxe01,     new SProduct( new SResource( EBlockType.StonePickAxe, 1 ), 10 ) },
            { ECraftingCombo.IronPickAxe,       new SProduct( new SResource( EBlockType.IronPickAxe, 1 ), 15 ) },
            { ECraftingCombo.GoldPickAxe,       new SProduct( new SResource( EBlockType.GoldPickAxe, 1 ), 20 ) },
            { ECraftingCombo.DiaPickAxe,        new SProduct( new SResource( EBlockType.DiaPickAxe, 1 ), 30 ) },
            { ECraftingCombo.StoneHammer01,      new SProduct( new SResource( EBlockType.StoneHammer, 1 ), 10 ) },
            { ECraftingCombo.IronHammer,        new SProduct( new SResource( EBlockType.IronHammer, 1 ), 15 ) },
            { ECraftingCombo.GoldHammer,        new SProduct( new SResource( EBlockType.GoldHammer, 1 ), 20 ) },
            { ECraftingCombo.DiaHammer,         new SProduct( new SResource( EBlockType.DiaHammer, 1 ), 30 ) },
            { ECraftingCombo.StoneSpear,         new SProduct( new SResource( EBlockType.StoneSpear, 1 ), 10 ) },
            { ECraftingCombo.IronSpear,         new SProduct( new SResource( EBlockType.IronSpear, 1 ), 15 ) },
            { ECraftingCombo.GoldSpear,         new SProduct( new SResource( EBlockType.GoldSpear, 1 ), 20 ) },
            { ECraftingCombo.DiaSpear,          new SProduct( new SResource( EBlockType.DiaSpear, 1 ), 30 ) },
            { ECraftingCombo.StoneBow,           new SProduct( new SResource( EBlockType.StoneBow, 1 ), 10 ) },
            { ECraftingCombo.IronBow,           new SProduct( new SResource( EBlockType.IronBow, 1 ), 15 ) },
            { ECraftingCombo.GoldBow,           new SProduct( new SResource( EBlockType.GoldBow, 1 ), 20 ) },
            { ECraftingCombo.DiaBow,            new SProduct( new SResource( EBlockType.DiaBow, 1 ), 30 ) },
            { ECraftingCombo.Arrow,              new SProduct( new SResource( EBlockType.StoneArrow, 1 ), 2 ) },
            { ECraftingCombo.IronArrow,         new SProduct( new SResource( EBlockType.IronArrow, 1 ), 2 ) },
            { ECraftingCombo.GoldArrow,         new SProduct( new SResource( EBlockType.GoldArrow, 1 ), 2 ) },
            { ECraftingCombo.DiaArrow,          new SProduct( new SResource( EBlockType.DiaArrow, 1 ), 2 ) },
            { ECraftingCombo.WoodSpikes,        new SProduct( new SResource( EBlockType.WoodSpikes, 1 ), 5 ) },
            { ECraftingCombo.IronSpikes,        new SProduct( new SResource( EBlockType.IronSpikes, 1 ), 5 ) },
            { ECraftingCombo.GoldSpikes,        new SProduct( new SResource( EBlockType.GoldSpikes, 1 ), 5 ) },
            { ECraftingCombo.DiaSpikes,         new SProduct( new SResource( EBlockType.DiaSpikes, 1 ), 5 ) },
            { ECraftingCombo.StoneBrick01,       new SProduct( new SResource( EBlockType.CobblestoneBrick, 1 ), 5 ) },
            { ECraftingCombo.Bed01,              new SProduct( new SResource( EBlockType.BedWood, 1 ), 5 ) },
            { ECraftingCombo.BowlEmpty,         new SProduct( new SResource( EBlockType.ITEM_EMPTY_BOWL, 1 ), 5 ) },
            { ECraftingCombo.BowlMushroom,       new SProduct( new SResource( EBlockType.ITEM_MUSHROOM_SOUP, 1 ), 5 ) },
            { ECraftingCombo.Hat,               new SProduct( new SResource( EBlockType.Sunglasses, 1 ), 5 ) },
            { ECraftingCombo.Helmet,             new SProduct( new SResource( EBlockType.StoneHelmetBottom, 1 ), 20 ) },
            { ECraftingCombo.IronHelmet,        new SProduct( new SResource( EBlockType.StoneHelmetTop, 1 ), 30 ) },
            { ECraftingCombo.GoldHelmet,        new SProduct( new SResource( EBlockType.StoneHelmetEars, 1 ), 40 ) },
            { ECraftingCombo.DiaHelmet,         new SProduct( new SResource( EBlockType.StoneHelmetMouth, 1 ), 50 ) },
            { ECraftingCombo.Vest,               new SProduct( new SResource( EBlockType.StoneChestplateBottom, 1 ), 20 ) },
            { ECraftingCombo.IronVest,          new SProduct( new SResource( EBlockType.StoneChestplateTop, 1 ), 30 ) },
            { ECraftingCombo.GoldVest,          new SProduct( new SResource( EBlockType.StoneChestplateSleeves, 1 ), 40 ) },
            { ECraftingCombo.DiaVest,           new SProduct( new SResource( EBlockType.StoneChestplateSleevesEnd, 1 ), 50 ) },
            { ECraftingCombo.Pants,              new SProduct( new SResource( EBlockType.StoneLeggingsBottom, 1 ), 20 ) },
            { ECraftingCombo.IronPants,         new SProduct( new SResource( EBlockType.StoneLeggingsTop, 1 ), 30 ) },
            { ECraftingCombo.GoldPants,         new SProduct( new SResource( EBlockType.StoneLeggingsUpperHalf, 1 ), 40 ) },
            { ECraftingCombo.DiaPants,          new SProduct( new SResource( EBlockType.StoneLeggingsThreads, 1 ), 50 ) },
            { ECraftingCombo.Boots,             new SProduct( new SResource( EBlockType.StoneBootsBottom, 1 ), 20 ) },
            { ECraftingCombo.IronBoots,         new SProduct( new SResource( EBlockType.StoneBootsTop, 1 ), 30 ) },
            { ECraftingCombo.GoldBoots,         new SProduct( new SResource( EBlockType.StoneBootsTube, 1 ), 40 ) },
            { ECraftingCombo.DiaBoots,          new SProduct( new SResource( EBlockType.StoneBootsHigherHalf, 1 ), 50 ) },
            { ECraftingCombo.RoastedMeat,       new SProduct( new SResource( EBlockType.ITEM_MEAT_COOKED, 1 ), 10 ) },
            { ECraftingCombo.Torch,             new SProduct( new SResource( EBlockType.Torch, 1 ), 5 ) },
            { ECraftingCombo.DoorIron,           new SProduct( new SResource( EBlockType.DoorIron, 1 ), 5 ) },
            { ECraftingCombo.DoorWood,           new SProduct( new SResource( EBlockType.DoorWood, 1 ), 5 ) },
            { ECraftingCombo.DoorGold,           new SProduct( new SResource( EBlockType.DoorGold, 1 ), 5 ) },
            { ECraftingCombo.DoorDia,            new SProduct( new SResource( EBlockType.DoorDia, 1 ), 5 ) },
            { ECraftingCombo.CraftingTable,     new SProduct( new SResource( EBlockType.Workbench, 1 ), 10 ) },
            { ECraftingCombo.Chest,             new SProduct( new SResource( EBlockType.Chest, 1 ), 10 ) },
            { ECraftingCombo.Furnace,           new SProduct( new SResource( EBlockType.Furnace, 1 ), 10 ) },
            { ECraftingCombo.Bookshelf,         new SProduct( new SResource( EBlockType.Wardrobe, 1 ), 15 ) },
            { ECraftingCombo.WoodLadder,        new SProduct( new SResource( EBlockType.CrossedPlanksOakSticks, 1 ), 5 ) },
            { ECraftingCombo.MetalBar,          new SProduct( new SResource( EBlockType.IronBrick, 1 ), 5 ) },
            { ECraftingCombo.Fence01,            new SProduct( new SResource( EBlockType.FenceWood, 1 ), 5 ) }
        };

        /// <summary>
        /// Gives each combo its tab, its source and a favorite flag. Six entries start as
        /// favorites: DoorWood, Bed01, CraftingTable, Chest, Furnace and Torch. Every weapon entry
        /// uses the CraftingTable source, and the stone-block, metal-door, metal-armor and
        /// RoastedMeat entries use Furnace. Glass01, Glass02, ObliquePlank, ObliqueBigOak,
        /// ObliqueBirch, ObliqueJungle, ObliqueOak and ObliqueGreyBrick have no entry here. The
        /// knife combos, the PlankX01 combos, StairBigOak, StairBirch and StairMossy have an entry
        /// here but none in craftingCombosProducts. A duplicate key throws during type
        /// initialization. The table is private and changes only through SetCraftComboFavorite.
        /// </summary>
        private static Dictionary<ECraftingCombo, SCraftingCategory> categories = new Dictionary<ECraftingCombo, SCraftingCategory>(new ECraftingComboComparer())
        {
            { ECraftingCombo.PlankWood01,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankWood02,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankWood03,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankWood04,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankWood05,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.StairBigOak,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.StairPlankWood,               new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.StairBirch,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.StairMossy,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankBigOak01,               new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankBirch01,                new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankJungle01,               new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankOak01,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.PlankSpruce01,               new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            
            { ECraftingCombo.ObliquePlankWood,              new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.HalfPlankWood,                 new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.DoorWood,                      new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, true) },
            { ECraftingCombo.Bed01,                         new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, true) },
            { ECraftingCombo.CraftingTable,                 new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, true) },
            { ECraftingCombo.Chest,                        new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, true) },
            { ECraftingCombo.Furnace,                      new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, true) },
            { ECraftingCombo.Bookshelf,                    new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.WoodLadder,                   new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },
            { ECraftingCombo.Fence01,                       new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, false) },

            { ECraftingCombo.BowlEmpty,                     new SCraftingCategory(ECraftingTab.Food, ECraftingSource.None, false) },
            { ECraftingCombo.BowlMushroom,                  new SCraftingCategory(ECraftingTab.Food, ECraftingSource.None, false) },

            { ECraftingCombo.Hat,                          new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.None, false) },
            { ECraftingCombo.Helmet,                        new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.None, false) },
            { ECraftingCombo.Vest,                          new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.None, false) },
            { ECraftingCombo.Pants,                         new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.None, false) },
            { ECraftingCombo.Boots,                         new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.None, false) },

            { ECraftingCombo.Torch,                         new SCraftingCategory(ECraftingTab.Block, ECraftingSource.None, true) },

            { ECraftingCombo.StoneHammer01,                 new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.IronHammer,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldHammer,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaHammer,                    new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.StoneKnife,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.IronKnife,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldKnife,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaKnife,                    new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.StoneSpear,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.IronSpear,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldSpear,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaSpear,                    new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.StonePickAxe01,                new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.IronPickAxe,                  new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldPickAxe,                  new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaPickAxe,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.StoneShovel01,                 new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.IronShovel,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldShovel,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaShovel,                    new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.StoneAxe01,                    new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.IronAxe,                      new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldAxe,                      new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaAxe,                       new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.StoneBow,                      new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.IronBow,                      new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldBow,                      new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaBow,                       new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.Arrow,                         new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable , false) },
            { ECraftingCombo.IronArrow,                    new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldArrow,                    new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaArrow,                     new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.WoodSpikes,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.IronSpikes,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.GoldSpikes,                   new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },
            { ECraftingCombo.DiaSpikes,                    new SCraftingCategory(ECraftingTab.Weapon, ECraftingSource.CraftingTable, false) },

            { ECraftingCombo.HalfStone01,                   new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.StoneBrick01,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.StairStone01,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.ObliqueStone,                  new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.MetalBar,                      new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.DoorIron,                      new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.DoorGold,                     new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.DoorDia,                      new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.StairStoneBrick,               new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },
            { ECraftingCombo.ObliqueStoneBrick,             new SCraftingCategory(ECraftingTab.Block, ECraftingSource.Furnace, false) },

            { ECraftingCombo.IronHelmet,                   new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.IronVest,                     new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.IronPants,                    new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.IronBoots,                    new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.GoldHelmet,                   new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.GoldVest,                     new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.GoldPants,                    new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.GoldBoots,                    new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.DiaHelmet,                    new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.DiaVest,                      new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.DiaPants,                     new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },
            { ECraftingCombo.DiaBoots,                     new SCraftingCategory(ECraftingTab.Armor, ECraftingSource.Furnace, false) },

            { ECraftingCombo.RoastedMeat,                  new SCraftingCategory(ECraftingTab.Food, ECraftingSource.Furnace, false) },
        };

        /// <summary>
        /// Returns every combo that has a product, in the order Dictionary.Keys enumerates them.
        /// That order follows insertion for a dictionary that has never had a removal, but the
        /// Dictionary type does not promise it. Combos that appear only in craftingCombosResources
        /// or only in categories are never listed here.
        /// </summary>
        public static List<ECraftingCombo> GetAllItems()
        {
            // The list is a new copy of the key collection, so a caller may sort or trim it
            // without touching the table, and each call allocates. Some returned combos, such as
            // Glass01 or ObliqueOak, have no category entry, so GetComboCategoryTab reports Other
            // for them and CheckCraftComboTab reports false for every tab.
            return new List<ECraftingCombo>(craftingCombosProducts.Keys);
        }

        /// <summary>
        /// Scans the whole category table and keeps each combo whose stored category matches
        /// pCategory under SCraftingCategory.Compare. The result can include combos such as
        /// StoneKnife or PlankOak01 that have no entry in craftingCombosProducts, so indexing that
        /// table with one of them throws KeyNotFoundException. An empty list comes back when
        /// nothing matches.
        /// </summary>
        public static List<ECraftingCombo> GetItemsByCategory(SCraftingCategory pCategory)
        {
            // A fresh list is built on each call, so the result never aliases the table and
            // callers may modify it.
            var lItemsList = new List<ECraftingCombo>();
            // Enumerates the private categories table directly. A favorite change made by
            // SetCraftComboFavorite before the call is already visible here, because that method
            // stores its value back into this same dictionary.
            foreach (var lKeyPairValue in categories)
            {
                // Matching is left entirely to SCraftingCategory.Compare, called on the stored
                // value with the requested category and false. This method adds no tab or source
                // logic of its own, so any change to what counts as a match belongs in Compare.
                if (lKeyPairValue.Value.Compare(pCategory, false))
                {
                    // Only the key is kept. A caller that needs the tab or source afterwards must
                    // look it up again through the getters below.
                    lItemsList.Add(lKeyPairValue.Key);
                }
            }
            // The order of the returned combos follows the dictionary's enumeration. Nothing here
            // sorts them, so any display order a caller needs must be applied by that caller.
            return lItemsList;
        }

        /// <summary>
        /// Looks the combo up in categories and returns its tab. No entry in the table stores
        /// Other, so a result of Other here means the combo has no category entry at all. For
        /// example, GetComboCategoryTab(Glass01) returns Other, while GetComboCategoryTab(Chest)
        /// returns Block.
        /// </summary>
        public static ECraftingTab GetComboCategoryTab(ECraftingCombo pCraftCombo)
        {
            // Receives the stored category when the lookup succeeds. On failure TryGetValue leaves
            // it at the type's default value, which this method never reads.
            SCraftingCategory lCategory;
            // TryGetValue performs a single hash lookup through ECraftingComboComparer and never
            // throws for an unknown combo, unlike the indexer.
            if (categories.TryGetValue(pCraftCombo, out lCategory))
            {
                // Returns the stored tab only. The favorite flag is ignored, so a favorite combo
                // such as Torch still reports Block, never Favorite.
                return lCategory.tab;
            }
            // This is the fallback for any combo that has no category entry. Callers cannot tell
            // it apart from a real category because no stored entry uses Other.
            return ECraftingTab.Other;
        }

        /// <summary>
        /// Decides whether a combo belongs under a given tab. A combo belongs when its stored tab
        /// equals pTab, and a combo flagged as favorite also belongs under Favorite. A combo can
        /// therefore appear under two tabs at once: its own tab and Favorite.
        /// </summary>
        public static bool CheckCraftComboTab(ECraftingCombo pCraftCombo, ECraftingTab pTab)
        {
            // Holds the stored category after a successful lookup. It is read only inside the
            // success branch.
            SCraftingCategory lCategory;
            // Combos with no category entry skip straight to false, so they show under no tab, not
            // even Other.
            if (categories.TryGetValue(pCraftCombo, out lCategory))
            {
                // Worked example: CraftingTable is stored as Block and flagged as favorite, so it
                // gives true for Block and for Favorite and false for Weapon. StoneAxe01 is stored
                // as Weapon and not flagged, so it gives true for Weapon and false for Favorite.
                // After SetCraftComboFavorite(StoneAxe01, true), Favorite also gives true for
                // StoneAxe01.
                return lCategory.tab == pTab || (lCategory.isFavorite && pTab == ECraftingTab.Favorite);
            }
            // Combos with no category entry land here, which differs from GetComboCategoryTab: for
            // Glass01 that method reports Other, yet CheckCraftComboTab(Glass01, Other) returns
            // false.
            return false;
        }

        /// <summary>
        /// Returns the station a combo is tied to, read from its category entry. For example,
        /// DoorIron gives Furnace, IronBow gives CraftingTable and Bed01 gives None.
        /// </summary>
        public static ECraftingSource GetComboSource(ECraftingCombo pCraftCombo)
        {
            // Filled by TryGetValue and read only when that call returns true.
            SCraftingCategory lCategory;
            // This is the same single lookup used by the other getters, so every getter agrees on
            // which combos have a category.
            if (categories.TryGetValue(pCraftCombo, out lCategory))
            {
                // Returns only the stored source. The table never changes it, because
                // SetCraftComboFavorite rewrites only the favorite flag.
                return lCategory.source;
            }
            // None is also stored explicitly for many combos, such as PlankWood01 and Torch. A
            // caller therefore cannot tell a combo with no category entry, such as Glass01, from
            // one that needs no station.
            return ECraftingSource.None;
        }

        /// <summary>
        /// Reports the current favorite flag. That is the initial value from the table unless
        /// SetCraftComboFavorite has since changed it for this combo.
        /// </summary>
        public static bool GetComboFavoriteInfo(ECraftingCombo pCraftCombo)
        {
            // Holds the stored category after a successful lookup.
            SCraftingCategory lCategory;
            // An unknown combo fails here and falls through to false.
            if (categories.TryGetValue(pCraftCombo, out lCategory))
            {
                // Returns the live flag. For example, after SetCraftComboFavorite(Chest, false),
                // this returns false for Chest even though the table starts it as a favorite.
                return lCategory.isFavorite;
            }
            // Combos with no category entry always report false. Setting them as favorites has no
            // effect, because SetCraftComboFavorite ignores combos it cannot find.
            return false;
        }

        /// <summary>
        /// Changes the favorite flag of one combo in the shared category table. CheckCraftComboTab
        /// and GetComboFavoriteInfo see the change on their next call, and GetItemsByCategory sees
        /// it if Compare takes the flag into account. A combo with no category entry is silently
        /// ignored, with no entry added and no exception thrown.
        /// </summary>
        public static void SetCraftComboFavorite(ECraftingCombo pCraftCombo, bool pFavoriteState)
        {
            // Receives the current category so that its tab and source can be written back
            // unchanged along with the new flag.
            SCraftingCategory lCategory;
            // The lookup guards the write below, so this method never adds a new key to
            // categories. The key set stays exactly as declared.
            if (categories.TryGetValue(pCraftCombo, out lCategory))
            {
                // Only the favorite flag is changed on the fetched value. Setting the flag to the
                // value it already has still rewrites the entry, and the result is the same.
                lCategory.isFavorite = pFavoriteState;
                // Storing the value back through the indexer makes the change reach the dictionary
                // whatever kind of type SCraftingCategory is, whether it is a struct or a class.
                // Because the key already exists, the indexer replaces its value rather than
                // adding a second entry.
                categories[pCraftCombo] = lCategory;
            }
        }
    }
}
