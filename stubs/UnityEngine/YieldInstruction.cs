// Stand-in for UnityEngine.YieldInstruction (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Base of the values a coroutine yields to wait on something.</summary>
	public class YieldInstruction
	{
	}
}
