using System;
using LanbeTix;
using UnityEngine;
using Xunit;

// The shop: ComUpdate runs ComShop each frame; ComShop loads the lineups through the repo's ComNetShop*
// classes (URLRequestManager, WWW) from a responder (Support/Replies.cs), shows each item in the alart window and
// buys a magic stone through LanbeTix.Purchase and the store stand-in (stubs/Billing), which answers unpaid.
public class ShopTests : IDisposable
{
	const string STONE_LIST = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"monthChargePrice\":\"0\",\"shopList\":[" +
		"{\"shopKind\":\"1\",\"chargeId\":\"71\",\"goodsId\":\"stone.s\",\"contentsId\":\"1\",\"price\":\"120\",\"shopLineupId\":\"501\"," +
		"\"shopLineupNo\":\"1\",\"shopLineupName\":\"Stone S\",\"iconId\":\"0\",\"magicStone\":\"10\",\"magicStoneFree\":\"0\"}]}}";
	const string ITEM_LIST = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"shopList\":[" +
		"{\"shopKind\":\"1\",\"shopLineupId\":\"801\",\"shopLineupNo\":\"1\",\"shopLineupName\":\"Funds\",\"iconId\":\"2\",\"price\":\"5\"," +
		"\"useItemId\":\"-1\",\"rewardKind\":\"1\",\"rewardValue\":\"0\",\"rewardCount\":\"1000\"}]}}";

	// A tap on the open alart window (not closing) at a point of its layout (win_alart_common_m2_layout.xml); waits
	// until the window has closed.
	static readonly Vector2 YES = new Vector2(620, 455), OK = new Vector2(480, 455), CLOSE = new Vector2(755, 185);
	static void Tap(Vector2 button)
	{
		Assert.True(GameStart.RunUntil(() => ComDisp2DAlart.DispFg && ComDisp2DAlart.DispReq), "no window to tap");
		Assert.True(TapAndWait(button), "window still open after the tap at " + button);
	}

	static bool TapAndWait(Vector2 button)
	{
		GameStart.Tap(button.x, button.y);
		return GameStart.RunUntil(() => !ComDisp2DAlart.DispFg, 2);
	}

	readonly Responder m_Server = new Responder();
	readonly ComShop m_Shop;

	// The start's shop, with no sequence number yet (the params the responder keeps hold no seq).
	public ShopTests()
	{
		GameStart.Ensure();
		URLRequestManager.SeqNo = -1;
		m_Server.Replies["Payment/getMagicStoneLineupList"] = STONE_LIST;
		m_Server.Replies["shop/getShopLineupList"] = ITEM_LIST;
		ComUser.StoryQuestId = 20;
		m_Shop = ComUpdate.Instance.Shop;
	}

	// Leaves the shop closed whatever a test left open (the close button, or OK in a message, as a player would).
	public void Dispose()
	{
		for (int i = 0; i < 10 && m_Shop.ChkShopOpen(); i++)
		{
			if (GameStart.RunUntil(() => (ComDisp2DAlart.DispFg && ComDisp2DAlart.DispReq) || !m_Shop.ChkShopOpen()) && m_Shop.ChkShopOpen() && !TapAndWait(CLOSE))
				TapAndWait(OK);
		}
		m_Server.Dispose();
	}

	string[] Actions()
	{
		return Array.ConvertAll(m_Server.Requests, r => r.ToString());
	}

	[Fact]
	public void SetShopStart_IsIgnoredWhileOpenAndTheShopTypeOrNoTabOpensTheMagicStoneTab()
	{
		ComUser.UuidLoginFg = false;
		m_Server.Replies["shop/buyShopLineup"] = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"magicStone\":\"0\",\"funds\":\"1000\"," +
			"\"material\":\"0\",\"rewardKind\":\"1\",\"rewardValue\":\"0\",\"rewardCount\":\"1000\",\"userItemList\":[]}}";
		m_Server.Replies["Payment/isaoPaymentCheck"] = m_Server.Replies["Payment/yahooPaymentCheck"] = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\"}}";

		// The funds button opens the funds tab; the stone button pressed while it is open changes nothing.
		m_Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.GOLD);
		m_Shop.SetShopStart(ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE);
		Assert.Equal(ComShop.eShopType.ALL, m_Shop.ShopType);
		Assert.True(GameStart.RunUntil(() => m_Shop.IsDisp));
		Tap(YES);
		Assert.True(GameStart.RunUntil(() => Actions().Length == 3));
		Assert.Equal("shop/buyShopLineup {\"shopKind\":\"1\",\"shopLineupId\":\"801\"}", Actions()[2]);
		Tap(OK);
		Tap(CLOSE);
		Assert.True(GameStart.RunUntil(() => !m_Shop.ChkShopOpen()));
		Assert.False(m_Shop.IsDisp);
		Assert.Equal(ComShop.eShopType.NONE, m_Shop.ShopType);

		// A stone-only shop, and a shop opened with no tab, show the magic stones whatever tab is asked.
		foreach (ComShop.eShopType type in new[] { ComShop.eShopType.MAG_STONE, ComShop.eShopType.ALL })
		{
			m_Shop.SetShopStart(type, type == ComShop.eShopType.ALL ? ComShop.eTabType.NONE : ComShop.eTabType.GOLD);
			int sent = Actions().Length;
			Tap(YES);
			Assert.True(GameStart.RunUntil(() => Actions().Length > sent + 2));
			Assert.EndsWith("PaymentCheck {\"chargeId\":\"71\"}", Actions()[sent + 2]);
			Tap(CLOSE);
			Assert.True(GameStart.RunUntil(() => !m_Shop.ChkShopOpen()));
		}

		// A tab with nothing to sell closes the shop without a window.
		m_Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.ARENA);
		Assert.True(GameStart.RunUntil(() => !m_Shop.ChkShopOpen()));
		Assert.False(ComAlart.ChkWindowDisp());
	}

	[Fact]
	public void MagStonePurchase_TheStoreRefusesItAndTheShopSaysSoWithNoStonesAndNoReceipt()
	{
		m_Server.Replies["Payment/spPaymentCheck"] = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"developerPayload\":\"payload-t6\"}}";
		m_Server.Replies["Payment/androidPayment"] = "{\"param\":{\"sc\":\"0\",\"st\":\"20240101120000\",\"magicStone\":\"9999\"}}";
		AndroidJavaObject.RegisterJavaClass(new Billing.BillingManager());
		ComUser.UuidLoginFg = true;
		ComUser.MagStoneRest = 500;

		// The stone button of a smartphone (UUID) login: the stone list comes first, then the items; the store is
		// asked about the lineup's products.
		m_Shop.SetShopStart(ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE);
		Assert.True(GameStart.RunUntil(() => m_Shop.IsDisp));
		Assert.Equal(new[] { "Payment/getMagicStoneLineupList ", "shop/getShopLineupList " }, Actions());
		Assert.NotNull(Purchase.GetProductInfo("stone.s"));

		// Buy: the server's payment check, then the store, which cancels; the shop shows its message.
		Tap(YES);
		Assert.True(GameStart.RunUntil(() => ComDisp2DAlart.DispFg && ComDisp2DAlart.DispReq));
		Assert.Equal("Payment/spPaymentCheck {\"chargeId\":\"71\"}", Actions()[2]);
		Assert.Equal(PurchaseState.Canceled, Purchase.state);
		Assert.Equal("payload-t6", ComUser.DevelopPayload);
		Tap(OK);

		// Back to the lineup with nothing bought and no receipt sent.
		Assert.True(GameStart.RunUntil(() => ComDisp2DAlart.DispFg && ComDisp2DAlart.DispReq));
		Application.RunFrames(30);
		Assert.Equal(3, Actions().Length);
		Assert.Equal(0, Purchase.GetUnsentReceiptCount());
		Assert.Equal(500, ComUser.MagStoneRest);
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
		Assert.True(GameStart.RunUntil(() => !m_Shop.ChkShopOpen()));
		Assert.False(m_Shop.IsDisp);
		Assert.False(ComAlart.ChkWindowDisp());
		Assert.Equal(new[] { "Payment/getMagicStoneLineupList ", "shop/getShopLineupList " }, Actions());
	}
}
