/*
 * Drives the action menu that opens over a selected village map tile, as a per-frame step machine
 * fed by ContMain. InitStart reads the tile's kind, level and development state. It then picks a
 * row of m_ButtonTbl, filters the buttons and hands them to VillageDisp2DMapMenu. ContMenuMain
 * polls that menu and the map for changes, and runs a static shortcut state machine
 * (s_NetFunds_Step) for collecting inn funds or jumping to development. ContExitWait optionally
 * fades out and then turns the chosen input into a scene request on VillageMain. Step changes
 * requested through StepReq take effect at the start of the next ContMain call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VillageOtherMain
{

	public enum eInputType
	{
		NONE = -1,
		EXIT,           //「戻る」
		STATUS,         //「施設Lv.情報」
		DEVELOP,        //「開発」
		LEVELUP,        //「強化」
		STOP,           //「開発を中止」
		ENTER_BAR,      // 「うたげの酒場へ」
		ENTER_BOMBDRA,	// 「爆弾工房へ」
		TRADEENTER,     //「とりひきじょへ」
		GUEST_BOOK,     //「宿帳を見る」
		REPLACE,        //「場所を交換」
		MOVE,           //「移転」

		TIME_SHORTENING,//「作業時間の短縮」

		TOWN,//「魔物と親密度」

		ENHANCE,        //「アビリティの強化」
		SUMMON,         //「ガチャ画面へ」

		DELETE,

		HOME,           //「拠点へ」
		MAIL,           //「郵便へ」

		COMPLETE,       //「開発完了」,

		NUM
	};

	/// <summary>
	/// Bit flags kept per button in m_ButtonForbid, parallel to m_ButtonList, and passed to the
	/// menu with each button's use flag.
	/// </summary>
	public enum eButtonForbidType
	{
		NONE = 0,
		BUILD_POINT = (1 << 0),
		MONEY = (1 << 1),
		MATERIAL = (1 << 2),
		NUM = 5,
	}

	/// <summary>
	/// Step order of the menu: INIT_START builds the menu, CONT_MENU_MAIN runs it,
	/// CONT_MENU_CLOSE_WAIT plays the close, and EXIT_ALL dispatches the chosen input.
	/// </summary>
	public enum eStep
	{
		INIT_START = 0,

		CONT_MENU_MAIN,
		CONT_MENU_CLOSE_WAIT,

		EXIT_ALL,

		NUM
	};

	private VillageMain m_Main;
	private VillageMapMain m_MapMain;
	private VillageMapData m_MapData;

	private VillageDisp2DMapMenu m_Disp2DMapMenu;

	private VillageMapGroup m_Group;

	private eInputType[] m_ButtonList;
	/// <summary>
	/// Same length and order as m_ButtonList; ChkButtonInput resets every entry to NONE before
	/// passing it on.
	/// </summary>
	private eButtonForbidType[] m_ButtonForbid;


	private eStep m_Step;     //見た目のシーン
	private eStep m_StepReq;  //次にどのシーンに変更するか
	/// <summary>
	/// Target step once the close in CONT_MENU_CLOSE_WAIT has finished; set by ReqExit and
	/// ReqClose.
	/// </summary>
	private eStep m_StepCloseTo = eStep.EXIT_ALL;//閉じた後の遷移.

	private eInputType m_InputType = eInputType.NONE;

	private eBuildKind m_BuildKind;
	private eDevStat m_DevStat = eDevStat.NUM;
	private eBuildType m_BuildType;
	private long m_BuildId = -1;
	private int m_Level;
	private int m_CntStep = -1;

	/// <summary>
	/// Snapshots of the map's next scene request and selected tile, taken in InitStart;
	/// ChkMenuMainFinish compares them with the live map values to spot a change of selection.
	/// </summary>
	private VillageMain.eVilScene m_NextVilSceneReq = VillageMain.eVilScene.MAP;
	private int m_SubInputPosX = -1;
	private int m_SubInputPosY = -1;

	/// <summary>
	/// Consecutive PRESS frames counted by ContInOutUI; cleared on RELEASE.
	/// </summary>
	private int m_CntOutUI;
	/// <summary>
	/// Set on the first EXIT_ALL frame when the chosen input needs a fade-out, so that later frames
	/// wait for it.
	/// </summary>
	private bool m_FadeReq;
	private bool m_LevelUpPoss;
	private bool m_BuildNow;

	private eFacBuild m_FacBuild = eFacBuild.NONE;

	private bool m_OutUI;

	private VillageInnNetFunds m_NetFunds;
	/// <summary>
	/// Amount of inn money at the moment the request is sent; it chooses the sound played when the
	/// request succeeds.
	/// </summary>
	private int m_NetFunds_GetValue;
	private int m_NetFunds_WaitFrame;

	/// <summary>
	/// Shortcut state shared by every instance: -1 is idle, 100 and 200 are armed, 101 to 103
	/// collect inn funds, and 201 opens development. InitStart and the end of each path set it back
	/// to -1.
	/// </summary>
	private static int s_NetFunds_Step = -1;

	/// <summary>
	/// Needs main.MapMain and its MapData to exist already; the menu is given this instance so it
	/// can call back.
	/// </summary>
	public VillageOtherMain(VillageMain main)
	{
		m_Main = main;
		m_MapMain = m_Main.MapMain;
		m_MapData = m_MapMain.MapData;
		m_Disp2DMapMenu = new VillageDisp2DMapMenu(this);
	}

	public VillageMapMain MapMain { get { return m_MapMain; } }

	public VillageDisp2DMapMenu Disp2DMapMenu { get { return m_Disp2DMapMenu; } }

	/// <summary>
	/// Rows 0 to 4 are chosen directly by development state in InitTopMenuWindow, and their first
	/// entry is never read. Rows from 5 on are found by matching their first entry against
	/// (int)m_BuildType. In every row the entries after the first are eInputType values that become
	/// buttons, so row 0 yields an empty button list.
	/// </summary>
	private int[][] m_ButtonTbl = new int[][]{
        new int[]{ 1 },
        new int[]{ 0,   (int)eInputType.STATUS, (int)eInputType.DEVELOP },
        new int[]{ 0,   (int)eInputType.STATUS },
        new int[]{ 0,   (int)eInputType.STATUS, (int)eInputType.LEVELUP,        (int)eInputType.REPLACE,        (int)eInputType.TIME_SHORTENING },
        new int[]{ 0,   (int)eInputType.STATUS, (int)eInputType.TIME_SHORTENING },
        new int[]{ 8,   (int)eInputType.STATUS, (int)eInputType.DEVELOP },
        new int[]{ 7,   (int)eInputType.STATUS, (int)eInputType.LEVELUP,        (int)eInputType.TIME_SHORTENING },
        new int[]{ 33,  (int)eInputType.TOWN,   (int)eInputType.MOVE },
        new int[]{ 13,  (int)eInputType.STATUS, (int)eInputType.ENTER_BAR,      (int)eInputType.REPLACE,        (int)eInputType.TIME_SHORTENING },
        new int[]{ 11,  (int)eInputType.STATUS, (int)eInputType.LEVELUP,        (int)eInputType.GUEST_BOOK,     (int)eInputType.REPLACE,    (int)eInputType.TIME_SHORTENING },
        new int[]{ 22,  (int)eInputType.STATUS, (int)eInputType.LEVELUP,        (int)eInputType.ENTER_BOMBDRA,  (int)eInputType.REPLACE,    (int)eInputType.TIME_SHORTENING },
        new int[]{ 25,  (int)eInputType.STATUS, (int)eInputType.LEVELUP,        (int)eInputType.SUMMON,         (int)eInputType.ENHANCE,    (int)eInputType.REPLACE,    (int)eInputType.TIME_SHORTENING },
        new int[]{ 37,  (int)eInputType.STATUS, (int)eInputType.TRADEENTER,     (int)eInputType.REPLACE,        (int)eInputType.TIME_SHORTENING },
    };

	public eStep Step { get { return m_Step; } set { m_Step = value; } }

	public eStep StepReq { get { return m_StepReq; } set { m_StepReq = value; } }

	//--------------------------------------------
	//ビジー状態取得.
	//--------------------------------------------
	public static bool IsBusy
	{
		// Returns true only while the value is 101 or above and not 200, that is, during the inn
		// collection at 101 to 103 or the develop shortcut at 201. Idle (-1 or 0) and the armed
		// values 100 and 200 return false.
		get
		{
			if (s_NetFunds_Step == 100 || s_NetFunds_Step == 200 || s_NetFunds_Step <= 0)
			{
				return false;
			}
			else if (101 <= s_NetFunds_Step)
			{
				return true;
			}

			return false;
		}
	}

	public void InitDispMapMenu()
	{
		m_Disp2DMapMenu.Initialize();
	}

	//--------------------------------------------------------
	//シーン内の終了処理を行う関数
	//仮想パネルを削除しに行く.
	//--------------------------------------------------------
	public void ContChangeScene()
	{
		// The menu is dropped after closing, so this must be the last call: ContMain and its
		// handlers would otherwise dereference null.
		m_Disp2DMapMenu.ContChangeScene();

		m_Disp2DMapMenu = null;
	}

	//ボタンなどを見て、次のシーン切り替えを検出する判定
	public void ContMain()
	{
		//-----------------------------
		//メインステップにステップが変更されたら最初を実行.
		//-----------------------------
		if (Step != StepReq)
		{
			// Resetting the counter to -1 lets the AddCount below bring it to 0, which is what the
			// handlers' m_CntStep == 0 checks use to find the first frame of a step.
			Step = StepReq;
			m_CntStep = -1;
		}

		Utility.AddCount(ref m_CntStep, 1);

		ComDisp2DJumpSceneRequest.JumpWaitRequest();

		switch (Step)
		{
			case eStep.INIT_START:
				InitStart();
				break;
			case eStep.CONT_MENU_MAIN:
				ContMenuMain();
				break;
			case eStep.CONT_MENU_CLOSE_WAIT:
				ContMenuCloseWait();
				break;
			case eStep.EXIT_ALL:
				ContExitWait();
				break;
		}

		// Tutorial and camera updates run every frame whatever step is active.
		m_MapMain.ContTutoUpdate();

		//カメラ更新
		m_MapMain.MapDisp2D.ContMain(true);
	}






	private void InitStart()
	{
		// Re-read because the map data object may have changed since construction.
		m_MapData = m_MapMain.MapData;

		//選択されたが選択なしのシーン
		if (m_Main.SelGroupNo >= 0)
		{
			// A selected group supplies its own position; level, facility id and state are read at
			// that tile.
			m_Group = m_Main.GetGroup(m_Main.SelGroupNo);
			m_Level = m_Main.GetMapData().GetBuildLevel(m_Group.PosX, m_Group.PosY);

			m_BuildKind = m_Group.BuildKind;
			m_BuildType = VillageDefine.ConvBuildKindToBuildType(m_BuildKind);
			m_BuildId = m_Main.GetMapData().GetFacId(m_Group.PosX, m_Group.PosY);
			m_DevStat = m_MapData.GetDevStat(m_Group.PosX, m_Group.PosY);
		}
		else if (m_Main.VilScene == VillageMain.eVilScene.DEV_BEFORE || m_Main.VilScene == VillageMain.eVilScene.DEV_WEDGE_BEFORE
			|| m_Main.VilScene == VillageMain.eVilScene.DEV_SCALE_BEFORE)
		{
			// Development-before scenes have no group, so the tile comes from the map's selected
			// input position and no facility id exists.
			m_BuildKind = m_MapData.GetBuildKind(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);
			m_BuildType = VillageDefine.ConvBuildKindToBuildType(m_BuildKind);
			m_Level = m_MapData.GetBuildLevel(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);
			m_Group = null;
			m_BuildId = -1;
			m_DevStat = m_MapData.GetDevStat(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);
		}
		else
		{
			// Without a tile the menu falls back to plain ground with POSS_BUILD, which picks
			// table row 0 and so shows no buttons.
			m_Group = null;
			m_Level = -1;
			m_BuildKind = eBuildKind.PLAIN;
			m_BuildType = eBuildType.PLAIN;
			m_BuildId = -1;
			m_DevStat = eDevStat.POSS_BUILD;
		}

		m_NextVilSceneReq = m_MapMain.NextVilSceneReq;
		m_SubInputPosX = m_MapMain.SubInputPosX;
		m_SubInputPosY = m_MapMain.SubInputPosY;

		// The request only takes effect next frame; the menu is built below while Step is still
		// INIT_START.
		StepReq = eStep.CONT_MENU_MAIN;

		m_InputType = eInputType.NONE;

		m_OutUI = false;
		m_CntOutUI = 0;

		InitTopMenuWindow();

		m_Main.SetModelDisp(true);

		// Touch is disabled around the first ChkButtonInput so that the initial poll of the
		// freshly built menu runs before touch is enabled again.
		m_Disp2DMapMenu.SetTouchEnable(false);

		ChkButtonInput();

		m_Disp2DMapMenu.SetTouchEnable(true);

		// Clears any shortcut left over from an earlier menu.
		s_NetFunds_Step = -1;
	}

	private void InitTopMenuWindow()
	{
		// Row 3 is the fallback used when no row from 5 on matches the build type.
		int tblIndex = 3;
		bool b_forbit = false;

		if (m_DevStat == eDevStat.POSS_BUILD)
		{
			tblIndex = 0;
		}
		else if (m_DevStat == eDevStat.POSS_CLEAR_TREE
			|| m_DevStat == eDevStat.POSS_DEVELOP)
		{
			if (m_BuildType == eBuildType.WEDGE)
			{
				tblIndex = 2;
			}
			else
			{
				tblIndex = 1;
			}
		}
		else if (m_DevStat == eDevStat.NOW_BUILD)
		{
			tblIndex = 4;
		}
		else
		{
			// Finished facilities look up their own row. NOW_LEVELUP and REPOSITION then drop
			// LEVELUP and REPLACE. Example: row 22 under NOW_LEVELUP gives STATUS, ENTER_BOMBDRA
			// and TIME_SHORTENING.
			for (int i = 5; i < m_ButtonTbl.Length; i++)
			{
				if (m_ButtonTbl[i][0] == (int)m_BuildType)
				{
					tblIndex = i;
					break;
				}
			}
			if (m_DevStat == eDevStat.NOW_LEVELUP
				|| m_DevStat == eDevStat.REPOSITION)
			{
				b_forbit = true;
			}
			else
			{
				b_forbit = false;
			}
		}

		List<eInputType> list = new List<eInputType>();
		// Starts after the key entry, so a row of length n gives at most n - 1 buttons.
		for (int i = 0; i < m_ButtonTbl[tblIndex].Length - 1; i++)
		{
			eInputType type = (eInputType)m_ButtonTbl[tblIndex][i + 1];
			if (b_forbit)
			{
				if (type == eInputType.LEVELUP)
				{
					continue;
				}
				if (type == eInputType.REPLACE)
				{
					//交換不可.
					continue;
				}
			}

			// NOW_BUILD drops REPLACE; FACILITIES drops STOP and TIME_SHORTENING, so row 4 under
			// FACILITIES keeps only STATUS.
			if (m_DevStat == eDevStat.NOW_BUILD)
			{
				if (type == eInputType.REPLACE)
				{
					continue;
				}
			}
			else if (m_DevStat == eDevStat.FACILITIES)
			{
				if (type == eInputType.STOP)
				{
					continue;
				}
				if (type == eInputType.TIME_SHORTENING)
				{
					continue;
				}
			}

			list.Add(type);
		}

		m_ButtonList = list.ToArray();
		m_ButtonForbid = new eButtonForbidType[list.Count];

		m_Disp2DMapMenu.InitStart(m_ButtonList, m_BuildType, m_BuildKind, m_Level, m_DevStat, m_BuildId);

		// Runs the hold-to-close counter once so a press carried over is counted from the first
		// frame.
		ContInOutUI();
	}

	private void ContExitWait()
	{
		// Runs every EXIT_ALL frame, including those spent waiting on the fade.
		m_Main.MapModel.SetCursorOffOnce();

		ContInputEnable();

		if (m_CntStep == 0)
		{
			// Only these inputs change to a full screen, so only they fade out; the others switch
			// at once.
			if (m_InputType == eInputType.ENTER_BAR || m_InputType == eInputType.TRADEENTER
				|| m_InputType == eInputType.GUEST_BOOK || m_InputType == eInputType.ENHANCE || m_InputType == eInputType.SUMMON)
			{
				Fader.StartFadeOut();
				m_FadeReq = true;
			}
			else
			{
				m_FadeReq = false;
			}
		}


		//---------------------
		//フェード待ち.
		//---------------------
		if (m_FadeReq)
		{
			if (Fader.ChkFadeOut() == false)
			{
				return;
			}
		}

		// Step is reset directly rather than through StepReq, so the next ContMain starts
		// InitStart without waiting a frame.
		Step = eStep.INIT_START;
		StepReq = eStep.INIT_START;

		m_CntStep = -1;
		m_CntOutUI = 0;

		m_Disp2DMapMenu.SetFinish();

		switch (m_InputType)
		{
			case eInputType.EXIT:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
				break;

			// STATUS requests no scene; the menu is only finished.
			case eInputType.STATUS:
				//拠点では「Lv.情報」機能は無し
				break;

			case eInputType.DEVELOP:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.DEVELOP);
				break;

			case eInputType.LEVELUP:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.FAC_LEVELUP);
				break;

			case eInputType.STOP:
				// A selected group means a facility, so its stop scene is used; otherwise the
				// development stop scene is used.
				if (m_Main.SelGroupNo >= 0)
				{
					m_Main.SetVilSceneReq(VillageMain.eVilScene.FAC_STOP);
				}
				else
				{
					m_Main.SetVilSceneReq(VillageMain.eVilScene.DEV_STOP);
				}
				break;

			case eInputType.ENTER_BAR:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.FAC_BAR);
				break;

			case eInputType.TRADEENTER:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.TRADE_VIEW);
				break;

			case eInputType.GUEST_BOOK:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.FAC_INN);
				break;

			case eInputType.ENTER_BOMBDRA:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
				m_MapMain.ReqBombDra();
				break;

			case eInputType.ENHANCE:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.ENHANCE);
				break;

			case eInputType.SUMMON:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.GACHA_VIEW);
				break;

			case eInputType.REPLACE:
				// The move start is stored in static VillageMapInput fields before SetMoveReq is
				// called with the facility id.
				VillageMapInput.MapChipMoveX = m_SubInputPosX;
				VillageMapInput.MapChipMoveY = m_SubInputPosY;
				m_Main.SetMoveReq(m_BuildId);
				break;

			case eInputType.MOVE:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.MOVING);
				break;

			case eInputType.TIME_SHORTENING:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.FAC_TIME_SHORTENING);
				break;

			// TOWN and HOME both return to the map and queue HOME as its initial scene.
			case eInputType.TOWN:
			case eInputType.HOME:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
				m_MapMain.InitVilSceneReq = VillageMain.eVilScene.HOME;
				break;

			case eInputType.MAIL:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
				m_MapMain.InitVilSceneReq = VillageMain.eVilScene.MAIL_VIEW;
				break;

			case eInputType.COMPLETE:
				m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
				m_MapMain.InitVilSceneReq = VillageMain.eVilScene.FAC_COMPLETE;
				break;

			default:
				// Any other input, including NONE, only acts when a jump request is pending; it is
				// consumed here and the map is told to open that scene.
				if (ComDisp2DJumpSceneRequest.IsRequest())
				{
					m_MapMain.InitVilSceneReq = ComDisp2DJumpSceneRequest.GetRequestSceneNo();
					ComDisp2DJumpSceneRequest.Reset();
					m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
				}
				break;
		}
	}

	//----------------------------
	//メニュー処理が終了したか調べるメソッド
	//----------------------------
	private bool ChkMenuMainFinish()
	{
		// 状態ポップアップ画面中はタップしても表示を更新しない
		if (m_InputType == eInputType.STATUS || m_Disp2DMapMenu.IsDispFaciInfo)
		{
			return false;
		}

		// True when the map's scene request changed, when the selected tile moved (each axis only
		// compared while the map's value is non-negative), when the map mode changed, or when
		// construction finished on the selected tile.
		if (m_NextVilSceneReq != m_MapMain.NextVilSceneReq
		|| (m_MapMain.SubInputPosX >= 0 && m_SubInputPosX != m_MapMain.SubInputPosX || m_MapMain.SubInputPosY >= 0 && m_SubInputPosY != m_MapMain.SubInputPosY)
		|| m_MapMain.MapModeChangeFlag
		|| (m_MapMain.MapContCurr.GetConstComplete(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY) != VillageMapConst.eStat.NONE) && m_Disp2DMapMenu.IsDispFaciInfo == false)
		{
			return true;
		}

		return false;
	}

	private void ContMenuMain()
	{
		//フェードが完了したらフェードは終了.
		bool is_cont = true;
		bool is_force_finish = false;

		if (m_CntStep == 0)
		{
			// Forgets any input carried from a previous pass and fades in if the screen is still
			// faded out.
			m_InputType = eInputType.NONE;

			if (Fader.ChkFadeOut())
			{
				Fader.StartFadeIn();
			}
		}

		// A pending jump request goes straight to EXIT_ALL, whose default case consumes it.
		if (ComDisp2DJumpSceneRequest.IsRequest())
		{
			StepReq = eStep.EXIT_ALL;
			m_InputType = eInputType.NONE;
			return;
		}

		if (ChkMenuMainFinish())
		{
			is_force_finish = true;

			m_Disp2DMapMenu.SetTouchEnable(false);

			// A finished construction or a map mode change closes the menu with EXIT, and
			// ChkButtonInput and ContInOutUI are skipped this frame.
			if (m_MapMain.MapContCurr.GetConstComplete(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY) != VillageMapConst.eStat.NONE)
			{
				StepReq = eStep.EXIT_ALL;
				m_InputType = eInputType.EXIT;
				m_Disp2DMapMenu.SetFinish();

				is_cont = false;
			}
			else if (m_MapMain.MapModeChangeFlag)
			{
				StepReq = eStep.EXIT_ALL;
				m_InputType = eInputType.EXIT;
				m_Disp2DMapMenu.SetFinish();

				is_cont = false;
			}
			else if (m_MapMain.NextVilSceneReq == VillageMain.eVilScene.MAIL_VIEW
				|| m_MapMain.NextVilSceneReq == VillageMain.eVilScene.MOVING)
			{
				StepReq = eStep.EXIT_ALL;
				m_Disp2DMapMenu.SetFinish();

				is_cont = false;

				switch (m_MapMain.NextVilSceneReq)
				{
					case VillageMain.eVilScene.MAIL_VIEW:
						m_InputType = eInputType.MAIL;
						break;

					case VillageMain.eVilScene.MOVING:
						m_InputType = eInputType.MOVE;
						break;
				}
			}
			else
			{
				// For a newly selected tile, the default development state of its kind decides the
				// reaction. Tree ground ends the menu. Buildable ground ends it if trees are still
				// on the tile, otherwise it closes and rebuilds for the new tile.
				eBuildKind buildKind = m_MapData.GetBuildKind(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);
				eDevStat stat = (eDevStat)VillageDefine.GetBuildParam(buildKind, VillageDefine.eBuildItem.DEVELOP);

				if (stat == eDevStat.POSS_CLEAR_TREE)
				{				
					m_Disp2DMapMenu.EndReq(eInputType.EXIT);
				}
				else if (stat == eDevStat.POSS_BUILD)
				{
					if (m_MapData.GetDevStat(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY) == eDevStat.POSS_CLEAR_TREE)
					{
						m_Disp2DMapMenu.EndReq(eInputType.EXIT);
					}
					else
					{
						ReqClose(eStep.INIT_START);
					}
				}
				else
				{
					// Facility move requests reset at once with no close animation; any other
					// change closes and then rebuilds through INIT_START.
					switch (m_MapMain.NextVilSceneReq)
					{
						case VillageMain.eVilScene.FAC_MOVE:
						case VillageMain.eVilScene.FAC_PLACE_MOVE:
						case VillageMain.eVilScene.FAC_BUILD_MOVE:
							m_Disp2DMapMenu.SetFinish();
							is_cont = false;
							break;
					}

					if (is_cont == true)
					{
						ReqClose(eStep.INIT_START);
					}
					else
					{
						Step = eStep.INIT_START;
						StepReq = eStep.INIT_START;
						m_CntStep = -1;
					}
				}
			}
		}
		else if (s_NetFunds_Step == -1 && m_Disp2DMapMenu.InputTypeReq == eInputType.NONE)
		{
			// Only when idle and the menu holds no pending input can a TouchCount of 2 or more arm
			// a shortcut.
			switch (m_BuildType)
			{
				case eBuildType.FAC_INN:
					// The inn shortcut needs a positive sum of InnMoneyRest and InnMoneyCommerce.
					if (VillageMapInput.TouchCount >= 2 && ComUser.InnMoneyRest + ComUser.InnMoneyCommerce > 0)
					{
						s_NetFunds_Step = 100;
					}
					break;

				case eBuildType.WOOD:
				case eBuildType.STONE:
				case eBuildType.BONE:
				case eBuildType.SCALE:
					// Resource tiles arm the develop shortcut only when no info popup or shop is
					// shown; otherwise touches are cleared so they do not build up.
					if (m_Disp2DMapMenu.IsDispFaciInfo == false && ComUpdate.Instance.Shop.IsDisp == false && ComUpdate.Instance.Shop.ChkShopOpen() == false)
					{
						if (VillageMapInput.TouchCount >= 2)
						{
							if (m_DevStat == eDevStat.POSS_DEVELOP)
							{
								// In POSS_DEVELOP, the required facility must be placed at a level
								// of at least NEED_LEVEL; each break leaves the shortcut idle.
								// Example: NEED_LEVEL 3 with a placed level of 2 breaks before
								// setting 200.
								int facType = VillageDefine.GetDevLevelParam(m_BuildKind, m_Level, VillageDefine.eDevLevelItem.NEED_FACI);
								do
								{
									if (facType <= 0)
									{
										break;
									}

									int before_lv = ComUser.ChkFacPlacement((eBuildType)facType);

									if (before_lv <= 0)
									{
										break;
									}

									if (before_lv < VillageDefine.GetDevLevelParam(m_BuildKind, m_Level, VillageDefine.eDevLevelItem.NEED_LEVEL))
									{
										break;
									}

									s_NetFunds_Step = 200;
								} while (false);
							}
							else if (m_DevStat == eDevStat.SCALE)
							{
								s_NetFunds_Step = 200;
							}
						}
					}
					else
					{
						VillageMapInput.TouchCount = 0;
					}
					break;
			}
		}
		else if (s_NetFunds_Step == 100 || s_NetFunds_Step == 200)
		{
			VillageMapInput.TouchCount = 0;
			VillageMapInput.TouchFrame = 0;
			m_Disp2DMapMenu.SetTouchEnable(false);
			if (s_NetFunds_Step == 100)
			{
				s_NetFunds_Step = 101;
			}
			else if (s_NetFunds_Step == 200)
			{
				s_NetFunds_Step = 201;
			}
		}
		//通信管理機としての滞在費受取
		else if (s_NetFunds_Step == 101)
		{
			// The amount is read before the request is sent; it only chooses the sound.
			m_NetFunds_GetValue = ComUser.InnMoneyRest + ComUser.InnMoneyCommerce;
			m_NetFunds = new VillageInnNetFunds();
			m_NetFunds.Request();
			MapMain.MapDisp2D.PrepareGetAnime(VillageDisp2DCommonHeader.eGetAnime.MONEY);
			s_NetFunds_Step = 102;
		}
		else if (s_NetFunds_Step == 102)
		{
			if (m_NetFunds != null)
			{
				if (m_NetFunds.ChkSuccess() == true)
				{
					// Example: 800 collected is 500 or more but below 1500, so GET_MONEY2 plays.
					if (m_NetFunds_GetValue >= 1500)
					{
						ComSound.PlaySe(ComSound.eSeList.GET_MONEY3);
					}
					else if (m_NetFunds_GetValue >= 500)
					{
						ComSound.PlaySe(ComSound.eSeList.GET_MONEY2);
					}
					else
					{
						ComSound.PlaySe(ComSound.eSeList.GET_MONEY1);
					}
					m_NetFunds = null;
				}
				else if (m_NetFunds.ChkError() == true)
				{
					// Error and failure both show the error page and drop the request.
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetFunds.ResultCode, m_NetFunds.ErrorMessage, true);
					m_NetFunds = null;
				}
				else if (m_NetFunds.ChkFailed() == true)
				{
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetFunds.ResultCode, m_NetFunds.ErrorMessage, true);
					m_NetFunds = null;
				}
			}
			// Once the request is gone, by success or failure, the money animation plays and the
			// step moves on to 103.
			if (m_NetFunds == null)
			{
				m_NetFunds_WaitFrame = 0;
				MapMain.MapDisp2D.PlayGetAnime(VillageDisp2DCommonHeader.eGetAnime.MONEY);
				s_NetFunds_Step += 1;
			}
		}
		else if (s_NetFunds_Step == 103)
		{
			// Touch stays disabled for 30 frames of the animation before the menu accepts touches
			// again.
			m_NetFunds_WaitFrame += 1;
			if (m_NetFunds_WaitFrame >= 30)
			{
				m_Disp2DMapMenu.SetTouchEnable(true);
				s_NetFunds_Step = -1;
			}
		}
		else if (s_NetFunds_Step == 201)
		{
			// The develop shortcut acts as a press of DEVELOP on the menu.
			m_Disp2DMapMenu.EndReq(eInputType.DEVELOP);
			m_Disp2DMapMenu.SetTouchEnable(true);
			s_NetFunds_Step = -1;
		}
		if (is_cont)
		{
			ChkButtonInput();
		}
		// Map background handling only runs while nothing is chosen or shown and the menu is
		// staying open.
		if (m_InputType == eInputType.NONE
		&& m_Disp2DMapMenu.IsSelect == false
		&& m_Disp2DMapMenu.IsDispFaciInfo == false
		&& m_StepReq == eStep.CONT_MENU_MAIN)
		{
			m_MapMain.ContMenuBackgroundMain();
		}
		if (is_cont)
		{
			ContInOutUI();
		}
		if (is_force_finish == false)
		{
			// Facility move requests reset the menu at once even when no forced finish happened.
			switch (m_MapMain.NextVilSceneReq)
			{
				case VillageMain.eVilScene.FAC_MOVE:
				case VillageMain.eVilScene.FAC_PLACE_MOVE:
				case VillageMain.eVilScene.FAC_BUILD_MOVE:
					{
						m_Disp2DMapMenu.SetFinish();
						Step = eStep.INIT_START;
						StepReq = eStep.INIT_START;
						m_CntStep = -1;
						break;
					}
			}
			// If VillageMain was asked for any scene other than those that use this menu, the menu
			// is finished and reset.
			if (m_Main.VilSceneReq != VillageMain.eVilScene.FAC_OTHER
			&& m_Main.VilSceneReq != VillageMain.eVilScene.DEV_BEFORE
			&& m_Main.VilSceneReq != VillageMain.eVilScene.DEV_WEDGE_BEFORE
			&& m_Main.VilSceneReq != VillageMain.eVilScene.DEV_SCALE_BEFORE
			&& m_Main.VilSceneReq != VillageMain.eVilScene.FAC_BEFORE
			&& m_Main.VilSceneReq != VillageMain.eVilScene.FAC_NOW_BUILD)
			{
				m_Disp2DMapMenu.SetFinish();
				Step = eStep.INIT_START;
				StepReq = eStep.INIT_START;
				m_CntStep = -1;
			}
		}
	}

	private void ContMenuCloseWait()
	{
		// Also runs every close frame, so a pending choice keeps the map locked while the menu
		// closes.
		ContInputEnable();

		if (m_CntStep == 0)
		{
			m_Disp2DMapMenu.Close();
		}
		m_Disp2DMapMenu.ContMain();

		if (m_Disp2DMapMenu.IsClose())
		{
			// Applied only once the menu reports closed, so the close always finishes before the
			// next step.
			m_StepReq = m_StepCloseTo;
		}

		if (m_StepCloseTo == eStep.EXIT_ALL)
		{
			// Leaving entirely hides the map cursor, except when a development-before scene has
			// been requested.
			if (m_Main.VilSceneReq != VillageMain.eVilScene.DEV_BEFORE
				&& m_Main.VilSceneReq != VillageMain.eVilScene.DEV_SCALE_BEFORE)
			{
				m_Main.MapModel.SetCursorOffOnce();
			}
		}
	}

	private void ContInputEnable()
	{
		bool is_enable = true;

		// Both the confirmed input and the one still pending in the menu are checked, so the map
		// is locked as soon as either is a real action.
		eInputType[] typeList = new eInputType[] { m_InputType, m_Disp2DMapMenu.InputTypeReq };

		for (int i = 0; i < 2; i++)
		{
			switch (typeList[i])
			{
				case eInputType.STATUS:
				case eInputType.DEVELOP:
				case eInputType.LEVELUP:
				case eInputType.STOP:
				case eInputType.ENTER_BAR:
				case eInputType.ENTER_BOMBDRA:
				case eInputType.TRADEENTER:
				case eInputType.GUEST_BOOK:
				case eInputType.REPLACE:
				case eInputType.MOVE:
				case eInputType.TIME_SHORTENING:
				case eInputType.TOWN:
				case eInputType.ENHANCE:
				case eInputType.SUMMON:
				case eInputType.HOME:
				case eInputType.MAIL:
				case eInputType.COMPLETE:
					is_enable = false;
					break;

				default:
					if (ComDisp2DJumpSceneRequest.IsRequest())
					{
						is_enable = false;
					}
					break;
			}
			if (is_enable == false)
			{
				break;
			}
		}

		// Input is only ever forbidden here, never enabled again.
		if (is_enable == false)
		{
			m_MapMain.MapDisp2D.ForbidTouch = true;
			m_Main.MapModel.ForbidInput = true;
			m_Main.MapModel.ForbidZoom = true;
		}
	}

	private void ChkButtonInput()
	{
		for (int i = 0; i < m_ButtonList.Length; i++)
		{
			m_ButtonForbid[i] = eButtonForbidType.NONE;

			int cnt, facType;
			bool is_use = true;

			switch (m_ButtonList[i])
			{
				case eInputType.DEVELOP:

					// DEVELOP is shown but unusable on tree ground, or when a required facility is
					// placed below NEED_LEVEL. With no required facility (facType 0) the level is
					// not checked.
					facType = VillageDefine.GetDevLevelEffFaci(m_BuildKind, m_Level);
					if (facType > 0)
					{
						cnt = ComUser.ChkFacPlacement((eBuildType)facType);
					}
					else
					{
						cnt = 0;
					}

					if (m_DevStat == eDevStat.POSS_CLEAR_TREE)
					{
						is_use = false;
					}
					else if (facType > 0 && cnt < VillageDefine.GetDevLevelParam(m_BuildKind, m_Level, VillageDefine.eDevLevelItem.NEED_LEVEL))
					{
						is_use = false;
					}
					break;

				case eInputType.LEVELUP:
				case eInputType.MOVE:
					break;
			}

			m_Disp2DMapMenu.SetButtonUseFg(i, m_ButtonForbid[i], is_use);
		}

		// The menu's result for this frame; any input other than NONE leads to EXIT_ALL, which
		// dispatches it.
		m_InputType = m_Disp2DMapMenu.ContMain();
		ContInputEnable();

		if (m_InputType == eInputType.NONE)
		{
			return;
		}

		StepReq = eStep.EXIT_ALL;
	}

	private void ContInOutUI()
	{
		// Skipped while a close is already requested, so the counter cannot start a second close.
		if (StepReq != eStep.CONT_MENU_CLOSE_WAIT)
		{
			if (m_OutUI == false)
			{
				if (VillageMapInput.TouchState == VillageMapInput.eTouchState.PRESS)
				{
					int frame = 6;
					// m_CntOutUI++ yields the old count, so the check passes when it reads 6,
					// which is the seventh PRESS frame in a row.
					if (Mathf.Min(frame, m_CntOutUI++) == frame)
					{
						m_Disp2DMapMenu.Close();
						m_OutUI = true;
					}
				}
				else if (VillageMapInput.TouchState == VillageMapInput.eTouchState.RELEASE)
				{
					m_CntOutUI = 0;
				}
			}
			else if (m_OutUI && VillageMapInput.TouchState == VillageMapInput.eTouchState.RELEASE)
			{
				ReqExit(eInputType.EXIT, true);

				m_OutUI = false;
				m_Main.MapModel.SetCursorOffOnce();
			}
		}
	}


	//------------------------
	//開いてるかのフラグ.
	//------------------------
	public bool IsOpen()
	{
		// False during the close step, even while the menu is still visible.
		return m_Step == eStep.CONT_MENU_MAIN;
	}

	//戻るボタンが押された時の処理
	public void ReqExit(eInputType type, bool close)
	{
		// Without close, the menu skips the close animation and goes straight to dispatch.
		if (close == false)
		{
			m_StepReq = eStep.EXIT_ALL;
		}
		else
		{
			m_StepReq = eStep.CONT_MENU_CLOSE_WAIT;
			m_StepCloseTo = eStep.EXIT_ALL;
		}

		m_InputType = type;
	}

	private void ReqClose(eStep next)
	{
		// The close runs first, then the step moves to next; INIT_START rebuilds the menu for the
		// current tile.
		m_StepReq = eStep.CONT_MENU_CLOSE_WAIT;
		m_StepCloseTo = next;
	}

	public void ContGuiMain()
	{

	}
}
