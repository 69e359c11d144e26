/*
 * Offers static entry points for remote services, backed by ParseController, and reports outcomes
 * through static events. The services are Parse setup, fetching the remote app config, calling
 * cloud functions and redeeming codes. Each request entry point checks internet reachability first
 * and raises its own failure event with NO_INTERNET_CONNECTION when offline. The private callbacks
 * turn Parse results into events. For the app config, the callback may also replace the local
 * AppConfig when the remote versionCode is higher.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class RemoteServiceController : MonoBehaviour {
	public delegate void BoolParseInstanceArrayDelegate(bool succeed, ParseInstance[] pInstances);
	public delegate void BoolParseInstanceDelegate(bool succeed, ParseInstance pInstance);
	/// <summary>
	/// These events are static, so subscribers stay referenced across scenes until they
	/// unsubscribe.
	/// </summary>
	public static event Action OnGetRemoteAppConfigCompleted;
	public static event Action<string> OnGetRemoteAppConfigFailed;
	public static event Action<Dictionary<string, object>> OnRedeemCodeCompleted;
	public static event Action<string> OnRedeemCodeFailed;
	public static event Action<string> OnCallServerFailed;

	private static RemoteServiceController _Instance;

	/// <summary>
	/// Unlike ParseController, this never creates an instance; it returns null until one has run
	/// Awake.
	/// </summary>
	public static RemoteServiceController GetInstance() {
		return _Instance;
	}

	void Awake() {
		if(FindObjectsOfType(typeof(RemoteServiceController)).Length > 1) {  // if there are more than one RemoteServiceController
			Debug.LogWarning("More than 1 RemoteServiceController. Delete. Return.");
			// Destroy the gameObject we are attached to in case this
			//  isn't the one the user destroys
			DestroyImmediate(gameObject);
			// return from the Awake function so the rest of the code in this
			// instance doesn't run
			return;
		}
		
		_Instance = this;

		// Only the first surviving instance is kept across scene loads.
		DontDestroyOnLoad(gameObject);
	}

	public static void InitParse(string appID, string restAPIID) {
		ParseREST.Instance.init(appID, restAPIID);
	}

	public static void GetRemoteAppConfig() {
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			Debug.Log("- RSC - GetRemoteAppConfig");

			PlatformInfo pInfo = PlatformSettings.GetCurrentPlatformInfo();

			// Queries AppConfig rows by bundle ID, using the platform's own Parse app ID and key
			// without a session token.
			ParseController.FindParseObject("AppConfig",
											new Dictionary<string, object> { { "appID", pInfo.bundleID } },
											onAppConfigFetched,
											pInfo.parseLBSysAPPID,
											pInfo.parseLBSysAPPKey,
											true);
		}
		else {
			Debug.LogWarning("! RSC ! Cannot start remote App config fetching as there is no internet connectivity");

			if(OnGetRemoteAppConfigFailed != null)
				OnGetRemoteAppConfigFailed(ErrorCode.NO_INTERNET_CONNECTION);
		}
	}
	private static void onAppConfigFetched(bool succeed, ParseInstance[] pInstances) {
		string error = null;

		if(succeed) {
			if(pInstances != null) {
				Debug.Log("- RSC - App Config Instance Got: " + pInstances.Length);

				int localVersion = AppConfigController.GetInstance().currentAppConfig.versionCode;
				string platformVersion = PlatformSettings.GetCurrentPlatformInfo().version;
				bool debug = PlatformSettings.GetInstance().isDebug;
				bool foundVersion = false;
				AppConfig defaultAppConfig = null;
				AppConfig matchedVersionAppConfig = null;

				// A row counts only if its debug flag equals the local build's. Rows with an empty
				// forVersion are defaults, and a later default overwrites an earlier one.
				foreach(ParseInstance pInstance in pInstances) {
					if(pInstance != null) {
						string version = pInstance.Get<string>("forVersion");
						string appConfigInXML = pInstance.Get<string>("appConfig");
						bool instanceDebug = pInstance.Get<bool>("debug");

						if(instanceDebug == debug) {
							if(version == string.Empty) {
								defaultAppConfig = XMLSerializer.DeserializeText<AppConfig>(appConfigInXML);
							}

							if(version == platformVersion) {
								foundVersion = true;
								matchedVersionAppConfig = XMLSerializer.DeserializeText<AppConfig>(appConfigInXML);

								// Later rows are not examined; any default found so far is ignored
								// because foundVersion takes precedence.
								break;  // we've found what we were looking for, so don't even proceed
							}
						}
					}
				}

				if(!foundVersion) {
					if(defaultAppConfig == null) {
						Debug.LogWarning("! RSC ! Should not be happening. Plz check if there is default data set at server.");
						error = "NO_REMOTE_DEFAULT_DATA";
					}
					else {
						// Only a strictly higher versionCode replaces local data. For example,
						// local 5 and remote 7 updates, while remote 5 keeps local.
						if(defaultAppConfig.versionCode > localVersion) {
							Debug.Log("- RSC - Remote App Config Fetched. Use REMOTE DEFAULT data (" + defaultAppConfig.versionCode + ")");
							AppConfigController.GetInstance().updateAppConfig(defaultAppConfig);
						}
						else {
							Debug.Log("- RSC - Remote App Config Fetched. Use LOCAL DEFAULT data");
						}
					}
				}
				else {
					// foundVersion with a null config means DeserializeText returned null for that
					// row's XML.
					if(matchedVersionAppConfig == null) {
						Debug.LogWarning("! RSC ! Should not be happening. Plz check if App Config with version " + platformVersion + " is correctly set at server.");
						error = "NO_REMOTE_MATCHED_VERSION";
					}
					else {
						if(matchedVersionAppConfig.versionCode > localVersion) {
							Debug.Log("- RSC - Remote App Config Fetched. Use REMOTE data for version: " + platformVersion + " (" + matchedVersionAppConfig.versionCode + ")");
							AppConfigController.GetInstance().updateAppConfig(matchedVersionAppConfig);
						}
						else {
							Debug.Log("- RSC - Remote App Config Fetched. Use LOCAL SAVED data");
						}
					}
				}
			}
			else {
				Debug.LogWarning("! RSC ! Server returned null data");
				error = ErrorCode.SERVER_RETURNED_NULL;
			}
		}
		else {
			Debug.LogWarning("! RSC ! Server failed returning App Config");
			error = "SERVER_FAILED";
		}

		// Completed is raised even when the local config was kept; every error path raises Failed
		// with its code instead.
		if(string.IsNullOrEmpty(error)) {
			if(OnGetRemoteAppConfigCompleted != null)
				OnGetRemoteAppConfigCompleted();
		}
		else {
			if(OnGetRemoteAppConfigFailed != null)
				OnGetRemoteAppConfigFailed(error);
		}
	}

	public static void CallServer(string funcName,
								  Dictionary<string, object> data = null,
								  BoolParseInstanceDelegate handler = null) {
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			Debug.Log("- RSC - CallServer");

			// Only offline failures raise OnCallServerFailed; server errors reach just the
			// handler.
			ParseController.CallCloudCode(funcName, data, handler);
		}
		else {
			Debug.LogWarning("! RSC ! Cannot start calling server as there is no internet connectivity");

			if(OnCallServerFailed != null)
				OnCallServerFailed(ErrorCode.NO_INTERNET_CONNECTION);
		}
	}

	public static void RedeemCode(string code) {
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			// Reachability is checked here too, so offline redeem attempts raise
			// OnRedeemCodeFailed rather than OnCallServerFailed.
			CallServer("claimRedeemCode",
					   new Dictionary<string, object> { { "userID", SystemInfo.deviceUniqueIdentifier },
														{ "appID", PlatformSettings.GetInstance().currentBundleID },
														{ "code", code } },
					   onCodeRedeemed);
		} else {
			Debug.LogWarning("! RSC ! Cannot start redeem code as there is no internet connectivity");

			if(OnRedeemCodeFailed != null)
				OnRedeemCodeFailed(ErrorCode.NO_INTERNET_CONNECTION);
		}
	}
	private static void onCodeRedeemed(bool succeed, ParseInstance pInstance) {
		if(succeed) {
			Debug.Log("- RSC -  Code Redeemed Succeeded: " + pInstance.Get<string>("result"));

			// The result field is parsed as a JSON object; for example {"coins":100} gives a
			// dictionary with key coins, while JSON null gives null and is reported as
			// NULL_REWARDS.
			Dictionary<string, object> rewards = JsonConvert.DeserializeObject<Dictionary<string, object>>(pInstance.Get<string>("result"));
			if(rewards != null) {
				if(OnRedeemCodeCompleted != null) {
					OnRedeemCodeCompleted(rewards);
				}
			}
			else {
				if(OnRedeemCodeFailed != null) {
					OnRedeemCodeFailed("NULL_REWARDS");
				}
			}
		}
		else {
			// The failure event carries the instance's error text.
			Debug.LogWarning("- RSC - Code Redeemed Failed: " + pInstance.error);

			if(OnRedeemCodeFailed != null)
				OnRedeemCodeFailed(pInstance.error);
		}
	}

}
