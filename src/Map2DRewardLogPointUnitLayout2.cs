/*
 * Gives screen positions for the reward log's movement from eleven reference points in one layout:
 * five entry points, five exit points and a single end point. The layout loads one texture pack
 * and declares only reference controls, with no text or images. Callers create the unit through
 * CreateUnit and then ask for positions by slot. Each getter returns the point's BaseX and BaseY.
 * It returns Vector2.zero when the unit isn't enabled or the point isn't found.
 */
using nsComDisp2DScreen;
using UnityEngine;

/*
	ログの右上ポイントのレイアウト
*/
public class Map2DRewardLogPointUnitLayout2 : ComBaseUnitLayout2 {
	// 最大表示数
	public const int POINT_MAX = 5;

	// コンストラクタ
	public Map2DRewardLogPointUnitLayout2( bool assetLoadFg , Disp2DScreen2 screen = null ) : base( assetLoadFg , screen ) {
		// Set after the base constructor, as in the other layouts of this kind, so the base works
		// from this file info and this point list.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	// ファイル情報
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/ville/ville_item_get_layout",
		new TexUVPath[] {
			new TexUVPath( "Layout/tex/ville_pack" , "Layout/tex/ville_pack_uvlist" ),
		}
	);

	// コントローラリスト
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[] {
		new UnitLayout2RefViewData( new string[] { "point_ville_get01_in" }		, "ID_REF_IN_POINT_01"		, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2RefViewData( new string[] { "point_ville_get02_in" }		, "ID_REF_IN_POINT_02"		, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2RefViewData( new string[] { "point_ville_get03_in" }		, "ID_REF_IN_POINT_03"		, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2RefViewData( new string[] { "point_ville_get04_in" }		, "ID_REF_IN_POINT_04"		, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2RefViewData( new string[] { "point_ville_get05_in" }		, "ID_REF_IN_POINT_05"		, UnitLayout2.eDISP.VISIBLE ),

		new UnitLayout2RefViewData( new string[] { "point_ville_get01_out" }	, "ID_REF_OUT_POINT_01"		, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2RefViewData( new string[] { "point_ville_get02_out" }	, "ID_REF_OUT_POINT_02"		, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2RefViewData( new string[] { "point_ville_get03_out" }	, "ID_REF_OUT_POINT_03"		, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2RefViewData( new string[] { "point_ville_get04_out" }	, "ID_REF_OUT_POINT_04"		, UnitLayout2.eDISP.VISIBLE ),
		new UnitLayout2RefViewData( new string[] { "point_ville_get05_out" }	, "ID_REF_OUT_POINT_05"		, UnitLayout2.eDISP.VISIBLE ),

		new UnitLayout2RefViewData( new string[] { "point_ville_get_fadeout" }	, "ID_REF_END_POINT"		, UnitLayout2.eDISP.VISIBLE )
	};
	

	//----------------------------------------------------------------

	// 参照情報のセット
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data ) {
		// Ties the reference item to this class's layout path and texture pack.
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

		// Returns the unit built by the base call, since this class only reads positions from it.
		return UnitLayout;
	}

	//----------------------------------------------------------------

	// 入り位置を取得
	public Vector2 GetInPointPos( int no ) {
		if( Enable )
		{
			// Slots are zero-based and D2 pads to two digits, so no 0 becomes ID_REF_IN_POINT_01
			// and no 4 becomes ID_REF_IN_POINT_05. Only 0 to POINT_MAX - 1 match an id listed in
			// VIEW_CTRL_LIST.
			ViewBase2 view = UnitLayout.GetRefView( "ID_REF_IN_POINT_" + ( no + 1 ).ToString( "D2" ) , true );
			// A missing view falls through to Vector2.zero, so callers can't tell a failed lookup
			// from a point placed at the origin.
			if( view != null ) {
				Vector2 pos;
				pos.x = view.BaseX;
				pos.y = view.BaseY;
				return pos;
			}
		}
		return Vector2.zero;
	}

	// 出位置を取得
	public Vector2 GetOutPointPos( int no ) {
		if( Enable )
		{
			// Uses the same zero-based slot numbering as GetInPointPos, but with the OUT ids.
			ViewBase2 view = UnitLayout.GetRefView( "ID_REF_OUT_POINT_" + ( no + 1 ).ToString( "D2" ) , true );
			if( view != null ) {
				Vector2 pos;
				pos.x = view.BaseX;
				pos.y = view.BaseY;
				return pos;
			}
		}
		return Vector2.zero;
	}

	// 終了位置を取得
	public Vector2 GetEndPos() {
		if( Enable )
		{
			// There is only one end point, so no slot index is taken.
			ViewBase2 view = UnitLayout.GetRefView( "ID_REF_END_POINT" , true );
			if( view != null ) {
				Vector2 pos;
				pos.x = view.BaseX;
				pos.y = view.BaseY;
				return pos;
			}
		}
		// Zero here means the unit isn't enabled or the end point wasn't found.
		return Vector2.zero;
	}
}
