/*
 * Sends the execute-trade request and writes the outcome into a result object supplied by the
 * caller. SetArgument must come before RequestWithArgument; it stores the result and work data
 * together and resets the result. The request carries the trade event id and the saved weapon ids
 * from each non-empty selection list. Success marks the result successful and copies the remaining
 * currencies from the reply into ComUser, and an error copies the result code and message. Each
 * outcome then clears the stored argument, so one SetArgument serves one request.
 */
using UnityEngine;
using LitJson;

public class TradeDialogNetExecute : NetBase
{
	private Param	m_Param = null;

	public TradeDialogNetExecute()
	{
	}

	public void	SetArgument( CallBackResultData a_resultdata, TradeDialogTool.TradeDialogWorkData a_workdata )
	{
		this.m_Param = new Param( a_resultdata, a_workdata );
	}
	
	// リクエスト発行
	public void	RequestWithArgument()
	{
		// While an error page request is pending, the error path runs instead of the network
		// request.
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false ) {
			this.Request();
		} else {
			this.Request_Error();
		}
	}

	protected override void	DoRequest( params object[] a_args )
	{
		this.SetAction( HttpAdrData.GetCommonUrl() + "Trade/excuteTrade" );
		if( this.m_Param != null ) {
			this.AddParam( "tradeEventId", this.m_Param.m_WorkData.m_DialogParam.TradeEventId.ToString() );

			// List index i is sent under the name userWeaponIdList(i+1), each id as one array
			// entry. For example, if only lists 0 and 2 hold items, userWeaponIdList1 and
			// userWeaponIdList3 are sent; empty lists send nothing.
			for( int i = 0; i < this.m_Param.m_WorkData.m_DialogParam.SelectWeaponList.Length; i++ ) {
				if( this.m_Param.m_WorkData.m_DialogParam.SelectWeaponList[i].Count > 0 ) {
					string	weaponnameinfo = "userWeaponIdList" + (i + 1).ToString();
					for( int j = 0; j < this.m_Param.m_WorkData.m_DialogParam.SelectWeaponList[i].Count; j++ ) {
						long	userweaponid = this.m_Param.m_WorkData.m_DialogParam.SelectWeaponList[i][j].weaponsaveid;
						this.AddParamAllay( weaponnameinfo, userweaponid.ToString() );
					}
				}
			}
		} else {
			// これはアウトだねー
		}
	}
	
	protected override void	DoDidSuccess( JsonData a_json )
	{
		if( this.m_Param != null ) {
			this.m_Param.m_ResultData.issuccess = true;
			this.m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			// Each reply value is read as a long and narrowed to int.
			ComUser.MoneyRest = (int)LayoutDataTool.Json_GetLongValue( a_json, "funds" );
			ComUser.MaterialRest = (int)LayoutDataTool.Json_GetLongValue( a_json, "material" );
			ComUser.MagStoneRest = (int)LayoutDataTool.Json_GetLongValue( a_json, "magicStone" );
			ComUser.BlackStoneRest = (int)LayoutDataTool.Json_GetLongValue( a_json, "blackMagicStone" );
		} else {
			// これはアウトだねー
		}
		this.m_Param = null;
	}

	protected override void	DoDidError( JsonData a_json )
	{
		if( this.m_Param != null ) {
			// issuccess is not set on this path; only the server's code and message are recorded.
			this.m_Param.m_ResultData.result_netresultcode = this.ResultCode;
			this.m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
		} else {
			// これはアウトだねー
		}
		this.m_Param = null;
	}

	protected override void	DoDidFailure()
	{
		if( this.m_Param != null ) {
		} else {
			// これはアウトだねー
		}
		// On failure nothing is written, so the result keeps the state from Reset in the Param
		// constructor.
		this.m_Param = null;
	}

	private class	Param
	{
		public CallBackResultData	m_ResultData = null;
		public TradeDialogTool.TradeDialogWorkData	m_WorkData = null;
		
		public Param( CallBackResultData a_resultdata, TradeDialogTool.TradeDialogWorkData a_workata )
		{
			this.m_ResultData = a_resultdata;
			this.m_WorkData = a_workata;
			// Resetting here clears any outcome from an earlier use before the new request starts.
			this.m_ResultData.Reset();
		}
	}
}
