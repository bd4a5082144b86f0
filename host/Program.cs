// The host: does the engine's part. It builds the objects that the scenes would hold and runs the frame loop.
namespace Host
{
	using System;

	public static class Program
	{
		/// <summary>Boots the main menu (or the scene named by the first argument), then runs the typed actions of standard input until it ends or the game quits.</summary>
		public static int Main(string[] pArgs)
		{
			CHost lHost = new CHost();
			lHost.Boot(pArgs.Length > 0 ? pArgs[0] : null);
			string lLine;
			while (!lHost.quit && (lLine = Console.ReadLine()) != null)
			{
				lHost.Execute(lLine, Console.Out);
			}
			lHost.Shutdown();
			return 0;
		}
	}
}
