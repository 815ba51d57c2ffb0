/*
 * Drives the tavern soldier screen: a scroll list, a detail group describing one soldier, an
 * experience gauge and an alert image, all bound to one layout file. The static path and view list
 * are installed by the constructor and shared by every instance. SetDtlSoldierDisp fills every
 * detail field in one call, and SetDtlSoldierDispOff reuses it with neutral values to hide the
 * group. The gauge SWF gets a stopped sprite animation through InitExpGaugeSwf, and SetGaugePerSwf
 * then picks its frame. SetAlertDisp chooses the alert texture from its enum value and then
 * applies visibility.
 */
using System;
using nsComDisp2DScreen;

/// <summary>
/// 酒場用ユニット見た目
/// </summary>
public class ComTavernBaseUnitLayout2 : ComBaseUnitLayout2
{
	#region 定義

	/// <summary>
	/// アラートの部位
	/// </summary>
	public enum eAlert
	{
		/// <summary>
		/// SetAlertDisp passes these values straight to SetImageCtrlNo, so each member's number is
		/// the index of its texture in UV_LIST_ALERT. A new member needs a UV name at the same
		/// position.
		/// </summary>
		NON_SOLDIER = 0,// 兵なし
		TEST,
		/// <summary>
		/// NUM equals the count of members before it, 2, the same as the length of UV_LIST_ALERT.
		/// </summary>
		NUM,
	}

	#region データロード
	/// <summary>
	/// Texture names for the alert image, indexed by eAlert. Static initializers run in textual
	/// order, so this array and UV_LIST_SEX must stay above VIEW_CTRL_LIST, which reads them. If
	/// they were moved below it, the view entries would receive null.
	/// </summary>
	private static string[] UV_LIST_ALERT =
	{
		"parts_non_of_shinpei",
		"parts_lvup_sugest",
	};

	/// <summary>
	/// Index 0 is the male icon and index 1 the female icon, matching the numbers SetDtlSoldierDisp
	/// passes for maleFg true and false.
	/// </summary>
	private static string[] UV_LIST_SEX =
	{
		"icon_common_unit_sol_male",
		"icon_common_unit_sol_female",
	};

	/// <summary>
	/// Layout file plus the texture packs and UV lists it draws from. The constructor and
	/// SetDataReferenceItem both use it, so they refer to the same resources.
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/tavern2/tavern2_on_layout",
		new TexUVPath[]
		{
			new TexUVPath( "Layout/tex/tavern2_pack", "Layout/tex/tavern2_pack_uvlist" ),
			new TexUVPath( "Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist" ),
			new TexUVPath( "Layout/tex/ico_chr_a01_pack", "Layout/tex/ico_chr_a01_pack_uvlist" ),
			new TexUVPath( "Layout/tex/ico_chr_a02_pack", "Layout/tex/ico_chr_a02_pack_uvlist" ),
		}
	);

	/// <summary>
	/// Each entry binds an ID constant to a path of part names inside the layout and an initial
	/// visibility. Depending on its kind, an entry also carries an image list, placeholder text or
	/// a SWF init callback. The ID constants are declared further down, which works because const
	/// values are fixed at compile time. ImageIdPurser.Instance is read here during static
	/// initialization, so the image entries get whatever lists it returns at that moment. Only the
	/// alert image starts invisible.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
	{
		// パーツビュー
		// スクロールビュー
		// 一覧
		new UnitLayout2ScrollViewData
		(
			ComTavernBaseUnitLayout2.ID_SCR_SOLDIER,
			new string[]
			{
				"scr_tavern2",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		// 参照
		// 詳細
		new UnitLayout2RefViewData
		(
			ComTavernBaseUnitLayout2.ID_GRP_DTL,
			new string[]
			{
				"tavern2_sol_dtl",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		// テクスチャ
		// 兵顔
		new UnitLayout2ImageViewData
		(
			ComTavernBaseUnitLayout2.ID_IMG_DTL_SOLDIER,
			new string[]
			{
				"tavern2_sol_dtl",
				"dummy_info_unit_sol"
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SoldierImgIcnList,
			0
		),
		// テキスト
		// 一言
		new UnitLayout2TextViewData
		(
			ComTavernBaseUnitLayout2.ID_TXT_DTL_FLAVOR,
			new string[]
			{
				"tavern2_sol_dtl",
				"tx_info_unit_sol_flavor"
			},
			UnitLayout2.eDISP.VISIBLE,
			"一言",
			false
		),
		new UnitLayout2TextViewData
		(
			ComTavernBaseUnitLayout2.ID_TXT_DTL_SKILL,
			new string[]
			{
				"tavern2_sol_dtl",
				"tx_info_unit_sol_chara_dtl"
			},
			UnitLayout2.eDISP.VISIBLE,
			"スキル",
			true
		),
		// ステータス
		new UnitLayout2TextViewData
		(
			ComTavernBaseUnitLayout2.ID_TXT_DTL_CHARA,
			new string[]
			{
				"tavern2_sol_dtl",
				"tx_info_unit_sol_chara"
			},
			UnitLayout2.eDISP.VISIBLE,
			"性格",
			false
		),
		new UnitLayout2ImageViewData
		(
			ComTavernBaseUnitLayout2.ID_IMG_DTL_SEX,
			new string[]
			{
				"tavern2_sol_dtl",
				"icon_common_unit_sol_male"
			},
			UnitLayout2.eDISP.VISIBLE,
			UV_LIST_SEX,
			0
		),
		new UnitLayout2TextViewData
		(
			ComTavernBaseUnitLayout2.ID_TXT_DTL_SEX,
			new string[]
			{
				"tavern2_sol_dtl",
				"tx_info_unit_sol_gender"
			},
			UnitLayout2.eDISP.VISIBLE,
			"性別",
			false
		),
		new UnitLayout2ImageViewData
		(
			ComTavernBaseUnitLayout2.ID_IMG_DTL_KIND_S,
			new string[]
			{
				"tavern2_sol_dtl",
				"icon_common_unit_kind_2"
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.WepKindSmallIconList,
			0
		),
		new UnitLayout2TextViewData
		(
			ComTavernBaseUnitLayout2.ID_TXT_DTL_KIND,
			new string[]
			{
				"tavern2_sol_dtl",
				"tx_info_unit_sol_kind"
			},
			UnitLayout2.eDISP.VISIBLE,
			"兵種",
			false
		),
		new UnitLayout2SwfViewData
		(
			ComTavernBaseUnitLayout2.ID_SWF_DTL_GAUGE,
			new string[]
			{
				"tavern2_sol_dtl",
				"common_unit_bar_sol"
			},
			UnitLayout2.eDISP.VISIBLE,
			new UnitLayout2ViewData.InitSwfCacllback( InitExpGaugeSwf )
		),
		new UnitLayout2ImageViewData
		(
			ComTavernBaseUnitLayout2.ID_IMG_DTL_KIND_L,
			new string[]
			{
				"tavern2_sol_dtl",
				"icon_common_unit_kind_1"
			},
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.WepKindLargeIconList,
			0
		),
		new UnitLayout2TextViewData
		(
			ComTavernBaseUnitLayout2.ID_TXT_DTL_LV,
			new string[]
			{
				"tavern2_sol_dtl",
				"tx_info_unit_sol_lv"
			},
			UnitLayout2.eDISP.VISIBLE,
			"lv",
			false
		),
		// 名前
		new UnitLayout2TextViewData
		(
			ComTavernBaseUnitLayout2.ID_TXT_DTL_NAME,
			new string[]
			{
				"tavern2_sol_dtl",
				"tx_info_unit_sol_name"
			},
			UnitLayout2.eDISP.VISIBLE,
			"名前",
			false
		),
		// ボタン系
		// 兵情報ボタン
		new UnitLayout2ButtonViewData
		(
			ComTavernBaseUnitLayout2.ID_BTN_DTL_MODEL,
			new string[]
			{
				"tavern2_sol_dtl",
				"btn_info_tavern_model",
				"btn"
			},
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,
			false
		),
		// 兵購入ボタン
		new UnitLayout2ButtonViewData
		(
			ComTavernBaseUnitLayout2.ID_BTN_DTL_SCOUT,
			new string[]
			{
				"tavern2_sol_dtl",
				"btn_info_unit_recruit",
				"btn"
			},
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,
			false
		),
		// 値段
		new UnitLayout2TextViewData
		(
			ComTavernBaseUnitLayout2.ID_TXT_DTL_PAY,
			new string[]
			{
				"tavern2_sol_dtl",
				"btn_info_unit_recruit",
				"tx_info_unit_sol_price"
			},
			UnitLayout2.eDISP.VISIBLE,
			"pay",
			false
		),
		// 閉じるボタン
		new UnitLayout2ButtonViewData
		(
			ComTavernBaseUnitLayout2.ID_BTN_DTL_CLOSE,
			new string[]
			{
				"tavern2_sol_dtl",
				"btn_info_unit_close",
				"btn"
			},
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CLOSE,
			false
		),
		// アラート
		new UnitLayout2ImageViewData
		(
			ComTavernBaseUnitLayout2.ID_IMG_ALERT,
			new string[]
			{
				"parts_non_of_shinpei"
			},
			UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_ALERT,
			0
		),
	};
	#endregion

	/// <summary>
	/// レイアウト情報設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Forwards to the inherited two-argument overload with this class's UNIT_FILE_INFO.
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	#endregion

	#region 経験値ゲージ初期化
	/// <summary>
	/// 経験値ゲージ初期化
	/// </summary>
	private static void InitExpGaugeSwf(SwfView2 view)
	{
		// Used as the gauge entry's init callback. It builds a sprite animation and leaves it
		// stopped, so the frame shown comes from SetGaugePerSwf rather than from playback.
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime( 0, nsCOMMON_UNIT.common_unit_anm_data.AnmList, 12 );
		anime.UseAnimeMatrix = true;
		anime.Stop();
		view.Sprite = anime;
	}
	#endregion

	#region SWF再生
	/// <summary>
	/// ゲージの再生位置を設定する
	/// </summary>
	/// <param name="per">
	/// <see cref="System.Single"/>
	/// 描画したいゲージの割合(1.0fで最大値)
	/// </param>
	public void SetGaugePerSwf( float per )
	{
		// The call does nothing if the gauge view is not found or has no sprite yet.
		SwfView2 view = UnitLayout.GetRefView( ID_SWF_DTL_GAUGE, true ) as SwfView2;
		if ( view != null && view.Sprite != null )
		{
			// Moves the stopped animation to the frame for per. Per the summary, 1.0f means the
			// full gauge.
			view.Sprite.PlayPerFrameFromLabel( 0, 1, per );
		}
	}
	#endregion

	#region 表示設定メソッド
	/// <summary>
	/// 兵情報
	/// </summary>
	public void SetDtlSoldierDisp( 
		string name , 
		bool maleFg , 
		int  kind , 
		int  level , 
		float expPer , 
		string skillName ,
		string skillDesc ,
		string flavor , 
		int  pay ,
		int imageNo,
		UnitLayout2.eDISP disp )
	{
		// When Enable is false, every update below is skipped, including the visibility change.
		if ( Enable )
		{
			// Visibility of the whole detail group is set first. The field values are written even
			// when disp is INVISIBLE, which is how SetDtlSoldierDispOff resets them.
			SetRefViewDisp( ID_GRP_DTL, disp );
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_NAME, name );
			// The sex text and icon are set together: true gives 男 with icon 0, and false gives 女
			// with icon 1 from UV_LIST_SEX.
			if ( maleFg )
			{
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SEX, "男" );
				UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SEX, 0 );
			}
			else
			{
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SEX, "女" );
				UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SEX, 1 );
			}
			// kind is used three times: as an index into WepKindNameList for the label, with 兵
			// appended, and as the image number for the small and large kind icons. It must
			// therefore be a valid index into all three lists.
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_KIND, ImageIdPurser.Instance.WepKindNameList[ kind ]+"兵" );
			UnitLayout.SetImageCtrlNo( ID_IMG_DTL_KIND_S, kind );
			UnitLayout.SetImageCtrlNo( ID_IMG_DTL_KIND_L, kind );
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_LV, level.ToString() );
			// If the gauge SWF or its sprite is missing, this step is skipped and the other fields
			// are still written.
			SetGaugePerSwf( expPer );
			// skillName goes to the ID_TXT_DTL_CHARA control and skillDesc to ID_TXT_DTL_SKILL, so
			// keep this pairing when editing.
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_CHARA, skillName );
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL, skillDesc );
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_FLAVOR,flavor );
			// pay and level are shown as plain digits, for example 1500 shows as 1500.
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_PAY, pay.ToString() );
			// imageNo indexes the SoldierImgIcnList given to the face image entry.
			UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SOLDIER, imageNo );
		}
	}

	/// <summary>
	/// 兵情報表示なし
	/// </summary>
	public void SetDtlSoldierDispOff()
	{
		// Hides the detail group by passing INVISIBLE with neutral values: empty strings, male,
		// kind 0, level 0, gauge 0.0f, pay 0 and face 0. Because kind 0 still indexes
		// WepKindNameList, that list needs at least one entry.
		SetDtlSoldierDisp( string.Empty , true , 0 , 0 , 0.0f , string.Empty , string.Empty , string.Empty , 0 , 0 , UnitLayout2.eDISP.INVISIBLE );
	}

	/// <summary>
	/// 表示設定
	/// </summary>
	public void SetAlertDisp( eAlert type , UnitLayout2.eDISP disp )
	{
		if ( Enable )
		{
			// The enum value becomes the image number, so the order of eAlert must match
			// UV_LIST_ALERT. The image is chosen before visibility is applied.
			UnitLayout.SetImageCtrlNo( ID_IMG_ALERT, (int)type );
			SetRefViewDisp( ID_IMG_ALERT, disp );
		}
	}
	#endregion

	#region ビューコントロール定義

	/// <summary>
	/// ビューパーツ定義･
	/// スクロールビュー
	/// 兵一覧
	/// </summary>
	public const string ID_SCR_SOLDIER  = "scr_soldier";
	/// <summary>
	/// 追加ビューパーツ定義
	/// 詳細
	/// </summary>
	public const string ID_GRP_DTL			= "grp_dtl";

	/// <summary>画像ビューパーツ定義
	/// 兵顔
	/// </summary>
	public const string ID_IMG_DTL_SOLDIER	= "img_dtl_soldier";

	/// <summary>テキストビューパーツ定義
	/// 一言
	///	</summary>
	public const string ID_TXT_DTL_FLAVOR		= "txt_dtl_flavor";

	/// <summary>スキル
	/// </summary>
	public const string ID_TXT_DTL_SKILL		= "txt_dtl_skill";

	/// <summary>性格
	/// </summary>
	public const string ID_TXT_DTL_CHARA		= "txt_dtl_chara";

	/// <summary>
	/// 性別
	/// </summary>
	public const string ID_IMG_DTL_SEX			= "img_dtl_gender";

	/// <summary>
	/// 性別
	/// </summary>
	public const string ID_TXT_DTL_SEX			= "txt_dtl_gender";

	/// <summary>
	/// アイコン兵種(小)
	/// </summary>
	public const string ID_IMG_DTL_KIND_S		= "img_dtl_kind_s";

	/// <summary>
	/// 兵種
	/// </summary>
	public const string ID_TXT_DTL_KIND		= "txt_dtl_kind";

	/// <summary>
	/// 経験値
	/// </summary>
	public const string ID_SWF_DTL_GAUGE		= "swf_dtl_gauge";

	/// <summary>
	/// アイコン兵種
	/// </summary>
	public const string ID_IMG_DTL_KIND_L		= "img_dtl_kind_l";

	/// <summary>
	/// レベル
	/// </summary>
	public const string ID_TXT_DTL_LV			= "txt_dtl_lv";

	/// <summary>
	/// 名前
	/// </summary>
	public const string ID_TXT_DTL_NAME		= "txt_dtl_name";

	/// <summary>
	/// 閉じる
	/// </summary>
	public const string ID_BTN_DTL_CLOSE		= "btn_dtl_close";

	/// <summary>
	/// 兵購入
	/// </summary>
	public const string ID_BTN_DTL_SCOUT		= "btn_dtl_scout";

	/// <summary>
	/// 値段
	/// </summary>
	public const string ID_TXT_DTL_PAY			= "txt_dtl_pay";

	/// <summary>
	/// 兵情報
	/// </summary>
	public const string ID_BTN_DTL_MODEL		= "btn_dtl_model";

	/// <summary>
	/// アラート
	/// </summary>
	public const string ID_IMG_ALERT			= "img_alert";

	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="assetLoadFg">
	/// アセットバンドルの展開に使うかどうか
	/// </param>
	/// <param name="screen">
	/// <see cref="Disp2DScreen2"/>
	/// </param>
	public ComTavernBaseUnitLayout2( 
		bool assetLoadFg, Disp2DScreen2 screen = null ) : 
	base( assetLoadFg, screen )
	{
		// Both values are static and shared by every instance, so changing an entry affects all
		// units of this class.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}
}
