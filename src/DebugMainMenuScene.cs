/*
 * A debug scene that polls a resource list download and a small server version check state machine
 * once per frame, and can switch to battle in viewer mode. DoUpdate retries the list download
 * until it completes, while DoStart counts a cached list as already done. The version check runs
 * START, WAIT1, WAIT2, FINISH, then back to NONE. Once the viewer flag is set, the scene waits for
 * parameter loading before leaving. A separate GUI routine edits developer credentials and the
 * login ID, stored in ComOption.
 */
using UnityEngine;

public class DebugMainMenuScene : SceneGame 
{
	/// <summary>
	/// Created anew in the START step and polled in WAIT1.
	/// </summary>
	private TitleNetVerChk			m_NetVerChk;
	/// <summary>
	/// Built in DoAwake, so it exists before the WAIT2 step calls ContMain on it.
	/// </summary>
	private TitleCheckVersion		m_CheckVersion;		// バージョンチェック

	private string					m_ErrorMessage;

	/// <summary>
	/// Starts as NONE, which makes ContServerAccessStep return at once until the step is set to
	/// START.
	/// </summary>
	private eAccessStep				m_AccessStep;
	private bool					m_LoginIdMakeFg;

	private bool					m_LoginIdMakeWait;

	//---------------------------------------------------------------------------------
	//- リソースリスト読み込み
	//---------------------------------------------------------------------------------
	private bool					m_AssetListFg;
	/// <summary>
	/// Set on a failed list download. m_AssetListFg stays false, so the download is polled again on
	/// the next frame.
	/// </summary>
	private bool					m_AssetListFailed;			// リソースリストのロードに失敗

	//- ModelViewer 移動用
	private bool					m_ModelViewer = false;

	//---------------------------------------------------------------------------------
	//- 関数定義
	//---------------------------------------------------------------------------------
	//================================================================
	/*!
	 *	@brief	構築時処理
	 */
	//================================================================
	protected override void DoAwake()
	{
		// バージョンチェック
		m_CheckVersion = new TitleCheckVersion();
	}

	//================================================================
	/*!
	 *	@brief	開始時処理
	 */
	//================================================================
	protected override void DoStart()
	{
		// Fades in only if the screen is currently faded out.
		if ( Fader.ChkFadeOut() == true )
		{
			Fader.StartFadeIn();
		}
		
		// リソースリストをキャッシュしていた場合、ここで完了したものとみなす
		if ( AssetBundleData.ListAssetFileNum >= 0 )
		{
			m_AssetListFg = true;
		}
	}
	
	//================================================================
	/*!
	 *	@brief	更新処理
	 */
	//================================================================
	protected override void DoUpdate()
	{
		// リソースリスト読み込み
		if ( m_AssetListFg == false )
		{
			ContLoadAssetList();
		}

		// Runs every frame, whether or not the resource list has finished.
		ContServerAccessStep();

		// サーバデータの取得など一通り終わってから行う
		if ( m_ModelViewer )
		{
			// Polled every frame while the flag is set, and a result of 100 or more counts as
			// done.
			if ( ComLoad.ContParamDataLoad() >= 100 )
			{
				ComBattle.BattleType = ComBattle.eBattleType.VIEWER;
				// Fades out on leaving but does not fade in, and the battle type is set first.
				this.NextScene( SceneDef.eSceneId.MODE_BATTLE, SceneBase.eFadeOut.ON, SceneBase.eFadeIn.OFF );
			}
		}

	}

	//================================================================
	/*!
	 *	@brief	シーンの遷移
	 */
	//================================================================
	protected override bool DoNextScene( string next ) 
	{
		// Accepts every transition request.
		return true;
	}
	
	//================================================================
	/*!
	 *	@brief	ダウンロードリスト読み込み
	 */
	//================================================================
	private void ContLoadAssetList()
	{
		switch ( AssetBundleData.ContDownloadList( true ) )
		{
			// WAIT changes no flag, so the next frame polls again.
			case AssetBundleData.eDownloadStat.WAIT:
				break;

			case AssetBundleData.eDownloadStat.COMP:
			case AssetBundleData.eDownloadStat.COMP_NEW:
				m_AssetListFg = true;
				break;

			case AssetBundleData.eDownloadStat.FAILE:
				m_AssetListFailed = true;
				break;
		}
	}

	//================================================================
	/*!
	 *	@brief	サーバーアクセスステップ
	 */
	//================================================================
	private void ContServerAccessStep()
	{
		// 非動作モード
		if( m_AccessStep == eAccessStep.NONE ){
			return ;
		}

		// 自動で次の動作になるので
		// 上でNone以外にして下で必要分アクセスしてください
		switch( m_AccessStep )
		{
		case eAccessStep.START:		// 開始を宣言
			m_NetVerChk = new TitleNetVerChk();
			// The step moves to WAIT1 in the same frame, so the request is sent only once.
			m_NetVerChk.Request();
			m_AccessStep = eAccessStep.WAIT1;
			break;

		case eAccessStep.WAIT1:		// レスポンス待ち
			// Only success goes on to the version check; failure or error end at NONE without
			// running it.
			if( m_NetVerChk.ChkSuccess() ){
				m_AccessStep = eAccessStep.WAIT2;
			}else
			if( m_NetVerChk.ChkFailed() ){
				m_AccessStep = eAccessStep.NONE;
			}else
			if( m_NetVerChk.ChkError() ){
				m_AccessStep = eAccessStep.NONE;
			}
			break;
	
		case eAccessStep.WAIT2:		// レスポンス待ち
			// ContMain is called each frame until it returns true.
			if( m_CheckVersion.ContMain() ){
				m_AccessStep = eAccessStep.FINISH;
			}
			break;
			
		case eAccessStep.FINISH:	// 終了したので次へ
			// FINISH lasts a single frame before returning to NONE.
			m_AccessStep = eAccessStep.NONE;
			break;
		}
	}

	//================================================================
	/*!
	 *	@brief	GUI描画処理
	 */
	//================================================================
	protected override void DoOnGUI ()
	{
	}
	
	//================================================================
	/*!
	 *	@brief	不正アクセスチェックのID作成
	 */
	//================================================================
	private void ContLoginIdMake()
	{
		string								str;
		int									x;
		GUIStyle							style  = new GUIStyle();
		GUIStyleState						state  = new GUIStyleState();
		
		if ( AppEnv.ChkIos() == true )
		{
			// キー チェーン データ消去
			if ( GUI.Button( new Rect( 350, 250, 200, 50 ), "キーチェーンデータ消去" ) == true )
			{
				UtilOs.DeleteKeyChainData();
			}
		}

		// 見出し部分の文字色を白に変更
		state.textColor = Color.white;
		style.normal = state;
		// This replaces the text field style on the shared skin, so any later text field drawn
		// with it also gets white text.
		GUI.skin.textField = style;
		
		x = 400;
		
		str = ComOption.DevelopUserId;
		// A null value becomes an empty string before it is passed to TextField.
		if ( str == null )
		{
			str = string.Empty;
		}
		GUI.Label( new Rect( x, 30, 150, 30 ), "開発ユーザーログインID" );
		// TextField returns the edited text, and writing it back on each GUI pass keeps ComOption
		// current while typing.
		str = GUI.TextField( new Rect( x, 60, 150, 50 ), str );
		ComOption.DevelopUserId = str;

		str = ComOption.DevelopPass;
		if ( str == null )
		{
			str = string.Empty;
		}
		GUI.Label( new Rect( x, 120, 150, 30 ), "開発ユーザーパスワード" );
		str = GUI.TextField( new Rect( x, 150, 150, 50 ), str );
		ComOption.DevelopPass = str;

		x = 100;
		
		str = ComOption.LoginId;
		if ( str == null )
		{
			str = string.Empty;
		}
		GUI.Label( new Rect( x, 30, 150, 30 ), "ログインID入力" );
		str = GUI.TextField( new Rect( x, 60, 150, 50 ), str );
		ComOption.LoginId = str;
		
		// The login ID is also copied to ComUser, not only saved in the options.
		ComUser.LoginId = str;
		
		if ( m_LoginIdMakeWait == false )
		{
			// While m_LoginIdMakeWait is true, the finish button and the error message are hidden.
			if ( GUI.Button( new Rect( x, 200, 150, 50 ), "終了" ) == true )
			{
				m_LoginIdMakeFg = false;
				ComOption.ContSave();
			}	
			
			if ( m_ErrorMessage != null )
			{
				GUI.Label( new Rect( x, 260, 200, 100 ), m_ErrorMessage );
			}
		}
	}

	//---------------------------------------------------------------------------------
	//-	type define
	//---------------------------------------------------------------------------------
	//! サーバアクセスステップ
	private enum eAccessStep
	{
		NONE = 0,				//!< 何もしない
		START,					//!< 始める
		WAIT1,					//!< レスポンス待ち
		WAIT2,					//!< レスポンス待ち
		FINISH,					//!< 終わった
		NUM,
	};
};
