/*
 * Describes one reward-log panel and fills it from a ComRewardData. The panel is a layout asset
 * with three texture packs and three controls: a name text, a count text and an item icon. The
 * constructor points the base class at the static path and control list. CreateUnit builds the
 * unit through the base class. SetPanelData then writes into that unit, and only while Enable is
 * true.
 */
using nsComDisp2DScreen;
using UnityEngine;

/*
	ログのパネルのレイアウト
*/
public class Map2DRewardLogPanelUnitLayout2 : ComBaseUnitLayout2 {
	// コンストラクタ
	public Map2DRewardLogPanelUnitLayout2( bool assetLoadFg , Disp2DScreen2 screen = null ) : base( assetLoadFg , screen ) {
		// Both fields are set after the base constructor has run, so every instance carries these
		// same static tables.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	// ファイル情報
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/ville/ville_item_get_list_layout",
		new TexUVPath[] {
			new TexUVPath( "Layout/tex/ville_pack" , "Layout/tex/ville_pack_uvlist" ),
			new TexUVPath( "Layout/tex/common_item_ico_1_pack" , "Layout/tex/common_item_ico_1_pack_uvlist" ),
			new TexUVPath( "Layout/tex/common_item_ico_2_pack" , "Layout/tex/common_item_ico_2_pack_uvlist" ),
		}
	);

	// コントローラリスト
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[] {
		new UnitLayout2TextViewData( new string[] { "tx_ville_get01" }		, "ID_TXT_PANEL_NAME"	, UnitLayout2.eDISP.VISIBLE , "name" , false ),
		new UnitLayout2TextViewData( new string[] { "tx_ville_get02" }		, "ID_TXT_PANEL_NUM"	, UnitLayout2.eDISP.VISIBLE , "num" , false ),
		new UnitLayout2ImageViewData( new string[] { "com_item_ico_002" }	, "ID_IMG_PANEL_ICON"	, UnitLayout2.eDISP.VISIBLE , ImageIdPurser.Instance.ItemImgList , 0 ),
	};
	

	//----------------------------------------------------------------

	// 参照情報のセット
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data ) {
		// Passes this class's file info to the base helper, so the reference item uses the same
		// layout and textures as the instances.
		ComBaseUnitLayout2.SetDataReferenceItem( data , UNIT_FILE_INFO );
	}

	// レイアウトの作成
	public override UnitLayout2 CreateUnit( string unitId , int unitNo , Render2DManager.eLayer layer , bool dispFg , Layout2TouchManager touchMgr = null , Layout2TouchInfo.EventCallback eventCallback = null ) {
		// 継承先クラスのメソッドではないので先にセット
		base.CreateUnit( unitId , unitNo , layer , dispFg , touchMgr , eventCallback );

		// ここ初期化以外ではなにもしない
		if( Enable )
		{
		}

		// Returns whatever the base call stored in UnitLayout, since nothing extra is built here.
		return UnitLayout;
	}

	//----------------------------------------------------------------

	// アイコンデータをセット
	public void SetPanelData( ComRewardData data ) {
		// Nothing is written when the unit isn't enabled, when data is null or when the reward
		// reports itself not enabled, so the panel keeps showing its earlier contents.
		if( Enable && data != null && data.IsRewardEnable() ) {
			UnitLayout.SetTextCtrlTextData( "ID_TXT_PANEL_NAME" , data.RewardName );
			// The count gets an x prefix, so a count of 3 shows as x3.
			UnitLayout.SetTextCtrlTextData( "ID_TXT_PANEL_NUM" , "x" + data.RewardCount );
			// The number picks an icon from the item image list given to this control in
			// VIEW_CTRL_LIST.
			UnitLayout.SetImageCtrlNo( "ID_IMG_PANEL_ICON" , data.RewardImageNo );
		}
	}
}
