// Stand-in for UnityEngine.WaitForSeconds (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Suspends a coroutine for the given scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
