/*
 * Drives the village achievement screen as a per-frame state machine. ContMain runs once per
 * frame, promotes the requested step in m_StepReq to the current one and calls the matching Step
 * method, which works through numbered sub-steps in m_StepSub. The steps load the screen's assets
 * and fetch weapon, character, org, item and achievement data through the NetBase objects in
 * m_NetClassList. They then switch tabs, open and close folders, and show or claim rewards through
 * the VillageAchieveDispMain menu and alert windows. Every request goes through Download, paired
 * with ResetDownload between requests. A saved return step lets INIT detour into NET_GET_DATA and
 * resume at a chosen sub-step, and StepExit hands control back to the village home scene.
 */
using System.Collections.Generic;

public class VillageAchieveMain
{
	private enum eStep
	{
		NONE = 0,
		INIT,
		EXIT,
		MAIN,
		FOLDER_CHANGE,
		FOLDER_OPEN,
		FOLDER_CLOSE,
		REWARD_CHECK,
		REWARD_GET,
		NET_GET_DATA,
		HELP_DRAMA,
		DEBUG_ACHIEVE_RESET,
		DEBUG_ACHIEVE_UNLOCK,
		NUM
	}

	public enum eTAB_TYPE
	{
		EVERY,
		DAILY,
		EVENT,
		NUM
	}

	private enum eStepInit
	{
		ASSET_INIT,
		ASSET_LOAD,
		END
	}

	private enum eStepFolderChange
	{
		NET_GET_ACHIEVE_GROUP,
		FOLDER_OUT_ANIME_WAIT,
		FOLDER_IN_ANIME_WAIT
	}

	private enum eStepFolderOpen
	{
		NET_GET_FOLDER_DTL,
		FOLDER_OPEN_ANIME_WAIT
	}

	private enum eStepFolderClose
	{
		FOLDER_ANIME_WAIT
	}

	private enum eStepNetGetData
	{
		NET_GET_WEAPON,
		NET_GET_CHARA,
		NET_GET_ORG,
		NET_GET_ITEM,
		NET_GET_ACHIEVE,
		NUM
	}

	/// <summary>
	/// Each value is the index of its request object in m_NetClassList, and Download indexes the
	/// array by casting this enum, so the constructor's slot order must follow this order (CHARA at
	/// 0 up to ACH_REWARD at 6).
	/// </summary>
	private enum eNET_TYPE
	{
		CHARA,
		WEAPON,
		ITEM,
		ORG,
		ACH_GROUP,
		ACH_FOLDER_DTL,
		ACH_REWARD,
		NUM
	}

	public const int INVISIBLE_REST_DAY = 90;

	public const int DEFAULT_TAB = 8;

	public const string HELP_DRAMA_ID = "01_01_720";

	/// <summary>
	/// The step that runs this frame; a new value is requested through m_StepReq and takes effect
	/// at the start of the next ContMain call.
	/// </summary>
	private VillageAchieveMain.eStep m_Step = VillageAchieveMain.eStep.INIT;

	private VillageAchieveMain.eStep m_StepReq = VillageAchieveMain.eStep.INIT;

	/// <summary>
	/// Frames spent in the current step, 0 on the first frame; -1 is the reset value, so the
	/// increment in ContMain yields 0, which IsFirstStep tests.
	/// </summary>
	private int m_StepCnt = -1;

	/// <summary>
	/// Sub-step within the current step; SetStepSubAlert sets -1 for an unrecognized value, and no
	/// sub-step branch matches -1.
	/// </summary>
	private int m_StepSub;

	/// <summary>
	/// Step, frame count and sub-step saved for SetStepReturn; NONE means no return is pending.
	/// </summary>
	private VillageAchieveMain.eStep m_StepRet = VillageAchieveMain.eStep.NONE;

	private int m_StepRetCnt = -1;

	private int m_StepRetSub;

	private VillageMain m_VillageMain;

	private ComReferenceItemUnitLayout2 m_RefItemData;

	private VillageAchieveDispMain m_DispMenu;

	private NetBase[] m_NetClassList;

	private VillageAchieveGroupData m_AchieveGroupData;

	private VillageAchieveFolderData m_AchieveFolderData;

	/// <summary>
	/// When true, the next Download call sends its request; after that, later calls poll the result
	/// until ResetDownload sets this again.
	/// </summary>
	private bool m_DownloadFirstFg = true;

	/// <summary>
	/// Set only when a request ends with one of the error codes Download leaves to the caller; null
	/// otherwise.
	/// </summary>
	private NetBase m_DownloadResult;

	/// <summary>
	/// Id of the folder to open, or -1 for none.
	/// </summary>
	private int m_SelectFolderId = -1;

	/// <summary>
	/// True while a folder is open, so a second folder press closes it instead of opening another.
	/// </summary>
	private bool m_FolderOpenFg;

	/// <summary>
	/// Result code and message copied from a handled reward error before ResetDownload clears
	/// m_DownloadResult.
	/// </summary>
	private int m_NetErrorResult = -1;

	private string m_NetErrorMessage = string.Empty;

	private VillageAchieveDispMain.eBUTTON m_ActiveTabId;

	private bool IsStepReq
	{
		get
		{
			return this.m_Step != this.m_StepReq;
		}
	}

	private bool IsFirstStep
	{
		get
		{
			return this.m_StepCnt == 0;
		}
	}

	private Layout2TouchManager TouchMgr
	{
		get
		{
			return this.m_VillageMain.TouchMgr;
		}
	}

	/// <summary>
	/// These three accessors cast fixed slots 4, 5 and 6, which hold the group list, folder detail
	/// and reward request objects created in the constructor.
	/// </summary>
	private VillageAchieveNetGetGroupList NetGetGroupList
	{
		get
		{
			return (VillageAchieveNetGetGroupList)this.m_NetClassList[4];
		}
	}

	private VillageAchieveNetGetFolderDtlList NetGetPanelList
	{
		get
		{
			return (VillageAchieveNetGetFolderDtlList)this.m_NetClassList[5];
		}
	}

	private VillageAchieveNetGetReward NetGetReward
	{
		get
		{
			return (VillageAchieveNetGetReward)this.m_NetClassList[6];
		}
	}

	public VillageAchieveMain(VillageMain parent)
	{
		this.m_VillageMain = parent;
		// One request object per eNET_TYPE value; each is reused for every request of its type.
		this.m_NetClassList = new NetBase[7];
		this.m_NetClassList[0] = new ComNetGetCharaList();
		this.m_NetClassList[1] = new ComNetGetWeaponList();
		this.m_NetClassList[2] = new ComNetGetItemList();
		this.m_NetClassList[3] = new ComNetOrgExpLoad();
		this.m_NetClassList[4] = new VillageAchieveNetGetGroupList();
		this.m_NetClassList[5] = new VillageAchieveNetGetFolderDtlList();
		this.m_NetClassList[6] = new VillageAchieveNetGetReward();
	}

	/// <summary>
	/// Releases the asset references and drops the held objects when the scene changes; a garbage
	/// collection is forced on platforms other than Android.
	/// </summary>
	public void ContChangeScene()
	{
		if (this.m_RefItemData != null)
		{
			this.m_RefItemData.EndReference();
			this.m_RefItemData.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
			this.m_RefItemData = null;
		}
		this.m_DownloadResult = null;
		this.m_NetClassList = null;
		this.m_DispMenu = null;
		this.m_VillageMain = null;
		if (!AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect(base.GetType().FullName, false);
		}
	}

	public void ContMain()
	{
		// The error page check comes first, so once an error page is requested, for example by
		// Download, each frame goes to StepExit instead of the current step.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			this.StepExit();
			return;
		}
		// Promoting the request before the switch means a step set during one frame starts on the
		// next; m_StepCnt becomes 0 after the increment below, so the new step sees IsFirstStep.
		if (this.m_Step != this.m_StepReq)
		{
			this.m_Step = this.m_StepReq;
			this.m_StepCnt = -1;
		}
		Utility.AddCount(ref this.m_StepCnt, 1);
		switch (this.m_Step)
		{
		case VillageAchieveMain.eStep.INIT:
			this.StepInit();
			break;
		case VillageAchieveMain.eStep.EXIT:
			this.StepExit();
			break;
		case VillageAchieveMain.eStep.MAIN:
			this.StepMain();
			break;
		case VillageAchieveMain.eStep.FOLDER_CHANGE:
			this.StepFolderChange();
			break;
		case VillageAchieveMain.eStep.FOLDER_OPEN:
			this.StepFolderOpen();
			break;
		case VillageAchieveMain.eStep.FOLDER_CLOSE:
			this.StepFolderClose();
			break;
		case VillageAchieveMain.eStep.REWARD_CHECK:
			this.StepRewardCheck();
			break;
		case VillageAchieveMain.eStep.REWARD_GET:
			this.StepRewardGet();
			break;
		case VillageAchieveMain.eStep.NET_GET_DATA:
			this.StepNetGetData();
			break;
		case VillageAchieveMain.eStep.HELP_DRAMA:
			this.StepHelpDrama();
			break;
		}
		// The menu runs after the step logic each frame, so it sees the changes the step made this
		// frame.
		if (this.m_DispMenu != null)
		{
			this.m_DispMenu.ContMain();
			this.m_DispMenu.ContDraw();
		}
	}

	public void ContGuiMain()
	{
		if (this.m_DispMenu != null)
		{
			this.m_DispMenu.ContOnGUI();
		}
	}

	/// <summary>
	/// Loads the asset bundle, builds the menu, detours into NET_GET_DATA and, after the fade-in,
	/// opens the default tab. On the first frame the IsFirstStep block and sub-step 0 both run in
	/// the same call.
	/// </summary>
	private void StepInit()
	{
		if (this.IsFirstStep)
		{
			this.m_VillageMain.SetModelDisp(false);
			this.ResetDownload();
			this.m_StepSub = 0;
		}
		if (this.m_StepSub == 0)
		{
			this.m_RefItemData = new ComReferenceItemUnitLayout2(base.ToString());
			VillageAchieveDispMain.SetDataReferenceItem(this.m_RefItemData);
			this.m_RefItemData.AddRefItem();
			this.m_RefItemData.StartReference();
			this.m_RefItemData.LoadAssetBundle_Start();
			this.m_StepSub = 1;
		}
		else if (this.m_StepSub == 1)
		{
			if (this.m_RefItemData.LoadAssetBundle_Update())
			{
				// The menu is created only once, even if this sub-step runs again.
				if (this.m_DispMenu == null)
				{
					this.m_DispMenu = new VillageAchieveDispMain(this.m_VillageMain.TouchMgr, Render2DManager.eLayer.BOTTOM);
					this.m_DispMenu.InitStart();
				}
				// Runs NET_GET_DATA and comes back here at sub-step 2. SetStepReturn restores this
				// step with its saved frame count, so IsFirstStep stays false and the setup above
				// does not run again.
				this.SetStepReturnReq(VillageAchieveMain.eStep.NET_GET_DATA, 2);
			}
		}
		else if (this.m_StepSub == 2)
		{
			if (Fader.FadeInNow(true))
			{
				// TAB2 maps to the DAILY group in StepFolderChange, so the screen opens on that
				// tab.
				this.m_ActiveTabId = VillageAchieveDispMain.eBUTTON.TAB2;
				this.m_StepReq = VillageAchieveMain.eStep.FOLDER_CHANGE;
			}
		}
		else
		{
			// Any other sub-step value is set to -1, which no branch here handles.
			this.SetStepSubAlert();
		}
	}

	/// <summary>
	/// Waits each frame until FadeOutNow reports true. It then finishes the menu, releases assets
	/// and resets all step state to INIT, so the next visit starts from a fresh first frame, and
	/// asks for the HOME village scene.
	/// </summary>
	private void StepExit()
	{
		if (Fader.FadeOutNow(true))
		{
			if (this.m_DispMenu != null)
			{
				this.m_DispMenu.SetFinish();
				this.m_DispMenu = null;
			}
			if (this.m_RefItemData != null)
			{
				this.m_RefItemData.EndReference();
				this.m_RefItemData.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
				this.m_RefItemData = null;
			}
			this.m_Step = VillageAchieveMain.eStep.INIT;
			this.m_StepReq = VillageAchieveMain.eStep.INIT;
			this.m_StepCnt = -1;
			this.m_StepSub = 0;
			this.m_StepRet = VillageAchieveMain.eStep.NONE;
			this.m_StepRetCnt = -1;
			this.m_StepRetSub = 0;
			this.m_VillageMain.SetVilSceneReq(VillageMain.eVilScene.HOME);
		}
	}

	/// <summary>
	/// Idle step: reads the menu's selected button each frame and requests the step it maps to.
	/// </summary>
	private void StepMain()
	{
		if (this.IsFirstStep)
		{
			this.m_DispMenu.ResetButtonInfo();
			this.m_DispMenu.DispEnable = true;
			// Until tutorial 26 is cleared, the help drama plays first with touch still off. The
			// drama clears the tutorial, so when MAIN is entered again this branch enables touch.
			if (!ComTutorial.ChkTutoId(26))
			{
				this.m_StepReq = VillageAchieveMain.eStep.HELP_DRAMA;
				return;
			}
			this.m_DispMenu.TouchEnable = true;
		}
		switch (this.m_DispMenu.SelectButtonId)
		{
		case VillageAchieveDispMain.eBUTTON.BACK:
			this.m_StepReq = VillageAchieveMain.eStep.EXIT;
			break;
		case VillageAchieveDispMain.eBUTTON.HELP:
			this.m_StepReq = VillageAchieveMain.eStep.HELP_DRAMA;
			break;
		case VillageAchieveDispMain.eBUTTON.TAB1:
		case VillageAchieveDispMain.eBUTTON.TAB2:
		case VillageAchieveDispMain.eBUTTON.TAB3:
			// A tab press clears the folder choice, so StepFolderChange opens a folder only when
			// the new tab holds exactly one.
			this.m_ActiveTabId = this.m_DispMenu.SelectButtonId;
			this.m_SelectFolderId = -1;
			this.m_StepReq = VillageAchieveMain.eStep.FOLDER_CHANGE;
			break;
		case VillageAchieveDispMain.eBUTTON.UNIT_FOLDER:
			// SelectUnitNo indexes the current group's folder list, which StepFolderChange filled
			// for this tab.
			this.m_SelectFolderId = this.m_AchieveGroupData.m_FolderList[this.m_DispMenu.SelectUnitNo].m_Id;
			this.m_StepReq = VillageAchieveMain.eStep.FOLDER_OPEN;
			break;
		case VillageAchieveDispMain.eBUTTON.UNIT_FOLDER_CLOSE:
			this.m_StepReq = VillageAchieveMain.eStep.FOLDER_CLOSE;
			break;
		case VillageAchieveDispMain.eBUTTON.UNIT_PANEL_CHECK:
			this.m_StepReq = VillageAchieveMain.eStep.REWARD_CHECK;
			break;
		case VillageAchieveDispMain.eBUTTON.UNIT_PANEL_GET:
			this.m_StepReq = VillageAchieveMain.eStep.REWARD_GET;
			break;
		default:
			// Any other pressed button clears the selection and re-enables touch, and the step
			// stays in MAIN.
			if (this.m_DispMenu.SelectButtonId != VillageAchieveDispMain.eBUTTON.NONE)
			{
				this.m_DispMenu.ResetButtonInfo();
				this.m_DispMenu.TouchEnable = true;
			}
			break;
		}
	}

	/// <summary>
	/// Reloads the achievement groups, plays the folder list out and back in, then opens a folder
	/// or returns to MAIN.
	/// </summary>
	private void StepFolderChange()
	{
		if (this.IsFirstStep)
		{
			// The old group data and the reward object's group list are dropped so the reload
			// starts from empty.
			this.m_AchieveGroupData = null;
			this.NetGetReward.GroupList = null;
			this.NetGetReward.GroupListNum = 0;
			this.ResetDownload();
			this.m_DispMenu.SetFolderListOutAnim();
			this.m_StepSub = 0;
		}
		if (this.m_StepSub == 0)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.ACH_GROUP, new object[0]))
			{
				this.ResetDownload();
				// TAB1, TAB2 and TAB3 pick EVERY, DAILY and EVENT; any other value falls back to
				// EVERY.
				switch (this.m_ActiveTabId)
				{
				case VillageAchieveDispMain.eBUTTON.TAB1:
					this.m_AchieveGroupData = this.NetGetGroupList.GetAchiveGroupList(VillageAchieveGroupData.eTYPE.EVERY);
					break;
				case VillageAchieveDispMain.eBUTTON.TAB2:
					this.m_AchieveGroupData = this.NetGetGroupList.GetAchiveGroupList(VillageAchieveGroupData.eTYPE.DAILY);
					break;
				case VillageAchieveDispMain.eBUTTON.TAB3:
					this.m_AchieveGroupData = this.NetGetGroupList.GetAchiveGroupList(VillageAchieveGroupData.eTYPE.EVENT);
					break;
				default:
					this.m_AchieveGroupData = this.NetGetGroupList.GetAchiveGroupList(VillageAchieveGroupData.eTYPE.EVERY);
					break;
				}
				this.m_StepSub = 1;
			}
		}
		else if (this.m_StepSub == 1)
		{
			// The new list is shown only after the out animation ends. With no group data the
			// guide is shown and no folder is selected; with exactly one folder, that folder is
			// chosen automatically.
			if (this.m_DispMenu.IsFolderListAnimEnd())
			{
				this.SetActiveTab(this.m_ActiveTabId);
				if (this.m_AchieveGroupData != null)
				{
					this.m_DispMenu.SetGuideDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					this.m_DispMenu.SetFolderListInAnim(this.m_AchieveGroupData.m_FolderList);
					if (this.m_AchieveGroupData.GetFolderNum() == 1)
					{
						this.m_SelectFolderId = this.m_AchieveGroupData.m_FolderList[0].m_Id;
					}
				}
				else
				{
					this.m_DispMenu.SetGuideDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					this.m_SelectFolderId = -1;
				}
				this.m_StepSub = 2;
			}
		}
		else if (this.m_StepSub == 2 && this.m_DispMenu.IsFolderListAnimEnd())
		{
			// Clearing m_FolderOpenFg makes FOLDER_OPEN open the folder rather than treat it as
			// already open and close it. m_SelectFolderId keeps its earlier value unless a tab
			// press or the no-data case reset it.
			this.m_FolderOpenFg = false;
			if (this.m_SelectFolderId > -1)
			{
				this.m_StepReq = VillageAchieveMain.eStep.FOLDER_OPEN;
			}
			else
			{
				this.m_StepReq = VillageAchieveMain.eStep.MAIN;
			}
		}
	}

	/// <summary>
	/// Opens the selected folder and then shows its panels from the folder detail request.
	/// </summary>
	private void StepFolderOpen()
	{
		if (this.IsFirstStep)
		{
			this.ResetDownload();
			// A folder is already open, so this press is handled as a close.
			if (this.m_FolderOpenFg)
			{
				this.m_StepReq = VillageAchieveMain.eStep.FOLDER_CLOSE;
				return;
			}
			if (this.m_SelectFolderId > -1)
			{
				this.m_AchieveFolderData = this.m_AchieveGroupData.GetFindFolderData(this.m_SelectFolderId);
			}
			// A folder id that is not in the current group data returns to MAIN with no selection.
			if (this.m_AchieveFolderData == null)
			{
				this.m_SelectFolderId = -1;
				this.m_StepReq = VillageAchieveMain.eStep.MAIN;
				return;
			}
			this.m_DispMenu.SetFolderOpenAnim(this.m_AchieveFolderData.m_ListNo);
			this.m_StepSub = 0;
		}
		if (this.m_StepSub == 0)
		{
			int folderId = this.m_AchieveFolderData.m_Id;
			if (this.Download(VillageAchieveMain.eNET_TYPE.ACH_FOLDER_DTL, new object[]
			{
				folderId
			}))
			{
				this.ResetDownload();
				// The step moves on only in a frame where the detail download has finished and the
				// folder-open animation has ended.
				if (this.m_DispMenu.IsFolderOpenAnimEnd())
				{
					this.m_DispMenu.SetPanelOpenAnim(this.NetGetPanelList.List);
					this.m_StepSub = 1;
				}
			}
		}
		else if (this.m_StepSub == 1 && this.m_DispMenu.IsPanelOpenAnimEnd())
		{
			this.m_FolderOpenFg = true;
			this.m_StepReq = VillageAchieveMain.eStep.MAIN;
		}
	}

	private void StepFolderClose()
	{
		if (this.IsFirstStep)
		{
			// If IsChangeAchiveCheck reports a change against the reward object's group list, the
			// whole folder list is reloaded through FOLDER_CHANGE instead of just closing the
			// folder.
			if (this.NetGetGroupList.IsChangeAchiveCheck(this.NetGetReward.GroupList))
			{
				this.m_StepReq = VillageAchieveMain.eStep.FOLDER_CHANGE;
				return;
			}
			this.m_DispMenu.SetFolderCloseAnim();
			this.m_StepSub = 0;
			return;
		}
		else if (this.m_StepSub == 0 && this.m_DispMenu.IsFolderCloseAnimEnd())
		{
			this.m_FolderOpenFg = false;
			this.m_StepReq = VillageAchieveMain.eStep.MAIN;
			return;
		}
	}

	/// <summary>
	/// Shows the selected panel's rewards without claiming them. A count of 0 or 1 gets a single
	/// reward window that reads reward index 0; any larger count gets a list window.
	/// </summary>
	private void StepRewardCheck()
	{
		if (this.IsFirstStep)
		{
			if (this.NetGetPanelList.GetAchieveRewardCount(this.m_DispMenu.SelectUnitNo) <= 1)
			{
				string text = ComMessage.GetText(ComMessage.eMesData.COMMON, 1646, new object[0]);
				string card_Desc = ComMessage.GetText(ComMessage.eMesData.COMMON, 1647, new object[0]);
				ComRewardData rewardData = this.NetGetPanelList.GetAchieveRewardData(this.m_DispMenu.SelectUnitNo, 0);
				ComAlartWindow.SetRewardWindowOk(rewardData, true, 0, new object[]
				{
					card_Desc
				});
				ComAlartWindow.SetHeaderText(-1, new object[]
				{
					text
				});
			}
			else
			{
				string text2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 1646, new object[0]);
				string mes_normal = ComMessage.GetText(ComMessage.eMesData.COMMON, 1647, new object[0]);
				ComRewardData[] listData = this.NetGetPanelList.GetAchieveRewardList(this.m_DispMenu.SelectUnitNo);
				ComAlartWindow.SetRewardListWindowOk(listData, true);
				ComAlartWindow.SetHeaderText(-1, new object[]
				{
					text2
				});
				ComAlartWindow.SetText(ComAlartWindow.eText.MAIN_TEXT, -1, new object[]
				{
					mes_normal
				});
			}
			this.m_StepSub = 0;
		}
		else if (this.m_StepSub == 0)
		{
			// The menu is hidden while the alert reports ModelDispFg and shown otherwise. Once the
			// window closes, only OK returns to MAIN.
			if (ComAlartWindow.ModelDispFg)
			{
				this.m_DispMenu.DispEnable = false;
			}
			else
			{
				this.m_DispMenu.DispEnable = true;
			}
			if (!ComAlartWindow.ChkWindowDisp())
			{
				ComAlartWindow.eButton inputButton = ComAlartWindow.GetInputButton();
				if (inputButton == ComAlartWindow.eButton.OK)
				{
					this.m_StepReq = VillageAchieveMain.eStep.MAIN;
				}
			}
		}
		else
		{
			this.SetStepSubAlert();
		}
	}

	/// <summary>
	/// Claims the selected panel's reward. Sub-step 0 waits on the confirm window and 1 sends the
	/// claim. Sub-steps 2 to 5 reload weapon, character, org and item data, 6 and 7 show a notice
	/// and wait for OK, and 8 reloads the folder list. A handled claim error goes through 100 and
	/// 101, then to 8.
	/// </summary>
	private void StepRewardGet()
	{
		if (this.IsFirstStep)
		{
			this.ResetDownload();
			if (this.NetGetPanelList.GetAchieveRewardCount(this.m_DispMenu.SelectUnitNo) <= 1)
			{
				string text = ComMessage.GetText(ComMessage.eMesData.COMMON, 1648, new object[0]);
				string text2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 1649, new object[0]);
				ComRewardData rewardData = this.NetGetPanelList.GetAchieveRewardData(this.m_DispMenu.SelectUnitNo, 0);
				// When the get limit is over, the window offers only OK with message 1650, and
				// that answer returns to MAIN without a claim.
				if (this.NetGetPanelList.IsAchieveRewardGetLimitOver(this.m_DispMenu.SelectUnitNo))
				{
					text2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 1650, new object[0]);
					ComAlartWindow.SetRewardWindowOk(rewardData, true, 0, new object[]
					{
						text2
					});
				}
				else
				{
					ComAlartWindow.SetRewardWindowYesNo(rewardData, true, 0, new object[]
					{
						text2
					});
				}
				ComAlartWindow.SetOpenWindowSe(34);
				ComAlartWindow.SetHeaderText(-1, new object[]
				{
					text
				});
			}
			else
			{
				string text3 = ComMessage.GetText(ComMessage.eMesData.COMMON, 1648, new object[0]);
				string mes_normal = ComMessage.GetText(ComMessage.eMesData.COMMON, 1649, new object[0]);
				ComRewardData[] listData = this.NetGetPanelList.GetAchieveRewardList(this.m_DispMenu.SelectUnitNo);
				if (this.NetGetPanelList.IsAchieveRewardGetLimitOver(this.m_DispMenu.SelectUnitNo))
				{
					mes_normal = ComMessage.GetText(ComMessage.eMesData.COMMON, 1650, new object[0]);
					ComAlartWindow.SetRewardListWindowOk(listData, true);
				}
				else
				{
					ComAlartWindow.SetRewardListWindowYesNo(listData, true);
				}
				ComAlartWindow.SetOpenWindowSe(34);
				ComAlartWindow.SetHeaderText(-1, new object[]
				{
					text3
				});
				ComAlartWindow.SetText(ComAlartWindow.eText.MAIN_TEXT, -1, new object[]
				{
					mes_normal
				});
			}
			this.m_StepSub = 0;
		}
		else if (this.m_StepSub == 0)
		{
			if (ComAlartWindow.ModelDispFg)
			{
				this.m_DispMenu.DispEnable = false;
			}
			else
			{
				this.m_DispMenu.DispEnable = true;
			}
			if (!ComAlartWindow.ChkWindowDisp())
			{
				ComAlartWindow.eButton inputButton = ComAlartWindow.GetInputButton();
				switch (inputButton)
				{
				case ComAlartWindow.eButton.OK:
					this.m_StepReq = VillageAchieveMain.eStep.MAIN;
					break;
				case ComAlartWindow.eButton.DECIDE:
					// DECIDE is the confirm answer of the yes/no window; it moves to sub-step 1 to
					// send the claim.
					this.m_StepSub++;
					break;
				case ComAlartWindow.eButton.CANCEL:
					this.m_StepReq = VillageAchieveMain.eStep.MAIN;
					break;
				}
			}
		}
		else if (this.m_StepSub == 1)
		{
			// Download forwards only this first argument, the user achievement id of the selected
			// panel.
			if (this.Download(VillageAchieveMain.eNET_TYPE.ACH_REWARD, new object[]
			{
				this.NetGetPanelList.GetAchieveUserAchieveId(this.m_DispMenu.SelectUnitNo)
			}))
			{
				if (!this.IsDownloadError())
				{
					this.m_StepSub++;
				}
				else
				{
					// The code and message are copied before ResetDownload below clears
					// m_DownloadResult.
					this.m_NetErrorResult = this.m_DownloadResult.ResultCode;
					this.m_NetErrorMessage = this.m_DownloadResult.ErrorMessage;
					this.m_StepSub = 100;
				}
				this.ResetDownload();
			}
		}
		else if (this.m_StepSub == 2)
		{
			// After a successful claim, weapon, character, org and item data are refreshed in that
			// order, one request at a time.
			if (this.Download(VillageAchieveMain.eNET_TYPE.WEAPON, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 3)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.CHARA, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 4)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.ORG, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 5)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.ITEM, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 6)
		{
			string mes_normal = ComMessage.GetText(ComMessage.eMesData.COMMON, 1652, new object[0]);
			ComAlart.SetNormalSSWindowOk(-1, new object[]
			{
				mes_normal
			});
			ComAlart.SetOpenWindowSe(35);
			this.m_StepSub++;
		}
		else if (this.m_StepSub == 7)
		{
			if (ComAlart.GetInputButton() == ComAlart.eButton.OK)
			{
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 8)
		{
			// m_SelectFolderId is kept, so FOLDER_CHANGE reopens the same folder when it is still
			// listed.
			this.m_StepReq = VillageAchieveMain.eStep.FOLDER_CHANGE;
		}
		else if (this.m_StepSub == 100)
		{
			string comment = string.Empty;
			switch (this.m_NetErrorResult)
			{
			// Result -21900 gets a fixed message; other handled codes show the server's message
			// text.
			case -21900:
				comment = ComMessage.GetText(ComMessage.eMesData.COMMON, 1654, new object[0]);
				ComAlart.SetNormalSSWindowOk(0, new object[]
				{
					comment
				});
				break;
			default:
				ComAlart.SetNormalSSWindowOk(0, new object[]
				{
					this.m_NetErrorMessage
				});
				break;
			}
			this.m_StepSub++;
		}
		else if (this.m_StepSub == 101)
		{
			if (ComAlart.GetInputButton() == ComAlart.eButton.OK)
			{
				// After the error the flow joins the success path at sub-step 8, so the folder
				// list is reloaded either way.
				this.m_StepSub = 8;
			}
		}
		else
		{
			this.SetStepSubAlert();
		}
	}

	/// <summary>
	/// Loads weapon, character, org, item and achievement group data in sequence, one request per
	/// sub-step, then resumes the step saved by SetStepReturnReq. An unknown sub-step is flagged
	/// and also returns at once.
	/// </summary>
	private void StepNetGetData()
	{
		if (this.IsFirstStep)
		{
			this.ResetDownload();
			this.m_StepSub = 0;
		}
		if (this.m_StepSub == 0)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.WEAPON, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 1)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.CHARA, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 2)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.ORG, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 3)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.ITEM, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 4)
		{
			if (this.Download(VillageAchieveMain.eNET_TYPE.ACH_GROUP, new object[0]))
			{
				this.ResetDownload();
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 5)
		{
			this.SetStepReturn(VillageAchieveMain.eStep.NONE);
		}
		else
		{
			this.SetStepSubAlert();
			this.SetStepReturn(VillageAchieveMain.eStep.NONE);
		}
	}

	/// <summary>
	/// Hides the menu to GLAYOUT and plays the help drama; the id is the same value as
	/// HELP_DRAMA_ID. After the drama ends it marks tutorial 26 cleared if needed, calling
	/// ContAccessSetTutoClear each frame until it returns true, then shows the menu and returns to
	/// MAIN.
	/// </summary>
	private void StepHelpDrama()
	{
		if (this.IsFirstStep)
		{
			this.m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			ComDrama.DramaStart("01_01_720", true, null, Render2DManager.eLayer.CEN_TOP);
			this.m_StepSub = 0;
		}
		else if (this.m_StepSub == 0)
		{
			if (ComDrama.IsDramaPlayEnd())
			{
				ComDrama.DramaReset();
				if (!ComTutorial.ChkTutoId(26))
				{
					this.m_StepSub++;
				}
				else
				{
					this.m_StepSub = 2;
				}
			}
		}
		else if (this.m_StepSub == 1)
		{
			if (ComTutorial.ContAccessSetTutoClear(26))
			{
				this.m_StepSub++;
			}
		}
		else if (this.m_StepSub == 2)
		{
			this.m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			this.m_StepReq = VillageAchieveMain.eStep.MAIN;
		}
	}

	/// <summary>
	/// Starts a detour to stepReq that will resume the current step with its current frame count at
	/// sub-step stepSub. Example: StepInit at m_StepCnt 1 calls this with 2. When NET_GET_DATA
	/// finishes, INIT resumes with count 1, the next frame raises it to 2, IsFirstStep is false and
	/// sub-step 2 runs.
	/// </summary>
	private void SetStepReturnReq(VillageAchieveMain.eStep stepReq, int stepSub)
	{
		this.m_StepRet = this.m_Step;
		this.m_StepRetCnt = this.m_StepCnt;
		this.m_StepRetSub = stepSub;
		this.m_StepReq = stepReq;
	}

	/// <summary>
	/// Detour variant that resumes stepRet from its first frame: the saved count -1 becomes 0 after
	/// ContMain's increment, so IsFirstStep holds.
	/// </summary>
	private void SetStepReturnReq(VillageAchieveMain.eStep stepReq, VillageAchieveMain.eStep stepRet)
	{
		this.m_StepRet = stepRet;
		this.m_StepRetCnt = -1;
		this.m_StepRetSub = 0;
		this.m_StepReq = stepReq;
	}

	/// <summary>
	/// Sets m_Step and m_StepReq together so ContMain sees no request and does not reset m_StepCnt,
	/// which keeps the restored count. With nothing saved, it jumps to stepReq on a fresh first
	/// frame.
	/// </summary>
	private void SetStepReturn(VillageAchieveMain.eStep stepReq = VillageAchieveMain.eStep.NONE)
	{
		if (this.m_StepRet != VillageAchieveMain.eStep.NONE)
		{
			this.m_Step = this.m_StepRet;
			this.m_StepReq = this.m_StepRet;
			this.m_StepCnt = this.m_StepRetCnt;
			this.m_StepSub = this.m_StepRetSub;
			this.m_StepRet = VillageAchieveMain.eStep.NONE;
		}
		else
		{
			this.m_Step = stepReq;
			this.m_StepReq = stepReq;
			this.m_StepCnt = -1;
			this.m_StepSub = 0;
			this.m_StepRet = VillageAchieveMain.eStep.NONE;
		}
	}

	/// <summary>
	/// Parks the sub-step at -1, which none of the Step methods' numbered sub-step branches handle.
	/// </summary>
	private void SetStepSubAlert()
	{
		if (this.m_StepSub != -1)
		{
			this.m_StepSub = -1;
		}
	}

	/// <summary>
	/// True only for the handled error codes that Download stores in m_DownloadResult; errors that
	/// raise the error page leave it null.
	/// </summary>
	private bool IsDownloadError()
	{
		return this.m_DownloadResult != null && this.m_DownloadResult.ChkError();
	}

	/// <summary>
	/// Must be called between two Download calls; otherwise m_DownloadFirstFg stays false and the
	/// next Download polls its request object without sending.
	/// </summary>
	private void ResetDownload()
	{
		this.m_DownloadFirstFg = true;
		this.m_DownloadResult = null;
	}

	/// <summary>
	/// Two-phase request helper, called every frame. The first call sends the request and returns
	/// false. Later calls return true on success, on a listed error code (stored in
	/// m_DownloadResult for the caller), or on any other error or failure after raising the error
	/// page. While waiting they show the connecting icon and return false.
	/// </summary>
	private bool Download(VillageAchieveMain.eNET_TYPE type, params object[] args)
	{
		if (this.m_DownloadFirstFg)
		{
			this.m_DownloadFirstFg = false;
			this.m_DownloadResult = null;
			// Only args[0] is passed on; any further arguments are dropped.
			if (args.Length != 0)
			{
				this.m_NetClassList[(int)type].Request(new object[]
				{
					args[0]
				});
			}
			else
			{
				this.m_NetClassList[(int)type].Request(new object[0]);
			}
			return false;
		}
		if (this.m_NetClassList[(int)type].ChkSuccess())
		{
			return true;
		}
		if (this.m_NetClassList[(int)type].ChkError())
		{
			switch (this.m_NetClassList[(int)type].ResultCode)
			{
			case -21902:
			case -21901:
			case -21900:
			case -20114:
			case -20112:
			case -20111:
			case -20110:
			case -20109:
			case -20105:
			case -20104:
				this.m_DownloadResult = this.m_NetClassList[(int)type];
				return true;
			}
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, this.m_NetClassList[(int)type].ResultCode, this.m_NetClassList[(int)type].ErrorMessage, true);
			return true;
		}
		if (this.m_NetClassList[(int)type].ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, this.m_NetClassList[(int)type].ResultCode, this.m_NetClassList[(int)type].ErrorMessage, true);
			return true;
		}
		ComDispIcon.Instance.SetDispConnectReq();
		return false;
	}

	/// <summary>
	/// Updates the three tab badges with the counts for EVERY, DAILY and EVENT, then shows every
	/// tab and marks the chosen one ACTIVE_TOUCH. That call comes last so it overrides the VISIBLE
	/// just set on the same tab.
	/// </summary>
	private void SetActiveTab(VillageAchieveDispMain.eBUTTON tabType)
	{
		int[] array = new int[]
		{
			this.NetGetGroupList.GetAchiveCount(VillageAchieveGroupData.eTYPE.EVERY, false),
			this.NetGetGroupList.GetAchiveCount(VillageAchieveGroupData.eTYPE.DAILY, false),
			this.NetGetGroupList.GetAchiveCount(VillageAchieveGroupData.eTYPE.EVENT, false)
		};
		this.m_DispMenu.SetTabAchieveCount(array);
		this.m_DispMenu.SetButtonDisp(VillageAchieveDispMain.eBUTTON.TAB1, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		this.m_DispMenu.SetButtonDisp(VillageAchieveDispMain.eBUTTON.TAB2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		this.m_DispMenu.SetButtonDisp(VillageAchieveDispMain.eBUTTON.TAB3, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		this.m_DispMenu.SetButtonDisp(tabType, nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
	}
}
