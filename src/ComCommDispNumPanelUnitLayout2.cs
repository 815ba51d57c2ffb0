/*
 * Shows a resource icon, a seven-digit count, a button with an effect animation and a one-shot get
 * animation, using the shared resource layout file. SetType picks the icon by casting eType to an
 * index into UV_LIST_ICON, then sets the count through SetNum. The get animation is registered
 * hidden; its callback plays label 0 once, and GetAnimeDisp sets its display and plays label 1.
 * Every public instance method checks Enable first and does nothing when it is false.
 */
using nsComDisp2DScreen;
using nsCOMMON_HD;

/// <summary>
/// 共通ディスプレイ資金
/// </summary>
public class ComCommDispNumPanelUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>タイプ</summary>
	public enum eType
	{
		/// <summary>
		/// The enum order matches UV_LIST_ICON, so the cast value in SetType is the icon index:
		/// GOLD is 0 and AKASHI is 4.
		/// </summary>
		GOLD,			// 資金
		MATERIAL,		// 素材
		RYURIN,			// 龍鱗
		BLACK,			// 黒玉
		AKASHI,			// 赤石

		/// <summary>
		/// NUM equals 5, one past the last icon index.
		/// </summary>
		NUM,
	}

	// ビューデータ(ビューオブジェクト)
	public const string ID_IMG_ICON = "img_icon";			// アイコン
	public const string ID_IMG_NUM1 = "img_num_1";			// 表示1桁目
	public const string ID_IMG_NUM2 = "img_num_2";			// 表示2桁目
	public const string ID_IMG_NUM3 = "img_num_3";			// 表示3桁目
	public const string ID_IMG_NUM4 = "img_num_4";			// 表示4桁目
	public const string ID_IMG_NUM5 = "img_num_5";			// 表示5桁目
	public const string ID_IMG_NUM6 = "img_num_6";			// 表示6桁目
	public const string ID_IMG_NUM7 = "img_num_7";			// 表示7桁目

	public const string ID_BTN_PLUS = "btn_plus";			// 所持押下可能ボタン
	/// <summary>
	/// This id also appears as a literal in VIEW_CTRL_LIST, and both spellings must stay equal for
	/// GetAnimeDisp to find the view.
	/// </summary>
	public const string ID_SWF_GETANIM = "GET_ANIM";		// 獲得アニメ
	public const string ID_SWF_PLUS_EFF = "swf_plus_eff";	// 所持押下可能ボタンエフェクト

    /// <summary>コンストラクタ</summary>
    public ComCommDispNumPanelUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null ) : base( assetLoadFg, screen )
    {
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
	/// Declared above VIEW_CTRL_LIST because static fields initialize in textual order and the icon
	/// entry reads this array; UV_LIST_NUMBER sits before VIEW_CTRL_LIST for the same reason.
	/// </summary>
	static string[] UV_LIST_ICON = new string[]
	{
		"icon_common_hd_res_gold",
		"icon_common_hd_res_mtrl",
		"icon_common_hd_res_ryu",
		"icon_common_hd_res_black",
		"icon_common_hd_res_akashi",
	};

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
																"Layout/layout/common_hd/common_hd_res_layout",
																new TexUVPath[]
																{
																	new TexUVPath( "Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist" ),
																	new TexUVPath( "Layout/tex/common_num_pack", "Layout/tex/common_num_pack_uvlist" ),
																}
															);


	// 表示コントロールタイプ
	static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
	{
		// ビューオブジェクト
		// イメージリスト
		new UnitLayout2ImageViewData(	new string[]{ "icon_common_hd_res" }, "img_icon", 	UnitLayout2.eDISP.VISIBLE, 	UV_LIST_ICON, 0 ),
		new UnitLayout2ImageViewData(	new string[]{ UV_LIST_NUMBER[1] }, "img_num_1", 	UnitLayout2.eDISP.VISIBLE, 	UV_LIST_NUMBER, 1 ),		// 表示1桁目
		new UnitLayout2ImageViewData(	new string[]{ UV_LIST_NUMBER[2] }, "img_num_2", 	UnitLayout2.eDISP.VISIBLE, 	UV_LIST_NUMBER, 2 ),		// 表示2桁目
		new UnitLayout2ImageViewData(	new string[]{ UV_LIST_NUMBER[3] }, "img_num_3", 	UnitLayout2.eDISP.VISIBLE, 	UV_LIST_NUMBER, 3 ),		// 表示3桁目
		new UnitLayout2ImageViewData(	new string[]{ UV_LIST_NUMBER[4] }, "img_num_4", 	UnitLayout2.eDISP.VISIBLE, 	UV_LIST_NUMBER, 4 ),		// 表示4桁目
		new UnitLayout2ImageViewData(	new string[]{ UV_LIST_NUMBER[5] }, "img_num_5", 	UnitLayout2.eDISP.VISIBLE, 	UV_LIST_NUMBER, 5 ),		// 表示5桁目
		new UnitLayout2ImageViewData(	new string[]{ UV_LIST_NUMBER[6] }, "img_num_6", 	UnitLayout2.eDISP.VISIBLE, 	UV_LIST_NUMBER, 6 ),		// 表示6桁目
		new UnitLayout2ImageViewData(	new string[]{ UV_LIST_NUMBER[7] }, "img_num_7", 	UnitLayout2.eDISP.VISIBLE, 	UV_LIST_NUMBER, 7 ),		// 表示7桁目
										
		// ボタン
		new UnitLayout2ButtonViewData(	new string[]{ "btn_common_hd_prop_plus", "btn" }, ID_BTN_PLUS,  UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true ),
		new UnitLayout2SwfViewData( new string[]{ "get_anim" }, "GET_ANIM", UnitLayout2.eDISP.INVISIBLE,  InitGetAnimSwf ),
		new UnitLayout2SwfViewData( new string[]{ "common_hd_pbtn_eff" }, "swf_plus_eff", UnitLayout2.eDISP.VISIBLE,  InitEffSwf ),
	};

	// 獲得アニメアニメ初期化コールバック.
	static void InitGetAnimSwf( SwfView2 view )
	{
		SpriteAnime anime = new SpriteAnime();

		anime.SetAnime( 0, common_hd_anm_data.AnmList, 10 );

		anime.UseAnimeMatrix = true;

		view.Sprite = anime;
		// This runs during setup even though the view is registered INVISIBLE.
		view.PlayOnceByLabel( 0/*anime_no*/, 0/*label_no*/ );	// 再生(最終フレームで停止).
	}

	// Effアニメ初期化コールバック.
	static void InitEffSwf( SwfView2 view )
	{
		SpriteAnime anime = new SpriteAnime();

		anime.SetAnime( 1, common_hd_anm_data.AnmList, 10 );

		anime.UseAnimeMatrix = true;

		view.Sprite = anime;
	}


	/*-------------------------------------------------------------------------------*/
	//  public

	/// <summary>リファレンスレイアウトの表示を変更する</summary>
	public static void	SetDataReferenceItem( ComReferenceItemUnitLayout2 data ){ ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );}

	/// <summary>タイプ設定</summary>
	public void SetType( eType type, int num = 0 )
	{
		if( Enable == true)
		{
			// For example, RYURIN casts to 2, which selects icon_common_hd_res_ryu.
			UnitLayout.SetImageCtrlNo( ID_IMG_ICON, (int) type );
			// This resolves to this class's two-argument SetNum with dispTopZeroFg false, so the
			// count becomes 0 when num is omitted.
			SetNum( num, false );
		}
	}

	/// <summary>＋ボタンの表示種別</summary>
	public void SetPlusDisp( UnitLayout2.eDISP disp )
	{
		if( Enable == true)
		{
			UnitLayout.SetRefViewDisp( ID_BTN_PLUS, disp );

			// GLAYOUT goes to the button only and the effect is hidden instead; other values reach
			// both views.
			if( disp == UnitLayout2.eDISP.GLAYOUT )
			{
				UnitLayout.SetRefViewDisp( ID_SWF_PLUS_EFF, UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				UnitLayout.SetRefViewDisp( ID_SWF_PLUS_EFF, disp );
			}
		}
	}

	/// <summary>表示資金の値を設定</summary>
	public void SetNum( int num, bool dispTopZeroFg = false )
	{
		if( Enable == true)
		{
			// The base overload receives the digit ids seventh first, always with VISIBLE.
			SetNum( num, NUMBER_LIST, dispTopZeroFg, UnitLayout2.eDISP.VISIBLE );
		}
	}

	/// <summary>獲得アニメの再生</summary>
	public void GetAnimeDisp( UnitLayout2.eDISP disp )
	{
		if( Enable == true)
		{
			SetRefViewDisp( ID_SWF_GETANIM, disp );

			// The view is looked up after its display is set; the as-cast and null check skip
			// playback when no SwfView2 comes back.
			SwfView2 viewCtrl = UnitLayout.GetRefView( ID_SWF_GETANIM, true ) as SwfView2;

			if( viewCtrl != null )
			{
				// Label 1 plays whatever disp was, including INVISIBLE.
				viewCtrl.PlayOnceByLabel( 0/*anime_no*/, 1/*label_no*/ );	// 再生.
			}
		}
	}
}
