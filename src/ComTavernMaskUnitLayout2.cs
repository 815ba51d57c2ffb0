/*
 * Defines the tavern scene mask: one layout with one texture pack and four reference views, each
 * bound to a part named common_hd_*. The constructor installs the static path and view list.
 * SetDataReferenceItem hands the same path to the base.
 */
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// 酒場シーン用マスク
/// </summary>
public class ComTavernMaskUnitLayout2 : ComBaseUnitLayout2
{
	#region 定義

	#region データロード
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/tavern2/tavern2_sub_mask_layout",
		new TexUVPath[]
		{
			new TexUVPath( "Layout/tex/tavern2_pack", "Layout/tex/tavern2_pack_uvlist" ),
		}
	);

	/// <summary>
	/// The ID_ATP_* constants are declared below but can be used here because they are compile-time
	/// constants. All four reference views start visible.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
	{
		new UnitLayout2RefViewData
		(
			ID_ATP_HOME,
			new string[]
			{
				"common_hd_bt_close",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData
		(
			ID_ATP_FUNDS,
			new string[]
			{
				"common_hd_res_gold",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData
		(
			ID_ATP_STONE,
			new string[]
			{
				"common_hd_res_ryu",
			},
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData
		(
			ID_ATP_MTRL,
			new string[]
			{
				"common_hd_res_mtrl",
			},
			UnitLayout2.eDISP.VISIBLE
		),
	};
	#endregion

	#region ポイントデータ定義

	/// <summary>
	/// ホームアタッチポイント
	/// </summary>
	public const string ID_ATP_HOME = "atp_home";

	/// <summary>
	/// 資金アタッチポイント
	/// </summary>
	public const string ID_ATP_FUNDS = "atp_funds";

	/// <summary>
	/// 鉱石アタッチポイント
	/// </summary>
	public const string ID_ATP_STONE = "atp_stone";

	/// <summary>
	/// 素材アタッチポイント
	/// </summary>
	public const string ID_ATP_MTRL = "atp_mtrl";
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
	public ComTavernMaskUnitLayout2( 
		bool assetLoadFg, Disp2DScreen2 screen = null ) :
	base( assetLoadFg, screen )
	{
		// The static path and view list are shared by every instance of the mask.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	/// <summary>
	/// レイアウト情報設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Passes the same UNIT_FILE_INFO the constructor installs, so both refer to one layout.
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
	#endregion
}
