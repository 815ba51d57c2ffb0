/*
 * Defines the cover layer of the item-received window: a layout with one texture pack, three
 * buttons and header and main texts, all starting invisible. The button and text entries use the
 * same part names and IDs as the two-button alert window, but without its alert text, close point
 * or item group. The constructor installs the static path, view list and the three button IDs.
 * SetDataReferenceItem passes that same path to the base.
 */
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// アイテム獲得画面のマスク
/// </summary>
public class ComWinAlertItemGetMaskUnitLayout2 : ComBaseUnitLayout2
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
	};
	#endregion

	#region データロード
	/// <summary>
	/// UIファイル定義
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/win_alart/win_alart_item_get_cover_layout",
		new TexUVPath[]
		{
			new TexUVPath( "Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist" ),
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
	};
	#endregion

	#region リソースデータアクセス
	/// <summary>
	/// レイアウト情報設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Uses the same UNIT_FILE_INFO the constructor assigns, so resource setup and the unit
		// refer to one layout.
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
	public ComWinAlertItemGetMaskUnitLayout2( 
		bool assetLoadFg, Disp2DScreen2 screen ) :
	base( assetLoadFg, screen )
	{
		// The path and view list are static arrays shared by every instance of this mask.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		// Lists btn_no, btn_yes and btn_ok, the IDs of the three button entries in VIEW_CTRL_LIST.
		ButtonIdList = BTN_ID_LIST;
	}
}
