// A plain stand-in for the Unity engine: WWW and WWWForm do real HTTP (HttpWebRequest, default proxy) or read file:// in the background; Caching keeps downloads in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly StringBuilder m_Data = new StringBuilder();
		public void AddField(string fieldName, string value)
		{
			if (m_Data.Length > 0) m_Data.Append('&');
			m_Data.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(m_Data.ToString()); } }
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public class WWW : IDisposable
	{
		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		float m_Progress;
		bool m_Post;
		string m_CacheFile;
		HttpWebRequest m_Request;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			m_Post = postData != null;
			Dictionary<string, string> h = headers == null ? new Dictionary<string, string>() : new Dictionary<string, string>(headers);
			ThreadPool.QueueUserWorkItem(_ => Fetch(postData, h));
		}
		WWW(string url, string cacheFile)
		{
			m_Url = url;
			m_CacheFile = cacheFile;
			ThreadPool.QueueUserWorkItem(_ => Fetch(null, new Dictionary<string, string>()));
		}

		// Gives a cached copy when this version was downloaded before, else downloads and keeps it.
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string file = Caching.FileFor(url, version);
			return new WWW(File.Exists(file) ? new Uri(file).AbsoluteUri : url, file);
		}

		void Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (m_Url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				{
					string path = new Uri(m_Url).LocalPath;
					if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
					else m_Error = "Couldn't open file " + path;
				}
				else
				{
					HttpWebRequest req = (HttpWebRequest)WebRequest.Create(m_Url);
					m_Request = req;
					req.Method = m_Post ? "POST" : "GET";
					foreach (KeyValuePair<string, string> kv in headers) SetHeader(req, kv.Key, kv.Value);
					if (m_Post)
					{
						if (string.IsNullOrEmpty(req.ContentType)) req.ContentType = "application/x-www-form-urlencoded";
						req.ContentLength = postData.Length;
						using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
					}
					HttpWebResponse res;
					try { res = (HttpWebResponse)req.GetResponse(); }
					catch (WebException e)
					{
						res = e.Response as HttpWebResponse;
						if (res == null) throw;
					}
					using (res)
					{
						int code = (int)res.StatusCode;
						if (code >= 400) m_Error = code + " " + res.StatusDescription;
						m_Bytes = ReadAll(res.GetResponseStream(), res.ContentLength);
					}
				}
				if (m_Error == null && m_CacheFile != null && !File.Exists(m_CacheFile))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(m_CacheFile));
					File.WriteAllBytes(m_CacheFile, m_Bytes);
				}
			}
			catch (Exception e)
			{
				m_Error = e is WebException ? e.Message : e.GetType().Name + ": " + e.Message;
			}
			m_Progress = 1f;
			m_Done = true;
		}

		byte[] ReadAll(Stream s, long length)
		{
			MemoryStream ms = new MemoryStream();
			byte[] buf = new byte[16384];
			int n;
			while ((n = s.Read(buf, 0, buf.Length)) > 0)
			{
				ms.Write(buf, 0, n);
				if (length > 0) m_Progress = Math.Min(0.99f, (float)ms.Length / length);
			}
			return ms.ToArray();
		}

		static void SetHeader(HttpWebRequest req, string name, string value)
		{
			switch (name.ToLowerInvariant())
			{
				case "content-type": req.ContentType = value; break;
				case "user-agent": req.UserAgent = value; break;
				case "accept": req.Accept = value; break;
				case "referer": req.Referer = value; break;
				case "content-length": case "host": case "connection": break;
				default: req.Headers[name] = value; break;
			}
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : m_Progress; } }
		/// <summary>
		/// For a POST this is 0 until the whole request is done and then 1. Unity reports the
		/// upload's real progress between 0 and 1.
		/// </summary>
		public float uploadProgress { get { return m_Done || !m_Post ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text
		{
			get
			{
				if (!m_Done) return "";
				string s = Encoding.UTF8.GetString(m_Bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
		public Texture2D texture { get { return Resources.MakeTexture(bytes, ""); } }
		AssetBundle m_Bundle;
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && m_Done && m_Error == null)
				{
					if (Ionic.Zip.ZipFile.IsZipFile(new MemoryStream(m_Bytes), false)) m_Bundle = new AssetBundle { name = m_Url, m_Bytes = m_Bytes };
					else Debug.LogError("The AssetBundle '" + m_Url + "' can't be loaded: not a bundle file.");
				}
				return m_Bundle;
			}
		}

		public void Dispose()
		{
			HttpWebRequest r = m_Request;
			if (!m_Done && r != null) { try { r.Abort(); } catch (Exception) { } }
		}

		// Form encoding: letters, digits and -_.* stay, a space is '+', all else is %XX of its UTF-8 bytes.
		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}

	// A bundle file here is a zip whose entries are its assets by file name (the plainest container; the data generator
	// writes them): an entry loads as Resources.Load reads a file of its extension (text/bytes a TextAsset, an image a
	// Texture2D, ".prefab" a blank GameObject). Load finds an asset by its name without extension, as Unity does, or by
	// its path in the bundle ("textures/sp_001_st_ca").
	public class AssetBundle : Object
	{
		internal byte[] m_Bytes;
		public Object Load(string name)
		{
			using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(new MemoryStream(m_Bytes)))
				foreach (Ionic.Zip.ZipEntry e in zip)
				{
					string path = e.FileName.Substring(0, e.FileName.Length - Path.GetExtension(e.FileName).Length);
					if (e.IsDirectory || !string.Equals(path, name, StringComparison.OrdinalIgnoreCase) && !string.Equals(Path.GetFileName(path), name, StringComparison.OrdinalIgnoreCase)) continue;
					MemoryStream ms = new MemoryStream();
					e.Extract(ms);
					return Resources.FromBytes(Path.GetExtension(e.FileName).ToLowerInvariant(), ms.ToArray(), name, typeof(Object));
				}
			return null;
		}
		/// <summary>
		/// Unload ignores its argument and only marks the bundle destroyed. In Unity, Unload(true)
		/// also destroys the objects already loaded from the bundle; here they stay alive.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
	}

	public static class Caching
	{
		static string Folder { get { return Path.Combine(Application.persistentDataPath, "UnityCache"); } }
		internal static string FileFor(string url, int version)
		{
			byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(url));
			return Path.Combine(Folder, BitConverter.ToString(hash).Replace("-", "") + "_" + version);
		}
		public static bool IsVersionCached(string url, int version) { return File.Exists(FileFor(url, version)); }
		public static long spaceOccupied
		{
			get
			{
				long n = 0;
				if (Directory.Exists(Folder)) foreach (string f in Directory.GetFiles(Folder)) n += new FileInfo(f).Length;
				return n;
			}
		}
		public static bool CleanCache()
		{
			try { if (Directory.Exists(Folder)) Directory.Delete(Folder, true); return true; }
			catch (IOException) { return false; }
		}
	}
}
