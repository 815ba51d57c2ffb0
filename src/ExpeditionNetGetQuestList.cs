/*
 * Fetches the list of available expedition quests and merges it into the caller's work data.
 * SetArgument stores the result object and the work data, and DoRequest posts no parameters. On
 * success, the maxUnderListCount value is stored on ComUser.GetExpeditionData(). Each quest in
 * conquestList is parsed into a fresh QuestListItem with its recommendations and rewards. Matching
 * m_QuestList entries are updated by conquestid, new ones are appended, and the list is then
 * sorted. Unlike the under-way list call, no start or end times or corps are parsed, and no
 * character data is cleared.
 */
using UnityEngine;

/// <summary>
/// 遠征クエスト情報リスト情報取得通信
/// </summary>
public class ExpeditionNetGetQuestList : NetBase
{
    
    // 通信用引数データ
    private Param m_Param;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExpeditionNetGetQuestList()
    {
        m_Param = null;
    }

    /// <summary>
    /// 引数データを登録
    /// 外部から登録が必須です。
    /// </summary>
    public void SetArgument( CallBackResultData a_resultdata , ExpeditionTool.ExpeditionWorkData a_workdata )
    {
        // Param's constructor resets a_resultdata immediately, so it must not be null.
        m_Param = new Param( a_resultdata, a_workdata );
    }



    /// <summary>
    /// 遠征クエスト情報リスト情報取得リクエスト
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
        SetAction( HttpAdrData.GetCommonUrl()+"Conquest/getConquestList" );

        // This endpoint takes no arguments, so nothing is added even when m_Param is set.
        if ( m_Param != null )
        {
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

            // A missing maxUnderListCount falls back to 1, so m_MaxExecuteCount is always written
            // on success.
            if ( LayoutDataTool.Json_IsExistItem( a_json , "maxUnderListCount" ) == true ){
                 ComUser.GetExpeditionData().m_MaxExecuteCount          = LayoutDataTool.Json_GetIntValue( a_json , "maxUnderListCount" );
            }
            else{
                 ComUser.GetExpeditionData().m_MaxExecuteCount          = 1;
            }


            // 戻り値の解析
            LitJson.JsonData t_questlist = LayoutDataTool.Json_GetItem( a_json, "conquestList" );
            // Without conquestList nothing is merged, but the sort below still runs over the
            // existing entries.
            if ( t_questlist != null )
            {
                for( int i=0 ; i<t_questlist.Count ; i++ )
                {
                    LitJson.JsonData t_questdata = t_questlist[i];

                    // 一時データ
                    ExpeditionTool.QuestListItem t_item = new ExpeditionTool.QuestListItem();

                                                              t_item.conquestid     = LayoutDataTool.Json_GetLongValue(   t_questdata , "conquestId" );
                                                              t_item.title          = LayoutDataTool.Json_GetStringValue( t_questdata , "conquestName" );
                                                              t_item.infotext       = LayoutDataTool.Json_GetStringValue( t_questdata , "conquestDesc" );
                                                              t_item.usemin         = LayoutDataTool.Json_GetLongValue(   t_questdata , "requiredTime" );
                                                              t_item.rank           = LayoutDataTool.Json_GetIntValue(    t_questdata , "difficultyLevel" );
                                                              t_item.bgid           = LayoutDataTool.Json_GetLongValue(   t_questdata , "imageId" );
                    // placeId is read only when present; otherwise place keeps the value a new
                    // QuestListItem starts with.
                    if ( LayoutDataTool.Json_IsExistItem( t_questdata , "placeId" ) == true ){
                         t_item.place          = LayoutDataTool.Json_GetIntValue(    t_questdata , "placeId" );
                    }

                                                              t_item.recommend      = new ExpeditionTool.RecommandParam();
                    LitJson.JsonData t_json_recommand = LayoutDataTool.Json_GetItem( t_questdata , "recommendList" );
                    if ( t_json_recommand != null ){
                        for ( int j=0 ; j<t_json_recommand.Count ; j++ ){
                            // さらにタイプと値を指定する
                            long t_type = LayoutDataTool.Json_GetLongValue(    t_json_recommand[j] , "type" );
                            long t_value = LayoutDataTool.Json_GetLongValue(    t_json_recommand[j] , "value" );

                            // Type 1 keeps only the values 0, 1, 2, 3 and 5; values 4, 6 and any
                            // others add nothing. Types 2 to 8 copy their value unchanged, and
                            // unknown types are dropped. Example: {type:1,value:6} adds nothing,
                            // while {type:2,value:30} adds (2,30).
                            switch( t_type ){
                            case 1:{
                                switch( t_value ){
                                case 0:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 1 , 0 ) );
                                 } break;
                                case 1:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 1 , 1 ) );
                                    } break;
                                case 2:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 1 , 2 ) );
                                    } break;
                                case 3:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 1 , 3 ) );
                                    } break;
                                    //サーバー変更対応
                                                                case 4:{
                                                                 } break;
                                                                case 5:{
                                                                    //オラログレイシア翡翠対応
                                                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 1 , 5 ) );
                                                                 } break;
                                                                case 6:{
                                                                 } break;
                                    }
                                } break;
                            case 2:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 2 , t_value ) );
                                } break;
                            case 3:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 3 , t_value ) );
                                } break;
                            case 4:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 4 , t_value ) );
                                } break;
                            case 5:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 5 , t_value ) );
                                } break;
                            case 6:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 6 , t_value ) );
                                } break;
                            case 7:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 7 , t_value ) );
                                } break;
                            case 8:{
                                    t_item.recommend.recommend_list.Add( new ExpeditionTool.RecommendListItem( 8 , t_value ) );
                                } break;
                            }
                        }
                    }
                    
                    // reward_list is always a new list, so a quest without rewardList gets an
                    // empty list, not null.
                    t_item.reward_list = new System.Collections.Generic.List<LayoutParam_Reward>();

                    LitJson.JsonData t_rewardlist = LayoutDataTool.Json_GetItem( t_questdata , "rewardList" );
                    if ( t_rewardlist != null )
                    {
                        for( int j=0 ; j<t_rewardlist.Count ; j++ )
                        {
                            LayoutParam_Reward t_param = new LayoutParam_Reward();
                            // Each reward reads its kind, value and count from the named keys; the
                            // weapon part is given only null key names.
                            t_param.Json_SetParam_Base(   t_rewardlist[j] , "rewardKind"   , "rewardValue" , "rewardCount" );
                            t_param.Json_SetParam_Weapon( t_rewardlist[j] , null , null , null , null , null , null );

                            t_item.reward_list.Add( t_param );
                        }
                    }





                    // 管理リスト情報を更新
                    ExpeditionTool.QuestListItem t_item_setting = m_Param.m_WorkData.m_QuestList.Find( (ExpeditionTool.QuestListItem a_item)=> {
                        // Matching is by conquestid only. If an id repeats in the response, the
                        // first occurrence is appended and later ones are copied over it.
                        if ( a_item.conquestid == t_item.conquestid )
                        {
                            return true;
                        }
                        return false;
                    } );

                    if ( t_item_setting != null )
                    {
                        // The existing entry is updated in place through Copy, so holders of that
                        // object see the new values.
                        t_item_setting.Copy( t_item );
                    }
                    else
                    {
                        // A newly appended item carries no corps data from this call; its
                        // organize_paramlist stays at the QuestListItem default until another call
                        // sets it.
                        m_Param.m_WorkData.m_QuestList.Add( t_item );
                    }
                }
            }

            // 並び替え
            m_Param.m_WorkData.m_QuestList.Sort( (ExpeditionTool.QuestListItem a_item_test , ExpeditionTool.QuestListItem a_item_target)=> {
                // Ascending by conquestid, e.g. 3 before 8 because 3-8 gives -5. The long
                // difference is cast to int, so the order is consistent only while ids differ by
                // less than the int range.
                return (int)(a_item_test.conquestid-a_item_target.conquestid);
            } );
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
            // Only the code and message are copied; issuccess and m_MaxExecuteCount are not
            // touched.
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
        // Failure only drops m_Param; the work data and m_MaxExecuteCount keep their previous
        // values.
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

        public Param( CallBackResultData a_resultdata , ExpeditionTool.ExpeditionWorkData a_workata )
        {
            m_ResultData = a_resultdata;
            m_WorkData = a_workata;

            m_ResultData.Reset();
        }
    }


}
