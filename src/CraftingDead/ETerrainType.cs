/*
 * Two terrain kinds: Plain at 0, which is the default, and Dynamic at 1.
 */
namespace CraftingDead {

    public enum ETerrainType {
	 
		Plain = 0,
		Dynamic,
	}
}
