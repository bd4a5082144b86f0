/*
 * Movement states numbered 0 to 7 and movement types numbered 0 to 4, both defaulting to None.
 */
namespace CraftingDead {
	public enum EMovingState {
		None = 0,
		Standing,
		Walking,
		Attacking,
		Dead,
		Running,
		Eating,
		Following,
	}

	public enum EMovingType {
		None = 0,
		TwoLegs,
		FourLegs,
		Flying,
		Swimming,
	}
}
