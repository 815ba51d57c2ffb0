using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// アイテム受取ベース
/// </summary>
public class ComWinAlertItemGetBaseUnitLayout2 : ComBaseUnitLayout2
{
	#region 定義

	#region データロード
	/// <summary>
	/// UIファイル定義
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/win_alart/win_alart_item_get_base_layout",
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
		// スクロールビュー
		new UnitLayout2ScrollViewData
		(
			new string[]
			{
				"scr_win_alart_item_get",
			},
			ID_SCR_LIST,
			UnitLayout2.eDISP.VISIBLE
		),
	};
	#endregion

	#region スクロールリスト領域
	/// <summary>
	/// スクロールリスト
	/// </summary>
	private const string ID_SCR_LIST	= "scr_list";

	#endregion

	#region リソースデータアクセス
	/// <summary>
	/// レイアウト情報設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Registers the list window layout for loading ahead of construction.
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	#endregion

	/// <summary>
	/// メインスクロールビューにユニットを追加する
	/// </summary>
	/// <param name="unit">
	/// <see cref="ComBaseUnitLayout2"/>
	/// </param>
	public void AddScrollUnit( ComBaseUnitLayout2 unit )
	{
		// Adds nothing when the unit is not yet enabled or the scroll view is missing; the caller
		// gets no error.
		if ( Enable )
		{
			ScrollView2 view = GetRefView( ID_SCR_LIST ) as ScrollView2;
			if ( view != null )
			{
				// The unit must already be created, since its layout root is taken directly.
				view.AddView( unit.UnitLayout.layout.Root, true, false );
			}
		}
	}

	/// <summary>
	/// スクロール上のユニットをソートする
	/// </summary>
	public void SortScrollUnit()
	{
		if (Enable)
		{
			ScrollView2 view = GetRefView(ID_SCR_LIST) as ScrollView2;
			if (view != null)
			{
				// Reorders the added rows vertically; call it after all rows are added so the
				// final order is applied once.
				view.SortViewV(true, true);
			}
		}
	}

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
	public ComWinAlertItemGetBaseUnitLayout2( 
		bool assetLoadFg, Disp2DScreen2 screen ) :
	base( assetLoadFg, screen )
	{
		// The scroll view is the only bound control; the rows come from item panel units added
		// later.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}
}
