// The developer's A* console test run inside the running game: `astar Z HEIGHT` (helper EDITOR).
namespace Host
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using CraftingDead;
	using SolvoTix;

	public static class CAStarAction
	{
		/// <summary>The test's class; it is internal to the game's assembly, so it is reached by name.</summary>
		private static readonly Type mainClass = typeof(CInGameController).Assembly.GetType("Games.Pathfinding.AStar2DTest.MainClass", true);

		/// <summary>
		/// Runs astar Z HEIGHT: sets the test's floor level and head room, then its Main, which searches
		/// the live world and prints the grid. False when the line is not this action.
		/// </summary>
		public static bool Execute(string pLine, TextWriter pOut)
		{
			string[] lWords = pLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (lWords.Length != 3 || lWords[0] != "astar")
			{
				return false;
			}
			if (CSingleton<CInGameController>.IsNull)
			{
				pOut.WriteLine("Not in a game.");
				return true;
			}
			mainClass.GetProperty("Z").SetValue(null, int.Parse(lWords[1], CultureInfo.InvariantCulture));
			mainClass.GetProperty("Height").SetValue(null, int.Parse(lWords[2], CultureInfo.InvariantCulture));
			TextReader lIn = Console.In;
			TextWriter lOut = Console.Out;
			// Main prints to the console and waits for a line: it prints to pOut and reads an empty input, so the host's next line stays.
			Console.SetIn(TextReader.Null);
			Console.SetOut(pOut);
			try
			{
				mainClass.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
			}
			finally
			{
				Console.SetIn(lIn);
				Console.SetOut(lOut);
			}
			return true;
		}
	}
}
