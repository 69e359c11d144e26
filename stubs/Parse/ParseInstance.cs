// Stand-in for the Parse REST client's objects: a row (ParseInstance) and a query's rows (ParseInstanceCollection); each request is done a frame after it is sent.
using UnityEngine;
using Newtonsoft.Json.Linq;

public class ParseInstance {
	private readonly string _path;
	private readonly JObject _fields;
	private int _sentFrame = int.MaxValue;

	public string error;

	public bool isDone {
		get { return Time.frameCount > _sentFrame; }
	}

	public ParseInstance(string path, JObject fields) {
		_path = path;
		_fields = fields;
	}

	public void Set(string key, object value) {
		_fields[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
	}

	public T Get<T>(string key) {
		JToken value;
		return _fields.TryGetValue(key, out value) ? value.ToObject<T>() : default(T);
	}

	/// <summary>
	/// Saves the row as a new object of its class; it gets its objectId.
	/// </summary>
	public void Create() {
		send("POST", _path, _fields, null, null);
	}

	/// <summary>
	/// Saves the row's fields to the object with its objectId.
	/// </summary>
	public void Update() {
		JObject changes = (JObject)_fields.DeepClone();
		changes.Remove("objectId");
		send("PUT", _path + "/" + Get<string>("objectId"), changes, null, null);
	}

	internal void send(string method, string path, JObject body, string appID, string appKey) {
		JToken response;
		error = ParseServer.Request(method, path, null, body, appID ?? ParseREST.Instance.appID, appKey ?? ParseREST.Instance.restKey, out response);
		if(error == null)
			_fields.Merge(response);
		_sentFrame = Time.frameCount;
	}
}

public class ParseInstanceCollection {
	private int _sentFrame = int.MaxValue;

	public ParseInstance[] items;
	public string error;

	public bool isDone {
		get { return Time.frameCount > _sentFrame; }
	}

	internal void sent() {
		_sentFrame = Time.frameCount;
	}
}
