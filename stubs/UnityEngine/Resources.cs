// A plain stand-in for the Unity engine: Resources reads the Resources folder under Application.dataPath. An untyped load
// of a missing path gives null, as in Unity; a typed load of missing art gives a blank placeholder. A file "<path>.prefab"
// is a blank GameObject prefab, a placeholder for art the scripts need: empty, a bare object; else it names, a line each, what
// the scripts look up in that art: a component the root carries (as "BoxCollider"), "child <path>" an object under the
// root ("root/Waist/Head"), "component <path> <Type>" a component on it ("." is the root), "clip <name> <length> [<time>
// <function> <argument>]..." a clip of the root's Animation with the events it sends (Media.cs), in the order the scripts
// number them; "#" starts a comment. A file "<path>.anim" is a clip of that name, by lines: "<length> [<time> <function>
// <argument>]..." (none: blank), "pose <x> <y> <z> <rx> <ry> <rz>" the local position and rotation it holds its object
// at (Media.cs), "#" a comment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text
		{
			get { string s = Encoding.UTF8.GetString(m_Bytes); return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s; }
		}
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> s_Prefabs = new Dictionary<string, Func<Object>>();
		static readonly string[] s_ImageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif", ".tif", ".tiff" };
		static readonly string[] s_SoundExt = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
		static readonly string[] s_TextExt = { ".txt", ".bytes", ".xml", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt" };

		/// <summary>Host API, not Unity's: gives a Resources path a prefab; each Load calls the factory.</summary>
		public static void RegisterPrefab(string path, Func<Object> create) { s_Prefabs[path] = create; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			Func<Object> create;
			if (s_Prefabs.TryGetValue(path, out create))
			{
				Engine.s_CreatingAsset++;
				try { Object o = create(); if (type.IsInstanceOfType(o)) return o; }
				finally { Engine.s_CreatingAsset--; }
			}
			string file = FindFile(path);
			string ext = file == null ? "" : Path.GetExtension(file).ToLowerInvariant();
			string name = Path.GetFileName(path);
			Object found = file == null ? null : FromBytes(ext, File.ReadAllBytes(file), name, type);
			if (found != null) return found;
			// Missing: null when untyped or a text (scripts check those for null), else a blank stand-in of the asked type.
			if (type == typeof(Object) || type == typeof(TextAsset) || type.IsAbstract) return null;
			if (type == typeof(GameObject)) return Blank(name);
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
			if (typeof(Component).IsAssignableFrom(type)) return Blank(name).AddComponent(type);
			if (type.GetConstructor(Type.EmptyTypes) != null) { Object o = (Object)Activator.CreateInstance(type); o.name = name; return o; }
			return null;
		}

		// An asset file's contents as the asked type, by its extension (also a bundle's entries); null when it is not of that type.
		internal static Object FromBytes(string ext, byte[] bytes, string name, Type type)
		{
			if (Array.IndexOf(s_ImageExt, ext) >= 0 && type.IsAssignableFrom(typeof(Texture2D))) return MakeTexture(bytes, name);
			if (Array.IndexOf(s_SoundExt, ext) >= 0 && type.IsAssignableFrom(typeof(AudioClip))) return new AudioClip { name = name };
			if (Array.IndexOf(s_TextExt, ext) >= 0 && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(bytes) { name = name };
			if (ext == ".prefab" && type.IsAssignableFrom(typeof(GameObject))) return Prefab(Encoding.UTF8.GetString(bytes), name);
			if (ext == ".anim" && type.IsAssignableFrom(typeof(AnimationClip))) return Clip(Encoding.UTF8.GetString(bytes), name);
			return null;
		}

		static GameObject Prefab(string text, string name)
		{
			GameObject root = Blank(name);
			Engine.s_CreatingAsset++;
			try
			{
				foreach (string raw in text.Split('\n'))
				{
					string[] w = raw.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
					if (w.Length == 0 || w[0].StartsWith("#")) continue;
					if (w.Length == 1) root.AddComponent(FindType(w[0]));
					else if (w[0] == "child") Child(root, w[1]);
					else if (w[0] == "component" && w.Length >= 3) Child(root, w[1]).AddComponent(FindType(w[2]));
					else if (w[0] == "clip" && w.Length >= 3)
						(root.GetComponent<Animation>() ?? root.AddComponent<Animation>()).AddClip(Clip(new AnimationClip { name = w[1] }, w, 2), w[1]);
				}
			}
			finally { Engine.s_CreatingAsset--; }
			return root;
		}

		static AnimationClip Clip(string text, string name)
		{
			AnimationClip clip = new AnimationClip { name = name };
			foreach (string raw in text.Split('\n'))
			{
				string[] w = raw.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length >= 7 && w[0] == "pose")
				{
					Func<int, float> f = i => float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture);
					clip.m_Pose = new[] { new Vector3(f(1), f(2), f(3)), new Vector3(f(4), f(5), f(6)) };
				}
				else if (w.Length > 0 && !w[0].StartsWith("#")) Clip(clip, w, 0);
			}
			return clip;
		}

		// The clip's length and events from "<length> [<time> <function> <argument>]..." at w[at].
		static AnimationClip Clip(AnimationClip clip, string[] w, int at)
		{
			clip.length = float.Parse(w[at], System.Globalization.CultureInfo.InvariantCulture);
			for (int i = at + 1; i + 2 < w.Length; i += 3)
				clip.AddEvent(new AnimationEvent { time = float.Parse(w[i], System.Globalization.CultureInfo.InvariantCulture), functionName = w[i + 1], stringParameter = w[i + 2] });
			return clip;
		}

		static GameObject Child(GameObject root, string path)
		{
			Transform t = root.transform;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0 || part == ".") continue;
				Transform c = t.Find(part);
				if (c == null) { c = new GameObject(part).transform; c.SetParentRaw(t); }
				t = c;
			}
			return t.gameObject;
		}

		// An engine component first, else a script's by its name.
		static Type FindType(string name)
		{
			Type engine = typeof(Object).Assembly.GetType("UnityEngine." + name);
			if (engine != null) return engine;
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("A prefab names a component type that is not loaded: " + name);
		}

		static GameObject Blank(string name)
		{
			Engine.s_CreatingAsset++;
			try { return new GameObject(name); }
			finally { Engine.s_CreatingAsset--; }
		}

		// Unity's lookup ignores case; so does this one.
		static string FindFile(string path)
		{
			string dir = Path.Combine(Application.dataPath, "Resources");
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(dir)) return null;
				dir = Array.Find(Directory.GetDirectories(dir), d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
				if (dir == null) return null;
			}
			if (!Directory.Exists(dir)) return null;
			string stem = parts[parts.Length - 1];
			return Array.Find(Directory.GetFiles(dir), f => string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta"));
		}

		// The size comes from a PNG or JPEG header; other images are 1x1. An 8-bit RGB or RGBA PNG also gives its pixels, for the
		// scripts that read them (GetPixel; rows count from the bottom, as in Unity).
		internal static Texture2D MakeTexture(byte[] b, string name)
		{
			int w = 1, h = 1;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				Texture2D png = new Texture2D(w, h) { name = name };
				if (b[24] == 8 && (b[25] == 2 || b[25] == 6) && b[28] == 0) PngPixels(png, b, b[25] == 6 ? 4 : 3);
				return png;
			}
			if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
			{
				for (int i = 2; i + 9 < b.Length && b[i] == 0xFF;)
				{
					int marker = b[i + 1], len = (b[i + 2] << 8) | b[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						h = (b[i + 5] << 8) | b[i + 6]; w = (b[i + 7] << 8) | b[i + 8];
						break;
					}
					i += 2 + len;
				}
			}
			return new Texture2D(w, h) { name = name };
		}

		// The IDAT chunks inflated and unfiltered (PNG filters 0-4), a scanline at a time.
		static void PngPixels(Texture2D tex, byte[] b, int bpp)
		{
			MemoryStream idat = new MemoryStream();
			for (int i = 8; i + 8 <= b.Length;)
			{
				int len = (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
				if (Encoding.ASCII.GetString(b, i + 4, 4) == "IDAT") idat.Write(b, i + 8, len);
				i += 12 + len;
			}
			byte[] raw = Ionic.Zlib.ZlibStream.UncompressBuffer(idat.ToArray());
			int w = tex.width, stride = w * bpp;
			byte[] prev = new byte[stride], cur = new byte[stride];
			for (int y = 0; y < tex.height && (y + 1) * (stride + 1) <= raw.Length; y++)
			{
				int f = raw[y * (stride + 1)];
				for (int x = 0; x < stride; x++)
				{
					int a = x >= bpp ? cur[x - bpp] : 0, up = prev[x], c = x >= bpp ? prev[x - bpp] : 0, v = raw[y * (stride + 1) + 1 + x];
					int p = a + up - c, pa = Math.Abs(p - a), pb = Math.Abs(p - up), pc = Math.Abs(p - c);
					cur[x] = (byte)(v + (f == 1 ? a : f == 2 ? up : f == 3 ? (a + up) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? up : c) : 0));
				}
				for (int x = 0; x < w; x++)
					tex.SetPixel(x, tex.height - 1 - y, new Color(cur[x * bpp] / 255f, cur[x * bpp + 1] / 255f, cur[x * bpp + 2] / 255f, bpp == 4 ? cur[x * bpp + 3] / 255f : 1f));
				byte[] t = prev; prev = cur; cur = t;
			}
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
		public static void UnloadAsset(Object assetToUnload) { }
	}
}
