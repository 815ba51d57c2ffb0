using UnityEngine;
using System.Collections.Generic;
using System.IO;


/// <summary>
/// Installs the BGM files (HCA) from the asset server into a local folder, from which CriSound
/// plays them. Install starts the downloads; IsInstalled stores a finished download and tells
/// whether the file is in the folder. A failed download is tried again at the next Install.
/// </summary>
public class	CriInstaller {

	//	ダウンロード中のファイル（インストール名 → WWW）
	Dictionary<string, WWW>	m_Download	= new Dictionary<string, WWW>();

//	↓シングルトン
	private static CriInstaller m_Instance = null;
	public static CriInstaller Instance
	{
		get
		{
			return m_Instance;
		}
	}

	//	生成（２回目以降は何もしない）
	public static void Create() {
		if( m_Instance == null ) {
			m_Instance = new CriInstaller();
		}
	}

	//	BGMのインストール先
	public string InstallPathBgm {
		get { return Path.Combine(Application.persistentDataPath, "bgm"); }
	}

	//	インストール開始（name はアセットサーバー上のパス）
	public void	Install(string[] list) {
		for( int i=0; i<list.Length; i++ ) {
			if( !IsInstalled(list[i]) && !m_Download.ContainsKey(list[i]) ) {
				m_Download.Add(list[i], new WWW(HttpAdrData.GetAssetBundleUrl(-1) + list[i]));
			}
		}
	}

	//	インストール済みか（ダウンロードが終わっていればここで書き込む）
	public bool	IsInstalled(string name) {
		string	path = Path.Combine(InstallPathBgm, Path.GetFileName(name));
		WWW		www;
		if( m_Download.TryGetValue(name, out www) && www.isDone ) {
			m_Download.Remove(name);
			if( string.IsNullOrEmpty(www.error) ) {
				Directory.CreateDirectory(InstallPathBgm);
				File.WriteAllBytes(path, www.bytes);
			}
			www.Dispose();
		}
		return File.Exists(path);
	}
}
