/*
 * Sets up the base of an equipment enhance screen from one layout, with a scroll area for selling,
 * two target anchors and two marker references. ResetDisp first calls SetRefViewDispAll with
 * INVISIBLE and then shows only the parts that one of the four modes needs. It can therefore be
 * called again to switch modes without views left over from the previous mode.
 */
using UnityEngine;
using	nsComDisp2DScreen;

/**
 * エンハンス画面ベース
 */
public class ComEnhanceBaseUnitLayout2 : ComBaseUnitLayout2
{
	public enum eDispType
	{
		ENHANCE_UP,				//	ENHANCE
		ENHANCE_EVO,			//	EVOLTION
		ENHANCE_SOLD,			//	SALE
		ENHANCE_ADD,			//	KAKUTYO
		
		NUM
	}

	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/wep_up/wep_up_main_layout",
		new TexUVPath[]
		{new TexUVPath("Layout/tex/wep_up_pack", "Layout/tex/wep_up_pack_uvlist")}
	);

	public const string ID_SCR_SOLD					= "scr_sold";							// スクロールの親
	public const string ID_ATP_TARGET_LEFT			= "atp_taret_left";						// 選択用装備親（左）
	public const string ID_ATP_TARGET_RIGHT			= "atp_taret_right";					// 選択用装備親（右）
	public const string ID_BTN_SOLD					= "btn_sold";							// 売却ボタン
    public const string ID_REF_PLUS					= "ref_plus";

    // 左の矢印
	public const string ID_REF_LEFT_ARROW			= "ref_left_arrow";

	/// <summary>
	/// Unlike the other layouts, the ids here are written as literals in id-first order; renaming
	/// an ID_ constant without changing its literal breaks the lookup.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	new UnitLayout2ViewData[]
	{
		new UnitLayout2ScrollViewData(
			"scr_sold",						// id
			new string[]{"scr_wep_sold"},	// dest
			UnitLayout2.eDISP.INVISIBLE
			),
		new UnitLayout2RefViewData(
			"atp_taret_left",						// id
			new string[]{"engage_target_l"},		// dest
			UnitLayout2.eDISP.VISIBLE				// default表示状態
			),

		new UnitLayout2RefViewData(
			"atp_taret_right",						// id
			new string[]{"engage_target_r"},		// dest
			UnitLayout2.eDISP.VISIBLE				// default表示状態
			),
		new UnitLayout2RefViewData(
			"ref_plus",						// id
			new string[]{"mark_plus"},		// dest
			UnitLayout2.eDISP.INVISIBLE				// default表示状態
			),

		// 左の矢印
		new UnitLayout2RefViewData(
			"ref_left_arrow",						// id
			new string[]{"mark_left"},		// dest
			UnitLayout2.eDISP.INVISIBLE				// default表示状態
			),
	};

	public ComEnhanceBaseUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) : base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;

		UnitViewDataList = VIEW_CTRL_LIST;
	}

	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	public void ResetDisp( eDispType type )
	{
		SetRefViewDispAll( UnitLayout2.eDISP.INVISIBLE );

		// ENHANCE_UP, ENHANCE_EVO and ENHANCE_ADD show both target anchors, ENHANCE_SOLD shows
		// only the sell scroll, and NUM leaves everything hidden; the plus and left-arrow marks
		// stay hidden in every case.
		switch( type )
		{
		case eDispType.ENHANCE_UP:
			SetRefViewDisp( ID_ATP_TARGET_LEFT,	UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_ATP_TARGET_RIGHT,	UnitLayout2.eDISP.VISIBLE );
			break;

		case eDispType.ENHANCE_EVO:
			SetRefViewDisp( ID_ATP_TARGET_LEFT,	UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_ATP_TARGET_RIGHT,	UnitLayout2.eDISP.VISIBLE );
			break;

		case eDispType.ENHANCE_SOLD:
			SetRefViewDisp( ID_SCR_SOLD,			UnitLayout2.eDISP.VISIBLE );
			break;

		case eDispType.ENHANCE_ADD:
			SetRefViewDisp( ID_ATP_TARGET_LEFT,	UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_ATP_TARGET_RIGHT,	UnitLayout2.eDISP.VISIBLE );
			break;
		}
	}
}
