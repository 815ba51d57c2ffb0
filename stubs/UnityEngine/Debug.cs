// A plain stand-in for the Unity engine: Debug writes to standard output.
namespace UnityEngine
{
	public static class Debug
	{
		// A release player.
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogWarning(object message) { System.Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
		public static void LogException(System.Exception exception) { System.Console.WriteLine("Exception: " + exception); }
	}
}
