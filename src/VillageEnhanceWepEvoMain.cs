/*
 * Runs the weapon evolution screen of the village enhance menu as a per-frame state machine:
 * ContMain switches to a requested eSTEP, runs that step's method, then updates and draws the
 * display menu. Steps only set m_StepReq, so a change takes effect on the next ContMain, while
 * m_StepSub orders phases inside one step. From MAIN the player picks a target weapon and
 * confirms. Evolution then loads target, effect and material images into m_AnimeData, sends the
 * request, plays the animation scene, shows the result and cleans up. InitStart starts it,
 * SetFinish ends it, ContChangeScene drops all references.
 */
using UnityEngine;

using nsComDisp2DScreen;

public class VillageEnhanceWepEvoMain
{

	// アラートを表示するレアリティ
	const int	ALERT_RARE			= 2;
	/// <summary>
	/// Number of evolution material slots; m_SelMaterialList and the material loop in
	/// StepCompoundAssetLoad03 are both sized by it.
	/// </summary>
	const int	MATERIAL_MAX		= 3;

	const int	STEP_SUB_EXIT		= 9999;
	
	/// <summary>
	/// Order matters: StepCompoundNet advances with m_StepReq++, so COMPOUND_EVENT must stay
	/// directly after COMPOUND_NET.
	/// </summary>
	enum eSTEP {
		NONE = 0,
		INIT,
		EXIT,
		MAIN,
		TARGET_SELECT,
		TARGET_ASSET_LOAD,				// -リソースロード
		INFO_WEAPON,					// -武器情報表示
		INFO_ITEM,						// -アイテム表示
		COMPOUND_START,					// 確認
		COMPOUND_ASSET_LOAD01,			// アセットロード01:本体
		COMPOUND_ASSET_LOAD02,			// アセットロード02:本体武器
		COMPOUND_ASSET_LOAD03,			// アセットロード03:素材
		COMPOUND_NET,					// 通信
		COMPOUND_EVENT,					// 演出
		COMPOUND_RESULT,				// 結果表示
		COMPOUND_FINISH,				// クリア
		TUTO_DRAMA,						// チュートリアルADV.
		NUM
	};

	private VillageMain				m_VillageMain;
	private VillageEnhanceMain		m_Parent;			// 親機
	
	// 進化通信受け口
	private VillageEnhanceNetEvo	m_NetCompound;
	
	// 各パーツのインスタンス
	private VillageEnhanceWepEvoDispMenu m_DispMenu;

	/// <summary>
	/// Allocated once in the constructor and reused: selecting or evolving overwrites it with
	/// SetData or empties it with Clear.
	/// </summary>
	private ComSortUnitData			m_SelTarget;		// 選択中武器情報
	/// <summary>
	/// Always MATERIAL_MAX non-null entries; StepTargetAssetLoad packs the needed materials to the
	/// front, so slots past the material count stay cleared.
	/// </summary>
	private ComSortUnitData[]		m_SelMaterialList;	// 選択中素材リスト

	private	bool					m_Enable = false;

	/// <summary>
	/// Frames spent in the current step; 0 on the first frame, which IsFirstStep tests to run
	/// one-time setup.
	/// </summary>
	private int						m_StepCnt = -1;
	private eSTEP					m_Step = eSTEP.NONE;
	/// <summary>
	/// Requested step; differing from m_Step makes the next ContMain switch steps.
	/// </summary>
	private eSTEP					m_StepReq = eSTEP.NONE;
	/// <summary>
	/// Step to go to after TARGET_ASSET_LOAD instead of MAIN; set by StepCompoundEvent to
	/// COMPOUND_RESULT and reset to NONE once used.
	/// </summary>
	private eSTEP					m_StepRet = eSTEP.NONE;
	/// <summary>
	/// Phase counter within a step; most steps reset it on their first frame.
	/// </summary>
	private	int						m_StepSub = 0;

	/// <summary>
	/// Owned weapon id shown by StepInfoWeapon, copied from the target when its info button is
	/// pressed.
	/// </summary>
	private long					m_InfoId = -1;			// 表示照会用ID
	/// <summary>
	/// Item id and count shown by StepInfoItem, taken from the tapped material slot.
	/// </summary>
	private int						m_InfoItemId = -1;		// 表示照会用アイテムID
	private int						m_InfoItemNum;			// 表示照会用個数
	private VoAnimeTool.VoAnimeData m_AnimeData;
	/// <summary>
	/// Created as a placeholder with -1 in StepCompoundStart and replaced with the target's loader
	/// in StepCompoundAssetLoad02.
	/// </summary>
	private ComAssetLoadAegisEffect	m_AssetLoadAegisEff;
	/// <summary>
	/// One slot in TARGET_ASSET_LOAD; four during evolution, slot 0 for the target weapon and slots
	/// 1 to 3 for material slots 0 to 2.
	/// </summary>
	private	ComAssetLoadAegis[]		m_AssetLoadAegis;
	/// <summary>
	/// Index of the next material slot StepCompoundAssetLoad03 handles; reaching MATERIAL_MAX ends
	/// the loading.
	/// </summary>
	private	int						m_MaterialCount;
	/// <summary>
	/// True when the tutorial drama must play before MAIN; decided in InitStart.
	/// </summary>
	private	bool					m_TutoDramaFg = false;


	//--------------------------------
	// 簡略化関数
	public bool Enable
	{
		get { return m_Enable; }
	}

	private bool	IsStepReq
	{
		// True when a step change is pending, read by ContMain to apply it.
		get { return (m_Step != m_StepReq); }
	}

	private bool IsFirstStep
	{
		get { return (m_StepCnt == 0); }
	}

	private ComDisp2DSelUnitWindow SelUnitWindow
	{
		get { return m_Parent.SelWindow; }
	}

	/// <summary>
	/// Shares the parent's download flag: StepCompoundEvent raises it and waits until it is cleared
	/// before continuing.
	/// </summary>
	private bool NetUpdateFg
	{
		get { return m_Parent.DownloadReqFg; }
		set { m_Parent.DownloadReqFg = value; }
	}

	//--------------------------------
	// コンストラクタ
	public VillageEnhanceWepEvoMain(VillageMain main, VillageEnhanceMain parent)
	{
		m_VillageMain	= main;
		m_Parent		= parent;

		// 通信受け口作成
		m_NetCompound	= new VillageEnhanceNetEvo();

		// Material slots are created up front so later steps can call Clear and SetData on them
		// without null checks.
		m_SelTarget     = new ComSortUnitData();
        m_SelMaterialList = new ComSortUnitData[MATERIAL_MAX];
		for(int i=0; i < m_SelMaterialList.Length; i++) {
			m_SelMaterialList[i] = new ComSortUnitData();
		}
	}
	
	//--------------------------------
	// シーン移動時
	public void ContChangeScene()
	{
		// インスタンスを破棄
		m_SelMaterialList	= null;
		m_SelTarget 		= null;
		m_NetCompound		= null;
		m_DispMenu			= null;
		m_Parent			= null;
		m_VillageMain		= null;

		// Forces a collection on every platform except Android after the references are dropped.
		if( !AppEnv.ChkAndroid() ){
			UnityTool.GC_Collect(this.GetType().FullName);
		}
	}

	
	public void	ContMain()
	{
		// ステップが変わったらカウントを初期化
		if( IsStepReq ) {
			// The count is set to -1 so the increment below brings it to 0, making the first frame
			// of the new step see IsFirstStep.
			m_Step		= m_StepReq;
			m_StepCnt	= -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);


		//------------------
		// メイン処理
		switch( m_Step ) {
			case eSTEP.INIT:						StepInit();						break;
			case eSTEP.EXIT:						StepExit();						break;

			case eSTEP.MAIN:						StepMain();						break;
			case eSTEP.TARGET_SELECT:				StepTargetSelect();				break;
			case eSTEP.TARGET_ASSET_LOAD:			StepTargetAssetLoad();			break;
			case eSTEP.INFO_WEAPON:					StepInfoWeapon();				break;
			case eSTEP.INFO_ITEM:					StepInfoItem();					break;

			case eSTEP.COMPOUND_START:				StepCompoundStart();			break;
			case eSTEP.COMPOUND_ASSET_LOAD01:		StepCompoundAssetLoad01();		break;
			case eSTEP.COMPOUND_ASSET_LOAD02:		StepCompoundAssetLoad02();		break;
			case eSTEP.COMPOUND_ASSET_LOAD03:		StepCompoundAssetLoad03();		break;
			case eSTEP.COMPOUND_NET:				StepCompoundNet();				break;
			case eSTEP.COMPOUND_EVENT:				StepCompoundEvent();			break;
			case eSTEP.COMPOUND_RESULT:				StepCompoundResult();			break;
			case eSTEP.COMPOUND_FINISH:				StepCompoundFinish();			break;

			case eSTEP.TUTO_DRAMA:					StepTutoDrama();				break;
		}

		//------------------
		// 表示制御用メインコール
		if(m_DispMenu != null) {
			m_DispMenu.ContMain();		// メイン制御
			m_DispMenu.ContDraw();	
		}
	}

	public void	ContGuiMain()
	{
		// 表示制御用GUIメインコール
		if(m_DispMenu != null) { m_DispMenu.ContOnGUI(); }
	}

	//--------------------------------
	// ボタン制御用関数
	// 開始：シーンマネージャー ＞ 開始
	public void InitStart()
	{
		// Ignored while already running; the drama plays when ComTutorial.ChkTutoId(21) returns
		// false.
		if( !Enable ) {
			m_TutoDramaFg = !ComTutorial.ChkTutoId(21);

			// Step, request and count are set directly and StepInit runs now, so its first-frame
			// setup happens inside this call; the next ContMain finds no pending change and counts
			// on from 0.
			m_Step		= eSTEP.INIT;
			m_StepReq	= eSTEP.INIT;
			m_StepCnt	= 0;
			StepInit();
		}
	}
	
	// 終了：メインクラス ＞ ステップコール
	public void SetFinish()
	{
		// Like InitStart, this jumps straight to EXIT and runs its first frame at once instead of
		// waiting for ContMain.
		if( Enable ) {
			m_Step		= eSTEP.EXIT;
			m_StepReq	= eSTEP.EXIT;
			m_StepCnt	= 0;
			StepExit();
		}
	}
	
	//--------------------------------
	// 初期化
	private void StepInit()
	{
		//----
		// 各オブジェクトの生成
		if( IsFirstStep && m_DispMenu == null ) {
			// The menu starts with touch off; StepMain turns it on on its first frame.
			m_DispMenu = new VillageEnhanceWepEvoDispMenu(m_VillageMain.TouchMgr, Render2DManager.eLayer.BOTTOM);
			m_DispMenu.InitStart();
			m_DispMenu.DispEnable  = true;
			m_DispMenu.TouchEnable = false;

			m_Enable = true;
		}
		
		// Polled every frame; the step changes only once the fade-in reports finished.
		bool fader_end	= Fader.FadeInNow(true);

		//----
		// フェードインが終了したらメインへ
		if( fader_end ) {
			if( m_TutoDramaFg ){
				m_StepReq	= eSTEP.TUTO_DRAMA;
			}
			else {
				m_StepReq	= eSTEP.MAIN;
			}
		}
	}

	//--------------------------------
	// 終了処理
	private void StepExit()
	{
		bool fader_end	= Fader.FadeOutNow(true);

		// Until the fade-out finishes this step repeats; afterwards every step field is reset and
		// ContMain does nothing, since NONE has no case and the menu is null.
		if( fader_end ) {
			// 各オブジェクトの破棄
			if( m_DispMenu != null ) {
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}

			m_Step		= eSTEP.NONE;
			m_StepReq	= eSTEP.NONE;
			m_StepCnt	= -1;
			m_StepSub	= 0;
			m_Enable	= false;
		}
	}
	
	//--------------------------------
	// メイン制御
	private void StepMain()
	{
		// 初回
		if( IsFirstStep ) {
			// Clears any button pressed before entering MAIN so it is not acted on again.
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.TouchEnable = true;
			m_StepSub = 0;
		}
		else {
			switch( m_DispMenu.SelectButtonId )
			{
				//---
				// 戻る
				case VillageEnhanceWepEvoDispMenu.eBUTTON.BACK : {
					m_DispMenu.ResetButtonInfo();
					m_StepReq = eSTEP.EXIT;
					} break;

				//---
				// 進化実行
				case VillageEnhanceWepEvoDispMenu.eBUTTON.DECIDE : {
					m_DispMenu.ResetButtonInfo();
					m_StepReq = eSTEP.COMPOUND_START;
					} break;

				//---
				// 進化対象選択
				case VillageEnhanceWepEvoDispMenu.eBUTTON.TARGET_WEP_SELECT :
				case VillageEnhanceWepEvoDispMenu.eBUTTON.TARGET_WEP_CHANGE :
				{
					m_DispMenu.ResetButtonInfo();
					m_StepReq = eSTEP.TARGET_SELECT;
				} break;

				//---
				// 対象武器詳細
				case VillageEnhanceWepEvoDispMenu.eBUTTON.TARGET_WEP_INFO : {
					m_DispMenu.ResetButtonInfo();
					m_InfoId	= m_SelTarget.m_WepOwnerId;
					m_StepReq	= eSTEP.INFO_WEAPON;
				}break;

				//---
				// 素材情報
				case VillageEnhanceWepEvoDispMenu.eBUTTON.TARGET_MTR_INFO : {
					// SelectUnitNo indexes m_SelMaterialList directly, so it must be 0 to
					// MATERIAL_MAX-1; the values are read before ResetButtonInfo.
					m_InfoItemId	= m_SelMaterialList[m_DispMenu.SelectUnitNo].m_ItemMasterId;
					m_InfoItemNum	= m_SelMaterialList[m_DispMenu.SelectUnitNo].m_ItemNum;
					m_DispMenu.ResetButtonInfo();
					m_StepReq		= eSTEP.INFO_ITEM;
				}break;

				//---
				// なにもなし
				default : {
					// Any other pressed button is dropped and touch reenabled so the menu keeps
					// responding.
					if(m_DispMenu.SelectButtonId != VillageEnhanceWepEvoDispMenu.eBUTTON.NONE) {
						m_DispMenu.ResetButtonInfo();
						m_DispMenu.TouchEnable = true;
					}
				} break;
			}
		}
	}
	
	//--------------------------------
	// ターゲット武器選択
	private void StepTargetSelect()
	{
		// Phases: 0 fade out and hide the menu, 1 set up and show the selection window, 2 wait for
		// fade-in and enable touch, 3 handle its buttons.
		if(IsFirstStep) {m_StepSub = 0;}

		if( m_StepSub == 0 ) {
			if(Fader.FadeOutNow(true)) {
				m_DispMenu.DispEnable  = false;
				m_DispMenu.TouchEnable = false;
				m_StepSub++;
			}
		} else if (m_StepSub == 1 ) {
			SelUnitWindow.InitWeaponEvoListMenu(ComOption.eWeaponSortType.ENH_EVO, ComSortWindow.eSortType.WEP_EVO, ComSortWindow.GetKindFillterType(true, true, true, true, true, true, false));
			SelUnitWindow.SetPanelMaxUpButton(true);
			// Together with SetSelectData, the window opens with the current target already
			// marked.
			SelUnitWindow.SetUnitNum(0, 1);
			SelUnitWindow.SetSelectData(m_SelTarget);
			SelUnitWindow.DispEnable  = true;
			SelUnitWindow.TouchEnable = true;
			Fader.StartFadeInFast();
			m_StepSub++;
		} else if (m_StepSub == 2 ) {
			if( Fader.FadeInNow(true) ) {
				SelUnitWindow.TouchEnable = true;
				m_StepSub++;
			}
		} else if (m_StepSub == 3 ) {
			switch( SelUnitWindow.SelectButtonId ) {
				//--
				// 戻る
				case ComDisp2DSelUnitWindow.eBUTTON.BACK : {
					// FadeOutNow is polled each frame while the button id stays BACK, so the
					// window closes only after the fade-out completes.
					if( Fader.FadeOutNow(true) ) {
						SelUnitWindow.ResetButtonInfo();
						SelUnitWindow.DispEnable = false;
						SelUnitWindow.TouchEnable = false;
						m_DispMenu.DispEnable = true;
						m_StepReq = eSTEP.MAIN;
						Fader.StartFadeIn();
					}
				} break;
				//--
				// 選択した
				case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY : {
					// 選択できない
					if( SelUnitWindow.SelectDataNum <= 0 ) {
						// Going back to phase 2 waits for the fade-in again, which has already
						// ended, so the next frame reenables touch and returns to phase 3.
						SelUnitWindow.ResetButtonInfo();
						m_StepSub = 2;
						break;
					}

					// 選択できた
					if( Fader.FadeOutNow(true) ) {
						// Only the first selected entry becomes the target; materials are cleared
						// because they depend on the target.
						ComSortData sort_data = (ComSortData)SelUnitWindow.SelectDataList[0];
						m_SelTarget.SetData( sort_data );

						// 素材をクリアする
						for(int i=0; i < MATERIAL_MAX; i++) {
							m_SelMaterialList[i].Clear();
						}

						SelUnitWindow.ResetButtonInfo();
						SelUnitWindow.DispEnable = false;
						SelUnitWindow.TouchEnable = false;
						// The menu stays hidden here; StepTargetAssetLoad shows it and fades in
						// after its images load.
						m_StepReq = eSTEP.TARGET_ASSET_LOAD;
					}

				} break;
				//--
				// なにもなし
				default : {
					if( SelUnitWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE ) {
						SelUnitWindow.TouchEnable = true;
					}
				} break;
			}
		}
	}
	
	//--------------------------------
	// ターゲット武器選択完了
	private void StepTargetAssetLoad()
	{

		// The first frame only allocates the loader slot; loading starts next frame.
		if( IsFirstStep ){
			m_AssetLoadAegis	= new ComAssetLoadAegis[1];
			m_StepSub			= 0;
			return;
		}

		//----
		// アセット読み込み
		if( m_StepSub == 0 ) {
			int	wep_id			= m_SelTarget.DataParamWeapon.GetParam( ParamWeapon.SPIRIT_NO );
			
			m_AssetLoadAegis[0]	= new ComAssetLoadAegis( wep_id );
			m_StepSub ++;
		}
		else if( m_StepSub == 1 ) {
			// AssetLoad is polled each frame until it returns true; IsLoadSuccess then tells
			// whether the image is usable.
			if( m_AssetLoadAegis[0].AssetLoad() == true ){
				
				if( m_AssetLoadAegis[0].IsLoadSuccess == true ){
					m_DispMenu.SetTargetWeapon( m_SelTarget );
					m_DispMenu.SetTargetAegis( m_AssetLoadAegis[0].UvData, true );

					ComItemInfo		item_info	= new ComItemInfo(eItemKind.WEAPON, m_SelTarget.m_WepOwnerId );
					ComSortData		set_data	= new ComSortData();
					int				sel_count	= 0;
					int				enable_count= 0;
					// Packs the needed materials to the front: evolution item ids of [-1, A, B]
					// put A in slot 0 and B in slot 1 with sel_count 2. Slot i is cleared before
					// any write to slot sel_count, which is never above i, so packed entries are
					// not cleared later.
					for( int i=0; i < MATERIAL_MAX; i++ ) {
						m_SelMaterialList[i].Clear();
						if( item_info.GetEvoItemId(i) != -1 ) {
							set_data.InitMasterItemNo(item_info.GetEvoItemId(i));
							set_data.ListNo = sel_count;
							m_SelMaterialList[sel_count].SetData( set_data );
							m_SelMaterialList[sel_count].m_EvoItemUse	= item_info.GetEvoUseItemNum(i);
							sel_count++;

							// Counts materials the player holds enough of; a needed count of 3
							// with 2 held leaves enable_count behind sel_count.
							if( item_info.GetEvoHaveItemNum(i) >= item_info.GetEvoUseItemNum(i) ){
								enable_count++;
							}
						}
					}
					m_DispMenu.SetTargetMaterial( m_SelMaterialList, sel_count );

					// 素材が揃っていなければ進化不可
					if(sel_count != enable_count) {
						m_DispMenu.SetButtonDisp(VillageEnhanceWepEvoDispMenu.eBUTTON.DECIDE, UnitLayout2.eDISP.GLAYOUT);
					} else {
						m_DispMenu.SetButtonDisp(VillageEnhanceWepEvoDispMenu.eBUTTON.DECIDE, UnitLayout2.eDISP.VISIBLE);
					}
				}
				else {
					// On load failure the weapon is shown without its image and with no materials;
					// the DECIDE button is left as it was.
					m_DispMenu.SetTargetWeapon( m_SelTarget );
					m_DispMenu.SetTargetAegis( null, true );
					m_DispMenu.SetTargetMaterial( null, 0 );
				}

				// The loader is freed once its data has been handed to the menu;
				// StepCompoundFinish checks for this null array.
				m_AssetLoadAegis[0].AssetClean();
				m_AssetLoadAegis = null;


				// After an evolution the reload returns to COMPOUND_RESULT, which shows the menu
				// itself; otherwise the menu is shown and faded in here.
				if(m_StepRet != eSTEP.NONE){
					m_StepReq	= m_StepRet;
					m_StepRet	= eSTEP.NONE;
				}
				else {
					m_DispMenu.DispEnable = true;
					m_StepReq			= eSTEP.MAIN;
					Fader.StartFadeIn();
				}
			}
		}
	}
	
	//--------------------------------
	// 情報表示
	private void StepInfoWeapon()
	{
		// 初回
		if( IsFirstStep ) {
			// The status window is only requested here; phase 0 waits until it actually appears.
			OwnerWeapon owner_wep = ComUser.GetWeaponIdToOwnerWeapon(m_InfoId);
			ComDisp2DMain.Window.SetWeaponExternalStatusReq(Render2DManager.eLayer.CEN_TOP, owner_wep, false);
			m_StepSub			= 0;
		}
		// 表示
		else {
			if( m_StepSub == 0 ) {
				if( ComDisp2DMain.Window.ChkWeaponStatusDisp() ) {
					m_StepSub++;
				}
			}
			else if( m_StepSub == 1 ) {
				// 情報表示終了
				if( !ComDisp2DMain.Window.ChkWeaponStatusDisp() ) {
					m_StepSub ++;
				}

				if( Fader.ChkFadeOut() && !Fader.ChkFadeNow() )	{
					m_DispMenu.DispEnable = false;
					m_StepSub = 100;
				}
			}
			else if( m_StepSub == 2 ) {
				// Returns to MAIN with the menu shown and touchable.
				m_DispMenu.DispEnable = true;
				m_DispMenu.TouchEnable = true;
				m_StepReq = eSTEP.MAIN;
			}
			else if( m_StepSub == 100 ) {
				// Phases 100 to 102 only follow fades started elsewhere: wait for fade-in, then
				// fade-out before showing the menu again, then fade-in, and return to phase 1.
				if( Fader.ChkFadeIn() && !Fader.ChkFadeNow() ) {
					m_StepSub ++;
				}
			}
			else if( m_StepSub == 101 ) {
				if( Fader.ChkFadeOut() && !Fader.ChkFadeNow() ) {
					m_DispMenu.DispEnable = true;
					m_StepSub ++;
				}
			}
			else if( m_StepSub == 102 ){
				if( Fader.ChkFadeIn() && !Fader.ChkFadeNow() ) {
					m_StepSub = 1;
				}
			}
		}
	}
	
	//--------------------------------
	// アイテム情報の表示
	private void StepInfoItem()
	{
		if( IsFirstStep ) {
			// The window opens on the first frame; any button other than CLOSE is ignored.
			ComAlart.SetItemInfoWindow(m_InfoItemId, m_InfoItemNum);
		}
		//----
		// ボタン入力チェック
		switch( ComAlart.GetInputButton() ) {
			//---
			// 閉じる
			case ComAlart.eButton.CLOSE : {
				m_DispMenu.DispEnable = true;
				m_DispMenu.TouchEnable = true;
				m_StepReq = eSTEP.MAIN;
			} break;
		}
	}
	
	//--------------------------------
	// 確認
	private void StepCompoundStart()
	{
		// ------
		if( IsFirstStep ){
			// Sets up the shared animation data and the loader array before asking, so the loading
			// steps can fill them.
			m_AnimeData	= new VoAnimeTool.VoAnimeData();
			m_AnimeData.Reset();
			m_AnimeData.village_sound = m_VillageMain.SoundMain;
			m_AssetLoadAegisEff	    	= new ComAssetLoadAegisEffect(-1);
			m_AssetLoadAegis			= new ComAssetLoadAegis[4];
			m_MaterialCount				= 0;
			m_StepSub					= 0;

		}
		//------
		if(m_StepSub == 0){
            // Phase 0 opens the yes/no dialog once; phase 1 polls its answer every frame.
            ComAlart.SetNormalSSWindowYesNo(311, m_SelTarget.GetName());
			ComAlart.SetOpenWindowSe(34);
			ComAlart.SetButtonSe(ComAlart.eButton.DECIDE, 4);
			m_StepSub ++;
		}
		      // 入力チェック
        else if (m_StepSub == 1) {
            switch (ComAlart.GetInputButton()) {
		        //--
		        // はい
		        case ComAlart.eButton.DECIDE : {
		            m_StepReq = eSTEP.COMPOUND_ASSET_LOAD01;
		        } break;
		        //--
		        // いいえ
		        case ComAlart.eButton.CANCEL : {
					// Cancel returns to MAIN, whose first frame reenables touch.
					m_StepReq = VillageEnhanceWepEvoMain.eSTEP.MAIN;
		        } break;
            }
        }

	}

	private void StepCompoundAssetLoad01(){

		if( IsFirstStep ){
			// Forwards to LOAD02 on its first frame without loading anything.
			m_StepReq		= eSTEP.COMPOUND_ASSET_LOAD02;
		}
    }

	private void StepCompoundAssetLoad02(){

		if( IsFirstStep ){
			m_StepSub	= 0;
		}

		// Phases: 0 create the target weapon loader, 1 wait for it, 2 create the effect loader for
		// the same SPIRIT_NO, 3 wait for it and move to LOAD03.
		if( m_StepSub == 0 ){
			if( m_SelTarget.DataType == ComSortData.eDataType.WEAPON ){
				// Reads SPIRIT_NO through the master weapon id, unlike StepTargetAssetLoad, which
				// uses DataParamWeapon.
				int wep_id							= ParamCommon.GetWeapon( m_SelTarget.m_WepMasterId ).GetParam( ParamWeapon.SPIRIT_NO );
				m_AssetLoadAegis[0]	= new ComAssetLoadAegis( wep_id );
				m_StepSub ++;
			}
			else {
			}
		}
		else if( m_StepSub == 1 ){
			if( m_AssetLoadAegis[0].AssetLoad() == true ){
				if( m_AssetLoadAegis[0].IsLoadSuccess == true ){
					m_AnimeData.weapon_uvlist			= m_AssetLoadAegis[0].UvList;
					m_AnimeData.weapon_uvdata			= m_AssetLoadAegis[0].UvData;
				}
				else {
					// A failed load leaves null image data for the animation rather than stopping
					// evolution.
					m_AnimeData.weapon_uvlist			= null;
					m_AnimeData.weapon_uvdata			= null;
				}
				m_StepSub ++;
			}
		}
		else if( m_StepSub == 2 ){

			if( m_SelTarget.DataType == ComSortData.eDataType.WEAPON ){
				int wep_id		= ParamCommon.GetWeapon( m_SelTarget.m_WepMasterId ).GetParam( ParamWeapon.SPIRIT_NO );
				m_AssetLoadAegisEff	= new ComAssetLoadAegisEffect( wep_id );
				m_StepSub ++;
			}
			else {
			}
		}
		else if( m_StepSub == 3 ){
			if( m_AssetLoadAegisEff.AssetLoad() == true ){

				if( m_AssetLoadAegisEff.IsLoadSuccess == true ){
					m_AnimeData.effect_uvlist			= m_AssetLoadAegisEff.UvList;
					m_AnimeData.effect_uvdata			= m_AssetLoadAegisEff.UvData;
				}
				else {
					m_AnimeData.effect_uvlist			= null;
					m_AnimeData.effect_uvdata			= null;
				}
				m_StepReq		= eSTEP.COMPOUND_ASSET_LOAD03;
			}
		}


	}
	private void StepCompoundAssetLoad03(){

		// 選択状態になっている素材に使われる画像を読込ます
		int				mtr_idx		= m_MaterialCount;
		if( m_SelMaterialList[mtr_idx] == null ){
			m_MaterialCount ++;
		}
		else if( m_SelMaterialList[mtr_idx].DataType == ComSortData.eDataType.WEAPON ) {

			// The loader is created lazily on the first visit to this slot and then polled until
			// AssetLoad returns true.
			if( m_AssetLoadAegis[ mtr_idx + 1 ] == null ){
				int			wep_id		= ParamCommon.GetWeapon( m_SelMaterialList[mtr_idx].m_WepMasterId ).GetParam( ParamWeapon.SPIRIT_NO );
				m_AssetLoadAegis[ mtr_idx + 1 ]		= new ComAssetLoadAegis( wep_id );
			}
			if( m_AssetLoadAegis[ mtr_idx + 1 ].AssetLoad() == true ){
				
				if( m_AssetLoadAegis[ mtr_idx + 1 ].IsLoadSuccess == true ){
					m_AnimeData.item_uvlist[ m_AnimeData.item_count ]		= m_AssetLoadAegis[ mtr_idx + 1 ].UvList;
					m_AnimeData.item_uvdata[ m_AnimeData.item_count ]		= m_AssetLoadAegis[ mtr_idx + 1 ].UvData;
					// item_count advances on success or failure, so each weapon material takes one
					// animation slot even when its image is null.
					m_AnimeData.item_count ++;
				}
				else {
					m_AnimeData.item_uvlist[ m_AnimeData.item_count ]		= null;
					m_AnimeData.item_uvdata[ m_AnimeData.item_count ]		= null;
					m_AnimeData.item_count ++;
				}

				m_MaterialCount ++;
			}
		}
		else if( m_SelMaterialList[mtr_idx].DataType == ComSortData.eDataType.ITEM ){
			ParamItem		param	= ParamCommon.GetItemFromItemId(m_SelMaterialList[mtr_idx].m_ItemMasterId);
			// Item materials always advance m_MaterialCount but take an animation slot only if the
			// item parameters are found.
			if( param != null ){
				int			img_num			= param.GetParam( ParamItem.ICON_NO );
				string		img_name		= ImageIdPurser.Instance.ItemImgList4Enh[ img_num ];
				m_AnimeData.item_uvlist[ m_AnimeData.item_count ]				= new TexUVList();
				// Both icon packs are loaded into one UV list so the icon can be looked up by name
				// whichever pack holds it.
				TextureChain item1			= DataReferenceResource.GetTexture( "common_item_ico_1_pack", true, false, true );
				TextureChain item2			= DataReferenceResource.GetTexture( "common_item_ico_2_pack", true, false, true );
				m_AnimeData.item_uvlist[ m_AnimeData.item_count ].InitTex( "Layout/tex/common_item_ico_1_pack_uvlist", item1 );
				m_AnimeData.item_uvlist[ m_AnimeData.item_count ].InitTex( "Layout/tex/common_item_ico_2_pack_uvlist", item2 );
				m_AnimeData.item_uvdata[ m_AnimeData.item_count ]				= m_AnimeData.item_uvlist[ m_AnimeData.item_count ].GetUVDataAndTexture( img_name );
				m_AnimeData.item_count ++;
			}
			m_MaterialCount ++;
		}
		else {
			m_MaterialCount ++;
		}

		if( m_MaterialCount >= MATERIAL_MAX )
		{
			m_StepReq = eSTEP.COMPOUND_NET;
		}

	}
	
	//----
	// 合成
	private void StepCompoundNet()
	{
		// 初回
		if( IsFirstStep ) {
			// The request goes out on the first frame; later frames poll its outcome.
			m_NetCompound.Request( m_SelTarget.m_WepOwnerId );
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( m_NetCompound.ChkSuccess() ) {
				if(Fader.FadeOutNow(true)) {
					m_DispMenu.SetTargetWeapon(null);
					m_DispMenu.SetTargetMaterial(null, 0);
					m_DispMenu.TouchEnable = false;
					m_DispMenu.DispEnable = false;
					// Moves to the next eSTEP, COMPOUND_EVENT, after the fade-out, with the menu
					// emptied and hidden.
					m_StepReq++;
				}
			} else if( m_NetCompound.ChkError() ) {
				switch ( m_NetCompound.ResultCode )
				{
					// These result codes show an OK dialog with the server message; any other
					// error or failure goes to the error page.
					case -20103 :
					case -20101 :
					case -21105 :
					{
						ComAlart.SetNormalMWindowOk(0, "ERROR\n\n"+ m_NetCompound.ErrorMessage );
        				m_StepSub ++;
						
					}break;
					
					default : {
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCompound.ResultCode, m_NetCompound.ErrorMessage);
					}break;
				}
			}
			else if( m_NetCompound.ChkFailed() ) {
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCompound.ResultCode, m_NetCompound.ErrorMessage);
			}
		}
		
		else if ( m_StepSub == 1 ) {
			switch( ComAlart.GetInputButton() ) 
			{
				case ComAlart.eButton.OK :
				{
					// After the dialog, COMPOUND_FINISH frees the loaded images and returns to
					// MAIN without the evolution animation.
					m_StepReq = eSTEP.COMPOUND_FINISH;
				}break;
			}

		}


		
	}
	
	//--
	// 演出
	private void StepCompoundEvent()
	{
		// 初回
		if( IsFirstStep ) {
			// Hands the loaded animation data to the evolution animation scene and switches the
			// village scene to it.
			VoAnimeMainEVW.SetInitParam(null, null, m_AnimeData);
			m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.VOANIME_EVW );
			NetUpdateFg = true;
			m_VillageMain.SoundMain.StopBgm();
			m_StepSub = 0;
		}
		else {
			if( m_StepSub == 0 ) {
				// Waits until the parent's download flag has been cleared, more than 30 frames
				// have passed in this step, and the screen is faded out.
				if( !NetUpdateFg && m_StepCnt > 30 && Fader.ChkFadeOut() ) {
					// BGMを鍛冶用に変える
					m_VillageMain.SoundMain.PlayBgm(VillageSoundMain.eBgmType.SMITH);
					m_DispMenu.DispEnable = true;
					m_StepSub++;
				}
			}
			else if( m_StepSub == 1 ) {
				// Everything loaded for the animation is freed here; StepCompoundFinish repeats
				// the cleanup, so the nulled slots are skipped there.
				m_AnimeData.Reset();
				for( int i=0; i < m_AssetLoadAegis.Length; i++ ){
					if( m_AssetLoadAegis[i] != null ){
						m_AssetLoadAegis[i].AssetClean();
						m_AssetLoadAegis[i] = null;
					}
				}
				if( m_AssetLoadAegisEff != null ){
					m_AssetLoadAegisEff.AssetClean();
					m_AssetLoadAegisEff = null;
				}

				// 選択素材を全てクリア
				for(int i=0; i < MATERIAL_MAX; i++) {
					m_SelMaterialList[i].Clear();
				}

				// UUID_NULL 合成２が未発生か、UUID_NULLでない 合成２が発生してたかにより結果が変わる
				ComSortData sort_data	= new ComSortData();
				// The target is rebuilt from the weapon id returned by the request while keeping
				// the selection and lock flags of the old target.
				sort_data.InitOwnerWeaponId(m_NetCompound.WepOwnerId);

				sort_data.SelectState	= m_SelTarget.SelectState;
				sort_data.SelectLockFg	= m_SelTarget.SelectLockFg;
				sort_data.SelectNowLockFg	= m_SelTarget.SelectNowLockFg;
				sort_data.SelectAddLockFg	= m_SelTarget.SelectAddLockFg;
				sort_data.SelectSubLockFg	= m_SelTarget.SelectSubLockFg;
				m_SelTarget.SetData( sort_data );

				// If the new weapon can evolve again, its images and materials are reloaded, then
				// COMPOUND_RESULT follows through m_StepRet; otherwise the target is emptied.
				if( m_SelTarget.m_WepEvoMasterId != -1 )
				{
					m_StepReq	= eSTEP.TARGET_ASSET_LOAD;
					m_StepRet	= eSTEP.COMPOUND_RESULT;
				}
				else {
					m_SelTarget.Clear();
					m_StepReq	= eSTEP.COMPOUND_RESULT;
				}


			}
		}
	}
	
	//----
	// 結果表示
	private void StepCompoundResult()
	{
		// 初回
		if( IsFirstStep ) {
			// Shows the status of the weapon id returned by the request; phases 1 and 100 to 102
			// follow fades like StepInfoWeapon.
			ComDisp2DMain.Window.SetWeaponStatusReq(Render2DManager.eLayer.CEN_TOP, m_NetCompound.WepOwnerId, true);
			m_StepSub			= 0;
		}
		// 表示
		else {
			if( m_StepSub == 0 ) {
				if( ComDisp2DMain.Window.ChkWeaponStatusDisp() ) {
					Fader.StartFadeIn();
					m_StepSub++;
				}
			}
			else if( m_StepSub == 1 ) {
				// 情報表示終了
				if( !ComDisp2DMain.Window.ChkWeaponStatusDisp() ) {
					m_StepSub ++;
				}

				if( Fader.ChkFadeOut() && !Fader.ChkFadeNow() )	{
					m_DispMenu.DispEnable = false;
					m_StepSub = 100;
				}
			}
			else if( m_StepSub == 2 ) {
				m_DispMenu.DispEnable = true;
				// Goes to COMPOUND_FINISH rather than MAIN; MAIN reenables touch on its first
				// frame.
				m_StepReq = eSTEP.COMPOUND_FINISH;
			}
			else if( m_StepSub == 100 ) {
				if( Fader.ChkFadeIn() && !Fader.ChkFadeNow() ) {
					m_StepSub ++;
				}
			}
			else if( m_StepSub == 101 ) {
				if( Fader.ChkFadeOut() && !Fader.ChkFadeNow() ) {
					m_DispMenu.DispEnable = true;
					m_StepSub ++;
				}
			}
			else if( m_StepSub == 102 ){
				if( Fader.ChkFadeIn() && !Fader.ChkFadeNow() ) {
					m_StepSub = 1;
				}
			}
		}
	}

	//----
	// 終了
	private void StepCompoundFinish()
	{
		// アニメを初期化 ---
		m_AnimeData.Reset();
		// The array is null when TARGET_ASSET_LOAD ran after the animation, since that step drops
		// it; the effect loader was already freed on that path.
		if( m_AssetLoadAegis != null ){
			for( int i=0; i < m_AssetLoadAegis.Length; i++ ){
				if( m_AssetLoadAegis[i] != null ){
					m_AssetLoadAegis[i].AssetClean();
					m_AssetLoadAegis[i] = null;
				}
			}
			if( m_AssetLoadAegisEff != null ){
				m_AssetLoadAegisEff.AssetClean();
				m_AssetLoadAegisEff = null;
			}
		}
		// -----
		m_StepReq = eSTEP.MAIN;
	}
	
	//--------------------------------
	// チュートリアル
	private void StepTutoDrama()
	{
		// 初回
		if( IsFirstStep ) {
			// Hides the menu while the drama plays.
			m_DispMenu.SetRootDisp(UnitLayout2.eDISP.GLAYOUT);
			ComDrama.DramaStart("01_01_653", false, (DramaVariable)null, Render2DManager.eLayer.CEN_TOP);
			m_StepSub = 0;
		}
		// 表示
		else {
			if( m_StepSub == 0 ) {
				//----
				// adv終了待ち
				if( ComDrama.IsDramaPlayEnd() ) {
					ComDrama.DramaReset();
					m_StepSub++;
				}
			}
			else if( m_StepSub == 1 ) {
				//----
				// クリアフラグ送信
				if( ComTutorial.ContAccessSetTutoClear(21) ) { 
					m_DispMenu.SetRootDisp(UnitLayout2.eDISP.VISIBLE);
					m_StepReq	= eSTEP.MAIN;
				}
			}
		}
	}
}
