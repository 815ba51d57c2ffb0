/*
 * Sends a cancel request for one production slot and reports the outcome in a caller-supplied
 * result holder. The caller calls SetArgument with the result holder, the work data and a slot
 * index, then calls RequestWithArgument. DoRequest sends the slot's save id as "userCreateItemId".
 * Each of the success, error and failure overrides sets m_Param to null, so each SetArgument
 * serves a single request.
 */
using LitJson;

public class BombDoraNetCancel : NetBase
{
//-------- フィールドの定義 --------------------------------------------
	private Param								m_Param = null;

//-------- メソッドの定義 ------------------------------------------------

	/** コンストラクタ
	 * 
	 */
	public BombDoraNetCancel()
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
		SetAction(HttpAdrData.GetCommonUrl() + "ItemCreate/cancelBombDora");

		if (m_Param != null) {
			// The index is used without a range check, so it must be valid for ProductList.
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
			// A successful cancel sets only the flag and the message; the work data is left for
			// the caller to update.
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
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
			// Only the server code and message are copied on error; issuccess keeps the value
			// Reset gave it.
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
		/// Resetting here means a reused result holder carries nothing over from its previous
		/// request.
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
