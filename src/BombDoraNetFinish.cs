/*
 * Asks the server to complete one production slot at once and reports the outcome in a
 * caller-supplied result holder. The caller calls SetArgument with the result holder, the work
 * data and a slot index, then calls RequestWithArgument. DoRequest sends the slot's save id. On
 * success, the remaining magic-stone count is stored and the slot's completion time is set to the
 * current server clock. Each of the success, error and failure overrides sets m_Param to null, so
 * each SetArgument serves a single request.
 */
using LitJson;

public class BombDoraNetFinish : NetBase
{
//-------- フィールドの定義 --------------------------------------------
	private Param								m_Param = null;

//-------- メソッドの定義 ------------------------------------------------

	/** コンストラクタ
	 * 
	 */
	public BombDoraNetFinish()
	{
		m_Param = null;
	}
	/** 引数のセット
	* 
	*/
	public void SetArgument(CallBackResultData a_resultdata, BombDoraTool.BombDoraWorkData a_workdata, int a_data_listindex)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_data_listindex);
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
		SetAction(HttpAdrData.GetCommonUrl() + "ItemCreate/finishBombDora");

		if (m_Param != null) {
			// The index must be valid for ProductList; it is not checked here.
			BombDoraTool.ProductItem		l_productitem = m_Param.m_WorkData.m_ProductList[m_Param.m_Data_ListIndex];
			AddParam("userCreateItemId", l_productitem.m_SaveId);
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

			// The magic-stone balance is narrowed from long to int.
			ComUser.MagStoneRest = (int)LayoutDataTool.Json_GetLongValue(a_json, "magicStone");

			// The slot's completion time becomes the server clock now, so later checks against
			// that clock see the slot as already due.
			m_Param.m_WorkData.m_ProductList[m_Param.m_Data_ListIndex].m_FixTime = ComUpdate.Instance.GetServerClockLong();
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
		public int							m_Data_ListIndex		= -1;

		/// <summary>
		/// The result holder is reset when the argument is built.
		/// </summary>
		public Param(CallBackResultData a_resultdata, BombDoraTool.BombDoraWorkData a_workdata, int a_data_listindex)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;

			m_ResultData.Reset();
		}
	};
}
