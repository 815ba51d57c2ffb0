/*
 * Runs a frame-driven step machine for a union creation window. DispStart queues STEP_LOAD, and
 * each ContMain call applies the queued step, builds and opens the layout root, and then in
 * VIEW_ACTION turns pending request objects into request steps. The layout fills those objects
 * through Req_ReturnButton, Req_SelectEmblem and Req_Decide. A decide runs an NG-word check, a
 * create call and a polled union-id lookup before closing with a scene-change result. Every path
 * ends through STEP_EXITSTART and STEP_EXITWAIT, then EndStartClear and NONE, which makes IsBusy
 * false and lets DispStart be accepted again.
 */
using UnityEngine;

//====================================================================================
// ユニオン作成ウィンドウ
//====================================================================================
public class MakeUnionDispMakeWindow : ILayoutDataReturnButton
                                     , IMakeUnionLayoutDataMakeWindow
                                     , IMakeUnionLayoutDataMakeWindowRoot
{
	//--------------------------------------------------------
	// 変数
	//--------------------------------------------------------
	public const string s_MyClassName = "MakeUnionDispMakeWindow";				// デバッグ用クラス名。仮想関数コール時引数

	/// <summary>
	/// Shared with the layout root and with the network calls; REQ_DECIDE_CHECK_NET_END reads its
	/// m_UnionId to confirm that the union exists.
	/// </summary>
	private MakeUnionTool.MakeUnionWorkData					m_WorkData		= null;
	/// <summary>
	/// Supplied by DispStart and filled in only on the return and close paths; EndStartClear sets
	/// it back to null.
	/// </summary>
	private CallBackResultData								m_ResultData	= null;		// 戻り値用の処理結果データ
	private	ComDisp2DDefaultCallBack						m_CallBack		= null;		// このシーン経由で各画面の呼び出し領域も依存されるためここで宣言
	/// <summary>
	/// Dialogs park the machine in STEP_DIALOGWAIT, where Action_Main gets m_StepReq by reference
	/// so it can write the step to resume at.
	/// </summary>
	private	LayoutData_DialogStepManager<eStep>				m_DialogWindow;
	/// <summary>
	/// Built in STEP_LOAD; drives STEP_LAYOUTACTION and provides EndWaitNet for the network steps.
	/// </summary>
	private	LayoutDataStepManager<eStep>					m_LayoutDataStepManager	= null;
	private	Render2DManager.eLayer							m_Layer			= Render2DManager.eLayer.NUM;
	//--------------------------------------------------------
	private	eStep											m_Step			= eStep.NONE;
	/// <summary>
	/// The step to move to. Writes take effect only at the start of the next ContMain, so a change
	/// made in one frame runs its step in the following frame with m_SubStep reset to 0.
	/// </summary>
	private	eStep											m_StepReq		= eStep.NONE;
	private	int												m_SubStep		= 0;
	/// <summary>
	/// Advances m_SubStep by one at the start of the next ContMain. If a step change is applied in
	/// that same frame, the reset to 0 comes after the increment and wins.
	/// </summary>
	private	bool											m_SubStepReq		= false;
	//--------------------------------------------------------
	private	MakeUnionLayoutDataMakeWindowRoot				m_LayoutData	= null;
	/// <summary>
	/// Tracks whether the open animation has run, so the close animation is started once per
	/// display.
	/// </summary>
	private	bool											m_DispLayout	= false;
	/// <summary>
	/// A null key skips the fade check in STEP_EXITSTART, so the exit goes straight to
	/// STEP_EXITWAIT; the delay count is passed to DisableStart together with it.
	/// </summary>
	private string											m_Exit_FadeKey	= null;
	private int												m_Exit_DelayCount = 0;

	//--------------------------------------------------------
	// インナークラス
	//--------------------------------------------------------
	private	delegate void Call_RequestFix();


	//--------------------------------------------------------
	// 各種要求
	//--------------------------------------------------------
	// 要求を出す時に親のリクエストをクリアしておいて希望の状態を作る
	private Call_RequestFix						m_Call_RequestFix	= null;
	/// <summary>
	/// Begins a request: it disables input and stores the callback that RequestFix will run when
	/// the request ends, then returns the step to move to.
	/// </summary>
	private eStep StartRequest(eStep a_step_to , Call_RequestFix a_callback)
	{
		if (m_LayoutData != null) { m_LayoutData.SetInput(false); }	// この下のハンドリングでは常にコールバック判定で内部フラグのみいじっているのでここでfalse;
		// Clearing before adding leaves the delegate holding only this callback, so any earlier
		// unfinished reset is dropped.
		m_Call_RequestFix	= null;
		m_Call_RequestFix	+= a_callback;
		return(a_step_to);
	}
	/// <summary>
	/// Ends a request by running the stored reset, which nulls that request's param so that
	/// VIEW_ACTION does not dispatch it again. It must follow a StartRequest, because invoking a
	/// null delegate throws.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		if (m_LayoutData != null) { m_LayoutData.SetInput(false); }	// この下のハンドリングでは常にコールバック判定で内部フラグのみいじっているのでここでfalse;
		m_Call_RequestFix();
		m_Call_RequestFix	= null;
		return(a_step_to);
	}

	//--------------------
	// 他
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		// Forwards straight to the scene callback.
		m_CallBack.PlaySound(a_sounddata);
	}

	//--------------------
	// 戻る
	private class	Req_ReturnButton_Param
	{
	}
	/// <summary>
	/// The class carries no data; a non-null value only marks a return as pending.
	/// </summary>
	Req_ReturnButton_Param			m_Req_ReturnButton_Param = null;
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param	= null;
	}
	public void Req_ReturnButton()
	{
		// A second press made before the first is handled is ignored, and the keyboard cooldown is
		// set only for the first.
		if (m_Req_ReturnButton_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();
			m_Req_ReturnButton_Param	= new Req_ReturnButton_Param();
		}
	}

	//--------------------
	// 紋章選択
	private class	Req_SelectEmblem_Param
	{
		public	CallBackResultData		m_ResultData		= null;
		public	UnionEmblemParam						m_UnionEmblemParam		= null;

		public	Req_SelectEmblem_Param(CallBackResultData	a_resultdata	, UnionEmblemParam	a_unionemblemparam)
		{
			m_ResultData		= a_resultdata;
			m_UnionEmblemParam		= a_unionemblemparam;
		}
	}
	Req_SelectEmblem_Param					m_Req_SelectEmblem_Param = null;
	private void Req_SelectEmblem_Reset()
	{
		m_Req_SelectEmblem_Param	= null;
	}
	public void Req_SelectEmblem(UnionEmblemParam	a_unionemblemparam)
	{
		// Same guard as the return request: while one selection is pending, later ones are
		// dropped.
		if (m_Req_SelectEmblem_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();
			// Each request gets its own fresh result object.
			m_Req_SelectEmblem_Param	= new Req_SelectEmblem_Param(new CallBackResultData(),
				a_unionemblemparam
				);
		}
	}
	//----
	// 决定
	//----
	private class	Req_Decide_Param
	{
		public	CallBackResultData	m_ResultData			= null;
		public	string				m_UnionName				= null;
		public	UnionEmblemParam	m_UnionEmblemParam		= null;
		public	string				m_RecruitText			= null;
		public	bool				m_IsRecruit				= false;
		public	bool				m_IsAutoJoin			= false;
		/// <summary>
		/// Counts how many union-id polls have been sent; it also sets the wait length in
		/// REQ_DECIDE_CHECK_NET.
		/// </summary>
		public	int					m_CheckRetry			= 0;

		public	Req_Decide_Param(CallBackResultData	a_resultdata, string a_unionname ,UnionEmblemParam a_unionemblemparam ,string a_recruittext, bool a_isrecruit ,bool a_isautojoin)
		{
			m_ResultData		= a_resultdata;
			m_UnionName			= a_unionname;
			m_UnionEmblemParam	= a_unionemblemparam;
			m_RecruitText		= a_recruittext;
			m_IsRecruit			= a_isrecruit;
			m_IsAutoJoin		= a_isautojoin;
			m_CheckRetry		= 0;
		}
	}
	Req_Decide_Param			m_Req_Decide_Param		= null;
	private void Req_Decide_Reset()
	{
		m_Req_Decide_Param		= null;
	}
	public void Req_Decide(string a_unionname ,UnionEmblemParam a_unionemblemparam ,string a_recruittext, bool a_isrecruit ,bool a_isautojoin)
	{
		// Only the first decide is kept until VIEW_ACTION dispatches it and the request's reset
		// clears it.
		if (m_Req_Decide_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();
			m_Req_Decide_Param	= new Req_Decide_Param(new CallBackResultData() ,a_unionname ,a_unionemblemparam ,a_recruittext,a_isrecruit ,a_isautojoin);
		}
	}


	//--------------------------------------------------------
	// システム
	//--------------------------------------------------------

	// コンストラクタ
	public MakeUnionDispMakeWindow(
		MakeUnionTool.MakeUnionWorkData	a_workdata
		, ComDisp2DDefaultCallBack	a_callback
		,Render2DManager.eLayer		a_layer
		)
	{
		m_WorkData				= a_workdata;
		m_CallBack				= a_callback;
		// STEP_DIALOGWAIT is the step the machine waits in while a dialog is shown.
		m_DialogWindow			= new LayoutData_DialogStepManager<eStep>(m_CallBack ,eStep.NUM ,eStep.STEP_DIALOGWAIT);
		m_Layer					= a_layer;
		m_LayoutData			= null;
		m_LayoutDataStepManager	= null;
		//-------------------------
		m_Step					= eStep.NONE;
		m_StepReq				= eStep.NONE;
		m_SubStep				= 0;
		m_SubStepReq			= false;
		//--------------------------
		m_Exit_FadeKey			= null;
		m_Exit_DelayCount		= 0;
		// Also clears all request params, so no request is pending before the first display.
		EndStartClear();
	}


	//----------------------------------------------------------------
	// 初期化用呼び出し
	//----------------------------------------------------------------
	// 初期化の開始
	public void InitStart()
	{
	}
	
	// FIXコール(テストなどで画面作って終わるコードにも使える)
	public void SetFinish()
	{
		// Releases the layout without touching the step state.
		if (m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData	= null;
		}
		m_LayoutDataStepManager	= null;
	}

	// 終了時にクリアすべきリソース的なもの
	private void EndStartClear()
	{
		//--------------------------------
		m_DispLayout			= false;
		m_ResultData			= null;
		m_Call_RequestFix		= null;
		// Finishing the layout here means each DispStart rebuilds it in STEP_LOAD.
		if (m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData		= null;
		}
		m_LayoutDataStepManager	= null;
		//---------------------
		Req_ReturnButton_Reset();
		Req_SelectEmblem_Reset();
		Req_Decide_Reset();
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		if (m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	public void SetLayer(Render2DManager.eLayer	a_layer)
	{
		m_Layer			= a_layer;
		if (m_LayoutData != null)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}

	// 表示開始
	public bool DispStart(
		 CallBackResultData	a_resultdata
		)
	{
		//--- 正常へ
		if(	 m_StepReq == eStep.NONE
		   && m_Step    == eStep.NONE
		){
			// Accepted only while fully idle, otherwise false is returned. EndStartClear runs
			// before a_resultdata is stored because it nulls m_ResultData.
			m_StepReq					= eStep.STEP_LOAD;
			EndStartClear();
			m_ResultData				= a_resultdata;
			return true;
		}
		return false;
	}

	// ロード等のステップが重くて帰ってこない時用
	public bool IsBusy(bool	a_complete_stop)
	{
		// Idle means both the current and the requested step are NONE.
		if(	 m_StepReq == eStep.NONE
		  && m_Step    == eStep.NONE
		){
			return false;
		}
		// With a_complete_stop false, a window that is only waiting for its exit counts as not
		// busy.
		if(	 m_Step       == eStep.STEP_EXITWAIT
		  && !a_complete_stop
		){
			return false;
		}
		return true;
	}


	// ゲームモジュールへの移行禁止用ガイ処理呼び出し
	public void ContGuiMain()
	{
		// Runs the dialog's GUI pass first, then the layout's.
		m_DialogWindow.Action_GuiMain();
		if (m_LayoutData	!= null) { m_LayoutData.ContGuiMain(); }
	}
	// メイン処理
	public bool ContMain(bool	a_uic_flag)
	{
		bool	uic_flag	= a_uic_flag;
		//-------------------------
		if(m_SubStepReq)
		{
			// The sub-step increment happens before the step change below, so a step change resets
			// it.
			m_SubStepReq					= false;
			m_SubStep++;
		}
		if(m_Step != m_StepReq)
		{
			m_Step							= m_StepReq;
			m_SubStep						= 0;
		}
		// Before DispStart, or after an exit, nothing runs, including the layout and network
		// pumps.
		if(m_Step == eStep.NONE)
		{
			// シーンを開始していない
			return false;
		}
		// Called on every active frame, before the step is handled.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		//---------------------
		switch(m_Step)
		{
//#------------------------------------------------------------------------------------
			case eStep.STEP_EXITSTART:
				if(m_SubStep == 0)
				{
					if (Fader.ChkFadeNow()) { break; }	// フェード中（かフェード開始直前）は何もしない

					// FadeCheck sets this through ref. When it is true, sub-step 1 waits for the
					// fade before STEP_EXITWAIT; with a null key it stays false.
					bool	flag		= false;
					if (m_Exit_FadeKey != null) 
					{
						//---------------------------------
						// 閉じるフェード呼び出しを依頼
						//---------------------------------
						m_CallBack.FadeCheck(false , m_Exit_FadeKey , ref flag);
						// The layout starts its disable sequence using the fade result and the
						// stored delay.
						if (m_LayoutData != null)	{ m_LayoutData.DisableStart( flag ,m_Exit_DelayCount); }
					}
					else
					{
						//---------------------------------
						// デリゲートで何もしない指定
						//---------------------------------
						
					}
					if(flag)
					{
						// フラグは引数指定で返される
						m_SubStepReq		= true;
					}else{
						m_StepReq			= eStep.STEP_EXITWAIT;
					}
				}else if(m_SubStep == 1)
				{
					if (Fader.ChkFadeNow()) { break; }	// フェード中（かフェード開始直前）は何もしない

					m_StepReq				= eStep.STEP_EXITWAIT;
				}
				break;

			case eStep.STEP_EXITWAIT:
				//-------------------------------
				// 念のためモジュールの終了を待って終わる（フェードが止まるまでが一連の終了処理ロジック）
				//-------------------------------
				if (m_LayoutData != null && m_LayoutData.IsDisableNow()) { break; }// 終了処理中なら待つ
				// Waits until the layout's disable is done, then clears resources; NONE ends the
				// display.
				EndStartClear();
				m_StepReq				= eStep.NONE;	// ここが終わり
				break;

			case eStep.STEP_DIALOGWAIT:
				// The dialog manager decides when to leave the wait by writing m_StepReq.
				m_DialogWindow.Action_Main(ref m_StepReq);
				break;

//-----------------
//#---- フレームワーク
			case eStep.STEP_LAYOUTACTION:
				// Hands the frame to the layout step manager, which may set m_StepReq.
				if (m_LayoutDataStepManager != null) { m_LayoutDataStepManager.Action(ref m_StepReq); }
				break;
			case eStep.STEP_LOAD:
				if(m_SubStep == 0)
				{
					if (m_LayoutData == null)
					{
						Layout2TouchManager		touch_manager	= null;
						m_CallBack.GetTouchManager( s_MyClassName , ref touch_manager);
						// Passing this as the callback target is how the layout's Req_* calls
						// reach this class; the root is built only when none exists.
						m_LayoutData		= new MakeUnionLayoutDataMakeWindowRoot(m_WorkData	, this , m_Layer , m_CallBack.GetLayoutItemCollector() ,touch_manager);
						m_LayoutData.InitStart();
					}
					//-------------------------------
					m_LayoutDataStepManager	= new LayoutDataStepManager<eStep>(m_LayoutData , eStep.STEP_LAYOUTACTION);

					// The next sub-step waits for fade, network and the layout's initialization.
					m_SubStepReq			= true;
				}else if(m_SubStep == 1)
				{
					if (Fader.ChkFadeNow()) { break; }	// フェード中（かフェード開始直前）は何もしない
					if (m_CallBack.IsBusy_Net()) { break; }// 通信中
					// Holds until the layout finishes initializing.
					if (m_LayoutData != null && m_LayoutData.IsInitNow()) { break; }

					// 待ち後
					m_StepReq			= eStep.STEP_INIT;
				}
				break;

			case eStep.STEP_INIT:
				if(m_SubStep == 0)
				{
					// No initialization work is done; it moves straight to VIEW_START.
					m_StepReq				= eStep.VIEW_START;
				}
				break;

			//---------------------------
			// 表示開始
			case eStep.VIEW_START:
				if(m_SubStep == 0)
				{
					//---------------------
					// 表示待ち
					m_SubStepReq			= true;
				}else if(m_SubStep == 1)
				{
					if (Fader.ChkFadeNow()) { break; }	// フェード中（かフェード開始直前）は何もしない
					if (m_CallBack.IsBusy_Net()) { break; }// 通信中
					//--------------------------
					if (m_LayoutData != null) 
					{
						// The window is always shown with a new, default emblem param.
						UnionEmblemParam unionemblemparam	= new UnionEmblemParam();
						m_LayoutData.SetDisp(true , unionemblemparam);
					}
					//------------------------
					// アニメ開始
					if (!m_DispLayout)
					{
						// Guarded so the open animation is not replayed if VIEW_START runs again.
						m_DispLayout	= true;
						if (m_LayoutData != null) { m_LayoutData.SetDisp_SetOpenAnime(); }
					}
					//-----------------
					m_StepReq			= eStep.VIEW_ACTION;
				}
				break;
			case eStep.VIEW_ACTION:
				if(m_SubStep == 0)
				{
					//--- ここに来た時にのみ行う処理
					//--- フェードが落ちきってない間はタッチを受けない
					{
						bool	flag		= false;
						// The view fade key is checked, and a fade-in starts only if it applies
						// and the screen is currently faded out.
						m_CallBack.FadeCheck(true , "FADEKEY_VIEW" , ref flag);
						if (flag && Fader.ChkFadeOut()) { Fader.StartFadeIn(); }
					}
					// Input is re-enabled on every entry into VIEW_ACTION, including returns from
					// emblem selection or an NG dialog.
					if (m_LayoutData != null) { m_LayoutData.SetInput(true); }
					//---
					m_SubStepReq				= true;
				}
				//-------------------------------
				// このモジュールを閉じて元に戻る場合
				if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					// A pending error-page jump is handled as a return press.
					Req_ReturnButton();
				}
				// Priority is return, then emblem, then decide. One request is dispatched per
				// frame, and the others stay pending.
				if (m_Req_ReturnButton_Param != null)
				{
					m_StepReq		= StartRequest(eStep.REQ_RETURNBUTTON ,()=>{
						Req_ReturnButton_Reset();
					});
				}else if(m_Req_SelectEmblem_Param != null)
				{
					m_StepReq			= StartRequest ( eStep.REQ_SELECTEMBLEM ,()=>{
						Req_SelectEmblem_Reset();
					});
				}else if(m_Req_Decide_Param != null)
				{
					m_StepReq			= StartRequest ( eStep.REQ_DECIDE ,()=>{
						Req_Decide_Reset();
					});
				}
				break;
//#------------------------------------
			// 戻る
			case eStep.REQ_RETURNBUTTON:
				// The close animation is started once; the next step waits for it to finish.
				if (m_DispLayout)
				{
					m_DispLayout	= false;
					if (m_LayoutData != null) { m_LayoutData.SetDisp_SetCloseAnime(); }
				}
				m_StepReq					= eStep.REQ_RETURNBUTTON_WAIT;
				break;
			case eStep.REQ_RETURNBUTTON_WAIT:
				if (m_LayoutData != null && m_LayoutData.SetDisp_IsAnime()) { break; }

				// A non-null key means the fade check runs in STEP_EXITSTART; the delay is passed
				// to DisableStart unchanged.
				m_Exit_FadeKey							= "FADEKEY_NONE";
				m_Exit_DelayCount						= -1;
				// Leaving by return still reports success, with no message.
				if (m_ResultData != null) { m_ResultData.issuccess = true; m_ResultData.message = CallBackResultData.eMessage.None; }
				// Clears the return request, then begins the exit.
				m_StepReq			= RequestFix(eStep.STEP_EXITSTART);
				break;
//#------------------------------------
			// 紋章選択
			case eStep.REQ_SELECTEMBLEM:
				m_StepReq						= eStep.REQ_SELECTEMBLEM_VIEW;
				break;

			case eStep.REQ_SELECTEMBLEM_VIEW:
				// m_Layer + 1 places the dialog one layer above this window; the manager's return
				// value becomes the next step.
				m_StepReq						= m_DialogWindow.StartDialog_SelectEmblem(eStep.REQ_SELECTEMBLEM_VIEW_END
														, m_Req_SelectEmblem_Param.m_UnionEmblemParam
														, m_Layer + 1
														);
				break;

			case eStep.REQ_SELECTEMBLEM_VIEW_END:
				// A null result leaves the emblem unchanged; either way the request is cleared and
				// VIEW_ACTION resumes with input on.
				UnionEmblemParam unionemblemparam_result	= m_DialogWindow.GetResultUnionEmblemParam();

				// 決定
				if (unionemblemparam_result != null)
				{
					//------------------------
					m_LayoutData.SetEmblemParam(unionemblemparam_result);
				}
				//------------------
				m_StepReq					= RequestFix(eStep.VIEW_ACTION);
				break;
//#------------------------------------
			// 決定
			case eStep.REQ_DECIDE:
				// The recruit text, not the union name, is checked with CHECK_NAME, and it is
				// passed by ref.
				ComNgWord.eResult			ng_result	= ComNgWord.ChkNgWord(ref m_Req_Decide_Param.m_RecruitText ,ComNgWord.eSearchType.CHECK_NAME);
				switch(ng_result)
				{
				//----------------
				case	ComNgWord.eResult.OK:
					m_StepReq					= eStep.REQ_DECIDE_NET;
					break;
//#----------------
				default:
					// OK ダイアログ呼び出し
					m_StepReq						= m_DialogWindow.StartDialog_Ok_AutoSize ( eStep.REQ_DECIDE_NG
										, null
										,new Label_Id_And_Args(605)
										, Render2DManager.eLayer.TOP		// 端末側のエラー
					);
					break;
//#----------------
				}
				break;

			case eStep.REQ_DECIDE_NG:
				// Clears the decide request so it can be made again after an edit.
				m_StepReq					= RequestFix(eStep.VIEW_ACTION);
				break;
//#----------------
			case eStep.REQ_DECIDE_NET:
				// Uses the request's own result data, not m_ResultData.
				m_CallBack.Req_MakeUnionNet_Create(m_Req_Decide_Param.m_ResultData ,m_WorkData
							,m_Req_Decide_Param.m_UnionName
							,m_Req_Decide_Param.m_RecruitText
							,m_Req_Decide_Param.m_UnionEmblemParam
							,m_Req_Decide_Param.m_IsRecruit
							,m_Req_Decide_Param.m_IsAutoJoin
				);
				// Waits on IsBusy_Net before it moves on to REQ_DECIDE_NET_END.
				m_StepReq					= m_LayoutDataStepManager.EndWaitNet(eStep.REQ_DECIDE_NET_END, m_CallBack.IsBusy_Net);
				break;
			case eStep.REQ_DECIDE_NET_END:
				// Resets the poll count before the first lookup.
				m_Req_Decide_Param.m_CheckRetry			= 0;
				m_StepReq					= eStep.REQ_DECIDE_CHECK_NET;
				break;

			case eStep.REQ_DECIDE_CHECK_NET:
				// The frames spent in this step grow with each retry: the poll is sent at sub-step
				// 60·r+61. For r=0 that is about 61 frames, and for r=2 about 181.
				if (m_SubStep <= 60 * m_Req_Decide_Param.m_CheckRetry + 60)
				{
					m_SubStepReq			= true;
				}else{
					m_Req_Decide_Param.m_CheckRetry++;
					m_CallBack.Req_MakeUnionNet_GetUnionId(m_Req_Decide_Param.m_ResultData ,m_WorkData);
					m_StepReq				= m_LayoutDataStepManager.EndWaitNet(eStep.REQ_DECIDE_CHECK_NET_END, m_CallBack.IsBusy_Net);
				}
				break;

			case eStep.REQ_DECIDE_CHECK_NET_END:
				// Success needs both a successful lookup and a non-negative union id.
				if(	m_Req_Decide_Param.m_ResultData.issuccess
				&&  m_WorkData.m_UnionId >= 0)
				{
					m_StepReq			= eStep.REQ_DECIDE_CLOSE;
				}else if(m_Req_Decide_Param.m_CheckRetry <= 10)
				{
					m_StepReq			= eStep.REQ_DECIDE_CHECK_NET;
				}else{
					// 見つからなかったら諦める
					m_StepReq			= eStep.REQ_DECIDE_CLOSE;
				}
				break;

			case eStep.REQ_DECIDE_CLOSE:
				// Same single close animation as on the return path.
				if (m_DispLayout)
				{
					m_DispLayout	= false;
					if (m_LayoutData != null) { m_LayoutData.SetDisp_SetCloseAnime(); }
				}
				m_StepReq					= eStep.REQ_DECIDE_CLOSE_WAIT;
				break;
			case eStep.REQ_DECIDE_CLOSE_WAIT:
				if (m_LayoutData != null && m_LayoutData.SetDisp_IsAnime()) { break; }

				m_Exit_FadeKey							= "FADEKEY_NONE";
				m_Exit_DelayCount						= -1;
				// The close reports success with a data message and requests the scene change to
				// the player's union view, whether or not the id was found.
				if (m_ResultData != null)
				{ 
					m_ResultData.issuccess				= true;
					m_ResultData.message				= CallBackResultData.eMessage.Message_Data;
					m_ResultData.scenechange			= CallBackResultData.eSceneChange.Union_ViewMyUnion;
				}
				// Clears the decide request, then begins the exit.
				m_StepReq			= RequestFix(eStep.STEP_EXITSTART);
				break;
//#------------------------------------
//-----------------
		}
		//------------------------
		// 固定コールバック行う
		if (m_LayoutData != null) { m_LayoutData.ContMain(uic_flag); }
		//-------------------------
		m_CallBack.ContNetMain();	// 通信管理

		//-------------
		return true;
	}

	//----------------------------------------------------
	// ステップ
	//----------------------------------------------------
	private	enum eStep
	{
		/// <summary>
		/// NUM is passed to the dialog manager as the step count, so new steps must be added before
		/// it.
		/// </summary>
		NONE,
		STEP_EXITSTART,																			// 移動開始
		STEP_EXITWAIT,																			// 移動終わり
		STEP_DIALOGWAIT,																		// ダイアログ表示待ち

		//----------------
		STEP_LAYOUTACTION,																		// シーン処理をレイアウトに垂れ流す用
		STEP_LOAD,																				// 最初のロード
		STEP_INIT,																				// 最初の初期化

		VIEW_START,																				// ビュー開始
		VIEW_ACTION,																			// ビューメインループ
//#----------
REQ_RETURNBUTTON,
REQ_RETURNBUTTON_WAIT,
//#-----------
REQ_SELECTEMBLEM,
REQ_SELECTEMBLEM_VIEW,
REQ_SELECTEMBLEM_VIEW_END,
REQ_DECIDE,
REQ_DECIDE_NG,
REQ_DECIDE_NET,
REQ_DECIDE_NET_END,
REQ_DECIDE_CHECK_NET,
REQ_DECIDE_CHECK_NET_END,
REQ_DECIDE_CLOSE,
REQ_DECIDE_CLOSE_WAIT,
//#----------
		NUM,
	}
}
