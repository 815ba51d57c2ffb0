using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The game's server for a test, on the loopback address: the game's hosts are reached through it by the proxy setting, as
// the player reaches the server stand-in through http_proxy. Each action (the URL's path) gets its reply; each request is
// kept as the server reads URLRequest.CreateWWWForm's form.
public sealed class Responder : IDisposable
{
	public sealed class Request
	{
		public string Line;		// "METHOD URL"
		public string Action;
		public Dictionary<string, string> Form = new Dictionary<string, string>();
		public string Param = "";	// param decoded back to its JSON

		public override string ToString() { return Action + " " + Param; }
	}

	readonly HttpListener m_Listener = new HttpListener();
	readonly IWebProxy m_OldProxy = WebRequest.DefaultWebProxy;
	readonly List<Request> m_Requests = new List<Request>();
	public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();

	public Responder()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		m_Listener.Prefixes.Add("http://*:" + port + "/");
		m_Listener.Start();
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public Request[] Requests
	{
		get { lock (m_Requests) return m_Requests.ToArray(); }
	}

	void Serve()
	{
		try
		{
			while (true)
			{
				HttpListenerContext c = m_Listener.GetContext();
				Request r = new Request { Line = c.Request.HttpMethod + " " + c.Request.RawUrl, Action = c.Request.Url.AbsolutePath.TrimStart('/') };
				string body = new StreamReader(c.Request.InputStream).ReadToEnd();
				foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int e = pair.IndexOf('=');
					r.Form[Uri.UnescapeDataString(pair.Substring(0, e).Replace('+', ' '))] = Uri.UnescapeDataString(pair.Substring(e + 1).Replace('+', ' '));
				}
				string param;
				if (r.Form.TryGetValue("param", out param))
					r.Param = Encoding.UTF8.GetString(Convert.FromBase64String(NetSystem.ConvDecompress(Convert.FromBase64String(param.Replace('-', '+').Replace('_', '/')))));
				lock (m_Requests) m_Requests.Add(r);
				string reply;
				lock (Replies) if (!Replies.TryGetValue(r.Action, out reply)) reply = "{\"param\":{\"sc\":\"-1\",\"em\":\"no " + r.Action + "\"}}";
				byte[] bytes = Encoding.UTF8.GetBytes(reply);
				c.Response.OutputStream.Write(bytes, 0, bytes.Length);
				c.Response.Close();
			}
		}
		catch (Exception) { }
	}

	public void Dispose()
	{
		WebRequest.DefaultWebProxy = m_OldProxy;
		m_Listener.Close();
	}

	// A version list of one row, taken as the title's version check takes its row (its protocol this client's, then
	// CONNECT): the data version and the asset URL, a file:// folder, that the data loaders fetch from.
	public static void AssetFolder(string dataVer, string folder)
	{
		ComVersion.VersionList = new string[1, (int)ComVersion.eVerListItem.NUM];
		ComVersion.SetVersionList(0, (int)ComVersion.eVerListItem.PROTOCOL, ComVersion.ProtocolVerNo);
		ComVersion.SetVersionList(0, (int)ComVersion.eVerListItem.DATA_VER, dataVer);
		ComVersion.SetVersionList(0, (int)ComVersion.eVerListItem.URL2, new Uri(folder + "/").AbsoluteUri);
		ComVersion.SetVersionList(0, (int)ComVersion.eVerListItem.CONNECT, "1");
	}

	// A finished response, as URLRequestManager hands it to NetBase.DidSuccess: the body, read from a temp file.
	public static UnityTool.WWWEx Reply(string body)
	{
		string file = Path.Combine(GameStart.Root, Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(file, body);
		UnityTool.WWWEx www = new UnityTool.WWWEx(new Uri(file).AbsoluteUri);
		for (int i = 0; i < 10000 && !www.IsDone(); i++) Thread.Sleep(1);
		Assert.True(www.IsDone());
		File.Delete(file);
		return www;
	}
}
