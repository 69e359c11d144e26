// Stand-in for the Unity engine's API: Texture/Texture2D (size read from PNG/JPEG headers), Shader, Material and Renderer (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public class Texture : Object
	{
		internal int m_width, m_height;
		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_width = width; m_height = height; this.format = format; }

		/// <summary>Takes the image's size from its PNG or JPEG header; false when it is neither.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_width = BigEndian(data, 16);
				m_height = BigEndian(data, 20);
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < data.Length && data[i] == 0xFF)
				{
					byte marker = data[i + 1];
					int len = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						m_height = (data[i + 5] << 8) | data[i + 6];
						m_width = (data[i + 7] << 8) | data[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }
	}

	public sealed class Shader : Object
	{
		public int renderQueue { get; internal set; } = 2000;
		Shader(string name) { m_name = name; }
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader(name);
			return s;
		}
	}

	public class Material : Object
	{
		Shader m_shader;
		int m_renderQueue = -1;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();

		public Material(Shader shader) { m_shader = shader; m_name = shader != null ? shader.name : ""; color = Color.white; }
		public Material(Material source)
		{
			m_name = source.name;
			m_shader = source.m_shader;
			m_renderQueue = source.m_renderQueue;
			props = new Dictionary<string, object>(source.props);
		}

		internal override Object ShallowClone() { return new Material(this) { name = name + "(Clone)" }; }
		public Shader shader { get { return m_shader; } set { m_shader = value; } }
		/// <summary>The shader's queue (2000) until set.</summary>
		public int renderQueue { get { return m_renderQueue >= 0 ? m_renderQueue : (m_shader != null ? m_shader.renderQueue : 2000); } set { m_renderQueue = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetVector("_MainTex_ST_Offset"); } set { props["_MainTex_ST_Offset"] = (Vector4)value; } }
		public Vector2 mainTextureScale { get { object v; return props.TryGetValue("_MainTex_ST_Scale", out v) ? (Vector2)(Vector4)v : Vector2.one; } set { props["_MainTex_ST_Scale"] = (Vector4)value; } }

		public bool HasProperty(string name) { return props.ContainsKey(name); }
		public void SetColor(string name, Color c) { props[name] = c; }
		public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) && v is Color ? (Color)v : Color.white; }
		public void SetTexture(string name, Texture t) { props[name] = t; }
		public Texture GetTexture(string name) { object v; return props.TryGetValue(name, out v) ? v as Texture : null; }
		public void SetFloat(string name, float f) { props[name] = f; }
		public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetInt(string name, int i) { SetFloat(name, i); }
		public int GetInt(string name) { return (int)GetFloat(name); }
		public void SetVector(string name, Vector4 v) { props[name] = v; }
		public Vector4 GetVector(string name) { object v; return props.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero; }
		public void CopyPropertiesFromMaterial(Material m) { props.Clear(); foreach (KeyValuePair<string, object> p in m.props) props[p.Key] = p.Value; }
	}

	public class Renderer : Component
	{
		Material m_shared;
		[NonSerialized] bool m_instanced;
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isVisible { get { return m_enabled && m_go != null && m_go.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }

		/// <summary>In play, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (m_shared == null) m_shared = new Material(Shader.Find("Diffuse")) { name = "Default-Material" };
				if (!m_instanced)
				{
					m_shared = new Material(m_shared) { name = m_shared.name + " (Instance)" };
					m_instanced = true;
				}
				return m_shared;
			}
			set { m_shared = value; m_instanced = true; }
		}
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_instanced = false; } }
		public Material[] materials { get { Material m = material; return m == null ? new Material[0] : new[] { m }; } set { material = value != null && value.Length > 0 ? value[0] : null; } }
		public Material[] sharedMaterials { get { return m_shared == null ? new Material[0] : new[] { m_shared }; } set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color { get; set; } = Color.white; }
}
