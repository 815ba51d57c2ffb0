// A plain stand-in for the Unity engine: Application, Screen, SystemInfo and PlayerPrefs describe and use this machine as a standalone player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 26, PSP2 = 27 }
	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, Unknown = 42 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		internal static string s_LoadedLevelName = "";
		static string s_PersistentDataPath, s_DataPath;

		// ---- host API: not Unity's; used by the start program and by tests ----
		/// <summary>Registers how a scene name becomes its root objects.</summary>
		public static void RegisterScene(string name, Action createRoots)
		{
			if (!Engine.s_Scenes.ContainsKey(name)) Engine.s_SceneOrder.Add(name);
			Engine.s_Scenes[name] = createRoots;
		}
		/// <summary>Runs the player loop until Quit or maxFrames frames; returns the frames run.</summary>
		public static int RunFrames(int maxFrames) { return Engine.Run(maxFrames); }

		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static void LoadLevel(string name) { Engine.RequestLevel(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLevel(name, op);
			return op;
		}
		public static void Quit() { Engine.s_Quit = true; }
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// This stub always reports LinuxPlayer whatever the machine, while Unity reports the
		/// platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only these four languages are recognised, with the invariant culture's code "iv"
				// read as English; any other culture gives Unknown here, where Unity would name
				// languages such as French or German.
				switch (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
				{
					case "ja": return SystemLanguage.Japanese;
					case "ko": return SystemLanguage.Korean;
					case "zh": return SystemLanguage.Chinese;
					case "en": case "iv": return SystemLanguage.English;
				}
				return SystemLanguage.Unknown;
			}
		}
		public static NetworkReachability internetReachability
		{
			// Any available network counts as local-area here, so carrier data is never reported,
			// unlike Unity on a mobile connection.
			get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
					// As Unity's Linux standalone player: ~/.config/unity3d/<company>/<product> (Unity's default company name).
					if (string.IsNullOrEmpty(p))
						p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config/unity3d/DefaultCompany/Game");
					Directory.CreateDirectory(p);
					s_PersistentDataPath = p;
				}
				return s_PersistentDataPath;
			}
		}

		// The folder that holds the Resources folder.
		public static string dataPath
		{
			get
			{
				if (s_DataPath == null)
				{
					string p = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
					if (string.IsNullOrEmpty(p)) p = FindResourcesParent(Directory.GetCurrentDirectory());
					if (p == null) p = FindResourcesParent(AppDomain.CurrentDomain.BaseDirectory);
					s_DataPath = p ?? Directory.GetCurrentDirectory();
				}
				return s_DataPath;
			}
		}
		static string FindResourcesParent(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return d.FullName;
			return null;
		}

		/// <summary>
		/// Unity opens the URL in the system browser; this stub only logs it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		// Only a web player page can take these; a standalone player does nothing.
		public static void ExternalCall(string functionName, params object[] args) { }
		public static void ExternalEval(string script) { }
	}

	public static class Screen
	{
		static int s_Width = 960, s_Height = 640;
		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		/// <summary>
		/// The fullscreen flag is ignored and the size is only stored, whereas Unity resizes the
		/// window.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; }
		public static float dpi { get { return 96f; } }
		public static int sleepTimeout { get; set; } = -2;
	}

	public static class SystemInfo
	{
		public static string operatingSystem
		{
			get
			{
				string kernel = ReadFirstLine("/proc/sys/kernel/osrelease") ?? Environment.OSVersion.Version.ToString();
				return "Linux " + kernel;
			}
		}
		public static string deviceModel
		{
			get { return ReadFirstLine("/sys/class/dmi/id/product_name") ?? Environment.MachineName; }
		}
		static string ReadFirstLine(string path)
		{
			try { string s = File.ReadAllText(path).Trim(); return s.Length == 0 ? null : s; }
			catch (Exception) { return null; }
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// One "key=value" line per entry, both escaped.
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) s_Values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
						}
				}
				return s_Values;
			}
		}

		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		static string Escape(string s) { return s.Replace("%", "%25").Replace("=", "%3D").Replace("\n", "%0A").Replace("\r", "%0D"); }
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in Values) sb.Append(Escape(kv.Key)).Append('=').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}
	}
}
