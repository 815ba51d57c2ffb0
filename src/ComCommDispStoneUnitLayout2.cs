/*
 * Shows a switchable resource icon over a background reference view, a seven-digit count and a
 * button with an effect animation, loaded from the ryu resource layout file. SetIconType casts
 * eIconType straight to an index into UV_LIST_ICON, so the two orders must match. SetNum forwards
 * the value and the digit ids to the base class, and SetPlusDisp drives the effect from the
 * button's display value. Only SetIconType checks Enable before acting.
 */
using nsComDisp2DScreen;
using nsCOMMON_HD;

/// <summary>
/// 共通ディスプレイ資金
/// </summary>
public class ComCommDispStoneUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>アイコンの種類</summary>
	public enum eIconType
	{
		/// <summary>
		/// This order matches UV_LIST_ICON but differs from the number panel's eType, so GOLD is 2
		/// here but 0 there; the two enums are not interchangeable.
		/// </summary>
		STONE,	//! 龍鱗
		BLACK,	//! 黒玉
		GOLD,	//! 資金
		MTRL,	//! 素材
		AKASHI,	//! 赤石

		/// <summary>
		/// NUM equals 5, one past the last icon index.
		/// </summary>
		NUM,	//! 最大数
	}

	// ビューデータ(ビューオブジェクト)
	public const string ID_REF_BSTONE = "ref_black_stone";	// 黒玉の背景ビュー
	/// <summary>
	/// An image view whose UV SetIconType switches; it starts on index 0, the ryu icon.
	/// </summary>
	public const string ID_REF_STONE = "ref_stone";			// 龍鱗アイコンのビュー
	// ビューデータ(ボタンオブジェクト)
	public const string ID_BTN_PLUS = "btn_stone_plus";		// 龍鱗押下可能ボタン
	public const string ID_IMG_NUM1 = "img_num_1";			// 表示1桁目
	public const string ID_IMG_NUM2 = "img_num_2";			// 表示2桁目
	public const string ID_IMG_NUM3 = "img_num_3";			// 表示3桁目
	public const string ID_IMG_NUM4 = "img_num_4";			// 表示4桁目
	public const string ID_IMG_NUM5 = "img_num_5";			// 表示5桁目
	public const string ID_IMG_NUM6 = "img_num_6";			// 表示6桁目
	public const string ID_IMG_NUM7 = "img_num_7";			// 表示7桁目

    /// <summary>コンストラクタ</summary>
    public ComCommDispStoneUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null ) : base( assetLoadFg, screen )
    {
		// Both tables are static, so every instance shares the same file info and view data array.
		UnitFilePath		= UNIT_FILE_INFO;
		UnitViewDataList	= VIEW_CTRL_LIST;
	}

	/*-------------------------------------------------------------------------------*/
	// レイアウトデータ定義

	static string[] NUMBER_LIST = new string[]
	{
		ID_IMG_NUM7,
		ID_IMG_NUM6,
		ID_IMG_NUM5,
		ID_IMG_NUM4,
		ID_IMG_NUM3,
		ID_IMG_NUM2,
		ID_IMG_NUM1,
	};

	/// <summary>
	/// Declared above VIEW_CTRL_LIST, as is UV_LIST_NUMBER, because static fields initialize in
	/// textual order and the icon and digit entries read these arrays.
	/// </summary>
	static string[] UV_LIST_ICON = new string[]
	{
		"icon_common_hd_res_ryu",	//!< 龍鱗
		"icon_common_hd_res_black",	//!< 黒玉
		"icon_common_hd_res_gold",	//!< 資金
		"icon_common_hd_res_mtrl",	//!< 素材
		"icon_common_hd_res_akashi",//!< 赤石
	};

	/// <summary>
	/// Each digit entry starts on the index equal to its digit number; for example, img_num_4
	/// starts on com_numd_4.
	/// </summary>
	static string[] UV_LIST_NUMBER =
	{
		"com_numd_0",		//  0
		"com_numd_1",		//  1
		"com_numd_2",		//  2
		"com_numd_3",		//  3
		"com_numd_4",		//  4
		"com_numd_5",		//  5
		"com_numd_6",		//  6
		"com_numd_7",		//  7
		"com_numd_8",		//  8
		"com_numd_9",		//  9
		"com_numd_col",		// 10
		"com_numd_sla",		// 11
	};

	// ファイルパス
	static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
																"Layout/layout/common_hd/common_hd_res_ryu_layout",
																new TexUVPath[]
																{
																	new TexUVPath( "Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist" ),
																	new TexUVPath( "Layout/tex/common_num_pack", "Layout/tex/common_num_pack_uvlist" ),
																}
															);


	// 表示コントロールタイプ
	static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
	{
		// リファレンスオブジェクト
		new UnitLayout2RefViewData(		ID_REF_BSTONE, new string[]{ "parts_common_hd_res_back" },		UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2ImageViewData( 	ID_REF_STONE, new string[]{ "icon_common_hd_res_ryu" },				UnitLayout2.eDISP.VISIBLE, UV_LIST_ICON, 0 ),		// 龍鱗アイコンビューオブジェクト
		new UnitLayout2ImageViewData(	ID_IMG_NUM1, new string[]{ UV_LIST_NUMBER[1] }, 					UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 1 ),		// 表示1桁目
		new UnitLayout2ImageViewData(	ID_IMG_NUM2, new string[]{ UV_LIST_NUMBER[2] }, 					UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 2 ),		// 表示2桁目
		new UnitLayout2ImageViewData(	ID_IMG_NUM3, new string[]{ UV_LIST_NUMBER[3] }, 					UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 3 ),		// 表示3桁目
		new UnitLayout2ImageViewData(	ID_IMG_NUM4, new string[]{ UV_LIST_NUMBER[4] }, 					UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 4 ),		// 表示4桁目
		new UnitLayout2ImageViewData(	ID_IMG_NUM5, new string[]{ UV_LIST_NUMBER[5] }, 					UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 5 ),		// 表示5桁目
		new UnitLayout2ImageViewData(	ID_IMG_NUM6, new string[]{ UV_LIST_NUMBER[6] }, 					UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 6 ),		// 表示6桁目
		new UnitLayout2ImageViewData(	ID_IMG_NUM7, new string[]{ UV_LIST_NUMBER[7] }, 					UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 7 ),		// 表示7桁目
										
		// ボタン
		new UnitLayout2ButtonViewData(	ID_BTN_PLUS, new string[]{ "common_hd_prop_dra", "btn" }, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false ),			// ＋ボタン
		new UnitLayout2SwfViewData( new string[]{ "common_hd_pbtn_eff" }, "ID_SWF_EFF", UnitLayout2.eDISP.VISIBLE,  InitEffSwf ),
	};

	// Effアニメ初期化コールバック.
	static void InitEffSwf( SwfView2 view )
	{
		SpriteAnime anime = new SpriteAnime();

		// Uses the same arguments as the effect callbacks of the other resource displays.
		anime.SetAnime( 1, common_hd_anm_data.AnmList, 10 );

		anime.UseAnimeMatrix = true;

		view.Sprite = anime;
	}


	/*-------------------------------------------------------------------------------*/
	//  public

	/// <summary>リファレンスレイアウトの表示を変更する</summary>
	public static void	SetDataReferenceItem( ComReferenceItemUnitLayout2 data ){ ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );}

	/// <summary>所有アイコンのタイプ</summary>
	public void SetIconType( eIconType type )
	{
		if( Enable == true)
		{
			// For example, MTRL casts to 3, which selects icon_common_hd_res_mtrl for
			// ID_REF_STONE.
			UnitLayout.SetImageCtrlNo( ID_REF_STONE, (int) type );
		}
	}

	/// <summary>＋ボタンの表示種別</summary>
	public void SetPlusDisp( UnitLayout2.eDISP disp )
	{
		UnitLayout.SetRefViewDisp( ID_BTN_PLUS, disp );

		// GLAYOUT stays with the button and hides the effect; other values are applied to both
		// views alike.
		if( disp == UnitLayout2.eDISP.GLAYOUT )
		{
			UnitLayout.SetRefViewDisp( "ID_SWF_EFF", UnitLayout2.eDISP.INVISIBLE );
		}
		else
		{
			// Must match the literal id of the effect entry in VIEW_CTRL_LIST.
			UnitLayout.SetRefViewDisp( "ID_SWF_EFF", disp );
		}
	}

	/// <summary>表示龍鱗の値を設定</summary>
	public void SetNum( int num, bool dispTopZeroFg = false )
	{
		// Unlike SetIconType, this has no Enable check, and the digit ids go to the base overload
		// seventh first.
		SetNum( num, NUMBER_LIST, dispTopZeroFg, UnitLayout2.eDISP.VISIBLE );
	}
}
