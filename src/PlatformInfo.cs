/// <summary>
/// The running platform's build values and service IDs, read from its settings file.
/// </summary>
public class PlatformInfo {
	public string bundleID;
	public string version;
	/// <summary>
	/// The app's ID at the platform's store.
	/// </summary>
	public string platformID;
	public string parseLBSysAPPID;
	public string parseLBSysAPPKey;
	public string parseRestAPIID;
	public string ChartBoostID;
	public string ChartBoostSignature;
	public string heyzapID;
}
