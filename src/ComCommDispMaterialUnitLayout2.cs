/*
 * Displays a seven-digit material count with number images and a button carrying an effect
 * animation, built from the material resource layout file. The constructor hands both static
 * tables to the base class, so all instances share them. SetNum passes the count and the ordered
 * digit ids on to the base class. SetPlusDisp sets the button and derives the effect's display
 * from the same value.
 */
using nsComDisp2DScreen;
using nsCOMMON_HD;

/// <summary>
/// 共通ディスプレイ素材
/// </summary>
public class ComCommDispMaterialUnitLayout2 : ComBaseUnitLayout2
{
	// ビューデータ(ボタンオブジェクト)
	public const string ID_BTN_PLUS = "btn_mtrl_plus";		// 素材押下可能ボタン
	/// <summary>
	/// These ids are listed from 1 upward here, but NUMBER_LIST orders them seventh to first, which
	/// is the order the base SetNum receives.
	/// </summary>
	public const string ID_IMG_NUM1 = "img_num_1";			// 表示1桁目
	public const string ID_IMG_NUM2 = "img_num_2";			// 表示2桁目
	public const string ID_IMG_NUM3 = "img_num_3";			// 表示3桁目
	public const string ID_IMG_NUM4 = "img_num_4";			// 表示4桁目
	public const string ID_IMG_NUM5 = "img_num_5";			// 表示5桁目
	public const string ID_IMG_NUM6 = "img_num_6";			// 表示6桁目
	public const string ID_IMG_NUM7 = "img_num_7";			// 表示7桁目

    /// <summary>コンストラクタ</summary>
    public ComCommDispMaterialUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null ) : base( assetLoadFg, screen )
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
	/// This must be declared before VIEW_CTRL_LIST, because static initializers run top to bottom
	/// and each digit entry reads UV_LIST_NUMBER[n], which would otherwise be a null array. Each
	/// digit's initial UV index equals its digit number, from 1 for img_num_1 to 7 for img_num_7.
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
																"Layout/layout/common_hd/common_hd_res_mtrl_layout",
																new TexUVPath[]
																{
																	new TexUVPath( "Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist" ),
																	new TexUVPath( "Layout/tex/common_num_pack", "Layout/tex/common_num_pack_uvlist" ),
																}
															);


	// 表示コントロールタイプ
	static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
	{
		// 表示桁
		new UnitLayout2ImageViewData(	ID_IMG_NUM1, new string[]{ UV_LIST_NUMBER[1] }, UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 1 ),
		new UnitLayout2ImageViewData(	ID_IMG_NUM2, new string[]{ UV_LIST_NUMBER[2] }, UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 2 ),
		new UnitLayout2ImageViewData(	ID_IMG_NUM3, new string[]{ UV_LIST_NUMBER[3] }, UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 3 ),
		new UnitLayout2ImageViewData(	ID_IMG_NUM4, new string[]{ UV_LIST_NUMBER[4] }, UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 4 ),
		new UnitLayout2ImageViewData(	ID_IMG_NUM5, new string[]{ UV_LIST_NUMBER[5] }, UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 5 ),
		new UnitLayout2ImageViewData(	ID_IMG_NUM6, new string[]{ UV_LIST_NUMBER[6] }, UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 6 ),
		new UnitLayout2ImageViewData(	ID_IMG_NUM7, new string[]{ UV_LIST_NUMBER[7] }, UnitLayout2.eDISP.VISIBLE, UV_LIST_NUMBER, 7 ),
										
		// ボタン
		new UnitLayout2ButtonViewData(	ID_BTN_PLUS, new string[]{ "common_hd_prop_mat", "btn" },  UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false ),		// ＋ボタン
		new UnitLayout2SwfViewData( new string[]{ "common_hd_pbtn_eff" }, "ID_SWF_EFF", UnitLayout2.eDISP.VISIBLE,  InitEffSwf ),
	};

	// Effアニメ初期化コールバック.
	static void InitEffSwf( SwfView2 view )
	{
		SpriteAnime anime = new SpriteAnime();

		// The setup matches the other effect callbacks, and the animation is fully configured
		// before the view receives it below.
		anime.SetAnime( 1, common_hd_anm_data.AnmList, 10 );

		anime.UseAnimeMatrix = true;

		view.Sprite = anime;
	}


	/*-------------------------------------------------------------------------------*/
	//  public

	/// <summary>リファレンスレイアウトの表示を変更する</summary>
	public static void	SetDataReferenceItem( ComReferenceItemUnitLayout2 data ){ ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );}

	/// <summary>＋ボタンの表示種別</summary>
	public void SetPlusDisp( UnitLayout2.eDISP disp )
	{
		UnitLayout.SetRefViewDisp( ID_BTN_PLUS, disp );

		// For GLAYOUT the button takes that state while the effect is made INVISIBLE; VISIBLE,
		// INVISIBLE or any other value goes to both views unchanged.
		if( disp == UnitLayout2.eDISP.GLAYOUT )
		{
			UnitLayout.SetRefViewDisp( "ID_SWF_EFF", UnitLayout2.eDISP.INVISIBLE );
		}
		else
		{
			// No constant is declared for this id, so the string must equal the effect's id in
			// VIEW_CTRL_LIST.
			UnitLayout.SetRefViewDisp( "ID_SWF_EFF", disp );
		}
	}

	/// <summary>表示素材の値を設定</summary>
	public void SetNum( int num, bool dispTopZeroFg = false )
	{
		// No range check happens here; the value and the seven digit ids go straight to the base
		// overload.
		SetNum( num, NUMBER_LIST, dispTopZeroFg, UnitLayout2.eDISP.VISIBLE );
	}
}
