// The Player: does the engine's part for the game's scripts. It builds each scene's objects in code, starts the
// `init` scene, then runs frames only when told, one command a line from stdin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class SceneAttribute : Attribute {
	public string name;
	public int order;
	public SceneAttribute(string name, int order = 0) { this.name = name; this.order = order; }
}

public static class Player {
	static readonly StringBuilder _Record = new StringBuilder();
	static TextWriter _Console;

	public static void Main(string[] args) {
		Start(Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save");
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") break;
			try { Run(line); } catch (Exception e) { Console.WriteLine("? " + line + ": " + e.Message); }
		}
	}

	/// <summary>
	/// A fresh engine and save folder (a temporary one unless given), then the init scene. No frame runs yet.
	/// </summary>
	public static void Start(string saveDir = null) {
		if (_Console == null) {
			_Console = Console.Out;
			Console.SetOut(new Tee());
		}
		Engine.Reset();
		Application.persistentDataPath = saveDir ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "capsuletoy-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		Engine.SceneBuilder = Build;
		Build("init");
	}

	/// <summary>
	/// Calls every [Scene(name)] method of the Player, in order, as one scene load.
	/// </summary>
	public static void Build(string scene) {
		Engine.BeginLoad();
		var parts = typeof(Player).Assembly.GetTypes()
			.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.SelectMany(m => m.GetCustomAttributes<SceneAttribute>().Where(a => a.name == scene).Select(a => (m, a.order)))
			.OrderBy(p => p.order).ThenBy(p => p.m.DeclaringType.Name + "." + p.m.Name);
		foreach (var p in parts) p.m.Invoke(null, null);
		Engine.EndLoad();
	}

	/// <summary>
	/// Runs one command and returns what was printed meanwhile.
	/// </summary>
	public static string Run(string line) {
		int from = _Record.Length;
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return string.Empty;
		string arg = w.Length > 1 ? string.Join(" ", w.Skip(1)) : null;
		switch (w[0]) {
			case "wait":
				int frames = Mathf.RoundToInt(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 60);
				for (int i = 0; i < frames; i++) Engine.Frame();
				break;
			case "click": Send(arg, "OnClick"); break;
			case "press":
				GameObject go = Find(arg);
				if (Takes(go)) { go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver); }
				break;
			case "key": Input.SetButtonDown(arg); break;
			case "tap": Input.SetTap(); break;
			case "gui": GUI.Click(arg); break;
			case "show": Show(); break;
			case "menu": Menu(w[1], w.Length > 2 ? w[2] : null); break;
			case "quit": break;
			default: Console.WriteLine("? unknown command: " + w[0]); break;
		}
		return _Record.ToString(from, _Record.Length - from);
	}

	/// <summary>
	/// An object by name among the active ones (then the inactive), or by a path "parent/child".
	/// </summary>
	public static GameObject Find(string name) {
		var all = Engine.Objects.ToList();
		Func<GameObject, bool> match = name.Contains("/") ? (g => Path(g) == name || Path(g).EndsWith("/" + name)) : (g => g.name == name);
		GameObject go = all.FirstOrDefault(g => g.activeInHierarchy && match(g)) ?? all.FirstOrDefault(match);
		if (go == null) Console.WriteLine("? no object: " + name);
		return go;
	}

	static void Send(string name, string message) {
		GameObject go = Find(name);
		if (Takes(go)) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// A touch reaches an object as the UI camera's ray would: not through a collider that is off.
	/// </summary>
	static bool Takes(GameObject go) {
		if (go == null) return false;
		Collider c = go.GetComponent<Collider>();
		if (c != null && !c.enabled) { Console.WriteLine("? " + go.name + " takes no touch"); return false; }
		return true;
	}

	static void Menu(string name, string item) {
		GameObject go = Find(name);
		if (go == null) return;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				foreach (ContextMenu cm in m.GetCustomAttributes<ContextMenu>(true))
					if (cm.menuItem == item) { m.Invoke(mb, null); return; }
		Console.WriteLine("? no menu item: " + item);
	}

	static string Path(GameObject g) {
		return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
	}

	/// <summary>
	/// What the screen holds: each active label's text, sprite's name and colour, texture and slider's value.
	/// </summary>
	static void Show() {
		foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy)) {
			foreach (UILabel l in g.GetComponents<UILabel>()) if (l.enabled) Console.WriteLine(Path(g) + ": label \"" + l.text + "\"");
			foreach (UISprite s in g.GetComponents<UISprite>()) if (s.enabled) Console.WriteLine(Path(g) + ": sprite " + s.spriteName + " " + s.color);
			foreach (UITexture t in g.GetComponents<UITexture>()) if (t.enabled) Console.WriteLine(Path(g) + ": texture " + (t.mainTexture != null ? t.mainTexture.name : "none"));
			foreach (UISlider s in g.GetComponents<UISlider>()) Console.WriteLine(Path(g) + ": slider " + s.value.ToString("0.00"));
		}
	}

	/// <summary>
	/// Prints to the console and keeps a copy for Run's answer.
	/// </summary>
	class Tee : TextWriter {
		public override Encoding Encoding { get { return Encoding.UTF8; } }
		public override void Write(char value) { _Record.Append(value); _Console.Write(value); }
		public override void Write(string value) { _Record.Append(value); _Console.Write(value); }
	}
}
