// Stand-in for UnityEngine.Debug (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine
{
	/// <summary>Logging to the console: messages and warnings to stdout, errors and exceptions to stderr.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}

		/// <summary>Editor line drawing: nothing is drawn.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
