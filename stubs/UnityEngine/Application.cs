// Stand-in for the Unity engine's API: Application (settings from environment variables), Screen, SystemInfo and Debug (printing to stdout).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static Application() { ResetToDefault(); }

		/// <summary>GAME_PLATFORM (a RuntimePlatform name), default Android.</summary>
		public static RuntimePlatform platform { get; set; }
		/// <summary>GAME_OFFLINE=1 gives NotReachable, else ReachableViaLocalAreaNetwork.</summary>
		public static NetworkReachability internetReachability { get; set; }
		/// <summary>GAME_SAVE_DIR, default "./save".</summary>
		public static string persistentDataPath { get; set; }
		public static bool isPlaying { get; set; }
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; internal set; }

		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

		/// <summary>At the end of the frame every object not kept is destroyed and Engine.SceneBuilder builds the level.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		internal static void ResetToDefault()
		{
			RuntimePlatform rp;
			platform = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), true, out rp) ? rp : RuntimePlatform.Android;
			internetReachability = Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
				? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			persistentDataPath = string.IsNullOrEmpty(dir) ? "./save" : dir;
			isPlaying = true;
			targetFrameRate = -1;
			loadedLevelName = "";
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		internal static void ResetToDefault() { width = 640; height = 1136; }
	}

	public static class SystemInfo
	{
		/// <summary>A stable id for this machine and user.</summary>
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
		}
	}

	/// <summary>Prints to stdout: Log as is, LogWarning with "Warning: ", LogError and LogException with "Error: ".</summary>
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Console.Out.WriteLine("Error: " + exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace); }
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
	}
}
