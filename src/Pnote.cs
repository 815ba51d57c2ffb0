using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

using LitJson;

public class Pnote : MonoBehaviour
{
	private const string BASE_URL      = "https://api-pnote.noahapps.jp/"; 
	private const string API_VERSION   = "1.7.0"; // APIのバージョン(Ｐ通の仕様書参照)
	private const string APP_VERSION   = "1.2.0"; // アプリのバージョン
	/// <summary>
	/// Counts retries after the first attempt: the counter goes 0→1→2→3 on failures and stops at 3,
	/// so one send makes at most four posts.
	/// </summary>
	private const int RETRY_COUNT_MAX = 3; // 最大リトライ回数
	private const string APP_ID        = "YOUR_APP_ID"; // アプリケーションID
	/// <summary>
	/// Used in _post as the HMAC-SHA1 key with "&amp;" appended and no token secret after it.
	/// </summary>
	private const string SECRET_KEY    = "YOUR_SECRET_KEY"; // アプリケーションシークレットキー
	
	/// <summary>
	/// Result of one _wwwExec poll; BUSY means the request is still running and nothing is done
	/// that frame.
	/// </summary>
	private enum WWWStatus
	{
		BUSY,
		FAILED,
		TIMEOUT,
		SUCCEEDED,
	}
	private delegate void requestFunc();
	/// <summary>
	/// Holds the builder of the current request. _wwwExec compares it by delegate equality to tell
	/// which request finished and calls it again to retry; null means nothing needs retrying.
	/// </summary>
	private requestFunc m_requestFunc;
	
	private WWW   m_WWW;
	private float m_fRequestTime;
	/// <summary>
	/// Timeout in seconds, measured against Time.realtimeSinceStartup so time scale does not
	/// stretch it.
	/// </summary>
	private float m_fTimeOut = 15f;
	private int   m_nRetryCount;
	
	/// <summary>
	/// Set when _updateDeviceToken begins, so Start does not launch a second token refresh if one
	/// already ran.
	/// </summary>
	private bool   m_bUpdateDeviceToken;
	

	/// <summary>
	/// The message fields are kept in members so a retry through _messageRegist rebuilds the same
	/// request.
	/// </summary>
	private string m_sReceiverId = string.Empty;
	private string m_sMessage    = string.Empty;
	private int    m_nBadge      = 1;
	private string m_sSound      = string.Empty;
	private string m_sLaunchOption = string.Empty;

	private string m_sTags       = string.Empty;
	
	private static string m_sLaunch = string.Empty;
	/// <summary>
	/// Read by _messageCounter and cleared after a successful counter request.
	/// </summary>
	private static string m_sMId    = string.Empty;
	
	//*************************************************************************
	// プロパティ
	//*************************************************************************
	private static Pnote m_Instance = null;
	public  static Pnote Instance
	{
		get { return m_Instance; }
	}
	
	private static bool m_bDeviceRegistRequest = false; // DeviceRegist指示フラグ(onApplicationPause、起動時)
	public  static bool DeviceRegistRequest
	{
		get { return m_bDeviceRegistRequest; }
		set { m_bDeviceRegistRequest = value; }
	}

	private static bool m_bDeviceToken = false;
	public  static bool DeviceToken { get { return m_bDeviceToken; } }

	private static bool m_bDeviceRegist = false;
	public  static bool DeviceRegist { get { return m_bDeviceRegist; } }
	
	private bool m_bRegisting = false; // 登録中フラグ
	
	public static string Launch
	{
		get { return m_sLaunch; }
		set { m_sLaunch = value; }
	}
	public static string MId
	{
		get { return m_sMId; }
		set { m_sMId = value; }
	}
		
	//*************************************************************************
	// メソッド (Createから生成するのでコンストラクタは非公開)
	//*************************************************************************
	private Pnote()
	{
	}
	/// <summary>
	/// Instance stays null until Create is called; repeated calls return the same component.
	/// </summary>
	public static Pnote Create()
	{
		if (m_Instance == null)
		{
			GameObject gameObject = new GameObject("Pnote");
			m_Instance = gameObject.AddComponent<Pnote>();
		}
		return m_Instance;
	}
	public void Awake()
    {
		// Keeps the object across scene loads so a pending request and its retries keep being
		// polled.
		DontDestroyOnLoad(this);
    }
	public void Start()
    {
		if (!m_bUpdateDeviceToken)
		{
			StartCoroutine("_updateDeviceToken");
		}
	}
	public void Update()
    {
		if (m_WWW != null)
		{
			// While a request is in flight only polling happens, so a raised registration flag
			// waits until m_WWW has been cleared.
			_wwwExec();
		}
		//端末のREGIST処理リクエストがあり、端末トークン更新、ID取得済みの場合
		else if (m_bDeviceRegistRequest && m_bDeviceToken && ComUser.UserId >= 0)
		{
			// DeviceRegist指示フラグＯＦＦ
			m_bDeviceRegistRequest = false;
			
			// 排他
			if (!m_bRegisting)
			{
				// 登録中フラグをＯＮ
				m_bRegisting = true;
				
				// リトライカウンタクリア
				m_nRetryCount = 0;
				
				// 端末情報登録
        		_deviceRegist();
				
				// 登録中フラグをＯＦＦ
				m_bRegisting = false;
			}
		}
	}
	
	//*************************************************************************
	// iOSプッシュ通知用トークン取得コールバック
	//*************************************************************************
	public void deviceTokenCallback(string sDeviceToken)
	{
		// An empty token is ignored and leaves the token flag and any pending request unchanged.
		if (string.IsNullOrEmpty(sDeviceToken)) { return; }
		UtilOs.DeviceToken = sDeviceToken;
		m_bDeviceToken     = true;
		// This only raises the request flag; the post itself happens in a later Update.
		m_Instance.sendDeviceRegist();
	}
	
    //*************************************************************************
	// Ｐ通が提供しているWebAPIとの通信結果の確認
	//*************************************************************************
	private void _wwwExec()
	{
		// If the WWW is neither done nor past the timeout, the status stays BUSY and the switch
		// below does nothing.
		WWWStatus eWWWStatus = WWWStatus.BUSY;
		
		//処理完了
		if (m_WWW.isDone)
		{
			//エラーが無いこと
			if (m_WWW.error == null)
       		{
				try
				{
					// The status may arrive as a string or a number. Any other type leaves the code at
					// -1, which counts as a failure, and so does a body that does not parse.
					JsonData aResult  = JsonMapper.ToObject(m_WWW.text);
				
					string sStatus    = string.Empty;
					int    nStatusCode = -1;
					// Example: "status":"0" and "status":0 both give code 0 and success, while
					// "status":"abc" makes int.Parse throw and lands in the catch as a failure.
					if (aResult["status"].IsString)
					{
						sStatus     = NetUtil.GetJsonString(aResult, "status");
						nStatusCode = int.Parse(sStatus);
					}
					else if (aResult["status"].IsInt)
					{
						nStatusCode = NetUtil.GetJsonInt(aResult, "status");
						sStatus     = nStatusCode.ToString();
					}
				
					//ステータスがＯＫ
					if (nStatusCode == 0)
					{
						eWWWStatus = WWWStatus.SUCCEEDED;
					}
					//ステータスが異常
					else
					{
						eWWWStatus = WWWStatus.FAILED;
					}
				}
				catch (Exception)
				{
					eWWWStatus = WWWStatus.FAILED;
				}
			}
			//エラーあり
			else
			{
				eWWWStatus = WWWStatus.FAILED;
			}
			
			// The finished WWW is released before the switch so that a retry below can start a new
			// one in m_WWW.
			m_WWW.Dispose();
			m_WWW = null;
		}
		//タイムアウト処理中
		else if (Time.realtimeSinceStartup - m_fRequestTime >= m_fTimeOut)
		{
			eWWWStatus = WWWStatus.TIMEOUT;
			m_WWW.Dispose();
			m_WWW = null;
		}
		
		switch (eWWWStatus)
		{
			case WWWStatus.SUCCEEDED:
				//端末登録の場合
				if (m_requestFunc == _deviceRegist)
				{
					//端末登録完了
					m_bDeviceRegist = true;
					
					//成功なのでリトライ処理をクリア
					m_requestFunc = null;
					
					//未読カウンタ取得処理開始
					UtilOs.GetPnoteMID();
					if (!string.IsNullOrEmpty(m_sMId))
					{
						_messageCounter();
					}
				}
				else
				{
					//メッセージカウンターだった場合
					if (m_requestFunc == _messageCounter)
					{
						// ＭＩＤクリア
						m_sMId = string.Empty;
					}
					// Any other successful request just ends; its builder is no longer kept for
					// retry.
					m_requestFunc = null;
				}
				break;
				
			case WWWStatus.FAILED:
			// Failure and timeout are handled alike.
			case WWWStatus.TIMEOUT:
				//リトライ回数上限に達していない場合
				if (m_nRetryCount < RETRY_COUNT_MAX)
				{
					m_nRetryCount++;
					if (m_requestFunc != null)
					{
						// The builder reposts with the stored fields, and _post gives the retry a
						// fresh timestamp, nonce and signature.
						m_requestFunc();
					}
				}
				//リトライ回数上限に達しているのでリトライ処理をクリア
				else
				{
					m_requestFunc = null;
				}
				break;
				
			case WWWStatus.BUSY:
				break;
		}
	}
	
	//*************************************************************************
	// EventHandler
	//*************************************************************************
	
	// ポーズ処理
	public void OnApplicationPause(bool bPause)
	{ 
		// アプリからのポーズ解除時は端末トークンを更新する
		if (!bPause)
		{
			StartCoroutine("_updateDeviceToken");
		}
	}
	
	//*************************************************************************
	// メソッド
	//*************************************************************************
	
	//端末登録
	public void sendDeviceRegist()
	{
		//端末登録リクエスト
		if (m_requestFunc != _deviceRegist)
		{
			m_bDeviceRegistRequest = true;
		}
	}

	//端末登録解除
	public void sendDeviceUnregist()
	{
		m_nRetryCount = 0;
        // Unregistering is posted at once rather than through the Update flag.
        _deviceUnregist();
	}
	
	//メッセージ登録
	public void sendMessageRegist(string sReceiverId, string sMessage, int nBadge = 1, string sSound = null, string sLaunchOption = null)
	{
		m_sReceiverId = sReceiverId;
		m_sMessage    = sMessage;
		m_nBadge      = nBadge;
		m_sSound      = sSound;
		m_sLaunchOption = sLaunchOption;
		
		m_nRetryCount = 0;
		// Posts immediately, without waiting for registration.
		_messageRegist();
	}
	private void _messageRegist()
	{
		m_requestFunc   = _messageRegist;
		
		// Parameters are ordered by the default string comparer of SortedDictionary, and that
		// order carries into the signature base string.
		SortedDictionary<string, string> aParams = new SortedDictionary<string, string>();
		aParams.Add("app_id",       APP_ID);
		aParams.Add("api_version",  API_VERSION);
		
		aParams.Add("sender_guid",    ComUser.UserId.ToString());
		aParams.Add("receiver_guids", m_sReceiverId);
		aParams.Add("message",        m_sMessage);
		// The badge is sent only above 1, so the default of 1 or any smaller value omits the
		// field.
		if (m_nBadge > 1)
		{
			aParams.Add("badge", m_nBadge.ToString());
		}
		
		if (!string.IsNullOrEmpty(m_sSound))
		{
			aParams.Add("sound", m_sSound);
		}
		if (!string.IsNullOrEmpty(m_sLaunchOption))
		{
			aParams.Add("launch", m_sLaunchOption);
		}
		
		_post("message/regist", ref aParams);
	}
	
	//タグ登録
	public void sendTagRegist(string sTags)
	{
		m_sTags = sTags;
		
		m_nRetryCount = 0;
		_tagRegist();
	}
	private void _tagRegist()
	{
		m_requestFunc   = _tagRegist;
				
		SortedDictionary<string, string> aParams = new SortedDictionary<string, string>();
		aParams.Add("app_id",      APP_ID);
		aParams.Add("device_id",   ComUser.Uuid);
		
		// guid is added only once a user id is known (>= 0); otherwise tags are registered under
		// device_id alone.
		if (ComUser.UserId >= 0)
		{
			aParams.Add("guid",        ComUser.UserId.ToString());
		}
		aParams.Add("tags",        m_sTags);
		aParams.Add("api_version", API_VERSION);
		
		_post("tag/regist", ref aParams);
	}
	
	//端末トークン取得
	private IEnumerator _updateDeviceToken()
	{
		m_bUpdateDeviceToken = true;
				
		// Waits on whatever UtilOs.GetDeviceToken yields before the token is checked.
		yield return UtilOs.GetDeviceToken();
		
		m_bDeviceToken = UtilOs.isAvailableDeviceToken();
		
		//iOSプッシュ通知用トークンの取得に成功していれば、端末登録リクエスト
		if (m_bDeviceToken)
		{
			sendDeviceRegist();
		}
	}

	//端末登録
	private void _deviceRegist()
	{
		m_requestFunc = _deviceRegist;
		
		SortedDictionary<string, string> aParams = new SortedDictionary<string, string>();
		aParams.Add("device_id",    ComUser.Uuid);
		aParams.Add("device_token", UtilOs.DeviceToken);
		// When started from Update the user id is already >= 0; retries reuse the current value.
		aParams.Add("guid",         ComUser.UserId.ToString());
		aParams.Add("app_id",       APP_ID);
		aParams.Add("app_version",  APP_VERSION);
		aParams.Add("os",           UtilOs.PnoteOsType);
		aParams.Add("os_version",   UtilOs.OsVersion);
		aParams.Add("timezone",     UtilOs.TimeZone);
		aParams.Add("language",     UtilOs.Language);
		aParams.Add("api_version",  API_VERSION);
		
		_post("device/regist", ref aParams);
	}
	
	//端末登録解除
	private void _deviceUnregist()
	{
		m_requestFunc = _deviceUnregist;
				
		SortedDictionary<string, string> aParams = new SortedDictionary<string, string>();
		aParams.Add("device_id",       ComUser.Uuid);
		aParams.Add("app_id",          APP_ID);
		aParams.Add("api_version",     API_VERSION);
				
		_post("device/unregist", ref aParams);
	}

	//未読カウンタ
	private void _messageCounter()
	{
		m_requestFunc = _messageCounter;
		
		SortedDictionary<string, string> aParams = new SortedDictionary<string, string>();
		aParams.Add("app_id",     APP_ID);
		aParams.Add("mid",        m_sMId);
		aParams.Add("os",         UtilOs.PnoteOsType);
		aParams.Add("api_version",API_VERSION);
		aParams.Add("device_id",  ComUser.Uuid);
		
		_post("message/counter", ref aParams);
	}
	
	// サーバリクエスト
	private void _post(string sAPI, ref SortedDictionary<string, string> aParams)
	{
		// The endpoint path is appended to the base URL, and that full URL is also part of the
		// signed string.
		string sUrl = BASE_URL + sAPI;

		SortedDictionary<string, string> aHeaderParams = new SortedDictionary<string, string>();
		aHeaderParams.Add("oauth_consumer_key",     APP_ID);
		aHeaderParams.Add("oauth_signature_method", "HMAC-SHA1");
		// A fresh timestamp and nonce are made on every post, retries included, so no two posts
		// share a signature.
		aHeaderParams.Add("oauth_timestamp",        Utility.GetCurrentUnixTime().ToString());
		aHeaderParams.Add("oauth_nonce",            Guid.NewGuid().ToString());
		aHeaderParams.Add("oauth_version",          "1.0");
	
		// Signing covers both the oauth_ header values and the body parameters. The builders use
		// no oauth_ keys, so the Add calls do not collide.
		SortedDictionary<string, string> aSignatureParams = new SortedDictionary<string, string>();
		foreach (KeyValuePair<string, string> kvp in aHeaderParams)
		{
			aSignatureParams.Add(kvp.Key, kvp.Value);
		}
		foreach (KeyValuePair<string, string> kvp in aParams)
		{
			aSignatureParams.Add(kvp.Key, kvp.Value);
		}
	
		string message = _createSignatureBaseString("POST", sUrl, aSignatureParams);

		// 署名キー
		string key  = SECRET_KEY+"&";
		
		// oauth_signature 生成
		HMACSHA1 hmacSha1 = new HMACSHA1( Encoding.UTF8.GetBytes(key) );
		try
		{
			string signature = Convert.ToBase64String( hmacSha1.ComputeHash(Encoding.UTF8.GetBytes(message)) );
			aHeaderParams.Add("oauth_signature", signature);
		}
		catch (CryptographicException)
		{
		}
		finally
		{
			// Clear releases the key material whether hashing succeeded or not.
			hmacSha1.Clear();
		}
		
		Dictionary<string, string> aHeaders = new Dictionary<string, string>();
		// The Authorization header lists the oauth_ values and the oauth_signature added above
		// when hashing succeeded; body parameters are not repeated in it.
		aHeaders.Add("Authorization", _createAuthorizationHeader(aHeaderParams));

		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> param in aParams)
		{
			// Null values are left out of the form body.
			if (param.Value != null)
			{
				form.AddField(param.Key, param.Value);
			}
		}

		m_WWW          = new WWW(sUrl, form.data, aHeaders);
		// The start time is recorded after the WWW is created; _wwwExec measures the timeout from
		// it.
		m_fRequestTime = Time.realtimeSinceStartup;
	}
	
	// ------------------------------------------
	// OAuth認証用関数群
	// ------------------------------------------
	private static string _createSignatureBaseString(string sMethod, string sBaseURL, SortedDictionary<string, string> aParams)
	{
		// Produces METHOD&escaped(url)&escaped(params), so the parameter string, already escaped
		// once, is escaped a second time as a whole.
		string _params = _retreaveParams(aParams);
		
		// signature_base_stringを生成し、署名用メッセージ作成
		string _message  = String.Format("{0}&{1}&{2}", sMethod, WWW.EscapeURL(sBaseURL), WWW.EscapeURL(_params));
		// Any lowercase percent-escape is uppercased, for example %2f becomes %2F.
		_message = Regex.Replace(_message, @"(%[0-9a-f][0-9a-f])", (Match match) => match.Value.ToUpper());
		return _message;
	}
	
	private static string _retreaveParams(SortedDictionary<string, string> aParams)
	{
		string str = string.Empty;
		foreach (KeyValuePair<string, string> kvp in aParams)
		{
			if (str.Equals(string.Empty))
			{
				// Keys are added as they are; only values are escaped, and pairs are joined with
				// "&" in sorted order.
				str = str + kvp.Key + "=" + WWW.EscapeURL(kvp.Value);
			}
			else
			{
				str = str + "&" + kvp.Key + "=" + WWW.EscapeURL(kvp.Value);
			}
		}
		
		str = Regex.Replace(str, @"(%[0-9a-f][0-9a-f])", (Match match) => match.Value.ToUpper());
		if(str.IndexOf("+")>=0)
		{
			// Every "+" left in the joined string becomes %20 before the outer escaping.
			str = str.Replace("+", "%20");
		}
		return str;
	}
	private string _createAuthorizationHeader(SortedDictionary<string, string> aParams)
	{
		StringBuilder builder = new StringBuilder("OAuth ");
		string str = string.Empty;
		foreach (KeyValuePair<string, string> kvp in aParams)
		{
			// Each entry becomes key="value", with both sides escaped and percent-escapes
			// uppercased.
			string header = string.Format("{0}=\"{1}\", ", WWW.EscapeURL(kvp.Key), WWW.EscapeURL(kvp.Value));
			header        = Regex.Replace(header, @"(%[0-9a-f][0-9a-f])",  (Match match) => match.Value.ToUpper() );
			builder.Append(header);
		}
		// Removes the trailing ", " left by the last entry; there are always at least five entries
		// here.
		builder.Remove(builder.Length - 2, 2);
		str = builder.ToString();
		return str;
	}
}
