// Stand-in for the Unity engine's API: Input, set by the Player for one frame (Input.SetButtonDown, Input.SetTap).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0 }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<string> pendingButtons = new HashSet<string>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static bool pendingTap, tap;

		/// <summary>The named button (e.g. "Jump") is down in the next frame.</summary>
		public static void SetButtonDown(string name) { pendingButtons.Add(name); }

		/// <summary>In the next frame mouse button 0 goes down and one touch begins.</summary>
		public static void SetTap() { pendingTap = true; }

		internal static void BeginFrame()
		{
			buttons.UnionWith(pendingButtons);
			pendingButtons.Clear();
			tap = pendingTap;
			pendingTap = false;
		}

		internal static void EndFrame() { buttons.Clear(); tap = false; }

		internal static void Clear() { pendingButtons.Clear(); pendingTap = false; EndFrame(); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && tap; }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
		public static int touchCount { get { return tap ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
			return new Touch { phase = TouchPhase.Began };
		}
	}
}
