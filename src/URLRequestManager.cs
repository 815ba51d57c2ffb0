/*
 * Runs web requests in batches from one persistent component. Request adds to a pending list. Each
 * frame DoUpdate moves the whole list into an execution list and starts ExecuteRequest, which runs
 * the requests one after another. Failures can go through RequestRetryWait, which shows a retry
 * dialog, or through RequestDelay; both put the request back after a countdown of frames. DoUpdate
 * handles one case per frame in this order: running, waiting for the dialog, counting down,
 * pending.
 */
using	UnityEngine;
using	System.Collections;

public class URLRequestManager : MonoBehaviour
{
	public URLRequestManager()
	{
		// Instance points to the component whose constructor ran most recently.
		mInstance = this;
	}
	// Object
	public static URLRequestManager	Instance			{ get{ return mInstance; } }
	private static URLRequestManager	mInstance	= null;
	// Member
	private ArrayList					mRequestList;
	private ArrayList					mExecuteList;
	/// <summary>
	/// Static; set when a batch starts and cleared only when ExecuteRequest finishes.
	/// </summary>
	private static bool					mExecuting	= false;
	private     bool					mEmulation	= false;
	public      bool					Emulation	{ get{ return mEmulation; }
													  set{ mEmulation = value; } }
	private const float					EMULATION_WAIT_TIME	= 2.5f;
	/// <summary>
	/// Also true while requests are pending or a retry is waiting, so IsBusy covers more than
	/// Executing.
	/// </summary>
	private static bool					mIsBusy		= false;
	private URLRequest					mRetryRequest;
	/// <summary>
	/// Frames left before mRetryRequest is added back to the pending list.
	/// </summary>
	private static int					mRetryDelayCnt	= 0;
	private static bool					mRetryWaitFg	= false;
	public  static bool					RetryDialogFg	{ get{ return mRetryWaitFg; } }
	//SeqNo	(MonoBehavior初期化順序がまちまちなため、staticで処理すること)
	private static long					mSeqNo		= -1;
	public static long					SeqNo		{ get{ return mSeqNo; }
														  set{ mSeqNo = value; } }

	// ******************************************************************************
	// ■ プロパティ
	// ------------------------------------------------------------------------------
	// 商談中かどうか
	// ------------------------------------------------------------------------------
	public static bool	Executing
	{
		get{
			return mExecuting;
		}
	}
	// ******************************************************************************
	// ■ プロパティ
	// ------------------------------------------------------------------------------
	// Busy判定(実働中も、準備中も含む)
	// ------------------------------------------------------------------------------
	public static bool	IsBusy
	{
		get{
			if( mExecuting || mIsBusy ) return true;
			return false;
		}
	}

	// ******************************************************************************
	// ◎ 生成
	// ------------------------------------------------------------------------------
	public static void	Create( GameObject prefab )
	{
		// 存在しなければ生成
		if( GameObject.Find ("URLRequestManager") == false ){
			Instantiate( prefab, Vector3.zero, Quaternion.identity );
		}
	}
	
	
	// ******************************************************************************
	// ■ 初期化
	// ------------------------------------------------------------------------------
	public void Awake()
	{
		// Keeps the manager across scene loads. The static flags are reset here as well as the
		// lists.
		DontDestroyOnLoad(this);
		mRequestList = new ArrayList();
		mExecuteList = new ArrayList();
		mExecuting = false;
		mEmulation = false;
		mIsBusy    = false;
	}
	// ******************************************************************************
	// ■ 初期化
	// ------------------------------------------------------------------------------
	public void	Start ()
	{
	}
	// ******************************************************************************
	// ■ 実働部
	// ------------------------------------------------------------------------------
	private void	DoUpdate ()
	{
		// 商談中はリクエスト追加を待つ
		if( mExecuting ){
			// Requests added while a batch runs stay in mRequestList and become the next batch.
			mIsBusy = true;
			return;
		}
		// リトライ待機
		else
		if( mRetryWaitFg ){
			mIsBusy = true;
			switch( ComRetryAlart.GetInputButton() )
			{
			case ComRetryAlart.eButton.DECIDE:
				SetRetryWaitClear( true );
				break;
			case ComRetryAlart.eButton.CANCEL:
				SetRetryWaitClear( false );
				mRetryRequest.Result_Cancel();
				SceneGame.SetErrorPage( eErrorType.RETRY_CANCEL, 0, "タイトルに戻ります。", true );
				break;
			default:
				// 定型メッセージ表示OFF、他のシステムアラートがリクエストされている場合は、一旦取り消す
				if( ComDisp2DRetryAlart.DispFg == false && ComDisp2DRetryAlart.DispReq == false ){
					if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){
						SetRetryWaitClear( false );
						mRetryRequest.Result_Cancel();
					}else{
						SetRetryWaitClear( true );
					}
				}
				break;
			}
			return;
		}
		// リクエスト再開待ち
		else
		if( 0 < mRetryDelayCnt ){
			mIsBusy = true;
			// カウントダウンしてリクエストを再開
			mRetryDelayCnt --;
			// Example: a count of 10 is added back on the tenth frame. The else-if chain means the
			// pending list is sent on the frame after that.
			if( 0 < mRetryDelayCnt ) return;
			// リクエスト再開
			mRequestList.Add( mRetryRequest );
		}
		// リクエストリストにデータが存在していたら実行
		else
		if( 0 < mRequestList.Count ){
			mIsBusy = true;
			// エミュレーション処理
			if( Emulation ){
			}
			// リクエストリスト操作
			mExecuteList.Clear();
			// Copying and then clearing means new requests never join a batch that is already
			// running.
			foreach( object o in mRequestList ){
				mExecuteList.Add( o );
			}
			mRequestList.Clear();
			// 実行開始
			mExecuting = true;
			StartCoroutine( "ExecuteRequest" );
		}
		
		// Clears busy only when nothing is pending and nothing is running. The retry-wait branch
		// returns early, so busy stays true during the dialog.
		mIsBusy = (mIsBusy && mRequestList.Count <= 0 && mExecuting == false) ? false : mIsBusy;
	}
	// ******************************************************************************
	// ■ 実働部
	// ------------------------------------------------------------------------------
	public void	Update ()
	{
		SceneBase.ExecuteFunction (DoUpdate);
	}
	// ******************************************************************************
	// ■ マルチリクエスト実行処理
	// ------------------------------------------------------------------------------
	private IEnumerator		ExecuteRequest()
	{
		// AssetBundleManager flags are set to true around each stage or wait of the coroutine and
		// reset to false after it.
		AssetBundleManager.Instance.yield_urlrequestmanager_z = true;
		foreach( object execObj in mExecuteList ){
			URLRequest	request = (URLRequest)execObj;
			// エミュレータ処理
			if( Emulation || request.Emulation ){
				AssetBundleManager.Instance.yield_urlrequestmanager_a = true;
				// In emulation there is no network call: after the wait, success is reported with
				// null data.
				yield return StartCoroutine(UnityTool.Yield_Return_WaitForUrlRequest());
				AssetBundleManager.Instance.yield_urlrequestmanager_a = false;
				AssetBundleManager.Instance.yield_urlrequestmanager_b = true;
				SceneBase.ExecuteFunction<UnityTool.WWWEx> (request.DidReceiveSuccess, null);		// 受け取ったデータを上位に伝達
				AssetBundleManager.Instance.yield_urlrequestmanager_b = false;
			}
			// URLRequestが処理を設定していなかったら実行
			else{
				request.Begin();
				while ( request.IsDone() == false ){
					// On timeout the request retries only when URLBackup is set; otherwise the
					// loop stops and Result is still called.
					if ( request.IsTimeOut() ){
						if ( request.URLBackup != null ){
							request.Retry();
						}else{
							break;
						}
					}else{
						AssetBundleManager.Instance.yield_urlrequestmanager_c = true;
						yield return StartCoroutine(UnityTool.Yield_Return_WaitForUrlRequest());
						AssetBundleManager.Instance.yield_urlrequestmanager_c = false;
					}
				}
				AssetBundleManager.Instance.yield_urlrequestmanager_d = true;
				try {
					SceneBase.ExecuteFunction (request.Result);
				}
				catch( System.Exception e ){
					// Exceptions from Result are caught, so the rest of the batch still runs and
					// mExecuting is still cleared.
					string str = e.ToString();
				}
				AssetBundleManager.Instance.yield_urlrequestmanager_d = false;
			}
		}
		AssetBundleManager.Instance.yield_urlrequestmanager_z = false;
		mExecuting = false;
	}
	// ******************************************************************************
	// ■ WEBリクエストの発行
	// ------------------------------------------------------------------------------
	public void Request( URLRequest request )
	{
		// The request is picked up on the next DoUpdate frame that is not running, waiting or
		// counting down.
		mRequestList.Add( request );
		mIsBusy = true;
	}
	
	// ******************************************************************************
	// ■ WEBリクエストの発行
	// ------------------------------------------------------------------------------
	public void RequestDelay( URLRequest request, int frm )
	{
		// One slot only: a second call before the countdown ends replaces the earlier request.
		mRetryRequest  = request;
		mRetryDelayCnt = frm;
	}
	// ******************************************************************************
	// ■ WEBリクエストの発行
	// ------------------------------------------------------------------------------
	public void	RequestRetryWait( URLRequest request )
	{
		mRetryRequest = request;
		mRetryWaitFg  = true;

		// 別ダイアログがタッチ待ち中のため、リトライダイアログを取り消し
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){
		}else{
			ComRetryAlart.SetWindow();
		}
	}
	// ******************************************************************************
	// ■ リトライ選択のクリア
	// ------------------------------------------------------------------------------
	public void SetRetryWaitClear( bool retry )
	{
		mRetryWaitFg = false;
		// Retrying waits 10 frames before the stored request is added back to the pending list.
		if( retry ) mRetryDelayCnt = 10;	// 10Fリトライ再開まで待つ
	}
	
}
