/*
 * Asks the server to raise the user's production slot limit and reports the outcome in a
 * caller-supplied result holder. The caller calls SetArgument, then RequestWithArgument. The
 * request sends no parameters. On success, the new limit is written into the work data's m_SlotMax
 * and the remaining magic stones into ComUser. Each of the success, error and failure overrides
 * sets m_Param to null, so each SetArgument serves a single request.
 */
using LitJson;

public class BombDoraNetSlotMaxUp : NetBase
{
//-------- フィールドの定義 --------------------------------------------
	private Param								m_Param = null;

//-------- メソッドの定義 ------------------------------------------------

	/** コンストラクタ
	 * 
	 */
	public BombDoraNetSlotMaxUp()
	{
		m_Param = null;
	}
	/** 引数のセット
	* 
	*/
	public void SetArgument(CallBackResultData a_resultdata, BombDoraTool.BombDoraWorkData a_workdata)
	{
		m_Param = new Param(a_resultdata, a_workdata);
	}
	/** 引数使ってリクエスト.
	* 	
	* @return なし
	*/
	public void RequestWithArgument()
	{
		// While an error-page jump is pending, Request_Error runs and nothing is sent.
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false) {
			Request(new object[0]);
		} else {
			Request_Error();
		}
	}
	/** リクエスト発行する
	* 	
	*/
	protected override void DoRequest(params object [] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "ItemCreate/chargeBombDoraMax");

		if (m_Param != null) {
		} else {
		}
	}
	/** 成功したよ
	* 	
	*/
	protected override void DoDidSuccess(JsonData a_json)
	{
		if (m_Param != null) {
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

			// Only m_SlotMax changes; m_SystemSlotMax and the allocated slot list are left as they
			// were.
			m_Param.m_WorkData.m_SlotMax = LayoutDataTool.Json_GetLongValue(a_json, "userBombDoraMax");
			ComUser.MagStoneRest = (int)LayoutDataTool.Json_GetLongValue(a_json, "magicStone");
		} else {
		}

		m_Param = null;
	}
	/** 失敗したよ
    * 	
    */
	protected override void DoDidError(JsonData a_json) 
	{
		if (m_Param != null) {
			// Only the server code and message are copied on error.
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		} else {
		}

		m_Param = null;
	}
	/** 失敗したよ
    * 	
    */
	protected override void DoDidFailure(){
		if (m_Param != null) {
		} else {
		}

		m_Param = null;
	}
//-------- サブクラスの定義 ----------------------------------------------
	private class Param
	{
		public CallBackResultData			m_ResultData			= null;
		public BombDoraTool.BombDoraWorkData				m_WorkData				= null;

		public Param(CallBackResultData a_resultdata, BombDoraTool.BombDoraWorkData a_workdata)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;

			m_ResultData.Reset();
		}
	};
}
