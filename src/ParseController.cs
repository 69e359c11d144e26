/*
 * Runs Parse REST requests as coroutines on one persistent ParseController: class queries, object
 * updates, object creation and cloud function calls. Each public static method gets or creates the
 * shared instance and starts a private coroutine on it. The coroutine builds the request through
 * ParseClass or ParseInstance and polls isDone once per frame. It then passes success or failure
 * to the caller's delegate, with a non-empty error string meaning failure. _Instance is shared
 * state, set by GetInstance or Awake; a duplicate instance destroys its own GameObject in Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ParseController : MonoBehaviour {
	/// <summary>
	/// Every coroutine runs on this instance, so destroying its GameObject stops pending requests
	/// and their handlers are never called.
	/// </summary>
	private static ParseController _Instance;

	public ParseController() {
	}
	/// <summary>
	/// Creates a GameObject named ParseController on first use, so the static helpers work without
	/// one placed in the scene; it is kept across scene loads, so pending requests still answer.
	/// </summary>
	public static ParseController GetInstance() {
		// Unity's overloaded == also treats a destroyed object as null, so a destroyed instance is
		// replaced here.
		if(_Instance == null) {
			GameObject gObj = new GameObject("ParseController");
			DontDestroyOnLoad(gObj);
			// AddComponent runs Awake at once, which already sets _Instance; this assignment
			// repeats it.
			_Instance = gObj.AddComponent<ParseController>();
		}
		return _Instance;
	}

	void Awake() {
		// The count includes this object, so more than one means another ParseController already
		// exists.
		if(FindObjectsOfType(typeof(ParseController)).Length > 1) {  // if there are more than one ParseController
			Debug.LogWarning("More than 1 ParseController. Delete. Return.");
			// Destroy the gameObject we are attached to in case this
			//  isn't the one the user destroys
			DestroyImmediate(gameObject);
			// return from the Awake function so the rest of the code in this
			// instance doesn't run
			return;
		}
		
		_Instance = this;
	}

	public static void FindParseObject(string className,
									   Dictionary<string, object> whereData,
									   RemoteServiceController.BoolParseInstanceArrayDelegate handler,
									   string appID = null,
									   string appKey = null,
									   bool dontSetSessionToken = false) {
		// The receiver GetInstance() is evaluated before the argument, so _Instance is set by the
		// time findParseObject is read from it.
		GetInstance().StartCoroutine(_Instance.findParseObject(className,
															   whereData,
															   handler,
															   appID,
															   appKey,
															   dontSetSessionToken));
	}
	private IEnumerator findParseObject(string className,
									   Dictionary<string, object> whereData,
									   RemoteServiceController.BoolParseInstanceArrayDelegate handler,
									   string appID = null,
									   string appKey = null,
									   bool dontSetSessionToken = false) {
		ParseClass inspectClass = new ParseClass("/classes/" + className);
		ParseInstanceCollection piCollection = null;
		string data = string.Empty;

		if(whereData != null) {
			// Each pair becomes a quoted string match; for example {appID: com.a} yields
			// where={"appID":"com.a"}, and non-string values are written through their ToString.
			data = "where={";
			foreach(KeyValuePair<string, object> kvp in whereData) {
				data += "\"" + kvp.Key + "\":\"" + kvp.Value + "\",";
			}
			// Drops the comma left after the last pair; an empty dictionary leaves no comma and
			// yields where={}.
			if(data.EndsWith(","))
				data = data.Remove(data.Length - 1, 1);
			data += "}";
			
			piCollection = inspectClass.List(data, appID, appKey, dontSetSessionToken);
		}
		else {
			// With no filter, an empty query string is passed.
			piCollection = inspectClass.List(data, appID, appKey, dontSetSessionToken);
		}

		// Yielding null resumes next frame, so the handler always runs in a later frame than the
		// call.
		while(!piCollection.isDone) { 
			// Wait until we're done getting data...
			yield return null;
		}

		if(!string.IsNullOrEmpty(piCollection.error)) {
			Debug.Log("Error: " + piCollection.error);
			// On failure the handler receives a null array, so callers must check succeed before
			// reading it.
			handler(false, null);
		}
		else {
			handler(true, piCollection.items);
		}
	}

	public static void UpdateParseObject(ParseInstance pInstance,
										 Dictionary<string, object> updateTo,
										 RemoteServiceController.BoolParseInstanceDelegate handler) {
		GetInstance().StartCoroutine(_Instance.updateParseObject(pInstance, updateTo, handler));
	}
	private IEnumerator updateParseObject(ParseInstance pInstance,
										 Dictionary<string, object> updateTo,
										 RemoteServiceController.BoolParseInstanceDelegate handler) {
		// Fields are set locally before Update sends them; updateTo must not be null, since
		// foreach over it runs first.
		foreach(KeyValuePair<string, object> kvp in updateTo) {
			pInstance.Set(kvp.Key, kvp.Value);
		}
		pInstance.Update();

		while(!pInstance.isDone) {
			// Wait until we're done getting data...
			yield return null;
		}
		if(!string.IsNullOrEmpty(pInstance.error)) {
			Debug.Log("Error: " + pInstance.error);
			// The same instance goes to the handler on both outcomes, so callers can read error
			// from it.
			handler(false, pInstance);
		}
		else {
			handler(true, pInstance);
		}
	}

	public static void CreateParseObject(string className,
										 Dictionary<string, object> createData,
										 RemoteServiceController.BoolParseInstanceDelegate handler) {
		GetInstance().StartCoroutine(GetInstance().createParseObject(className, createData, handler));
	}
	private IEnumerator createParseObject(string className,
										 Dictionary<string, object> createData,
										 RemoteServiceController.BoolParseInstanceDelegate handler) {
		Debug.Log("- PC - Create Parse Object");

		ParseClass inspectClass = new ParseClass("/classes/" + className);
		ParseInstance pInstance = inspectClass.New();

		// All fields are set before Create sends the object; createData must not be null.
		foreach(KeyValuePair<string, object> kvp in createData) {
			pInstance.Set(kvp.Key, kvp.Value);
		}
		pInstance.Create();

		while(!pInstance.isDone) {
			// Wait until we're done getting data...
			yield return null;
		}

		if(!string.IsNullOrEmpty(pInstance.error)) {
			Debug.Log("- PC - Create Parse Object Failed: " + pInstance.error);
			handler(false, pInstance);
		}
		else {
			Debug.Log("- PC - Create Parse Object: Success");
			handler(true, pInstance);
		}
	}

	public static void CallCloudCode(string funcName,
									 Dictionary<string, object> data,
									 RemoteServiceController.BoolParseInstanceDelegate handler,
									 string appID = null,
									 string appKey = null,
									 bool dontSetSessionToken = false) {
		GetInstance().StartCoroutine(GetInstance().callCloudCode(funcName,
																 data,
																 handler,
																 appID,
																 appKey,
																 dontSetSessionToken));
	}
	private IEnumerator callCloudCode(string funcName,
									 Dictionary<string, object> data,
									 RemoteServiceController.BoolParseInstanceDelegate handler,
									 string appID = null,
									 string appKey = null,
									 bool dontSetSessionToken = false) {
		Debug.Log("- PC - Call Cloud Code: " + funcName);

		// Cloud functions use the /functions/ path, and their arguments go in the call itself
		// rather than through Set.
		ParseClass inspectClass = new ParseClass("/functions/" + funcName);
		ParseInstance pInstance = inspectClass.CallCloudCode(data, appID, appKey, dontSetSessionToken);

		while(!pInstance.isDone) {
			// Wait until we're done getting data...
			yield return null;
		}

		if(!string.IsNullOrEmpty(pInstance.error)) {
			Debug.Log("- PC - Call Cloud Code Failed: " + pInstance.error);
			// Only this coroutine treats the handler as optional, which lets CallServer pass none.
			if(handler != null)
				handler(false, pInstance);
		}
		else {
			Debug.Log("- PC - Call Cloud Code Succeeded");
			if(handler != null)
				handler(true, pInstance);
		}
	}
}
