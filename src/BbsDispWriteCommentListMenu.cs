/*
 * Runs the bulletin-board screen that lists one thread's written comments, or opens a new thread
 * when it is started with a negative list index, as a step machine driven once per frame by
 * ContMain. DispStart queues STEP_LOAD, which builds the layout, and STEP_INIT and VIEW_START then
 * fetch and show the list. VIEW_ACTION takes input. The layout and callers report user actions
 * through the public Req_* methods, which only store a parameter object. VIEW_ACTION turns one
 * stored request into a REQ_* step chain of dialogs and network calls, and RequestFix then drops
 * that request. Every exit path goes through STEP_EXITSTART and STEP_EXITWAIT back to NONE after
 * writing the outcome into the caller's CallBackResultData.
 */
using System;

/// <summary>
/// 掲示板関係の処理
/// 書き込みコメント一覧
/// </summary>
public class BbsDispWriteCommentListMenu :
	IBbsLayoutDataWriteCommentListItemBottom,
	IBbsLayoutDataWriteCommentListItemMiddle,
	IBbsLayoutDataWriteCommentListItemTop,
	IBbsLayoutDataWriteCommentListMenu,
	ILayoutDataReturnButton
{
	/// <summary>
	/// クラス名
	/// </summary>
	public	const	string	s_MyClassName = "BbsDispWriteCommentListMenu";

	/// <summary>
	/// 作業用
	/// </summary>
	private	BbsTool.BbsWorkData		m_WorkData;
	/// <summary>
	/// コールバック受け渡し用
	/// </summary>
	private	CallBackResultData		m_ResultData;
	/// <summary>
	/// コールバック
	/// </summary>
	private	ComDisp2DDefaultCallBack	m_CallBack;

	/// <summary>
	/// ダイアログウィンドウ管理
	/// </summary>
	private	LayoutData_DialogStepManager<eStep>	m_DialogWindow;

	/// <summary>
	/// レイアウトデータ管理
	/// </summary>
	private	LayoutDataStepManager<eStep>	m_LayoutDataStepManager;

	/// <summary>
	/// ステップ管理
	/// </summary>
	private	eStep	m_Step;
	/// <summary>
	/// リクエスト中のステップ
	/// </summary>
	private	eStep	m_StepReq;
	/// <summary>
	/// サブステップ
	/// </summary>
	private	int		m_SubStep;
	/// <summary>
	/// サブステップリクエスト
	/// </summary>
	private	bool	m_SubStepReq;

	/// <summary>
	/// レイアウトを使用する場合
	/// </summary>
	private	BbsLayoutDataWriteCommentListMenu	m_LayoutData = null;
	/// <summary>
	/// レイヤー
	/// </summary>
	private	Render2DManager.eLayer				m_Layer = Render2DManager.eLayer.NUM;
	/// <summary>
	/// レイアウト表示中フラグ
	/// </summary>
	private	bool		m_DispLayout;

	/// <summary>
	/// コールバック受け渡し用(書き込みコメント一覧取得)
	/// </summary>
	private	CallBackResultData		m_ResultData_GetWriteCommentList;

	/// <summary>
	/// リスト要素番号
	/// </summary>
	private	int		m_Data_ListIndex	= -1;

	/// <summary>
	/// 終了時のフェードキー
	/// </summary>
	private	string		m_Exit_FadeKey		= null;
	/// <summary>
	/// 終了時のフェード遅延カウント
	/// </summary>
	private	int			m_Exit_DelayCount	= 0;

	/// <summary>
	/// 実行前関数
	/// </summary>
	private	Call_RequestFix		m_Call_RequestFix;

	/// <summary>
	/// リクエストリトライ
	/// 戻るボタン
	/// </summary>
	private	Req_ReturnButton_Param		m_Req_ReturnButton_Param	= null;
	/// <summary>
	/// リクエストリトライ
	/// エラーメッセージ
	/// </summary>
	private	Req_ErrorMessage_Param		m_Req_ErrorMessage_Param	= null;
	/// <summary>
	/// リクエストリトライ
	/// 書き込みコメント
	/// </summary>
	private	Req_SendWriteComment_Param	m_Req_SendWriteComment_Param	= null;
	/// <summary>
	/// リクエストリトライ
	/// スレッド削除
	/// </summary>
	private	Req_DeleteThread_Param		m_Req_DeleteThread_Param	= null;
	/// <summary>
	/// リクエストリトライ
	/// 書込コメント削除
	/// </summary>
	private	Req_DeleteWriteComment_Param	m_Req_DeleteWriteComment_Param	= null;
	/// <summary>
	/// リクエストリトライ
	/// ユーザープロフィール
	/// </summary>
	private	Req_UserProfile_Param		m_Req_UserProfile_Param	= null;

	/// <summary>
	/// ステップ
	/// </summary>
	private	enum	eStep
	{
		/// <summary>
		/// While both m_Step and m_StepReq are NONE the menu is idle: ContMain returns false at
		/// once, IsBusy reports false and DispStart may start it.
		/// </summary>
		NONE						,		// [ 0]何もしていない

		STEP_EXITSTART				,		// [ 1]ステップ 終了処理
		STEP_EXITWAIT				,		// [ 2]ステップ 終了処理待ち


		/// <summary>
		/// The dialog manager is built with this value, and ContMain hands m_StepReq to it here
		/// until the player answers.
		/// </summary>
		STEP_DIALOGWAIT				,		// [ 3]ステップ ダイアログ入力待ち
		STEP_LAYOUTACTION			,		// [ 4]ステップ レイアウトデータアクション


		STEP_LOAD					,		// [ 5]ステップ ロード中
		STEP_INIT					,		// [ 6]ステップ 初期化中
		VIEW_START					,		// [ 7]表示 開始
		VIEW_ACTION					,		// [ 8]表示 入力受付中


		REQ_RETURNBUTTON			,		// [ 9]リクエスト 戻るボタン選択
		REQ_RETURNBUTTON_OK			,		// [10]リクエスト 戻るボタン選択 戻る
		REQ_ERRORMESSAGE			,		// [11]リクエスト エラーメッセージ
		REQ_ERRORMESSAGE_END		,		// [12]リクエスト エラーメッセージ 終了
		REQ_SENDWRITECOMMENT		,		// [13]リクエスト 書き込みコメント送信
		REQ_SENDWRITECOMMENT_OK		,		// [14]リクエスト 書き込みコメント送信 入力成功
		REQ_SENDWRITECOMMENT_CANCEL	,		// [15]リクエスト 書き込みコメント送信 入力キャンセル
		REQ_SENDWRITECOMMENT_NET	,		// [16]リクエスト 書き込みコメント送信 ネット通信
		REQ_SENDWRITECOMMENT_NET_END,		// [17]リクエスト 書き込みコメント送信 ネット通信 終了
		REQ_DELETETHREAD			,		// [18]リクエスト スレッド削除
		REQ_DELETETHREAD_YES		,		// [19]リクエスト スレッド削除 はい
		REQ_DELETETHREAD_NO			,		// [20]リクエスト スレッド削除 いいえ
		REQ_DELETETHREAD_NET		,		// [21]リクエスト スレッド削除 ネット通信
		REQ_DELETETHREAD_NET_END	,		// [22]リクエスト スレッド削除 ネット通信 終了
		REQ_DELETEWRITECOMMENT		,		// [23]リクエスト 書込コメント削除
		REQ_DELETEWRITECOMMENT_YES	,		// [24]リクエスト 書込コメント削除 はい
		REQ_DELETEWRITECOMMENT_NO	,		// [25]リクエスト 書込コメント削除 いいえ
		REQ_DELETEWRITECOMMENT_NET	,		// [26]リクエスト 書込コメント削除 ネット通信
		REQ_DELETEWRITECOMMENT_NET_END,		// [27]リクエスト 書込コメント削除 ネット通信 終了
		REQ_USERPROFILE				,		// [28]リクエスト ユーザープロフィール
		REQ_USERPROFILE_VIEW		,		// [29]リクエスト ユーザープロフィール 表示
		REQ_USERPROFILE_VIEW_END	,		// [30]リクエスト ユーザープロフィール 表示 終了


		NUM
	};


	/// <summary>
	/// リクエスト処理関数型
	/// </summary>
	private	delegate	void	Call_RequestFix();


	/// <summary>
	/// リクエスト受付が完了した時に行う、受付完了処理
	/// </summary>
	/// <param name="a_step_to">移行先ステップ</param>
	/// <param name="a_callback">リトライするコールバック</param>
	/// <returns>ステップの移行先</returns>
	private	eStep	StartRequest( eStep a_step_to, Call_RequestFix a_callback )
	{
		// データ入力を止める
		if( m_LayoutData != null ) {
			// Input stays off for the whole request chain; it comes back only when VIEW_ACTION
			// runs its substep 0 again.
			m_LayoutData.SetInput( false );
		}


		// 実行前コール(やり直し用)
		m_Call_RequestFix	= null;
		// The field was nulled just above, so the delegate holds exactly one reset method, the one
		// for the request now being handled.
		m_Call_RequestFix		+= a_callback;

		return a_step_to;
	}


	/// <summary>
	/// リクエストを実行出来る時に行う処理
	/// </summary>
	/// <param name="a_step_to">移行先ステップ</param>
	/// <returns>ステップの移行先</returns>
	private	eStep	RequestFix( eStep a_step_to )
	{
		// データ入力を止める
		if( m_LayoutData != null ) {
			m_LayoutData.SetInput( false );
		}

		// Calls the stored reset, which nulls the request's parameter object so the matching Req_*
		// method can accept a new request.
		m_Call_RequestFix();

		// 実行前コールを消す
		m_Call_RequestFix	= null;

		return a_step_to;
	}




	/// <summary>
	/// リクエスト:サウンド再生
	/// </summary>
	/// <param name="a_sounddata"></param>
	public	void	Req_PlaySound( CallBackSoundData a_sounddata )
	{
		m_CallBack.PlaySound( a_sounddata );
	}


	/// <summary>
	/// リクエストリトライ
	/// 戻るボタンの初期化
	/// </summary>
	private	void	Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param	= null;
	}
	/// <summary>
	/// リクエスト:戻るボタン選択
	/// 戻るボタンをそうさした
	/// ⇒ダイアログを表示予定
	/// </summary>
	public	void	Req_ReturnButton()
	{
		// Only the first request is kept; further presses before Req_ReturnButton_Reset runs are
		// ignored.
		if( m_Req_ReturnButton_Param == null ) {
			m_Req_ReturnButton_Param	= new Req_ReturnButton_Param( );
		}
	}
	/// <summary>
	/// リクエストパラメータ保持用
	/// 戻るボタン
	/// </summary>
	private	class	Req_ReturnButton_Param
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public	Req_ReturnButton_Param(
			  )
		{
		}
	};


	/// <summary>
	/// リクエストリトライ
	/// エラーメッセージ表示の初期化
	/// </summary>
	private	void	Req_ErrorMessage_Reset()
	{
		m_Req_ErrorMessage_Param	= null;
	}
	/// <summary>
	/// リクエスト:エラーメッセージ表示
	/// エラーメッセージを表示する予定
	/// ⇒ダイアログを表示予定
	/// </summary>
	/// <param name="a_message">エラーメッセージ</param>
	public	void	Req_ErrorMessage(
		string	a_message
		)
	{
		// The first message wins; later error requests are dropped until Req_ErrorMessage_Reset
		// runs, so one error dialog is shown at a time.
		if( m_Req_ErrorMessage_Param == null ) {
			m_Req_ErrorMessage_Param	= new Req_ErrorMessage_Param( a_message );
		}
	}
	/// <summary>
	/// リクエストパラメータ保持用
	/// エラーメッセージ表示
	/// </summary>
	private	class	Req_ErrorMessage_Param
	{
		/// <summary>
		/// エラーメッセージ
		/// </summary>
		public	string	m_Message;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public	Req_ErrorMessage_Param(
			string	a_message
			)
		{
			m_Message	= a_message;
		}
	};


	/// <summary>
	/// リクエストリトライ
	/// 書き込みコメント送信の初期化
	/// </summary>
	private	void	Req_SendWriteComment_Reset()
	{
		m_Req_SendWriteComment_Param	= null;
	}
	/// <summary>
	/// リクエスト:書き込みコメント送信
	/// ⇒ダイアログを表示予定
	/// </summary>
	/// <param name="a_data_listindex">リスト要素番号</param>
	public	void	Req_SendWriteComment( int a_data_listindex )
	{
		// Each accepted request gets its own result holder, and the comment text starts empty; the
		// input dialog later fills it. A list index of -1 leads to thread creation instead of a
		// reply.
		if( m_Req_SendWriteComment_Param == null ) {
			m_Req_SendWriteComment_Param	= new Req_SendWriteComment_Param(
				  new CallBackResultData( )
				, a_data_listindex
				, string.Empty
			);
		}
	}
	/// <summary>
	/// リクエストパラメータ保持用
	/// 書き込みコメント送信
	/// </summary>
	private	class	Req_SendWriteComment_Param
	{
		/// <summary>
		/// 返却データ
		/// </summary>
		public	CallBackResultData	m_ResultData;
		/// <summary>
		/// 書き込みコメント
		/// </summary>
		public	string			m_WriteComment;

		#region データ情報

		/// <summary>
		/// リスト要素番号
		/// </summary>
		public	int		m_Data_ListIndex	= -1;

		#endregion


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public	Req_SendWriteComment_Param(
			  CallBackResultData	a_resultdata
			, int					a_data_listindex
			, string				a_writecomment
			)
		{
			m_ResultData	= a_resultdata;
			m_Data_ListIndex	= a_data_listindex;
			m_WriteComment	= a_writecomment;
		}
	};


	/// <summary>
	/// リクエストリトライ
	/// スレッド削除の初期化
	/// </summary>
	private	void	Req_DeleteThread_Reset()
	{
		m_Req_DeleteThread_Param	= null;
	}
	/// <summary>
	/// リクエスト:スレッド削除
	/// 書き込みコメントを全て削除するスレッドを削除する予定
	/// ⇒ダイアログを表示予定
	/// </summary>
	/// <param name="a_data_listindex">リスト要素番号</param>
	public	void	Req_DeleteThread(
		int		a_data_listindex
		)
	{
		// Only the first request is kept until Req_DeleteThread_Reset runs. The index is used
		// later as the thread to delete.
		if( m_Req_DeleteThread_Param == null ) {
			m_Req_DeleteThread_Param	= new Req_DeleteThread_Param(
				  new CallBackResultData()
				, a_data_listindex
			);
		}
	}
	/// <summary>
	/// リクエストパラメータ保持用
	/// スレッド削除
	/// </summary>
	private	class	Req_DeleteThread_Param
	{
		/// <summary>
		/// 返却データ
		/// </summary>
		public	CallBackResultData	m_ResultData;

		#region データ情報

		/// <summary>
		/// リスト要素番号
		/// </summary>
		public	int		m_Data_ListIndex	= -1;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public	Req_DeleteThread_Param(
			  CallBackResultData	a_resultdata
			, int					a_data_listindex
			)
		{
			m_ResultData		= a_resultdata;
			m_Data_ListIndex	= a_data_listindex;
		}
	};


	/// <summary>
	/// リクエストリトライ
	/// 書込コメント削除の初期化
	/// </summary>
	private	void	Req_DeleteWriteComment_Reset()
	{
		m_Req_DeleteWriteComment_Param	= null;
	}
	/// <summary>
	/// リクエスト:書込コメント削除
	/// 書き込みコメントの行を削除する予定
	/// ⇒ダイアログを表示予定
	/// </summary>
	/// <param name="a_data_listindex_1"></param>
	/// <param name="a_data_listindex_2"></param>
	public	void	Req_DeleteWriteComment(
		int		a_data_listindex_1,
		int		a_data_listindex_2
		)
	{
		// Stores both indices exactly as given; they are passed unchanged to
		// Req_BbsNet_DeleteWriteComment. Later requests are ignored until the reset runs.
		if( m_Req_DeleteWriteComment_Param == null ) {
			m_Req_DeleteWriteComment_Param	= new Req_DeleteWriteComment_Param(
				  new CallBackResultData()
				, a_data_listindex_1
				, a_data_listindex_2
			);
		}
	}
	/// <summary>
	/// リクエストパラメータ保持用
	/// 書込コメント削除
	/// </summary>
	private	class	Req_DeleteWriteComment_Param
	{
		/// <summary>
		/// 返却データ
		/// </summary>
		public	CallBackResultData	m_ResultData;

		#region データ情報

		/// <summary>
		/// リスト要素番号
		/// </summary>
		public	int		m_Data_ListIndex_1	= -1;
		/// <summary>
		/// リスト要素番号
		/// </summary>
		public	int		m_Data_ListIndex_2	= -1;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public	Req_DeleteWriteComment_Param(
			  CallBackResultData	a_resultdata
			, int					a_data_listindex_1
			, int					a_data_listindex_2
			)
		{
			m_ResultData		= a_resultdata;
			m_Data_ListIndex_1	= a_data_listindex_1;
			m_Data_ListIndex_2	= a_data_listindex_2;
		}
	};


	/// <summary>
	/// リクエストリトライ
	/// ユーザープロフィールの初期化
	/// </summary>
	private	void	Req_UserProfile_Reset()
	{
		m_Req_UserProfile_Param	= null;
	}
	/// <summary>
	/// リクエスト:ユーザープロフィール
	/// コメントをしたユーザーのプロフィールを表示する予定
	/// ⇒ユーザー情報を表示予定
	/// </summary>
	/// <param name="a_data_listindex"></param>
	/// <param name="a_data_listindex_2"></param>
	public	void	Req_UserProfile(
		int		a_data_listindex,
		int		a_data_listindex_2
		)
	{
		// Only the first request is kept until Req_UserProfile_Reset runs. The stored user id is
		// the one the profile dialog is opened with.
		if( m_Req_UserProfile_Param == null ) {
			m_Req_UserProfile_Param	= new Req_UserProfile_Param(
				  new CallBackResultData()
				, -1
			);
		}
	}
	/// <summary>
	/// リクエストパラメータ保持用
	/// ユーザープロフィール
	/// </summary>
	private	class	Req_UserProfile_Param
	{
		/// <summary>
		/// 返却データ
		/// </summary>
		public	CallBackResultData	m_ResultData;

		#region データ情報

		/// <summary>
		/// ユーザーID
		/// </summary>
		public	long	m_UserId	= -1;

		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public	Req_UserProfile_Param(
			  CallBackResultData	a_resultdata
			, long					a_userid
			)
		{
			m_ResultData	= a_resultdata;
			m_UserId		= a_userid;
		}
	};




#region	Init

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="a_callback">コールバック</param>
	public	BbsDispWriteCommentListMenu(
		BbsTool.BbsWorkData			a_workdata,
		ComDisp2DDefaultCallBack	a_callback,
		Render2DManager.eLayer		a_layer
		)
	{
		// 作業領域
		m_WorkData			= a_workdata;

		// コールバックを保持
		m_CallBack		= a_callback;

		// ダイアログウィンドウ管理
		m_DialogWindow		= new LayoutData_DialogStepManager<eStep>(
			  m_CallBack
			, eStep.NUM
			, eStep.STEP_DIALOGWAIT
		);

		// レイヤー
		m_Layer			= a_layer;

		// レイアウトデータを消去
		m_LayoutData			= null;
		// The layout is created lazily in STEP_LOAD, so nothing is built until DispStart is
		// called.
		m_LayoutDataStepManager	= null;

		// ステップ初期化
		m_Step				= eStep.NONE;
		m_StepReq			= eStep.NONE;

		m_SubStep			= 0;
		m_SubStepReq		= false;

		m_Exit_FadeKey		= null;
		// EndStartClear below resets the remaining per-run state, so a new instance looks the same
		// as one that has just finished.
		m_Exit_DelayCount	= 0;


		// 通常初期化
		EndStartClear();
	}


	/// <summary>
	/// 初期化開始
	/// </summary>
	public	void InitStart()
	{
	}


	/// <summary>
	/// 最終破棄
	/// </summary>
	public	void	SetFinish()
	{
		// レイアウトデータを消去
		if( m_LayoutData != null ) {
			// Releases the layout only if one was made; calling this twice is harmless because the
			// field is nulled.
			m_LayoutData.SetFinish();
			m_LayoutData	= null;
		}
		m_LayoutDataStepManager	= null;
	}


	/// <summary>
	/// 開始と終了の初期化
	/// </summary>
	private	void	EndStartClear()
	{
		m_DispLayout		= false;

		// Drops the reference to the caller's result holder; the caller keeps its own reference
		// and reads the outcome written before exit.
		m_ResultData		= null;
		m_Call_RequestFix	= null;


		// レイアウトデータを消去
		if( m_LayoutData != null ) {
			m_LayoutData.SetFinish();
			m_LayoutData	= null;
		}
		m_LayoutDataStepManager	= null;

		// A value of -1 here means the next run opens a new thread unless DispStart supplies an
		// index.
		m_Data_ListIndex	= -1;


		// 各リクエストを消去
		Req_ReturnButton_Reset();
		// All six request slots are cleared, so a request left from the last run can't fire on the
		// next one.
		Req_ErrorMessage_Reset();
		Req_SendWriteComment_Reset();
		Req_DeleteThread_Reset();
		Req_DeleteWriteComment_Reset();
		Req_UserProfile_Reset();
	}

#endregion




#region	Tool

	/// <summary>
	/// 事前に入力を無効にしておくレイアウトが存在するか(主にポップアップ表示用)
	/// </summary>
	/// <param name="a_flag">false の場合戻す</param>
	public	void	SetMustDisableEvent(
		bool	a_flag
		)
	{
		// Has an effect only while a layout exists; before STEP_LOAD the call does nothing.
		if( m_LayoutData != null ) {
			m_LayoutData.SetMustDisableEvent( a_flag );
		}
	}


	/// <summary>
	/// レイヤーを設定
	/// </summary>
	/// <param name="a_layer"></param>
	public	void	SetLayer(
		Render2DManager.eLayer	a_layer
		)
	{
		m_Layer	= a_layer;

		// The layer is also kept in m_Layer, so a layout built later in STEP_LOAD uses it too.
		if( m_LayoutData != null ) {
			m_LayoutData.SetLayer( a_layer );
		}
	}


	/// <summary>
	/// 開始
	/// </summary>
	/// <param name="a_resultdata">返却データ</param>
	/// <param name="a_data_listindex">リスト要素番号</param>
	/// <returns>trueで実行中</returns>
	public	bool	DispStart(
		  CallBackResultData	a_resultdata
		, int					a_data_listindex
		)
	{
		// Starting is refused while any step is running or queued, including the exit wait, so a
		// second DispStart returns false.
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE ) {
			// The step change takes effect at the top of the next ContMain, which also resets the
			// substep to 0.
			m_StepReq		= eStep.STEP_LOAD;


			// 通常初期化
			EndStartClear();


			// The holder is written only on exit. The index picks the thread; a negative value
			// makes STEP_INIT queue the new-thread comment input.
			m_ResultData		= a_resultdata;
			m_Data_ListIndex	= a_data_listindex;


			return true;
		}
		return false;
	}


	/// <summary>
	/// 実行中判定
	/// </summary>
	/// <param name="a_complete_stop">完全に止まるまで待つ場合</param>
	/// <returns>trueで実行中</returns>
	public	bool	IsBusy(
		bool	a_complete_stop
		)
	{
		// 動作中判定
		if( m_StepReq == eStep.NONE &&
			m_Step == eStep.NONE
		) {
			// Nothing running and nothing queued.
			return false;
		}


		// 終了待ちに入っている場合は。完全に止まった状態とみなすか
		if( m_Step == eStep.STEP_EXITWAIT &&
			a_complete_stop == false
		) {
			// During STEP_EXITWAIT the menu only waits for the layout to finish disabling, so
			// callers that don't need a full stop may treat it as done.
			return false;
		}


		return true;
	}
#endregion




#region	Main

	/// <summary>
	/// UIC_GuiMain 処理
	/// </summary>
	public	void	ContGuiMain()
	{
		// ダイアログ
		m_DialogWindow.Action_GuiMain();

		// レイアウト シーン独自の返却コールバックを取らない
		if( m_LayoutData != null ) {
			// Runs after the dialog's GUI pass each frame.
			m_LayoutData.ContGuiMain( );
		}
	}


	/// <summary>
	/// メインスレッド
	/// </summary>
	/// <returns></returns>
	public	bool	ContMain( bool a_uic_flag )
	{
bool	uic_flag	= a_uic_flag;

		// ステップ移行
		if( m_SubStepReq ) {
			// A substep request adds one. If the step also changes this frame, the code below
			// resets the substep to 0, so the step change wins.
			m_SubStepReq	= false;

			m_SubStep++;
		}
		if( m_Step != m_StepReq ) {
			m_Step		= m_StepReq;

			// Each step starts at substep 0, for example STEP_LOAD with substep 0 builds the
			// layout and substep 1 waits.
			m_SubStep	= 0;
		}


		// 処理
		if( m_Step == eStep.NONE ) {
			// Idle frames skip the layout update and ContNetMain as well.
			return false;
		}
		else {
			// Called on every active frame, before the step is handled.
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

			switch( m_Step ) {
			// 終了処理
			case eStep.STEP_EXITSTART:
				// Waits for any running fade before starting the exit.
				if( m_SubStep == 0 ) {
					if( Fader.ChkFadeNow() == true ) {
						break;
					}


					// ＵＩ
					{
					bool	disable_enable	= false;


						// キー指定の実行
						if( m_Exit_FadeKey != null ) {
							// The fade check with the stored key reports through disable_enable
							// whether the exit should wait for a fade. The same flag and
							// m_Exit_DelayCount are passed to the layout's disable.
							m_CallBack.FadeCheck( false, m_Exit_FadeKey, ref disable_enable );

							if( m_LayoutData != null ) {
								m_LayoutData.DisableStart( disable_enable, m_Exit_DelayCount );
							}
						}


						// When a fade was started, substep 1 waits for it; otherwise the exit goes
						// straight to STEP_EXITWAIT.
						if( disable_enable == true ) {
							m_SubStepReq	= true;
						}
						else {
							m_StepReq	= eStep.STEP_EXITWAIT;
						}
					}
				}
				else if( m_SubStep == 1 ) {
					// Second exit substep: waits for the fade started in substep 0 to end.
					if( Fader.ChkFadeNow() == true ) {
						break;
					}


					m_StepReq	= eStep.STEP_EXITWAIT;
				}
				break;
			// 終了処理待ち
			case eStep.STEP_EXITWAIT:
				// Waits while the layout is still disabling; with no layout, the exit finishes in
				// this frame.
				if( m_LayoutData != null &&
					m_LayoutData.IsDisableNow() == true
				) {
					break;
				}


				// 通常初期化
				EndStartClear();


				// Returning to NONE is what lets IsBusy report false and DispStart accept a new
				// run.
				m_StepReq		= eStep.NONE;
				break;


			// ダイアログ入力待ち
			case eStep.STEP_DIALOGWAIT:
				// The dialog manager sets m_StepReq to the yes, no or ok step chosen when the
				// dialog was opened.
				m_DialogWindow.Action_Main( ref m_StepReq );
				break;


			// レイアウトアクション
			case eStep.STEP_LAYOUTACTION:
				if( m_LayoutDataStepManager != null ) {
					// The step manager may move m_StepReq, for example after EndWaitNet has set up
					// a network wait.
					m_LayoutDataStepManager.Action( ref m_StepReq );
				}
				break;


			//------
			// ロード中
			case eStep.STEP_LOAD:
				if( m_SubStep == 0 ) {
					// レイアウト作成
					if( m_LayoutData == null ) {
					// The touch manager is fetched by this class's name, so the layout shares the
					// touch handling registered under it.
					Layout2TouchManager	l_touchmanager	= null;
						m_CallBack.GetTouchManager( s_MyClassName, ref l_touchmanager );	// タッチ管理用


						m_LayoutData	= new BbsLayoutDataWriteCommentListMenu(
							  m_WorkData
							, this
							, m_Layer
							, m_CallBack.GetLayoutItemCollector()
							, l_touchmanager
						);
						m_LayoutData.InitStart();
					}


					// Rebuilt on every load, even when the layout already exists, and bound to
					// STEP_LAYOUTACTION as its working step.
					m_LayoutDataStepManager	= new LayoutDataStepManager<eStep>( m_LayoutData, eStep.STEP_LAYOUTACTION );
					m_SubStepReq	= true;
				}
				else if( m_SubStep == 1 ) {
					// Leaves loading only once fades, network traffic and layout initialisation
					// have all finished.
					if( Fader.ChkFadeNow() == true ) {
						break;
					}
					if( m_CallBack.IsBusy_Net() == true ) {
						break;
					}


					// 指定のレイアウト初期化が終わっていない場合は待つ
					if( m_LayoutData != null &&
						m_LayoutData.IsInitNow() == true
					) {
						break;
					}


					m_StepReq		= eStep.STEP_INIT;
				}
				break;
			// 初期化中
			case eStep.STEP_INIT:
				if( m_SubStep == 0 ) {
					// ダイアログ開始待ち
					m_StepReq	= eStep.VIEW_START;

					// 書き込みコメント作成表示
					if( m_Data_ListIndex < 0 ) {
						// With no thread chosen, the comment input is queued at once, so
						// VIEW_ACTION opens it as the new thread's first post.
						Req_SendWriteComment( -1 );
					}
				}
				break;
			// 書込コメント一覧 表示
			case eStep.VIEW_START:
				if( m_SubStep == 0 ) {
					// Stays null in new-thread mode, so VIEW_ACTION has no list result to check.
					m_ResultData_GetWriteCommentList	= null;
					if( m_Data_ListIndex >= 0 ) {
						m_ResultData_GetWriteCommentList	= new CallBackResultData();
						// The fetch is asynchronous; substep 1 waits on IsBusy_Net before drawing.
						m_CallBack.Req_BbsNet_GetWriteCommentList(
							  m_ResultData_GetWriteCommentList
							, m_WorkData
							, m_Data_ListIndex
						);
					}


					m_SubStepReq	= true;
				}
				else if( m_SubStep == 1 ) {
					// Draws only after fades and network activity are done, so SetDisp sees the
					// fetched list.
					if( Fader.ChkFadeNow() == true ) {
						break;
					}
					if( m_CallBack.IsBusy_Net() == true ) {
						break;
					}


					// データ表示
					if( m_LayoutData != null ) {
						// Also runs with a negative index, in the new-thread case.
						m_LayoutData.SetDisp( m_Data_ListIndex );
					}


					// 表示
					if( m_DispLayout == false ) {
						m_DispLayout	= true;
					}


					// VIEW_START runs again after each reply, comment deletion and profile view,
					// so the list is refetched each time.
					m_StepReq	= eStep.VIEW_ACTION;
				}
				break;
			// 書込コメント一覧 表示中
			case eStep.VIEW_ACTION:
				if( m_SubStep == 0 ) {
					// ＵＩ
					{
						bool	disable_enable	= false;
						// The fade check with "FADEKEY_VIEW" says whether this screen fades in; a
						// fade-in starts only if the screen is currently faded out.
						m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref disable_enable );

						if( disable_enable == true &&
							Fader.ChkFadeOut() == true
						) {
							Fader.StartFadeIn();
						}
					}


					if( m_LayoutData != null ) {
						// Input is turned back on here every time a request chain returns to
						// VIEW_ACTION, undoing StartRequest and RequestFix.
						m_LayoutData.SetInput( true );
					}


					// Moves to substep 1, so the fade and input setup run once per entry while
					// request handling below runs on every frame.
					m_SubStepReq	= true;
				}


				//------
				// リクエスト受付
				// キック処理
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest( ) ) {
					// A pending error page jump is handled like the back button, so it leaves this
					// screen.
					Req_ReturnButton();
				}


				// キックされた場合は終わりにする
				if( UnionTool.s_IsKicked == true ) {
					// Being kicked also takes the back-button path.
					Req_ReturnButton();
				}


				// データ通信結果
				// 書き込みコメント一覧
				if( m_ResultData_GetWriteCommentList != null ) {
					// 返却コード:削除された掲示板
					if( m_ResultData_GetWriteCommentList.issuccess == false &&
						m_ResultData_GetWriteCommentList.result_netresultcode
							 == -20916
					) {
						// エラーメッセージ返却
						if( m_ResultData_GetWriteCommentList.result_netresultmessage != null ) {
							// サーバー側のエラーメッセージを使用する場合
							Req_ErrorMessage(
								  m_ResultData_GetWriteCommentList.result_netresultmessage
							);
						}
						else {
							// 独自のエラーメッセージを使用する場合
							Req_ErrorMessage(
								  string.Empty
							);
						}
					}


					// データ無効化
					m_ResultData_GetWriteCommentList	= null;
				}


				// Only one request starts per frame, in this order: back, error, send comment,
				// delete thread, delete comment, profile. Others stay stored and are picked up on
				// later VIEW_ACTION frames.
				if( m_Req_ReturnButton_Param != null ) {
					m_StepReq	= StartRequest(
						  eStep.REQ_RETURNBUTTON
						, Req_ReturnButton_Reset
					);
				}
				else if( m_Req_ErrorMessage_Param != null ) {
					m_StepReq	= StartRequest(
						  eStep.REQ_ERRORMESSAGE
						, Req_ErrorMessage_Reset
					);
				}
				else if( m_Req_SendWriteComment_Param != null ) {
					m_StepReq	= StartRequest(
						  eStep.REQ_SENDWRITECOMMENT
						, Req_SendWriteComment_Reset
					);
				}
				else if( m_Req_DeleteThread_Param != null ) {
					m_StepReq	= StartRequest(
						  eStep.REQ_DELETETHREAD
						, Req_DeleteThread_Reset
					);
				}
				else if( m_Req_DeleteWriteComment_Param != null ) {
					m_StepReq	= StartRequest(
						  eStep.REQ_DELETEWRITECOMMENT
						, Req_DeleteWriteComment_Reset
					);
				}
				else if( m_Req_UserProfile_Param != null ) {
					m_StepReq	= StartRequest(
						  eStep.REQ_USERPROFILE
						, Req_UserProfile_Reset
					);
				}
				break;


			// 戻るボタンを押されたのでダイアログを表示する
			case eStep.REQ_RETURNBUTTON:
				// Viewing an existing thread leaves at once. In new-thread mode a yes/no dialog
				// asks first, and "no" goes to the send-cancel step, which returns to VIEW_ACTION.
				if( this.m_Data_ListIndex >= 0 ) {
					m_StepReq		= eStep.REQ_RETURNBUTTON_OK;
				}
				else {
					// The returned step is taken as the next step; the answer later arrives
					// through STEP_DIALOGWAIT.
					m_StepReq	= m_DialogWindow.StartDialog_YesNo_AutoSize(
						  eStep.REQ_RETURNBUTTON_OK
						, eStep.REQ_SENDWRITECOMMENT_CANCEL
						, new Label_Id_And_Args( 657 )
						, Render2DManager.eLayer.TOP
						, null
					);
				}
				break;
			// 戻るボタンを押されて戻る許可が出た
			case eStep.REQ_RETURNBUTTON_OK:
				// 表示を消す
				if( m_DispLayout == true ) {
					m_DispLayout	= false;
				}


				// ステップ終了
				m_Exit_FadeKey		= "FADEKEY_FADEOUT";
				// The fade key and delay are read by STEP_EXITSTART; the -1 is passed on to
				// DisableStart unchanged.
				m_Exit_DelayCount	= -1;

				// 返却データ
				if( m_ResultData != null ) {
					// Leaving by the back button counts as success for the caller.
					m_ResultData.issuccess	= true;
					m_ResultData.message	= CallBackResultData.eMessage.None;
				}


				// RequestFix also clears the back-button request before the exit begins.
				m_StepReq	= RequestFix( eStep.STEP_EXITSTART );
				break;


			// リクエストエラーメッセージ
			case eStep.REQ_ERRORMESSAGE:
				// The stored message is passed as argument %1 of label 0. When the server sent no
				// text, an empty string is passed.
				m_StepReq	= m_DialogWindow.StartDialog_Ok_AutoSize(
					  eStep.REQ_ERRORMESSAGE_END
					, null
					, new Label_Id_And_Args(
						  0
						, m_Req_ErrorMessage_Param.m_Message
					  )						// %1
					, Render2DManager.eLayer.TOP
					, null
				);
				break;
			// リクエストエラーメッセージ終了
			case eStep.REQ_ERRORMESSAGE_END:
				// 表示を消す
				if( m_DispLayout == true ) {
					m_DispLayout	= false;
				}


				// ステップ終了
				m_Exit_FadeKey		= "FADEKEY_FADEOUT";
				m_Exit_DelayCount	= -1;

				// 返却データ
				if( m_ResultData != null ) {
					m_ResultData.issuccess	= true;
					m_ResultData.message	= CallBackResultData.eMessage.None;
				}


				m_StepReq	= RequestFix( eStep.STEP_EXITSTART );
				break;


			// 書き込みコメントを送信する
			case eStep.REQ_SENDWRITECOMMENT:
				// Writing is allowed when the thread's m_CanWrite is true. New-thread mode
				// (negative m_Data_ListIndex) always allows it.
				bool	l_write_enable	= false;
				if( m_Data_ListIndex >= 0 ) {
					// The thread list is indexed with the index stored in the request, not with
					// m_Data_ListIndex.
					if( m_WorkData.m_BbsData.m_BbsThreadDataList[
							m_Req_SendWriteComment_Param.m_Data_ListIndex
						].m_CanWrite == true
					) {
						l_write_enable	= true;
					}
				}
				else {
					l_write_enable	= true;
				}


				if( l_write_enable == true ) {
					m_StepReq	= m_DialogWindow.StartDialog_Input_BbsComment(
						  eStep.REQ_SENDWRITECOMMENT_OK
						, eStep.REQ_SENDWRITECOMMENT_CANCEL
						, m_Req_SendWriteComment_Param.m_WriteComment
						, ParamCommon.MaxUnionBoardCommentChara
						, new Label_Id_And_Args( 523 )						// [書き込みコメントの送信]
						, Render2DManager.eLayer.TOP
						, null
					);
				}
				else {
					m_StepReq	= m_DialogWindow.StartDialog_Ok_AutoSize(
						  eStep.REQ_SENDWRITECOMMENT_CANCEL
						, null
						, new Label_Id_And_Args( 645 )						// 書き込みが行えません
						, Render2DManager.eLayer.TOP
						, null
					);
				}
				break;
			// 書き込みコメントを送信する(入力で「OK」を選択)
			case eStep.REQ_SENDWRITECOMMENT_OK:
				// コメントを取得
				m_Req_SendWriteComment_Param.m_WriteComment	= m_DialogWindow.GetResultString();


				// An empty comment is treated like a cancel, so nothing is sent.
				if( m_Req_SendWriteComment_Param.m_WriteComment.Length > 0 ) {
					// 書き込みコメントを要求する
					m_StepReq	= eStep.REQ_SENDWRITECOMMENT_NET;
				}
				else {
					// 入力を無視して戻ってくる
					m_StepReq	= eStep.REQ_SENDWRITECOMMENT_CANCEL;
				}
				break;
			// 書き込みコメントを送信する(入力で中断したらここへ移行)
			case eStep.REQ_SENDWRITECOMMENT_CANCEL:
				// REQ_SENDWRITECOMMENT 以前へ戻す
				m_StepReq	= RequestFix( eStep.VIEW_ACTION );
				// Reached from input cancel, from the cannot-write notice and from "no" on the
				// leave dialog. RequestFix runs whichever reset StartRequest stored.
				break;


			// 書き込みコメント送信処理通信中
			case eStep.REQ_SENDWRITECOMMENT_NET:
				// The send sound plays once, when the request is issued.
				m_CallBack.PlaySound( new CallBackSoundData( ComSound.eSeList.MAIL_SEND ) );


				// 書き込みコメント送信処理
				if( m_Data_ListIndex >= 0 ) {
					// An existing thread gets a reply, and the result goes into the request's own
					// holder.
					m_CallBack.Req_BbsNet_SendWriteComment(
						  m_Req_SendWriteComment_Param.m_ResultData
						, m_WorkData
						, m_Req_SendWriteComment_Param.m_Data_ListIndex
						, m_Req_SendWriteComment_Param.m_WriteComment
					);
				}
				else {
					// With no thread chosen, the comment becomes the first post of a new thread.
					m_CallBack.Req_BbsNet_CreateThread(
						  m_Req_SendWriteComment_Param.m_ResultData
						, m_WorkData
						, m_Req_SendWriteComment_Param.m_Data_ListIndex
						, m_Req_SendWriteComment_Param.m_WriteComment
					);
				}
				// The network-busy check is handed to the layout step manager, which decides when
				// to move on to the NET_END step.
				m_StepReq	= m_LayoutDataStepManager.EndWaitNet( eStep.REQ_SENDWRITECOMMENT_NET_END, m_CallBack.IsBusy_Net );
				break;
			// 書き込みコメント送信処理通信が終了
			case eStep.REQ_SENDWRITECOMMENT_NET_END:
				// For an existing thread the list is refetched whether the send worked or not, and
				// the view scrolls back to the top.
				if( m_Data_ListIndex >= 0 ) {
					// 作業スレッド
					// 書き込みコメント一覧の取り直し
					m_StepReq	= RequestFix( eStep.VIEW_START );
					
					// 最上段にスクロールさせる
					m_LayoutData.SetScrollUp();
				}
				else {
					// In new-thread mode a failed create ends the screen with issuccess false; a
					// success switches to the new thread.
					if( m_Req_SendWriteComment_Param.m_ResultData.issuccess == true ) {
					long	l_thread_id	= m_WorkData.m_BbsData.m_CreateThread.m_BbsThreadId;
						// 書込一覧に切り替える
						for( int i = 0; i < m_WorkData.m_BbsData.m_BbsThreadDataList.Count; i++ ) {
							// Finds the created thread by id; if several match, the last one wins.
							// If none matches, m_Data_ListIndex stays -1 and VIEW_START fetches
							// nothing.
							if( m_WorkData.m_BbsData.m_BbsThreadDataList[i].m_BbsThreadId == l_thread_id) {
								// From here on the screen behaves as an existing-thread view; the
								// leave dialog and CreateThread are no longer used.
								m_Data_ListIndex	= i;
							}
						}


						// 作成中スレッド情報を破棄
						m_WorkData.m_BbsData.m_CreateThread	= null;


						// 中身の取り直し
						// 書き込みコメント一覧の取り直し
						m_StepReq	= RequestFix( eStep.VIEW_START );
					}
					else {
						// 処理中断
						// ステップ終了
						m_Exit_FadeKey		= "FADEKEY_FADEOUT";
						m_Exit_DelayCount	= -1;

						// 返却データ
						if( m_ResultData != null ) {
							// A failed thread creation is reported to the caller as issuccess
							// false.
							m_ResultData.issuccess	= false;
							m_ResultData.message	= CallBackResultData.eMessage.None;
						}


						m_StepReq	= RequestFix( eStep.STEP_EXITSTART );
						break;
					}
				}
				break;


			// スレッド削除
			case eStep.REQ_DELETETHREAD:
				// The confirmation label 624 gets an empty %1 argument.
				m_StepReq	= m_DialogWindow.StartDialog_YesNo_AutoSize(
					  eStep.REQ_DELETETHREAD_YES
					, eStep.REQ_DELETETHREAD_NO
					, new Label_Id_And_Args(
						  624
						, ""
					  )						// %1
					, Render2DManager.eLayer.TOP
					, null
				);
				break;
			// スレッド削除:はい
			case eStep.REQ_DELETETHREAD_YES:
				// "Yes" goes straight to the network step with no extra sound, unlike comment
				// deletion.
				m_StepReq	= eStep.REQ_DELETETHREAD_NET;
				break;
			// スレッド削除:いいえ
			case eStep.REQ_DELETETHREAD_NO:
				// REQ_DELETETHREAD 以前へ戻す
				m_StepReq	= RequestFix( eStep.VIEW_ACTION );
				break;




			// スレッド削除:処理中
			case eStep.REQ_DELETETHREAD_NET:
				// Deletes the thread chosen when the request was stored.
				m_CallBack.Req_BbsNet_DeleteThread(
					  m_Req_DeleteThread_Param.m_ResultData
					, m_WorkData
					, m_Req_DeleteThread_Param.m_Data_ListIndex
				);
				m_StepReq	= m_LayoutDataStepManager.EndWaitNet( eStep.REQ_DELETETHREAD_NET_END, m_CallBack.IsBusy_Net );
				break;
			// スレッド削除:通信処理終了
			case eStep.REQ_DELETETHREAD_NET_END:
				// ステップ終了
				m_Exit_FadeKey		= "FADEKEY_FADEOUT";
				m_Exit_DelayCount	= -1;

				// 返却データ
				if( m_ResultData != null ) {
					// After deleting the thread the screen closes instead of refetching, and
					// reports success whatever the network result was.
					m_ResultData.issuccess	= true;
					m_ResultData.message	= CallBackResultData.eMessage.None;
				}


				m_StepReq	= RequestFix( eStep.STEP_EXITSTART );
				break;


			// 書込コメント削除
			case eStep.REQ_DELETEWRITECOMMENT:
				// The two trailing sound arguments are passed to the dialog manager.
				m_StepReq	= m_DialogWindow.StartDialog_YesNo_AutoSize(
					  eStep.REQ_DELETEWRITECOMMENT_YES
					, eStep.REQ_DELETEWRITECOMMENT_NO
					, new Label_Id_And_Args( 625 )						// 書き込みコメントを削除しますか?
					, Render2DManager.eLayer.TOP
					, null
					, ComSound.eSeList.NONE
					, ComSound.eSeList.OTHER_DECIDE_LIGHT
				);
				break;
			// 書込コメント削除:はい
			case eStep.REQ_DELETEWRITECOMMENT_YES:
				// This step plays the light decide sound itself before deleting.
				Req_PlaySound( new CallBackSoundData( ComSound.eSeList.OTHER_DECIDE_LIGHT ) );
				m_StepReq	= eStep.REQ_DELETEWRITECOMMENT_NET;
				break;
			// 書込コメント削除:いいえ
			case eStep.REQ_DELETEWRITECOMMENT_NO:
				// REQ_DELETEWRITECOMMENT 以前へ戻す
				m_StepReq	= RequestFix( eStep.VIEW_ACTION );
				break;


			// 書込コメント削除:処理中
			case eStep.REQ_DELETEWRITECOMMENT_NET:
				// 書込コメント削除を要求する
				m_CallBack.Req_BbsNet_DeleteWriteComment(
					  m_Req_DeleteWriteComment_Param.m_ResultData
					, m_WorkData
					, m_Req_DeleteWriteComment_Param.m_Data_ListIndex_1
					, m_Req_DeleteWriteComment_Param.m_Data_ListIndex_2
				);
				// Like the other network steps, the layout step manager waits on IsBusy_Net before
				// moving to the NET_END step.
				m_StepReq	= m_LayoutDataStepManager.EndWaitNet( eStep.REQ_DELETEWRITECOMMENT_NET_END, m_CallBack.IsBusy_Net );
				break;
			// 書込コメント削除:通信処理終了
			case eStep.REQ_DELETEWRITECOMMENT_NET_END:
				// 書き込みコメント一覧の取り直し
				m_StepReq	= RequestFix( eStep.VIEW_START );
				break;


			// ユーザープロフィール
			case eStep.REQ_USERPROFILE:
				// No check happens here; the profile dialog opens on the next frame.
				m_StepReq = eStep.REQ_USERPROFILE_VIEW;
				break;
			// ユーザープロフィール:表示
			case eStep.REQ_USERPROFILE_VIEW:
				// m_Layer + 1 is the next layer value in the enum, so the profile dialog draws
				// above this screen.
				m_StepReq = m_DialogWindow.StartDialog_UserInfo(
					  eStep.REQ_USERPROFILE_VIEW_END
					, m_Req_UserProfile_Param.m_UserId
					, true
					, m_Layer + 1				// スレッドよりは上に表示する必要がある
					, null						// コールバックを受け取らない
				);
				break;
			// ユーザープロフィール:表示 終了
			case eStep.REQ_USERPROFILE_VIEW_END:
				// 書き込みコメント一覧の取り直し
				m_StepReq	= RequestFix( eStep.VIEW_START );
				break;
			}


			// レイアウト情報
			if( m_LayoutData != null ) {
				// The layout update runs after the step logic on every active frame, with the
				// caller's UI flag.
				m_LayoutData.ContMain( uic_flag );
			}


			// 通信関係の更新
			m_CallBack.ContNetMain();
		}

		// True means the menu is still active this frame, including the frame in which it moves
		// back to NONE.
		return true;
	}
#endregion
}
