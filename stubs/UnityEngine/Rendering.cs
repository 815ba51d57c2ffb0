// A plain stand-in for the Unity engine: cameras, materials, textures, meshes and renderers keep the values set on them and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { ARGB32 = 5 }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum DepthTextureMode { None = 0, Depth = 1 }

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
		/// <summary>
		/// The format and mipmap arguments are ignored here, so the texture is the same as one made
		/// with width and height only.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void SetPixel(int x, int y, Color color)
		{
			// Out-of-range coordinates are dropped in this stub. Unity instead clamps or repeats
			// them by the texture's wrap mode, and GetPixel below always clamps whatever wrapMode
			// is set.
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			if (m_Pixels == null) m_Pixels = new Color[m_Width * m_Height];
			m_Pixels[y * m_Width + x] = color;
		}
		// A texture no pixel was set on (a new one, or one whose file gives no pixels) reads as Unity fills a
		// new texture: opaque; pixel-tested buttons on blank art are hit anywhere on their image.
		public Color GetPixel(int x, int y)
		{
			if (m_Pixels == null) return Color.white;
			x = Mathf.Clamp(x, 0, m_Width - 1); y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}
		public void Apply() { }
		// Nothing is rendered, so the screen reads as clear pixels.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.clear);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unity's Shader.Find gives null when no shader has that name; this stub always gives a
		/// new Shader that carries the name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, object> m_Props = new Dictionary<string, object>();
		/// <summary>
		/// The shader argument is ignored: the material keeps no shader, only the values later set
		/// on it.
		/// </summary>
		public Material(Shader shader) { }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("off:_MainTex", Vector2.zero); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return Get("scale:_MainTex", Vector2.one); } set { SetTextureScale("_MainTex", value); } }
		public Color color { get { return Get("col:_Color", Color.white); } set { SetColor("_Color", value); } }

		T Get<T>(string key, T def) { object v; return m_Props.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public void SetTexture(string name, Texture value) { m_Props["tex:" + name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>("tex:" + name, null); }
		public void SetTextureOffset(string name, Vector2 value) { m_Props["off:" + name] = value; }
		public void SetTextureScale(string name, Vector2 value) { m_Props["scale:" + name] = value; }
		public void SetColor(string name, Color value) { m_Props["col:" + name] = value; }
		public void SetFloat(string name, float value) { m_Props["f:" + name] = value; }
		public bool SetPass(int pass) { return true; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		Vector3[] normals = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; normals = new Vector3[0]; triangles = new int[0]; }
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			int[] t = triangles;
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				Vector3 f = Vector3.Cross(vertices[t[i + 1]] - vertices[t[i]], vertices[t[i + 2]] - vertices[t[i]]);
				n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unity's material and materials getters make and keep a copy of the shared material for
		/// this renderer. Here material and sharedMaterial are the same object, and materials only
		/// copies the array, not the materials in it.
		/// </summary>
		public Material material
		{
			get { return m_Materials.Length == 0 ? null : m_Materials[0]; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public Material[] materials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		Matrix4x4? m_Projection;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		/// <summary>
		/// Unity's farClipPlane can be set, with 1000 as its default. Here it is fixed at 1000, so
		/// projectionMatrix and ScreenToWorldPoint always use it.
		/// </summary>
		const float FarClipPlane = 1000f;
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public int cullingMask { get; set; } = -1;
		public DepthTextureMode depthTextureMode { get; set; }
		public RenderTexture targetTexture { get; set; }

		// Unity's main camera: the first enabled one tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}
		// Only set while a camera renders; nothing renders here.
		public static Camera current { get { return null; } }

		Rect pixelRect
		{
			get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
		}
		float aspect { get { Rect p = pixelRect; return p.height == 0f ? 1f : p.width / p.height; } }

		// Camera space looks down -z, as in OpenGL.
		public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix; } }
		public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }
		public Matrix4x4 projectionMatrix
		{
			get
			{
				return m_Projection ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, FarClipPlane);
			}
			set { m_Projection = value; }
		}
		public void Render() { }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 cam = worldToCameraMatrix.MultiplyPoint3x4(p);
			Vector4 clip = Matrix4x4.Mul(projectionMatrix, new Vector4(cam.x, cam.y, cam.z, 1f));
			float w = clip.w == 0f ? 1f : clip.w;
			Rect r = pixelRect;
			return new Vector3(r.x + (clip.x / w + 1f) * 0.5f * r.width, r.y + (clip.y / w + 1f) * 0.5f * r.height, -cam.z);
		}

		// The z of the screen point is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			float nx = r.width == 0f ? 0f : (p.x - r.x) / r.width * 2f - 1f, ny = r.height == 0f ? 0f : (p.y - r.y) / r.height * 2f - 1f;
			Matrix4x4 inv = projectionMatrix.inverse;
			Vector3 a = inv.MultiplyPoint(new Vector3(nx, ny, -1f)), b = inv.MultiplyPoint(new Vector3(nx, ny, 1f));
			float t = b.z == a.z ? 0f : (-p.z - a.z) / (b.z - a.z);
			Vector3 cam = a + (b - a) * t;
			return cameraToWorldMatrix.MultiplyPoint3x4(cam);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 a = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			Vector3 b = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
			return new Ray(a, b - a);
		}
	}

	public class GUILayer : Behaviour { }
	public class AudioListener : Behaviour { }

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public Material material { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
	}

	public class Flare : Object { }
	public class LensFlare : Behaviour
	{
		public Flare flare { get; set; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public sealed class GL
	{
		public const int TRIANGLES = 4, LINES = 1;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void TexCoord(Vector3 v) { }
		public static void TexCoord3(float x, float y, float z) { }
		public static void Color(Color c) { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadIdentity() { }
		public static void LoadPixelMatrix() { }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
	}

	public sealed class Graphics
	{
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
		public static void Blit(Texture source, RenderTexture dest) { }
	}

	public class ParticleSystem : Component
	{
		public bool loop { get; set; } = true;
		public bool enableEmission { get; set; } = true;
		public void Stop() { }
		// Nothing is emitted, so no particle is alive.
		public bool IsAlive() { return false; }
	}
}
