// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; GUI.Click makes the next OnGUI pass's button with that text return true.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<string> pending = new List<string>();
		static readonly List<string> current = new List<string>();

		/// <summary>In the next OnGUI pass, GUI.Button with this text returns true (once).</summary>
		public static void Click(string text) { pending.Add(text); }

		internal static void BeginPass() { current.AddRange(pending); pending.Clear(); }
		internal static void EndPass() { current.Clear(); }
		internal static void Clear() { pending.Clear(); current.Clear(); }

		public static bool Button(Rect position, string text) { return current.Remove(text); }
	}
}
