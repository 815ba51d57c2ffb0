/*
 * Asks the server to start producing one catalog item and reports the outcome in a caller-supplied
 * result holder. The caller calls SetArgument with the result holder, the work data and a catalog
 * index, then calls RequestWithArgument. DoRequest sends that catalog entry's item id. Success
 * also stores the server's remaining material count. Each of the success, error and failure
 * overrides sets m_Param to null, so each SetArgument serves a single request.
 */
using LitJson;

public class BombDoraNetCreate : NetBase
{
//-------- フィールドの定義 --------------------------------------------
	private Param								m_Param = null;

//-------- メソッドの定義 ------------------------------------------------

	/** コンストラクタ
	 * 
	 */
	public BombDoraNetCreate()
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
		SetAction(HttpAdrData.GetCommonUrl() + "ItemCreate/createBombDora");

		if (m_Param != null) {
			// The index refers to CatalogList, not ProductList, and is not range-checked here.
			BombDoraTool.CatalogItem		l_catalogitem = m_Param.m_WorkData.m_CatalogList[m_Param.m_Data_ListIndex];
			AddParam("itemId", l_catalogitem.m_ItemId);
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

			// The remaining material comes back as a long and is narrowed to int for ComUser.
			ComUser.MaterialRest = (int)LayoutDataTool.Json_GetLongValue(a_json, "material");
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
			// On error only the server code and message are copied; issuccess keeps the value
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
		/// The result holder is reset at once, so its earlier contents do not survive into this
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
