// Stand-in for the Unity engine's API: Resources.Load from the Resources/ folder (GAME_RESOURCES overrides), TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_bytes = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(string name, byte[] bytes) { m_name = name; m_bytes = bytes; }
		public string text
		{
			get
			{
				int start = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, start, m_bytes.Length - start);
			}
		}
		public byte[] bytes { get { return m_bytes; } }
		public override string ToString() { return text; }
	}

	/// <summary>
	/// Loads by path without extension: .txt/.xml/.json/.bytes/.csv as TextAsset, .png/.jpg as Texture2D,
	/// .wav/.ogg/.mp3 as AudioClip. Null when missing or of another type.
	/// </summary>
	public static class Resources
	{
		static readonly string[] textExt = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };
		static readonly string[] imageExt = { ".png", ".jpg", ".jpeg" };
		static readonly string[] audioExt = { ".wav", ".ogg", ".mp3" };
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static string RootPath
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
			if (path == null) return null;
			Object o = LoadFile(path.Replace('\\', '/').Trim('/'));
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> l = new List<Object>();
			string dir = Path.Combine(RootPath, path ?? "");
			if (!Directory.Exists(dir)) return l.ToArray();
			HashSet<string> names = new HashSet<string>();
			foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
			{
				string rel = Path.GetRelativePath(RootPath, f).Replace('\\', '/');
				string noExt = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
				if (!names.Add(noExt)) continue;
				Object o = Load(noExt, type);
				if (o != null) l.Add(o);
			}
			return l.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static void UnloadUnusedAssets() { }

		static Object LoadFile(string path)
		{
			Object o;
			if (cache.TryGetValue(path, out o)) return o;
			string baseName = Path.Combine(RootPath, path);
			string name = Path.GetFileName(path);
			o = null;
			foreach (string ext in textExt)
				if (File.Exists(baseName + ext)) { o = new TextAsset(name, File.ReadAllBytes(baseName + ext)); break; }
			if (o == null)
				foreach (string ext in imageExt)
					if (File.Exists(baseName + ext)) { Texture2D t = new Texture2D(2, 2); t.LoadImage(File.ReadAllBytes(baseName + ext)); t.name = name; o = t; break; }
			if (o == null)
				foreach (string ext in audioExt)
					if (File.Exists(baseName + ext)) { o = AudioClip.FromFile(name, File.ReadAllBytes(baseName + ext)); break; }
			if (o != null) cache[path] = o;
			return o;
		}
	}
}
