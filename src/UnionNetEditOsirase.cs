/// <summary>
/// Posts an edited union message for the work data's union and, on success, copies the text into
/// the work data. The arguments serve a single request. Error code -20920 sets the kicked flag,
/// flags info for refetch and sets MyUnionId to -2.
/// </summary>
public class UnionNetEditOsirase : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;

		public UnionTool.UnionWorkData m_WorkData;
		
		public string m_OsiraseText;
		
		public Param(
			CallBackResultData a_resultdata,
			UnionTool.UnionWorkData a_workdata,
			string a_osirasetext
		)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_OsiraseText = a_osirasetext;

			m_ResultData.Reset();
		}
	}

	private Param m_Param;
	
	//====================
	
	public UnionNetEditOsirase()
	{
		m_Param = null;
	}
	
	public void SetArgument(
		CallBackResultData a_resultdata,
		UnionTool.UnionWorkData a_workdata,
		string a_osirase_text
	)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_osirase_text);
	}
	
	public void RequestWithArgument()
	{
		if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}
	
	protected override void DoRequest(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "union/editUnionMessage");
		
		if (m_Param != null)
		{
			AddParam("unionId", m_Param.m_WorkData.m_UnionId.ToString());
			
			// Null and empty text are both sent as a single full-width space, so unionMessage is
			// never empty.
			if (m_Param.m_OsiraseText == null)
			{
				AddParam("unionMessage", "　");
			}
			else
			if (m_Param.m_OsiraseText.Length < 1)
			{
				AddParam("unionMessage", "　");
			}
			else
			{
				AddParam("unionMessage", m_Param.m_OsiraseText);
			}
		}
	}
	
	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			//データ抽出----
			m_Param.m_ResultData.issuccess = true;
			
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			//----
			
			m_Param.m_WorkData.m_OsiraseText = m_Param.m_OsiraseText;
			
		}
		
		m_Param = null;
	}
	
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
			
			if ( ResultCode == -20920 )
			{
				m_Param.m_WorkData.m_Need_Info = true;
				UnionTool.s_IsKicked = true;
				ComUser.MyUnionId = -2;
			}
		}
		
		m_Param = null;
	}
	
	protected override void DoDidFailure()
	{
		m_Param = null;
	}
};
