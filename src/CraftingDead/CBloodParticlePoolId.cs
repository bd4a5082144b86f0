namespace CraftingDead
{
	/// <summary>
	/// Marks a pooled blood effect that CBloodParticleManager takes from its pool; pool id 1 is the
	/// large effect and 2 the small one. The object also carries the ParticleSystem.
	/// </summary>
	public class CBloodParticlePoolId : CMonoBehaviour
	{
	}
}
