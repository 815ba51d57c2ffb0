/*
 * Queues asset downloads and runs them in batches from one instance that persists across scene
 * loads. Request registers an AssetBundleRequest under its path in m_AssetDic and appends it to
 * m_RequestList. Update then moves the pending list into m_ExecuteList and starts the
 * ExecuteRequest coroutine, while m_Executing holds off further batches. A failure on a request
 * using the error window stores the error text and parks that request, with the rest of its batch,
 * in m_FailedList until the list is retried or cleared. Cancel, LoadCancel and the Unload methods
 * stop or drop entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//-------------------------------------------------------------------
//! Assetbundle管理マネージャークラス
//-------------------------------------------------------------------
public class AssetBundleManager : MonoBehaviour
{
	public bool yield_urlrequestmanager_a = false;
	public bool yield_urlrequestmanager_b = false;
	public bool yield_urlrequestmanager_c = false;
	public bool yield_urlrequestmanager_d = false;
	public bool yield_urlrequestmanager_z = false;
	public bool yield_comimageload = false;
	public bool yield_assetbundlemanager_a = false;
	public bool yield_assetbundlemanager_b = false;
	public bool timeoutdebug = false;

	public AssetBundleManager()
	{
		m_Instance = this;

		m_AssetDic = new Dictionary<string, AssetBundleRequest>();
		m_RequestList = new ArrayList();
		m_ExecuteList = new ArrayList();
		m_FailedList = new ArrayList();
		m_Executing = false;
	}

	public string GetErrorWWW()
	{
		// Holds the failure text recorded by ExecuteRequest for a request with UseErrorWindow set:
		// the WWW error, or "Failed:ExecuteRequest" when there was none; null means nothing was
		// recorded since the last reset.
		return m_ErrorCheckWWW;
	}

	public void ResetErrorWWW()
	{
		m_ErrorCheckWWW = null;
	}


	public static AssetBundleManager Instance
	{
		get
		{
			return m_Instance;
		}
	}

	public bool Executing
	{
		get
		{
			return m_Executing;
		}
	}

	public static void Create( GameObject prefab )
	{
		if( !GameObject.Find("AssetBundleManager") )
		{
			Instantiate( prefab );
		}
	}

	public void Awake()
	{
		DontDestroyOnLoad( this );
		m_ErrorCheckWWW = null;
	}

	public void Start()
	{
		m_AllLoadedAssetNum = 0;
		m_LoadedTextureAssetNum = 0;
	}

	public void Update()
	{
		// 実行中は何もしない
		if( m_Executing )
		{
			return;
		}
		
		// 失敗したリクエスト
		if( IsFailedRequest() )
		{
			// リトライ
			if( m_FailedRequestRetry )
			{
				m_FailedRequestRetry = false;
				
				m_ExecuteList.Clear();
				foreach( AssetBundleRequest req  in m_FailedList )
				{
					// A request that failed was removed from m_AssetDic, so each one is registered
					// again under its path; for requests that were only deferred this rewrites the
					// same entry.
					m_AssetDic[req.Path] = req;
					m_ExecuteList.Add(req);
				}
				m_FailedList.Clear();
				
				m_Executing = true;
				StartCoroutine( "ExecuteRequest" );
			}
			// While failed requests exist and no retry is armed, Update returns here every frame,
			// so newly queued requests wait until FailedRequest_Retry or FailedRequest_Clear is
			// called.
			return;
		}
		
		// リクエストのあるものを実行する
		if( 0 < m_RequestList.Count )
		{

			// The whole pending list moves into the execute list as one batch; requests queued
			// while the coroutine runs wait for the next batch.
			m_ExecuteList.Clear();
			foreach( AssetBundleRequest req in m_RequestList )
			{
				m_ExecuteList.Add(req);
			}
			
			m_RequestList.Clear();
			
			m_Executing = true;
			StartCoroutine( "ExecuteRequest" );
		}
	}

	public AssetBundleRequest Request( string path, int version, int buf_no, AssetBundleRequest.DidDownloadSuccess success, AssetBundleRequest.DidDownloadFailure failure, bool useCache )
	{
		m_BufNo = buf_no;
		return Request( path, version, buf_no, success, failure, null, useCache, false, false, true );
	}

	public AssetBundleRequest Request( string path, int version, int buf_no, AssetBundleRequest.DidDownloadSuccess success, AssetBundleRequest.DidDownloadFailure failure, AssetBundleRequest.DidDownloadProgress progress, bool useCache )
	{
		m_BufNo = buf_no;
		return Request( path, version, buf_no, success, failure, progress, useCache, false, false, true );
	}

	public AssetBundleRequest Request( string path, int version, int buf_no, AssetBundleRequest.DidDownloadSuccess success, AssetBundleRequest.DidDownloadFailure failure, AssetBundleRequest.DidDownloadProgress progress, bool useCache, bool enableStoreStorage, bool enableOverwrite )
	{
		m_BufNo = buf_no;
		return Request( path, version, buf_no, success, failure, progress, useCache, enableStoreStorage, enableOverwrite, true );
	}
	
	public AssetBundleRequest Request( string path, int version, int buf_no, AssetBundleRequest.DidDownloadSuccess success, AssetBundleRequest.DidDownloadFailure failure, AssetBundleRequest.DidDownloadProgress progress, bool useCache, bool enableStoreStorage, bool enableOverwrite, bool useErrorWindow, bool isDirectLoad = false )
	{
		bool isCached = Caching.IsVersionCached( path, version );

		AssetBundleRequest req = null;
		m_BufNo = buf_no;
		// While a cancel requested through Cancel is still flagged, no request is created and null
		// is returned; ClearCancel must run first.
		if (IsCancelRequest())
			return null;

		if ( m_AssetDic.TryGetValue(path, out req) )
		{
			// An existing request for the same path is reused: Result reruns with that request's
			// own callbacks, and the callbacks passed in this call are ignored; if it has no WWW
			// yet, Result returns at once.
			req.Result();
			return req;
		}

		req = new AssetBundleRequest( path, version, success, failure, progress, useCache, isCached, enableStoreStorage, enableOverwrite, useErrorWindow, isDirectLoad, m_BufNo );
		m_AssetDic[path] = req;
		m_RequestList.Add( req );

		return req;
	}

	public AssetBundleRequest GetResource( string path )
	{
		AssetBundleRequest req = null;
		if( m_AssetDic.TryGetValue(path, out req) )
		{
			return req;
		}
		return null;
	}

	//! WWW要求のキャンセル
	public void LoadCancel( string url )
	{
		AssetBundleRequest req = null;
		
		if( m_AssetDic.TryGetValue(url, out req) )
		{
			// Flagging the request makes ExecuteRequest skip it or Result discard its download,
			// and its state returns to INVALID before it leaves m_AssetDic.
			req.Cancel();
			// リクエストステータスのクリア
			req.StatusClear();

			m_AssetDic.Remove( url );
		}

		if( 0 < m_RequestList.Count )
		{

			// 実行待ちからキャンセルしたリクエストだけを外す
			m_RequestList.Remove( req );
		}

		// The failed list is also reset, and the executing flag when no batch is running.
		FailedRequest_Clear();
		// The executing flag is cleared only when no batch is in the execute list, so a running
		// coroutine keeps control of it.
		if( 0 == m_ExecuteList.Count )
		{
			m_Executing = false;
		}
	}

	public void Unload( string url, bool unloadAllLoadedObjects )
	{
		AssetBundleRequest req = null;
		// アセットのアンロード登録とリリース
		if( m_AssetDic.TryGetValue(url, out req) )
		{
			req.Unload( unloadAllLoadedObjects );

			// 管理情報から削除
			m_AssetDic.Remove( url );
		}
	}

	public void UnloadWithCancel( string url, bool unloadAllLoadedObjects )
	{
		AssetBundleRequest req = null;
		// アセットのアンロード登録とリリース
		if( m_AssetDic.TryGetValue(url, out req) )
		{
			// IsLoading is also true when the request has no WWW, so such requests and unfinished
			// downloads are only flagged, leaving Result to dispose them; finished ones are
			// unloaded at once.
			if (req.IsLoading())
			{
				req.Cancel();
			}
			else
			{
				req.Unload(unloadAllLoadedObjects);
			}

			// 管理情報から削除
			m_AssetDic.Remove( url );
		}
	}

	public void RemoveAll()
	{
		foreach( KeyValuePair<string, AssetBundleRequest> item in m_AssetDic )
		{
			item.Value.Unload(true);
		}

		m_AssetDic.Clear();
	}

	private IEnumerator ExecuteRequest()
	{
		// Processes the batch in order, one request at a time. A request flagged as cancelled is
		// skipped; once any request is in m_FailedList, each later one is appended there without
		// loading, so the remainder waits for a retry.
		foreach( AssetBundleRequest req in m_ExecuteList )
		{
			bool cancel = false;
			bool exec = true;
			if (req.IsCancel)
			{
				// このサーバーの通信は失敗させる
				exec = false;
			}
			else if( m_FailedList.Count > 0 )
			{
				// 失敗リストに登録
				m_FailedList.Add( req );
				
				// このサーバーの通信はしない
				exec = false;
			}
			else
			{
				// ロード開始
				SceneBase.ExecuteFunction (new SceneBase.void_arg0_function (req.Load));
				m_CurrentRequest = req;
			}
				
			while (exec)
			{
				// ロード
				while (false == req.IsLoaded())
				{
					// Polls until the WWW is done or the elapsed time reaches the timeout, waiting
					// one UnityTool step per pass; Update forwards progress to the progress
					// callback.
					req.Update();
					if (req.IsTimeOut()) break;
					
					Instance.yield_assetbundlemanager_b = true;
					yield return StartCoroutine (UnityTool.Yield_Return_WaitForAssetBundle ());
					Instance.yield_assetbundlemanager_b = false;
				}
				req.Update();

				// Cancel takes effect only here, after the current load finished or timed out: the
				// state becomes CANCELED, the result is not processed and the rest of the batch is
				// dropped when the list is cleared.
				if (m_CancelState == AssetBundleManager.eCancelState.CANCELING)
				{
					// キャンセルされた場合は結果待たずにリターンする
					m_CancelState = AssetBundleManager.eCancelState.CANCELED;
					m_Executing = false;
					exec = false;
					cancel = true;
				}
				else
				{
					// 結果処理
					SceneBase.ExecuteFunction (new SceneBase.void_arg0_function (req.Result));

					if (req.IsRetry())
					{
						Instance.yield_assetbundlemanager_b = true;
						yield return StartCoroutine (UnityTool.Yield_Return_WaitForAssetBundle ());
						Instance.yield_assetbundlemanager_b = false;
						// ロード開始
						SceneBase.ExecuteFunction (new SceneBase.void_arg0_function (req.Load));
					}
					else
					{
						// A failed request leaves m_AssetDic either way, so a later Request for
						// the same path creates a new one; with the error window enabled it is
						// also parked for retry and its error is kept for GetErrorWWW.
						if (req.IsFailed())
						{
							// エラーした時、エラーウィンドウ使用するのか?
							if( req.UseErrorWindow )
							{
								if (req.www != null && req.www.Error() != null)
								{
									m_ErrorCheckWWW = req.www.Error();
								}
								else
								{
									m_ErrorCheckWWW = "Failed:ExecuteRequest";
								}
								// 失敗リストに登録
								m_FailedList.Add( req );
							}

							m_AssetDic.Remove( req.Url );
						}

						// 結果待ち終了
						exec = false;
					}
				}
			}
			m_CurrentRequest = null;
			if (cancel) break;	// foreachループを抜ける
		}

		// 終了
		m_ExecuteList.Clear();
		
		m_Executing = false;
	}

	//! 指定したアセットがDL済みかチェック
	public bool IsAssetStandby(AssetBundleRequest request)
	{
		// A texture request counts as downloaded once its TextureChain exists, any other type once
		// it holds a WWW, even an unfinished one.
		if (request.IsTypeTexture)
		{
			if (request.Texture == null)
			{
				return false;
			}
		}
		else
		{
			if (request.www == null)
			{
				return false;
			}
		}

		return true;
	}

	//! ダウンロード中の通信をキャンセルする
	public void Cancel()
	{
		// With no batch queued there is nothing to stop, so the state goes straight to IDLE and
		// the cancel flag is left as it is; otherwise the coroutine completes the cancel.
		if (m_ExecuteList.Count <= 0) 
		{
			m_CancelState = eCancelState.IDLE;
			return;
		}
		m_CancelRequest = true;
		m_CancelState = eCancelState.CANCELING;
	}

	//! キャンセルが完了しているかチェック
	public bool IsCanceled()
	{
		if (m_CancelState == eCancelState.IDLE)
		{
			return true;
		}
		if (m_CancelState == eCancelState.CANCELED)
		{
			return true;
		}
		return false;
	}

	//! キャンセルのフラグチェック
	public bool IsCancelRequest()
	{
		return m_CancelRequest;
	}

	//! キャンセルのフラグクリア
	public void ClearCancel()
	{
		m_CancelRequest = false;
		m_CancelState = eCancelState.IDLE;
	}

	//! 失敗したリクエストがあるか
	public bool IsFailedRequest()
	{
		if( 0 < m_FailedList.Count )
		{
			return true;
		}
		return false;
	}

	//! 失敗したリクエストのリトライ
	public void FailedRequest_Retry()
	{
		// The resume callback fires only when no retry is already armed, so repeated calls before
		// Update consumes the flag do not fire it again.
		if (false == m_FailedRequestRetry && m_ResumeEvent != null)
		{
			m_ResumeEvent();
		}
		m_FailedRequestRetry = true;
	}

	//! 失敗したリクエストのクリア
	public void FailedRequest_Clear()
	{
		m_FailedRequestRetry = false;
		m_FailedList.Clear();
	}
	
    //! 再開時のイベントコールバック設定
    public delegate void PauseEvent();
    public delegate void ResumeEvent();
    public void SetResumeEvent(ResumeEvent resume)
    {
        m_ResumeEvent = resume;
    }

	//アセットの数を取得
	public int GetAssetNum()
	{
		return m_AssetDic.Count;
	}
	
	/// <summary>
	/// Cancel moves IDLE to CANCELING when a batch is queued, ExecuteRequest moves CANCELING to
	/// CANCELED, and ClearCancel returns to IDLE.
	/// </summary>
	private enum eCancelState
	{
		IDLE = 0,		//!< 状態 -> 通常
		CANCELING,		//!< 状態 -> キャンセル中
		CANCELED,		//!< 状態 -> キャンセル完了
		NUM,
	};

	private static AssetBundleManager m_Instance = null;
	private Dictionary<string, AssetBundleRequest> m_AssetDic;
	private ArrayList m_RequestList;
	private ArrayList m_ExecuteList;
	private ArrayList m_FailedList;

	private AssetBundleRequest m_CurrentRequest;
	private ResumeEvent m_ResumeEvent;
	public string m_ErrorCheckWWW;
	private int m_AllLoadedAssetNum;
	private int m_LoadedTextureAssetNum;
	private bool m_Executing;
	private bool m_CancelRequest;
	private bool m_FailedRequestRetry;
	private eCancelState m_CancelState = eCancelState.IDLE;
	private int m_BufNo = -1;
}
