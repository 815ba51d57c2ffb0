/*
 * Runs the player-info screen as a step machine that is advanced one frame at a time. DispStart
 * arms the machine. Each ContMain call then promotes the requested step and sub-step and runs one
 * case of the switch. The flow goes load, then init, then a fetch of user data in VIEW_START, then
 * VIEW_ACTION, which waits for queued requests: return, comment edit, unit info, union jump and
 * name change. Each request starts through StartRequest and ends through RequestFix, which clears
 * that request's parameter and goes back to viewing or on to exit. The exit fades out, then
 * EndStartClear tears down the layout and the step returns to NONE.
 */
using System;
using UnityEngine;


// プレイヤー情報
public class UserInfoDispView
	:	ILayoutDataPowerValue,
		ILayoutDataReturnButton,
		ILayoutDataWeaponAndChara,
		IUserInfoLayoutDataView,
		IUserInfoLayoutDataViewRoot
{
	/// <summary>
	/// Passed as the key to GetTouchManager when STEP_LOAD builds the layout.
	/// </summary>
	public const string s_MyClassName = "UserInfoDispView";

	// データ
	private	 UserInfoTool.UserInfoWorkData		m_WorkData;
	/// <summary>
	/// The caller's result object from DispStart. Both exit paths mark it successful before
	/// leaving, and EndStartClear nulls it, so it is null after every finished session.
	/// </summary>
	private	 CallBackResultData					m_ResultData;
	private	 ComDisp2DDefaultCallBack			m_CallBack;
	/// <summary>
	/// StartDialog_* calls return the step to store in m_StepReq, and STEP_DIALOGWAIT is handed
	/// over here. While in that step, Action_Main writes the next step back by ref.
	/// </summary>
	private	 LayoutData_DialogStepManager<eStep> m_DialogWindow;

	// レイアウト管理
	private	 Render2DManager.eLayer				m_Layer = Render2DManager.eLayer.NUM;

	/// <summary>
	/// Created lazily in STEP_LOAD and released through SetFinish in SetFinish or EndStartClear.
	/// Every use outside the load step null-checks it.
	/// </summary>
	private	 UserInfoLayoutDataViewRoot			m_LayoutData;
	/// <summary>
	/// Tracks whether the open animation has been issued, so that open and close animations stay
	/// paired. VIEW_START sets it, and the return and union-jump requests clear it.
	/// </summary>
	private	 bool								m_DispLayout;

	/// <summary>
	/// Rebuilt on every STEP_LOAD. The NET request steps call it without a null check and rely on
	/// load having run first.
	/// </summary>
	private	 LayoutDataStepManager<eStep>		m_LayoutDataStepManager;

	// 終了演出
	private	 string								m_Exit_FadeKey;
	/// <summary>
	/// Passed to DisableStart during exit. Both exit paths set it to -1 together with the fade key.
	/// </summary>
	private	 int								m_Exit_DelayCount;

	//--------
	public UserInfoDispView(
		UserInfoTool.UserInfoWorkData		a_workdata,
		ComDisp2DDefaultCallBack					a_callback,
		Render2DManager.eLayer				a_layer )
	{
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		// Created once per instance and kept for its whole life, unlike the layout, which is
		// rebuilt per session.
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>( m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT );

		// レイアウト
		m_Layer = a_layer;
		m_LayoutData = null;
		m_LayoutDataStepManager = null;

		// ステップ
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		// 終了
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		// 開始クリア
		EndStartClear();
	}

	// ステップ再開
	private delegate void	Call_RequestFix();
	/// <summary>
	/// Disables layout input, then replaces any stored reset callback with this request's reset. It
	/// returns a_step_to so callers can assign m_StepReq in one expression.
	/// </summary>
	private eStep StartRequest( eStep a_step_to, Call_RequestFix a_callback )
	{
		// レイアウト無効操作
		if( m_LayoutData != null ){
			m_LayoutData.SetInput( false );
		}

		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;

		return a_step_to;
	}
	/// <summary>
	/// The single pending reset. It is set in VIEW_ACTION before any REQ_ step is entered, and
	/// RequestFix invokes it.
	/// </summary>
	private	Call_RequestFix		m_Call_RequestFix;

	/// <summary>
	/// Ends the active request. It disables input and runs the stored reset so the request's
	/// parameter becomes null, which keeps VIEW_ACTION from dispatching it again. For example,
	/// REQ_INFO_VIEW_END goes through RequestFix to VIEW_ACTION; that step change resets the
	/// sub-step to 0, so input is enabled again there.
	/// </summary>
	private eStep RequestFix( eStep a_step_to )
	{
		// レイアウト無効操作
		if( m_LayoutData != null ){
			m_LayoutData.SetInput( false );
		}

		// Invoked before being cleared, because the callback is what nulls the request parameter.
		this.m_Call_RequestFix();
		m_Call_RequestFix = null;

		return a_step_to;
	}

	// リクエスト最終
	//================================================
	public void Req_PlaySound( CallBackSoundData a_sounddata ){
		m_CallBack.PlaySound( a_sounddata );
	}

	// ReturnButton リクエストリセット
	private void Req_ReturnButton_Reset(){
		m_Req_ReturnButton_Param = null;
	}

	// ReturnButton リクエスト
	public void Req_ReturnButton(){
		// Calling this again while the request is still pending keeps the single existing
		// parameter, so repeated presses queue only one request.
		if( m_Req_ReturnButton_Param == null ){
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}
	class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param(){
		}
	}
	private	Req_ReturnButton_Param		m_Req_ReturnButton_Param;

	// UserComment リクエストリセット
	private void Req_UserComment_Reset(){
		m_Req_UserComment_Param = null;
	}

	// UserComment リクエスト
	public void Req_UserComment(){
		if( m_Req_UserComment_Param == null ){
			// The new result data receives the outcome of the comment upload, which
			// REQ_USERCOMMENT_NET_END reads.
			m_Req_UserComment_Param = new Req_UserComment_Param( new CallBackResultData() );
		}
	}
	class Req_UserComment_Param
	{
		public CallBackResultData	m_ResultData;

		public Req_UserComment_Param( CallBackResultData a_resultdata ){
			m_ResultData = a_resultdata;
		}
	}
	private	Req_UserComment_Param		m_Req_UserComment_Param;

	// UnitInfo リクエストリセット
	private void Req_Info_Reset(){
		m_Req_Info_Param = null;
	}

	// UnitInfo リクエスト
	public void Req_Info(){
		if( m_Req_Info_Param == null ){
			// The backups are built with -1 here and are overwritten by Copy in REQ_INFO_VIEW
			// before they are used.
			m_Req_Info_Param = new Req_Info_Param( new CallBackResultData() );
		}
	}
	class Req_Info_Param
	{
		public CallBackResultData	m_ResultData;
		public OwnerWeapon			m_Backup_OwnerWeapon;
		public OwnerChara			m_Backup_OwnerChara;

		public Req_Info_Param( CallBackResultData a_resultdata ){
			m_ResultData = a_resultdata;
			m_Backup_OwnerWeapon = new OwnerWeapon( -1 );
			m_Backup_OwnerChara = new OwnerChara( -1 );
		}
	}
	private	Req_Info_Param				m_Req_Info_Param;

	// UnionJump リクエストリセット
	private void Req_UnionJump_Reset(){
		m_Req_UnionJump_Param = null;
	}

	// UnionJump リクエスト
	public void Req_UnionJump(){
		if( m_Req_UnionJump_Param == null ){
			m_Req_UnionJump_Param = new Req_UnionJump_Param();
		}
	}
	class Req_UnionJump_Param
	{
		public Req_UnionJump_Param(){
		}
	}
	private	Req_UnionJump_Param			m_Req_UnionJump_Param;


	// ChangeName リクエストリセット
	private void Req_ChangeName_Reset(){
		m_Req_ChangeName_Param = null;
	}

	// ChangeName リクエスト
	public void Req_ChangeName(){
		if( m_Req_ChangeName_Param == null ){
			m_Req_ChangeName_Param = new Req_ChangeName_Param( new CallBackResultData() );
		}
	}
	class Req_ChangeName_Param
	{
		public CallBackResultData	m_ResultData;
		public string				m_UserName;

		public Req_ChangeName_Param( CallBackResultData a_resultdata ){
			m_ResultData = a_resultdata;
			// Captures the current name as the dialog's initial text. The NG steps replace it with
			// the typed text, so a retry shows what the user entered.
			m_UserName = ComUser.UserName;
		}
	}
	private	Req_ChangeName_Param		m_Req_ChangeName_Param;


	//================================================

	// レイヤーを変更する
	public	void	SetLayer( Render2DManager.eLayer a_layer ){
		// Stored so that a layout created later in STEP_LOAD uses it; an existing layout is
		// updated at once.
		m_Layer = a_layer;
		if( m_LayoutData != null ){
			m_LayoutData.SetLayer( a_layer );
		}
	}

	// 開始
	public bool DispStart( CallBackResultData a_resultdata )
	{
		// Accepted only when both the current and the requested step are NONE; otherwise it
		// returns false and changes nothing.
		if( (m_StepReq == eStep.NONE) && (m_Step == eStep.NONE) ){
			m_StepReq = eStep.STEP_LOAD;
			// Must come before storing m_ResultData, because EndStartClear nulls that field.
			EndStartClear();
			
			m_ResultData = a_resultdata;
			
			return true;
		}
		return false;
	}

	public void InitStart(){
	}

	/// <summary>
	/// Destroys the layout without touching the step fields.
	/// </summary>
	public	void	SetFinish(){
		if( m_LayoutData != null ){
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}


	// 開始クリア
	private void EndStartClear()
	{
		// OnEnableが動かないので個別クリア
		m_DispLayout = false;

		// 受け渡しデータクリア
		m_ResultData = null;

		// 禁止コール
		m_Call_RequestFix = null;

		// レイアウトデータ削除
		if( m_LayoutData != null ){
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;

		// Drops every queued request so that a new session never starts with one left over from
		// the previous session.
		Req_ReturnButton_Reset();
		Req_UserComment_Reset();
		Req_Info_Reset();
		Req_UnionJump_Reset();
		Req_ChangeName_Reset();
	}

	public void SetMustDisableEvent( bool a_flag )
	{
		if( m_LayoutData != null ){
			m_LayoutData.SetMustDisableEvent( a_flag );
		}
	}

	/// <summary>
	/// False when idle. While in STEP_EXITWAIT it is also false unless a_complete_stop is true. For
	/// example, IsBusy(false) reports a closing screen as free, while IsBusy(true) waits for full
	/// teardown.
	/// </summary>
	public bool IsBusy( bool a_complete_stop )
	{
		if( (m_StepReq == eStep.NONE) && (m_Step == eStep.NONE) ){
			return false;
		}
		if( (m_Step == eStep.STEP_EXITWAIT) && (!a_complete_stop) ){
			return false;
		}
		return true;
	}



	// 更新GUIメイン
	public	void	ContGuiMain()
	{
		// ダイアログ
		m_DialogWindow.Action_GuiMain();

		// Dialogs get their GUI pass before the layout.
		if( m_LayoutData != null ){
			m_LayoutData.ContGuiMain();
		}
	}


	// 更新メイン
	public	bool	ContMain( bool a_uic_flag )
	{
		// Passed to the layout's ContMain after the switch.
		bool	play_touch_sound = a_uic_flag;

		// サブステップ更新
		if( m_SubStepReq ){
			m_SubStepReq = false;
			m_SubStep++;
		}

		// ステップ更新
		if( m_Step != m_StepReq ){
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		// ステップ実行
		if( m_Step == eStep.NONE ){
			// stop
			return false;
		}



		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch( m_Step )
		{
			// 終了準備
			case eStep.STEP_EXITSTART:
			{
				// Sub-step 0 hides the view and waits for any running fade. With no fade key,
				// key_frameout stays false and the machine goes straight to EXITWAIT. Otherwise
				// FadeCheck decides whether sub-step 1 must first wait for the fade to finish.
				if( m_SubStep == 0 ){
					m_WorkData.m_ViewFlag = false;

					if( Fader.ChkFadeNow() ){
						break;
					}

					// 終了フェードチェック
					bool	key_frameout = false;
					if( m_Exit_FadeKey != null ){
						m_CallBack.FadeCheck( false, m_Exit_FadeKey, ref key_frameout );

						// 必要なら演出をサブかつ強制殺す
						if( m_LayoutData != null ){
							m_LayoutData.DisableStart( key_frameout, m_Exit_DelayCount );
						}
					} else {
						// フェードさせずに終了
					}

					// 終了エフェクト必要ならフレームアウト直街へ
					if( key_frameout ){
						m_SubStepReq = true;
					} else {
						m_StepReq = eStep.STEP_EXITWAIT;
					}
				}
				else if( m_SubStep == 1 ){
					if( Fader.ChkFadeNow() ){
						break;
					}

					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			break;

			// 終了準備完了待ち
			case eStep.STEP_EXITWAIT:
			{
				// Waits for the layout's disable animation to end, then destroys the layout and
				// clears state before stopping.
				if( (m_LayoutData != null) && m_LayoutData.IsDisableNow() ){
					break;
				}
				EndStartClear();

				m_StepReq = eStep.NONE;
			}
			break;

			// ダイアログ系演出！
			case eStep.STEP_DIALOGWAIT:
			{
				m_DialogWindow.Action_Main( ref m_StepReq );
			}
			break;

			// レイアウト演出
			case eStep.STEP_LAYOUTACTION:
			if( m_LayoutDataStepManager != null ){
				m_LayoutDataStepManager.Action( ref m_StepReq );
			}
			break;

			// データを取りロード開始
			case eStep.STEP_LOAD:
			{
				// The layout is reused if it still exists, but the step manager is rebuilt on each
				// load.
				if( m_SubStep == 0 ){

					// レイアウトを作る
					if( m_LayoutData == null ){
						Layout2TouchManager	touch_manager = null;
						m_CallBack.GetTouchManager( s_MyClassName, ref touch_manager );
						m_LayoutData = new UserInfoLayoutDataViewRoot( m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), touch_manager );
						m_LayoutData.InitStart();
					}

					// ステップマネージャー
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( m_LayoutData, eStep.STEP_LAYOUTACTION );

					m_SubStepReq = true;
				}
				else if( m_SubStep == 1 ){

					// Leaves sub-step 1 only once the fade, networking and layout initialisation
					// have all finished.
					if( Fader.ChkFadeNow() ){
						break;
					}

					if( m_CallBack.IsBusy_Net() ){
						break;
					}

					if( (m_LayoutData != null) && m_LayoutData.IsInitNow() ){
						break;
					}

					m_StepReq = eStep.STEP_INIT;
				}
			}
			break;

			// 初期化
			case eStep.STEP_INIT:
			{
				if( m_SubStep == 0 ){
					// Runs once because the step changes immediately, so the open sound plays once
					// per session.
					m_CallBack.PlaySound( new CallBackSoundData( ComSound.eSeList.WINDOW_OPEN ) );
					m_StepReq = eStep.VIEW_START;
				}
			}
			break;

			// 表示開始準備
			case eStep.VIEW_START:
			{
				if( m_SubStep == 0 ){
					// VIEW_START is also the return target after a comment or name change, so the
					// displayed data is fetched again after each edit.
					m_CallBack.Req_UserInfoNet_GetUserData( new CallBackResultData(), m_WorkData );
					m_SubStepReq = true;
				}
				else if( m_SubStep == 1 ){
					if( m_CallBack.IsBusy_Net() ){
						break;
					}
					m_SubStepReq = true;
				}
				else if( m_SubStep == 2 ){
					// Networking is checked again here because the previous sub-step only waited
					// for one idle frame.
					if( Fader.ChkFadeNow() ){
						break;
					}
					if( m_CallBack.IsBusy_Net() ){
						break;
					}
					m_WorkData.m_ViewFlag = true;
					if( m_LayoutData != null ){
						m_LayoutData.SetDisp( true );
					}
					// 空レイヤーがある時の対策
					if( !m_DispLayout ){
						m_DispLayout = true;
						if( m_LayoutData != null ){
							m_LayoutData.SetDisp_SetOpenAnime();
						}
					}
					m_StepReq = eStep.VIEW_ACTION;
				}
			}
			break;

			// 表示行動
			case eStep.VIEW_ACTION:
			{
				if( m_SubStep == 0 ){
					// フェードイン依頼(必要なら再生)
					bool	key_frameout = false;
					m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref key_frameout );
					// A fade-in is started only when FadeCheck asks for it and the fader is
					// currently faded out.
					if( key_frameout && Fader.ChkFadeOut() ){
						Fader.StartFadeIn();
					}

					// ボタンの反応をあげる
					if( m_LayoutData != null ){
						m_LayoutData.SetInput( true );
					}

					// Sub-step 0 runs once per entry. The request checks below run on every frame.
					m_SubStepReq = true;
				}

				// A pending scene jump or error-page jump is turned into a return-button request,
				// which closes the screen.
				if( ComDisp2DJumpSceneRequest.IsRequest() || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					Req_ReturnButton();
				}

				// ReturnButton
				if( m_Req_ReturnButton_Param != null ){
					m_StepReq = StartRequest( eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset );
				}
				// UserComment
				else if( m_Req_UserComment_Param != null ){
					m_StepReq = StartRequest( eStep.REQ_USERCOMMENT, Req_UserComment_Reset );
				}
				// Info
				else if( m_Req_Info_Param != null ){
					m_StepReq = StartRequest( eStep.REQ_INFO, Req_Info_Reset );
				}
				// UnionJump
				else if( m_Req_UnionJump_Param != null ){
					m_StepReq = StartRequest( eStep.REQ_UNIONJUMP, Req_UnionJump_Reset );
				}
				// ChangeName
				else if( m_Req_ChangeName_Param != null ){
					m_StepReq = StartRequest( eStep.REQ_CHANGENAME, Req_ChangeName_Reset );
				}
			}
			break;


			// バックボタン
			case eStep.REQ_RETURNBUTTON:
			{
				// 空レイヤーがある時の対策
				if( m_DispLayout ){
					m_DispLayout = false;
					if( m_LayoutData != null ){
						m_LayoutData.SetDisp_SetCloseAnime();
					}
				}
				m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			}
			break;

			// バックボタン
			case eStep.REQ_RETURNBUTTON_WAIT:
			{
				if( (m_LayoutData != null) && m_LayoutData.SetDisp_IsAnime() ){
					break;
				}

				// Fade out on exit and report success to the caller.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;
				if( m_ResultData != null ){
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			}
			break;

			// ユーザーコメントリクエスト
			case eStep.REQ_USERCOMMENT:
			{
				// The current comment is the initial text. The dialog leads to REQ_USERCOMMENT_OK
				// or REQ_USERCOMMENT_CANCEL.
				m_StepReq = m_DialogWindow.StartDialog_Input_UserComment(
								eStep.REQ_USERCOMMENT_OK,	eStep.REQ_USERCOMMENT_CANCEL,
								m_WorkData.m_UserComment,	40,
								new Label_Id_And_Args( 514, null ),
								Render2DManager.eLayer.TOP );
			}
			break;

			// ユーザーコメント書き換え
			case eStep.REQ_USERCOMMENT_OK:
			{
				// Work data takes the new text before the upload. ComUser is updated only on
				// success, and VIEW_START then fetches the data again.
				m_WorkData.m_UserComment = m_DialogWindow.GetResultString();
				m_StepReq = eStep.REQ_USERCOMMENT_NET;
			}
			break;

			// ユーザーコメント書き換え
			case eStep.REQ_USERCOMMENT_CANCEL:
			{
				m_StepReq = RequestFix( eStep.VIEW_ACTION );
			}
			break;
			
			// ユーザーコメント書き換え網通信方式
			case eStep.REQ_USERCOMMENT_NET:
			{
				m_CallBack.Req_UserInfoNet_SetUserComment( m_Req_UserComment_Param.m_ResultData, m_WorkData );
				
				// REQ_USERCOMMENT_NET_END reads the result data filled in by the call above, so
				// the send must happen in this step first.
				m_StepReq = m_LayoutDataStepManager.EndWaitNet( eStep.REQ_USERCOMMENT_NET_END, m_CallBack.IsBusy_Net );
			}
			break;

			// ユーザーコメント書き換え網通信方式
			case eStep.REQ_USERCOMMENT_NET_END:
			{
				// Both outcomes return to VIEW_START.
				if( m_Req_UserComment_Param.m_ResultData.issuccess ){
					ComUser.UserComment = m_WorkData.m_UserComment;
				}

				m_StepReq = RequestFix( eStep.VIEW_START );
			}
			break;

			// ユニットインフォ
			case eStep.REQ_INFO:
			{
				// The step change resets the sub-step, so REQ_INFO_VIEW starts at its backup
				// branch.
				m_StepReq = eStep.REQ_INFO_VIEW;
			}
			break;

			case eStep.REQ_INFO_VIEW:
			{
				// 状態レイヤーに送る
				if( m_SubStep == 0 ){

					// Slot 0 of the user's own weapon and chara is backed up, temporarily
					// overwritten with the viewed player's values from m_Param_WAC[0], and shown
					// in the unit status window.
					m_SubStepReq = true;

					// バックアップ
					m_Req_Info_Param.m_Backup_OwnerWeapon.Copy( ComUser.GetOwnerWeapon( 0 ) );
					m_Req_Info_Param.m_Backup_OwnerChara.Copy( ComUser.GetOwnerChara( 0 ) );

					// キャラ
					{
						OwnerWeapon	ow = ComUser.GetOwnerWeapon( 0 );
						// Links the borrowed weapon to the chara in slot 0, and the chara back to
						// the weapon below.
						ow.EquipCharaId = ComUser.GetOwnerChara( 0 ).CharaId;
						ow.WeaponNo = (int)(m_WorkData.m_Param_WAC[0].m_WeaponMasterId);
						ow.Level = (int)(m_WorkData.m_Param_WAC[0].m_Weapon_Level);
						ow.Exp = (int)(m_WorkData.m_Param_WAC[0].m_Weapon_TotalExp);
						ow.Life = 0;
						ow.Atk = 0;
						ow.Def = 0;
						ow.MagAtk = 0;
						ow.MagDef = 0;

						ow.PassSkill1_1 = (int)(m_WorkData.m_Param_WAC[0].m_Weapon_SkillIdList[0]);
						ow.PassSkill2_1 = (int)(m_WorkData.m_Param_WAC[0].m_Weapon_SkillIdList[1]);
						ow.PassSkill3_1 = (int)(m_WorkData.m_Param_WAC[0].m_Weapon_SkillIdList[2]);
						// Non-positive skill values are clamped, so an entry of -1 becomes 0.
						if( ow.PassSkill1_1 <= 0 ) ow.PassSkill1_1 = 0;
						if( ow.PassSkill2_1 <= 0 ) ow.PassSkill2_1 = 0;
						if( ow.PassSkill3_1 <= 0 ) ow.PassSkill3_1 = 0;

						ow.PassSkill1_2 = (int)(m_WorkData.m_Param_WAC[0].m_Weapon_SkillLevelList[0]);
						ow.PassSkill2_2 = (int)(m_WorkData.m_Param_WAC[0].m_Weapon_SkillLevelList[1]);
						ow.PassSkill3_2 = (int)(m_WorkData.m_Param_WAC[0].m_Weapon_SkillLevelList[2]);
						if( ow.PassSkill1_2 <= 0 ) ow.PassSkill1_2 = 0;
						if( ow.PassSkill2_2 <= 0 ) ow.PassSkill2_2 = 0;
						if( ow.PassSkill3_2 <= 0 ) ow.PassSkill3_2 = 0;

						ow.RankPoint = 0;	// ランク未反映
						ow.FavoriteFg = false;

						OwnerChara		oc = ComUser.GetOwnerChara( 0 );
						oc.EquipWeaponId = ComUser.GetOwnerWeapon( 0 ).WeaponId;
						oc.CharaNo = (int)(m_WorkData.m_Param_WAC[0].m_CharaMasterId);
						oc.Level = (int)(m_WorkData.m_Param_WAC[0].m_Chara_Level);
						oc.Exp = (int)(m_WorkData.m_Param_WAC[0].m_Chara_TotalExp);
						oc.FavoriteFg = false;
						// m_Layer + 1 puts the status window above this screen's own layer.
						ComDisp2DMain.Window.SetUnitExternalStatusReq( m_Layer + 1, ow, oc, false );
					}
				}
				else
				{
					// The backups are restored only once the status window is neither shown nor
					// requested.
					if( ComDisp2DMain.Window.ChkUnitStatusDisp() || ComDisp2DMain.Window.ChkUnitStatusDispReq() )
					{
						break;
					}

					// 復帰
					ComUser.GetOwnerWeapon( 0 ).Copy( m_Req_Info_Param.m_Backup_OwnerWeapon );
					ComUser.GetOwnerChara( 0 ).Copy( m_Req_Info_Param.m_Backup_OwnerChara );

					m_StepReq = eStep.REQ_INFO_VIEW_END;
				}
			}
			break;

			case eStep.REQ_INFO_VIEW_END:
			{
				m_StepReq = RequestFix( eStep.VIEW_ACTION );
			}
			break;

			// UnionJump
			case eStep.REQ_UNIONJUMP:
			{
				// 空レイヤーがある時の対策
				if( m_DispLayout ){
					m_DispLayout = false;
					if( m_LayoutData != null ){
						m_LayoutData.SetDisp_SetCloseAnime();
					}
				}
				m_StepReq = eStep.REQ_UNIONJUMP_WAIT;
			}
			break;

			case eStep.REQ_UNIONJUMP_WAIT:
			{
				if( (m_LayoutData != null) && m_LayoutData.SetDisp_IsAnime() ){
					break;
				}

				// The union screen is set up with the displayed player's union id.
				UnionTool.UnionWorkData	work = new UnionTool.UnionWorkData();
					work.m_UnionId = this.m_WorkData.m_UnionId;

				UnionMainInfo.SetInitParam( null, null, work, false );

				VillageDefine.VillageMain.PreLoadRequest( VillageMain.eVilScene.UNION_INFO );
				// The jump request is set before the exit, so the screen closes and the scene
				// change follows.
				ComDisp2DJumpSceneRequest.SetRequestSceneNo( VillageMain.eVilScene.UNION_INFO );

				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;
				if( m_ResultData != null ){
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			}
			break;


			// 名前変更リクエスト
			case eStep.REQ_CHANGENAME:
			{
				// Four outcomes: accept, cancel, and two NG cases. Each NG case returns here
				// through an OK dialog and reopens the input.
				m_StepReq = m_DialogWindow.StartDialog_Input_ChangeName(
								eStep.REQ_CHANGENAME_YES,		eStep.REQ_CHANGENAME_NO,
								eStep.REQ_CHANGENAME_NG_NOMAL,	eStep.REQ_CHANGENAME_NG_SPACE,
								m_Req_ChangeName_Param.m_UserName,	10,
								new Label_Id_And_Args( 331, string.Empty ),
								new Label_Id_And_Args( 332, string.Empty ),
								Render2DManager.eLayer.TOP );
			}
			break;

			// 名前書き換え
			case eStep.REQ_CHANGENAME_NG_NOMAL:
			{
				// Keeps the rejected text as the next initial text, then shows error label 38
				// before retrying.
				m_Req_ChangeName_Param.m_UserName = m_DialogWindow.GetResultString();
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
								eStep.REQ_CHANGENAME,
								null,
								new Label_Id_And_Args( 38, string.Empty ),
								Render2DManager.eLayer.TOP );
			}
			break;

			// 名前書き換え
			case eStep.REQ_CHANGENAME_NG_SPACE:
			{
				// Same flow as above, with label 39.
				m_Req_ChangeName_Param.m_UserName = m_DialogWindow.GetResultString();
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
								eStep.REQ_CHANGENAME,
								null,
								new Label_Id_And_Args( 39, string.Empty ),
								Render2DManager.eLayer.TOP );
			}
			break;

			// 名前書き換え
			case eStep.REQ_CHANGENAME_YES:
			{
				this.Req_PlaySound( new CallBackSoundData( ComSound.eSeList.IMPORTANT1 ) );
				m_Req_ChangeName_Param.m_UserName = m_DialogWindow.GetResultString();
				// An unchanged name skips networking and ends through REQ_CHANGENAME_NO.
				if( m_Req_ChangeName_Param.m_UserName != ComUser.UserName ){
					m_StepReq = eStep.REQ_CHANGENAME_NET;
				} else {
					m_StepReq = eStep.REQ_CHANGENAME_NO;
				}
			}
			break;

			// 名前書き換え
			case eStep.REQ_CHANGENAME_NO:
			{
				m_StepReq = RequestFix( eStep.VIEW_ACTION );
			}
			break;
			
			// 名前書き換え網通信方式
			case eStep.REQ_CHANGENAME_NET:
			{
				m_CallBack.Req_UserInfoNet_ChangeName( m_Req_ChangeName_Param.m_ResultData, m_WorkData, m_Req_ChangeName_Param.m_UserName );
				
				// REQ_CHANGENAME_NET_END reads the result data from the call above.
				m_StepReq = m_LayoutDataStepManager.EndWaitNet( eStep.REQ_CHANGENAME_NET_END, m_CallBack.IsBusy_Net );
			}
			break;

			// 名前書き換え網通信方式
			case eStep.REQ_CHANGENAME_NET_END:
			{
				// On success, ComUser takes the new name and a confirmation shows before END. The
				// result code -20918 goes to the normal NG path, which shows label 38 and reopens
				// input. Any other failure ends silently.
				if( m_Req_ChangeName_Param.m_ResultData.issuccess ){
					ComUser.UserName = m_Req_ChangeName_Param.m_UserName;
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
									eStep.REQ_CHANGENAME_END,
									null,
									new Label_Id_And_Args( 333, m_Req_ChangeName_Param.m_UserName ),
									Render2DManager.eLayer.TOP );
				}
				else if( m_Req_ChangeName_Param.m_ResultData.result_netresultcode == -20918 ){
					m_StepReq = eStep.REQ_CHANGENAME_NG_NOMAL;
				}
				else {
					m_StepReq = eStep.REQ_CHANGENAME_END;
				}
			}
			break;

			// 名前書き換え
			case eStep.REQ_CHANGENAME_END:
			{
				// Returns through VIEW_START so the renamed data is fetched again.
				m_StepReq = this.RequestFix( eStep.VIEW_START );
			}
			break;
		}



		// 現在あるレイアウトデータを進める
		if( m_LayoutData != null ){
			// Runs on every active frame, including exit steps, so exit animations keep playing.
			m_LayoutData.ContMain( play_touch_sound );
		}

		// 必要なら非同期通信を進める
		m_CallBack.ContNetMain();

		// True means the screen is still running.
		return true;
	}

#region STEP
	// データ
	private enum	eStep
	{
		// 呼ばれてない
		NONE	= 0,

		// 終了開始
		STEP_EXITSTART,

		// 終了待ち
		STEP_EXITWAIT,

		// ダイアログ
		STEP_DIALOGWAIT,

		// レイアウト行動
		STEP_LAYOUTACTION,

		// データロード開始
		STEP_LOAD,

		// 初期化
		STEP_INIT,

		// 表示開始
		VIEW_START,

		// 表示行動
		VIEW_ACTION,


		// バックボタン
		REQ_RETURNBUTTON,
		REQ_RETURNBUTTON_WAIT,

		// ユーザーコメント
		REQ_USERCOMMENT,
		REQ_USERCOMMENT_OK,
		REQ_USERCOMMENT_CANCEL,
		REQ_USERCOMMENT_NET,
		REQ_USERCOMMENT_NET_END,
		REQ_USERCOMMENT_END,

		// ユニットインフォ
		REQ_INFO,
		REQ_INFO_VIEW,
		REQ_INFO_VIEW_END,

		// UnionInfo
		REQ_UNIONJUMP,
		REQ_UNIONJUMP_WAIT,

		// 名前の変更
		REQ_CHANGENAME,
		REQ_CHANGENAME_YES,
		REQ_CHANGENAME_NO,
		REQ_CHANGENAME_NG_NOMAL,
		REQ_CHANGENAME_NG_SPACE,
		REQ_CHANGENAME_NET,
		REQ_CHANGENAME_NET_END,
		REQ_CHANGENAME_END,

		NUM,
	};

	/// <summary>
	/// The step being executed.
	/// </summary>
	private	eStep				m_Step;
	/// <summary>
	/// The step to switch to on the next ContMain call.
	/// </summary>
	private	eStep				m_StepReq;
	/// <summary>
	/// Progress within a step; it is reset to 0 on every step change.
	/// </summary>
	private	int					m_SubStep;
	/// <summary>
	/// Advances the sub-step by one on the next ContMain call.
	/// </summary>
	private	bool				m_SubStepReq;

#endregion

}
