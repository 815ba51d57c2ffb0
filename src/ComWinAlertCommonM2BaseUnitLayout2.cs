/*
 * Builds an alert window with up to three buttons and an optional item-received group, all bound
 * to one layout and three texture packs. The static view list binds part names to IDs that match
 * ComWinAlertDefine's constants. Most controls start invisible, so callers show the ones a given
 * alert needs; the item guide, notation, name and icon start visible but sit inside the invisible
 * grp_item. The constructor installs the path, view list and button ID list. CreateUnit builds
 * through the base and then turns off the shadow on the item notation text.
 */
using System;
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// ボタンが二つの警告画面ベース
/// </summary>
public class ComWinAlertCommonM2BaseUnitLayout2 : ComBaseUnitLayout2
{
	#region 定義

	#region ボタンリスト
	/// <summary>
	/// ボタンIDリスト
	/// </summary>
	private static string[] BTN_ID_LIST =
	{
		"btn_no",
		"btn_yes",
		"btn_ok",
		"btn_item_info",
	};
	#endregion

	#region データロード
	/// <summary>
	/// UIファイル定義
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/win_alart/win_alart_common_m2_layout",
		new TexUVPath[]
		{
			new TexUVPath( "Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist" ),
			new TexUVPath( "Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist" ),
			new TexUVPath( "Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist" ),
		}
	);

	/// <summary>
	/// ビュー定義
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
	{
		// ボタン
		new UnitLayout2ButtonViewData
		(
			new string[]
			{
				"btn_no",
				"btn_s04_02",
			},
			"btn_no",
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"btn_no",
				"tx_btn_2",
			},
			"txt_no_hd",
			UnitLayout2.eDISP.INVISIBLE,
			string.Empty,
			true
		),
		new UnitLayout2ButtonViewData
		(
			new string[]
			{
				"btn_yes",
				"btn_s04_01",
			},
			"btn_yes",
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"btn_yes",
				"tx_btn_1",
			},
			"txt_yes_hd",
			UnitLayout2.eDISP.INVISIBLE,
			string.Empty,
			true
		),
		new UnitLayout2ButtonViewData
		(
			new string[]
			{
				"btn_ok",
				"btn_s04",
			},
			"btn_ok",
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"alart_text",
			},
			"txt_alart",
			UnitLayout2.eDISP.INVISIBLE,
			"alart_text",
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"tx_message_guide",
			},
			"txt_main",
			UnitLayout2.eDISP.INVISIBLE,
			"tx_message_guide",
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"parts_win_hd",
				"tx_win_hd",
			},
			"txt_header",
			UnitLayout2.eDISP.INVISIBLE,
			"tx_win_hd",
			true
		),
		new UnitLayout2RefViewData
		(
			new string[]
			{
				"common_hd_bt_close_s",
			},
			"atp_close",
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2ViewData
		(
			new string[]
			{
				"set_gesho",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData
		(
			new string[]
			{
				"set_item_get"
			},
			"grp_item",
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"set_item_get",
				"tx_item_guide",
			},
			"txt_item_guide",
			UnitLayout2.eDISP.VISIBLE,
			"tx_item_guide",
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"set_item_get",
				"tx_item_notation",
			},
			"txt_item_notation",
			UnitLayout2.eDISP.VISIBLE,
			"tx_item_notation",
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"set_item_get",
				"tx_item_name",
			},
			"txt_item_name",
			UnitLayout2.eDISP.VISIBLE,
			"tx_item_name",
			true
		),
		new UnitLayout2ButtonViewData
		(
			new string[]
			{
				"set_item_get",
				"btn_win_alart_info",
				"btn",
			},
			"btn_item_info",
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
		new UnitLayout2ImageViewData
		(
			new string[]
			{
				"set_item_get",
				"com_item_ico_001",
			},
			"img_item_icon",
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList,
			0
		),
		// メッセージ2は非表示
		new UnitLayout2ViewData
		(
			new string[]
			{
				"set_message2",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
	};
	#endregion

	#region リソースデータアクセス
	/// <summary>
	/// レイアウト情報設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Forwards to the inherited overload with the same UNIT_FILE_INFO the constructor
		// installs.
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	#endregion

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
	public ComWinAlertCommonM2BaseUnitLayout2( 
		bool assetLoadFg, Disp2DScreen2 screen ) :
	base( assetLoadFg, screen )
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		// BTN_ID_LIST holds the IDs of the four button entries in VIEW_CTRL_LIST: btn_no, btn_yes,
		// btn_ok and btn_item_info.
		ButtonIdList = BTN_ID_LIST;
	}

	#region 画像領域生成
	/// <summary>
	/// 画像をつくる
	/// </summary>
	/// <param name="unitId">
	/// <see cref="System.String"/>
	/// </param>
	/// <param name="unitNo">
	/// <see cref="System.Int32"/>
	/// </param>
	/// <param name="layer">
	/// <see cref="Render2DManager.eLayer"/>
	/// </param>
	/// <param name="dispFg">
	/// <see cref="System.Boolean"/>
	/// </param>
	/// <param name="touchMgr">
	/// <see cref="Layout2TouchManager"/>
	/// </param>
	/// <param name="eventCallback">
	/// <see cref="Layout2TouchInfo.EventCallback"/>
	/// </param>
	/// <returns>
	/// <see cref="UnitLayout2"/>
	/// </returns>
	public override UnitLayout2 CreateUnit( 
		string unitId, 
		int unitNo, 
		Render2DManager.eLayer layer, 
		bool dispFg,
		Layout2TouchManager touchMgr,
		Layout2TouchInfo.EventCallback eventCallback = null )
	{
		// The base builds the unit. Its return value is not used, because UnitLayout is returned
		// below.
		base.CreateUnit( unitId, unitNo, layer, dispFg, touchMgr, eventCallback );
		// The shadow change runs only after the base has built the unit, and only when Enable is
		// true. UnitLayout is returned either way.
		if ( Enable )
		{
			// 影を消す
			UnitLayout.SetTextCtrlShadowDisp( "txt_item_notation", false );
		}
		return UnitLayout;
	}
	#endregion
}
