//************************************************************************************************
//	システム依存FacebookUtility : Facebook連携
//************************************************************************************************

using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LitJson;

//*******************************
//	Facebook連携
//*******************************
public class RalvevanFacebook : MonoBehaviour
{
	private static string FACEBOOK_API_OAUTH        = "https://www.facebook.com/dialog/oauth?client_id={0}&redirect_uri={1}&scope={2}&state={3}";
	/// <summary>
	/// Filled with m_sAToken in _checkPermissions.
	/// </summary>
	private static string FACEBOOK_API_PERMISSIONS  = "https://graph.facebook.com/me/permissions?access_token={0}";
	private static string FACEBOOK_API_FEED         = "https://graph.facebook.com/me/feed";

	/// <summary>
	/// Login results passed to the onLogIn callback from LoginCallback.
	/// </summary>
	public const int LOGIN_STATUS_CANCELLED          = -2;
	public const int LOGIN_STATUS_FAILED             = -1;
	public const int   LOGIN_STATUS_NONE             =  0;
	public const int LOGIN_STATUS_SUCCEEDED          =  1;
	public const int   LOGIN_STATUS_OPEN_FB_LOGIN    =  2;
	/// <summary>
	/// Feed results kept in m_nFeedStatus and passed to the onFeed callback.
	/// </summary>
	public const int FEED_STATUS_CANT_GET_ACCESS_TOKEN = -2;
	public const int FEED_STATUS_FAILED        = -1;
	public const int 	FEED_STATUS_NONE             =  0;
	public const int 	FEED_STATUS_BUSY             =  1;
	public const int FEED_STATUS_SUCCEEDED     =  2;
	public const int FEED_STATUS_CANCELLED     =  3;
	public delegate void onLogIn (int nLogInResult);
	public delegate void onFeed  (int nFeedResult);

	public const int PHASE_NONE                   = 0;
	public const int PHASE_GET_FACEBOOK_STATE_WAIT= 1;
	public const int PHASE_FACEBOOK_LOGIN         = 2;
	public const int PHASE_GET_ACCESS_TOKEN       = 3;
	public const int PHASE_GET_ACCESS_TOKEN_WAIT  = 4;
	public const int PHASE_FEED                   = 5;
	
	private const int GET_ACCESS_TOKEN_RETRY_MIN = 3;
	private const int GET_ACCESS_TOKEN_RETRY_MAX = 12;
	private const float GET_ACCESS_TOKEN_RETRY_INTERVAL_1ST = 3.0f;
	private const float GET_ACCESS_TOKEN_RETRY_INTERVAL = 10.0f;

	//******************************
	//	メンバ変数
	//******************************
	private static RalvevanFacebook m_Instance;
	/// <summary>
	/// Text describing the outcome of the last login or feed callback.
	/// </summary>
	private static string m_sLastResponse = "";
	/// <summary>
	/// The callbacks are static so that the static _feedCallback can reach them.
	/// </summary>
	private static onLogIn     m_onLogIn;
	private static onFeed      m_onFeed;
	private static int         m_nFeedStatus = 0;
	
	/// <summary>
	/// LoginCallback does nothing while this is false, which is how CancelVerifying drops a late
	/// result.
	/// </summary>
	private bool     m_bLoginProcess = false;
	private string   m_sPermissions  = "";
	/// <summary>
	/// Token captured at login and before each feed; _checkPermissions needs it to be non-empty.
	/// </summary>
	private string   m_sAToken       = "";

	//*********************************
	//	プロパティ
	//*********************************
	public static RalvevanFacebook Instance
	{
		// Unlike Create alone, reading Instance makes the object on first use.
		get
		{
			if (m_Instance != null)
			{
				return m_Instance;
			}
			
			return Create();
		}
	}

	public static string LastResponse
	{
		get { return m_sLastResponse; }
	}

	public string UserId
	{
		get { return FB.UserId; }
	}

	public string AccessToken
	{
		// The setter stores the token used by CheckPermissions, while the getter always reads the
		// SDK's current token, so the two can differ.
		set { m_sAToken = value; }
		get { return FB.AccessToken; }
	}

	public string Permissions
	{
		get { return m_sPermissions; }
	}

	public int FeedStatus
	{
		get { return m_nFeedStatus; }
	}

	//********************************
	//	生成破棄
	//********************************
	static public RalvevanFacebook Create()
	{
		if (null == m_Instance)
		{
			GameObject inst    = new GameObject("RalvevanFacebook");
			m_Instance         = inst.AddComponent<RalvevanFacebook>();
		}
		return(m_Instance);
	}
	
	static public void Destroy()
	{
		// Only the static reference is cleared; the GameObject stays, and the next Create or
		// Instance makes a new one.
		m_Instance = null;
	}

	//*********************************
	//	メンバ関数
	//*********************************
	//-------------------------
	//	更新処理
	//-------------------------
	//	生成直後に行う処理
	void Awake()
	{
		 _init();
	}

	//	最初のフレームで行う処理
	void Start()
	{
	}
	
	//	フレーム更新
	void Update()
	{
	}
	
	//-------------------------
	//	アクセサ関数
	//-------------------------
	// ログイン セッション確立中？
	public bool IsLogIn()
	{
		return FB.IsLoggedIn;
	}

	//-------------------------
	//	アクセサ関数
	//-------------------------
	// ログイン開始
	public void StartLogIn(onLogIn callback)
	{
		m_bLoginProcess = true;
		m_onLogIn       = callback;
		// The callback and flag are set before the SDK call so LoginCallback finds them ready.
		FB.LogInWithPublishPermissions("publish_actions", LoginCallback);
	}

	// ログイン中止
	public void CancelVerifying()
	{
		m_bLoginProcess = false;
		m_onLogIn       = null;
	}

	// ログアウト 開始
	public void StartLogOut()
	{
		FB.LogOut();
	}

	// フィード Feed FeedDialog型
	public void FeedDialog(string sLinkName, string sLink, string sDescription, string sPictureURL, onFeed callback)
	{
		m_sAToken = FB.AccessToken;
		m_nFeedStatus = FEED_STATUS_BUSY;
		m_onFeed      = callback;
		
		FB.ShareLink(sLink, sLinkName, sDescription, sPictureURL, _feedCallback);
	}

	// フィード Feed API型
	public void FeedAPI(string sUserMessage, string sLinkName, string sLink, string sDescription, string sPictureURL, onFeed callback)
	{
		m_nFeedStatus = FEED_STATUS_BUSY;
		m_onFeed      = callback;
		m_sAToken     = FB.AccessToken;
		
		Dictionary<string, string> param = new Dictionary<string, string>()
		{
		    {"message",		sUserMessage	},
		    {"link",		sLink			},
		    {"name",		sLinkName		},
		    {"description",	sDescription	},
		    {"picture",		sPictureURL		}
		};

		FB.API("/me/feed", Facebook.HttpMethod.POST, _feedCallback, param);
	}
	
	//権限リスト
	public void CheckPermissions()
	{
		StartCoroutine("_checkPermissions");
	}
	
	//-------------------------
	//	プライベート関数
	//-------------------------
	//	初期化
	private void _init()
	{
	 	// Init is called only when the SDK is not yet initialized.
	 	if (!FB.IsInitialized) 
		{
    		FB.Init(OnInitComplete, OnHideUnity, null);
		}
	}

	// 初期化完了処理
	private void OnInitComplete()
	{
	}

	// Unity表示切替通知
	private void OnHideUnity(bool isGameShown)
	{
	}

	//=====================================================
	//	Facebook Callback
	//=====================================================
	//	Login
	private void LoginCallback(FBResult result)
	{
		if (!m_bLoginProcess)
		{
			return;
		}

		int nStatus = LOGIN_STATUS_NONE;
		
		// The checks run in order: an error means failure, no session without an error means
		// cancellation, and anything else is success.
		if (result.Error != null)
		{
			m_sLastResponse = "LoginCallback : Error Response:\n" + result.Error;
			nStatus         = LOGIN_STATUS_FAILED;
		}
		else if (!FB.IsLoggedIn)
		{
			m_sLastResponse = "LoginCallback : Cancelled by Player";
			nStatus         = LOGIN_STATUS_CANCELLED;
		}
		else
		{
			m_sLastResponse = "LoginCallback : Successful!";
			nStatus         = LOGIN_STATUS_SUCCEEDED;
		}
		
		// The token is refreshed whatever the outcome.
		m_sAToken = FB.AccessToken;

		if (m_onLogIn != null)
		{
			m_onLogIn(nStatus);
		}
	}

	//	Permissions
	private IEnumerator _checkPermissions()
	{
		// Without a token, nothing is requested and the previous permission text stays.
		if (!string.IsNullOrEmpty((m_sAToken)))
		{
			string sURL  = string.Format(FACEBOOK_API_PERMISSIONS, m_sAToken);
			var    www   = new WWW(sURL);
			yield return  www;
			
			string sPermissions = www.text;
			// Example: two entries "publish_actions" and "public_profile" produce "publish_actions
			// / public_profile".
			JsonData param = JsonMapper.ToObject(sPermissions);
	    	JsonData data  = NetUtil.GetJsonArray(param, "data");
			// When no "data" array is found, the earlier m_sPermissions is kept.
			if (data != null)
			{
				m_sPermissions = string.Empty;
				
				for (int i = 0; i < data.Count; i++)
				{
					if (i >= 1)
					{
						m_sPermissions += " / ";
					}
					m_sPermissions += NetUtil.GetJsonString(data[i], "permission");
				}
			}
			www.Dispose();
		}
	}
	
	//　Feed
	private void _feedPC()
	{
	}
	
	static public void _feedCallback(FBResult result)
	{
		// The status starts as failed, so an error or an empty body ends as failed.
		m_nFeedStatus = FEED_STATUS_FAILED;
		
		if (!string.IsNullOrEmpty(result.Error))
		{
		}
		else if (!(string.IsNullOrEmpty(result.Text)))
		{
			// Any body containing "postId" or "id" as a quoted key counts as success; any other
			// non-empty body counts as cancelled.
			if (result.Text.Contains("\"postId\"") || result.Text.Contains("\"id\""))//キャンセルしても投稿した時と返ってくる値が同じ？
			{
				m_nFeedStatus = FEED_STATUS_SUCCEEDED;
			}
			else
			{
				m_nFeedStatus = FEED_STATUS_CANCELLED;
			}
		}
		
		if (m_nFeedStatus == FEED_STATUS_SUCCEEDED)
		{
			m_sLastResponse = "FeedCallback : Succeeded.";
		}
		else if (m_nFeedStatus == FEED_STATUS_CANCELLED)
		{
			m_sLastResponse = "FeedCallback : Cancelled.";
		}
		else
		{
			m_sLastResponse = "FeedCallback : Failed.";
		}
		
		if (m_onFeed != null)
		{
			// The callback receives the same status that FeedStatus now reports.
			m_onFeed(m_nFeedStatus);
		}
	}
}
