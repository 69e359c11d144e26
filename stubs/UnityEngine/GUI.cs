// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; GUI.Click makes the next OnGUI pass's button with that text return true.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<string> pending = new List<string>();
		static readonly List<string> current = new List<string>();

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		/// <summary>In the next OnGUI pass, GUI.Button with this text returns true (once).</summary>
		public static void Click(string text) { pending.Add(text); }

		internal static void BeginPass() { current.AddRange(pending); pending.Clear(); }
		internal static void EndPass() { current.Clear(); }
		internal static void Clear() { pending.Clear(); current.Clear(); }

		public static bool Button(Rect position, string text) { return current.Remove(text); }
		public static bool RepeatButton(Rect position, string text) { return Button(position, text); }
		public static bool Toggle(Rect position, bool value, string text) { return Button(position, text) ? !value : value; }
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
	}
}
