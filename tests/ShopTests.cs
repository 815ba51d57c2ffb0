using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using LanbeTix;
using UnityEngine;
using Xunit;

// The shop (job 39): ComUpdate runs ComShop each frame; ComShop loads the lineups through the repo's ComNetShop*
// classes (URLRequestManager, WWW) from a small responder in this file, shows each item in the alart window and
// buys a magic stone through LanbeTix.Purchase and the store stand-in (stubs/Billing), which answers unpaid.
public class ShopTests : IDisposable
{
	const string STONE_LIST = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"monthChargePrice\":\"0\",\"shopList\":[" +
		"{\"shopKind\":\"1\",\"chargeId\":\"71\",\"goodsId\":\"stone.s\",\"contentsId\":\"1\",\"price\":\"120\",\"shopLineupId\":\"501\"," +
		"\"shopLineupNo\":\"1\",\"shopLineupName\":\"Stone S\",\"iconId\":\"0\",\"magicStone\":\"10\",\"magicStoneFree\":\"0\"}]}}";
	const string ITEM_LIST = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"shopList\":[" +
		"{\"shopKind\":\"1\",\"shopLineupId\":\"801\",\"shopLineupNo\":\"1\",\"shopLineupName\":\"Funds\",\"iconId\":\"2\",\"price\":\"5\"," +
		"\"useItemId\":\"-1\",\"rewardKind\":\"1\",\"rewardValue\":\"0\",\"rewardCount\":\"1000\"}]}}";

	// ---- test helpers: the host's part (as player/Scenes.cs holds it) and a responder for the shop's actions ----

	static void StartWorld()
	{
		if (ComUpdate.Instance != null && ComUpdate.Instance.Shop != null) return;
		// ComUpdate keeps a file four folders above persistentDataPath.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "t6shop", "a", "b", "c", "d"));
		NetSystem.InitAll("Net/public", "Net/private");
		if (SystemManager.Instance == null) Obj("SystemManager", go =>
		{
			SystemManager sm = go.AddComponent<SystemManager>();
			sm.m_URLRequestManager = Prefab("URLRequestManager", p => p.AddComponent<URLRequestManager>());
			sm.m_TouchManager = Prefab("TouchManager", p => p.AddComponent<TouchManager>());
			sm.m_ResourceManager = Prefab("ResourceManager", p => p.AddComponent<ResourceManager>());
			sm.m_AssetBundleManager = Prefab("AssetBundleManager", p => p.AddComponent<AssetBundleManager>());
			sm.m_Render2DManager = Prefab("Render2DManager", p => p.AddComponent<Render2DManager>().m_Prefab =
				Prefab("Render2D", r => { r.AddComponent<Camera>(); r.AddComponent<GUILayer>(); r.AddComponent<Render2D>(); }).GetComponent<Render2D>());
			sm.m_Fader = Prefab("Fader", p => p.AddComponent<Fader>());
			Set(sm, "m_FontPrefab_Impl", Prefab("FontPrefab", FontPrefab));
			Set(sm, "m_ShadowFontPrefab_Impl", Prefab("ShadowFontPrefab", FontPrefab));
			sm.m_CriErrorHandler = Prefab("CriWareErrorHandler", p => { });
			sm.m_CriInitializer = Prefab("CriWareInitializer", p => { });
		});
		// SysSound finds this object by name and puts its AudioSources on it.
		Obj("ObjComUpdate", go => go.AddComponent<ComUpdate>().m_ComDispIcon = Prefab("ComDispIcon", p =>
		{
			ComDispIcon icon = p.AddComponent<ComDispIcon>();
			icon.m_LoadingIcon = Child(p, "LoadingIcon");
			icon.m_ConnectIcon = Child(p, "ConnectIcon");
		}));
		Application.RunFrames(3);
	}

	static void FontPrefab(GameObject go)
	{
		Font font = new Font { name = go.name, material = new Material(Shader.Find("GUI/Text Shader")) };
		GUIText text = go.AddComponent<GUIText>();
		text.font = font;
		text.material = font.material;
		go.AddComponent<FontObject>().m_FontA = font;
	}

	static GameObject Obj(string name, Action<GameObject> fill)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		fill(go);
		go.SetActive(true);
		return go;
	}

	static GameObject Prefab(string name, Action<GameObject> fill)
	{
		string path = "ShopTests/" + name;
		Resources.RegisterPrefab(path, () => Obj(name, fill));
		return (GameObject)Resources.Load(path);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	// Answers the game's host through the default proxy: each action (the path) gets its reply; every request is kept
	// as "action {its decoded params}".
	sealed class Responder : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		readonly IWebProxy m_OldProxy = WebRequest.DefaultWebProxy;
		public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
		public readonly List<string> Log = new List<string>();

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

		void Serve()
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = m_Listener.GetContext();
					string action = c.Request.Url.AbsolutePath.TrimStart('/');
					string body = new StreamReader(c.Request.InputStream).ReadToEnd();
					lock (Log) Log.Add(action + " " + Param(body));
					string reply;
					lock (Replies) if (!Replies.TryGetValue(action, out reply)) reply = "{\"param\":{\"sc\":\"-1\",\"em\":\"no " + action + "\"}}";
					byte[] bytes = Encoding.UTF8.GetBytes(reply);
					c.Response.OutputStream.Write(bytes, 0, bytes.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		}

		static string Param(string body)
		{
			foreach (string kv in body.Split('&'))
			{
				if (!kv.StartsWith("param=")) continue;
				string b64 = Uri.UnescapeDataString(kv.Substring(6)).Replace('-', '+').Replace('_', '/');
				return Encoding.UTF8.GetString(Convert.FromBase64String(NetSystem.ConvDecompress(Convert.FromBase64String(b64))));
			}
			return "";
		}

		public void Dispose()
		{
			WebRequest.DefaultWebProxy = m_OldProxy;
			m_Listener.Close();
		}
	}

	static bool RunUntil(Func<bool> done, int maxFrames = 900)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			Application.RunFrames(1);
			Thread.Sleep(1);
		}
		return done();
	}

	// A tap on the open alart window (not closing) at a point of its layout (win_alart_common_m2_layout.xml); waits
	// until the window has closed.
	static readonly Vector3 YES = new Vector3(620, 455, 0), OK = new Vector3(480, 455, 0), CLOSE = new Vector3(755, 185, 0);
	static void Tap(Vector3 button)
	{
		Assert.True(RunUntil(() => ComDisp2DAlart.DispFg && ComDisp2DAlart.DispReq), "no window to tap");
		Assert.True(TapAndWait(button), "window still open after the tap at " + button);
	}

	static bool TapAndWait(Vector3 button)
	{
		Vector3 at = new Vector3(button.x, SystemManager.ScreenSize.y - button.y, 0f);
		Input.SetMouse(at, true);
		Application.RunFrames(1);
		Input.SetMouse(at, false);
		return RunUntil(() => !ComDisp2DAlart.DispFg, 60);
	}

	readonly Responder m_Server = new Responder();
	readonly ComShop m_Shop;

	public ShopTests()
	{
		StartWorld();
		m_Server.Replies["Payment/getMagicStoneLineupList"] = STONE_LIST;
		m_Server.Replies["shop/getShopLineupList"] = ITEM_LIST;
		User("StoryQuestId", 20);
		m_Shop = ComUpdate.Instance.Shop;
	}

	// Leaves the shop closed whatever a test left open (the close button, or OK in a message, as a player would).
	public void Dispose()
	{
		for (int i = 0; i < 10 && m_Shop.ChkShopOpen(); i++)
		{
			if (RunUntil(() => (ComDisp2DAlart.DispFg && ComDisp2DAlart.DispReq) || !m_Shop.ChkShopOpen()) && m_Shop.ChkShopOpen() && !TapAndWait(CLOSE))
				TapAndWait(OK);
		}
		m_Server.Dispose();
	}

	// ComUser is internal to the game's assembly: its properties are reached by name.
	static object User(string property, object value = null)
	{
		PropertyInfo p = typeof(ComShop).Assembly.GetType("ComUser").GetProperty(property, BindingFlags.Public | BindingFlags.Static);
		if (value != null) p.SetValue(null, value);
		return p.GetValue(null);
	}

	string[] Actions()
	{
		lock (m_Server.Log) return m_Server.Log.ToArray();
	}

	[Fact]
	public void SetShopStart_IsIgnoredWhileOpenAndTheShopTypeOrNoTabOpensTheMagicStoneTab()
	{
		User("UuidLoginFg", false);
		m_Server.Replies["shop/buyShopLineup"] = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"magicStone\":\"0\",\"funds\":\"1000\"," +
			"\"material\":\"0\",\"rewardKind\":\"1\",\"rewardValue\":\"0\",\"rewardCount\":\"1000\",\"userItemList\":[]}}";
		m_Server.Replies["Payment/isaoPaymentCheck"] = m_Server.Replies["Payment/yahooPaymentCheck"] = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\"}}";

		// The funds button opens the funds tab; the stone button pressed while it is open changes nothing.
		m_Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.GOLD);
		m_Shop.SetShopStart(ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE);
		Assert.Equal(ComShop.eShopType.ALL, m_Shop.ShopType);
		Assert.True(RunUntil(() => m_Shop.IsDisp));
		Tap(YES);
		Assert.True(RunUntil(() => Actions().Length == 3));
		Assert.Equal("shop/buyShopLineup {\"shopKind\":\"1\",\"shopLineupId\":\"801\"}", Actions()[2]);
		Tap(OK);
		Tap(CLOSE);
		Assert.True(RunUntil(() => !m_Shop.ChkShopOpen()));
		Assert.False(m_Shop.IsDisp);
		Assert.Equal(ComShop.eShopType.NONE, m_Shop.ShopType);

		// A stone-only shop, and a shop opened with no tab, show the magic stones whatever tab is asked.
		foreach (ComShop.eShopType type in new[] { ComShop.eShopType.MAG_STONE, ComShop.eShopType.ALL })
		{
			m_Shop.SetShopStart(type, type == ComShop.eShopType.ALL ? ComShop.eTabType.NONE : ComShop.eTabType.GOLD);
			int sent = Actions().Length;
			Tap(YES);
			Assert.True(RunUntil(() => Actions().Length > sent + 2));
			Assert.EndsWith("PaymentCheck {\"chargeId\":\"71\"}", Actions()[sent + 2]);
			Tap(CLOSE);
			Assert.True(RunUntil(() => !m_Shop.ChkShopOpen()));
		}

		// A tab with nothing to sell closes the shop without a window.
		m_Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.ARENA);
		Assert.True(RunUntil(() => !m_Shop.ChkShopOpen()));
		Assert.False(ComAlart.ChkWindowDisp());
	}

	[Fact]
	public void MagStonePurchase_TheStoreRefusesItAndTheShopSaysSoWithNoStonesAndNoReceipt()
	{
		m_Server.Replies["Payment/spPaymentCheck"] = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"developerPayload\":\"payload-t6\"}}";
		m_Server.Replies["Payment/androidPayment"] = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"magicStone\":\"9999\"}}";
		AndroidJavaObject.RegisterJavaClass(new Billing.BillingManager());
		User("UuidLoginFg", true);
		User("MagStoneRest", 500);

		// The stone button of a smartphone (UUID) login: the stone list comes first, then the items; the store is
		// asked about the lineup's products.
		m_Shop.SetShopStart(ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE);
		Assert.True(RunUntil(() => m_Shop.IsDisp));
		Assert.Equal(new[] { "Payment/getMagicStoneLineupList ", "shop/getShopLineupList " }, Actions());
		Assert.NotNull(Purchase.GetProductInfo("stone.s"));

		// Buy: the server's payment check, then the store, which cancels; the shop shows its message.
		Tap(YES);
		Assert.True(RunUntil(() => ComDisp2DAlart.DispFg && ComDisp2DAlart.DispReq));
		Assert.Equal("Payment/spPaymentCheck {\"chargeId\":\"71\"}", Actions()[2]);
		Assert.Equal(PurchaseState.Canceled, Purchase.state);
		Assert.Equal("payload-t6", User("DevelopPayload"));
		Tap(OK);

		// Back to the lineup with nothing bought and no receipt sent.
		Assert.True(RunUntil(() => ComDisp2DAlart.DispFg && ComDisp2DAlart.DispReq));
		Application.RunFrames(30);
		Assert.Equal(3, Actions().Length);
		Assert.Equal(0, Purchase.GetUnsentReceiptCount());
		Assert.Equal(500, User("MagStoneRest"));
		Assert.True(m_Shop.ChkShopOpen());

		// A product the store did not list is refused before the store is asked.
		Purchase.Payment("stone.unknown", "payload-t6");
		Assert.Equal(PurchaseState.Failed, Purchase.state);
		Assert.Equal(PurchaseErrorCode.IllegalProduct, Purchase.errorCode);
	}

	[Fact]
	public void LineupError_ShowsTheServersMessageThenClosesTheShop()
	{
		m_Server.Replies["shop/getShopLineupList"] = "{\"param\":{\"sc\":\"1\",\"em\":\"maintenance\"}}";
		m_Shop.SetShopStart(ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE);
		Tap(OK);
		Assert.True(RunUntil(() => !m_Shop.ChkShopOpen()));
		Assert.False(m_Shop.IsDisp);
		Assert.False(ComAlart.ChkWindowDisp());
		Assert.Equal(new[] { "Payment/getMagicStoneLineupList ", "shop/getShopLineupList " }, Actions());
	}
}
