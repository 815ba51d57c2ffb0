/*
 * Tracks one download from start to outcome, with the path deciding the payload kind: asset
 * bundle, PNG/JPG texture or other data. Load starts a UnityTool.WWWEx, the owner polls IsLoaded,
 * Update and IsTimeOut, and Result classifies the outcome, builds an AssetBundleResult through
 * CreateResult and invokes the success or failure callback. Unload and Cancel release the
 * download, and a failed download is kept in mPrevWWW so the next Load can free a bundle it still
 * holds.
 */
using UnityEngine;

//-------------------------------------------------------------------
//! assetbundle request情報の基底クラス
//-------------------------------------------------------------------
public class AssetBundleRequest
{
	private enum State
	{
		INVALID = -1,
		EXECUTING,
		SUCCEEDED,
		FAILED,
		RETRY,
	}
	private enum Type
	{
		ASSETBUNDLE,
		TEXTURE,
		OTHER,
	}

	public AssetBundleRequest( string path, int version, DidDownloadSuccess success, DidDownloadFailure failure )
	   : this( path, version, success, failure, null, false, false, false, false, true, false, -1 )
	{
	}

	public AssetBundleRequest( string path, int version, DidDownloadSuccess success, DidDownloadFailure failure, DidDownloadProgress progress )
		: this( path, version, success, failure, progress, false, false, false, false, true, false, -1 )
	{
	}

	public AssetBundleRequest( string path, int version, DidDownloadSuccess success, DidDownloadFailure failure, DidDownloadProgress progress, bool useCache, bool isCached, bool enableStoreStorage, bool enableOverwrite )
		: this( path, version, success, failure, progress, useCache, isCached, enableStoreStorage, enableOverwrite, true, false, -1 )
	{
	}

	public AssetBundleRequest( string path, int version, DidDownloadSuccess success, DidDownloadFailure failure, DidDownloadProgress progress, bool useCache, bool isCached, bool enableStoreStorage, bool enableOverwrite, bool useErrorWindow, bool isDirectLoad = false, int buf_no = -1 )
	{
		mUseCache = useCache;
		mIsCached = isCached;
		mIsDirectLoad = isDirectLoad;
		mState = State.INVALID;
		mPath = path;
		mDidProgress = progress;
		mDidFailure = failure;
		mDidSuccess = success;
		mWWW = null;
		mVersion = version;
		mTexture = null;
		mTryCount = 0;
		mCancel = false;
		mElapsedTime = 0.0f;
		mPrevTime = 0.0f;
		mEnableStoreStorage = enableStoreStorage;
		mEnableOverwrite = enableOverwrite;
		mUseErrorWindow = useErrorWindow;
		m_BufNo = buf_no;

		// The first match wins, so a path containing both ".png" and ".assetbundle" is treated as
		// an asset bundle; anything else is OTHER.
		if (path.Contains(".assetbundle"))
		{
			mType = Type.ASSETBUNDLE;
		}
		else if (path.Contains(".png") || path.Contains(".jpg"))
		{
			mType = Type.TEXTURE;
		}
		else
		{
			mType = Type.OTHER;
		}

		// Progress is reported at zero right away, together with whether the path was already
		// cached.
		if (mDidProgress != null)
			mDidProgress(mIsCached, 0.0f, 0.0f);
	}

	public bool IsCached
	{
		get { return mIsCached; }
	}

	public bool IsCancel
	{
		get { return mCancel; }
	}

	public bool IsDirectLoad
	{
		get { return mIsDirectLoad; }
	}

	public UnityTool.WWWEx www{
		get{
			return mWWW;
		}
	}

	public int version{
		get{
			return mVersion;
		}
	}

	public string Url{
		get{
			return mURL;
		}
	}

	public TextureChain Texture{
		get{
			return mTexture;
		}
	}

	public string Path{
		get{
			return mPath;
		}
	}

	public bool UseErrorWindow{
		get{
			return mUseErrorWindow;
		}
	}

	public bool IsTypeTexture
	{
		get
		{
			return (mType == Type.TEXTURE) ? true : false;
		}
	}

	public float TimeOut{
		set{
			mTimeOut = value;
		}
		get{
			return mTimeOut;
		}
	}

	public float ElapsedTime{
		get{
			return mElapsedTime;
		}
	}

	public int TryCount{
		get{
			return mTryCount;
		}
	}

	public int MaxTryCount{
		get{
			return mMaxTryCount;
		}
	}

	public void Load()
	{
		if( IsExecuting() )
		{
			return;
		}

		// 前回AssetBundleのロードをキャンセルした際にUnloadが呼ばれなかったら破棄する
		if( mPrevWWW != null )
		{
			// A WWW kept from a failed attempt is freed here: if it finished without error and the
			// request is an asset bundle, that bundle and its loaded objects are unloaded.
			if( mPrevWWW.IsDone() )
			{
				if( mPrevWWW.Error() == null )
				{
					if( mType == Type.ASSETBUNDLE )
					{
						mPrevWWW.AssetBundle().Unload( true );
					}
				}
			}
			mPrevWWW = null;
		}

		mState = State.EXECUTING;
		mElapsedTime = 0.0f;
		// Timing restarts on each Load; UpdateElapsedTime adds real time from this point for the
		// timeout check.
		mPrevTime = Time.realtimeSinceStartup;

		if (mUseCache){
			mWWW = UnityTool.WWWEx.LoadFromCacheOrDownload(mPath, mVersion);
		}else{
			// Uncached http: downloads get the current Unix time appended as a query, so each
			// attempt requests a distinct URL; other paths are used as given.
			if(mPath.Substring(0,5)=="http:")
			{
				mWWW = new UnityTool.WWWEx(mPath+"?"+Utility.GetCurrentUnixTime());
			}else{
				mWWW = new UnityTool.WWWEx(mPath);
			}
		}

		// Url reports the path only after Load; the manager uses it as the key when dropping a
		// failed request.
		mURL = mPath;
    }

	// ロードのキャンセル
	public void Cancel()
	{
		mCancel = true;
	}

	public void Update()
	{
		if (mDidProgress != null && mWWW != null && mWWW.Error() == null) {
			mDidProgress(mIsCached, mWWW.Progress(), mWWW.UploadProgress());
		}
	}

	/// <summary>
	/// Skips the release while the request is executing unless the manager has a cancel requested;
	/// otherwise frees the bundle or texture by type, disposes the WWW and clears both WWW
	/// references.
	/// </summary>
	public void Unload(bool unloadAllLoadedObjects)
	{
		// ローディング中のキャンセルは、TimeoutかLevelInitialize
		if ( !AssetBundleManager.Instance.IsCancelRequest() && IsExecuting() )
		{
			// ロードもしくはresult中はアンロードしない
			return;
		}

		// ロード中に破棄する可能性がありnullを返す気もするのでobjectを判定する.
		if (mWWW == null)
		{
			return;
		}

		// CASH使ってないものは次のチェック
		if (!mUseCache)
		{
			// pictureはcacheをふくめ、byteが入ってる取扱
			if(mWWW.Bytes()==null)
			{
				return;
			}
		}

		switch (mType)
		{
			case Type.ASSETBUNDLE:
				if (mWWW.AssetBundle() != null)
				{
					mWWW.AssetBundle().Unload(unloadAllLoadedObjects);
				}
				break;
			case Type.TEXTURE:
				if (mTexture != null)
				{
					TextureChain.DestroyTexture_2D(mTexture);
				}
				break;
			default:
				break;
		}

		mWWW.Dispose();
		mWWW = null;
		mPrevWWW = null;
	}

	public bool IsRetry()
	{
		return (State.RETRY == mState);
	}

	public bool IsFailed()
	{
		return (State.FAILED == mState);
	}

	public bool IsExecuting()
	{
		return (State.EXECUTING == mState);
	}

	public bool IsLoaded()
	{
		// A request without a WWW counts as loaded here but as still loading in IsLoading, so both
		// are true before Load or after a disposal.
		if( mWWW == null )
		{
			return true;
		}
		
		if( mWWW.IsDone() == false )
		{
			return false;
		}
		
		return true;
	}

	public bool IsLoading()
	{
		if( mWWW == null )
		{
			return true;
		}
		
		if( mWWW.IsDone() )
		{
			return false;
		}
		
		return true;
	}

	public bool IsTimeOut()
	{
		// The timeout defaults to 90 seconds and is compared with the time accumulated by
		// UpdateElapsedTime.
		if (mTimeOut <= mElapsedTime)
		{
			return true;
		}

		return false;
	}

	//! タイムアウト時間を更新
	public float UpdateElapsedTime()
	{
		// Only forward clock steps are added, so elapsed time never shrinks; the return value is a
		// constant 0.1.
		float time = Time.realtimeSinceStartup;
		if ((time - mPrevTime) > 0)
			mElapsedTime += (time - mPrevTime);
		mPrevTime = time;

		return 0.1f;
	}

	public void MakeTexture()
	{
		if (mType == Type.TEXTURE)
		{
			mTexture = mWWW.CreateTextureChain();

			if (mEnableStoreStorage || mEnableOverwrite)
			{
				// A URL already under the storage root is not saved again. Otherwise the part
				// after the last "kartdata/" becomes the relative path: x/kartdata/img/a.png
				// splits into x/ and img/a.png, so the bytes go to the root plus img/a.png;
				// without the separator the whole URL is appended.
				if (!mWWW.Url().Contains(AppEnv.GetStorageRootPath()))
				{
					string[] a = mWWW.Url().Split(mUrlSeparator, System.StringSplitOptions.None);
					string path = a[a.Length - 1];
					string storage_path = AppEnv.GetStorageRootPath() + path;
					Utility.SaveToStorage(storage_path, mWWW.Bytes(), mEnableOverwrite);
				}
			}
		}
	}

	public void Result()
	{
		if( mWWW == null )
		{
			// ロードをキャンセルした場合
			return;
		}
		
		// ロードのキャンセル
		if (mCancel)
		{
			// ロードをキャンセルした際に、AssetBundleのUnloadが呼ばれなかったらメモリリークするので
			// AssetBundle取得してUnloadする処理はここ以外にもゆるくする必要がある
			mWWW.Dispose();
			// A cancelled download is discarded without any callback and the flag is reset, so the
			// request can be loaded again.
			mWWW = null;
			mPrevWWW = null;
			mCancel = false;
			return;
		}

		// 結果
		bool is_failed = false;

		// タイムアウト判定
		if (IsTimeOut())
		{
			// A timeout counts as failure even when the WWW finished without error.
			is_failed = true;
		}

		if (is_failed == false )
		{
			// 返してきてない失敗判定
			if (mType == Type.OTHER)
			{
				// 長さ０は問答無用でだめ。
				if( (mWWW.Error()== null) && (mWWW.Bytes()!=null) && ( mWWW.Bytes().Length < 1) )
				{
					// An OTHER download with no error but an empty byte array is treated as
					// failed.
					is_failed = true;
				}
			}
		}

		// 成功フラグ
		bool successed = true;

		if( (mWWW.Error() != null) || is_failed )
		{
			if( mWWW != null )
				mWWW.Dispose();

			// The disposed WWW is kept in mPrevWWW for the next Load, mWWW becomes null and
			// TryCount rises by one.
			mPrevWWW = mWWW;
			mWWW = null;

			mTryCount++;
			mState = State.FAILED;
			successed = false;
		}

		if (successed)
		{
			MakeTexture();
		}

		// 文字やバイナリ受け取りとin&outして帰る
		AssetBundleResult result = CreateResult();

		// ゲームで使っているのだが、AsstBundleが壊れているとGameObjectは、Prefabに変貌する
		if ((mType == Type.ASSETBUNDLE) && (result.AssetBundle == null))
		{
			// After a failure mWWW is null, so CreateResult returns only the path; an asset bundle
			// result without a bundle is also a failure.
			successed = false;
		}

		// 本文中にURLの存在を表す500文字の制限もうけるぅー
		if( successed && (mType != Type.ASSETBUNDLE) && (mWWW.Text()!=null) && (500 > mWWW.Text().Length))
		{
			// Non-bundle bodies under 500 characters that contain "404 Not Found" are treated as
			// failed even though the WWW reported no error.
			if( mWWW.Text().Contains("404 Not Found"))
			{
				// 失敗判定へ
				successed = false;
			}
		}

		if( successed )
		{
			mState = State.SUCCEEDED;

			if (mDidProgress != null){
				mDidProgress(mIsCached, 1.0f, 0.0f);
			}

			if (mDidSuccess != null){
				mDidSuccess(result, m_BufNo);
			}
		}
		else
		{
			mState = State.FAILED;
			// エラーウィンドウを使用しない場合、FailedはDidFailureに通知する
			if( !mUseErrorWindow )
			{
				if (mDidFailure != null)
				{
					mDidFailure(result);
				}
			}
		}
	}

	public AssetBundleResult CreateResult()
	{
		if( mWWW == null )
		{
			return new AssetBundleResult(mPath, null, null, string.Empty);
		}
		
		AssetBundleResult result;
		switch (mType)
		{
			case Type.ASSETBUNDLE:
				result = new AssetBundleResult(mPath, mWWW.AssetBundle(), mWWW.Error());
				break;
			case Type.TEXTURE:
				result = new AssetBundleResult(mPath, mTexture, mWWW.Error());
				break;
			default:
				result = new AssetBundleResult(mPath, mWWW.Text(), mWWW.Bytes(), mWWW.Error());
				break;
		}

		return result;
	}

	public delegate void DidDownloadProgress(bool cached, float downloadProgress, float uploadProgress);
	public delegate void DidDownloadFailure(AssetBundleResult result);
	public delegate void DidDownloadSuccess(AssetBundleResult result, int buf_no);

	private bool mIsCached;
	private bool mUseCache;
	private bool mIsDirectLoad;
	private State mState;
	private Type mType;
	private string mPath;
	private DidDownloadProgress mDidProgress;
	private DidDownloadFailure mDidFailure;
	private DidDownloadSuccess mDidSuccess;
	private UnityTool.WWWEx mWWW;
	private UnityTool.WWWEx mPrevWWW;
	private int mVersion;
	private TextureChain mTexture;
	private string mURL;
	private int mTryCount;
	private int mMaxTryCount = 5;

	private float mTimeOut = 90.0f;		// 90s
	private float mElapsedTime;
	private float mPrevTime;

	private bool mCancel;
	private bool mEnableStoreStorage = false;
	private bool mEnableOverwrite = false;
	private int m_BufNo = -1;
	private bool mUseErrorWindow;
	private static string[] mUrlSeparator = { "kartdata/" };
	public void StatusClear()
	{
		mState = State.INVALID;
	}
}
