/*
 * Miscellaneous sound identifiers numbered 0 to 4, with None first as the default.
 */
namespace CraftingDead {

	public enum EOthersSound {
		None,

		Doors, 
		Spikes,
		Tooltip,
		ButtonClick
	}
}
