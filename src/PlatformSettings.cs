/*
 * Lazily loaded singleton; currentPlatform and GetCurrentPlatformInfo both go through GetInstance.
 * A missing file logs an error and returns null, and since _Instance stays null, the next call
 * tries to load again.
 */
using UnityEngine;
using System;

/// <summary>
/// Settings of the running platform, read on first use from Resources/PlatformSettings/&lt;Application.platform&gt;.
/// GAME_DEBUG=1 or 0, when set, overrides the file's debug flag.
/// </summary>
public class PlatformSettings {
	public bool isDebug;
	public PlatformInfo platformInfo;

	private static PlatformSettings _Instance;

	public static PlatformSettings GetInstance() {
		if(_Instance == null) {
			TextAsset settingFile = Resources.Load("PlatformSettings/" + Application.platform) as TextAsset;
			if(settingFile == null) {
				Debug.LogError("! PS ! No platform settings for: " + Application.platform);
				return null;
			}
			_Instance = XMLSerializer.DeserializeText<PlatformSettings>(settingFile.text);

			string debug = Environment.GetEnvironmentVariable("GAME_DEBUG");
			if(!string.IsNullOrEmpty(debug))
				_Instance.isDebug = debug == "1";
			Debug.Log("- PS - Platform settings loaded: " + Application.platform + (_Instance.isDebug ? " (debug)" : ""));
		}
		return _Instance;
	}

	public static PlatformInfo currentPlatform {
		get { return GetInstance().platformInfo; }
	}

	public static PlatformInfo GetCurrentPlatformInfo() {
		return currentPlatform;
	}

	public string currentBundleID {
		get { return platformInfo.bundleID; }
	}
}
