// Set-up for the tests that play with the debug configuration changed in memory (helper EDITOR), starting in a scene; CInGameTest puts the asset back.
namespace Game.Tests
{
	using Host;
	using UnityEngine;

	public abstract class CDebugConfigTest : CInGameTest
	{
		/// <summary>Starts the app in a scene, as the editor plays the scene open in it, and plays until its level is made.</summary>
		protected void Play(string pScene)
		{
			host.Boot(pScene);
			for (int i = 0; i < 40 && game.loadingScreen.gameObject.activeSelf; i++)
			{
				Run("frames 15");
			}
		}

		/// <summary>Closes the app and starts it again in a scene, on the same persistent data.</summary>
		protected void Restart(string pScene)
		{
			host.Shutdown();
			Engine.Reset();
			host = new CHost();
			Play(pScene);
		}
	}
}
