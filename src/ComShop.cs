/*
 * Drives the shop as a step machine: handlers write m_StepReq and ContMain adopts it on its next
 * call, zeroing m_CntStep so a handler sends its request or opens its window at count 0 and polls
 * on later calls. All server calls share m_Net and end through ChkNetEnd, which turns a server
 * error into a message window leading to a chosen step and a failure into the error page. The shop
 * only closes through SetShopEnd, which clears m_ShopType so ChkShopOpen returns false. Store
 * receipts go to the server through the SendReceipt and WatchReceipt callbacks handed to
 * Purchase.Initialize.
 */
using System.Collections.Generic;
using LanbeTix;

/// <summary>
/// ショップ. ComUpdate が1つ持って毎フレーム ContMain を呼ぶ. 各画面は SetShopStart で開き、
/// ChkShopOpen が false に戻る(閉じる)のを待つ.
/// 開くとラインナップを魔法石、アイテムの順にサーバーから取り、選んだタブの商品を1つずつ
/// 「買う/次へ/閉じる」のウィンドウで出す. アイテムはサーバー(ComNetShopBuyItem)で買う.
/// 魔法石は購入判定(ComNetShopPayment)の後、スマホ(UUIDログイン)はストア(LanbeTix.Purchase)で、
/// それ以外はサーバーが返した決済ページ(ブラウザ)で買う.
/// </summary>
public class ComShop
{
	public enum eShopType
	{
		NONE = 0,		// 閉じている
		ALL,			// 全タブ
		MAG_STONE,		// 魔法石だけ
	}

	/// <summary>
	/// タブ(TabData の添字). ヘッダーのボタン(魔法石0・資金1・素材2)、行商人(5)とイベント(0～6)が
	/// 番号のまま渡すので順を変えない. サーバーのショップの種類1～6がタブ1～6
	/// </summary>
	public enum eTabType
	{
		NONE = -1,		// 指定なし(魔法石のタブ)
		MAG_STONE = 0,	// 魔法石
		GOLD,			// 資金
		MATERIAL,		// 素材
		ENERGY,			// スタミナ
		ENERGY2,		// 討伐のスタミナ
		EQUIP,			// 行商人(月額充電もここ)
		ARENA,			// アリーナ
		NUM,
	}

	// ストアのレシートの種類(ComNetShopSendReceipt).
	public enum ePaymentType
	{
		ANDROID = 0,
		IOS,
	}

	private enum eStep
	{
		NONE = 0,
		NET_MSTONE,		// 魔法石のラインナップ
		NET_ITEM,		// アイテムのラインナップ
		LINEUP,			// 商品を出す
		BUY_ITEM,		// アイテムの購入
		BUY_STONE,		// 魔法石の購入判定
		STORE_PAY,		// ストアの購入待ち
		MESSAGE,		// ウィンドウを閉じるまで待つ
	}

	/// <summary>
	/// Each of the NUM tabs is built with room for this many items.
	/// </summary>
	private const int ITEM_MAX			= 20;	// タブごとの商品数
	/// <summary>
	/// Number of product ID bundles: the first goes to RequestProductInfo, the rest to
	/// RequestProductInfoAdd.
	/// </summary>
	private const int PRODUCT_LIST_NUM	= 2;	// ストアへ問い合わせる商品IDの束

	private ComShopTabData[]		m_TabData;
	private List<string>			m_ProductIds1 = new List<string>();
	private List<string>[]			m_ProductIds2;
	private int						m_MonthChargeMoney;
	private ePaymentType			m_PaymentType;

	private eShopType				m_ShopType = eShopType.NONE;
	private eTabType				m_TabType = eTabType.NONE;
	private int						m_ItemIndex;		// 出している商品
	private bool					m_DispFg;
	private eStep					m_Step = eStep.NONE;
	private eStep					m_StepReq = eStep.NONE;
	private eStep					m_StepNext;			// ウィンドウを閉じた後のステップ(NONE は閉じる)
	private int						m_CntStep;
	private NetBase					m_Net;
	private ComNetShopSendReceipt	m_NetReceipt;
	private bool					m_StoreInitFg;

	public ComShop()
	{
		m_TabData = new ComShopTabData[(int)eTabType.NUM];
		for( int i = 0; i < m_TabData.Length; i++ )
		{
			m_TabData[i] = new ComShopTabData( ITEM_MAX );
		}
		m_ProductIds2 = new List<string>[PRODUCT_LIST_NUM];
		for( int i = 0; i < m_ProductIds2.Length; i++ )
		{
			m_ProductIds2[i] = new List<string>();
		}
		m_PaymentType = AppEnv.ChkIos() ? ePaymentType.IOS : ePaymentType.ANDROID;
	}

	public ComShopTabData[]	TabData			{ get { return m_TabData; } }
	public List<string>		ProductIds1		{ get { return m_ProductIds1; } }		// ストアの商品ID(全部)
	public List<string>[]	ProductIds2		{ get { return m_ProductIds2; } }		// ストアの商品ID(問い合わせの束ごと)
	public int				MonthChargeMoney { get { return m_MonthChargeMoney; } set { m_MonthChargeMoney = value; } }	// 月額充電取得金額
	public ePaymentType		PaymentType		{ get { return m_PaymentType; } }
	public eShopType		ShopType		{ get { return m_ShopType; } }
	public bool				IsDisp			{ get { return m_DispFg; } }			// ショップのウィンドウを出している

	/// <summary>
	/// ショップを開く. 開いている間は受け付けない. 魔法石だけのショップとタブ指定なしは魔法石のタブ
	/// </summary>
	public void SetShopStart( eShopType shop_type, eTabType tab_type )
	{
		// A second request while open is ignored entirely, including its tab.
		if( m_ShopType != eShopType.NONE )
		{
			return;
		}
		m_ShopType	= shop_type;
		// E.g. MAG_STONE with tab GOLD still opens the stone tab, so m_TabType is never NONE once
		// open.
		m_TabType	= ( shop_type == eShopType.MAG_STONE || tab_type == eTabType.NONE ) ? eTabType.MAG_STONE : tab_type;
		m_ItemIndex	= 0;
		m_StepReq	= eStep.NET_MSTONE;
	}

	// 開いているか(SetShopStart から閉じるまで).
	public bool ChkShopOpen()
	{
		return m_ShopType != eShopType.NONE;
	}

	public void ContMain()
	{
		if( m_Step != m_StepReq )
		{
			m_Step		= m_StepReq;
			m_CntStep	= 0;
		}
		if( m_Step == eStep.NONE )
		{
			return;
		}
		// エラーページへ行くなら閉じる
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
		{
			SetShopEnd();
			return;
		}
		switch( m_Step )
		{
		case eStep.NET_MSTONE:	ContNetMStone();	break;
		case eStep.NET_ITEM:	ContNetItem();		break;
		case eStep.LINEUP:		ContLineup();		break;
		case eStep.BUY_ITEM:	ContBuyItem();		break;
		case eStep.BUY_STONE:	ContBuyStone();		break;
		case eStep.STORE_PAY:	ContStorePay();		break;
		case eStep.MESSAGE:		ContMessage();		break;
		}
		// Counted after the step runs, so the CANCEL path that sets m_Step to NONE while m_StepReq
		// stays LINEUP makes the next call reset the count to 0 and show the next item.
		m_CntStep++;
	}

	// ComNetShopGetMStoneList がタブ0と5を空にするので、魔法石を先に取る.
	private void ContNetMStone()
	{
		if( m_CntStep == 0 )
		{
			m_Net = new ComNetShopGetMStoneList( this );
			m_Net.Request();
		}
		else if( ChkNetEnd( eStep.NONE ) )
		{
			// On error the next step is NONE, so closing the message closes the shop.
			m_StepReq = eStep.NET_ITEM;
		}
	}

	private void ContNetItem()
	{
		if( m_CntStep == 0 )
		{
			m_Net = new ComNetShopGetItemList();
			m_Net.Request();
		}
		else if( ChkNetEnd( eStep.NONE ) )
		{
			if( ComUser.UuidLoginFg )
			{
				SetStoreProduct();
			}
			m_StepReq = eStep.LINEUP;
		}
	}

	// ストアの初期化(一度だけ)と、ラインナップの商品の問い合わせ.
	private void SetStoreProduct()
	{
		if( !m_StoreInitFg )
		{
			m_StoreInitFg = true;
			// m_StoreInitFg keeps Initialize to the first lineup load of this ComShop; later loads
			// only query products.
			Purchase.Initialize( null, SendReceipt, WatchReceipt, null );
		}
		for( int i = 0; i < m_ProductIds2.Length; i++ )
		{
			if( m_ProductIds2[i].Count == 0 )
			{
				continue;
			}
			// Position 0 uses RequestProductInfo even when later bundles are skipped; if bundle 0
			// is empty, every query uses the Add variant.
			if( i == 0 )
			{
				Purchase.RequestProductInfo( m_ProductIds2[i].ToArray() );
			}
			else
			{
				Purchase.RequestProductInfoAdd( m_ProductIds2[i].ToArray() );
			}
		}
	}

	// 商品を1つ出す. はい=買う、いいえ=次の商品、閉じる=ショップを閉じる. 売る物がなければ閉じる.
	private void ContLineup()
	{
		ComShopTabData tab = m_TabData[(int)m_TabType];
		if( m_CntStep == 0 )
		{
			if( tab.m_ItemNum <= 0 )
			{
				SetShopEnd();
				return;
			}
			// A refreshed tab can hold fewer items than before; e.g. index 4 with 3 items wraps to
			// 0.
			if( m_ItemIndex >= tab.m_ItemNum )
			{
				m_ItemIndex = 0;
			}
			m_DispFg = true;
			ComShopItemData item = GetItem();
			// A m_ChargeId of 0 or more marks a magic stone item, here and when DECIDE picks the
			// buy step.
			ComAlart.SetNormalSMWindowYesNoClose( ( item.m_ChargeId >= 0 ) ? MessageLabelCommon.common_VilShopBuyStone001 : MessageLabelCommon.common_VilShopBuyItem001, item.m_LineupName, item.m_ItemPrice );
			return;
		}
		switch( ComAlart.GetInputButton() )
		{
		case ComAlart.eButton.DECIDE:
			m_StepReq = ( GetItem().m_ChargeId >= 0 ) ? eStep.BUY_STONE : eStep.BUY_ITEM;
			break;
		case ComAlart.eButton.CANCEL:
			// Wraps around: with 3 items, index 2 goes to 0.
			m_ItemIndex = ( m_ItemIndex + 1 ) % tab.m_ItemNum;
			m_Step = eStep.NONE;	// 同じステップをやり直す
			break;
		case ComAlart.eButton.CLOSE:
			SetShopEnd();
			break;
		}
	}

	private void ContBuyItem()
	{
		ComShopItemData item = GetItem();
		if( m_CntStep == 0 )
		{
			m_Net = new ComNetShopBuyItem();
			// Uses the item at the current index on every poll; ChkNetEnd(LINEUP) sends an error
			// back to the same item.
			m_Net.Request( item.m_ShopKind, item.m_LineupId );
		}
		else if( ChkNetEnd( eStep.LINEUP ) )
		{
			// 買った後はラインナップを取り直す
			SetMessage( MessageLabelCommon.common_VilShopBuyItem002, eStep.NET_MSTONE, item.m_LineupName );
		}
	}

	// PCはサーバーが返した決済ページを ComNetShopPayment がブラウザで開くので、ラインナップを取り直す.
	private void ContBuyStone()
	{
		if( m_CntStep == 0 )
		{
			m_Net = new ComNetShopPayment();
			m_Net.Request( GetItem().m_ChargeId );
		}
		else if( ChkNetEnd( eStep.LINEUP ) )
		{
			// With ComUser.UuidLoginFg set the purchase goes on to the store; otherwise the lineup
			// is reloaded straight after the server call.
			m_StepReq = ComUser.UuidLoginFg ? eStep.STORE_PAY : eStep.NET_MSTONE;
		}
	}

	// ストアで買う. 買えたらレシートは Purchase が SendReceipt で送るので、ラインナップを取り直す.
	private void ContStorePay()
	{
		if( m_CntStep == 0 )
		{
			Purchase.Payment( GetItem().m_GoodsId, ComUser.DevelopPayload );
			return;
		}
		// Other states leave the step running, so it is polled again next frame.
		switch( Purchase.state )
		{
		case PurchaseState.Purchased:
			m_StepReq = eStep.NET_MSTONE;
			break;
		case PurchaseState.Failed:
		case PurchaseState.Canceled:
			// Failure and cancel share one message, then return to LINEUP with the same item.
			SetMessage( MessageLabelCommon.common_VilShopBuyStone002, eStep.LINEUP );
			break;
		}
	}

	private void ContMessage()
	{
		// Any button ends the wait; which one was pressed is not checked.
		if( ComAlart.GetInputButton() == ComAlart.eButton.NONE )
		{
			return;
		}
		if( m_StepNext == eStep.NONE )
		{
			SetShopEnd();
		}
		else
		{
			m_StepReq = m_StepNext;
		}
	}

	private void SetMessage( int text_no, eStep next, params object[] args )
	{
		ComAlart.SetNormalSMWindowOk( text_no, args );
		// The window opens at once; the step switches to MESSAGE on the next ContMain.
		m_StepNext	= next;
		m_StepReq	= eStep.MESSAGE;
	}

	// 通信の終わり. 成功ならtrue. エラーはサーバーの文言を出して error_next へ、失敗はエラーページへ.
	private bool ChkNetEnd( eStep error_next )
	{
		if( m_Net.ChkSuccess() )
		{
			return true;
		}
		if( m_Net.ChkError() )
		{
			SetMessage( MessageLabelCommon.common_Free, error_next, m_Net.ErrorMessage );
		}
		else if( m_Net.ChkFailed() )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_Net.ResultCode, m_Net.ErrorMessage, true );
		}
		// Neither success, error nor failure means the request is still running, so the caller
		// keeps polling.
		return false;
	}

	private ComShopItemData GetItem()
	{
		return m_TabData[(int)m_TabType].m_ItemData[m_ItemIndex];
	}

	private void SetShopEnd()
	{
		// m_TabType and m_ItemIndex are left as they are; SetShopStart sets both again.
		m_ShopType	= eShopType.NONE;
		m_DispFg	= false;
		m_StepReq	= eStep.NONE;
	}

	// ストアのレシートをサーバーへ送る(Purchase が呼ぶ).
	private void SendReceipt( PurchaseReceipt receipt )
	{
		// Each receipt gets a new request, replacing the one WatchReceipt was watching.
		m_NetReceipt = new ComNetShopSendReceipt( this );
		m_NetReceipt.Request( receipt );
	}

	private PurchaseReceiptResult WatchReceipt()
	{
		// While the request is still in access, Purchase is told the receipt is sending.
		if( m_NetReceipt.ChkAccess() )
		{
			return PurchaseReceiptResult.Sending;
		}
		return m_NetReceipt.ChkSuccess() ? PurchaseReceiptResult.Succeeded : PurchaseReceiptResult.Error;
	}
}
