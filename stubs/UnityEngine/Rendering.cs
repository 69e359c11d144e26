// Stand-in for the Unity engine's API: Texture/Texture2D (size read from a PNG header), Shader, Material and Renderer (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes the image's size from its PNG header; false when it is not a PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		Shader(string name) { m_name = name; }
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader(name);
			return s;
		}
	}

	public class Material : Object
	{
		int m_renderQueue = -1;

		public Material(Shader shader) { m_name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			m_name = source.name;
			m_renderQueue = source.m_renderQueue;
			mainTexture = source.mainTexture;
		}

		/// <summary>The shader's queue (2000, geometry) until set.</summary>
		public int renderQueue { get { return m_renderQueue >= 0 ? m_renderQueue : 2000; } set { m_renderQueue = value; } }
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material m_shared;
		[NonSerialized] bool m_instanced;

		/// <summary>The first read gives this renderer its own copy of the shared material (a default one when it has none).</summary>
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
		}
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_instanced = false; } }
	}

	public class MeshRenderer : Renderer { }
}
