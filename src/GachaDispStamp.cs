/*
 * Drives a gacha stamp-card screen as a per-frame step machine, from first display until it
 * closes. A caller starts it with DispStart, then calls ContMain and ContGuiMain every frame, and
 * polls IsBusy until it reports idle. ContMain loads the layout, fetches the stamp list when
 * needed, and plays the open, bonus and stamp animations before it enables input. User actions
 * come back through the Req_* methods, each of which only stores a pending parameter object.
 * VIEW_ACTION later picks one pending request by priority and runs its step chain, which always
 * ends in RequestFix to clear that request and go back to a view or exit step. The static
 * GachaTool last-view records and the shared work data are both read and changed along the way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The layout object gets this instance as its callback target through these interfaces, so user
/// actions arrive as Req_* calls while ContMain is running.
/// </summary>
public class GachaDispStamp : IGachaLayoutDataStampItem, IGachaLayoutDataStampRoot, ILayoutDataReturnButton
{
	// クラス名
	public const string s_MyClassName = "GachaDispStamp";
	
	// 外からもらったデータ
	private GachaTool.GachaWorkData m_WorkData;// 作業データ
	/// <summary>
	/// Assigned by DispStart and cleared by EndStartClear. It is filled only on the return and
	/// reward-list paths, and every write is guarded by a null check.
	/// </summary>
	private CallBackResultData m_ResultData;// 結果を次のパラメータとして渡して戻ってくれるよう要求
	private ComDisp2DDefaultCallBack m_CallBack;// 基本コールバック

	// なかで作ったもの
	private LayoutData_DialogStepManager< eStep > m_DialogWindow;// ダイアログ選択肢のワーク
	/// <summary>
	/// Rebuilt each time STEP_LOAD starts. SetFinish and EndStartClear drop it, and the reward
	/// network steps use it to wait for the API.
	/// </summary>
	private LayoutDataStepManager< eStep > m_LayoutDataStepManager;// レイアウトデータのステップ管理

	// シーケンスで使うデータ
	private eStep m_Step = eStep.NONE;// ステップ
	/// <summary>
	/// Step changes are written here and applied at the top of the next ContMain call. A change
	/// therefore takes effect one frame later and always restarts at substep 0.
	/// </summary>
	private eStep m_StepReq = eStep.NONE;// リクエストステップ
	/// <summary>
	/// NUM is only a placeholder here. The constructor replaces it, and the value is applied to the
	/// layout when that layout is created in STEP_LOAD.
	/// </summary>
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;// 描画レイヤ
	private int m_SubStep = 0;// サブステップ
	/// <summary>
	/// When set, m_SubStep goes up by one at the start of the next ContMain. If a step change
	/// happens in the same frame, the reset to 0 wins.
	/// </summary>
	private bool m_SubStepReq = false;// サブステップのリクエスト
	private GachaLayoutDataStampRoot m_LayoutData = null;// データ
	/// <summary>
	/// Makes the open animation start only once per display. REQ_RETURNBUTTON and EndStartClear
	/// clear it so the close animation also plays only once.
	/// </summary>
	private bool m_DispLayout = false;// アニメを設定した
	private bool m_NomalMode = false;// ノーマルモードで起動したかのフラグ
	/// <summary>
	/// A value of -1 means there is no scroll position to restore. VIEW_ACTION uses the value once
	/// and then resets it to -1.
	/// </summary>
	private float m_ScrollBarValue = -1f;
	/// <summary>
	/// Set in VIEW_ACTION substep 10 and turned into a Req_StampAll in substep 11. That conversion
	/// happens after the completion check, so a completion request is handled first.
	/// </summary>
	private bool m_StampAllRequest = false;// スタンプ全送りのリクエストがあるかどうか
	/// <summary>
	/// When null, STEP_EXITSTART skips FadeCheck and goes straight to STEP_EXITWAIT. The return
	/// path sets a key before exiting.
	/// </summary>
	private string m_Exit_FadeKey = null;// 閉じるのフェードキー
	private int m_Exit_DelayCount = 0;// 閉じるのまち時間

	// リクエストデータ
	private delegate void Call_RequestFix();
	/// <summary>
	/// Holds the reset method of the request that is running now. StartRequest records it and
	/// RequestFix invokes it.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix = null;
	/// <summary>
	/// A non-null parameter object means that request is pending. VIEW_ACTION checks these fields
	/// in a fixed priority order.
	/// </summary>
	private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
	private Req_RewardOld_Param m_Req_RewardOld_Param = null;
	private Req_RewardGet_Param m_Req_RewardGet_Param = null;
	private Req_RewardCheck_Param m_Req_RewardCheck_Param = null;
	private Req_Complete_Param m_Req_Complete_Param = null;
	private Req_StampAll_Param m_Req_StampAll_Param = null;

	// コンストラクタ
	public GachaDispStamp(GachaTool.GachaWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		// 外からもらったデータ
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		// なかで作ったもの
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
		// シーケンスで使うデータ
		m_Layer = a_layer;
		m_LayoutData = null;
		m_LayoutDataStepManager = null;
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;
		// 開始時クリア
		EndStartClear();
	}

	// リクエスト開始
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		// レイアウトデータの入力を受け取らないようにする
		if(m_LayoutData != null)
		{
			// Input stays off for the whole request flow. The only place it is switched back on is
			// the end of VIEW_ACTION substep 11.
			m_LayoutData.SetInput(false);
		}

		// 受け取り関数を記録しておいて
		m_Call_RequestFix = null;
		// Setting the delegate to null first means only one reset can be chained at a time.
		m_Call_RequestFix += a_callback;
		// ステップ戻りを返す
		return a_step_to;
	}
	// リクエスト修正
	private eStep RequestFix(eStep a_step_to)
	{
		// レイアウトデータの入力を受け取らないようにする
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}

		// 受け取り関数を呼び出して
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		// ステップ戻りを返す
		return a_step_to;
	}

	// サウンドリクエスト
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		// Layout sound requests go straight to the shared callback and do not go through the step
		// machine.
		m_CallBack.PlaySound(a_sounddata);
	}

	// リクエスト：Req_ReturnButton初期化
	private void Req_ReturnButton_Reset(){ m_Req_ReturnButton_Param = null; }
	// リクエスト：Req_ReturnButton
	public void Req_ReturnButton()
	{
		// The first call wins. Later calls while this request is pending are ignored.
		if(m_Req_ReturnButton_Param == null)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}
	/// <summary>
	/// Carries no data. Its presence alone marks a pending return.
	/// </summary>
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param(){}
	}
	// リクエスト：Req_RewardOld初期化
	private void Req_RewardOld_Reset(){ m_Req_RewardOld_Param = null; }
	// リクエスト：Req_RewardOld
	public void Req_RewardOld(int a_data_listindex)
	{
		if(m_Req_RewardOld_Param == null)
		{
			// If the request is already pending, the first list index is kept. Each request gets a
			// new CallBackResultData of its own.
			m_Req_RewardOld_Param = new Req_RewardOld_Param(new CallBackResultData(), a_data_listindex);
		}
	}
	private class Req_RewardOld_Param
	{
		public CallBackResultData m_ResultData;
		/// <summary>
		/// The -1 default is always replaced by the constructor argument.
		/// </summary>
		public int m_Data_ListIndex = -1;
		public Req_RewardOld_Param(CallBackResultData a_resultdata, int a_data_listindex)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	// リクエスト：Req_RewardGet初期化
	private void Req_RewardGet_Reset(){ m_Req_RewardGet_Param = null; }
	// リクエスト：Req_RewardGet
	public void Req_RewardGet(int a_data_listindex)
	{
		if(m_Req_RewardGet_Param == null)
		{
			// The index chooses the entry in the Nomal or Event reward list in REQ_REWARDGET_NET.
			// The result object here goes to the network call.
			m_Req_RewardGet_Param = new Req_RewardGet_Param(new CallBackResultData(), a_data_listindex);
		}
	}
	private class Req_RewardGet_Param
	{
		public CallBackResultData m_ResultData;
		public int m_Data_ListIndex = -1;
		public Req_RewardGet_Param(CallBackResultData a_resultdata, int a_data_listindex)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	// リクエスト：Req_RewardCheck初期化
	private void Req_RewardCheck_Reset(){ m_Req_RewardCheck_Param = null; }
	// リクエスト：Req_RewardCheck
	public void Req_RewardCheck(int a_data_listindex)
	{
		if(m_Req_RewardCheck_Param == null)
		{
			// Built the same way as the reward-get request. Its chain only differs in the
			// checkmode value written at the end.
			m_Req_RewardCheck_Param = new Req_RewardCheck_Param(new CallBackResultData(), a_data_listindex);
		}
	}
	private class Req_RewardCheck_Param
	{
		public CallBackResultData m_ResultData;
		public int m_Data_ListIndex = -1;
		public Req_RewardCheck_Param(CallBackResultData a_resultdata, int a_data_listindex)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	// リクエスト：Req_Complete初期化
	private void Req_Complete_Reset(){ m_Req_Complete_Param = null; }
	// リクエスト：Req_Complete
	public void Req_Complete()
	{
		if(m_Req_Complete_Param == null)
		{
			// Queued both from outside and by VIEW_ACTION itself after the stamp animation detects
			// a new card or a completion.
			m_Req_Complete_Param = new Req_Complete_Param(new CallBackResultData());
		}
	}
	private class Req_Complete_Param
	{
		public CallBackResultData m_ResultData;
		public Req_Complete_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}
	// リクエスト：Req_StampAll初期化
	private void Req_StampAll_Reset(){ m_Req_StampAll_Param = null; }
	// リクエスト：Req_StampAll
	public void Req_StampAll()
	{
		if(m_Req_StampAll_Param == null)
		{
			// Also queued internally when m_StampAllRequest is set during VIEW_ACTION.
			m_Req_StampAll_Param = new Req_StampAll_Param(new CallBackResultData());
		}
	}
	private class Req_StampAll_Param
	{
		public CallBackResultData m_ResultData;
		public Req_StampAll_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}
	
	// 初期化開始
	public void InitStart()
	{
	}
	// 閉じる
	public void SetFinish()
	{
		// Releases the layout but leaves m_Step and m_StepReq unchanged.
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}
	// コンストラクタの開始を疑似再現
	private void EndStartClear()
	{
		// なかで作ったもの
		m_DispLayout = false;
		// Resets everything that belongs to a single display. It runs from the constructor, from
		// DispStart before new inputs are stored, and from STEP_EXITWAIT once closing has
		// finished.
		m_ResultData = null;
		m_Call_RequestFix = null;
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
		// リクエストデータ
		Req_ReturnButton_Reset();
		Req_RewardOld_Reset();
		Req_RewardGet_Reset();
		Req_RewardCheck_Reset();
		Req_Complete_Reset();
		Req_StampAll_Reset();
	}

	// 強制無効化設定
	public void SetMustDisableEvent(bool a_flag)
	{
		if(m_LayoutData != null)
		{
			// Forwarded only while a layout exists. Without one, the flag is not stored anywhere.
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	// レイヤ設定
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// 記録
		m_Layer = a_layer;
		// 描画中なら反映
		if(m_LayoutData != null)
		{
			// When no layout exists yet, the recorded layer is used when STEP_LOAD creates one.
			m_LayoutData.SetLayer(a_layer);
		}
	}

	// 開始
	public bool DispStart(CallBackResultData a_resultdata, bool a_nomalmode, float a_scrollbarvalue)
	{
		// 起動していなければ
		if( (m_StepReq == eStep.NONE) &&
			(m_Step == eStep.NONE) )
		{
			// コンストラクタの代わり
			m_StepReq = eStep.STEP_LOAD;
			// 開始時クリア
			EndStartClear();
			// 外からもらったデータ
			m_ResultData = a_resultdata;
			// Reached only when both step fields are NONE, so a second DispStart call while
			// running returns false. The mode flag decides whether the Nomal or the Event stamp
			// data and last-view record are used.
			m_NomalMode = a_nomalmode;
			// Used once when the list is first shown, then reset to -1.
			m_ScrollBarValue = a_scrollbarvalue;
			// 開始
			return true;
		}
		// 開始できない
		return false;
	}

	// ビジーチェック
	public bool IsBusy(bool a_complete_stop)
	{
		// 動いていないならビジーじゃない
		if( (m_StepReq == eStep.NONE) &&
			(m_Step == eStep.NONE) )
		{
			// Idle when both the current and the requested step are NONE. During STEP_EXITWAIT the
			// result depends on the argument: with false the caller treats the screen as gone
			// while the layout is still disabling, and with true it waits for EndStartClear.
			return false;
		}
		// 終了中でこちらのフラグが有効でない場合
		if( (m_Step == eStep.STEP_EXITWAIT) &&
			!a_complete_stop )
		{
			// いないと認識する
			return false;
		}
		else
		{
			// それ以外はビジー
			return true;
		}
	}

	// 常時メイン
	public void ContGuiMain()
	{
		// ダイアログ操作
		m_DialogWindow.Action_GuiMain();
		// レイアウトデータ
		if(m_LayoutData != null)
		{
			// GUI-phase update. The step logic runs only in ContMain.
			m_LayoutData.ContGuiMain();
		}
	}

	// 常時メイン
	public bool ContMain(bool a_uic_flag)
	{
		// SEを止めるフラグを受け取った
		bool se_flag = a_uic_flag;
		// サブステップへの変更リクエストが立っていたら
		if(m_SubStepReq){
			// Substep requests are applied before step changes. For example, substep 11 may set
			// both m_SubStepReq and a new m_StepReq: next frame the substep first becomes 12, then
			// the step change resets it to 0.
			m_SubStepReq = false;
			// サブステップ前処理
			m_SubStep++;
		}

		// ステップ変更リクエストがあったら
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			// ステップ前処理
			m_SubStep = 0;
		}

		// 動いていないならなにもしない
		if(m_Step == eStep.NONE)
		{
			// Returning here skips both the layout ContMain and ContNetMain.
			return false;
		}

		// エラーページへのジャンプ待ちリクエスト
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		// Every case either sets m_StepReq or m_SubStepReq to move on, or breaks so it can check
		// again next frame.
		switch(m_Step)
		{
		case eStep.STEP_EXITSTART :
			// Substep 0 starts the exit. If a fade is already running, it tries again next frame.
			if(m_SubStep == 0)
			{
				// 既にフェード中ならあきらめる
				if(Fader.ChkFadeNow()){ break; }
				// フェードのキー
				bool fade_flag = false;
				// FadeCheck sets fade_flag from the key. DisableStart gets that flag together with
				// the stored delay count.
				if(m_Exit_FadeKey != null)
				{
					// フェードの代行
					m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fade_flag);
					// フェードアウトする場合
					if(m_LayoutData != null){ m_LayoutData.DisableStart(fade_flag, m_Exit_DelayCount); }
				}
				else
				{
					// フェードアウトしない
				}

				// フェードフラグ
				if(fade_flag)
				{
					// サブステップへのリクエスト
					m_SubStepReq = true;
				}
				else
				{
					// 終了待ちへ
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			else if(m_SubStep == 1)
			{
				// フェードが終わるまでまつ
				if(Fader.ChkFadeNow()){ break; }
				// 終了待ちへ
				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;
		// Waits until the layout has finished disabling. EndStartClear then releases it, and NONE
		// makes IsBusy report idle.
		case eStep.STEP_EXITWAIT :
			// レイアウトデータ操作
			if( (m_LayoutData != null) &&
				m_LayoutData.IsDisableNow() ){ break; }
			// 破棄を自分に任せた
			// 開始時クリア
			EndStartClear();
			// なにもしない
			m_StepReq = eStep.NONE;
			break;

		// Dialog steps store the step returned by StartDialog_Ok_AutoSize. This case then lets the
		// dialog manager update m_StepReq by reference.
		case eStep.STEP_DIALOGWAIT :
			// 選択肢ダイアログ操作
			m_DialogWindow.Action_Main(ref m_StepReq);
			break;

		// Passes m_StepReq by reference so the layout step manager can change it.
		case eStep.STEP_LAYOUTACTION :
			// レイアウトデータ
			if(m_LayoutDataStepManager != null){ m_LayoutDataStepManager.Action(ref m_StepReq); }
			break;

		case eStep.STEP_LOAD :
			// Substep 0 creates the layout only if none exists yet. Substep 1 waits for the fade,
			// network traffic and layout initialisation before moving to STEP_INIT.
			if(m_SubStep == 0)
			{
				if(m_LayoutData == null)
				{
					Layout2TouchManager touch_manager = null;
					m_CallBack.GetTouchManager(s_MyClassName, ref touch_manager);

					// The layout is created on the recorded layer with this instance as its
					// callback target.
					m_LayoutData = new GachaLayoutDataStampRoot(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), touch_manager);
					m_LayoutData.InitStart();
				}
				// ステップ管理初期化
				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);
				// 独自待ち
				m_SubStepReq = true;
			}
			else if(m_SubStep == 1)
			{
				if(Fader.ChkFadeNow()){ break; }
				if(m_CallBack.IsBusy_Net()){ break; }
				if( (m_LayoutData != null) &&
					m_LayoutData.IsInitNow() ){ break; }
				// 初期化開始
				m_StepReq = eStep.STEP_INIT;
			}
			break;
		
		case eStep.STEP_INIT :
			// Runs once per display. It clears the stamp-all flag so a request from an earlier run
			// cannot carry over.
			if(m_SubStep == 0)
			{
				// 表示開始
				m_StepReq = eStep.VIEW_START;
				// ウィンドウ展開SE再生
				m_CallBack.PlaySound(new CallBackSoundData(ComSound.eSeList.WINDOW_ON));
				// 各種フラグクリア
				m_StampAllRequest = false;
			}
			break;

		// Substep 0 may start a stamp-list fetch. Substep 1 waits for the fade and the network,
		// starts the open animation once, and then enters VIEW_ACTION.
		case eStep.VIEW_START :
			if(m_SubStep == 0)
			{
				// ガチャスタンプリストを取ってないなら取る
				if(	!m_WorkData.m_Need_GachaStampList_Wait &&
					m_WorkData.m_Need_GachaStampList )
				{
					// The fetch runs only when a refresh is needed and the wait flag is clear.
					// VIEW_ACTION substep 11 clears that flag, and REQ_COMPLETE_VIEW_END asks for
					// a refresh again.
					m_CallBack.Req_GachaNet_GetGachaStampList(new CallBackResultData(), m_WorkData);
				}
				// 独自待ち
				m_SubStepReq = true;
			}
			else if(m_SubStep == 1)
			{
				if(Fader.ChkFadeNow()){ break; }
				if(m_CallBack.IsBusy_Net()){ break; }
				if(!m_DispLayout)
				{
					m_DispLayout = true;
					// アニメオン
					if(m_LayoutData != null){ m_LayoutData.SetDisp_SetOpenAnime(); }
				}
				m_StepReq = eStep.VIEW_ACTION;
			}
			break;

		case eStep.VIEW_ACTION :
			// Substeps run in this order: 0 shows the list, 1 waits for the open animation, 2 and
			// 3 handle the bonus animation, 10 starts the stamp animation, and 11 waits for it.
			// From 12 onward only the request dispatch below runs.
			if(m_SubStep == 0)
			{
				// フェードインする
				bool fade_flag = false;
				// Fades in only when FadeCheck allows it and the screen is currently faded out.
				m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref fade_flag);
				if(	fade_flag &&
					Fader.ChkFadeOut() )
				{
					Fader.StartFadeIn();
				}
				if(m_LayoutData != null){ m_LayoutData.SetDisp( true, m_NomalMode, m_ScrollBarValue ); }
				// The restored scroll position is used only once. Later SetDisp calls pass -1.
				m_ScrollBarValue = -1f;
				// アニメチェック用の1フレームスキップ
				m_SubStepReq = true;
			}
			else if(m_SubStep == 1)
			{
				// レイアウトアニメ
				if(m_LayoutData != null)
				{
					if(m_LayoutData.SetDisp_IsAnime()){ break; }
					m_LayoutData.SetDisp( true, m_NomalMode, -1f );
				}
				// 独自待ち
				m_SubStepReq = true;
			}
			else if(m_SubStep == 2)
			{
				// ガチャの保存データのおもらしポイント倍率
				float apply_stamp_point_rate = 1f;
				// The stored rate is read and then reset to 1, so that leaving and reopening does
				// not replay the bonus.
				if(m_NomalMode)
				{
					// ノーマルモードなら
					apply_stamp_point_rate = GachaTool.s_LastView_Nomal.m_Gacha_Apply_StampPointRate;
					GachaTool.s_LastView_Nomal.m_Gacha_Apply_StampPointRate = 1f;// スムーズに消費データを減らしたいので、一旦戻し
				}
				else
				{
					// イベントモードなら
					apply_stamp_point_rate = GachaTool.s_LastView_Event.m_Gacha_Apply_StampPointRate;
					GachaTool.s_LastView_Event.m_Gacha_Apply_StampPointRate = 1f;// スムーズに消費データを減らしたいので、一旦戻し
				}
				
				// A rate of 1.5, for example, plays the bonus animation in substep 3. A rate of 1
				// or less sets substep 10 directly with no request flag, so substep 10 runs on the
				// next frame.
				if(apply_stamp_point_rate > 1f)
				{
					if(m_LayoutData != null){ m_LayoutData.SetDisp_BonusAnime_Start(apply_stamp_point_rate); }
					m_SubStepReq = true;
				}
				else
				{
					// スキップ
					m_SubStep = 10;
				}
			}
			else if(m_SubStep == 3)
			{
				// レイアウトアニメ
				if(m_LayoutData != null)
				{
					// Keeps waiting for as long as the update returns false.
					if(!m_LayoutData.SetDisp_BonusAnime_Update()){ break;}
				}
				// 最後でかぶせてサブステップにジャンプ
				m_SubStep = 10;
			}
			else if(m_SubStep == 10)
			{
				// 新アニメを見せるので、ガチャ画面を開いた瞬間に開いた新規カードのデータをここで無効化しておく
				if(m_NomalMode){ GachaTool.s_LastView_Nomal.m_Notice_Stamp = false; }
				else{ GachaTool.s_LastView_Event.m_Notice_Stamp = false; }
				// 全送りの上限だったらポイントアニメ用予約を入れる
				if(m_NomalMode)
				{
					// Queues a stamp-all only when the points changed since the last view and have
					// reached the maximum. For example, last view 80, now 100 with a maximum of
					// 100 queues it, while 100 with no change does not.
					if( (m_WorkData.m_GachaStampData_Nomal != null) &&
						(GachaTool.s_LastView_Nomal.m_Point != m_WorkData.m_GachaStampData_Nomal.m_Point) &&
						(m_WorkData.m_GachaStampData_Nomal.m_Point >= m_WorkData.m_GachaStampData_Nomal.m_NeedPoint_Max) )
					{
						m_StampAllRequest = true;
					}
				}
				else
				{
					if( (m_WorkData.m_GachaStampData_Event != null) &&
						(GachaTool.s_LastView_Event.m_Point != m_WorkData.m_GachaStampData_Event.m_Point) &&
						(m_WorkData.m_GachaStampData_Event.m_Point >= m_WorkData.m_GachaStampData_Event.m_NeedPoint_Max) )
					{
						m_StampAllRequest = true;
					}
				}

				// おもらし演出を通常のスタンプアニメに含めてしまう（上記のアニメ予約は、ボーナスポイントが絡む場合があるので、アニメが複雑になりすぎて含められそうもない）
				// レイアウトアニメ
				if(m_LayoutData != null)
				{
					// スタンプアニメを開始する
					m_LayoutData.SetDisp_StampAnime_Start();
				}
				// 独自待ち
				m_SubStepReq = true;
			}
			else
			{
				// Substep 11 waits for the stamp animation to end. It then queues Req_Complete
				// only when the last-view record says ExistReward and the current data says
				// NewCard or Complete. That type is copied into the record so the completion is
				// announced once.
				if(m_SubStep == 11)
				{
					// スタンプアニメ
					if( (m_LayoutData != null) &&
						m_LayoutData.SetDisp_StampAnime_IsBusy() )
					{
						// スタンプアニメを更新して
						if(m_LayoutData.SetDisp_StampAnime_Update())
						{
							// レイアウトアニメ更新
							m_LayoutData.SetDisp( true, m_NomalMode, -1f );
						}
						// アニメ待ち
						break;
					}

					// レイアウトタイプ判定と演出制御
					if(m_NomalMode)
					{
						// 保存データから前回画面データに情報がいつの間にかコピーされている
						// まだ通知していない場合のみ演出する
						if(GachaTool.s_LastView_Nomal.m_CompleteType == GachaTool.GachaStampListItem.CompleteType.ExistReward)
						{
							// 直接かえられているときがあるので、それまでに入らないことは無さそうだし、１件のみなので、直接代入で行こう
							if(m_WorkData.m_GachaStampData_Nomal.m_CompleteType == GachaTool.GachaStampListItem.CompleteType.NewCard)
							{
								// 新規カードゲットなら、コンプリート演出のリクエスト
								Req_Complete();
								// 当たった情報を保存しておく
								GachaTool.s_LastView_Nomal.m_CompleteType = m_WorkData.m_GachaStampData_Nomal.m_CompleteType;
							}
							else if(m_WorkData.m_GachaStampData_Nomal.m_CompleteType == GachaTool.GachaStampListItem.CompleteType.Complete)
							{
								// コンプリート演出中は、通常アニメを再生しないように独自演出として置いておく
								Req_Complete();
								// 当たった情報を保存しておく
								GachaTool.s_LastView_Nomal.m_CompleteType = m_WorkData.m_GachaStampData_Nomal.m_CompleteType;
							}
						}
					}
					else
					{
						// 保存データから前回画面データに情報がいつの間にかコピーされている
						// まだ通知していない場合のみ演出する
						if(GachaTool.s_LastView_Event.m_CompleteType == GachaTool.GachaStampListItem.CompleteType.ExistReward)
						{
							// 直接かえられているときがあるので、それまでに入らないことは無さそうだし、１件のみなので、直接代入で行こう
							if(m_WorkData.m_GachaStampData_Event.m_CompleteType == GachaTool.GachaStampListItem.CompleteType.NewCard)
							{
								// 新規カードゲットなら、コンプリート演出のリクエスト
								Req_Complete();
								// 当たった情報を保存しておく
								GachaTool.s_LastView_Event.m_CompleteType = m_WorkData.m_GachaStampData_Event.m_CompleteType;
							}
							else if(m_WorkData.m_GachaStampData_Event.m_CompleteType == GachaTool.GachaStampListItem.CompleteType.Complete)
							{
								// コンプリート演出中は、通常アニメを再生しないように独自演出として置いておく
								Req_Complete();
								// 当たった情報を保存しておく
								GachaTool.s_LastView_Event.m_CompleteType = m_WorkData.m_GachaStampData_Event.m_CompleteType;
							}
						}
					}

					// 全受け取り可能状態にする
					m_WorkData.m_Need_GachaStampList_Wait = false;

					// スタンプ全送りリクエストあったら
					if(m_StampAllRequest)
					{
						// Turned into a request here, after any Req_Complete. The dispatch order
						// then runs the completion first and the stamp-all later.
						m_StampAllRequest = false;
						Req_StampAll();
					}

					// This is the only place where input is turned back on after StartRequest
					// turned it off.
					if(m_LayoutData != null)
					{
						// レイアウトデータの入力を受け取るようにする
						m_LayoutData.SetInput(true);
					}

					// サブステップ更新
					m_SubStepReq = true;
				}

				// ジャンプリクエスト予約
				if( ComDisp2DJumpSceneRequest.IsRequest() ||
					ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					// A pending scene jump or error page forces a return request, and a return
					// request has the highest priority.
					Req_ReturnButton();
				}

				// Only one request is dispatched per frame, checked in this order. Requests that
				// lose stay pending until a later VIEW_ACTION pass after RequestFix.
				if(m_Req_ReturnButton_Param != null)
				{
					// ステップ戻りを返す
					m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
				}
				else if(m_Req_RewardOld_Param != null)
				{
					// ステップ戻りを返す
					m_StepReq = StartRequest(eStep.REQ_REWARDOLD, Req_RewardOld_Reset);
				}
				else if(m_Req_RewardGet_Param != null)
				{
					// ステップ戻りを返す
					m_StepReq = StartRequest(eStep.REQ_REWARDGET, Req_RewardGet_Reset);
				}
				else if(m_Req_RewardCheck_Param != null)
				{
					// ステップ戻りを返す
					m_StepReq = StartRequest(eStep.REQ_REWARDCHECK, Req_RewardCheck_Reset);
				}
				else if(m_Req_Complete_Param != null)
				{
					// ステップ戻りを返す
					m_StepReq = StartRequest(eStep.REQ_COMPLETE, Req_Complete_Reset);
				}
				else if(m_Req_StampAll_Param != null)
				{
					// ステップ戻りを返す
					m_StepReq = StartRequest(eStep.REQ_STAMPALL, Req_StampAll_Reset);
				}
				else
				{
					// どれでもないので、なにもしない
				}
			}
			break;

		// Starts the close animation only if the list is still shown.
		case eStep.REQ_RETURNBUTTON :
			// 描画OFF
			if(m_DispLayout)
			{
				m_DispLayout = false;
				if(m_LayoutData != null){ m_LayoutData.SetDisp_SetCloseAnime(); }
			}
			// 独自待ち
			m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			break;

		case eStep.REQ_RETURNBUTTON_WAIT :
			// Once the close animation ends, the exit uses this fade key with a delay count of -1,
			// and the result reports success. RequestFix then clears the return request.
			if( (m_LayoutData != null) &&
				m_LayoutData.SetDisp_IsAnime() ){ break; }
			// 一旦閉じる
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			// 戻りに結果を入れる
			if(m_ResultData != null)
			{
				// リクエスト管理
				m_ResultData.issuccess = true;
				// 次のシーンの変更のリクエスト
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			// 終了開始
			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;

		case eStep.REQ_REWARDOLD :
			// 過去のだよ画面
			m_StepReq = eStep.REQ_REWARDOLD_VIEW;
			break;
		// Shows a single OK dialog, then returns to VIEW_ACTION substep 0, which replays the
		// display animations.
		case eStep.REQ_REWARDOLD_VIEW :
			// ダイアログ
			m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize( eStep.REQ_REWARDOLD_VIEW_END, null, new Label_Id_And_Args(417, null), Render2DManager.eLayer.TOP, null );
			break;
		case eStep.REQ_REWARDOLD_VIEW_END :
			// 見たらもとにもどす
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;

		case eStep.REQ_REWARDGET :
			// 受け取りチェック
			m_StepReq = eStep.REQ_REWARDGET_NET;
			break;
		case eStep.REQ_REWARDGET_NET :
			{
				// The index comes from the stored request. A null entry skips the API call but
				// still goes through the network wait.
				GachaTool.GachaStampRewardGroupItem reward_item = null;
				if(m_NomalMode)
				{
					reward_item = m_WorkData.m_GachaStampData_Nomal.m_RewardList[m_Req_RewardGet_Param.m_Data_ListIndex];
				}
				else
				{
					reward_item = m_WorkData.m_GachaStampData_Event.m_RewardList[m_Req_RewardGet_Param.m_Data_ListIndex];
				}

				if(reward_item != null)
				{
					m_CallBack.Req_GachaNet_GetGachaStampRewardDetailList(m_Req_RewardGet_Param.m_ResultData, m_WorkData, reward_item.m_GachaStampId, reward_item.m_NeedPoint_End, reward_item.m_GachaStampRewardDetailListId);
				}
				// APIリクエストのWaitをする
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_REWARDGET_NET_END, m_CallBack.IsBusy_Net);
			}
			break;
		case eStep.REQ_REWARDGET_NET_END :
			// 戻りに結果を入れる
			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.scenechange = CallBackResultData.eSceneChange.SelList_SelectGachaStampReward;
				// checkmode 0 marks a reward claim. The scroll value is truncated to an int, for
				// example 12.7 becomes 12.
				m_ResultData.result_indexlist = new Dictionary< string, int >();
				m_ResultData.result_indexlist["checkmode"] = 0;
				m_ResultData.result_indexlist["scrollbarvalue"] = (int)m_LayoutData.GetScrollBarValue();
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			// ジャンプ
			Req_ReturnButton();
			// スタンプを見る画面に戻す
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;

		case eStep.REQ_REWARDCHECK :
			// 提供割合チェック
			m_StepReq = eStep.REQ_REWARDCHECK_NET;
			break;
		case eStep.REQ_REWARDCHECK_NET :
			{
				GachaTool.GachaStampRewardGroupItem reward_item = null;
				if(m_NomalMode)
				{
					reward_item = m_WorkData.m_GachaStampData_Nomal.m_RewardList[m_Req_RewardCheck_Param.m_Data_ListIndex];
				}
				else
				{
					reward_item = m_WorkData.m_GachaStampData_Event.m_RewardList[m_Req_RewardCheck_Param.m_Data_ListIndex];
				}

				if(reward_item != null)
				{
					// Same lookup and wait as the reward claim, but it uses the check request's
					// index and result object.
					m_CallBack.Req_GachaNet_GetGachaStampRewardDetailList(m_Req_RewardCheck_Param.m_ResultData, m_WorkData, reward_item.m_GachaStampId, reward_item.m_NeedPoint_End, reward_item.m_GachaStampRewardDetailListId);
				}
				// APIリクエストのWaitをする
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_REWARDCHECK_NET_END, m_CallBack.IsBusy_Net);
			}
			break;
		case eStep.REQ_REWARDCHECK_NET_END :
			// 戻りに結果を入れる
			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.scenechange = CallBackResultData.eSceneChange.SelList_SelectGachaStampReward;
				m_ResultData.result_indexlist = new Dictionary< string, int >();
				// checkmode 1 separates this path from the reward claim, which writes 0.
				m_ResultData.result_indexlist["checkmode"] = 1;
				m_ResultData.result_indexlist["scrollbarvalue"] = (int)m_LayoutData.GetScrollBarValue();
				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			// ジャンプ
			Req_ReturnButton();
			// スタンプを見る画面に戻す
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;

		case eStep.REQ_COMPLETE :
			// コンプリートのダイアログをならす
			m_StepReq = eStep.REQ_COMPLETE_VIEW;
			break;
		case eStep.REQ_COMPLETE_VIEW :
			// おまけので表示を分ける
			GachaTool.GachaStampListItem.CompleteType complete_type = GachaTool.GachaStampListItem.CompleteType.ExistReward;
			if(m_NomalMode)
			{
				complete_type =  m_WorkData.m_GachaStampData_Nomal.m_CompleteType;
			}
			else
			{
				complete_type =  m_WorkData.m_GachaStampData_Event.m_CompleteType;
			}
			// タイプ判定
			if(complete_type == GachaTool.GachaStampListItem.CompleteType.NewCard)
			{
				// ダイアログ（獲得演出が終わったあと、カードゲット演出を出させるためにクローズアニメを入れる）
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize( eStep.REQ_COMPLETE_CLOSEANIME, null, new Label_Id_And_Args(418, null), Render2DManager.eLayer.TOP, null );
			}
			else if(complete_type == GachaTool.GachaStampListItem.CompleteType.Complete)
			{
				// Empty unless the current mode's data supplies text.
				string info = string.Empty;
				if(m_NomalMode)
				{
					info =  m_WorkData.m_GachaStampData_Nomal.m_Info;
				}
				else
				{
					info =  m_WorkData.m_GachaStampData_Event.m_Info;
				}
				// ダイアログ
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize( eStep.REQ_COMPLETE_VIEW_END, null, new Label_Id_And_Args(419, new object[]{ info }), Render2DManager.eLayer.TOP, null );
			}
			else
			{
				// スルーする
				m_StepReq = eStep.REQ_COMPLETE_VIEW_END;
			}
			break;
		// Substep 0 starts the close animation. Later substeps wait for it, hide the list, and
		// start the open animation again.
		case eStep.REQ_COMPLETE_CLOSEANIME :
			// クローズアニメ
			if(m_SubStep == 0)
			{
				// アニメを設定
				if(m_LayoutData != null){ m_LayoutData.SetDisp_SetCloseAnime(); }
				// 独自待ち
				m_SubStepReq = true;
			}
			else
			{
				// 終わるまで待つ
				if( (m_LayoutData != null) &&
					m_LayoutData.SetDisp_IsAnime() ){ break; }

				// 表示を消して、データを一から変更して、オープンアニメをかける
				// アニメが終わったら描画を戻す
				if(m_LayoutData != null){ m_LayoutData.SetDisp(false, m_NomalMode, -1f); }
				// アニメを設定
				if(m_LayoutData != null){ m_LayoutData.SetDisp_SetOpenAnime(); }

				// 次へ
				m_StepReq = eStep.REQ_COMPLETE_VIEW_END;
			}
			break;
		case eStep.REQ_COMPLETE_VIEW_END :
			// スタンプリストのAPIを叩くのをリクエストしておく
			m_WorkData.m_Need_GachaStampList = true;
			// 閉じずにもとにもどす
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;

		case eStep.REQ_STAMPALL :
			// スタンプ全送りのダイアログをならす
			m_StepReq = eStep.REQ_STAMPALL_VIEW;
			break;
		case eStep.REQ_STAMPALL_VIEW :
			// ダイアログ
			m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize( eStep.REQ_STAMPALL_VIEW_END, null, new Label_Id_And_Args(420, null), Render2DManager.eLayer.TOP, null );
			break;
		case eStep.REQ_STAMPALL_VIEW_END :
			// 閉じずにもとにもどす
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;
		}

		// レイアウトデータに常時更新を通知
		if(m_LayoutData != null){ m_LayoutData.ContMain( se_flag ); }
		// 通信上での常時メイン
		m_CallBack.ContNetMain();

		// 開始した
		return true;
	}
	
	// 動作ステップ
	private enum eStep
	{
		/// <summary>
		/// NONE means idle. DispStart, IsBusy and ContMain all test for it.
		/// </summary>
		NONE = 0,
		
		// 終了処理
		STEP_EXITSTART,
		STEP_EXITWAIT,

		// ボタン選択肢のステップ
		STEP_DIALOGWAIT,
		
		// レイアウトデータのステップ
		STEP_LAYOUTACTION,
		
		// 初期設定
		STEP_LOAD,
		STEP_INIT,
		
		// 一覧を有効にする
		VIEW_START,

		// ガチャ一覧
		VIEW_ACTION,

		// リクエスト戻りボタン
		REQ_RETURNBUTTON,
		REQ_RETURNBUTTON_WAIT,

		// リクエスト過去の報酬確認
		REQ_REWARDOLD,
		REQ_REWARDOLD_VIEW,
		REQ_REWARDOLD_VIEW_END,

		// リクエスト報酬受け取り
		REQ_REWARDGET,
		REQ_REWARDGET_NET,
		REQ_REWARDGET_NET_END,

		// リクエスト提供割合チェック
		REQ_REWARDCHECK,
		REQ_REWARDCHECK_NET,
		REQ_REWARDCHECK_NET_END,

		// リクエストコンプリート
		REQ_COMPLETE,// コンプリート演出へ切り替える
		REQ_COMPLETE_VIEW,
		REQ_COMPLETE_CLOSEANIME,
		REQ_COMPLETE_VIEW_END,

		// リクエストスタンプ全送り
		REQ_STAMPALL,// スタンプ全送り演出へ切り替える
		REQ_STAMPALL_VIEW,
		REQ_STAMPALL_VIEW_END,

		/// <summary>
		/// Marks the end of the list and is passed to the dialog step manager's constructor.
		/// </summary>
		NUM,
	};
}
