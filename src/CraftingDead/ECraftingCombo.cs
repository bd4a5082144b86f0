/*
 * Gives each craftable result a fixed integer, from None at 0 up to RoastedMeat at 100, with no
 * gaps. Every value is written out, so a member keeps its number when others are moved or
 * inserted. That matters wherever these values are stored or compared by number.
 */
namespace CraftingDead
{
    public enum ECraftingCombo
    {
        /// <summary>
        /// None is 0, so a default or unset value of this enum reads as None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Entries up to 40 come in small themed groups, with a blank line between groups.
        /// </summary>
        Glass01 = 1,
        Glass02 = 2,

        PlankWood01 = 3,
        PlankWood02 = 4,
        PlankWood03 = 5,
        PlankWood04 = 6,
        PlankWood05 = 7,

        PlankBirch01 = 8,
        PlankBigOak01 = 9,
        PlankOak01 = 10,
        PlankJungle01 = 11,
        PlankSpruce01 = 12,

        StairStone01 = 13,

        HalfStone01 = 14,

        StoneShovel01 = 15,
        StoneAxe01 = 16,
        StonePickAxe01 = 17,
        StoneHammer01 = 18,

        WoodSpikes = 19,

        StoneBrick01 = 20,

        StoneBow = 21,

        Bed01 = 22,

        DoorIron = 23,
        DoorWood = 24,

        CraftingTable = 25,
        Chest = 26,
        Furnace = 27,
        Bookshelf = 28,

        WoodLadder = 29,

        Fence01 = 30,

        StairBigOak = 31,
        StairStoneBrick = 32,
        StairBirch = 33,
        StairMossy = 34,

        IronSpikes01 = 35,

        Arrow = 36,

        BowlEmpty = 37,
        BowlMushroom = 38,

        Hat = 39,

        Torch = 40,

        /// <summary>
        /// From here on, materials and item kinds are interleaved rather than grouped. The next
        /// unused number is 101.
        /// </summary>
        GoldHammer = 41,
        GoldBow = 42,
        GoldAxe = 43,
        GoldKnife = 44,
        GoldShovel = 45,
        GoldSpear = 46,
        GoldPickAxe = 47,
        DiaHammer = 48,
        DiaBow = 49,
        DiaAxe = 50,
        DiaKnife = 51,
        DiaShovel = 52,
        DiaSpear = 53,
        DiaPickAxe = 54,
        StoneKnife = 55,
        StoneSpear = 56,
        IronKnife = 57,
        IronSpear = 58,
        IronShovel = 59,
        IronAxe = 60,
        IronPickAxe = 61,
        IronBow = 62,
        IronHammer = 63,
        /// <summary>
        /// IronSpikes at 64 is a different member from IronSpikes01 at 35. The names differ only by
        /// the suffix, and they map to different numbers.
        /// </summary>
        IronSpikes = 64,
        GoldSpikes = 65,
        DiaSpikes = 66,
        IronArrow = 67,
        GoldArrow = 68,
        DiaArrow = 69,
        DoorGold = 70,
        DoorDia = 71,
        ObliquePlank = 72,
        ObliqueBigOak = 73,
        ObliqueBirch = 74,
        ObliqueJungle = 75,
        ObliqueOak = 76,
        ObliqueGreyBrick = 77,
        ObliqueStone = 78,
        HalfPlankWood = 79,
        /// <summary>
        /// ObliquePlankWood at 80 and ObliquePlank at 72 are distinct members with distinct
        /// numbers.
        /// </summary>
        ObliquePlankWood = 80,
        MetalBar = 81,
        ObliqueStoneBrick = 82,
        StairPlankWood = 83,
        Helmet = 84,
        Vest = 85,
        Pants = 86,
        Boots = 87,
        IronHelmet = 88,
        IronVest = 89,
        IronPants = 90,
        IronBoots = 91,
        GoldHelmet = 92,
        GoldVest = 93,
        GoldPants = 94,
        GoldBoots = 95,
        DiaHelmet = 96,
        DiaVest = 97,
        DiaPants = 98,
        DiaBoots = 99,
        RoastedMeat = 100,


    }
}
