/// <summary>
/// The app's tunable config, kept as XML (the local default in Resources, remote copies at the Parse server);
/// a higher versionCode is newer.
/// </summary>
public class AppConfig {
	public int versionCode;
	public AdMediationProfile adMediationProfile = new AdMediationProfile();
}
