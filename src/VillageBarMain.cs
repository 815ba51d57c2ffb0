/*
 * Runs the village bar's recruitment screen as a per-frame state machine that VillageMain drives
 * through ContMain, ContGuiMain and, on leaving, ContChangeScene. A step asks for a new step by
 * setting m_StepReq, and the switch happens at the start of the next frame. There m_StepCnt
 * restarts so each step can run its setup once, and m_StepSub tracks progress inside the step. The
 * normal path loads assets and fetches the scout list. The player then picks and inspects a
 * character and confirms the item cost. The scout request is sent, its drama plays, and the owned
 * list and the scout list are both loaded again. A tutorial routine runs before each step and can
 * force the state, lock list entries and gray out buttons. Leaving fades out, releases assets and
 * requests the next village scene.
 */
using System.Collections.Generic;
using UnityEngine;
using nsComDisp2DScreen;

public class VillageBarMain
{
	public const int LIST_MAX = 50;
	public const int MID_CHARA_ASHE = 9;

	private const int STEP_SUB_EXIT = 9999;
	private const int STEP_TUTO_EXIT = 9999;

	public enum eSTEP
	{
		NONE,					/// なし

		INIT,
		EXIT,					/// タウン終了
		IDLE,					/// Idel状態

		SCOUT_NET_LOAD,
		SCOUT_SELECT_MENU,
		SCOUT_CHECK,
		SCOUT_NET_GET,
		SCOUT_DRAMA,
		SCOUT_NET_RESULT,

		MODEL_DISP,
		SHOP,					/// ショップ

		NUM,
	};

	/**
	 * 共通
	 */
	private VillageMain m_VillageMain;

	private VillageBarNetLoad m_NetScoutList;
	private VillageBarNetScout m_NetScout;
	private VillageBarNetDismiss m_NetDismiss;
	private ComNetGetCharaList m_NetCharaList;

	/// <summary>
	/// m_Step is the running step, and giving m_StepReq another value switches steps on the next
	/// ContMain call. StepShop returns to m_StepRet.
	/// </summary>
	private VillageBarMain.eSTEP m_Step = eSTEP.INIT;
	private VillageBarMain.eSTEP m_StepReq = eSTEP.INIT;
	private VillageBarMain.eSTEP m_StepRet = eSTEP.INIT;
	/// <summary>
	/// Counts frames spent in the current step. It is -1 until the first ContMain increment, so 0
	/// marks a step's first frame (IsFirstStep).
	/// </summary>
	private int m_StepCnt = -1;

	private VillageBarDispMenu m_DispMenu;
	private VillageDispWeaponModel m_DispCharaModel;

	private ComReferenceItemUnitLayout2 m_RefItemData;

	/**
	 * チュートリアル
	 */
	private int m_StepSub;
	/// <summary>
	/// Progress through TutoNo150. STEP_TUTO_EXIT is its final case, and -1 means the tutorial has
	/// finished.
	/// </summary>
	private int m_TutoStep;
	/// <summary>
	/// Set to 2 while the tutorial runs, so TutoUpdate keeps calling it after the tutorial flag
	/// changes. It goes back to -1 when the tutorial finishes.
	/// </summary>
	private int m_TutoDefId = -1;

	/// <summary>
	/// Chosen in the lack-of-items dialog and read by StepExit to pick the next scene. Both flags
	/// are cleared each time the selection menu's setup frame runs.
	/// </summary>
	private bool m_ExitToQuestFg;
	private bool m_ExitToDevelopFg;
	/// <summary>
	/// Index into m_NetScoutList.List of the character shown in the detail panel, or -1 when no
	/// character is shown.
	/// </summary>
	private int m_FocusSoldierNo = -1;
	private string m_FocusSoldierName;

	/// <summary>
	/// Lets the bar greeting voice play only once per visit. StepInit sets it, and it is cleared
	/// when the voice plays or while the tutorial runs.
	/// </summary>
	private bool m_WelcomVoiceFg;

	/**
	 * メソッド
	 */
	public VillageBarMain(VillageMain parent)
	{
		m_VillageMain = parent;

		m_NetScoutList = new VillageBarNetLoad();
		m_NetScout = new VillageBarNetScout();
		m_NetDismiss = new VillageBarNetDismiss();

		m_NetCharaList = new ComNetGetCharaList();
	}

	private bool IsStepReq
	{
		get
		{
			return m_Step != m_StepReq;
		}
	}

	private bool IsFirstStep
	{
		get
		{
			return m_StepCnt == 0;
		}
	}

	private Layout2TouchManager TouchMgr
	{
		get
		{
			return m_VillageMain.TouchMgr;
		}
	}

	private int SoldierNum
	{
		get
		{
			return ComUser.OwnerCharaNum;
		}
	}

	private int SoldierMax
	{
		get
		{
			return ComUser.OwnerCharaMax;
		}
	}

	private int ScoutCost
	{
		get
		{
			// Needs m_FocusSoldierNo to be a valid list index. The check and scout steps read it
			// only after a panel was selected.
			return m_NetScoutList.List[m_FocusSoldierNo].m_EmploymentItemCount;
		}
	}

	private int ScoutRest
	{
		get
		{
			// Held count of the item spent on scouting. StepScoutNetGet lowers it by ScoutCost
			// after a successful scout.
			return ComUser.GetItemRestNum(40001);
		}
		set
		{
			ComUser.SetItemRestNum(40001, value);
		}
	}

	/*---------------------------------------------------------------------------------------*/

	public void ContChangeScene()
	{
		// Ends the data reference taken in StepInit so its assets can be released, then drops
		// every held object. The garbage collection request is skipped on Android.
		if(m_RefItemData != null)
		{
			if(m_RefItemData.DataReferenceItem != null)
			{
				DataReferenceCounter.EndReference(m_RefItemData.DataReferenceItem);
			}
			m_RefItemData = null;
		}
		m_RefItemData = null;

		m_DispCharaModel = null;
		m_DispMenu = null;

		m_NetScoutList = null;
		m_NetScout = null;
		m_NetDismiss = null;
		m_NetCharaList = null;

		m_VillageMain = null;

		if(!AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect(GetType().FullName, false);
		}
	}

	public void ContMain()
	{
		// Applies a step change requested on an earlier frame. Restarting the counter at -1 lets
		// the increment below bring it to 0 on the new step's first frame.
		if(IsStepReq)
		{
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);

		// The tutorial runs before the step switch, so any step or sub-step it forces takes effect
		// in this same frame.
		TutoUpdate();

		switch(m_Step)
		{
		case eSTEP.INIT:
			StepInit();
			break;

		case eSTEP.EXIT:
			StepExit();
			break;

		case eSTEP.IDLE:
			StepIdle();
			break;

		case eSTEP.SCOUT_NET_LOAD:
			StepScoutNetLoad();
			break;

		case eSTEP.SCOUT_SELECT_MENU:
			StepScoutSelectMenu();
			break;

		case eSTEP.SCOUT_CHECK:
			StepScoutCheck();
			break;

		case eSTEP.SCOUT_NET_GET:
			StepScoutNetGet();
			break;

		case eSTEP.SCOUT_DRAMA:
			StepScoutDrama();
			break;

		case eSTEP.SCOUT_NET_RESULT:
			StepScoutNetResult();
			break;

		case eSTEP.MODEL_DISP:
			StepModeDisp();
			break;

		case eSTEP.SHOP:
			StepShop();
			break;
		}

		// The menu is updated and drawn after the step logic, so it shows the changes the step
		// made this frame.
		if (m_DispMenu != null)
		{
			m_DispMenu.ContMain();
			m_DispMenu.ContDraw();
		}
	}

	public void ContGuiMain()
	{
		if(m_DispMenu != null)
		{
			m_DispMenu.ContOnGUI();
		}
	}

	/*---------------------------------------------------------------------------------------*/

	private void StepInit()
	{
		if(IsFirstStep)
		{
			m_WelcomVoiceFg = true;
			m_VillageMain.SetModelDisp(false);
			m_VillageMain.MapMain.MapDisp2D.ResetHeaderText();
			m_VillageMain.SoundMain.PlayBgm(VillageSoundMain.eBgmType.BAR);
			m_StepSub = 0;
		}

		if(m_StepSub == 0)
		{
			// Sub-step 0 registers the menu's assets, starts a data reference on them and begins
			// loading their asset bundle. StepExit and ContChangeScene later end this reference.
			m_RefItemData = new ComReferenceItemUnitLayout2(ToString());
			VillageBarDispMenu.SetDataReferenceItem(m_RefItemData);
			m_RefItemData.AddRefItem();

			DataReferenceCounter.StartReference(m_RefItemData.DataReferenceItem);
			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start();
			m_StepSub++;
		}
		else if(m_StepSub == 1)
		{
			// Sub-step 1 polls the load every frame. When loading is done it creates the menu and
			// the model viewer if they are absent, then requests the scout list.
			if(m_RefItemData.DataReferenceItem.LoadAssetBundle_Update())
			{
				if(m_DispMenu == null)
				{
					m_DispMenu = new VillageBarDispMenu(m_VillageMain.TouchMgr, Render2DManager.eLayer.BOTTOM);
					m_DispMenu.InitStart();
				}
				if(m_DispCharaModel == null)
				{
					m_DispCharaModel = new VillageDispWeaponModel();
				}
				m_StepReq = eSTEP.SCOUT_NET_LOAD;
			}
		}
	}

	private void StepExit()
	{
		if(IsFirstStep)
		{
			// On the first frame touch is blocked, and a fade-out starts if Fader reports the
			// screen faded in.
			m_DispMenu.TouchEnable = false;
			if(Fader.ChkFadeIn())
			{
				Fader.StartFadeOut();
			}
		}
		// Teardown waits until the fade-out has finished, or runs at once if no fade is in
		// progress.
		if(Fader.ChkFadeOut() || !Fader.ChkFadeNow())
		{
			if(m_DispCharaModel != null)
			{
				m_DispCharaModel = null;
			}
			if(m_DispMenu != null)
			{
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}
			if(m_RefItemData != null)
			{
				if(m_RefItemData.DataReferenceItem != null)
				{
					DataReferenceCounter.EndReference(m_RefItemData.DataReferenceItem);
					DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
				}
				m_RefItemData = null;
			}

			// Resets the step state so the next visit to the bar starts from INIT with its setup
			// frame, and the tutorial starts from case 0.
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = -1;
			m_StepSub = 0;

			m_TutoStep = 0;

			// The destination follows the lack-of-items dialog: quest if DECIDE was chosen, the
			// development map if CANCEL was chosen, home otherwise.
			if(m_ExitToQuestFg)
			{
				m_VillageMain.SetVilSceneReq(VillageMain.eVilScene.SOLO);
			}
			else if (m_ExitToDevelopFg == true)
			{
				m_VillageMain.SetVilSceneReq(VillageMain.eVilScene.MAP_DEVELOP);
			}
			else
			{
				m_VillageMain.SetVilSceneReq(VillageMain.eVilScene.HOME);
			}
		}
	}

	/// <summary>
	/// Does nothing. The tutorial parks the state machine here while it drives the screen itself.
	/// </summary>
	private void StepIdle()
	{
	}

	private void StepScoutNetLoad()
	{
		if(IsFirstStep)
		{
			// The first frame requests the scout list and later frames poll it. On success the
			// menu is emptied and hidden, and the focus goes back to -1 so SCOUT_SELECT_MENU
			// rebuilds the list from the new data.
			m_NetScoutList.Request();
			m_StepSub = 0;
		}
		else
		{
			if(m_StepSub == 0)
			{
				if(m_NetScoutList.ChkSuccess())
				{
					m_DispMenu.SetSoldierList(null, 0);
					m_DispMenu.SetSoldierData(null);
					m_DispMenu.ResetButtonInfo();
					m_DispMenu.DispEnable = false;
					m_DispMenu.TouchEnable = false;
					m_FocusSoldierNo = -1;
					m_FocusSoldierName = null;
					m_StepReq = eSTEP.SCOUT_SELECT_MENU;
				}
				else if(m_NetScoutList.ChkError())
				{
					// Errors and failures both go to the game's error page.
					switch(m_NetScoutList.ResultCode)
					{
					default:
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetScoutList.ResultCode, m_NetScoutList.ErrorMessage);
						break;
					}
				}
				else if(m_NetScoutList.ChkFailed())
				{
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetScoutList.ResultCode, m_NetScoutList.ErrorMessage);
				}
			}
			else
			{
				SetStepSubAlert();
			}
		}
	}

	// 狩猟部屋選択肢
	private void StepScoutSelectMenu()
	{
		if(IsFirstStep)
		{
			// The list is rebuilt only when nothing is focused. Returning from the model view or
			// from a cancelled check therefore keeps the detail panel for the same character.
			if(m_FocusSoldierNo == -1)
			{
				m_DispMenu.SetSoldierList(m_NetScoutList.List, m_NetScoutList.ListNum);
				m_DispMenu.SetSoldierData(null);
			}
			m_DispMenu.DispEnable = true;
			m_ExitToQuestFg = false;
			m_ExitToDevelopFg = false;
			m_StepSub = 0;
		}
		else
		{
			if(m_StepSub == 0)
			{
				// Sub-step 0 waits until Fader.FadeInNow(true) returns true before it enables
				// touch, and the welcome voice plays at most once.
				if (Fader.FadeInNow(true))
				{
					if (m_WelcomVoiceFg == true)
					{
						m_WelcomVoiceFg = false;
						m_VillageMain.SoundMain.PlaySeVoice(VillageSoundMain.eSeType.VOICE_BAR1);
					}
					m_DispMenu.TouchEnable = true;
					m_StepSub++;
				}
			}
			else if(m_StepSub == 1)
			{
				// Sub-step 1 reacts to the pressed button. PANEL_BODY focuses the tapped entry and
				// DTL_CLOSE clears the focus. DTL_MODEL and DTL_SCOUT leave for the model view and
				// the cost check, and both of those steps come back here.
				switch(m_DispMenu.SelectButtonId)
				{
				case VillageBarDispMenu.eBUTTON.BACK:
					m_StepReq = VillageBarMain.eSTEP.EXIT;
					break;

				case VillageBarDispMenu.eBUTTON.PANEL_BODY:
					m_FocusSoldierNo = m_DispMenu.SelectUnitNo;
					m_DispMenu.SetSoldierData(m_NetScoutList.List[m_FocusSoldierNo]);
					m_DispMenu.ResetButtonInfo();
					m_DispMenu.TouchEnable = true;
					break;

				case VillageBarDispMenu.eBUTTON.DTL_CLOSE:
					m_FocusSoldierNo = -1;
					m_DispMenu.SetSoldierData(null);
					m_DispMenu.TouchEnable = true;
					break;

				case VillageBarDispMenu.eBUTTON.DTL_MODEL:
					m_DispMenu.ResetButtonInfo();
					m_StepReq = eSTEP.MODEL_DISP;
					break;

				case VillageBarDispMenu.eBUTTON.DTL_SCOUT:
					m_DispMenu.ResetButtonInfo();
					m_StepReq = eSTEP.SCOUT_CHECK;
					break;

				// Any other pressed button is cleared and touch is enabled again, so the menu
				// keeps taking input.
				default:
					if(m_DispMenu.SelectButtonId != VillageBarDispMenu.eBUTTON.NONE)
					{
						m_DispMenu.ResetButtonInfo();
						m_DispMenu.TouchEnable = true;
					}
					break;
				}
			}
		}
	}

	private void StepScoutCheck()
	{
		if(IsFirstStep)
		{
			// The character's name is stored for the later dialogs. If the entry costs more than
			// the player holds (for example cost 3 with 2 held), sub-step 0 offers the quest and
			// development exits. Otherwise sub-step 100 asks the player to confirm.
			m_FocusSoldierName = ParamCommon.GetCharaFromDataNo(m_NetScoutList.List[m_FocusSoldierNo].m_CharaMID).GetName();
			if(ScoutCost > ScoutRest)
			{
				ComSound.PlaySe(ComSound.eSeList.WINDOW_LACK);
				ComAlart.SetNormalSMWindowYesNoClose(772);
				ComAlart.SetButtonTexture(ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.QUEST); // クエストへ説得する
				ComAlart.SetButtonTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.DEVELOP); // 開拓へ説得する
				ComAlart.SetButtonBoardTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonBoardTexNo.NORMAL_BLUE);
				m_StepSub = 0;
			}
			else
			{
				ComSound.PlaySe(ComSound.eSeList.WINDOW_CONFIRM);
				ComAlart.SetNormalSSWindowYesNo(769, m_FocusSoldierName, ScoutCost.ToString()); // 狩猟兵を説得しようとしますか？
				if(!ComTutorial.ChkTutoId(2))
				{
					ComAlart.SetButtonGrayOut(ComAlart.eButton.CANCEL, true); // チュートリアル中は押せない
				}
				m_StepSub = 100;
			}
		}
		else
		{
			// In the lack-of-items dialog, DECIDE and CANCEL each set a flag for StepExit and
			// leave the bar. CLOSE returns to the menu and keeps the focus.
			if(m_StepSub == 0)
			{
				ComAlart.eButton a_select = ComAlart.GetInputButton();
				switch(a_select)
				{
				case ComAlart.eButton.DECIDE:
					m_ExitToQuestFg = true;
					m_StepReq = eSTEP.EXIT; // クエストへ説得する
					break;
				case ComAlart.eButton.CANCEL:
					m_ExitToDevelopFg = true;
					m_StepReq = eSTEP.EXIT;  // 開拓へ説得する
					break;
				case ComAlart.eButton.CLOSE:
					m_StepReq = eSTEP.SCOUT_SELECT_MENU; // 勧誘メニュー
					break;
				}
			}
			else if(m_StepSub == 100)
			{
				ComAlart.eButton a_select = ComAlart.GetInputButton();
				switch(a_select)
				{
				case ComAlart.eButton.DECIDE:
					m_StepReq = eSTEP.SCOUT_NET_GET;
					break;
				case ComAlart.eButton.CANCEL:
					m_StepReq = eSTEP.SCOUT_SELECT_MENU; // 勧誘メニュー
					break;
				}
			}
			else
			{
				SetStepSubAlert();
			}
		}
	}

	private void StepScoutNetGet()
	{
		if(IsFirstStep)
		{
			// Sends the focused character's MID and lottery id.
			m_NetScout.Request(m_NetScoutList.List[m_FocusSoldierNo].m_CharaMID, m_NetScoutList.List[m_FocusSoldierNo].m_LotteryId);
			m_StepSub = 0;
		}
		else
		{
			if(m_StepSub == 0)
			{
				if(m_NetScout.ChkSuccess())
				{
					// The cost is deducted from the held count: for example, 5 held and cost 3
					// leaves 2. On the next frame STEP_SUB_EXIT requests the drama step.
					ScoutRest -= ScoutCost;
					m_StepSub = STEP_SUB_EXIT;
				}
				else if(m_NetScout.ChkError())
				{
					switch(m_NetScout.ResultCode)
					{
					case -21005:
						// For these two codes an OK dialog is shown and the sub-step moves to 1,
						// which returns to the recruitment menu once OK is pressed.
						ComAlart.SetNormalSMWindowOk(0, "所持狩猟兵上限オーバー");
						m_StepSub++;
						break;
					case -20103:
						ComAlart.SetNormalSMWindowOk(0, "アイテム不足");
						m_StepSub++;
						break;
					default:
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetScout.ResultCode, m_NetScout.ErrorMessage);
						break;
					}
				}
				else if(m_NetScout.ChkFailed())
				{
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetScout.ResultCode, m_NetScout.ErrorMessage);
				}
			}
			else if(m_StepSub == 1)
			{
				if(ComAlart.GetInputButton() == ComAlart.eButton.OK)
				{
					m_StepReq = eSTEP.SCOUT_SELECT_MENU;
				}
			}
			else if(m_StepSub == STEP_SUB_EXIT)
			{
				m_StepReq = eSTEP.SCOUT_DRAMA;
			}
			else
			{
				SetStepSubAlert();
			}
		}
	}

	private void StepScoutDrama()
	{
		if(IsFirstStep)
		{
			// The drama name pads the MID to three digits, so MID 9 gives "96_01_009". If the
			// drama fails to start, the step skips straight to the result fetch.
			string a_dramaName = "96_01_" + m_NetScoutList.List[m_FocusSoldierNo].m_CharaMID.ToString("D3");
			if (ComDrama.DramaStart(a_dramaName, false, null, Render2DManager.eLayer.CEN_TOP))
			{
				m_StepSub = 0;
			}
			else
			{
				m_StepSub = STEP_SUB_EXIT;
			}
		}
		// There is no else here, so sub-step 0 is also checked on the first frame. When the drama
		// pauses, a dialog naming the character appears: 770 if tutorial 27 is cleared and
		// StoryQuestId is at least 11, otherwise 771. Pressing OK resumes the drama until it ends.
		if (m_StepSub == 0)
		{
			if (ComDrama.IsDramaSleep())
			{
				if(ComTutorial.ChkTutoId(27) && ComUser.StoryQuestId >= 11) // 勧誘 & クエスト10クリア後
				{
					ComAlart.SetNormalSSWindowOk(770, m_FocusSoldierName);
				}
				else
				{
					ComAlart.SetNormalSSWindowOk(771, m_FocusSoldierName);
				}
				m_StepSub++;
			}
		}
		else if(m_StepSub == 1)
		{
			ComAlart.eButton a_select = ComAlart.GetInputButton();
			switch(a_select)
			{
			case ComAlart.eButton.OK:
				ComDrama.DramaWakeup();
				m_StepSub++;
				break;
			}
		}
		else if(m_StepSub == 2)
		{
			if(ComDrama.IsDramaPlayEnd())
			{
				ComDrama.DramaReset();
				m_StepSub = STEP_SUB_EXIT;
			}
		}
		else if(m_StepSub == STEP_SUB_EXIT)
		{
			m_StepReq = eSTEP.SCOUT_NET_RESULT;
		}
		else
		{
			SetStepSubAlert();
		}
	}

	private void StepScoutNetResult()
	{
		if(IsFirstStep)
		{
			// Reloads the owned-character list after a scout, then returns to SCOUT_NET_LOAD,
			// which fetches the scout list again. TutoNo150's case 10 waits for that request.
			m_NetCharaList.Request();
			m_StepSub = 0;
		}
		else
		{
			if(m_StepSub == 0)
			{
				// This polls m_NetCharaList, so the just-requested character list is waited on
				// here.
				if(m_NetCharaList.ChkSuccess())
				{
					m_StepSub = STEP_SUB_EXIT;
				}
				else if(m_NetCharaList.ChkError())
				{
					switch(m_NetCharaList.ResultCode)
					{
					default:
						SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCharaList.ResultCode, m_NetCharaList.ErrorMessage);
						break;
					}
				}
				else if(m_NetCharaList.ChkFailed())
				{
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCharaList.ResultCode, m_NetCharaList.ErrorMessage);
				}
			}
			else if(m_StepSub == STEP_SUB_EXIT)
			{
				m_StepReq = eSTEP.SCOUT_NET_LOAD;
			}
			else
			{
				SetStepSubAlert();
			}
		}
	}

	// モデル確認
	private void StepModeDisp()
	{
		// Starts a fast fade-out. The menu is hidden and the model started only once the screen is
		// fully faded out. A negative MID starts no model.
		if(IsFirstStep)
		{
			ComSound.PlaySe(ComSound.eSeList.WINDOW_ON);
			Fader.StartFadeOutFast();
			m_StepSub = 0;
		}

		if(m_StepSub == 0)
		{
			if(Fader.ChkFadeOut() && !Fader.ChkFadeNow())
			{
				m_DispMenu.DispEnable = false;

				if(m_NetScoutList.List[m_FocusSoldierNo].m_CharaMID >= 0)
				{
					m_DispCharaModel.InitStart(-1, m_NetScoutList.List[m_FocusSoldierNo].m_CharaMID, true);
				}

				m_StepSub++;
			}
			// Returning here skips the model update on the frames before the model has started.
			return;
		}
		else if(m_StepSub == 1)
		{
			// The view closes only after more than 60 frames in this step and once the model
			// reports its display finished. The menu is then shown again and fades back in.
			if(m_StepCnt > 60 && m_DispCharaModel.ChkDispFinish())
			{
				m_DispMenu.DispEnable = true;
				Fader.StartFadeIn();
				m_StepReq = eSTEP.SCOUT_SELECT_MENU;
				return;
			}
		}
		else
		{
			SetStepSubAlert();
		}

		// The model viewer updates on every frame of sub-step 1 until the view closes.
		m_DispCharaModel.ContMain();
	}

	// ショップ
	private void StepShop()
	{
		// Waits for the shared shop to open and hides the menu. Then it waits for the shop to
		// close, shows the menu again and returns to m_StepRet.
		if(IsFirstStep)
		{
			m_StepSub = 0;
		}
		else
		{
			if(m_StepSub == 0)
			{
				if(ComUpdate.Instance.Shop.ChkShopOpen())
				{
					m_DispMenu.DispEnable = false;
					m_StepSub++;
				}
			}
			else if(m_StepSub == 1)
			{
				if(!ComUpdate.Instance.Shop.ChkShopOpen())
				{
					m_DispMenu.DispEnable = true;
					m_StepReq = m_StepRet;
				}
			}
			else
			{
				SetStepSubAlert();
			}
		}
	}

	/// <summary>
	/// Sets any step to sub-step -1 when it meets a sub-step value it does not handle. No step
	/// branch acts on -1, so the step waits there until a new step is requested or the tutorial
	/// sets the sub-step.
	/// </summary>
	private void SetStepSubAlert()
	{
		if(m_StepSub != -1)
		{
			m_StepSub = -1;
		}
	}

	private bool IsScoutAshe()
	{
		// Scans every owned slot for a character whose CharaNo is MID_CHARA_ASHE and whose CharaId
		// is not -1.
		for(int loop = 0; loop < ComUser.OwnerCharaNum; loop++)
		{
			OwnerChara chara = ComUser.GetOwnerChara(loop);
			if(chara != null && chara.CharaId != -1L && chara.CharaNo == MID_CHARA_ASHE)
			{
				return true;
			}
		}
		return false;
	}

	/*---------------------------------------------------------------------------------------*/
	/*---------------------------------------------------------------------------------------*/
	/*---------------------------------------------------------------------------------------*/

	// 演出用ステップ
	private void TutoUpdate()
	{
		// The tutorial runs while ComTutorial.ChkTutoId(2) is false. m_TutoDefId keeps it running
		// after that changes, until TutoNo150 sets it back to -1.
		if(!ComTutorial.ChkTutoId(2))
		{
			m_TutoDefId = 2;
			TutoNo150();
		}
		else if(m_TutoDefId == 2)
		{
			TutoNo150();
		}
	}

	// チュートリアルNo150(アーシェを勧誘する)
	private void TutoNo150()
	{
		switch(m_TutoStep)
		{
		case 0: // チュートリアル開始 & 勧誘メニューへ移動
			m_WelcomVoiceFg = false;
			// Case 0 takes over as soon as the menu step is entered, forcing IDLE in both fields
			// so the menu's own setup never runs. If the player already owns MID_CHARA_ASHE, it
			// only waits in IDLE until the clear is recorded and then reopens the menu. Otherwise
			// it moves on.
			if(m_Step == eSTEP.SCOUT_SELECT_MENU)
			{
				m_StepReq = m_Step = eSTEP.IDLE;
				if(!IsScoutAshe())
				{
					m_TutoStep++;
				}
			}
			else if(m_Step == eSTEP.IDLE)
			{
				if(ComTutorial.ContAccessSetTutoClear(2))
				{
					m_TutoDefId = -1;
					m_TutoStep = -1;
					m_StepReq = eSTEP.SCOUT_SELECT_MENU;
				}
			}
			break;
		case 1: // 薬草取りの依頼を受けて欲しいと言われる
			// Cases 1 to 3 start a drama, wake it once the fade-in is complete and the drama is
			// sleeping, and reset it when it ends.
			ComDrama.DramaStart("01_01_190", false, null, Render2DManager.eLayer.CEN_TOP);
			m_TutoStep++;
			break;
		case 2: // 会話待ち
			if(Fader.ChkFadeIn() == true
			   && Fader.ChkFadeNow() == false
			   && ComDrama.IsDramaSleep() == true)
			{
				ComDrama.DramaWakeup();
				m_TutoStep++;
			}
			break;
		case 3: // 薬草取りの依頼を受けて欲しいと言われる(会話)
			if(ComDrama.IsDramaPlayEnd())
			{
				ComDrama.DramaReset();
				m_TutoStep++;
			}
			break;
		case 4: // 狩猟兵一覧を強制で差し替え(!+アーシェ以外はロック状態にする)
			// Swaps in the tutorial list and locks every entry except MID_CHARA_ASHE, then opens
			// the menu the normal way through m_StepReq.
			m_NetScoutList.SetTutoList();
			for(int loop = 0; loop < m_NetScoutList.ListNum; loop++)
			{
				if(m_NetScoutList.List[loop].m_CharaMID != MID_CHARA_ASHE)
				{
					m_NetScoutList.List[loop].m_CharaLockSt = VillageBarCharaData.CHARA_LOCK;
				}
				else
				{
					m_NetScoutList.List[loop].m_CharaLockSt = VillageBarCharaData.CHARA_UNLOCK;
				}
			}
			m_StepReq = eSTEP.SCOUT_SELECT_MENU;
			m_TutoStep++;
			break;
		case 5: // ボタンを制御(戻る、詳細閉じる、モデルはボタンを押せないように & 勧誘画面へ移動)
			// Case 5 repeats each frame until the fade-in completes, graying out BACK, DTL_CLOSE
			// and DTL_MODEL and blocking touch. StepScoutSelectMenu does not act on the -1
			// sub-step; case 7 later sets it to 1 so the menu reads buttons.
			m_DispMenu.SetButtonDisp(VillageBarDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp(VillageBarDispMenu.eBUTTON.DTL_CLOSE, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp(VillageBarDispMenu.eBUTTON.DTL_MODEL, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.TouchEnable = false;
			if(Fader.ChkFadeIn() == true
			   && Fader.ChkFadeNow() == false)
			{
				ComDrama.DramaStart("01_01_200", false, null, Render2DManager.eLayer.CEN_TOP);
				m_StepSub = -1;
				m_TutoStep++;
			}
			break;
		case 6: // アーシェの詳細を見るように言われる(演出側から命令)
			// Cases 6 and 7 each wait for the drama to pause. Case 6 resumes it, and case 7
			// enables touch and lets the menu read buttons.
			if(ComDrama.IsDramaSleep())
			{
				ComDrama.DramaWakeup();
				m_TutoStep++;
			}
			break;
		case 7: // スロット画面へ移動待ち
			if(ComDrama.IsDramaSleep()) // 会話が表示され終わったら
			{
				m_DispMenu.TouchEnable = true; // タッチを有効にする
				m_StepSub = 1;
				m_TutoStep++;
			}
			break;
		case 8: // 詳細画面へ移動待ち(詳細を表示した瞬間に演出とシナリオを再開する)
			// Waits for index 0 of the list to open in the detail panel, then resumes the drama.
			if(m_FocusSoldierNo == 0)
			{
				ComDrama.DramaWakeup();
				m_TutoStep++;
			}
			break;
		case 9: // 内容物の確認(NPCと会話)
			// Cases 9 and 10 watch m_StepReq. The drama is reset when the scout check is
			// requested. After a successful scout, the scout-list reload it requests is replaced
			// by IDLE.
			if(m_StepReq == eSTEP.SCOUT_CHECK)
			{
				ComDrama.DramaReset();
				m_TutoStep++;
			}
			break;
		case 10: // アーシェを勧誘
			if(m_StepReq == eSTEP.SCOUT_NET_LOAD)
			{
				m_StepReq = m_Step = eSTEP.IDLE;
				m_TutoStep = STEP_TUTO_EXIT;
			}
			break;
		case STEP_TUTO_EXIT: // チュートリアル終了(出発ステップへ移動する)
			// Once the clear is recorded, the tutorial marks itself finished and leaves the bar
			// through EXIT.
			if(ComTutorial.ContAccessSetTutoClear(2))
			{
				m_TutoDefId = -1;
				m_TutoStep = -1;
				m_StepReq = eSTEP.EXIT;
			}
			break;
		}
	}
}
