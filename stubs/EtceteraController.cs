// Stand-in for the Etcetera device plugin: which URL schemes can be opened (a setting) and review requests; it prints what it is asked.
using System;
using System.Linq;

public static class EtceteraController {
	/// <summary>
	/// The URL schemes that count as installed apps, comma-separated (ETCETERA_INSTALLED_SCHEMES, default none).
	/// </summary>
	public static string installedSchemes { get; set; } = Environment.GetEnvironmentVariable("ETCETERA_INSTALLED_SCHEMES") ?? string.Empty;

	/// <summary>
	/// True when the URL's scheme (the part before "://") is listed in installedSchemes.
	/// </summary>
	public static bool applicationCanOpenUrl(string url) {
		int i = url.IndexOf("://", StringComparison.Ordinal);
		string scheme = i < 0 ? url : url.Substring(0, i);
		bool b = scheme.Length > 0 && installedSchemes.Split(',').Select(s => s.Trim()).Contains(scheme);
		Console.WriteLine("- Etcetera - can open " + url + ": " + b);
		return b;
	}

	public static void AskForReview(int launchesUntilPrompt, int hoursUntilPrompt, string title, string message, string appID, bool b) {
		Console.WriteLine("- Etcetera - ask for review: \"" + title + "\" \"" + message + "\" app " + appID + " after " + launchesUntilPrompt + " launches, " + hoursUntilPrompt + " h");
	}
}
