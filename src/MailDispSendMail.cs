/*
 * Runs a mail-compose screen as a step machine that advances once per ContMain call. DispStart
 * stores the arguments and queues STEP_LOAD. The layout reports user actions through the public
 * Req_* methods, which only record a parameter object. VIEW_ACTION turns one pending record per
 * frame into a request branch, and StartRequest and RequestFix bracket that branch. Dialogs and
 * layout sub-steps run through shared managers that write the next step back into m_StepReq.
 * Exiting passes through STEP_EXITSTART and STEP_EXITWAIT, which clear all state and return to
 * NONE so that IsBusy reports idle.
 */
using System;

public class MailDispSendMail : ILayoutDataReturnButton, IMailLayoutDataSendMail, IMailLayoutDataSendMailOneLineItem, IMailLayoutDataSendMailRoot
{
	public const string s_MyClassName = "MailDispSendMail";

	//----------------------------------------------------------------
	// ステップ.
	//----------------------------------------------------------------
	private enum eStep : int
	{
		NONE = 0,
		STEP_EXITSTART = 1,
		STEP_EXITWAIT = 2,
		STEP_DIALOGWAIT = 3,
		STEP_LAYOUTACTION = 4,
		STEP_LOAD = 5,
		STEP_INIT = 6,
		VIEW_START = 7,
		VIEW_ACTION = 8,
		REQ_RETURNBUTTON = 9,
		REQ_RETURNBUTTON_WAIT = 10,
		REQ_INFO = 11,
		REQ_INFO_VIEW = 12,
		REQ_INFO_VIEW_END = 13,
		REQ_SENDMAIL = 14,
		REQ_SENDMAIL_NET = 15,
		REQ_SENDMAIL_NET_END = 16,
		REQ_SENDMAIL_OK = 17,
		REQ_SENDMAIL_ERRORDIALOG = 18,
		REQ_SENDMAIL_END = 19,
		REQ_SENDMAIL_CLOSE = 20,
		REQ_SENDMAIL_CLOSE_WAIT = 21,
		REQ_EDIT = 22,
		REQ_EDIT_OK = 23,
		REQ_EDIT_CANCEL = 24,
		NUM = 25,
	};

	//----------------------------------------------------------------
	// リクエスト.
	//----------------------------------------------------------------
	class Req_ReturnButton_Param		// 戻る.
	{
		public Req_ReturnButton_Param(){}
	};	
	class Req_Info_Param		// ユーザー詳細.
	{
		public CallBackResultData	m_ResultData;
		public long					m_UserId = -1L;
		public Req_Info_Param(CallBackResultData a_resultdata, long a_userid)
		{
			m_ResultData	= a_resultdata;
			m_UserId		= a_userid;
		}
	};	
	class Req_SendMail_Param	// メールを送る.
	{
		public CallBackResultData	m_ResultData;
		public string[]				m_Body;
		public long					m_UserId = -1L;
		public Req_SendMail_Param(CallBackResultData a_resultdata, string[] a_body, long a_userid)
		{
			m_ResultData	= a_resultdata;
			m_Body			= a_body;
			m_UserId		= a_userid;
		}
	};	
	class Req_Edit_Param		// 編集.
	{
		public string[]	m_Body;
		public Req_Edit_Param(string[] a_body)
		{
			m_Body = a_body;
		}
	};	

	/// <summary>
	/// Holds NUM only until the constructor assigns the real layer; SetLayer can change it later.
	/// </summary>
	private Render2DManager.eLayer		m_Layer		= Render2DManager.eLayer.NUM;

	private MailTool.MailWorkData		m_WorkData;			// メール・ワークデータ.
	private CallBackResultData			m_ResultData;		// 戻り値.
	private ComDisp2DDefaultCallBack	m_CallBack			= null;
	
	// ダイアログウインドウマネージャー.
	private LayoutData_DialogStepManager<eStep>	m_DialogWindow;

	// レイアウトデータの管理.
	private LayoutDataStepManager<eStep>		m_LayoutDataStepManager;
	
	/// <summary>
	/// Writes go to m_StepReq and take effect at the start of the next ContMain, which copies it
	/// into m_Step and resets m_SubStep to 0.
	/// </summary>
	private eStep	m_Step;
	private eStep	m_StepReq;
	private int		m_SubStep;
	/// <summary>
	/// When set, the next ContMain increments m_SubStep; a step change in the same call resets it
	/// to 0 afterwards.
	/// </summary>
	private bool	m_SubStepReq;
	
	private MailLayoutDataSendMailRoot		m_LayoutData;	
	private bool							m_DispLayout;
	
	//--------.
	// 退出.
	//--------.
	private string			m_Exit_FadeKey		= null;
	private int				m_Exit_DelayCount	= 0;

	//--------.
	// 要求処理.
	//--------.
	private Call_RequestFix		m_Call_RequestFix	= null;		// 内部IDなど(ここで自分以外の物を設定しては行けない).
	private delegate void Call_RequestFix();
	// コールバック処理.
	private string[]			m_Body				= null;
	private long				m_UserId			= -1L;
	private string				m_OpenUserId		= null;
	private string				m_UserName			= null;

	//--------------------------------.
	//	要求パラメータ.
	//--------------------------------.
	private Req_ReturnButton_Param	m_Req_ReturnButton_Param	= null;
	private Req_Info_Param			m_Req_Info_Param			= null;
	private Req_SendMail_Param		m_Req_SendMail_Param		= null;
	private Req_Edit_Param			m_Req_Edit_Param			= null;

	//------------.
	//	処理関数.
	//------------.
	public MailDispSendMail(MailTool.MailWorkData	a_workdata,
							ComDisp2DDefaultCallBack		a_callback,
							Render2DManager.eLayer			a_layer)
	{
		//--------.
		// 初期化.
		//--------.
		m_WorkData		= a_workdata;
		m_CallBack		= a_callback;		

		// ダイアログウインドウ準備.
		m_DialogWindow	= new LayoutData_DialogStepManager<eStep>(
							m_CallBack,
							eStep.NUM,
							eStep.STEP_DIALOGWAIT);
		
		m_Layer			= a_layer;
		
		m_LayoutData			= null;
		m_LayoutDataStepManager	= null;

		m_Step    = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;
		
		//--------.
		// 終了.
		//--------.
		m_Exit_FadeKey		= null;
		m_Exit_DelayCount	= 0;

		// 終了.
		EndStartClear();
	}

	//--------------------------------.
	// リクエスト.
	//--------------------------------.
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}
	
	/// <summary>
	/// Must follow a StartRequest, since the delegate is invoked without a null check. Input stays
	/// disabled, and VIEW_ACTION re-enables it on its first sub step.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}

	// 効果音の再生をリクエスト.
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}

	//--------------------------------.
	// 戻る.
	//--------------------------------.
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	// 閉じる.
	public void Req_ReturnButton()
	{
		// The keyboard cooldown is set only when the request is actually recorded.
		if(m_Req_ReturnButton_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}

	//--------------------------------.
	// ユーザー詳細.
	//--------------------------------.
	private void Req_Info_Reset()
	{
		m_Req_Info_Param = null;
	}
	public void Req_Info(long a_userid)
	{
		if(m_Req_Info_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();
			m_Req_Info_Param = new Req_Info_Param(new CallBackResultData(), a_userid);
		}
	}

	//--------------------------------.
	// メールを送る.
	//--------------------------------.
	private void Req_SendMail_Reset()
	{
		m_Req_SendMail_Param = null;
	}
	// 送る.
	public void Req_SendMail(string[] a_body, long a_userid)
	{
		if(m_Req_SendMail_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();
			m_Req_SendMail_Param = new Req_SendMail_Param(new CallBackResultData(), a_body, a_userid);
		}
	}

	//--------------------------------.
	// 編集.
	//--------------------------------.
	private void Req_Edit_Reset()
	{
		m_Req_Edit_Param = null;
	}
	// 編集.
	public void Req_Edit(string[] a_body)
	{
		if(m_Req_Edit_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();
			m_Req_Edit_Param = new Req_Edit_Param(a_body);
		}
	}

	//--------------------------------.
	// 開始(継承クラスの中で呼ぶ場合もあり).
	//--------------------------------.
	public void InitStart()
	{
	}
	
	/// <summary>
	/// Releases the layout but leaves the step state untouched; a later STEP_LOAD would create a
	/// new layout.
	/// </summary>
	public void SetFinish()
	{
		// レイアウトの終了.
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}
	
	// 終了時、開始時のクリア.
	private void EndStartClear()
	{
		m_DispLayout = false;
		m_ResultData = null;
		m_Call_RequestFix	= null;
		
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;

		m_Body			= null;
		m_UserId		= -1L;
		m_OpenUserId	= null;
		m_UserName		= null;
	
		Req_ReturnButton_Reset();
		Req_Info_Reset();
		Req_SendMail_Reset();
		Req_Edit_Reset();
	}

	// シーンを切り替え中に操作出来なくする必要があるか、制御.
	public void SetMustDisableEvent(bool a_flag)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}
	// 最前面へ.
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
		if(m_LayoutData != null)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}

	// 開始.
	public bool DispStart(CallBackResultData a_resultdata, string[] a_body, long a_userid, string a_openuserid, string a_username)
	{
		// Accepted only when both the current and the requested step are NONE. Otherwise it
		// returns false and the running screen keeps its arguments.
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;

			EndStartClear();
			m_ResultData	= a_resultdata;
			m_Body			= a_body;
			m_UserId		= a_userid;
			m_OpenUserId	= a_openuserid;
			m_UserName		= a_username;
			return true;
		}
		return false;
	}
	// 処理中か？(true = 処理中か退出中).
	public bool IsBusy(bool a_complete_stop)
	{
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			return false;
		}
		else if(m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false)
		{
			return false;
		}
		return true;
	}

	// GUIメイン.
	public void ContGuiMain()
	{
		// ダイアログウインドウ.
		m_DialogWindow.Action_GuiMain();

		// レイアウトデータ制御 GUIメイン.
		if(m_LayoutData != null)
		{
			m_LayoutData.ContGuiMain();
		}
	}
	// メイン.
	public bool ContMain(bool a_uic_flag)
	{
		bool l_uic_flag = a_uic_flag;
		
		// ステップの切り替わり.
		if(m_SubStepReq == true)
		{
			m_SubStepReq = false;
			m_SubStep++;
		}
		if( m_Step != m_StepReq )
		{
			m_Step    = m_StepReq;
			m_SubStep = 0;
		}
		if(m_Step == eStep.NONE)
		{
			return false;
		}
		
		// エラーメッセージでジャンプ処理が入る場合.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch(m_Step)
		{
		//--------.
		// 終了.
		//--------.
		case eStep.STEP_EXITSTART:	// 開始.
			// Waits for any running fade. With no fade key set, the exit is immediate. Otherwise
			// FadeCheck decides whether to fade out, and the layout starts disabling with the
			// stored delay.
			if(m_SubStep == 0)
			{
				if(Fader.ChkFadeNow())
				{
					break;
				}
				
				// フェードの判定.
				bool l_fade_out = false;
				if(m_Exit_FadeKey != null)
				{
					m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref l_fade_out);
					if(m_LayoutData != null)
					{
						m_LayoutData.DisableStart(l_fade_out, m_Exit_DelayCount);
					}
				}

				if(l_fade_out == true)
				{
					m_SubStepReq = true;
				}
				else
				{
					// いきなり終了して良い.
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			else if(m_SubStep == 1)
			{
				if(Fader.ChkFadeNow())
				{
					break;
				}
				
				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;
			
		case eStep.STEP_EXITWAIT:	// 終了待ち.
			// Waits until the layout has finished disabling, then clears everything. NONE makes
			// IsBusy false and lets DispStart be accepted again.
			if(m_LayoutData != null && m_LayoutData.IsDisableNow())
			{
				break;
			}
			
			EndStartClear();
			m_StepReq = eStep.NONE;
			break;
		//--------.
		// 共通処理.
		//--------.
		case eStep.STEP_DIALOGWAIT:
			// The dialog manager writes the step chosen when the dialog was started back into
			// m_StepReq once it finishes.
			m_DialogWindow.Action_Main(ref m_StepReq);
			break;
			
		case eStep.STEP_LAYOUTACTION:
			if(m_LayoutDataStepManager != null)
			{
				// Null only if no load has happened yet; the manager is created in STEP_LOAD.
				m_LayoutDataStepManager.Action(ref m_StepReq);
			}
			break;
		//--------.
		// メイン処理.
		//--------.
		case eStep.STEP_LOAD:		// ロード.
			// The layout is created only when absent, but the step manager is rebuilt on every
			// load.
			if(m_SubStep == 0)
			{
				if(m_LayoutData == null)
				{
					Layout2TouchManager l_touch_manager = null;
					m_CallBack.GetTouchManager(s_MyClassName, ref l_touch_manager);
					m_LayoutData = new MailLayoutDataSendMailRoot(m_WorkData,
														this,
														m_Layer,
														m_CallBack.GetLayoutItemCollector(),
														l_touch_manager);
					m_LayoutData.InitStart();
				}
				
				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);
				
				m_SubStepReq = true;
			}
			else if(m_SubStep == 1)
			{
				// Stays on this sub step until the fade, network traffic and layout creation have
				// all finished.
				if(Fader.ChkFadeNow())
				{
					break;
				}
				
				// 通信判定.
				if(m_CallBack.IsBusy_Net() == true)
				{
					break;
				}
				// 生成中.
				if(m_LayoutData != null && m_LayoutData.IsInitNow() == true)
				{
					break;
				}
				
				m_StepReq = eStep.STEP_INIT;
			}
			break;
			
		case eStep.STEP_INIT:		// 初期化.
			if(m_SubStep == 0)
			{
				m_StepReq = eStep.VIEW_START;
				
				if(m_LayoutData != null)
				{
					// The body is pushed before display so the first frame shown already contains
					// it.
					m_LayoutData.SetDisp_Body(m_Body);
				}
			}
			break;

		case eStep.VIEW_START:		// 表示開始.
			if(m_SubStep == 0)
			{
				if(Fader.ChkFadeNow())
				{
					break;
				}
				
				// 通信判定.
				if(m_CallBack.IsBusy_Net() == true)
				{
					break;
				}

				if(m_LayoutData != null)
				{
					// Runs on every return to VIEW_START after the info, edit and send-error
					// branches. The open animation plays only once, because m_DispLayout stays
					// true until a close branch clears it.
					m_LayoutData.SetDisp(true, m_UserId, m_OpenUserId, m_UserName);
				}
				if(m_DispLayout == false)
				{
					m_DispLayout = true;
					if(m_LayoutData != null)
					{
						m_LayoutData.SetDisp_SetOpenAnime();
					}
				}
				
				m_StepReq = eStep.VIEW_ACTION;
			}
			break;
			
		case eStep.VIEW_ACTION:		// 通常時.
			if(m_SubStep == 0)
			{
				// フェードインの要求を出す。何かやり取りした時はループするので注意.
				bool l_fade_in = false;
				// Runs only on sub step 0. Later frames stay on sub step 1 and only poll for
				// requests, so input is re-enabled once per entry.
				m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref l_fade_in);
				if(l_fade_in == true)
				{
					if(Fader.ChkFadeOut() == true)
					{
						Fader.StartFadeIn();
					}
				}
				if(m_LayoutData != null)
				{
					m_LayoutData.SetInput(true);
				}
				
				m_SubStepReq = true;
			}
			
			// エラーのメッセージでページを離れる際に入る.
			if(ComDisp2DJumpSceneRequest.IsRequest() == true || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				Req_ReturnButton();
			}

			//--------.
			// 要求.
			//--------.
			if(m_Req_ReturnButton_Param != null)		// 戻る.
			{
				m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
			}
			else if(m_Req_Info_Param != null)			// ユーザー詳細.
			{
				m_StepReq = StartRequest(eStep.REQ_INFO, Req_Info_Reset);
			}
			else if(m_Req_SendMail_Param != null)		// メールを送る.
			{
				m_StepReq = StartRequest(eStep.REQ_SENDMAIL, Req_SendMail_Reset);
			}
			else if(m_Req_Edit_Param != null)			// 編集.
			{
				m_StepReq = StartRequest(eStep.REQ_EDIT, Req_Edit_Reset);
			}
			break;
		//--------.
		// 要求.
		//--------.
		case eStep.REQ_RETURNBUTTON:				// 閉じるアニメ開始.
			if(m_DispLayout == true)
			{
				m_DispLayout = false;
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			
			m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			break;
		case eStep.REQ_RETURNBUTTON_WAIT:			// 閉じるアニメ終了待ち.
			// Waits for the close animation. The caller's result is marked successful even though
			// the user only went back.
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true)
			{
				break;
			}
			
			// 退出開始.
			m_Exit_FadeKey      = "FADEKEY_NONE";
			m_Exit_DelayCount   = -1;
			
			// 成功.
			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			
			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;
		case eStep.REQ_INFO:						// ユーザー詳細.
			m_StepReq = eStep.REQ_INFO_VIEW;
			break;
		case eStep.REQ_INFO_VIEW:					// ユーザー詳細 表示要求.
			// Enum arithmetic places the user dialog two layers above this screen.
			m_StepReq = m_DialogWindow.StartDialog_UserInfo(	eStep.REQ_INFO_VIEW_END,
																m_Req_Info_Param.m_UserId,
																true,
																m_Layer + 2,
																null);
			break;
		case eStep.REQ_INFO_VIEW_END:				// ユーザー詳細 表示終了.
			// 元に戻る.
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;
		case eStep.REQ_SENDMAIL:					// メールを送る.
			m_StepReq = eStep.REQ_SENDMAIL_NET;
			break;
		case eStep.REQ_SENDMAIL_NET:				// メールを送る.ネット.
			// Joins the lines with "\n". For example, {"a","b","c"} gives "a\nb\nc", and an empty
			// array sends an empty string.
			string l_body_sum = string.Empty;
			for(int i = 0;i < m_Req_SendMail_Param.m_Body.Length; i++)
			{
				if(i == 0)
				{
					l_body_sum = m_Req_SendMail_Param.m_Body[i];
				}
				else
				{
					l_body_sum += "\n" + m_Req_SendMail_Param.m_Body[i];
				}
			}
			
			m_CallBack.Req_MailNet_SendMail(m_Req_SendMail_Param.m_ResultData,
											m_WorkData,
											l_body_sum,
											m_Req_SendMail_Param.m_UserId);
		
			// 次の処理を待つ.
			m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_SENDMAIL_NET_END, m_CallBack.IsBusy_Net);
			break;
		case eStep.REQ_SENDMAIL_NET_END:			// メールを送る.ネット終了.
			// リストを最新にするように依頼.
			m_WorkData.m_NeedNet_SendList = true;
	
			// ネット完了待ち.
			CallBackResultData l_result_data = m_Req_SendMail_Param.m_ResultData;
			// Success shows a confirmation dialog before closing. Failure goes straight to
			// closing. Both paths end with m_ResultData marked successful.
			if(l_result_data.issuccess == true)	// 送信成功.
			{
				// メールを送る完了のメッセージ.
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(	eStep.REQ_SENDMAIL_OK,
																	null,
																	new Label_Id_And_Args(672),
																	Render2DManager.eLayer.TOP,
																	null);
			}
			else								// 送信失敗.
			{
				// 閉じる
				m_StepReq = eStep.REQ_SENDMAIL_CLOSE;
			}
			break;
		case eStep.REQ_SENDMAIL_OK:					// メールを送る OK.
			// 閉じる
			m_StepReq = eStep.REQ_SENDMAIL_CLOSE;
			break;
		case eStep.REQ_SENDMAIL_CLOSE:
			if(m_DispLayout == true)
			{
				m_DispLayout = false;
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			
			m_StepReq = eStep.REQ_SENDMAIL_CLOSE_WAIT;
			break;
		// Same exit sequence as the return branch. RequestFix here runs Req_SendMail_Reset.
		case eStep.REQ_SENDMAIL_CLOSE_WAIT:
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true)
			{
				break;
			}
			
			// 退出開始.
			m_Exit_FadeKey      = "FADEKEY_NONE";
			m_Exit_DelayCount   = -1;
			
			// 成功.
			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			
			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;
		// Shows an OK dialog. REQ_SENDMAIL_END then finishes the request and returns to VIEW_START
		// with the screen still open.
		case eStep.REQ_SENDMAIL_ERRORDIALOG:		// メールを送る.
			// エラーのメッセージ.
			m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(	eStep.REQ_SENDMAIL_END,
																null,
																new Label_Id_And_Args(518),
																Render2DManager.eLayer.TOP,
																null);
			break;
		case eStep.REQ_SENDMAIL_END:		// メールを送る.終了.
			// 元に戻る.
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;
		case eStep.REQ_EDIT:				// 文章編集.
			// Builds the editable text by joining the lines with "\n", the same way the send
			// branch does.
			string text = string.Empty;
			for(int i = 0;i < m_Req_Edit_Param.m_Body.Length; i++)
			{
				if(i == 0)
				{
					text = m_Req_Edit_Param.m_Body[i];
				}
				else
				{
					text += "\n" + m_Req_Edit_Param.m_Body[i];
				}
			}
			
			// 編集.
			m_StepReq = m_DialogWindow.StartDialog_Input_Mail(	eStep.REQ_EDIT_OK,
																eStep.REQ_EDIT_CANCEL,
																text,
																100,
																new Label_Id_And_Args(517),
																Render2DManager.eLayer.TOP,
																null);
			break;
		case eStep.REQ_EDIT_OK:				// OK.
			// Splitting on both characters without removing empty entries turns "a\r\nb" into
			// {"a","","b"}.
			m_Body = m_DialogWindow.GetResultString().Split(new char[] { '\n', '\r' } );
			if(m_LayoutData != null)
			{
				m_LayoutData.SetDisp_Body(m_Body);
			}
			
			// 元に戻る.
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;
		case eStep.REQ_EDIT_CANCEL:			// CANCEL.
			// 元に戻る.
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;
		}
		
		// レイアウトデータ制御の更新.
		if(m_LayoutData != null)
		{
			// Runs on every active frame after the switch, including frames where a case broke
			// early while waiting.
			m_LayoutData.ContMain(l_uic_flag);
		}

		// APIのメインを呼ぶ.
		m_CallBack.ContNetMain();

		return true;
	}
}
