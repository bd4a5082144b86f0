// Stand-in for Facebook.Unity.FB (Facebook SDK for Unity), written from the project's call sites.
using UnityEngine;

namespace Facebook.Unity
{
	/// <summary>Logs the calls to the console; nothing is sent anywhere.</summary>
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		/// <summary>Initializes at once, then calls onInitComplete.</summary>
		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			Debug.Log("[Facebook] Init");
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void ActivateApp()
		{
			Debug.Log("[Facebook] ActivateApp");
		}
	}
}
