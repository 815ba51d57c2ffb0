/*
 * Builds the achievement cover layer from ach_cover_layout: three tab buttons that start as
 * GLAYOUT, a help button, a slot for a back-button unit, a hidden guide group with its text, and
 * one hidden number badge per tab. Each badge view gets its own SpriteAnime from
 * InitAchieveCountSwf, and CreateUnit keeps the three sprites in m_CountSprite1 to m_CountSprite3
 * and fills the guide text. SetAchieveCountDisp picks a badge by tab index, sets its visibility,
 * caps the number at 999 and writes its digits into that sprite's slots. Every public method does
 * nothing unless Enable is true.
 */
using UnityEngine;

using nsComDisp2DScreen;

public class ComAchieveMaskUnitLayout2 : ComBaseUnitLayout2
{
	// ボタン
	public const string ID_BTN_TAB1 = "btn_tab1";
	public const string ID_BTN_TAB2 = "btn_tab2";
	public const string ID_BTN_TAB3 = "btn_tab3";
	public const string ID_BTN_HELP = "btn_help";

	// ビュー
	private const string ID_SWF_TAB1_EXC = "swf_tab1_exc";
	private const string ID_SWF_TAB2_EXC = "swf_tab2_exc";
	private const string ID_SWF_TAB3_EXC = "swf_tab3_exc";
	private const string ID_GRP_GUIDE = "grp_guide";
	private const string ID_TXT_GUIDE = "txt_guide";
	private const string ID_ATP_BACK = "atp_back";

	// 数字用データ
	private static int[] SWF_NUMBER_LIST = new int[]
	{
		208, 209, 210, 211, 212, 213, 214, 215, 216, 217,
	};

	// アニメーション
	private SpriteAnime m_CountSprite1 = null;
	/// <summary>
	/// Each of the three fields is filled by CreateUnit from its own badge view, indexed by tab in
	/// SetAchieveCountDisp.
	/// </summary>
	private SpriteAnime m_CountSprite2 = null;
	private SpriteAnime m_CountSprite3 = null;

	// コンストラクタ
	public ComAchieveMaskUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base( assetLoadFg, screen ) 
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		// Registers all four button IDs along with the layout and view tables.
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
		ID_BTN_TAB1,
		ID_BTN_TAB2,
		ID_BTN_TAB3,
		ID_BTN_HELP,
	};

	//**************************************************
	// ユニットパス
	//**************************************************
	private static UnitLayoutPath UNIT_FILE_INFO
		= new UnitLayoutPath(
			"Layout/layout/ach/ach_cover_layout",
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
		new UnitLayout2RefViewData( new string[] { "common_hd_bt_back" }, ID_ATP_BACK, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2ButtonViewData( new string[] { "btn_ach_help", "btn" }, ID_BTN_HELP,
									   UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, false ),
		new UnitLayout2ButtonViewData( new string[] { "tab_ach_3", "btn" }, ID_BTN_TAB3, UnitLayout2.eDISP.GLAYOUT, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.TAB, false, false ),
		new UnitLayout2ButtonViewData( new string[] { "tab_ach_2", "btn" }, ID_BTN_TAB2, UnitLayout2.eDISP.GLAYOUT, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.TAB, false, false ),
		new UnitLayout2ButtonViewData( new string[] { "tab_ach_1", "btn" }, ID_BTN_TAB1, UnitLayout2.eDISP.GLAYOUT, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.TAB, false, false ),
		new UnitLayout2SwfViewData( new string[] { "common_mark_notice_l_3" }, ID_SWF_TAB3_EXC, UnitLayout2.eDISP.INVISIBLE, InitAchieveCountSwf ),
		new UnitLayout2SwfViewData( new string[] { "common_mark_notice_l_2" }, ID_SWF_TAB2_EXC, UnitLayout2.eDISP.INVISIBLE, InitAchieveCountSwf ),
		new UnitLayout2SwfViewData( new string[] { "common_mark_notice_l_1" }, ID_SWF_TAB1_EXC, UnitLayout2.eDISP.INVISIBLE, InitAchieveCountSwf ),
		new UnitLayout2RefViewData( new string[] { "set_ach_guide" }, ID_GRP_GUIDE,		UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2RefViewData( new string[] { "set_ach_guide", "tx_ach_guide" }, ID_TXT_GUIDE, UnitLayout2.eDISP.VISIBLE ),
	};

	// 数字用アニメーション設定
	private static void InitAchieveCountSwf( SwfView2 view )
	{
		// All three badge views use this callback, and each call makes a new sprite, so digits
		// written for one tab never show on another.
		SpriteAnime keepSprite = new SpriteAnime();
		keepSprite.SetAnime( 5, nsCOMMON_MARK.common_mark_anm_data.AnmList, 11 );
		keepSprite.UseAnimeMatrix = true;
		// Every digit slot starts at -1, so a badge shows no number until one is written.
		for( int i = 218, max = 223; i <= max; i++ )
		{
			keepSprite.ReplaceImage( i, -1 );
		}
		// CreateUnit reads this sprite back through the view.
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
			// 数字用アニメーション設定
			SwfView2 swfView1 = GetRefView( ID_SWF_TAB1_EXC ) as SwfView2;
			if( swfView1 != null )
			{
				m_CountSprite1 = swfView1.Sprite;
			}
			SwfView2 swfView2 = GetRefView( ID_SWF_TAB2_EXC ) as SwfView2;
			if( swfView2 != null )
			{
				m_CountSprite2 = swfView2.Sprite;
			}
			SwfView2 swfView3 = GetRefView( ID_SWF_TAB3_EXC ) as SwfView2;
			if( swfView3 != null )
			{
				m_CountSprite3 = swfView3.Sprite;
			}

			// ガイドのテキスト
			string text = ComMessage.GetText( ComMessage.eMesData.COMMON, 1643 );
			// Guide text from common message 1643 is set once here; SetGuideDisp only shows or
			// hides the group around it.
			UnitLayout.SetTextCtrlTextData( ID_TXT_GUIDE, text );
		}

		return UnitLayout;
	}

	//**************************************************
	// 戻るボタンユニットの登録
	//**************************************************
	public void AddBackButtonUnit( ComBaseUnitLayout2 unit )
	{
		// Both this unit and the one being attached must be enabled; the other unit is placed at
		// the ID_ATP_BACK reference view.
		if( Enable == true && unit != null && unit.Enable == true )
		{
			unit.AddToUnit( this, ID_ATP_BACK );
		}
	}

	//**************************************************
	// ガイド表示
	//**************************************************
	public void SetGuideDisp( UnitLayout2.eDISP disp )
	{
		if( Enable == true )
		{
			// Toggles the whole guide group; the text inside keeps its own VISIBLE setting.
			SetRefViewDisp( ID_GRP_GUIDE, disp );
		}
	}

	//**************************************************
	// 達成数表示
	//**************************************************
	public void SetAchieveCountDisp( int tabIdx, int count, UnitLayout2.eDISP disp )
	{
		if( Enable == true )
		{
			// タブ表示
			SpriteAnime keepSprite = null;
			// Tab index 0, 1 and 2 map to tabs 1, 2 and 3; any other index matches no case,
			// keepSprite stays null, and nothing changes.
			switch( tabIdx )
			{
			case 0:
				SetRefViewDisp( ID_SWF_TAB1_EXC, disp );
				keepSprite = m_CountSprite1;
				break;
			case 1:
				SetRefViewDisp( ID_SWF_TAB2_EXC, disp );
				keepSprite = m_CountSprite2;
				break;
			case 2:
				SetRefViewDisp( ID_SWF_TAB3_EXC, disp );
				keepSprite = m_CountSprite3;
				break;
			}
			// 数字用
			if( keepSprite != null )
			{
				int over100 = 0;
				int over10 = 0;
				// The cap keeps the hundreds digit a single digit for the lookup below; 1500 is
				// shown as 999.
				if( count > 999 )
				{
					count = 999;
				}
				// Splits into digits: 250 gives over100 2 and leaves 50, then over10 5 and leaves
				// 0.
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
				// Every slot is reset before writing, so a shorter number leaves no slot from a
				// longer one set.
				for( int i = 218, max = 223; i <= max; i++ )
				{
					keepSprite.ReplaceImage( i, -1 );
				}
				// Three digits use 221 (units), 222 (tens) and 223 (hundreds), so 250 writes
				// entries 0, 5 and 2; the entry index is the digit value.
				if( over100 > 0 )
				{
					keepSprite.ReplaceImage( 221, SWF_NUMBER_LIST[count] );
					keepSprite.ReplaceImage( 222, SWF_NUMBER_LIST[over10] );
					keepSprite.ReplaceImage( 223, SWF_NUMBER_LIST[over100] );
				}
				else if( over10 > 0 )
				{
					// Two digits use 219 for units and 220 for tens.
					keepSprite.ReplaceImage( 219, SWF_NUMBER_LIST[count] );
					keepSprite.ReplaceImage( 220, SWF_NUMBER_LIST[over10] );
				}
				else
				{
					// A single digit, including 0, goes in slot 218.
					keepSprite.ReplaceImage( 218, SWF_NUMBER_LIST[count] );
				}
			}

		}
	}
}
