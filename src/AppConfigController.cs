using UnityEngine;

/// <summary>
/// Holds the current AppConfig, kept across scenes: the copy saved by updateAppConfig when there is one, else
/// the local default from Resources.
/// </summary>
public class AppConfigController : MonoBehaviour {
	public string defaultAppConfigPath = "XML/appConfig";
	public string savePath = "appConfig.xml";

	public AppConfig currentAppConfig;

	private static AppConfigController _Instance;

	public static AppConfigController GetInstance() {
		return _Instance;
	}

	void Awake() {
		if(FindObjectsOfType(typeof(AppConfigController)).Length > 1) {
			Debug.LogWarning("More than 1 AppConfigController. Delete. Return.");
			DestroyImmediate(gameObject);
			return;
		}

		_Instance = this;
		DontDestroyOnLoad(gameObject);

		if(ES2.Exists(savePath, XMLSerializer.ES2Config)) {
			currentAppConfig = XMLSerializer.Deserialize<AppConfig>(savePath);
		}
		if(currentAppConfig == null) {
			currentAppConfig = XMLSerializer.DeserializeText<AppConfig>((Resources.Load(defaultAppConfigPath) as TextAsset).text);
		}
		Debug.Log("- ACC - App config version: " + currentAppConfig.versionCode);
	}

	/// <summary>
	/// Makes the given config current and saves it, so it is used after a restart.
	/// </summary>
	public void updateAppConfig(AppConfig appConfig) {
		currentAppConfig = appConfig;
		XMLSerializer.Serialize<AppConfig>(savePath, appConfig);
	}

	public AdMediationProfile getAdMediationProfile() {
		return currentAppConfig.adMediationProfile;
	}
}
