/*
 * Runs the gacha result scene as a step machine that the village loop polls once per frame through
 * ContMain. NONE resolves where to return, either from a fresh MyResume or from the last stored
 * one. INIT_SCENESTART loads the registered assets and picks the layout collector, tutorial and
 * work data from the static init params, the resume record, or new instances. VIEW requests the
 * result display and waits until every received result has finished. EXIT_SCENECHANGE then
 * releases resources and requests the next scene. The constructor clears the static params, so
 * SetInitParam only has an effect when called after construction and before INIT_SCENESTART runs.
 */
using UnityEngine;

//============================================================================================================
//============================================================================================================

/** 
@ingroup Village
ガチャリザルトメインクラス
*/
public class GachaMainResult
{
//============================================================
//【intern変数】
	private static GachaTutorial	s_InitParam_Tutorial			= null;
	/// <summary>
	/// Static handoff slot, read once in INIT_SCENESTART on a non-resume start and then cleared;
	/// null there means a new GachaWorkData is created.
	/// </summary>
	private static GachaTool.GachaWorkData s_InitParam_WorkData		= null;
	
	
	
//============================================================
//【フィールド】
//============================================================

	private VillageMain				m_Main					= null;
	/// <summary>
	/// Lists every texture, UV list and layout template this scene needs; the same object is passed
	/// to DataReferenceCounter to start and end its references.
	/// </summary>
	private DataReferenceItem		m_DataReferenceItem		= null;
	/// <summary>
	/// Created in the constructor, but only usable after Init in INIT_SCENESTART; ContMain still
	/// forwards ContMain to it every frame, whatever the step.
	/// </summary>
	private GachaCallBack			m_CallBack				= null;
	private LayoutItemCollector		m_LayoutItemCollector	= null;
	private GachaTutorial			m_Tutorial				= null;
	private VillageMain.eVilScene	m_SceneId				= VillageMain.eVilScene.NUM;

	/// <summary>
	/// Holds the return scene and the shared collector, tutorial and work data, so a later return
	/// to this scene can reuse them.
	/// </summary>
	private MyResume				m_MyResume				= null;

	//ステップ.
	public enum eStep : int
	{
		NONE = 0,
		INIT_SCENESTART,
		VIEW,
		EXIT_SCENECHANGE,
		ERRORPAGE,
		
		NUM,
	}
	/// <summary>
	/// m_Step is the running step and m_StepReq the requested one; a request takes effect only at
	/// the start of the next ContMain, and that switch also resets m_SubStep to 0.
	/// </summary>
	private eStep					m_Step					= eStep.NONE;
	private eStep					m_StepReq				= eStep.NONE;
	private int						m_SubStep				= 0;
	
	//戻り先動作.
	private bool						m_Go_Return				= false;		//customに戻る.
	private bool						m_Go_List				= false;		//リストアップに行く.
	
	//各タイプの結果データ.
	private CallBackResultData			m_ResultData_Result				= null;
	
	//ワークデータ.
	private GachaTool.GachaWorkData	m_WorkData				= null;

	
//============================================================
//関数
//============================================================

//========================
//スタート
	
	/** コンストラクタ */
	public GachaMainResult( VillageMain a_main, VillageMain.eVilScene a_sceneid )
	{
		// Clears the drama state before anything else, so a drama state left over from a previous
		// scene is not carried in.
		CollectorCommand.ResetDramaState();
		// Clears the static params here, which is why SetInitParam has to be called after this
		// constructor.
		ResetInitParam();
		m_Main = a_main;

		//使用テクスチャとかのAssetBundleデータ読込み管理用.
		m_DataReferenceItem = new DataReferenceItem( ToString() );
		m_DataReferenceItem.Add( "gacha2_pack", DataReferenceItem.Type.AssetBundle_Texture, true );
		m_DataReferenceItem.Add( "gacha2_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true );
		m_DataReferenceItem.Add( "common_hd_bt_back_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );	//戻るボタンアイテム.
		m_DataReferenceItem.Add( "common_hd_bt_close_s_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );//閉じるボタンアイテム.
		m_DataReferenceItem.Add( "common_unit_pack", DataReferenceItem.Type.AssetBundle_Texture, true );
		m_DataReferenceItem.Add( "common_unit_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true );
		m_DataReferenceItem.Add( "common_hd_pack", DataReferenceItem.Type.AssetBundle_Texture, true );
		m_DataReferenceItem.Add( "common_hd_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true );
		m_DataReferenceItem.Add( "common_hd_res_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );	//リソースアイテム.
		m_DataReferenceItem.Add( "gacha_logo_swf_pack", DataReferenceItem.Type.AssetBundle_FlashTexture, true );		//ロゴアニメテクスチャ.

		m_DataReferenceItem.Add( "gacha2_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_bg_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_bg_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_sub_illust_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );

		m_DataReferenceItem.Add( "gacha2_btn_tab1_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab2_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab3_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab4_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab5_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab6_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_single_rslt_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_single_rslt_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		//リザルトページ用.
		m_DataReferenceItem.Add( "gacha2_att_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_att_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_base_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_base_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_cover_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_cover_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_list_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );

		m_SceneId				= a_sceneid;
		// Only constructed here; Init runs later, once the work data and collector are known.
		m_CallBack				= new GachaCallBack( GachaCallBack.eMode.Scene );
		m_LayoutItemCollector	= null;
		m_Tutorial				= null;
		m_MyResume				= null;
		m_Step					= eStep.NONE;
		m_StepReq				= eStep.NONE;
		m_SubStep				= 0;
		m_Go_Return				= false;
		m_Go_List				= false;
		m_WorkData				= null;
	}
	
	//初期化用パラメーターセット.
	static LayoutItemCollector		s_InitParam_LayoutItemCollector		 = null;
	/// <summary>
	/// Stores references for the next INIT_SCENESTART to take over; any argument left null makes
	/// that step build its own instance.
	/// </summary>
	public static void SetInitParam( LayoutItemCollector a_layoutitemcollector, GachaTutorial a_tutorial, GachaTool.GachaWorkData a_workdata )
	{
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial			= a_tutorial;
		s_InitParam_WorkData			= a_workdata;
	}
	/// <summary>
	/// Called from the constructor and again at the end of INIT_SCENESTART, so the params serve at
	/// most one scene start.
	/// </summary>
	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial			= null;
		s_InitParam_WorkData			= null;
	}



	/** デストラクタ */
	~GachaMainResult()
	{
	}



//========================
//メイン

	//シーン切り替え最後で呼ばれるやつ.
	public void ContChangeScene()
	{
		// Unused assets are always unloaded, but the forced GC is skipped on Android.
		ResourceManager.Instance.UnloadUnusedAssets();
		//GCはすぐに呼ばない.
		if (!AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect( GetType().FullName );
		}
	}



	/** 読み込みリクエスト */
	public void PreLoad()
	{
		//念のため登録.
		DataReferenceCounter.StartReference( m_DataReferenceItem );

		//PreLoadのセットをしとく.
		DataReferenceItem.PreLoad_Set( m_DataReferenceItem );
	}



	/** メイン処理をコールする前に一度だけ呼ばれる */
	public void ContGuiMain()
	{
		// m_CallBack is never set to null in the code shown, so this guard only protects against
		// an outside change.
		if( m_CallBack != null )
		{
			m_CallBack.ContGuiMain();
		}
	}



	/** メイン */
	public void ContMain()
	{
		// Applies a pending step request; for example, setting m_StepReq to VIEW during INIT makes
		// the next frame run VIEW from substep 0.
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		//既設の場合とjump中にエラー出た時の対処.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		// Error-page jump requests are only polled outside ERRORPAGE, so once in that step they
		// are not raised again.
		if( m_Step != eStep.ERRORPAGE ){
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}
		
		//ダウンロード失敗ダイアログ表示中はフェードインさせない.
		if( URLRequestManager.RetryDialogFg ){
			//tipsでフェードインしてしまうので.
			Fader.MustDisable = true;
		}
		
		switch(m_Step)
		{
		case eStep.NONE:
			// A new-scene entry builds a MyResume whose name and return target are the previous
			// village scene.
			if(ComResumeVillageCurrent.s_NewScene_Mode == true)
			{//新規でシーン作成.
				m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
				m_MyResume.m_ResumeMode = false;
				m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
			}
			else
			{//さっきいたシーンに戻ってくる.
				// Takes the most recent resume record and removes it from the stack, so the same
				// record is not reused on the next entry.
				m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
				ComResumeVillageCurrent.RemoveMyResumeFromLast();
				if(m_MyResume != null)
				{//前回から情報を引き継ぐ.
					m_MyResume.m_ResumeMode = true;
				}
				else
				{//情報がない場合(バグ).
					// With no record to restore, the scene falls back to returning HOME and asks
					// the main loop to reload the village map.
					m_MyResume = new MyResume("ERROR");
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
					m_Main.VilMapLoadReq = true;
				}
			}
			//合わせてReferenceの開始も行う(cs起動時は戻り先を再利用するのでここでOK).
			DataReferenceCounter.StartReference( m_DataReferenceItem );

			//モデルを非表示にする.
			m_Main.SetModelDisp( false );
			
			// Reference counting starts and the model is hidden in the same frame; the step change
			// takes effect on the next ContMain.
			m_StepReq = eStep.INIT_SCENESTART;
			break;
		case eStep.INIT_SCENESTART:
			// Substep 0 starts the bundle load and leaves the switch for this frame. Substep 1
			// polls the load each frame, and once it finishes it falls through to the rest of the
			// setup in that same call.
			if(m_SubStep == 0){
				//AssetBundle読み込み.
				m_DataReferenceItem.LoadAssetBundle_Start();
				m_SubStep ++;
				break;
			}else if(m_SubStep == 1){
				//AssetBundle読み込み.
				if( m_DataReferenceItem.LoadAssetBundle_Update() == false ){
					
					//リトライダイアログが消されていない場合は、フェードインしないようにする.
					if( AssetBundleData.RetryDialogFg ){
						//ここでフェードインしていこうとするので.
						Fader.MustDisable = true;
					}
					// Still loading, so this frame ends here; the setup below runs only after
					// LoadAssetBundle_Update returns true.
					break;
				}
				m_SubStep ++;
			}

			//不要なデータをアンロードする.
			DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, true );

			//リザルトリストアップ管理クラス用意.
			if(m_MyResume.m_ResumeMode == false)
			{//通常生成時.
				// On a fresh start, a collector passed through SetInitParam is reused; otherwise a
				// new one is built and linked to m_Main. Either way it is stored in the resume
				// record.
				if( s_InitParam_LayoutItemCollector == null )
				{
					m_LayoutItemCollector = new LayoutItemCollector();
					m_LayoutItemCollector.SetMain(m_Main);
				}
				else
				{
					m_LayoutItemCollector = s_InitParam_LayoutItemCollector;
				}
				
				m_MyResume.m_LayoutItemCollector = m_LayoutItemCollector;
			}
			else
			{//復帰の場合は引き継いだものをセット.
				m_LayoutItemCollector = m_MyResume.m_LayoutItemCollector;
			}
			
			//チュートリアルドラマ管理クラス用意.
			if(m_MyResume.m_ResumeMode == false)
			{//通常生成時.
				if( s_InitParam_Tutorial == null ){
					m_Tutorial = new GachaTutorial(m_LayoutItemCollector);
				}
				else{
					m_Tutorial = s_InitParam_Tutorial;
				}

				m_MyResume.m_Tutorial = m_Tutorial;
			}
			else
			{//復帰の場合は引き継いだものをセット.
				m_Tutorial = m_MyResume.m_Tutorial;
				// Resume records can hold a null tutorial, because ContMain drops finished
				// tutorials, so a new one is created and stored back.
				if( m_Tutorial == null ){
					m_Tutorial = new GachaTutorial(m_LayoutItemCollector);
					m_MyResume.m_Tutorial = m_Tutorial;
				}
			}
			
			//ワーク生成.
			if(m_MyResume.m_ResumeMode == false)
			{//通常生成時.
				if( s_InitParam_WorkData == null ){
					m_WorkData = new GachaTool.GachaWorkData();
				}else{
					m_WorkData = s_InitParam_WorkData;
				}
				
				m_MyResume.m_WorkData = m_WorkData;
			}
			else
			{//復帰の場合は引き継いだものをセット.
				m_WorkData = m_MyResume.m_WorkData;
			}
			
			//CallBack初期化.
			m_CallBack.Init( m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain );
			// Resets the exit flags and the result holder, so a resumed scene does not carry over
			// a decision made earlier.
			m_Go_Return = false;
			m_Go_List = false;
			m_ResultData_Result = null;

			//シーンスタート.
			if(m_MyResume.m_ResumeMode == false)
			{
				// Both branches go to VIEW, so resumed and fresh starts differ only in where their
				// objects came from.
				m_StepReq = eStep.VIEW;
			}
			else
			{
				m_StepReq = eStep.VIEW;
			}
			// Clears the static params after they are used, so a later scene instance does not
			// pick up the same objects.
			ResetInitParam();
			break;
		case eStep.VIEW:
			// Substep 0 creates a new result holder and sends exactly one display request, then
			// advances so the request is not repeated on the next frame.
			if(m_SubStep == 0)
			{
				m_SubStep ++;
				
				//抽選結果データ.
				m_ResultData_Result = new CallBackResultData();
				
				m_CallBack.Req_GachaDisp_Result( m_ResultData_Result );
			}
			// Completion is not checked while a fade is running, even if the display is already
			// idle.
			if( Fader.ChkFadeNow() == false )
			{
				//全抽選完了待ち.
				if( m_CallBack.IsBusy_GachaDisp_Result(true) == false )
				{//結果全終了待ち.
					
					//抽選中のものがあるかチェック.
					bool playing_fg = false;
					// Scans all entries; a single entry with m_ResultEnd still false marks the
					// whole draw as in progress.
					for( int i=0 ; i<m_WorkData.m_RecvData.m_RecvList.Count ; i++ ){
						if( m_WorkData.m_RecvData.m_RecvList[i].m_ResultEnd == false ){
							playing_fg = true;
						}
					}
					
					if( playing_fg == true ){
						//ダウンロード中にIsBusy_GachaDisp_ResultがTrueだと
						//ここの処理が通ってしまうので、ちゃんとまつ.
						m_SubStep = 0;
						// With m_SubStep back at 0, the next frame issues a new display request
						// and waits again.
						break;
						
					}else if( m_WorkData.m_RecvData.m_RecvList.Count > 1 ){
						//リストアップへ行く.
						m_Go_List = true;
						// Example: three received entries go to the list-up scene, while a single
						// entry that is an item (master id of 0 or more) returns to the previous
						// scene.
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_Result = null;
						
					}else if( m_WorkData.m_RecvData.m_RecvList[0].m_Reward.Get_Item_MasterId() >= 0 ){
						//アイテムだった場合も、customに戻る			.
						m_Go_Return = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_Result = null;
						
					}else{
						//ドラマ中の場合は、ここで終了データをセットする.
						if( CollectorCommand.GetDramaState() == "GetCommand_01_01_230_D" ){
							//オマケドラマボイス再生でステートを進めてしまうので、カードゲットに行ってほしい＆HOME画面も進ませない処理.
							CollectorCommand.SetDramaState( "GetCommand_01_01_250_A" );
							//新しい強化にドラマが追加されたので、そのドラマに合わせてここを修正.
						}
						//アイテム以外の場合はcustomに戻る			.
						m_Go_Return = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_Result = null;
					}
				}
			}
			break;
		case eStep.EXIT_SCENECHANGE:
			//チュートリアル待ち.
			if( m_Tutorial != null && m_Tutorial.IsBusy() ){
				break;
			}
			
			//変数クリアとか、クリーンナップ関係も行う.
			m_Step = eStep.NONE;
			m_StepReq = eStep.NONE;
			m_CallBack.Release();
			InstanceDeleter.SetFinish( ref m_LayoutItemCollector );
			StaticTexturePackage.ClearAll();

			//念のためReferenceを終了しておく.
			DataReferenceCounter.EndReference( m_DataReferenceItem );
			
			// Order of precedence: error page first, then a jump requested by the display, then a
			// plain return, then the list-up. Only the first matching case runs.
			if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){
				m_StepReq = eStep.ERRORPAGE;
			}else if ( ComDisp2DJumpSceneRequest.IsRequest() ) {
				//Dispからのジャンプ依頼の処理.
				m_Main.SetVilSceneReq(
					ComDisp2DJumpSceneRequest.GetRequestSceneNo(),
					true,
					m_MyResume
				);
			}else if( m_Go_Return == true ){
				//CustomIconへ戻る.
				m_Main.SetVilSceneReq(
					m_MyResume.m_ReturnScene,
					false
				);
			}else if( m_Go_List == true ){
				//リストアップへ.
				
				//選択リスト管理用パラメーターをセット.
				SelListTool.SelListWorkData select_listup_param = new SelListTool.SelListWorkData();
				select_listup_param.ResetParam();
				
				//結果シーンからやってきた時用の処理.
				select_listup_param.m_GachaResultMode_SellFlag = true;
				
				// The bonus reward is copied into the list parameters and then cleared from the
				// work data, so it is handed over only once.
				if( m_WorkData.m_RecvOmakeReward == null ){
					select_listup_param.m_GachaResultMode_RewardItem = null;
				}else{
					select_listup_param.m_GachaResultMode_RewardItem = new LayoutParam_Reward();
					select_listup_param.m_GachaResultMode_RewardItem.Copy( m_WorkData.m_RecvOmakeReward );
					m_WorkData.m_RecvOmakeReward = null;
				}
				
				//受け取った結果をセット.
				for( int i=0 ; i<m_WorkData.m_RecvData.m_RecvList.Count ; i++ ){
					
					//リストアップで使用されるパネルデータを生成して登録しておく.
					SelListTool.PanelDatas.PanelDataListItem panel_data = new SelListTool.PanelDatas.PanelDataListItem();
					// Each panel's list id and index equal its position in the received list, and
					// both decide ids start at -1.
					int list_id = i;
					panel_data.m_MakeListUpID = list_id;
					panel_data.m_PanelDataListIndex = list_id;
					panel_data.m_DecideID = -1;
					panel_data.m_OnceTargetDecideID = -1;
					// Weapon rewards take priority. The owned weapon is looked up by save id, then
					// the character that has it equipped, and any step that finds nothing leaves
					// the later values null.
					if( m_WorkData.m_RecvData.m_RecvList[i].m_Reward.Get_Weapon_Param_WAC() != null ){
						
						//登録に使ったＩＤと同じＩＤのものをリストアップ時にソートしてくれるっぽいので、とりあえずはＩＤそのままいれておく.
						long weapon_save_id = m_WorkData.m_RecvData.m_RecvList[i].m_Reward.Get_Weapon_Param_WAC().m_WeaponSaveId;
						panel_data.m_WeaponPanel = new SelListTool.WeaponPanel();
						panel_data.m_WeaponPanel.Reset();
						
						OwnerChara owner_chara = null;
						ParamChara param_chara = null;
						OwnerWeapon owner_weapon = null;
						ParamWeapon param_weapon = null;
						if( weapon_save_id >= 0 ){
							owner_weapon = ComUser.GetWeaponIdToOwnerWeapon( weapon_save_id );
						}
						if( owner_weapon != null ){
							param_weapon = owner_weapon.GetParamWeapon();
						}
						if( owner_weapon != null && owner_weapon.EquipCharaId >= 0 ){
							owner_chara = ComUser.GetCharaIdToOwnerChara( owner_weapon.EquipCharaId );
						}
						if( owner_chara != null ){
							param_chara = owner_chara.GetParamChara();
						}
						// SetParam receives whichever of the four lookups succeeded, with null for
						// the rest.
						panel_data.m_WeaponPanel.m_Param_WAC.SetParam( owner_chara, param_chara, owner_weapon, param_weapon );
						
						//リストに登録.
						select_listup_param.m_PanelData.m_PanelDataList.Add( panel_data );
						
					}else if( m_WorkData.m_RecvData.m_RecvList[i].m_Reward.Get_Item_MasterId() >= 0 ){
						
						// Item rewards get a reward panel built from the master id and count;
						// entries that are neither weapon nor item are left out of the list.
						panel_data.m_RewardItemPanel = new SelListTool.RewardItemPanel();
						panel_data.m_RewardItemPanel.Reset();
						panel_data.m_RewardItemPanel.m_Reward = new LayoutParam_Reward();
						panel_data.m_RewardItemPanel.m_Reward.SetParam_Item( m_WorkData.m_RecvData.m_RecvList[i].m_Reward.Get_Item_MasterId(), m_WorkData.m_RecvData.m_RecvList[i].m_Reward.Get_Count() );
						
						//リストに登録.
						select_listup_param.m_PanelData.m_PanelDataList.Add( panel_data );
						
					}else{
						//処理なし.
					}
				}
				
				//選択リスト初期化.除去者作成.
				select_listup_param.CreateDecideList();
				
				//customに戻るシーンを登録.
				m_Main.VilSceneCustomOld = m_MyResume.m_ReturnScene;
				// Both old-scene fields are set to the return scene, so backing out of the list-up
				// leads to the scene this result was opened from.
				m_Main.VilSceneOld = m_MyResume.m_ReturnScene;
				
				//どうせ戻ってこないので余計な復帰処理は行わない.
				SelListMainListUp.SetInitParam( null, null, select_listup_param, 3 );
				//シーン変更の実行.
				m_Main.SetVilSceneReq(VillageMain.eVilScene.SELLIST_LISTUP, true);
			}
			
			//破棄して安心.
			AssetBundleData.SetDeleteAll(false);
			// Runs after every exit path; all asset bundles are marked for deletion and a GC is
			// forced, with no Android exception here.
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect( GetType().FullName );
			
			break;
		// ERRORPAGE does nothing in the switch, but the callback and tutorial below still run each
		// frame.
		case eStep.ERRORPAGE:
			break;
		}
		
		// Always true in this code, so the callback's layout work runs every frame.
		bool layout_exec = true;
		
		
		if( m_CallBack != null ){
			m_CallBack.ContMain( layout_exec );
		}
		
		//チュートリアルドラマ.
		if( m_Tutorial != null ){
			// A tutorial that reports it has ended is dropped, which also skips the busy check in
			// EXIT_SCENECHANGE.
			if( m_Tutorial.ContMainAfter() == false ){
				m_Tutorial = null;
			}
		}
	}
	

//============================================================
//【内部クラス】

	//復帰用クラス 1シーンだけ.
	public class MyResume : ComResume{
		/// <summary>
		/// Fields carried between visits: the return target, plus the collector, tutorial and work
		/// data that INIT_SCENESTART reuses when in resume mode.
		/// </summary>
		public VillageMain.eVilScene		m_ReturnScene		= VillageMain.eVilScene.NONE;
		public LayoutItemCollector			m_LayoutItemCollector		= null;
		public GachaTutorial				m_Tutorial		= null;
		public GachaTool.GachaWorkData		m_WorkData		= null;
		
		/// <summary>
		/// Only sets the record's name, which is the previous scene name or "ERROR"; the caller
		/// fills in the other fields.
		/// </summary>
		public MyResume( string a_name ){
			m_Name = a_name;
		}
	}

}
