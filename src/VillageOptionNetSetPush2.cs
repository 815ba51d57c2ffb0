
/// <summary>
/// [通信]Push通知設定更新.
/// </summary>
public class VillageOptionNetSetPush2 : NetBase
{
	/// <summary>
	/// When null, DoRequest sends one flag for groups 0 and 1 instead of reading dialog settings.
	/// </summary>
	private VillageOptionDisp2DPushDialog m_PushDialog;
    
    /// <summary>
    /// コンストラクタ
    /// </summary>
   	public VillageOptionNetSetPush2( VillageOptionDisp2DPushDialog parent )
    {
		m_PushDialog = parent;
    }

    /// <summary>
    /// REQUEST
    /// </summary>
    protected override void DoRequest(params object[] args)
    {
        SetAction( HttpAdrData.GetCommonUrl() + "user/editNoticeSetData" );
	
		// Without a dialog, both groups get the same flag from args[0], which must be a boxed int:
		// any nonzero value sends "1" and zero sends "0".
		if( m_PushDialog == null ) {
			for( int i=0 ; i<2 ; i++ ){
				// Each group adds a groupType and a noticeSetFlg entry, appended as repeated
				// parameters in group order.
				AddParamAllay( "groupType",  i.ToString() );
				
				string push ;
				if( (int)args[0] != 0 ){
					push = "1";
				}else{
					push = "0";
				}
				AddParamAllay( "noticeSetFlg",  push );
			}

		} else {
			// With a dialog, one pair is sent per PushGroup entry using column 1 of PushSetting.
			// For example, groups {3,5} with {true,false} send 3 with "1", then 5 with "0".
			for( int i=0 ; i<m_PushDialog.PushGroup.Length ; i++ ){
				AddParamAllay( "groupType",  m_PushDialog.PushGroup[i].ToString() );
				
				string push ;
				if( m_PushDialog.PushSetting[i,1] == true ){
					push = "1";
				}else{
					push = "0";
				}
				AddParamAllay( "noticeSetFlg",  push );
			}
		}
    }

    /// <summary>
    /// 通信成功
    /// </summary>
    protected override void DoDidSuccess(LitJson.JsonData jdata)
    {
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
