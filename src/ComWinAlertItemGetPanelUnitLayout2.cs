using System;
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// アイテム獲得リスト内パネル
/// </summary>
public class ComWinAlertItemGetPanelUnitLayout2 : ComBaseUnitLayout2
{
	#region 定義

	#region ビューコントロール定義
	// 画像ビューパーツ定義
	private const string ID_IMG_ICON		= "img_icon";

	// テキストビューパーツ定義
	private const string ID_TXT_NAME		= "txt_name";
	/// <summary>
	/// "txt_alart" is bound to the "tx_item_notation" node, which holds the over-limit warning.
	/// </summary>
	private const string ID_TXT_COUNT		= "txt_count";
	private const string ID_TXT_ALART		= "txt_alart";

	#endregion

	#region ボタンリスト
	/// <summary>
	/// ボタンIDリスト
	/// </summary>
	private static string[] BTN_ID_LIST =
	{
		"btn_item_info",
	};
	#endregion

	#region データロード
	/// <summary>
	/// UIファイル定義
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/win_alart/win_alart_item_get_list_layout",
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
		// テクスチャ
		new UnitLayout2ImageViewData
		(
			new string[]
			{
				"com_item_ico_001",
			},
			ID_IMG_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList,
			10
		),

		// テキスト
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"tx_item_notation",
			},
			ID_TXT_ALART,
			UnitLayout2.eDISP.VISIBLE,
			string.Empty,
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"tx_item_name",
			},
			ID_TXT_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"name",
			true
		),
		new UnitLayout2TextViewData
		(
			new string[]
			{
				"tx_item_count",
			},
			ID_TXT_COUNT,
			UnitLayout2.eDISP.VISIBLE,
			"count",
			true
		),

		// ボタン系
		// アイテム情報ボタン
		new UnitLayout2ButtonViewData
		(
			new string[]
			{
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
	};
	#endregion

	#region リソースデータアクセス
	/// <summary>
	/// レイアウト情報設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Registers the row layout and both item icon packs for loading ahead.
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
	public ComWinAlertItemGetPanelUnitLayout2( 
		bool assetLoadFg, Disp2DScreen2 screen ) :
	base( assetLoadFg, screen )
	{
		// Each row has its own item info button, listed so the base class handles its touch.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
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
		// The base must create the layout first, or the text control to recolor would not yet
		// exist.
		base.CreateUnit( unitId, unitNo, layer, dispFg, touchMgr, eventCallback );
		if ( Enable )
		{
			// アラート文字は赤くする
			UnitLayout.SetTextCtrlColor( ID_TXT_ALART, Color.red );
		}
		// The warning text stays red for the unit's lifetime, so SetData only has to change its
		// text.
		return UnitLayout;
	}
	#endregion

	#region データアクセサ設定
	/// <summary>
	/// データを設定する
	/// </summary>
	/// <param name="name">
	/// <see cref="System.String"/>
	/// アイテム名
	/// </param>
	/// <param name="num">
	/// <see cref="System.Int32"/>
	/// 個数
	/// </param>
	/// <param name="imgNo">
	/// <see cref="System.Int32"/>
	/// アイコン番号
	/// </param>
	/// <param name="alartHaveOverFg">
	/// <see cref="System.Boolean"/>
	/// 所持数超過アラートを出すかどうか
	/// </param>
	public void SetData( string name, int num, int imgNo, bool alartHaveOverFg = false )
	{
		// Does nothing before creation, so rows must be created before their data is set.
		if ( Enable )
		{
			string name_ = string.Empty;
			if ( alartHaveOverFg )
			{
				// Over-limit rows use a different name message than normal rows.
				name_ = ComMessage.GetText( ComMessage.eMesData.COMMON, 1667, name );
			}
			else
			{
				name_ = ComMessage.GetText( ComMessage.eMesData.COMMON, 1666, name );
			}

			string count = string.Empty;
			// A negative num leaves the count blank; only zero or more is shown.
			if ( num >= 0 )
			{
				if ( alartHaveOverFg )
				{
					count = ComMessage.GetText( ComMessage.eMesData.COMMON, 1665, num );
				}
				else
				{
					count = ComMessage.GetText( ComMessage.eMesData.COMMON, 1664, num );
				}
			}

			string alart = string.Empty;
			// The warning text is empty unless the limit is exceeded, which clears any earlier
			// warning when the row is reused.
			if ( alartHaveOverFg )
			{
				alart = ComMessage.GetText( ComMessage.eMesData.COMMON, 1669 );
			}

			// imgNo indexes the item image list used for this icon.
			UnitLayout.SetImageCtrlNo( ID_IMG_ICON, imgNo );
			UnitLayout.SetTextCtrlTextData( ID_TXT_NAME, name_ );
			UnitLayout.SetTextCtrlTextData( ID_TXT_COUNT, count );
			UnitLayout.SetTextCtrlTextData( ID_TXT_ALART, alart );
		}
	}
	#endregion
}
