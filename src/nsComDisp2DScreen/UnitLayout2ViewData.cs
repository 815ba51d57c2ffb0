using UnityEngine;
#if MOF_SMPL	// 2014.1.29
#else
#endif

namespace nsComDisp2DScreen {
public class UnitLayout2ViewData {
	
	public delegate void InitSwfCacllback( SwfView2 view );
	
	public UnitLayout2.eViewType	m_Type;
	public string				m_Id;
	public string[]				m_Ids;
	public UnitLayout2.eDISP		m_Disp;
	public bool					m_TextUseRichColor;
	public string				m_Text;
	public string[]				m_IdList;
	public string[]				m_numIdList;
	public DEFINE.EnTYPE_NUMBER m_numFontType;
	public int					m_No;
	public ViewBase2.eTouchState	m_TouchState;
	public Layout2TouchInfo.EventCallback m_TouchCallback;
	public UnitLayout2Define.ePresetSE m_TouchSe;
	public bool					m_BackFg;
	public InitSwfCacllback		m_InitSwfCallback;
	public RectOffset			m_ScrollMargin1;
	public RectOffset			m_ScrollMargin2;
	public bool					m_PushImageAutoDispFg;

	//--------------------
	public UnitLayout2ViewData() {
		m_Type = UnitLayout2.eViewType.NONE;
		m_Id = null;
		m_Ids = null;
		m_Disp = UnitLayout2.eDISP.NONE;
		m_TextUseRichColor = false;
		m_Text = null;
		m_No = -1;
		m_TouchState = ViewBase2.eTouchState.NONE;
		m_TouchCallback = null;
		m_TouchSe = UnitLayout2Define.ePresetSE.NONE;
		m_BackFg = false;
		m_InitSwfCallback = null;
		m_ScrollMargin1 = null;
		m_ScrollMargin2 = null;
		m_PushImageAutoDispFg = true;
	}
	public UnitLayout2ViewData( string[] ids, UnitLayout2.eDISP disp = UnitLayout2.eDISP.INVISIBLE ) {
		m_Type = UnitLayout2.eViewType.NONE;
		m_Ids = ids;
		m_Disp = disp;
	}
}

public class UnitLayout2RefViewData : UnitLayout2ViewData {
	//--------------------
	public UnitLayout2RefViewData( string id, string[] ids, UnitLayout2.eDISP disp ) {
		m_Type = UnitLayout2.eViewType.REF;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
	}
	public UnitLayout2RefViewData( string[] ids, string id, UnitLayout2.eDISP disp ) {
		m_Type = UnitLayout2.eViewType.REF;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
	}
}


public class UnitLayout2TextViewData : UnitLayout2ViewData {
	//--------------------
	public UnitLayout2TextViewData( string id, string[] ids, UnitLayout2.eDISP disp, string text = null, bool useRichColor = false ) {
		m_Type = UnitLayout2.eViewType.TEXT;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_Text = text;
		m_TextUseRichColor = useRichColor;
	}
	public UnitLayout2TextViewData( string[] ids, string id, UnitLayout2.eDISP disp, string text = null, bool useRichColor = false ) {
		m_Type = UnitLayout2.eViewType.TEXT;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_Text = text;
		m_TextUseRichColor = useRichColor;
	}
}

public class UnitLayout2NumsViewData : UnitLayout2ViewData {
	//--------------------
	public UnitLayout2NumsViewData( string id, string[] ids, UnitLayout2.eDISP disp, string[] numIdList, DEFINE.EnTYPE_NUMBER numFontType, int num ) {
		m_Type = UnitLayout2.eViewType.NUMBERS;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_numIdList = numIdList;
		m_numFontType = numFontType;
		m_No = num;
	}
	public UnitLayout2NumsViewData( string[] ids, string id, UnitLayout2.eDISP disp, string[] numIdList, DEFINE.EnTYPE_NUMBER numFontType, int num ) {
		m_Type = UnitLayout2.eViewType.NUMBERS;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_numIdList = numIdList;
		m_numFontType = numFontType;
		m_No = num;
	}
}

public class UnitLayout2ImageViewData : UnitLayout2ViewData {
	//--------------------
	public UnitLayout2ImageViewData( string id, string[] ids, UnitLayout2.eDISP disp, string[] uvList, int no = 0 ) {
		m_Type = UnitLayout2.eViewType.IMAGE;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_IdList = uvList;
		m_No = no;
	}
	public UnitLayout2ImageViewData( string[] ids, string id, UnitLayout2.eDISP disp, string[] uvList, int no = 0 ) {
		m_Type = UnitLayout2.eViewType.IMAGE;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_IdList = uvList;
		m_No = no;
	}
}

public class UnitLayout2ScrollViewData : UnitLayout2ViewData {
	//--------------------
	public UnitLayout2ScrollViewData( string id, string[] ids, UnitLayout2.eDISP disp ) {
		m_Type = UnitLayout2.eViewType.SCROLL;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
	}
	public UnitLayout2ScrollViewData( string[] ids, string id, UnitLayout2.eDISP disp ) {
		m_Type = UnitLayout2.eViewType.SCROLL;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
	}
	public UnitLayout2ScrollViewData( string id, string[] ids, UnitLayout2.eDISP disp, RectOffset margin1, RectOffset margin2 ) {
		m_Type = UnitLayout2.eViewType.SCROLL;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_ScrollMargin1 = margin1;
		m_ScrollMargin2 = margin2;
	}
	public UnitLayout2ScrollViewData( string[] ids, string id, UnitLayout2.eDISP disp, RectOffset margin1, RectOffset margin2 ) {
		m_Type = UnitLayout2.eViewType.SCROLL;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_ScrollMargin1 = margin1;
		m_ScrollMargin2 = margin2;
	}
}

public class UnitLayout2ButtonViewData : UnitLayout2ViewData {
	//--------------------
	public UnitLayout2ButtonViewData( string id, string[] ids, UnitLayout2.eDISP disp = UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState eventId = ViewBase2.eTouchState.NONE, UnitLayout2Define.ePresetSE eventSe = UnitLayout2Define.ePresetSE.NONE, bool backFg = false ) {
		m_Type = UnitLayout2.eViewType.BUTTON;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_No = -1;
		m_TouchState = eventId;
		m_TouchSe = eventSe;
		m_BackFg = backFg;
	}
	public UnitLayout2ButtonViewData( string[] ids, string id, UnitLayout2.eDISP disp, ViewBase2.eTouchState eventId = ViewBase2.eTouchState.NONE, UnitLayout2Define.ePresetSE eventSe = UnitLayout2Define.ePresetSE.NONE, bool backFg = false, bool pushImageAutoDispFg = true ) {
		m_Type = UnitLayout2.eViewType.BUTTON;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_No = -1;
		m_TouchState = eventId;
		m_TouchSe = eventSe;
		m_BackFg = backFg;
		m_PushImageAutoDispFg = pushImageAutoDispFg;
	}
}

public class UnitLayout2SwfViewData : UnitLayout2ViewData {
	//--------------------
	public UnitLayout2SwfViewData( string id, string[] ids, UnitLayout2.eDISP disp, UnitLayout2ViewData.InitSwfCacllback cb ) {
		m_Type = UnitLayout2.eViewType.SWF;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_InitSwfCallback = cb;
	}
	public UnitLayout2SwfViewData( string[] ids, string id, UnitLayout2.eDISP disp, UnitLayout2ViewData.InitSwfCacllback cb ) {
		m_Type = UnitLayout2.eViewType.SWF;
		m_Id = id;
		m_Ids = ids;
		m_Disp = disp;
		m_InitSwfCallback = cb;
	}
}
//-------------------------

}
