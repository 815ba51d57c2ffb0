/*
 * Posts one reply comment to a bulletin-board thread. SetArgument stores the result holder, work
 * data, thread index and text, and RequestWithArgument starts the exchange. DoRequest sends
 * threadId and comment, and the success, error or failure override records the outcome and clears
 * m_Param, so each post needs a fresh SetArgument. Unlike the reply-list fetch, success touches
 * only the result holder and leaves the thread's reply list as it was.
 */
using UnityEngine;
using LitJson;

//----------------------------------------------------------------------------//
//  BbsNetSendWriteComment
//  おはなし
//  リプライ送信
//
//  threadIdの　返信送信
//----------------------------------------------------------------------------//
public class BbsNetSendWriteComment : NetBase
{
  //----------------------------------------------------------------------------//
  //  データ
  //----------------------------------------------------------------------------//
  class Param
  {
    public CallBackResultData m_ResultData = null;
    public BbsTool.BbsWorkData m_WorkData = null;
    public int m_Data_ListIndex = -1;
    /// <summary>
    /// The text is sent as given in the comment parameter, with no ConvertSpecialChars step here,
    /// unlike the received text in the list fetch.
    /// </summary>
    public string m_WriteComment = "";

    public Param( CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex, string a_writecomment )
    {
      m_ResultData = a_resultdata;
      m_WorkData = a_workdata;
      m_Data_ListIndex = a_data_listindex;
      m_WriteComment = a_writecomment;
      // Reset clears the caller's result holder as soon as arguments are set, and a null
      // a_resultdata throws.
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
  public BbsNetSendWriteComment()
  {
    m_Param = null;
  }

  //----------------------------------------------------------------------------//
  //	引数設定
  //----------------------------------------------------------------------------//
  public void SetArgument( CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex, string a_writecomment )
  {
    m_Param = new Param( a_resultdata, a_workdata, a_data_listindex, a_writecomment );
  }

  //----------------------------------------------------------------------------//
  //	通信開始
  //----------------------------------------------------------------------------//
  public void RequestWithArgument()
  {
    // This is the same guard as in the list fetch: a pending error page switches the call to
    // Request_Error.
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
    SetAction( HttpAdrData.GetCommonUrl() + "unionBoard/registBoardComment" );

    // Without a Param, only the URL is set and neither threadId nor comment is added.
    if( m_Param != null )
    {
      //返信を送信する相手のthreadID
      AddParam( "threadId", m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[ m_Param.m_Data_ListIndex ].m_BbsThreadId.ToString() );
      //コメント
      AddParam( "comment", m_Param.m_WriteComment );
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
    if( m_Param != null )
    {
      // The response body is never read; success only marks the holder.
      m_Param.m_ResultData.issuccess = true;
      m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
    }
    else
    {
    }

    m_Param = null;
  }

  protected override void DoDidError(JsonData a_json)
  {
    if( m_Param != null )
    {
      m_Param.m_ResultData.result_netresultcode = this.ResultCode;
      m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
      // This code gets the same handling as in the list fetch: the work data is flagged for a
      // network refresh, the kicked flag is set and the union id becomes -2.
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
    // A failure leaves the holder as Reset left it.
    if( m_Param != null )
    {
    }
    
    m_Param = null;
  }
}
