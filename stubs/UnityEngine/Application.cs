// Stand-in for the Unity engine's API: Application (settings from environment variables), Screen, SystemInfo and Debug (printing to stdout).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17, WP8Player = 18
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static Application() { ResetToDefault(); }

		/// <summary>GAME_PLATFORM (a RuntimePlatform name), default Android.</summary>
		public static RuntimePlatform platform { get; set; }
		/// <summary>GAME_OFFLINE=1 gives NotReachable, else ReachableViaLocalAreaNetwork.</summary>
		public static NetworkReachability internetReachability { get; set; }
		/// <summary>GAME_SAVE_DIR, default "./save".</summary>
		public static string persistentDataPath { get; set; }
		public static string temporaryCachePath { get { return System.IO.Path.Combine(persistentDataPath, "cache"); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static bool isPlaying { get; set; } = true;
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static string version { get; set; } = "1.0";
		public static string bundleIdentifier { get; set; } = "";
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }

		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

		/// <summary>At the end of the frame every object not kept is destroyed and Engine.SceneBuilder builds the level.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void Quit() { Console.Out.WriteLine("Quit"); }

		internal static void ResetToDefault()
		{
			string p = Environment.GetEnvironmentVariable("GAME_PLATFORM");
			RuntimePlatform rp;
			platform = !string.IsNullOrEmpty(p) && Enum.TryParse(p, true, out rp) ? rp : RuntimePlatform.Android;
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
		public static float dpi { get; set; } = 326f;
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; } = true;
		internal static void ResetToDefault() { width = 640; height = 1136; dpi = 326f; }
	}

	public static class SystemInfo
	{
		static string id;
		/// <summary>A stable id for this machine and user.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id == null)
				{
					byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					id = Convert.ToHexString(h).ToLowerInvariant();
				}
				return id;
			}
		}
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	/// <summary>Prints to stdout: Log as is, LogWarning with "Warning: ", LogError and LogException with "Error: ".</summary>
	public static class Debug
	{
		public static bool isDebugBuild { get; set; } = true;
		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { Console.Out.WriteLine("Error: " + exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
	}
}
