/*
 * Cancels one expedition quest on the server. SetArgument stores the result object, the shared
 * work data and a list index. RequestWithArgument starts the call unless an error scene is already
 * requested, and DoRequest then posts the conquestId of the m_QuestList entry at that index. On
 * success the result is marked successful and, on Android or iOS, the local notification whose id
 * is that conquestid is cancelled; on error the server code and message are copied into the
 * result. Every outcome handler drops m_Param, so SetArgument must run again before the next
 * request.
 */
using UnityEngine;

/// <summary>
/// 遠征クエスト キャンセル通信
/// </summary>
public class ExpeditionNetCancel : NetBase
{

    // 通信用引数データ
    private Param m_Param;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExpeditionNetCancel()
    {
        m_Param = null;
    }

    /// <summary>
    /// 引数データを登録
    /// 外部から登録が必須です。
    /// </summary>
    public void SetArgument( CallBackResultData a_resultdata , ExpeditionTool.ExpeditionWorkData a_workdata , int a_data_listindex )
    {
        // Param's constructor resets a_resultdata at once, so any earlier outcome stored in that
        // object is cleared here, before the request is even sent.
        m_Param = new Param( a_resultdata, a_workdata , a_data_listindex );
    }



    /// <summary>
    /// 遠征クエスト キャンセルリクエスト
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
        SetAction( HttpAdrData.GetCommonUrl()+"Conquest/cancelConquest" );

        if ( m_Param != null )
        {
            // The index is not range-checked here; it must point into m_QuestList or the List
            // indexer throws. Without a prior SetArgument, no conquestId is added at all.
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

            if ( AppEnv.ChkAndroid() == true || AppEnv.ChkIos() == true )
            {
                // The long id is cast to int the same way ExpeditionNetExecute casts it when
                // registering the notification, so both must keep the same cast for the ids to
                // match.
                int t_notificationid = (int)m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex].conquestid;

                // ローカル通知登録のキャンセル
                UtilOs.cancelLocalNotification( t_notificationid );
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
        // Only the code and message are copied; issuccess is not touched here.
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

        /// <summary>
        /// -1 is only the field default; the constructor always overwrites it with the caller's
        /// index.
        /// </summary>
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
