// Replacement for Easy Save 2: Exists on a file in the save folder (Application.persistentDataPath), and its settings type.
using System.IO;
using UnityEngine;

/// <summary>
/// Settings handed to Easy Save calls; files are kept in the save folder.
/// </summary>
public class ES2Settings {
}

public static class ES2 {
	/// <summary>
	/// True when the file, named relative to the save folder, exists.
	/// </summary>
	public static bool Exists(string path, ES2Settings settings) {
		return File.Exists(Path.Combine(Application.persistentDataPath, path));
	}
}
