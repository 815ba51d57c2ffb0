/*
 * Asks getFileVersion for the data version that matches this build's protocol version and stores
 * the answer. The fv value becomes ComVersion.DataVerNo, which TitleCheckVersion uses to name the
 * parameter file it downloads.
 */
using UnityEngine;

using LitJson;


public class TitleNetVerChk : NetBase
{
	private TitleMain m_TitleMain;

	/// <summary>
	/// The parent may be null only when the response never contains contentEndFlag or
	/// contentEndGuide, since both are written to it.
	/// </summary>
	public TitleNetVerChk(TitleMain title_main = null)
	{
		m_TitleMain = title_main;
	}


	protected override void DoRequest(params object[] args)
	{
		SetAction("http://api.title.example/system/getFileVersion");

		AddParam("ver", ComVersion.ProtocolVerNo);

		if (AppEnv.ChkAndroid())
		{
			AddParam("platform", "4");
		}
		else if (AppEnv.ChkIos())
		{
			AddParam("platform", "3");
		}
		else if (ComUser.WebPlayerString == null)
		{
			AddParam("platform", "1");
		}
		else if (ComUser.WebPlayerString[1] == "2")
		{
			AddParam("platform", "2");
		}
		else
		{
			AddParam("platform", "1");
		}


		m_ChkDataVerNo = false;
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		string data;

		if (NetUtil.ChkJsonArray(jdata, "fv"))
		{
			data = NetUtil.GetJsonString(jdata, "fv");
			HttpAdrData.DataVerNo = int.Parse(data);
			ComVersion.DataVerNo = int.Parse(data);
		}

		if (NetUtil.ChkJsonArray(jdata, "contentEndFlag"))
		{
			data = NetUtil.GetJsonString(jdata, "contentEndFlag");
			
			if (data == "1")
			{
				m_TitleMain.GameCloseBeforeFg = true;
			}	
			if (data == "2")
			{
				m_TitleMain.GameCloseFg = true;
			}
		}

		if (NetUtil.ChkJsonArray(jdata, "contentEndGuide"))
		{
			m_TitleMain.GameCloseMes = NetUtil.GetJsonString(jdata, "contentEndGuide");
		}

		// TitleTexNo is set to 0 on every successful reply, whatever the response contains.
		ComVersion.TitleTexNo = 0;
	}

	protected override void DoDidError(JsonData jdata)
	{
		// エラーは共通で全NetAppで処理するので何も書かなくてよい
	}

	protected override void DoDidFailure()
	{
		// フェイルは共通で全NetAppで処理するので何も書かなくてよい
	}
}
