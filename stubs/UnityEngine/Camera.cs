// Stand-in for the Unity engine's API: Camera (rect, orthographic size, point conversions; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		[NonSerialized] static readonly List<Camera> enabledCameras = new List<Camera>();

		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in enabledCameras) if (!c.m_destroyed && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera current { get { return enabledCameras.Count > 0 ? enabledCameras[0] : null; } }
		public static Camera[] allCameras { get { enabledCameras.RemoveAll(c => c.m_destroyed); return enabledCameras.ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		internal override void EngineEnable() { if (!enabledCameras.Contains(this)) enabledCameras.Add(this); }
		internal override void EngineDisable() { enabledCameras.Remove(this); }
		internal override void EngineDestroy() { enabledCameras.Remove(this); }

		public Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; } }

		/// <summary>Viewport (0..1 in the camera's rect, z = distance along the view) of a world point.</summary>
		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float halfH = orthographic ? orthographicSize : Math.Max(local.z, 1e-6f) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector3(local.x / (2f * halfH * aspect) + 0.5f, local.y / (2f * halfH) + 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float halfH = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * halfH * aspect, (v.y - 0.5f) * 2f * halfH, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect p = pixelRect; return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect p = pixelRect; return new Vector3((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 world) { return ViewportToScreenPoint(WorldToViewportPoint(world)); }
		public Vector3 ScreenToWorldPoint(Vector3 screen) { return ViewportToWorldPoint(ScreenToViewportPoint(screen)); }

		internal static void Clear() { enabledCameras.Clear(); }
	}
}
