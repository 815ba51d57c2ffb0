
/// <summary>
/// [通信]Push設定情報取得.
/// </summary>
public class VillageOptionNetGetPushList : NetBase
{
	/// <summary>
	/// The dialog whose PushGroup and PushSetting arrays are filled from the response.
	/// </summary>
	private VillageOptionDisp2DPushDialog m_PushDialog;
   
    /// <summary>
    /// コンストラクタ
    /// </summary>
   	public VillageOptionNetGetPushList( VillageOptionDisp2DPushDialog parent )
    {
		m_PushDialog = parent;
    }

    /// <summary>
    /// REQUEST
    /// </summary>
    protected override void DoRequest(params object[] args)
    {
        SetAction( HttpAdrData.GetCommonUrl() + "user/getNoticeSetList" );
    }

    /// <summary>
    /// 通信成功
    /// </summary>
    protected override void DoDidSuccess(LitJson.JsonData jdata)
    {
		// A missing list leaves both arrays untouched, and entries past PushGroup's length are
		// ignored.
		var jsonData  = NetUtil.GetJsonArray( jdata, "noticeSetList" );
		if( jsonData != null ){
			for( int i=0 ; i<jsonData.Count ; i++ ){
				if(i >= m_PushDialog.PushGroup.Length)	break;
				
				// int.Parse throws if groupType is missing or not numeric.
				m_PushDialog.PushGroup[i] = int.Parse( NetUtil.GetJsonString( jsonData[i], "groupType", null ) );
				
				// Only the string "0" turns a group off; any other value, including a missing one,
				// turns it on.
				if( NetUtil.GetJsonString( jsonData[i], "noticeSetFlg", null ) == "0" ){
					m_PushDialog.PushSetting[i,0] = false;
				}else{
					m_PushDialog.PushSetting[i,0] = true;
				}	
				// Column 0 holds the server value and column 1 starts as a copy of it;
				// VillageOptionNetSetPush2 sends column 1.
				m_PushDialog.PushSetting[i,1] = m_PushDialog.PushSetting[i,0];
			}
		}
    }

    /// <summary>
    /// 通信異常
    /// </summary>
    protected override void DoDidError(LitJson.JsonData jdata)
    {
    }

    /// <summary>
    /// 通信失敗
    /// </summary>
    protected override void DoDidFailure()
    {
    }
}
