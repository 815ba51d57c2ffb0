/*
 * Drives the bulk-edit unit organisation screen as a per-frame state machine: the owner calls
 * DispStart once, then ContMain and ContGuiMain every frame until ContMain returns false. The
 * layout object created in STEP_LOAD receives this instance, and its calls to the public Req_
 * methods only fill a pending request slot. ContMain's VIEW_ACTION step starts one pending slot
 * per call, switches input off, and walks the matching REQ_ steps. Those steps may open dialogs,
 * send save requests through the callback, or rewrite the shared work data. Each chain ends either
 * in RequestFix, which frees the slot and returns to VIEW_ACTION, or in STEP_EXITSTART, which
 * fills the caller's result data and hides the layout before the state resets to NONE.
 */
using UnityEngine;

/// <summary>
/// 部隊管理表示(一括編集画面).
/// </summary>
public class OrganizeDispNewViewListMenu : ILayoutDataPowerValue
	, ILayoutDataReturnButton
	, IOrganizeLayoutDataNewViewListItemFree
	, IOrganizeLayoutDataNewViewListItemSet
	, IOrganizeLayoutDataNewViewListMenu
	, IOrganizeLayoutDataNewViewSelectItem
{

	//============================================================
	//
	// [アプリ内共通ルール]
	//
	//     CallGui～
	//         Gui.～()       を呼ぶメソッド.
	//         Action.～()    を呼ぶメソッド.
	//
	//     Req_～
	//         Main      主処理への依頼.メソッド.
	//         GuiMain   GUI表示処理への依頼.メソッド.
	//
	//     ContMain
	//         int  eStep = ~   遷移
	//         
	//         Request処理
	//             Req_存在  ある場合にbool  OnRequest()メソッド尾へリクエスト
	//             Req_処理  メソッド
	//
	//         Main処理
	//             DispStart   表示開始
	//             SetFinish   表示終了
	//
	//         GuiMain処理
	//             ContGuiMain
	//
	//     Instantiate～
	//         インスタンス作成
	//


	//============================================================
	// 定数、型定義.
	//============================================================

	/// <summary>
	/// 汎用クラス名.
	/// </summary>
	public const string s_MyClassName = "OrganizeDispNewViewListMenu";

	/// <summary>
	/// Call用戻りデータ.
	/// </summary>
	private delegate void Call_RequestFix();


	//============================================================
	// データメンバー.
	//============================================================

	/// <summary>
	/// 部隊管理ワークデータ.
	/// </summary>
	private OrganizeTool.OrganizeWorkData m_WorkData = null;

	/// <summary>
	/// 戻りデータ.
	/// </summary>
	private CallBackResultData m_ResultData = null;
	
	/// <summary>
	/// GUIを呼び出すためのコールバック.
	/// </summary>
	private ComDisp2DDefaultCallBack m_CallBack = null;
	
	/// <summary>
	/// 2Dスプライト描画を行う階層.
	/// </summary>
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	/// <summary>
	/// ダイアログウィンドウ管理.
	/// </summary>
	private LayoutData_DialogStepManager<eStep> m_DialogWindow = null;

	/// <summary>
	/// GUIアクション管理.
	/// </summary>
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;


	//============================================================
	// データメンバー.
	//============================================================
	// フローメンバー.

	/// <summary>
	/// step数.
	/// </summary>
	private eStep m_Step = eStep.NONE;
	
	/// <summary>
	/// step先.
	/// </summary>
	private eStep m_StepReq = eStep.NONE;
	
	/// <summary>
	/// サブstep数.
	/// </summary>
	private int m_SubStep = 0;
	
	/// <summary>
	/// サブstep先.
	/// </summary>
	private bool m_SubStepReq = false;


	//============================================================
	// データメンバー.
	//============================================================
	// 表示メンバー.

	/// <summary>
	/// 2D表示.
	/// </summary>
	private OrganizeLayoutDataNewViewListMenu m_LayoutData = null;

	/// <summary>
	/// 2Dレイアウト表示完了フラグ.
	/// </summary>
	private bool m_DispLayout = false;

	/// <summary>
	/// 終了フレーム.
	/// </summary>
	private string m_Exit_FadeKey = null;
	/// <summary>
	/// Delay handed to the layout's DisableStart in STEP_EXITSTART; every exit path here sets it to
	/// -1 together with the fade key.
	/// </summary>
	private int m_Exit_DelayCount = 0;


	//============================================================
	// データメンバー.
	//============================================================
	// リクエストメンバー. 

	private Call_RequestFix m_Call_RequestFix = null;

	/// <summary>
	/// Pending request slots, one per kind; null means nothing is pending. Each public Req_ method
	/// fills its slot only when it is empty, so repeated calls before ContMain reacts keep the
	/// first arguments. A slot is emptied again only by RequestFix, through the reset registered in
	/// StartRequest, or by EndStartClear.
	/// </summary>
	private Req_ChangePageIndex_Param m_Req_ChangePageIndex_Param = null;
	private Req_SaveMiss_Param m_Req_SaveMiss_Param = null;
	private Req_Cancel_Param m_Req_Cancel_Param = null;
	private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
	private Req_Info_Param m_Req_Info_Param = null;
	private Req_Select_Param m_Req_Select_Param = null;
	private Req_SelectAll_Param m_Req_SelectAll_Param = null;
	private Req_Equip_Param m_Req_Equip_Param = null;
	private Req_PanelChangeStart_Param m_Req_PanelChangeStart_Param = null;
	private Req_PanelChangeEnd_Param m_Req_PanelChangeEnd_Param = null;
	private Req_LeaderChangeStart_Param m_Req_LeaderChangeStart_Param = null;
	private Req_LeaderChangeEnd_Param m_Req_LeaderChangeEnd_Param = null;
	
	/// <summary>
	/// Target page of a page switch; REQ_CHANGEPAGEINDEX_YES copies m_PageIndex into the work
	/// data's current page.
	/// </summary>
	private class Req_ChangePageIndex_Param
	{
		public CallBackResultData m_ResultData = null;
		public int m_PageIndex = -1;

		public Req_ChangePageIndex_Param(CallBackResultData a_resultdat, int a_pageindex)
		{
			m_ResultData = a_resultdat;
			m_PageIndex = a_pageindex;
		}
	}

	/// <summary>
	/// Queued by VIEW_START when the current page has changes that CheckSave rejects, and turned
	/// into an OK-only dialog by REQ_SAVEMISS.
	/// </summary>
	private class Req_SaveMiss_Param
	{
		public CallBackResultData m_ResultData = null;
		public int m_PageIndex = -1;

		public Req_SaveMiss_Param(CallBackResultData a_resultdat, int a_pageindex)
		{
			m_ResultData = a_resultdat;
			m_PageIndex = a_pageindex;
		}
	}

	private class Req_Cancel_Param
	{
		public CallBackResultData m_ResultData = null;
		public int m_PageIndex = -1;

		public Req_Cancel_Param(CallBackResultData a_resultdat)
		{
			m_ResultData = a_resultdat;
			m_PageIndex = -1;
		}
	}

	/// <summary>
	/// m_PageIndex starts at -1, is set to 0 by REQ_RETURNBUTTON_YES, and then serves as the cursor
	/// of the per-page save loop; m_ToSupport picks which result is written at
	/// REQ_RETURNBUTTON_END.
	/// </summary>
	private class Req_ReturnButton_Param
	{
		public CallBackResultData m_ResultData = null;
		public int m_PageIndex = -1;
		public bool m_ToSupport;

		public Req_ReturnButton_Param(CallBackResultData a_resultdat, bool a_to_support)
		{
			m_ResultData = a_resultdat;
			m_PageIndex = -1;
			m_ToSupport = a_to_support;
		}
	}

	/// <summary>
	/// Page and slot of the tapped entry, used directly as indices into m_OrganizeDataList when
	/// REQ_INFO reads the save ids and owner data.
	/// </summary>
	private class Req_Info_Param
	{
		public int m_OrganizeData_PageIndex = -1;	/// <param name="a_data_pageindex">m_OrganizeDataList の pageindex の値.</param>
		public int m_OrganizeData_Position = -1;	/// <param name="a_data_position">m_OrganizeDataList の position の値.</param>
		public Req_Info_Param(int a_data_pageindex, int a_data_position)
		{
			m_OrganizeData_PageIndex = a_data_pageindex;
			m_OrganizeData_Position = a_data_position;
		}
	}

	/// <summary>
	/// Page and slot copied into the result index list under pageindex and position when REQ_SELECT
	/// exits.
	/// </summary>
	private class Req_Select_Param
	{
		public int m_OrganizeData_PageIndex = -1;	/// <param name="a_data_pageindex">m_OrganizeDataList の pageindex の値.</param>
		public int m_OrganizeData_Position = -1;	/// <param name="a_data_position">m_OrganizeDataList の position の値.</param>
		public Req_Select_Param(int a_data_pageindex, int a_data_position)
		{
			m_OrganizeData_PageIndex = a_data_pageindex;
			m_OrganizeData_Position = a_data_position;
		}
	}

	/// <summary>
	/// Only a page is kept; REQ_SELECTALL writes position -1 and multimode 1 for it.
	/// </summary>
	private class Req_SelectAll_Param
	{
		public int m_OrganizeData_PageIndex = -1;	/// <param name="a_data_pageindex">m_OrganizeDataList の pageindex の値.</param>
		public Req_SelectAll_Param(int a_data_pageindex)
		{
			m_OrganizeData_PageIndex = a_data_pageindex;
		}
	}

	/// <summary>
	/// Page and slot forwarded as result indices in REQ_EQUIP_NET_END, after the save wait in
	/// REQ_EQUIP_NET.
	/// </summary>
	private class Req_Equip_Param
	{
		public CallBackResultData m_ResultData = null;
		public int m_OrganizeData_PageIndex = -1;	/// <param name="a_data_pageindex">m_OrganizeDataList の pageindex の値.</param>
		public int m_OrganizeData_Position = -1;	/// <param name="a_data_position">m_OrganizeDataList の position の値.</param>
		public Req_Equip_Param(CallBackResultData a_resultdata, int a_data_pageindex, int a_data_position)
		{
			m_ResultData = a_resultdata;
			m_OrganizeData_PageIndex = a_data_pageindex;
			m_OrganizeData_Position = a_data_position;
		}
	}

	/// <summary>
	/// Carries no data; its presence alone moves VIEW_ACTION into REQ_PANELCHANGESTART.
	/// </summary>
	private class Req_PanelChangeStart_Param
	{
		public Req_PanelChangeStart_Param()
		{
		}
	}

	/// <summary>
	/// Its presence ends the wait in REQ_PANELCHANGESTART_ACTION, and on the following VIEW_ACTION
	/// pass it starts REQ_PANELCHANGEEND.
	/// </summary>
	private class Req_PanelChangeEnd_Param
	{
		public CallBackResultData m_ResultData = null;
		public Req_PanelChangeEnd_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}

	/// <summary>
	/// Carries no data; its presence alone moves VIEW_ACTION into REQ_LEADERCHANGESTART.
	/// </summary>
	private class Req_LeaderChangeStart_Param
	{
		public Req_LeaderChangeStart_Param()
		{
		}
	}

	/// <summary>
	/// Ends the wait in REQ_LEADERCHANGESTART_ACTION, then starts REQ_LEADERCHANGEEND from
	/// VIEW_ACTION.
	/// </summary>
	private class Req_LeaderChangeEnd_Param
	{
		public CallBackResultData m_ResultData = null;
		public Req_LeaderChangeEnd_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}

	/// <summary>
	/// Begins handling one request: layout input is switched off so no further taps queue requests
	/// during the flow, and the slot's reset method is stored as the delegate that RequestFix will
	/// call. Assigning null before += keeps exactly one reset in the delegate, even if an earlier
	/// one was never fired. The target step is returned so callers can write it straight into
	/// m_StepReq.
	/// </summary>
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		if(m_LayoutData != null){
			m_LayoutData.SetInput(false);
		}

		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		
		return(a_step_to);
	}
	
	/// <summary>
	/// Finishes the request started by StartRequest: it runs the stored reset so the handled slot
	/// becomes free, drops the delegate and returns the next step. It relies on a preceding
	/// StartRequest having stored a reset. Input stays off here; VIEW_ACTION's first sub-step turns
	/// it back on.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		if(m_LayoutData != null){
			m_LayoutData.SetInput(false);
		}

		m_Call_RequestFix();
		
		m_Call_RequestFix = null;
		return(a_step_to);
	}

	//============================================================
	// メソッド.
	//============================================================

	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		// Passes the sound data straight to the GUI callback; nothing is queued.
		this.m_CallBack.PlaySound(a_sounddata);
	}

	private void Req_ChangePageIndex_Reset()
	{
		m_Req_ChangePageIndex_Param = null;
	}
	/// <summary>
	/// Queues a switch to the given page; the call is ignored while an earlier page switch is still
	/// pending.
	/// </summary>
	public void Req_ChangePageIndex(int a_pageindex)
	{
		if(m_Req_ChangePageIndex_Param == null){
			m_Req_ChangePageIndex_Param = new Req_ChangePageIndex_Param(
				new CallBackResultData(),
				a_pageindex
			);
		}
	}

	private void Req_SaveMiss_Reset()
	{
		m_Req_SaveMiss_Param = null;
	}
	public void Req_SaveMiss(int a_pageindex)
	{
		if(m_Req_SaveMiss_Param == null){
			m_Req_SaveMiss_Param = new Req_SaveMiss_Param(
				new CallBackResultData(),
				a_pageindex
			);
		}
	}

	private void Req_Cancel_Reset()
	{
		m_Req_Cancel_Param = null;
	}
	/// <summary>
	/// Also called from VIEW_ACTION when an error-page request is raised, so the screen closes
	/// after an unrecoverable failure.
	/// </summary>
	public void Req_Cancel()
	{
		if(m_Req_Cancel_Param == null){
			m_Req_Cancel_Param = new Req_Cancel_Param(
				new CallBackResultData()
			);
		}
	}

	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	/// <summary>
	/// Both return variants share one slot, so whichever of this method and
	/// Req_ReturnButton_ToSupport arrives first decides the m_ToSupport flag.
	/// </summary>
	public void Req_ReturnButton()
	{
		if(m_Req_ReturnButton_Param == null){
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param(
				new CallBackResultData(),
				false
			);
		}
	}
	public void Req_ReturnButton_ToSupport()
	{
		if(m_Req_ReturnButton_Param == null){
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param(
				new CallBackResultData(),
				true
			);
		}
	}

	private void Req_Info_Reset()
	{
		m_Req_Info_Param = null;
	}
	/// <summary>
	/// The indices are used directly to index m_OrganizeDataList in REQ_INFO, so callers must pass
	/// an existing page and slot.
	/// </summary>
	public void Req_Info(int a_data_pageindex, int a_data_position)
	{
		if(m_Req_Info_Param == null){
			m_Req_Info_Param = new Req_Info_Param(
				a_data_pageindex,
				a_data_position
			);
		}
	}

	private void Req_Select_Reset()
	{
		m_Req_Select_Param = null;
	}
	public void Req_Select(int a_data_pageindex, int a_data_position)
	{
		if(m_Req_Select_Param == null){
			m_Req_Select_Param = new Req_Select_Param(
				a_data_pageindex,
				a_data_position
			);
		}
	}

	private void Req_SelectAll_Reset()
	{
		m_Req_SelectAll_Param = null;
	}
	public void Req_SelectAll(int a_data_pageindex)
	{
		if(m_Req_SelectAll_Param == null){
			m_Req_SelectAll_Param = new Req_SelectAll_Param(
				a_data_pageindex
			);
		}
	}

	private void Req_Equip_Reset()
	{
		m_Req_Equip_Param = null;
	}
	public void Req_Equip(int a_data_pageindex, int a_data_position)
	{
		if(m_Req_Equip_Param == null){
			m_Req_Equip_Param = new Req_Equip_Param(
				new CallBackResultData(),
				a_data_pageindex,
				a_data_position
			);
		}
	}

	private void Req_PanelChangeStart_Reset()
	{
		m_Req_PanelChangeStart_Param = null;
	}
	/// <summary>
	/// REQ_PANELCHANGEEND later reads the Change1 A and B indices from the work data, so they must
	/// be set before Req_PanelChangeEnd is called.
	/// </summary>
	public void Req_PanelChangeStart()
	{
		if(m_Req_PanelChangeStart_Param == null){
			m_Req_PanelChangeStart_Param = new Req_PanelChangeStart_Param(
			);
		}
	}

	private void Req_PanelChangeEnd_Reset()
	{
		m_Req_PanelChangeEnd_Param = null;
	}
	public void Req_PanelChangeEnd()
	{
		if(m_Req_PanelChangeEnd_Param == null){
			m_Req_PanelChangeEnd_Param = new Req_PanelChangeEnd_Param(
				new CallBackResultData()
			);
		}
	}

	private void Req_LeaderChangeStart_Reset()
	{
		m_Req_LeaderChangeStart_Param = null;
	}
	/// <summary>
	/// REQ_LEADERCHANGEEND reads the Change2 A and B indices, so they must be set before
	/// Req_LeaderChangeEnd is called.
	/// </summary>
	public void Req_LeaderChangeStart()
	{
		if(m_Req_LeaderChangeStart_Param == null){
			m_Req_LeaderChangeStart_Param = new Req_LeaderChangeStart_Param(
			);
		}
	}

	private void Req_LeaderChangeEnd_Reset()
	{
		m_Req_LeaderChangeEnd_Param = null;
	}
	public void Req_LeaderChangeEnd()
	{
		if(m_Req_LeaderChangeEnd_Param == null){
			m_Req_LeaderChangeEnd_Param = new Req_LeaderChangeEnd_Param(
				new CallBackResultData()
			);
		}
	}

	//============================================================
	// 処理.
	//============================================================
	
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public OrganizeDispNewViewListMenu(
		OrganizeTool.OrganizeWorkData a_workdata,
		ComDisp2DDefaultCallBack a_callback,
		Render2DManager.eLayer a_layer
	){
		// Only dependencies are stored here; the layout object is created later in STEP_LOAD, so
		// until then SetLayer affects only m_Layer and SetMustDisableEvent does nothing.
		m_WorkData = a_workdata;

		m_CallBack = a_callback;
		// The dialog manager receives NUM and STEP_DIALOGWAIT. The StartDialog_ calls below return
		// the step to enter, and the STEP_DIALOGWAIT case lets the manager set m_StepReq to the
		// chosen answer's step.
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(
			m_CallBack,
			eStep.NUM,
			eStep.STEP_DIALOGWAIT
		);
		
		m_Layer = a_layer;

		m_LayoutData = null;

		m_LayoutDataStepManager = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;
		
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;
		
		// Clears every request slot and result field, so a new instance starts from the same state
		// that DispStart produces.
		EndStartClear();
	}
	
	/// <summary>
	/// 起動.
	/// </summary>
	public void InitStart()
	{
	}
	
	/// <summary>
	/// 終了.
	/// </summary>
	public void SetFinish()
	{
		// Releases the layout and its step manager; m_Step and m_StepReq are left unchanged.
		if(m_LayoutData != null){
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}

	/// <summary>
	/// Resets the per-run state; it is used by the constructor, DispStart and STEP_EXITWAIT.
	/// Dropping m_ResultData here happens after the exit steps have written into the caller's
	/// object, so the caller's own reference still holds the result.
	/// </summary>
	private void EndStartClear()
	{
		m_DispLayout = false;

		m_ResultData = null;
		m_Call_RequestFix = null;

		if(m_LayoutData != null){
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;

		Req_ChangePageIndex_Reset();
		Req_SaveMiss_Reset();
		Req_Cancel_Reset();
		Req_ReturnButton_Reset();
		Req_Info_Reset();
		Req_Select_Reset();
		Req_SelectAll_Reset();
		Req_Equip_Reset();
		Req_PanelChangeStart_Reset();
		Req_PanelChangeEnd_Reset();
		Req_LeaderChangeStart_Reset();
		Req_LeaderChangeEnd_Reset();
	}
	
	/// <summary>
	/// タッチ無効状態をここだけ強制設定するか.
	/// </summary>
	public void SetMustDisableEvent(bool a_flag)
	{
		// Takes effect only once STEP_LOAD has created the layout; earlier calls are dropped and
		// are not replayed.
		if(m_LayoutData != null){
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	/// <summary>
	/// 2D表示を行う階層を設定.
	/// </summary>
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// m_Layer is stored even without a layout, so a layout created later in STEP_LOAD uses it.
		m_Layer = a_layer;

		if(m_LayoutData != null){
			m_LayoutData.SetLayer(a_layer);
		}
	}
	
	/// <summary>
	/// 表示開始.
	/// </summary>
	public bool DispStart(CallBackResultData a_resultdata)
	{
		// Starts only from a fully idle state. While any step runs or is requested, it returns
		// false and the passed result data is not stored. On success, the next ContMain moves into
		// STEP_LOAD.
		if(
			(m_StepReq == eStep.NONE)
			&&
			(m_Step == eStep.NONE)
		){
			m_StepReq = eStep.STEP_LOAD;

			EndStartClear();

			// This object is filled in when the screen exits through REQ_CANCEL, REQ_SELECT,
			// REQ_SELECTALL, REQ_EQUIP_NET_END or REQ_RETURNBUTTON_END.
			m_ResultData = a_resultdata;

			return(true);
		}
		return(false);
	}
	
	/// <summary>
	/// 処理中であるか.
	/// </summary>
	public bool IsBusy(bool a_complete_stop)
	{
		// Idle means both the current step and the requested step are NONE.
		if(
			(m_StepReq == eStep.NONE)
			&&
			(m_Step == eStep.NONE)
		){
			return(false);
		}

		// While the flow only waits for the layout to finish hiding, callers that ask without a
		// complete stop are told the screen is free. With a_complete_stop true, they wait until
		// EndStartClear has run and the step is NONE.
		if(
			(m_Step == eStep.STEP_EXITWAIT)
			&&
			(a_complete_stop == false)
		){
			//  ステップ終了待ち.
			return(false);
		}

		return(true);
	}
	
	/// <summary>
	/// GUI用Main処理が必要.
	/// </summary>
	public void ContGuiMain()
	{
		// The dialog manager gets its GUI pass before the layout on every call, even when no
		// dialog is open.
		m_DialogWindow.Action_GuiMain();

		if(m_LayoutData != null){
			m_LayoutData.ContGuiMain();
		}
	}
	
	/// <summary>
	/// メイン処理.
	/// </summary>
	public bool ContMain(bool a_uic_flag)
	{

		bool local_uic_flag = a_uic_flag;
		
		//==========================================================
		// ステップ制御.
		
		//  指定ごとにサブステップを進める.
		if(m_SubStepReq != false){
			// A sub-step advance requested during the previous call is applied first. A step
			// change then overrides it by resetting the sub-step to 0, so requests made during one
			// call take effect at the start of the next. Example: setting m_SubStepReq in
			// VIEW_START sub-step 1 makes the next call run sub-step 2.
			m_SubStepReq = false;
			m_SubStep++;
		}
		//  指定があればステップを変更して、サブを0へ.
		if(m_Step != m_StepReq){
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		//==========================================================
		// 終了チェック.

		//  処理が無い状態ならば終了.
		if(m_Step == eStep.NONE){
			// Returning false tells the owner nothing is running; the layout and network main
			// passes are skipped as well.
			return(false);
		}
		
		//==========================================================
		// メイン処理.

		//  エラーページリクエスト待ち.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		//  処理ステップ管理.
		switch(m_Step)
		{
			//====================================================
			//  共通終了処理.

			//  フェードアウト後に終了処理へ移行.
			case eStep.STEP_EXITSTART:
				// Sub-step 0 waits for any running fade, then asks the callback about the exit
				// fade key; when a key is set, the layout starts hiding with that answer and
				// m_Exit_DelayCount. A true is_busy sends the flow to sub-step 1; otherwise it
				// goes straight to STEP_EXITWAIT. With no fade key, is_busy stays false and
				// DisableStart is not called.
				if(m_SubStep == 0){
					if(Fader.ChkFadeNow()){
						break;
					}

					bool is_busy = false;
					if(m_Exit_FadeKey != null){
						m_CallBack.FadeCheck(
							false,
							m_Exit_FadeKey,
							ref is_busy
						);

						if(m_LayoutData != null){
							m_LayoutData.DisableStart(is_busy, m_Exit_DelayCount);
						}
					}

					if(is_busy){
						//  オブジェクト非表示中.
						m_SubStepReq = true;
					}else{
						//  待ち.
						m_StepReq = eStep.STEP_EXITWAIT;
					}
				}else if(m_SubStep == 1){
					// Waits until no fade is running before handing over to STEP_EXITWAIT.
					if(Fader.ChkFadeNow()){
						break;
					}
					
					//  終了待ち.
					m_StepReq = eStep.STEP_EXITWAIT;
				}
				break;
			
			//  終了処理の完了待ち.
			case eStep.STEP_EXITWAIT:
				// Finishes only after the layout stops reporting IsDisableNow; with no layout it
				// finishes at once. EndStartClear then disposes the layout, and NONE makes the
				// next ContMain return false.
				if(
					(m_LayoutData != null)
					&&
					(m_LayoutData.IsDisableNow())
				){
					//  待ち.
					break;
				}

				//  終了.
				EndStartClear();
				m_StepReq = eStep.NONE;

				break;

			//====================================================
			//  ダイアログ用ヘルパー.
				
			//  ダイアログウィンドウ終了待ち.
			case eStep.STEP_DIALOGWAIT:
				// The dialog manager receives m_StepReq by reference, so it can set the step for
				// the chosen answer, for example REQ_CHANGEPAGEINDEX_YES or _NO.
				m_DialogWindow.Action_Main(ref m_StepReq);
				break;
			
			//====================================================
			//  2D表示制御.
			
			//  レイアウトアクション待ち.
			case eStep.STEP_LAYOUTACTION:
				if(m_LayoutDataStepManager != null){
					// EndWaitNet is given a follow-up step and m_CallBack.IsBusy_Net; this case
					// hands m_StepReq to the manager by reference so it can move the flow on.
					m_LayoutDataStepManager.Action(ref m_StepReq);
				}
				break;
			
			//  2D読み込みへ.
			case eStep.STEP_LOAD:
				if(m_SubStep == 0){
					// The layout is created only once per run. It receives this object, through
					// which its Req_ calls arrive, plus the layer, the item collector and a touch
					// manager fetched under s_MyClassName.
					if(m_LayoutData == null){
						Layout2TouchManager a_touchmanager = null;
						m_CallBack.GetTouchManager(
							s_MyClassName,
							ref a_touchmanager
						);

						//  インスタンス作成.
						m_LayoutData = new OrganizeLayoutDataNewViewListMenu(
							m_WorkData,
							this,
							m_Layer,
							m_CallBack.GetLayoutItemCollector(),
							a_touchmanager
						);
						// InitStart only begins the setup; sub-step 1 polls IsInitNow until it
						// finishes.
						m_LayoutData.InitStart();
					}

					//  レイアウトアクション開始設定.
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(
						m_LayoutData,
						eStep.STEP_LAYOUTACTION
					);

					//  次へ.
					m_SubStepReq = true;
				}else if(m_SubStep == 1){
				
					//  フェード制御チェック.
					if(Fader.ChkFadeNow()){
						// Sub-step 1 waits, in order, for the fade, pending network work and the
						// layout's initialisation; any one of them keeps the flow here for another
						// call.
						break;
					}
				
					//  Net処理がある場合は待つ.
					if(m_CallBack.IsBusy_Net()){
						break;
					}
					
					//  初期化待ち.
					if(
						(m_LayoutData != null)
						&&
						(m_LayoutData.IsInitNow())
					){
						break;
					}

					//  次へ.
					m_StepReq = eStep.STEP_INIT;
				}
				break;
				
			//  2D初期設定.
			case eStep.STEP_INIT:
				// STEP_INIT does no setup of its own and passes straight to VIEW_START.
				if(m_SubStep == 0){
					//  初期表示へ.
					m_StepReq = eStep.VIEW_START;
				}
				break;
			
			//  表示開始処理へ.
			case eStep.VIEW_START:
				if(m_SubStep == 0){
					//  次へ.
					m_SubStepReq = true;
				}else if(m_SubStep == 1){
					//  現在表示中のレイアウトの情報を元に、リーダー状態を再計算.
					m_WorkData.CalcLeader();

					//  現在表示中のレイアウトに保存すべきものがあるか確認.
					if(0 <= m_WorkData.m_Current_PageIndex){
						// A changed current page is saved when CheckSave allows it; otherwise
						// Req_SaveMiss queues a notice that VIEW_ACTION later shows as the
						// REQ_SAVEMISS dialog. Unchanged pages and a negative current page send
						// nothing.
						if(m_WorkData.CheckChange(m_WorkData.m_Current_PageIndex)){
							if(m_WorkData.CheckSave(m_WorkData.m_Current_PageIndex)){
								//  保存.
								m_CallBack.Req_OrganizeNet_SaveOrganize(
									new CallBackResultData(),
									m_WorkData,
									m_WorkData.m_Current_PageIndex,
									true
								);
							}else{
								//  確認するだけ.
								Req_SaveMiss(m_WorkData.m_Current_PageIndex);
							}
						}else{
							//  保存必要無し.
						}
					}else{
						//  指定レイアウト無し.
					}
					
					//  次へ.
					m_SubStepReq = true;
				}else if(m_SubStep == 2){
					//  Net処理がある場合は待つ.
					if(m_CallBack.IsBusy_Net()){
						// Waits for any save sent in sub-step 1 before the layout is shown.
						break;
					}
					
					//  保存だけの時点では、メッセージ表示等を行わない.
					//  Main処理ステップへ移行後に処理を行う.
					
					//  次へ.
					m_SubStepReq = true;
				}else if(m_SubStep == 3){
					//  フェード制御チェック.
					if(Fader.ChkFadeNow()){
						break;
					}
					
					//  Net処理がある場合は待つ.
					if(m_CallBack.IsBusy_Net()){
						break;
					}

					//  2D表示.
					if(m_LayoutData != null){
						// Shows the layout for the current page; VIEW_ACTION then enables input.
						m_LayoutData.SetDisp(true, m_WorkData.m_Current_PageIndex);
					}
					
					// Records that the layout has been shown; EndStartClear resets it for the next
					// run.
					if(!m_DispLayout){
						//  表示に加えておく.
						m_DispLayout = true;
					}
					
					//  主処理へ.
					m_StepReq = eStep.VIEW_ACTION;
					
				}
				break;
				
			//====================================================
			//  Main共通処理.

			case eStep.VIEW_ACTION:
				// Sub-step 0 runs on every entry into VIEW_ACTION, including each return through
				// RequestFix, because a step change resets the sub-step. The SetInput(true) here
				// therefore undoes the input block set by StartRequest.
				if(m_SubStep == 0){
					//  フェードイン.
					bool a_isenable = false;
					// The fade-in starts only if the callback reports the view fade key as enabled
					// and the screen is currently faded out.
					m_CallBack.FadeCheck(
						true,
						"FADEKEY_VIEW",
						ref a_isenable
					);
					if(a_isenable){
						if(Fader.ChkFadeOut()){
							Fader.StartFadeIn();
						}
					}

					//  入力を開始.
					if(m_LayoutData != null){
						m_LayoutData.SetInput(true);
					}
					
					//  次へ.
					m_SubStepReq = true;
				}

				// An error-page request queues a cancel. Cancel sits below the page, save-miss,
				// panel and leader requests in the chain below, so those are handled first.
				if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest()){
					//  復帰不可能な失敗.
					Req_Cancel();
				}

				// At most one pending request is started per call, in this fixed priority; the
				// others stay queued and are picked up on later returns to VIEW_ACTION. Example:
				// with Info and Select both queued, REQ_INFO runs first and Select follows after
				// it returns.
				if(m_Req_ChangePageIndex_Param != null){
					m_StepReq = StartRequest(eStep.REQ_CHANGEPAGEINDEX, Req_ChangePageIndex_Reset);
				}else
				if(m_Req_SaveMiss_Param != null){
					m_StepReq = StartRequest(eStep.REQ_SAVEMISS, Req_SaveMiss_Reset);
				}else
				if(m_Req_PanelChangeStart_Param != null){
					m_StepReq = StartRequest(eStep.REQ_PANELCHANGESTART, Req_PanelChangeStart_Reset);
				}else
				if(m_Req_PanelChangeEnd_Param != null){
					m_StepReq = StartRequest(eStep.REQ_PANELCHANGEEND, Req_PanelChangeEnd_Reset);
				}else
				if(m_Req_LeaderChangeStart_Param != null){
					m_StepReq = StartRequest(eStep.REQ_LEADERCHANGESTART, Req_LeaderChangeStart_Reset);
				}else
				if(m_Req_LeaderChangeEnd_Param != null){
					m_StepReq = StartRequest(eStep.REQ_LEADERCHANGEEND, Req_LeaderChangeEnd_Reset);
				}else
				if(m_Req_Cancel_Param != null){
					m_StepReq = StartRequest(eStep.REQ_CANCEL, Req_Cancel_Reset);
				}else
				if(m_Req_ReturnButton_Param != null){
					m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
				}else
				if(m_Req_Info_Param != null){
					m_StepReq = StartRequest(eStep.REQ_INFO, Req_Info_Reset);
				}else
				if(m_Req_Select_Param != null){
					m_StepReq = StartRequest(eStep.REQ_SELECT, Req_Select_Reset);
				}else
				if(m_Req_SelectAll_Param != null){
					m_StepReq = StartRequest(eStep.REQ_SELECTALL, Req_SelectAll_Reset);
				}else
				if(m_Req_Equip_Param != null){
					m_StepReq = StartRequest(eStep.REQ_EQUIP, Req_Equip_Reset);
				}else{
					//  未選択.
				}
				break;

			//  表示中のレイアウト変更.
			case eStep.REQ_CHANGEPAGEINDEX:
			{
				//  武装の無いキャラクターがいないかチェック.
				bool current_pageinto_split = true;
				// The page may change without a prompt only if no slot on the current page holds a
				// character (save id >= 0) without a weapon (save id < 0). Any such slot makes the
				// flag false, and a yes/no dialog decides. An empty page list keeps the flag true.
				for(int i=0; i<m_WorkData.m_OrganizeDataList[m_WorkData.m_Current_PageIndex].Count; i++){
					if(
						(
							(m_WorkData.m_OrganizeDataList[m_WorkData.m_Current_PageIndex][i].m_Param_WAC.m_CharaSaveId >= 0L)
							&&
							(m_WorkData.m_OrganizeDataList[m_WorkData.m_Current_PageIndex][i].m_Param_WAC.m_WeaponSaveId < 0L)
						)
					){
						current_pageinto_split = false;
					}
				}

				//  確認ダイアログ.
				if(current_pageinto_split){
					//  問題無いので自動で交代.
					m_StepReq = eStep.REQ_CHANGEPAGEINDEX_YES;
				}else{
					// The dialog answers lead to REQ_CHANGEPAGEINDEX_YES or _NO through
					// STEP_DIALOGWAIT.
					m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
						eStep.REQ_CHANGEPAGEINDEX_YES,
						eStep.REQ_CHANGEPAGEINDEX_NO,
						new Label_Id_And_Args(
							383/* 変更するとこのセットで変更されない個所にキレツが発生しますが、よろしいですか？ */,
							null
						),
						Render2DManager.eLayer.TOP,
						null,
						ComSound.eSeList.NONE,
						ComSound.eSeList.NONE
					);
				}
				break;
			}
			//  変更を行う.
			case eStep.REQ_CHANGEPAGEINDEX_YES:
			{
				//  表示レイアウトを変更.
				m_WorkData.m_Current_PageIndex = m_Req_ChangePageIndex_Param.m_PageIndex;

				//  表示リクエスト.
				if(m_LayoutData != null){
					// The layout is asked to switch pages rather than being redrawn here. The page
					// index was read from the request slot above before RequestFix below empties
					// that slot.
					m_LayoutData.SetDisp_PageIndexRequest(m_WorkData.m_Current_PageIndex);
				}

				//  戻る.
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;
			}
			//  変更を行わない.
			case eStep.REQ_CHANGEPAGEINDEX_NO:
				
				//  戻る.
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;

			//  表示中のレイアウトの保存忘れ.
			case eStep.REQ_SAVEMISS:
				// Shows an OK-only notice; after it closes, the flow goes to REQ_SAVEMISS_END,
				// which only releases the slot.
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
					eStep.REQ_SAVEMISS_END,
					null,
					new Label_Id_And_Args(
						380, /*保存する情報がありません。*/
						string.Empty
					),
					Render2DManager.eLayer.TOP,
					null
				);
 				break;
			//  表示中のレイアウトの保存忘れ： なにもしない.
			case eStep.REQ_SAVEMISS_END:

				//  戻る.
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;

			//  キャンセル.
			case eStep.REQ_CANCEL:
				//  終了.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				// Cancel exits with success and no message; no scene change is written here.
				m_Exit_DelayCount = -1;
				if(m_ResultData != null){
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				break;

			//  画面切り替え.
			case eStep.REQ_RETURNBUTTON:
				//  現在のレイアウトにアイテムが無い場合はエラー.
				//  現在のレイアウトに未装備キャラクターがいた場合は、ダイアログ表示.
				if(!m_WorkData.CheckExistUnit(m_WorkData.m_Current_PageIndex)){
					//  エラーダイアログ表示.
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
						eStep.REQ_RETURNBUTTON_NO,
						null,
						new Label_Id_And_Args(
							381, /*アイテムを何か所かセットしてください。*/
							string.Empty
						),
						Render2DManager.eLayer.TOP,
						null
					);
				}else if(!m_WorkData.CheckEquip(m_WorkData.m_Current_PageIndex)){
					//  ダイアログ表示.
					m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
						eStep.REQ_RETURNBUTTON_YES,
						eStep.REQ_RETURNBUTTON_NO,
						new Label_Id_And_Args(
							382, /*編成中に外されているキャラクターがいます。
戻ると無駄になりますが、よろしいですか？*/
							string.Empty
						),
						Render2DManager.eLayer.TOP,
						null,
						ComSound.eSeList.NONE,
						ComSound.eSeList.NONE
					);
				}else{
					//  問題なし.
					//  「はい」として処理.
					m_StepReq = eStep.REQ_RETURNBUTTON_YES;
				}
				// All three branches leave through m_StepReq: the error dialog's OK and the
				// warning's No go to REQ_RETURNBUTTON_NO, while Yes or a page that passes both
				// checks goes to REQ_RETURNBUTTON_YES.
				break;
			//  0番目より更新.
			case eStep.REQ_RETURNBUTTON_YES:
				//  データの内容を更新.
				m_Req_ReturnButton_Param.m_PageIndex = 0;
				//  保存.
				m_StepReq = eStep.REQ_RETURNBUTTON_NET;
				// The cursor was reset to 0 above, so the loop below starts from the first page
				// once the current page has been saved.
				break;
			//  何も変更しない.
			case eStep.REQ_RETURNBUTTON_NO:
				//  なにもしない.
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;
			//  終了.
			case eStep.REQ_RETURNBUTTON_END:
				// Both branches exit with success and no message; only the support variant also
				// writes the support organisation scene change.
				if(m_Req_ReturnButton_Param.m_ToSupport){
					//  終了.
					m_Exit_FadeKey = "FADEKEY_FADEOUT";
					m_Exit_DelayCount = -1;
					if(m_ResultData != null){
						m_ResultData.issuccess = true;
						m_ResultData.message = CallBackResultData.eMessage.None;
						m_ResultData.scenechange = CallBackResultData.eSceneChange.Organize_Support;
					}
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}else{
					//  終了.
					m_Exit_FadeKey = "FADEKEY_FADEOUT";
					m_Exit_DelayCount = -1;
					if(m_ResultData != null){
						m_ResultData.issuccess = true;
						m_ResultData.message = CallBackResultData.eMessage.None;
					}
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}
				break;

			//  再編成保存通信.
			case eStep.REQ_RETURNBUTTON_NET:
				// The current page is saved first with the flag true, the same flag used by the
				// saves in VIEW_START and REQ_EQUIP_NET; the other pages follow in the loop with
				// false.
				m_CallBack.Req_OrganizeNet_SaveOrganize(
					m_Req_ReturnButton_Param.m_ResultData,
					m_WorkData,
					m_WorkData.m_Current_PageIndex,
					true
				);
				// The busy check is passed as a delegate rather than its current value, so it can
				// be polled while the flow waits.
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_RETURNBUTTON_NET_END, m_CallBack.IsBusy_Net);
				break;
			//  再編成保存通信待ち.
			case eStep.REQ_RETURNBUTTON_NET_END:
				//  通信結果判定はしない.
				
				//  次へ.
				m_StepReq = eStep.REQ_RETURNBUTTON_LOOP_NET;
				// The save result is not examined; the loop runs either way.
				break;
			//  編成データの各部隊をループして、保存.
			case eStep.REQ_RETURNBUTTON_LOOP_NET:
				//  変更があるページのみ保存する.
				if(m_WorkData.CheckChange(m_Req_ReturnButton_Param.m_PageIndex)){
					// Pages without changes, and the current page already saved in
					// REQ_RETURNBUTTON_NET, send nothing, but every page still passes through the
					// network wait step.
					if(m_WorkData.m_Current_PageIndex == m_Req_ReturnButton_Param.m_PageIndex){
						//  現在のページは保存済みなので保存しない.
					}else{
						//  保存.
 						m_CallBack.Req_OrganizeNet_SaveOrganize(
							m_Req_ReturnButton_Param.m_ResultData,
							m_WorkData,
							m_Req_ReturnButton_Param.m_PageIndex,
							false
						);
					 }
				 }else{
				 	//  保存通信不要.
				 }
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_RETURNBUTTON_LOOP_NET_END, m_CallBack.IsBusy_Net);
				break;
			//  再編成保存通信待ち.
			case eStep.REQ_RETURNBUTTON_LOOP_NET_END:
				//  次のデータを検査.
				m_Req_ReturnButton_Param.m_PageIndex++;

				// Example: with 3 pages and current page 1, the cursor visits 0, 1 and 2 and saves
				// changed pages 0 and 2. After the increment to 3, the loop ends and
				// REQ_RETURNBUTTON_CURRENT_NET follows.
				if(m_Req_ReturnButton_Param.m_PageIndex < m_WorkData.m_OrganizeDataList.Length){
					//  ループ.
					m_StepReq = eStep.REQ_RETURNBUTTON_LOOP_NET;
				}else{
					//  終了.
					m_StepReq = eStep.REQ_RETURNBUTTON_CURRENT_NET;
				}
				break;

			//  現在のページ再編成保存通信.
			case eStep.REQ_RETURNBUTTON_CURRENT_NET:
				// A final request about the current page goes through a separate callback method
				// once every page has been handled.
				m_CallBack.Req_OrganizeNet_SaveOrganizeCurrent(
					m_Req_ReturnButton_Param.m_ResultData,
					m_WorkData
				);
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_RETURNBUTTON_CURRENT_NET_END, m_CallBack.IsBusy_Net);
				break;
			//  現在のページ再編成保存通信待ち.
			case eStep.REQ_RETURNBUTTON_CURRENT_NET_END:
				//  通信結果判定はしない.
				
				//  次へ.
				m_StepReq = eStep.REQ_RETURNBUTTON_END;
				break;

			//  情報へ.
			case eStep.REQ_INFO:
				// Sub-step 0 opens a status window chosen by which save ids are set. If both are
				// set, it opens the combined unit window with owner data; otherwise it opens the
				// weapon-only or character-only window by id. The layer is derived from m_Layer
				// through LayoutDataTool.GetLayer(1, ...).
				if(m_SubStep == 0){
				
					//  次へ.
					m_SubStepReq = true;

					//  選択した武装情報を取得する.
					long a_data_weaponsaveid = m_WorkData.m_OrganizeDataList[m_Req_Info_Param.m_OrganizeData_PageIndex][m_Req_Info_Param.m_OrganizeData_Position].m_Param_WAC.m_WeaponSaveId;
					long a_data_charasaveid = m_WorkData.m_OrganizeDataList[m_Req_Info_Param.m_OrganizeData_PageIndex][m_Req_Info_Param.m_OrganizeData_Position].m_Param_WAC.m_CharaSaveId;
					if(
						(a_data_weaponsaveid >= 0)
						&&
						(a_data_charasaveid >= 0)
					){
						OwnerChara a_ownerchara = m_WorkData.m_OrganizeDataList[m_Req_Info_Param.m_OrganizeData_PageIndex][m_Req_Info_Param.m_OrganizeData_Position].m_Param_WAC.m_Chara_OwnerParam;
						OwnerWeapon a_ownerweapon = m_WorkData.m_OrganizeDataList[m_Req_Info_Param.m_OrganizeData_PageIndex][m_Req_Info_Param.m_OrganizeData_Position].m_Param_WAC.m_Weapon_OwnerParam;

						ComDisp2DMain.Window.SetUnitExternalStatusReq(
							LayoutDataTool.GetLayer(1, m_Layer),
							a_ownerweapon,
							a_ownerchara,
							true	//  ##通信##.
						);
					}else
					if(a_data_weaponsaveid >= 0){
						ComDisp2DMain.Window.SetWeaponStatusReq(
							LayoutDataTool.GetLayer(1, m_Layer),
							a_data_weaponsaveid,
							true,	//  ##通信##.
							-1
						);
					}else
					if(a_data_charasaveid >= 0){
						ComDisp2DMain.Window.SetCharaStatusReq(
							LayoutDataTool.GetLayer(1, m_Layer),
							a_data_charasaveid,
							true,	//  ##通信##.
							-1
						);
					}
				}else{
					// Later sub-steps poll until ChkWindowDisp reports no window, then return to
					// VIEW_ACTION. If no id was set, no window was requested and only this check
					// decides when to return.
					if(!ComDisp2DMain.Window.ChkWindowDisp(false)){
						//  戻る.
						m_StepReq = RequestFix(eStep.VIEW_ACTION);
					}
				}
				break;

			//  選択.
			case eStep.REQ_SELECT:
				//  武装選択画面へ.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;
				if(m_ResultData != null){
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.Message_Data;
					m_ResultData.scenechange = CallBackResultData.eSceneChange.SelList_SelectWeapon;
					// The chosen slot leaves as result indices. Multimode 0 marks a single slot,
					// unlike REQ_SELECTALL, which writes 1 with position -1.
					m_ResultData.result_indexlist = new System.Collections.Generic.Dictionary<string, int>();
					m_ResultData.result_indexlist["pageindex"] = m_Req_Select_Param.m_OrganizeData_PageIndex;
					m_ResultData.result_indexlist["position"] = m_Req_Select_Param.m_OrganizeData_Position;
					m_ResultData.result_indexlist["multimode"] = 0;
				}
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
 				break;

			//  まとめて選択.
			case eStep.REQ_SELECTALL:
				//  一括装備画面へ移動.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;
				if(m_ResultData != null){
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.Message_Data;
					m_ResultData.scenechange = CallBackResultData.eSceneChange.SelList_SelectWeapon;
					m_ResultData.result_indexlist = new System.Collections.Generic.Dictionary<string, int>();
					m_ResultData.result_indexlist["pageindex"] = m_Req_SelectAll_Param.m_OrganizeData_PageIndex;
					// Position -1 is written because this variant covers the whole page.
					m_ResultData.result_indexlist["position"] = -1;
					m_ResultData.result_indexlist["multimode"] = 1;
				}
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				break;

			//  装備.
			case eStep.REQ_EQUIP:
				//  保存通信へ.
				m_StepReq = eStep.REQ_EQUIP_NET;
				break;
			//  再編成保存通信.
			case eStep.REQ_EQUIP_NET:
				// Saves the current page only when it changed and CheckSave allows it. In every
				// case the flow waits on the network before moving to the equipment scene, and the
				// save result is not checked.
				if(
					m_WorkData.CheckChange(m_WorkData.m_Current_PageIndex)
				){
					if(m_WorkData.CheckSave(m_WorkData.m_Current_PageIndex)){
						//  保存.
						m_CallBack.Req_OrganizeNet_SaveOrganize(
							new CallBackResultData(),
							m_WorkData,
							m_WorkData.m_Current_PageIndex,
							true
						);
					}else{
						//  そもそも保存出来ないので保存しない.
					}
				}else{
					//  保存通信必要無し.
				}
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_EQUIP_NET_END, m_CallBack.IsBusy_Net);
				break;
			//  再編成保存通信待ち.
			case eStep.REQ_EQUIP_NET_END:
				//  通信結果判定はしない.

				//  装備画面へ移動.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;
				if(m_ResultData != null){
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.Message_Data;
					// Equip exits with page and slot but, unlike REQ_SELECT, writes no multimode
					// entry.
					m_ResultData.scenechange = CallBackResultData.eSceneChange.Equip;
					m_ResultData.result_indexlist = new System.Collections.Generic.Dictionary<string, int>();
					m_ResultData.result_indexlist["pageindex"] = m_Req_Equip_Param.m_OrganizeData_PageIndex;
					m_ResultData.result_indexlist["position"] = m_Req_Equip_Param.m_OrganizeData_Position;
				}
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				break;
			
			//  キャラクターと武装の場所を入れ替える->開始.
			case eStep.REQ_PANELCHANGESTART:
				//  フラグを立てる.
				m_StepReq = eStep.REQ_PANELCHANGESTART_ACTION;

				// While this flag is set, the flow stays in REQ_PANELCHANGESTART_ACTION until
				// Req_PanelChangeEnd is queued.
				m_WorkData.m_Change1_Now = true;

				//  表示.
				if(m_LayoutData != null){
					m_LayoutData.SetDisp_Change1(true);
				}

				break;
			//  キャラクターと武装の場所を入れ替える->開始アクション.
			case eStep.REQ_PANELCHANGESTART_ACTION:
				//  終了リクエストが来たら戻る.
				if(m_Req_PanelChangeEnd_Param != null){
					// RequestFix here clears the start slot; back in VIEW_ACTION, the waiting end
					// slot then starts REQ_PANELCHANGEEND.
					m_StepReq = RequestFix(eStep.VIEW_ACTION);
				}else{
					//  待ち.
				}
				break;
			//  キャラクターと武装の場所を入れ替える->終了.
			case eStep.REQ_PANELCHANGEEND:
				//  フラグを下ろす.
				m_WorkData.m_Change1_Now = false;

				//  表示.
				if(m_LayoutData != null){
					m_LayoutData.SetDisp_Change1(false);
				}

				// A swap is applied only within one page, between two distinct non-negative slots.
				// Example: A = page 0 slot 2 and B = page 0 slot 4, with the leader at 2, moves
				// the leader to 4 and swaps the two entries. A and B on different pages, or on the
				// same slot, fall through to REQ_PANELCHANGEEND_END unchanged.
				if(
					(m_WorkData.m_Change1_A_PageIndex == m_WorkData.m_Change1_B_PageIndex)
					&&
					(m_WorkData.m_Change1_A_Position != m_WorkData.m_Change1_B_Position)
					&&
					(m_WorkData.m_Change1_A_Position >= 0)
					&&
					(m_WorkData.m_Change1_B_Position >= 0)
				){
					//  MoveLeader.
					if(m_WorkData.m_Change1_A_Position == m_WorkData.m_LeaderPosition[m_WorkData.m_Change1_A_PageIndex]){
						// The leader index follows whichever swapped slot held it, so the same
						// entry stays leader after the swap.
						m_WorkData.m_LeaderPosition[m_WorkData.m_Change1_A_PageIndex] = m_WorkData.m_Change1_B_Position;
					}else
					if(m_WorkData.m_Change1_B_Position == m_WorkData.m_LeaderPosition[m_WorkData.m_Change1_B_PageIndex]){
						m_WorkData.m_LeaderPosition[m_WorkData.m_Change1_B_PageIndex] = m_WorkData.m_Change1_A_Position;
					}

					//  データを入れ替える.
					m_WorkData.m_OrganizeDataList[m_WorkData.m_Change1_A_PageIndex][m_WorkData.m_Change1_A_Position].Change(m_WorkData.m_OrganizeDataList[m_WorkData.m_Change1_B_PageIndex][m_WorkData.m_Change1_B_Position]);
					
					//  現在表示中のレイアウトの情報を元に、リーダー状態を再計算.
					m_WorkData.CalcLeader();

					//  入れ替え情報をクリア.
					m_WorkData.m_Change1_A_PageIndex = -1;
					// m_StepReq is not changed on this path, so the next call re-enters this step.
					// Because all Change1 fields are cleared here, that pass fails the check above
					// and moves to REQ_PANELCHANGEEND_END.
					m_WorkData.m_Change1_A_Position = -1;
					m_WorkData.m_Change1_B_PageIndex = -1;
					m_WorkData.m_Change1_B_Position = -1;
					m_WorkData.m_Change1_Offset_X = 0.0f;
					m_WorkData.m_Change1_Offset_Y = 0.0f;
					m_WorkData.m_Change1_Target_PageIndex = -1;
					m_WorkData.m_Change1_Target_Position = -1;

					//  表示.
					if(m_LayoutData != null){
						// Redraws the current page so the swapped entries appear in their new
						// slots.
						m_LayoutData.SetDisp(true, m_WorkData.m_Current_PageIndex);
					}
				}else{
					//  入れ替え成功しなかった.
					m_StepReq = eStep.REQ_PANELCHANGEEND_END;
					break;
				}
				break;
			//  キャラクターと武装の場所を入れ替える->終了.
			case eStep.REQ_PANELCHANGEEND_END:
				//  戻る.
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;

			//  リーダーを変更する->開始.
			case eStep.REQ_LEADERCHANGESTART:
				//  フラグを立てる.
				m_StepReq = eStep.REQ_LEADERCHANGESTART_ACTION;

				// Leader-change mode works like the panel swap but uses the Change2 fields.
				m_WorkData.m_Change2_Now = true;

				//  表示.
				if(m_LayoutData != null){
					m_LayoutData.SetDisp_Change2(true);
				}
				break;
			//  リーダーを変更する->開始アクション.
			case eStep.REQ_LEADERCHANGESTART_ACTION:
				//  終了リクエストが来たら戻る.
				if(m_Req_LeaderChangeEnd_Param != null){
					m_StepReq = RequestFix(eStep.VIEW_ACTION);
				}else{
					//  待ち.
				}
				break;
			//  リーダーを変更する->終了.
			case eStep.REQ_LEADERCHANGEEND:
				//  フラグを下ろす.
				m_WorkData.m_Change2_Now = false;

				//  表示.
				if(m_LayoutData != null){
					m_LayoutData.SetDisp_Change2(false);
				}

				// Uses the same checks as the panel swap, but only the leader position moves; the
				// entries themselves stay in place. Example: leader at slot 1 with A = 1 and B = 3
				// on one page sets the leader to 3. If neither slot holds the leader, only the
				// fields are cleared.
				if(
					(m_WorkData.m_Change2_A_PageIndex == m_WorkData.m_Change2_B_PageIndex)
					&&
					(m_WorkData.m_Change2_A_Position != m_WorkData.m_Change2_B_Position)
					&&
					(m_WorkData.m_Change2_A_Position >= 0)
					&&
					(m_WorkData.m_Change2_B_Position >= 0)
				){
					//  MoveLeader.
					if(m_WorkData.m_Change2_A_Position == m_WorkData.m_LeaderPosition[m_WorkData.m_Change2_A_PageIndex]){
						m_WorkData.m_LeaderPosition[m_WorkData.m_Change2_A_PageIndex] = m_WorkData.m_Change2_B_Position;
					}else
					if(m_WorkData.m_Change2_B_Position == m_WorkData.m_LeaderPosition[m_WorkData.m_Change2_B_PageIndex]){
						m_WorkData.m_LeaderPosition[m_WorkData.m_Change2_B_PageIndex] = m_WorkData.m_Change2_A_Position;
					}

					//  現在表示中のレイアウトの情報を元に、リーダー状態を再計算.
					m_WorkData.CalcLeader();

					//  入れ替え情報をクリア.
					m_WorkData.m_Change2_A_PageIndex = -1;
					// As with Change1, clearing these fields makes the next call re-enter this
					// step, fail the check and go to REQ_LEADERCHANGEEND_END.
					m_WorkData.m_Change2_A_Position = -1;
					m_WorkData.m_Change2_B_PageIndex = -1;
					m_WorkData.m_Change2_B_Position = -1;
					m_WorkData.m_Change2_Offset_X = 0.0f;
					m_WorkData.m_Change2_Offset_Y = 0.0f;
					m_WorkData.m_Change2_Target_PageIndex = -1;
					m_WorkData.m_Change2_Target_Position = -1;

					//  表示.
					if(m_LayoutData != null){
						m_LayoutData.SetDisp(true, m_WorkData.m_Current_PageIndex);
					}
				}else{
					//  入れ替え成功しなかった.
					m_StepReq = eStep.REQ_LEADERCHANGEEND_END;
					break;
				}
				break;
			//  リーダーを変更する->終了.
			case eStep.REQ_LEADERCHANGEEND_END:
				//  戻る.
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;
		}

		//==========================================================
		// 各行動へメイン処理.
		
		//  2D.
		if(m_LayoutData != null){
			// The layout's main pass and network processing run after the step switch on every
			// call with an active step, including waiting steps that broke out early.
			m_LayoutData.ContMain(local_uic_flag);
		}

		//  通信.
		m_CallBack.ContNetMain();
		
		return(true);
	}
	
	/// <summary>
	/// 汎用処理進捗管理段階.
	/// </summary>
	private enum eStep
	{
		/// <summary>
		/// NONE is 0 and is the idle value checked by DispStart, IsBusy and ContMain.
		/// </summary>
		NONE = 0,		/// <summary>何もしない.</summary>
		STEP_EXITSTART,		/// <summary>各種終了開始.</summary>
		STEP_EXITWAIT,		/// <summary>各種終了待ち.</summary>
		STEP_DIALOGWAIT,	/// <summary>ダイアログ待ち.</summary>
		STEP_LAYOUTACTION,	/// <summary>LayoutDataアクション.</summary>
		STEP_LOAD,			/// <summary>2D読み込みへ.</summary>
		STEP_INIT,			/// <summary>2D初期設定へ.</summary>
		VIEW_START,		/// <summary>表示開始へ.</summary>
		VIEW_ACTION,	/// <summary>VIEW動作.</summary>
		REQ_CHANGEPAGEINDEX,		/// <summary>表示中のレイアウト変更を確認ダイアログ表示.</summary>
		REQ_CHANGEPAGEINDEX_YES,	/// <summary>表示中のレイアウトを変更.</summary>
		REQ_CHANGEPAGEINDEX_NO,		/// <summary>表示中のレイアウトを変更しない.</summary>
		REQ_SAVEMISS,		/// <summary>表示中のレイアウトの保存忘れ.</summary>
		REQ_SAVEMISS_END,		/// <summary>表示中のレイアウトの保存忘れ： なにもしない.</summary>
		REQ_CANCEL,			/// <summary>画面を終了する.</summary>
		REQ_RETURNBUTTON,	/// <summary>画面切り替え.</summary>
		REQ_RETURNBUTTON_YES,	/// <summary>0番目より更新.</summary>
		REQ_RETURNBUTTON_NO,	/// <summary>何も変更しない.</summary>
		REQ_RETURNBUTTON_NET,		/// <summary>再編成保存通信.</summary>
		REQ_RETURNBUTTON_NET_END,	/// <summary>再編成保存通信待ち.</summary>
		REQ_RETURNBUTTON_LOOP_NET,		/// <summary>編成データの各部隊をループして、保存.</summary>
		REQ_RETURNBUTTON_LOOP_NET_END,	/// <summary>再編成保存通信待ち.</summary>
		REQ_RETURNBUTTON_CURRENT_NET,		/// <summary>現在のページ再編成保存通信.</summary>
		REQ_RETURNBUTTON_CURRENT_NET_END,	/// <summary>再編成保存通信待ち.</summary>
		REQ_RETURNBUTTON_END,	/// <summary>終了.</summary>
		REQ_INFO,			/// <summary>情報へ.</summary>
		REQ_SELECT,			/// <summary>選択.</summary>
		REQ_SELECTALL,		/// <summary>まとめて選択.</summary>
		REQ_EQUIP,			/// <summary>装備.</summary>
		REQ_EQUIP_NET,		/// <summary>再編成保存通信.</summary>
		REQ_EQUIP_NET_END,		/// <summary>再編成保存通信待ち.</summary>
		REQ_PANELCHANGESTART,		/// <summary>キャラクターと武装の場所を入れ替える->開始.</summary>
		REQ_PANELCHANGESTART_ACTION,	/// <summary>キャラクターと武装の場所を入れ替える->開始アクション.</summary>
		REQ_PANELCHANGEEND,		/// <summary>キャラクターと武装の場所を入れ替える->終了.</summary>
		REQ_PANELCHANGEEND_END,	/// <summary>キャラクターと武装の場所を入れ替える->終了.</summary>
		REQ_LEADERCHANGESTART,		/// <summary>リーダーを変更する->開始.</summary>
		REQ_LEADERCHANGESTART_ACTION,	/// <summary>リーダーを変更する->開始アクション.</summary>
		REQ_LEADERCHANGEEND,	/// <summary>リーダーを変更する->終了.</summary>
		REQ_LEADERCHANGEEND_END,	/// <summary>リーダーを変更する->終了.</summary>



		/// <summary>
		/// Marker after the last step, passed to the dialog manager in the constructor; it has no
		/// case in ContMain.
		/// </summary>
		NUM,
	}
}
