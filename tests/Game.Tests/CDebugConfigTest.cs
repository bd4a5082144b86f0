// Set-up for the tests that play with the debug configuration changed in memory (helper EDITOR); the shipped asset stays as it is.
namespace Game.Tests
{
	using System;
	using CraftingDead;
	using Host;
	using UnityEngine;

	public abstract class CDebugConfigTest : CInGameTest, IDisposable
	{
		/// <summary>The asset's fields as loaded; they are put back after the test.</summary>
		private readonly string shipped = JsonUtility.ToJson(CConfigDebug.Instance);

		/// <summary>The debug configuration that the next boot reads.</summary>
		protected static CConfigDebug debug
		{
			get { return CConfigDebug.Instance; }
		}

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

		void IDisposable.Dispose()
		{
			try
			{
				Dispose();
			}
			finally
			{
				JsonUtility.FromJsonOverwrite(shipped, CConfigDebug.Instance);
			}
		}
	}
}
