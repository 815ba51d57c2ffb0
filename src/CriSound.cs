/*
 * Plays looping HCA background music through one shared CRI Atom player created by Initialize.
 * PlayBgm maps a track number to a file path, checks that an installed file exists, and starts
 * playback; the stop, pause, volume and time methods then act on that same player and on the
 * playback handle kept from the last start. Initialize must run before Instance or any other
 * member is used, since Instance stays null until then.
 */
using UnityEngine;
using System.IO;


public class	CriSound {

	const string	TEST_HCA_FILE_NAME	= "test.hca";

	const int		MAX_PATH			= 256;
	const int		MAX_PATH_STRING		= 2;

	const int		HCA_SAMPLING_RATE	= 22050;

	const int		DEFAULT_FADE_OUT_TIME = 1000;	//	デフォルトのフェードアウト時間

	CriAtomExPlayer	m_Atom;
	CriAtomExPlayback	m_PlayBack;

	string m_sPlayFileName;
	string[]	m_aStreamingAssetsFile	= new string[]{};

	string[]	m_aInstallFile = new string[]{
		"bgmXXX.hca",
		"bgm001.hca",
	    "bgm002.hca",
	    "bgm003.hca",
	    "bgm004.hca",
	    "bgm005.hca",
	    "bgm006.hca",
	    "bgm007.hca",
	    "bgm008.hca",
	    "bgm009.hca",
	    "bgm010.hca",
	    "bgm011.hca",
	    "bgm012.hca",
	    "bgm013.hca",
	    "bgm014.hca",
	    "bgm015.hca",
	    "bgm016.hca",
	};


	float m_fVolume = 1.0f;
	
	//	コンストラクタ
	private CriSound() {

		//	プレイヤー作成
		m_Atom = new CriAtomExPlayer(MAX_PATH,MAX_PATH_STRING);
	
	    // The player is set up for HCA data at 22050 Hz; the fader lets a stop fade out over the
	    // default 1000 ms, and looping repeats the track until it is stopped.
	    m_Atom.SetFormat(CriAtomEx.Format.HCA);
	    m_Atom.SetSamplingRate(HCA_SAMPLING_RATE);
		m_Atom.AttachFader();
		m_Atom.SetFadeOutTime(DEFAULT_FADE_OUT_TIME);
	    m_Atom.Loop(true);
	}


//	↓シングルトン
	private static CriSound m_Instance = null;
	public static CriSound Instance
	{
		get
		{
			return m_Instance;
		}
	}


	public string PlayFileName {
		get { return m_sPlayFileName; }
	}


	public static CriSound Initialize()
	{
		// The CriWare object is requested from SystemManager before the player is built; later
		// calls reuse the first instance.
		if( SystemManager.Instance != null ) {
			SystemManager.Instance.CreateCriWareObject();
		}
		else {
		}

		if( m_Instance == null ) {
			m_Instance = new CriSound();
		}

		return m_Instance;
	}



	public void	Destroy() {
		m_Atom.Dispose();
	}

	public void	UpdateBgm() {
	}



	public void		PlayBgm(int bgm_no,float fVolume) {
		string		strPlayPath;
		// Numbers below the streaming-asset list length go to that list, and the rest are shifted
		// by its length into the install list, so with the empty streaming list 3 gives
		// bgm003.hca, while 17 or -1 fall back to test.hca.
		if( 0<=bgm_no && bgm_no < m_aStreamingAssetsFile.Length ) {
			strPlayPath = Path.Combine(CriWare.streamingAssetsPath , m_aStreamingAssetsFile[0]);
		}
		else {
			int		install_bgm_no = bgm_no - m_aStreamingAssetsFile.Length;
			if( 0<=install_bgm_no && install_bgm_no < m_aInstallFile.Length ) {
				strPlayPath = Path.Combine(CriInstaller.Instance.InstallPathBgm,m_aInstallFile[install_bgm_no]);
			}
			else {
				strPlayPath = Path.Combine(CriInstaller.Instance.InstallPathBgm,TEST_HCA_FILE_NAME);
			}


			// Only installed paths are checked; a missing file returns before the file name,
			// volume or playback change.
			if( !System.IO.File.Exists(strPlayPath) )
			{
				return;
			}
		}

		m_sPlayFileName = Path.GetFileName(strPlayPath);

    	m_Atom.SetFile(null, strPlayPath);
		// The volume given here is set on the player but not stored in m_fVolume.
		m_Atom.SetVolume(fVolume);
    	m_PlayBack = m_Atom.Start();
	}





	
	//	ＢＧＭ停止
	public void	StopBgm() {
		m_Atom.Stop();
		m_Atom.Stop();				//	２回やらないと止まらない・・・
	}
	public bool	ChkBgmPlay() {
		return m_Atom.GetStatus() == CriAtomExPlayer.Status.Playing;
	}



	//	ポーズ
	public void PauseBgm(bool bPause)
	{
		if (bPause)
		{	// ポーズ
			if (!m_Atom.IsPaused())
			{
				m_Atom.Pause();
			}
		}
		else
		{	// ポーズ解除
			if (m_Atom.IsPaused())
			{
				m_Atom.Resume( CriAtomEx.ResumeMode.PausedPlayback );
			}
		}
	}


	//ボリューム設定
	public void		SetBgmVolume(float fVolume) {
		m_fVolume = fVolume;
		// Clamps to 0..1, so 1.3 becomes 1.0; Update then pushes the new volume onto the playback
		// handle from the last PlayBgm.
		if( m_fVolume > 1.0f ) {
			m_fVolume = 1.0f;
		}
		else if( m_fVolume < 0.0f ) {
			m_fVolume = 0.0f;
		}

		m_Atom.SetVolume(m_fVolume);
	    m_Atom.Update(m_PlayBack);
	}


	//	ボリュームを獲得
	public float GetBgmVolume() {
		if( ComOption.VolBgm == 0 )
		{	//	０なら有無を言わさず０
			return 0f;
		}
		// Stored volume scaled by the option percentage, e.g. 0.8 with a percentage of 0.5 gives
		// 0.4.
		return m_fVolume * ComOption.GetVolBgmPer();
	}

	// 任意に再生位置時間(ミリ秒)を取得
	public long GetBgmPlayTime()
	{
		return m_Atom.GetTime();
	}

	// 任意に再生長さ時間(ミリ秒)を取得
	public int GetBgmPlayLength()
	{
		if( !ChkBgmPlay() ) return -1;

		return 0;//再生時間返す事が出来ないのでとりあえず・・・。
	}

	//	BGMフェードアウトタイムの変更
	public void		SetBgmFadeOutSec(float sec) {
		// Seconds to milliseconds, truncated: 1.5 gives 1500.
		int		msec = (int)(sec * 1000.0f);
		m_Atom.SetFadeOutTime(msec);
		//	２回やらないと効かない・・・
		m_Atom.Stop();
	}

}
