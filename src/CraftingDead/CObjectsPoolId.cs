namespace CraftingDead
{
	/// <summary>
	/// Marks a pooled world object that CWorld takes from its pool; pool id 68 is the torch light.
	/// </summary>
	public class CObjectsPoolId : CMonoBehaviour
	{
	}
}
