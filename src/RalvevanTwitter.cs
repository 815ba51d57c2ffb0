/*
 * Signs a user in to Twitter with OAuth 1.0a and posts status updates, all driven by a per-frame
 * state machine held in m_nPhase. The public calls StartAuthorize, StartAccessToken and Tweet
 * mostly store a callback and set a phase. Update then starts the request-token, access-token and
 * tweet coroutines, watches for timeouts and invokes the callbacks. Each coroutine signs its
 * request through _post, which leaves the in-flight request in m_WWW and its start time in
 * m_fRequestTime for _checkTimeOut to read. The access token pair is read from and saved to
 * ComOption, so a saved pair puts the object straight into the ready phase when it wakes.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;
using LitJson;

/// <summary>
/// Twitterとの連携処理.
/// </summary>
public class RalvevanTwitter : MonoBehaviour
{
	#region Declaration and Definition
	/// <summary>
	/// 連携コールバック.
	/// </summary>
	/// <param name="nVerifierResult">The verifier result.</param>
	public delegate void onVerifier( int nVerifierResult );
	/// <summary>
	/// Values passed to the onVerifier callback: Update reports CANCELED, TIMEOUT or SUCCEEDED.
	/// </summary>
	public const int VERIFY_STATUS_CANCELED = -3;
	public const int VERIFY_STATUS_TIMEOUT = -2;
	public const int VERIFY_STATUS_FAILED = -1;
	public const int VERIFY_STATUS_NONE = 0;
	public const int VERIFY_STATUS_BUSY = 1;
	public const int VERIFY_STATUS_SUCCEEDED = 2;

	/// <summary>
	/// AccessToken取得コールバック.
	/// </summary>
	/// <param name="nATokenResult">The access token result.</param>
	public delegate void onAToken( int nATokenResult );
	/// <summary>
	/// Values passed to the onAToken callback: Update reports TIMEOUT, and _getAccessToken reports
	/// FAILED or SUCCEEDED.
	/// </summary>
	public const int ATOKEN_STATUS_TIMEOUT = -2;
	public const int ATOKEN_STATUS_FAILED = -1;
	public const int ATOKEN_STATUS_NONE = 0;
	public const int ATOKEN_STATUS_BUSY = 1;
	public const int ATOKEN_STATUS_SUCCEEDED = 2;
	
	/// <summary>
	/// ツイートコールバック.
	/// </summary>
	/// <param name="nTweetResult">The tweet result.</param>
	public delegate void onTweet( int nTweetResult );
	/// <summary>
	/// Also drives the PHASE_TWEET_WAIT branch of Update: BUSY means a request is in flight, and
	/// each negative value picks either a retry, a token reset or a return to ready.
	/// </summary>
	public const int TWEET_STATUS_DUPLICATE = -5;
	public const int TWEET_STATUS_WWW_ERROR = -4;
	public const int TWEET_STATUS_INVALID_ACCESS_TOKEN = -3;
	public const int TWEET_STATUS_TIMEOUT = -2;
	public const int TWEET_STATUS_FAILED = -1;
	public const int TWEET_STATUS_NONE = 0;
	public const int TWEET_STATUS_BUSY = 1;
	public const int TWEET_STATUS_SUCCEEDED = 2;

	/// <summary>
	/// 各処理フェイズ.
	/// </summary>
	private const int PHASE_ACCESS_TOKEN_ERROR = -2;
	/// <summary>
	/// Negative phases are resting states after an error. StartAuthorize leaves
	/// REQUEST_TOKEN_ERROR, and StartAccessToken leaves ACCESS_TOKEN_ERROR.
	/// </summary>
	private const int PHASE_REQUEST_TOKEN_ERROR = -1;
	private const int PHASE_NONE = 0;
	private const int PHASE_REQUEST_TOKEN_START = 1;
	private const int PHASE_REQUEST_TOKEN_WAIT = 2;
	private const int PHASE_VERIFIER_WAIT = 3;
	/// <summary>
	/// Idle phase after a verifier arrives: Update does nothing here until StartAccessToken moves
	/// it to ACCESS_TOKEN_START.
	/// </summary>
	private const int PHASE_ACCESS_TOKEN_PREV = 4;
	private const int PHASE_ACCESS_TOKEN_START = 5;
	private const int PHASE_ACCESS_TOKEN_WAIT = 6;
	/// <summary>
	/// Tweet is accepted only in this phase.
	/// </summary>
	private const int PHASE_READY = 10;
	private const int PHASE_TWEET = 20;
	private const int PHASE_TWEET_WAIT = 21;

	/// <summary>
	/// Twitterから返却されるエラーコード.
	/// </summary>
	private const int TWITTER_ERROR_CODE_INVALID_ACCESS_TOKEN = 89;
	/// <summary>
	/// Matched in _tweet against the "code" of each entry in the response's errors array.
	/// </summary>
	private const int TWITTER_ERROR_CODE_DUPLICATE = 187;

	/// <summary>
	/// リトライする最大数.
	/// </summary>
	private const int RETRY_COUNT_MAX = 2;

	// ベース情報.
	private const string TITLE_CONSUMER_KEY = "YOUR_CONSUMER_KEY";
	private const string TITLE_CONSUMER_SECRET = "YOUR_CONSUMER_SECRET";
	/// <summary>
	/// Sent as the oauth_callback parameter of the request-token request.
	/// </summary>
	private const string TITLE_CALLBACK_URL = "com.dorbetor.wee://twitter";	// コールバックURL.
	private const string TWITTER_API_REQUEST_TOKEN = "https://api.twitter.com/oauth/request_token";
	/// <summary>
	/// {0} is filled with the request token before the page is opened externally.
	/// </summary>
	private const string TWITTER_API_OAUTH_AUTHORIZE = "https://api.twitter.com/oauth/authorize?oauth_token={0}";
	private const string TWITTER_API_ACCESS_TOKEN = "https://api.twitter.com/oauth/access_token";
	private const string TWITTER_API_STATUSES_UPDATE = "https://api.twitter.com/1.1/statuses/update.json";

	// シングルトンインスタンス格納用.
	private static RalvevanTwitter m_Instance = null;
	
	/// <summary>
	/// The single in-flight request: each _post replaces it, and _checkTimeOut disposes it.
	/// </summary>
	private WWW m_WWW = null;
	private onVerifier m_onVerify = null;
	private onAToken m_onAToken = null;
	private onTweet m_onTweet = null;

	/// <summary>
	/// _post adds this as oauth_verifier to every signed request while it is non-empty, tweets
	/// included, and StartAuthorize is where it is emptied.
	/// </summary>
	private string m_sVerifier = string.Empty;

	/// <summary>
	/// Parsed from the request-token response, then used as oauth_token and as the second half of
	/// the signing key for the access-token request.
	/// </summary>
	private string m_sRToken = null;
	private string m_sRTokenSecret = null;
	/// <summary>
	/// Empty before loading and null after ClearAccessToken; IsAvailableAccessToken treats both as
	/// missing.
	/// </summary>
	private string m_sAToken = string.Empty;
	private string m_sATokenSecret = string.Empty;
	/// <summary>
	/// Last submitted text, compared in Tweet to turn a repeat into a local DUPLICATE without any
	/// request.
	/// </summary>
	private string m_sTweet = string.Empty;

	private int m_nPhase = PHASE_NONE;
	private int m_nVerifyStatus = VERIFY_STATUS_NONE;
	private int m_nATokenStatus = ATOKEN_STATUS_NONE;
	private int m_nTweetStatus = TWEET_STATUS_NONE;
	private int m_nPhasePrev = -1;

	/// <summary>
	/// Counts WWW_ERROR retries for the current tweet and is reset to 0 on every reported outcome.
	/// </summary>
	private int m_nRetry = 0;					// リトライカウント.

	/// <summary>
	/// Set by _post from realtimeSinceStartup, so the timeout is not affected by Time.timeScale.
	/// </summary>
	private float m_fRequestTime = 0;			// リクエスト時の時間（経過時間計測用）.
	/// <summary>
	/// Example: a request started at 100.0s with the default 30s times out on the first Update at
	/// or after 130.0s.
	/// </summary>
	private float m_fTimeOut = 30f;				// タイムアウト秒.
	#endregion



	#region Property
	/// <summary>
	/// Lazily builds the singleton through Create on first access.
	/// </summary>
	public static RalvevanTwitter Instance
	{
		get
		{
			if( m_Instance != null )
			{
				return m_Instance;
			}
			else
			{
				return Create();
			}
		}
	}
	public float TimeOut
	{
		get { return m_fTimeOut; }
		set { m_fTimeOut = value; }
	}
	public int TweetStatus
	{
		get { return m_nTweetStatus; }
	}
	public string _AccessToken
	{
		get { return m_sAToken; }
	}
	public string _AccessTokenSecret
	{
		get { return m_sATokenSecret; }
	}
	public int _Phase
	{
		get { return m_nPhase; }
	}
	#endregion

	#region Method Static
	/// <summary>
	/// AddComponent runs Awake at once on the new active GameObject, so any saved token is loaded
	/// before Create returns.
	/// </summary>
	public static RalvevanTwitter Create()
	{
		if( m_Instance == null )
		{
			GameObject root = new GameObject( "RalvevanTwitter" );
			m_Instance = root.AddComponent<RalvevanTwitter>();
		}
		return m_Instance;
	}
	/// <summary>
	/// Only the static reference is cleared; the next Instance access builds a new GameObject.
	/// </summary>
	public static void Destroy()
	{
		m_Instance = null;
	}
	#endregion
	#region MONO BEHAVIOUR
	private void Awake()
	{
		_init();
	}
	private void Start()
	{
	}
	/// <summary>
	/// Advances at most one phase step per frame. In the wait phases the coroutines set the success
	/// or error phase, and Update only handles the timeout.
	/// </summary>
	private void Update()
	{
		switch( m_nPhase )
		{
		case PHASE_NONE:
		{
		}break;

		case PHASE_REQUEST_TOKEN_START:
		{
			m_nPhase = PHASE_REQUEST_TOKEN_WAIT;
			// The phase moves to WAIT so later frames do not start a second coroutine.
			StartCoroutine( "_getRequestToken" );
		}break;

		case PHASE_REQUEST_TOKEN_WAIT:
		{
			// タイムアウト判定.
			if( _checkTimeOut() )
			{
				m_nVerifyStatus = VERIFY_STATUS_TIMEOUT;
				if( m_onVerify != null )
				{
					m_onVerify( m_nVerifyStatus );
				}
				m_nPhase = PHASE_REQUEST_TOKEN_ERROR;
			}
		}break;

		case PHASE_VERIFIER_WAIT:
		{
			// Polled every frame: -1 means cancel, 1 means success, and any other value keeps
			// waiting.
			int result = UtilOs.GetTwitterVerifierResult();
			if( result == -1 )
			{
				// キャンセルが返ってきた.
				m_nVerifyStatus = VERIFY_STATUS_CANCELED;
				if( m_onVerify != null )
				{
					m_onVerify( m_nVerifyStatus );
				}
				m_nPhase = PHASE_NONE;
			}
			else if( result == 1 )
			{
				// 成功が返ってきた.
				m_sVerifier = UtilOs.GetTwitterVerifier();
				m_nVerifyStatus = VERIFY_STATUS_SUCCEEDED;
				if( m_onVerify != null )
				{
					m_onVerify( m_nVerifyStatus );
				}
				// From here the caller must call StartAccessToken to exchange the verifier for an
				// access token.
				m_nPhase = PHASE_ACCESS_TOKEN_PREV;
			}
		}break;

		case PHASE_ACCESS_TOKEN_PREV:
		{
		}break;

		case PHASE_ACCESS_TOKEN_START:
		{
			m_nPhase = PHASE_ACCESS_TOKEN_WAIT;
			StartCoroutine( "_getAccessToken" );
		}break;

		case PHASE_ACCESS_TOKEN_WAIT:
		{
			// タイムアウト判定.
			if( _checkTimeOut() )
			{
				m_nATokenStatus = ATOKEN_STATUS_TIMEOUT;
				if( m_onAToken != null )
				{
					m_onAToken( m_nATokenStatus );
				}
				// StartAccessToken accepts this error phase, so the exchange can be retried
				// without signing in again.
				m_nPhase = PHASE_ACCESS_TOKEN_ERROR;
			}
		}break;

		case PHASE_READY:
		{
		}break;

		case PHASE_TWEET:
		{
			// m_nTweetStatus is already BUSY here, set by Tweet or by the retry branch below.
			StartCoroutine( _tweet() );
			m_nPhase = PHASE_TWEET_WAIT;
		}break;

		case PHASE_TWEET_WAIT:
		{
			// While BUSY only the timeout is checked, and _tweet overwrites the status when its
			// response arrives.
			if( m_nTweetStatus == TWEET_STATUS_BUSY )
			{
				// 処理中ならタイムアウトチェック.
				if( _checkTimeOut() )
				{
					// A timeout keeps the access token and returns to READY, so Tweet can be
					// called again at once.
					m_nRetry = 0;
					m_nTweetStatus = TWEET_STATUS_TIMEOUT;
					if( m_onTweet != null )
					{
						m_onTweet( m_nTweetStatus );
					}
					m_nPhase = PHASE_READY;
				}
			}
			else
			{
				// Every settled status chooses the next phase, then drops through to reset the
				// retry count and report to the callback.
				if( m_nTweetStatus == TWEET_STATUS_SUCCEEDED )
				{
					m_nPhase = PHASE_READY;
				}
				else if( m_nTweetStatus == TWEET_STATUS_FAILED )
				{
					m_nPhase = PHASE_READY;
				}
				else if( m_nTweetStatus == TWEET_STATUS_INVALID_ACCESS_TOKEN )
				{
					// ClearAccessToken also sets PHASE_NONE and wipes the saved pair, so the user
					// must authorize again.
					m_nPhase = PHASE_NONE;
					ClearAccessToken();
				}
				else if( m_nTweetStatus == TWEET_STATUS_DUPLICATE )
				{
					m_nPhase = PHASE_READY;
				}
				else if( m_nTweetStatus == TWEET_STATUS_WWW_ERROR )
				{
					// With RETRY_COUNT_MAX 2 there are at most three attempts: m_nRetry goes 0→1,
					// 1→2, then 2 fails the test. The break skips the callback, so the caller
					// hears only the final outcome.
					if( m_nRetry < RETRY_COUNT_MAX )
					{
						// リトライ回数が上限に達するまでやり直す.
						m_nRetry++;
						m_nPhase = PHASE_TWEET;
						m_nTweetStatus = TWEET_STATUS_BUSY;
						break;
					}
					else
					{
						// Once retries run out, the saved token is discarded and the callback
						// receives WWW_ERROR.
						ClearAccessToken();
						m_nPhase = PHASE_NONE;
					}
				}
				m_nRetry = 0;
				if( m_onTweet != null )
				{
					m_onTweet( m_nTweetStatus );
				}
			}
		}break;
		}
	}
	#endregion



	#region Method
	/// <summary>
	/// アクセストークンを再ロード.
	/// </summary>
	public void LoadAccessToken()
	{
		// Overwrites the phase with READY or NONE according to what ComOption holds, whatever
		// phase was active.
		_loadAccessToken();
	}
	/// <summary>
	/// アクセストークンを削除.
	/// </summary>
	public void ClearAccessToken()
	{
		// Memory fields become null while the saved values become empty strings, and both count as
		// missing in IsAvailableAccessToken.
		m_sAToken = null;
		m_sATokenSecret = null;
		ComOption.SetTwitterAToken( string.Empty, string.Empty );
		m_nPhase = PHASE_NONE;
	}
	/// <summary>
	/// アクセストークンを保持しているかどうか.
	/// </summary>
	public bool IsAvailableAccessToken()
	{
		if( string.IsNullOrEmpty(m_sAToken) || string.IsNullOrEmpty(m_sATokenSecret) )
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Twitter連携を開始する（認証画面を表示）.
	/// </summary>
	/// <param name="callback">認証の結果を返すコールバック.</param>
	public bool StartAuthorize( onVerifier callback )
	{
		// 通信不通時は終了.
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			return false;
		}
		
		// The callback is stored before the busy check, so a refused call still replaces the
		// previous callback.
		m_onVerify = callback;
		// Refused only while a request-token or access-token request is in flight; any other
		// phase, READY included, starts over.
		if( m_nPhase == PHASE_REQUEST_TOKEN_WAIT || m_nPhase == PHASE_ACCESS_TOKEN_WAIT )
		{
			// 連携中またはAccessToken取得中は返却.
			return false;
		}

		// ベリファイ値初期化.
		UtilOs.ResetTwitterVerifierResult();
		// Cleared so the request-token request is not signed with a stale oauth_verifier, which
		// _post would otherwise add.
		m_sVerifier = string.Empty;

		// 処理開始.
		m_nPhase = PHASE_REQUEST_TOKEN_START;
		return true;
	}
	/// <summary>
	/// 認証画面を処理途中で停止（Twitterへの問い合わせは継続中）.
	/// </summary>
	public void CancelVerifying()
	{
		// 認証画面待機フェイズなら、処理終了.
		m_onVerify = null;
		// The callback is dropped first, so cancelling never reports. A request-token coroutine
		// still running will later set VERIFIER_WAIT and open the page.
		if( m_nPhase == PHASE_VERIFIER_WAIT )
		{
			m_nPhase = PHASE_NONE;
		}
	}
	/// <summary>
	/// PIN値をVerifierとして設定する.
	/// </summary>
	/// <param name="sPIN">Set PIN code.</param>
	public void SetPINCode( string sPIN )
	{
		// Used as oauth_verifier by later signed requests; the phase is not changed.
		m_sVerifier = sPIN;
	}
	/// <summary>
	/// AccessTokenの取得開始.
	/// </summary>
	public bool StartAccessToken( onAToken callback )
	{
		// 通信不通時は終了.
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			return false;
		}

		m_onAToken = callback;
		// Accepted only after a verifier arrives or after an earlier access-token failure.
		if( m_nPhase == PHASE_ACCESS_TOKEN_PREV || m_nPhase == PHASE_ACCESS_TOKEN_ERROR )
		{
			// AccessToken取得開始.
			m_nPhase = PHASE_ACCESS_TOKEN_START;
			return true;
		}
		return false;
	}
	/// <summary>
	/// ツイートする.
	/// </summary>
	public bool Tweet( string sTweet, onTweet callback )
	{
		// チェック.
		// 連携の準備が出来ていない時.
		if( m_nPhase != PHASE_READY )
		{
			return false;
		}

		// ツイートが140文字を超えるものは弾く.
		if( sTweet.Length > 140 )
		{
			return false;
		}

		// 通信不通時は終了.
		if( Application.internetReachability == NetworkReachability.NotReachable )
		{
			return false;
		}

		// AccessToken未取得.
		if( IsAvailableAccessToken() == false )
		{
			return false;
		}

		// 前回と同じツイートの場合は送信せず重複扱いにする.
		if( (m_nTweetStatus == TWEET_STATUS_SUCCEEDED || m_nTweetStatus == TWEET_STATUS_DUPLICATE) && m_sTweet.Equals( sTweet ) == true )
		{
			m_nPhase = PHASE_TWEET_WAIT;
			m_nTweetStatus = TWEET_STATUS_DUPLICATE;
		}
		else
		{
			m_nPhase = PHASE_TWEET;
			m_nTweetStatus = TWEET_STATUS_BUSY;
		}

		// ツイート、コールバック、リトライカウントを保存.
		m_sTweet = sTweet;
		m_onTweet = callback;
		// A new tweet starts with a fresh retry budget.
		m_nRetry = 0;
		return true;
	}
	#endregion



	#region PRIVATE
	/// <summary>
	/// 初期化.
	/// </summary>
	private void _init()
	{
		m_nTweetStatus = TWEET_STATUS_NONE;
		_loadAccessToken();
	}
	/// <summary>
	/// アクセストークンの取得.
	/// </summary>
	private void _loadAccessToken()
	{
		// Either value missing leaves the object in PHASE_NONE, so it must be authorized again.
		m_sAToken = ComOption.TwitterAToken;
		m_sATokenSecret = ComOption.TwitterATokenSecret;
		if( string.IsNullOrEmpty(m_sAToken) == false && string.IsNullOrEmpty(m_sATokenSecret) == false )
		{
			m_nPhase = PHASE_READY;
		}
		else
		{
			m_nPhase = PHASE_NONE;
		}
	}
	/// <summary>
	/// RequestTokenを取得.
	/// </summary>
	private IEnumerator _getRequestToken()
	{
		// The dictionary keeps parameters sorted by key with the default string comparer, because
		// the signature base string lists them in sorted order.
		SortedDictionary<string, string> aParams = new SortedDictionary<string, string>();
		aParams.Add( "oauth_callback", TITLE_CALLBACK_URL );
		// No token exists yet, so the signing key is the consumer secret followed by "&" and an
		// empty token secret.
		string sKey = TITLE_CONSUMER_SECRET + "&";
		_post( TWITTER_API_REQUEST_TOKEN, ref aParams, null, sKey );
		yield return m_WWW;

		// リクエストトークンの取得に失敗した.
		if( string.IsNullOrEmpty(m_WWW.error) == false )
		{
			m_nPhase = PHASE_REQUEST_TOKEN_ERROR;
			yield break;
		}

		// The response is form-encoded. For example, "oauth_token=abc&oauth_token_secret=def"
		// gives abc and def; a missing field gives an empty string and leads to the error phase.
		m_sRToken = Regex.Match( m_WWW.text, "oauth_token=([^&]+)" ).Groups[1].Value;
		m_sRTokenSecret = Regex.Match( m_WWW.text, "oauth_token_secret=([^&]+)" ).Groups[1].Value;

		// リクエストトークンが取得出来たら認証画面を表示する.
		if( string.IsNullOrEmpty(m_sRToken) == false && string.IsNullOrEmpty(m_sRTokenSecret) == false )
		{
			// The authorize page opens outside the app, and the verifier comes back through
			// UtilOs, which Update polls.
			Application.OpenURL( string.Format( TWITTER_API_OAUTH_AUTHORIZE, m_sRToken ) );
			m_nPhase = PHASE_VERIFIER_WAIT;
		}
		else
		{
			m_nPhase = PHASE_REQUEST_TOKEN_ERROR;
		}
	}
	/// <summary>
	/// AccessTokenを取得.
	/// </summary>
	private IEnumerator _getAccessToken()
	{
		SortedDictionary<string, string> aParams = new SortedDictionary<string, string>();

		// AccessToken取得用のKey
		string sKey = TITLE_CONSUMER_SECRET + "&" + m_sRTokenSecret;
		// No body parameters: the request token goes in as oauth_token, and m_sVerifier is added
		// as oauth_verifier by _post.
		_post( TWITTER_API_ACCESS_TOKEN, ref aParams, m_sRToken, sKey );
		yield return m_WWW;

		// アクセストークンの取得に失敗した.
		if( string.IsNullOrEmpty(m_WWW.error) == false )
		{
			m_nPhase = PHASE_ACCESS_TOKEN_ERROR;
			m_nATokenStatus = ATOKEN_STATUS_FAILED;
		}
		else
		{
			// AccessToken取得成功判定.
			m_sAToken = Regex.Match( m_WWW.text, "oauth_token=([^&]+)" ).Groups[1].Value;
			m_sATokenSecret = Regex.Match( m_WWW.text, "oauth_token_secret=([^&]+)" ).Groups[1].Value;

			if( string.IsNullOrEmpty(m_sAToken) == false && string.IsNullOrEmpty(m_sATokenSecret) == false )
			{
				// 取得成功時はトークン情報をローカルに保存
				ComOption.SetTwitterAToken( m_sAToken, m_sATokenSecret );
				m_nPhase = PHASE_READY;
				m_nATokenStatus = ATOKEN_STATUS_SUCCEEDED;
			}
			else
			{
				m_nPhase = PHASE_ACCESS_TOKEN_ERROR;
				m_nATokenStatus = ATOKEN_STATUS_FAILED;
			}
		}

		// コールバックが登録されていたら実行.
		if( m_onAToken != null )
		{
			// Runs for both success and failure; a timeout is reported by Update instead.
			m_onAToken( m_nATokenStatus );
		}
	}
	/// <summary>
	/// ツイート.
	/// </summary>
	private IEnumerator _tweet()
	{
		SortedDictionary<string, string> aParams = new SortedDictionary<string, string>();
		aParams.Add( "status", m_sTweet );
		// The signing key pairs the consumer secret with the access token secret.
		string key = TITLE_CONSUMER_SECRET + "&" + m_sATokenSecret;
		_post( TWITTER_API_STATUSES_UPDATE, ref aParams, m_sAToken, key );
		yield return m_WWW;

		// 初期ステータスは「失敗」.
		m_nTweetStatus = TWEET_STATUS_FAILED;

		// 通信自体が失敗した.
		if( string.IsNullOrEmpty(m_WWW.error) == false )
		{
			m_nTweetStatus = TWEET_STATUS_WWW_ERROR;
			yield break;
		}

		// 初めの通信は成功したが取得したデータに不備がある.
		// 「errors」を含んでいるデータは不備があるとしている.
		if( m_WWW.text.Contains( "\"errors\"" ) == false )
		{
			m_nTweetStatus = TWEET_STATUS_SUCCEEDED;
			yield break;
		}
		else
		{
			// 正常に終了出来なかったので、エラーコードを取得しステータスを確認する.
			JsonData aJsonData = JsonMapper.ToObject( m_WWW.text );
			JsonData aArray = NetUtil.GetJsonArray( aJsonData, "errors" );
			for( int i = 0; i < aArray.Count; i++ )
			{
				int nCode = NetUtil.GetJsonInt( aArray[i], "code", -1 );
				if( nCode == TWITTER_ERROR_CODE_INVALID_ACCESS_TOKEN )
				{
					m_nTweetStatus = TWEET_STATUS_INVALID_ACCESS_TOKEN;
					break;
				}
				else if( nCode == TWITTER_ERROR_CODE_DUPLICATE )
				{
					// 重複エラー.
					m_nTweetStatus = TWEET_STATUS_DUPLICATE;
					break;
				}
			}
		}
	}
	/// <summary>
	/// WWW クエリ送信前作業.
	/// </summary>
	private void _post( string sURL, ref SortedDictionary<string,string> aParams, string sOAuthToken, string sKey )
	{
		SortedDictionary<string, string> aOAuths = new SortedDictionary<string, string>();
		aOAuths.Add( "oauth_consumer_key", TITLE_CONSUMER_KEY );
		aOAuths.Add( "oauth_signature_method", "HMAC-SHA1" );
		// A fresh timestamp and a GUID nonce make every signed request unique.
		aOAuths.Add( "oauth_timestamp", Utility.GetCurrentUnixTime().ToString() );
		aOAuths.Add( "oauth_nonce", System.Guid.NewGuid().ToString() );
		aOAuths.Add( "oauth_version", "1.0" );
		if( string.IsNullOrEmpty(sOAuthToken) == false )
		{
			aOAuths.Add( "oauth_token", sOAuthToken );
		}
		if( string.IsNullOrEmpty( m_sVerifier ) == false )
		{
			aOAuths.Add( "oauth_verifier", m_sVerifier );
		}

		// OAuth and body parameters are merged for signing. Add throws ArgumentException if
		// aParams repeats an oauth_ key.
		SortedDictionary<string, string> aParameters = new SortedDictionary<string, string>();
		foreach( KeyValuePair<string, string> p in aOAuths )
		{
			aParameters.Add( p.Key, p.Value );
		}
		foreach( KeyValuePair<string, string> p in aParams )
		{
			aParameters.Add( p.Key, p.Value );
		}

		// The base string covers every parameter except oauth_signature, which is added only after
		// it is computed.
		string sBase = _createSignatureBaseString( "POST", sURL, aParameters );
		HMACSHA1 hmac = new HMACSHA1( Encoding.UTF8.GetBytes(sKey) );
		try {
			string sSignature = Convert.ToBase64String( hmac.ComputeHash(Encoding.UTF8.GetBytes(sBase)) );
			aOAuths.Add("oauth_signature", sSignature);
		}
		catch( CryptographicException ) {
		}
		finally {
			// Clear releases the key bytes held by the HMAC object whether or not hashing
			// succeeded.
			hmac.Clear();
		}

		Dictionary<string, string> aHeaders = new Dictionary<string, string>();
		// The header carries only the OAuth fields; body parameters travel in the form and appear
		// only in the signature.
		aHeaders.Add( "Authorization", _createAuthorizationHeader(aOAuths) );
		if( aParams.Count > 0 )
		{
			WWWForm w3Form = new WWWForm();
			foreach( KeyValuePair<string, string> p in aParams )
			{
				if( p.Value != null )
				{
					w3Form.AddField( p.Key, p.Value );
				}
			}
			m_WWW = new WWW( sURL, w3Form.data, aHeaders );
		}
		else
		{
			// A zero-length body rather than null keeps the request on the constructor that takes
			// post data and headers.
			m_WWW = new WWW( sURL, new byte[0], aHeaders );
		}
		// Starts the timeout clock read by _checkTimeOut.
		m_fRequestTime = Time.realtimeSinceStartup;
	}
	/// <summary>
	/// Builds METHOD&amp;url&amp;params with the parameter string encoded a second time, then
	/// uppercases lowercase hex escapes, for example %3a becomes %3A.
	/// </summary>
	private static string _createSignatureBaseString( string sMethod, string sBaseURL, SortedDictionary<string,string> aParams )
	{
		string sParams = _retreaveParams( aParams );
		string sURL = string.Format( "{0}&{1}&{2}", sMethod, WWW.EscapeURL(sBaseURL), WWW.EscapeURL(sParams) );
		sURL = Regex.Replace( sURL, "(%[0-9a-f][0-9a-f])",
		delegate(Match m)
		{
			return m.Value.ToUpper();
		});
		return sURL;
	}
	/// <summary>
	/// Joins key=escapedValue pairs with &amp; in dictionary order, uppercases hex escapes, and
	/// turns any remaining '+' into %20.
	/// </summary>
	private static string _retreaveParams( SortedDictionary<string,string> aParams )
	{
		string sResult = string.Empty;
		foreach( KeyValuePair<string, string> p in aParams )
		{
			if( sResult.Equals(string.Empty) )
			{
				sResult = sResult + p.Key + "=" + WWW.EscapeURL(p.Value);
			}
			else
			{
				string sTmp = sResult;
				sResult = sTmp + "&" + p.Key + "=" + WWW.EscapeURL(p.Value);
			}
		}
		sResult = Regex.Replace( sResult, "(%[0-9a-f][0-9a-f])",
		delegate(Match m)
		{
			return m.Value.ToUpper();
		});
		if( sResult.IndexOf("+") >= 0 )
		{
			sResult = sResult.Replace( "+", "%20" );
		}
		return sResult;
	}
	/// <summary>
	/// Produces OAuth key="value", key="value" pairs. _post always supplies at least five entries,
	/// so the trailing ", " stripped at the end is always there.
	/// </summary>
	private string _createAuthorizationHeader( SortedDictionary<string,string> aParams )
	{
		StringBuilder sbHeader = new StringBuilder( "OAuth " );
		string sHeader = string.Empty;
		foreach (KeyValuePair<string, string> p in aParams)
		{
			string sTmp = string.Format( "{0}=\"{1}\", ", WWW.EscapeURL(p.Key), WWW.EscapeURL(p.Value) );
			sTmp = Regex.Replace( sTmp, "(%[0-9a-f][0-9a-f])",
			delegate(Match m)
			{
				return m.Value.ToUpper();
			});
			sbHeader.Append( sTmp );
		}
		sbHeader.Remove( sbHeader.Length - 2, 2 );
		sHeader = sbHeader.ToString();
		return sHeader;
	}
	/// <summary>
	/// TimeOut判定.
	/// </summary>
	private bool _checkTimeOut()
	{
		// Only called in wait phases after _post has set m_WWW. On timeout the request is disposed
		// and the field nulled.
		if( Time.realtimeSinceStartup - m_fRequestTime >= m_fTimeOut )
		{
			// TimeOutになったら停止.
			m_WWW.Dispose();
			m_WWW = null;
			return true;
		}
		return false;
	}
	#endregion
}
