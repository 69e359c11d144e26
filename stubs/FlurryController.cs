// Stand-in for the Flurry analytics plugin: prints each logged event.
using System;

public static class FlurryController {
	public static void logEventWithParameters(string eventName, string key, string value) {
		Console.WriteLine("- Flurry - event \"" + eventName + "\" " + key + ": " + value);
	}
}
