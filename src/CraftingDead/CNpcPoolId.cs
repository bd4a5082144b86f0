namespace CraftingDead
{
	/// <summary>
	/// Marks a pooled NPC that CNpcManager takes from its pool; the pool id is (int)ENpcType, and
	/// the object also carries the CNpcBase of that type.
	/// </summary>
	public class CNpcPoolId : CMonoBehaviour
	{
	}
}
