/*
 * Drives a bulletin-board thread list screen as a frame-by-frame step machine. DispStart queues
 * STEP_LOAD, and each ContMain call then runs one step: build the layout, fetch the thread list
 * through the callback's network request, fade in and enable input, then wait for a queued
 * request. The public Req_ methods (from the layout interfaces this class implements) only store a
 * parameter object. StartRequest and RequestFix disable input and clear the handled request. Every
 * exit path fades out, waits for the layout to finish disabling, clears all state and returns to
 * NONE, writing the outcome into the CallBackResultData given to DispStart.
 */
using System.Collections.Generic;		// ハッシュテーブル使用

// [Mode_Bbs_ThreadList]


// データ取得


public class BbsDispThreadListMenu : IBbsLayoutDataThreadListItem , IBbsLayoutDataThreadListMenu , ILayoutDataReturnButton
{
	// クラス名
	public const string s_MyClassName = "BbsDispThreadListMenu";

	// 内部処理系ステップ
	private enum eStep : int
	{
		/// <summary>
		/// NONE means idle: ContMain returns false at once and IsBusy reports false when the
		/// request is also NONE.
		/// </summary>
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
		REQ_SELECTTHREAD = 10,
		REQ_CREATETHREAD = 11,
		REQ_CREATETHREAD_CANCEL = 12,
		REQ_CREATETHREAD_OK = 13,
		/// <summary>
		/// NUM is not a runnable step. It is only passed to the dialog manager at construction.
		/// </summary>
		NUM = 14,
	}

	// 処理用ワークデータ
	private BbsTool.BbsWorkData m_WorkData;			// ワークデータ

	// 処理結果データ
	private CallBackResultData m_ResultData;		// 処理結果データ

	// コールバック
	private ComDisp2DDefaultCallBack m_CallBack;	// コールバック

	// ダイアログウィンドウ管理共通関数
	private LayoutData_DialogStepManager<eStep> m_DialogWindow;

	// レイアウトデータ用ステップマネージャー
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager;

	// 自分自身の内部処理系ステップ
	private	eStep	m_Step = eStep.NONE;
	/// <summary>
	/// A step change written here takes effect at the top of the next ContMain, which also resets
	/// m_SubStep to 0.
	/// </summary>
	private	eStep	m_StepReq = eStep.NONE;
	private	int		m_SubStep = 0;
	/// <summary>
	/// When set, m_SubStep increments at the top of the next ContMain, so a substep advance always
	/// costs one frame.
	/// </summary>
	private	bool	m_SubStepReq = false;

	// レイアウトデータ
	private BbsLayoutDataThreadListMenu m_LayoutData;

	// 表示ON/OFF(メニューの表示ではない)
	private bool	m_Disp;				// 有効フラグ

	// Exit中表示用
	private	string	m_Exit_FadeKey;
	/// <summary>
	/// Every exit request sets this to -1 before STEP_EXITSTART passes it to the layout's
	/// DisableStart.
	/// </summary>
	private	int		m_Exit_DelayCount;

	// 表示物を作る
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	// 一時停止
	private Call_RequestFix m_Call_RequestFix;



	/// <summary>
	/// No layout is built here; it is created in STEP_LOAD, and EndStartClear leaves every request
	/// empty.
	/// </summary>
	public BbsDispThreadListMenu( BbsTool.BbsWorkData a_workdata , ComDisp2DDefaultCallBack a_callback , Render2DManager.eLayer a_layer )
	{
		m_WorkData	= a_workdata;
		m_CallBack	= a_callback;
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>( m_CallBack , eStep.NUM , eStep.STEP_DIALOGWAIT );
		m_Layer	= a_layer;
		m_LayoutData = null;
		m_LayoutDataStepManager = null;
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep=0;
		m_SubStepReq = false;
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;
		EndStartClear();
	}



	// リクエスト開始
	private eStep StartRequest( eStep a_step_to , Call_RequestFix a_callback )
	{
		// Input is cut before handling so further taps cannot queue more requests while a branch
		// runs.
		if( m_LayoutData != null )
		{
			m_LayoutData.SetInput(false);
		}
		// Only one reset callback is held at a time, the one for the request being handled.
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}
	private eStep RequestFix( eStep a_step_to )
	{
		if( m_LayoutData != null )
		{
			m_LayoutData.SetInput(false);
		}
		// Runs the reset stored by StartRequest, so this must follow a StartRequest call; with no
		// stored delegate the invocation throws NullReferenceException.
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		return a_step_to;
	}
	private delegate void Call_RequestFix();


	// リクエスト(再生)
	public void	Req_PlaySound( CallBackSoundData a_sounddata )
	{
		m_CallBack.PlaySound(a_sounddata);
	}


	// リクエスト(戻るボタン)
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param(){}
	}
	private	Req_ReturnButton_Param	m_Req_ReturnButton_Param;
	private void Req_ReturnButton_Reset(){ m_Req_ReturnButton_Param=null; }
	/// <summary>
	/// Only the first call is kept until the request is reset; repeated presses before then are
	/// ignored.
	/// </summary>
	public void Req_ReturnButton()
	{
		// リクエストデータが入るなら待機させるが
		// リクエストデータが入らないならすぐ終了させる
		if( m_Req_ReturnButton_Param == null ){ m_Req_ReturnButton_Param = new Req_ReturnButton_Param(); }
	}


	// リクエスト(掲示板データを選択した)
	private class Req_SelectThread_Param
	{
		public	CallBackResultData	m_ResultData;
		public	int					m_Data_ListIndex = -1;
		public Req_SelectThread_Param( CallBackResultData a_resultdata , int a_data_listindex )
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	private	Req_SelectThread_Param	m_Req_SelectThread_Param;
	private void Req_SelectThread_Reset(){ m_Req_SelectThread_Param=null; }
	/// <summary>
	/// The first selected index wins, and later selections are dropped until this request is reset.
	/// </summary>
	public void Req_SelectThread( int a_data_listindex )
	{
		// リクエストデータが入るなら待機させるが
		// リクエストデータが入らないならすぐ終了させる
		if( m_Req_SelectThread_Param == null ){ m_Req_SelectThread_Param = new Req_SelectThread_Param( new CallBackResultData() , a_data_listindex ); }
	}


	// リクエスト(さくせいボタンを所持しているなら投稿可能、持っていないなら投稿不可能)
	private class Req_CreateThread_Param
	{
		public	CallBackResultData	m_ResultData;
		public	bool				m_CanCreate;
		public Req_CreateThread_Param( CallBackResultData a_resultdata , bool a_can_create )
		{
			m_ResultData = a_resultdata;
			m_CanCreate = a_can_create;
		}
	}
	private	Req_CreateThread_Param	m_Req_CreateThread_Param;
	private void Req_CreateThread_Reset(){ m_Req_CreateThread_Param=null; }
	/// <summary>
	/// As with the other requests, only the first call's flag is kept until the request is reset.
	/// </summary>
	public void Req_CreateThread( bool a_can_create )
	{
		// リクエストデータが入るなら待機させるが
		// リクエストデータが入らないならすぐ終了させる
		if( m_Req_CreateThread_Param == null ){ m_Req_CreateThread_Param = new Req_CreateThread_Param( new CallBackResultData() , a_can_create ); }
	}


	// 初期設定開始
	public void InitStart()
	{
		// なにもしない
	}

	// 破棄
	public void SetFinish()
	{
		// Releases the layout but leaves m_Step and m_StepReq as they are.
		if( m_LayoutData != null ){
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}

	// 開始・終了でクリアされるメンバ
	private void EndStartClear()
	{
		// リクエストを全解除
		Req_ReturnButton_Reset();
		// Runs from the constructor, from DispStart and at the end of STEP_EXITWAIT, so each
		// display starts with no stale requests or layout.
		Req_SelectThread_Reset();
		Req_CreateThread_Reset();

		// 処理系
		m_Disp = false;
		m_ResultData = null;
		m_Call_RequestFix = null;
		if( m_LayoutData != null ){ m_LayoutData.SetFinish(); m_LayoutData = null; }
		m_LayoutDataStepManager = null;
	}

	// 強制的にタップを使用不可にする
	public void SetMustDisableEvent( bool a_flag )
	{
		if( m_LayoutData != null ){ m_LayoutData.SetMustDisableEvent(a_flag); }
	}

	// レイヤー設定
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_Layer = a_layer;
		if( m_LayoutData != null ){ m_LayoutData.SetLayer(a_layer); }
	}

	// 表示を開始する
	public bool DispStart( CallBackResultData a_resultdata )
	{
		// Accepted only when both the current and the pending step are NONE, so a second call
		// during a display returns false.
		if( m_StepReq==eStep.NONE && m_Step==eStep.NONE )
		{
			m_StepReq = eStep.STEP_LOAD;
			EndStartClear();
			// Assigned after EndStartClear, which nulls m_ResultData; reversing the order would
			// lose the caller's result object.
			m_ResultData = a_resultdata;	// 表示開始時にリザルトデータを保持
			return true;
		}
		return false;
	}

	// 表示を開始中は true
	public bool IsBusy( bool a_complete_stop )
	{
		if( m_StepReq==eStep.NONE && m_Step==eStep.NONE )
		{
			return false;
		}
		// With a_complete_stop false, a screen only waiting for its layout to finish disabling
		// already counts as not busy.
		if( m_Step==eStep.STEP_EXITWAIT && !a_complete_stop )
		{
			return false;
		}
		return true;
	}



	// 介入：(描画)
	public void ContGuiMain()
	{
		// ダイアログウィンドウは作っていなければスルー
		m_DialogWindow.Action_GuiMain();

		// 動かす
		if( m_LayoutData != null ){ m_LayoutData.ContGuiMain(); }
	}




	// (共通情報)
	// 処理
	public bool ContMain( bool a_uic_flag )
	{
		bool uic_flag = a_uic_flag;

		// サブステップが切り替えわるかどうかチェック
		if( m_SubStepReq ){ m_SubStepReq=false; m_SubStep++; }

		// リクエスト切替チェック
		if( m_Step != m_StepReq ){ m_Step = m_StepReq; m_SubStep=0; }



		// 状況種類別
		if( m_Step == eStep.NONE ) return false;		// スルー
		// Called on every frame that has an active step, before the step runs.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch( m_Step )
		{
		// 終了処理開始
		case eStep.STEP_EXITSTART:
			if( m_SubStep == 0 )
			{
				// Waits for any running fade before starting the exit fade.
				if( Fader.ChkFadeNow() ){ break; }
				bool uic_flag2 = false;
				if( m_Exit_FadeKey != null )
				{
					m_CallBack.FadeCheck( false , m_Exit_FadeKey , ref uic_flag2 );
					if( m_LayoutData != null ){ m_LayoutData.DisableStart( uic_flag2 , m_Exit_DelayCount ); }
				}
				
				// A true flag from FadeCheck sends the step to substep 1 to wait for that fade;
				// otherwise it goes straight to the wait step.
				if( uic_flag2 )
				{
					m_SubStepReq = true;
				}
				else
				{
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			else
			if( m_SubStep == 1 )
			{
				if( Fader.ChkFadeNow() ){ break; }	// フェード中
				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;

		// 終了処理台機中ここの上書きはしない
		case eStep.STEP_EXITWAIT:
			// Clearing before the layout finishes disabling would call SetFinish on a layout still
			// animating out.
			if( m_LayoutData != null && m_LayoutData.IsDisableNow() ){ break; }	// 終了の後始末が終わるのを待ってから最初に戻る
			EndStartClear();
			m_StepReq = eStep.NONE;
			break;



		// ダイアログ表示関連処理
		case eStep.STEP_DIALOGWAIT:
			// The dialog manager writes the step chosen by the dialog's button into m_StepReq when
			// the dialog completes.
			m_DialogWindow.Action_Main( ref m_StepReq );	// アクションさせて、アクション完了でステップ送りにする
			break;



		// レイアウトアクション処理
		case eStep.STEP_LAYOUTACTION:
			if( m_LayoutDataStepManager != null ){ m_LayoutDataStepManager.Action( ref m_StepReq ); }
			break;



		// レイアウトデータ読み込み
		case eStep.STEP_LOAD:
			if( m_SubStep == 0 )
			{
				// DispStart's EndStartClear has already nulled the layout, so in the normal flow a
				// fresh one is built for each display.
				if( m_LayoutData == null )
				{
					Layout2TouchManager	t_touch=null;
					m_CallBack.GetTouchManager( s_MyClassName , ref t_touch );
					m_LayoutData = new BbsLayoutDataThreadListMenu( m_WorkData , this , m_Layer , m_CallBack.GetLayoutItemCollector() , t_touch );
					m_LayoutData.InitStart();
				}
				// Recreated on every load and bound to the current layout.
				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>( m_LayoutData , eStep.STEP_LAYOUTACTION );
				m_SubStepReq = true;
			}
			else
			if( m_SubStep == 1 )
			{
				if( Fader.ChkFadeNow() ){ break; }	// フェード中
				if( m_CallBack.IsBusy_Net() ){ break; }
				// Moves on only when fading, network traffic and layout initialisation have all
				// finished.
				if( m_LayoutData!=null && m_LayoutData.IsInitNow() ){ break; }		// 初期化中？
				
				
				m_StepReq = eStep.STEP_INIT;
			}
			break;



		// レイアウトデータ読み込みが終わったので、通信で掲示板のデータをとってくる
		case eStep.STEP_INIT:
			if( m_SubStep==0 )
			{
				m_StepReq = eStep.VIEW_START;
			}
			break;



		// ツリー登録開始
		case eStep.VIEW_START:
			if( m_SubStep == 0 )
			{
				
		// The result object is local and is not read afterward; completion is detected only
		// through IsBusy_Net.
		CallBackResultData	t_resultdata = new CallBackResultData();
				m_CallBack.Req_BbsNet_GetThreadList( t_resultdata , m_WorkData );
				m_SubStepReq = true;
			}
			else
			if( m_SubStep == 1 )
			{
				if( Fader.ChkFadeNow() ){ break; }	// フェード中
				if( m_CallBack.IsBusy_Net() ){ break; }

				// The layout is shown and scrolled to the top only after the thread list request
				// is no longer busy.
				if( m_LayoutData != null )
				{
					m_LayoutData.SetDisp();
					m_LayoutData.SetScrollUp();	// スクロール位置を一番上に戻す
				}
				m_StepReq = eStep.VIEW_ACTION;
			}
			break;



		// ツリー登録前に披露する画面を表示
		case eStep.VIEW_ACTION:
			// Substep 0 runs once per entry into this step. The request checks below run on every
			// frame, including that first one.
			if( m_SubStep == 0 )
			{
				// フェードイン開始
				bool t_uic_flag = false;
				m_CallBack.FadeCheck( true , "FADEKEY_VIEW" , ref t_uic_flag );
				// 最小モードの黒塗りをフェードアウトさせる
				if( t_uic_flag && Fader.ChkFadeOut() ){ Fader.StartFadeIn(); }
				if( m_LayoutData != null ){ m_LayoutData.SetInput(true); }
				m_SubStepReq = true;
			}



			// 特別
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){ Req_ReturnButton(); }	// エラーページに分岐
			// Being kicked, or a pending error-page jump, is handled as if the return button had
			// been pressed.
			if( UnionTool.s_IsKicked ){
				Req_ReturnButton();	// kickされている場合は戻るボタンが押されたように自動的に行う
			}

			// 分岐条件
			if( m_Req_ReturnButton_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_RETURNBUTTON , new Call_RequestFix(Req_ReturnButton_Reset) );
				break;
			}
			if( m_Req_SelectThread_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_SELECTTHREAD , new Call_RequestFix(Req_SelectThread_Reset) );
				break;
			}
			if( m_Req_CreateThread_Param != null )
			{
				m_StepReq = StartRequest( eStep.REQ_CREATETHREAD , new Call_RequestFix(Req_CreateThread_Reset) );
				break;
			}
			break;



		// リクエスト停止前
		case eStep.REQ_RETURNBUTTON:	// 戻るボタンが押された
			// Exits with success and no message, so the caller simply returns.
			m_Exit_FadeKey   = "FADEKEY_FADEOUT";
			m_Exit_DelayCount = -1;
			// スクロールしない
			if( m_ResultData != null )
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			break;

		// リクエスト停止前
		case eStep.REQ_SELECTTHREAD:	// 掲示板データを選択した
			m_Exit_FadeKey   = "FADEKEY_FADEOUT";
			m_Exit_DelayCount = -1;
			if( m_ResultData != null )
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.Message_Data;
				m_ResultData.scenechange = CallBackResultData.eSceneChange.Bbs_CommentList;
				
				m_ResultData.result_indexlist = new Dictionary<string , int>();
				// Read before RequestFix below, which nulls the parameter object this index comes
				// from.
				m_ResultData.result_indexlist["listindex"] = m_Req_SelectThread_Param.m_Data_ListIndex;
			}
			m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			break;

		// リクエスト停止前
		case eStep.REQ_CREATETHREAD:
			// With the flag set, a text input dialog limited to MaxUnionBoardThreadChara opens and
			// continues to OK or CANCEL; without it, an OK-only notice opens and always continues
			// to CANCEL.
			if( m_Req_CreateThread_Param.m_CanCreate )	// ツリー新規登録のボタンを所持しているかどうか
			{
				// ダイアログウィンドウ表示
				m_StepReq = m_DialogWindow.StartDialog_Input_BbsThread( eStep.REQ_CREATETHREAD_OK , eStep.REQ_CREATETHREAD_CANCEL , string.Empty , ParamCommon.MaxUnionBoardThreadChara , new Label_Id_And_Args(529) , Render2DManager.eLayer.TOP , null );
			}
			else
			{
				// ダイアログウィンドウ表示
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize( eStep.REQ_CREATETHREAD_CANCEL , null , new Label_Id_And_Args(646) , Render2DManager.eLayer.TOP , null );
			}
			break;

		case eStep.REQ_CREATETHREAD_CANCEL:
			// Clears the create request and re-enters VIEW_ACTION at substep 0, so the fade-in
			// check and SetInput(true) run again.
			m_StepReq = RequestFix( eStep.VIEW_ACTION );
			break;

		case eStep.REQ_CREATETHREAD_OK:
			string t_result_string = m_DialogWindow.GetResultString();
			// An empty entry is treated like cancel: for example, confirming with "" goes to
			// REQ_CREATETHREAD_CANCEL on the next frame.
			if( t_result_string.Length > 0 )
			{
				m_CallBack.PlaySound( new CallBackSoundData(ComSound.eSeList.NO) );
				// The chosen name is left in the work data for the next scene.
				m_WorkData.m_BbsData.m_CreateThread.m_BbsThreadName = t_result_string;

				m_Exit_FadeKey   = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;
				// スクロールしない
				if( m_ResultData != null )
				{
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.Message_Data;
					m_ResultData.scenechange = CallBackResultData.eSceneChange.Bbs_CommentList;
					m_ResultData.result_indexlist = new Dictionary<string , int>();
					m_ResultData.result_indexlist["listindex"] = -1;		// 新規登録数値
				}
				m_StepReq = RequestFix( eStep.STEP_EXITSTART );
			}
			else
			{
				// RequestFix is not called here; the CANCEL step calls it on the next frame.
				m_StepReq = eStep.REQ_CREATETHREAD_CANCEL;
			}
			break;
		}



		// (共通情報)
		// 動かす
		if( m_LayoutData != null ){ m_LayoutData.ContMain( uic_flag ); }



		// (共通情報)
		// 通信を実際に行うのに必要な処理
		m_CallBack.ContNetMain();



		// True means the screen is active this frame; false is returned only from the NONE check
		// above.
		return true;
	}

}
