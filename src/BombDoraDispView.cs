
/// <summary>
/// Runs one screen as a step machine that the owner drives by calling ContMain once per frame.
/// DispStart queues STEP_LOAD, which builds the layout, fetches data and opens the list;
/// VIEW_ACTION then waits for input. The public Req_* methods each record one pending request
/// object, and VIEW_ACTION picks one of them in a fixed priority order. StartRequest remembers that
/// request's reset method, and RequestFix runs it when the flow ends, so the same kind of request
/// can be taken again. Dialogs and layout-hosted displays move the machine on by writing into
/// m_StepReq. Exits pass through STEP_EXITSTART and STEP_EXITWAIT, then EndStartClear returns
/// everything to NONE.
/// </summary>
public class BombDoraDispView : IBombDoraLayoutDataCatalogItem, IBombDoraLayoutDataView, IBombDoraLayoutDataViewRoot, ILayoutDataResourceCount 
											, ILayoutDataReturnButton
{
	/// <summary>
	/// Used as the key passed to GetTouchManager when STEP_LOAD creates the layout.
	/// </summary>
	public const string s_MyClassName = "BombDoraDispView";                                 

	//--- ワーク 
	private BombDoraTool.BombDoraWorkData            m_WorkData;                            // ワークデータ 

	/// <summary>
	/// The caller's result object from DispStart. It is written only on the exit paths (the return
	/// button and declining the material dialog), and EndStartClear sets it back to null.
	/// </summary>
	private CallBackResultData m_ResultData = null;                                         // 結果データ.
	private ComDisp2DDefaultCallBack m_CallBack;                                            // コールバック.

	/// <summary>
	/// Built with STEP_DIALOGWAIT, the step in which ContMain calls its Action_Main with a ref to
	/// m_StepReq. That call is what moves the machine on once a dialog ends.
	/// </summary>
	private LayoutData_DialogStepManager<eStep> m_DialogWindow;                             // ダイアログで使用するステップ管理.
	/// <summary>
	/// Created in STEP_LOAD with STEP_LAYOUTACTION, the step in which its Action updates m_StepReq.
	/// It stays null until the first load, and SetFinish and EndStartClear null it again.
	/// </summary>
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager;                           // レイアウトデータで使用するステップ管理.

	//--- ステップ 
	private eStep       m_Step;
	/// <summary>
	/// Steps write the next step here rather than into m_Step. ContMain copies it at the start of
	/// its next call and resets m_SubStep to 0, so every transition takes effect one call later.
	/// </summary>
	private eStep       m_StepReq;
	private int         m_SubStep;
	/// <summary>
	/// Setting this advances m_SubStep by one at the start of the next ContMain call. That
	/// increment runs before the step change, so if a step sets both, the new step still starts at
	/// sub-step 0.
	/// </summary>
	private bool        m_SubStepReq;

	//--- レイアウト 
	private Render2DManager.eLayer                  m_Layer = Render2DManager.eLayer.NUM;   // Layer.
	private BombDoraLayoutDataViewRoot  m_LayoutData;                                       // レイアウトデータ.
	/// <summary>
	/// Set when the open animation is started. It keeps repeated VIEW_START passes from replaying
	/// the animation, and it lets REQ_RETURNBUTTON play the close animation only once.
	/// </summary>
	private bool                                    m_DispLayout;                           // レイアウトを表示中.

	//--- 補助 
	private ComDisp2DLoadList                       m_ComDisp2DLoadList = null;             // 補助データ

	//---------------------------------------------------------------- 

	private string m_Exit_FadeKey = null;
	/// <summary>
	/// Set together just before STEP_EXITSTART. While the key is null, STEP_EXITSTART skips
	/// FadeCheck and DisableStart and goes straight to STEP_EXITWAIT.
	/// </summary>
	private int m_Exit_DelayCount = 0;

	//---------------------------------------------------------------- 

	private delegate void Call_RequestFix();  // コールバック.
	/// <summary>
	/// Holds the reset method of the request whose flow is running. StartRequest sets it and
	/// RequestFix calls it and then clears it.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix = null;

	//---------------------------------------------------------------- 

	private enum eStep
	{
		/// <summary>
		/// NONE in both m_Step and m_StepReq means idle. In that state DispStart is accepted,
		/// IsBusy returns false and ContMain returns false.
		/// </summary>
		NONE = 0,                             // なし.

		STEP_EXITSTART,
		STEP_EXITWAIT,

		STEP_DIALOGWAIT,                      // ダイアログ待機.
		STEP_LAYOUTACTION,                    // レイアウトアクション.

		STEP_LOAD,
		STEP_INIT,

		VIEW_START,
		VIEW_ACTION,

		REQ_RETURNBUTTON,			// 戻るボタン.
		REQ_RETURNBUTTON_WAIT,

		REQ_PRODUCT,				// 制作可能の押下.
		REQ_PRODUCT_VIEW,
		REQ_PRODUCT_VIEW_END,
		REQ_PRODUCT_YES,
		REQ_PRODUCT_NO,
		REQ_PRODUCT_SLOTMAXUP,
		REQ_PRODUCT_SLOTMAXUP_VIEW,
		REQ_PRODUCT_SLOTMAXUP_VIEW_END,
		REQ_PRODUCT_NET,
		REQ_PRODUCT_NET_END,
		REQ_PRODUCT_MATERIAL,
		REQ_PRODUCT_MATERIAL_YES,
		REQ_PRODUCT_MATERIAL_NO,
		REQ_PRODUCT_MATERIAL_CLOSE,
		REQ_PRODUCT_MATERIAL_SHOP_VIEW,
		REQ_PRODUCT_MATERIAL_SHOP_VIEW_END,
		REQ_PRODUCT_END,

		REQ_CANCEL,					// キャンセルの押下.
		REQ_CANCEL_YES,
		REQ_CANCEL_NO,
		REQ_CANCEL_NET,
		REQ_CANCEL_NET_END,

		REQ_FINISH,					// 完成の押下.
		REQ_FINISH_YES,
		REQ_FINISH_NO,
		REQ_FINISH_NET,
		REQ_FINISH_NET_END,
		REQ_FINISH_MAGICSTONE,
		REQ_FINISH_MAGICSTONE_YES,
		REQ_FINISH_MAGICSTONE_NO,
		REQ_FINISH_MAGICSTONE_SHOP_VIEW,
		REQ_FINISH_MAGICSTONE_SHOP_VIEW_END,
		REQ_FINISH_END,

		REQ_SLOTMAXUP,				// 枠数は最大です.
		REQ_SLOTMAXUP_VIEW,
		REQ_SLOTMAXUP_VIEW_END,

		REQ_RELOAD,					// 再読み込み..

		REQ_SHOP,					//  ショップ押下.
		REQ_SHOP_VIEW,
		REQ_SHOP_VIEW_END,
		
		REQ_AUTOFIX,				//  自動制作確認.
		REQ_AUTOFIX_VIEW,
		REQ_AUTOFIX_VIEW_END,
		
		/// <summary>
		/// Passed to the dialog step manager's constructor together with STEP_DIALOGWAIT.
		/// </summary>
		NUM,
	};

	//---------------------------------------------------------------- 

	private eStep StartRequest( eStep a_step_to , Call_RequestFix a_callback )
	{
		//--- リクエスト中に戻るボタンを押されてももう遅い 
		if( m_LayoutData != null ){ m_LayoutData.SetInput( false ); }
		// Clearing the delegate before adding keeps exactly one reset method, so callbacks never
		// pile up across requests.
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}
	/// <summary>
	/// Closes a request flow. It blocks input again and runs the stored reset, which nulls the
	/// matching Req_ param so VIEW_ACTION stops seeing it, then returns the destination step. Input
	/// is enabled again only by VIEW_ACTION sub-step 0.
	/// </summary>
	private eStep RequestFix( eStep a_step_to )
	{
		//--- リクエスト中に戻るボタンを押されてももう遅い 
		if( m_LayoutData != null ){ m_LayoutData.SetInput( false ); }
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}

	/// <summary>
    /// 決定SE慣らし用
    /// </summary>
	public void Req_PlaySound( CallBackSoundData a_sounddata ) { m_CallBack.PlaySound( a_sounddata ); }

	//---------------------------------------------------------------- 

	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param() {}
	}
	/// <summary>
	/// Null means nothing is pending. Non-null means a return has been asked for or is being
	/// handled, and it stays set until RequestFix runs the reset.
	/// </summary>
	private Req_ReturnButton_Param           m_Req_ReturnButton_Param;

	private void Req_ReturnButton_Reset() { m_Req_ReturnButton_Param = null; }
	/// <summary>
	/// Repeated calls while a request is pending are ignored. Every other Req_ method follows the
	/// same rule, so the first call's arguments win. VIEW_ACTION also calls this itself when the
	/// error page asks for a jump.
	/// </summary>
	public void Req_ReturnButton() { if( m_Req_ReturnButton_Param == null) { m_Req_ReturnButton_Param = new Req_ReturnButton_Param(); } }

	//---------------------------------------------------------------- 

	private class Req_Product_Param
	{
		public CallBackResultData 				m_ResultData;
		public int 								m_Data_ListIndex = -1;

		/// <summary>
		/// Stays -1 until REQ_PRODUCT_SLOTMAXUP_VIEW stores the slot maximum from before the slot
		/// display. REQ_PRODUCT_SLOTMAXUP_VIEW_END compares it with the current value.
		/// </summary>
		public long 							m_Before_SlotMax = -1;
		public long 							m_Before_Material = -1;

		public Req_Product_Param( CallBackResultData 				a_resultdata,
								  int 								a_data_listindex )
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
			m_Before_SlotMax = -1;
			m_Before_Material = -1;
		}
	}
	private Req_Product_Param           m_Req_Product_Param;

	private void Req_Product_Reset()			{ m_Req_Product_Param = null; }
	/// <summary>
	/// The index is used directly on m_CatalogList by REQ_PRODUCT and the later product steps, so
	/// it must still be valid when VIEW_ACTION picks the request up.
	/// </summary>
	public void Req_Product( int  a_data_listindex )
	{
		if( m_Req_Product_Param == null)
		{
			m_Req_Product_Param = new Req_Product_Param( new CallBackResultData() ,
														  a_data_listindex );
		}
	}

	//---------------------------------------------------------------- 

	private class Req_Cancel_Param
	{
		public CallBackResultData 				m_ResultData;
		public int 								m_Data_ListIndex = -1;

		public Req_Cancel_Param( CallBackResultData 				a_resultdata,
								  int 								a_data_listindex )
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	private Req_Cancel_Param           m_Req_Cancel_Param;

	private void Req_Cancel_Reset() { m_Req_Cancel_Param = null; }
	/// <summary>
	/// The index is used on m_ProductList, not on the catalog list, by REQ_CANCEL and
	/// REQ_CANCEL_NET.
	/// </summary>
	public void Req_Cancel( int  a_data_listindex )
	{
		if( m_Req_Cancel_Param == null)
		{
			m_Req_Cancel_Param = new Req_Cancel_Param( new CallBackResultData() ,
														a_data_listindex );
		}
	}
	
	//---------------------------------------------------------------- 

	private class Req_Finish_Param
	{
		public CallBackResultData 				m_ResultData;
		public int 								m_Data_ListIndex = -1;

		public Req_Finish_Param( CallBackResultData 				a_resultdata,
								  int 								a_data_listindex )
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	private Req_Finish_Param           m_Req_Finish_Param;

	private void Req_Finish_Reset() { m_Req_Finish_Param = null; }
	/// <summary>
	/// The index is used on m_ProductList by REQ_FINISH to read the fix time and name, and by
	/// REQ_FINISH_NET.
	/// </summary>
	public void Req_Finish( int  a_data_listindex )
	{
		if( m_Req_Finish_Param == null)
		{
			m_Req_Finish_Param = new Req_Finish_Param( new CallBackResultData() ,
														a_data_listindex );
		}
	}

	//---------------------------------------------------------------- 

	private class Req_SlotMaxUp_Param
	{
		public CallBackResultData 				m_ResultData;

		public Req_SlotMaxUp_Param( CallBackResultData 				a_resultdata )
		{
			m_ResultData = a_resultdata;
		}
	}
	private Req_SlotMaxUp_Param           m_Req_SlotMaxUp_Param;

	private void Req_SlotMaxUp_Reset() { m_Req_SlotMaxUp_Param = null; }
	public void Req_SlotMaxUp()
	{
		if( m_Req_SlotMaxUp_Param == null)
		{
			m_Req_SlotMaxUp_Param = new Req_SlotMaxUp_Param( new CallBackResultData() );
		}
	}

	//---------------------------------------------------------------- 

	private class Req_Reload_Param
	{
		public CallBackResultData 				m_ResultData;

		public Req_Reload_Param( CallBackResultData 				a_resultdata )
		{
			m_ResultData = a_resultdata;
		}
	}
	private Req_Reload_Param           m_Req_Reload_Param;

	private void Req_Reload_Reset() { m_Req_Reload_Param = null; }
	/// <summary>
	/// Starts REQ_RELOAD, which waits, shifts the product list and then chooses whether to fetch
	/// again.
	/// </summary>
	public void Req_Reload()
	{
		if( m_Req_Reload_Param == null)
		{
			m_Req_Reload_Param = new Req_Reload_Param( new CallBackResultData() );
		}
	}

	//---------------------------------------------------------------- 

	private class Req_Shop_Param
	{
		public CallBackResultData 				m_ResultData;
		public ComShop.eTabType					m_ShopTabType;

		public Req_Shop_Param( CallBackResultData 				a_resultdata,
							   ComShop.eTabType					a_shoptabtype )
		{
			m_ResultData = a_resultdata;
			m_ShopTabType = a_shoptabtype;
		}
	}
	private Req_Shop_Param           m_Req_Shop_Param;

	private void Req_Shop_Reset() { m_Req_Shop_Param = null; }
	/// <summary>
	/// The tab is stored so that REQ_SHOP_VIEW opens the shop on it.
	/// </summary>
	public void Req_Shop( ComShop.eTabType					a_shoptabtype )
	{
		if( m_Req_Shop_Param == null)
		{
			m_Req_Shop_Param = new Req_Shop_Param( new CallBackResultData() , a_shoptabtype );
		}
	}

	//---------------------------------------------------------------- 

	private class Req_AutoFix_Param
	{
		public Req_AutoFix_Param() { }
	}
	private Req_AutoFix_Param           m_Req_AutoFix_Param;

	private void Req_AutoFix_Reset() { m_Req_AutoFix_Param = null; }
	/// <summary>
	/// VIEW_ACTION also raises this on every call while m_WorkData.m_AutoFixList is not empty.
	/// </summary>
	public void Req_AutoFix() { if( m_Req_AutoFix_Param == null) { m_Req_AutoFix_Param = new Req_AutoFix_Param(); } }

	//---------------------------------------------------------------- 

	public void InitStart()
	{

	}

	/// <summary>
	/// Releases the layout and its step manager but leaves the step and pending requests alone,
	/// unlike EndStartClear.
	/// </summary>
	public void SetFinish()
	{
		if( m_LayoutData != null ) { m_LayoutData.SetFinish(); m_LayoutData = null; }

		m_LayoutDataStepManager = null;
	}

	/// <summary>
	/// Resets everything tied to one display: layout, load list, result object, stored callback and
	/// every pending request. It is called from the constructor, DispStart and STEP_EXITWAIT. It
	/// leaves m_Step, m_StepReq and the exit fade fields unchanged.
	/// </summary>
	private void EndStartClear()
	{
		m_DispLayout = false;

		m_ResultData = null;

		m_Call_RequestFix = null;

		if( m_LayoutData != null ) { m_LayoutData.SetFinish(); m_LayoutData = null; }
		
		m_LayoutDataStepManager = null;

		m_ComDisp2DLoadList = null;

		Req_ReturnButton_Reset();

		Req_Product_Reset();

		Req_Cancel_Reset();

		Req_Finish_Reset();

		Req_SlotMaxUp_Reset();

		Req_Reload_Reset();

		Req_Shop_Reset();

		Req_AutoFix_Reset();
	}

	public void SetMustDisableEvent( bool a_flag ) { if( m_LayoutData != null ) { m_LayoutData.SetMustDisableEvent( a_flag ); } }

	/// <summary>
	/// Stored so that a layout created later in STEP_LOAD uses it, and passed on at once if a
	/// layout already exists.
	/// </summary>
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_Layer = a_layer;
		if( m_LayoutData != null ) { m_LayoutData.SetLayer( a_layer ); }
	}

	public BombDoraDispView( BombDoraTool.BombDoraWorkData a_workdata , ComDisp2DDefaultCallBack a_callback , Render2DManager.eLayer a_layer )
	{
		m_WorkData = a_workdata;
		
		m_CallBack = a_callback;

		m_DialogWindow = new LayoutData_DialogStepManager<BombDoraDispView.eStep>
			( m_CallBack , eStep.NUM , eStep.STEP_DIALOGWAIT );

		m_Layer = a_layer;

		m_LayoutData = null;
		m_LayoutDataStepManager = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		EndStartClear();
	}

	/// <summary>
	/// Accepted only when idle, otherwise it returns false and changes nothing. EndStartClear must
	/// run before the result object is stored, because it nulls m_ResultData.
	/// </summary>
	public bool DispStart( CallBackResultData a_resultdata )
	{
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE )
		{
			m_StepReq = eStep.STEP_LOAD;
	
			EndStartClear();

			m_ResultData = a_resultdata;

			m_ComDisp2DLoadList = null;
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// With a_complete_stop false, STEP_EXITWAIT counts as not busy, so the caller can go on while
	/// the layout's disable animation finishes.
	/// </summary>
	public bool IsBusy( bool a_complete_stop )
	{
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE ) { return false; }
		if( m_Step == eStep.STEP_EXITWAIT && ! a_complete_stop ) { return false; }
		return true;
	}
	/// <summary>
	/// Runs the dialog manager's GUI pass every call, and the layout's GUI pass only while a layout
	/// exists.
	/// </summary>
	public void ContGuiMain()
	{
		m_DialogWindow.Action_GuiMain();
		
		if( m_LayoutData != null ) { m_LayoutData.ContGuiMain(); }
	}

	/// <summary>
	/// Returns false only when the machine is idle after the pending changes are applied. Otherwise
	/// it runs one step, then updates the layout and the network.
	/// </summary>
	public bool ContMain( bool a_uic_flag )
	{
		bool uic_flag = a_uic_flag;

		if( m_SubStepReq ) { m_SubStepReq = false; m_SubStep += 1; }

		if( m_Step != m_StepReq ) { m_Step = m_StepReq; m_SubStep = 0; }

		if( m_Step == eStep.NONE ) { return false; }

		// Called on every non-idle frame, before the current step runs.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		
		switch( m_Step )
		{
		case eStep.STEP_EXITSTART:
			// Sub-step 0 clears the view flag and waits for any fade already running. When
			// FadeCheck reports a follow-on fade, sub-step 1 waits for that fade before moving to
			// STEP_EXITWAIT.
			if( m_SubStep == 0 )
			{
				//--- 終了.

				m_WorkData.m_ViewFlag = false;

				if( Fader.ChkFadeNow() ) { break; } 
				
				//--- レイアウトデータのは演出しない.

				bool a_fade_next = false;
				if( m_Exit_FadeKey != null )
				{ 
					m_CallBack.FadeCheck( false , m_Exit_FadeKey , ref a_fade_next ); 
					if( m_LayoutData != null ) { m_LayoutData.DisableStart( a_fade_next , m_Exit_DelayCount ); }
				}

				if( a_fade_next ) { m_SubStepReq = true; }
				else              { m_StepReq = eStep.STEP_EXITWAIT; }
			}
			else if( m_SubStep == 1 )
			{
				if( Fader.ChkFadeNow() ) { break; }
				
				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;

		case eStep.STEP_EXITWAIT:
			// Waits until the layout reports that its disable is over, then clears all display
			// state and goes idle.
			if( m_LayoutData != null && m_LayoutData.IsDisableNow() ) { break; }

			EndStartClear();
			m_StepReq = eStep.NONE;
			break;

		case eStep.STEP_DIALOGWAIT://------------------
			m_DialogWindow.Action_Main( ref m_StepReq );
			break;

		case eStep.STEP_LAYOUTACTION://--------------
			if( m_LayoutDataStepManager != null ) { m_LayoutDataStepManager.Action( ref m_StepReq ); }
			break;
		
		case eStep.STEP_LOAD://------------------
			//--- ロードをリクエスト 
			if( m_SubStep == 0 )
			{
				// The layout is built only if none exists, but the step manager is rebuilt on
				// every load. Sub-step 1 then waits for the fader, the network and layout
				// initialisation.
				if( m_LayoutData == null )
				{ 
					Layout2TouchManager a_layout_isview_touchmanager = null;
					m_CallBack.GetTouchManager( s_MyClassName , ref a_layout_isview_touchmanager );
					m_LayoutData = new BombDoraLayoutDataViewRoot(  m_WorkData , this , m_Layer , m_CallBack.GetLayoutItemCollector() , a_layout_isview_touchmanager );
					m_LayoutData.InitStart();
				}

				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( m_LayoutData , eStep.STEP_LAYOUTACTION );

				m_SubStepReq = true;
			}
			else if( m_SubStep == 1 )
			{
				//--- 待機 
				if( Fader.ChkFadeNow() ) { break; }
				
				if( m_CallBack.IsBusy_Net() ) { break; }

				if( m_LayoutData != null && m_LayoutData.IsInitNow() ) { break; }
				
				m_StepReq = eStep.STEP_INIT;
			}
			break;

		case eStep.STEP_INIT:
			if( m_SubStep == 0 )
			{
				m_CallBack.PlaySound( new CallBackSoundData( ComSound.eSeList.WINDOW_OPEN ) );

				m_StepReq = eStep.VIEW_START;
			}
			break;
		

		//----------------------------

		case eStep.VIEW_START:
			// Sub-step 0 asks for fresh data, sub-step 1 waits for the network, and sub-step 2
			// shows the list. Product, cancel, slot and auto-fix flows come back here so the list
			// matches the server.
			if( m_SubStep == 0 )
			{
				//--- 一旦水晶鍛冶に行ったかもしれないのでサーバーからもらっておく 
				m_CallBack.Req_BombDoraNet_GetData( new CallBackResultData() , m_WorkData );
				m_SubStepReq = true;
			}
			else if( m_SubStep == 1 )
			{
				if( m_CallBack.IsBusy_Net() ) { break; }

				m_SubStepReq = true;
			}
			else if( m_SubStep == 2 )
			{
				//--- リストを表示 

				//--- 待機 
				if( Fader.ChkFadeNow() ) { break; }
				if( m_CallBack.IsBusy_Net() ) { break; }
				
				m_WorkData.m_ViewFlag = true;

				if( m_LayoutData != null ) { m_LayoutData.SetDisp( true ); }
				
				// The open animation plays only on the first pass after a load. Later VIEW_START
				// passes only call SetDisp(true) to refresh.
				if( ! m_DispLayout )
				{ 
					m_DispLayout = true;

					if( m_LayoutData != null ) { m_LayoutData.SetDisp_SetOpenAnime(); }
				}

				m_StepReq = eStep.VIEW_ACTION;
			}
			break;

		case eStep.VIEW_ACTION:
			// Sub-step 0 runs once on entry to check the fade and re-enable input. The request
			// checks below run on every call, including that first one.
			if( m_SubStep == 0 )
			{
				//--- 決定アクション開始 
				bool fade_next = false;
				m_CallBack.FadeCheck( true , "FADEKEY_VIEW" , ref fade_next );

				if( fade_next && Fader.ChkFadeOut() ){ Fader.StartFadeIn(); } 

				if( m_LayoutData != null ){ m_LayoutData.SetInput( true ); }

				m_SubStepReq = true;
			}

			//-- エラー画面からの遷移リクエスト.
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
			{
				Req_ReturnButton();
			}
			// 自動制作確認.
			if( m_WorkData.m_AutoFixList.Count > 0 )
			{
				Req_AutoFix();
			}

			//--- 各分岐 
			if( m_Req_ReturnButton_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_RETURNBUTTON , Req_ReturnButton_Reset );
			}
			else if( m_Req_Product_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_PRODUCT , Req_Product_Reset );
			}
			else if( m_Req_Cancel_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_CANCEL , Req_Cancel_Reset );
			}
			else if( m_Req_Finish_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_FINISH , Req_Finish_Reset );
			}
			else if( m_Req_SlotMaxUp_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_SLOTMAXUP , Req_SlotMaxUp_Reset );
			}
			else if( m_Req_Reload_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_RELOAD , Req_Reload_Reset );
			}
			else if( m_Req_Shop_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_SHOP , Req_Shop_Reset );
			}
			else if( m_Req_AutoFix_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_AUTOFIX , Req_AutoFix_Reset );
			}

			break;

		case eStep.REQ_RETURNBUTTON:
			// Plays the close animation if the list is open, then shows a load list on the bottom
			// layer.
			if( m_DispLayout ) { m_DispLayout = false; if( m_LayoutData != null ) { m_LayoutData.SetDisp_SetCloseAnime(); } }
			
			//--- ゴーゴーリストを表示.
			m_ComDisp2DLoadList = new ComDisp2DLoadList( LayoutDataTool.GetLayer( 0 , Render2DManager.eLayer.BOTTOM ) , VillageDefine.VillageMain );
			m_ComDisp2DLoadList.SetRequest( true , false , false );
			m_ComDisp2DLoadList.SetDispReq();
			m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			break;
		case eStep.REQ_RETURNBUTTON_WAIT:
			// The load list is updated each call and released once it reports EXIT. The exit
			// starts only after both the close animation and the load list have finished.
			if( m_ComDisp2DLoadList != null )
			{
				m_ComDisp2DLoadList.ContMain();
				if( m_ComDisp2DLoadList.InputType == ComDisp2DLoadList.eInputType.EXIT )
				{
					m_ComDisp2DLoadList.SetFinish(); m_ComDisp2DLoadList = null;
				}
			}

			if( m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() ) { break; }
			if( m_ComDisp2DLoadList != null ) { break; }

			// A delay of -1 is passed to DisableStart when the exit fade runs. The result is
			// marked as a success with no message.
			m_Exit_FadeKey = "FADEKEY_FADEOUT"; m_Exit_DelayCount = -1;
			if( m_ResultData != null )
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			break;
		case eStep.REQ_PRODUCT:
			{
				long nowCount = 0;
				nowCount += m_WorkData.m_CatalogList[m_Req_Product_Param.m_Data_ListIndex].m_ProductCount;
				nowCount += m_WorkData.m_CatalogList[m_Req_Product_Param.m_Data_ListIndex].m_Count;
				long maxCount = m_WorkData.m_CatalogList[m_Req_Product_Param.m_Data_ListIndex].m_CountMax;
				// 限界数以上所持で問題ない.
				if( nowCount >= maxCount )
				{
	        		m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize
						( eStep.REQ_PRODUCT_NO , null , new Label_Id_And_Args( 538 , new object[]{ m_WorkData.m_CatalogList[m_Req_Product_Param.m_Data_ListIndex].m_Name } ) , Render2DManager.eLayer.TOP , null );
				}
				// 枠数最大の再チェック.
				else if( m_WorkData.m_ProductNow >= m_WorkData.m_SlotMax )
				{
					// 最大可能数ならクリアしてリクエスト.
					if( m_WorkData.m_SlotMax < m_WorkData.m_SystemSlotMax )
					{
		        		m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize
							( eStep.REQ_PRODUCT_SLOTMAXUP , null , new Label_Id_And_Args( 539 , new object[]{ m_WorkData.m_CatalogList[m_Req_Product_Param.m_Data_ListIndex].m_Name } ) , Render2DManager.eLayer.TOP , null );
					}
					else
					{
		        		m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize
							( eStep.REQ_PRODUCT_NO , null , new Label_Id_And_Args( 539 , new object[]{ m_WorkData.m_CatalogList[m_Req_Product_Param.m_Data_ListIndex].m_Name } ) , Render2DManager.eLayer.TOP , null );
					}
				}
				else
				{
					m_StepReq = eStep.REQ_PRODUCT_VIEW;
				}
			}
			break;
		case eStep.REQ_PRODUCT_VIEW:
			m_CallBack.Req_BombDoraDisp_CreateDialog( m_Req_Product_Param.m_ResultData , m_Req_Product_Param.m_Data_ListIndex );
			// The layout step manager is given the callback's busy check and returns the step to
			// enter. It moves on to REQ_PRODUCT_VIEW_END; the create dialog's issuccess then
			// decides yes or no.
			m_StepReq = m_LayoutDataStepManager.StartDisp
				( eStep.REQ_PRODUCT_VIEW_END ,  m_CallBack.IsBusy_BombDoraDisp_CreateDialog  , false );
			break;
		case eStep.REQ_PRODUCT_VIEW_END:
			if( m_Req_Product_Param.m_ResultData.issuccess )
			{
				m_StepReq = eStep.REQ_PRODUCT_YES;
			}
			else
			{
				m_StepReq = eStep.REQ_PRODUCT_NO;
			}
			break;
		case eStep.REQ_PRODUCT_YES:
			m_StepReq = eStep.REQ_PRODUCT_NET;
			break;
		case eStep.REQ_PRODUCT_NO:
			m_StepReq = RequestFix( eStep.VIEW_ACTION );
			break;
		case eStep.REQ_PRODUCT_SLOTMAXUP:
			m_StepReq = eStep.REQ_PRODUCT_SLOTMAXUP_VIEW;
			break;
		case eStep.REQ_PRODUCT_SLOTMAXUP_VIEW:
			// The slot maximum is saved before the slot display so that the end step can tell
			// whether it changed.
			m_Req_Product_Param.m_Before_SlotMax = m_WorkData.m_SlotMax;
			m_CallBack.Req_BombDoraDisp_SlotMaxUp( m_Req_Product_Param.m_ResultData );
			m_StepReq = m_LayoutDataStepManager.StartDisp
				( eStep.REQ_PRODUCT_SLOTMAXUP_VIEW_END ,  m_CallBack.IsBusy_BombDoraDisp_SlotMaxUp  , false );
			break;
		case eStep.REQ_PRODUCT_SLOTMAXUP_VIEW_END:
			{
				if( m_LayoutData != null ) { m_LayoutData.SetDisp( true ); }
				// ショップから帰ってきても増えてなかった.
				if( m_Req_Product_Param.m_Before_SlotMax != m_WorkData.m_SlotMax )
				{
					m_StepReq = eStep.REQ_PRODUCT;
				}
				else
				{
					m_StepReq = eStep.REQ_PRODUCT_NO;
				}
			}
			break;
		case eStep.REQ_PRODUCT_NET:
			m_CallBack.Req_BombDoraNet_Create( m_Req_Product_Param.m_ResultData , m_WorkData , m_Req_Product_Param.m_Data_ListIndex );
			// Waits through the layout step manager until IsBusy_Net is false, then enters
			// REQ_PRODUCT_NET_END.
			m_StepReq = m_LayoutDataStepManager.EndWaitNet( eStep.REQ_PRODUCT_NET_END , m_CallBack.IsBusy_Net );
			break;
		case eStep.REQ_PRODUCT_NET_END:
			{
				// 素材が足りない処理.
				if( ! m_Req_Product_Param.m_ResultData.issuccess && m_Req_Product_Param.m_ResultData.result_netresultcode == -20305 )
				{
					m_StepReq = eStep.REQ_PRODUCT_MATERIAL;
				}
				else
				{
					m_StepReq = RequestFix( eStep.VIEW_START );
				}
			}
			break;
		case eStep.REQ_PRODUCT_MATERIAL:
			// The dialog has three outcomes: YES opens the material shop, NO leaves this screen,
			// and CLOSE just ends the request.
			m_StepReq = m_DialogWindow.StartDialog_ComAlart_MaterialEmpty
				   ( eStep.REQ_PRODUCT_MATERIAL_YES , eStep.REQ_PRODUCT_MATERIAL_NO ,eStep.REQ_PRODUCT_MATERIAL_CLOSE , null );
			break;
		case eStep.REQ_PRODUCT_MATERIAL_YES:
			m_StepReq = eStep.REQ_PRODUCT_MATERIAL_SHOP_VIEW;
			break;
		case eStep.REQ_PRODUCT_MATERIAL_NO:
			{
				//--- 素材が足りないので、この時点で終了する.
				m_Exit_FadeKey = "FADEKEY_FADEOUT"; m_Exit_DelayCount = -1;
				if( m_ResultData != null )
				{
					m_ResultData.issuccess = true;
					m_ResultData.scenechange = CallBackResultData.eSceneChange.Develop;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			}
			break;
		case eStep.REQ_PRODUCT_MATERIAL_CLOSE:
			m_StepReq = eStep.REQ_PRODUCT_END;
			break;
		case eStep.REQ_PRODUCT_MATERIAL_SHOP_VIEW:
			m_StepReq = m_DialogWindow.StartDialog_Shop( eStep.REQ_PRODUCT_MATERIAL_SHOP_VIEW_END 
				, ComShop.eShopType.ALL , ComShop.eTabType.MATERIAL , null );
			break;
		case eStep.REQ_PRODUCT_MATERIAL_SHOP_VIEW_END:
			// Compares the material count saved by the dialog manager before the shop with the
			// current one. Any change retries REQ_PRODUCT; otherwise the flow ends.
			if( m_DialogWindow.GetBeforeShopState().material != ComUser.MaterialRest )
			{
			    m_StepReq = eStep.REQ_PRODUCT;
			}
			else
			{
				m_StepReq = eStep.REQ_PRODUCT_END;
			}
			break;				
		case eStep.REQ_PRODUCT_END:
			m_StepReq = RequestFix( eStep.VIEW_ACTION );
			break;

		case eStep.REQ_CANCEL:
			// Asks for confirmation using the product entry's name. YES sends the cancel; NO
			// returns to VIEW_ACTION.
			m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize
				( eStep.REQ_CANCEL_YES , eStep.REQ_CANCEL_NO , new Label_Id_And_Args( 533 , new object[]{ m_WorkData.m_ProductList[ m_Req_Cancel_Param.m_Data_ListIndex ].m_Name } ) , Render2DManager.eLayer.TOP , null );
			break;
		case eStep.REQ_CANCEL_YES:
			m_StepReq = eStep.REQ_CANCEL_NET;
			break;
		case eStep.REQ_CANCEL_NO:
			m_StepReq = RequestFix( eStep.VIEW_ACTION );
			break;
		case eStep.REQ_CANCEL_NET:
			m_CallBack.Req_BombDoraNet_Cancel( m_Req_Cancel_Param.m_ResultData , m_WorkData , m_Req_Cancel_Param.m_Data_ListIndex );
			m_StepReq = m_LayoutDataStepManager.EndWaitNet( eStep.REQ_CANCEL_NET_END , m_CallBack.IsBusy_Net );
			break;
		case eStep.REQ_CANCEL_NET_END:
			// Goes back through VIEW_START whether the cancel succeeded or not, so the list is
			// refetched.
			m_StepReq = RequestFix( eStep.VIEW_START );
			break;

		case eStep.REQ_FINISH:
			{
				// The cost comes from the entry's fix time through CalcMagicStoneCountFinish. It
				// appears both in the question label and next to the item's held count and name in
				// the dialog.
				long rest = 0;
				long finishCount = BombDoraTool.BombDoraWorkData.CalcMagicStoneCountFinish( m_WorkData.m_ProductList[ m_Req_Finish_Param.m_Data_ListIndex ].m_FixTime , ref rest );
				int itemid = ParamCommon.GetItemIdFromItemNo( 10001 );
				long iteamnum = ParamCommon.GetItemFromItemId( itemid ).GetParam( 0 );
				string itemName = ParamCommon.GetItemFromItemId( itemid ).GetName();
				m_StepReq = m_DialogWindow.StartDialog_ComAlart_WithItemYesNo
					( eStep.REQ_FINISH_YES , eStep.REQ_FINISH_NO , iteamnum , -1 ,
					 new Label_Id_And_Args( 534 , new object[]{ finishCount , m_WorkData.m_ProductList[ m_Req_Finish_Param.m_Data_ListIndex ].m_Name } ) ,
					  new Label_Id_And_Args( 548 , new object[]{ "" } ) ,
					  new Label_Id_And_Args( 16 , new object[]{ itemName , finishCount.ToString() } ) );
			}
			break;
		case eStep.REQ_FINISH_YES:
			m_StepReq = eStep.REQ_FINISH_NET;
			break;
		case eStep.REQ_FINISH_NO:
			m_StepReq = RequestFix( eStep.VIEW_ACTION );
			break;
		case eStep.REQ_FINISH_NET:
			m_CallBack.Req_BombDoraNet_Finish( m_Req_Finish_Param.m_ResultData , m_WorkData , m_Req_Finish_Param.m_Data_ListIndex );
			m_StepReq = m_LayoutDataStepManager.EndWaitNet( eStep.REQ_FINISH_NET_END , m_CallBack.IsBusy_Net );
			break;
		case eStep.REQ_FINISH_NET_END:
			{
				// 魔晶石が足りない処理.
				if( ! m_Req_Finish_Param.m_ResultData.issuccess && m_Req_Finish_Param.m_ResultData.result_netresultcode == -20102 )
				{
					m_StepReq = eStep.REQ_FINISH_MAGICSTONE;
				}
				else
				{
					// For any result other than the one checked above, the step sets m_SubStepReq
					// each call until m_SubStep reaches 33. It then returns to VIEW_ACTION without
					// a fresh fetch.
					if( m_SubStep >= 33 )
					{
						m_StepReq = RequestFix( eStep.VIEW_ACTION );
					}
					else
					{
						m_SubStepReq = true;
					}
				}
			}
			break;
		case eStep.REQ_FINISH_MAGICSTONE:
			m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize
				( eStep.REQ_FINISH_MAGICSTONE_YES , eStep.REQ_FINISH_MAGICSTONE_NO , new Label_Id_And_Args( 540 ) , Render2DManager.eLayer.TOP , null );
			break;
		case eStep.REQ_FINISH_MAGICSTONE_YES:
			m_StepReq = eStep.REQ_FINISH_MAGICSTONE_SHOP_VIEW;
			break;
		case eStep.REQ_FINISH_MAGICSTONE_NO:
			m_StepReq = eStep.REQ_FINISH_END;
			break;
		case eStep.REQ_FINISH_MAGICSTONE_SHOP_VIEW:
			m_StepReq = m_DialogWindow.StartDialog_Shop( eStep.REQ_FINISH_MAGICSTONE_SHOP_VIEW_END 
				, ComShop.eShopType.ALL , ComShop.eTabType.MAG_STONE , null );
			break;
		case eStep.REQ_FINISH_MAGICSTONE_SHOP_VIEW_END:
			// Same rule as the material shop: a changed magic-stone count retries REQ_FINISH, and
			// an unchanged one ends the flow.
			if( m_DialogWindow.GetBeforeShopState().magicstone != ComUser.MagStoneRest )
			{
			    m_StepReq = eStep.REQ_FINISH;
			}
			else
			{
				m_StepReq = eStep.REQ_FINISH_END;
			}
			break;				
		case eStep.REQ_FINISH_END:
			m_StepReq = RequestFix( eStep.VIEW_ACTION );
			break;

		case eStep.REQ_SLOTMAXUP:
			m_StepReq = eStep.REQ_SLOTMAXUP_VIEW;
			break;
		case eStep.REQ_SLOTMAXUP_VIEW:
			m_CallBack.Req_BombDoraDisp_SlotMaxUp( m_Req_SlotMaxUp_Param.m_ResultData );
			m_StepReq = m_LayoutDataStepManager.StartDisp
				( eStep.REQ_SLOTMAXUP_VIEW_END ,  m_CallBack.IsBusy_BombDoraDisp_SlotMaxUp  , false );
			break;
		case eStep.REQ_SLOTMAXUP_VIEW_END:
			// Goes back through VIEW_START so the list reflects the new slot count.
			m_StepReq = RequestFix( eStep.VIEW_START );
			break;

		case eStep.REQ_RELOAD:
			{
				// Waits with sub-steps as REQ_FINISH_NET_END does, then shifts the product list
				// left by one and adds an empty entry at the end. For example, [A,B,C] becomes
				// [B,C,empty], so the length stays the same.
				if( m_SubStep >= 33 )
				{
					m_WorkData.m_ProductList.RemoveAt( 0 );
					BombDoraTool.ProductItem a_addproductitem = new BombDoraTool.ProductItem();
					a_addproductitem.SetEmpty();
					m_WorkData.m_ProductList.Add( a_addproductitem );

					// The new first entry decides the route. A non-empty entry whose fix time is
					// already before the server clock refreshes the display and stays in
					// VIEW_ACTION; any other case refetches through VIEW_START.
					if( ! m_WorkData.m_ProductList[0].IsEmpty() )
					{
						//--- 完成時間を終了していたら演出した後に終了を出そうか.
						if( m_WorkData.m_ProductList[0].m_FixTime < ComUpdate.Instance.GetServerClockLong() )
						{
							m_StepReq = RequestFix( eStep.VIEW_ACTION );
							//--- 更新.
							if( m_LayoutData != null ) { m_LayoutData.SetDisp( true ); }
						}
						else
						{
							m_StepReq = RequestFix( eStep.VIEW_START );
						}
					}
					else
					{
						//--- もし空なら表示を切り替え.
						m_StepReq = RequestFix( eStep.VIEW_START );
					}
				}
				else
				{
					m_SubStepReq = true;
				}
			}
			break;

		case eStep.REQ_SHOP:
			m_StepReq = eStep.REQ_SHOP_VIEW;
			break;
		case eStep.REQ_SHOP_VIEW:
			// d_resource演出.
			if( m_LayoutData != null ) { m_LayoutData.SetDisp_DirectMode( true ); }
			m_StepReq = m_DialogWindow.StartDialog_Shop( eStep.REQ_SHOP_VIEW_END 
				, ComShop.eShopType.ALL , m_Req_Shop_Param.m_ShopTabType , null );
			break;
		case eStep.REQ_SHOP_VIEW_END:
			// d_resource演出.
			if( m_LayoutData != null ) { m_LayoutData.SetDisp_DirectMode( false ); }
			
			//--- 更新.
			if( m_LayoutData != null ) { m_LayoutData.SetDisp( true ); }
			m_StepReq = RequestFix( eStep.VIEW_ACTION );
			break;

		case eStep.REQ_AUTOFIX:
			m_StepReq = eStep.REQ_AUTOFIX_VIEW;
			break;
		case eStep.REQ_AUTOFIX_VIEW:
			m_CallBack.Req_BombDoraDisp_ResultDialog( new CallBackResultData() );
			m_StepReq = m_LayoutDataStepManager.StartDisp
				( eStep.REQ_AUTOFIX_VIEW_END ,  m_CallBack.IsBusy_BombDoraDisp_ResultDialog  , false );
			break;
		case eStep.REQ_AUTOFIX_VIEW_END:
			// The list is cleared before returning, so VIEW_ACTION does not raise auto-fix again.
			m_WorkData.m_AutoFixList.Clear();
			m_StepReq = RequestFix( eStep.VIEW_START );
				break;



		}

		// Runs after every step on each non-idle call, including the calls where a step exits
		// early to wait.
		if( m_LayoutData != null ) { m_LayoutData.ContMain( uic_flag ); }
		
		// Runs the network update on every non-idle call, which lets the IsBusy_Net waits in the
		// steps above finish.
		m_CallBack.ContNetMain();
		
		return true;
	}

}
