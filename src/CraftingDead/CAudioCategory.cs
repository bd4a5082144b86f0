namespace CraftingDead
{
	/// <summary>
	/// Sound categories, cast to int for CAudioHandleBase and the clip assets. The numbers are
	/// those of ESoundCat.
	/// </summary>
	public enum CAudioCategory
	{
		Player = 1,
		Npc = 2,
		Ambient = 3,
		Weapon = 5,
		Others = 6
	}
}
