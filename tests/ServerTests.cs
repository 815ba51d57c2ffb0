using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The client against the server stand-in (stubs/GameServer), run as a child process on a free loopback port: the
// client's own login request reaches it through a proxy setting, as the start's http_proxy does, and its reply comes back.
public class ServerTests
{
	[Fact]
	public void DebugLogin_ReachesTheServerStandInAndANewUserIsAskedToCreateGameData()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "h14server" + Guid.NewGuid().ToString("N"), "p/a/b/c"));
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		string exe = Path.Combine(GameStart.Bin, "GameServer.exe");
		List<string> lines = new List<string>();
		Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port) { UseShellExecute = false, RedirectStandardOutput = true });
		server.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
		server.BeginOutputReadLine();
		IWebProxy oldProxy = WebRequest.DefaultWebProxy;
		try
		{
			Assert.True(Until(() => { lock (lines) return lines.Count > 0; }));
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);

			// What StartUp sets up before any request: the managers and the keys.
			Player.Scenes.RegisterAll();
			if (SystemManager.Instance == null) Application.LoadLevel("StartUp");
			Application.RunFrames(2);
			NetSystem.InitAll("Net/public", "Net/private");
			// No version list: the client's own fixed address (HttpAdrData), which the proxy setting sends to the stand-in.
			HttpAdrData.SelectAccessType = false;
			typeof(NetBase).Assembly.GetType("ComVersion").GetProperty("VersionList").SetValue(null, null);
			typeof(NetBase).Assembly.GetType("ComUser").GetProperty("LoginId").SetValue(null, "h14-" + port);

			TitleNetLoginStart net = new TitleNetLoginStart();
			net.Request();
			Assert.True(Until(() => { Application.RunFrames(1); return !net.IsExecuting(); }));

			Assert.True(net.IsSuccess());
			Assert.True((bool)typeof(NetBase).Assembly.GetType("ComUser").GetProperty("CreateUserDataReq").GetValue(null));
			lock (lines) Assert.Contains(lines, l => l.StartsWith("POST Debug/login {\"loginId\":\"h14-" + port + "\"") && l.EndsWith("-> sc 0"));
		}
		finally
		{
			WebRequest.DefaultWebProxy = oldProxy;
			server.Kill();
			GameObject startUp = GameObject.Find("ObjSceneStartUp");
			if (startUp != null) UnityEngine.Object.Destroy(startUp);
			Application.RunFrames(1);
		}
	}

	static bool Until(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			if (sw.Elapsed.TotalSeconds > 20) return false;
			System.Threading.Thread.Sleep(1);
		}
		return true;
	}
}
