/*
 * Android entry point for device-specific calls, kept in static state. Initialize runs _init once.
 * _init reads the OS version, language and time zone, takes the current Activity from UnityPlayer,
 * creates the native plugin object, starts a device token request and opens the second Java class.
 * Most public methods call m_Plugin, m_Activity or m_AndPluginClass with no null check, so they
 * need Initialize first. Until then the properties return the built-in defaults.
 */
using UnityEngine;
using System;

/// <summary>
/// OSに依存する処理の振り分け先
/// </summary>
public sealed class UtilOs
{
	// Android用
	// ネイティブプラグイン
	private static AndroidJavaObject m_Plugin = null;
	/// <summary>
	/// Current Unity Activity, passed to the plugin calls that need an Android context.
	/// </summary>
	private static AndroidJavaObject m_Activity = null;
	/// <summary>
	/// Java class name of the plugin object that _init creates.
	/// </summary>
	private static string ANDROID_PLUGIN_COM_DORBETOR_WEE = "com.dorbetor.wee.UtilAndroid";

	// デバイストークン
	private static string m_sDeviceToken = string.Empty;
	// OSバージョン
	private static string m_sOsVersion = "4.2.2";
	// 言語
	private static string m_sLanguage = "ja";
	// タイムゾーン
	private static string m_sTimeZone = "+900";

	// 初期化済み
	private static bool m_bInitialize = false;

	// 端末Ｏ．Ｓ（but jaraのみ）
	private static string m_sPnoteOsType = "2";	//	２は、android

	// 振り分け先クラス
	private static AndroidJavaClass m_AndPluginClass = null;

	#region プロパティ
	public static string DeviceToken {
		get {return m_sDeviceToken;}
		set {m_sDeviceToken = value;}
	}

	public static string OsVersion {
		get {return m_sOsVersion;}
	}

	public static string Language {
		get {return m_sLanguage;}
	}

	public static string TimeZone {
		get {return m_sTimeZone;}
	}

	public static string PnoteOsType {
		get {return m_sPnoteOsType;}
	}
	#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="なし"></param>
	/// <returns>なし</returns>
	public static void Initialize()
	{
		// The flag is set before _init runs, so a later call never retries, even if _init throws.
		if (!m_bInitialize)
		{
			m_bInitialize = true;
			_init();
		}
	}

	/// <summary>
	/// デバイストークン取得
	/// </summary>
	/// <param name="なし"></param>
	/// <returns>なし</returns>
	public static string GetDeviceToken()
	{
		if (m_Plugin != null && m_Activity != null)
		{
			// A ready token is read and cached. Otherwise only a new asynchronous request starts,
			// and the cached value, possibly empty, is returned. Callers poll again later.
			if (m_Plugin.CallStatic<bool>("isAvailableDeviceToken") == true)
			{
				m_sDeviceToken = m_Plugin.CallStatic<string>("getDeviceToken");
			}
			else
			{
				m_Plugin.Call("startGetDeviceToken", new object[] { m_Activity });
			}
		}

		return m_sDeviceToken;
	}

	public static bool isAvailableDeviceToken()
	{
		return m_Plugin.CallStatic<bool>("isAvailableDeviceToken");
	}


	//--------------------------------
	//	Ｐｎｏｔｅ	＠６．６Ａ版
	//--------------------------------
	public static void GetPnoteMID()
	{
		_getPnoteMID();
	}


	//---------------------------------
	// ａｔｏｍ
	//---------------------------------
	public static void GetAtomParam(ref string sCID, ref string sSerial)
	{
		// Both values come straight from static plugin getters; the incoming ref values are
		// overwritten.
		sCID = m_Plugin.CallStatic<string>("getAtomCID");
		sSerial = m_Plugin.CallStatic<string>("getAtomSerial");
	}

	//---------------------------------
	//---------------------------------
	// 検証結果
	public static void ResetTwitterVerifierResult()
	{
		// Puts the plugin's verifier result back to 0 before a new check, so
		// GetTwitterVerifierResult reads only the next outcome.
		m_Plugin.CallStatic("setTwitterVerifierResult", 0);
	}

	// 検証結果
	public static int GetTwitterVerifierResult()
	{
		return m_Plugin.CallStatic<int>("getTwitterVerifierResult");
	}

	//---------------------------------
	// Twitter情報
	// twitter onActivityResultで、受け取った値を返す
	
	// twitter_verifier 取得
	public static string GetTwitterVerifier()
	{
		return m_Plugin.CallStatic<string>("getTwitterVerifier");
	}

	// twitter_oauth_token 取得
	public static string GetTwitterOAuthToken()
	{
		return m_Plugin.CallStatic<string>("getTwitterOAuthToken");
	}


	//----------------------------------
	//	AudioManager.STREAM_MUSIC の現在値を取得
	//----------------------------------
	public static float GetSoundVolume()
	{
		// The Activity is passed so the plugin can read the music stream volume.
		return m_Plugin.CallStatic<float>("getSoundVolume",m_Activity);
	}


	public static void CaptureScreenshot(){
	}

	//	ローカル通知を登録する
	//	最低３秒はかかる
	public static void	setLocalNotification( int nNotificationId ,string sMessage ,  long seconds ){

		// Delays under one second are ignored. Otherwise the plugin gets an absolute Unix time: a
		// delay of 60 at current time 1000 schedules at 1060.
		if(seconds < 1 ){ return ; }
	
		long currentTime = Utility.GetCurrentUnixTime();
		currentTime += seconds ;
		if(m_Plugin != null && m_Activity != null) {
			m_Plugin.CallStatic("setLocalNotification", m_Activity ,nNotificationId , sMessage , currentTime);
		}	
	}

	//	ローカル通知を解除する
	public static void	cancelLocalNotification( int nNotificationId ){

		// Nothing happens if Initialize has not set the plugin and Activity.
		if(m_Plugin != null && m_Activity != null) {
			m_Plugin.CallStatic("cancelLocalNotification", m_Activity ,nNotificationId );
		}		
	}


//---------------------------------------------------------------------------------
// Private
//---------------------------------------------------------------------------------
	/// <summary>
	/// 初期化処理（Android）
	/// </summary>
	/// <param name="なし"></param>
	/// <returns>なし</returns>
	private static void _init()
	{
		// OSバージョン取得
		_getOsVersion();

		// 言語取得
		_getLanguage();

		// タイムゾーン取得
		m_sTimeZone = System.DateTime.Now.ToString("zzz").Replace(":", string.Empty);

		// UnityからActivityを取得
		AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// Read before the plugin is created, and passed to the token request just below.
		m_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity");

		// ネイティブプラグイン確保
		if (m_Plugin == null) {
			// 失敗することはありえないので下記処理が無効だとしても問題がない
			m_Plugin = new AndroidJavaObject(ANDROID_PLUGIN_COM_DORBETOR_WEE);
		}

		// デバイストークン取得
		if (m_Plugin != null && m_Activity != null) {
			m_Plugin.Call("startGetDeviceToken", new object[] { m_Activity });
		}

		//---------------
		//	振り分け先
		//---------------
		m_AndPluginClass = new AndroidJavaClass("jp.co.belletra.androidplugin.XePluginClass");
	}

	/// <summary>
	/// OSバージョン取得
	/// </summary>
	/// <param name="なし"></param>
	/// <returns>なし</returns>
	private static void _getOsVersion()
	{
		// Keeps the third space-separated token, as in "Android OS 4.2.2 / API-17" giving "4.2.2".
		// With fewer tokens the previous value stays.
		string[] _version_token = SystemInfo.operatingSystem.Split(new char[] { ' ' });
		if (_version_token.Length >= 3)
		{
			m_sOsVersion = _version_token[2];
		}
	}

	/// <summary>
	/// 言語取得
	/// </summary>
	/// <param name="なし"></param>
	/// <returns>なし</returns>
	private static void _getLanguage()
	{
		switch (Application.systemLanguage)
	    {
	        case SystemLanguage.Japanese:	m_sLanguage = "ja";		break;
	        case SystemLanguage.Korean:		m_sLanguage = "ko";		break;
	        case SystemLanguage.English:	m_sLanguage = "en";		break;
	        case SystemLanguage.Chinese:	m_sLanguage = "zh";		break;
	    	// Any language outside these four yields an empty string, not the default.
	    	default:						m_sLanguage = string.Empty;	break;
	    }
	}

	// ⑥．６Ａ版
	private static void _getPnoteMID()
	{
		string _tmp = string.Empty;
		string _launch = string.Empty;

		_tmp = m_Plugin.CallStatic<string>("getPnoteMid");
		_launch = m_Plugin.CallStatic<string>("getPnoteLaunch");
		// The plugin values are cleared after reading, so each one is handed over once. Empty
		// results leave the earlier Pnote values in place.
		m_Plugin.CallStatic("clearPnoteParam");
		if(!string.IsNullOrEmpty( _tmp )) { Pnote.MId = _tmp ; }	
		if(!string.IsNullOrEmpty( _launch )) { Pnote.Launch = _launch ; }
	}

#region -OpenAccount-
	// KeyChainデータ取得（iosのみ）
	public static string GetKeyChainData()
	{
		return null;
	}

	// KeyChainデータ書き込み（iosのみ）
	public static void SetKeyChainData(string uuid)
	{
	}

	// KeyChainデータ削除（iosのみ）
	public static void DeleteKeyChainData()
	{
	}

	// OpenAccount登録
	public static void SetOpenAccountSetting()
	{
		// Goes through m_AndPluginClass, the second Java class opened in _init, not the main
		// plugin.
		m_AndPluginClass.CallStatic<string>("SetOpenAccount", m_Activity);
	}
	
	// DeviceID取得
	public static string GetAndroidDeviceId(string name)
	{
		string id = null;
		
		id = m_AndPluginClass.CallStatic<string>("GetDeviceId", m_Activity);
		
        if (id == null)
		{
			// When the plugin gives no ID, the caller's name is returned as the fallback.
			return name;
		}

		return id;
	}
#endregion
}
