/*
 * Runs the mail list screen as a step machine that advances once per frame. DispStart arms
 * loading, and each ContMain call takes up the requested step, runs one case of the switch, then
 * ticks the layout and the network callback. Layout code never changes the step directly. It calls
 * the public Req_ methods, which only park a parameter object, and the VIEW_ACTION step polls
 * those objects in a fixed priority order. StartRequest turns input off and remembers the matching
 * reset, and RequestFix runs that reset when the request's steps finish, so requests are handled
 * one at a time. Network fetches, dialogs and the mail viewer are reached through the callback
 * object and awaited through the dialog and layout step managers.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailDispTop : ILayoutDataReturnButton, IMailLayoutDataTop, IMailLayoutDataTopListMailItem
{
	/// <summary>
	/// Key passed to the callback when asking for a touch manager while STEP_LOAD builds the
	/// layout.
	/// </summary>
	public const string s_MyClassName = "MailDispTop";

	/// <summary>
	/// Shared mail state: the received and sent lists with their per-item selection flags, plus the
	/// NeedNet flags that VIEW_START reads to decide which lists to fetch again.
	/// </summary>
	MailTool.MailWorkData m_WorkData;

	/// <summary>
	/// Result object handed in by DispStart. The return and new-mail steps write success, message
	/// and scene change into it before exiting.
	/// </summary>
	protected CallBackResultData 			m_ResultData 		= null;
	protected ComDisp2DDefaultCallBack 		m_CallBack 			= null;
	/// <summary>
	/// Built with STEP_DIALOGWAIT as its waiting step. Each StartDialog call returns that step, and
	/// Action_Main later writes the follow-up step chosen by the dialog into m_StepReq.
	/// </summary>
	protected LayoutData_DialogStepManager<eStep>	m_DialogWindow;
	/// <summary>
	/// Recreated in each STEP_LOAD. Its EndWaitNet and StartDisp calls park the machine in
	/// STEP_LAYOUTACTION until the given busy check clears.
	/// </summary>
	protected LayoutDataStepManager<eStep> 	m_LayoutDataStepManager = null;
	/// <summary>
	/// Stays -1 until STEP_INIT sets 0. The info and delete steps treat 0 as the received list and
	/// any other value as the sent list.
	/// </summary>
	protected int m_TabIndex = -1;					// 0:受信 1:送信 2:フレンド  3:ユニオン

	/// <summary>
	/// m_Step is the step executing this frame and m_StepReq the one asked for. ContMain copies the
	/// request over at the start of a frame and resets m_SubStep to 0 when they differ.
	/// </summary>
	protected eStep 			m_Step 			= eStep.NONE;
	protected eStep 			m_StepReq 		= eStep.NONE;
	/// <summary>
	/// Setting m_SubStepReq advances the substep only at the start of the next ContMain, so each
	/// substep begins on a fresh frame.
	/// </summary>
	protected int 				m_SubStep 		= 0;
	protected bool 				m_SubStepReq 	= false;

	/// <summary>
	/// NUM marks an unset layer until the constructor stores the caller's layer.
	/// </summary>
	protected Render2DManager.eLayer m_Layer	= Render2DManager.eLayer.NUM;
	protected MailLayoutDataTop m_LayoutData 	= null;
	/// <summary>
	/// Becomes true the first time VIEW_START shows the layout, and is cleared by EndStartClear.
	/// </summary>
	protected bool				m_DispLayout 	= false;

	/// <summary>
	/// Set by the return and new-mail steps before STEP_EXITSTART. When the key is null, exit asks
	/// for no fade and does not call DisableStart.
	/// </summary>
	protected string 			m_Exit_FadeKey 		= null;
	protected int 				m_Exit_DelayCount 	= 0;

	/// <summary>
	/// Holds the reset method of the request in progress. RequestFix invokes it to null that
	/// request's parameter.
	/// </summary>
	protected delegate void	Call_RequestFix();
	protected Call_RequestFix	m_Call_RequestFix 	= null;

	/// <summary>
	/// These four holders are recreated for each fetch issued in VIEW_START and cleared on every
	/// start and exit.
	/// </summary>
	CallBackResultData m_FriendUserList_ResultData = null;					// ちょっとシーン遷移キープ。
	CallBackResultData m_UnionUserList_ResultData = null;					// ちょっとシーン遷移キープ。

    CallBackResultData m_RecvMailList_ResultData = null;						// ちょっとシーン遷移キープ。
    CallBackResultData m_SendMailList_ResultData = null;						// ちょっとシーン遷移キープ。
    /// <summary>
    /// One-shot flag. The delete step sets it, the next VIEW_START passes it to SetDisp, and it is
    /// cleared right after.
    /// </summary>
    protected bool m_ScrollView_ResetRequest = false;

	/// <summary>
	/// Created only by the open-all flow. It is ticked in REQ_OPENALL_LOADLIST_WAIT until its input
	/// type becomes EXIT.
	/// </summary>
	protected ComDisp2DLoadList m_ComDisp2DLoadList = null;

	/// <summary>
	/// NONE means idle and makes ContMain return false. NUM is passed to the dialog manager
	/// together with STEP_DIALOGWAIT.
	/// </summary>
	protected enum eStep
	{
		NONE = 0,

		// 終了

		STEP_EXITSTART,
		STEP_EXITWAIT,

		STEP_DIALOGWAIT,

		// レイアウトアクション待ち

		STEP_LAYOUTACTION,

		// 初期化

		STEP_LOAD,
		STEP_INIT,

		// 表示開始

		VIEW_START,
		VIEW_ACTION,

		// 戻る

		REQ_RETURNBUTTON,

		// 全て開封

		REQ_OPENALL,
		REQ_OPENALL_YES,
		REQ_OPENALL_NO,
		REQ_OPENALL_OPENED_NET,
		REQ_OPENALL_OPENED_NET_END,
		REQ_OPENALL_REWARD_NET,
		REQ_OPENALL_REWARD_NET_END,
		REQ_OPENALL_LOADLIST,
		REQ_OPENALL_LOADLIST_WAIT,
		REQ_OPENALL_END,

		// 全て選択

		REQ_SELECTALL,

		// タブ切り替え

		REQ_UNIONUSERTAB,
		REQ_FRIENDUSERTAB,
		REQ_RECVMAILTAB,
		REQ_SENDMAILTAB,

		// メールの情報

		REQ_INFO,
		REQ_INFO_VIEW,
		REQ_INFO_VIEW_END,

		// 選択切り替え

		REQ_CHANGESELECTSTATE,

		// 選択したメールを削除

		REQ_DELETESELECTMAIL,
		REQ_DELETESELECTMAIL_YES,
		REQ_DELETESELECTMAIL_NO,
		REQ_DELETESELECTMAIL_NET,
		REQ_DELETESELECTMAIL_NET_END,

		// 受信メールを選択

		REQ_SELECTRECVMAIL,
		REQ_SELECTRECVMAIL_VIEW,
		REQ_SELECTRECVMAIL_VIEW_END,

		// 送信メールを選択

		REQ_SELECTSENDMAIL,
		REQ_SELECTSENDMAIL_VIEW,
		REQ_SELECTSENDMAIL_VIEW_END,

		// 新規メール

		REQ_NEWMAIL,	// 外の送信シーンへ飛ぶ

		NUM,
	};

	/// <summary>
	/// Only wires dependencies and leaves the machine at NONE. Nothing is shown until DispStart is
	/// called and ContMain is ticked.
	/// </summary>
	public MailDispTop(MailTool.MailWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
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

		// This also nulls every pending request parameter, so a new instance starts with no queued
		// input.
		EndStartClear();
	}

	/// <summary>
	/// リクエスト後に修正する処理を登録
	/// ・要望が被ったときに重ね掛けして修正
	/// </summary>
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		// Turning input off stops the layout from posting more requests while this one runs. Any
		// previously stored reset is dropped, so only the latest request's reset is remembered.
		// The target step is returned so callers can assign it straight to m_StepReq.
		if(null != m_LayoutData)
		{
			m_LayoutData.SetInput(false);
		}

		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}

	/// <summary>
	/// リクエスト後の修正処理を解消
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		// Input stays off here and is switched back on only in VIEW_ACTION substep 0. The stored
		// delegate is invoked directly, so this relies on StartRequest having run first. The reset
		// it calls nulls the request's parameter, so VIEW_ACTION will not dispatch the same
		// request again.
		if(null != m_LayoutData)
		{
			m_LayoutData.SetInput(false);
		}

		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}

	/// <summary>
	/// Forwards the sound request to the callback. The open-all confirmation uses it.
	/// </summary>
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}

	/// <summary>
	/// Every Req_ group below follows one pattern: a nested parameter class, a field holding it, a
	/// Reset that nulls it, and a public method that creates it only when none is pending. Repeated
	/// calls before VIEW_ACTION handles the request therefore collapse into one, and the first
	/// call's arguments are kept.
	/// </summary>
	class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}
	Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
	void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	public void Req_ReturnButton()
	{
		if(null == m_Req_ReturnButton_Param)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}

	class Req_OpenAll_Param
	{
		/// <summary>
		/// Both open-all network calls write into this object. REQ_OPENALL_REWARD_NET_END then
		/// reads its success flag and result code.
		/// </summary>
		public CallBackResultData	m_ResultData		= null;
		public Req_OpenAll_Param(CallBackResultData a_resultdat)
		{
			m_ResultData	= a_resultdat;
		}
	}
	Req_OpenAll_Param m_Req_OpenAll_Param = null;
	void Req_OpenAll_Reset()
	{
		m_Req_OpenAll_Param = null;
	}
	public void Req_OpenAll()
	{
		if(null == m_Req_OpenAll_Param)
		{
			m_Req_OpenAll_Param = new Req_OpenAll_Param(new CallBackResultData());
		}
	}

	class Req_SelectAll_Param
	{
		public CallBackResultData 	m_ResultData		= null;
		public Req_SelectAll_Param(CallBackResultData a_resultdat)
		{
			m_ResultData	= a_resultdat;
		}
	}
	Req_SelectAll_Param m_Req_SelectAll_Param = null;
	void Req_SelectAll_Reset()
	{
		m_Req_SelectAll_Param = null;
	}
	public void Req_SelectAll()
	{
		if(null == m_Req_SelectAll_Param)
		{
			m_Req_SelectAll_Param = new Req_SelectAll_Param(new CallBackResultData());
		}
	}

	class Req_UnionUserTab_Param
	{
		public Req_UnionUserTab_Param()
		{
		}
	}
	Req_UnionUserTab_Param m_Req_UnionUserTab_Param = null;
	void Req_UnionUserTab_Reset()
	{
		m_Req_UnionUserTab_Param = null;
	}
	public void Req_UnionUserTab()
	{
		if(null == m_Req_UnionUserTab_Param)
		{
			m_Req_UnionUserTab_Param = new Req_UnionUserTab_Param();
		}
	}

	class Req_FriendUserTab_Param
	{
		public Req_FriendUserTab_Param()
		{
		}
	}
	Req_FriendUserTab_Param m_Req_FriendUserTab_Param = null;
	void Req_FriendUserTab_Reset()
	{
		m_Req_FriendUserTab_Param = null;
	}
	public void Req_FriendUserTab()
	{
		if(null == m_Req_FriendUserTab_Param)
		{
			m_Req_FriendUserTab_Param = new Req_FriendUserTab_Param();
		}
	}

	class Req_RecvMailTab_Param
	{
		public Req_RecvMailTab_Param()
		{
		}
	}
	Req_RecvMailTab_Param m_Req_RecvMailTab_Param = null;
	void Req_RecvMailTab_Reset()
	{
		m_Req_RecvMailTab_Param = null;
	}
	public void Req_RecvMailTab()
	{
		if(null == m_Req_RecvMailTab_Param)
		{
			m_Req_RecvMailTab_Param = new Req_RecvMailTab_Param();
		}
	}

	class Req_SendMailTab_Param
	{
		public Req_SendMailTab_Param()
		{
		}
	}
	Req_SendMailTab_Param m_Req_SendMailTab_Param = null;
	void Req_SendMailTab_Reset()
	{
		m_Req_SendMailTab_Param = null;
	}
	public void Req_SendMailTab()
	{
		if(null == m_Req_SendMailTab_Param)
		{
			m_Req_SendMailTab_Param = new Req_SendMailTab_Param();
		}
	}

	class Req_Info_Param
	{
		public CallBackResultData	m_ResultData	= null;
		/// <summary>
		/// Index into the received or sent list, chosen by m_TabIndex when REQ_INFO_VIEW runs.
		/// </summary>
		public int m_Data_ListIndex = -1;
		public Req_Info_Param(CallBackResultData a_resultdata, int a_data_listindex)
		{
			m_ResultData	= a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	Req_Info_Param m_Req_Info_Param = null;
	void Req_Info_Reset()
	{
		m_Req_Info_Param = null;
	}
	public void Req_Info(int a_data_listindex)
	{
		// Ignored while an earlier info request is still pending, so the first tapped index wins.
		if(null == m_Req_Info_Param)
		{
			m_Req_Info_Param = new Req_Info_Param(new CallBackResultData(), a_data_listindex);
		}
	}

	class Req_ChangeSelectState_Param
	{
		public CallBackResultData	m_ResultData	= null;
		public Req_ChangeSelectState_Param(CallBackResultData a_resultdata)
		{
			m_ResultData	= a_resultdata;
		}
	}
	Req_ChangeSelectState_Param m_Req_ChangeSelectState_Param = null;
	void Req_ChangeSelectState_Reset()
	{
		m_Req_ChangeSelectState_Param = null;
	}
	public void Req_ChangeSelectState()
	{
		if(null == m_Req_ChangeSelectState_Param)
		{
			m_Req_ChangeSelectState_Param = new Req_ChangeSelectState_Param(new CallBackResultData());
		}
	}

	class Req_DeleteSelectMail_Param
	{
		public CallBackResultData m_ResultData	= null;
        /// <summary>
        /// Filled by REQ_DELETESELECTMAIL with the indices of the selected mails in the current
        /// tab's list, then handed to the delete call.
        /// </summary>
        public List<int> m_Data_ListIndex_List = null;
		public Req_DeleteSelectMail_Param(CallBackResultData a_resultdata)
		{
			m_ResultData	= a_resultdata;
            m_Data_ListIndex_List = null;
		}
	}
	Req_DeleteSelectMail_Param m_Req_DeleteSelectMail_Param = null;
	void Req_DeleteSelectMail_Reset()
	{
		m_Req_DeleteSelectMail_Param = null;
	}
	public void Req_DeleteSelectMail()
	{
		if(null == m_Req_DeleteSelectMail_Param)
		{
			m_Req_DeleteSelectMail_Param = new Req_DeleteSelectMail_Param(new CallBackResultData());
		}
	}

	class Req_SelectRecvMail_Param
	{
		public CallBackResultData	m_ResultData	= null;
		/// <summary>
		/// A single received-list index, passed to the mail viewer with the received flag set to
		/// true.
		/// </summary>
		public int m_Data_ListIndex_List = -1;
		public Req_SelectRecvMail_Param(CallBackResultData a_resultdata, int a_data_listindex)
		{
			m_ResultData	= a_resultdata;
			m_Data_ListIndex_List = a_data_listindex;
		}
	}
	Req_SelectRecvMail_Param m_Req_SelectRecvMail_Param = null;
	void Req_SelectRecvMail_Reset()
	{
		m_Req_SelectRecvMail_Param = null;
	}
	public void Req_SelectRecvMail(int a_data_listindex)
	{
		if(null == m_Req_SelectRecvMail_Param)
		{
			m_Req_SelectRecvMail_Param = new Req_SelectRecvMail_Param(new CallBackResultData(), a_data_listindex);
		}
	}

	class Req_SelectSendMail_Param
	{
		public CallBackResultData	m_ResultData	= null;
		/// <summary>
		/// A single sent-list index, passed to the mail viewer with the received flag set to false.
		/// </summary>
		public int m_Data_ListIndex_List = -1;
		public Req_SelectSendMail_Param(CallBackResultData a_resultdata, int a_data_listindex)
		{
			m_ResultData	= a_resultdata;
			m_Data_ListIndex_List = a_data_listindex;
		}
	}
	Req_SelectSendMail_Param m_Req_SelectSendMail_Param = null;
	void Req_SelectSendMail_Reset()
	{
		m_Req_SelectSendMail_Param = null;
	}
	public void Req_SelectSendMail(int a_data_listindex)
	{
		if(null == m_Req_SelectSendMail_Param)
		{
			m_Req_SelectSendMail_Param = new Req_SelectSendMail_Param(new CallBackResultData(), a_data_listindex);
		}
	}

	class Req_NewMail_Param
	{
		public Req_NewMail_Param()
		{
		}
	}
	Req_NewMail_Param m_Req_NewMail_Param = null;
	void Req_NewMail_Reset()
	{
		m_Req_NewMail_Param = null;
	}
	public void Req_NewMail()
	{
		if(null == m_Req_NewMail_Param)
		{
			m_Req_NewMail_Param = new Req_NewMail_Param();
		}
	}

	/// <summary>
	/// Empty; the layout is created and initialized inside STEP_LOAD instead.
	/// </summary>
	public void InitStart()
	{
	}

	/// <summary>
	/// Finishes and drops the layout and its step manager. The step fields and pending requests are
	/// left untouched.
	/// </summary>
	public void SetFinish()
	{
		if(null != m_LayoutData)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}

	/// <summary>
	/// Returns the object to its idle data state: tears down the layout, forgets results, the tab
	/// and the load list, and nulls each pending request. Called from the constructor, from
	/// DispStart, and when STEP_EXITWAIT completes.
	/// </summary>
	private void EndStartClear()
	{
		m_DispLayout = false;

		m_ResultData = null;

		m_Call_RequestFix = null;

		if(null != m_LayoutData)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;

		m_FriendUserList_ResultData = null;
		m_UnionUserList_ResultData = null;

        m_RecvMailList_ResultData = null;
        m_SendMailList_ResultData = null;
		m_TabIndex = -1;
        m_ScrollView_ResetRequest = false;

        m_ComDisp2DLoadList = null;

		Req_ReturnButton_Reset();
		Req_OpenAll_Reset();
		Req_SelectAll_Reset();

		Req_UnionUserTab_Reset();
		Req_FriendUserTab_Reset();
		Req_RecvMailTab_Reset();
		Req_SendMailTab_Reset();

		Req_Info_Reset();
		Req_ChangeSelectState_Reset();
		Req_DeleteSelectMail_Reset();

		Req_SelectRecvMail_Reset();
		Req_SelectSendMail_Reset();

		Req_NewMail_Reset();
	}

	/// <summary>
	/// Forwards the flag to the layout only while one exists.
	/// </summary>
	public void SetMustDisableEvent(bool a_flag)
	{
		if(null != m_LayoutData)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	/// <summary>
	/// レイヤー設定
	/// (Layout2.xmlに使われている範囲内で)
	/// </summary>
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// Stored even without a layout, so a layout created later in STEP_LOAD uses the new layer.
		m_Layer = a_layer;

		if(null != m_LayoutData)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}

	public bool DispStart(CallBackResultData a_resultdata)
	{
		// Accepted only when both the current and requested step are NONE; otherwise nothing
		// changes and false is returned. STEP_LOAD actually starts on the next ContMain.
		if( (m_StepReq == eStep.NONE) && (m_Step == eStep.NONE) )
		{
			m_StepReq = eStep.STEP_LOAD;

			// EndStartClear does not touch the step fields, so the STEP_LOAD request set just
			// above survives it.
			EndStartClear();

			// Assigned after the clear because EndStartClear nulls m_ResultData.
			m_ResultData = a_resultdata;

			m_FriendUserList_ResultData = null;
			m_UnionUserList_ResultData = null;

			m_RecvMailList_ResultData = null;
			m_SendMailList_ResultData = null;
			m_TabIndex = -1;
			m_ScrollView_ResetRequest = false;

			m_ComDisp2DLoadList = null;

			return(true);
		}
		return(false);
	}

	/// <summary>
	/// Idle means both step fields are NONE. While the machine waits in STEP_EXITWAIT, passing
	/// false reports not busy so the caller can move on while the layout finishes disabling.
	/// Passing true waits for the full return to NONE.
	/// </summary>
	public bool IsBusy(bool a_complete_stop)
	{
		if( (m_StepReq == eStep.NONE) && (m_Step == eStep.NONE) )
		{
			return(false);
		}

		if( (m_Step == eStep.STEP_EXITWAIT) && (a_complete_stop == false) )
		{
			return(false);
		}

		return(true);
	}

	public void ContGuiMain()
	{
		// The dialog GUI is ticked before the layout GUI every frame, even when no dialog is open.
		m_DialogWindow.Action_GuiMain();
		if(null != m_LayoutData)
		{
			m_LayoutData.ContGuiMain();
		}
	}

	/// <summary>
	/// The flag is not used by the steps. It is passed unchanged to the layout's ContMain at the
	/// end of the frame.
	/// </summary>
	public bool ContMain(bool a_uic_flag)
	{

		bool bUicOff = a_uic_flag;

		// A substep advance requested last frame is applied first. If the step also changed, the
		// substep drops back to 0, so the advance is discarded. For example, substep 1 with a
		// pending advance and a new step becomes substep 0 of the new step.
		if(true == m_SubStepReq)
		{
			m_SubStepReq = false;
			m_SubStep ++;
		}
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		// Returns false only while idle. Every other frame returns true, including frames where a
		// case is just waiting.
		if(m_Step == eStep.NONE)
		{
			return(false);
		}

		// シーン遷移

		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch(m_Step)
		{
		// 終了

		case eStep.STEP_EXITSTART:
			{
				// Substep 0 waits out any running fade, then asks the callback whether the exit
				// key wants a fade. DisableStart receives that answer and the delay count. With a
				// fade, substep 1 waits for it to end; without one, the machine goes straight to
				// STEP_EXITWAIT.
				if(0 == m_SubStep)
				{
					if(true == Fader.ChkFadeNow())
					{
						break;
					}

					bool l_fade = false;
					if(null != m_Exit_FadeKey)
					{
						m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref l_fade);
						if(null != m_LayoutData)
						{
							m_LayoutData.DisableStart(l_fade, m_Exit_DelayCount);
						}
					}

					if(true == l_fade)
					{
						m_SubStepReq = true;
					}
					else
					{
						m_StepReq = eStep.STEP_EXITWAIT;
					}
				}
				else if(1 == m_SubStep)
				{
					if(true == Fader.ChkFadeNow())
					{
						break;
					}

					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}break;

		case eStep.STEP_EXITWAIT:
			{
				// Waits while the layout reports it is still disabling, then clears everything and
				// returns to NONE. The next ContMain then returns false.
				if( (null != m_LayoutData) && (true == m_LayoutData.IsDisableNow()) )
				{
					break;
				}

				EndStartClear();

				m_StepReq = eStep.NONE;
			}break;

		// ダイアログの表示待ち

		case eStep.STEP_DIALOGWAIT:
			{
				// Once the dialog closes, the dialog manager writes the step tied to the chosen
				// button into m_StepReq.
				m_DialogWindow.Action_Main(ref m_StepReq);
			}break;

		// レイアウトアクション待ち

		case eStep.STEP_LAYOUTACTION:
			{
				if(null != m_LayoutDataStepManager)
				{
					// The step manager decides when to leave STEP_LAYOUTACTION by writing the
					// target step it was given.
					m_LayoutDataStepManager.Action(ref m_StepReq);
				}
			}break;

		// データの読み込み

		case eStep.STEP_LOAD:
			{
				// Substep 0 creates the layout only if none exists, but it always builds a fresh
				// step manager around the current layout.
				if(0 == m_SubStep)
				{
					if(null == m_LayoutData)
					{
						Layout2TouchManager l_touchmanager = null;
						m_CallBack.GetTouchManager(s_MyClassName, ref l_touchmanager);

						m_LayoutData = new MailLayoutDataTop(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), l_touchmanager);
						m_LayoutData.InitStart();
					}

					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);

					m_SubStepReq = true;
				}
				else if(1 == m_SubStep)
				{
					// Substep 1 moves on to STEP_INIT only when no fade is running, the network is
					// idle and the layout has finished initializing.
					if(true == Fader.ChkFadeNow())
					{
						break;
					}

					if(true == m_CallBack.IsBusy_Net())
					{
						break;
					}

					if( (null != m_LayoutData) && (true == m_LayoutData.IsInitNow()) )
					{
						break;
					}

					m_StepReq = eStep.STEP_INIT;
				}
			}break;

		case eStep.STEP_INIT:
			{
				if(0 == m_SubStep)
				{
					//TABの初期値を受信リストにする
					m_TabIndex = 0;
					m_StepReq = eStep.VIEW_START;
				}
			}break;

		case eStep.VIEW_START:
			{
				if(0 == m_SubStep)
				{
					// Each NeedNet flag is cleared as its request is issued, so a list is fetched
					// once per time the flag is set. The union list is fetched only alongside the
					// friend list, and only when the user's union id is 0 or more.
					if(true == m_WorkData.m_NeedNet_RecvList)
					{
						m_WorkData.m_NeedNet_RecvList = false;

						m_RecvMailList_ResultData = new CallBackResultData();

						m_CallBack.Req_MailNet_GetRecvMailList(m_RecvMailList_ResultData, m_WorkData);
					}

					if(true == m_WorkData.m_NeedNet_SendList)
					{
						m_WorkData.m_NeedNet_SendList = false;

						m_SendMailList_ResultData = new CallBackResultData();

						m_CallBack.Req_MailNet_GetSendMailList(m_SendMailList_ResultData, m_WorkData);
					}

					if(true == m_WorkData.m_NeedNet_UserList)
					{
						m_WorkData.m_NeedNet_UserList = false;

						m_FriendUserList_ResultData = new CallBackResultData();

						m_CallBack.Req_MailNet_GetFriendUserList(m_FriendUserList_ResultData, m_WorkData);

						if(ComUser.MyUnionId >= 0)
						{
							m_UnionUserList_ResultData = new CallBackResultData();

							m_CallBack.Req_MailNet_GetUnionUserList(m_UnionUserList_ResultData, m_WorkData);
						}
					}

					m_SubStepReq = true;
				}
				else
				{
					// Runs from substep 1 onward. It waits for any fade and all network traffic to
					// finish before recounting unread mail and merging the user lists.
					if(true == Fader.ChkFadeNow())
					{
						break;
					}

					if(true == m_CallBack.IsBusy_Net())
					{
						break;
					}

					m_WorkData.CalcUnreadRecvMailCount();
					//ユニオンとフレンドは同時に取得してきて
					//そのまま表示できる一つのリストにしたいので、ここで結合しておく
					m_WorkData.CreateUserListFromUnionAndFriend();

					if(null != m_LayoutData)
					{
						// SetDisp receives the current tab and the one-shot scroll reset flag,
						// which is consumed right after.
						m_LayoutData.SetDisp(true, m_TabIndex, m_ScrollView_ResetRequest);
					}
					m_ScrollView_ResetRequest = false;

					if(false == m_DispLayout)
					{
						m_DispLayout = true;
					}

					m_StepReq = eStep.VIEW_ACTION;
				}
			}break;

		case eStep.VIEW_ACTION:
			{
				if(0 == m_SubStep)
				{
					// Substep 0 runs once per entry into VIEW_ACTION. It fades in when the fade
					// check agrees and the screen is faded out, then re-enables the input that
					// StartRequest switched off.
					bool l_fade = false;
					m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref l_fade);
					if( (true == l_fade) && (true == Fader.ChkFadeOut()) )
					{
						Fader.StartFadeIn();
					}

					if(null != m_LayoutData)
					{
						m_LayoutData.SetInput(true);
					}
					
					m_SubStepReq = true;
				}

				// A pending scene jump or error-page request becomes a return request, so the
				// screen leaves through the normal exit path.
				if
				(
							(true == ComDisp2DJumpSceneRequest.IsRequest())
						||	(true == ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				)
				{
					Req_ReturnButton();
				}
						
				// Only the first non-null parameter in this chain is dispatched per frame, with
				// return taking priority. The others stay pending and are checked again the next
				// time VIEW_ACTION runs.
				if(null != m_Req_ReturnButton_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
				}
				else if(null != m_Req_UnionUserTab_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_UNIONUSERTAB, Req_UnionUserTab_Reset);
				}
				else if(null != m_Req_FriendUserTab_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_FRIENDUSERTAB, Req_FriendUserTab_Reset);
				}
				else if(null != m_Req_RecvMailTab_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_RECVMAILTAB, Req_RecvMailTab_Reset);
				}
				else if(null != m_Req_Info_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_INFO, Req_Info_Reset);
				}
				else if(null != m_Req_ChangeSelectState_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_CHANGESELECTSTATE, Req_ChangeSelectState_Reset);
				}
				else if(null != m_Req_DeleteSelectMail_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_DELETESELECTMAIL, Req_DeleteSelectMail_Reset);
				}
				else if(null != m_Req_OpenAll_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_OPENALL, Req_OpenAll_Reset);
				}
				else if(null != m_Req_SelectAll_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_SELECTALL, Req_SelectAll_Reset);
				}
				else if(null != m_Req_SelectRecvMail_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_SELECTRECVMAIL, Req_SelectRecvMail_Reset);
				}
				else if(null != m_Req_SelectSendMail_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_SELECTSENDMAIL, Req_SelectSendMail_Reset);
				}
				else if(null != m_Req_NewMail_Param)
				{
					m_StepReq = StartRequest(eStep.REQ_NEWMAIL, Req_NewMail_Reset);
				}
			}break;

		case eStep.REQ_RETURNBUTTON:
			{
				// Marks the result as success with no message, then exits with the fade key set
				// here.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;

				if(null != m_ResultData)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}

				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}break;

		case eStep.REQ_UNIONUSERTAB:
			{
				// Each tab step clears the selection flags in both mail lists, so a selection does
				// not carry over to another tab. It then redraws through VIEW_START, which fetches
				// only the lists whose NeedNet flag is set.
				m_TabIndex = 3;
				for(int i = 0; i < m_WorkData.m_RecvMailList.Count; ++i)
				{
					m_WorkData.m_RecvMailList[i].m_Select = false;
				}
				
				for(int i = 0; i < m_WorkData.m_SendMailList.Count; ++i)
				{
					m_WorkData.m_SendMailList[i].m_Select = false;
				}
				
				m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

		case eStep.REQ_FRIENDUSERTAB:
			{
				m_TabIndex = 2;

				for(int i = 0; i < m_WorkData.m_RecvMailList.Count; ++i)
				{
					m_WorkData.m_RecvMailList[i].m_Select = false;
				}
				
				for(int i = 0; i < m_WorkData.m_SendMailList.Count; ++i)
				{
					m_WorkData.m_SendMailList[i].m_Select = false;
				}
				
				m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

		case eStep.REQ_RECVMAILTAB:
			{
				m_TabIndex = 0;
				for(int i = 0; i < m_WorkData.m_RecvMailList.Count; ++i)
				{
					m_WorkData.m_RecvMailList[i].m_Select = false;
				}
				
				for(int i = 0; i < m_WorkData.m_SendMailList.Count; ++i)
				{
					m_WorkData.m_SendMailList[i].m_Select = false;
				}
				
				m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

		case eStep.REQ_INFO:
			{
				// No work is done here; the info view starts on the next frame.
				m_StepReq = eStep.REQ_INFO_VIEW;
			}break;

		case eStep.REQ_INFO_VIEW:
			{
				// ダイアログ表示

                long l_send_userid = - 1;						// 相手
                // Tab 0 shows the sender of a received mail; any other tab shows the recipient of
                // a sent mail. The dialog is placed two layers above this screen's layer, so a
                // layer value of 5 puts it at 7.
                if(0 == m_TabIndex)
                {
                    l_send_userid = m_WorkData.m_RecvMailList[m_Req_Info_Param.m_Data_ListIndex].m_From_UserId;
                }
                else
                {
                    l_send_userid = m_WorkData.m_SendMailList[m_Req_Info_Param.m_Data_ListIndex].m_To_UserId;
                }

                m_StepReq = m_DialogWindow.StartDialog_UserInfo(eStep.REQ_INFO_VIEW_END, l_send_userid, true, (Render2DManager.eLayer)((int)m_Layer + 2), null);
			}break;

		case eStep.REQ_INFO_VIEW_END:
			{
				// Returns to VIEW_ACTION rather than VIEW_START, because viewing user info changes
				// no list and needs no redraw.
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
			}break;

		case eStep.REQ_CHANGESELECTSTATE:
			{
                // A selection change only needs a redraw. With no NeedNet flag set, VIEW_START
                // skips every fetch and just calls SetDisp again.
                m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

        case eStep.REQ_DELETESELECTMAIL:
			{
				// Builds the index list for the current tab. On the received tab it also records
				// whether any selected mail has reward state 2 or is unopened.
				ulong l_selectnum = 0;

                bool isFindRecvMailRewardState = false;
                bool isFindRecvMailNotOpen = false;

                m_Req_DeleteSelectMail_Param.m_Data_ListIndex_List = new List<int>();
                if (m_TabIndex == 0)
                {
                    for (int i = 0; i < m_WorkData.m_RecvMailList.Count; ++i)
                    {
                        if (m_WorkData.m_RecvMailList[i].m_Select == true)
                        {
                            l_selectnum++;

                            if (m_WorkData.m_RecvMailList[i].m_RewardState == 2)
                            {
                                isFindRecvMailRewardState = true;
                            }

                            if (m_WorkData.m_RecvMailList[i].m_IsOpened == false)
                            {
                                isFindRecvMailNotOpen = true;
                            }

                            m_Req_DeleteSelectMail_Param.m_Data_ListIndex_List.Add(i);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_WorkData.m_SendMailList.Count; ++i)
                    {
                        if (m_WorkData.m_SendMailList[i].m_Select == true)
                        {
                            l_selectnum++;
                            m_Req_DeleteSelectMail_Param.m_Data_ListIndex_List.Add(i);
                        }
                    }
                }

				// With nothing selected, the machine goes back to VIEW_ACTION with no dialog. If
				// any selected received mail has reward state 2, an OK-only dialog leads to the NO
				// step, so nothing is deleted. For example, two selected opened mails, one with
				// reward state 2, show that dialog. Otherwise unopened mail gets its own yes/no
				// label before the plain one.
				if(l_selectnum > 0)
				{
                    if (isFindRecvMailRewardState == true)
                    {
                        //報酬付きの受信メールを削除しようとしている
                        m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_DELETESELECTMAIL_NO, null, new Label_Id_And_Args(679), Render2DManager.eLayer.TOP, null);
                    }
                    else if (isFindRecvMailNotOpen == true)
                    {
                        //未開封を削除しようとしている
                        m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_DELETESELECTMAIL_YES, eStep.REQ_DELETESELECTMAIL_NO, new Label_Id_And_Args(678), Render2DManager.eLayer.TOP, null);
                    }
                    else
                    {
                        //普通に削除
                        m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_DELETESELECTMAIL_YES, eStep.REQ_DELETESELECTMAIL_NO, new Label_Id_And_Args(677), Render2DManager.eLayer.TOP, null);
                    }
				}
				else
				{
					m_StepReq = RequestFix(eStep.VIEW_ACTION);
				}
			}break;

		case eStep.REQ_DELETESELECTMAIL_YES:
			{
				// The dialog's yes choice passes through this step before the network request is
				// sent.
				m_StepReq = eStep.REQ_DELETESELECTMAIL_NET;
			}break;

		case eStep.REQ_DELETESELECTMAIL_NO:
			{
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
			}break;

		case eStep.REQ_DELETESELECTMAIL_NET:
			{
                // Sets the flag so the redraw after deletion resets the scroll view. The received
                // flag sent to the delete call follows the tab index.
                m_ScrollView_ResetRequest = true;
                if (m_TabIndex == 0)
                {
                    m_CallBack.Req_MailNet_DeleteMail(m_Req_DeleteSelectMail_Param.m_ResultData, m_WorkData, true, m_Req_DeleteSelectMail_Param.m_Data_ListIndex_List);
                }
                else
                {
                    m_CallBack.Req_MailNet_DeleteMail(m_Req_DeleteSelectMail_Param.m_ResultData, m_WorkData, false, m_Req_DeleteSelectMail_Param.m_Data_ListIndex_List);
                }

				// EndWaitNet holds the machine until IsBusy_Net reports false, then moves to
				// NET_END.
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_DELETESELECTMAIL_NET_END, m_CallBack.IsBusy_Net);
			}break;

		case eStep.REQ_DELETESELECTMAIL_NET_END:
			{
                // Only the current tab's list is marked for refetch, so VIEW_START reloads just
                // that one.
                if (m_TabIndex == 0)
                {
                    m_WorkData.m_NeedNet_RecvList = true;
                }
                else
                {
                    m_WorkData.m_NeedNet_SendList = true;
                }
				m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

		case eStep.REQ_SELECTRECVMAIL:
			{
				m_StepReq = eStep.REQ_SELECTRECVMAIL_VIEW;
			}break;

		case eStep.REQ_SELECTRECVMAIL_VIEW:
			{
                // The viewer is opened through the callback. StartDisp then waits until
                // IsBusy_MailDisp_MailView is false before the END step redraws through
                // VIEW_START.
                m_CallBack.Req_MailDisp_MailView(m_Req_SelectRecvMail_Param.m_ResultData, true, m_Req_SelectRecvMail_Param.m_Data_ListIndex_List);

				// ダイアログ表示
                m_StepReq = m_LayoutDataStepManager.StartDisp(eStep.REQ_SELECTRECVMAIL_VIEW_END, m_CallBack.IsBusy_MailDisp_MailView, false);
			}break;

		case eStep.REQ_SELECTRECVMAIL_VIEW_END:
			{
				m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

		case eStep.REQ_SELECTSENDMAIL:
			{
				m_StepReq = eStep.REQ_SELECTSENDMAIL_VIEW;
			}break;

		case eStep.REQ_SELECTSENDMAIL_VIEW:
			{
				m_CallBack.Req_MailDisp_MailView(m_Req_SelectSendMail_Param.m_ResultData, false, m_Req_SelectSendMail_Param.m_Data_ListIndex_List);

				// ダイアログ表示
                m_StepReq = m_LayoutDataStepManager.StartDisp(eStep.REQ_SELECTSENDMAIL_VIEW_END, m_CallBack.IsBusy_MailDisp_MailView, false);
			}break;

		case eStep.REQ_SELECTSENDMAIL_VIEW_END:
			{
				m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

		case eStep.REQ_OPENALL:
			{
				// Asks for confirmation first. Yes plays a sound and starts the opened request; no
				// returns to VIEW_ACTION.
				m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_OPENALL_YES, eStep.REQ_OPENALL_NO, new Label_Id_And_Args(670), Render2DManager.eLayer.TOP, null);
			}break;

		case eStep.REQ_OPENALL_YES:
			{
				Req_PlaySound(new CallBackSoundData(ComSound.eSeList.IMPORTANT1));

				m_StepReq = eStep.REQ_OPENALL_OPENED_NET;
			}break;

		case eStep.REQ_OPENALL_NO:
			{
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
			}break;

		case eStep.REQ_OPENALL_OPENED_NET:
			{
				// Collects the indices of unopened received mail. If there are none, no call is
				// made, but EndWaitNet still waits for the network to be idle.
				List<int> l_apply = new List<int>();
				for(int i = 0; i < m_WorkData.m_RecvMailList.Count; ++i)
				{
					if(false == m_WorkData.m_RecvMailList[i].m_IsOpened)
					{
						l_apply.Add(i);
					}
				}
				if(l_apply.Count > 0)
				{
					m_CallBack.Req_MailNet_Opened(m_Req_OpenAll_Param.m_ResultData, m_WorkData, l_apply);
				}

				// 通信終了待ち
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_OPENALL_OPENED_NET_END, m_CallBack.IsBusy_Net);
			}break;

		case eStep.REQ_OPENALL_OPENED_NET_END:
			{
				m_StepReq = eStep.REQ_OPENALL_REWARD_NET;
			}break;

		case eStep.REQ_OPENALL_REWARD_NET:
			{
				// Collects the received mails with reward state 2. If any exist, their rewards are
				// claimed and awaited; otherwise an OK dialog leads straight to the load list.
				List<int> l_apply = new List<int>();
				for(int i = 0; i < m_WorkData.m_RecvMailList.Count; ++i)
				{
					if(2 == m_WorkData.m_RecvMailList[i].m_RewardState)
					{
						l_apply.Add(i);
					}
				}
				if(l_apply.Count > 0)
				{
					m_CallBack.Req_MailNet_GetReward(m_Req_OpenAll_Param.m_ResultData, m_WorkData, l_apply);

					// 通信終了待ち
					m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_OPENALL_REWARD_NET_END, m_CallBack.IsBusy_Net);
				}
				else
				{
					// ダイアログ表示
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_OPENALL_LOADLIST, null, new Label_Id_And_Args(691), Render2DManager.eLayer.TOP, null);
				}
			}break;

		case eStep.REQ_OPENALL_REWARD_NET_END:
			{
				// Success shows one OK dialog. On failure, every result code except -20705, -20701
				// and -20706 sets l_check and shows an error dialog; those three go to the load
				// list silently. For example, -20104 shows the dialog and -20701 does not.
				if(m_Req_OpenAll_Param.m_ResultData.issuccess == true)
				{
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_OPENALL_LOADLIST, null, new Label_Id_And_Args(689), Render2DManager.eLayer.TOP, null);
				}
				else
				{
					bool l_check = false;
					if(m_Req_OpenAll_Param.m_ResultData.result_netresultcode == -20104)
					{
						l_check = true;
					}
					else if(m_Req_OpenAll_Param.m_ResultData.result_netresultcode == -20105)
					{
						l_check = true;
					}
					else if(m_Req_OpenAll_Param.m_ResultData.result_netresultcode == -20109)
					{
						l_check = true;
					}
					else if(m_Req_OpenAll_Param.m_ResultData.result_netresultcode == -20110)
					{
						l_check = true;
					}
					else if(m_Req_OpenAll_Param.m_ResultData.result_netresultcode == -20111)
					{
						l_check = true;
					}
					else if(m_Req_OpenAll_Param.m_ResultData.result_netresultcode == -20112)
					{
						l_check = true;
					}
					else if(m_Req_OpenAll_Param.m_ResultData.result_netresultcode == -20114)
					{
						l_check = true;
					}
					else if
					(
								(m_Req_OpenAll_Param.m_ResultData.result_netresultcode != -20705)
							&&	(m_Req_OpenAll_Param.m_ResultData.result_netresultcode != -20701)
							&&	(m_Req_OpenAll_Param.m_ResultData.result_netresultcode != -20706)
					)
					{
						l_check = true;
					}
					if(true == l_check)
					{
						// ダイアログ表示
						m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_OPENALL_LOADLIST, null, new Label_Id_And_Args(690), Render2DManager.eLayer.TOP, null);
					}
					else
					{
						m_StepReq = eStep.REQ_OPENALL_LOADLIST;
					}
				}
				// The received list is flagged for refetch on every path, so the final VIEW_START
				// shows the updated open and reward state.
				m_WorkData.m_NeedNet_RecvList = true;
			}break;

		case eStep.REQ_OPENALL_LOADLIST:
			{
				// The load list is built and asked to display, then awaited in the next step.
				m_ComDisp2DLoadList = new ComDisp2DLoadList(LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM), VillageDefine.VillageMain);
				m_ComDisp2DLoadList.SetRequest(true, true, true);
				m_ComDisp2DLoadList.SetDispReq();

				m_StepReq = eStep.REQ_OPENALL_LOADLIST_WAIT;
			}break;

		case eStep.REQ_OPENALL_LOADLIST_WAIT:
			{
				// Ticks the load list each frame until its input type is EXIT, then finishes and
				// releases it. A null load list also moves straight on to the end step.
				if(m_ComDisp2DLoadList != null)
				{
					m_ComDisp2DLoadList.ContMain();
					if(m_ComDisp2DLoadList.InputType == ComDisp2DLoadList.eInputType.EXIT)
					{
						m_ComDisp2DLoadList.SetFinish();
						m_ComDisp2DLoadList = null;
					}
				}
				if(m_ComDisp2DLoadList == null)
				{
					m_StepReq = eStep.REQ_OPENALL_END;
				}
			}break;

		case eStep.REQ_OPENALL_END:
			{
                // Redraws through VIEW_START so the refetched received list is shown.
                m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

		case eStep.REQ_SELECTALL:
			{
				//全選択、全解除の切り替え
				m_LayoutData.SetDisp_SelectAll();

				// Redraws through VIEW_START so the new selection state is displayed.
				m_StepReq = RequestFix(eStep.VIEW_START);
			}break;

		case eStep.REQ_NEWMAIL:
			{
				// Works like the return button, but also sets the scene change to Mail_UserSelect,
				// so the caller moves to another scene after the exit finishes.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;

				if(null != m_ResultData)
				{
					m_ResultData.issuccess = true;
					m_ResultData.scenechange = CallBackResultData.eSceneChange.Mail_UserSelect;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}

				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}break;

		}

		// 表示してるものに計算してもらう必要があるものがあれば

		if(null != m_LayoutData)
		{
			// The layout is ticked after the step logic on every non-idle frame, using the
			// caller's flag.
			m_LayoutData.ContMain(bUicOff);
		}

		// Network processing runs last each frame, after any requests issued by this frame's step.
		m_CallBack.ContNetMain();

		return(true);
	}
}
