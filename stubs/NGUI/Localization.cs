// Stand-in for NGUI's Localization: texts by key from Resources/Localization.txt ("key = text" lines).
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    private static Dictionary<string, string> mDictionary;

    /// <summary>
    /// The text for the key, or the key itself when the file does not hold it.
    /// </summary>
    public static string Get(string key)
    {
        if (mDictionary == null) Load();
        string val;
        if (key != null && mDictionary.TryGetValue(key, out val)) return val;
        return key;
    }

    /// <summary>
    /// One "key = text" a line; blank lines, lines without '=' and "//" comments are skipped, and
    /// "\n" in a text is a line break.
    /// </summary>
    private static void Load()
    {
        mDictionary = new Dictionary<string, string>();
        TextAsset asset = Resources.Load("Localization") as TextAsset;
        if (asset == null)
        {
            Debug.LogWarning("Localization: Resources/Localization.txt not found");
            return;
        }
        foreach (string raw in asset.text.Split('\n'))
        {
            string line = raw.Trim();
            int eq = line.IndexOf('=');
            if (line.StartsWith("//") || eq <= 0) continue;
            mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
    }
}
