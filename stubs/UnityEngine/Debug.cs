// Stand-in for the engine's console: lines go to the driver's log, never to the screen.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Driver.Log.WriteLine(message ?? "Null"); }

		public static void Log(object message, Object context) { Log(message); }

		public static void LogWarning(object message) { Driver.Log.WriteLine("Warning: " + message); }

		public static void LogError(object message)
		{
			Driver.Errors.Add(message + "");
			Driver.Log.WriteLine("Error: " + message);
		}

		public static void LogError(object message, Object context) { LogError(message); }

		public static void Break() { Driver.Log.WriteLine("Break"); }
	}
}
