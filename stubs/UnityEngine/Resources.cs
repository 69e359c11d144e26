// Stand-in for the Unity engine's API: Resources.Load from the Resources/ folder (GAME_RESOURCES overrides), TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		internal TextAsset(string name, byte[] bytes) { m_name = name; m_bytes = bytes; }
		public string text { get { return new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	/// <summary>
	/// Loads by path without extension from &lt;app base dir&gt;/Resources (or GAME_RESOURCES): .txt/.xml/.json as
	/// TextAsset, .png as Texture2D, .wav as AudioClip, each named after its file. Null when missing or of another type.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static string Root
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env;
			}
		}

		internal static void ClearCache() { cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = path == null ? null : LoadFile(path.Replace('\\', '/').Trim('/'));
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		/// <summary>Every asset of the type in the folder and below.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> l = new List<T>();
			string dir = Path.Combine(Root, path ?? "");
			if (!Directory.Exists(dir)) return l.ToArray();
			foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
				T o = Load<T>(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
				if (o != null && !l.Contains(o)) l.Add(o);
			}
			return l.ToArray();
		}

		static Object LoadFile(string path)
		{
			Object o;
			if (cache.TryGetValue(path, out o)) return o;
			string name = Path.GetFileName(path);
			foreach (string ext in new[] { ".txt", ".xml", ".json", ".png", ".wav" })
			{
				string file = Path.Combine(Root, path) + ext;
				if (!File.Exists(file)) continue;
				byte[] data = File.ReadAllBytes(file);
				if (ext == ".png") { Texture2D t = new Texture2D(0, 0) { name = name }; t.LoadImage(data); o = t; }
				else if (ext == ".wav") o = new AudioClip { name = name };
				else o = new TextAsset(name, data);
				break;
			}
			if (o != null) cache[path] = o;
			return o;
		}
	}
}
