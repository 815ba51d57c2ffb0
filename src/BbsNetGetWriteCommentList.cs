/*
 * Fetches the reply list of one bulletin-board thread and rebuilds that thread's entry in the
 * shared BbsWorkData from the response. SetArgument stores the result holder, work data and thread
 * index in a Param. RequestWithArgument starts the exchange, and DoRequest builds the call with
 * the thread's id. The success, error or failure override then consumes the outcome. Each of those
 * overrides clears m_Param at its end, so SetArgument must be called again before every request.
 * On success the reply list is replaced, sorted newest first and numbered, and the thread's flags,
 * reply count and last update time are derived from it.
 */
using UnityEngine;
using LitJson;

//----------------------------------------------------------------------------//
//  BbsNetGetWriteCommentList
//  おはなし
//  リプライ一覧
//
//  threadIdの　返信一覧を取得
//----------------------------------------------------------------------------//
public class BbsNetGetWriteCommentList : NetBase
{
  //----------------------------------------------------------------------------//
  //  データ
  //----------------------------------------------------------------------------//
  class Param
  {
    public CallBackResultData m_ResultData = null;
    public BbsTool.BbsWorkData m_WorkData = null;
    /// <summary>
    /// Index into m_BbsThreadDataList of the thread being read. It stays -1 until set, and every
    /// later lookup uses it directly, so it must be a valid index for the whole request.
    /// </summary>
    public int m_Data_ListIndex = -1;
    
    public Param( CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workata, int a_data_listindex )
    {
      m_ResultData = a_resultdata;
      m_WorkData = a_workata;
      m_Data_ListIndex = a_data_listindex;
      // Reset runs as soon as the arguments are set, so the caller's result holder loses any
      // earlier outcome before the request starts. A null a_resultdata throws here.
      m_ResultData.Reset();
    }
  }


  //----------------------------------------------------------------------------//
  //  メンバ
  //----------------------------------------------------------------------------//
  Param m_Param = null;


  //----------------------------------------------------------------------------//
  //  関数
  //----------------------------------------------------------------------------//
  //	コンストラクタ(クラスの生成)
  public BbsNetGetWriteCommentList()
  {
    // With no Param, DoRequest sets only the URL and adds no threadId.
    m_Param = null;
  }

  //----------------------------------------------------------------------------//
  //	引数設定
  //----------------------------------------------------------------------------//
  public void SetArgument( CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex )
  {
    //一個ずつ場合
    m_Param = new Param( a_resultdata, a_workdata, a_data_listindex );
  }

  //----------------------------------------------------------------------------//
  //	通信開始
  //----------------------------------------------------------------------------//
  public void RequestWithArgument()
  {
    // While ComDisp2DJumpSceneRequest reports a pending error page, the request goes through
    // Request_Error instead of Request.
    if( !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
    {
      Request();
    }
    else
    {
      Request_Error();
    }
  }
  
  //----------------------------------------------------------------------------//
  //	リクエスト
  //----------------------------------------------------------------------------//
  protected override void DoRequest(params object[] a_args)
  {
    // The endpoint is appended to the common base URL, and threadId is the only parameter sent.
    SetAction( HttpAdrData.GetCommonUrl() + "unionBoard/getBoardCommentList" );

    if( m_Param != null )
    {
      //リプライ一覧を取得したい相手のthreadID
      AddParam( "threadId", m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsThreadId.ToString() );
    }
    else
    {
    }
  }

  //----------------------------------------------------------------------------//
  //	リクエスト成功時
  //----------------------------------------------------------------------------//
  protected override void DoDidSuccess( JsonData a_json )
  {
    // Success is recorded first; everything after it only rewrites the thread entry at
    // m_Data_ListIndex.
    if( m_Param != null )
    {
      m_Param.m_ResultData.issuccess = true;
      m_Param.m_ResultData.message = CallBackResultData.eMessage.None;


      //------------------------------//
      {
        // Old replies are dropped before parsing, so a response without commentList leaves the
        // thread with zero replies rather than stale ones.
        m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList.Clear();

        JsonData td_commentlist = LayoutDataTool.Json_GetItem( a_json, "commentList" );
        if( td_commentlist != null )
        {
          for( int i = 0; i < td_commentlist.Count; ++i )
          {
            JsonData td_item = td_commentlist[ i ];

            BbsTool.BbsWriteCommentDataListItem td_wcdli = new BbsTool.BbsWriteCommentDataListItem();
            string td_comment = LayoutDataTool.Json_GetStringValue( td_item, "comment" );
            // Reply text goes through ConvertSpecialChars with true, while the thread name below
            // uses false.
            td_comment = ConvertSpecialChars( td_comment, true );
            td_wcdli.m_ThreadId = LayoutDataTool.Json_GetLongValue( td_item, "threadId" );              //特別要らないけど、一緒
            td_wcdli.m_ThreadSeq = LayoutDataTool.Json_GetLongValue( td_item, "threadSeq" );            //(要る？覚えておくと良いかな。インクリメントが飛んでる場合は削除があった)
            td_wcdli.m_WriteComment = td_comment;                                 //返信一覧のコメント
            td_wcdli.m_WriteName = LayoutDataTool.Json_GetStringValue( td_item, "writerName" );        //返信してきた人の名前
            td_wcdli.m_WriteCommentTime = LayoutDataTool.Json_GetDateValue( td_item, "createDt" );     //返信登録時間
            // This is a placeholder; the final position is written only after the list is sorted.
            td_wcdli.m_ResIndex = -1;                                             //valueが入ってこないので、わざわざ入れる。

            // Only the value 1 allows deletion; a missing or any other value leaves m_CanDelete
            // false.
            if( LayoutDataTool.Json_GetIntValue( td_item, "canDelete" ) == 1 )//表示しているコメントが削除できるなら
            {
              td_wcdli.m_CanDelete = true;
            }
            else
            {
              td_wcdli.m_CanDelete = false;
            }

            //--------------------------------------------//
            //  新着フラグ計算
            long td_LimitFlag2 = 99999999;
            long td_serverclock = ComUpdate.Instance.GetServerClockLong();
            long td_dt_writetime = td_wcdli.m_WriteCommentTime;
            // td_LimitFlag2 keeps 99999999 unless both the server clock and the reply time are
            // positive. Because 99999999 is above the 1000000 limit, a reply with no valid time is
            // never marked new. With valid times, the difference returned by
            // UtilClock.GetDateTimeDiv decides, and 1000000 or less sets m_NewFlag.
            if( 0 < td_serverclock && 0 < td_dt_writetime )
            {
              td_LimitFlag2 = UtilClock.GetDateTimeDiv( td_serverclock, td_dt_writetime, false );
            }
            if( td_LimitFlag2 <= 1000000 )
            {
              td_wcdli.m_NewFlag = true;
            }
            else
            {
              td_wcdli.m_NewFlag = false;
            }

            m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList.Add( td_wcdli );
          }
        }

        // The thread-level fields below are updated even when commentList was absent.
        string td_threadname = LayoutDataTool.Json_GetStringValue( a_json, "threadName" );//元記事のスレッド名　(threadId)
        td_threadname = ConvertSpecialChars( td_threadname, false );
        m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsThreadName = td_threadname;

        if( LayoutDataTool.Json_GetIntValue( a_json, "threadCanDelete" ) == 1 )//表示しているスレッドが削除できるなら
        {
          m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_CanDelete = true;
        }
        else
        {
          m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_CanDelete = false;
        }

        // Writing closes once the reply count reaches ParamCommon.MaxUnionBoardCommentCount. For
        // example, with a limit of 100, 100 replies set m_CanWrite false and 99 keep it true.
        if( m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList.Count >= ParamCommon.MaxUnionBoardCommentCount )
        {
          m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_CanWrite = false;
        }
        else
        {
          m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_CanWrite = true;
        }


        //ソート
        int t_inverse = 1;
        // The comparison sorts newest first: it returns positive when the second item is later,
        // which puts the earlier item behind it. Equal times fall back to threadSeq, with the
        // higher sequence first. Setting t_inverse to -1 would flip both orders to oldest first.
        m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList.Sort (
          ( BbsTool.BbsWriteCommentDataListItem a_item_test, BbsTool.BbsWriteCommentDataListItem a_item_target ) =>
          {
				    if( a_item_target.m_WriteCommentTime != a_item_test.m_WriteCommentTime )
            {
					    if( a_item_target.m_WriteCommentTime > a_item_test.m_WriteCommentTime )
              {
  					    return 1 * t_inverse;
					    }
					    if( a_item_target.m_WriteCommentTime < a_item_test.m_WriteCommentTime )
              {
  					    return -1 * t_inverse;
					    }
				    }

				    return t_inverse * ( int )( a_item_target.m_ThreadSeq - a_item_test.m_ThreadSeq );
          }
        );
      }

      //resindex 入れる
      for( int i = 0; i < m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList.Count; ++i )
      {
        // m_ResIndex becomes the position in the newest-first order, so 0 is the latest reply.
        m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList[ i ].m_ResIndex = i;
      }

      m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_WriteComment_Num = m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList.Count;
      if( m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList.Count > 0 )
      {
        // After the sort, element 0 is the newest reply, so m_LastUpdateTime takes the latest
        // reply time. With no replies, the previous value is kept.
        m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_LastUpdateTime =  m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsWriteCommentDataList[ 0 ].m_WriteCommentTime;
      }
      
    }
    else
    {
    }

    // Dropping m_Param releases this request's link to the caller's result holder and work data,
    // and later callbacks with no Param change nothing.
    m_Param = null;
  }

  protected override void DoDidError(JsonData a_json)
  {
    if( m_Param != null )
    {
      // Only the code and message are stored; issuccess keeps the value Reset gave it.
      m_Param.m_ResultData.result_netresultcode = this.ResultCode;
      m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
      // This result code is the only case that changes state outside the result holder. It flags
      // the work data for a network refresh, sets UnionTool.s_IsKicked and sets ComUser.MyUnionId
      // to -2.
      if( this.ResultCode == -20920 )
      {
        //掲示板一覧取得する。
        m_Param.m_WorkData.m_NeedNet = true;
        UnionTool.s_IsKicked = true;
        ComUser.MyUnionId = -2;//脱退しているので、加入しているはuninなし
      }
    }
    else
    {
    }

    m_Param = null;
  }

  //----------------------------------------------------------------------------//
  //	リクエスト失敗時
  //	ネットの障害等
  //----------------------------------------------------------------------------//
  protected override void DoDidFailure()
  {
    // A network failure records nothing, so the holder stays as Reset left it and only the Param
    // is dropped.
    if( m_Param != null )
    {
    }
    
    m_Param = null;
  }
}
