/*
 * Sends a weapon-sale request and writes the outcome into a caller's CallBackResultData.
 * SetArgument must come first: it stores the result object, the work data and the ID list, and
 * resets the result. RequestWithArgument then sends the request, or takes the error path while an
 * error page is requested. The success, error and failure handlers fill in the result and drop the
 * arguments, so each sale needs a new SetArgument.
 */
using LitJson;

public class SelListNetSell :NetBase
{
	///
	/// コンストラクタ
	public SelListNetSell()
	{
		m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, SelListTool.SelListWorkData a_workdata, long[] a_weaponsaveid_list)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_weaponsaveid_list);
	}

	/// Request下流処理
	public void RequestWithArgument()
	{
		if ( !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
			Request();
		} else {
			Request_Error();
		}
	}

	/// Request下流処理
	protected override void DoRequest(params object[] a_args)
	{
		// ### Request用のURLを作成.
		SetAction(HttpAdrData.GetCommonUrl() + "weapon/saleWeapon");

		// パラメータ.
		if (m_Param != null)
		{
			if (m_Param.m_WeaponSaveId_List != null)
			{
				// Each non-negative ID is added under the same repeated "weaponId" key and
				// negative entries are skipped; for example {12, -1, 40} sends 12 and 40.
				for (int lp = 0; lp < m_Param.m_WeaponSaveId_List.Length; lp++)
				{
					if (m_Param.m_WeaponSaveId_List[lp] >= 0)
					{
						AddParamAllay("weaponId", m_Param.m_WeaponSaveId_List[lp].ToString());
					}
				}
			}
		}
	}

	/// 正常時のリクエスト下流処理
	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if (m_Param != null) {
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
		}
		m_Param = null;

	}

	/// エラー時のリクエスト下流処理
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if (m_Param != null) {
			// Only the server's code and message are recorded here, and issuccess is set only on
			// success.
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		m_Param = null;
	}

	/// フェイラー時のリクエスト下流処理
	protected override void DoDidFailure()
	{
		// On failure the result stays as Reset left it in Param's constructor.
		m_Param = null;
	}


	///
	/// Request下流へ渡す情報.
	private class Param
	{
		public Param(CallBackResultData a_resultdata, SelListTool.SelListWorkData a_workata, long[] a_weaponsaveid_list)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workata;
			m_WeaponSaveId_List = a_weaponsaveid_list;
			m_ResultData.Reset();
		}

		public CallBackResultData m_ResultData;
		public SelListTool.SelListWorkData m_WorkData;
		public long[] m_WeaponSaveId_List = null;
	}

	private Param m_Param = null;
}
