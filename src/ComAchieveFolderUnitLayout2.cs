/*
 * Builds one folder tile from ach_list_layout: a body button, a close button that starts hidden,
 * title and count texts, a highlight frame, and a number badge drawn by a SpriteAnime. The view
 * list wires the badge view to InitExcSwf, which gives it a new sprite with its six digit slots
 * set to -1. CreateUnit then sets the header text and stores that sprite in m_CountSprite for
 * SetCountDisp. SetFolderData fills the title and achieved/total text, and shows the badge and
 * frame only when achieved exceeds rewarded. The alpha methods fade the whole tile through its
 * root OffsetColor and report when a fade reaches its end; every public method does nothing unless
 * Enable is true.
 */
using UnityEngine;

using nsComDisp2DScreen;

public class ComAchieveFolderUnitLayout2 : ComBaseUnitLayout2
{
	// ボタン
	public const string ID_BTN_UNIT_BODY = "btn_unit_body";
	public const string ID_BTN_UNIT_CLOSE = "btn_unit_close";

	// ビュー
	private const string ID_TXT_TITLE = "txt_title";
	private const string ID_TXT_COUNT_HD = "txt_count_hd";
	private const string ID_TXT_COUNT = "txt_count";
	private const string ID_SWF_COUNT = "swf_count";
	private const string ID_REF_WAKU = "ref_waku";

	// 数字用データ
	private static int[] SWF_NUMBER_LIST = new int[]
	{
		208, 209, 210, 211, 212, 213, 214, 215, 216, 217,
	};

	// アニメーション
	private SpriteAnime m_CountSprite = null;

	// コンストラクタ
	public ComAchieveFolderUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base( assetLoadFg, screen ) 
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		// Registers both button IDs with the base class as well as the layout and view tables.
		ButtonIdList = BTN_ID_LIST;
	}

	//------------------------------------------------------------------------
	// 定数
	//------------------------------------------------------------------------
	//**************************************************
	// ボタンID設定
	//**************************************************
	private static string[] BTN_ID_LIST =
	{
		ID_BTN_UNIT_BODY,
		ID_BTN_UNIT_CLOSE,
	};

	//**************************************************
	// ユニットパス
	//**************************************************
	private static UnitLayoutPath UNIT_FILE_INFO
		= new UnitLayoutPath(
			"Layout/layout/ach/ach_list_layout",
			new TexUVPath[]
			{
				new TexUVPath(
					"Layout/tex/ach_pack",
					"Layout/tex/ach_pack_uvlist"
				),
			}
		);

	//**************************************************
	// ビュー管理リスト
	//**************************************************
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new UnitLayout2RefViewData( new string[] { "parts_ach_panel_ef" }, ID_REF_WAKU, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2TextViewData( new string[] { "tx_ach_count_hd" }, ID_TXT_COUNT_HD, UnitLayout2.eDISP.VISIBLE, "hd", false ),
		new UnitLayout2TextViewData( new string[] { "tx_ach_count" }, ID_TXT_COUNT, UnitLayout2.eDISP.VISIBLE, "99/99", false ),
		new UnitLayout2TextViewData( new string[] { "tx_ach_title" }, ID_TXT_TITLE, UnitLayout2.eDISP.VISIBLE, "title", false ),
		new UnitLayout2ButtonViewData( new string[] { "btn_ach_panel", "btn" }, ID_BTN_UNIT_BODY, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.WIN_OPEN, false, true ),
		new UnitLayout2ButtonViewData( new string[] { "btn_ach_close", "btn" }, ID_BTN_UNIT_CLOSE, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.WIN_CLOSE, false, true ),
		new UnitLayout2SwfViewData( new string[] { "common_mark_notice_l" }, ID_SWF_COUNT, UnitLayout2.eDISP.VISIBLE, InitExcSwf ),
	};
	// 数字用アニメーション設定
	private static void InitExcSwf( SwfView2 view )
	{
		// A new SpriteAnime is made on each call, so every badge view has its own digit slots.
		SpriteAnime keepSprite = new SpriteAnime();
		keepSprite.SetAnime( 5, nsCOMMON_MARK.common_mark_anm_data.AnmList, 11 );
		keepSprite.UseAnimeMatrix = true;
		// Slots 218 to 223 all start at -1, so no digit is placed until SetCountDisp runs.
		for( int i = 218, max = 223; i <= max; i++ )
		{
			keepSprite.ReplaceImage( i, -1 );
		}
		// CreateUnit reads this sprite back through the view to keep it in m_CountSprite.
		view.Sprite = keepSprite;
	}

	//------------------------------------------------------------------------
	// スタティック
	//------------------------------------------------------------------------
	//**************************************************
	// ユニット参照アイテムの設定
	//**************************************************
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	//------------------------------------------------------------------------
	// アクセサ
	//------------------------------------------------------------------------
	//**************************************************
	// ユニットの作成
	//**************************************************
	public override UnitLayout2 CreateUnit( string unitId, int unitNo, Render2DManager.eLayer layer, bool dispFg,
											Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback eventCallback = null )
	{
		base.CreateUnit( unitId, unitNo, layer, dispFg, touchMgr, eventCallback );

		// 取得データを解析
		if( Enable == true )
		{
			// 件名のテキスト
			string hdText = ComMessage.GetText( ComMessage.eMesData.COMMON, 1641 );
			// The header text comes from common message 1641 and is set once, at creation.
			UnitLayout.SetTextCtrlTextData( ID_TXT_COUNT_HD, hdText );

			// 数字用アニメーション設定
			SwfView2 swfView = GetRefView( ID_SWF_COUNT ) as SwfView2;
			// If the badge view is missing or not a SwfView2, m_CountSprite stays null and
			// SetCountDisp only toggles visibility.
			if( swfView != null )
			{
				m_CountSprite = swfView.Sprite;
			}
		}
		return UnitLayout;
	}

	//**************************************************
	// フォルダボタンのON・OFF
	//**************************************************
	public void SetFolderButtonEnable( bool enable )
	{
		if( Enable == true )
		{
			// true restores VISIBLE; false sets GLAYOUT rather than INVISIBLE.
			if( enable == true )
			{
				SetButtonDisp( ID_BTN_UNIT_BODY, UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				SetButtonDisp( ID_BTN_UNIT_BODY, UnitLayout2.eDISP.GLAYOUT );
			}
		}
	}


	//**************************************************
	// フォルダ表示
	//**************************************************
	public void SetFolderData( string title, int totalCount, int achieveCount, int rewardCount )
	{
		if( Enable == true )
		{
			// 件数のテキスト
			string text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1642, achieveCount.ToString(), totalCount.ToString() );

			// Message 1642 above receives the achieved count first, then the total.
			UnitLayout.SetTextCtrlTextData( ID_TXT_TITLE, title );
			UnitLayout.SetTextCtrlTextData( ID_TXT_COUNT, text );

			// 未受付カウント
			int outCount = achieveCount - rewardCount;
			// outCount is achieved minus already rewarded; 7 achieved with 4 rewarded gives 3, so
			// the badge shows 3 and the frame appears; at 0 both are hidden.
			if( outCount > 0 )
			{
				SetCountDisp( outCount, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_WAKU, UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				// The count is still passed here, so SetCountDisp rewrites the digits even while
				// it hides the badge.
				SetCountDisp( outCount, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_WAKU, UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}

	//**************************************************
	// フォルダのα値を設定
	//**************************************************
	public void SetFolderColorAlpha( float alpha )
	{
		if( Enable == true )
		{
			// Color is a struct, so the copy is changed and written back; only alpha changes and
			// the RGB of the offset color is kept.
			Color bodyColor = UnitLayout.layout.Root.OffsetColor;
			bodyColor.a = alpha;
			UnitLayout.layout.Root.OffsetColor = bodyColor;
		}
	}
	//**************************************************
	// フォルダのα値を加算
	//**************************************************
	public bool AddFolderColorAlpha( float addAlpha )
	{
		if( Enable == true )
		{
			Color bodyColor = UnitLayout.layout.Root.OffsetColor;
			bodyColor.a += addAlpha;
			// Clamped at 1, so 0.9 + 0.25 = 1.15 becomes 1.0.
			if( bodyColor.a > 1.0f )
			{
				bodyColor.a = 1.0f;
			}
			UnitLayout.layout.Root.OffsetColor = bodyColor;
			// Thanks to the clamp, true means the fade-in is done; calling this each frame until
			// it returns true completes it, and a disabled unit always returns false.
			if( bodyColor.a == 1.0f )
			{
				return true;
			}
		}
		return false;
	}
	//**************************************************
	// フォルダのα値を減算
	//**************************************************
	public bool SubFolderColorAlpha( float subAplha )
	{
		if( Enable == true )
		{
			Color bodyColor = UnitLayout.layout.Root.OffsetColor;
			bodyColor.a -= subAplha;
			// Clamped at 0, so 0.1 - 0.25 becomes 0.0 instead of going negative.
			if( bodyColor.a < 0.0f )
			{
				bodyColor.a = 0.0f;
			}
			UnitLayout.layout.Root.OffsetColor = bodyColor;
			// True marks a finished fade-out; a disabled unit returns false.
			if( bodyColor.a == 0.0f )
			{
				return true;
			}
		}
		return false;
	}


	//**************************************************
	// 数字表示
	//**************************************************
	public void SetCountDisp( int count, UnitLayout2.eDISP disp )
	{
		if( Enable == true )
		{
			// Visibility is set before the digits, whether or not the sprite exists.
			SetRefViewDisp( ID_SWF_COUNT, disp );

			// 数字用
			if( m_CountSprite != null )
			{
				// 桁数チェック
				int over100 = 0;
				int over10 = 0;
				// Splits count into hundreds, tens and units: 123 gives over100 1 and leaves 23,
				// then over10 2 and leaves 3.
				if( count >= 100 )
				{
					over100 = count / 100;
					count %= 100;
				}
				if( count >= 10 )
				{
					over10 = count / 10;
					count %= 10;
				}

				// セット
				for( int i = 218, max = 223; i <= max; i++ )
				{
					m_CountSprite.ReplaceImage( i, -1 );
				}
				// Digits index SWF_NUMBER_LIST by value; a three-digit count uses slots 221
				// (units), 222 (tens) and 223 (hundreds), so 123 sets them to entries 3, 2 and 1,
				// and 105 still writes entry 0 into 222.
				if( over100 > 0 )
				{
					m_CountSprite.ReplaceImage( 221, SWF_NUMBER_LIST[count] );
					m_CountSprite.ReplaceImage( 222, SWF_NUMBER_LIST[over10] );
					m_CountSprite.ReplaceImage( 223, SWF_NUMBER_LIST[over100] );
				}
				else if( over10 > 0 )
				{
					// A two-digit count uses 219 for units and 220 for tens; 42 sets them to
					// entries 2 and 4.
					m_CountSprite.ReplaceImage( 219, SWF_NUMBER_LIST[count] );
					m_CountSprite.ReplaceImage( 220, SWF_NUMBER_LIST[over10] );
				}
				else
				{
					// One digit goes in slot 218; a count of 0 lands here and shows entry 0.
					m_CountSprite.ReplaceImage( 218, SWF_NUMBER_LIST[count] );
				}
			}
		}
	}


}
