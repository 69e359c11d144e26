// Stand-in for the Parse server: each class's rows as a JSON array in a folder (PARSE_DATA_DIR, else the starting rows shipped in Resources/ParseServer); what runs write goes to <save folder>/Parse.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal static class ParseServer {
	/// <summary>
	/// Answers one REST request: the error text, or null and the response.
	/// </summary>
	public static string Request(string method, string path, string query, JObject body, string appID, string restKey, out JToken response) {
		response = null;
		if(Application.internetReachability == NetworkReachability.NotReachable)
			return "The Internet connection appears to be offline.";
		if(string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(restKey))
			return "unauthorized";

		string[] parts = path.Trim('/').Split('/');
		if(parts[0] == "functions" && parts.Length == 2) {
			if(parts[1] == "claimRedeemCode")
				return claimRedeemCode(body, out response);
			return "Invalid function: " + parts[1];
		}
		if(parts[0] != "classes" || parts.Length < 2)
			return "Invalid path: " + path;

		JArray rows = load(parts[1]);
		if(method == "GET") {
			response = new JObject { { "results", new JArray(rows.Where(row => matches((JObject)row, query))) } };
			return null;
		}
		if(method == "POST") {
			JObject row = (JObject)body.DeepClone();
			row["objectId"] = Guid.NewGuid().ToString("N").Substring(0, 10);
			rows.Add(row);
			store(parts[1], rows);
			response = new JObject { { "objectId", row["objectId"] } };
			return null;
		}
		if(method == "PUT" && parts.Length == 3) {
			JObject row = rows.FirstOrDefault(r => (string)r["objectId"] == parts[2]) as JObject;
			if(row == null)
				return "Object not found for update.";
			row.Merge(body);
			store(parts[1], rows);
			response = new JObject();
			return null;
		}
		return "Invalid request: " + method + " " + path;
	}

	/// <summary>
	/// A known code of the app, not yet used by this user, gives its rewards as a JSON string and is marked used.
	/// </summary>
	static string claimRedeemCode(JObject data, out JToken response) {
		response = null;
		string code = (string)data["code"], userID = (string)data["userID"], appID = (string)data["appID"];
		JToken codeRow = load("redeemCodes").FirstOrDefault(r => (string)r["code"] == code && (string)r["appID"] == appID);
		if(codeRow == null)
			return "Invalid redeem code: " + code;

		JArray used = load("redeemedCodes");
		if(used.Any(r => (string)r["code"] == code && (string)r["userID"] == userID))
			return "Redeem code already used: " + code;
		used.Add(new JObject { { "code", code }, { "userID", userID } });
		store("redeemedCodes", used);

		response = new JObject { { "result", codeRow["rewards"].ToString(Formatting.None) } };
		return null;
	}

	/// <summary>
	/// The query is empty (every row) or where={"key":"value",...}, each an equality compared as text.
	/// </summary>
	static bool matches(JObject row, string query) {
		if(string.IsNullOrEmpty(query) || !query.StartsWith("where="))
			return true;
		return JObject.Parse(query.Substring("where=".Length)).Properties().All(p => text(row[p.Name]) == text(p.Value));
	}

	static string text(JToken token) {
		JValue value = token as JValue;
		if(value == null)
			return token == null ? null : token.ToString(Formatting.None);
		return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The rows a run has written, else the starting rows, else none.
	/// </summary>
	static JArray load(string className) {
		string file = Path.Combine(savedDir(), className + ".json");
		if(!File.Exists(file))
			file = Path.Combine(dataDir(), className + ".json");
		return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
	}

	static void store(string className, JArray rows) {
		Directory.CreateDirectory(savedDir());
		File.WriteAllText(Path.Combine(savedDir(), className + ".json"), rows.ToString());
	}

	static string savedDir() {
		return Path.Combine(Application.persistentDataPath, "Parse");
	}

	/// <summary>
	/// PARSE_DATA_DIR, else the starting rows copied with the build's Resources.
	/// </summary>
	static string dataDir() {
		string dir = Environment.GetEnvironmentVariable("PARSE_DATA_DIR");
		return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources", "ParseServer") : dir;
	}
}
