// A plain stand-in for the game's server: plain HTTP/1.1 on 127.0.0.1 (the client reaches it through http_proxy),
// the version list that points the client here, the data files of GameData/, and the actions of Actions.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
	static class Program
	{
		// The data version (fv) this server hands out; the version list's DATA_VER and the data folder name use it too.
		public const int DATA_VER = 1;
		// Protocol texts the client may send (StartUpScene's _S: 10800, 110800, 210800, 310800) and the CONNECT value of each row.
		static readonly string[,] PROTOCOLS = { { "1.8.0", "4" }, { "11.8.0", "5" }, { "21.8.0", "2" }, { "31.8.0", "1" } };

		static int s_Port = 8642;
		internal static string s_DataDir;
		static RSACryptoServiceProvider s_Rsa;

		static int Main(string[] args)
		{
			string stateFile = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") s_Port = int.Parse(args[i + 1]);
				else if (args[i] == "--state") stateFile = args[i + 1];
				else if (args[i] == "--data") s_DataDir = args[i + 1];
				else { Console.Error.WriteLine("usage: GameServer.exe [--port N] [--state FILE.json] [--data GAMEDATA_DIR]"); return 2; }
			}
			string root = FindRoot(AppDomain.CurrentDomain.BaseDirectory) ?? FindRoot(Environment.CurrentDirectory);
			if (root == null) { Console.Error.WriteLine("Resources/Net/private.bytes not found above " + AppDomain.CurrentDomain.BaseDirectory); return 2; }
			s_DataDir = Path.GetFullPath(s_DataDir ?? Path.Combine(root, "GameData"));
			// The client encrypts "key" with the certificate of Resources/Net/public.bytes; its private half decrypts it.
			X509Certificate2 cert = new X509Certificate2(File.ReadAllBytes(Path.Combine(root, "Resources/Net/private.bytes")), "", X509KeyStorageFlags.Exportable);
			s_Rsa = (RSACryptoServiceProvider)cert.PrivateKey;
			Actions.Load(stateFile);

			TcpListener listener = new TcpListener(IPAddress.Loopback, s_Port);
			listener.Start();
			Console.WriteLine("GameServer: http://127.0.0.1:" + s_Port + "/  data " + s_DataDir + (stateFile != null ? "  state " + stateFile : ""));
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(_ => Serve(client));
			}
		}

		// This server's address, as the version list points the client at it.
		public static string BaseUrl { get { return "http://127.0.0.1:" + s_Port + "/"; } }

		static string FindRoot(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				if (File.Exists(Path.Combine(d.FullName, "Resources/Net/private.bytes"))) return d.FullName;
			}
			return null;
		}

		// One request per connection: request line, headers, Content-Length body; the answer closes the connection.
		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream ns = client.GetStream())
			{
				try
				{
					ns.ReadTimeout = 30000;
					string[] line = (ReadLine(ns) ?? "").Split(' ');
					if (line.Length < 2) return;
					int length = 0;
					for (string h = ReadLine(ns); !string.IsNullOrEmpty(h); h = ReadLine(ns))
					{
						int c = h.IndexOf(':');
						if (c < 0) continue;
						string name = h.Substring(0, c).Trim().ToLowerInvariant(), value = h.Substring(c + 1).Trim();
						if (name == "content-length") int.TryParse(value, out length);
						else if (name == "expect" && value.ToLowerInvariant() == "100-continue") Write(ns, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
					}
					byte[] body = new byte[length];
					for (int n = 0, r; n < length; n += r)
					{
						if ((r = ns.Read(body, n, length - n)) <= 0) return;
					}
					// A tunnel to another host (https through http_proxy, as RalvevanTwitter's requests come): this stand-in reaches none.
					if (line[0] == "CONNECT")
					{
						Console.WriteLine("CONNECT " + line[1] + " -> 502 (no other host is reached)");
						Respond(ns, "502 Bad Gateway", "text/plain", new byte[0]);
						return;
					}
					// Proxy form carries the absolute URI ("POST http://api.title.example/system/getFileVersion"); origin form the path.
					string target = line[1];
					string path = target.StartsWith("http://") ? new Uri(target).AbsolutePath : target;
					int q = path.IndexOf('?');
					path = Uri.UnescapeDataString(q >= 0 ? path.Substring(0, q) : path).TrimStart('/');
					if (path.StartsWith("asset/"))
					{
						byte[] file = Asset(path.Substring("asset/".Length));
						Console.WriteLine(line[0] + " " + path + " -> " + (file != null ? "200 (" + file.Length + " bytes)" : "404"));
						Respond(ns, file != null ? "200 OK" : "404 Not Found", "application/octet-stream", file ?? new byte[0]);
						return;
					}
					Respond(ns, "200 OK", "application/json; charset=utf-8", Encoding.UTF8.GetBytes(Answer(line[0], path, body)));
				}
				catch (Exception e)
				{
					Console.WriteLine("connection error: " + e.Message);
				}
			}
		}

		static string ReadLine(NetworkStream ns)
		{
			List<byte> bytes = new List<byte>();
			for (int b = ns.ReadByte(); b != '\n'; b = ns.ReadByte())
			{
				if (b < 0) return bytes.Count > 0 ? Encoding.ASCII.GetString(bytes.ToArray()) : null;
				if (b != '\r') bytes.Add((byte)b);
			}
			return Encoding.ASCII.GetString(bytes.ToArray());
		}

		static void Write(NetworkStream ns, byte[] bytes)
		{
			ns.Write(bytes, 0, bytes.Length);
		}

		static void Respond(NetworkStream ns, string status, string type, byte[] body)
		{
			Write(ns, Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			Write(ns, body);
		}

		// asset/SystemParam/system_param_<fv>.bytes is the version list; any other asset/<path> (data files
		// "<DATA_VER>/Com/<name>", bundles "Assets/Web/web_<name>.assetbundle", banner images) is GameData/<path>.
		static byte[] Asset(string rest)
		{
			if (rest == "SystemParam/system_param_" + DATA_VER + ".bytes") return Encoding.UTF8.GetBytes(VersionList());
			string file = Path.GetFullPath(Path.Combine(s_DataDir, rest));
			return file.StartsWith(s_DataDir + Path.DirectorySeparatorChar) && File.Exists(file) ? File.ReadAllBytes(file) : null;
		}

		// ComVersion.SetVersionList's form: a first line it skips, the row count, then 9 lines per row in eVerListItem order
		// (PROTOCOL, WEB_PLAYER, IOS, ANDROID, DATA_VER, CONNECT, URL1, URL2, ASSET_VER). URL1 and URL2 are this server; the app
		// version, in ComVersion.ChkApriVersion's "NN.NN.NN" form, is TitleActions.cs's setting.
		static string VersionList()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(DATA_VER).Append('\n').Append(PROTOCOLS.GetLength(0)).Append('\n');
			string url = BaseUrl;
			for (int i = 0; i < PROTOCOLS.GetLength(0); i++)
			{
				foreach (string item in new[] { PROTOCOLS[i, 0], Actions.AppVersion, Actions.AppVersion, Actions.AppVersion, DATA_VER.ToString(), PROTOCOLS[i, 1], url, url + "asset/", "0" })
				{
					sb.Append(item).Append('\n');
				}
			}
			return sb.ToString();
		}

		// Reads the form as URLRequest.CreateWWWForm writes it and hands the action its params; prints one line per request.
		static string Answer(string method, string path, byte[] body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in Encoding.UTF8.GetString(body).Split('&'))
			{
				int e = pair.IndexOf('=');
				if (e > 0) form[Unescape(pair.Substring(0, e))] = Unescape(pair.Substring(e + 1));
			}
			JsonData req = new JsonData();
			req.SetJsonType(JsonType.Object);
			string json = "{}", param, key;
			int sc = 0;
			string em = null;
			if (form.TryGetValue("param", out param))
			{
				try
				{
					json = DecodeParam(param);
					req = JsonMapper.ToObject(json);
					form.TryGetValue("key", out key);
					if (!KeyMatches(param, key)) { sc = -20906; em = "key does not match param"; }
				}
				catch (Exception e)
				{
					sc = -20906;
					em = "unreadable param: " + e.Message;
				}
			}
			JsonData res = Actions.Run(path, req, sc, em);
			Console.WriteLine(method + " " + path + " " + json + " -> sc " + (string)res["sc"] + (res.ContainsKey("em") ? " " + (string)res["em"] : ""));
			JsonData top = new JsonData();
			top["param"] = res;
			return top.ToJson();
		}

		static string Unescape(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		// param = Base64(Deflate(Base64(json))) with '+'→'-' and '/'→'_' (URLRequest.CreateWWWForm, NetSystem.Conv*).
		static string DecodeParam(string param)
		{
			byte[] packed = Convert.FromBase64String(param.Replace('-', '+').Replace('_', '/'));
			string inner = Encoding.UTF8.GetString(Ionic.Zlib.DeflateStream.UncompressBuffer(packed));
			return Encoding.UTF8.GetString(Convert.FromBase64String(inner));
		}

		// key = RSA (PKCS#1 v1.5) of the lower-case hex SHA-256 of the param text as sent, Base64 with the same swaps.
		static bool KeyMatches(string param, string key)
		{
			if (key == null) return false;
			byte[] plain = s_Rsa.Decrypt(Convert.FromBase64String(key.Replace('-', '+').Replace('_', '/')), false);
			StringBuilder hex = new StringBuilder();
			using (SHA256 sha = SHA256.Create())
			{
				foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(param))) hex.Append(b.ToString("x2"));
			}
			return Encoding.UTF8.GetString(plain) == hex.ToString();
		}
	}
}
