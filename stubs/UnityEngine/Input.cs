// Stand-in for the Unity engine's API: Input, set by the Player for one frame (Input.SetButtonDown, Input.SetTap).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<string> pendingButtons = new HashSet<string>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static bool pendingTap, tapDown, tapUp;
		static Vector2 pendingPos, tapPos;
		static Touch[] current = new Touch[0];

		/// <summary>The named button (e.g. "Jump") is down in the next frame.</summary>
		public static void SetButtonDown(string name) { pendingButtons.Add(name); }

		/// <summary>In the next frame mouse button 0 goes down and one touch begins (at the screen's centre); the frame after, they end.</summary>
		public static void SetTap() { SetTap(new Vector2(Screen.width / 2f, Screen.height / 2f)); }
		public static void SetTap(Vector2 screenPosition) { pendingTap = true; pendingPos = screenPosition; }

		static bool live;

		internal static void BeginFrame()
		{
			live = true;
			buttons.Clear();
			buttons.UnionWith(pendingButtons);
			pendingButtons.Clear();
			tapUp = tapDown;
			tapDown = pendingTap;
			pendingTap = false;
			if (tapDown) { tapPos = pendingPos; mousePosition = new Vector3(tapPos.x, tapPos.y, 0); }
			if (tapDown) current = new[] { new Touch { fingerId = 0, position = tapPos, tapCount = 1, phase = TouchPhase.Began } };
			else if (tapUp) current = new[] { new Touch { fingerId = 0, position = tapPos, tapCount = 1, phase = TouchPhase.Ended, deltaTime = Engine.FrameTime } };
			else current = new Touch[0];
		}

		internal static void EndFrame()
		{
			live = false;
			buttons.Clear();
			current = new Touch[0];
		}

		internal static void Clear()
		{
			pendingButtons.Clear();
			buttons.Clear();
			pendingTap = tapDown = tapUp = live = false;
			current = new Touch[0];
			mousePosition = Vector3.zero;
		}

		public static Vector3 mousePosition { get; private set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool touchSupported { get { return true; } }
		public static bool anyKeyDown { get { return buttons.Count > 0 || Down; } }
		public static bool anyKey { get { return anyKeyDown; } }

		static bool Down { get { return live && tapDown; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Down; }
		public static bool GetMouseButton(int button) { return button == 0 && Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && live && tapUp && !tapDown; }

		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
		public static float GetAxisRaw(string axisName) { return 0f; }

		/// <summary>Keys map to the default input manager's buttons: Space is "Jump", Return "Submit", Escape "Cancel".</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.Space: return buttons.Contains("Jump") || buttons.Contains("space");
				case KeyCode.Return: return buttons.Contains("Submit") || buttons.Contains("return");
				case KeyCode.Escape: return buttons.Contains("Cancel") || buttons.Contains("escape");
				case KeyCode.Mouse0: return Down;
				default: return false;
			}
		}
		public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKeyDown(string name) { return buttons.Contains(name); }
		public static bool GetKey(string name) { return buttons.Contains(name); }

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }
	}
}
