/*
 * Cover layer for the long-text alert. It loads a layout with one button and two text controls
 * that start hidden. It adds only the constructor setup and SetDataReferenceItem to the base
 * class.
 */
using nsComDisp2DScreen;

public class ComWinAlertTextLogMaskUnitLayout2 : ComBaseUnitLayout2
{
		
	#region コンストラクタ
	public ComWinAlertTextLogMaskUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		ButtonIdList = BTN_ID_LIST;
	}
	#endregion
	
	

	
	#region 静的メンバ
	
	/// <summary>
	/// This button ID is the same as the ID given to the button entry in VIEW_CTRL_LIST.
	/// </summary>
	static string[] BTN_ID_LIST = 
		{
			"btn_ok"
			,
		}
	;
	
	static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath("Layout/layout/win_alart/win_alart_long_tx_cover_layout", new TexUVPath[]{
			new TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist"),
		} );
	
	/// <summary>
	/// The button reacts on TOUCH_UP and plays the NORMAL preset sound effect.
	/// </summary>
	static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new UnitLayout2ButtonViewData( 
			new string[]{"btn_ok", "btn_s04"}, "btn_ok", 
			UnitLayout2.eDISP.VISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP, 
			UnitLayout2Define.ePresetSE.NORMAL 
		),
		
		new UnitLayout2TextViewData( new string[]{"tx_message_guide"}, "txt_main", UnitLayout2.eDISP.INVISIBLE, "tx_message_guide" , false),
		new UnitLayout2TextViewData( new string[]{"parts_win_hd", "tx_win_hd"},  "txt_header", UnitLayout2.eDISP.INVISIBLE, "tx_win_hd" , false ),

	};
	
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
	#endregion
	
}
