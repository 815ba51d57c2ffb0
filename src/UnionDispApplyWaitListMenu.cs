/*
 * Runs the screen that lists pending requests to join a union as a step machine driven once per
 * frame. A caller starts it with DispStart, then calls ContMain every frame, and ContGuiMain for
 * GUI drawing, until ContMain returns false. A step written to m_StepReq takes effect on the next
 * ContMain call and restarts m_SubStep at 0, while m_SubStepReq moves the sub-step up by one on
 * the next call instead. The layout reports presses through the public Req_* methods, which only
 * record a parameter object; VIEW_ACTION turns one recorded request into its request steps, and
 * RequestFix later clears it. Dialogs run under STEP_DIALOGWAIT, and network calls go through
 * m_CallBack, which is polled with IsBusy_Net.
 */
using System;
using UnityEngine;
using LanbeTix;

/// <summary>
/// The layout built in STEP_LOAD receives this object as an argument, which is how its buttons
/// reach the public Req_* methods declared by these interfaces.
/// </summary>
public class UnionDispApplyWaitListMenu : ILayoutDataReturnButton, ILayoutDataWeaponAndChara, IUnionLayoutDataApplyWaitListItem, IUnionLayoutDataApplyWaitListMenu
{
	//------------------------------------------------------------------------------.
	// 説明.
	//------------------------------------------------------------------------------.
	// UIの管理クラス.
	//------------------------------------------------------------------------------.

	//==============================================================================.
	// 外部用機能.
	//==============================================================================.

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	/// <param name="a_workdata">ワークデータ.</param>
	/// <param name="a_callback">コールバック.</param>
	/// <param name="a_layer">レイヤー.</param>
	public UnionDispApplyWaitListMenu( UnionTool.UnionWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer )
	{
		this.m_WorkData = a_workdata;
		this.m_CallBack = a_callback;
		// The dialog manager is tied to STEP_DIALOGWAIT, whose case drives it with Action_Main and
		// lets it write the chosen follow-up step back into m_StepReq.
		this.m_DialogWindow = new LayoutData_DialogStepManager<eStep>( this.m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT );

		this.m_Layer = a_layer;
		this.m_LayoutData = null;
		this.m_LayoutDataStepManager = null;

		this.m_Step = eStep.NONE;
		this.m_StepReq = eStep.NONE;
		this.m_SubStep = 0;
		this.m_SubStepReq = false;

		this.m_Exit_FadeKey = null;
		this.m_Exit_DelayCount = 0;

		// No layout exists yet, so this only clears the result holder, the stored reset delegate
		// and every pending request.
		this.EndStartClear();
	}
	/// <summary>
	/// リクエスト待ち(初期値はリクエストから始める).
	/// </summary>
	private eStep StartRequest( eStep a_step_to, Call_RequestFix a_callback )
	{
		//例外リクエスト以外は処理中は止める.
		if( this.m_LayoutData != null ){
			// Input stays off while the request runs; it comes back on only when VIEW_ACTION is
			// entered again and its sub-step 0 runs.
			this.m_LayoutData.SetInput( false );
		}

		// Clearing before += leaves exactly one reset delegate, so RequestFix later clears only
		// the request that was started here.
		this.m_Call_RequestFix = null;
		this.m_Call_RequestFix += a_callback;

		return( a_step_to );
	}
	/// <summary>
	/// リクエスト待ち(初期値はリクエストから始める).
	/// </summary>
	private eStep RequestFix( eStep a_step_to )
	{
		//例外リクエスト以外は処理中は止める.
		if( this.m_LayoutData != null ){
			this.m_LayoutData.SetInput( false );
		}

		// Runs the reset stored by StartRequest, which nulls the handled request's parameter so
		// VIEW_ACTION does not pick it up a second time.
		this.m_Call_RequestFix();
		this.m_Call_RequestFix = null;

		return( a_step_to );
	}
	/// <summary>
	/// サウンド再生リクエスト.
	/// </summary>
	public void Req_PlaySound( CallBackSoundData a_sounddata )
	{
		this.m_CallBack.PlaySound( a_sounddata );
	}

	//-------------------------.
	// 戻るボタン.
	//-------------------------.
	/// <summary>
	/// 戻るボタンリクエストリセット.
	/// </summary>
	private void Req_ReturnButton_Reset()
	{
		this.m_Req_ReturnButton_Param = null;
	}
	/// <summary>
	/// 戻るボタンリクエスト.
	/// </summary>
	public void Req_ReturnButton()
	{
		// Only the first press is kept; further presses are ignored until the step machine handles
		// and resets this request.
		if( this.m_Req_ReturnButton_Param == null ){
			this.m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}

	//-------------------------.
	// 承認ボタン.
	//-------------------------.
	/// <summary>
	/// 承認ボタンリクエストリセット.
	/// </summary>
	private void Req_Accept_Reset()
	{
		this.m_Req_Accept_Param = null;
	}
	/// <summary>
	/// 承認ボタンリクエスト.
	/// </summary>
	public void Req_Accept( int a_data_listindex )
	{
		if( this.m_Req_Accept_Param == null ){
			// Each request gets its own CallBackResultData, which the network call fills and the
			// matching NET_END step reads to choose success or failure.
			this.m_Req_Accept_Param = new Req_Accept_Param( new CallBackResultData(), a_data_listindex );
		}
	}
	private class Req_Accept_Param
	{
		public CallBackResultData	m_ResultData = null;
		/// <summary>
		/// The index is not checked here; it is used later to read m_ApplyWaitList when the
		/// confirmation dialog is built.
		/// </summary>
		public int					m_Data_ListIndex = -1;

		public Req_Accept_Param( CallBackResultData a_resultdata, int a_data_listindex)
		{
			this.m_ResultData = a_resultdata;
			this.m_Data_ListIndex = a_data_listindex;
		}
	}

	//-------------------------.
	// 却下ボタン.
	//-------------------------.
	/// <summary>
	/// 却下ボタンリクエストリセット.
	/// </summary>
	private void Req_Refuse_Reset()
	{
		this.m_Req_Refuse_Param = null;
	}
	/// <summary>
	/// 却下ボタンリクエスト.
	/// </summary>
	public void Req_Refuse( int a_data_listindex )
	{
		if( this.m_Req_Refuse_Param == null ){
			this.m_Req_Refuse_Param = new Req_Refuse_Param( new CallBackResultData(), a_data_listindex );
		}
	}
	private class Req_Refuse_Param
	{
		public CallBackResultData	m_ResultData = null;
		public int					m_Data_ListIndex = -1;

		public Req_Refuse_Param( CallBackResultData a_resultdata, int a_data_listindex)
		{
			this.m_ResultData = a_resultdata;
			this.m_Data_ListIndex = a_data_listindex;
		}
	}

	//-------------------------.
	// ユーザープロフィール.
	//-------------------------.
	/// <summary>
	/// ユーザープロフィールリクエストリセット.
	/// </summary>
	private void Req_UserProfile_Reset()
	{
		this.m_Req_UserProfile_Param = null;
	}
	/// <summary>
	/// ユーザープロフィールリクエスト.
	/// </summary>
	/// <param name="a_listindex"></param>
	public void Req_UserProfile( int a_listindex )
	{
		if (this.m_Req_UserProfile_Param == null) {
			// The user id is resolved at press time, so the profile step does not depend on the
			// list index staying valid; an index outside the list throws here.
			long userId = this.m_WorkData.m_ApplyWaitList[a_listindex].m_UserId;
			this.m_Req_UserProfile_Param = new Req_UserProfile_Param(new CallBackResultData(), userId);
		}
	}
	private class Req_UserProfile_Param
	{
		public CallBackResultData	m_ResultData = null;
		public long					m_UserId = -1L;

		public Req_UserProfile_Param( CallBackResultData a_resultdata, long a_userid) {
			this.m_ResultData = a_resultdata;
			this.m_UserId = a_userid;
		}
	}

	//==============================================================================.
	// 内部機能.
	//==============================================================================.

	//==============================================================================.
	// シーケンス処理.
	//==============================================================================.
	/// <summary>
	/// 初期化開始.
	/// </summary>
	public void InitStart()
	{
	}
	/// <summary>
	/// 強制終了.
	/// </summary>
	public void SetFinish()
	{
		//全体共通.
		if( this.m_LayoutData != null ){
			// Only the layout objects are released; the step fields are left as they are.
			this.m_LayoutData.SetFinish();
			this.m_LayoutData = null;
		}
		this.m_LayoutDataStepManager = null;
	}
	/// <summary>
	/// 開始時クリア処理.
	/// </summary>
	private void EndStartClear()
	{
		// Runs from the constructor, from DispStart and from STEP_EXITWAIT, so each run starts
		// with no layout and no pending requests.
		this.m_DispLayout	= false;

		this.m_ResultData	= null;
		this.m_Call_RequestFix	= null;

		//全体共通.
		if( this.m_LayoutData != null ){
			this.m_LayoutData.SetFinish();
			this.m_LayoutData = null;
		}
		this.m_LayoutDataStepManager = null;

		//リクエスト関連.
		this.Req_ReturnButton_Reset();
		this.Req_Accept_Reset();
		this.Req_Refuse_Reset();
		this.Req_UserProfile_Reset();
	}
	/// <summary>
	/// ★ASSERT確認用に何かを行う必要がある場合の外部呼出(非表示になるまで何もさせない).
	///		必要ない場合は常に入力認可で問題無い。
	/// </summary>
	/// <param name="a_flag">True = 有効.</param>
	public void SetMustDisableEvent( bool a_flag )
	{
		if( this.m_LayoutData != null ){
			this.m_LayoutData.SetMustDisableEvent( a_flag );
		}
	}
	/// <summary>
	/// レイヤー設定.
	/// </summary>
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		this.m_Layer = a_layer;
		if( this.m_LayoutData != null){
			this.m_LayoutData.SetLayer( a_layer );
		}
	}
	/// <summary>
	/// 開始処理.
	/// </summary>
	public bool DispStart( CallBackResultData a_resultdata )
	{
		//呼び出しタイミング不一致はスキップ.
		if( this.m_StepReq != eStep.NONE || this.m_Step != eStep.NONE ){
			// Starting is allowed only from idle, meaning both the current and the requested step
			// are NONE; otherwise the running screen is left untouched.
			return( false );
		}
		//------.
		this.m_StepReq = eStep.STEP_LOAD;
		this.EndStartClear();
		// Must come after EndStartClear, which sets m_ResultData back to null.
		this.m_ResultData	= a_resultdata;
		return( true );
	}
	/// <summary>
	/// UIが表示されているか？<BR>
	/// a_complete_stop : 減算アニメが止まるまでtrueにしておく(結果が欲しいとき).
	/// </summary>
	public bool IsBusy( bool a_complete_stop )
	{
		if( this.m_Step == eStep.NONE && this.m_StepReq == eStep.NONE ){
			return( false );
		}
		// During STEP_EXITWAIT, passing false reports idle so the caller can move on while the
		// close animation is still playing.
		if( this.m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false ){
			return( false );
		}
		// After STEP_EXITWAIT requests NONE, m_Step still holds STEP_EXITWAIT until the next
		// ContMain, so IsBusy(true) returns true for one more frame.
		return( true );
	}
	/// <summary>
	/// OnGUIのオブジェクト処理.
	/// </summary>
	public void ContGuiMain()
	{
		this.m_DialogWindow.Action_GuiMain();
		if( this.m_LayoutData != null ){
			this.m_LayoutData.ContGuiMain();
		}
	}
	/// <summary>
	/// UIの処理.
	/// </summary>
	/// <param name="a_uic_flag">True = 有効.</param>
	public bool ContMain( bool a_uic_flag )
	{
		bool l_uic_flag = a_uic_flag;
		//---------------.
		if( this.m_SubStepReq == true ){
			this.m_SubStepReq = false;
			this.m_SubStep++;
		}
		if( this.m_Step != this.m_StepReq ){
			this.m_Step = this.m_StepReq;
			this.m_SubStep = 0;
		}
		// Returning false is the caller's signal that the screen has finished.
		if( this.m_Step == eStep.NONE ){
			//終了.
			return( false );
		}

		//エラー発生の場合はタイトルへ遷移リクエストを行う.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch( this.m_Step ){
		//=======================================================================================================

		//=======================================================================================================
		// 終了処理.
		//=======================================================================================================
		case eStep.STEP_EXITSTART:
			//「ディスプレイ」終わり.
			if( this.m_SubStep == 0 ){
				// Closing waits until no fade is running before starting its own fade and disable
				// animation.
				if( Fader.ChkFadeNow() == true ){
					break;
				}
				bool l_fade_setup_now = false;
				// Without a fade key, l_fade_setup_now stays false and DisableStart is never
				// called, so closing goes straight to STEP_EXITWAIT.
				if( this.m_Exit_FadeKey != null ){
					this.m_CallBack.FadeCheck( false, this.m_Exit_FadeKey, ref l_fade_setup_now );
					if( this.m_LayoutData != null ){
						this.m_LayoutData.DisableStart( l_fade_setup_now, this.m_Exit_DelayCount );
					}
				}
				if( l_fade_setup_now == true ){
					this.m_SubStepReq = true;
				}else{
					//フェードはシステム的にスキップ.
					//ディスプレイ終わり.
					this.m_StepReq = eStep.STEP_EXITWAIT;
				}
			}else
			if( this.m_SubStep == 1 ){
				if( Fader.ChkFadeNow() == true ){
					break;
				}
				this.m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;
		case eStep.STEP_EXITWAIT:
			{
				// Waits for the layout's disable animation; once it ends, EndStartClear destroys
				// the layout.
				if( this.m_LayoutData != null && this.m_LayoutData.IsDisableNow() == true ){
					break;
				}
				//クリア.
				this.EndStartClear();

				this.m_StepReq = eStep.NONE;
			}
			break;
		//=======================================================================================================

		//=======================================================================================================
		// ダイアログウィンドウ.
		//=======================================================================================================
		case eStep.STEP_DIALOGWAIT:
			this.m_DialogWindow.Action_Main( ref this.m_StepReq );
			break;
		//=======================================================================================================

		//=======================================================================================================
		// 共通.
		//=======================================================================================================
		case eStep.STEP_LAYOUTACTION:
			// The network steps hand their end step and the IsBusy_Net check to EndWaitNet and
			// store whatever step it returns; this case then lets the step manager move m_StepReq
			// on.
			if( this.m_LayoutDataStepManager != null ){
				this.m_LayoutDataStepManager.Action( ref this.m_StepReq );
			}
			break;
		//=======================================================================================================

		//=======================================================================================================
		// ロード.
		//=======================================================================================================
		case eStep.STEP_LOAD:
			if( this.m_SubStep == 0 ){
				//------------------------------------------.
				// レイアウトの共通処理.
				if( this.m_LayoutData == null ){
					// The touch manager is looked up under this class's name and handed to the new
					// layout.
					Layout2TouchManager l_touch_manager = null;
					this.m_CallBack.GetTouchManager( UnionDispApplyWaitListMenu.s_MyClassName, ref l_touch_manager );
					this.m_LayoutData = new UnionLayoutDataApplyWaitListMenu( m_WorkData, this, this.m_Layer, this.m_CallBack.GetLayoutItemCollector(), l_touch_manager );
					this.m_LayoutData.InitStart();
				}
				//------------------------------------------.
				// 各UIの処理.
				this.m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( this.m_LayoutData, eStep.STEP_LAYOUTACTION );
				//------.
				this.m_SubStepReq = true;
			}else
			if( this.m_SubStep == 1 ){
				// Sub-step 1 waits until no fade is running, no network call is busy and the
				// layout has finished initialising.
				if( Fader.ChkFadeNow() == true ){
					break;
				}
				if( m_CallBack.IsBusy_Net() )
					break;
				if( this.m_LayoutData != null && this.m_LayoutData.IsInitNow() == true ){
					break;
				}
				//次へ.
				this.m_StepReq = eStep.STEP_INIT;
			}
			break;
		case eStep.STEP_INIT:
			if( this.m_SubStep == 0 ){
				// No setup of its own is needed, so the screen moves straight on to fetching data.
				this.m_StepReq = eStep.VIEW_START;
			}
			break;
		//=======================================================================================================

		//=======================================================================================================
		// 表示開始.
		//=======================================================================================================
		case eStep.VIEW_START:
			if( this.m_SubStep == 0 ){
				// The friend list is fetched only when the work data asks for it, and sub-step 1
				// waits for that call before the apply list request starts, so the two calls never
				// overlap.
				if(this.m_WorkData.m_Need_FriendList == true) {
					//フレンド一覧取得.
					//通信モジュールは上位にあって利用できないので、ここで行うしかない.
					m_CallBack.Req_UnionNet_GetFriendUserList(new CallBackResultData(), m_WorkData);
				}
				this.m_SubStepReq = true;
			}else
			if( this.m_SubStep == 1 ){
				if( m_CallBack.IsBusy_Net() == true ){
					break;
				}
				//申請待ち一覧を取得.
				this.m_CallBack.Req_UnionNet_GetApplyWaitList( new CallBackResultData(), m_WorkData );
				this.m_SubStepReq = true;
			}else
			if( this.m_SubStep == 2 ){
				if( Fader.ChkFadeNow() == true ){
					break;
				}
				if( m_CallBack.IsBusy_Net() == true ){
					break;
				}
				//リストでのディスプレイに変更.
				if( this.m_LayoutData != null ){
					// SetDisp runs only after both fetches have finished, so the layout builds
					// from the current m_WorkData.
					this.m_LayoutData.SetDisp();
				}
				//------.
				if( this.m_DispLayout == false ){
					this.m_DispLayout	= true;
				}
				//------.
				//リクエストもクリア.
				this.m_StepReq = eStep.VIEW_ACTION;
			}
			break;
		case eStep.VIEW_ACTION:
			if( this.m_SubStep == 0 ){
				//フェード完了を待とうと思ったが表示確認の重要さの方が高かった.
				bool l_fade_setup_now = false;
				// The view fade-in starts only when FadeCheck sets up this key and the screen is
				// still faded out.
				m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref l_fade_setup_now );
				if( l_fade_setup_now == true && Fader.ChkFadeOut() == true ){
					Fader.StartFadeIn();
				}
				//入力開始.
				if( this.m_LayoutData != null ){
					// Runs on every fresh entry into VIEW_ACTION, including a return from any
					// request through RequestFix, which turns input back on.
					this.m_LayoutData.SetInput( true );
				}
				this.m_SubStepReq = true;
			}
			//-------------------------------------------------------.
			//エラー発生リクエスト.
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){
				this.Req_ReturnButton();
			}
			if( UnionTool.s_IsKicked ){
				this.Req_ReturnButton();
			}
			//各種リクエスト.
			if(		this.m_Req_ReturnButton_Param	!= null ){
				this.m_StepReq = StartRequest( eStep.REQ_RETURNBUTTON , new Call_RequestFix( this.Req_ReturnButton_Reset ) );
			}else
			if(		this.m_Req_Accept_Param	!= null ){
				this.m_StepReq = StartRequest( eStep.REQ_ACCEPT , new Call_RequestFix( this.Req_Accept_Reset ) );
			}else
			if(		this.m_Req_Refuse_Param	!= null ){
				this.m_StepReq = StartRequest( eStep.REQ_REFUSE , new Call_RequestFix( this.Req_Refuse_Reset ) );
			}else
			if(		this.m_Req_UserProfile_Param	!= null ){
				this.m_StepReq = StartRequest( eStep.REQ_USERPROFILE , new Call_RequestFix( this.Req_UserProfile_Reset ) );
			}
			break;
		//------------------------------------------.
		// 戻るボタン.
		//------------------------------------------.
		case eStep.REQ_RETURNBUTTON:
			// The flag is cleared but nothing else is done here; the next step completes the exit.
			if( this.m_DispLayout ){
				this.m_DispLayout = false;
			}
			this.m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			break;
		case eStep.REQ_RETURNBUTTON_WAIT:
			//OK終了.
			this.m_Exit_FadeKey		= "FADEKEY_FADEOUT";
			// The same fade key and delay are used by the successful-accept exit, so both ways out
			// close the screen the same way.
			this.m_Exit_DelayCount	= -1;

			if (this.m_ResultData != null) {
				// Leaving through the return button still reports success with no message to
				// whoever passed m_ResultData to DispStart.
				this.m_ResultData.issuccess = true;
				this.m_ResultData.message = CallBackResultData.eMessage.None;
			}

			this.m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			break;
		//------------------------------------------.
		// 承認ボタン.
		//------------------------------------------.
		case eStep.REQ_ACCEPT:
			// The user name comes from the list entry at the recorded index and fills the dialog's
			// label arguments.
			this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(
				eStep.REQ_ACCEPT_YES, eStep.REQ_ACCEPT_NO, 
				new Label_Id_And_Args( 620, new object[]{ this.m_WorkData.m_ApplyWaitList[ this.m_Req_Accept_Param.m_Data_ListIndex ].m_UserName } ),
				Render2DManager.eLayer.TOP, null,
				ComSound.eSeList.NONE, ComSound.eSeList.NONE
				);
			break;
		case eStep.REQ_ACCEPT_YES:
			//満員チェック.
			if (m_WorkData.m_MemberList.Count + 1 >= m_WorkData.m_MemberMax) {
				this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(
					eStep.REQ_ACCEPT_YES2, eStep.REQ_ACCEPT_NO,
					new Label_Id_And_Args( 639, null ),
					Render2DManager.eLayer.TOP, null,
					ComSound.eSeList.NONE, ComSound.eSeList.NONE
					);
			}else{
				this.m_StepReq = eStep.REQ_ACCEPT_NET;
			}
			break;
		case eStep.REQ_ACCEPT_NO:
			// A cancelled accept returns to the list without refetching it, and RequestFix clears
			// the accept request.
			this.m_StepReq = RequestFix( eStep.VIEW_ACTION );
			break;
		case eStep.REQ_ACCEPT_YES2:
			this.m_StepReq = eStep.REQ_ACCEPT_NET;
			break;
		case eStep.REQ_ACCEPT_NET:
			//申請した人が承認.
			this.m_CallBack.Req_UnionNet_ApplyWaitAccept( this.m_Req_Accept_Param.m_ResultData, this.m_WorkData, this.m_Req_Accept_Param.m_Data_ListIndex, true );
			// The step manager exists here because STEP_LOAD created it before the list could be
			// shown.
			this.m_StepReq = this.m_LayoutDataStepManager.EndWaitNet( eStep.REQ_ACCEPT_NET_END, this.m_CallBack.IsBusy_Net );
			break;
		case eStep.REQ_ACCEPT_NET_END:
			// A failed accept goes back to VIEW_START, so the list is fetched again instead of
			// showing a dialog.
			if( this.m_Req_Accept_Param.m_ResultData.issuccess == true ){
				this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(
					eStep.REQ_ACCEPT_NET_OK, null,
					new Label_Id_And_Args( 621, new object[]{ string.Empty } ),
					Render2DManager.eLayer.TOP, null
					);
			}else{
				this.m_StepReq = this.RequestFix( eStep.VIEW_START );
			}
			break;
		case eStep.REQ_ACCEPT_NET_OK:
			// A successful accept closes the whole screen and reports success, unlike a refusal,
			// which only reloads the list.
			this.m_Exit_FadeKey		= "FADEKEY_FADEOUT";
			this.m_Exit_DelayCount	= -1;
			if( this.m_ResultData != null ){
				this.m_ResultData.issuccess	= true;
				this.m_ResultData.message	= CallBackResultData.eMessage.None;
			}
			this.m_StepReq = this.RequestFix( eStep.STEP_EXITSTART );
			break;
		//------------------------------------------.
		// 却下ボタン.
		//------------------------------------------.
		case eStep.REQ_REFUSE:
			this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(
				eStep.REQ_REFUSE_YES, eStep.REQ_REFUSE_NO, 
				new Label_Id_And_Args( 622, new object[]{ this.m_WorkData.m_ApplyWaitList[ this.m_Req_Refuse_Param.m_Data_ListIndex ].m_UserName } ),
				Render2DManager.eLayer.TOP, null,
				ComSound.eSeList.NONE, ComSound.eSeList.NONE
				);
			break;
		case eStep.REQ_REFUSE_YES:
			//NET HTTP通信以外のものを追加する場合はここで分岐.
			this.m_StepReq = eStep.REQ_REFUSE_NET;
			break;
		case eStep.REQ_REFUSE_NO:
			this.m_StepReq = this.RequestFix( eStep.VIEW_ACTION );
			break;
		case eStep.REQ_REFUSE_NET:
			//申請した人が却下.
			this.m_CallBack.Req_UnionNet_ApplyWaitAccept( this.m_Req_Refuse_Param.m_ResultData, this.m_WorkData, this.m_Req_Refuse_Param.m_Data_ListIndex, false );
			this.m_StepReq = this.m_LayoutDataStepManager.EndWaitNet( eStep.REQ_REFUSE_NET_END, this.m_CallBack.IsBusy_Net );
			break;
		case eStep.REQ_REFUSE_NET_END:
			if( this.m_Req_Refuse_Param.m_ResultData.issuccess == true ){
				this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(
					eStep.REQ_REFUSE_NET_OK, null,
					new Label_Id_And_Args( 623, new object[]{ string.Empty } ),
					Render2DManager.eLayer.TOP, null
					);
			}else{
				this.m_StepReq = this.RequestFix( eStep.VIEW_START );
			}
			break;
		case eStep.REQ_REFUSE_NET_OK:
			// After the refusal is confirmed, the list is fetched again; input stays off until
			// VIEW_ACTION turns it back on.
			this.m_StepReq = this.RequestFix( eStep.VIEW_START );
			break;
		//------------------------------------------.
		// ユーザープロフィール.
		//------------------------------------------.
		case eStep.REQ_USERPROFILE:
			this.m_StepReq = eStep.REQ_USERPROFILE_VIEW;
			break;
		case eStep.REQ_USERPROFILE_VIEW:
			this.m_StepReq = this.m_DialogWindow.StartDialog_UserInfo( 
				eStep.REQ_USERPROFILE_VIEW_END,
				this.m_Req_UserProfile_Param.m_UserId,
				false,
				this.m_Layer + 2,
				null
				);
			break;
		case eStep.REQ_USERPROFILE_VIEW_END:
			// Closing the profile returns to the list without refetching it.
			this.m_StepReq = this.RequestFix( eStep.VIEW_ACTION );
			break;
		//------------------------------------------.
		//=======================================================================================================

		//=======================================================================================================
		} //switch.

		//レイアウト関連は常に処理.
		if( this.m_LayoutData != null ){
			// The layout is updated on every active frame whatever the step is, with the input
			// flag the caller passed.
			this.m_LayoutData.ContMain( l_uic_flag );
		}
		//通信処理は常にする.
		this.m_CallBack.ContNetMain();

		// True means the screen is still active and ContMain should be called again next frame.
		return( true );
	}

	//==============================================================================.
	// 内部変数.
	//==============================================================================.
	private enum eStep
	{
		NONE,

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

		REQ_ACCEPT,
		REQ_ACCEPT_YES,
		REQ_ACCEPT_NO,
		REQ_ACCEPT_YES2,//満員時の承認はい.
		REQ_ACCEPT_NET,
		REQ_ACCEPT_NET_END,
		REQ_ACCEPT_NET_OK,

		REQ_REFUSE,
		REQ_REFUSE_YES,
		REQ_REFUSE_NO,
		REQ_REFUSE_NET,
		REQ_REFUSE_NET_END,
		REQ_REFUSE_NET_OK,

		REQ_USERPROFILE,
		REQ_USERPROFILE_VIEW,
		REQ_USERPROFILE_VIEW_END,

		NUM
	};
	/// <summary>
	/// Holds the reset method of the request now being handled, set by StartRequest and invoked
	/// once by RequestFix.
	/// </summary>
	private delegate void Call_RequestFix();
	/// <summary>
	/// Also used as the key when asking the callback for a touch manager.
	/// </summary>
	public const string s_MyClassName = "UnionDispApplyWaitListMenu";

	//ワーク.
	private UnionTool.UnionWorkData m_WorkData = null;

	//戻り値.
	private CallBackResultData m_ResultData = null;
	//コールバック.
	private ComDisp2DDefaultCallBack m_CallBack = null;
	//ダイアログメッセージ用.
	private LayoutData_DialogStepManager<eStep> m_DialogWindow = null;

	/// <summary>
	/// Overwritten in the constructor; SetLayer passes later changes on to the layout if one
	/// exists.
	/// </summary>
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
	//レイアウト関連.
	private UnionLayoutDataApplyWaitListMenu m_LayoutData = null;
	//レイアウトデータ共通処理.
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;

	/// <summary>
	/// Set once the list is first displayed and cleared when the return button is handled.
	/// </summary>
	private bool m_DispLayout = false;

	//ステップ管理.
	private eStep m_Step = eStep.NONE;
	/// <summary>
	/// The step to switch to; m_Step catches up with it at the start of the next ContMain call.
	/// </summary>
	private eStep m_StepReq = eStep.NONE;
	private int m_SubStep = 0;
	/// <summary>
	/// Requests a one-step sub-step advance on the next ContMain call and is cleared when that
	/// advance is applied.
	/// </summary>
	private bool m_SubStepReq = false;

	//終了時の設定.
	private string							m_Exit_FadeKey			= null;
	/// <summary>
	/// Set to -1 by both ways out and passed to the layout's DisableStart when closing begins.
	/// </summary>
	private int								m_Exit_DelayCount		= 0;
	//例外リクエスト以外はリクエスト処理の最初で終了しておくように.
	private Call_RequestFix					m_Call_RequestFix		= null;

	//リクエストデータ--------.
	//メニューに戻る.
	private Req_ReturnButton_Param					m_Req_ReturnButton_Param			= null;
	//承認ボタン.
	private Req_Accept_Param						m_Req_Accept_Param					= null;
	//却下ボタン.
	private Req_Refuse_Param						m_Req_Refuse_Param					= null;
	//ユーザープロフィール.
	private Req_UserProfile_Param					m_Req_UserProfile_Param				= null;
}
