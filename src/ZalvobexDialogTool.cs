/*
 * Holds a dialog's shared work data, a command-stepping helper, the step machine that shows and
 * closes the dialog, and the two layout wrappers it draws with. ZalvobexDialogDispView.DispStart
 * queues STEP_LOAD. Each ContMain then walks STEP_LOAD, STEP_INIT, VIEW_START and VIEW_ACTION,
 * building a ZalvobexDialogLayoutDataViewRoot that owns a ZalvobexDialogLayoutDataView as its
 * sub-layout. Closing comes from the root's close button or from an error-page request through
 * Req_Close, and then runs REQ_CLOSE, REQ_CLOSE_WAIT, STEP_EXITSTART and STEP_EXITWAIT back to
 * NONE. The work data instance is passed to all three view classes, and its m_ViewFlag marks the
 * span from VIEW_START sub-step 2 until exit begins.
 */
using System;


public class ZalvobexDialogTool
{
	/// <summary>
	/// Per-dialog state passed by reference to the view and to both layout wrappers.
	/// ZalvobexDialogDispView sets m_ViewFlag true once the open begins and false as soon as
	/// STEP_EXITSTART runs.
	/// </summary>
	public class ZalvobexDialogWorkData : ILayoutDataWorkData
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ZalvobexDialogWorkData () 
		{
			m_ViewFlag = false;
		}
		/// <summary>
		/// リセット
		/// </summary>
		public void Reset ()
		{
			// Returns m_ViewFlag to its constructed value, false.
			m_ViewFlag = false;
		}
		public bool m_ViewFlag;													// 開いた
	}
}

///======================================================================================================
/// ZalvobexDialogTutorial
///======================================================================================================

public class ZalvobexDialogTutorial
{
	/// <summary>
	/// This is -1 whenever no command list is active. Otherwise it advances by the entry count that
	/// each executed command returns.
	/// </summary>
	int m_Command_Index = -1;					/// 現在のコマンドインデックス
	LayoutItemCollector m_LayoutItemCollector;
	/// <summary>
	/// Starts at INIT. ContMainAfter returns false in INIT and true in any other step, and a
	/// finished or aborted ACTION run drops back to INIT.
	/// </summary>
	eStep m_Step;
	CollectorCommand m_Command_Default;
	string [] m_Command_String;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="a_layout_itemcollector"></param>
	public ZalvobexDialogTutorial ( LayoutItemCollector a_layout_itemcollector )
	{
		m_LayoutItemCollector = a_layout_itemcollector;
		m_Step = eStep.INIT;
		m_Command_Default = null;
		m_Command_String = null;
		m_Command_Index = -1;
	}
	/// <summary>
	/// 実行中か
	/// </summary>
	/// <returns></returns>
	public bool IsBusy ()
	{
		// Busy only while a command list is being run in ACTION.
		if ( m_Step == eStep.ACTION )
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// ContMainの後で呼んで下さい
	/// </summary>
	public bool ContMainAfter ()
	{
		switch ( m_Step )
		{
			case eStep.INIT:
			{
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
				}
				return false;
			}

			case eStep.ACTION:
			{
				bool l_end = false;
				m_Command_Default.m_Command_FrameRequest = false;
				int l_count = 0;
				// Runs commands until one sets m_Command_FrameRequest, the list ends, or 100
				// commands have run in this call, which caps the work per frame. For example, 250
				// entries that each return 1 and never request a break take three calls: 100, 100,
				// and then 50 before the end-of-list check ends the run.
				while ( !m_Command_Default.m_Command_FrameRequest )
				{
					if ( m_Command_Index >= m_Command_String.Length )
					{
						l_end = true;
						m_Command_Default.m_Command_FrameRequest = true;
						break;
					}
					// A negative result from CustomDoCommand means the entry was not handled, so
					// the default command set interprets it. A positive result then advances the
					// index by that many entries, zero leaves the index in place, and a negative
					// result marks the run to end once the loop exits.
					int l_do_index = CustomDoCommand( m_Command_String , m_Command_Index );
					if ( l_do_index < 0 )
					{
						l_do_index = m_Command_Default.DoCommand( m_Command_String , m_Command_Index );
					}
					if ( l_do_index > 0 )
					{
						m_Command_Index += l_do_index;
					}
					else if ( l_do_index == 0 )
					{
					}
					else
					{
						l_end = true;
					}
					l_count++;
					if ( l_count >= 100 )
					{
						m_Command_Default.m_Command_FrameRequest = true;
					}
				}
				// An error-page request also ends the run, clearing the list and index and
				// returning to INIT.
				if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					l_end = true;
				}
				if ( l_end )
				{
					m_Command_Default = null;
					m_Command_String = null;
					m_Command_Index = -1;
					m_Step = eStep.INIT;
				}
				return true;
			}
		}
		return true;
	}
	/// <summary>
	/// カスタムコマンド実行
	/// </summary>
	/// <param name="a_command_string"></param>
	/// <param name="a_command_index"></param>
	/// <returns></returns>
	private int CustomDoCommand ( string [] a_command_string , int a_command_index )
	{
		if ( a_command_index >= a_command_string.Length )
		{
			return -1;
		}
		return -1;
	}
	private enum eStep
	{
		NONE = 0 ,
		INIT ,
		ACTION ,
	}
}

///======================================================================================================
/// ZalvobexDialogDispView
///======================================================================================================

public class ZalvobexDialogDispView : IZalvobexDialogLayoutDataView , IZalvobexDialogLayoutDataViewRoot
{
	/// <summary>
	/// Name under which the touch manager is requested in STEP_LOAD.
	/// </summary>
	public const string s_MyClassName = "ZalvobexDialogDispView";

	ZalvobexDialogTool.ZalvobexDialogWorkData m_WorkData;
	/// <summary>
	/// Result object handed in by DispStart. REQ_CLOSE_WAIT marks it successful with message None
	/// just before exit.
	/// </summary>
	CallBackResultData m_ResultData;

	private delegate void Call_RequestFix ();

	/// <summary>
	/// 開始リクエストに成功した場合に、終了時に呼ぶコールバックを登録します
	/// </summary>
	/// <param name="a_step_to"></param>
	/// <param name="a_callback"></param>
	/// <returns></returns>
	private eStep StartRequest ( eStep a_step_to , Call_RequestFix a_callback )
	{
		if ( m_LayoutData != null )
		{
			m_LayoutData.SetInput( false );
		}
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}
	/// <summary>
	/// 終了リクエストの準備
	/// </summary>
	/// <param name="a_step_to"></param>
	/// <returns></returns>
	private eStep RequestFix ( eStep a_step_to )
	{
		// Must follow a StartRequest, since it invokes m_Call_RequestFix directly; the callback
		// runs once and is cleared, and a_step_to is passed back for m_StepReq.
		if ( m_LayoutData != null )
		{
			m_LayoutData.SetInput( false );
		}
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}
	ComDisp2DDefaultCallBack m_CallBack;

	/// <summary>
	/// 「PLAYSE」
	/// </summary>
	/// <param name="a_sounddata"></param>
	public void Req_PlaySound ( CallBackSoundData a_sounddata )
	{
		m_CallBack.PlaySound( a_sounddata );
	}

	//============================================================
	class Req_Close_Param
	{
		public Req_Close_Param ()
		{
		}
	}
	/// <summary>
	/// A non-null value means a close is pending. VIEW_ACTION polls it every frame, and
	/// Req_Close_Reset clears it when the close is committed or the view is cleared.
	/// </summary>
	Req_Close_Param m_Req_Close_Param;
	private void Req_Close_Reset ()
	{
		m_Req_Close_Param = null;
	}
	/// <summary>
	/// Repeated calls made before the close is handled collapse into one pending request.
	/// </summary>
	public void Req_Close ()
	{
		if ( m_Req_Close_Param == null )
		{
			m_Req_Close_Param = new Req_Close_Param();
		}
	}
	//============================================================

	LayoutData_DialogStepManager<eStep> m_DialogWindow;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="a_callback"></param>
	public ZalvobexDialogDispView ( ZalvobexDialogTool.ZalvobexDialogWorkData a_workdata , ComDisp2DDefaultCallBack a_callback , Render2DManager.eLayer a_layer )
	{
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		// Dialog sub-manager sized by eStep.NUM. It is ticked from ContGuiMain every GUI frame and
		// driven from ContMain while in STEP_DIALOGWAIT.
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>( m_CallBack , eStep.NUM , eStep.STEP_DIALOGWAIT );
		m_Layer = a_layer;
		m_LayoutData = null;
		m_LayoutDataStepManager = null;
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;
		// Leaves a new view with no layout, no result and no pending close.
		EndStartClear();
	}
	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart ()
	{
	}
	/// <summary>
	/// InstanceDeleter
	/// </summary>
	public void SetFinish ()
	{
		if ( m_LayoutData != null )
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}
	/// <summary>
	/// Finishes any layout left from a previous display and drops the result, the pending fix
	/// callback and any close request. It runs at construction, on each accepted DispStart and when
	/// exit completes.
	/// </summary>
	private void EndStartClear ()
	{
		m_DispLayout = false;
		m_ResultData = null;
		m_Call_RequestFix = null;
		if ( m_LayoutData != null )
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
		Req_Close_Reset();
	}
	public void SetMustDisableEvent ( bool a_flag )
	{
		if ( m_LayoutData != null )
		{
			m_LayoutData.SetMustDisableEvent( a_flag );
		}
	}
	public void SetLayer ( Render2DManager.eLayer a_layer )
	{
		// The layer is kept so that a layout built later in STEP_LOAD also uses it.
		m_Layer = a_layer;
		if ( m_LayoutData != null )
		{
			m_LayoutData.SetLayer( a_layer );
		}
	}
	/// <summary>
	/// 表示開始
	/// </summary>
	public bool DispStart ( CallBackResultData a_resultdata )
	{
		// Accepted only when both the current and the requested step are NONE, so a second
		// DispStart during a display returns false and leaves the running display untouched.
		if ( m_StepReq == eStep.NONE && m_Step == eStep.NONE )
		{
			m_StepReq = eStep.STEP_LOAD;
			// Clearing first means the newly stored a_resultdata is not wiped along with the old
			// state.
			EndStartClear();
			m_ResultData = a_resultdata;
			return true;
		}
		return false;
	}
	/// <summary>
	/// 実行中か
	/// </summary>
	/// <returns></returns>
	public bool IsBusy ( bool a_complete_stop )
	{
		if ( m_StepReq == eStep.NONE && m_Step == eStep.NONE )
		{
			return false;
		}
		// With a_complete_stop false, the exit-wait phase already counts as idle, while the layout
		// finishes disabling. With true, the method reports busy until the step is back at NONE.
		if ( m_Step == eStep.STEP_EXITWAIT && !a_complete_stop )
		{
			return false;
		}
		return true;
	}
	public void ContGuiMain ()
	{
		m_DialogWindow.Action_GuiMain();
		if ( m_LayoutData != null )
		{
			m_LayoutData.ContGuiMain();
		}
	}
	/// <summary>
	/// メインスレッドより呼びます
	/// </summary>
	/// <param name="a_uic_flag"></param>
	/// <returns></returns>
	public bool ContMain ( bool a_uic_flag )
	{
		bool l_uic_flag = a_uic_flag;
		// Requests are applied at the top of each frame. A sub-step request bumps m_SubStep, and a
		// step change then resets it to 0, so a step change wins over a bump made in the same
		// frame. For example, STEP_LOAD sub-step 0 sets m_SubStepReq, and the next frame runs
		// sub-step 1.
		if ( m_SubStepReq )
		{
			m_SubStepReq = false;
			m_SubStep++;
		}
		if ( m_Step != m_StepReq )
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		// This false return is what lowers ZalvobexDialogCallBack's view flag.
		if ( m_Step == eStep.NONE )
		{
			return false;
		}
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch ( m_Step )
		{
			case eStep.STEP_EXITSTART:
			{
				if ( m_SubStep == 0 )
				{
					m_WorkData.m_ViewFlag = false;
					// While a fade is running, the exit waits for a later frame with m_SubStep
					// still at 0; m_ViewFlag is already false by then.
					if ( Fader.ChkFadeNow() )
					{
						break;
					}
					bool l_advance = false;
					if ( m_Exit_FadeKey != null )
					{
						// The fade check decides whether the layout disable fades out. When it
						// reports true, sub-step 1 waits for the fader before exit-wait. When no
						// exit fade key is set, exit-wait is entered directly without starting a
						// disable.
						m_CallBack.FadeCheck( false , m_Exit_FadeKey , ref l_advance );
						if ( m_LayoutData != null )
						{
							m_LayoutData.DisableStart( l_advance , m_Exit_DelayCount );
						}
					}
					else
					{
					}
					if ( l_advance )
					{
						m_SubStepReq = true;
					}
					else
					{
						m_StepReq = eStep.STEP_EXITWAIT;
					}
				}
				else if ( m_SubStep == 1 )
				{
					if ( Fader.ChkFadeNow() )
					{
						break;
					}
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			break;

			case eStep.STEP_EXITWAIT:
			{
				if ( m_LayoutData != null )
				{
					// Exit completes only after the layout reports that its disable is over. Then
					// everything is cleared and the step returns to NONE.
					if ( m_LayoutData.IsDisableNow() )
					{
						break;
					}
				}
				EndStartClear();
				m_StepReq = eStep.NONE;
			}
			break;

			case eStep.STEP_DIALOGWAIT:
			{
				m_DialogWindow.Action_Main( ref m_StepReq );
			}
			break;

			case eStep.STEP_LAYOUTACTION:
			{
				if ( m_LayoutDataStepManager != null )
				{
					m_LayoutDataStepManager.Action( ref m_StepReq );
				}
			}
			break;

			case eStep.STEP_LOAD:
			{
				if ( m_SubStep == 0 )
				{
					if ( m_LayoutData == null )
					{
						Layout2TouchManager l_layout2touchmanager = null;
						// A layout is built only when none exists, which after DispStart's clear
						// is each display. The touch manager is fetched under s_MyClassName.
						m_CallBack.GetTouchManager( s_MyClassName , ref l_layout2touchmanager );
						m_LayoutData = new ZalvobexDialogLayoutDataViewRoot( m_WorkData , this , m_Layer , m_CallBack.GetLayoutItemCollector() , l_layout2touchmanager );
						m_LayoutData.InitStart();
					}
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( m_LayoutData , eStep.STEP_LAYOUTACTION );
					m_SubStepReq = true;
				}
				else if ( m_SubStep == 1 )
				{
					// Moves on to STEP_INIT only when no fade, no network activity and no layout
					// initialisation is in progress.
					if ( Fader.ChkFadeNow() )
					{
						break;
					}
					if ( m_CallBack.IsBusy_Net() )
					{
						break;
					}
					if ( m_LayoutData != null )
					{
						if ( m_LayoutData.IsInitNow() )
						{
							break;
						}
					}
					m_StepReq = eStep.STEP_INIT;
				}
			}
			break;

			case eStep.STEP_INIT:
			{
				if ( m_SubStep == 0 )
				{
					// Plays the window-open sound on the single frame spent in STEP_INIT.
					ComSound.PlaySe( ComSound.eSeList.WINDOW_OPEN );
					m_StepReq = eStep.VIEW_START;
				}
			}
			break;

			case eStep.VIEW_START:
			{
				if ( m_SubStep == 0 )
				{
					// Sub-step 0 only advances, so the network check in sub-step 1 starts one
					// frame later.
					m_SubStepReq = true;
				}
				else if ( m_SubStep == 1 )
				{
					if ( m_CallBack.IsBusy_Net() )
					{
						break;
					}
					m_SubStepReq = true;
				}
				else if ( m_SubStep == 2 )
				{
					if ( Fader.ChkFadeNow() )
					{
						break;
					}
					if ( m_CallBack.IsBusy_Net() )
					{
						break;
					}
					m_WorkData.m_ViewFlag = true;
					// UnityEngine.Random.Range with int arguments excludes its maximum, so the
					// index is 0 or 1. It is passed to SetDisp as the message index.
					long l_messageindex = UnityEngine.Random.Range( 0 , 2 );
					if ( m_LayoutData != null )
					{
						m_LayoutData.SetDisp( true , (int)l_messageindex );
					}
					// m_DispLayout lets the open animation start only once per display. REQ_CLOSE
					// checks it the same way before starting the close animation.
					if ( !m_DispLayout )
					{
						m_DispLayout = true;
						if ( m_LayoutData != null )
						{
							m_LayoutData.SetDisp_SetOpenAnime();
						}
					}
					m_StepReq = eStep.VIEW_ACTION;
				}
			}
			break;

			case eStep.VIEW_ACTION:
			{
				if ( m_SubStep == 0 )
				{
					{
						bool l_flag = false;
						// When FadeCheck reports true for FADEKEY_VIEW and the screen is faded
						// out, the fade-in starts here as the dialog becomes interactive.
						m_CallBack.FadeCheck(true , "FADEKEY_VIEW" , ref l_flag );
						if ( l_flag && Fader.ChkFadeOut() )
						{
							Fader.StartFadeIn();
						}
					}
					if ( m_LayoutData != null )
					{
						// Input is enabled in sub-step 0 only. The sub-step bump keeps this block
						// from repeating while the close checks below run every frame.
						m_LayoutData.SetInput( true );
					}
					m_SubStepReq = true;
				}
				// An error-page request is turned into an ordinary close, so the same close path
				// runs.
				if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					Req_Close();
				}
				if ( m_Req_Close_Param != null )
				{
					// Input is locked here, and Req_Close_Reset is registered to run when the
					// close is committed in REQ_CLOSE_WAIT.
					m_StepReq = StartRequest( eStep.REQ_CLOSE , new ZalvobexDialogDispView.Call_RequestFix( Req_Close_Reset ) );
				}
			}
			break;

			case eStep.REQ_CLOSE:
			{
				if ( m_DispLayout )
				{
					m_DispLayout = false;
					if ( m_LayoutData != null )
					{
						m_LayoutData.SetDisp_SetCloseAnime();
					}
				}
				m_StepReq = eStep.REQ_CLOSE_WAIT;
			}
			break;

			case eStep.REQ_CLOSE_WAIT:
			{
				// Waits while the close animation plays. Then it sets the exit fade key, passes -1
				// as the delay, reports success with no message and commits the close through
				// RequestFix.
				if ( m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() )
				{}
				else
				{
					m_Exit_FadeKey = "FADEKEY_FADEOUT";
					m_Exit_DelayCount = -1;
					if ( m_ResultData != null )
					{
						m_ResultData.issuccess = true;
						m_ResultData.message = CallBackResultData.eMessage.None;
					}
					m_StepReq = RequestFix( eStep.STEP_EXITSTART );
				}
			}
			break;
		}
		// The layout and the network are ticked after the step logic on every frame that is not
		// NONE, including frames where a case broke out early to wait.
		if ( m_LayoutData != null )
		{
			m_LayoutData.ContMain( l_uic_flag );
		}
		m_CallBack.ContNetMain();
		return true;
	}
	/// <summary>
	/// NUM is passed to m_DialogWindow as the step count and is not itself a step.
	/// </summary>
	private enum eStep
	{
		NONE = 0 ,
		STEP_EXITSTART ,
		STEP_EXITWAIT ,
		STEP_DIALOGWAIT ,
		STEP_LAYOUTACTION ,
		STEP_LOAD ,
		STEP_INIT ,
		VIEW_START ,
		VIEW_ACTION ,
		REQ_CLOSE ,
		REQ_CLOSE_WAIT ,
		NUM ,
	}
	ZalvobexDialogDispView.eStep m_Step;
	ZalvobexDialogDispView.eStep m_StepReq;
	int m_SubStep;
	bool m_SubStepReq;
	Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
	ZalvobexDialogLayoutDataViewRoot m_LayoutData;
	LayoutDataStepManager<eStep> m_LayoutDataStepManager;
	bool m_DispLayout;
	string m_Exit_FadeKey;
	int m_Exit_DelayCount;
	ZalvobexDialogDispView.Call_RequestFix m_Call_RequestFix;
}

///======================================================================================================
/// ZalvobexDialogLayoutDataView
///======================================================================================================

public class ZalvobexDialogLayoutDataView : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "ZalvobexDialogLayoutDataView";

	LayoutScreen m_LayoutScreen;
	IZalvobexDialogLayoutDataView m_CallBack;
	ZalvobexDialogTool.ZalvobexDialogWorkData m_WorkData;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="a_workdata"></param>
	/// <param name="a_callback"></param>
	/// <param name="a_layer"></param>
	/// <param name="a_touchmanager"></param>
	public ZalvobexDialogLayoutDataView ( ZalvobexDialogTool.ZalvobexDialogWorkData a_workdata , IZalvobexDialogLayoutDataView a_callback , Render2DManager.eLayer a_layer , LayoutItemCollector a_layoutitemcollector , Layout2TouchManager a_touchmanager )
	{
		m_WorkData = a_workdata;
		InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen( this.GetType().FullName , a_touchmanager );
		m_LayoutScreen.SetLayer( a_layer , Render2DManager.eLayer.NUM );
		m_CallBack = a_callback;
		m_LayoutScreen.SetLayoutItemCollector( a_layoutitemcollector , CollectorEventCallBack );
	}

	LayoutTextView					m_Message_LayoutTextView;

	/// <summary>
	/// Finishes and nulls the text view, so the constructor and a repeated InitStart both start
	/// with no text view.
	/// </summary>
	private void InitSetFinishClear ()
	{
		InstanceDeleter.SetFinish( ref m_Message_LayoutTextView );
	}

	public LayoutScreen GetLayoutScreen ()
	{
		return m_LayoutScreen;
	}
	/// <summary>
	/// InstanceDeleter
	/// </summary>
	public void SetFinish ()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	public void SetInput ( bool a_flag )
	{
		m_LayoutScreen.SetInput( a_flag );
	}
	public void SetMustDisableEvent ( bool a_flag )
	{
		m_LayoutScreen.SetMustDisableEvent( a_flag );
	}
	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart ()
	{
		InitSetFinishClear();
		m_LayoutScreen.InitStart( "shop_zalvobex_win_layout" , new string [] { "shop_item_pack" } , new string [] { "shop_item_pack_uvlist" } , LayoutScreen.GuiType.Off );
		m_LayoutScreen.AddScrollSubLayout( null , null , null , null , null , LayoutScreen.GuiType.Off , -1 );
		m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName );
		m_Message_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null , null , null , "zalvobex_talk" , true );
	}
	/// <summary>
	/// 初期化中か
	/// </summary>
	/// <returns></returns>
	public bool IsInitNow ()
	{
		return m_LayoutScreen.IsInitNow();
	}
	/// <summary>
	/// disable開始
	/// </summary>
	/// <param name="a_fadeout"></param>
	/// <param name="a_delay_count"></param>
	public void DisableStart ( bool a_fadeout , int a_delay_count )
	{
		m_LayoutScreen.DisableStart( a_fadeout , a_delay_count );
	}
	/// <summary>
	/// disable中か
	/// </summary>
	/// <returns></returns>
	public bool IsDisableNow ()
	{
		return m_LayoutScreen.IsDisableNow();
	}
	/// <summary>
	/// ContGuiMain
	/// </summary>
	public void ContGuiMain ()
	{
		m_LayoutScreen.ContGuiMain();
	}
	/// <summary>
	/// ContMain
	/// </summary>
	/// <param name="a_uic_flag"></param>
	public void ContMain ( bool a_uic_flag )
	{
		bool l_uic_flag = a_uic_flag;
		bool l_wait = false;
		// Init and disable phases are ended here once the screen stops reporting l_wait. The
		// screen's own ContMain then runs every frame whatever the state.
		switch ( m_LayoutScreen.GetContMainState( ref l_wait ) )
		{
			case LayoutScreen.ContMainState.InitNow :
			{
				if ( !l_wait )
				{
					m_LayoutScreen.SetContMainState_EndInit();
				}
			}
			break;

			case LayoutScreen.ContMainState.DisableNow :
			{
				if ( !l_wait )
				{
					m_LayoutScreen.SetContMainState_EndDisable();
				}
			}
			break;

			case LayoutScreen.ContMainState.DispNow :
			{}
			break;
		}
		m_LayoutScreen.ContMain( l_uic_flag , true );
	}
	/// <summary>
	/// CollectorEventCallBack
	/// </summary>
	/// <param name="a_eventname"></param>
	/// <param name="a_value"></param>
	/// <returns></returns>
	public bool CollectorEventCallBack ( string a_eventname , long a_value )
	{
		return true;
	}
	/// <param name="a_layer"></param>
	public void SetLayer ( Render2DManager.eLayer a_layer )
	{
		m_LayoutScreen.SetLayer( a_layer , Render2DManager.eLayer.NUM );
	}
	public void SetDisp ( bool a_disp , int a_messageindex )
	{
		// False hides the screen and leaves the text as it is. True shows the screen and formats
		// TextFormat_ZalvobexDialog_Message, passing the index as a long argument.
		if ( !a_disp )
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			if ( m_LayoutScreen.SetDisp() )
			{
			}
		}
		if ( a_disp )
		{
			m_Message_LayoutTextView.SetTextFormat( true , "TextFormat_ZalvobexDialog_Message" , new object [] { (long)a_messageindex } );
		}
		else
		{
		}
	}
	/// <summary>
	/// 閉じる
	/// </summary>
	private void cbButtonClose ()
	{
	}
}

///======================================================================================================
/// ZalvobexDialogLayoutDataViewRoot
///======================================================================================================

public class ZalvobexDialogLayoutDataViewRoot : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "ZalvobexDialogLayoutDataViewRoot";

	LayoutScreen m_LayoutScreen;
	IZalvobexDialogLayoutDataViewRoot m_CallBack;
	ZalvobexDialogTool.ZalvobexDialogWorkData m_WorkData;
	ZalvobexDialogLayoutDataView m_LayoutData_View;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="a_workdata"></param>
	/// <param name="a_callback"></param>
	/// <param name="a_layer"></param>
	/// <param name="a_touchmanager"></param>
	public ZalvobexDialogLayoutDataViewRoot ( ZalvobexDialogTool.ZalvobexDialogWorkData a_workdata , IZalvobexDialogLayoutDataViewRoot a_callback , Render2DManager.eLayer a_layer , LayoutItemCollector a_layoutitemcollector , Layout2TouchManager a_touchmanager )
	{
		m_WorkData = a_workdata;
		InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen( this.GetType().FullName , a_touchmanager );
		m_LayoutScreen.SetLayer( a_layer , Render2DManager.eLayer.NUM );
		m_CallBack = a_callback;
		m_LayoutData_View = null;
		// The inner panel gets the same work data, layer, collector and touch manager, and is
		// attached as a sub-layout under the shop_zalvobex_win part, the same part name InitStart
		// uses for the anchor.
		m_LayoutData_View = new ZalvobexDialogLayoutDataView( a_workdata , a_callback , a_layer , a_layoutitemcollector , a_touchmanager );
		m_LayoutScreen.AddSubLayout( false , m_LayoutData_View , null , null , "shop_zalvobex_win" );
		m_LayoutScreen.SetLayoutItemCollector( a_layoutitemcollector , CollectorEventCallBack );
	}

	LayoutImageButton					m_Close_LayoutImageButton;
	LayoutSwfView						m_Zalvobex_LayoutSwfView;
	LayoutAbsolute						m_ConnectPoint_Base_LayoutAbsolute;
	/// <summary>
	/// -1 means no idle animation is pending, 0 means the open animation is playing and the loop
	/// should start when it ends, and 1 means the idle loop is running.
	/// </summary>
	int m_IsIdling = -1;

	private void InitSetFinishClear ()
	{
		InstanceDeleter.SetFinish( ref m_Close_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_Zalvobex_LayoutSwfView );
		InstanceDeleter.SetFinish( ref m_ConnectPoint_Base_LayoutAbsolute );
		m_IsIdling = -1;
	}

	public LayoutScreen GetLayoutScreen ()
	{
		return m_LayoutScreen;
	}
	/// <summary>
	/// InstanceDeleter
	/// </summary>
	public void SetFinish ()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	public void SetInput ( bool a_flag )
	{
		m_LayoutScreen.SetInput( a_flag );
	}
	public void SetMustDisableEvent ( bool a_flag )
	{
		m_LayoutScreen.SetMustDisableEvent( a_flag );
	}
	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart ()
	{
		InitSetFinishClear();
		m_LayoutScreen.InitStart( "shop_zalvobex_off_layout" , new string [] { "shop_item_pack" } , new string [] { "shop_item_pack_uvlist" } , LayoutScreen.GuiType.Off );
		m_LayoutScreen.AddScrollSubLayout( null , null , null , null , null , LayoutScreen.GuiType.Off , -1 );
		// The on and off layouts give the open/close animation its two end states. The screen
		// itself is initialised in the off layout.
		m_LayoutScreen.CreateOpenCloseAnime( "shop_zalvobex_on_layout" , "shop_zalvobex_off_layout" , null , null );
		m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName );
		m_Zalvobex_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView( null , null , null , "shop_zalvobex" , "SHOP_ZALVOBEX" , true , typeof( nsSHOP.shop_anm_data.eSHOP_ANM_DATA ) , nsSHOP.shop_anm_data.AnmList , nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_SHOP_ZALVOBEX_PACK );
		// Three label ranges are registered: a loop range, a once range and a stop range.
		// SetDisp_SetOpenAnime plays once, DispNow switches to the loop, and SetDisp_SetCloseAnime
		// plays stop.
		m_Zalvobex_LayoutSwfView.SetLabel_Loop( (int)nsSHOP.shop_label_data.eSHOP_LABEL_DATA.LABEL_SHOP_ZALVOBEX_01S , (int)nsSHOP.shop_label_data.eSHOP_LABEL_DATA.LABEL_SHOP_ZALVOBEX_01E );
		m_Zalvobex_LayoutSwfView.SetLabel_Once( (int)nsSHOP.shop_label_data.eSHOP_LABEL_DATA.LABEL_SHOP_ZALVOBEX_00S , (int)nsSHOP.shop_label_data.eSHOP_LABEL_DATA.LABEL_SHOP_ZALVOBEX_00E );
		m_Zalvobex_LayoutSwfView.SetLabel_Stop( (int)nsSHOP.shop_label_data.eSHOP_LABEL_DATA.LABEL_SHOP_ZALVOBEX_02S , (int)nsSHOP.shop_label_data.eSHOP_LABEL_DATA.LABEL_SHOP_ZALVOBEX_02E );
		// Pressing the button calls cbButtonClose, which forwards Req_Close to the callback.
		m_Close_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null , null , "btn_all_scr" , "btn_shop_scr" , true , cbButtonClose , new CallBackSoundData( ComSound.eSeList.NO ) , "CLOSE" );
		m_Close_LayoutImageButton.RegToLayoutItemCollector( s_MyClassName + ".CloseButton" );
		m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute( null , null , null , "shop_zalvobex_win" , true );
	}
	/// <summary>
	/// 初期化中か
	/// </summary>
	/// <returns></returns>
	public bool IsInitNow ()
	{
		return m_LayoutScreen.IsInitNow();
	}
	/// <summary>
	/// disable開始
	/// </summary>
	/// <param name="a_fadeout"></param>
	/// <param name="a_delay_count"></param>
	public void DisableStart ( bool a_fadeout , int a_delay_count )
	{
		m_LayoutScreen.DisableStart( a_fadeout , a_delay_count );
	}
	/// <summary>
	/// disable中か
	/// </summary>
	/// <returns></returns>
	public bool IsDisableNow ()
	{
		return m_LayoutScreen.IsDisableNow();
	}
	/// <summary>
	/// ContGuiMain
	/// </summary>
	public void ContGuiMain ()
	{
		m_LayoutScreen.ContGuiMain();
	}
	/// <summary>
	/// ContMain
	/// </summary>
	/// <param name="a_uic_flag"></param>
	public void ContMain ( bool a_uic_flag )
	{
		bool l_uic_flag = a_uic_flag;
		bool l_wait = false;
		switch ( m_LayoutScreen.GetContMainState( ref l_wait ) )
		{
			case LayoutScreen.ContMainState.InitNow :
			{
				if ( !l_wait )
				{
					m_LayoutScreen.SetContMainState_EndInit();
				}
			}
			break;

			case LayoutScreen.ContMainState.DisableNow :
			{
				if ( !l_wait )
				{
					m_LayoutScreen.SetContMainState_EndDisable();
				}
			}
			break;

			case LayoutScreen.ContMainState.DispNow :
			{
				// After the once-play from the open animation ends, the idle loop starts a single
				// time. States -1 and 1 need no action here.
				switch ( m_IsIdling )
				{
					case 0:
					{
						if ( !m_Zalvobex_LayoutSwfView.IsPlayAnime() )
						{
							m_Zalvobex_LayoutSwfView.SetEnable( true );
							m_Zalvobex_LayoutSwfView.Play_Loop();
							m_IsIdling = 1;
						}
					}
					break;
					case -1:
					{
					}
					break;
					case 1:
					{
					}
					break;
				}
			}
			break;
		}
		m_LayoutScreen.ContMain( l_uic_flag , true );
	}
	/// <summary>
	/// CollectorEventCallBack
	/// </summary>
	/// <param name="a_eventname"></param>
	/// <param name="a_value"></param>
	/// <returns></returns>
	public bool CollectorEventCallBack ( string a_eventname , long a_value )
	{
		return true;
	}
	/// <param name="a_layer"></param>
	public void SetLayer ( Render2DManager.eLayer a_layer )
	{
		m_LayoutScreen.SetLayer( a_layer , Render2DManager.eLayer.NUM );
	}
	public void SetDisp_SetOpenAnime ()
	{
		m_LayoutScreen.OpenCloseAnime_Open();
		m_Zalvobex_LayoutSwfView.SetEnable( true );
		m_Zalvobex_LayoutSwfView.Play_Once();
		m_CallBack.Req_PlaySound( new CallBackSoundData( VillageSoundMain.eSeType.VOICE_SHOP1 , true ) );
		// Arms the switch to the idle loop, which ContMain makes once this one-shot play finishes.
		m_IsIdling = 0;
	}
	public void SetDisp_SetCloseAnime ()
	{
		m_LayoutScreen.OpenCloseAnime_Close();
		m_Zalvobex_LayoutSwfView.SetEnable( true );
		m_Zalvobex_LayoutSwfView.Play_Stop();
		// -1 keeps ContMain from starting the idle loop while the dialog closes.
		m_IsIdling = -1;
	}
	public bool SetDisp_IsAnime ()
	{
		return ( m_LayoutScreen.OpenCloseAnime_IsAnime() );
	}
	/// <param name="a_disp"></param>
	public void SetDisp ( bool a_disp , int a_messageindex )
	{
		// Shows the outer screen first. Only when the inner panel exists does it enable the
		// anchor, show the panel with the message index and activate the close button.
		if ( m_LayoutScreen.SetDisp() )
		{
		}
		if ( m_LayoutData_View != null )
		{
			m_ConnectPoint_Base_LayoutAbsolute.SetEnable( true );
			m_LayoutData_View.SetDisp( a_disp , a_messageindex );

			m_Close_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true , true , true , null );

		}
	}
	/// <summary>
	/// 閉じる
	/// </summary>
	private void cbButtonClose ()
	{
		// 閉じる要求
		m_CallBack.Req_Close();
	}
}
