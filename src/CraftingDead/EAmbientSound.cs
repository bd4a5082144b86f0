namespace CraftingDead
{
	/// <summary>
	/// Ambient sound ids. Clip assets store the number, so None stays 0 as in the sibling sound
	/// enums; append new sounds at the end.
	/// </summary>
	public enum EAmbientSound
	{
		None = 0,
		DayStart,
		NightStart
	}
}
