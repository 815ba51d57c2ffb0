/*
 * Shows one mail and drives everything done from it through a step machine that advances once per
 * ContMain call. DispStart queues STEP_LOAD, and the view then runs through INIT and VIEW_START to
 * VIEW_ACTION. Button presses from the layout only create a request parameter object. VIEW_ACTION
 * turns one pending request per frame into its step chain through StartRequest, and RequestFix
 * later runs that request's reset and picks the step to go back to. Network calls, dialogs and sub
 * views are started through the callback object, the dialog step manager and the layout step
 * manager, and each of these returns the step to continue at. Leaving goes STEP_EXITSTART, then
 * STEP_EXITWAIT, then NONE, with EndStartClear throwing away the layout and every pending request.
 */
using System;
using System.Collections.Generic;

using LanbeTix;

//------------------------------------
//メールメイン表示.
//------------------------------------
public class MailDispMailView : ILayoutDataReturnButton, IMailLayoutDataMailView, IMailLayoutDataMailViewOneLineItem, IMailLayoutDataMailViewRoot {
	/// <summary>
	/// Passed as the key to GetTouchManager when STEP_LOAD builds the layout.
	/// </summary>
	public const string		s_MyClassName		= "MailDispMailView";

	//.共通.
	private MailTool.MailWorkData		m_WorkData		= null;
	/// <summary>
	/// Holds the result object given to DispStart. The return and delete exits mark it successful.
	/// EndStartClear sets it to null, so DispStart must assign it after clearing.
	/// </summary>
	private CallBackResultData			m_ResultData	= null;
	private ComDisp2DDefaultCallBack	m_CallBack		= null;
	/// <summary>
	/// StartDialog calls return a step that is stored in m_StepReq. While in STEP_DIALOGWAIT,
	/// Action_Main writes the follow-up step back through its ref argument.
	/// </summary>
	private LayoutData_DialogStepManager<eStep>		m_DialogWindow			= null;
	/// <summary>
	/// Built in STEP_LOAD. EndWaitNet and StartDisp return a step to store, and in
	/// STEP_LAYOUTACTION its Action writes the continuation step through ref.
	/// </summary>
	private LayoutDataStepManager<eStep>			m_LayoutDataStepManager	= null;
	/// <summary>
	/// m_Step is the step executed this frame. Code only ever writes m_StepReq, and ContMain copies
	/// it into m_Step at the start of the next call.
	/// </summary>
	private eStep										m_Step					= eStep.NONE;
	/// <summary>
	/// A step set during frame N first runs on frame N+1, with m_SubStep reset to 0.
	/// </summary>
	private eStep										m_StepReq				= eStep.NONE;
	/// <summary>
	/// The sub step inside the current step. Handlers use 0 and 1.
	/// </summary>
	private int											m_SubStep				= 0;
	/// <summary>
	/// Consumed at the start of the next ContMain, raising m_SubStep by one. If the step also
	/// changed, the step copy runs afterwards and resets the sub step to 0.
	/// </summary>
	private bool										m_SubStepReq			= false;
	/// <summary>
	/// NUM is only a placeholder until the constructor stores the real layer.
	/// </summary>
	private Render2DManager.eLayer						m_Layer					= Render2DManager.eLayer.NUM;

	//.レイアウトデータ.
	private MailLayoutDataMailViewRoot					m_LayoutData		= null;
	/// <summary>
	/// True while the open animation has been played and the close animation has not. Both
	/// animations therefore run once per display, however often VIEW_START is re-entered.
	/// </summary>
	private bool										m_DispLayout		= false;
	/// <summary>
	/// Used only by the reward item-list reload steps. Null there means the reload has finished.
	/// </summary>
	private ComDisp2DLoadList							m_ComDisp2DLoadList	= null;

	//.退出.
	private string						m_Exit_FadeKey		= null;
	/// <summary>
	/// Passed with the fade result to the layout's DisableStart.
	/// </summary>
	private int							m_Exit_DelayCount	= 0;

	//.決定したデータインデックス.
	private int							m_Data_ListIndex	= -1;

	//.要求マネージャ.
	private delegate void						Call_RequestFix();
	/// <summary>
	/// Holds the reset method of the request in progress. RequestFix calls it without a null check,
	/// so every path ending in RequestFix must have started through StartRequest.
	/// </summary>
	private Call_RequestFix						m_Call_RequestFix	= null;

	//.Work.
	private bool	m_RecvListMode	= true;

	//.要求特定工程.
	private Req_ReturnButton_Param		m_Req_ReturnButton_Param	= null;
	/// <summary>
	/// Each request field stays non-null from the press until its reset runs in RequestFix. While
	/// it is set, the matching Req_* method ignores further presses, so repeated taps are dropped.
	/// </summary>
	private Req_Info_Param				m_Req_Info_Param			= null;
	private Req_Move_Param				m_Req_Move_Param			= null;
	private Req_DeleteMail_Param		m_Req_DeleteMail_Param		= null;
	private Req_ReplyMail_Param			m_Req_ReplyMail_Param		= null;
	private Req_GetReward_Param			m_Req_GetReward_Param		= null;
	private Req_Lock_Param				m_Req_Lock_Param			= null;
	private Req_Unlock_Param				m_Req_Unlock_Param			= null;
	//.Param.
	private class Req_ReturnButton_Param {
		/// <summary>
		/// Carries no data; only whether the field is non-null matters.
		/// </summary>
		public Req_ReturnButton_Param () {
		}
	}

	//.Param.
	private class Req_Info_Param {
		//.Input.
		public CallBackResultData	m_ResultData	= null;
		/// <summary>
		/// Mode and index are copied at press time, so the request acts on the mail shown when the
		/// button was pressed.
		/// </summary>
		public bool					m_RecvListMode	= false;
		public int					m_Data_ListIndex	= -1;
		public Req_Info_Param (
			CallBackResultData	a_resultdata,
			bool				a_recvlistmode,
			int					a_data_listindex
		) {
			m_ResultData		= a_resultdata;
			m_RecvListMode		= a_recvlistmode;
			m_Data_ListIndex	= a_data_listindex;
		}
	}

	//.Param.
	private class Req_Move_Param {
		/// <summary>
		/// Has no result object because the move step makes no network call.
		/// </summary>
		public bool					m_RecvListMode		= false;
		public int					m_Data_ListIndex	= -1;
		public Req_Move_Param (
			bool				a_recvlistmode,
			int					a_data_listindex
		) {
			m_RecvListMode		= a_recvlistmode;
			m_Data_ListIndex	= a_data_listindex;
		}
	}

	//.Param.
	private class Req_DeleteMail_Param {
		//.Input.
		public CallBackResultData	m_ResultData		= null;
		/// <summary>
		/// m_ResultData is handed to Req_MailNet_DeleteMail and filled by that call.
		/// </summary>
		public bool					m_RecvListMode		= false;
		public int					m_Data_ListIndex	= -1;
		public Req_DeleteMail_Param (
			CallBackResultData	a_resultdata,
			bool				a_recvlistmode,
			int					a_data_listindex
		) {
			m_ResultData		= a_resultdata;
			m_RecvListMode		= a_recvlistmode;
			m_Data_ListIndex	= a_data_listindex;
		}
	}

	//.Param.
	private class Req_ReplyMail_Param {
		//.Input.
		public CallBackResultData	m_ResultData		= null;
		public bool					m_RecvListMode		= false;
		public int					m_Data_ListIndex	= -1;
		public Req_ReplyMail_Param (
			CallBackResultData	a_resultdata,
			bool				a_recvlistmode,
			int					a_data_listindex
		) {
			m_ResultData		= a_resultdata;
			m_RecvListMode		= a_recvlistmode;
			m_Data_ListIndex	= a_data_listindex;
		}
	}

	//.Param.
	private class Req_GetReward_Param {
		//.Input.
		public CallBackResultData	m_ResultData		= null;
		/// <summary>
		/// m_ResultData is filled by the reward network call. REQ_GETREWARD_NET_END reads issuccess
		/// and result_netresultcode from it.
		/// </summary>
		public bool					m_RecvListMode		= false;
		public int					m_Data_ListIndex	= -1;
		public Req_GetReward_Param (
			CallBackResultData	a_resultdata,
			bool				a_recvlistmode,
			int					a_data_listindex
		) {
			m_ResultData		= a_resultdata;
			m_RecvListMode		= a_recvlistmode;
			m_Data_ListIndex	= a_data_listindex;

			//.Work.
			m_RewardItemList	= null;
		}
		/// <summary>
		/// Copied from the received mail in REQ_GETREWARD before the network call, then handed to
		/// the result dialog in REQ_GETREWARD_VIEW.
		/// </summary>
		public LayoutParam_Reward[]	m_RewardItemList	= null;
	}

	//.Param.
	private class Req_Lock_Param {
		//.Input.
		public CallBackResultData	m_ResultData		= null;
		public bool					m_RecvListMode		= false;
		public int					m_Data_ListIndex	= -1;
		public Req_Lock_Param (
			CallBackResultData	a_resultdata,
			bool				a_recvlistmode,
			int					a_data_listindex
		) {
			m_ResultData		= a_resultdata;
			m_RecvListMode		= a_recvlistmode;
			m_Data_ListIndex	= a_data_listindex;
		}
	}

	//.Param.
	private class Req_Unlock_Param {
		//.Input.
		public CallBackResultData	m_ResultData		= null;
		public bool					m_RecvListMode		= false;
		public int					m_Data_ListIndex	= -1;
		public Req_Unlock_Param (
			CallBackResultData	a_resultdata,
			bool				a_recvlistmode,
			int					a_data_listindex
		) {
			m_ResultData		= a_resultdata;
			m_RecvListMode		= a_recvlistmode;
			m_Data_ListIndex	= a_data_listindex;
		}
	}

	//===============================================.
	//.工程.

	//.Step.
	private enum eStep {
		/// <summary>
		/// Idle. DispStart only starts, and IsBusy only reports idle, when both m_Step and
		/// m_StepReq are NONE.
		/// </summary>
		NONE				= 0,

		STEP_EXITSTART,					//.終了開始.
		STEP_EXITWAIT,					//.終了待ち.

		STEP_DIALOGWAIT,				//.各種ダイアログ待ち.

		/// <summary>
		/// The view stays here while LayoutDataStepManager waits for a network call or a sub view,
		/// then moves to the step it was given.
		/// </summary>
		STEP_LAYOUTACTION,				//.LayoutAction待ち.

		//.Temps保存不要工程.
		STEP_LOAD,						//.ロード.
		STEP_INIT,						//.初期化.

		VIEW_START,						//.表示開始.
		VIEW_ACTION,					//.表示動作中.

		REQ_RETURNBUTTON,				//.要求:戻るボタン押下.
		REQ_RETURNBUTTON_WAIT,

		REQ_INFO,						//.要求:贈り主のデータボタン押下.
		REQ_INFO_VIEW,
		REQ_INFO_VIEW_END,

		REQ_MOVE,						//.要求:メールの移動ボタン.

		REQ_DELETEMAIL,					//.要求:メールの削除ボタン押下.
		REQ_DELETEMAIL_YES,
		REQ_DELETEMAIL_NO,
		REQ_DELETEMAIL_NET,
		REQ_DELETEMAIL_NET_END,

		REQ_REPLYMAIL,					//.要求:メールの返信ボタン押下.
		REQ_REPLYMAIL_VIEW,
		REQ_REPLYMAIL_VIEW_END,

		REQ_GETREWARD,					//.要求:報酬受取ボタン押下.
		REQ_GETREWARD_NET,
		REQ_GETREWARD_NET_END,
		REQ_GETREWARD_VIEW,
		REQ_GETREWARD_VIEW_END,
		REQ_GETREWARD_LOADLIST,			//.アイテムリスト.
		REQ_GETREWARD_LOADLIST_WAIT,
		REQ_GETREWARD_END,				//.報酬受け取り終了.

		REQ_LOCK,						//.要求:メールのロックボタン押下.
		REQ_LOCK_NET,
		REQ_LOCK_NET_END,

		REQ_UNLOCK,						//.要求:メールのアンロックボタン押下.
		REQ_UNLOCK_NET,
		REQ_UNLOCK_NET_END,

		/// <summary>
		/// The last member, REQ_UNLOCK_NET_END, has the value 36, so 37 sits just above every step.
		/// It is passed as the count to the dialog step manager, so any added step must stay below
		/// it.
		/// </summary>
		NUM					= 37,
	};

	//===============================================.
	public MailDispMailView (
		MailTool.MailWorkData	a_workdata,
		ComDisp2DDefaultCallBack	a_callback,
		Render2DManager.eLayer		a_layer
	) {
		// The layout itself is not created here; STEP_LOAD builds it after DispStart.
		m_WorkData			= a_workdata;
		m_CallBack			= a_callback;

		//.DialogStepMemo.
		m_DialogWindow		= new LayoutData_DialogStepManager<eStep>( m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT );

		//.要求.
		m_Layer				= a_layer;

		m_LayoutData		= null;

		m_LayoutDataStepManager		= null;
		
		// The view starts idle and does nothing until DispStart queues STEP_LOAD.
		m_Step				= eStep.NONE;
		m_StepReq			= eStep.NONE;
		m_SubStep			= 0;
		m_SubStepReq		= false;

		m_Exit_FadeKey		= null;
		m_Exit_DelayCount	= 0;

		//.Clear.
		EndStartClear();
	}

	//---------------------------------------------------------------.
	//.要求発行..

	//.要求発行管理.
	private eStep	StartRequest(
		eStep						a_step_to,
		Call_RequestFix	a_callback
	) {
		// Input stays off while a request runs. VIEW_ACTION sub step 0 turns it back on once the
		// request returns there or to VIEW_START.
		if(m_LayoutData != null) {
			m_LayoutData.SetInput( false );
		}

		//.要求したい工程の中から要求した工程の要求をクリアする.
		m_Call_RequestFix	= null;

		// Only one fix callback is kept at a time; the field is cleared just before so a later
		// request never also runs the reset of an earlier one.
		m_Call_RequestFix	+= a_callback;

		// The target step is returned unchanged for the caller to store in m_StepReq, so the
		// request begins on the next frame.
		return( a_step_to );
	}
	private eStep	RequestFix(
		eStep		a_step_to
	) {
		// Input is disabled again because VIEW_START or VIEW_ACTION will re-enable it, while
		// STEP_EXITSTART should leave it off.
		if(m_LayoutData != null) {
			m_LayoutData.SetInput( false );
		}

		//.応答.
		m_Call_RequestFix();

		// Running the reset clears the request's parameter, so the same button is accepted again
		// once the view is back in VIEW_ACTION.
		m_Call_RequestFix	= null;

		return( a_step_to );
	}

	//.[ILayoutDataReturnButton]サウンド再生.
	public void	Req_PlaySound (
		CallBackSoundData a_sounddata
	) {
		// Sound playback is handed straight to the owner's callback.
		m_CallBack.PlaySound( a_sounddata );
	}

	//. Req_ReturnButton.
	private void	Req_ReturnButton_Reset ()
	{
		m_Req_ReturnButton_Param		= null;
	}

	//.戻るボタン押下.
	public void	Req_ReturnButton ()
	{
		// A press while a return is already pending is ignored.
		if(m_Req_ReturnButton_Param == null) {
			//. Param.
			m_Req_ReturnButton_Param	= new Req_ReturnButton_Param();
		}
	}

	//. Req_Info.
	private void	Req_Info_Reset ()
	{
		m_Req_Info_Param			= null;
	}

	//.データ来歴ボタン押下.
	public void	Req_Info (
		bool		a_recvlistmode,
		int			a_data_listindex
	) {
		if(m_Req_Info_Param == null) {
			//. Param.
			m_Req_Info_Param		= new Req_Info_Param( new CallBackResultData(), a_recvlistmode, a_data_listindex );
		}
	}

	//. Req_Move.
	private void	Req_Move_Reset ()
	{
		m_Req_Move_Param			= null;
	}

	//.メールの移動ボタン押下.
	public void	Req_Move (
		bool		a_recvlistmode,
		int			a_data_linstindex
	) {
		if(m_Req_Move_Param == null) {
			//. Param.
			m_Req_Move_Param		= new Req_Move_Param( a_recvlistmode, a_data_linstindex );

		}
	}

	//. Req_DeleteMail.
	private void	Req_DeleteMail_Reset ()
	{
		m_Req_DeleteMail_Param			= null;
	}

	//.メールの削除ボタン押下.
	public void	Req_DeleteMail (
		bool		a_recvlistmode,
		int			a_data_linstindex
	) {
		// A new result object is made for each accepted press, and the network delete step fills
		// it.
		if(m_Req_DeleteMail_Param == null) {
			//. Param.
			m_Req_DeleteMail_Param		= new Req_DeleteMail_Param( new CallBackResultData(), a_recvlistmode, a_data_linstindex );
		}
	}

	//. Req_ReplyMail.
	private void	Req_ReplyMail_Reset ()
	{
		m_Req_ReplyMail_Param			= null;
	}

	//.メールの返信ボタン押下.
	public void	Req_ReplyMail (
		bool		a_recvlistmode,
		int			a_data_linstindex
	) {
		if(m_Req_ReplyMail_Param == null) {
			//. Param.
			m_Req_ReplyMail_Param		= new Req_ReplyMail_Param( new CallBackResultData(), a_recvlistmode, a_data_linstindex );
		}
	}

	//. Req_GetReward.
	private void	Req_GetReward_Reset ()
	{
		m_Req_GetReward_Param			= null;
	}

	//.報酬の受取ボタン押下.
	public void	Req_GetReward (
		bool		a_recvlistmode,
		int			a_data_listindex
	) {
		if(m_Req_GetReward_Param == null) {
			//. Param.
			m_Req_GetReward_Param		= new Req_GetReward_Param( new CallBackResultData(), a_recvlistmode, a_data_listindex );
		}
	}

	//. Req_Lock.
	private void	Req_Lock_Reset ()
	{
		m_Req_Lock_Param			= null;
	}

	//.メールのロックボタン押下.
	public void	Req_Lock (
		bool		a_recvlistmode,
		int			a_data_linstindex
	) {
		if(m_Req_Lock_Param == null) {
			//. Param.
			m_Req_Lock_Param		= new Req_Lock_Param( new CallBackResultData(), a_recvlistmode, a_data_linstindex );
		}
	}

	//. Req_Unlock.
	private void	Req_Unlock_Reset ()
	{
		m_Req_Unlock_Param			= null;
	}

	//.メールのアンロックボタン押下.
	public void	Req_Unlock (
		bool		a_recvlistmode,
		int			a_data_linstindex
	) {
		if(m_Req_Unlock_Param == null) {
			//. Param.
			m_Req_Unlock_Param		= new Req_Unlock_Param( new CallBackResultData(), a_recvlistmode, a_data_linstindex );
		}
	}

	//===============================================.
	//.１シーン毎の初期化が必要ならここに追加・実行はStep==0で行い Step==1に移行させる.
	//.コンフィグデータ読み込み・セーブデータ読み込み（セーブデータは全てかそうでないか）.
	public void	InitStart ()
	{

	}

	//.外部からの削除処理.
	public void	SetFinish ()
	{
		//Layoutデータの削除.
		if(m_LayoutData != null) {
			// Only the layout and its step manager are released here; the step state is left as it
			// is.
			m_LayoutData.SetFinish();
			m_LayoutData		= null;
		}
		m_LayoutDataStepManager		= null;
	}
	
	//.外部状態クリアー.
	private void	EndStartClear ()
	{
		// Called from the constructor, from DispStart before it stores the new inputs, and at the
		// end of STEP_EXITWAIT. Each display therefore starts without a layout and without pending
		// requests.
		m_DispLayout		= false;
		m_ResultData		= null;
		m_Call_RequestFix	= null;

		//.Layoutデータ.
		if(m_LayoutData != null) {
			m_LayoutData.SetFinish();
			m_LayoutData		= null;
		}
		m_LayoutDataStepManager		= null;

		m_ComDisp2DLoadList			= null;

		//.要求.
		Req_ReturnButton_Reset();
		// Clearing every request here drops presses that were still queued behind the one that
		// caused the exit.
		Req_Info_Reset();
		Req_Move_Reset();
		Req_DeleteMail_Reset();
		Req_ReplyMail_Reset();
		Req_GetReward_Reset();
		Req_Lock_Reset();
		Req_Unlock_Reset();
	}
	
	//.必ず入力を無効/解除にするのを記録.
	public void	SetMustDisableEvent (
		bool a_flag
	) {
		//.LayoutData状態.
		if(m_LayoutData != null) {
			// Forwarded only when the layout exists; a later rebuild in STEP_LOAD does not receive
			// the flag.
			m_LayoutData.SetMustDisableEvent( a_flag );
		}
	}

	//.LayoutDataレイヤー変更.
	public void	SetLayer (
		Render2DManager.eLayer a_layer
	) {
		m_Layer		= a_layer;

		//.LayoutData.
		if(m_LayoutData != null) {
			// The stored layer is also used when STEP_LOAD creates the layout, and REQ_INFO_VIEW
			// places the user dialog two layers above it.
			m_LayoutData.SetLayer( a_layer );
		}
	}

	//.データセットベース内容開始.
	public bool	DispStart (
		CallBackResultData		a_resultdata,
		bool					a_recvlistmode,
		int						a_data_listindex
	) {
		// Starting is refused while any step is running or queued; the caller must wait until
		// IsBusy returns false.
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE) {
			// Queued only; STEP_LOAD begins on the next ContMain.
			m_StepReq			= eStep.STEP_LOAD;

			//.ExternalClear.
			EndStartClear();

			//.要求.
			m_ResultData		= a_resultdata;

			// The index points into m_RecvMailList when the mode is true and into m_SendMailList
			// otherwise. VIEW_START reads the received list at this index, so it must be in range
			// for the chosen list.
			m_RecvListMode		= a_recvlistmode;
			m_Data_ListIndex	= a_data_listindex;


			m_ComDisp2DLoadList	= null;

			return( true );
		}
		return( false );
	}

	//.動作中か.
	public bool		IsBusy (
		bool	a_complete_stop
	) {
		// Idle only when nothing runs and nothing is queued.
		if(	m_StepReq == eStep.NONE
		&&	m_Step == eStep.NONE
		) {
			return( false );
		}
		// While only the layout close is pending, the view counts as idle unless the caller asks
		// for a full stop.
		if(	m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false ) {
			return( false );
		}
		return( true );
	}

	//.制御更新・描画.
	public void	ContGuiMain()
	{
		//.ダイアログの更新処理.
		m_DialogWindow.Action_GuiMain();

		//.LayoutData関係.
		if(m_LayoutData != null) {
			m_LayoutData.ContGuiMain();
		}
	}

	//.制御更新.
	public bool	ContMain(
		bool a_uic_flag
	) {
		// The flag is passed unchanged to the layout's ContMain after the step logic.
		bool	tf_uic_flag		= a_uic_flag;

		//.SubStep制御.
		if(m_SubStepReq == true){
			// Example: a step sets m_SubStepReq on frame N; at the start of frame N+1 m_SubStep
			// goes from 0 to 1, and that sub step's branch runs the same frame.
			m_SubStepReq	= false;
			m_SubStep++;
		}
	
		//.Step制御.
		if(m_Step != m_StepReq) {
			m_Step		= m_StepReq;
			m_SubStep	= 0;
		}

		//.動作していない.
		if(m_Step == eStep.NONE) {
			// While idle, neither the layout nor the network is updated.
			return( false );
		}

		//.ロードエラー待ち.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		//.工程.
		switch( m_Step ) {
		case eStep.STEP_EXITSTART:
			//.終了開始.
			if(m_SubStep ==0 ) {
				//.フェード中は終了しない.
				if(Fader.ChkFadeNow()) {
				}
				else {
					bool	tf_fade		= false;

					//.TOPへ戻す.
					if(m_Exit_FadeKey != null) {
						// FadeCheck is asked with false for the exit key and writes into tf_fade
						// whether an exit fade takes place.
						m_CallBack.FadeCheck( false, m_Exit_FadeKey, ref tf_fade );

						//.レイアウトに退出可能をお知らせ.
						if(m_LayoutData != null) {
							// The layout is told whether a fade runs and which delay count to use,
							// and starts disabling itself.
							m_LayoutData.DisableStart( tf_fade, m_Exit_DelayCount );
						}
					}
					else {
						//.何にも繋げずに退出する場合は.
						//.自動でタグが判断されて、フェードを行います.
					}

					// With no fade the exit goes straight to waiting for the layout to disable;
					// otherwise sub step 1 waits for the fade to finish first.
					if(tf_fade) {
						m_SubStepReq		= true;
					}
					else {
						// Without a fade, the exit moves directly to waiting for the layout.
						m_StepReq		= eStep.STEP_EXITWAIT;
					}
				}
			}
			else if(m_SubStep ==1 ) {
				//.フェード待ち.
				if(Fader.ChkFadeNow()) {
				}
				else {
					m_StepReq		= eStep.STEP_EXITWAIT;
				}
			}
			break;
		// The exit completes once the layout is gone or no longer reports disabling. It then
		// clears all state and sets the request back to NONE.
		case eStep.STEP_EXITWAIT:
			//.終了待ち.
			//.Layoutデータ確認.
			if(	m_LayoutData != null
			&&	(m_LayoutData.IsDisableNow())
			) {
			}
			else {
				//.終了.
				EndStartClear();
				m_StepReq		= eStep.NONE;
			}
			break;
		case eStep.STEP_DIALOGWAIT:
			//.各種ダイアログ待ち.
			m_DialogWindow.Action_Main( ref m_StepReq );
			break;
		case eStep.STEP_LAYOUTACTION:
			//.LayoutAction.
			if(m_LayoutDataStepManager != null) {
				// If the step manager is null, the view stays in this step.
				m_LayoutDataStepManager.Action( ref m_StepReq );
			}
			break;

		//.Temps保存不要工程.
		case eStep.STEP_LOAD:
			//.ロード.
			if(m_SubStep ==0 ) {
				//.レイアウト.
				if(m_LayoutData == null) {//.プレハブの遅延対応.
					// DispStart has already cleared the layout through EndStartClear, so a new
					// layout is built for each display.
					Layout2TouchManager		tf_touchmanager	= null;

					//.必ず有る前提でいる.
					m_CallBack.GetTouchManager( s_MyClassName, ref tf_touchmanager );
					
					m_LayoutData	= new MailLayoutDataMailViewRoot( m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), tf_touchmanager );
					m_LayoutData.InitStart();
				}

				// A fresh step manager is always bound to the current layout and resumes at
				// STEP_LAYOUTACTION.
				m_LayoutDataStepManager		= new LayoutDataStepManager<eStep>( m_LayoutData, eStep.STEP_LAYOUTACTION );

				m_SubStepReq		= true;
			}
			else if(m_SubStep ==1 ) {
				//.フェード中.
				if(Fader.ChkFadeNow()) {
					break;
				}
				//.通信中.
				if(m_CallBack.IsBusy_Net()) {
					break;
				}
		
				//.おおもと.
				if(m_LayoutData != null) {
					//.LayoutData初期化中.
					if(m_LayoutData.IsInitNow()) {
						break;
					}
				}

				// Reached only once no fade, no network traffic and no layout initialisation
				// remain, each rechecked on every frame.
				m_StepReq		= eStep.STEP_INIT;
			}
			break;
		case eStep.STEP_INIT:
			//.初期化.
			if(m_SubStep ==0 ) {
				//.表示開始.
				m_StepReq		= eStep.VIEW_START;
			}
			break;
		case eStep.VIEW_START:
			//.表示開始.
			if(m_SubStep ==0 ) {
				//.リストモードで開封済みでなければ、通知を飛ばす.
				if(	m_RecvListMode
				&&	m_WorkData.m_RecvMailList[ m_Data_ListIndex ].m_IsOpened == false
				) {
					List<int>	tf_list	= new List<int>();
					tf_list.Add( m_Data_ListIndex );
					// The opened notice carries a one-element list holding the shown index, with
					// its own new result object.
					m_CallBack.Req_MailNet_Opened(
						new CallBackResultData(),
						m_WorkData,
						tf_list
					);
				}

				// Sub step 1 then waits for any fade and for the notice's network traffic before
				// showing the layout.
				m_SubStepReq		= true;
			}
			else if(m_SubStep ==1 ) {
				//.フェード中.
				if(Fader.ChkFadeNow()) {
					break;
				}
				//.通信中.
				if(m_CallBack.IsBusy_Net()) {
					break;
				}

				//.Layout表示.
				if(m_LayoutData != null) {
					// SetDisp runs on every return to VIEW_START so the shown content follows the
					// current list mode and index; the open animation plays only on the first
					// show.
					m_LayoutData.SetDisp(
						true,
						m_RecvListMode,
						m_Data_ListIndex
					);
				}

				//.Layout開け.
				if(m_DispLayout == false) {
					m_DispLayout		= true;

					//.Layout開け.
					if(m_LayoutData != null) {
						m_LayoutData.SetDisp_SetOpenAnime();
					}
				}

				//.表示中へ.
				m_StepReq		= eStep.VIEW_ACTION;
			}
			break;
		case eStep.VIEW_ACTION:
			//.表示中.
			//.このシーンに戻って来た場合.
			if(m_SubStep ==0 ) {
				//.フェード.
				{
					// The fade key decides whether this view fades in; a fade in starts only if
					// the screen is currently faded out.
					bool	tf_skip		= false;
					// FadeCheck is asked with true and this view's key, and writes the answer into
					// tf_skip.
					m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref tf_skip );
					//.前のシーンがある場合はフェードイン出来ます.
					if(tf_skip) {
						if(Fader.ChkFadeOut()) {
							Fader.StartFadeIn();
						}
					}
				}	

				//.画面入力可.
				if(m_LayoutData != null) {
					// Input comes back on here after StartRequest or RequestFix disabled it.
					m_LayoutData.SetInput( true );
				}

				// Sub step 1 is never handled separately; from then on each frame only checks for
				// requests.
				m_SubStepReq		= true;
			}

			// A pending scene jump or error page is handled as a return press, so the view closes
			// through the normal exit path before the jump.
			if(	ComDisp2DJumpSceneRequest.IsRequest() == true
			||	ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true
			) {
				// Return is checked first in the chain below, so it wins over any other pending
				// request. Order: return, info, move, delete, reply, reward, lock, unlock. One
				// request starts per frame, and the rest keep their parameters until a later frame
				// in VIEW_ACTION picks them up, or until an exit clears them.
				Req_ReturnButton();
			}

			//.タッチパレット操作で決定しているので、次送りでなくいきなりプロセスに流しても問題ない.
			if(m_Req_ReturnButton_Param != null) {
				//.戻るボタンを押下した.
				m_StepReq		= StartRequest(
					eStep.REQ_RETURNBUTTON,
					Req_ReturnButton_Reset
				);
			}
			else if(m_Req_Info_Param != null) {
				//.データ来歴ボタンを押下した.
				m_StepReq		= StartRequest(
					eStep.REQ_INFO,
					Req_Info_Reset
				);
			}
			else if(m_Req_Move_Param != null) {
				//.メールの移動ボタンを押下した.
				m_StepReq		= StartRequest(
					eStep.REQ_MOVE,
					Req_Move_Reset
				);
			}
			else if(m_Req_DeleteMail_Param != null) {
				//.メールの削除ボタンを押下した.
				m_StepReq		= StartRequest(
					eStep.REQ_DELETEMAIL,
					Req_DeleteMail_Reset
				);
			}
			else if(m_Req_ReplyMail_Param != null) {
				//.メールの返信ボタンを押下した.
				m_StepReq		= StartRequest(
					eStep.REQ_REPLYMAIL,
					Req_ReplyMail_Reset
				);
			}
			else if(m_Req_GetReward_Param != null) {
				//.報酬の受取ボタンを押下した.
				m_StepReq		= StartRequest(
					eStep.REQ_GETREWARD,
					Req_GetReward_Reset
				);
			}
			else if(m_Req_Lock_Param != null) {
				//.メールのロックボタンを押下した.
				m_StepReq		= StartRequest(
					eStep.REQ_LOCK,
					Req_Lock_Reset
				);
			}
			else if(m_Req_Unlock_Param != null) {
				//.メールのアンロックボタンを押下した.
				m_StepReq		= StartRequest(
					eStep.REQ_UNLOCK,
					Req_Unlock_Reset
				);
			}
			else {
				// With nothing pending, the view stays in VIEW_ACTION and polls again next frame.
				break;
			}
			break;

		//.要求特定工程.
		case eStep.REQ_RETURNBUTTON:
			//.戻るボタンを押下した.
			//.Layout閉じ.
			if(m_DispLayout == true) {
				// Clearing the flag first keeps the close animation from being started twice.
				m_DispLayout		= false;

				//.Layout閉じ.
				if(m_LayoutData != null) {
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			// The wait step polls the layout until its animation ends.
			m_StepReq		= eStep.REQ_RETURNBUTTON_WAIT;
			break;
		case eStep.REQ_RETURNBUTTON_WAIT:
			//.戻るボタンを押下した.
			if(	m_LayoutData != null
			&&	m_LayoutData.SetDisp_IsAnime()
			) {
				// While the close animation plays, the exit is not started.
				break;
			}

			//.フェードなし.
			m_Exit_FadeKey	= "FADEKEY_NONE";
			// The exit uses no fade key and a delay count of -1, which are passed to the layout's
			// disable start.
			m_Exit_DelayCount	= -1;

			//.結果は成功.
			if(m_ResultData != null) {
				// Only the DispStart result object is marked; the request's own parameter has
				// none.
				m_ResultData.issuccess	= true;
				m_ResultData.message	= CallBackResultData.eMessage.None;
			}

			//.退出中.
			m_StepReq		= RequestFix(
				eStep.STEP_EXITSTART
			);
			break;

		//.要求特定工程.
		case eStep.REQ_INFO:
			//.データ来歴ボタンを押下した.
			m_StepReq		= eStep.REQ_INFO_VIEW;
			break;
		case eStep.REQ_INFO_VIEW:
			{
				//.ユーザID取得.
				long		tf_onlineid		= -1L;
				// Received mail shows the sender's profile and sent mail shows the recipient's,
				// both taken from the list index stored at the time of the press.
				if(m_Req_Info_Param.m_RecvListMode == true) {
					// Read from the request parameter, not from the current view fields.
					tf_onlineid		= m_WorkData.m_RecvMailList[ m_Req_Info_Param.m_Data_ListIndex ].m_From_UserId;
				}
				else {
					tf_onlineid		= m_WorkData.m_SendMailList[ m_Req_Info_Param.m_Data_ListIndex ].m_To_UserId;
				}

				//.ユーザ情報表示.
				m_StepReq			= m_DialogWindow.StartDialog_UserInfo(
					eStep.REQ_INFO_VIEW_END,
					tf_onlineid,
					true,
					(Render2DManager.eLayer)((int)m_Layer+2),	//.Layout(id+0) + Text(id+1) + Touch(id+2).
					null
				);
			}
			break;
		case eStep.REQ_INFO_VIEW_END:
			//.シーンを入れ直す.
			m_StepReq		= RequestFix( eStep.VIEW_START );
			break;

		//.要求特定工程.
		case eStep.REQ_MOVE:
			//.メールの移動ボタンを押下した.
			//.常にデータリストを正しい状態にする時は先に行う.
			m_Data_ListIndex		= m_Req_Move_Param.m_Data_ListIndex;

			// VIEW_START then shows the mail at the new index. m_RecvListMode is not changed by a
			// move.
			m_StepReq		= RequestFix( eStep.VIEW_START );
			break;

		//.要求特定工程.
		case eStep.REQ_DELETEMAIL:
			//.メールの削除ボタンを押下した.
			if(m_Req_DeleteMail_Param.m_RecvListMode == true) {
				//.報酬受取済み.
				if(m_WorkData.m_RecvMailList[ m_Req_DeleteMail_Param.m_Data_ListIndex ].m_RewardState == 2L) {
// For a received mail whose m_RewardState equals 2, only an OK dialog appears and it leads to
// REQ_DELETEMAIL_NO, so no delete is sent.
m_StepReq		= m_DialogWindow.StartDialog_Ok_AutoSize(
eStep.REQ_DELETEMAIL_NO,
null,
new Label_Id_And_Args(676),
Render2DManager.eLayer.TOP,
null
);	
				}
				//.報酬使用していない.
				else {
// Yes goes on to the network delete; No returns to viewing.
m_StepReq		= m_DialogWindow.StartDialog_YesNo_AutoSize(
eStep.REQ_DELETEMAIL_YES,
eStep.REQ_DELETEMAIL_NO,
new Label_Id_And_Args(675),
Render2DManager.eLayer.TOP,
null,
ComSound.eSeList.NONE,
ComSound.eSeList.NONE
);	
				}
			}
			else {
// Sent mails get the yes/no confirmation without any reward check.
m_StepReq		= m_DialogWindow.StartDialog_YesNo_AutoSize(
eStep.REQ_DELETEMAIL_YES,
eStep.REQ_DELETEMAIL_NO,
new Label_Id_And_Args(675),
Render2DManager.eLayer.TOP,
null,
ComSound.eSeList.NONE,
ComSound.eSeList.NONE
);	

			}
			break;
		case eStep.REQ_DELETEMAIL_YES:
			//.はい.
			m_StepReq		= eStep.REQ_DELETEMAIL_NET;
			break;
		case eStep.REQ_DELETEMAIL_NO:
			//.いいえ.
			m_StepReq		= RequestFix( eStep.VIEW_ACTION );
			break;
		case eStep.REQ_DELETEMAIL_NET:
			//.削除.
			{
				List<int>		tf_delete_index_list	= new List<int>();
				tf_delete_index_list.Add( m_Req_DeleteMail_Param.m_Data_ListIndex );
				// A single index is deleted from the list chosen by the mode stored at press time.
				m_CallBack.Req_MailNet_DeleteMail( m_Req_DeleteMail_Param.m_ResultData, m_WorkData, m_Req_DeleteMail_Param.m_RecvListMode, tf_delete_index_list );
			}
			// The step manager moves on to the end step once the network busy check turns false.
			m_StepReq			= m_LayoutDataStepManager.EndWaitNet(
				eStep.REQ_DELETEMAIL_NET_END,
				m_CallBack.IsBusy_Net
			);
			break;
		case eStep.REQ_DELETEMAIL_NET_END:
			//.受信したら..削除メール一覧更新リクワイヤ.
			if(m_Req_DeleteMail_Param.m_RecvListMode == true) {
				// Only the list the mail was deleted from is flagged for refetch, and the view
				// then exits instead of showing the next mail.
				m_WorkData.m_NeedNet_RecvList		= true;
			}
			else {
				// Only the sent list is marked for reload when the mail came from it.
				m_WorkData.m_NeedNet_SendList		= true;
			}

			//.フェードなし.
			m_Exit_FadeKey	= "FADEKEY_NONE";
			// Same exit settings as the return button: fade key and delay count -1.
			m_Exit_DelayCount	= -1;

			//.結果は成功.
			if(m_ResultData != null) {
				// A finished delete reports success to the owner, and the view then closes.
				m_ResultData.issuccess	= true;
				m_ResultData.message	= CallBackResultData.eMessage.None;
			}

			//.退出.
			m_StepReq		= RequestFix(
				eStep.STEP_EXITSTART
			);
			break;


		//.要求特定工程.
		case eStep.REQ_REPLYMAIL:
			//.メールの返信ボタンを押下した.
			m_StepReq		= eStep.REQ_REPLYMAIL_VIEW;
			break;
		case eStep.REQ_REPLYMAIL_VIEW:
			//.メール返信ビューを開く.
			m_CallBack.Req_MailDisp_SendMail(
				m_Req_ReplyMail_Param.m_ResultData,
				new string[] { string.Empty },
				m_WorkData.m_RecvMailList[ m_Req_ReplyMail_Param.m_Data_ListIndex ].m_From_UserId,
				m_WorkData.m_RecvMailList[ m_Req_ReplyMail_Param.m_Data_ListIndex ].m_From_OpenUserId,
				m_WorkData.m_RecvMailList[ m_Req_ReplyMail_Param.m_Data_ListIndex ].m_From_UserName
			);		

			//.表示開始.
			m_StepReq			= m_LayoutDataStepManager.StartDisp(
				eStep.REQ_REPLYMAIL_VIEW_END,
				m_CallBack.IsBusy_MailDisp_SendMail,
				false
			);
			break;
		case eStep.REQ_REPLYMAIL_VIEW_END:
			//.シーンを入れ直す.
			m_StepReq		= RequestFix( eStep.VIEW_START );
			break;


		//.要求特定工程.
		case eStep.REQ_GETREWARD:
			//.報酬の受取ボタンを押下した.
			//.アイテムを持っていく.
			m_Req_GetReward_Param.m_RewardItemList		= m_WorkData.m_RecvMailList[ m_Req_GetReward_Param.m_Data_ListIndex ].m_RewardItemList;
			// The item list is captured from the received list before the network step.
			m_StepReq		= eStep.REQ_GETREWARD_NET;

			break;
		case eStep.REQ_GETREWARD_NET:
			//.受取処理.
			{
				List<int>		tf_reward_index_list	= new List<int>();
				tf_reward_index_list.Add( m_Req_GetReward_Param.m_Data_ListIndex );
				// Rewards are claimed for one received mail index; no list mode is passed.
				m_CallBack.Req_MailNet_GetReward( m_Req_GetReward_Param.m_ResultData, m_WorkData, tf_reward_index_list );
			}
			m_StepReq			= m_LayoutDataStepManager.EndWaitNet(
				eStep.REQ_GETREWARD_NET_END,
				m_CallBack.IsBusy_Net
			);
			break;
		case eStep.REQ_GETREWARD_NET_END:
			//.受信したら次へ.
			if(m_Req_GetReward_Param.m_ResultData.issuccess == true) {
				m_StepReq		= eStep.REQ_GETREWARD_VIEW;
			}
			else {
				// Set for every failure code except the three that are excluded below.
				bool	tf_errordialog_flag	= false;

				// A failed reward claim still goes through the item list reload, and the received
				// list is still flagged for refetch, so local state is rebuilt from the server
				// whatever the outcome.
				if(m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20104) {
					//.すでにアカウント交換されてしまっています.
					tf_errordialog_flag		= true;
				}
				else if(m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20105) {
					//.FacebookIDは、別のアカウントに紐付けがされています.
					tf_errordialog_flag		= true;
				}
				else if(m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20109) {
					//.デジカ報酬はすでに受取り済みです.
					tf_errordialog_flag		= true;
				}
				else if(m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20110) {
					//.デジカ報酬は受け取れない状態です.
					tf_errordialog_flag		= true;
				}
				else if(m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20111) {
					//.ログインボーナス報酬はすでに受取り済みです.
					tf_errordialog_flag		= true;
				}
				else if(m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20112) {
					//.ログインボーナスのリクエストが不正です.
					tf_errordialog_flag		= true;
				}
				else if(m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20114) {
					//.株ガチャ報酬は受け取れない状態です
					tf_errordialog_flag		= true;
				}
				else if(	m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20705
					||	m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20701
					||	m_Req_GetReward_Param.m_ResultData.result_netresultcode == -20706
				) {
					//.これは他のダイアログを表示している個別エラー.
				}
				else {
					//.デフォルト・エラーダイアログを解放する.
					tf_errordialog_flag		= true;
				}

				//.エラーダイアログを出す.
				if(tf_errordialog_flag == true) {
// Codes in the -207xx group skip this generic dialog because another dialog is already shown for
// them; every other failure, known or not, ends up here.
m_StepReq		= m_DialogWindow.StartDialog_Ok_AutoSize(
eStep.REQ_GETREWARD_LOADLIST,
null,
new Label_Id_And_Args(690),
Render2DManager.eLayer.TOP,
null
);	
				}
				else {
					// The excluded codes go straight to the reload without this view's own error
					// dialog.
					m_StepReq		= eStep.REQ_GETREWARD_LOADLIST;
				}
			}

			//.受信したら..未処理メール一覧更新リクワイヤ.
			m_WorkData.m_NeedNet_RecvList		= true;
			// The received list is marked for reload on success and on failure alike.
			break;
		case eStep.REQ_GETREWARD_VIEW:
			//.受け取り結果ダイアログ.
			m_CallBack.Req_MailDisp_ResultDialog(
				m_Req_GetReward_Param.m_ResultData,
				m_Req_GetReward_Param.m_RewardItemList
			);		

			//.表示開始.
			m_StepReq			= m_LayoutDataStepManager.StartDisp(
				eStep.REQ_GETREWARD_VIEW_END,
				m_CallBack.IsBusy_MailDisp_ResultDialog,
				false
			);
			// StartDisp waits on IsBusy_MailDisp_ResultDialog and then continues at
			// REQ_GETREWARD_VIEW_END.
			break;
		case eStep.REQ_GETREWARD_VIEW_END:
			//.同じシーンに戻ったらここから通すと自動になる.
			m_StepReq		= eStep.REQ_GETREWARD_LOADLIST;
			break;
		case eStep.REQ_GETREWARD_LOADLIST:
			//.アイテムリストを含めロードが終わったら、終了へ移行する.
			m_ComDisp2DLoadList		= new ComDisp2DLoadList(
				LayoutDataTool.GetLayer( 0, Render2DManager.eLayer.BOTTOM ),
				VillageDefine.VillageMain
			);
			m_ComDisp2DLoadList.SetRequest( true, true, true );
			m_ComDisp2DLoadList.SetDispReq();

			// The wait step drives the load list until it reports that it is finished.
			m_StepReq		= eStep.REQ_GETREWARD_LOADLIST_WAIT;
			break;
		case eStep.REQ_GETREWARD_LOADLIST_WAIT:
			//.ロードリスト待ち.
			if(m_ComDisp2DLoadList != null) {
				// ContMain is driven from here once per frame until InputType becomes EXIT; the
				// list is then finished and released.
				m_ComDisp2DLoadList.ContMain();
				if(m_ComDisp2DLoadList.InputType == ComDisp2DLoadList.eInputType.EXIT) {
					//.開放.
					m_ComDisp2DLoadList.SetFinish();
					m_ComDisp2DLoadList		= null;
				}
			}
			if(m_ComDisp2DLoadList == null) {
				// A null load list means the reload is complete, so the reward request can end.
				m_StepReq		= eStep.REQ_GETREWARD_END;
			}
			break;
		case eStep.REQ_GETREWARD_END:
			//.報酬受け取り終了.
			m_StepReq		= RequestFix( eStep.VIEW_START );
			break;



		//.要求特定工程.
		case eStep.REQ_LOCK:
			//.メールのロックボタンを押下した.
			m_StepReq		= eStep.REQ_LOCK_NET;
			break;
		case eStep.REQ_LOCK_NET:
			//.ロック処理.
			m_CallBack.Req_MailNet_LockMail( m_Req_Lock_Param.m_ResultData, m_WorkData, m_Req_Lock_Param.m_RecvListMode, m_Req_Lock_Param.m_Data_ListIndex, true );
			m_StepReq			= m_LayoutDataStepManager.EndWaitNet(
				eStep.REQ_LOCK_NET_END,
				m_CallBack.IsBusy_Net
			);
			break;
		case eStep.REQ_LOCK_NET_END:
			//.シーンを入れ直す.
			m_StepReq		= RequestFix( eStep.VIEW_START );
			break;


		//.要求特定工程.
		case eStep.REQ_UNLOCK:
			//.メールのアンロックボタンを押下した.
			m_StepReq		= eStep.REQ_UNLOCK_NET;
			break;
		case eStep.REQ_UNLOCK_NET:
			//.ロック解除処理.
			m_CallBack.Req_MailNet_LockMail( m_Req_Unlock_Param.m_ResultData, m_WorkData, m_Req_Unlock_Param.m_RecvListMode, m_Req_Unlock_Param.m_Data_ListIndex, false );
			m_StepReq			= m_LayoutDataStepManager.EndWaitNet(
				eStep.REQ_UNLOCK_NET_END,
				m_CallBack.IsBusy_Net
			);
			break;
		case eStep.REQ_UNLOCK_NET_END:
			//.シーンを入れ直す.
			m_StepReq		= RequestFix( eStep.VIEW_START );
			break;

		}

		//.LayoutData関係.
		if(m_LayoutData != null) {
			// Layout and network updates run every frame after the step logic, including frames
			// where a step only waits.
			m_LayoutData.ContMain( tf_uic_flag );
		}

		// The network is updated on every frame while a step is active or queued.
		m_CallBack.ContNetMain();

		// Returns true on every frame that has an active step, and false only when idle.
		return( true );
	}

}
