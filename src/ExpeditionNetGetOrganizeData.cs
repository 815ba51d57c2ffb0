/*
 * Fetches the corps, meaning the character placement, for one expedition quest and stores it on
 * that quest's entry in the work data. DoRequest posts the conquestId of the m_QuestList entry at
 * the index given to SetArgument. DoDidSuccess reads corpsList back into a new OrganizeParamList,
 * copies it onto the same entry and recalculates its success rate. On error, the server code and
 * message go into the result object, and every outcome clears m_Param.
 */
using UnityEngine;

/// <summary>
/// 遠征クエスト編成情報取得通信
/// </summary>
public class ExpeditionNetGetOrganizeData : NetBase
{
    
    // 通信用引数データ
    private Param m_Param;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExpeditionNetGetOrganizeData()
    {
        m_Param = null;
    }

    /// <summary>
    /// 引数データを登録
    /// 外部から登録が必須です。
    /// </summary>
    public void SetArgument( CallBackResultData a_resultdata , ExpeditionTool.ExpeditionWorkData a_workdata , int a_data_listindex )
    {
        // Param's constructor resets a_resultdata at once, clearing any earlier outcome before the
        // request is sent.
        m_Param = new Param( a_resultdata, a_workdata , a_data_listindex );
    }



    /// <summary>
    /// 遠征クエスト編成編集パラメータ情報取得リクエスト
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
        SetAction( HttpAdrData.GetCommonUrl()+"Conquest/getConquestCorpsList" );

        if ( m_Param != null )
        {
            // The index is not checked here, only in DoDidSuccess; an index outside m_QuestList
            // throws from the List indexer.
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


            // 対象情報を取得
            ExpeditionTool.QuestListItem t_questlistitem = null;
            // The index is read again when the response arrives, so m_QuestList must keep the same
            // order between request and response for it to refer to the same quest. An
            // out-of-range index leaves t_questlistitem null, and the parsed corps are then
            // discarded.
            if ( 0 <= m_Param.m_Data_ListIndex && m_Param.m_Data_ListIndex < m_Param.m_WorkData.m_QuestList.Count )
            {
                t_questlistitem = m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex];
            }


            // 戻り値の解析
            LitJson.JsonData t_corpsjson = LayoutDataTool.Json_GetItem( a_json , "corpsList" );
            // If the response has no corpsList, the entry's existing organize_paramlist is left
            // untouched and no success rate is recalculated.
            if ( t_corpsjson != null )
            {
                ExpeditionTool.OrganizeParamList t_paramlist = new ExpeditionTool.OrganizeParamList();
                for ( int j=0 ; j<t_corpsjson.Count ; j++ )
                {
                    LitJson.JsonData t_corpsdata = t_corpsjson[j];
                    int  t_json_position = LayoutDataTool.Json_GetIntValue(  t_corpsdata , "position" );
                    long t_json_charaid  = LayoutDataTool.Json_GetLongValue( t_corpsdata , "charaId" );
                    // A member is seated only when its position lies in [0, GetPositionMax()) and
                    // its charaId is not negative; otherwise it is skipped.
                    if ( 0 <= t_json_position && t_json_position < t_paramlist.GetPositionMax() && t_json_charaid >= 0 )
                    {
                        t_paramlist.SetCharaSaveId( t_json_charaid , t_json_position ); 
                    }
                }

                if ( t_questlistitem != null )
                {
                    // Entries with a negative conquestid keep their old organize list.
                    if ( t_questlistitem.conquestid >= 0 )
                    {
                        t_questlistitem.organize_paramlist = new ExpeditionTool.OrganizeParamList();
                        // The entry receives a fresh copy, so t_paramlist is not shared with it,
                        // and the success rate below is set on that copy.
                        t_questlistitem.organize_paramlist.Copy( t_paramlist );

                        // 成功率を再計算
                        t_questlistitem.organize_paramlist.SetSuccessRate( -1 , -1 , -1 );
                    }
                }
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
            // Only the code and message are copied; issuccess is not touched here.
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
