/*
 * Downloads the system parameter list for the current data version and stores it in
 * ComVersion.VersionList, one step per ContMain call. ContMain applies a requested step only at
 * the start of the next call, so INIT_START just requests LOAD_VERSION_DATA. That step then polls
 * the same download on every call until it succeeds. A failed or rejected download is dropped and
 * retried on the following call, and FINISH makes ContMain return true.
 */
using UnityEngine;
using System.IO;


public class TitleCheckVersion
{
	public enum eMainStep
	{
		INIT_START = 0,
		LOAD_VERSION_DATA,
		FINISH,
		NUM,
	}

	private UnityTool.WWWEx m_Www;
	private WWWForm m_WwwForm;
	private eMainStep m_MainStep = eMainStep.INIT_START;
	private eMainStep m_MainStepReq = eMainStep.INIT_START;
	private int m_CntMainStep = -1;

	public TitleCheckVersion()
	{
		m_WwwForm = new WWWForm();
		m_WwwForm.AddField("", 0);
	}

	private void InitStart()
	{
		m_MainStepReq = m_MainStep + 1;
	}

	public void InitRestart()
	{
		m_MainStep = eMainStep.INIT_START;
		m_MainStepReq = eMainStep.INIT_START;
	}

	private void ContLoadVersionData()
	{
		string url;
		// The file name is built from ComVersion.DataVerNo, so that value has to be set before
		// this step first runs.
		string bundle_name = "SystemParam/system_param_" + ComVersion.DataVerNo.ToString() + ".bytes";
		string log_text;

		int i;
		int j;
		int num;

		url = "http://dl.title.example/asset/";

		url += bundle_name;


		if (m_Www == null)
		{
			m_Www = new UnityTool.WWWEx(url, m_WwwForm.data);
		}

		if (m_Www.IsDone() == false)
		{
			return;
		}

		if (m_Www.Error() != null)
		{
			m_Www.Dispose();
			m_Www = null;
			return;
		}
		else
		{
			string text = m_Www.Text();
			StringReader sr = new StringReader(text);
			
			//バージョン情報の読み込み
			sr.ReadLine();

			// ファイルの数の数値を取得
			num = int.Parse(sr.ReadLine());

			// 受信したデータに収まらないファイル数は受け付けない
			if (num < 0 || (long)num * (int)ComVersion.eVerListItem.NUM > (long)text.Length + 1)
			{
				// Each file needs eVerListItem.NUM lines, and a text of length L holds at most L +
				// 1 lines; the long casts keep the product from overflowing. With 4 items per
				// file, a 99-character text accepts at most 25 files.
				m_Www.Dispose();
				m_Www = null;
				return;
			}

            // バージョン情報の保存
            ComVersion.VersionList = new string[num, (int)ComVersion.eVerListItem.NUM];

			// ファイルの数の分繰り返し
			for (i = 0; i < num; i++)
			{
				for( j = 0; j < (int)ComVersion.eVerListItem.NUM; j++ )
				{
					ComVersion.SetVersionList(i, j, sr.ReadLine());
				}
			}

			m_Www.Dispose();
			m_Www = null;
		}

		log_text = "S" + ComVersion.DataVerNo.ToString() + "  D" + ComVersion.GetVersionListData(ComVersion.eVerListItem.DATA_VER) 
				 + "  A" + ComVersion.GetVersionListData(ComVersion.eVerListItem.ASSET_VER);

		UnityTool.Forced_Log(log_text);

		m_MainStepReq = m_MainStep + 1;
	}

	public bool ContMain()
	{
		if (m_MainStep != m_MainStepReq)
		{
			m_MainStep = m_MainStepReq;

			m_CntMainStep = -1;
		}
		Utility.AddCount(ref m_CntMainStep, 1);

		switch (m_MainStep)
		{
			case eMainStep.INIT_START:		
				InitStart();
				break;
				
			case eMainStep.LOAD_VERSION_DATA:
				ContLoadVersionData();
				break;

			case eMainStep.FINISH:
				return true;
			
		}

		return false;
	}
}
