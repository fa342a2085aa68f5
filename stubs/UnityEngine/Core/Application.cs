// Stand-in for the Unity engine: Application, SystemLanguage, NetworkReachability, Screen.
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Unknown = 42
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(EngineHost.PersistentDataPath);
				return EngineHost.PersistentDataPath;
			}
		}

		public static string bundleIdentifier => EngineHost.BundleIdentifier;

		/// <summary>
		/// Fixed at English here, unlike Unity, which reports the device language.
		/// </summary>
		public static SystemLanguage systemLanguage => SystemLanguage.English;

		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Only logs here; Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

		public static void Quit() => EngineHost.QuitRequested = true;
	}

	public static class Screen
	{
		internal static int s_Width = 1920;
		internal static int s_Height = 1080;

		public static int width => s_Width;

		public static int height => s_Height;
	}
}
