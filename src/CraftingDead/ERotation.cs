/*
 * Each member's int value equals its angle in degrees, so casting one to int gives degrees.
 */
namespace CraftingDead {

	public enum ERotation : int {
		R0 = 0,
		R45 = 45,
		R60 = 60,
		R90 = 90,
		R180 = 180,
		R270 = 270,
		R300 = 300,
		R315 = 315,
	}


}
