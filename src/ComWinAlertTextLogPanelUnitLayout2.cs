/*
 * One text row for the long-text alert: a single text control bound to the tx_long_tx part, filled
 * by SetData.
 */
using nsComDisp2DScreen;

public class ComWinAlertTextLogPanelUnitLayout2 : ComBaseUnitLayout2
{
	const string ID_TXT_MSG = "txt_msg";
	
	#region コンストラクタ
	public ComWinAlertTextLogPanelUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}
	#endregion
	
	#region 静的メンバ
	static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath("Layout/layout/win_alart/win_alart_long_tx_list_layout", new TexUVPath[]{
			new TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist"),
		} );
	
	static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new UnitLayout2TextViewData( new string[]{"tx_long_tx"}, ID_TXT_MSG, UnitLayout2.eDISP.VISIBLE, "msg" , false ),
	};

	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
	#endregion

	#region メンバ関数
	/// <summary>
	/// The message is written only while the unit is enabled; otherwise the call does nothing.
	/// </summary>
	public void	SetData( string msg )
	{
		if( Enable )
		{
			UnitLayout.SetTextCtrlTextData(ID_TXT_MSG, msg);
		}
	}
	#endregion

}
