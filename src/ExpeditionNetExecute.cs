/*
 * Sends the start request for one expedition quest and, once the server accepts it, may schedule a
 * local notification on the device. Calls follow the order SetArgument, then RequestWithArgument.
 * The stored list index picks the m_QuestList entry whose conquestId is posted and whose title and
 * organize data fill the notification. The error handler copies the server code and message into
 * the result object. Every outcome handler clears m_Param afterwards, so each request needs its
 * own SetArgument.
 */
using UnityEngine;

/// <summary>
/// 遠征クエスト 出発通信
/// </summary>
public class ExpeditionNetExecute : NetBase
{
    
    // 通信用引数データ
    private Param m_Param;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExpeditionNetExecute()
    {
        m_Param = null;
    }

    /// <summary>
    /// 引数データを登録
    /// 外部から登録が必須です。
    /// </summary>
    public void SetArgument( CallBackResultData a_resultdata , ExpeditionTool.ExpeditionWorkData a_workdata , int a_data_listindex )
    {
        // Constructing Param resets a_resultdata immediately, clearing any earlier outcome before
        // the request goes out.
        m_Param = new Param( a_resultdata, a_workdata , a_data_listindex );
    }



    /// <summary>
    /// 遠征クエスト 出発リクエスト
    /// </summary>
    public void RequestWithArgument()
    {
        if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false )
        {
            Request( new object[]{} );
        }
        else
        {
            // エラーページというか、エラーシーンが開いているので中止
            Request_Error();
        }
    }


    /// <summary>
    /// 通信リクエスト
    /// </summary>
    protected override void DoRequest(params object[] a_args)
    {
        // 呼び出しURL
        SetAction( HttpAdrData.GetCommonUrl()+"Conquest/sallyConquest" );

        if ( m_Param != null )
        {
            // The list index is used unchecked; it must be a valid position in m_QuestList.
            AddParam( "conquestId"  , m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex].conquestid.ToString() );
        }
        else
        {
        }
    }


    /// <summary>
    /// 通信成功後に呼ばれる処理
    /// </summary>
    protected override void DoDidSuccess( LitJson.JsonData a_json )
    {
        if ( m_Param != null )
        {        
            m_Param.m_ResultData.issuccess = true;
            m_Param.m_ResultData.message   = CallBackResultData.eMessage.None;

            // A notification is scheduled only when the work data's m_NoticeFlag is set and the
            // app runs on Android or iOS; otherwise success only sets the result flags.
            if ( m_Param.m_WorkData.m_NoticeFlag == true )
            {
                if ( AppEnv.ChkAndroid() == true || AppEnv.ChkIos() == true )
                {
                    // The id is the conquestid cast to int, the same value ExpeditionNetCancel
                    // passes to cancelLocalNotification, so a later cancel of this quest removes
                    // this notification.
                    int t_notificationid = (int)m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex].conquestid;
                    string t_text = LayoutDataTool.TextFormatConvert( "TextFormat_Expedition_Notification" , m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex].title );
                    // The delay passed on is GetCalcMin() times 60, e.g. 45 becomes 2700. The
                    // entry's organize_paramlist must already be set, or this dereference fails.
                    long   t_time = m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex].organize_paramlist.GetCalcMin() * 60;

                    // 通知登録
                    UtilOs.setLocalNotification( t_notificationid , t_text , t_time );
                }
            }
            else
            {
                    
            }

        }
        else
        {
        }

        m_Param = null;
    }

    /// <summary>
    /// 通信エラー時に呼ばれる処理
    /// </summary>
    protected override void DoDidError( LitJson.JsonData a_json )
    {
        if ( m_Param != null )
        {
            m_Param.m_ResultData.result_netresultcode    = ResultCode;
            m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
        }
        else
        {
        }

        m_Param = null;
    }

    /// <summary>
    /// 通信失敗時に呼ばれる処理
    /// </summary>
    protected override void DoDidFailure()
    {
        // Failure only drops m_Param; the result object keeps the state Reset left it in.
        if ( m_Param != null )
        {
        }
        else
        {
        }

        m_Param = null;
    }
















    //============================================================



    /// <summary>
    /// 引数用のデータを構築
    /// </summary>
    private class Param
    {
        public CallBackResultData m_ResultData;
        public ExpeditionTool.ExpeditionWorkData m_WorkData;

        public int               m_Data_ListIndex = -1;

        public Param( CallBackResultData a_resultdata , ExpeditionTool.ExpeditionWorkData a_workata , int a_data_listindex )
        {
            m_ResultData = a_resultdata;
            m_WorkData   = a_workata;

            m_Data_ListIndex = a_data_listindex;

            m_ResultData.Reset();
        }
    }


}
