/*
 * Byte-backed directions: six axis values 0–5, four diagonals 6–9, then None at 10.
 */
namespace CraftingDead {
	public enum EDirection
        : byte {

		Up = 0,
		Down = 1,
		Front = 2,
		Back = 3,
		Left = 4,
		Right = 5,
		LeftFrontDiag = 6,
		LeftBackDiag = 7,
		RightFrontDiag = 8,
		RightBackDiag = 9,

        None = 10
    }
}
