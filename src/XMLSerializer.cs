using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Saves objects as XML files in the save folder (Application.persistentDataPath) and reads them back.
/// </summary>
public static class XMLSerializer {
	/// <summary>
	/// The Easy Save settings that match where Serialize writes, for ES2.Exists.
	/// </summary>
	public static ES2Settings ES2Config = new ES2Settings();

	public static void Serialize<T>(string fileName, T obj) {
		string path = Path.Combine(Application.persistentDataPath, fileName);
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		using(StreamWriter writer = new StreamWriter(path)) {
			new XmlSerializer(typeof(T)).Serialize(writer, obj);
		}
	}

	/// <summary>
	/// Reads a file written by Serialize; gives default(T) when it is missing or unreadable.
	/// </summary>
	public static T Deserialize<T>(string fileName) {
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if(!File.Exists(path)) {
			Debug.LogWarning("! XMLS ! No file: " + fileName);
			return default(T);
		}
		return DeserializeText<T>(File.ReadAllText(path));
	}

	/// <summary>
	/// Parses XML text; gives default(T) when the text is empty or not a T.
	/// </summary>
	public static T DeserializeText<T>(string xmlText) {
		if(string.IsNullOrEmpty(xmlText))
			return default(T);
		try {
			using(StringReader reader = new StringReader(xmlText)) {
				return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
			}
		}
		catch(InvalidOperationException e) {
			Debug.LogWarning("! XMLS ! Cannot read " + typeof(T).Name + ": " + (e.InnerException ?? e).Message);
			return default(T);
		}
	}
}
