// Lets the game's worker thread finish the work it was given, as the real time of a player's next touch would.
namespace Host
{
	using System.Threading;
	using CraftingDead;
	using SolvoTix;

	public static class CWorkerThread
	{
		private const int C_TIMEOUT_MS = 10000;

		/// <summary>Waits until the worker thread has run everything queued before now (saves, loads).</summary>
		public static void WaitIdle()
		{
			if (CSingleton<CCraftingDead>.IsNull)
			{
				return;
			}
			ManualResetEventSlim lDone = new ManualResetEventSlim();
			CSingleton<CCraftingDead>.Instance.threadManager.AddToAsyncThread(lDone.Set);
			lDone.Wait(C_TIMEOUT_MS);
		}
	}
}
