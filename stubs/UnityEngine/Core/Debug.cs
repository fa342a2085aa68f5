// Stand-in for the Unity engine: Debug (to the console and to EngineHost.Log).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		private static void Write(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(line);
			EngineHost.Log.Add(line);
		}

		public static void Log(object message) => Write(message);

		/// <summary>
		/// Writes exactly as Log does, unlike Unity, which marks warnings.
		/// </summary>
		public static void LogWarning(object message) => Write(message);

		public static void LogError(object message) => Write(message);

		public static void LogException(Exception exception)
		{
			Console.Out.WriteLine(exception.ToString());
			EngineHost.Log.Add(exception.GetType().FullName + ": " + exception.Message);
		}
	}
}
