// A plain stand-in for the Unity engine: Resources reads the Resources folder under Application.dataPath. An untyped load
// of a missing path gives null, as in Unity; a typed load of missing art gives a blank placeholder. A file "<path>.prefab"
// (empty is the plainest) is a blank GameObject prefab: a placeholder for art a job needs; each line of it names a
// component of this engine (as "BoxCollider") that the prefab carries.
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
			if (ext == ".prefab" && type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject go = Blank(name);
				foreach (string line in Encoding.UTF8.GetString(bytes).Split('\n'))
					if (line.Trim().Length > 0) go.AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + line.Trim(), true));
				return go;
			}
			return null;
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

		// The size comes from a PNG or JPEG header; other images are 1x1.
		internal static Texture2D MakeTexture(byte[] b, string name)
		{
			int w = 1, h = 1;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
			}
			else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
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

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
		public static void UnloadAsset(Object assetToUnload) { }
	}
}
