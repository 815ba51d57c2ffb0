/*
 * Runs the village home screen as a step machine that the parent advances once per frame through
 * ContMain. A step handler only writes m_StepReq; the next ContMain call adopts it and resets
 * m_CntStep, so every handler sees 0 on its first frame and uses that to send its request or set
 * itself up. After Initialize, a chain of server requests runs (inn funds, village data, time and
 * login bonus, mail, union board, gacha, arena, power value, bar, union apply); most of them send
 * any error or failure to SceneGame.SetErrorPage. Then come the period event banner, the lunch
 * time bonus drama, the news popup and MAIN, which shows one construction-complete alert before
 * EXIT raises m_Exit for the parent. ContChangeScene releases and nulls the owned loaders and
 * requests, so ContMain must not run after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class VillageHomeMain 
{
	/// <summary>
	/// The order of the values matters: ContMain updates the 2D display only for steps at or after
	/// CONT_POP_NEWS, so reordering them changes which steps drive it.
	/// </summary>
	enum eStep
	{
		INIT = 0,
		NET_INN_FUNDS,
		NET_DATA,
		NET_BONUS,
		CONT_LOGIN_BONUS,
		NET_MAIL,
		NET_UNION_BBS,
		NET_GACHA_LIST,
		NET_ARENA_LIST,
		NET_POWERVALUE,
		NET_BAR_SOL,
		NET_UNION_APPLY,
		CONT_PERIOD_EVENT,
		CONT_TIME_BONUS,
		CONT_POP_NEWS,
		MAIN,
		EXIT,
		TIPS_TO_EXIT,
		NUM,
	};
	
	private VillageMapContConstruct m_Parent = null;
	private VillageMain				m_Main = null;
	private VillageMapMain			m_MapMain = null;
	
	/// <summary>
	/// m_Step is the step that runs; handlers write only m_StepReq, and ContMain adopts it at the
	/// start of the next call.
	/// </summary>
	private eStep m_Step = eStep.INIT;
	private eStep m_StepReq = eStep.INIT;
	private bool m_To_Load = false;
	
	/// <summary>
	/// Frame count inside the current step. It is reset to -1 so that, after Utility.AddCount in
	/// ContMain, the handlers test for 0 on a step's first frame.
	/// </summary>
	private int		m_CntStep = -1;
	/// <summary>
	/// Sub-step of ContPeriodEvent, ContTimeBonus, ContPopNews and Main. Each sets it to 0 when
	/// m_CntStep is 0, and ContPeriodEvent uses 999 for its final routing case.
	/// </summary>
	private int		m_CntSubStep = -1;
	
	/// <summary>
	/// Set in Initialize and cleared by Main after its single alert. While set, CommonStepUpdate
	/// rebuilds m_ConstCompList on frame 0 of each sub-stepped step.
	/// </summary>
	private bool	m_CheckConst = false;
	private List<ConstCompData>	m_ConstCompList = null;
	
	VillageLoginBonusMain  m_LoginBonusMain = null;
	
	/// <summary>
	/// Holds the "lunch_swf_pack" texture that ContTimeBonus loads in sub-step 0 and unloads in
	/// sub-step 6.
	/// </summary>
	private VillageTextureAssetLoader	m_TALoader = null;
	
	// 共通リクエスト.
	VillageLoginBonusNetGetTimeBonus	m_NetGetTimeBonus = null;
	ComNetMailGetNew					m_NetMailGetNew = null;
	VillageMapNetGetInnFunds			m_NetGetInnFunds = null;
	VillageBarNetLoad					m_NetBarLoad = null;
	VillageHomeNetGetUnionApply			m_NetGetUnionApply = null;
	VillageHomeNetGetUnionBbs			m_NetGetUnionBbs = null;
	VillageHomeNetGetGachaList			m_NetGetGachaList = null;
	VillageHomeNetGetArenaList			m_NetGetArenaList = null;
	VillageHomeNetReqPowerValue			m_NetReqPowerValue = null;
	
	VillageHomeBannerDataManager		m_BannerMgr = null;
	
	ComImageLoad	m_PeriodEventImageLoad = null;
	
	/// <summary>
	/// Starts true, so the first Initialize sets the camera distance to 300 and clears the flag;
	/// later entries keep the camera unless the parent sets CameraReset again.
	/// </summary>
	bool			m_CameraReset = true;
	public bool CameraReset
	{
		get {return m_CameraReset;}
		set {m_CameraReset = value;}
	}

	/// <summary>
	/// Makes Initialize2D run once per instance; nothing in this class clears it.
	/// </summary>
	bool m_Init2D = false;
	/// <summary>
	/// Set by Exit and by the reload path in INIT, and cleared by Initialize; the parent reads it
	/// through IsExit.
	/// </summary>
	bool m_Exit = false;
	public bool IsExit
	{
		get {return m_Exit;}
	}

	/// <summary>
	/// Both flags are decided in Initialize from tutorial progress and gate the time bonus and
	/// login bonus steps.
	/// </summary>
	private bool	m_TimeBonusEnable = false;
	private bool	m_LoginBonusEnable = false;

	/// <summary>
	/// Creates every request object once for the life of the instance; m_Main is read from
	/// map_main.Main, so map_main must not be null.
	/// </summary>
	public VillageHomeMain( VillageMapContConstruct parent, VillageMapMain map_main)
	{
		m_Parent = parent;
		m_Main = map_main.Main;
		m_MapMain = map_main;
		m_LoginBonusMain = new VillageLoginBonusMain(m_Main);
		m_NetGetTimeBonus = new VillageLoginBonusNetGetTimeBonus();
		m_NetMailGetNew = new ComNetMailGetNew();
		m_NetGetInnFunds = new VillageMapNetGetInnFunds();
		m_NetBarLoad = new VillageBarNetLoad();
		m_NetGetUnionApply = new VillageHomeNetGetUnionApply();
		m_NetGetUnionBbs = new VillageHomeNetGetUnionBbs();
		m_NetGetGachaList = new VillageHomeNetGetGachaList();
		m_NetGetArenaList = new VillageHomeNetGetArenaList();
		m_NetReqPowerValue = new VillageHomeNetReqPowerValue();
		m_BannerMgr = new VillageHomeBannerDataManager();
		
		// The loader is keyed by this.ToString(), which is the type name because the class does
		// not override it.
		m_TALoader = new VillageTextureAssetLoader(this.ToString());
		m_TALoader.AddLoadFlashTexture("lunch_swf_pack");
		
		CameraReset = true;
	}

	public VillageMain VillageMain 
	{
		get { return m_Main; }
	}
	public bool ToLoad 
	{
		set { m_To_Load = value; }
		get { return m_To_Load; }
	}
	
	public VillageHomeBannerDataManager BannerMgr
	{
		get { return m_BannerMgr; }
	}

	/// <summary>
	/// Ends the login bonus, calls EndReference before Unload on the texture loader and releases
	/// the banner manager, then nulls them. Any later ContMain call would hit null references.
	/// </summary>
	public void ContChangeScene()
	{
		m_LoginBonusMain.ContChangeScene();
		m_LoginBonusMain = null;
		
		m_NetGetTimeBonus = null;
		m_NetMailGetNew = null;
		m_NetGetInnFunds = null;
		m_NetBarLoad = null;
		m_NetGetUnionApply = null;
		m_NetGetUnionBbs = null;
		m_NetGetGachaList = null;
		m_NetGetArenaList = null;
		m_NetReqPowerValue = null;
		
		m_TALoader.EndReference();
		m_TALoader.Unload();
		m_TALoader = null;
		
		m_BannerMgr.Release();
		m_BannerMgr = null;
		
		m_PeriodEventImageLoad = null;
	}

	public void ContMain()
	{
		// Adopting the requested step before the counter increment is what gives a new step a
		// frame count of 0.
		if (m_Step != m_StepReq) {
			m_Step = m_StepReq;
			m_CntStep = -1;
		}
		
		Utility.AddCount( ref m_CntStep, 1);
		
		// Map touch is forbidden at the start of every frame, whatever the step.
		m_MapMain.MapDisp2D.ForbidTouch = true;
		
		switch (m_Step) {
			case eStep.INIT:
				// When a map reload is pending, this hands control to CONT_TOWN_MODEL_LOAD, marks
				// ToLoad and m_Exit, and returns before the input locks below run.
				if (this.VillageMain.VilMapLoadReq) {
					this.VillageMain.SetVilSceneReq( global::VillageMain.eVilScene.CONT_TOWN_MODEL_LOAD);
					m_To_Load = true;
					m_Step = m_StepReq = eStep.INIT;
					m_CntStep = -1;
					m_Exit = true;
					return;
				}
				Initialize();
				break;
			case eStep.NET_INN_FUNDS:	NetInnFunds();	break;
			case eStep.NET_DATA:		NetVillageData();	break;
			case eStep.NET_BONUS:		NetTimeBonus();	break;
			case eStep.CONT_LOGIN_BONUS:	ContLoginBonus();	break;
			case eStep.NET_MAIL:		NetMail();	break;
			case eStep.NET_UNION_BBS:	NetUnionBbs();	break;
			case eStep.NET_GACHA_LIST:	NetGachaList();	break;
			case eStep.NET_ARENA_LIST:	NetArenaList();	break;
			case eStep.NET_POWERVALUE:	NetPowerValue();	break;
			case eStep.NET_BAR_SOL:		NetBarSol();	break;
			case eStep.NET_UNION_APPLY:	NetUnionApply();	break;
			case eStep.CONT_PERIOD_EVENT:	ContPeriodEvent();	break;
			case eStep.CONT_TIME_BONUS:	ContTimeBonus();	break;
			case eStep.CONT_POP_NEWS:	ContPopNews();	break;
			case eStep.MAIN:			Main();	break;
			case eStep.EXIT:			Exit();	break;
			
			case eStep.TIPS_TO_EXIT:	TipsToExit();	break;
		}
		
		// Hub touch, map input and zoom are locked after every handler, so none of them can
		// re-enable map interaction while this screen runs.
		m_Parent.HubTouch = false;		// Hubのタッチは常に防止.
		
		m_Main.MapModel.ForbidInput = true;
		m_Main.MapModel.ForbidZoom = true;
		
		// Only CONT_POP_NEWS and later steps update the 2D display. Exit resets m_Step to INIT
		// inside the switch, so the frame that runs EXIT skips this update.
		if (m_Step >= eStep.CONT_POP_NEWS) {
			m_MapMain.MapDisp2D.ContMain(false);
		}
	}
	
	/// <summary>
	/// Runs on the INIT frame. It prepares camera, model and banners, resets the per-visit flags
	/// and requests NET_INN_FUNDS.
	/// </summary>
	private void Initialize()
	{
		VillageMapInput.Initialize();
		
		m_MapMain.ForceSetMapMode( VillageDefine.eMapMode.CONSTRUCT);
		if (m_CameraReset) {
			ComUser.VillageCameraDis = 300;
			m_Main.MapModel.RequestSetupCameraLimit();
		}
		
		m_Main.SetModelDisp( true);
		m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.MAIN, false);
		m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false);
		
		// 街の進化表示.
		m_Main.MapModel.EvolveTown();
			
		if (m_MapMain.MapDisp2D != null) {
			m_MapMain.MapDisp2D.ResetHeaderText();
		}
		
		// バナー.
		m_MapMain.MapDisp2D.SetBannerManager(m_BannerMgr);
		m_MapMain.MapDisp2D.SetBannerCallback(OnBanner);
		
		m_CheckConst = true;
		m_Exit = false;
		m_TimeBonusFlag = false;
		
		m_CameraReset = false;
		
		m_LoginBonusEnable = false;
		m_TimeBonusEnable = false;
		// When ChkTutoId(TUTO_14) is true, both bonuses are enabled. Otherwise they are enabled
		// only if ChkTutoId(TUTO_4) is true. With both checks false, both flags stay false and
		// NetVillageData goes straight to NET_MAIL.
		if( ComTutorial.ChkTutoId(eTutorialId.TUTO_14) == false )
		{
			// 新チュートリアル中はログイン＆ランチ絶対出さない.

			// 旧チュートリアル中はランチだけ. ログインは9コマ目でしか出ないはず.
			if(ComTutorial.ChkTutoId(eTutorialId.TUTO_4))
			{
				m_LoginBonusEnable = true;
				m_TimeBonusEnable = true;
			}
		}
		else
		{
			// 新チュートリアル終了後に出す.
			m_LoginBonusEnable = true;
			m_TimeBonusEnable = true;
		}
		
		ComUser.HomeUnionApplyFg = false;	//トップアップフラグの初期化

		m_StepReq = eStep.NET_INN_FUNDS;
	}

	/// <summary>
	/// Called from NetVillageData once the data reload is done. It switches the 2D display to HOME
	/// and opens the hub, once only.
	/// </summary>
	private void Initialize2D()
	{
		if (m_Init2D) return;

		m_MapMain.MapDisp2D.SetDrawMode( VillageMapDisp2DMain.eDrawMode.HOME);
		HubController.Instance.Open(true);
		m_Init2D = true;
	}
	
	/// <summary>
	/// Writes m_Step directly, not only m_StepReq, so the next ContMain starts over at INIT with a
	/// frame count of 0.
	/// </summary>
	private void Exit()
	{
		m_Step = m_StepReq = eStep.INIT;
		m_CntStep = -1;
		
		m_Exit = true;
		
		// Clearing the news flag keeps the next visit from routing to CONT_POP_NEWS unless
		// something sets it again.
		PopNews.m_Pop = false;
		
		if( VillageMapContTutoParam.m_TutoPlay )
		{
			m_Main.MapModel.SetSearchFaciIdReq(-1);	// 当選演出とチュートリアルは併発しない.
		}

		m_MapMain.MapDisp2D.SetDisp(true);
		m_MapMain.MapDisp2D.SetTouchCheck(true);
		HubController.Instance.Open(true);
		
		ResourceManager.Instance.UnloadUnusedAssets();	// 不要なﾘｿｰｽの破棄.
	}
	
	/// <summary>
	/// Polled each frame until the tips are cleared, then requests EXIT.
	/// </summary>
	private void TipsToExit()
	{
		if (m_Main.ChkTipsClear()) {
			m_StepReq = eStep.EXIT;
		}
	}
	
	/**
	 * @void NetInnFunds
	 * @brief 旅籠資産の要求
	 */
	private void NetInnFunds()
	{
		// The request is sent only on the first frame and only if an inn is placed; with no inn
		// the step is skipped.
		if (m_CntStep == 0) {
			if ( ComUser.ChkFacPlacement( eBuildType.FAC_INN) > 0) {
				m_NetGetInnFunds.Request();
			} else {
				m_StepReq = eStep.NET_DATA;
				return;
			}
		}

		
		// Polled every frame; while none of the three checks holds, the step stays put and waits.
		if (m_NetGetInnFunds.ChkSuccess()) {
			//　次へ.
			m_StepReq = eStep.NET_DATA;
		} else if (m_NetGetInnFunds.ChkError()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetInnFunds.ResultCode, m_NetGetInnFunds.ErrorMessage, true);
		} else if (m_NetGetInnFunds.ChkFailed()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetInnFunds.ResultCode, m_NetGetInnFunds.ErrorMessage, true);
		}
	}
	
	private void NetVillageData()
	{
		// Starts the village data reload on the first frame, then waits until
		// VillageMain.NetDataReq turns false.
		if (m_CntStep == 0) {
			// データ要求
			VillageMain.SetNetDataReq();
		}
		
		if( VillageMain.NetDataReq == false )
		{
			// データ要求が終われば、2Dの初期化.
			Initialize2D();
			
			// チュートリアルかチェック.
			m_Parent.ChkTutoStart();
			// Routing order: tutorial goes to EXIT; then a pending time bonus that is enabled;
			// then the login bonus; otherwise mail.
			if( VillageMapContTutoParam.m_TutoPlay )
			{
				// チュートリアル中なら抜ける.
				m_StepReq = eStep.EXIT;
			}
			else if( m_TimeBonusEnable && ComUser.TimeLoginBonusFg )
			{
				m_StepReq = eStep.NET_BONUS;
			}
			else if( m_LoginBonusEnable )
			{
				m_StepReq = eStep.CONT_LOGIN_BONUS;
			}
			else
			{
				// 次へ.
				m_StepReq = eStep.NET_MAIL;
			}
		}
	}
	
	private void NetTimeBonus()
	{
		// The server flag is cleared before sending, so a later visit does not request the bonus
		// again unless the flag is set anew.
		if (m_CntStep == 0) {
			ComUser.TimeLoginBonusFg = false;
			m_NetGetTimeBonus.Request();
		}

		
		if (m_NetGetTimeBonus.ChkSuccess()) {
			// 2D無効.
			m_MapMain.MapDisp2D.SetDisp( false);
			HubController.Instance.Close(false);
			// Records success so that ContPeriodEvent routes to CONT_TIME_BONUS; Initialize clears
			// it on the next visit.
			m_TimeBonusFlag = true;
			
			if( VillageMapContTutoParam.m_TutoPlay )
			{
				m_StepReq = eStep.EXIT;
			}
			else if (m_LoginBonusEnable) {
				// 次へ.
				m_StepReq = eStep.CONT_LOGIN_BONUS;
			} else {
				// 次へ.
				m_StepReq = eStep.NET_MAIL;
			}
		} else if (m_NetGetTimeBonus.ChkError()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetTimeBonus.ResultCode, m_NetGetTimeBonus.ErrorMessage, true);
		} else if (m_NetGetTimeBonus.ChkFailed()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetTimeBonus.ResultCode, m_NetGetTimeBonus.ErrorMessage, true);
		}
	}

	/// <summary>
	/// Drives the login bonus every frame until IsFinish, then calls Reset so it can run again on a
	/// later visit.
	/// </summary>
	private void ContLoginBonus()
	{
		m_LoginBonusMain.ContMain();
		
		if( m_LoginBonusMain.IsFinish )
		{
			m_LoginBonusMain.Reset();
			m_StepReq = eStep.NET_MAIL;
		}
	}
	
	/**
	 * @void NetMail
	 * @brief メール通知の要求
	 */
	private void NetMail()
	{
		if (m_CntStep == 0) {
			// 未読通知
			m_NetMailGetNew.Request();
		}
		
		if (m_NetMailGetNew.ChkSuccess()) {
			m_MapMain.MapDisp2D.ReqUpdateMailNum();
			m_StepReq = eStep.NET_UNION_BBS;
		} else if (m_NetMailGetNew.ChkError()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetMailGetNew.ResultCode, m_NetMailGetNew.ErrorMessage, true);
		} else if (m_NetMailGetNew.ChkFailed()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetMailGetNew.ResultCode, m_NetMailGetNew.ErrorMessage, true);
		}
	}
	
	private void NetUnionBbs()
	{
		bool next = false;
		if (m_CntStep == 0) {
			// With no union (MyUnionId below 0), no request is sent. A server error also advances;
			// only ChkFailed leads to the error page.
			if( ComUser.MyUnionId >= 0 )
			{
				m_NetGetUnionBbs.Request();
			}
			else
			{
				next = true;
			}
		}
		
		if (m_NetGetUnionBbs.ChkSuccess()) {
			next = true;
		} else if (m_NetGetUnionBbs.ChkError()) {
			next = true;
		} else if (m_NetGetUnionBbs.ChkFailed()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetUnionBbs.ResultCode, m_NetGetUnionBbs.ErrorMessage, true);
		}
		
		if( next )
		{
			m_StepReq = eStep.NET_GACHA_LIST;
		}
	}
	
	private void NetGachaList()
	{
		bool next = false;
		if (m_CntStep == 0) {
			// Unlike the union board, both error and failure here stop on the error page.
			m_NetGetGachaList.Request();
		}
		
		if (m_NetGetGachaList.ChkSuccess()) {
			next = true;
		} else if (m_NetGetGachaList.ChkError()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetGachaList.ResultCode, m_NetGetGachaList.ErrorMessage, true);
		} else if (m_NetGetGachaList.ChkFailed()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetGachaList.ResultCode, m_NetGetGachaList.ErrorMessage, true);
		}
		
		if( next )
		{
			m_StepReq = eStep.NET_ARENA_LIST;
		}
	}
	
	private void NetArenaList()
	{
		bool next = false;
		if (m_CntStep == 0) {
			m_NetGetArenaList.Request();
		}
		
		if (m_NetGetArenaList.ChkSuccess()) {
			next = true;
		} else if (m_NetGetArenaList.ChkError()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetArenaList.ResultCode, m_NetGetArenaList.ErrorMessage, true);
		} else if (m_NetGetArenaList.ChkFailed()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetArenaList.ResultCode, m_NetGetArenaList.ErrorMessage, true);
		}
		
		if( next )
		{
			m_StepReq = eStep.NET_POWERVALUE;
		}
	}
	
	private void NetPowerValue()
	{
		bool next = false;
		
		if (m_CntStep == 0)
		{
			next = true;
			
			if( VillageMapContTutoParam.m_TutoPlay )
			{
				next = true;
			}
			else
			{
				// 最大値を求める.
				long maxPower = 0;
				// Takes the highest CalcPowerValue over org slots 0 to 4. For example, powers 120,
				// 300, 0, 80 and 250 give 300, which is sent only if it exceeds
				// ComUser.SendPowerValue. Because maxPower starts at 0, a value of 0 or less is
				// never sent.
				for( int i = 0; i < 5; i++ )
				{
					ParamOrganize org = ComUser.GetOrgData( i );
					long power = org.CalcPowerValue();
					if( power > maxPower )
					{
						maxPower = power;
					}
				}
				
				if( maxPower > ComUser.SendPowerValue )
				{
					m_NetReqPowerValue.m_PowerValue = maxPower;
					m_NetReqPowerValue.Request();
				}
				else
				{
					next = true;
				}
			}
		}
		
		if( next == false )
		{
			if (m_NetReqPowerValue.ChkSuccess()) {
				next = true;
			} else if (m_NetReqPowerValue.ChkError()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqPowerValue.ResultCode, m_NetReqPowerValue.ErrorMessage, true);
			} else if (m_NetReqPowerValue.ChkFailed()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqPowerValue.ResultCode, m_NetReqPowerValue.ErrorMessage, true);
			}
		}
		
		if( next )
		{
			m_StepReq = eStep.NET_BAR_SOL;
		}
	}
	
	private void NetBarSol()
	{
		// トップ人数に行く前に、酒場求人の要求.
		if (m_CntStep == 0) {
			m_NetBarLoad.Request();
		}
		
		if (m_NetBarLoad.ChkSuccess()) {
			// Runs only when the bar list has entries. BarSolFg becomes true when the rest count
			// of item 40001 is at least the smallest m_EmploymentItemCount in the list. With
			// counts 5, 3 and 8 the minimum is 3, so a rest count of 4 gives true and 2 gives
			// false. An empty list gives false.
			if( m_NetBarLoad.ListNum > 0 )
			{
				// ここに入るのは満席の時だけ.
				// とりあえず安牌の設定.
				int cost = ComUser.GetItemRestNum( 40001 );
				// Starting at int.MaxValue lets the first entry always lower it; this branch has
				// at least one entry.
				int markCntMin = int.MaxValue;
				for( int i = 0; i < m_NetBarLoad.ListNum; i++ )
				{
					markCntMin = Mathf.Min( m_NetBarLoad.List[i].m_EmploymentItemCount, markCntMin );
				}
				
				if( cost >= markCntMin )
				{
					ComUser.BarSolFg = true;
				}
				else
				{
					ComUser.BarSolFg = false;
				}
			}
			else
			{
				ComUser.BarSolFg = false;
			}
			
			// 次に行く.
			m_StepReq = eStep.NET_UNION_APPLY;
		} else if (m_NetBarLoad.ChkError()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetBarLoad.ResultCode, m_NetBarLoad.ErrorMessage, true);
		} else if (m_NetBarLoad.ChkFailed()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetBarLoad.ResultCode, m_NetBarLoad.ErrorMessage, true);
		}
	}
	
	
	private void NetUnionApply()
	{
		bool next = false;
		if (m_CntStep == 0) {
			// Same rules as the union board: no union skips the request and an error advances.
			// Tutorial play then exits instead of showing the event banner.
			if( ComUser.MyUnionId >= 0 )
			{
				m_NetGetUnionApply.Request();
			}
			else
			{
				next = true;
			}
		}
		
		if (m_NetGetUnionApply.ChkSuccess()) {
			next = true;
		} else if (m_NetGetUnionApply.ChkError()) {
			next = true;
		} else if (m_NetGetUnionApply.ChkFailed()) {
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetUnionApply.ResultCode, m_NetGetUnionApply.ErrorMessage, true);
		}
		
		if( next )
		{
			if( VillageMapContTutoParam.m_TutoPlay )
			{
				m_StepReq = eStep.EXIT;
			}
			else
			{
				m_StepReq = eStep.CONT_PERIOD_EVENT;
			}
		}
	}
	
	/// <summary>
	/// CommonStepUpdate runs first every frame. Sub-steps: 0 starts the banner download, 1 polls
	/// it, 2 applies the texture, and 999 picks the next step.
	/// </summary>
	private void ContPeriodEvent()
	{
		TextureChain texture = null;
		
		CommonStepUpdate( m_CntStep);
		
		// サブ記述.
		if( m_CntStep == 0 )
		{
			m_CntSubStep = 0;
		}
		
		switch( m_CntSubStep )
		{
		case 0:
			if( ComUser.IsPeriodEventPlan || ComUser.IsPeriodEventDuring )
			{
				// The URL is the asset bundle base plus a zero-padded four-digit id; for example,
				// image id 7 gives "Image/event_bnr_0007.png".
				string url = HttpAdrData.GetAssetBundleUrl( -2 );
				url += "Image/event_bnr_" + ComUser.PeriodEventImageId.ToString("D4") + ".png";
				
				m_PeriodEventImageLoad = ComImageLoad.MakeInstance();
				m_PeriodEventImageLoad.SetStart( url );
				
				m_CntSubStep++;
			}
			else
			{
				m_CntSubStep = 999;
			}
			break;
			
		case 1:
			{
				// Any state other than SUCCESS or FAILED keeps sub-step 1, so the load is polled
				// again next frame.
				eLoadStat	state = m_PeriodEventImageLoad.ChkAccessResult();
				
				if( state == eLoadStat.SUCCESS )
				{
					m_CntSubStep++;
				}
				else if( state == eLoadStat.FAILED )
				{
					m_MapMain.MapDisp2D.SetPeriodEventBanner( null );
					m_CntSubStep = 999;
				}
			}
			break;
			
		case 2:
			texture = m_PeriodEventImageLoad.GetTexture();
			
			if (texture != null) {
				texture.filterMode = FilterMode.Point;
				m_MapMain.MapDisp2D.SetPeriodEventBanner( texture );
			}
			m_CntSubStep = 999;
			break;
			
		case 999:
			// Routing goes first to a time bonus received this visit, then to the news popup when
			// it is pending, ChkTutoId(TUTO_27) is true and ChkAccessApple is false, and otherwise
			// to MAIN.
			if( m_TimeBonusEnable && m_TimeBonusFlag )
			{
				m_StepReq = eStep.CONT_TIME_BONUS;
			}
			else if( PopNews.m_Pop && ComTutorial.ChkTutoId( eTutorialId.TUTO_27 ) )
			{
				// アップルは休止する.
				if( HttpAdrData.ChkAccessApple() == false )
				{
					m_StepReq = eStep.CONT_POP_NEWS;
				}
				else
				{
					m_StepReq = eStep.MAIN;
				}
			}
			else
			{
				m_StepReq = eStep.MAIN;
			}
			break;
		}
	}

	private bool	m_TimeBonusFlag = false;
	/**
	 * @void ContTimeBonus
	 * @brief ランチタイムボーナス
	 */
	private void ContTimeBonus()
	{
		// Sub-steps: load the texture, wait for tips, wait for fade-in and the 2D switch and start
		// the drama, wait for it to end, reload data and stop the BGM, fade back in and show the
		// reward alert, wait for the window to close, then release and route.
		CommonStepUpdate( m_CntStep);
		
		// サブ記述.
		if( m_CntStep == 0 )
		{
			m_CntSubStep = 0;
		
			m_MapMain.MapDisp2D.SetDisp( false);
			HubController.Instance.Close(false);
		}
			
		switch( m_CntSubStep )
		{
		case 0:
			if( m_TALoader.LoadAndReference() )
			{
				m_CntSubStep++;
			}
			break;
			
		case 1:
			// TIPS表示が終わりを待つ.
			if( m_Main.ChkTipsClear() )
			{
				m_CntSubStep++;
			}
			break;
			
		case 2:
			// ドラマ再生.
			if (!Fader.ChkFadeIn()) {
				return;
			}
			
			if (m_MapMain.MapDisp2D.IsSwitching()) {
				return;
			}
			
			// Reads the first TimeBonusData entry, so it relies on NetTimeBonus having succeeded
			// this visit. If the drama cannot start, sub-step 5 is next, which skips the reload
			// and the reward alert.
			if( ComDrama.DramaStart( m_NetGetTimeBonus.TimeBonusData[0].dramaId, false, null, Render2DManager.eLayer.CEN_TOP ) )
			{
				m_CntSubStep++;
			}
			else
			{
				// ドラマ再生すら失敗.
				m_CntSubStep = 5;
			}
			break;
			
		case 3:
			// ドラマ再生終了を待つ.
			if( ComDrama.IsDramaPlayEnd() )
			{
				// 終了.
				ComDrama.DramaReset();
				
				// 再ロード.
				VillageMain.SetNetDataReq();
				
				// BGM停止.
				m_Main.SoundMain.StopBgmScene();
				
				m_CntSubStep++;
			}
			break;
			
		case 4:
			// 街以外のシーン遷移しない限り、再ロードが終わっている.
			// フェードの終わりを待つ.
			if( Fader.ChkFadeOut() )
			{
				Fader.StartFadeIn();
			}
			
			if( Fader.ChkFadeIn() )
			{
				// 報酬を受け取りましたの表示.
				ComAlart.SetNormalSSWindowOk( 0, new object[]{ "ランチタイムボーナスを\nメールで受け取りました" } );
				ComSound.PlaySe( ComSound.eSeList.MONEY_UP );
				m_CntSubStep++;
			}
			break;
			
		case 5:
			if( ComAlart.ChkWindowDisp() == false )
			{
				m_CntSubStep++;
			}
			break;
			
		case 6:
			{
				// Balances LoadAndReference from sub-step 0.
				m_TALoader.EndReference();
				m_TALoader.Unload();
				
				// 完了.
				if( PopNews.m_Pop && ComTutorial.ChkTutoId( eTutorialId.TUTO_27 ) )
				{
					// アップルは休止する.
					if( HttpAdrData.ChkAccessApple() == false )
					{
						m_StepReq = eStep.CONT_POP_NEWS;
					}
					else
					{
						m_StepReq = eStep.MAIN;
					}
				}
				else
				{
					m_StepReq = eStep.MAIN;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Frame 0 shows the 2D display and hub; later frames wait while the 2D display is switching.
	/// Sub-step 0 opens the news list once the tips are cleared, and sub-step 1 waits for it to
	/// close.
	/// </summary>
	private void ContPopNews()
	{
		CommonStepUpdate( m_CntStep);
		
		// サブ記述.
		if( m_CntStep == 0 )
		{
			m_CntSubStep = 0;
			
			m_MapMain.MapDisp2D.SetDisp( true);
			HubController.Instance.Open(false);
		}
		else if( m_MapMain.MapDisp2D.IsSwitching() )
		{
			return;
		}
			
		switch( m_CntSubStep )
		{
		case 0:
			if( m_Main.ChkTipsClear() )
			{
				// おしらせ表示.
				m_MapMain.MapDisp2D.ReqNewsListDisp(false);
				PopNews.m_Pop = false;
				m_CntSubStep++;
			}
			break;
			
		case 1:
			if( m_MapMain.MapDisp2D.IsDispNewsList == false )
			{
				// Any pending scene other than MAP goes through EXIT, so the next visit starts
				// again at INIT.
				if( m_MapMain.NextVilSceneReq != global::VillageMain.eVilScene.MAP ) {
					// 街系のシーンからの遷移なら再ロードで。
					m_StepReq = eStep.EXIT;
				} else {
					m_StepReq = eStep.MAIN;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Waits for tips, fade-in and the 2D switch. It then shows at most one construction alert,
	/// keeps touch locked while any alert is open, and requests EXIT once none is.
	/// </summary>
	private void Main()
	{
		CommonStepUpdate( m_CntStep);
		
		// サブ記述.
		if( m_CntStep == 0 )
		{
			m_CntSubStep = 0;
			
			m_MapMain.MapDisp2D.SetDisp( true);
			HubController.Instance.Open(false);
		}
		
		if( m_Main.ChkTipsClear() == false )
		{
			return;
		}
		
		if (!Fader.ChkFadeIn()) {
			return;
		}
		
		if (m_MapMain.MapDisp2D.IsSwitching()) {
			return;
		}
		
		if( m_CheckConst && m_ConstCompList.Count > 0 )
		{
			// 完了したものがあるかチェック.
			// いくつ完了したかに関わらず、一回だけ、
			// チュートリアル関係なく、完了通知を出す.
			// とりあえず、順番に並び替えて、上から通知してみる.
			int		infoId = 0;
			// The loop keeps the id of the last BUILD or LEVELUP entry: 251 for BUILD and 253 for
			// LEVELUP; REPOSITION entries leave it unchanged. For example, [BUILD, LEVELUP] gives
			// 253, and a list holding only REPOSITION leaves infoId at 0.
			for( int i = 0; i < m_ConstCompList.Count; i++ )
			{
				if( m_ConstCompList[i].type == 1 )
				{
					// 開拓.
					infoId = 251;
				}
				else if( m_ConstCompList[i].type == 2 )
				{
					// 増築.
					infoId = 253;
				}
			}
			
			ComAlart.SetNormalSSWindowOk( infoId );
			m_CheckConst = false;
		}
		else if (ComAlart.ChkWindowDisp()) {
			m_MapMain.MapDisp2D.ForbidTouch = true;
		}
		else
		{
			m_StepReq = eStep.EXIT;
		}
	}
	
	#region //ステップ共通処理
	/// <summary>
	/// On frame 0 it rebuilds the completion list while m_CheckConst is set. On frame 2 it either
	/// starts the fade-in after a finished fade-out or releases a 2D switch wait; both paths clear
	/// the facility search request first.
	/// </summary>
	private void CommonStepUpdate( int step)
	{
		if( step == 0 )
		{
			if( m_CheckConst )
			{
				// 完了リストを上から見る.
				GenerateConstCompleteList();
			}
		}
		else if (step == 2)
		{
			if (Fader.ChkFadeOut()) {
				m_Main.MapModel.SetSearchFaciIdReq( -1 );	// 当選演出とチュートリアルは併発しない.
				Fader.StartFadeIn();
			}
			else if( m_MapMain.MapDisp2D.IsSwitchWait() )
			{
				// 処理が追いつくのを待ってやっとFI.

				m_Main.MapModel.SetSearchFaciIdReq( -1 );	// 当選演出とチュートリアルは併発しない.
				m_MapMain.MapDisp2D.SwitchWaitFinish();
			}
		}
	}
	#endregion
	
	/// <summary>
	/// An exactly empty link falls through to the banner's configured action; any other link is
	/// opened in the browser directly.
	/// </summary>
	private void OnBanner( int param, string link)
	{
		if( link != string.Empty ) {
			ComUpdate.Instance.SetOpenBrowser( link );
			return;
		}
		
		VillageHomeBannerData.eAction action = m_BannerMgr.Get(param).Action;
		switch( action )
		{
		case VillageHomeBannerData.eAction.WEB_SITE:
			ComUpdate.Instance.SetOpenBrowser( HttpAdrData.GetTeaserSiteCommonUrl() + m_BannerMgr.Get(param).Link);
			break;
		case VillageHomeBannerData.eAction.GACHA:
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.GACHA_VIEW, -1);
			break;
		case VillageHomeBannerData.eAction.QUEST:
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.SOLO, -1);
			break;
		case VillageHomeBannerData.eAction.SHOP:
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.MAP, 0);
			break;
		case VillageHomeBannerData.eAction.CORPS:
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.BTL_RUIN, -1);
			break;
		case VillageHomeBannerData.eAction.QUEST_EV:
			m_Main.SoloMain.SetStartDirectMenu( VillageSoloMain.eGroupType.EVENT);
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.SOLO, -1);
			break;
		case VillageHomeBannerData.eAction.QUEST_CH:
			m_Main.SoloMain.SetStartDirectMenu( VillageSoloMain.eGroupType.SUB);
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.SOLO, -1);
			break;
		case VillageHomeBannerData.eAction.DAILY:
			ComUpdate.Instance.SetOpenBrowser( HttpAdrData.GetTeaserSiteCommonUrl() + m_BannerMgr.Get(param).Link);
			break;
		case VillageHomeBannerData.eAction.EXPEDITION:
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.EXPEDITION_VIEW, -1);
			break;
		case VillageHomeBannerData.eAction.ARENA:
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.ARENATOP_VIEW, -1);
			break;
		case VillageHomeBannerData.eAction.ACHIEVE:
			m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.ACH_MAIN, -1);
			break;
		case VillageHomeBannerData.eAction.TRADE:
			// A negative result from ChkFacPlacementWithLevel shows alert 281 instead of opening
			// the trade view.
			if (ComUser.ChkFacPlacementWithLevel(eBuildType.TRADE,1) < 0)
			{
				ComAlart.SetNormalSWindowOk(281, new object[]{});
			}else{
				m_MapMain.MapDisp2D.SelectScene( global::VillageMain.eVilScene.TRADE_VIEW, -1);
			}
			break;
		}
	}
	
	/// <summary>
	/// type is 1, 2 or 3 for BUILD, LEVELUP or REPOSITION; Main reads only type.
	/// </summary>
	struct ConstCompData
	{
		public int type;	// (1:開拓・2:増築・3:再設置).
		public eBuildKind kind;
	}
	
	/// <summary>
	/// Builds a new list on each call. It skips NONE entries, entries whose RestDayTime is above 0,
	/// and any other status that maps to type 0.
	/// </summary>
	private void GenerateConstCompleteList()
	{
		// 街にある、建設状態のものを見て、完了しているものを溜めておく.
		m_ConstCompList = new List<ConstCompData>();
		for( int i = 0; i < m_MapMain.MapContConst.ConstData.Length; i++ )
		{
			VillageMapConst work = m_MapMain.MapContConst.ConstData[i];
			if( work.Stat == VillageMapConst.eStat.NONE ) continue;
			if( work.RestDayTime > 0 ) continue;
			
			ConstCompData	data = new ConstCompData();
			
			// 種別付けして登録.
			switch( work.Stat )
			{
			case VillageMapConst.eStat.BUILD:		data.type = 1;	break;
			case VillageMapConst.eStat.LEVELUP:		data.type = 2;	break;
			case VillageMapConst.eStat.REPOSITION:	data.type = 3;	break;
			default:
				data.type = 0;
				break;
			}
			
			if( data.type == 0 ) continue;
			data.kind = work.BuildKind;
			
			m_ConstCompList.Add( data );
		}
	}
	
	public void DebugTimeBonusSet( TimeBonus bonus)
	{}
	
	#region name
	public void ContGuiMain()
	{
	}
	#endregion
}
