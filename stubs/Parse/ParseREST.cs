// Stand-in for the Parse REST client: the app keys (ParseREST) and requests on a class or cloud function path (ParseClass), answered by ParseServer.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public class ParseREST {
	private static ParseREST _Instance;

	public static ParseREST Instance {
		get {
			if(_Instance == null)
				_Instance = new ParseREST();
			return _Instance;
		}
	}

	public string appID;
	public string restKey;

	public void init(string appID, string restKey) {
		this.appID = appID;
		this.restKey = restKey;
	}
}

/// <summary>
/// A server path: "/classes/&lt;class&gt;" or "/functions/&lt;name&gt;". Requests without an app ID or key use those of
/// ParseREST.Instance.init. There are no users here, so no session token is ever set.
/// </summary>
public class ParseClass {
	public readonly string path;

	public ParseClass(string path) {
		this.path = path;
	}

	public ParseInstanceCollection List(string query, string appID = null, string appKey = null, bool dontSetSessionToken = false) {
		ParseInstanceCollection collection = new ParseInstanceCollection();
		JToken response;
		collection.error = ParseServer.Request("GET", path, query, null, appID ?? ParseREST.Instance.appID, appKey ?? ParseREST.Instance.restKey, out response);
		if(collection.error == null)
			collection.items = response["results"].Select(row => new ParseInstance(path, (JObject)row)).ToArray();
		collection.sent();
		return collection;
	}

	public ParseInstance New() {
		return new ParseInstance(path, new JObject());
	}

	/// <summary>
	/// The function's answer is the instance's "result".
	/// </summary>
	public ParseInstance CallCloudCode(Dictionary<string, object> data, string appID = null, string appKey = null, bool dontSetSessionToken = false) {
		ParseInstance instance = New();
		instance.send("POST", path, data == null ? new JObject() : JObject.FromObject(data), appID, appKey);
		return instance;
	}
}
