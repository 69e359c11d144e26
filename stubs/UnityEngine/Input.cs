// Stand-in for the Unity engine's API: Input, set by the Player for one frame (Input.SetButtonDown, Input.SetTap).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<string> pendingButtons = new HashSet<string>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static bool pendingTap, tap;
		static Vector2 pendingPos;

		/// <summary>The named button (e.g. "Jump") is down in the next frame.</summary>
		public static void SetButtonDown(string name) { pendingButtons.Add(name); }

		/// <summary>In the next frame mouse button 0 goes down and one touch begins, at the screen's centre or the given point.</summary>
		public static void SetTap() { SetTap(new Vector2(Screen.width / 2f, Screen.height / 2f)); }
		public static void SetTap(Vector2 screenPosition) { pendingTap = true; pendingPos = screenPosition; }

		internal static void BeginFrame()
		{
			buttons.UnionWith(pendingButtons);
			pendingButtons.Clear();
			tap = pendingTap;
			pendingTap = false;
			if (tap) mousePosition = pendingPos;
		}

		internal static void EndFrame() { buttons.Clear(); tap = false; }

		internal static void Clear() { pendingButtons.Clear(); pendingTap = false; EndFrame(); mousePosition = Vector3.zero; }

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && tap; }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
		public static int touchCount { get { return tap ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
			return new Touch { position = mousePosition, tapCount = 1, phase = TouchPhase.Began };
		}
	}
}
