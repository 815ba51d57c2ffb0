/*
 * Runs an expedition quest list screen as a step machine driven one frame at a time. DispStart
 * arms STEP_LOAD, and each ContMain call moves m_Step to m_StepReq, builds the layout view,
 * fetches the quest lists through the callback and then polls in VIEW_ACTION. The layout view and
 * other callers raise requests through the Req_* methods, and each of these stores a parameter
 * object only if none is already pending. VIEW_ACTION starts at most one request per frame, in a
 * fixed priority order, and uses StartRequest to remember that request's reset so RequestFix can
 * clear it when the flow leaves. Dialog and network waits are handed to the LayoutDataStepManager
 * together with the step to continue at. Exits set a fade key and pass through STEP_EXITSTART and
 * STEP_EXITWAIT, where EndStartClear returns everything to NONE.
 */
using UnityEngine;
using LanbeTix;

public class ExpeditionDispView : IExpeditionLayoutDataQuestListItem , IExpeditionLayoutDataView , ILayoutDataReturnButton
{
	public const string s_MyClassName = "ExpeditionDispView";
	
	/// <summary>
	/// NONE means idle. NUM ends the list and is given to the dialog manager along with
	/// STEP_DIALOGWAIT.
	/// </summary>
	private enum eStep
	{
		NONE = 0,
		STEP_EXITSTART,
		STEP_EXITWAIT,
		STEP_DIALOGWAIT,
		STEP_LAYOUTACTION,
		STEP_LOAD,
		STEP_INIT,
		VIEW_START,
		VIEW_ACTION,
		REQ_RETURNBUTTON,
		REQ_RETURNBUTTON_WAIT,
		REQ_ORGANIZE,
		REQ_SELECTQUEST,
		REQ_SELECTQUEST_EMPTY,
		REQ_SELECTQUEST_EMPTY_VIEWINFO,
		REQ_SELECTQUEST_EMPTY_VIEWINFO_END,
		REQ_SELECTQUEST_EMPTY_VIEWSTART,
		REQ_SELECTQUEST_EMPTY_VIEWSTART_END,
		REQ_SELECTQUEST_EXECUTE,
		REQ_SELECTQUEST_EXECUTE_VIEW,
		REQ_SELECTQUEST_EXECUTE_VIEW_END,
		REQ_SELECTQUEST_EXECUTE_CANCEL,
		REQ_SELECTQUEST_CANCEL,
		REQ_RESULT,
		REQ_RESULT_NET,
		REQ_RESULT_NET_END,
		REQ_RESULT_VIEW,
		REQ_RESULT_VIEW_END,
		REQ_RESULT_LOADLIST,
		REQ_RESULT_LOADLIST_WAIT,
		REQ_RESULT_END,
		
		NUM
	}
	
	/// <summary>
	/// For each request kind, a non-null instance of its parameter class is the pending flag, so
	/// the return and organize classes need no fields.
	/// </summary>
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}
	private class Req_Organize_Param
	{
		public Req_Organize_Param()
		{
		}
	}
	/// <summary>
	/// m_ResultData is a fresh object that the state dialogs fill in. m_ToStartDialogMode skips the
	/// info dialog and goes straight to the start dialog.
	/// </summary>
	private class Req_SelectQuest_Param
	{
		public CallBackResultData m_ResultData;
		public bool m_ToStartDialogMode;
		public int m_Data_ListIndex = -1;
		public Req_SelectQuest_Param( CallBackResultData a_resultdata , int a_data_listindex , bool a_to_startdialog_mode )
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
			m_ToStartDialogMode = a_to_startdialog_mode;
		}
	}
	/// <summary>
	/// m_Data_ListIndex starts at -1 and is recomputed in REQ_RESULT_VIEW for each result dialog.
	/// </summary>
	private class Req_Result_Param
	{
		public CallBackResultData m_ResultData;
		public int m_Data_ListIndex = -1;
		public Req_Result_Param( CallBackResultData a_resultdata )
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = -1;
		}
	}
	
	/// <summary>
	/// Shared with the layout view and the network callbacks, which fill m_QuestList. The selection
	/// and auto-open fields are read and cleared by the steps below.
	/// </summary>
	private ExpeditionTool.ExpeditionWorkData m_WorkData;
	/// <summary>
	/// Result object supplied by the caller through DispStart. Exit steps write the outcome into
	/// it, and it may be null, so every write is guarded.
	/// </summary>
	private CallBackResultData m_ResultData;
	private ComDisp2DDefaultCallBack m_CallBack;
	private LayoutData_DialogStepManager<eStep> m_DialogWindow;
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager;
	/// <summary>
	/// m_Step is the step being run and m_StepReq the one asked for. ContMain copies the request
	/// into m_Step only at the start of its next call, so a change takes effect one frame later.
	/// </summary>
	private eStep m_Step;
	private eStep m_StepReq;
	/// <summary>
	/// m_SubStepReq likewise raises m_SubStep by one at the start of the next call. A step change
	/// resets m_SubStep to 0.
	/// </summary>
	private int m_SubStep;
	private bool m_SubStepReq;
	private ExpeditionLayoutDataView m_LayoutData;
	private bool m_DispLayout;
	private ComDisp2DLoadList m_ComDisp2DLoadList;
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
	/// <summary>
	/// Set before every switch to STEP_EXITSTART. Null skips the exit fade check.
	/// </summary>
	private string m_Exit_FadeKey;
	private int m_Exit_DelayCount;
	
	private delegate void Call_RequestFix();
	/// <summary>
	/// Holds the reset method of the request currently being handled.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix;
	
	public ExpeditionDispView( ExpeditionTool.ExpeditionWorkData a_workdata , ComDisp2DDefaultCallBack a_callback , Render2DManager.eLayer a_layer )
	{
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		// The dialog manager is created once and lives across displays. The layout objects are
		// created per display in STEP_LOAD.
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
		
		// Clears per-display state. m_Step stays NONE until DispStart is called.
		this.EndStartClear();
	}
	
	/// <summary>
	/// Assigning null before += ensures only one reset is held at a time. Input is switched off
	/// while the request runs.
	/// </summary>
	private eStep StartRequest( eStep a_step_to , Call_RequestFix a_callback )
	{
		if( m_LayoutData != null ){ m_LayoutData.SetInput(false); }
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}
	/// <summary>
	/// Invokes the stored reset so a new request of the same kind can be accepted again. It relies
	/// on an earlier StartRequest having set the delegate.
	/// </summary>
	private eStep RequestFix( eStep a_step_to )
	{
		if( m_LayoutData != null ){ m_LayoutData.SetInput(false); }
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}
	
	////仮想関数実装
	
	//SE再生けリクエスト
	public void Req_PlaySound( CallBackSoundData a_sounddata )
	{
		// Passed straight to the callback, independent of the current step.
		m_CallBack.PlaySound( a_sounddata );
	}
	
	//戻るボタン押し
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	private Req_ReturnButton_Param m_Req_ReturnButton_Param;
	/// <summary>
	/// Only the first press is kept until the reset runs, so repeated presses while pending are
	/// ignored.
	/// </summary>
	public void Req_ReturnButton()
	{
		if( m_Req_ReturnButton_Param == null ){ m_Req_ReturnButton_Param = new Req_ReturnButton_Param(  ); }
	}

	//遠征予約
	private void Req_Organize_Reset()
	{
		m_Req_Organize_Param = null;
	}
	private Req_Organize_Param m_Req_Organize_Param;
	public void Req_Organize()
	{
		if( m_Req_Organize_Param == null ){ m_Req_Organize_Param = new Req_Organize_Param(  ); }
	}

	//クエストリスト項目選択
	private void Req_SelectQuest_Reset()
	{
		m_Req_SelectQuest_Param = null;
	}
	private Req_SelectQuest_Param m_Req_SelectQuest_Param;
	/// <summary>
	/// a_questlist_index indexes m_WorkData.m_QuestList. A second selection made while one is
	/// pending is dropped.
	/// </summary>
	public void Req_SelectQuest( int a_questlist_index , bool a_to_startdialog_mode )
	{
		if( m_Req_SelectQuest_Param == null ){ m_Req_SelectQuest_Param = new Req_SelectQuest_Param( 
			new CallBackResultData()
			, a_questlist_index
			, a_to_startdialog_mode
			); }
	}

	//終了
	private void Req_Result_Reset()
	{
		m_Req_Result_Param = null;
	}
	private Req_Result_Param m_Req_Result_Param;
	public void Req_Result()
	{
		if( m_Req_Result_Param == null ){ m_Req_Result_Param = new Req_Result_Param( 
			new CallBackResultData()
			); }
	}

	////演出
	public void InitStart()
	{
	}
	/// <summary>
	/// Releases the layout view and its step manager but leaves the steps and pending requests
	/// untouched, unlike EndStartClear.
	/// </summary>
	public void SetFinish()
	{
		if( m_LayoutData != null ){ m_LayoutData.SetFinish(); m_LayoutData = null; }
		m_LayoutDataStepManager = null;
	}
	
	/// <summary>
	/// Drops the reference to the caller's result and every pending request, so nothing carries
	/// over into the next DispStart.
	/// </summary>
	private void EndStartClear()
	{
		m_DispLayout = false;
		m_ResultData = null;
		
		m_Call_RequestFix = null;
		if( m_LayoutData != null ){ m_LayoutData.SetFinish(); m_LayoutData = null; }
		m_LayoutDataStepManager = null;
		m_ComDisp2DLoadList = null;
		
		this.Req_ReturnButton_Reset();
		this.Req_Organize_Reset();
		this.Req_SelectQuest_Reset();
		this.Req_Result_Reset();
	}

	//リクエスト外部設定
	public void SetMustDisableEvent( bool a_flag )
	{
		if( m_LayoutData != null ) m_LayoutData.SetMustDisableEvent( a_flag );
	}
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_Layer = a_layer;
		if( m_LayoutData != null ) m_LayoutData.SetLayer( a_layer );
	}

	//リクエスト
	public bool DispStart( CallBackResultData a_resultdata )
	{
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE )
		{
			m_StepReq = eStep.STEP_LOAD;
			this.EndStartClear();
			m_ResultData = a_resultdata; //処理結果渡し
			m_ComDisp2DLoadList = null;
			return true;
		}
		return false;
	}

	//Step
	public bool IsBusy( bool a_complete_stop )
	{
		// Example: while waiting in STEP_EXITWAIT, IsBusy(false) returns false but IsBusy(true)
		// returns true until the step reaches NONE.
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE ) return false;
		if( m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false ) return false; /* ここからフェードするから */
		return true;
	}
	public void ContGuiMain()
	{
		// The dialog manager is driven every call, even while the step is NONE.
		m_DialogWindow.Action_GuiMain();
		if( m_LayoutData != null ) m_LayoutData.ContGuiMain();
	}
	/// <summary>
	/// Returns false when idle, without running the layout view or the network, and returns true
	/// otherwise.
	/// </summary>
	public bool ContMain( bool a_uic_flag )
	{
		bool uic_flag = a_uic_flag;
		if( m_SubStepReq == true ){ m_SubStepReq = false; m_SubStep++; }
		
		if( m_Step != m_StepReq )
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		if( m_Step == eStep.NONE ) return( false );
		
		//エラーページジャンプ
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		
		//共通ステップ処理１
		switch( m_Step )
		{
		//終了処理と遷移
		case eStep.STEP_EXITSTART:
			{
				// Substep 0 waits for any running fade to end, then asks FadeCheck whether to fade
				// using the exit key. If it should, the layout view starts disabling with
				// m_Exit_DelayCount.
				if( m_SubStep == 0 )
				{
					if( Fader.ChkFadeNow() ){ break; }
					//フェード制御
					bool fade = false;
					if( m_Exit_FadeKey != null )
					{
						m_CallBack.FadeCheck( false , m_Exit_FadeKey , ref fade );
						if( m_LayoutData != null ){ m_LayoutData.DisableStart( fade , m_Exit_DelayCount ); }
					}
					else
					{
						//継続
					}
					//演出への割り込みフラグ
					if( fade == true )
					{
						// With a fade, substep 1 waits for the fader before going on to
						// STEP_EXITWAIT.
						m_SubStepReq = true;
					}
					else
					{
						m_StepReq = eStep.STEP_EXITWAIT;
					}
				}
				else if( m_SubStep == 1 )
				{
					if( Fader.ChkFadeNow() ){ break; }
					
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			break;
		case eStep.STEP_EXITWAIT:
			{
				// Waits while the layout view reports it is still disabling.
				if( m_LayoutData != null && m_LayoutData.IsDisableNow() == true )
				{
					break;
				}
				// EndStartClear followed by NONE lets DispStart accept a new display.
				this.EndStartClear();
				
				m_StepReq = eStep.NONE;
			}
			break;
		case eStep.STEP_DIALOGWAIT:
			{
				// The dialog manager may rewrite m_StepReq when its dialog closes.
				m_DialogWindow.Action_Main( ref m_StepReq );
			}
			break;
		case eStep.STEP_LAYOUTACTION:
			{
				// Waits started by StartDisp or EndWaitNet run here, and the manager writes the
				// next step into m_StepReq.
				if( m_LayoutDataStepManager != null ) m_LayoutDataStepManager.Action( ref m_StepReq );
			}
			break;
		
		//ロード
		case eStep.STEP_LOAD:
			{
				if( m_SubStep == 0 )
				{
					// EndStartClear sets m_LayoutData to null, so a fresh view is normally built
					// for each display.
					if( m_LayoutData == null )
					{
						Layout2TouchManager touch_manager = null;
						m_CallBack.GetTouchManager( s_MyClassName , ref touch_manager );
						
						m_LayoutData = new ExpeditionLayoutDataView( m_WorkData , this , m_Layer , m_CallBack.GetLayoutItemCollector() , touch_manager );
						m_LayoutData.InitStart();
					}
					// The manager is rebuilt on every load and given STEP_LAYOUTACTION as its
					// working step.
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( m_LayoutData , eStep.STEP_LAYOUTACTION );
					m_SubStepReq = true;
				}
				else if( m_SubStep == 1 )
				{
					// Leaves substep 1 only once the fade, the network and the view's own
					// initialisation have all finished.
					if( Fader.ChkFadeNow() ){ break; }
					if( m_CallBack.IsBusy_Net() ){ break; }
					if( m_LayoutData != null && m_LayoutData.IsInitNow() ){ break; }
					
					m_StepReq = eStep.STEP_INIT;
				}
			}
			break;
		
		//初期化
		case eStep.STEP_INIT:
			{
				if( m_SubStep == 0 )
				{
					m_StepReq = eStep.VIEW_START;
				}
			}
			break;
		
		//演出初期化
		case eStep.VIEW_START:
			{
				if( m_SubStep == 0 )
				{
					// The list is cleared before both fetches so entries from the last pass are
					// not kept. Substep 1 waits on IsBusy_Net until both have finished.
					m_WorkData.m_QuestList.Clear();
					m_CallBack.Req_ExpeditionNet_GetQuestList( new CallBackResultData() , m_WorkData );
					m_CallBack.Req_ExpeditionNet_GetExecuteQuestList( new CallBackResultData() , m_WorkData );
					
					m_SubStepReq = true;
				}
				else if( m_SubStep == 1 )
				{
					//フェード演出の切り替わりが終わってから表示開始
					if( Fader.ChkFadeNow() ){ break; }
					if( m_CallBack.IsBusy_Net() ){ break; }
					if( m_LayoutData != null )
					{
						m_LayoutData.SetDisp( true ); //発生のきっかけは表示中ではないので通常通り
					}
					if( m_DispLayout == false )
					{
						m_DispLayout = true;
					}
					
					m_StepReq = eStep.VIEW_ACTION;
				}
			}
			break;
		
		//演出実行
		case eStep.VIEW_ACTION:
			{
				if( m_SubStep == 0 )
				{
					bool fade = false;
					// Starts a fade-in only when FadeCheck says so and the fader is currently
					// faded out.
					m_CallBack.FadeCheck( true , "FADEKEY_VIEW" , ref fade );
					if( fade == true && Fader.ChkFadeOut() ){ Fader.StartFadeIn(); }
					m_SubStepReq = true;
				}
				else
				{
					//チュートリアルチェックここから==============================
					if( m_SubStep == 1 )
					{
						// If ChkTutoId(23) is true, input is enabled and m_SubStep moves to 2, so
						// the check stops. Otherwise input stays off and the check repeats each
						// frame.
						if( ComTutorial.ChkTutoId( 23 ) == true )
						{
							//入力待ち状態に
							if( m_LayoutData != null ){ m_LayoutData.SetInput(true); }
							m_SubStepReq = true;
						}
						else
						{
							if( m_LayoutData != null ){ m_LayoutData.SetInput(false); }
						}
					}
					//チュートリアルチェックここまで==============================
					
					if( ComDisp2DJumpSceneRequest.IsRequest() || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
					{
						// A pending scene jump or error-page request becomes a return-button
						// request, so the screen exits through the normal path.
						this.Req_ReturnButton();
					}
					
					//実行したクエストが終了しているかチェック
					bool finish = false;
					// A quest with a start time whose remaining seconds, computed from its end
					// time, are at most 0 sets finish. This result request takes priority over
					// both auto-open branches below.
					for( int q=0; q < m_WorkData.m_QuestList.Count ; q++ )
					{
						if( m_WorkData.m_QuestList[q].execute_starttime > 0L )
						{
							long seconds_normal = 0L;
							ExpeditionTool.CalcMagicStoneCountFinish( m_WorkData.m_QuestList[q].execute_endtime , ref seconds_normal );
							if( seconds_normal <= 0L )
							{
								finish = true;
							}
						}
					}
					if( finish == true )
					{
						this.Req_Result();
					}
					else if( m_WorkData.m_NeedOpenStartDialog_ConquestId >= 0L )
					{
						// The id is reset to -1 before the search, so the start dialog auto-opens
						// only once. If no list item has that conquestid, nothing is requested.
						long conquestid = m_WorkData.m_NeedOpenStartDialog_ConquestId;
						m_WorkData.m_NeedOpenStartDialog_ConquestId = -1L;
						for( int q=0; q < m_WorkData.m_QuestList.Count ; q++ )
						{
							if( m_WorkData.m_QuestList[q].conquestid == conquestid )
							{
								this.Req_SelectQuest( q , true );
								break;
							}
						}
					}
					else if( m_WorkData.m_NeedOpenExecuteDialog_Flag == true )
					{
						// The flag is consumed before the search, and only the first quest with a
						// start time is opened.
						m_WorkData.m_NeedOpenExecuteDialog_Flag = false;
						for( int q=0; q < m_WorkData.m_QuestList.Count ; q++ )
						{
							if( m_WorkData.m_QuestList[q].execute_starttime > 0L )
							{
								this.Req_SelectQuest( q , true );
								break;
							}
						}
					}
					
					//イベント発生
					if( m_Req_ReturnButton_Param != null )
					{
						// Priority order is return, organize, select quest, then result. Only one
						// request starts per frame, and the others stay pending until their own
						// turn.
						m_StepReq = this.StartRequest( eStep.REQ_RETURNBUTTON , this.Req_ReturnButton_Reset );
					}
					else if( m_Req_Organize_Param != null )
					{
						m_StepReq = this.StartRequest( eStep.REQ_ORGANIZE , this.Req_Organize_Reset );
					}
					else if( m_Req_SelectQuest_Param != null )
					{
						m_StepReq = this.StartRequest( eStep.REQ_SELECTQUEST , this.Req_SelectQuest_Reset );
					}
					else if( m_Req_Result_Param != null )
					{
						m_StepReq = this.StartRequest( eStep.REQ_RESULT , this.Req_Result_Reset );
					}
				}
			}
			break;

		//戻るボタン
		//--------------------------
		case eStep.REQ_RETURNBUTTON:
			{
				if( m_DispLayout == true )
				{
					m_DispLayout = false;
				}
		
				// REQ_RETURNBUTTON_WAIT runs on the next frame.
				m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			}
		break;
		case eStep.REQ_RETURNBUTTON_WAIT:
			{
				//終了処理
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				// The return path leaves scenechange as it is and only marks success with no
				// message.
				m_Exit_DelayCount = -1;
				if( m_ResultData != null )
				{
					m_ResultData.issuccess = true; //interrupt処理なし
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				
				m_StepReq = this.RequestFix( eStep.STEP_EXITSTART ); //戻る
			}
		break;

		//遠征予約
		//--------------------------
		case eStep.REQ_ORGANIZE:
			{
				//終了処理
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;
				if( m_ResultData != null )
				{
					m_ResultData.issuccess = true; //interrupt処理なし
					// Unlike the return path, this names the next scene for the caller.
					m_ResultData.scenechange = CallBackResultData.eSceneChange.Organize_View; //ページ先の指定
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				
				m_StepReq = this.RequestFix( eStep.STEP_EXITSTART ); //戻る
			}
		break;
		
		//クエストリスト項目選択
		//--------------------------
		case eStep.REQ_SELECTQUEST:
			{
				//connectidを記録しておく
				ExpeditionTool.QuestListItem tmpQuestListItem = m_WorkData.m_QuestList[m_Req_SelectQuest_Param.m_Data_ListIndex];
				// The chosen conquestid is recorded first. A quest with a start time always goes
				// to the execute dialog, whatever m_ToStartDialogMode says.
				m_WorkData.m_Select_ConquestId = tmpQuestListItem.conquestid;
				if( tmpQuestListItem.execute_starttime > 0L )
				{
					m_StepReq = eStep.REQ_SELECTQUEST_EXECUTE;
				}
				else if( m_Req_SelectQuest_Param.m_ToStartDialogMode == true )
				{
					m_StepReq = eStep.REQ_SELECTQUEST_EMPTY_VIEWSTART;
				}
				else
				{
					m_StepReq = eStep.REQ_SELECTQUEST_EMPTY;
				}
			}
			break;

		//空クエスト予約確認ダイアログ
		//--------------------------
		case eStep.REQ_SELECTQUEST_EMPTY:
			{
				m_StepReq = eStep.REQ_SELECTQUEST_EMPTY_VIEWINFO;
			}
			break;
		case eStep.REQ_SELECTQUEST_EMPTY_VIEWINFO:
			{
				//空クエスト予約確認ダイアログ
				m_CallBack.Req_ExpeditionDisp_StateDialog( m_Req_SelectQuest_Param.m_ResultData , m_Req_SelectQuest_Param.m_Data_ListIndex , 0 );
				// The state dialog is requested with mode 0. StartDisp then returns the step to
				// run, with the END step as the target and the dialog's busy check as the wait.
				m_StepReq = m_LayoutDataStepManager.StartDisp( eStep.REQ_SELECTQUEST_EMPTY_VIEWINFO_END , m_CallBack.IsBusy_ExpeditionDisp_StateDialog , true ); //サブ処理から戻らない == 表示終了してから遷移の場合中断できない
			}
			break;
		case eStep.REQ_SELECTQUEST_EMPTY_VIEWINFO_END:
			{
				// When the dialog leaves issuccess false, the flow takes the cancel path.
				if( 
					m_Req_SelectQuest_Param.m_ResultData.issuccess == false //キャンセルか？
					)
				{
					m_StepReq = eStep.REQ_SELECTQUEST_CANCEL;
				}
				else
				{
					m_StepReq = eStep.REQ_SELECTQUEST_EMPTY_VIEWSTART; //遷移
				}
			}
			break;
		
		//空クエスト予約開始ダイアログ
		//--------------------------
		case eStep.REQ_SELECTQUEST_EMPTY_VIEWSTART:
			{
				//空クエスト予約開始ダイアログ
				m_CallBack.Req_ExpeditionDisp_StateDialog( m_Req_SelectQuest_Param.m_ResultData , m_Req_SelectQuest_Param.m_Data_ListIndex , 1 );
				// Same as the info dialog but with mode 1. Both the info path and direct start
				// requests arrive here.
				m_StepReq = m_LayoutDataStepManager.StartDisp( eStep.REQ_SELECTQUEST_EMPTY_VIEWSTART_END , m_CallBack.IsBusy_ExpeditionDisp_StateDialog , true ); //サブ処理から戻らない == 表示終了してから遷移の場合中断できない
			}
			break;
		case eStep.REQ_SELECTQUEST_EMPTY_VIEWSTART_END:
			{
				if( 
					m_Req_SelectQuest_Param.m_ResultData.issuccess == false //キャンセルか？
					)
				{
					m_StepReq = eStep.REQ_SELECTQUEST_CANCEL;
				}
				else if( m_Req_SelectQuest_Param.m_ResultData.scenechange == CallBackResultData.eSceneChange.None ) //指定あり/無しで分岐する
				{
					//遷移しない
					m_WorkData.m_Select_ConquestId = -1L; //割り込んでいたので選択を外す
					// With no scene change, the lists are fetched again through VIEW_START, and
					// RequestFix clears the selection request.
					m_StepReq = this.RequestFix( eStep.VIEW_START ); //演出初期化
				}
				else
				{
					// Copies the dialog's scene change, result_id and result_indexlist into the
					// caller's result before exiting.
					m_Exit_FadeKey = "FADEKEY_FADEOUT";
					m_Exit_DelayCount = -1;
					if( m_ResultData != null )
					{
						m_ResultData.issuccess = true; //interrupt処理なし
						m_ResultData.scenechange = m_Req_SelectQuest_Param.m_ResultData.scenechange; //ページ先の指定
						m_ResultData.message = CallBackResultData.eMessage.None;
						
						m_ResultData.result_id = m_Req_SelectQuest_Param.m_ResultData.result_id;
						m_ResultData.result_indexlist = m_Req_SelectQuest_Param.m_ResultData.result_indexlist;
					}
					
					m_StepReq = this.RequestFix( eStep.STEP_EXITSTART ); //戻る
				}
			}
			break;

		//予約中クエスト実行中
		//--------------------------
		case eStep.REQ_SELECTQUEST_EXECUTE:
			{
				m_StepReq = eStep.REQ_SELECTQUEST_EXECUTE_VIEW;
			}
			break;
		case eStep.REQ_SELECTQUEST_EXECUTE_VIEW:
			{
				//予約中クエスト実行中ダイアログ
				m_CallBack.Req_ExpeditionDisp_StateDialog( m_Req_SelectQuest_Param.m_ResultData , m_Req_SelectQuest_Param.m_Data_ListIndex , 2 );
				// Mode 2 is used for quests that already have a start time.
				m_StepReq = m_LayoutDataStepManager.StartDisp( eStep.REQ_SELECTQUEST_EXECUTE_VIEW_END , m_CallBack.IsBusy_ExpeditionDisp_StateDialog , true ); //サブ処理から戻らない == 表示終了してから遷移の場合中断できない
			}
			break;
		case eStep.REQ_SELECTQUEST_EXECUTE_VIEW_END:
			{
				if( 
					m_Req_SelectQuest_Param.m_ResultData.issuccess == false //キャンセルか？
					)
				{
					m_StepReq = eStep.REQ_SELECTQUEST_CANCEL;
				}
				else
				{
					// A successful execute dialog still goes through EXECUTE_CANCEL, which reloads
					// the lists. The cancel path returns to VIEW_ACTION without reloading.
					m_StepReq = eStep.REQ_SELECTQUEST_EXECUTE_CANCEL;
				}
			}
			break;
		//--------------------------
		case eStep.REQ_SELECTQUEST_EXECUTE_CANCEL:
			{
				m_WorkData.m_Select_ConquestId = -1L; //割り込んでいたので選択を外す
				m_StepReq = this.RequestFix( eStep.VIEW_START ); //演出初期化
			}
			break;
		//--------------------------
		case eStep.REQ_SELECTQUEST_CANCEL:
			{
				m_WorkData.m_Select_ConquestId = -1L; //割り込んでいたので選択を外す
				// Goes back to VIEW_ACTION without fetching again. Its substep restarts at 0, so
				// the fade check runs once more.
				m_StepReq = this.RequestFix( eStep.VIEW_ACTION ); //キャンセル
			}
			break;

		//完了確認ダイアログ
		//--------------------------
		case eStep.REQ_RESULT:
			{
				m_StepReq = eStep.REQ_RESULT_NET;
			}
			break;
		case eStep.REQ_RESULT_NET:
			{
				// Fetches results into m_WorkData. EndWaitNet waits on IsBusy_Net before going to
				// REQ_RESULT_NET_END.
				m_CallBack.Req_ExpeditionNet_GetResultQuestList( m_Req_Result_Param.m_ResultData , m_WorkData );
				
				m_StepReq = m_LayoutDataStepManager.EndWaitNet( eStep.REQ_RESULT_NET_END , m_CallBack.IsBusy_Net ); //サブ処理から戻らない == 表示終了してから遷移の場合中断できない
			}
			break;
		case eStep.REQ_RESULT_NET_END:
			{
				m_StepReq = eStep.REQ_RESULT_VIEW;
			}
			break;
		//--------------------------
		case eStep.REQ_RESULT_VIEW:
			{
				// Each pass shows the first quest with result_issuccess of 0 or more, and the END
				// step marks it -1. Example: results at indexes 1 and 3 give a dialog for 1, then
				// one for 3, then REQ_RESULT_LOADLIST.
				m_Req_Result_Param.m_Data_ListIndex = -1;
				for( int q=0; q < m_WorkData.m_QuestList.Count ; q++ )
				{
					if( m_WorkData.m_QuestList[q].result_issuccess >= 0 )
					{
						m_Req_Result_Param.m_Data_ListIndex = q;
						break;
					}
				}
				
				if( m_Req_Result_Param.m_Data_ListIndex >= 0 )
				{
					m_WorkData.m_Select_ConquestId = m_WorkData.m_QuestList[m_Req_Result_Param.m_Data_ListIndex].conquestid;
					
					//完了確認ダイアログ
					m_CallBack.Req_ExpeditionDisp_StateDialog( m_Req_Result_Param.m_ResultData , m_Req_Result_Param.m_Data_ListIndex , 3 );
					m_StepReq = m_LayoutDataStepManager.StartDisp( eStep.REQ_RESULT_VIEW_END , m_CallBack.IsBusy_ExpeditionDisp_StateDialog , true ); //サブ処理から戻らない == 表示終了してから遷移の場合中断できない
				}
				else
				{
					// No results are left, so the selection is cleared and the load list is
					// prepared.
					m_WorkData.m_Select_ConquestId = -1L; //割り込んでいたので選択を外す
					m_StepReq = eStep.REQ_RESULT_LOADLIST; //演出初期化
				}
			}
			break;
		case eStep.REQ_RESULT_VIEW_END:
			{
				m_WorkData.m_QuestList[m_Req_Result_Param.m_Data_ListIndex].result_issuccess = -1;
				m_StepReq = eStep.REQ_RESULT_VIEW;
			}
			break;
		
		//次画面へ行く為の準備１
		//--------------------------
		case eStep.REQ_RESULT_LOADLIST:
			{
				// The load list is built on a bottom layer and shown, then driven each frame in
				// the wait step.
				m_ComDisp2DLoadList = new ComDisp2DLoadList( LayoutDataTool.GetLayer( 0 , Render2DManager.eLayer.BOTTOM ) , VillageDefine.VillageMain ); //オリエンテーションの一覧の更新情報取得
				m_ComDisp2DLoadList.SetRequest( true , true , true );
				m_ComDisp2DLoadList.SetDispReq();
				m_StepReq = eStep.REQ_RESULT_LOADLIST_WAIT;
			}
			break;
		case eStep.REQ_RESULT_LOADLIST_WAIT:
			{
				if( m_ComDisp2DLoadList != null )
				{
					m_ComDisp2DLoadList.ContMain();
					// The load list is finished and dropped once it reports EXIT. A null list lets
					// the flow continue.
					if( m_ComDisp2DLoadList.InputType == ComDisp2DLoadList.eInputType.EXIT )
					{
						m_ComDisp2DLoadList.SetFinish();
						m_ComDisp2DLoadList = null;
					}
				}
				if( m_ComDisp2DLoadList == null )
				{
					m_StepReq = eStep.REQ_RESULT_END; //次へ行く
				}
			}
			break;
		//--------------------------
		case eStep.REQ_RESULT_END:
			{
				// RequestFix clears the result request, and VIEW_START fetches the updated lists.
				m_StepReq = this.RequestFix( eStep.VIEW_START ); //演出初期化
			}
			break;
		}
		
		//演出
		if( m_LayoutData != null ){ m_LayoutData.ContMain( uic_flag ); }
		
		//通信
		m_CallBack.ContNetMain();
		
		// Whatever the step, the layout view and the network are advanced every frame after the
		// switch.
		return( true );
	}
}
