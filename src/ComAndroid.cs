/*
 * Holds a table of device uuid strings and a stepwise asset install: each ContMain call asks
 * AssetBundleData to read files in order, keeps the latest download file name and returns percent
 * progress, while InitStart makes the next call restart from the first file.
 */
using UnityEngine;

//------------------------------------------------------------------
// Android外部渡しデータクラス.
//------------------------------------------------------------------

// 操作禁止機種uuidテーブル.
internal static class ComAndroid {
	public static string[] m_ProhibitionUuid = new string[]{ "cd9e459ea708a948d5c2f5a6ca8838cf" };
}

//------------------------------------------------------------------
// Android	Asset Install.
//------------------------------------------------------------------

// Bundleアップデート対応.
public class ComAssetInstall {
	public ComAssetInstall() {
	}

    private string  m_InstallFileName;

	public string InstallFileName {
		get {
			return m_InstallFileName;
		}
	}
	
	//------------------------------------------------------------------
	// インストール開始.
	//------------------------------------------------------------------
	private int		m_InstallCnt	=0;
	private int		m_InstallPer	=0;
	private int		m_InstallDataNo	=0;
	private int		m_InstallDataMax=0;
	//
	public int ContMain() {
		// 初回.
		if (m_InstallCnt==0) {
			// Runs only on the first call after InitStart, resetting progress and reading the file
			// total once.
			m_InstallPer  =0;
			m_InstallDataNo=0;
			m_InstallDataMax=AssetBundleData.ListAssetFileNum;
		}
		m_InstallCnt++;

		// 一括読込依頼.
		while (true) {
		    int status=AssetBundleData.ContReadReq(m_InstallDataNo,false,true);
			
			// ファイル名.
			string	name=AssetBundleData.GetDownloadFileName();
			if ( name!=null ) {
				m_InstallFileName=name;
			}
			
			// Status 1 or 2 advances to the next file and loops while files remain; any other
			// status ends this call, leaving the same file index for the next call.
			switch (status) {
			case 1:
				m_InstallDataNo++;
				if (m_InstallDataNo<m_InstallDataMax) {
					continue;
				}
				break;
			case 2:
				m_InstallDataNo++;
				if (m_InstallDataNo<m_InstallDataMax) {
					continue;
				}
				break;
			}
			break;
		}

		// 進捗%.
		m_InstallPer=m_InstallDataNo * 100 /m_InstallDataMax;

		// For example, 3 of 4 files done gives 3*100/4 = 75.
		return(m_InstallPer);
	}

	public void InitStart() {
		m_InstallCnt=0;
	}
}
