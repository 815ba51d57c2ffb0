/*
 * Runs the arena top screen of the village scene as a step machine that the host calls once per
 * frame through ContMain, while ContGuiMain forwards GUI passes to the callback. Static init
 * parameters set before entry supply a layout collector, a tutorial and a return-from-battle flag;
 * INIT_SCENESTART reads them and then clears them. The steps run NONE, INIT_SCENESTART (asset
 * loading, then reusing or creating the collector, tutorial and work data), TIPS and VIEW, where
 * ArenaTopCallBack handles the arena list. EXIT_SCENECHANGE then releases resources and requests
 * the next village scene. A MyResume object carries the collector, tutorial and work data, so that
 * coming back to this scene can reuse them instead of rebuilding them.
 */
using UnityEngine;

// アリーナ
public class ArenaTopMainView {
	// 初期化パラメータ
	static private ArenaTopTutorial s_InitParam_Tutorial = null;
	/// <summary>
	/// Checked again on every frame of INIT_SCENESTART, including the loading frames, until
	/// ResetInitParam clears it at the end of that step.
	/// </summary>
	static private bool s_InitParam_ReturnFromBattle = false;

	// メイン参照
	private VillageMain m_Main = null;

	// データの参照
	private DataReferenceItem m_DataReferenceItem = null;
	// データの参照(ダミー)
	private DataReferenceItem m_DataReferenceItem_Dummy = null;

	// コールバック
	private ArenaTopCallBack m_CallBack = null;

	// コンポーネントの収納
	private LayoutItemCollector m_LayoutItemCollector = null;

	// チュートリアル
	private ArenaTopTutorial m_Tutorial = null;

	// このシーンの情報
	private MyResume m_MyResume = null;

	// 任意のシーンの情報
	public class MyResume : ComResume {
		/// <summary>
		/// Stored so that a resumed entry (m_ResumeMode true) reuses the same collector and
		/// tutorial instead of creating new ones.
		/// </summary>
		public LayoutItemCollector m_LayoutItemCollector = null;
		public ArenaTopTutorial m_Tutorial = null;

		// ワークデータ
		public ArenaTopTool.ArenaTopWorkData m_WorkData = null;

		// リスト
		public SelListTool.SelListWorkData m_SelList_WorkData = null;

		/// <summary>
		/// Set in EXIT_SCENECHANGE by the branch that leaves the scene: "Go_Organize", "Go_Gacha",
		/// "Go_Decide" or "Go_Rank", or empty on a jump request or a plain return.
		/// </summary>
		public string m_ReturnFrom = null;
		/// <summary>
		/// Scene that the return branch goes back to: the previous scene on a fresh entry, or HOME
		/// when no saved resume could be restored.
		/// </summary>
		public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;

		/// <summary>
		/// The name is the previous scene's name on a fresh entry, or "ERROR" for the fallback
		/// resume.
		/// </summary>
		public MyResume( string a_name ) {
			m_Name = a_name;
		}
	}

	// シーンのステップ一覧
	public enum eStep {
		NONE = 0,

		INIT_SCENESTART,	// 初期化：シーン遷移の開始

		TIPS,

		VIEW,	// 閲覧

		EXIT_SCENECHANGE,	// 終了：シーン遷移

		/// <summary>
		/// ContMain does nothing in this step; it only waits while the error page jump request is
		/// pending.
		/// </summary>
		ERRORPAGE,	// エラーページ遷移待ち中

		NUM,
	}
	/// <summary>
	/// Steps write m_StepReq; ContMain copies it into m_Step at the start of the next call and
	/// resets m_SubStep to 0, so a step change takes effect one frame later with a fresh sub step.
	/// </summary>
	private eStep m_Step = eStep.NONE;
	private eStep m_StepReq = eStep.NONE;
	private int m_SubStep = 0;

	// システム用
	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;
	/// <summary>
	/// Exit flags set by VIEW. EXIT_SCENECHANGE tests them after the error page and jump requests,
	/// in the order organize, gacha, decide, rank, return, so only one destination is taken. A -1
	/// index means no list entry was chosen.
	/// </summary>
	private bool m_Go_Return = false;
	private bool m_Go_Organize = false;
	private bool m_Go_Gacha = false;
	private long m_Go_Gacha_Arena_ListIndex = -1;
	private bool m_Go_Decide = false;
	private bool m_Go_Decide_Resume = false;
	private long m_Go_Decide_Arena_ListIndex = -1;
	private long m_Go_Decide_Organize_PageIndex = -1;
	private bool m_Go_Rank = false;
	private long m_Go_Rank_Arena_ListIndex = -1;
	private long m_Go_Rank_Arrival_ListIndex = -1;
	private CallBackResultData m_ResultData_View = null;

	// ワークデータ
	private ArenaTopTool.ArenaTopWorkData m_WorkData = null;

	// 初期化パラメータ
	static public void SetInitParam( LayoutItemCollector a_layoutitemcollector, ArenaTopTutorial a_tutorial, bool a_returnfrombattle ) {
		// The constructor calls ResetInitParam, so these values only take effect when set after
		// the view is constructed. INIT_SCENESTART clears them again once it has used them.
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;// 必ずリセットしてください
		s_InitParam_Tutorial = a_tutorial;
		s_InitParam_ReturnFromBattle = a_returnfrombattle;
	}

	// 初期化パラメータ
	static private LayoutItemCollector s_InitParam_LayoutItemCollector = null;
	/// <summary>
	/// Clearing all three means a later entry without SetInitParam gets a new collector, a new
	/// tutorial and no return-from-battle handling.
	/// </summary>
	static public void ResetInitParam() {
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
		s_InitParam_ReturnFromBattle = false;
	}

	// 戦闘から戻ってきたかどうか
	private bool m_ReturnFromBattle = false;

	// 初期化
	public ArenaTopMainView( VillageMain a_main, VillageMain.eVilScene a_sceneid ) {
		// チュートリアルをリセット
		CollectorCommand.ResetDramaState();

		// 初期化パラメータをリセット
		ResetInitParam();

		// メインシーンを保持
		m_Main = a_main;

		// データの参照
		m_DataReferenceItem			= new DataReferenceItem( ToString() );
		// The third argument is true for every entry except the four ico_ texture packs. Those
		// four are registered with true in m_DataReferenceItem_Dummy instead and loaded through
		// LoadAssetBundle_DummyTexture in INIT_SCENESTART.
		m_DataReferenceItem.Add( "arena_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem,		true );
		m_DataReferenceItem.Add( "arena_pack",				DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem.Add( "arena_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "common_hd_res_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,		true );
		m_DataReferenceItem.Add( "common_hd_capa_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,		true );
		m_DataReferenceItem.Add( "common_hd_bt_back_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "common_hd_bt_close_s_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "common_hd_total_m_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "common_hd_pack",			DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem.Add( "common_hd_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "win_alart_pack",			DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem.Add( "win_alart_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "common_unit_pack",		DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem.Add( "common_unit_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "kaiwa_bg32a_pack",		DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem.Add( "kaiwa_bg32a_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "common_num_pack",			DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem.Add( "common_num_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "sel_list_slot_unit_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,		true );
		m_DataReferenceItem.Add( "sel_unit_slot_pack",		DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem.Add( "sel_unit_slot_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "ico_chr_a01_pack",		DataReferenceItem.Type.AssetBundle_Texture,				false );
		m_DataReferenceItem.Add( "ico_chr_a01_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "ico_chr_a02_pack",		DataReferenceItem.Type.AssetBundle_Texture,				false );
		m_DataReferenceItem.Add( "ico_chr_a02_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "ico_aigis_a01_pack",		DataReferenceItem.Type.AssetBundle_Texture,				false );
		m_DataReferenceItem.Add( "ico_aigis_a01_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );
		m_DataReferenceItem.Add( "ico_aigis_a02_pack",		DataReferenceItem.Type.AssetBundle_Texture,				false );
		m_DataReferenceItem.Add( "ico_aigis_a02_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,			true );

		// データの参照(ダミー)
		m_DataReferenceItem_Dummy	= new DataReferenceItem( ToString() );
		// The dummy item holds only the four icon textures. It is used only for the dummy texture
		// load and is never passed to StartReference or EndReference here.
		m_DataReferenceItem_Dummy.Add( "ico_chr_a01_pack",	DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem_Dummy.Add( "ico_chr_a02_pack",	DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem_Dummy.Add( "ico_aigis_a01_pack",DataReferenceItem.Type.AssetBundle_Texture,				true );
		m_DataReferenceItem_Dummy.Add( "ico_aigis_a02_pack",DataReferenceItem.Type.AssetBundle_Texture,				true );

		// シーンの情報
		m_SceneId = a_sceneid;

		// コールバック
		m_CallBack = new ArenaTopCallBack( ArenaTopCallBack.eMode.Scene );

		// コンポーネントの収納
		m_LayoutItemCollector = null;

		// チュートリアル
		m_Tutorial = null;

		// このシーンの情報
		m_MyResume = null;

		// ステップ
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;

		// システム用
		m_Go_Return = false;
		m_Go_Organize = false;
		m_Go_Gacha = false;
		m_Go_Gacha_Arena_ListIndex = -1;
		m_Go_Decide = false;
		m_Go_Decide_Resume = false;
		m_Go_Decide_Arena_ListIndex = -1;
		m_Go_Decide_Organize_PageIndex = -1;
		m_Go_Rank = false;
		m_Go_Rank_Arena_ListIndex = -1;
		m_Go_Rank_Arrival_ListIndex = -1;

		// ワークデータ
		m_WorkData = null;

		// 戦闘から戻ってきたかどうか
		m_ReturnFromBattle = false;
	}

	// 解放
	~ArenaTopMainView() {
	}

	// シーンに切り替わった直後の事後処理
	public void ContChangeScene() {
		// アンロードを始めるようにリクエストします
		ResourceManager.Instance.UnloadUnusedAssets();

		// Unused asset unloading is requested on every platform, but managed garbage collection is
		// requested on every platform except Android.
		if ( !AppEnv.ChkAndroid() ) {
			// メモリを掃除するようにリクエストします
			UnityTool.GC_Collect( GetType().FullName, false );
		}
	}

	// プリロードを開始
	public void PreLoad() {
		// データの参照開始
		DataReferenceCounter.StartReference( m_DataReferenceItem );
		// データの参照開始(ダミー)
		DataReferenceItem.PreLoad_Set( m_DataReferenceItem );
	}

	// OnGUIループのみ
	public void ContGuiMain() {
		// コールバック
		if ( m_CallBack != null ) {
			m_CallBack.ContGuiMain();
		}
	}

	// メインループ
	public void ContMain() {
		// This runs before the switch, so a request made during the previous frame is applied
		// here. A step that sets m_StepReq keeps running as the old m_Step for the rest of the
		// current call.
		if ( m_Step != m_StepReq ) {
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		// ジャンプリクエスト
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		// The error page wait request is skipped once the view is in ERRORPAGE, while the ordinary
		// jump wait request runs every frame.
		if ( m_Step != eStep.ERRORPAGE ) {
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		// ダイアログ表示中はフェードを効かせない(暗くなってしまうため)
		if ( URLRequestManager.RetryDialogFg ) {
			Fader.MustDisable = true;
		}

		switch ( m_Step ) {
			case eStep.NONE:
				// シーン遷移直後はリザルトが入っている可能性がある

				if ( ComResumeVillageCurrent.s_NewScene_Mode ) {
					// On a fresh scene entry the resume is named after the previous scene and
					// returns there, so Go_Return goes back to where the player came from, subject
					// to the HOME rule in EXIT_SCENECHANGE.
					m_MyResume = new MyResume( m_Main.VilSceneOld.ToString() );
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
					m_MyResume.m_ReturnFrom = string.Empty;
				} else {
					// Otherwise the most recent saved resume is taken and removed from the saved
					// list. The as cast yields null if it is not a MyResume, and that case falls
					// back to a non-resume entry that returns HOME.
					m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
					ComResumeVillageCurrent.RemoveMyResumeFromLast();

					// 再開時のコールバック編集場所
					if ( m_MyResume != null ) {
						m_MyResume.m_ResumeMode = true;
					} else {
						m_MyResume = new MyResume( "ERROR" );
						m_MyResume.m_ResumeMode = false;
						m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
						// ホームのマップに戻るためリクエスト
						m_Main.VilMapLoadReq = true;
					}
				}

				// データの参照開始
				DataReferenceCounter.StartReference( m_DataReferenceItem );

				// WebCamTextureを表示しない
				m_Main.SetModelDisp( false );

				// ヘッダの表示を初期化
				m_Main.MapMain.MapDisp2D.ResetHeaderText();

				// The data reference started just above is ended in EXIT_SCENECHANGE, so the two
				// calls must stay paired.
				m_StepReq = eStep.INIT_SCENESTART;
				break;
			case eStep.INIT_SCENESTART:
				// 戦闘から戻ってきた場合はマップのロードを始めるようにリクエストします
				if ( s_InitParam_ReturnFromBattle ) {
					m_Main.VilMapLoadReq = true;
				}

				// フラグ保持
				m_ReturnFromBattle = s_InitParam_ReturnFromBattle;
				// 戦闘から戻ってきて地獄のゲート状態の場合は、遊べないので遊ばせないよ
				if ( m_ReturnFromBattle ) {
					// A pending to-battle error cancels the automatic jump to sortie settings.
					if ( ComUser.GetParamArena().m_ToBattleError ) {
						m_ReturnFromBattle = false;
					}
				}
				if ( m_ReturnFromBattle ) {
					// The jump is also cancelled when the remaining sortie points plus the
					// ChkItemArenaItem value cannot cover the arena's use point. For example, 2
					// remaining plus 1 gives 3, which is below a use point of 5, so VIEW shows the
					// list instead of going straight to ARENA_MAIN.
					if ( ComUser.SortieArenaPointRest + ComUser.ChkItemArenaItem() < ComUser.GetParamArena().m_UsePoint ) {
						m_ReturnFromBattle = false;
					}
				}

				// Sub step 0 starts both loads once. Sub step 1 polls LoadAssetBundle_Update each
				// frame, and when that reports completion it advances to 2, so the block below
				// runs in that same frame.
				if ( m_SubStep == 0 ) {
					m_DataReferenceItem_Dummy.LoadAssetBundle_DummyTexture();	// ダミーロード
					m_DataReferenceItem.LoadAssetBundle_Start();
					m_SubStep++;
				} else if ( m_SubStep == 1 ) {
					if ( !m_DataReferenceItem.LoadAssetBundle_Update() ) {
						// リトライ画面を編集
						if ( AssetBundleData.RetryDialogFg ) {
							Fader.MustDisable = true;
						}
					} else {
						m_SubStep++;
					}
				}

				// Runs once per entry, because it ends by requesting TIPS.
				if ( m_SubStep >= 2 ) {
					// いらないデータを消す→トロフィーデータを破棄削除するタイミング
					DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, true );

					// コンポーネントの収納
					if ( !m_MyResume.m_ResumeMode ) {
						// On a fresh entry the collector from SetInitParam is used when one was
						// given; otherwise a new one bound to the main scene is created. Either
						// way it is stored in the resume for later re-entry.
						if ( s_InitParam_LayoutItemCollector == null ) {
							m_LayoutItemCollector = new LayoutItemCollector();
							// 自主設定項目
							m_LayoutItemCollector.SetMain( m_Main );
						} else {
							m_LayoutItemCollector = s_InitParam_LayoutItemCollector;
						}
						m_MyResume.m_LayoutItemCollector = m_LayoutItemCollector;
					} else {
						m_LayoutItemCollector = m_MyResume.m_LayoutItemCollector;
					}

					// チュートリアル
					if ( !m_MyResume.m_ResumeMode ) {
						// The tutorial is built with the collector chosen just above, so this
						// block must stay after it. On resume a missing tutorial is recreated and
						// stored back.
						if ( s_InitParam_Tutorial == null ) {
							m_Tutorial = new ArenaTopTutorial( m_LayoutItemCollector );
						} else {
							m_Tutorial = s_InitParam_Tutorial;
						}
						m_MyResume.m_Tutorial = m_Tutorial;
					} else {
						m_Tutorial = m_MyResume.m_Tutorial;
						if ( m_Tutorial == null ) {
							m_Tutorial = new ArenaTopTutorial( m_LayoutItemCollector );
							m_MyResume.m_Tutorial = m_Tutorial;
						}
					}

					// ワークデータ
					if ( !m_MyResume.m_ResumeMode ) {
						// A fresh entry gets new work data, which is handed to the callback. A
						// resumed entry keeps the earlier work data, so list indices from the
						// previous visit still refer to the same arena_list.
						m_WorkData = new ArenaTopTool.ArenaTopWorkData();
						m_MyResume.m_WorkData = m_WorkData;
					} else {
						m_WorkData = m_MyResume.m_WorkData;
					}

					// コールバック
					m_CallBack.Init( m_WorkData,
									 m_LayoutItemCollector,
									 m_Main.TouchMgr,
									 false, // 地獄のゲートエラー時は、戦闘遊び禁止でタイトル行のみ選べるようにする。
									 m_Main.SoundMain
					);

					// システム用
					m_Go_Return = false;
					m_Go_Organize = false;
					m_Go_Gacha = false;
					m_Go_Gacha_Arena_ListIndex = -1;
					m_Go_Decide = false;
					m_Go_Decide_Resume = false;
					m_Go_Decide_Arena_ListIndex = -1;
					m_Go_Decide_Organize_PageIndex = -1;
					m_Go_Rank = false;
					m_Go_Rank_Arena_ListIndex = -1;
					m_Go_Rank_Arrival_ListIndex = -1;
					m_ResultData_View = null;

					// 初期化パラメータをリセット
					ResetInitParam();

					// WebCamTextureを表示しない
					m_Main.SetModelDisp( false );

					// ステップの移行
					m_StepReq = eStep.TIPS;
				}
				break;

			case eStep.TIPS: {
					// When tips are showing, sub step 0 starts a fade out and sub step 1 waits for
					// it to end. Sub step 2 then requests a clear each frame until ComTips.DispFg
					// turns false. When no tips are showing the step is skipped at once. In every
					// case a final clear request is sent before moving on.
					bool request_skip = false;
					if ( m_SubStep == 0 ) {
						// Tips表示中？
						if ( ComTips.DispFg ) {
							m_SubStep = 1;
							Fader.StartFadeOut();
						} else {
							request_skip = true;
						}
					} else if ( m_SubStep == 1 ) {
						if ( !Fader.ChkFadeNow() ) {
							m_SubStep = 2;
						}
					} else if ( m_SubStep == 2 ) {
						// Tips表示中？
						if ( ComTips.DispFg ) {
							// 消去要求
							ComTips.SetDispClearReq();
						} else {
							request_skip = true;
						}
					}

					if ( request_skip ) {
						// 消去要求
						ComTips.SetDispClearReq();

						// ステップの移行
						if ( !m_MyResume.m_ResumeMode ) {
							// The next step is VIEW for both resumed and fresh entries.
							m_StepReq = eStep.VIEW;
						} else {
							m_StepReq = eStep.VIEW;
						}
					}
				}
				break;

			case eStep.VIEW:
				if ( m_SubStep == 0 ) {
					// Coming back from battle, with the checks in INIT_SCENESTART passed, skips
					// the list. It goes straight to EXIT_SCENECHANGE as a resumed decide with no
					// list or organize index.
					if ( m_ReturnFromBattle ) {
						// 戦闘から戻ってきた場合はすぐに出陣設定へ
						m_Go_Decide = true;
						m_Go_Decide_Resume = true;
						m_Go_Decide_Arena_ListIndex = -1;
						m_Go_Decide_Organize_PageIndex = -1;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					} else {
						// チュートリアル中再生要求が来ない場合、ここで初期化しておく
						ArenaTopTutorial.s_tuto = true;

						// 閲覧処理を開始
						m_ResultData_View = new CallBackResultData();
						// If the callback does not accept the request, the sub step stays 0 and
						// the request is retried next frame with a new result object.
						if ( m_CallBack.Req_ArenaTopDisp_View( m_ResultData_View ) ) {
							m_SubStep++;
						}
					}
				} else if ( !Fader.ChkFadeNow() && !m_CallBack.IsBusy_ArenaTopDisp_View( true ) ) {
					// Runs only after any fade has finished and the callback is no longer busy.
					// The scenechange value picks one exit flag, and any value other than the four
					// listed is treated as a return.
					if ( m_ResultData_View.scenechange == CallBackResultData.eSceneChange.Organize_View ) {
						m_Go_Organize = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					} else if ( m_ResultData_View.scenechange == CallBackResultData.eSceneChange.Gacha_View ) {
						m_Go_Gacha = true;
						// The indices are read from result_indexlist keys: gacha uses
						// arena_listindex, decide also uses organize_pageindex, and rank also uses
						// arrival_listindex.
						m_Go_Gacha_Arena_ListIndex = m_ResultData_View.result_indexlist[ "arena_listindex" ];
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					} else if ( m_ResultData_View.scenechange == CallBackResultData.eSceneChange.ArenaMain ) {
						m_Go_Decide = true;
						m_Go_Decide_Resume = false;
						m_Go_Decide_Arena_ListIndex = m_ResultData_View.result_indexlist[ "arena_listindex" ];
						m_Go_Decide_Organize_PageIndex = m_ResultData_View.result_indexlist[ "organize_pageindex" ];
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					} else if ( m_ResultData_View.scenechange == CallBackResultData.eSceneChange.ArenaRank ) {
						m_Go_Rank = true;
						m_Go_Rank_Arena_ListIndex = m_ResultData_View.result_indexlist[ "arena_listindex" ];
						m_Go_Rank_Arrival_ListIndex = m_ResultData_View.result_indexlist[ "arrival_listindex" ];
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					} else {
						m_Go_Return = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					}
				}
				break;

			case eStep.EXIT_SCENECHANGE:
				// チュートリアル演出中は遷移出来ないようにする
				if ( m_Tutorial != null && m_Tutorial.IsBusy() ) {
					break;
				}

				// 初期化
				m_Step = eStep.NONE;
				// m_Step is reset directly, not only through m_StepReq, so the next call starts at
				// NONE unless an error page request below sets ERRORPAGE.
				m_StepReq = eStep.NONE;

				// コールバックを解放
				m_CallBack.Release();

				// コンポーネントの解放
				InstanceDeleter.SetFinish( ref m_LayoutItemCollector );

				// このシーン専用テクスチャを削除
				StaticTexturePackage.ClearAll();

				// データの参照をやめる
				DataReferenceCounter.EndReference( m_DataReferenceItem );

				// ---------------------------------
				if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
					// The error page takes priority over every other exit. A jump request comes
					// next and passes the resume, so this scene can be restored later.
					m_StepReq = eStep.ERRORPAGE;
				} else if ( ComDisp2DJumpSceneRequest.IsRequest() ) {
					m_MyResume.m_ReturnFrom = string.Empty;

					// ジャンプ遷移要求セット
					m_Main.SetVilSceneReq( ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume );
				} else if ( m_Go_Organize ) {
					m_MyResume.m_ReturnFrom = "Go_Organize";

					// メインシーンに遷移要求を出しておく
					m_Main.SetVilSceneReq( VillageMain.eVilScene.ORGANIZE_VIEW, true, m_MyResume );
				} else if ( m_Go_Gacha ) {
					m_MyResume.m_ReturnFrom = "Go_Gacha";

					// The selected banner's banner_trantype minus 2 becomes the gacha init value;
					// results from 0 to 19 pass through and anything else becomes 0. For example,
					// 5 gives 3, and 1 gives -1, which becomes 0. Gacha is requested without a
					// resume and with HOME as the custom old scene.
					int p = (int)( m_WorkData.arena_list[ (int)m_Go_Gacha_Arena_ListIndex ].banner_trantype - 2 );
					if ( 0 <= p && p < 20 ) {
						GachaMainView.SetInitParam( null, null, p );
					} else {
						GachaMainView.SetInitParam( null, null, 0 );
					}
					m_Main.VilSceneCustomOld = VillageMain.eVilScene.HOME;
					m_Main.SetVilSceneReq( VillageMain.eVilScene.GACHA_VIEW );
				} else if ( m_Go_Decide ) {
					// A resumed decide sets no init parameters, so ARENA_MAIN keeps its earlier
					// settings. In both cases the to-battle error flag is cleared before the scene
					// request.
					m_MyResume.m_ReturnFrom = "Go_Decide";

					// 再開のときは同じ出陣編成・設定を保つため、引数はいりません。
					if ( !m_Go_Decide_Resume ) {
						// 出陣編成の入力データ確定
						LayoutParam_WeaponAndChara[] organize_list = new LayoutParam_WeaponAndChara[ 5 ];
						// Only the page equal to m_Go_Decide_Organize_PageIndex fills the five
						// slots; with page index -1 no page matches and every slot stays null.
						// Within the matching page each slot gets an object, carrying null
						// character or weapon data when the character ID is negative or a lookup
						// returns null.
						for ( int i = 0; i < 5; i++ ) {
							if ( i == m_Go_Decide_Organize_PageIndex ) {
								ParamOrganize org = ComUser.GetOrgData( i );
								for ( int j = 0; j < 5; j++ ) {
									long charaid = org.GetCharaId( j );	// おかしな値が来ているかもしれないので、IDを自分で再度取得
									organize_list[ j ] = null;
									OwnerChara ownerChara = null;
									ParamChara paramChara = null;
									OwnerWeapon ownerWeapon = null;
									ParamWeapon paramWeapon = null;
									if ( charaid >= 0 ) {
										ownerChara = ComUser.GetCharaIdToOwnerChara( charaid );
									}
									if ( ownerChara != null && ownerChara.EquipWeaponId >= 0 ) {
										ownerWeapon = ComUser.GetWeaponIdToOwnerWeapon( ownerChara.EquipWeaponId );
									}
									if ( ownerWeapon != null ) {
										paramWeapon = ownerWeapon.GetParamWeapon();
									}
									if ( ownerChara != null ) {
										paramChara = ownerChara.GetParamChara();
									}
									organize_list[ j ] = new LayoutParam_WeaponAndChara();
									organize_list[ j ].SetParam( ownerChara, paramChara, ownerWeapon, paramWeapon );
								}
							}
						}

						// 各種IDの取得
						long rankeventid = -1;
						long bgmid = -1;
						long[] regulation_list = null;
						// An index out of range leaves the event and BGM IDs at -1 and makes the
						// regulation list six zeros.
						if ( 0 <= m_Go_Decide_Arena_ListIndex && m_Go_Decide_Arena_ListIndex < m_WorkData.arena_list.Count ) {
							rankeventid = m_WorkData.arena_list[ (int)m_Go_Decide_Arena_ListIndex ].rankevent_id;
							bgmid = m_WorkData.arena_list[ (int)m_Go_Decide_Arena_ListIndex ].bgmid;
							regulation_list = m_WorkData.arena_list[ (int)m_Go_Decide_Arena_ListIndex ].regulation_list;
						}
						if ( regulation_list == null ) {
							regulation_list = new long[ 6 ];
						}

						// 出陣設定に必要な諸々
						ComUser.GetParamArena().m_Rank = m_WorkData.arena_list[ (int)m_Go_Decide_Arena_ListIndex ].rank;
						ComUser.GetParamArena().m_RankPoint = m_WorkData.arena_list[ (int)m_Go_Decide_Arena_ListIndex ].rankpoint;
						ComUser.GetParamArena().m_UsePoint = m_WorkData.arena_list[ (int)m_Go_Decide_Arena_ListIndex ].usepoint;

						// 出陣設定に遷移
						VillageArenaMain.SetInitParam( m_WorkData, (int)rankeventid, (int)m_Go_Decide_Organize_PageIndex, (int)bgmid, regulation_list, organize_list, (int)m_WorkData.arena_list[ (int)m_Go_Decide_Arena_ListIndex ].category );
					} else {
						// 何もしない
					}

					// エラーフラグ除去
					ComUser.GetParamArena().m_ToBattleError = false;

					// メインシーンに遷移要求を出しておく
					m_Main.SetVilSceneReq( VillageMain.eVilScene.ARENA_MAIN, true, m_MyResume );
				} else if ( m_Go_Rank ) {
					m_MyResume.m_ReturnFrom = "Go_Rank";

					// イベント情報の確定
					long rankeventid = -1;
					// Event and arrival info default to -1 IDs, zero times and empty titles when
					// their index is out of range. The arena parameters below are updated only
					// when the arena index is non-negative.
					long rankeventstarttime = 0;
					long rankeventendtime = 0;
					string ranktitle = string.Empty;
					if ( 0 <= m_Go_Rank_Arena_ListIndex && m_Go_Rank_Arena_ListIndex < m_WorkData.arena_list.Count ) {
						rankeventid = m_WorkData.arena_list[ (int)m_Go_Rank_Arena_ListIndex ].rankevent_id;
						rankeventstarttime = m_WorkData.arena_list[ (int)m_Go_Rank_Arena_ListIndex ].start_time;
						rankeventendtime = m_WorkData.arena_list[ (int)m_Go_Rank_Arena_ListIndex ].deadline_time;
						ranktitle = m_WorkData.arena_list[ (int)m_Go_Rank_Arena_ListIndex ].title;
					}

					// 行事情報の確定
					long arrivaleventid = -1;
					long arrivaleventstarttime = 0;
					long arrivaleventendtime = 0;
					string arrivaltitle = string.Empty;
					if ( 0 <= m_Go_Rank_Arrival_ListIndex && m_Go_Rank_Arrival_ListIndex < m_WorkData.arrival_list.Count ) {
						arrivaleventid = m_WorkData.arrival_list[ (int)m_Go_Rank_Arrival_ListIndex ].arrivalevent_id;
						arrivaleventstarttime = m_WorkData.arrival_list[ (int)m_Go_Rank_Arrival_ListIndex ].start_time;
						arrivaleventendtime = m_WorkData.arrival_list[ (int)m_Go_Rank_Arrival_ListIndex ].deadline_time;
						arrivaltitle = m_WorkData.arrival_list[ (int)m_Go_Rank_Arrival_ListIndex ].title;
					}

					// 出陣設定に必要な諸々
					if ( m_Go_Rank_Arena_ListIndex >= 0 ) {
						ComUser.GetParamArena().m_Rank = m_WorkData.arena_list[ (int)m_Go_Rank_Arena_ListIndex ].rank;
					}
					if ( m_Go_Rank_Arena_ListIndex >= 0 ) {
						ComUser.GetParamArena().m_RankPoint = m_WorkData.arena_list[ (int)m_Go_Rank_Arena_ListIndex ].rankpoint;
					}
					if ( m_Go_Rank_Arena_ListIndex >= 0 ) {
						ComUser.GetParamArena().m_UsePoint = m_WorkData.arena_list[ (int)m_Go_Rank_Arena_ListIndex ].usepoint;
					}

					// ランキングに遷移
					VillageArenaRanking.SetInitParam( (int)rankeventid, rankeventstarttime, rankeventendtime, ranktitle,
													  (int)arrivaleventid, arrivaleventstarttime, arrivaleventendtime, arrivaltitle
					);

					// メインシーンに遷移要求を出しておく
					m_Main.SetVilSceneReq( VillageMain.eVilScene.ARENA_RANKING, true, m_MyResume );
				} else if ( m_Go_Return ) {
					m_MyResume.m_ReturnFrom = string.Empty;

					// ネットワーク確認受信処理開始
					VillageMain.SetNetDataReq();

					// ゲートオーバーの場合はホームへ移動
					if ( (int)m_MyResume.m_ReturnScene < 6 || m_MyResume.m_ReturnScene == VillageMain.eVilScene.MAP ) {
						m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
					}
					m_Main.VilMapLoadReq = true;	// マップのロードをリクエストしておく
					m_Main.SetVilSceneReq( m_MyResume.m_ReturnScene, false, null );
				}

				// アセットを全て開放
				AssetBundleData.SetDeleteAll( false );

				// 触られていないリソース系をアンロード
				ResourceManager.Instance.UnloadUnusedAssets();

				// 触られていないマネージドメモリを開放
				UnityTool.GC_Collect( GetType().FullName, false );
				// After whichever branch ran, including the error page case, all asset bundles are
				// marked for deletion and unused resources and managed memory are released.
				break;

			case eStep.ERRORPAGE:
				// エラーページリクエスト発報中
				break;
		}

		// The UIC flag is always passed as on.
		bool uic_flag = true;

		// 共通
		if ( m_CallBack != null ) {
			// The callback and the tutorial are updated after the step switch on every frame,
			// whatever the step.
			m_CallBack.ContMain( uic_flag );
		}
		// チュートリアル
		if ( m_Tutorial != null ) {
			// When ContMainAfter returns false the tutorial is dropped here, although m_MyResume
			// still holds it.
			if ( !m_Tutorial.ContMainAfter() ) {
				m_Tutorial = null;
			}
		}
		// Once work data exists, s_tuto tracks whether a tutorial is active, and a pending
		// s_tutoreq brings the resume's tutorial back.
		if ( m_WorkData != null ) {
			if ( m_Tutorial == null ) {
				// The true that VIEW sets before its list request is overwritten here in the same
				// frame when no tutorial is active, so only that request call sees it.
				ArenaTopTutorial.s_tuto = false;
				if ( ArenaTopTutorial.s_tutoreq ) {
					m_Tutorial = m_MyResume.m_Tutorial;
					ArenaTopTutorial.s_tuto = true;
				}
			} else {
				ArenaTopTutorial.s_tuto = true;
			}
		}
	}
}
