/*
 * Checks the boot and the remote services against the local Parse server: the Parse keys and first
 * scene, how the remote app config is chosen and kept, its failures, redeem codes, the Parse
 * object calls and the debug switch. The constructor hooks the four static RemoteServiceController
 * events into got. Dispose unhooks them and restores PARSE_DATA_DIR, so each test sees only its
 * own answers. AppConfigRows writes a fresh AppConfig table and points the server at it, so it has
 * to run before the fetch it is meant for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class BootTests : IDisposable {
	readonly List<string> got = new List<string>();
	/// <summary>
	/// Kept so Dispose can restore it, since AppConfigRows changes this variable for the whole
	/// process.
	/// </summary>
	readonly string parseDataDir = Environment.GetEnvironmentVariable("PARSE_DATA_DIR");
	readonly Action configDone;
	readonly Action<string> configFailed, redeemFailed;
	readonly Action<Dictionary<string, object>> redeemDone;

	public BootTests() {
		configDone = () => got.Add("configDone");
		configFailed = e => got.Add("configFailed " + e);
		redeemDone = r => got.Add("redeemed " + JsonConvert.SerializeObject(r));
		redeemFailed = e => got.Add("redeemFailed " + e);
		RemoteServiceController.OnGetRemoteAppConfigCompleted += configDone;
		RemoteServiceController.OnGetRemoteAppConfigFailed += configFailed;
		RemoteServiceController.OnRedeemCodeCompleted += redeemDone;
		RemoteServiceController.OnRedeemCodeFailed += redeemFailed;
	}

	public void Dispose() {
		RemoteServiceController.OnGetRemoteAppConfigCompleted -= configDone;
		RemoteServiceController.OnGetRemoteAppConfigFailed -= configFailed;
		RemoteServiceController.OnRedeemCodeCompleted -= redeemDone;
		RemoteServiceController.OnRedeemCodeFailed -= redeemFailed;
		Environment.SetEnvironmentVariable("PARSE_DATA_DIR", parseDataDir);
	}

	/// <summary>
	/// Points the Parse server at a fresh folder whose AppConfig rows are (forVersion, debug, versionCode).
	/// </summary>
	static void AppConfigRows(params (string forVersion, bool debug, int versionCode)[] rows) {
		// Each call gets a new folder named with a GUID, so tables never mix between calls or
		// tests.
		string dir = Path.Combine(Path.GetTempPath(), "boot-parse-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		JArray array = new JArray();
		foreach (var r in rows)
			array.Add(new JObject { { "appID", "com.elixis.capsuletoy" }, { "forVersion", r.forVersion }, { "debug", r.debug },
				{ "appConfig", "<AppConfig><versionCode>" + r.versionCode + "</versionCode><adMediationProfile><adNetworkProfiles>" +
					"<AdNetworkProfile><network>Chartboost</network></AdNetworkProfile></adNetworkProfiles></adMediationProfile></AppConfig>" } });
		File.WriteAllText(Path.Combine(dir, "AppConfig.json"), array.ToString());
		Environment.SetEnvironmentVariable("PARSE_DATA_DIR", dir);
	}

	static int LocalVersion() {
		return AppConfigController.GetInstance().currentAppConfig.versionCode;
	}

	[Fact]
	public void BootSetsUpParseFetchesConfigAndLoadsTheFirstScene() {
		Player.Start();
		// Before the fetch the config is the built-in one, version 1. After it, the server's
		// default data gives version 2, with weight 3 on the second network.
		Assert.Equal(1, LocalVersion());
		Player.Run("wait 0.5");

		PlatformInfo info = PlatformSettings.GetCurrentPlatformInfo();
		Assert.Equal(info.parseLBSysAPPID, ParseREST.Instance.appID);
		Assert.Equal(info.parseRestAPIID, ParseREST.Instance.restKey);
		Assert.Equal("CapsuleToy_Main", Application.loadedLevelName);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(new[] { "configDone" }, got);
		Assert.Equal(2, LocalVersion());
		Assert.Equal(3, AppConfigController.GetInstance().getAdMediationProfile().adNetworkProfiles[1].weight);
	}

	[Fact]
	public void RemoteConfigTakesTheVersionRowOfTheBuildsDebugFlagOnlyWhenNewerAndKeepsIt() {
		string save = Path.Combine(Path.GetTempPath(), "boot-save-" + Guid.NewGuid().ToString("N"));
		// Version rows win over the default row 3 here: the debug row 9 is skipped, and 5, listed
		// before 8, is taken.
		AppConfigRows(("", false, 3), ("1.0.0", true, 9), ("1.0.0", false, 5), ("1.0.0", false, 8));
		Player.Start(save);
		Player.Run("wait 0.5");
		Assert.Equal(5, LocalVersion());

		AppConfigRows(("", false, 7), ("1.0.0", false, 4));
		// Starting again with the same save keeps 5 at once. The fetched version row 4 is older
		// and is ignored, and so is the newer default 7, since a version row exists.
		Player.Start(save);
		Assert.Equal(5, LocalVersion());
		Player.Run("wait 0.5");
		Assert.Equal(5, LocalVersion());

		AppConfigRows(("", false, 4), ("2.0.0", false, 9));
		// With no 1.0.0 row the default 4 is the candidate, and it is still older than 5.
		RemoteServiceController.GetRemoteAppConfig();
		Player.Run("wait 0.5");
		Assert.Equal(5, LocalVersion());
		// Each fetch reports completion even when it changes nothing.
		Assert.Equal(new[] { "configDone", "configDone", "configDone" }, got);
	}

	[Fact]
	public void RemoteConfigFailsOfflineRefusedOrWithoutDefaultRow() {
		// The only default row here is a debug one, so this build finds no default data.
		AppConfigRows(("2.0.0", false, 9), ("", true, 9));
		Player.Start();
		Player.Run("wait 0.5");
		// The server refuses a query without an app ID.
		PlatformInfo info = PlatformSettings.GetCurrentPlatformInfo();
		string appID = info.parseLBSysAPPID;
		// An empty app ID makes the server refuse the query; the ID is put back right after.
		info.parseLBSysAPPID = "";
		RemoteServiceController.GetRemoteAppConfig();
		Player.Run("wait 0.1");
		info.parseLBSysAPPID = appID;
		Application.internetReachability = NetworkReachability.NotReachable;
		// Offline, the failure is reported at once, with no wait before the check.
		RemoteServiceController.GetRemoteAppConfig();
		Assert.Equal(new[] { "configFailed NO_REMOTE_DEFAULT_DATA", "configFailed SERVER_FAILED", "configFailed NO_INTERNET_CONNECTION" }, got);
		// None of the failures changes the built-in version 1.
		Assert.Equal(1, LocalVersion());
	}

	[Fact]
	public void RedeemCodeGivesRewardsOnceAndFailsForUnknownOrOffline() {
		Player.Start();
		Player.Run("wait 0.5");
		// Drops the boot's configDone so only the redeem answers remain.
		got.Clear();
		foreach (string code in new[] { "CAPSULE500", "CAPSULE500", "NOPE" }) {
			RemoteServiceController.RedeemCode(code);
			Player.Run("wait 0.2");
		}
		Application.internetReachability = NetworkReachability.NotReachable;
		RemoteServiceController.RedeemCode("WELCOME");
		// The first use gives 500 coins. Using the same code again, or an unknown code, fails with
		// a message naming the code.
		Assert.Equal(new[] { "redeemed {\"coin\":500}", "redeemFailed Redeem code already used: CAPSULE500",
			"redeemFailed Invalid redeem code: NOPE", "redeemFailed NO_INTERNET_CONNECTION" }, got);
	}

	[Fact]
	public void ParseControllerCreatesFindsUpdatesAndCallsCloudCode() {
		Player.Start();
		Player.Run("wait 0.5");
		var answers = new List<string>();
		ParseInstance created = null;
		ParseInstance[] found = null;
		RemoteServiceController.BoolParseInstanceArrayDelegate onFound = (ok, rows) => { answers.Add("find " + ok); found = rows; };

		ParseController.CreateParseObject("Score", new Dictionary<string, object> { { "name", "a" }, { "points", 3 } },
			(ok, p) => { answers.Add("create " + ok); created = p; });
		// The second row, with 5 points, shows that the find by points 3 filters; its callback
		// does nothing.
		ParseController.CreateParseObject("Score", new Dictionary<string, object> { { "name", "b" }, { "points", 5 } }, (ok, p) => { });
		Player.Run("wait 0.1");
		Assert.False(string.IsNullOrEmpty(created.Get<string>("objectId")));

		ParseController.FindParseObject("Score", new Dictionary<string, object> { { "points", 3 } }, onFound);
		Player.Run("wait 0.1");
		Assert.Equal("a", Assert.Single(found).Get<string>("name"));

		ParseController.UpdateParseObject(found[0], new Dictionary<string, object> { { "points", 7 } }, (ok, p) => answers.Add("update " + ok));
		Player.Run("wait 0.1");
		// Finding by both the name and the new points gives back the same objectId, so the update
		// changed the row instead of adding one.
		ParseController.FindParseObject("Score", new Dictionary<string, object> { { "name", "a" }, { "points", 7 } }, onFound);
		Player.Run("wait 0.1");
		Assert.Equal(created.Get<string>("objectId"), Assert.Single(found).Get<string>("objectId"));

		ParseController.CallCloudCode("claimRedeemCode", new Dictionary<string, object> { { "code", "WELCOME" }, { "appID", "com.elixis.capsuletoy" }, { "userID", "u1" } },
			(ok, p) => answers.Add("cloud " + ok + " " + p.Get<string>("result")));
		// A null parameter set is accepted, and the unknown function fails with its error text.
		ParseController.CallCloudCode("noSuchFunction", null, (ok, p) => answers.Add("cloud " + ok + " " + p.error));
		Player.Run("wait 0.1");

		// Clearing the keys makes the next find fail and hand back null rows.
		ParseREST.Instance.init(null, null);
		ParseController.FindParseObject("Score", null, onFound);
		Player.Run("wait 0.1");
		Assert.Null(found);
		Assert.Equal(new[] { "create True", "find True", "update True", "find True", "cloud True {\"coin\":100}",
			"cloud False Invalid function: noSuchFunction", "find False" }, answers);
	}

	[Fact]
	public void DebugIsSetOnlyWithDebugFlagSwitchAndListedId() {
		Player.Start();
		DebugSetting debug = DebugSetting.GetInstance();
		// isDebugSet needs the platform's debug flag, isDebugOn and an entry with this id switched
		// on.
		debug.l_debugClass.Add(new DebugClass { id = "speed", isOn = true });
		debug.isDebugOn = true;
		// The flag lives on the shared PlatformSettings instance, so finally puts it back even
		// when an assert fails.
		bool flag = PlatformSettings.GetInstance().isDebug;
		try {
			PlatformSettings.GetInstance().isDebug = false;
			Assert.False(debug.isDebugSet("speed"));
			PlatformSettings.GetInstance().isDebug = true;
			Assert.True(debug.isDebugSet("speed"));
			Assert.False(debug.isDebugSet("other"));
			debug.isDebugOn = false;
			Assert.False(debug.isDebugSet("speed"));
		}
		finally {
			PlatformSettings.GetInstance().isDebug = flag;
		}
	}
}
