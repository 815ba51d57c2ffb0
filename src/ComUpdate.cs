/*
 * Persistent controller that Unity drives every frame. Awake sets the static Instance, starts
 * sound loading and creates the shop. Start seeds the server clock and resolves the device UUID.
 * Update then ticks each subsystem in a fixed order. The 2D display and drama manager are built
 * only on the first Update frame, so they are null before then. The UUID is stored in a file as
 * "V01:" followed by Base64 text made from the compressed "deviceId::uuid" string.
 */
using UnityEngine;
using System;
using System.IO;
using LitJson;
using System.Runtime.InteropServices;

public class ComUpdate:MonoBehaviour 
{
	public GameObject m_ComDispIcon = null;
	
	public static ComUpdate Instance
	{ 
		get{ return m_Instance; } 
	}
	public ComShop Shop
	{ 
		get{ return m_Shop; } 
	}
	public long   ServerDayTime        
	{ 
		get{ return m_ServerDayTime; } 
		set{ m_ServerDayTime = value; } 
	}
	public int LoopCounter
	{
		get{ return m_LoopCounter; } 
	}
	public int CntAfterSleep
	{
		get{ return m_CntAfterSleep; } 
	}
	public DramaManager DramaMgr
	{
		get{ return m_DramaManager; } 
	}
	public bool LowTextureFg
	{
		get{ return m_LowTextureFg; } 
		set{ m_LowTextureFg = value; } 
	}
	public bool AndBackKeyFg
	{
		get{ return m_AndBackKeyFg; } 
	}
	
	private static ComUpdate m_Instance = null;
	private UtilFps          m_UtilFps;
	public  ComDisp2DMain    m_Disp2DMain;
	private DramaManager     m_DramaManager = null;
	private ComShop          m_Shop = null;
	private ComDisp2DTouchEff m_TouchEff = null;
	private DateTime         m_ServerDateTime;
	private long             m_ServerDayTime;
	private int              m_LoopCounter;
	private int              m_ServerDay;
	private int              m_ServerTime;
	private int              m_CntServerTime;
	/// <summary>
	/// A value of -1 means no pause event has happened yet. OnApplicationPause sets it to 0, and
	/// ContPhoneSleep counts up from there on phones.
	/// </summary>
	private int              m_CntAfterSleep = -1;
	private bool             m_LowTextureFg;
	private bool             m_AndBackKeyFg;
	private bool             m_StandFullScreen;

	public static Color StaticGuiColor = Color.white;

	private void Awake()
	{
		// DontDestroyOnLoad keeps this object across scene loads, so the static Instance stays
		// valid.
		DontDestroyOnLoad( this );
		// デフォルト出力有無(ComDispIconプレファブ)
		ComDispIcon.Create( m_ComDispIcon );
		// インターフェースセット
		m_Instance = this;
		m_UtilFps = new UtilFps();
		// ボリュームデータロード開始
		ComSound.InitStart();		
		ComSound.ContDataLoad();
		// 各種クラスの生成
		m_Shop = new ComShop();
		// 古いバージョンで落ちた可能性
		ComUser.SetVersionData( 999999999 );
	}
	private void OnDestroy()
	{
		if( m_DramaManager != null )
		{
			m_DramaManager.SetFinish();
			m_DramaManager = null;
		}
		ComSound.Destroy();
	}
	
	// Use this for initialization
	private void Start () 
	{
		// 場所時間
		UtilClock.GetDayAndTime( out m_ServerDay, out m_ServerTime );
		// Packs the day and time by multiplying the day by 1,000,000: day 5 and time 123456 give
		// 5123456. The first Update overwrites this with the YYYYMMDDHHMMSS form built from
		// m_ServerDateTime.
		m_ServerDayTime = m_ServerDay * 1000000L + m_ServerTime;
		m_ServerDateTime = System.DateTime.Now;
		
		m_UtilFps.Init();
		
		GetAndroidUuid();
		
		// エフェクトクラス
		m_TouchEff = new ComDisp2DTouchEff();
	}
	//----------------------------------------------------------------------------
	/*!
	 * @brief	AndroidOS専用処理
	 */
	//----------------------------------------------------------------------------
	private void GetAndroidUuid()
	{
		// ReadFg means a V01 record matched this device model and is accepted as is.
		// ReadRecreateFg means a plain legacy UUID was adopted but must be re-saved in V01 form.
		bool ReadFg = false;
		bool ReadRecreateFg = false;
		// ファイルから取得
		String SaveUUUID = GetReadAndroidUuid();
		if(SaveUUUID != null)
		{
			//その前の保存格式に対応
			String VersionString = SaveUUUID.Substring(0,4);
			if(VersionString == "V01:")
			{
				SaveUUUID = SaveUUUID.Substring(4);
				Byte[] decomp_data = NetSystem.ConvDecryptFromBase64(ref SaveUUUID);
				SaveUUUID = NetSystem.ConvDecompress(decomp_data);
			
				int index = SaveUUUID.IndexOf("::");
				// The match requires at least two characters of device id before the "::"
				// separator.
				if(index > 1)
				{
					string p1 = SaveUUUID.Substring(0,index);
					// 機種が異なる場合は再取得制限無し
					string p2 = UtilOs.GetAndroidDeviceId( SystemInfo.deviceModel );
					// If the stored device id differs, ReadFg stays false, so the record is
					// deleted and replaced with a new UUID.
					if(p1 == p2)
					{
						p1 = SaveUUUID.Substring(index+2);
						
						ComUser.Uuid = p1;
						ReadFg = true;
					}
				}
			}
			else
			{
				ComUser.Uuid = SaveUUUID;
				ReadRecreateFg = true;
			}
			//指定したUUIDで再生成させるように処理
			for(int i =0;i<ComAndroid.m_ProhibitionUuid.Length;i++)
			{
				if(ComAndroid.m_ProhibitionUuid[i] == ComUser.Uuid)
				{
					ReadFg = false;
					ReadRecreateFg = false;
					break;
				}
			}
		}
		
		// The old file is deleted first because SetWriteAndroidUuid appends. GetReadAndroidUuid
		// reads only the first line, so without the delete it would keep returning the old record.
		if(ReadFg == false)
		{
			if(SaveUUUID != null)
			{
				// ファイルを削除
				SetDeleteAndroidUuid();
			}
			//前のバージョンなら新規生成させない対応
			if(ReadRecreateFg == false)
			{
				ComUser.Uuid = Guid.NewGuid().ToString();
			}
			String p1, p2;
			Byte[] comp_data;
			p2 = UtilOs.GetAndroidDeviceId( SystemInfo.deviceModel );
			p1 = p2 + "::" + ComUser.Uuid;
			NetSystem.ConvCompress( out comp_data, p1 );
			p1 = NetSystem.ConvEncryptToBase64( comp_data );
			p2 = "V01:" + p1;
			// ファイル保存
			SetWriteAndroidUuid( p2 );
		}
	}
	/// ファイルの削除
	public void SetDeleteAndroidUuid()
	{
		String sdCardPath = Application.persistentDataPath + "/../../../../" + "dorbetor" + "/com.dorbetor.wee" + "/" + "file1";
		FileInfo fInfo = new FileInfo(sdCardPath);
		// FileInfo.Delete does nothing when the file does not exist.
		fInfo.Delete();
	}
	/// ファイルに書き込み
	public void SetWriteAndroidUuid( string st1 )
	{
		String sdCardPath = Application.persistentDataPath + "/../../../../" + "dorbetor" + "/com.dorbetor.wee" + "/" + "file1";
		FileInfo fInfo = new FileInfo(sdCardPath);
		// The folder is created before writing. CreateDirectory has no effect if the folder
		// already exists.
		Directory.CreateDirectory(Application.persistentDataPath + "/../../../../" + "dorbetor" + "/com.dorbetor.wee");
		try
		{
			// AppendText adds a line to any existing content rather than replacing it.
			using(StreamWriter sw = fInfo.AppendText())
			{
				sw.WriteLine(st1);
			}
		}
		catch(Exception )
		{
		}
	}
	/// ファイルから読み込み
	public String GetReadAndroidUuid()
	{
		String sdCardPath = Application.persistentDataPath + "/../../../../" + "dorbetor" + "/com.dorbetor.wee" + "/" + "file1";
		FileInfo fInfo = new FileInfo(sdCardPath);
		String data = null;
		try
		{
			// Only the first line is read. A missing file throws, the exception is logged, and
			// null is returned, which GetAndroidUuid treats as no saved UUID.
			using(StreamReader sr = new StreamReader(fInfo.OpenRead()))
			{
				data = sr.ReadLine();
			}
		}
		catch(Exception e )
		{
			UnityEngine.Debug.Log(e.ToString());
		}
		return data;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// If the increment overflows to a negative value, the counter is reset to zero.
		m_LoopCounter++; if( m_LoopCounter < 0 ) m_LoopCounter = 0;
		// Runs on the first frame only, after every Awake and Start call has finished.
		if( m_LoopCounter == 1 )
		{
			m_Disp2DMain = new ComDisp2DMain();
			m_Disp2DMain.InitFlashData();
			
			ResetDramaManager();
		}
		
		// サウンドのアップデートはどこからでも呼び出される可能性があるので、一番初めに行う
		if( Sound.Instance != null ) Sound.Instance.UpdateBgm();
		
		// サーバー時間
		ContServerClockUpdate();
		// リソースのコントロール
		DataReferenceAssetBundle.ContMain();
		// 2D画像のエラー表示用
		ComDisp2DJumpSceneRequest.ErrorPage_ContMain();
		// The remaining subsystems tick in this order: drama, shop, 2D main, touch effect. Each is
		// skipped while it is null.
		if( m_DramaManager != null )
		{
			m_DramaManager.ContMain();
		}
		if( m_Shop != null )
		{
			m_Shop.ContMain();
		}
		if( m_Disp2DMain != null )
		{
			m_Disp2DMain.ContMain();
		}
		// タッチエフェクト
		if( m_TouchEff != null )
		{
			m_TouchEff.ContMain();
		}
		ComTips.ContUpdate();
		// FPS関連
		m_UtilFps.Update();
		if(AppEnv.ChkPhone()){
            ContPhoneSleep();
		}
	}
	private void ContPhoneSleep()
	{
		// Counts frames after a pause event. Pnote receives an unpause only on the frame where the
		// counter reaches 1.
		if( m_CntAfterSleep >= 0 )
		{
			Utility.AddCount( ref m_CntAfterSleep, 1 );
			switch( m_CntAfterSleep )
			{
			case 1:
				Pnote.Instance.OnApplicationPause( false );
				break;
			}
		}
	}	
    private void OnApplicationPause(bool pause)
    {

        // Runs on both pause and resume, restarting the frame count each time.
        m_CntAfterSleep = 0;

    }
	
	private void OnGUI()
	{
		GUI.color = StaticGuiColor;
		// The window is drawn only once ComDisp2DMain exists, which is from the first Update
		// onward.
		if( ComDisp2DMain.Instance != null && ComDisp2DMain.Window != null )
		{
			ComDisp2DMain.Window.OnGUI();
		}
		ComDisp2DAlart.OnGUI();
	}
	//-------------------------------------------------------------
	/*!
	 * @brief	サーバー時間の処理
	 */
	//-------------------------------------------------------------
	public void SetServerClock( long datetime )
	{
		m_ServerDateTime = UtilClock.ConvDateTimeFormat( datetime );
	}
	public void SetServerClockJdata( JsonData jdata, string param )
	{
		SetServerClock( UtilClock.ConvDateTime( NetUtil.GetJsonString(jdata,param,null), 0 ) );
	}
	private void ContServerClockUpdate()
	{		
		m_CntServerTime++;
		// Adds one second every GetFrameRate() Update calls: at 30, thirty frames advance the
		// clock by one second.
		if( m_CntServerTime >= AppEnv.GetFrameRate() )
		{
			m_CntServerTime = 0;
			m_ServerDateTime = m_ServerDateTime.AddSeconds( 1 );
		}
		// Recomputed every frame, so a value given to the ServerDayTime setter lasts only until
		// the next Update.
		m_ServerDayTime = UtilClock.ConvDateTimeLongYYYYMMDDHHMMSS( m_ServerDateTime );
	}
	public string GetServerClockStringYYYYMMDDHHMMSS()
	{
		return UtilClock.ConvDateTimeStringYYYYMMDDHHMMSS( m_ServerDateTime );
	}
	public long GetServerClockLong()
	{
		return UtilClock.ConvDateTimeLongYYYYMMDDHHMMSS( m_ServerDateTime );
	}

	public string GetServerClockAddSec( int sec )
	{
		// DateTime is immutable, so the stored clock is not changed here.
		DateTime dt = m_ServerDateTime.AddSeconds( sec );
		return UtilClock.ConvDateTimeStringYYYYMMDDHHMMSS( dt );
	}
	public void SetDeltaTimeSpeed( float speed )
	{
		Time.timeScale = speed;
	}
	//-------------------------------------------------------------
	/*!
	 * @brief	browserを開く
	 */
	//-------------------------------------------------------------
	public void SetOpenBrowser( string address )
	{
		// Native platforms open the address directly. All other platforms run JavaScript
		// window.open through ExternalEval.
		if( AppEnv.ChkIos() || AppEnv.ChkAndroid() || AppEnv.ChkWindows() || AppEnv.ChkStandAlone() )
		{
			Application.OpenURL( address );
		}
		else
		{
			string escaped = address;
			if( escaped != null )
			{
				// Backslashes are escaped first so the backslashes added by later replacements are
				// not doubled. Quotes and line breaks are then escaped so the address stays inside
				// the single-quoted JavaScript string: it's becomes it\'s.
				escaped = escaped.Replace( "\\", "\\\\" ).Replace( "'", "\\'" ).Replace( "\r", "\\r" ).Replace( "\n", "\\n" );
			}
	        string cmd = "window.open('";
	        cmd += escaped;
	        cmd += "', 'open_window');";
	        Application.ExternalEval( cmd );
		}
	}
	/// <summary>
	/// Returns true while the back key is being handled. A first press opens a yes/no alert and
	/// sets m_AndBackKeyFg. While the flag is set, each call polls the alert, quitting on DECIDE or
	/// clearing the flag on CANCEL. Outside Android it always returns false.
	/// </summary>
	public bool ChkAndroidBackKey()
	{
		if( AppEnv.ChkAndroid() )
		{
			// 押していたら
			if( m_AndBackKeyFg == false )
			{
				if( TouchInput.GetAndroidBack() == true )
				{
					m_AndBackKeyFg = true;
					ComAlart.SetNormalSSWindowYesNo( 1, new object[]{} );
					return true;
				}
			}
			else
			{
				switch( ComAlart.GetInputButton() )
				{
				// 決定
				case ComAlart.eButton.DECIDE:
					m_AndBackKeyFg = false;
					// 終了
					Application.Quit();
					break;
				
				// キャンセル
				case ComAlart.eButton.CANCEL:
					m_AndBackKeyFg = false;
					break;
				}
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Any existing manager is finished before a new one is created on the CENTER layer, so the
	/// second null check always passes. Passing initFg true also calls InitStart.
	/// </summary>
	public void ResetDramaManager( bool initFg = false )
	{
		if( m_DramaManager != null )
		{
			m_DramaManager.SetFinish();
			m_DramaManager = null;
		}
		if( m_DramaManager == null )
		{
			m_DramaManager = new DramaManager( Render2DManager.eLayer.CENTER );
			if( initFg == true )
			{
				m_DramaManager.InitStart();
			}
		}
	}
	public void SetDebugLogDisp( string log )
	{
	}
	public bool ChkLowSizeApri()
	{
		return false;
	}
	public void SetAutoSleep( bool fg1 )
	{
		if( fg1 == true )
		{
			Screen.sleepTimeout = -2;		//	自動入眠を禁止する
		}
		else
		{
			Screen.sleepTimeout = -1;
		}
	}
}
