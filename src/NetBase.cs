/*
 * Base class for every server call. A subclass fills in DoRequest; Request resets the state, lets
 * the subclass set the endpoint and POST values, appends the session id and hands the URLRequest
 * to URLRequestManager. The manager then calls back DidSuccess or DidFailure, which unpack the
 * JSON reply, check the result code and data version, move State to SUCCESS, ERROR or FAILED, and
 * call the matching DoDid hook. Every call on an instance reuses the same URLRequest object.
 */
using UnityEngine;
using RequestJson = LitJson;

/// <summary>
/// ネット管理ベースクラス
/// </summary>
public abstract class NetBase
{
    public enum eState
    {
        NONE,
        EXECUTING,
        SUCCESS,
        ERROR,
        FAILED,
        NUM
    }


    /// <summary>
    /// Values set by this class are 0 for success, -1 for no parsable result, -2 for request error
    /// text, -3 for no www object or Request_Error, -4 for a timeout and -5 for still pending.
    /// Other values come from the server's "sc".
    /// </summary>
    private int m_ResultCode = -1;                                      //通信結果コード
    /// <summary>
    /// Updated only when a reply carries "fv", so it keeps the last version seen across calls.
    /// </summary>
    private int m_DataVerNo = -1;                                       //結果に含まれているデータバージョン
    protected bool m_ChkDataVerNo = true;                               //データバージョンのチェック有無

    /// <summary>
    /// The number of delayed retries in a row after a reply with no text, before switching to the
    /// retry wait.
    /// </summary>
    private const int RETRY_NUM = 10;
    private URLRequest m_Request;                                       //URLリクエスト
    private RequestJson.JsonData m_ResultJson;                          //結果json
    private string m_ActionName;                                        //アクション名
    private string m_ErrorText;                                         //エラーテキスト
    private string m_ErrorMessage;                                      //エラーメッセージ
    private int m_RetryNum;                                             //リトライ数
    private bool m_IsRetryEnabled;                                      //リトライ許可
    private bool m_IsTimeOut;                                           //タイムアウトフラグ
    private bool m_IsConnected;                                         //接続したか
    private eState m_State;                                             //状態


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public NetBase()
    {
        m_Request = new URLRequest();
    }


    /// <summary>
    /// アクション名取得
    /// </summary>
    /// <returns>アクション名</returns>
    public string ActionName { get { return m_ActionName; } }

    /// <summary>
    /// エラーテキスト取得
    /// </summary>
    /// <returns>エラーテキスト</returns>
    public string ErrorText { get { return m_ErrorText; } set { m_ErrorText = value; } }

    /// <summary>
    /// エラーメッセージ取得
    /// </summary>
    /// <returns>エラーメッセージ</returns>
    public string ErrorMessage { get { return m_ErrorMessage; } set { m_ErrorMessage = value; } }

    /// <summary>
    /// 通信結果コード取得
    /// </summary>
    /// <returns>通信結果コード</returns>
    public int ResultCode { get { return m_ResultCode; } set { m_ResultCode = value; } }

    /// <summary>
    /// データバージョン取得
    /// </summary>
    /// <returns>データバージョン</returns>
    private int DataVerNo { get { return m_DataVerNo; } }

    /// <summary>
    /// リトライ許可の取得/設定
    /// </summary>
    /// <returns>リトライ許可</returns>
    public bool IsRetryEnabled { get { return m_IsRetryEnabled; } set{ m_IsRetryEnabled = value; } }

    /// <summary>
    /// タイムアウトをしたか取得
    /// </summary>
    /// <returns>タイムアウトをしたか</returns>
    public bool IsTimeOut { get { return m_IsTimeOut; } }

    /// <summary>
    /// 接続をしたか取得
    /// </summary>
    /// <returns>接続をしたか</returns>
    public bool IsConnected { get { return m_IsConnected; } }

    /// <summary>
    /// データバージョンのチェック有無の取得、設定
    /// </summary>
    /// <returns>データバージョンのチェック有無</returns>
    public bool ChkDataVerNo { get { return m_ChkDataVerNo; } set{ m_ChkDataVerNo = value; } }

    /// <summary>
    /// Stateの取得
    /// </summary>
    /// <returns>State</returns>
    public eState State { get { return m_State; } }

    /// <summary>
    /// Stateをクリア
    /// </summary>
    public void SetStateClear( )
    {
        // Only the state is reset; the result code, error texts and other flags keep their last
        // values.
        m_State = eState.NONE;
    }

    /// <summary>
    /// 通信エラー
    /// </summary>
    public void Request_Error()
    {

        //初期化
        m_Request.Refresh();

        // Puts the instance straight into FAILED with code -3 without sending anything. The
        // callbacks and the last action url are still reattached to the request object.
        m_Request.success = new DidReceiveSuccess(DidSuccess);
        m_Request.failure = new DidReceiveFailure(DidFailure);
        m_Request.url = m_ActionName;

        m_State = eState.FAILED;
        m_ErrorText = null;
        m_ErrorMessage = null;
        m_IsTimeOut = false;
        m_IsConnected = false;
        m_ResultCode = -3;

        m_RetryNum = 0;


    }

    /// <summary>
    /// リクエストをする
    /// </summary>
    /// <param name="args">任意のパラメータ</param>
    public void Request(params object[] args)
    {
        //初期化
        m_Request.Refresh();

        // Callbacks are bound again on every call, right after Refresh on the reused request
        // object.
        m_Request.success = new DidReceiveSuccess(DidSuccess);
        m_Request.failure = new DidReceiveFailure(DidFailure);

        m_State = eState.EXECUTING;
        m_ErrorText = null;
        m_ErrorMessage = null;
        m_IsTimeOut = false;
        m_IsConnected = true;
        // -5 marks a call that was sent but not yet answered; DidSuccess or DidFailure overwrites
        // it.
        m_ResultCode = -5;
        m_RetryNum = 0;

        // DoRequest must call SetAction, because the url below is taken from m_ActionName. Its
        // parameters are added before "sid", which therefore comes last.
        DoRequest(args);
        
        // セッションIDの追加
        if (ComUser.SessionId != null)
        {
            AddParam("sid", ComUser.SessionId);
        }


        // Retry-enabled calls use a 30 second timeout, and other calls use 120 seconds.
        if (m_IsRetryEnabled) {
            m_Request.TimeOut = 30f;
        }
        else {
            m_Request.TimeOut = 120f;
        }
        m_Request.url = m_ActionName;

        URLRequestManager.Instance.Request(m_Request);

    }

    /// <summary>
    /// 成功時の通知を受け取る
    /// </summary>
    /// <param name="www">unityのwwwクラス</param>
    public void DidSuccess(UnityTool.WWWEx www, bool encrypt)
    {


        RequestJson.JsonData jdata;
        bool HtmlFg = false;
        // A body whose first character is '<' is taken as HTML and not parsed, so it ends with
        // result code -1. Any other text is handed to JsonMapper.ToObject.
        if ( www.Text( ) != null && www.Text( ).Length > 0 && www.Text( )[0] == '<' ) HtmlFg = true;

        if ( !HtmlFg ) {
            jdata = RequestJson.JsonMapper.ToObject( www.Text( ) );
        }
        else {
            jdata = null;
        }


        //結果取り出し
        if (jdata != null)
        {
            // The payload lives under the top-level "param" object; a reply without it is treated
            // as having no result.
            if (NetUtil.ChkJsonArray(jdata, "param"))
            {
                m_ResultJson = NetUtil.GetJsonObject(jdata, "param");
            }
            else
            {
                m_ResultJson = null;    //結果なし
            }
        }
        else
        {
            m_ResultJson = null;        //結果なし
        }


        //結果コード
        if (m_ResultJson != null)
        {
            // "sc" must be present and numeric, or Parse throws before any hook runs.
            m_ResultCode = int.Parse(NetUtil.GetJsonString(m_ResultJson, "sc", null));
        }
        else
        {
            m_ResultCode = -1;
        }

        //データバージョン
        if (NetUtil.ChkJsonArray(m_ResultJson, "fv"))
        {
            m_DataVerNo = int.Parse(NetUtil.GetJsonString(m_ResultJson, "fv", null));
        }


        // シーケンスNo
        if (m_ResultJson != null && NetUtil.ChkJsonArray(m_ResultJson, "seq"))
        {
            long temp = -1;// パラメータの値
            string tempSeq = NetUtil.GetJsonString(m_ResultJson, "seq", null);

            if (tempSeq != null && tempSeq.Length > 0)
            {
                if (!long.TryParse(tempSeq, out temp))
                {
                    temp = -1;// 値の変換に失敗
                }
            }



            // Seq trace: "41" stores 41 and then adds one, giving 42, while "0" stores 0 without
            // incrementing. A negative, empty or non-numeric value leaves URLRequestManager.SeqNo
            // unchanged.
            if (temp >= 0)
            {
                // 取得結果が0以上
                URLRequestManager.SeqNo = temp;// サーバからのシーケンスNoを設定

                if (URLRequestManager.SeqNo > 0)
                {
                    URLRequestManager.SeqNo = URLRequestManager.SeqNo + 1;
                }
            }
        }


        // A data version newer than ComVersion.DataVerNo takes priority over every result code
        // except -19005, even over success. The error page is shown, no DoDid hook runs and the
        // call ends FAILED. Setting ChkDataVerNo to false skips this check.
        if (ComVersion.DataVerNo < m_DataVerNo && m_ChkDataVerNo && m_ResultCode != -19005)
        {
            //新データ強制ダウンロード
            SceneGame.SetErrorPage(eErrorType.NEW_DATA, 0, "新データ発生", true);

            /// ネットワークエラー状態へ
            m_State = eState.FAILED;
        }
        else if (IsSuccessResult())
        {
            //取得できたら時間情報更新
            ComUpdate.Instance.SetServerClockJdata(m_ResultJson, "st");

            // The hook runs before State becomes SUCCESS, so an exception thrown while a subclass
            // parses leaves State at EXECUTING.
            DoDidSuccess(m_ResultJson);
            m_State = eState.SUCCESS;
        }
        else
        {
            //エラー
            if (m_ResultJson != null)
            {
                // A reply with no param leaves an empty message rather than null.
                m_ErrorMessage = NetUtil.GetJsonString(m_ResultJson, "em", null);
            }
            else
            {
                m_ErrorMessage = string.Empty;
            }

            //--メンテ中のメッセージが別にあるときは置き換え
            if (NetUtil.ChkJsonArray(m_ResultJson, "maintenanceText"))
            {
                m_ErrorMessage = NetUtil.GetJsonString(m_ResultJson, "maintenanceText", null);
            }
           
            DoDidError(m_ResultJson);
            m_State = eState.ERROR;
        }


    }

    /// <summary>
    /// 失敗時の通知を受け取る
    /// </summary>
    /// <param name="www">unityのwwwクラス</param>
    /// <param name="timeout">タイムアウトしたか</param>
    public void DidFailure(UnityTool.WWWEx www, bool encrypt, bool timeout)
    {

        // A timeout gives code -4 and ends in FAILED without retrying.
        if (timeout) {
            m_ResultCode = -4;
            m_IsTimeOut = true;
        }
        else if (www != null) {
            // A www object with no text is retried instead of failing: State stays EXECUTING and
            // DoDidFailure is not called.
            if (www.Text() == null) {
                #region リトライ
                if (m_RetryNum < RETRY_NUM) {
                    if (m_RetryNum == 0) AddParam("rt", "1");       //リトライ情報
                    URLRequestManager.Instance.RequestDelay(m_Request, 30);
                    m_RetryNum++;
                    return;
                }
                URLRequestManager.Instance.RequestRetryWait(m_Request);    //省電力シーン移行
                // Retry trace: failures with m_RetryNum 0 to 9 each schedule a delayed resend, ten
                // in all. The eleventh failure goes to RequestRetryWait and resets the count to 1,
                // so later rounds get nine delayed resends and never add "rt" again.
                m_RetryNum = 1;
                return;
                #endregion
            }
            else {
                // A www object with text counts as an error response: code -2 with its error
                // string, or the literal "null" when it has none.
                m_ResultCode = -2;
                m_ErrorText = www.Error();
                if (m_ErrorText == null) m_ErrorText = "null";
            }
        }
        else {
            m_ResultCode = -3;
            m_ErrorText = "www:null";
        }

        // The subclass hook runs before State becomes FAILED.
        DoDidFailure();

        m_State = eState.FAILED;

    }

    /// <summary>
    /// リクエストをする（サブクラスでオーバーライド）
    /// </summary>
    /// <param name="args"></param>
    protected abstract void DoRequest(params object[] args);

    /// <summary>
    /// 通信処理後の成功したときの処理（サブクラスでオーバーライド）
    /// </summary>
    protected abstract void DoDidSuccess(RequestJson.JsonData jdata);

    /// <summary>
    /// 通信処理後のエラーが返ってきたときの処理（サブクラスでオーバーライド）
    /// </summary>
    protected abstract void DoDidError(RequestJson.JsonData jdata);

    /// <summary>
    /// 通信に失敗したときの処理（サブクラスでオーバーライド）
    /// </summary>
    protected abstract void DoDidFailure();

    /// <summary>
    /// 成功かどうかをチェックする（サブクラスでオーバーライド）
    /// </summary>
    protected virtual bool IsSuccessResult( )
    {
        // Only result code 0 counts as success; subclasses can change this by overriding.
        if ( ResultCode == 0 ) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 通信中か取得
    /// </summary>
    public virtual bool IsExecuting() {
        if (State == eState.EXECUTING) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 通信完了か取得
    /// </summary>
    public virtual bool IsSuccess( ) {
        if ( State == eState.SUCCESS ) {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 通信が失敗かどうか取得
	/// </summary>
    public virtual bool IsFailed( )
	{
        if ( State == eState.FAILED ) {
			return true;
		}

        return false;
	}

    /// <summary>
    /// アクション名設定
    /// </summary>
    /// <param name="action">アクション名</param>
    protected void SetAction( string action ) {
        // Request uses this value as the request url exactly as given.
        m_ActionName = action;
    }

    /// <summary>
    /// POST値追加
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="value">値</param>
    protected void AddParam( string key, string value ) {
        m_Request.AddParam(key, value);
    }

    /// <summary>
    /// POST値追加
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="value">値</param>
    protected void AddParam( string key, int value )
    {
        m_Request.AddParam( key, value.ToString( ) );
    }

    /// <summary>
    /// POST値追加
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="value">値</param>
    protected void AddParam(string key, long value) {
        m_Request.AddParam(key, value.ToString());
    }

    /// <summary>
    /// POST値追加(同一キーで複数の値を格納可能)
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="value">値</param>
    protected void AddParamAllay( string key, string value ) {
        m_Request.AddParamAllay(key, value);
    }

    /// <summary>
    /// POST値追加(同一キーで複数の値を格納可能)
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="value">値</param>
    protected void AddParamAllay( string key, int value )
    {
        m_Request.AddParamAllay( key, value.ToString( ) );
    }

    /// <summary>
    /// POST値追加(同一キーで複数の値を格納可能)
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="value">値</param>
    protected void AddParamAllay( string key, long value )
    {
        m_Request.AddParamAllay( key, value.ToString( ) );
    }


    /// <summary>
    /// 通信中かの取得
    /// </summary>
    public bool ChkAccess()
    {
        // This is the same test as IsExecuting, but this method cannot be overridden.
        if (m_State == eState.EXECUTING) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 通信が完了したかの取得
    /// </summary>
    public bool ChkSuccess()
    {
        if (m_State == eState.SUCCESS)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 通信にエラーが含まれているかの取得
    /// </summary>
    public bool ChkError()
    {
        if (m_State == eState.ERROR)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 通信が失敗かどうか取得
    /// </summary>
    public bool ChkFailed()
    {
        if (m_State == eState.FAILED)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 文字列置換
    /// </summary>
    public string ConvertSpecialChars(string a_raw_string, bool a_user_enter)
    {
        // A null input throws on the first Replace.
        string ret_string = a_raw_string;

        //複合化が必要な状況はここで
        ret_string = ret_string.Replace("&lt;", "<");
        ret_string = ret_string.Replace("&gt;", ">");
        ret_string = ret_string.Replace("&quot;", "\"");
        ret_string = ret_string.Replace("&apos;", "'");
        ret_string = ret_string.Replace("&#039;", "'");
        // "&amp;" is decoded last so that an escaped entity stays literal, e.g. "&amp;lt;" becomes
        // "&lt;" and not "<".
        ret_string = ret_string.Replace("&amp;", "&");

        // Without a_user_enter every CR and LF is removed, so "a\r\nb" gives "ab"; with it only CR
        // is removed, giving "a\nb".
        if (!a_user_enter)
        {
            ret_string = ret_string.Replace("\n", string.Empty);
            ret_string = ret_string.Replace("\r", string.Empty);
        }
        else
        {
            ret_string = ret_string.Replace("\r", string.Empty);
        }
        return ret_string;
    }
}
