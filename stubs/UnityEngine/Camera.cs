// Stand-in for the Unity engine's API: Camera (rect, orthographic size, world-to-screen; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> enabledCameras = new List<Camera>();

		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float orthographicSize { get; set; } = 5f;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in enabledCameras) if (!c.m_destroyed && c.tag == "MainCamera") return c;
				return null;
			}
		}

		internal override void EngineEnable() { enabledCameras.Add(this); }
		internal override void EngineDisable() { enabledCameras.Remove(this); }
		internal static void Clear() { enabledCameras.Clear(); }

		/// <summary>Width over height of the camera's part of the screen.</summary>
		public float aspect { get { Rect r = rect; return r.height > 0 ? r.width * Screen.width / (r.height * Screen.height) : 1f; } }

		/// <summary>Pixels from the screen's bottom-left, as an orthographic view of orthographicSize half-height sees the point.</summary>
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float vx = local.x / (2f * orthographicSize * aspect) + 0.5f, vy = local.y / (2f * orthographicSize) + 0.5f;
			Rect r = rect;
			return new Vector3((r.x + vx * r.width) * Screen.width, (r.y + vy * r.height) * Screen.height, local.z);
		}
	}
}
