
/*---------------------------------------------------------------------------------------------
	村強化画面　スキル付与管理クラス
---------------------------------------------------------------------------------------------*/
public class VillageEnhanceSkillAddMain
{
	/// <summary>
	/// Steps run by ContMain. StepCompoundStart, StepCompoundAssetLoad01, StepCompoundAssetLoad02,
	/// StepCompoundAssetLoad03 and compoundNet advance with m_StepReq++, so COMPOUND_START through
	/// COMPOUND_EVENT must stay contiguous and in this order. Reordering or inserting a value there
	/// would send the flow to the wrong step.
	/// </summary>
	public enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,

		MAIN,
		TARGET_SELECT,
		TARGET_ASSET_LOAD,
		MATERIAL_SELECT,
		MATERIAL_ASSET_LOAD,
		INFO_WEAPON,
		ADD_BEFORE_CHECK,
		COMPOUND_START,
		COMPOUND_ASSET_LOAD01,
		COMPOUND_ASSET_LOAD02,
		COMPOUND_ASSET_LOAD03,
		COMPOUND_NET,
		COMPOUND_EVENT,
		COMPOUND_RESULT,
		COMPOUND_FINISH,

		TUTO_DRAMA,

		NUM,
	};


	private const int	EFF_START_MAT_NO = 2;	// スキル付与で枠を光らせるエフェクト番号


	/// <summary>
	/// Supplies the touch manager, sound and scene requests. It is nulled by ContChangeScene, so no
	/// step may run after that call.
	/// </summary>
	private VillageMain						m_VillageMain					= null;
	private VillageEnhanceMain				m_Parent						= null;

	private VillageEnhanceNetSkillAdd		m_NetCompound					= null;
	private VillageEnhanceSkillAddDispMenu	m_DispMenu						= null;

	private ComSortUnitData					m_SelTarget						= null;
	private ComSortUnitData					m_SelMaterial					= null;

	private bool							m_Enable						= false;
	private eSTEP							m_Step							= eSTEP.NONE;
	/// <summary>
	/// Step to switch to. ContMain applies it at the start of its next pass, so a step that sets it
	/// still finishes the current pass in its old state.
	/// </summary>
	private eSTEP							m_StepReq						= eSTEP.NONE;
	/// <summary>
	/// Step that StepTargetAssetLoad jumps to instead of MAIN. compoundEvent sets it to
	/// COMPOUND_RESULT, and StepTargetAssetLoad sets it back to NONE once used.
	/// </summary>
	private eSTEP							m_StepRet						= eSTEP.NONE;
	/// <summary>
	/// Phase inside the current step. Most steps reset it to 0 on their first pass. Values 100 and
	/// above are branches, not a continuation of 0, 1, 2.
	/// </summary>
	private int								m_StepSub						= 0;
	/// <summary>
	/// Passes since the current step was entered. It is -1 before the first increment, so the first
	/// pass reads 0 (IsFirstStep). compoundEvent also uses it as a minimum frame wait.
	/// </summary>
	private int								m_StepCnt						= -1;

	/// <summary>
	/// Owner id of the weapon whose detail window StepInfoWeapon opens. StepMain sets it from
	/// either the target or the material.
	/// </summary>
	private long							m_InfoId						= -1;
	/// <summary>
	/// Skill ids of target slots 1 and 2, snapshotted in StepCompoundStart. compoundResult compares
	/// them with the updated target to tell which slot received the skill.
	/// </summary>
	private int								m_OldSkillId1					= -1;
	private int								m_OldSkillId2					= -1;
	private int								m_BfWepLevel					= 0;
	private float							m_BfWepExpPer					= 0;

	/// <summary>
	/// Collects the target model, effect and material image for the skill-add animation. It is
	/// created in StepCompoundStart, filled by the asset-load steps and handed to VoAnimeMainRW in
	/// compoundEvent.
	/// </summary>
	private VoAnimeTool.VoAnimeData			m_AnimeData						= null;
	private ComAssetLoadAegisEffect			m_AssetLoadAegisEff				= null;
	/// <summary>
	/// Model loaders. The preview steps use an array of length 1; the compound flow uses length 2,
	/// with [0] the target and [1] the material. Each owner sets it back to null or cleans its
	/// elements when finished.
	/// </summary>
	private ComAssetLoadAegis[]				m_AssetLoadAegis				= null;

	/// <summary>
	/// Set in InitStart when ComTutorial.ChkTutoId(20) returns false. StepInit then routes to
	/// TUTO_DRAMA instead of MAIN.
	/// </summary>
	private bool							m_TutoDramaFg					= false;



	/*---------------------------------------------------------------------------------------------
		コンストラクタ
	---------------------------------------------------------------------------------------------*/
	public VillageEnhanceSkillAddMain( VillageMain main , VillageEnhanceMain parent )
	{
		m_VillageMain		= main;
		m_Parent			= parent;

		// The net request and both selection holders exist from construction, so step code
		// dereferences them without null checks until ContChangeScene clears them.
		m_NetCompound		= new VillageEnhanceNetSkillAdd();
		m_SelTarget			= new ComSortUnitData();
		m_SelMaterial		= new ComSortUnitData();
	}


	/*---------------------------------------------------------------------------------------------
		プロパティ
	---------------------------------------------------------------------------------------------*/
	public bool Enable
	{
		get { return m_Enable; }
	}

	private bool IsStepReq
	{
		// True when a step change was requested but ContMain has not applied it yet.
		get { return m_Step != m_StepReq; }
	}

	private bool IsFirstStep
	{
		// True on the first pass of a step. InitStart and SetFinish also make it true by setting
		// the counter to 0 before calling the step directly.
		get { return m_StepCnt == 0; }
	}

	private ComDisp2DSelUnitWindow SelUnitWindow
	{
		get { return m_Parent.SelWindow; }
	}

	/// <summary>
	/// Proxies the parent's DownloadReqFg. compoundEvent sets it true and then waits for it to read
	/// false before restoring the menu.
	/// </summary>
	private bool NetUpdateFg
	{
		get { return m_Parent.DownloadReqFg; }
		set { m_Parent.DownloadReqFg = value; }
	}



	/*---------------------------------------------------------------------------------------------
		関数
	---------------------------------------------------------------------------------------------*/
	// シーン切り替え
	public void ContChangeScene()
	{
		// Drops the selections, the net request, the menu, and the parent and village references.
		// A garbage collection pass is then requested everywhere except Android.
		m_SelMaterial		= null;
		m_SelTarget			= null;

		m_NetCompound		= null;
		m_DispMenu			= null;

		m_Parent			= null;
		m_VillageMain		= null;

		if(AppEnv.ChkAndroid() == false){
			UnityTool.GC_Collect(GetType().FullName, false);
		}
	}

	// 繰り返し
	public void ContMain()
	{
		// A pending request is applied before the step runs. The counter is set to -1 so that,
		// after AddCount, the new step's first pass reads 0. Example: MAIN sets m_StepReq = EXIT;
		// on the next pass m_Step becomes EXIT, the counter goes from -1 to 0, and StepExit sees
		// IsFirstStep.
		if(IsStepReq == true){
			m_Step		= m_StepReq;
			m_StepCnt	= -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);

		// NONE and NUM have no handler, so an inactive instance does nothing here. Only the menu
		// update below can still run.
		switch (m_Step) {
		case eSTEP.INIT:
			StepInit();
			break;
		case eSTEP.EXIT:
			StepExit();
			break;
		case eSTEP.MAIN:
			StepMain();
			break;

		case eSTEP.TARGET_SELECT:
			StepTargetSelect();
			break;
		case eSTEP.TARGET_ASSET_LOAD:
			StepTargetAssetLoad();
			break;

		case eSTEP.MATERIAL_SELECT:
			StepMaterialSelect();
			break;
		case eSTEP.MATERIAL_ASSET_LOAD:
			StepMaterialAssetLoad();
			break;

		case eSTEP.INFO_WEAPON:
			StepInfoWeapon();
			break;

		case eSTEP.ADD_BEFORE_CHECK:
			StepAddBeforeCheck();
			break;
		case eSTEP.COMPOUND_START:
			StepCompoundStart();
			break;
		case eSTEP.COMPOUND_ASSET_LOAD01:
			StepCompoundAssetLoad01();
			break;
		case eSTEP.COMPOUND_ASSET_LOAD02:
			StepCompoundAssetLoad02();
			break;
		case eSTEP.COMPOUND_ASSET_LOAD03:
			StepCompoundAssetLoad03();
			break;
		case eSTEP.COMPOUND_NET:
			compoundNet();
			break;
		case eSTEP.COMPOUND_EVENT:
			compoundEvent();
			break;
		case eSTEP.COMPOUND_RESULT:
			compoundResult();
			break;
		case eSTEP.COMPOUND_FINISH:
			StepCompoundFinish();
			break;

		case eSTEP.TUTO_DRAMA:
			StepTutoDrama();
			break;
		}

		// Menu更新
		if(m_DispMenu != null){
			// The menu is updated after the step logic. A button it registers here is therefore
			// read by the step's SelectButtonId check on the following pass. The null check covers
			// StepExit having released the menu during this same pass.
			m_DispMenu.ContMain();		// メニューコマンドはここで設定される
			m_DispMenu.ContDraw();		// メニューの表示リストはここで作成される
		}
	}

	// インプット
	public void ContGuiMain()
	{
		if(m_DispMenu != null){
			m_DispMenu.ContOnGUI();		// ここでPtr3D.ScreenをDisp2DScreenに変換（表示リスト使用時）
		}
	}

	// 初期化開始
	public void InitStart()
	{
		if(Enable == false){
			// Runs only while inactive. StepInit is called at once with the counter at 0, so the
			// menu is built in this call. On the next ContMain, m_Step equals m_StepReq, the
			// counter becomes 1, and the first-pass block does not repeat.
			m_TutoDramaFg = (ComTutorial.ChkTutoId(20) == false);

			m_Step		= eSTEP.INIT;
			m_StepReq	= eSTEP.INIT;
			m_StepCnt	= 0;

			StepInit();
		}
	}

	// 終了
	public void SetFinish()
	{
		if(Enable == true){
			// Mirrors InitStart. StepExit's first pass, which disables touch, runs immediately,
			// and the fade-out is then polled from ContMain.
			m_Step		= eSTEP.EXIT;
			m_StepReq	= eSTEP.EXIT;
			m_StepCnt	= 0;

			StepExit();
		}
	}



	/*---------------------------------------------------------------------------------------------
		ステップ
	---------------------------------------------------------------------------------------------*/
	// 初期化
	private void StepInit()
	{
		if(IsFirstStep == true){
			m_VillageMain.SetModelDisp(false);

			// 何もない状態で作成
			if(m_DispMenu == null){
				// The menu starts empty with no target, no material and zero cost, and it is
				// visible but untouchable. m_Enable becomes true only when the menu is created
				// here.
				m_DispMenu = new VillageEnhanceSkillAddDispMenu(m_VillageMain.TouchMgr,Render2DManager.eLayer.BOTTOM);
				m_DispMenu.InitStart();
				m_DispMenu.SetTargetWeapon(null);
				m_DispMenu.SetTargetMatrial(null);
				m_DispMenu.SetCost(0,false,nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.DispEnable	= true;
				m_DispMenu.TouchEnable	= false;

				m_Enable = true;
			}
		}

		// Polled every pass until the fade-in reports completion. Only then does the flow leave
		// INIT.
		if(Fader.FadeInNow(true) == true){
			// スキル付与チュートリアルは続いている
			if(m_TutoDramaFg == true){
				m_StepReq = eSTEP.TUTO_DRAMA;
			}else{
				// メニューへ
				m_StepReq = eSTEP.MAIN;
			}
		}
	}

	// 終了
	private void StepExit()
	{
		if(IsFirstStep == true){
			m_DispMenu.TouchEnable = false;
		}

		// Nothing is torn down until the fade-out completes. Until then the step re-enters each
		// pass with touch already off.
		if(Fader.FadeOutNow(true) == true){
			// 終了
			if(m_DispMenu != null){
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}

			// Both fields are set to NONE so ContMain neither re-enters a step nor applies a stale
			// request. Clearing m_Enable lets InitStart run again.
			m_Step		= eSTEP.NONE;
			m_StepReq	= eSTEP.NONE;
			m_StepCnt	= -1;
			m_StepSub	= 0;

			m_Enable = false;
		}
	}

	// スキル付与画面
	private void StepMain()
	{
		if(IsFirstStep == true){
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.TouchEnable	= true;

			m_StepSub = 0;
		}

		// Every handled button calls ResetButtonInfo before requesting the next step, so the same
		// press is not read again when the flow returns to MAIN.
		switch(m_DispMenu.SelectButtonId){
		case VillageEnhanceSkillAddDispMenu.eBUTTON.BACK:
			m_DispMenu.ResetButtonInfo();
			m_StepReq = eSTEP.EXIT;
			break;

		case VillageEnhanceSkillAddDispMenu.eBUTTON.DECIDE:
			m_DispMenu.ResetButtonInfo();
			m_StepReq = eSTEP.ADD_BEFORE_CHECK;
			break;

		case VillageEnhanceSkillAddDispMenu.eBUTTON.TARGET_WEP_SELECT:
		case VillageEnhanceSkillAddDispMenu.eBUTTON.TARGET_WEP_CHANGE:
			m_DispMenu.ResetButtonInfo();
			m_StepReq = eSTEP.TARGET_SELECT;
			break;
		case VillageEnhanceSkillAddDispMenu.eBUTTON.TARGET_WEP_INFO:
			// 詳細画面表示
			m_InfoId = m_SelTarget.m_WepOwnerId;

			// m_InfoId has just been taken from the target's owner id. The material branch below
			// does the same with the material's id, and both share INFO_WEAPON.
			m_DispMenu.ResetButtonInfo();
			m_StepReq = eSTEP.INFO_WEAPON;
			break;

		case VillageEnhanceSkillAddDispMenu.eBUTTON.TARGET_MTR_SELECT:
		case VillageEnhanceSkillAddDispMenu.eBUTTON.TARGET_MTR_CHANGE:
			m_DispMenu.ResetButtonInfo();
			m_StepReq = eSTEP.MATERIAL_SELECT;
			break;
		case VillageEnhanceSkillAddDispMenu.eBUTTON.TARGET_MTR_INFO:
			// 詳細画面表示
			m_InfoId = m_SelMaterial.m_WepOwnerId;

			m_DispMenu.ResetButtonInfo();
			m_StepReq = eSTEP.INFO_WEAPON;
			break;

		default:
			// タッチ無効なら有効にする
			if(m_DispMenu.SelectButtonId != VillageEnhanceSkillAddDispMenu.eBUTTON.NONE){
				// Any other non-NONE button is only cleared, and touch is re-enabled for the next
				// press.
				m_DispMenu.ResetButtonInfo();
				m_DispMenu.TouchEnable = true;
			}
			break;
		}
	}

	// ターゲット選択
	private void StepTargetSelect()
	{
		if(IsFirstStep == true){
			m_StepSub = 0;
		}


		// メニューを非表示
		if(m_StepSub == 0){
			// Phase 0 waits for the fade-out before hiding the menu. Phase 1 then opens the weapon
			// list on the next pass.
			if(Fader.FadeOutNow(true) == true){
				m_DispMenu.ResetButtonInfo();
				m_DispMenu.DispEnable	= false;
				m_DispMenu.TouchEnable	= false;
				m_StepSub++;
			}

		// スキル付与の対象武器一覧ウインドウ初期化・表示
		}else if(m_StepSub == 1){
			// Opens the weapon list for choosing a target and preselects the current target
			// through SetSelectData. The menu stays hidden while the list is shown.
			SelUnitWindow.InitWeaponListMenu(
				ComOption.eWeaponSortType.ENH_SKILL_TARGET,
				ComSortWindow.eSortType.WEP_ORG,
				ComSortWindow.GetKindFillterType(true, true, true, true, true, true, false),
				1
			);
			SelUnitWindow.SetPanelMaxUpButton(true);
			SelUnitWindow.SetUnitNum(0, 1);
			SelUnitWindow.SetSelectData(m_SelTarget);
			SelUnitWindow.DispEnable	= true;
			SelUnitWindow.TouchEnable	= true;

			Fader.StartFadeInFast();
			m_StepSub++;

		// 付け外しウインドウ入力待ち
		}else if(m_StepSub == 2){
			switch(SelUnitWindow.SelectButtonId){
			case ComDisp2DSelUnitWindow.eBUTTON.BACK:
				SelUnitWindow.ResetButtonInfo();
				// BACK and a panel tap jump to phases 100 and 200. Any other button only
				// re-enables touch, and the step stays in phase 2.
				m_StepSub = 100;
				break;
			case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY:
				SelUnitWindow.ResetButtonInfo();
				m_StepSub = 200;
				break;
			default:
				if(SelUnitWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE){
					SelUnitWindow.TouchEnable = true;
				}
				break;
			}

		// 付け外しウインドウ
		}else if(m_StepSub == 100){
			if(Fader.FadeOutNow(true) == true){
				SelUnitWindow.ResetButtonInfo();
				SelUnitWindow.DispEnable	= false;
				SelUnitWindow.TouchEnable	= false;

				m_DispMenu.DispEnable = true;
				Fader.StartFadeIn();
				m_StepReq = eSTEP.MAIN;
			}

		// 付け外し結果
		}else if(m_StepSub == 200){
			// A panel tap with nothing selected returns to phase 2 without fading, so the list
			// stays open.
			if(SelUnitWindow.SelectDataNum <= 0){
				SelUnitWindow.ResetButtonInfo();
				SelUnitWindow.TouchEnable = true;
				m_StepSub = 2;
				return;
			}

			if(Fader.FadeOutNow(true)){
				// Only the first selected entry is used. Changing the target clears the material
				// and the cost, because the material list in StepMaterialSelect is built from
				// m_SelTarget.
				m_SelTarget.SetData(SelUnitWindow.SelectDataList[0]);
				m_SelMaterial.Clear();
				m_DispMenu.SetCost(0, false, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);

				SelUnitWindow.ResetButtonInfo();
				SelUnitWindow.TouchEnable	= false;
				SelUnitWindow.DispEnable	= false;

				// アセットロードへ
				m_StepReq = eSTEP.TARGET_ASSET_LOAD;
			}
		}
	}

	// ターゲットアセットロード
	private void StepTargetAssetLoad()
	{
		if(IsFirstStep == true){
			// Phase 0 runs on this same first pass. The loader is built from the target weapon's
			// SPIRIT_NO parameter, and phase 1 polls AssetLoad until it returns true.
			m_AssetLoadAegis = new ComAssetLoadAegis[1];

			m_StepSub = 0;
		}
		if(m_StepSub == 0){
			int ownerModelId = ParamCommon.GetWeapon(m_SelTarget.m_WepMasterId).GetParam(ParamWeapon.SPIRIT_NO);
			m_AssetLoadAegis[0] = new ComAssetLoadAegis(ownerModelId);

			m_StepSub++;
		}
		else if(m_StepSub == 1){
			// アセットロード
			if(m_AssetLoadAegis[0].AssetLoad() == true){
				// On a failed load the weapon info is still shown, but with no model. Either way
				// the material display is cleared, matching the material cleared in
				// StepTargetSelect.
				if(m_AssetLoadAegis[0].IsLoadSuccess == true){
					m_DispMenu.SetTargetWeapon		(m_SelTarget);					// 武器情報を表示
					m_DispMenu.SetTargetWeaponAegis	(m_AssetLoadAegis[0].UvData,true);	// モデルを表示
					m_DispMenu.SetTargetMatrial		(null);							// 素材情報とモデルをクリア
				}else{
					m_DispMenu.SetTargetWeapon		(m_SelTarget);					// 武器情報を表示
					m_DispMenu.SetTargetWeaponAegis	(null,true);					// モデルを表示
					m_DispMenu.SetTargetMatrial		(null);							// 素材情報とモデルをクリア
				}
				// The loader is cleaned and the array released once the model data has been passed
				// to the menu.
				m_AssetLoadAegis[0].AssetClean();
				m_AssetLoadAegis = null;

				// EnhanceMenuへ
				if(m_StepRet != eSTEP.NONE){
					// After a compound, m_StepRet is COMPOUND_RESULT. The menu is then left as it
					// is with no fade-in, and compoundResult starts the fade-in once its window is
					// up. Otherwise the menu is re-enabled and the flow returns to MAIN.
					m_StepReq = m_StepRet;
					m_StepRet = eSTEP.NONE;
				}else{
					m_DispMenu.DispEnable	= true;
					m_DispMenu.TouchEnable	= true;
					Fader.StartFadeIn();
					m_StepReq = eSTEP.MAIN;
				}
			}
		}
	}

	// 素材選択
	private void StepMaterialSelect()
	{
		if(IsFirstStep == true){
			m_StepSub = 0;
		}


		// メニューを非表示
		if(m_StepSub == 0){
			if(Fader.FadeOutNow(true)){
				m_DispMenu.ResetButtonInfo();
				m_DispMenu.DispEnable	= false;
				m_DispMenu.TouchEnable	= false;
				m_StepSub++;
			}

		// 素材一覧ウインドウ初期化・表示
		}else if(m_StepSub == 1){
			// The material list is built for the current target, so it depends on m_SelTarget
			// already being chosen.
			SelUnitWindow.InitSkillMaterialListMenu(
				ComOption.eWeaponSortType.ENH_SKILL_MATERIAL,
				ComSortWindow.eSortType.WEP_SKILL,
				ComSortWindow.GetKindFillterType(true, true, true, true, true, true, true),
				m_SelTarget
			);
			SelUnitWindow.SetPanelMaxUpButton(true);
			SelUnitWindow.SetUnitNum(0, 1);
			SelUnitWindow.SetSelectData(m_SelMaterial);

			SelUnitWindow.DispEnable	= true;
			SelUnitWindow.TouchEnable	= true;

			Fader.StartFadeIn();
			m_StepSub++;

		// 選択入力待ち
		}else if(m_StepSub == 2){
			switch(SelUnitWindow.SelectButtonId){
			case ComDisp2DSelUnitWindow.eBUTTON.BACK:
				// ResetButtonInfo is called only after the fade-out completes. SelectButtonId
				// therefore keeps reading BACK, and this case re-enters every pass while the fader
				// runs. The panel-tap case below behaves the same way.
				if(Fader.FadeOutNow(true)){
					SelUnitWindow.ResetButtonInfo();
					SelUnitWindow.DispEnable	= false;
					SelUnitWindow.TouchEnable	= false;

					m_DispMenu.DispEnable = true;
					Fader.StartFadeIn();
					m_StepReq = eSTEP.MAIN;
				}
				break;
			case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY:
				if(SelUnitWindow.SelectDataNum <= 0){
					SelUnitWindow.ResetButtonInfo();
					SelUnitWindow.TouchEnable = true;
					return;
				}

				if(Fader.FadeOutNow(true)){
					m_SelMaterial.SetData(SelUnitWindow.SelectDataList[0]);

					SelUnitWindow.ResetButtonInfo();
					SelUnitWindow.DispEnable	= false;
					SelUnitWindow.TouchEnable	= false;

					// The cost comes from the chosen material's first skill type and level. When
					// the cost exceeds BlackStoneRest, SetCost gets true with GLAYOUT; otherwise
					// it gets false with VISIBLE. Example: cost 30 with 20 left takes the first
					// branch, and cost 20 with 20 left takes the second.
					int skillId = SelUnitWindow.SelectDataList[0].m_SkillEnhType[0];
					int skillLv = SelUnitWindow.SelectDataList[0].m_SkillLevel[0];
					int cost = VillageDefine.GetSkillAddPrice(skillId, skillLv);

					if(cost > ComUser.BlackStoneRest){
						m_DispMenu.SetCost(cost,true,nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
					}else{
						m_DispMenu.SetCost(cost,false,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					}

					m_DispMenu.SetTargetMatrial(m_SelMaterial);

					// アセットロードへ
					m_StepReq = eSTEP.MATERIAL_ASSET_LOAD;
				}
				break;
			default:
				if(SelUnitWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE){
					SelUnitWindow.TouchEnable = true;
				}
				break;
			}
		}
	}

	// 素材アセットロード
	private void StepMaterialAssetLoad()
	{
		// Unlike StepTargetAssetLoad, the first pass returns, so the loader is created one pass
		// later.
		if(IsFirstStep == true){
			m_AssetLoadAegis = new ComAssetLoadAegis[1];

			m_StepSub = 0;
			return;
		}


		if(m_StepSub == 0){
			int ownerModelId = ParamCommon.GetWeapon(m_SelMaterial.m_WepMasterId).GetParam(ParamWeapon.SPIRIT_NO);
			m_AssetLoadAegis[0] = new ComAssetLoadAegis(ownerModelId);

			m_StepSub++;
		}
		else if(m_StepSub == 1){
			// アセットロード
			if(m_AssetLoadAegis[0].AssetLoad() == true){
				// On success the material info and model are shown. On failure the menu's material
				// display is cleared while m_SelMaterial keeps its data. Both paths re-enable the
				// menu and return to MAIN with a fade-in.
				if(m_AssetLoadAegis[0].IsLoadSuccess == true){
					m_DispMenu.SetTargetMatrial		(m_SelMaterial);					// 素材武器情報を表示
					m_DispMenu.SetTargetMaterialAegis(m_AssetLoadAegis[0].UvData,true);	// 素材モデルを表示
					m_DispMenu.DispEnable	= true;
					m_DispMenu.TouchEnable	= true;
				}else{
					m_DispMenu.SetTargetMatrial		(null);								// 素材武器情報を表示
					m_DispMenu.SetTargetMaterialAegis(null,true);						// 素材モデルを表示
					m_DispMenu.DispEnable	= true;
					m_DispMenu.TouchEnable	= true;
				}
				m_AssetLoadAegis[0].AssetClean();
				m_AssetLoadAegis = null;

				// EnhanceMenuへ
				Fader.StartFadeIn();
				m_StepReq = eSTEP.MAIN;
			}
		}
	}

	// 付与前質問
	private void StepAddBeforeCheck()
	{
		if(IsFirstStep == true){
			m_StepSub = 0;
		}


		// When the target already has skills in both slot 1 and slot 2, the player picks which one
		// to overwrite. Otherwise SlotPos 1 is stored on the net request and the slot question is
		// skipped. Example: slot levels 3 and 0 give SlotPos 1 and jump to phase 2.
		if(m_StepSub == 0){
			// スロットを開けるかどうか
			if(m_SelTarget.m_SkillLevel[1] > 0 && m_SelTarget.m_SkillLevel[2] > 0){
				ComAlart.SetNormalSelect3Window();
				ComAlart.SetText(ComAlart.eText.SEL_M_BOTTOM, 299);															// スキル付与について素材武器の「金○○(+同系スキル効果LvX)」は消費されます。結果を確認しました。どちらにしますか？
				ComAlart.SetText(ComAlart.eText.SELECT3_1, 0, m_SelTarget.m_SkillName[1]);									// １スキル名
				ComAlart.SetText(ComAlart.eText.SELECT3_2, 0, m_SelTarget.m_SkillName[2]);									// ２スキル名
				ComAlart.SetText(ComAlart.eText.SELECT3_3, 0, ComMessage.GetText(ComMessage.eMesData.COMMON, 312));			// 閉じる
				ComAlart.SetButtonBoardTexture(ComAlart.eButton.SELECT3_3, ComAlart.eButtonBoardTexNo.WIDE_RED);

				ComAlart.SetOpenWindowSe(34);
				m_StepSub++;
			}else{
				m_NetCompound.SlotPos = 1;
				m_StepSub = 2;
			}

		}
		else if(m_StepSub == 1){
			// Polled each pass. While no button is returned the phase stays at 1. Close returns to
			// MAIN without sending anything.
			ComAlart.eButton ret = ComAlart.GetInputButton();
			switch(ret){
			case ComAlart.eButton.SELECT3_1:	// 素材の付与効果を１スキルスロットにセットする
				m_NetCompound.SlotPos = 2;
				m_StepSub++;
				break;
			case ComAlart.eButton.SELECT3_2:	// 素材の付与効果を２スキルスロットにセットする
				m_NetCompound.SlotPos = 3;
				m_StepSub++;
				break;
			case ComAlart.eButton.SELECT3_3:	// 戻る
				m_StepReq = eSTEP.MAIN;
				break;
			}
		}
		else if(m_StepSub == 2){
			int msg_no;
			// The confirmation text depends on the material's rarity: 2 or above uses one message,
			// below 2 the other. DECIDE in phase 3 starts the compound, and CANCEL returns to
			// MAIN.
			if(m_SelMaterial.m_WepRare >= 2){
				msg_no = 298;
			}else{
				msg_no = 297;
			}
			ComAlart.SetNormalSMWindowYesNo(msg_no);
			ComAlart.SetOpenWindowSe(34);
			ComAlart.SetButtonSe(ComAlart.eButton.DECIDE, 4);
			m_StepSub++;

		}
		else if(m_StepSub == 3){
			ComAlart.eButton ret = ComAlart.GetInputButton();
			switch(ret){
			case ComAlart.eButton.DECIDE:// はい
				m_StepReq = eSTEP.COMPOUND_START;
				break;
			case ComAlart.eButton.CANCEL:// いいえ
				m_StepReq = eSTEP.MAIN;
				break;
			}
		}
	}

	// 武器詳細表示
	private void StepInfoWeapon()
	{
		// The first pass looks up the owned weapon by m_InfoId and reserves the detail window,
		// then returns. Phase 0 waits until the window reports it is displayed.
		if(IsFirstStep == true){
			// 武器情報をリストから検索
			OwnerWeapon own_weapon = ComUser.GetWeaponIdToOwnerWeapon(m_InfoId);

			// 武器詳細ウインドウ初期化・表示予約
			ComDisp2DMain.Window.SetWeaponExternalStatusReq(Render2DManager.eLayer.CEN_TOP, own_weapon, false);

			m_StepSub = 0;
			return;
		}


		if(m_StepSub == 0){
			if(ComDisp2DMain.Window.ChkWeaponStatusDisp() == true){
				m_StepSub++;
			}
		}




		// 入力待ち
		else if(m_StepSub == 1){
			// Closing the window moves to phase 2, which restores the menu and returns to MAIN.
			// The fade check below can also fire on this same pass.
			if(ComDisp2DMain.Window.ChkWeaponStatusDisp() == false){
				m_StepSub++;
			}

			// 終わり
			if(Fader.ChkFadeOut() && !Fader.ChkFadeNow()){
				// If the fader settles faded-out while the window is open, the menu is hidden.
				// Phases 100 to 102 then wait for fade-in, fade-out (where the menu is shown
				// again) and fade-in, before returning to phase 1.
				m_DispMenu.DispEnable = false;
				m_StepSub = 100;
			}
		}
		else if(m_StepSub == 2){
			m_DispMenu.DispEnable = true;
			m_DispMenu.TouchEnable = true;
			m_StepReq = eSTEP.MAIN;
		}



		// 切り替え
		else if(m_StepSub == 100){
			if(Fader.ChkFadeIn() && !Fader.ChkFadeNow()){
				m_StepSub++;
			}
		}
		else if(m_StepSub == 101){
			// フェード終わり
			if(Fader.ChkFadeOut() && !Fader.ChkFadeNow()){
				m_DispMenu.DispEnable = true;
				m_StepSub++;
			}
		}
		else if(m_StepSub == 102){
			// フェードイン完了
			if(Fader.ChkFadeIn() && !Fader.ChkFadeNow()){
				m_StepSub = 1;
			}
		}
	}

	// 強化開始
	private void StepCompoundStart()
	{
		if(IsFirstStep == true){
			// The slot ids are snapshotted before anything changes, so compoundResult can compare
			// them with the target after UpdateInfo.
			m_OldSkillId1 = m_SelTarget.m_SkillId[1];
			m_OldSkillId2 = m_SelTarget.m_SkillId[2];

			// エフェクトの作成
			m_AnimeData = new VoAnimeTool.VoAnimeData();
			m_AnimeData.Reset();
			m_AnimeData.village_sound = m_VillageMain.SoundMain;	// ボイスシーン用のサウンドクラスポインタを取得
			m_AssetLoadAegis = new ComAssetLoadAegis[2];			// [0]メインモデル 0:強化対象 1:強化素材

			// Advances to COMPOUND_ASSET_LOAD01, relying on enum order.
			m_StepReq++;
		}
	}

	// 強化アセットロード（強化対象）
	private void StepCompoundAssetLoad01()
	{
		if(IsFirstStep == true){

			// Does no loading itself. It only advances to COMPOUND_ASSET_LOAD02 on its first pass.
			m_StepReq++;
		}
	}

	private void StepCompoundAssetLoad02()
	{
		if(IsFirstStep == true){
			m_StepSub = 0;
		}

		if(m_StepSub == 0){
			// Phases 0 and 2 advance only when the target's DataType is WEAPON; otherwise the step
			// stays in that phase. The weapon model goes into [0], and the effect loader is built
			// from the same SPIRIT_NO value.
			if(m_SelTarget.DataType == ComSortData.eDataType.WEAPON){
				int ownerModelId = ParamCommon.GetWeapon(m_SelTarget.m_WepMasterId).GetParam(ParamWeapon.SPIRIT_NO);
				m_AssetLoadAegis[0] = new ComAssetLoadAegis(ownerModelId);

				m_StepSub++;
			}
		}
		else if(m_StepSub == 1){
			// アセットロード
			if(m_AssetLoadAegis[0].AssetLoad() == true){
				if(m_AssetLoadAegis[0].IsLoadSuccess == true){
					// A failed load leaves null UV data in the animation data, and the flow still
					// continues.
					m_AnimeData.weapon_uvlist	= m_AssetLoadAegis[0].UvList;
					m_AnimeData.weapon_uvdata	= m_AssetLoadAegis[0].UvData;
				}else{
					m_AnimeData.weapon_uvlist	= null;
					m_AnimeData.weapon_uvdata	= null;
				}
				m_StepSub++;
			}
		}
		else if(m_StepSub == 2){
			if(m_SelTarget.DataType == ComSortData.eDataType.WEAPON){
				int ownerModelId = ParamCommon.GetWeapon(m_SelTarget.m_WepMasterId).GetParam(ParamWeapon.SPIRIT_NO);
				m_AssetLoadAegisEff = new ComAssetLoadAegisEffect(ownerModelId);

				m_StepSub++;
			}
		}
		else if(m_StepSub == 3){
				// アセットロード
			if(m_AssetLoadAegisEff.AssetLoad() == true){
				if(m_AssetLoadAegisEff.IsLoadSuccess == true){
					m_AnimeData.effect_uvlist	= m_AssetLoadAegisEff.UvList;
					m_AnimeData.effect_uvdata	= m_AssetLoadAegisEff.UvData;
				}else{
					m_AnimeData.effect_uvlist	= null;
					m_AnimeData.effect_uvdata	= null;
				}

				// Advances to COMPOUND_ASSET_LOAD03 once the effect loader finishes, whether or
				// not it succeeded.
				m_StepReq++;
			}
		}
	}

	// 強化アセットロード（強化素材）
	private void StepCompoundAssetLoad03()
	{
		if(IsFirstStep == true){
			// Counting starts at 2, so the material lands at index 2, and item_count reaching 3
			// ends the step. A weapon material is loaded through [1] over several passes; an item
			// material is prepared in a single pass.
			m_AnimeData.item_count = 2;		// 0に元の武器。1に素材を読み込む
		}

		// 素材が武器
		if(m_SelMaterial.DataType == ComSortData.eDataType.WEAPON){
			// モデルをロード
			if(m_AssetLoadAegis[1] == null){
				int ownerModelId = ParamCommon.GetWeapon(m_SelMaterial.m_WepMasterId).GetParam(ParamWeapon.SPIRIT_NO);
				m_AssetLoadAegis[1] = new ComAssetLoadAegis(ownerModelId);
			}
			// 素材武器のモデルをロード
			if(m_AssetLoadAegis[1].AssetLoad() == true){
				if(m_AssetLoadAegis[1].IsLoadSuccess == true){
					// Success and failure both store an entry and increment item_count, so a
					// failed material load still lets the step advance, with null data.
					m_AnimeData.item_uvlist[(int)m_AnimeData.item_count] = m_AssetLoadAegis[1].UvList;
					m_AnimeData.item_uvdata[(int)m_AnimeData.item_count] = m_AssetLoadAegis[1].UvData;
					m_AnimeData.item_count++;
				}else {
					m_AnimeData.item_uvlist[(int)m_AnimeData.item_count] = null;
					m_AnimeData.item_uvdata[(int)m_AnimeData.item_count] = null;
					m_AnimeData.item_count++;
				}
			}
		}
		// 素材がアイテム
		else if(m_SelMaterial.DataType == ComSortData.eDataType.ITEM){
			// アイテムのモデルを用意
			ParamItem item = ParamCommon.GetItemFromItemId(m_SelMaterial .m_ItemMasterId);
			if(item != null){
				// アイテム画像例外判定
				int item_id = item.GetParam(ParamItem.ICON_NO);
				// The item's ICON_NO indexes ItemImgList4Enh to get the image name. That name is
				// then looked up in a UV list built from two item icon texture packs.
				string itemImg = ImageIdPurser.Instance.ItemImgList4Enh[item_id];

				// テクスチャ名を元にuvlistを用意
				m_AnimeData.item_uvlist[(int)m_AnimeData.item_count] = new TexUVList();
				TextureChain tex_chain01 = DataReferenceResource.GetTexture("common_item_ico_1_pack",true,false);
				TextureChain tex_chain02 = DataReferenceResource.GetTexture("common_item_ico_2_pack",true,false);

				m_AnimeData.item_uvlist[(int)m_AnimeData.item_count].InitTex("Layout/tex/common_item_ico_1_pack_uvlist", tex_chain01);
				m_AnimeData.item_uvlist[(int)m_AnimeData.item_count].InitTex("Layout/tex/common_item_ico_2_pack_uvlist", tex_chain02);

				// uvdataを用意
				m_AnimeData.item_uvdata[(int)m_AnimeData.item_count] = m_AnimeData.item_uvlist[(int)m_AnimeData.item_count].GetUVDataAndTexture(itemImg);
				m_AnimeData.item_count++;
			}
		}

		// 原画・素材ともにモデルの用意ができたら次へ進む
		if(m_AnimeData.item_count > 2){
			// Advances to COMPOUND_NET.
			m_StepReq++;
		}
	}

	// スキル付与通信
	private void compoundNet()
	{
		if(IsFirstStep == true){
			m_BfWepLevel	= m_SelTarget.m_WepLvNow;
			m_BfWepExpPer	= m_SelTarget.m_WepExpPer;

			// Sends the target, the material and the SlotPos stored by StepAddBeforeCheck. The
			// first pass returns, so results are polled from the next pass on.
			m_NetCompound.Request(m_SelTarget, m_SelMaterial);
			m_StepSub = 0;
			return;
		}


		if(m_StepSub == 0){
			if(m_NetCompound.ChkSuccess() == true){
				// On success nothing changes until the fade-out completes. The black stone count
				// then comes from the response, the material is cleared and the menu is hidden.
				// m_StepReq++ leads to COMPOUND_EVENT.
				if(Fader.FadeOutNow(true)){
					// ブラックストーン所持数を更新し、素材をクリアにする
					ComUser.BlackStoneRest = m_NetCompound.BlackStone;
					m_SelMaterial.Clear();
					m_DispMenu.SetTargetWeapon(null);
					m_DispMenu.SetTargetMatrial(null);

					m_DispMenu.TouchEnable = false;
					m_DispMenu.DispEnable = false;
					m_StepReq++;
				}
			}else if(m_NetCompound.ChkError() == true){
				switch(m_NetCompound.ResultCode){
				// These result codes show an OK popup, and phase 1 then goes straight to
				// COMPOUND_FINISH, skipping the animation and the result window. Any other error,
				// or a failed request, goes to the error page.
				case -21104:
				case -21103:
				case -21102:
				case -20113:
					ComAlart.SetNormalMWindowOk(0, m_NetCompound.ErrorMessage);
					m_StepSub++;
					break;
				default:
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCompound.ResultCode, m_NetCompound.ErrorMessage);
					break;
				}
			}else if(m_NetCompound.ChkFailed() == true){
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCompound.ResultCode, m_NetCompound.ErrorMessage);
			}
		}
		// エラーポップアップ出力後
		else if(m_StepSub == 1){
			// OK待ち
			switch(ComAlart.GetInputButton()){
				case ComAlart.eButton.OK:
					m_StepReq = eSTEP.COMPOUND_FINISH;
					break;
			}
		}
	}

	// イベント
	private void compoundEvent()
	{
		if(IsFirstStep == true){
			// Hands the collected animation data to the VOANIME_RW village scene. The BGM is
			// stopped before the animation plays.
			VoAnimeMainRW.SetInitParam(null, null, m_AnimeData);
			m_VillageMain.SetVilSceneReq(VillageMain.eVilScene.VOANIME_RW);
			NetUpdateFg = true;

			// スキル付与中は音を止める
			m_VillageMain.SoundMain.StopBgm(0.1f);

			m_StepSub = 0;
			return;
		}


		// Waits for three things together: NetUpdateFg to read false, more than 30 passes in this
		// step (so at least 31), and the fader to report faded-out. The smith BGM and the menu are
		// then restored.
		if(m_StepSub == 0){
			// 通信が終わり且つフェードアウト完了したら
			if(NetUpdateFg == false && m_StepCnt > 30 && Fader.ChkFadeOut() == true){
				// 村モードへ
				m_VillageMain.SoundMain.PlayBgm(VillageSoundMain.eBgmType.SMITH);

				// メニューを再表示
				m_DispMenu.SetCost(0,false,nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.DispEnable = true;
				m_StepSub++;
			}
		}
		else if(m_StepSub == 1){
			// エフェクトの描画を止める
			m_AnimeData.Reset();
			// Releases every loader filled during the compound steps, including the effect loader.
			// The array itself stays allocated until StepTargetAssetLoad replaces it.
			for(int i = 0; i < m_AssetLoadAegis.Length; i++){
				if(m_AssetLoadAegis[i] != null){
					m_AssetLoadAegis[i].AssetClean();
					m_AssetLoadAegis[i] = null;
				}
			}
			if(m_AssetLoadAegisEff != null){
				m_AssetLoadAegisEff.AssetClean();
				m_AssetLoadAegisEff = null;
			}

			// 対象武器の情報を更新し、素材は消す
			m_SelTarget.UpdateInfo();
			m_SelMaterial.Clear();

			// 対象武器を読み直してから結果表示へ
			m_StepReq = eSTEP.TARGET_ASSET_LOAD;
			m_StepRet = eSTEP.COMPOUND_RESULT;
		}
	}

	// 完了時結果表示
	private void compoundResult()
	{
		if(IsFirstStep == true){
			// 結果を取得
			bool isSkillin1 = m_OldSkillId1 != m_SelTarget.m_SkillId[1];	// 付与したスキル1か判定
			bool isSkillin2 = m_OldSkillId2 != m_SelTarget.m_SkillId[2];	// 付与したスキル2か判定

			// 武器ステータスウインドウ予約
			// スキル付与したスキルのアイコン光はどれ
			ComDisp2DMain.Window.SetWeaponSkillInheritStatusReq(Render2DManager.eLayer.CEN_TOP, m_NetCompound.WepId, isSkillin1, isSkillin2, false);

			m_StepSub = 0;
			return;
		}

		if(m_StepSub == 0){
			if(ComDisp2DMain.Window.ChkWeaponStatusDisp() == true){
				// The screen is still faded out from the asset reload, so the fade-in starts only
				// once the window is up. The phases after this follow the same close and fade
				// handling as StepInfoWeapon, ending in COMPOUND_FINISH.
				Fader.StartFadeIn();
				m_StepSub++;
			}
		}
		// 入力待ち
		else if(m_StepSub == 1){
			if(ComDisp2DMain.Window.ChkWeaponStatusDisp() == false){
				m_StepSub++;
			}

			if(Fader.ChkFadeOut() && !Fader.ChkFadeNow()){
				m_DispMenu.DispEnable = false;
				m_StepSub = 100;
			}
		}
		else if(m_StepSub == 2){
			m_DispMenu.DispEnable = true;
			m_StepReq = eSTEP.COMPOUND_FINISH;
		}
		// 切り替え
		else if(m_StepSub == 100){
			if(Fader.ChkFadeIn() && !Fader.ChkFadeNow()){
				m_StepSub++;
			}
		}
		else if(m_StepSub == 101){
			// フェード終わり
			if(Fader.ChkFadeOut() && !Fader.ChkFadeNow()){
				m_DispMenu.DispEnable = true;
				m_StepSub++;
			}

		}
		else if(m_StepSub == 102){
			// フェードイン完了
			if(Fader.ChkFadeIn() && !Fader.ChkFadeNow()){
				m_StepSub = 1;
			}
		}
	}

	// 強化完了
	private void StepCompoundFinish()
	{
		// エフェクトの描画を止める
		m_AnimeData.Reset();
		// The array can be null here. On the success path StepTargetAssetLoad released it before
		// the result step; on the error path the compound's array and loaders are still held and
		// are cleaned here.
		if (m_AssetLoadAegis != null) {
			for(int i = 0; i < m_AssetLoadAegis.Length; i++){
				if(m_AssetLoadAegis[i] != null){
					m_AssetLoadAegis[i].AssetClean();
					m_AssetLoadAegis[i] = null;
				}
			}
			if(m_AssetLoadAegisEff != null){
				m_AssetLoadAegisEff.AssetClean();
			m_AssetLoadAegisEff = null;
			}
		}

		// Both the result path and the error popup path end here and return to the skill-add menu.
		m_StepReq = eSTEP.MAIN;
	}



	/*---------------------------------------------------------------------------------------------
		スキル付与チュートリアル
	---------------------------------------------------------------------------------------------*/
	// タッチイベント
	private void StepTutoDrama()
	{
		// 初期化
		if(IsFirstStep == true){
			// ドラマ再生
			m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			// The menu's root is switched to GLAYOUT while the drama plays, and set back to
			// VISIBLE once ContAccessSetTutoClear(20) reports true.
			ComDrama.DramaStart("01_01_652", false, (DramaVariable)null, Render2DManager.eLayer.CEN_TOP);

			m_StepSub = 0;
			return;
		}

		// ドラマ終了待ち
		if(m_StepSub == 0){
			if(ComDrama.IsDramaPlayEnd() == true){
				ComDrama.DramaReset();
				m_StepSub++;
			}
		}
		// 機能説明を閉じる
		else if(m_StepSub == 1){
			// Polled each pass until true. Only then does the flow enter MAIN.
			if(ComTutorial.ContAccessSetTutoClear(20)){
				m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

				// スキル付与メニューへ
				m_StepReq = eSTEP.MAIN;
			}
		}
	}
}
