/*
 * Layout unit for one item entry in an alert. It binds an icon image and three text controls to
 * its layout and texture packs, colors the alert text red once the unit is created, and fills all
 * three texts from COMMON message entries in SetData.
 */
using nsComDisp2DScreen;

public class ComWinAlertItemGetBigPanelUnitLayout2 : ComBaseUnitLayout2
{
	const string ID_IMG_ICON = "img_icon";
	const string ID_TXT_NAME = "txt_name";
	const string ID_TXT_COUNT = "txt_count";
	const string ID_TXT_ALART = "txt_alart";
	
	#region コンストラクタ
	public ComWinAlertItemGetBigPanelUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base(assetLoadFg, screen)
	{
		// The constructor gives the base class the static layout path and view list, which every
		// instance shares.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}
	#endregion
	
	#region 静的メンバ
	static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath("Layout/layout/win_alart/win_alart_item_get_list2_layout", new TexUVPath[]{
			new TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist"),
			new TexUVPath("Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist"),
			new TexUVPath("Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist"),
		} );
	
	/// <summary>
	/// Maps layout part names to the control IDs above. The icon takes its images from
	/// ImageIdPurser.Instance.ItemImgList.
	/// </summary>
	static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new UnitLayout2ImageViewData( new string[]{"com_item_ico_001"}, ID_IMG_ICON, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.ItemImgList, 10 ),
		new UnitLayout2TextViewData( new string[]{"tx_item_notation"}, ID_TXT_ALART, UnitLayout2.eDISP.VISIBLE, string.Empty, true ),
		new UnitLayout2TextViewData( new string[]{"tx_item_name"}, ID_TXT_NAME, UnitLayout2.eDISP.VISIBLE, "name", true ),
		new UnitLayout2TextViewData( new string[]{"tx_item_count"}, ID_TXT_COUNT, UnitLayout2.eDISP.VISIBLE, "count", true ),
	};
	
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
	#endregion

	#region メンバ関数
	override public UnitLayout2 CreateUnit(string unitId, int unitNo, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback eventCallback=null)
	{
		// The base class builds the unit first; the red color is set only if that left the unit
		// enabled.
		base.CreateUnit( unitId, unitNo, layer, dispFg, touchMgr, eventCallback);
		if( Enable )
		{
			UnitLayout.SetTextCtrlColor( ID_TXT_ALART, UnityEngine.Color.red );
		}
		return UnitLayout;
	}
	
	/// <summary>
	/// alartHaveOverFg chooses which message entries are used for all three texts. For example,
	/// SetData(name, 3, 5) uses 1666 for the name line, 1664 with 3 for the count, and leaves the
	/// alert text empty. With the flag, it uses 1667, 1665 and 1669. A negative num leaves the
	/// count blank.
	/// </summary>
	public void	SetData( string name, int num, int imgNo , bool alartHaveOverFg = false )
	{
		if( Enable )
		{
			string alart = string.Empty;
			if( alartHaveOverFg ){
				alart = ComMessage.GetText(ComMessage.eMesData.COMMON, 1667, name );
			}
			else{
				alart = ComMessage.GetText(ComMessage.eMesData.COMMON, 1666, name );
			}
			
			string strNum = string.Empty;
			
			if( num >= 0 ){
				if( alartHaveOverFg )
				{
					strNum = ComMessage.GetText( ComMessage.eMesData.COMMON, 1665, num );
				}
				else{
					strNum = ComMessage.GetText( ComMessage.eMesData.COMMON, 1664, num );
				}
			}
			
			string haveNum = string.Empty;
			
			if( alartHaveOverFg ){
				haveNum = ComMessage.GetText( ComMessage.eMesData.COMMON, 1669 );
			}
			
			// imgNo selects the icon image shown in the image list.
			UnitLayout.SetImageCtrlNo(ID_IMG_ICON, imgNo);
			UnitLayout.SetTextCtrlTextData(ID_TXT_NAME, alart);
			UnitLayout.SetTextCtrlTextData(ID_TXT_COUNT, strNum);
			UnitLayout.SetTextCtrlTextData(ID_TXT_ALART, haveNum);
		}
	}
	#endregion
}
