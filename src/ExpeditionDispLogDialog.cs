/*
 * Runs a two-dimensional expedition log dialog as a step machine that advances once per ContMain
 * call. DispStart queues STEP_LOAD only while idle. The following calls build the layout root,
 * wait for fade, network and layout initialisation, show the layout with an open animation, and
 * then enable input. A return-button request, or a pending scene or error-page jump, plays the
 * close animation and marks the result as unsuccessful. The exit steps then wait for the fade and
 * the layout disable before clearing everything back to NONE. ContGuiMain forwards the GUI pass to
 * the dialog manager and the layout.
 */
using UnityEngine;


/// <summary>
/// 2D表示 遠征ログダイアログ.
/// </summary>
public class ExpeditionDispLogDialog : IExpeditionLayoutDataLogDialog, IExpeditionLayoutDataLogDialogListItem, IExpeditionLayoutDataLogDialogRoot, ILayoutDataReturnButton
{
	public const string s_MyClassName = "ExpeditionDispLogDialog";

	
	/// <summary>
	/// STEP_LOAD through REQ_RETURNBUTTON_WAIT form the open-to-close path. NUM is not a real step:
	/// it is passed as the step count to the dialog step manager.
	/// </summary>
	private enum eStep
	{
		NONE = 0,

		STEP_EXITSTART = 1,
		STEP_EXITWAIT,

		STEP_DIALOGWAIT,

		STEP_LAYOUTACTION,

		STEP_LOAD,
		STEP_INIT,
		VIEW_START,
		VIEW_ACTION,
		REQ_RETURNBUTTON,
		REQ_RETURNBUTTON_WAIT,

		NUM,
	}


	public  ExpeditionDispLogDialog(
		ExpeditionTool.ExpeditionWorkData a_workdata,
		ComDisp2DDefaultCallBack  a_callback,
		Render2DManager.eLayer a_layer )
	{
		m_WorkData   = a_workdata ;
		m_CallBack       = a_callback       ;

		// While the machine is in STEP_DIALOGWAIT, ContMain hands m_StepReq to this manager, so
		// the manager chooses the next step.
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>( m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT );

		m_Layer       = a_layer;
		m_LayoutData = null ;
		m_LayoutDataStepManager = null;

		m_Step     = eStep.NONE ;
		m_StepReq   = eStep.NONE ;

		m_SubStep    = 0 ;
		m_SubStepReq  = false ;

		//Exitに使うフェードキー.
		m_Exit_FadeKey = null ;
		m_Exit_DelayCount = 0 ;

		// m_LayoutData is still null here, so this call only resets the flags, the result, the
		// list index and the return request.
		EndStartClear();
	}


	/// <summary>
	/// Stores exactly one callback and replaces any earlier one, so that RequestFix can run it
	/// later. The step is returned so the caller can assign m_StepReq in the same line.
	/// </summary>
	private  eStep  StartRequest( eStep a_step_to, Call_RequestFix a_callback  )
	{
		if ( m_LayoutData != null )
		{ m_LayoutData.SetInput(false) ; }

		m_Call_RequestFix = null ;
		m_Call_RequestFix += a_callback ;
		return a_step_to ;
	}
	private  eStep  RequestFix( eStep a_step_to )
	{
		if ( m_LayoutData != null )
		{ m_LayoutData.SetInput(false) ; }

		// The callback is invoked without a null check. RequestFix therefore expects StartRequest
		// to have stored a callback first, as VIEW_ACTION does before REQ_RETURNBUTTON.
		m_Call_RequestFix() ;
		m_Call_RequestFix = null ;
		return a_step_to ;
	}
	private delegate void  Call_RequestFix() ;
	private  Call_RequestFix  m_Call_RequestFix ;



	///---------------------------------------------------------------------------------------------
	/// リクエスト：サウンド再生.
	public  void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}




	///---------------------------------------------------------------------------------------------
	/// リクエスト：レイアウトの戻るボタン.
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param(){}
	}
	private  Req_ReturnButton_Param  m_Req_ReturnButton_Param ;

	/// <summary>
	/// Registered by StartRequest as the callback, so the pending return request is dropped when
	/// RequestFix runs.
	/// </summary>
	private  void  Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null ;
	}

	/// <summary>
	/// Only the presence of the object counts. Repeated calls before the request is consumed
	/// collapse into a single request.
	/// </summary>
	public  void  Req_ReturnButton()
	{
		if ( m_Req_ReturnButton_Param == null )
		{ m_Req_ReturnButton_Param = new Req_ReturnButton_Param() ; }
	}



	///---------------------------------------------------------------------------------------------
	/// イニシャル：初回登録.
	public  void InitStart()
	{
		//!< 特に無駄になったりするものを生成するのではなく、必要な時に生成すること.
	}
	///シーン：初回解除.
	public  void SetFinish()
	{
		if ( m_LayoutData != null )
		{
			m_LayoutData.SetFinish() ;
			m_LayoutData = null ;
		}
		m_LayoutDataStepManager = null ;
	}

	private  void  EndStartClear()
	{
		//表示フラグをクリア.
		m_DispLayout = false;
		m_ResultData = null;

		//レイアウトの強制処理も解除.
		m_Call_RequestFix = null ;

		//レイアウトの破棄.
		if ( m_LayoutData != null )
		{
			m_LayoutData.SetFinish() ;
			m_LayoutData = null ;
		}
		m_LayoutDataStepManager = null  ;

		// -1 means no list entry is selected until DispStart supplies one.
		m_Data_ListIndex = -1 ;

		//リクエスト破棄.
		Req_ReturnButton_Reset() ;
	}

	

	//GUIとコリジョンを有効/無効.
	public  void  SetMustDisableEvent(bool a_flag)
	{
		if ( m_LayoutData != null )
		{ m_LayoutData.SetMustDisableEvent(a_flag) ; }
	}
	//レイヤー設定.
	public  void  SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer ;
	
		if ( m_LayoutData != null )
		{ m_LayoutData.SetLayer(a_layer) ; }
	}



	///---------------------------------------------------------------------------------------------
	/// 操作系.

	///スタートリクエスト.
	public bool  DispStart( CallBackResultData a_resultdata, int a_data_listindex )
	{
		// The request is accepted only when both the current and the requested step are NONE.
		// Otherwise the method returns false and changes nothing.
		if ( (m_StepReq == eStep.NONE) && 
			 (m_Step    == eStep.NONE) )
		{
			m_StepReq = eStep.STEP_LOAD ;
			EndStartClear() ;
			// Assigned after EndStartClear, because that call nulls m_ResultData and resets the
			// list index.
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex ;
			return true ;
		}
		return false ;
	}


	///アイドル中か.
	public bool  IsBusy(bool a_complete_stop)
	{
		if ( (m_StepReq == eStep.NONE) && (m_Step == eStep.NONE) )
		{ return false ; }
		// During STEP_EXITWAIT, IsBusy(false) already returns false, but IsBusy(true) stays true
		// until the step reaches NONE.
		if ( (m_Step == eStep.STEP_EXITWAIT)&&(!a_complete_stop) )
		{ return false ; }
		return true ;
	}



	///メイン処理.
	public  void ContGuiMain()
	{
		//ダイアログ：メイン.
		m_DialogWindow.Action_GuiMain() ;

		//レイアウト.
		if ( m_LayoutData != null )
		{ m_LayoutData.ContGuiMain() ; }
	}
	bool  m_DispLayout ;
	string m_Exit_FadeKey ; //Exit時に使うFadeKey.
	int m_Exit_DelayCount ; //Exit時に使うFadeKeyに指定するbtDispDelayのdelay値.

	public  bool  ContMain( bool a_uic_flag )
	{
		bool  uic_flag = a_uic_flag ;

		// The substep advances before a step change is applied, so a new step always starts at
		// substep 0. For example, VIEW_START sets m_SubStepReq at substep 0, and the next call
		// runs substep 1.
		if ( m_SubStepReq )
		{
			m_SubStepReq = false ;
			m_SubStep ++ ;
		}
		if ( m_Step != m_StepReq )
		{
			m_Step      = m_StepReq ;
			m_SubStep   = 0 ;
		}

		//何も無い：動かない.
		if ( m_Step== eStep.NONE )
		{ return false ; }


		//飛び先エラー.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest() ;


		switch( m_Step )
		{


		//---------------------------------------------------------------------------------------
		//アウト.
		case eStep.STEP_EXITSTART:
			{
				if ( m_SubStep == 0 )
				{
					//フェード中は何もしない.
					if ( Fader.ChkFadeNow() ){ break ; }

					bool b2 = false ;

					// In the shown flow the key is "FADEKEY_NONE" with a delay of -1, both set in
					// REQ_RETURNBUTTON_WAIT. b2 reports whether a fade started. If it did, substep
					// 1 waits for the fade to end; if not, the machine goes straight to
					// STEP_EXITWAIT.
					if ( m_Exit_FadeKey != null )
					{
						m_CallBack.FadeCheck( false, m_Exit_FadeKey, ref b2 ) ;

						//フェードをかけるのに何か出来る.
						if ( m_LayoutData != null )
						{ m_LayoutData.DisableStart( b2, m_Exit_DelayCount ) ; }
					}
					else
					{
						//同じ閉じ方は使いたくない.
						//何もしない.
					}

					if ( b2 )
					{
						//フェードが始まってたら次へ進む.
						m_SubStepReq = true ;
					}
					else
					{
						m_StepReq = eStep.STEP_EXITWAIT ;
					}
				}
				else if ( m_SubStep == 1 )
				{
					//フェード終了待ち.
					if ( Fader.ChkFadeNow() ){ break ; }

					m_StepReq = eStep.STEP_EXITWAIT ;
				}
			}
			break ;
		//---------------------------------------------
		case eStep.STEP_EXITWAIT:
			{
				//レイアウト終了待ち.
				if ( m_LayoutData != null )
				{ if ( m_LayoutData.IsDisableNow() ){ break; } }

				// Runs only after the layout has finished disabling. It destroys the layout, and
				// NONE makes DispStart accept a new request.
				EndStartClear() ;
				m_StepReq = eStep.NONE ;
			}
			break ;



		//---------------------------------------------------------------------------------------
		//ダイアログ待機.
		case eStep.STEP_DIALOGWAIT:
			{
				m_DialogWindow.Action_Main( ref m_StepReq ) ;
			}
			break ;



		//---------------------------------------------------------------------------------------
		//レイアウトアクション.
		case eStep.STEP_LAYOUTACTION:
			{
				if ( m_LayoutDataStepManager != null )
				{ m_LayoutDataStepManager.Action( ref m_StepReq ) ; }
			}
			break ;



		//---------------------------------------------------------------------------------------
		case eStep.STEP_LOAD:
			{
				if ( m_SubStep == 0 )
				{
					if ( m_LayoutData == null )
					{
						Layout2TouchManager wk_touchmanager = null ;
						m_CallBack.GetTouchManager( s_MyClassName, ref wk_touchmanager ) ;

						m_LayoutData = new ExpeditionLayoutDataLogDialogRoot(
															m_WorkData,
															this,
															m_Layer,
															m_CallBack.GetLayoutItemCollector(),
															wk_touchmanager ) ;
						m_LayoutData.InitStart() ;
					}

					// A new step manager is created every time substep 0 runs, even when a layout
					// already exists.
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( m_LayoutData, eStep.STEP_LAYOUTACTION ) ;
	
					m_SubStepReq = true ;
				}
				else if ( m_SubStep == 1 )
				{
					// STEP_INIT is reached only after the fade, the network and the layout
					// initialisation have all finished.
					if ( Fader.ChkFadeNow() ){ break ; }
					if ( m_CallBack.IsBusy_Net() ){ break ; }

					if ( m_LayoutData != null )
					{ if ( m_LayoutData.IsInitNow() ){ break ; } }

		
					m_StepReq = eStep.STEP_INIT ;
				}
			}
			break ;



		//---------------------------------------------------------------------------------------
		case eStep.STEP_INIT:
			{
				if ( m_SubStep == 0 )
				{
					m_StepReq = eStep.VIEW_START ;
				}
			}
			break ;



		//---------------------------------------------------------------------------------------
		//表示系.
		//---------------------------------------------
		case eStep.VIEW_START:
			{
				if ( m_SubStep == 0 )
				{	
					m_SubStepReq = true ;
				}
				else if ( m_SubStep == 1 )
				{
					if ( Fader.ChkFadeNow() ){ break ; }
					if ( m_CallBack.IsBusy_Net() ){ break ; }

					//表示中実施.
					if ( m_LayoutData != null )
					{ m_LayoutData.SetDisp( true, m_Data_ListIndex ) ; }
			
					// The open animation plays only once per display. REQ_RETURNBUTTON clears the
					// flag when it starts the close animation.
					if ( m_DispLayout == false )
					{	
						m_DispLayout = true;
						//オープンアニメを実施.
						if ( m_LayoutData != null )
						{ m_LayoutData.SetDisp_SetOpenAnime();}
					}




					m_StepReq = eStep.VIEW_ACTION ;

				}
			}
			break ;



		//---------------------------------------------
		case eStep.VIEW_ACTION:
			{
				if ( m_SubStep == 0 )
				{
					//通常フェードイン.
					bool b2 = false ;
					m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref b2 ) ;

					// A fade-in starts only when the callback accepts the view fade key and the
					// screen is currently faded out.
					if ( b2 && Fader.ChkFadeOut() )
					{ Fader.StartFadeIn() ; }

	
					if ( m_LayoutData != null )
					{ m_LayoutData.SetInput(true) ; }

	
					m_SubStepReq = true ;
				}

				//Pageジャンプするときはレイアウトを破棄.
				if ( ComDisp2DJumpSceneRequest.IsRequest() || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{ Req_ReturnButton() ; }
 				

				// StartRequest disables input before closing, and it registers the reset so that
				// the request is consumed when RequestFix runs.
				if ( m_Req_ReturnButton_Param != null )
				{ m_StepReq = StartRequest( eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset ) ; }

			}
			break ;



		//---------------------------------------------
		//「ログを消す」(レイアウトから）.
		case eStep.REQ_RETURNBUTTON:
			{
				//クローズアニメ開始.
				if ( m_DispLayout )
				{
					m_DispLayout = false;
					//クローズアニメを実施.
					if ( m_LayoutData != null )
					{ m_LayoutData.SetDisp_SetCloseAnime();}
				}
					
				m_StepReq = eStep.REQ_RETURNBUTTON_WAIT ;
			}
			break ;
		//---------------------------------------------
		case eStep.REQ_RETURNBUTTON_WAIT:
			{
				//クローズアニメ終了待ち.
				if ( m_LayoutData != null )
				{ if ( m_LayoutData.SetDisp_IsAnime() ){ break ; } }

						
				// STEP_EXITSTART consumes this key and delay through FadeCheck and DisableStart.
				m_Exit_FadeKey = "FADEKEY_NONE" ;
				m_Exit_DelayCount = - 1 ; //FADEKEY_NONE の場合は.

				if ( m_ResultData != null )
				{
					// Closing through this path always reports failure with no message.
					m_ResultData.issuccess = false;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}


				//リターンボタン.
				m_StepReq = RequestFix( eStep.STEP_EXITSTART ) ;


			}
			break ;

		}

		//レイアウトメイン.
		if ( m_LayoutData != null )
		{ m_LayoutData.ContMain( uic_flag ) ; }


		m_CallBack.ContNetMain() ;

		return true ;
	}


	
	/// <summary>
	/// Only ContMain copies m_StepReq into m_Step, so a step change takes effect on the following
	/// call.
	/// </summary>
	eStep  m_Step    		 ;
	eStep  m_StepReq  		 ;

	int    m_SubStep   		 ;
	bool   m_SubStepReq 		 ;




	///---------------------------------------------------------------------------------------------

	//レイアウトデータと表示のひも付け.

	
	 ExpeditionTool.ExpeditionWorkData  m_WorkData;

	CallBackResultData  m_ResultData;

	int    m_Data_ListIndex = -1;

	/// <summary>
	/// NUM is only a starting value; the constructor replaces it with the given layer.
	/// </summary>
	Render2DManager.eLayer       m_Layer = Render2DManager.eLayer.NUM ;
	
	ComDisp2DDefaultCallBack  m_CallBack       ;



	ExpeditionLayoutDataLogDialogRoot  m_LayoutData  ;

	LayoutDataStepManager<eStep>  m_LayoutDataStepManager  ;



	LayoutData_DialogStepManager<eStep>  m_DialogWindow  ;


};
