/*
 * Runs one village scene that shows a Vo.Anime view, driven by ContMain once per frame through a
 * step machine. The machine goes from NONE (choose a new or resumed record), to INIT_SCENESTART
 * (load asset bundles, then build or reuse the collector, tutorial and data), to VIEW (the
 * callback shows the view), to EXIT_SCENECHANGE (release everything and request the next scene).
 * Steps are requested through m_StepReq and take effect at the top of the next ContMain, which
 * also resets m_SubStep. Static init parameters set through SetInitParam are read once on a fresh
 * start and then cleared. On resume, the objects kept in the MyResume record are reused instead.
 */
using UnityEngine;
using System;
using SelreVio;

/// <summary>
/// Vo.Anime メイン
/// </summary>
public class VoAnimeMainEVW
{
	/// <summary>
	/// Static init parameters are read only in INIT_SCENESTART when not resuming, and are cleared
	/// by the constructor and again after that step uses them.
	/// </summary>
	private static VoAnimeTutorial s_InitParam_Tutorial = null;
    private static VoAnimeTool.VoAnimeData s_InitParam_VoAnimeData = null;

	//=========================================================================
	// メンバ変数
	//=========================================================================
	private VillageMain m_Main = null;

	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;
	private DataReferenceItem m_DataReferenceItem = null;

	private VoAnimeCallBack		m_CallBack = null;
	private LayoutItemCollector	m_LayoutItemCollector = null;
	private VoAnimeTutorial		m_Tutorial = null;
    private VoAnimeTool.VoAnimeData m_VoAnimeData = null;
	
	private MyResume			m_MyResume = null;
	
	/// <summary>
	/// m_Step is the running step and m_StepReq the requested one; ContMain copies the request at
	/// the start of a frame, so a request made in one frame runs from the next.
	/// </summary>
	private eStep				m_Step = eStep.NONE;
	private eStep				m_StepReq = eStep.NONE;

	/// <summary>
	/// Progress inside the current step; it restarts at 0 on every step change.
	/// </summary>
	private int m_SubStep = 0;

	/// <summary>
	/// Set in VIEW and read in EXIT_SCENECHANGE, and only used when no error page or jump request
	/// is pending.
	/// </summary>
	private bool m_Go_Return = false;
	private bool m_Go_Home = false;

	private CallBackResultData	m_ResultData_View = null;

	

	//=========================================================================
	// 定数・定義
	//=========================================================================

	/// <summary>
	/// ステップ
	/// </summary>
	public enum eStep 
	{
		NONE = 0,
		INIT_SCENESTART,		// 背景読み込み
		VIEW,					// 通常処理

		EXIT_SCENECHANGE,

		ERRORPAGE,

		NUM
	}

	//=========================================================================
	// クラス定義
	//=========================================================================
	
	/// <summary>
	/// 再開情報
	/// </summary>
	public class MyResume : ComResume
	{
        // シーン
        public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;
		
		// アイテム一覧
		public LayoutItemCollector m_LayoutItemCollector = null;

		// チュートリアル
		public VoAnimeTutorial m_Tutorial = null;

        // Vo.Anime データ
        public VoAnimeTool.VoAnimeData m_VoAnimeData = null;

		/// <summary>
		/// The name identifies the record: the previous scene's name for a new start, or "ERROR"
		/// for the fallback record.
		/// </summary>
		public MyResume( string a_name ) { m_Name = a_name; }
	}

	//=========================================================================
	// 関数
	//=========================================================================

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public VoAnimeMainEVW( VillageMain a_main, VillageMain.eVilScene a_sceneid )
	{
		// 進行度をリセット
		CollectorCommand.ResetDramaState();

		// 起動時パラメータをリセット
		ResetInitParam();

		// The constructor clears the static init parameters just above, so SetInitParam has to be
		// called after construction and before INIT_SCENESTART reads them.
		m_Main				= a_main;
		m_DataReferenceItem = new DataReferenceItem( ToString() );
		m_SceneId			= a_sceneid;
		m_CallBack			= new VoAnimeCallBack( VoAnimeCallBack.eMode.Scene );
		
		m_LayoutItemCollector = null;
		m_Tutorial = null;
		m_MyResume = null;
		
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;

		m_SubStep = 0;
		m_Go_Return = false;
		m_Go_Home = false;

        m_VoAnimeData = null;
	}

	/// <summary>
	/// Shares the same lifecycle as the other static init parameters above.
	/// </summary>
	private static LayoutItemCollector s_InitParam_LayoutItemCollector = null;

	/// <summary>
    /// 起動時パラメータの指定
	/// </summary>
    /// <param name="a_layoutitemcollector"></param>
	/// <param name="a_tutorial"></param>
    public static void SetInitParam
    (
        LayoutItemCollector a_layoutitemcollector, 
        VoAnimeTutorial a_tutorial,
        VoAnimeTool.VoAnimeData a_voanimedata = null
    )
	{
		// Passing null for the data, which is the default, makes INIT_SCENESTART create a fresh
		// VoAnimeData.
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial = a_tutorial;
        s_InitParam_VoAnimeData = a_voanimedata;
	}
	
	/// <summary>
	/// 起動時パラメータをリセット
	/// </summary>
	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
        s_InitParam_VoAnimeData = null;
	}

	/// <summary>
	/// デストラクタ
	/// </summary>
	~VoAnimeMainEVW()
	{

	}

	/// <summary>
	/// 毎フレーム後処理
	/// </summary>
	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadUnusedAssets();
		if (AppEnv.ChkAndroid() == false) {
			UnityTool.GC_Collect(this.GetType().FullName, false); // GC．別スレッドで実行するとメモリ不足で落ち易いので避ける.
		}
	}

    /// <summary>
	/// このシーンコンテンツで読み込むアセットの指定
	/// </summary>
	public void PreLoad()
	{
		// リファレンスカウントを開始する
		DataReferenceCounter.StartReference( m_DataReferenceItem );
		
		// リソースロードの指定を登録
		DataReferenceItem.PreLoad_Set( m_DataReferenceItem );
	}
	
	/// <summary>
	/// GUI描画
	/// </summary>
	public void ContGuiMain()
	{
		if( m_CallBack != null ){
			m_CallBack.ContGuiMain();
		}
	}
	
	/// <summary>
	/// 毎フレーム処理
	/// </summary>
	public void ContMain()
	{
		// Applying a pending request here means each step starts with m_SubStep 0.
		if( m_Step != m_StepReq ){
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		// The error page wait request is skipped while this scene is already on its error page
		// step.
		if( m_Step != eStep.ERRORPAGE ){
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		// ロード中にリトライダイアログが出ていたら、
		// フェードアウトのせいでダイアログ操作できないのでフェードの必要がなくなるまでの間止める
		if( URLRequestManager.RetryDialogFg ){
			// The flag is set here but not cleared in this class.
			Fader.MustDisable = true;
		}
		
		switch( m_Step ){
		case eStep.NONE: // 開始前.
			{
				// 街と演出シーンは再開情報が別々なので、ここで判定
				if( ComResumeVillageCurrent.s_NewScene_Mode == true ){
					// A new start records the previous village scene as the place to return to.
					m_MyResume = new MyResume( m_Main.VilSceneOld.ToString() );
					// 新規動作はここで作ります
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
				}else{
					// The last record is popped at once; if it is missing or is not a MyResume,
					// the as cast gives null and a fallback record returns to HOME with a map
					// reload.
					m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
					ComResumeVillageCurrent.RemoveMyResumeFromLast(); // 再開情報は使ったらすぐに削除
						
					if( m_MyResume != null ){
						m_MyResume.m_ResumeMode = true;
					}else{
						// エラー用処理 (基本的にただの文字列で再度作ることは無い）
						m_MyResume = new MyResume( "ERROR" );
						m_MyResume.m_ResumeMode = false;
						m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
						m_Main.VilMapLoadReq = true;
					}
				}

				DataReferenceCounter.StartReference( m_DataReferenceItem );
				
				m_Main.SetModelDisp(false);
				m_StepReq = eStep.INIT_SCENESTART;
			}
			break;
		
			
		case eStep.INIT_SCENESTART: // 背景リソースセットアップ
			// Sub-step 0 starts the bundle load and sub-step 1 polls it; the setup below runs in
			// the same frame the load finishes.
			if( m_SubStep == 0 ){
				// リソース追加
				m_DataReferenceItem.LoadAssetBundle_Start();
				m_SubStep ++;
			}else{
				if( m_SubStep == 1 ){
					// While loading is not done the step is left with break and polled again next
					// frame.
					if( m_DataReferenceItem.LoadAssetBundle_Update() == false ) {

						if( AssetBundleData.RetryDialogFg ){
							Fader.MustDisable = true;
						}
						break;
					}
					m_SubStep ++;
				}
				
				//リソースの整理
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, true );
				
				//アイテム収集マネージャー
				if( m_MyResume.m_ResumeMode == false ){
					// Source order for the collector, and likewise for the tutorial and data
					// below: the resume record, then the static parameter, then a new object. The
					// choice is stored back into the record.
					if (s_InitParam_LayoutItemCollector == null) {
						m_LayoutItemCollector = new LayoutItemCollector();
						m_LayoutItemCollector.SetMain( m_Main );
					} else {
						m_LayoutItemCollector = s_InitParam_LayoutItemCollector;
					}
					m_MyResume.m_LayoutItemCollector = m_LayoutItemCollector;
				}else{
					m_LayoutItemCollector = m_MyResume.m_LayoutItemCollector;
				}
				
				//チュートリアル
				if( m_MyResume.m_ResumeMode == false ){
					if (s_InitParam_Tutorial == null) {
						m_Tutorial = new VoAnimeTutorial(
							m_LayoutItemCollector
						);
					}
					else {
						m_Tutorial = s_InitParam_Tutorial;
					}
					m_MyResume.m_Tutorial = m_Tutorial;
				}else{
					m_Tutorial = m_MyResume.m_Tutorial;
					// A resumed record without a tutorial gets a new one, so m_Tutorial is never
					// null right after this step.
					if( m_Tutorial == null ){
						m_Tutorial = new VoAnimeTutorial(
							m_LayoutItemCollector
						);
						m_MyResume.m_Tutorial = m_Tutorial;
					}
				}

				m_CallBack.Init( m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain );

				m_Go_Return = false;
				m_Go_Home = false;
				m_ResultData_View = null;

				//Vo.Anime データ
				if( m_MyResume.m_ResumeMode == false ){
					if (s_InitParam_VoAnimeData == null) {
						m_VoAnimeData = new VoAnimeTool.VoAnimeData();
					} else {
						m_VoAnimeData = s_InitParam_VoAnimeData;
					}
					m_MyResume.m_VoAnimeData = m_VoAnimeData;
				}else{
					m_VoAnimeData = m_MyResume.m_VoAnimeData;
				}
				
				// ステップ移行
				if( m_MyResume.m_ResumeMode == false ){
					m_StepReq = eStep.VIEW;
				}else{
					m_StepReq = eStep.VIEW;
				}

				// 起動時パラメータをリセット
				ResetInitParam();
			}
			break;
		
		case eStep.VIEW:
			{
				//最初一回
				if( m_SubStep == 0 ){
					m_SubStep ++;
					
					m_ResultData_View = new CallBackResultData();
					m_CallBack.Req_VoAnimeDisp_EVW( m_ResultData_View, m_VoAnimeData);
				}
				
				//リターンチェック
				if( !Fader.ChkFadeNow() && !m_CallBack.IsBusy_VoAnimeDisp_EVW( true ) ){
					if( m_ResultData_View.scenechange == CallBackResultData.eSceneChange.Home ){
						m_Go_Home = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					}else{
						m_Go_Return = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					}
				}
			}
			break;
			
		case eStep.EXIT_SCENECHANGE:
			//チュートリアルが動いてたら待ち
			if( m_Tutorial != null &&
				m_Tutorial.IsBusy() == true
			){
				// Teardown waits while the tutorial reports busy, retrying each frame.
				break;
			}
			
			// Both are reset so that the machine goes back to NONE unless the error page is
			// requested below.
			m_Step = m_StepReq = eStep.NONE;

			m_CallBack.Release();

			InstanceDeleter.SetFinish( ref m_LayoutItemCollector );
			StaticTexturePackage.ClearAll();

			DataReferenceCounter.EndReference( m_DataReferenceItem );

			// Priority: error page, then a jump request (which passes m_MyResume so this scene can
			// be resumed), then return (no record), then home.
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){
				m_StepReq = eStep.ERRORPAGE;
			}else if( ComDisp2DJumpSceneRequest.IsRequest() ){
				// 特殊シーン指定
				m_Main.SetVilSceneReq( ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume, false );
			}else if( m_Go_Return ){
				m_Main.SetVilSceneReq( m_MyResume.m_ReturnScene, false, null, false );
			}else if( m_Go_Home ){
				m_Main.SetVilSceneReq( VillageMain.eVilScene.HOME );
			}
			
			// Bundles and unused assets are purged after the next scene has been requested.
			AssetBundleData.SetDeleteAll( false );
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect(this.GetType().FullName, false); // GC
			break;
			
		case eStep.ERRORPAGE:
			break;
		}
		
		// 引数には「常に動かしたくない時にFalseを入れる」。常に動かしたい場合は何も書かない
		bool a_anime = true;
		// The callback keeps updating every frame whatever the step, even after Release in the
		// exit step.
		if( m_CallBack != null ){
			m_CallBack.ContMain( a_anime );
		}

		// The tutorial is dropped once ContMainAfter reports false, which also ends the busy wait
		// in the exit step.
		if( m_Tutorial != null &&
			m_Tutorial.ContMainAfter() == false
		){
			m_Tutorial = null;
		}
	}
}
