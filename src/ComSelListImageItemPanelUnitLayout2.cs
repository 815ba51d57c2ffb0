/*
 * Drives a selection-list slot that shows a single equipment item icon. The icon is picked from
 * the ItemImgList4Enh image list either by index or by image name. It starts visible, and neither
 * setter changes its visibility.
 */
using nsComDisp2DScreen;

/// <summary>
/// 2Dライブラリのレイアウトビューの制御クラス.
/// </summary>
public class ComSelListImageItemPanelUnitLayout2 : ComBaseUnitLayout2 {

	/// <summary>装備アイテム.</summary>
	public const string ID_IMG_ITEM = "img_item";
	
	/// <summary>
	/// UV描画制御の配列.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]{
		new UnitLayout2ImageViewData( ID_IMG_ITEM, 
						new string[]{
							"dummy_sel_list_item" },
						UnitLayout2.eDISP.VISIBLE, 
						ImageIdPurser.Instance.ItemImgList4Enh,
            			0 )
	};
	
	/// <summary>
	/// ユニットのファイル
	/// </summary>
	private static UnitLayoutPath UNIT_FILE_INFO 
		= new UnitLayoutPath(
			"Layout/layout/sel_list/sel_list_slot_item_layout",
			new TexUVPath[]{
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/sel_unit_slot_pack",
					"Layout/tex/sel_unit_slot_pack_uvlist" ),
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/common_item_ico_1_pack",
					"Layout/tex/common_item_ico_1_pack_uvlist" ),
				new TexUVPath(	// プール作成時に使うやつ.
					"Layout/tex/common_item_ico_2_pack",
					"Layout/tex/common_item_ico_2_pack_uvlist" ),
			} );
	/// <param name="data">データ.</param>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Registers the item layout file and its three texture packs on the shared reference item
		// for all panels of this type.
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO ); 
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="assetLoadFg">非同期アセットバンドルのローディング判定フラグ</param>
	/// <param name="screen">スクリーン.</param>
	public ComSelListImageItemPanelUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null )
		: base( assetLoadFg, screen )
	{
		// This runs after the base constructor. The single-entry view list is shared by every
		// instance.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}
	
	/// <summary>
	/// アイテムNoを指定.
	/// </summary>
	/// <param name="no">No.</param>
	public void SetItemNo( int no )
	{
		// The call is ignored while disabled. The index is not range-checked.
		if( Enable ){
			UnitLayout.SetImageCtrlNo( ID_IMG_ITEM, no );
		}
	}
	
	/// <summary>
	/// アイテムNoを指定.
	/// </summary>
	/// <param name="no">No.</param>
	public void SetItemNo( string no )
	{
		if( Enable ){
			// Finds the name by a linear search and uses its position as the image index. For
			// example, a name stored at position 2 selects image 2.
			for( int i=0; i<ImageIdPurser.Instance.ItemImgList4Enh.Length; i++ ){
				// The == on strings compares their values. If no entry matches or the name is
				// null, the loop ends and the current image stays.
				if( no == ImageIdPurser.Instance.ItemImgList4Enh[i] ){
					UnitLayout.SetImageCtrlNo( ID_IMG_ITEM, i );
					return;
				}
			}
		}
	}
}
