/*
 * Runs a per-frame step machine for a mail user-selection screen. DispStart queues STEP_LOAD, and
 * each ContMain call moves m_StepReq into m_Step, builds and shows the layout, then waits in
 * VIEW_ACTION for requests the layout raises through Req_ReturnButton, Req_SelectUser or Req_Info.
 * Each request is latched once, turned into a step chain by StartRequest, and cleared by
 * RequestFix when the chain ends. Return runs the exit sequence and EndStartClear, selecting a
 * user hands off to the callback's send-mail display, and info opens a user dialog. The host keeps
 * calling ContMain and ContGuiMain until IsBusy reports false.
 */
using UnityEngine;
using System;

// ユーザー選択
public class MailDispUserSelect : ILayoutDataReturnButton, ILayoutDataWeaponAndChara, IMailLayoutDataUserSelect, IMailLayoutDataUserSelectUserItem
{
	/// <summary>
	/// Passed to GetTouchManager when STEP_LOAD creates the layout.
	/// </summary>
	public const string s_MyClassName = "MailDispUserSelect";

	//-------------------------------------------------

	private MailTool.MailWorkData m_WorkData;
	
	/// <summary>
	/// Caller-owned result object stored by DispStart; the return-button chain marks it successful,
	/// and EndStartClear drops the reference.
	/// </summary>
	private CallBackResultData m_ResultData;
	private ComDisp2DDefaultCallBack m_CallBack;
	/// <summary>
	/// STEP_DIALOGWAIT is handed to this manager as its wait step, and ContMain forwards that step
	/// to Action_Main.
	/// </summary>
	private LayoutData_DialogStepManager<eStep> m_DialogWindow;
	/// <summary>
	/// Built in STEP_LOAD; while m_Step is STEP_LAYOUTACTION it runs the layout's action and writes
	/// the next step.
	/// </summary>
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager;
	/// <summary>
	/// Replaced by the constructor argument; the info dialog is drawn two layers above this value.
	/// </summary>
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	//-------------------------------------------------

	public MailDispUserSelect(MailTool.MailWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
		m_Layer = a_layer;

		m_LayoutData = null;
		m_LayoutDataStepManager = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		// Clears requests, result and layout so the first DispStart begins from an empty state.
		EndStartClear();
	}

	//-------------------------------------------------

	private eStep StartRequest(eStep a_step_to,Call_RequestFix a_callback)
	{
		// Input is switched off so the layout cannot raise another request while this chain runs.
		if(m_LayoutData != null){m_LayoutData.SetInput(false);}
		m_Call_RequestFix = null;
		// Setting null before += leaves exactly one handler, the reset for the request being
		// started.
		m_Call_RequestFix  += a_callback;
		return a_step_to;
	}
	private eStep RequestFix(eStep a_step_to)
	{
		if(m_LayoutData != null){m_LayoutData.SetInput(false);}
		// Invoked without a null check, so this must follow a StartRequest; it clears the latched
		// request so VIEW_ACTION does not dispatch it again.
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}

	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}

	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}
	public void Req_ReturnButton()
	{
		// Only the first request is kept until its reset runs; later calls are ignored.
		if(m_Req_ReturnButton_Param == null)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}

	private void Req_SelectUser_Reset()
	{
		m_Req_SelectUser_Param = null;
	}
	private class Req_SelectUser_Param
	{
		public CallBackResultData m_ResultData;
		public int m_Data_ListIndex = -1;
		public Req_SelectUser_Param(CallBackResultData a_resultdata,int a_data_listindex)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	public void Req_SelectUser(int a_data_listindex)
	{
		// First index wins: Req_SelectUser(3) then Req_SelectUser(5) before dispatch keeps index
		// 3.
		if(m_Req_SelectUser_Param == null)
		{
			m_Req_SelectUser_Param = new Req_SelectUser_Param(new CallBackResultData(),a_data_listindex);
		}
	}

	private void Req_Info_Reset()
	{
		m_Req_Info_Param = null;
	}
	private class Req_Info_Param
	{
		public CallBackResultData m_ResultData;
		public int m_Data_ListIndex = -1;
		public Req_Info_Param(CallBackResultData a_resultdata,int a_data_listindex)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	public void Req_Info(int a_data_listindex)
	{
		// Same latching as the other requests; the index is read later in REQ_INFO_VIEW.
		if(m_Req_Info_Param == null)
		{
			m_Req_Info_Param = new Req_Info_Param(new CallBackResultData(),a_data_listindex);
		}
	}

	//-------------------------------------------------

	public void InitStart()
	{
	}
	/// <summary>
	/// Tears down the layout but leaves m_Step and m_StepReq as they are.
	/// </summary>
	public void SetFinish()
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}

	/// <summary>
	/// Shared reset used by the constructor, DispStart and the end of STEP_EXITWAIT.
	/// </summary>
	private void EndStartClear()
	{
		m_DispLayout = false;
		m_ResultData = null;
		m_Call_RequestFix = null;
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
		Req_ReturnButton_Reset();
		Req_SelectUser_Reset();
		Req_Info_Reset();
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		if(m_LayoutData != null){m_LayoutData.SetMustDisableEvent(a_flag);}
	}
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
		if(m_LayoutData != null){m_LayoutData.SetLayer(a_layer);}
	}

	//-------------------------------------------------

	public bool DispStart(CallBackResultData a_resultdata)
	{
		// Accepted only when idle; a call during any running or queued step returns false and
		// changes nothing.
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;
			EndStartClear();
			m_ResultData = a_resultdata;
			return true;
		}
		return false;
	}
	public bool IsBusy(bool a_complete_stop)
	{
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE){return false;}
		// With a_complete_stop false, the exit wait counts as idle so the caller can continue
		// while the layout finishes disabling.
		if(m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false){return false;}//終了待ち中は判定を終了させる
		return true;
	}
	public void ContGuiMain()
	{
		// ダイアログ呼び出し
		m_DialogWindow.Action_GuiMain();

		// 各レイアウト
		if(m_LayoutData != null){m_LayoutData.ContGuiMain();}
	}
	public bool ContMain(bool a_uic_flag)
	{
		bool flag = a_uic_flag;
		// Changes queued during the previous call take effect here; when the step also changes,
		// the next line resets the substep to 0, overriding this increment.
		if(m_SubStepReq == true){m_SubStepReq = false;m_SubStep++;}
		if(m_Step != m_StepReq){m_Step = m_StepReq;m_SubStep = 0;}
		if(m_Step == eStep.NONE)
		{
			return false;
		}

		// 瀕死リクエストチェック
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch(m_Step)
		{
		case eStep.STEP_EXITSTART:
			{
				if(m_SubStep == 0)
				{
					// Exit does not start while any fade is running.
					if(Fader.ChkFadeNow() == true){break;}

					// フェード
					bool tmp_flag = false;
					if(m_Exit_FadeKey != null)
					{
						// FadeCheck reports in tmp_flag whether this exit fades; if it does,
						// substep 1 waits for the fade to end before STEP_EXITWAIT.
						m_CallBack.FadeCheck(false,m_Exit_FadeKey,ref tmp_flag);
						if(m_LayoutData != null){m_LayoutData.DisableStart(tmp_flag,m_Exit_DelayCount);}
					}
					if(tmp_flag == true){m_SubStepReq = true;}
					else{m_StepReq = eStep.STEP_EXITWAIT;}
				}
				else if(m_SubStep == 1)
				{
					if(Fader.ChkFadeNow() == true){break;}
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			break;
		case eStep.STEP_EXITWAIT:
			{
				// 終了待ち
				if(m_LayoutData != null)
				{
					// The exit wait repeats each call until the layout has finished disabling.
					if(m_LayoutData.IsDisableNow() == true){break;}
				}
				EndStartClear();
				m_StepReq = eStep.NONE;
			}
			break;

		case eStep.STEP_DIALOGWAIT:
			{
				m_DialogWindow.Action_Main(ref m_StepReq);
			}
			break;

		case eStep.STEP_LAYOUTACTION:
			{
				// 各レイアウト
				if(m_LayoutDataStepManager != null)
				{
					m_LayoutDataStepManager.Action(ref m_StepReq);
				}
			}
			break;

		case eStep.STEP_LOAD:
			{
				// LAYOUT
				if(m_SubStep == 0)
				{
					if(m_LayoutData == null)
					{
						Layout2TouchManager tmp_touchmanager = null;
						m_CallBack.GetTouchManager(s_MyClassName,ref tmp_touchmanager);
						m_LayoutData = new MailLayoutDataUserSelect(m_WorkData,this,m_Layer,m_CallBack.GetLayoutItemCollector(),tmp_touchmanager);
						m_LayoutData.InitStart();
					}
					// Recreated on every load, even when an existing layout is reused.
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData,eStep.STEP_LAYOUTACTION);
					m_SubStepReq = true;
				}
				else if(m_SubStep == 1)
				{
					if(Fader.ChkFadeNow() == true){break;}
					if(m_CallBack.IsBusy_Net() == true){break;}
					// Loading ends only once fades, network work and layout initialisation are all
					// finished.
					if(m_LayoutData != null && m_LayoutData.IsInitNow() == true){break;}
					m_StepReq = eStep.STEP_INIT;
				}
			}
			break;

		case eStep.STEP_INIT:
			{
				if(m_SubStep == 0)
				{
					// No init work is done; the step passes straight to VIEW_START.
					m_StepReq = eStep.VIEW_START;
				}
			}
			break;

		case eStep.VIEW_START:
			{
				// 表示開始
				if(m_SubStep == 0)
				{
					m_SubStepReq = true;
				}
				else if(m_SubStep == 1)
				{
					// The layout is shown only after fades and network work are idle.
					if(Fader.ChkFadeNow() == true){break;}
					if(m_CallBack.IsBusy_Net() == true){break;}

					// ここからアクティブ
					if(m_LayoutData != null){m_LayoutData.SetDisp(true);}

					//------

					// レイアウト表示ON
					if(m_DispLayout == false){m_DispLayout = true;}

					// 終了
					m_StepReq = eStep.VIEW_ACTION;
				}
			}
			break;

		case eStep.VIEW_ACTION:
			{
				// 通常
				if(m_SubStep == 0)
				{
					// フェードイン
					bool tmp_flag = false;
					// The fade-in starts only if FadeCheck allows it and the screen is currently
					// faded out.
					m_CallBack.FadeCheck(true,"FADEKEY_VIEW",ref tmp_flag);
					if(tmp_flag == true && Fader.ChkFadeOut() == true){Fader.StartFadeIn();}

					// ボタンイベント
					if(m_LayoutData != null){m_LayoutData.SetInput(true);}

					m_SubStepReq = true;
				}

				// リクエスト抽出
				{
					//リクエスト
					if(ComDisp2DJumpSceneRequest.IsRequest() == true || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true){Req_ReturnButton();}//遷移リクエストがあった
				}

				// Dispatch order is return, then select user, then info; one request is started
				// per call and the others stay latched.
				if(m_Req_ReturnButton_Param != null)
				{
					// An external scene-jump or error-page request is turned into a return-button
					// request above, so it also goes through the exit path.
					m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON,new Call_RequestFix(Req_ReturnButton_Reset));
				}
				else if(m_Req_SelectUser_Param != null)
				{
					m_StepReq = StartRequest(eStep.REQ_SELECTUSER,new Call_RequestFix(Req_SelectUser_Reset));
				}
				else if(m_Req_Info_Param != null)
				{
					m_StepReq = StartRequest(eStep.REQ_INFO,new Call_RequestFix(Req_Info_Reset));
				}
			}
			break;

		//リターンボタン入力
		case eStep.REQ_RETURNBUTTON:
			{
				if(m_DispLayout == true){m_DispLayout = false;}
				m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			}
			break;
		case eStep.REQ_RETURNBUTTON_WAIT:
			{
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				// Exit data read by STEP_EXITSTART: the fade key for FadeCheck and -1 as the
				// DisableStart delay.
				m_Exit_DelayCount = -1;
				// The return button always reports success with no message.
				if(m_ResultData != null){m_ResultData.issuccess = true;m_ResultData.message = CallBackResultData.eMessage.None;}
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}
			break;

		//ユーザーを選択
		case eStep.REQ_SELECTUSER:
			{
				m_StepReq = eStep.REQ_SELECTUSER_VIEW;
			}
			break;
		case eStep.REQ_SELECTUSER_VIEW:
			{
				// The stored list index is used directly into m_UserList to pass the chosen user's
				// ids and name.
				m_CallBack.Req_MailDisp_SendMail(m_Req_SelectUser_Param.m_ResultData,new string[]{""},m_WorkData.m_UserList[m_Req_SelectUser_Param.m_Data_ListIndex].m_UserId,m_WorkData.m_UserList[m_Req_SelectUser_Param.m_Data_ListIndex].m_OpenUserId,m_WorkData.m_UserList[m_Req_SelectUser_Param.m_Data_ListIndex].m_UserName);
				// The step manager chooses the next step, given the callback's send-mail busy
				// check; REQ_SELECTUSER_VIEW_END is where it goes when done.
				m_StepReq = m_LayoutDataStepManager.StartDisp(eStep.REQ_SELECTUSER_VIEW_END,m_CallBack.IsBusy_MailDisp_SendMail,false);
			}
			break;
		case eStep.REQ_SELECTUSER_VIEW_END:
			{
				// Clears the select request and re-runs VIEW_START, which shows the layout and
				// turns input back on.
				m_StepReq = RequestFix(eStep.VIEW_START);
			}
			break;

		//ユーザーの詳細
		case eStep.REQ_INFO:
			{
				m_StepReq = eStep.REQ_INFO_VIEW;
			}
			break;
		case eStep.REQ_INFO_VIEW:
			{
				// Opens the user dialog for the stored index; the dialog manager returns the next
				// step, ending at REQ_INFO_VIEW_END.
				m_StepReq = m_DialogWindow.StartDialog_UserInfo(eStep.REQ_INFO_VIEW_END,m_WorkData.m_UserList[m_Req_Info_Param.m_Data_ListIndex].m_UserId,true,m_Layer + 2,null);
			}
			break;
		case eStep.REQ_INFO_VIEW_END:
			{
				m_StepReq = RequestFix(eStep.VIEW_START);
			}
			break;
		}

		// レイアウト
		if(m_LayoutData != null){m_LayoutData.ContMain(flag);}

		// ネットワーク部分のContMain読んでないのでここで呼び出し
		m_CallBack.ContNetMain();
		// True means the machine is still active; only a NONE step returns false.
		return true;
	}

	//-------------------------------------------------

	private MailLayoutDataUserSelect m_LayoutData;
	/// <summary>
	/// Set in VIEW_START and cleared by the return button and EndStartClear.
	/// </summary>
	private bool m_DispLayout;
	
	private string m_Exit_FadeKey;
	/// <summary>
	/// Set only in REQ_RETURNBUTTON_WAIT and read by STEP_EXITSTART.
	/// </summary>
	private int m_Exit_DelayCount;
	
	/// <summary>
	/// Holds the reset for the request currently being processed, or null.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix;
	private Req_ReturnButton_Param m_Req_ReturnButton_Param;
	private Req_SelectUser_Param m_Req_SelectUser_Param;
	private Req_Info_Param m_Req_Info_Param;

	//-------------------------------------------------
	private delegate void Call_RequestFix();

	//-------------------------------------------------

	private enum eStep
	{
		//基本
		NONE = 0,
		STEP_EXITSTART,
		STEP_EXITWAIT,
		STEP_DIALOGWAIT,
		STEP_LAYOUTACTION,
		STEP_LOAD,
		STEP_INIT,
		VIEW_START,
		VIEW_ACTION,

		//リクエスト
		REQ_RETURNBUTTON,
		REQ_RETURNBUTTON_WAIT,

		REQ_SELECTUSER,
		REQ_SELECTUSER_VIEW,
		REQ_SELECTUSER_VIEW_END,

		REQ_INFO,
		REQ_INFO_VIEW,
		REQ_INFO_VIEW_END,

		NUM
	}
	private eStep m_Step;
	/// <summary>
	/// Requested step; ContMain copies it into m_Step at the start of the next call.
	/// </summary>
	private eStep m_StepReq;
	private int m_SubStep;
	/// <summary>
	/// Set to move to the next substep on the following ContMain call.
	/// </summary>
	private bool m_SubStepReq;
}
