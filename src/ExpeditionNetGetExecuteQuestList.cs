/*
 * Fetches the quests currently under way and rebuilds two shared views of them: the quest entries
 * in the caller's work data and the per-character assignment list in ComUser.GetExpeditionData().
 * SetArgument stores the result object and the work data, and DoRequest posts no parameters. On
 * success the character list is cleared first. Each returned quest is then parsed into a fresh
 * QuestListItem, its corps members are registered against it, and it is merged into m_QuestList by
 * conquestid before the whole list is sorted. Entries already in m_QuestList that the response
 * omits are left in place.
 */
using UnityEngine;

/// <summary>
/// 遠征中クエスト情報リスト情報取得通信
/// </summary>
public class ExpeditionNetGetExecuteQuestList : NetBase
{
    
    // 通信用引数データ
    private Param m_Param;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExpeditionNetGetExecuteQuestList()
    {
        m_Param = null;
    }

    /// <summary>
    /// 引数データを登録
    /// 外部から登録が必須です。
    /// </summary>
    public void SetArgument( CallBackResultData a_resultdata , ExpeditionTool.ExpeditionWorkData a_workdata )
    {
        // Param's constructor resets a_resultdata right away, so a_resultdata must not be null.
        m_Param = new Param( a_resultdata, a_workdata );
    }



    /// <summary>
    /// 遠征中クエスト情報リスト情報取得リクエスト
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
        SetAction( HttpAdrData.GetCommonUrl()+"Conquest/getConquestUnderList" );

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


            // 一旦管理データを初期化
            ComUser.GetExpeditionData().ClearList();


            // 戻り値の解析
            LitJson.JsonData t_questlist = LayoutDataTool.Json_GetItem( a_json, "conquestUnderList" );
            // When conquestUnderList is absent the loop is skipped, but ClearList above has
            // already run. Every character is then left unassigned, and only the sort below
            // touches m_QuestList.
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
                            // others add nothing. Types 2 to 8 pass their value through unchanged,
                            // and any other type is dropped. Example: {type:1,value:4} adds
                            // nothing, while {type:3,value:12} adds (3,12).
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
                    
                                                              // Start and end times are read for every quest. The
                                                              // end time is also passed to AddToList for each
                                                              // member of the corps below.
                                                              t_item.execute_starttime = LayoutDataTool.Json_GetDateValue(   t_questdata , "conquestStartDt" );
                                                              t_item.execute_endtime   = LayoutDataTool.Json_GetDateValue(   t_questdata , "conquestEndDt" );

                    // Without corpsList, no character is registered for this quest and
                    // organize_paramlist keeps the QuestListItem default.
                    LitJson.JsonData t_corpsjson = LayoutDataTool.Json_GetItem( t_questdata , "corpsList" );
                    if ( t_corpsjson != null )
                    {
                        ExpeditionTool.OrganizeParamList t_paramlist = new ExpeditionTool.OrganizeParamList();
                        for ( int j=0 ; j<t_corpsjson.Count ; j++ )
                        {
                            LitJson.JsonData t_corpsdata = t_corpsjson[j];
                            int  t_json_position = LayoutDataTool.Json_GetIntValue(  t_corpsdata , "position" );
                            long t_json_charaid  = LayoutDataTool.Json_GetLongValue( t_corpsdata , "charaId" );
                            // A member is seated only if its position is inside [0,
                            // GetPositionMax()) and its charaId is not negative. For example, a
                            // position equal to GetPositionMax() is skipped.
                            if ( 0 <= t_json_position && t_json_position < t_paramlist.GetPositionMax() && t_json_charaid >= 0 )
                            {
                                t_paramlist.SetCharaSaveId( t_json_charaid , t_json_position ); 
                            }


                                                        // キャラ管理データへ所属している遠征クエストIDを登録
                            if ( t_json_charaid >= 0 )
                            {            
                                // Registration checks only charaId >= 0, not the position, so a
                                // member with an out-of-range position is still recorded. The j
                                // passed here is the member's order in corpsList, not its
                                // position.
                                ComUser.GetExpeditionData().AddToList( t_json_charaid , t_item.conquestid , j , t_item.execute_endtime );
                            }
                        }

                        // t_item was created above and is never null here. Quests with a negative
                        // conquestid get no organize list.
                        if ( t_item != null )
                        {
                            if ( t_item.conquestid >= 0 )
                            {
                                // A new OrganizeParamList filled by Copy is stored, rather than
                                // t_paramlist itself.
                                t_item.organize_paramlist = new ExpeditionTool.OrganizeParamList();
                                t_item.organize_paramlist.Copy( t_paramlist );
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
                        // Matching is by conquestid only. If the response repeats an id, the first
                        // occurrence is appended and later ones are copied over it.
                        if ( a_item.conquestid == t_item.conquestid )
                        {
                            return true;
                        }
                        return false;
                    } );

                    if ( t_item_setting != null )
                    {
                        // An existing entry is updated in place through Copy, so code holding a
                        // reference to that object sees the new values.
                        t_item_setting.Copy( t_item );
                    }
                    else
                    {
                        // New quests are appended at the end; the sort below puts them in order.
                        m_Param.m_WorkData.m_QuestList.Add( t_item );
                    }
                }
            }


            // 並び替え
            m_Param.m_WorkData.m_QuestList.Sort( (ExpeditionTool.QuestListItem a_item_test , ExpeditionTool.QuestListItem a_item_target)=> {
                // Sorts ascending by conquestid; for ids 7 and 12, 7-12 gives -5, so 7 comes
                // first. The long difference is cast to int, so the order stays consistent only
                // while ids differ by less than the int range.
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
            // Only the code and message are copied; issuccess is not touched, and the character
            // list is not cleared on error.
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
        // Failure only drops m_Param. Neither the character list nor m_QuestList is changed.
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

            // Reset runs here at registration, not when the response arrives.
            m_ResultData.Reset();
        }
    }


}
