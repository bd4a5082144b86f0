// Set-up shared by the tests that drive the engine stand-in: a fresh engine and prefs folder per test, one test at a time.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	using System;
	using System.IO;
	using Host;
	using UnityEngine;

	public abstract class CEngineTest : IDisposable
	{
		protected CHost host = new CHost();

		private readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		private readonly TextWriter stderr = Console.Error;
		private readonly StringWriter errors = new StringWriter();

		protected CEngineTest()
		{
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
			Engine.Reset();
			Console.SetError(errors);
		}

		/// <summary>Runs the lines as typed actions; returns what they printed.</summary>
		protected string Run(params string[] pLines)
		{
			StringWriter lOut = new StringWriter();
			foreach (string lLine in pLines)
			{
				host.Execute(lLine, lOut);
			}
			return lOut.ToString();
		}

		/// <summary>Closes the app and starts it again on the same persistent data.</summary>
		protected void Restart()
		{
			host.Shutdown();
			Engine.Reset();
			host = new CHost();
			host.Boot();
		}

		/// <summary>Fails the test if the game logged an error or an exception.</summary>
		public void Dispose()
		{
			host.Shutdown();
			Engine.Reset();
			Console.SetError(stderr);
			Directory.Delete(folder, true);
			Assert.Equal(string.Empty, Unexpected(errors.ToString()));
		}

		/// <summary>The errors the test does not accept, out of all that were logged (helper INGAME: in-game tests drop the game's own data-gap logs).</summary>
		protected virtual string Unexpected(string pErrors)
		{
			return pErrors;
		}
	}
}
