/*
 * Holds one HTTP request to a server: its URL, its key/value parameters, success and failure
 * delegates, and elapsed-time timeout tracking. CreateWWWForm turns the parameters into a JSON
 * object, encodes it through NetSystem into a URL-safe "param" field, and derives a "key" field
 * from that string. Begin builds the form and starts a UnityTool.WWWEx, keeping the URL and form
 * so Retry can replay them once. UpdateElapsedTime feeds IsTimeOut, and Result sends the outcome
 * to the delegates and disposes the request.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;


//=============================================================================
// 
//=============================================================================
public class URLRequestParam
{
    /// <summary>
    /// One request parameter. mAllay marks values that are gathered into a JSON array by key, and
    /// mSetFg is scratch state used by GetSendParamString to write each such key once.
    /// </summary>
    private string mKey;
    private string mValue;
    private bool mAllay = false;
    private bool mSetFg = false;

	//------------------------------------------------------------
	public
	URLRequestParam( string key, string value )
	{
		mKey = key;
		mValue = value;
		mAllay = false;
		mSetFg = false;
	}
	public
	URLRequestParam( string key, string value, bool allay )
	{
		mKey   = key;
		mValue = value;
		mAllay = allay;
		mSetFg = false;
	}
	//------------------------------------------------------------
	public string key{	get{ return mKey; } }
	public string value{	get{ return mValue; } }
	public bool Allay{	get{ return mAllay; } }
	public bool SetFg{
		get{ return mSetFg; }
		set{ mSetFg = value; }
	}
	//------------------------------------------------------------
}

//=============================================================================
// 
//=============================================================================
public class URLRequest
{
    public const bool mEncryptionFg = false;
	
	public const float SHORT_TIMEOUT_SEC	= 30;
	/// <summary>
	/// Default for mTimeOut, in seconds of accumulated elapsed time.
	/// </summary>
	public const float DEFAULT_TIMEOUT_SEC	= 120;

    // 接続先URL
    private string mURL;
	/// <summary>
	/// Captured at Begin, used by Retry and then cleared.
	/// </summary>
	private string mURLBackup;

    /// <summary>
    /// URLRequestParam entries in insertion order, which sets the order of the JSON fields;
    /// Add1stParam puts an entry at the front.
    /// </summary>
    private ArrayList mParamList;

    DidReceiveSuccess		mDelegateSuccess = null;
    DidReceiveFailure		mDelegateFailure = null;
	private bool			mCompleted;
	private float			mTimeOut = DEFAULT_TIMEOUT_SEC;
	private float			mElapsedTime;
	private float			mPrevTime;
	private UnityTool.WWWEx	mWWW = null;

	/// <summary>
	/// The exact form sent by Begin, so a retry sends the same param and key fields.
	/// </summary>
	private UnityEngine.WWWForm mWwwFormBackup;

	private bool			mEmulation = false;

	//------------------------------------------------------------
	public
	URLRequest() : this( string.Empty, null, null )
	{
	}
	public
	URLRequest( string url ) : this( url, null, null )
	{
	}
	/// <summary>
	/// mTimeOut keeps its DEFAULT_TIMEOUT_SEC initializer; the constructors do not set it.
	/// </summary>
	public
	URLRequest( string url, DidReceiveSuccess success, DidReceiveFailure failure )
    {
		mURL				= url;
        mParamList          = new ArrayList();
		mDelegateSuccess	= success;
		mDelegateFailure	= failure;
		mCompleted			= false;
		mElapsedTime		= 0;
		mPrevTime			= 0;
    }
	//------------------------------------------------------------
    public bool Completed				{ get{ return mCompleted; } }
	public string url					{ get{ return mURL; } set{ mURL=value; } }
	public string URLBackup				{ get{ return mURLBackup; } }
	public DidReceiveSuccess success	{ get{ return mDelegateSuccess; } set{ mDelegateSuccess=value; } }
	public DidReceiveFailure failure	{ get{ return mDelegateFailure; } set{ mDelegateFailure=value; } }
	public float ElapsedTime			{ get{ return mElapsedTime; } }
	public bool Emulation				{ get{ return mEmulation; } set{ mEmulation = value; } }
	public ArrayList ParamList			{ get{ return mParamList; } }

	public float TimeOut			{ get{ return mTimeOut; } set{ mTimeOut = value; } }
	//------------------------------------------------------------
	public void AddParam( string key, string value )
	{
		URLRequestParam param = new URLRequestParam( key, value );
        mParamList.Add( param );
    }
	public void AddParamAllay( string key, string value )
	{
		URLRequestParam param = new URLRequestParam( key, value, true );
		mParamList.Add( param );
	}
	public void Add1stParam( string key, string value )
	{
		URLRequestParam param = new URLRequestParam( key, value );
		mParamList.Insert( 0, param );
	}
    //------------------------------------------------------------
    public WWWForm CreateWWWForm()
    {
		// With no parameters Begin creates the request without a form, and no seq entry is added.
		if( mParamList.Count == 0 ){
			return null;
		}

		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		
		if( URLRequestManager.SeqNo > 0 )
		{
			// Appended to mParamList itself, so the entry remains until Refresh clears the list.
			AddParam( "seq", URLRequestManager.SeqNo.ToString() );
		}
		
		// The JSON goes through ConvToBase64, then ConvCompress, then Base64 again. '+' and '/'
		// are then swapped for '-' and '_' so the value is URL-safe.
		string param = GetSendParamString();
		byte[] paramz;

		string param1 = NetSystem.ConvToBase64( param );
		NetSystem.ConvCompress( out paramz , param1 );
		string param2 = NetSystem.ConvToBase64( paramz );
		param2 = param2.Replace( "+", "-" );
		param2 = param2.Replace( "/", "_" );
		form.AddField( "param", param2 );

		// The key parameter is SHA-256 hash string of param parameter.
		// ここでkeyを計算しています。
		string key = NetSystem.ConvSha256( param2 );

		// Computed from param2 after its character swap, so any change to the encoding steps above
		// changes key as well; key gets the same swap.
		string key2 = NetSystem.ConvEncryptToBase64( System.Text.Encoding.UTF8.GetBytes( key ) );
		key2 = key2.Replace( "+", "-" );
		key2 = key2.Replace( "/", "_" );
		form.AddField( "key", key2 );

		form.AddField( "secure", "1" );

        return form;
    }
    //------------------------------------------------------------
    private string GetSendParamString()
    {
        string postParam = string.Empty;

		JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
		foreach( URLRequestParam param in mParamList )
		{
			param.SetFg = false;
		}

		foreach( URLRequestParam param in mParamList )
		{
			if( param.Allay && (param.SetFg==false) )
			{
				System.Collections.Generic.List<object> _allay = new System.Collections.Generic.List<object>();
				foreach( URLRequestParam param1 in mParamList )
				{
					if( param.key == param1.key )
					{
						_allay.Add( param1.value );
						param1.SetFg = true;
					}
				}
				NetUtil.WriteAllay( writer , param.key , _allay );
			}
		}
		foreach( URLRequestParam param in mParamList )
		{
			if( !param.Allay )
			{
	            NetUtil.WriteValue( writer, param.key, param.value );
			}
		}

		writer.WriteObjectEnd();

		postParam = writer.ToString();
        return postParam;
    }
    //------------------------------------------------------------
	public void
	DidReceiveSuccess( UnityTool.WWWEx www )
    {
		if( mDelegateSuccess != null ){
			// The second delegate argument is always false from this class.
			mDelegateSuccess( www ,false );
		}
    }
	//------------------------------------------------------------
	public void
	DidReceiveFailure( UnityTool.WWWEx www )
    {	
		if( mDelegateFailure != null ){
			// The third argument tells the failure delegate whether the timeout was reached.
			mDelegateFailure( www ,false , IsTimeOut() );
		}
    }
	//------------------------------------------------------------
	public void
	Failure()
    {	
		// Reports failure with no response and no timeout, and leaves mWWW untouched.
		if( mDelegateFailure != null ){
			mDelegateFailure( null ,false,false );
		}
    }

	//------------------------------------------------------------
	public void
	Begin()
	{
		// Timing restarts before the form is built; the URL and form are kept so Retry can replay
		// them.
		mElapsedTime = 0.0f;
		mPrevTime = Time.realtimeSinceStartup;
		
		UnityEngine.WWWForm form = CreateWWWForm();
		if( form == null ){
			mWWW = new UnityTool.WWWEx( mURL );
		} else {
			mWWW = new UnityTool.WWWEx( mURL, form );
		}
		mURLBackup = mURL;
		mWwwFormBackup = form;
	}
	public void
	Retry()
	{
		// Replays the form saved by Begin without calling CreateWWWForm again. The backups are
		// cleared afterwards, so one stored request is replayed per Begin.
		mElapsedTime = 0.0f;
		mPrevTime = Time.realtimeSinceStartup;
		if( mWwwFormBackup == null ){
			mWWW = new UnityTool.WWWEx( mURLBackup );
		} else {
			mWWW = new UnityTool.WWWEx( mURLBackup, mWwwFormBackup );
		}
		mURLBackup = null;
		mWwwFormBackup = null;
	}
	//------------------------------------------------------------
	public float
	UpdateElapsedTime()
	{
		// Adds only positive deltas of realtimeSinceStartup. For example, prev 10.0 and now 10.25
		// add 0.25; a zero or negative step adds nothing.
		float now = Time.realtimeSinceStartup;
		if( (now-mPrevTime) > 0.0f ){
			mElapsedTime += (now-mPrevTime);
		}
		mPrevTime = now;
		return 0.1f;
	}
	//------------------------------------------------------------
	public bool IsDone()
	{
		// Valid only between Begin or Retry and Result, since Result sets mWWW to null.
		return mWWW.IsDone();
	}
	//------------------------------------------------------------
	public bool IsTimeOut()
	{
		// Compares the accumulated time from UpdateElapsedTime, not wall-clock time since Begin.
		if( mTimeOut <= mElapsedTime ){
			return true;
		}
		return false;
	}
	//------------------------------------------------------------
	public void
	Result_Cancel()
	{
		this.DidReceiveFailure( null );
	}
	//------------------------------------------------------------
	public void
	Result()
	{
		// A timeout takes precedence even if the response has arrived: failure is reported with no
		// response and a true timeout flag.
		if( IsTimeOut() ){
			this.DidReceiveFailure( null );
			if( mWWW != null ){
				mWWW.Dispose();
			}
			mWWW = null;
			return;
		}

		// A null Error() counts as success; any error text goes to the failure delegate with the
		// response.
		if( mWWW.Error()==null ){
			this.DidReceiveSuccess( mWWW );
		}else{
			this.DidReceiveFailure( mWWW );
		}
		if( mWWW != null ){
			mWWW.Dispose();
			mWWW = null;
		}
	}
	//------------------------------------------------------------
	public void
	Refresh()
	{
		// Only the parameters are cleared, including any seq entry; the URL, delegates and retry
		// backups stay.
		mParamList.Clear();
	}
	//------------------------------------------------------------
}
