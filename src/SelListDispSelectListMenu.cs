/*
 * Drives a selection list screen for weapons, characters and reward items as a state machine that
 * the owner advances one frame at a time. Public Req_* methods only record a pending request
 * object. ContMain applies the step and sub-step changes from the previous frame, runs the current
 * step, and then drives the layout and the network. A run begins with DispStart and passes through
 * load, init, view start and view action. In view action, the first pending request in a fixed
 * priority order becomes a flow. Flows go back to the list through RequestFix, or set an exit fade
 * key and pass through the two exit steps, which clear all run state. Dialogs, sort and status
 * windows, network calls and list reloads are handed to the callback and to the dialog and layout
 * step managers, which choose the next step through m_StepReq.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SelListSceneの表示基本クラス：キャラ,武器リスト.
/// </summary>
public class SelListDispSelectListMenu : ILayoutDataItemIcon, ILayoutDataPowerValue, ILayoutDataResourceCount, ILayoutDataReturnButton, ILayoutDataWeaponAndChara, ISelListLayoutDataSelectListItemCharaSet, ISelListLayoutDataSelectListItemCommand, ISelListLayoutDataSelectListItemRewardItemSet, ISelListLayoutDataSelectListItemWeaponSet, ISelListLayoutDataSelectListMenu
{
	/// <summary>
	/// 処理を区別するためのもの.
	/// </summary>
	public const string s_MyClassName = "SelListDispSelectListMenu";

	/// <summary>
	/// ワークバッファ.
	/// </summary>
	private SelListTool.SelListWorkData m_WorkData = null;

	/// <summary>
	/// 返却用.
	/// </summary>
	private CallBackResultData m_ResultData = null;

	/// <summary>
	/// 外部からコールバック呼び出し.
	/// </summary>
	private ComDisp2DDefaultCallBack m_CallBack = null;

	/// <summary>
	/// 表示するレイヤー.
	/// </summary>
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	/// <summary>
	/// ダイアログの汎用化.
	/// </summary>
	private LayoutData_DialogStepManager<eStep> m_DialogWindow = null;

	/// <summary>
	/// 一部処理の状態チェック.
	/// </summary>
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;

	/// <summary>
	/// 情報.
	/// </summary>
	private SelListLayoutDataSelectListMenu m_LayoutData = null;

	/// <summary>
	/// 情報処理の状態
	/// </summary>
	private enum eStep : int
	{
		/// <summary>
		/// NONE is the idle state. ContMain returns false at once when it is the current step, and
		/// DispStart and IsBusy test both m_Step and m_StepReq against it.
		/// </summary>
		NONE = 0,

		/// <summary>
		/// The exit pair. STEP_EXITSTART waits for fades and starts the layout's disable animation.
		/// STEP_EXITWAIT waits for that animation and then clears all run state back to NONE.
		/// </summary>
		STEP_EXITSTART,
		STEP_EXITWAIT,

		/// <summary>
		/// The constructor hands STEP_DIALOGWAIT to the dialog step manager. While a dialog is
		/// open, ContMain stays here and the manager writes the dialog's outcome step into
		/// m_StepReq. STEP_LAYOUTACTION plays the same part for the layout step manager's window
		/// and network waits.
		/// </summary>
		STEP_DIALOGWAIT,
		STEP_LAYOUTACTION,

		/// <summary>
		/// Startup runs in this order. STEP_LOAD builds the layout and waits for fades, the network
		/// and resources. STEP_INIT resets filters and picks the sort. VIEW_START applies the sort
		/// and draws the list. VIEW_ACTION then runs until a request arrives.
		/// </summary>
		STEP_LOAD,
		STEP_INIT,

		/// <summary>
		/// VIEW_START is also the return point after info windows, the sort window, the shop and a
		/// finished sale, so the sort is reapplied to changed panel data.
		/// </summary>
		VIEW_START,
		VIEW_ACTION,

		/// <summary>
		/// Each REQ_ group is entered from VIEW_ACTION through StartRequest. Its first step usually
		/// just moves to the group's next step, so each transition costs one frame.
		/// </summary>
		REQ_RETURNBUTTON,

		REQ_WARNING,
		REQ_WARNING_VIEW,
		REQ_WARNING_VIEW_END,

		REQ_SORTWINDOW,
		REQ_SORTWINDOW_VIEW,
		REQ_SORTWINDOW_VIEW_END,

		/// <summary>
		/// REQ_DECIDE only routes by mode. Equip, expedition, gacha stamp and trade have their own
		/// groups below, and every other mode uses the NOCHECK pair.
		/// </summary>
		REQ_DECIDE,

		REQ_DECIDE_NOCHECK,
		REQ_DECIDE_NOCHECK_END,

		/// <summary>
		/// Gacha stamp order is confirm dialog, YES, network request, result, then a reload and
		/// exit. Over-limit warnings, a NO answer and the listed server errors release the pick in
		/// GACHASTAMP_NO and return to the list.
		/// </summary>
		REQ_DECIDE_GACHASTAMP,
		REQ_DECIDE_GACHASTAMP_YES,
		REQ_DECIDE_GACHASTAMP_NO,
		REQ_DECIDE_GACHASTAMP_NET,
		REQ_DECIDE_GACHASTAMP_NET_END,
		REQ_DECIDE_GACHASTAMP_LOADLIST,
		REQ_DECIDE_GACHASTAMP_LOADLIST_WAIT,
		REQ_DECIDE_GACHASTAMP_END,

		/// <summary>
		/// Equip order is confirm dialog or equip window, then YES to the action step or NO to
		/// release the pick and return to the list.
		/// </summary>
		REQ_DECIDE_EQUIP,
		REQ_DECIDE_EQUIP_WINDOW,
		REQ_DECIDE_EQUIP_WINDOW_YES,
		REQ_DECIDE_EQUIP_WINDOW_NO,
		REQ_DECIDE_EQUIP_ACTION,

		REQ_DECIDE_EXPEDITION_CHARA,
		REQ_DECIDE_EXPEDITION_CHARA_END,

		REQ_DECIDE_EXPEDITION_WEAPON,
		REQ_DECIDE_EXPEDITION_WEAPON_END,

		/// <summary>
		/// Trade builds the grouped picks into a trade dialog. YES exits with success, and NO
		/// returns to the list.
		/// </summary>
		REQ_DECIDE_TRADE,
		REQ_DECIDE_TRADE_VIEW,
		REQ_DECIDE_TRADE_VIEW_YES,
		REQ_DECIDE_TRADE_VIEW_NO,

		REQ_WEAPONINFO,
		REQ_WEAPONINFO_VIEW,
		REQ_WEAPONINFO_VIEW_END,

		REQ_CHARAINFO,
		REQ_CHARAINFO_VIEW,
		REQ_CHARAINFO_VIEW_END,

		REQ_REWARDITEMINFO,
		REQ_REWARDITEMINFO_VIEW,
		REQ_REWARDITEMINFO_VIEW_END,

		REQ_WEAPONMAXUP,
		REQ_WEAPONMAXUP_VIEW,
		REQ_WEAPONMAXUP_VIEW_END,

		REQ_SHOP,
		REQ_SHOP_VIEW,
		REQ_SHOP_VIEW_END,

		/// <summary>
		/// Sell order is total dialog, stone cap check, network request, result dialog, panel
		/// removal, then a full reload back to VIEW_START. CANCEL returns to VIEW_ACTION.
		/// </summary>
		REQ_SELL,
		REQ_SELL_VIEW,
		REQ_SELL_OVERCHECK,
		REQ_SELL_NET,
		REQ_SELL_NET_END,
		REQ_SELL_SUCCESS,
		REQ_SELL_CANCEL,
		REQ_SELL_LOADLIST,
		REQ_SELL_LOADLIST_WAIT,

		/// <summary>
		/// NUM is passed to the dialog step manager in the constructor together with
		/// STEP_DIALOGWAIT. The switch in ContMain has no case for it.
		/// </summary>
		NUM,
	};

	// ステップ管理.
	private SelListDispSelectListMenu.eStep m_Step = SelListDispSelectListMenu.eStep.NONE;
	/// <summary>
	/// m_StepReq is the step asked for the next frame. Steps, StartRequest, RequestFix and both
	/// step managers write it, and ContMain copies it into m_Step at the start of the next call.
	/// </summary>
	private SelListDispSelectListMenu.eStep m_StepReq = SelListDispSelectListMenu.eStep.NONE;
	/// <summary>
	/// Counts phases inside the current step. ContMain resets it to 0 whenever the step changes.
	/// </summary>
	private int m_SubStep = 0;
	/// <summary>
	/// Setting this asks ContMain to add one to m_SubStep on its next call. Setting it several
	/// times in a frame still adds only one.
	/// </summary>
	private bool m_SubStepReq = false;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public SelListDispSelectListMenu(SelListTool.SelListWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		// The work data is held by reference and written directly. Panel state, filters, sort
		// input, decide IDs, the cancel flag and the decide list all end up in the object the
		// caller passed.
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		// The dialog manager receives the callback plus NUM and STEP_DIALOGWAIT, so it can route
		// ContMain to its own Action_Main while a dialog is open.
		m_DialogWindow = new LayoutData_DialogStepManager<SelListDispSelectListMenu.eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
		m_Layer = a_layer;
		this.m_LayoutData = null;
		this.m_LayoutDataStepManager = null;
		this.m_Step = SelListDispSelectListMenu.eStep.NONE;
		this.m_StepReq = SelListDispSelectListMenu.eStep.NONE;
		this.m_SubStep = 0;
		this.m_SubStepReq = false;
		this.m_Exit_FadeKey = null;
		this.m_Exit_DelayCount = 0;
		// m_LayoutData is null at this point, so EndStartClear finishes no layout here. It only
		// resets the flags and clears every pending request.
		this.EndStartClear();
	}

	/// <summary>
	/// 修正直前のリクエストチェック.
	/// </summary>
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		if (this.m_LayoutData != null)
		{
			// Input is stopped as soon as a request is accepted. Further taps during the flow
			// cannot queue conflicting requests. VIEW_ACTION turns input back on.
			m_LayoutData.SetInput(false);//タッチはここで停止
		}
		// Assigning null before += leaves exactly one handler. A request left over from an earlier
		// flow can never run twice.
		this.m_Call_RequestFix = null;
		this.m_Call_RequestFix += a_callback;
		// The caller assigns the returned step to m_StepReq, so the flow starts on the next
		// ContMain call. The request object itself stays set until RequestFix runs its reset.
		return a_step_to;
	}

	/// <summary>
	/// 修正開始のタイミング.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		// Input is turned off again on the way back. The list re-enables it only after VIEW_ACTION
		// is entered, directly or through VIEW_START.
		if (this.m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);//タッチはここで停止
		}
		// The callback stored by StartRequest runs here. It clears the request object that started
		// this flow, so the next request can be queued. Calling this without a prior StartRequest
		// invokes a null delegate.
		this.m_Call_RequestFix();
		// Dropping the delegate after the call stops the same reset from running again when a
		// later flow ends.
		this.m_Call_RequestFix = null;
		return a_step_to;
	}

	/// <summary>
	/// データ側からの音出し要求.
	/// </summary>
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		// Sound requests coming from the layout go straight to the callback and do not touch the
		// step state.
		m_CallBack.PlaySound(a_sounddata);
	}

	/// <summary>
	/// 戻るボタン選択要求.リセット.
	/// </summary>
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}

	/// <summary>
	/// 戻るボタン選択要求.
	/// </summary>
	public void Req_ReturnButton()
	{
		// Extra presses while a request is pending are ignored. The first one stands until
		// VIEW_ACTION turns it into a flow and RequestFix clears it.
		if (m_Req_ReturnButton_Param == null)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}

	/// <summary>
	/// 戻るボタン選択要求.
	/// </summary>
	private class Req_ReturnButton_Param
	{
		/// <summary>
		/// Carries no data. A non-null m_Req_ReturnButton_Param is the whole request.
		/// </summary>
		public Req_ReturnButton_Param()
		{
		}
	}

	/// <summary>
	/// 戻るボタン選択要求.
	/// </summary>
	private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;

	/// <summary>
	/// 警告表示リセット.
	/// </summary>
	private void Req_Warning_Reset()
	{
		m_Req_Warning_Param = null;
	}

	/// <summary>
	/// 警告表示.
	/// </summary>
	public void Req_Warning()
	{
		// VIEW_ACTION calls this itself once per run for gacha modes. A repeat call while one is
		// pending is ignored.
		if (m_Req_Warning_Param == null)
		{
			m_Req_Warning_Param = new Req_Warning_Param();
		}
	}

	/// <summary>
	/// 警告表示.
	/// </summary>
	private class Req_Warning_Param
	{
		public Req_Warning_Param()
		{
		}
	}

	/// <summary>
	/// 警告表示.
	/// </summary>
	private Req_Warning_Param m_Req_Warning_Param = null;

	/// <summary>
	/// ソートウィンドウ要求リセット.
	/// </summary>
	private void Req_SortWindow_Reset()
	{
		m_Req_SortWindow_Param = null;
	}

	/// <summary>
	/// ソートウィンドウ要求.
	/// </summary>
	public void Req_SortWindow()
	{
		if (m_Req_SortWindow_Param == null)
		{
			// Each sort request gets its own result object. The sort window fills it, and
			// REQ_SORTWINDOW_VIEW_END reads it.
			m_Req_SortWindow_Param = new Req_SortWindow_Param(new CallBackResultData());
		}
	}

	/// <summary>
	/// ソートウィンドウ要求.
	/// </summary>
	private class Req_SortWindow_Param
	{
		public CallBackResultData m_ResultData = null;

		public Req_SortWindow_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}

	/// <summary>
	/// ソートウィンドウ要求.
	/// </summary>
	private Req_SortWindow_Param m_Req_SortWindow_Param = null;

	private void Req_Decide_Reset()
	{
		m_Req_Decide_Param = null;
	}

	/// <summary>
	/// Also called by REQ_RETURNBUTTON in support modes, so a back press there becomes a decide on
	/// the next VIEW_ACTION frame.
	/// </summary>
	public void Req_Decide()
	{
		if (this.m_Req_Decide_Param == null)
		{
			// The gacha stamp flow resets this result object and passes it to the network call.
			// The object lives until RequestFix clears the whole request.
			this.m_Req_Decide_Param = new Req_Decide_Param(new CallBackResultData());
		}
	}

	private class Req_Decide_Param
	{
		public CallBackResultData m_ResultData = null;

		public Req_Decide_Param(CallBackResultData a_resultdata)
		{
			this.m_ResultData = a_resultdata;
		}
	}

	private Req_Decide_Param m_Req_Decide_Param = null;

	private void Req_WeaponInfo_Reset()
	{
		m_Req_WeaponInfo_Param = null;
	}

	/// <summary>
	/// The index is kept as given. REQ_WEAPONINFO_VIEW uses it directly as an index into
	/// m_PanelDataList and expects a weapon panel there, so the list must not shrink before that
	/// step runs.
	/// </summary>
	public void Req_WeaponInfo(int a_data_listindex)
	{
		if (this.m_Req_WeaponInfo_Param == null)
		{
			this.m_Req_WeaponInfo_Param = new Req_WeaponInfo_Param(a_data_listindex);
		}
	}

	private class Req_WeaponInfo_Param
	{
		/// <summary>
		/// -1 is only the field default. The constructor overwrites it with the caller's index.
		/// </summary>
		public int m_Data_ListIndex = -1;

		public Req_WeaponInfo_Param(int a_data_listindex)
		{
			this.m_Data_ListIndex = a_data_listindex;
		}
	}

	private Req_WeaponInfo_Param m_Req_WeaponInfo_Param = null;

	private void Req_CharaInfo_Reset()
	{
		m_Req_CharaInfo_Param = null;
	}

	/// <summary>
	/// Same rule as the weapon request. The index must point at a panel with a character panel when
	/// REQ_CHARAINFO_VIEW runs.
	/// </summary>
	public void Req_CharaInfo(int a_data_listindex)
	{
		if (this.m_Req_CharaInfo_Param == null)
		{
			this.m_Req_CharaInfo_Param = new Req_CharaInfo_Param(a_data_listindex);
		}
	}

	private class Req_CharaInfo_Param
	{
		public int m_Data_ListIndex = -1;

		public Req_CharaInfo_Param(int a_data_listindex)
		{
			this.m_Data_ListIndex = a_data_listindex;
		}
	}

	private Req_CharaInfo_Param m_Req_CharaInfo_Param = null;

	private void Req_RewardItemInfo_Reset()
	{
		m_Req_RewardItemInfo_Param = null;
	}

	/// <summary>
	/// The index must point at a panel with a reward item panel when REQ_REWARDITEMINFO_VIEW runs.
	/// </summary>
	public void Req_RewardItemInfo(int a_data_listindex)
	{
		if (this.m_Req_RewardItemInfo_Param == null)
		{
			this.m_Req_RewardItemInfo_Param = new Req_RewardItemInfo_Param(a_data_listindex);
		}
	}

	private class Req_RewardItemInfo_Param
	{
		public int m_Data_ListIndex = -1;

		public Req_RewardItemInfo_Param(int a_data_listindex)
		{
			m_Data_ListIndex = a_data_listindex;
		}
	}

	private Req_RewardItemInfo_Param m_Req_RewardItemInfo_Param = null;

	private void Req_WeaponMaxUp_Reset()
	{
		m_Req_WeaponMaxUp_Param = null;
	}

	public void Req_WeaponMaxUp()
	{
		if (this.m_Req_WeaponMaxUp_Param == null)
		{
			// The result object is handed to the weapon cap window and is not read back
			// afterwards.
			this.m_Req_WeaponMaxUp_Param = new Req_WeaponMaxUp_Param(new CallBackResultData());
		}
	}

	private class Req_WeaponMaxUp_Param
	{
		public CallBackResultData m_ResultData = null;

		public Req_WeaponMaxUp_Param(CallBackResultData a_resultdata)
		{
			this.m_ResultData = a_resultdata;
		}
	}

	private Req_WeaponMaxUp_Param m_Req_WeaponMaxUp_Param = null;

	private void Req_Shop_Reset()
	{
		m_Req_Shop_Param = null;
	}

	/// <summary>
	/// Only the first tab type is kept when several shop requests arrive before VIEW_ACTION takes
	/// one.
	/// </summary>
	public void Req_Shop(ComShop.eTabType a_shoptabtype)
	{
		if (this.m_Req_Shop_Param == null)
		{
			this.m_Req_Shop_Param = new Req_Shop_Param(new CallBackResultData(), a_shoptabtype);
		}
	}

	private class Req_Shop_Param
	{
		public CallBackResultData m_ResultData = null;
		public ComShop.eTabType m_ShopTabType;

		public Req_Shop_Param(CallBackResultData a_resultdata, ComShop.eTabType a_shoptabtype)
		{
			this.m_ResultData = a_resultdata;
			this.m_ShopTabType = a_shoptabtype;
		}
	}

	private Req_Shop_Param m_Req_Shop_Param = null;

	private void Req_Sell_Reset()
	{
		m_Req_Sell_Param = null;
	}

	/// <summary>
	/// Totals start at zero here and are recomputed from the current selection in REQ_SELL_VIEW.
	/// </summary>
	public void Req_Sell()
	{
		if (this.m_Req_Sell_Param == null)
		{
			this.m_Req_Sell_Param = new Req_Sell_Param(new CallBackResultData());
		}
	}

	private class Req_Sell_Param
	{
		public CallBackResultData m_ResultData = null;
		/// <summary>
		/// Money and stones from the selected panels. Both are filled into the confirm dialog's
		/// label, and the stone total is also checked against the cap in REQ_SELL_OVERCHECK.
		/// </summary>
		public long m_GetMoney = 0;
		public long m_GetBlackStone = 0;

		public Req_Sell_Param(CallBackResultData a_resultdata)
		{
			this.m_ResultData = a_resultdata;
			this.m_GetMoney = 0;
			this.m_GetBlackStone = 0;
		}
	}

	private Req_Sell_Param m_Req_Sell_Param = null;

	/// <summary>
	/// 初期化開始.
	/// </summary>
	public void InitStart()
	{

	}

	/// <summary>
	/// 動作終了.
	/// </summary>
	public void SetFinish()
	{
		// Tears down only the layout. m_Step and m_StepReq keep their values, so IsBusy can still
		// report busy after this.
		if (this.m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			this.m_LayoutData = null;
		}
		this.m_LayoutDataStepManager = null;
	}

	/// <summary>
	/// 終了時のクリア.
	/// </summary>
	private void EndStartClear()
	{
		// Resets what a run leaves behind: the display flag, result target, pending callback,
		// layout, sort, reload object, warning flag and all ten pending requests. It runs from the
		// constructor, from DispStart and at the end of STEP_EXITWAIT.
		this.m_DispLayout = false;
		// Once this is null, later steps stop writing issuccess and message into the caller's
		// object.
		this.m_ResultData = null;
		this.m_Call_RequestFix = null;
		if (this.m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			this.m_LayoutData = null;
		}
		this.m_LayoutDataStepManager = null;
		// -1 marks that no sort has been chosen. STEP_INIT replaces it before VIEW_START reads it.
		this.m_SortType = -1;

		this.m_ComDisp2DLoadList = null;

		// Clearing the flag lets VIEW_ACTION run its one-time warning check again on the next run.
		this.m_ViewEnd_Warning = false;

		//リクエストリセット.
		this.Req_ReturnButton_Reset();
		// Each request type has its own reset. Adding a request type needs a matching reset here,
		// or a request from an earlier run would start a flow on the next one.
		this.Req_Warning_Reset();
		this.Req_SortWindow_Reset();
		this.Req_Decide_Reset();
		this.Req_WeaponInfo_Reset();
		this.Req_CharaInfo_Reset();

		//特定リクエストリセット.
		this.Req_RewardItemInfo_Reset();
		this.Req_WeaponMaxUp_Reset();
		this.Req_Shop_Reset();
		this.Req_Sell_Reset();
	}

	/// <summary>
	/// 画面表示が必要.
	/// </summary>
	private bool m_DispLayout = false;

	/// <summary>
	/// 強制無操作.
	/// </summary>
	public void SetMustDisableEvent(bool a_flag)
	{
		// This only has an effect while a layout exists. A call before STEP_LOAD or after an exit
		// is not stored for later.
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	/// <summary>
	/// レイヤーの再設定.
	/// </summary>
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// The layer is stored even without a layout. A layout built later in STEP_LOAD uses it,
		// and an existing layout is moved at once.
		m_Layer = a_layer;
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetLayer(a_layer);
		}
	}

	// 終了処理(リクエスト側).
	private string m_Exit_FadeKey = null;
	/// <summary>
	/// Passed to the layout's DisableStart in STEP_EXITSTART along with the fade decision. Every
	/// exit path in this class sets it just before STEP_EXITSTART.
	/// </summary>
	private int m_Exit_DelayCount = 0;

	// 修正直前のコールバック.
	private delegate void Call_RequestFix();
	/// <summary>
	/// Holds the reset method of the request that started the current flow. StartRequest sets it,
	/// and RequestFix calls and clears it.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix = null;

	/// <summary>
	/// ローカルデータ.
	/// </summary>
	private int m_SortType = -1;

	/// <summary>
	/// 外部通信で情報を更新する.
	/// </summary>
	private ComDisp2DLoadList m_ComDisp2DLoadList = null;

	/// <summary>
	/// 画面が表示終了した時に一度だけ表示を行う.
	/// </summary>
	private bool m_ViewEnd_Warning = false;

	/// <summary>
	/// 動作リクエスト.
	/// </summary>
	public bool DispStart(CallBackResultData a_resultdata)
	{
		// A start is accepted only when fully idle. While a run or an exit is in progress, this
		// returns false and the caller's result data is not replaced.
		if (this.m_StepReq == eStep.NONE && this.m_Step == eStep.NONE)
		{
			// Only the request is set. m_Step stays NONE until the next ContMain call applies
			// STEP_LOAD at sub-step 0.
			m_StepReq = eStep.STEP_LOAD;
			// EndStartClear runs before m_ResultData is stored because it nulls that field.
			// Reversing the order would lose the caller's result target.
			this.EndStartClear();
			this.m_ResultData = a_resultdata;
			// These two lines repeat resets that EndStartClear has just done.
			this.m_ComDisp2DLoadList = null;
			this.m_ViewEnd_Warning = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 動作中か確認.
	/// </summary>
	public bool IsBusy(bool a_complete_stop)
	{
		//現在行われている動作が終了しているか確認.
		if (this.m_StepReq == eStep.NONE && this.m_Step == eStep.NONE)
		{
			return false;
		}
		// During the exit wait the screen counts as not busy unless the caller asks for a complete
		// stop. The caller can move on while the fade-out animation finishes.
		if (this.m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false)
		{
			return false;
		}
		// Any other state counts as busy. That includes a STEP_LOAD that DispStart requested but
		// ContMain has not applied yet.
		return true;
	}

	/// <summary>
	/// GUI表示設定.
	/// </summary>
	public void ContGuiMain()
	{
		// The dialog manager gets its GUI pass even when no layout exists.
		m_DialogWindow.Action_GuiMain();
		if (m_LayoutData != null)
		{
			m_LayoutData.ContGuiMain();
		}
	}

	/// <summary>
	/// メイン処理.
	/// </summary>
	public bool ContMain(bool a_uic_flag)
	{
		// The step logic never reads this flag. It is only forwarded to the layout's ContMain at
		// the end of the frame.
		bool now_uic_flag = a_uic_flag;
		// Sub-step requests are applied one frame late. Code sets m_SubStepReq during a frame, and
		// the counter advances only on the next call. Within one frame, m_SubStep never changes.
		if (this.m_SubStepReq == true)
		{
			this.m_SubStepReq = false;
			this.m_SubStep++;
		}
		// A pending step change is applied at the start of the frame and always resets the
		// sub-step to 0. This runs after the sub-step increment above, so a step change made in
		// the same frame as a sub-step request wins, and the new step starts from 0.
		if (this.m_Step != this.m_StepReq)
		{
			this.m_Step = this.m_StepReq;
			this.m_SubStep = 0;
		}

		if (this.m_Step == eStep.NONE)
		{
			// When idle, the layout and network are not driven, and false tells the caller nothing
			// is running.
			return false;//起動中でない.
		}

		//エラー処理.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		// Each case does one frame's work and usually sets m_StepReq. The new step takes effect on
		// the next call, after the sub-step handling above.
		switch (this.m_Step)
		{
		case eStep.STEP_EXITSTART://終了処理.
			{
				//------------------------------------------------
				//演出が始まる準備が出来るまで待つ.
				if (m_SubStep == 0)
				{
					// The exit waits for any running fade before asking whether this exit needs a
					// fade. Otherwise DisableStart could begin while another fade is still
					// changing the screen.
					if (Fader.ChkFadeNow() == true)
					{
						break;//フェード中は抜ける.
					}
					bool flag = false;
					// With no exit fade key set, flag stays false, and the exit goes straight to
					// the wait step without calling DisableStart.
					if (this.m_Exit_FadeKey != null)
					{
						// FadeCheck is asked with false and the exit key, and it reports through
						// flag whether this exit uses a fade. The same flag tells DisableStart how
						// to run.
						m_CallBack.FadeCheck(false, this.m_Exit_FadeKey, ref flag);
						if (this.m_LayoutData != null)
						{
							// Without a layout, only the fade decision is made, and the exit still
							// goes ahead.
							this.m_LayoutData.DisableStart(flag, this.m_Exit_DelayCount);
						}
					}

					// When a fade is needed, sub-step 1 waits for the fade to finish before moving
					// to the wait step.
					if (flag == true)
					{
						m_SubStepReq = true;
					}
					else
					{
						this.m_StepReq = eStep.STEP_EXITWAIT;
					}
				}
				else if (m_SubStep == 1)
				{
					if (Fader.ChkFadeNow() == true)
					{
						break;//フェード中は抜ける.
					}
					this.m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			break;
		case eStep.STEP_EXITWAIT://終了処理.
			{
				//------------------------------------------------
				//演出が終了するまで待つ.
				if (this.m_LayoutData != null)
				{
					// EndStartClear calls SetFinish on the layout. Clearing before the disable
					// animation ends would cut it off.
					if (this.m_LayoutData.IsDisableNow() == true)
					{
						break;
					}
				}
				// All state and pending requests are reset before returning to NONE. A later
				// DispStart begins clean.
				EndStartClear();
				// From here IsBusy(false) reports idle at once. IsBusy(true) turns false only
				// after the next ContMain applies NONE.
				this.m_StepReq = eStep.NONE;
			}
			break;
		case eStep.STEP_DIALOGWAIT:
			// The manager gets m_StepReq by reference and decides alone when to leave this step.
			// It moves on to the outcome step given when the dialog was started.
			this.m_DialogWindow.Action_Main(ref m_StepReq);
			break;
		case eStep.STEP_LAYOUTACTION:
			if (this.m_LayoutDataStepManager != null)
			{
				// StartDisp and EndWaitNet return the step that leads here. With no layout step
				// manager, this step would never be left.
				this.m_LayoutDataStepManager.Action(ref m_StepReq);
			}
			break;
		case eStep.STEP_LOAD:
			{
				if (m_SubStep == 0)
				{
					//------------------------------------------------
					//表示の準備.
					if (this.m_LayoutData == null)
					{
						Layout2TouchManager touch_manager = null;
						// The callback fills touch_manager by reference, using s_MyClassName as
						// the key. The value stays null if the callback sets nothing.
						this.m_CallBack.GetTouchManager(s_MyClassName, ref touch_manager);
						// This object is passed as the layout's owner through the interfaces it
						// implements, so taps in the layout arrive as calls to the public Req_*
						// methods.
						this.m_LayoutData = new SelListLayoutDataSelectListMenu(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), touch_manager);
						this.m_LayoutData.InitStart();
					}
					// The step manager is recreated on every load, even when the layout is reused,
					// so it is bound to the current layout object.
					this.m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);
					//------------------------------------------------
					this.m_SubStepReq = true;
				}
				else if (m_SubStep == 1)
				{
					//------------------------------------------------
					//フェードが終了しているか確認.
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}
					//------------------------------------------------
					//通信中か確認.
					if (m_CallBack.IsBusy_Net() == true)
					{
						break;
					}
					//------------------------------------------------
					//リソースの読み込みを待つ.
					if (this.m_LayoutData != null)
					{
						// Moving to init before layout resources finish loading would let the sort
						// and SetDisp calls work on an incomplete layout.
						if (this.m_LayoutData.IsInitNow() == true)
						{
							break;
						}
					}
					//------------------------------------------------
					this.m_StepReq = eStep.STEP_INIT;
				}
			}
			break;
		case eStep.STEP_INIT:
			if (m_SubStep == 0)
			{
				//------------------------------------------------
				//パネル状態.
				if (this.m_WorkData.m_PanelState == -1)
				{
					//------------------------------------------------
					//選択肢状態.
					switch (m_WorkData.m_ModeType)
					{
					case SelListTool.eModeType.SUPPORT_VS_HUMAN:
					case SelListTool.eModeType.SUPPORT_VS_DRAGON:
					case SelListTool.eModeType.SUPPORT_VS_BEAST:
					case SelListTool.eModeType.SUPPORT_VS_BUG:
						//通常状態.
						this.m_WorkData.m_PanelState = 0;
						break;
					default://次の状態.
						this.m_WorkData.m_PanelState = 0;
						break;
					}
				}
				//------------------------------------------------
				//フィルタークリア.
				{
					// The filter is reset to all-visible on every entry, so filters from an
					// earlier opening never carry over.
					for (int i = 0; i < this.m_WorkData.m_Filter_Flag.Length; i++)
					{
						// Every filter flag is set to true and the filter string is dropped,
						// regardless of the mode.
						this.m_WorkData.m_Filter_Flag[i] = true;
					}
					this.m_WorkData.m_Filter_String = null;
				}
				//------------------------------------------------
				//登録ソート状態.
				switch (m_WorkData.m_ModeType)
				{
				case SelListTool.eModeType.SELL:
					// For example, in SELL mode a stored 0 becomes ORGANIZE_UP, while any positive
					// stored value is kept. VIEW_START then maps that value to a sort, and unknown
					// values fall back to list-up ID order.
					this.m_SortType = ComOption.WeaponSort[0, 0];
					// A stored value of 0 or below is treated as never saved, and the mode's
					// default sort is used instead.
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP;
					}
					break;
				case SelListTool.eModeType.STRENGTHEN:
					this.m_SortType = ComOption.WeaponSort[1, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP;
					}
					break;
				case SelListTool.eModeType.EXPEDITION_CHARA:
					this.m_SortType = ComOption.WeaponSort[2, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP;
					}
					break;
				case SelListTool.eModeType.EXPEDITION_WEAPON:
					this.m_SortType = ComOption.WeaponSort[3, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP;
					}
					break;
				case SelListTool.eModeType.EQUIP:
					this.m_SortType = ComOption.WeaponSort[4, 0];
					if (this.m_SortType <= 0)
					{
						// Equip, gacha, trade and the default row use RARE_UP when nothing is
						// stored. Sell, strengthen and expedition modes use ORGANIZE_UP, and each
						// support mode uses its own DOWN sort.
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP;
					}
					break;
				case SelListTool.eModeType.GACHA_RESULT:
					this.m_SortType = ComOption.WeaponSort[5, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP;
					}
					break;
				case SelListTool.eModeType.GACHA_STAMP:
					this.m_SortType = ComOption.WeaponSort[6, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP;
					}
					break;
				case SelListTool.eModeType.TRADE:
					this.m_SortType = ComOption.WeaponSort[7, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP;
					}
					break;
				case SelListTool.eModeType.SUPPORT_HP:
					this.m_SortType = ComOption.WeaponSort[8, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_HP_DOWN;
					}
					break;
				case SelListTool.eModeType.SUPPORT_ATK:
					this.m_SortType = ComOption.WeaponSort[9, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_ATK_DOWN;
					}
					break;
				case SelListTool.eModeType.SUPPORT_DEF:
					this.m_SortType = ComOption.WeaponSort[10, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_DEF_DOWN;
					}
					break;
				case SelListTool.eModeType.SUPPORT_REC:
					this.m_SortType = ComOption.WeaponSort[11, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_REC_DOWN;
					}
					break;
				case SelListTool.eModeType.SUPPORT_VS_HUMAN:
					this.m_SortType = ComOption.WeaponSort[12, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_HUMAN_DOWN;
					}
					break;
				case SelListTool.eModeType.SUPPORT_VS_DRAGON:
					this.m_SortType = ComOption.WeaponSort[13, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_DRAGON_DOWN;
					}
					break;
				case SelListTool.eModeType.SUPPORT_VS_BEAST:
					this.m_SortType = ComOption.WeaponSort[14, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BEAST_DOWN;
					}
					break;
				case SelListTool.eModeType.SUPPORT_VS_BUG:
					this.m_SortType = ComOption.WeaponSort[15, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BUG_DOWN;
					}
					break;
				default:
					this.m_SortType = ComOption.WeaponSort[19, 0];
					if (this.m_SortType <= 0)
					{
						this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP;
					}
					break;
				}
				//------------------------------------------------
				//ドラマ状態によっては組織順.
				if (CollectorCommand.GetDramaState() == "GetCommand_01_01_280_B")
				{
					this.m_SortType = (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP;
				}
				//------------------------------------------------
				//フィルター更新.
				{
					//パネルフィルター更新フラグ.
					this.m_WorkData.m_Filter_Change = true;
				}
				//------------------------------------------------
				this.m_StepReq = SelListDispSelectListMenu.eStep.VIEW_START;
			}
			break;
		case eStep.VIEW_START:
			{
				//------------------------------------------------
				if (m_SubStep == 0)
				{
					// Sub-step 0 only advances, so the fade and network checks below start one
					// frame after entry.
					this.m_SubStepReq = true;
				}
				else if (m_SubStep == 1)
				{
					//------------------------------------------------
					//フェードが終了しているか確認.
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}
					//------------------------------------------------
					//通信中か確認.
					if (m_CallBack.IsBusy_Net() == true)
					{
						break;
					}
					//------------------------------------------------
					//登録.
					{
						//------------------------------------------------
						//選択肢状態.
						switch (m_WorkData.m_ModeType)
						{
						// The current sort is written back on every VIEW_START. A choice made in
						// the sort window therefore persists for that mode, using the same rows as
						// STEP_INIT.
						case SelListTool.eModeType.SELL:
							ComOption.WeaponSort[0, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.STRENGTHEN:
							ComOption.WeaponSort[1, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.EXPEDITION_CHARA:
							ComOption.WeaponSort[2, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.EXPEDITION_WEAPON:
							ComOption.WeaponSort[3, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.EQUIP:
							ComOption.WeaponSort[4, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.GACHA_RESULT:
							ComOption.WeaponSort[5, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.GACHA_STAMP:
							ComOption.WeaponSort[6, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.TRADE:
							ComOption.WeaponSort[7, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.SUPPORT_HP:
							ComOption.WeaponSort[8, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.SUPPORT_ATK:
							ComOption.WeaponSort[9, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.SUPPORT_DEF:
							ComOption.WeaponSort[10, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.SUPPORT_REC:
							ComOption.WeaponSort[11, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.SUPPORT_VS_HUMAN:
							ComOption.WeaponSort[12, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.SUPPORT_VS_DRAGON:
							ComOption.WeaponSort[13, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.SUPPORT_VS_BEAST:
							ComOption.WeaponSort[14, 0] = this.m_SortType;
							break;
						case SelListTool.eModeType.SUPPORT_VS_BUG:
							ComOption.WeaponSort[15, 0] = this.m_SortType;
							break;
						default:
							ComOption.WeaponSort[19, 0] = this.m_SortType;
							break;
						}
						//------------------------------------------------
						//ソート反映.
						switch (m_SortType)
						{
						case (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN:
							{
								// mr is the sort direction passed to the panel data, where 1 is
								// the UP variant and -1 is the DOWN variant.
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								// For example, with RARE_DOWN selected, mr becomes -1 and the
								// rarity sort runs in the other direction. The current mode is
								// passed along with the direction.
								this.m_WorkData.m_PanelData.Sort_WeaponRarity(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN:
							{
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								this.m_WorkData.m_PanelData.Sort_WeaponLevel(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN:
							{
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								this.m_WorkData.m_PanelData.Sort_WeaponKind(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN:
							{
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								this.m_WorkData.m_PanelData.Sort_Organize(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.SKILL_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.SKILL_DOWN:
							{
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.SKILL_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								this.m_WorkData.m_PanelData.Sort_WeaponSkill(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.GET_WEAPONSAVEID_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.GET_WEAPONSAVEID_DOWN:
							{
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.GET_WEAPONSAVEID_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								this.m_WorkData.m_PanelData.Sort_WeaponSaveId(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.GET_CHARSAVEID_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.GET_CHARSAVEID_DOWN:
							{
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.GET_CHARSAVEID_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								this.m_WorkData.m_PanelData.Sort_CharaSaveId(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_LEVEL_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_LEVEL_DOWN:
							{
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_LEVEL_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								this.m_WorkData.m_PanelData.Sort_CharaLevel(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_TYPE_UP:
						case (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_TYPE_DOWN:
							{
								int mr = 1;
								if (m_SortType == (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_TYPE_UP)
								{
									mr = 1;
								}
								else
								{
									mr = -1;
								}
								this.m_WorkData.m_PanelData.Sort_CharaType(mr, this.m_WorkData.m_ModeType);
							}
							break;
						// Every support sort passes direction 1. The value being compared is
						// chosen by the mode type, not by the sort constant.
						case (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_HP_DOWN:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_SupportValue(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_ATK_DOWN:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_SupportValue(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_DEF_DOWN:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_SupportValue(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_REC_DOWN:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_SupportValue(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_HUMAN_DOWN:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_SupportValue(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_DRAGON_DOWN:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_SupportValue(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BEAST_DOWN:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_SupportValue(mr, this.m_WorkData.m_ModeType);
							}
							break;
						case (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BUG_DOWN:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_SupportValue(mr, this.m_WorkData.m_ModeType);
							}
							break;
						// An unknown sort type falls back to list-up ID order, so a stale saved
						// value still gives a defined order.
						default:
							{
								int mr = 1;
								this.m_WorkData.m_PanelData.Sort_MakeListUpID(mr, this.m_WorkData.m_ModeType);
							}
							break;
						}
						//------------------------------------------------
						if (m_LayoutData != null)
						{
							// The third argument is false here and true in VIEW_ACTION. The fourth
							// passes the filter change flag once before it is cleared below.
							m_LayoutData.SetDisp(true, m_SortType, false, m_WorkData.m_Filter_Change);
						}
						//------------------------------------------------
						//フィルター更新フラグ.
						m_WorkData.m_Filter_Change = false;
						//------------------------------------------------
						if (this.m_DispLayout == false)
						{
							// This marks that the list has been shown. REQ_RETURNBUTTON and
							// EndStartClear clear it.
							this.m_DispLayout = true;
						}
					}
					//------------------------------------------------
					this.m_StepReq = SelListDispSelectListMenu.eStep.VIEW_ACTION;
				}
			}
			break;
		case eStep.VIEW_ACTION:
			if (m_SubStep == 0)
			{
				//------------------------------------------------
				//フェードイン開始.
				{
					bool flag = false;
					// FadeCheck is asked with true and FADEKEY_VIEW. flag stays false unless the
					// callback sets it.
					m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref flag);
					// A fade-in starts only when the caller's check allows it and the screen is
					// actually faded out. Re-entering VIEW_ACTION after a popup does not fade
					// again.
					if (flag == true && Fader.ChkFadeOut() == true)
					{
						Fader.StartFadeIn();
					}
				}
				//------------------------------------------------
				if (this.m_LayoutData != null)
				{
					// Input comes back on every time the list is entered, after StartRequest or
					// RequestFix turned it off.
					this.m_LayoutData.SetInput(true);
				}
				//------------------------------------------------
				//画面表示終了後の警告表示.
				if (this.m_ViewEnd_Warning == false)
				{
					// The flag is set before the mode checks, so modes with no warning also use up
					// the one-time check for this run.
					this.m_ViewEnd_Warning = true;
					if (m_WorkData.m_ModeType == SelListTool.eModeType.GACHA_STAMP)
					{
						//ガチャスタンプ.
						if (this.m_WorkData.m_GachaStampMode_CheckMode == false)
						{
							// The request is queued here and picked up by the chain below in this
							// same frame, unless a back request is already pending and takes
							// priority.
							this.Req_Warning();
						}
					}
					else if (m_WorkData.m_ModeType == SelListTool.eModeType.GACHA_RESULT)
					{
						//ガチャ結果で結果がレアアイテムだったら.
						if (this.m_WorkData.m_GachaResultMode_RewardItem != null)
						{
							this.Req_Warning();
						}
					}
				}
				// Later frames skip the block above and run only the per-frame part below.
				m_SubStepReq = true;
			}
			// This runs on every VIEW_ACTION frame, not only on sub-step 0, so the layout is
			// refreshed continuously while the list is shown.
			if (this.m_LayoutData != null)
			{
				this.m_LayoutData.SetDisp(true, m_SortType, true, false);
			}
			//------------------------------------------------
			//エラーリクエスト.
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				// An error page request is turned into a back press, so the screen leaves through
				// the return-button flow. In support modes, that flow is a decide instead.
				this.Req_ReturnButton();
			}
			//------------------------------------------------
			//リクエストは外部の状態で制御すること.
			if (this.m_Req_ReturnButton_Param != null)//戻る.
			{
				// Requests are checked in a fixed priority order, with back first. Only the first
				// pending one starts a flow, and the rest stay pending until the list is shown
				// again.
				this.m_StepReq = this.StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
			}
			else if (this.m_Req_Warning_Param != null)//警告表示.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_WARNING, Req_Warning_Reset);
			}
			else if (this.m_Req_SortWindow_Param != null)//ソート.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_SORTWINDOW, Req_SortWindow_Reset);
			}
			else if (this.m_Req_Decide_Param != null)//決定選択.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_DECIDE, Req_Decide_Reset);
			}
			else if (this.m_Req_WeaponInfo_Param != null)//表示.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_WEAPONINFO, Req_WeaponInfo_Reset);
			}
			else if (this.m_Req_CharaInfo_Param != null)//表示.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_CHARAINFO, Req_CharaInfo_Reset);
			}
			else if (this.m_Req_RewardItemInfo_Param != null)//表示.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_REWARDITEMINFO, Req_RewardItemInfo_Reset);
			}
			//必ず行える動作.
			else if (this.m_Req_WeaponMaxUp_Param != null)//武器強化上限.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_WEAPONMAXUP, Req_WeaponMaxUp_Reset);
			}
			//別途行える動作.
			else if (this.m_Req_Shop_Param != null)//ショップへ.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_SHOP, Req_Shop_Reset);
			}
			else if (this.m_Req_Sell_Param != null)//売る.
			{
				this.m_StepReq = this.StartRequest(eStep.REQ_SELL, Req_Sell_Reset);
			}
			break;
		case eStep.REQ_RETURNBUTTON://戻る.
			{
				//------------------------------------------------
				if (m_DispLayout == true)
				{
					// Marks the list as no longer shown before the screen decides or exits.
					m_DispLayout = false;
				}
				//------------------------------------------------
				//選択状態を初期化して終了.
				switch (m_WorkData.m_ModeType)
				{
				// In support modes, back does not cancel. It queues a decide request and returns
				// to the list, so the next frame handles it as a decide with the current
				// selection.
				case SelListTool.eModeType.SUPPORT_HP:
				case SelListTool.eModeType.SUPPORT_ATK:
				case SelListTool.eModeType.SUPPORT_DEF:
				case SelListTool.eModeType.SUPPORT_REC:
				case SelListTool.eModeType.SUPPORT_VS_HUMAN:
				case SelListTool.eModeType.SUPPORT_VS_DRAGON:
				case SelListTool.eModeType.SUPPORT_VS_BEAST:
				case SelListTool.eModeType.SUPPORT_VS_BUG:
					//選択状態.
					this.Req_Decide();
					// Req_Decide runs before RequestFix, and RequestFix only clears the
					// return-button request. The decide request survives and VIEW_ACTION picks it
					// up on its next frame.
					this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
					break;
				default:
					//キャンセルで終了.
					this.m_WorkData.m_IsCancel = true;
					this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
					// Every exit path in this class sets the fade key and a delay of -1 together
					// before STEP_EXITSTART, and reports success with no message to the caller.
					this.m_Exit_DelayCount = -1;
					if (this.m_ResultData != null)
					{
						this.m_ResultData.issuccess = true;
						this.m_ResultData.message = CallBackResultData.eMessage.None;
					}
					this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
					break;
				}
			}
			break;

		case eStep.REQ_WARNING://警告表示.
			{
				m_StepReq = eStep.REQ_WARNING_VIEW;
			}
			break;
		case eStep.REQ_WARNING_VIEW:
			{
				if (m_WorkData.m_ModeType == SelListTool.eModeType.GACHA_STAMP)
				{
					//ガチャスタンプ.
					if (this.m_WorkData.m_GachaStampMode_CheckMode == false)
					{
						// The mode checks match the ones in VIEW_ACTION that queued the warning.
						// The dialog helper returns the wait step, and REQ_WARNING_VIEW_END
						// follows when the OK dialog closes.
						m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_WARNING_VIEW_END, null, new Label_Id_And_Args(437, null), Render2DManager.eLayer.TOP, null);
					}
				}
				else if (m_WorkData.m_ModeType == SelListTool.eModeType.GACHA_RESULT)
				{
					//ガチャ結果で結果がレアアイテムだったら.
					if (this.m_WorkData.m_GachaResultMode_RewardItem != null)
					{
						// The item dialog shows the reward's icon, with its name and count filled
						// into the label arguments. The count is converted to a string first.
						m_StepReq = m_DialogWindow.StartDialog_ComAlart_WithItemOk(eStep.REQ_WARNING_VIEW_END, -1, this.m_WorkData.m_GachaResultMode_RewardItem.Get_IconNo(), new Label_Id_And_Args(438, null), new Label_Id_And_Args(439, null), new Label_Id_And_Args(16, new object[] { this.m_WorkData.m_GachaResultMode_RewardItem.Get_Name(), this.m_WorkData.m_GachaResultMode_RewardItem.Get_Count().ToString() }), null);
					}
				}
			}
			break;
		case eStep.REQ_WARNING_VIEW_END:
			{
				// RequestFix clears the warning request. m_ViewEnd_Warning stays true, so
				// VIEW_ACTION does not show the warning again in this run.
				this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
			}
			break;

		case eStep.REQ_SORTWINDOW://ソート.
			{
				m_StepReq = eStep.REQ_SORTWINDOW_VIEW;
			}
			break;
		case eStep.REQ_SORTWINDOW_VIEW://ソート状態.
			{
				//------------------------------------------------
				//ソートメニュー用配列生成.
				string[] text = null;
				int[] text_disp = null;
				int[] change_sort = null;
				switch (m_WorkData.m_ModeType)
				{
				// These three weapon-oriented modes share one seven-item menu that ends with the
				// weapon save-ID sort.
				case SelListTool.eModeType.EQUIP:
				case SelListTool.eModeType.EXPEDITION_WEAPON:
				case SelListTool.eModeType.TRADE:
					{
						text = new string[] { 
							"TextFormat_SelList_Equip_Weapon_SortItem_0", 
							"TextFormat_SelList_Equip_Weapon_SortItem_1", 
							"TextFormat_SelList_Equip_Weapon_SortItem_2", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Equip_Weapon_SortItem_4", 
							"TextFormat_SelList_Equip_Weapon_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_6", 
						};
						// text_disp has one entry per label in text, so the two arrays must stay
						// the same length.
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0, 0,
						};
						// change_sort holds three values per row. The first row is all -1, and
						// each later row pairs with a sort label. Adding a label means adding both
						// a text_disp entry and a three-value row here.
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SKILL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SKILL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.SKILL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.GET_WEAPONSAVEID_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.GET_WEAPONSAVEID_UP, (int)SelListLayoutDataSelectListMenu.eSortType.GET_WEAPONSAVEID_DOWN,
						};
					}
					break;
				// Both gacha modes share a five-item menu with no organize or save-ID rows.
				case SelListTool.eModeType.GACHA_STAMP:
				case SelListTool.eModeType.GACHA_RESULT://どちらもガチャ.
					{
						text = new string[] { 
							"TextFormat_SelList_Gacha_SortItem_0", 
							"TextFormat_SelList_Gacha_SortItem_1", 
							"TextFormat_SelList_Gacha_SortItem_2", 
							"TextFormat_SelList_Gacha_SortItem_3", 
							"TextFormat_SelList_Gacha_SortItem_4",
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SKILL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SKILL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.SKILL_UP,
						};
					}
					break;
				// These modes use the organize menu, whose rows begin with the character save-ID,
				// level and type sorts.
				case SelListTool.eModeType.SELL:
				case SelListTool.eModeType.STRENGTHEN:
				case SelListTool.eModeType.EXPEDITION_CHARA:
					{
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_1", 
							"TextFormat_SelList_Organize_SortItem_2", 
							"TextFormat_SelList_Organize_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Organize_SortItem_6", 
						};
						text_disp = new int[] { 
							2,
							0, 1,
							0, 0,
							1, 1,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.GET_CHARSAVEID_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.GET_CHARSAVEID_UP, (int)SelListLayoutDataSelectListMenu.eSortType.GET_CHARSAVEID_DOWN,
							(int)SelListLayoutDataSelectListMenu.eSortType.CHAR_LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.CHAR_TYPE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_TYPE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.CHAR_TYPE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
						};
					}
					break;
				// Support modes reuse labels from the other menus and add one support-value row.
				// All three of its entries are the same DOWN sort.
				case SelListTool.eModeType.SUPPORT_HP:
					{
						//ソートは他と同じものの流用.
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_6", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4",
							"TextFormat_SelList_Support_SortItem_7_Hp", 
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_HP_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_HP_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_HP_DOWN,
						};
					}
					break;
				case SelListTool.eModeType.SUPPORT_ATK:
					{
						//ソートは他と同じものの流用.
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_6", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4",
							"TextFormat_SelList_Support_SortItem_7_Attack", 
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_ATK_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_ATK_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_ATK_DOWN,
						};
					}
					break;
				case SelListTool.eModeType.SUPPORT_DEF:
					{
						//ソートは他と同じものの流用.
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_6", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4",
							"TextFormat_SelList_Support_SortItem_7_Defence", 
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_DEF_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_DEF_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_DEF_DOWN,
						};
					}
					break;
				case SelListTool.eModeType.SUPPORT_REC:
					{
						//ソートは他と同じものの流用.
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_6", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4",
							"TextFormat_SelList_Support_SortItem_7_Recover", 
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_REC_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_REC_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_REC_DOWN,
						};
					}
					break;
				case SelListTool.eModeType.SUPPORT_VS_HUMAN:
					{
						//ソートは他と同じものの流用.
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_6", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4",
							"TextFormat_SelList_Support_SortItem_7_VsHuman", 
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_HUMAN_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_HUMAN_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_HUMAN_DOWN,
						};
					}
					break;
				case SelListTool.eModeType.SUPPORT_VS_DRAGON:
					{
						//ソートは他と同じものの流用.
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_6", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4",
							"TextFormat_SelList_Support_SortItem_7_VsDragon", 
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_DRAGON_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_DRAGON_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_DRAGON_DOWN,
						};
					}
					break;
				case SelListTool.eModeType.SUPPORT_VS_BEAST:
					{
						//ソートは他と同じものの流用.
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_6", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4",
							"TextFormat_SelList_Support_SortItem_7_VsBeast", 
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BEAST_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BEAST_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BEAST_DOWN,
						};
					}
					break;
				case SelListTool.eModeType.SUPPORT_VS_BUG:
					{
						//ソートは他と同じものの流用.
						text = new string[] { 
							"TextFormat_SelList_Organize_SortItem_0", 
							"TextFormat_SelList_Organize_SortItem_6", 
							"TextFormat_SelList_Organize_SortItem_5", 
							"TextFormat_SelList_Equip_Weapon_SortItem_3", 
							"TextFormat_SelList_Organize_SortItem_4",
							"TextFormat_SelList_Support_SortItem_7_VsInsect", 
						};
						text_disp = new int[] { 
							2,
							1, 1,
							0, 0,
							0,
						};
						change_sort = new int[] { 
							-1, -1, -1,
							(int)SelListLayoutDataSelectListMenu.eSortType.RARE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.RARE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP, (int)SelListLayoutDataSelectListMenu.eSortType.LEVEL_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.KIND_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP, (int)SelListLayoutDataSelectListMenu.eSortType.KIND_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP, (int)SelListLayoutDataSelectListMenu.eSortType.ORGANIZE_UP,
							(int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BUG_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BUG_DOWN, (int)SelListLayoutDataSelectListMenu.eSortType.SUPPORT_VS_BUG_DOWN,
						};
					}
					break;
				// Modes without a sort menu pass empty arrays, so the window still opens with no
				// items.
				default:
					{
						text = new string[] {
						};
						text_disp = new int[] {
						};
						change_sort = new int[] { 
						};
					}
					break;
				}
				//------------------------------------------------
				//ウィンドウ表示要求.
				this.m_CallBack.Req_SelListDisp_SortWindow(this.m_Req_SortWindow_Param.m_ResultData, text_disp, text, change_sort, this.m_SortType);
				// The layout step manager waits on IsBusy_SelListDisp_SortWindow before
				// REQ_SORTWINDOW_VIEW_END runs.
				this.m_StepReq = m_LayoutDataStepManager.StartDisp(
					eStep.REQ_SORTWINDOW_VIEW_END,
					m_CallBack.IsBusy_SelListDisp_SortWindow,
					false);
			}
			break;
		case eStep.REQ_SORTWINDOW_VIEW_END://ソート状態.
			{
				//------------------------------------------------
				//結果フィルター値を取得.
				bool ch = true;
				// The new sort is taken only on success with a message other than None. Either way
				// the list goes back through VIEW_START, which reapplies and saves the current
				// sort.
				if (m_Req_SortWindow_Param.m_ResultData.issuccess == true && m_Req_SortWindow_Param.m_ResultData.message != CallBackResultData.eMessage.None)
				{
					// The chosen sort is not saved here. VIEW_START writes it to the mode's row in
					// ComOption.WeaponSort on the way back.
					this.m_SortType = m_Req_SortWindow_Param.m_ResultData.result_indexlist["sorttype"];
					ch = false;
				}
				//------------------------------------------------
				if (ch == true)//失敗
				{
					this.m_StepReq = this.RequestFix(eStep.VIEW_START);
				}
				else//成功
				{
					this.m_StepReq = this.RequestFix(eStep.VIEW_START);
				}
			}
			break;

		case eStep.REQ_DECIDE:
			{
				// Routing depends only on the mode. The decide request stays set until a
				// RequestFix in the chosen flow clears it.
				if (m_WorkData.m_ModeType == SelListTool.eModeType.EQUIP)
				{
					m_StepReq = eStep.REQ_DECIDE_EQUIP;
				}
				else if (m_WorkData.m_ModeType == SelListTool.eModeType.EXPEDITION_CHARA)
				{
					m_StepReq = eStep.REQ_DECIDE_EXPEDITION_CHARA;
				}
				else if (m_WorkData.m_ModeType == SelListTool.eModeType.EXPEDITION_WEAPON)
				{
					m_StepReq = eStep.REQ_DECIDE_EXPEDITION_WEAPON;
				}
				else if (m_WorkData.m_ModeType == SelListTool.eModeType.GACHA_STAMP)
				{
					//ガチャスタンプ.
					if (this.m_WorkData.m_GachaStampMode_CheckMode == true)
					{
						// In check mode, a decide only releases the panel just picked and goes
						// back to the list, with no dialog or network call.
						SelListTool.PanelDatas.PanelDataListItem panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
						if (panel != null)
						{
							panel.m_DecideID = -1;//解除.
						}
						this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);//表示へ.
					}
					else
					{
						m_StepReq = eStep.REQ_DECIDE_GACHASTAMP;
					}
				}
				else if (m_WorkData.m_ModeType == SelListTool.eModeType.TRADE)
				{
					m_StepReq = eStep.REQ_DECIDE_TRADE;
				}
				else
				{
					m_StepReq = eStep.REQ_DECIDE_NOCHECK;
				}
			}
			break;
		case eStep.REQ_DECIDE_NOCHECK:
			{
				// The NOCHECK pair only spends one frame here before the end step builds the
				// decide list and exits.
				m_StepReq = eStep.REQ_DECIDE_NOCHECK_END;
			}
			break;
		case eStep.REQ_DECIDE_NOCHECK_END:
			{
				//------------------------------------------------
				//選択している武器を保存.
				m_WorkData.CreateDecideList();
				//------------------------------------------------
				//終了.
				this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
				this.m_Exit_DelayCount = -1;
				if (this.m_ResultData != null)
				{
					this.m_ResultData.issuccess = true;
					this.m_ResultData.message = CallBackResultData.eMessage.None;
				}
				this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
				//------------------------------------------------
			}
			break;

		case eStep.REQ_DECIDE_GACHASTAMP:
			{
				// m_Once_DecideID finds the panel just picked. If none matches, every value keeps
				// its default, no limit is hit, and the Yes/No dialog opens with an empty name.
				SelListTool.PanelDatas.PanelDataListItem panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
				long item_masterid = -1;
				string item_name = string.Empty;
				long weapon_kind = -1;
				long use_count = -1;
				bool over = false;
				bool over_stampitemcount = false;//item限界数.
				if (panel != null)
				{
					if (panel.m_RewardItemPanel != null)
					{
						item_name = panel.m_RewardItemPanel.m_Reward.Get_Name();
						item_masterid = panel.m_RewardItemPanel.m_Reward.Get_Item_MasterId();
						// Item rewards pass a master ID and no weapon kind, and weapon rewards
						// pass the reverse. The dialog gets one icon source either way.
						weapon_kind = -1;
						use_count = panel.m_RewardItemPanel.m_Reward.Get_Count();
						//------------------------------------------------
						//アイテム限界数チェック.
						long num = LayoutParam_Reward.GetComUserCount(item_masterid);
						long max = LayoutParam_Reward.GetComUserMaxCount(item_masterid);
						// A negative count or max is treated as unknown, and the limit check is
						// skipped. For example, holding 8 with a max of 10, picking 3 gives 11,
						// which exceeds the limit.
						if (max >= 0 && num >= 0 && num + use_count > max)
						{
							over_stampitemcount = true;
						}
						//------------------------------------------------
					}
					else if (panel.m_WeaponPanel != null)
					{
						item_name = panel.m_WeaponPanel.m_Param_WAC.m_Weapon_Name;
						item_masterid = -1;
						weapon_kind = ImageIdPurser.Instance.GetWeKindToIconNo((eWeaponKind)panel.m_WeaponPanel.m_Param_WAC.m_Weapon_Kind);
						use_count = 1;
						//------------------------------------------------
						//武器限界数チェック.
						if (ComUser.OwnerWeaponNum >= ComUser.OwnerWeaponMax)
						{
							over = true;
						}
						//------------------------------------------------
					}
				}
				// The weapon cap is checked before the item cap. Only one warning is shown, and
				// both go to the same release-selection step.
				if (over == true)
				{
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_DECIDE_GACHASTAMP_NO, null, new Label_Id_And_Args(422, null), Render2DManager.eLayer.TOP, null);
				}
				else if (over_stampitemcount == true)
				{
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_DECIDE_GACHASTAMP_NO, null, new Label_Id_And_Args(436, null), Render2DManager.eLayer.TOP, null);
				}
				else
				{
					// YES leads to the network request. NO, like the two warnings, releases the
					// pick and returns to the list.
					m_StepReq = m_DialogWindow.StartDialog_ComAlart_WithItemYesNo(eStep.REQ_DECIDE_GACHASTAMP_YES, eStep.REQ_DECIDE_GACHASTAMP_NO, item_masterid, weapon_kind, new Label_Id_And_Args(423, new object[] { item_name }), new Label_Id_And_Args(424, null), new Label_Id_And_Args(16, new object[] { item_name, use_count.ToString() }), null);
				}
			}
			break;
		case eStep.REQ_DECIDE_GACHASTAMP_YES://YESの処理.
			{
				m_StepReq = eStep.REQ_DECIDE_GACHASTAMP_NET;
			}
			break;
		case eStep.REQ_DECIDE_GACHASTAMP_NET://通信へ.
			{
				// The result is reset before the request, so a leftover success from an earlier
				// call cannot be read as this call's result.
				m_Req_Decide_Param.m_ResultData.Reset();
				SelListTool.PanelDatas.PanelDataListItem decide_panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
				if (decide_panel != null)
				{
					// The panel's list-up ID is used directly as an index into the reward detail
					// list. The two must stay in matching order.
					GachaTool.GachaStampRewardDetailItem gd = m_WorkData.m_GachaStampMode_WorkData.m_GachaStampRewardDetailList[(int)decide_panel.m_MakeListUpID];
					if (gd != null)
					{
						// The request carries the stamp ID, the needed points and both reward IDs
						// from the detail entry. Its outcome lands in the decide request's result
						// data.
						m_CallBack.Req_GachaNet_RewardGachaStamp(this.m_Req_Decide_Param.m_ResultData, m_WorkData.m_GachaStampMode_WorkData, gd.m_GachaStampId, gd.m_NeedPoint, gd.m_GachaStampRewardDetailListId, gd.m_GachaStampRewardId);
					}
				}
				//一覧を閲覧しに来ているので.
				m_WorkData.m_GachaStampMode_WorkData.m_Need_GachaStampList = true;
				//------------------------------------------------
				this.m_StepReq = m_LayoutDataStepManager.EndWaitNet(
					eStep.REQ_DECIDE_GACHASTAMP_NET_END,
					m_CallBack.IsBusy_Net);
			}
			break;
		case eStep.REQ_DECIDE_GACHASTAMP_NET_END://通信へ.
			{
				if (m_Req_Decide_Param.m_ResultData.issuccess == true)
				{
					//選択している武器を保存.
					m_WorkData.CreateDecideList();
					//エフェクト発生.
					string effectkey = null;
					SelListTool.PanelDatas.PanelDataListItem decide_panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
					if (decide_panel != null)
					{
						GachaTool.GachaStampRewardDetailItem gd = m_WorkData.m_GachaStampMode_WorkData.m_GachaStampRewardDetailList[(int)decide_panel.m_MakeListUpID];
						if (gd != null)
						{
							// The reward's name becomes the success label's argument. A null name
							// is replaced by an empty string below, so the argument array holds a
							// string.
							effectkey = gd.m_RewardState_RewardBase.Get_Name();
						}
					}
					if (effectkey == null)
					{
						effectkey = string.Empty;
					}
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
						eStep.REQ_DECIDE_GACHASTAMP_LOADLIST,
						null,
						new Label_Id_And_Args(425, new object[] { effectkey }),
						Render2DManager.eLayer.TOP,
						new CallBackSoundData(ComSound.eSeList.WINDOW_GLAD));
				}
				else
				{
					//選択解除.
					SelListTool.PanelDatas.PanelDataListItem gd = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
					if (gd != null)
					{
						// On failure the pick is released first, whichever branch follows.
						gd.m_DecideID = -1;
					}
					// These server result codes release the selection and go back to the list. Any
					// other failure still reloads data and exits.
					if (m_Req_Decide_Param.m_ResultData.result_netresultcode == -20104)
					{
						m_StepReq = SelListDispSelectListMenu.eStep.REQ_DECIDE_GACHASTAMP_NO;
					}
					else if (m_Req_Decide_Param.m_ResultData.result_netresultcode == -20105)
					{
						m_StepReq = SelListDispSelectListMenu.eStep.REQ_DECIDE_GACHASTAMP_NO;
					}
					else if (m_Req_Decide_Param.m_ResultData.result_netresultcode == -20109)
					{
						m_StepReq = SelListDispSelectListMenu.eStep.REQ_DECIDE_GACHASTAMP_NO;
					}
					else if (m_Req_Decide_Param.m_ResultData.result_netresultcode == -20110)
					{
						m_StepReq = SelListDispSelectListMenu.eStep.REQ_DECIDE_GACHASTAMP_NO;
					}
					else if (m_Req_Decide_Param.m_ResultData.result_netresultcode == -20111)
					{
						m_StepReq = SelListDispSelectListMenu.eStep.REQ_DECIDE_GACHASTAMP_NO;
					}
					else if (m_Req_Decide_Param.m_ResultData.result_netresultcode == -20112)
					{
						m_StepReq = SelListDispSelectListMenu.eStep.REQ_DECIDE_GACHASTAMP_NO;
					}
					else if (m_Req_Decide_Param.m_ResultData.result_netresultcode == -20114)
					{
						m_StepReq = SelListDispSelectListMenu.eStep.REQ_DECIDE_GACHASTAMP_NO;
					}
					else
					{
						// Other failures, including a missing result code, still take the
						// reload-and-exit path that success uses.
						m_StepReq = SelListDispSelectListMenu.eStep.REQ_DECIDE_GACHASTAMP_LOADLIST;
					}
				}
			}
			break;
		case eStep.REQ_DECIDE_GACHASTAMP_LOADLIST:
			{
				//再読み込み指定.
				this.m_ComDisp2DLoadList = new ComDisp2DLoadList(LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM), VillageDefine.VillageMain);
				// A full reload runs after a reward, before leaving, so owned items and currency
				// match the server.
				this.m_ComDisp2DLoadList.SetRequest(true, true, true);
				this.m_ComDisp2DLoadList.SetDispReq();
				//-------------------------------------------------------------------.
				this.m_StepReq = eStep.REQ_DECIDE_GACHASTAMP_LOADLIST_WAIT;
			}
			break;
		case eStep.REQ_DECIDE_GACHASTAMP_LOADLIST_WAIT:
			{
				if (this.m_ComDisp2DLoadList != null)
				{
					// This class drives the reload object nowhere else, so it only makes progress
					// while this wait step runs.
					this.m_ComDisp2DLoadList.ContMain();
					// The reload is finished and dropped when it reports EXIT. The next step
					// follows only once the field is null.
					if (m_ComDisp2DLoadList.InputType == ComDisp2DLoadList.eInputType.EXIT)
					{
						this.m_ComDisp2DLoadList.SetFinish();
						this.m_ComDisp2DLoadList = null;
					}
				}
				if (this.m_ComDisp2DLoadList == null)
				{
					this.m_StepReq = eStep.REQ_DECIDE_GACHASTAMP_END;
				}
			}
			break;
		case eStep.REQ_DECIDE_GACHASTAMP_END:
			{
				//------------------------------------------------
				//終了.
				this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
				this.m_Exit_DelayCount = -1;
				if (this.m_ResultData != null)
				{
					this.m_ResultData.issuccess = true;
					this.m_ResultData.message = CallBackResultData.eMessage.None;
				}
				this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
				//------------------------------------------------
			}
			break;
		// Shared target for NO answers, both limit warnings and the listed server errors. It
		// releases the pick and returns to the list without leaving.
		case eStep.REQ_DECIDE_GACHASTAMP_NO:
			{
				//選択解除.
				SelListTool.PanelDatas.PanelDataListItem panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
				if (panel != null)
				{
					panel.m_DecideID = -1;
				}
				// RequestFix clears the decide request, so the next pick starts with a fresh one.
				this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);//表示へ.
			}
			break;

		case eStep.REQ_DECIDE_EQUIP:
			{
				m_StepReq = eStep.REQ_DECIDE_EQUIP_WINDOW;
			}
			break;
		case eStep.REQ_DECIDE_EQUIP_WINDOW:
			{
				// Sub-step 0 opens either a Yes/No dialog for command panels or the unit equip
				// window. When the dialog opens the step changes and the sub-step request is
				// dropped, so only the equip window path reaches the polling branch.
				if (m_SubStep == 0)
				{
					m_SubStepReq = true;
					{
						SelListTool.PanelDatas.PanelDataListItem panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
						if (panel != null)
						{
							if (panel.m_CommandPanel != null)
							{
								//仮想装備表示で確認は取る必要がないので派生先へ.
								m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
									eStep.REQ_DECIDE_EQUIP_WINDOW_YES,
									eStep.REQ_DECIDE_EQUIP_WINDOW_NO,
									new Label_Id_And_Args(322, new object[] { string.Empty }), Render2DManager.eLayer.TOP, null, ComSound.eSeList.NONE, ComSound.eSeList.NONE);
							}
							else
							{
								//初回ドラマ判定.
								if (CollectorCommand.GetDramaState() == "GetCommand_01_01_280_D")
								{
									ComDisp2DMain.Window.SetUnitTutoParam(true);
								}
								else
								{
									ComDisp2DMain.Window.SetUnitTutoParam(false);
								}
								//------------------------------------------------
								//装備確認.
								long weaponsaveid = panel.m_WeaponPanel.m_Param_WAC.m_WeaponSaveId;
								long charasaveid = m_WorkData.m_EquipMode_CharaSaveId;
								// The equip window is placed two layers above this screen, so it
								// draws over the list.
								ComDisp2DMain.Window.SetUnitEquipDispReq((Render2DManager.eLayer)((int)m_Layer + 2), weaponsaveid, charasaveid);
							}
						}
					}
				}
				else
				{
					SelListTool.PanelDatas.PanelDataListItem panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
					if (panel != null)
					{
						//ウィンドウ終了.
						if (ComDisp2DMain.Window.ChkUnitStatusDispReq() == false)
						{
							switch (ComDisp2DMain.Window.GetUnitStatusInput())
							{
							case ComDisp2DStatUnit.eInputType.DECIDE://決定.
								m_StepReq = eStep.REQ_DECIDE_EQUIP_WINDOW_YES;
								// The tutorial flag is always cleared when the window closes, so
								// it does not affect the next opening.
								ComDisp2DMain.Window.SetUnitTutoParam(false);
								break;
							case ComDisp2DStatUnit.eInputType.EXIT://キャンセル.
								m_StepReq = eStep.REQ_DECIDE_EQUIP_WINDOW_NO;
								ComDisp2DMain.Window.SetUnitTutoParam(false);
								break;
							case ComDisp2DStatUnit.eInputType.NONE:
							default:
								break;
							}
						}
					}
				}
			}
			break;
		case eStep.REQ_DECIDE_EQUIP_WINDOW_YES:
			{
				m_StepReq = eStep.REQ_DECIDE_EQUIP_ACTION;
			}
			break;
		case eStep.REQ_DECIDE_EQUIP_WINDOW_NO:
			{
				//選択解除.
				SelListTool.PanelDatas.PanelDataListItem panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
				if (panel != null)
				{
					// Declining the equip releases the pick, so the panel shows as unselected when
					// the list returns.
					panel.m_DecideID = -1;
				}
				this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);//表示へ.
			}
			break;
		case eStep.REQ_DECIDE_EQUIP_ACTION:
			{
				SelListTool.PanelDatas.PanelDataListItem panel = m_WorkData.m_PanelData.Find_DecideID(m_WorkData.m_Once_DecideID);
				if (panel != null)
				{

				}
				//------------------------------------------------
				//選択している武器を保存.
				m_WorkData.CreateDecideList();
				//------------------------------------------------
				//終了.
				this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
				this.m_Exit_DelayCount = -1;
				if (this.m_ResultData != null)
				{
					this.m_ResultData.issuccess = true;
					this.m_ResultData.message = CallBackResultData.eMessage.None;
				}
				this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
				//------------------------------------------------
			}
			break;

		case eStep.REQ_DECIDE_EXPEDITION_CHARA:
			{
				m_StepReq = eStep.REQ_DECIDE_EXPEDITION_CHARA_END;
			}
			break;
		case eStep.REQ_DECIDE_EXPEDITION_CHARA_END:
			{
				//------------------------------------------------
				//選択している武器を保存.
				m_WorkData.CreateDecideList();
				//------------------------------------------------
				//終了.
				this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
				this.m_Exit_DelayCount = -1;
				if (this.m_ResultData != null)
				{
					this.m_ResultData.issuccess = true;
					this.m_ResultData.message = CallBackResultData.eMessage.None;
				}
				this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
				//------------------------------------------------
			}
			break;

		case eStep.REQ_DECIDE_EXPEDITION_WEAPON:
			{
				m_StepReq = eStep.REQ_DECIDE_EXPEDITION_CHARA_END;
			}
			break;
		case eStep.REQ_DECIDE_EXPEDITION_WEAPON_END:
			{
				//------------------------------------------------
				//選択している武器を保存.
				m_WorkData.CreateDecideList();
				//------------------------------------------------
				//終了.
				this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
				this.m_Exit_DelayCount = -1;
				if (this.m_ResultData != null)
				{
					this.m_ResultData.issuccess = true;
					this.m_ResultData.message = CallBackResultData.eMessage.None;
				}
				this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
				//------------------------------------------------
			}
			break;

		case eStep.REQ_DECIDE_TRADE:
			{
				m_StepReq = eStep.REQ_DECIDE_TRADE_VIEW;
			}
			break;
		case eStep.REQ_DECIDE_TRADE_VIEW:
			{
				//交換一覧の再取得が必要.
				m_WorkData.m_TradeMode_WorkData.m_Need_LoadList = true;
				//------------------------------------------------
				//選択している武器を保存.
				m_WorkData.CreateDecideList();
				//------------------------------------------------
				TradeTool.TradeListItem li = m_WorkData.m_TradeMode_WorkData.m_TradeList[m_WorkData.m_TradeMode_ListIndex];
				//------------------------------------------------
				//描画は全体を作成してから追加する必要がある.
				List<TradeDialogTool.DialogParam.SelectWeaponItem>[] input_list = new List<TradeDialogTool.DialogParam.SelectWeaponItem>[li.from_tradeitem_list.Count];
				for (int i = 0; i < input_list.Length; i++)
				{
					// Every slot gets a list, even an empty one, so the dialog parameter holds no
					// null slots.
					input_list[i] = new List<TradeDialogTool.DialogParam.SelectWeaponItem>();
				}
				for (int i = 0; i < m_WorkData.m_PanelData.m_PanelDataList.Count; i++)
				{
					if (m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel != null)
					{
						if (m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0)
						{
							// The selection ID encodes which trade input slot a panel belongs to.
							// Dividing by the per-slot maximum gives the slot index. For example,
							// with a maximum of 3, IDs 0–2 go to slot 0 and IDs 3–5 go to slot 1.
							// The index must stay below from_tradeitem_list.Count, or the array
							// access throws.
							int input_index = (int)(m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID / (long)m_WorkData.m_TradeMode_MaxDecide);
							// The rank point is passed as one more than the stored value, so a
							// stored 0 reaches the dialog as 1.
							input_list[input_index].Add(new TradeDialogTool.DialogParam.SelectWeaponItem(m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_WeaponSaveId, m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_Weapon_RankPoint + 1));
						}
					}
					else if (m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel != null)
					{
						if (m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0)
						{
							int input_index = (int)(m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID / (long)m_WorkData.m_TradeMode_MaxDecide);
							// Character panels are grouped the same way, using the save ID and
							// rank point from the character panel's own parameters.
							input_list[input_index].Add(new TradeDialogTool.DialogParam.SelectWeaponItem(m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_WeaponSaveId, m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_Weapon_RankPoint + 1));
						}
					}
				}
                // The trade work data combines the chosen entry with the grouped picks into the
                // dialog parameter.
                TradeDialogTool.DialogParam input_param = m_WorkData.m_TradeMode_WorkData.CreateTradeDialogParam(m_WorkData.m_TradeMode_ListIndex, input_list);
				//------------------------------------------------
				//交換ダイアログ確認を表示する.
				m_StepReq = m_DialogWindow.StartDialog_TradeDialog(eStep.REQ_DECIDE_TRADE_VIEW_YES, eStep.REQ_DECIDE_TRADE_VIEW_NO,
					input_param,
					Render2DManager.eLayer.CENTER,
					null);
			}
			break;
		case eStep.REQ_DECIDE_TRADE_VIEW_YES:
			{
				//------------------------------------------------
				//終了.
				this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
				this.m_Exit_DelayCount = -1;
				if (this.m_ResultData != null)
				{
					this.m_ResultData.issuccess = true;
					this.m_ResultData.message = CallBackResultData.eMessage.None;
				}
				this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
				//------------------------------------------------
			}
			break;
		case eStep.REQ_DECIDE_TRADE_VIEW_NO:
			{
				this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);//表示へ.
			}
			break;

		case eStep.REQ_WEAPONINFO:
			{
				m_StepReq = eStep.REQ_WEAPONINFO_VIEW;
			}
			break;
		case eStep.REQ_WEAPONINFO_VIEW:
			if (m_SubStep == 0)
			{
				m_SubStepReq = true;
				//------------------------------------------------
				LayoutParam_WeaponAndChara panel = m_WorkData.m_PanelData.m_PanelDataList[m_Req_WeaponInfo_Param.m_Data_ListIndex].m_WeaponPanel.m_Param_WAC;
				long waeponsaveid = panel.m_WeaponSaveId;
				long charasaveid = panel.m_CharaSaveId;
				// Owned weapon and character show a combined unit window. Otherwise a single
				// status window is shown by whichever save ID exists. Unowned weapons with a
				// master ID show an external status window.
				if (waeponsaveid >= 0
					&& charasaveid >= 0)
				{
					OwnerChara own_chara = panel.m_Chara_OwnerParam;
					OwnerWeapon own_weapon = panel.m_Weapon_OwnerParam;
					ComDisp2DMain.Window.SetUnitExternalStatusReq(LayoutDataTool.GetLayer(2, this.m_Layer), own_weapon, own_chara, true);
				}
				else if (waeponsaveid >= 0)
				{
					ComDisp2DMain.Window.SetWeaponStatusReq(LayoutDataTool.GetLayer(2, this.m_Layer), waeponsaveid, true, -1);
				}
				else if (charasaveid >= 0)
				{
					ComDisp2DMain.Window.SetCharaStatusReq(LayoutDataTool.GetLayer(2, this.m_Layer), charasaveid, true, -1);
				}
				else if (panel.m_WeaponMasterId >= 0)
				{
					// With no save ID and no master ID, no window is requested.
					ComDisp2DMain.Window.SetWeaponExternalStatusReq(LayoutDataTool.GetLayer(2, this.m_Layer), panel.m_Weapon_OwnerParam, false);
				}
			}
			else
			{
				// A TRADE or GACHA_RESULT mode sets the lock flag to true when the window closes.
				// Other modes clear it.
				if (ComDisp2DMain.Window.ChkWindowDisp(false) == false)
				{
					if (m_WorkData.m_ModeType == SelListTool.eModeType.TRADE)
					{
						//交換所はウィンドウを保持する.
						this.m_WorkData.m_PanelData.ChangeUpdate_LockFlag(m_Req_WeaponInfo_Param.m_Data_ListIndex, true);
					}
					else if (m_WorkData.m_ModeType == SelListTool.eModeType.GACHA_RESULT)
					{
						//ガチャ結果はウィンドウを保持する.
						this.m_WorkData.m_PanelData.ChangeUpdate_LockFlag(m_Req_WeaponInfo_Param.m_Data_ListIndex, true);
					}
					else
					{
						//ウィンドウ終了時要求を破棄する場合は下記のように実施.
						this.m_WorkData.m_PanelData.ChangeUpdate_LockFlag(m_Req_WeaponInfo_Param.m_Data_ListIndex, false);
					}
					// Info views return through VIEW_START, so the sort is reapplied and the lock
					// flag change shows in the list.
					m_StepReq = eStep.REQ_WEAPONINFO_VIEW_END;
				}
			}
			break;
		case eStep.REQ_WEAPONINFO_VIEW_END:
			{
				this.m_StepReq = this.RequestFix(eStep.VIEW_START);
			}
			break;

		case eStep.REQ_CHARAINFO:
			{
				m_StepReq = eStep.REQ_CHARAINFO_VIEW;
			}
			break;
		case eStep.REQ_CHARAINFO_VIEW:
			if (m_SubStep == 0)
			{
				m_SubStepReq = true;
				//------------------------------------------------
				long waeponsaveid = m_WorkData.m_PanelData.m_PanelDataList[m_Req_CharaInfo_Param.m_Data_ListIndex].m_CharaPanel.m_Param_WAC.m_WeaponSaveId;
				long charasaveid = m_WorkData.m_PanelData.m_PanelDataList[m_Req_CharaInfo_Param.m_Data_ListIndex].m_CharaPanel.m_Param_WAC.m_CharaSaveId;
				if (waeponsaveid >= 0
					&& charasaveid >= 0)
				{
					OwnerChara own_chara = m_WorkData.m_PanelData.m_PanelDataList[m_Req_CharaInfo_Param.m_Data_ListIndex].m_CharaPanel.m_Param_WAC.m_Chara_OwnerParam;
					OwnerWeapon own_weapon = m_WorkData.m_PanelData.m_PanelDataList[m_Req_CharaInfo_Param.m_Data_ListIndex].m_CharaPanel.m_Param_WAC.m_Weapon_OwnerParam;
					ComDisp2DMain.Window.SetUnitExternalStatusReq(LayoutDataTool.GetLayer(2, this.m_Layer), own_weapon, own_chara, true);
				}
				else if (waeponsaveid >= 0)
				{
					ComDisp2DMain.Window.SetWeaponStatusReq(LayoutDataTool.GetLayer(2, this.m_Layer), waeponsaveid, true, -1);
				}
				else if (charasaveid >= 0)
				{
					ComDisp2DMain.Window.SetCharaStatusReq(LayoutDataTool.GetLayer(2, this.m_Layer), charasaveid, true, -1);
				}
			}
			else
			{
				if (ComDisp2DMain.Window.ChkWindowDisp(false) == false)
				{
					if (m_WorkData.m_ModeType == SelListTool.eModeType.TRADE)
					{
						//交換所はウィンドウを保持する.
						this.m_WorkData.m_PanelData.ChangeUpdate_LockFlag(m_Req_CharaInfo_Param.m_Data_ListIndex, true);
					}
					else
					{
						//ウィンドウ終了時要求を破棄する場合は下記のように実施.
						this.m_WorkData.m_PanelData.ChangeUpdate_LockFlag(m_Req_CharaInfo_Param.m_Data_ListIndex, false);
					}
					// Character info keeps the lock flag only in TRADE mode. GACHA_RESULT clears
					// it here, unlike the weapon view.
					m_StepReq = eStep.REQ_CHARAINFO_VIEW_END;
				}
			}
			break;
		case eStep.REQ_CHARAINFO_VIEW_END:
			{
				this.m_StepReq = this.RequestFix(eStep.VIEW_START);
			}
			break;

		case eStep.REQ_REWARDITEMINFO:
			{
				m_StepReq = eStep.REQ_REWARDITEMINFO_VIEW;
			}
			break;
		case eStep.REQ_REWARDITEMINFO_VIEW:
			if (m_SubStep == 0)
			{
				m_SubStepReq = true;
				//------------------------------------------------
				int item_masterid = (int)m_WorkData.m_PanelData.m_PanelDataList[m_Req_RewardItemInfo_Param.m_Data_ListIndex].m_RewardItemPanel.m_Reward.Get_Item_MasterId();
				int have_num = (int)LayoutParam_Reward.GetComUserCount(item_masterid);
				ComAlart.SetItemInfoWindow(item_masterid, have_num);
			}
			else
			{
				// Both the main and the sub alert windows must be closed before the step moves on.
				if (ComAlart.ChkWindowDisp() == false)
				{
					if (ComAlart.ChkWindowDispSub() == false)
					{
						if (m_WorkData.m_ModeType == SelListTool.eModeType.TRADE)
						{
							//交換所はウィンドウを保持する.
							this.m_WorkData.m_PanelData.ChangeUpdate_LockFlag(m_Req_RewardItemInfo_Param.m_Data_ListIndex, true);
						}
						else
						{
							//ウィンドウ終了時要求を破棄する場合は下記のように実施.
							this.m_WorkData.m_PanelData.ChangeUpdate_LockFlag(m_Req_RewardItemInfo_Param.m_Data_ListIndex, false);
						}
						m_StepReq = eStep.REQ_CHARAINFO_VIEW_END;
					}
				}
			}
			break;
		case eStep.REQ_REWARDITEMINFO_VIEW_END:
			{
				this.m_StepReq = this.RequestFix(eStep.VIEW_START);
			}
			break;

		case eStep.REQ_WEAPONMAXUP:
			{
				m_StepReq = eStep.REQ_WEAPONMAXUP_VIEW;
			}
			break;
		case eStep.REQ_WEAPONMAXUP_VIEW:
			{
				//武器の限界を拡張する.
				m_CallBack.Req_SelListDisp_WeaponMaxUp(this.m_Req_WeaponMaxUp_Param.m_ResultData);
				this.m_StepReq = m_LayoutDataStepManager.StartDisp(
					eStep.REQ_WEAPONMAXUP_VIEW_END,
					m_CallBack.IsBusy_SelListDisp_WeaponMaxUp,
					false);
			}
			break;
		case eStep.REQ_WEAPONMAXUP_VIEW_END:
			{
				// The result data is not read. The list goes back through VIEW_START, so the new
				// cap and any changes show after the sort is reapplied.
				this.m_StepReq = this.RequestFix(eStep.VIEW_START);
			}
			break;

		case eStep.REQ_SHOP:
			{
				m_StepReq = eStep.REQ_SHOP_VIEW;
			}
			break;
		case eStep.REQ_SHOP_VIEW:
			{
				//ショップ画面へのダイアログ表示.
				this.m_StepReq = m_DialogWindow.StartDialog_Shop(eStep.REQ_SHOP_VIEW_END, ComShop.eShopType.ALL, m_Req_Shop_Param.m_ShopTabType, null);
			}
			break;
		case eStep.REQ_SHOP_VIEW_END:
			{
				this.m_StepReq = this.RequestFix(eStep.VIEW_START);
			}
			break;

		case eStep.REQ_SELL:
			{
				m_StepReq = eStep.REQ_SELL_VIEW;
			}
			break;
		case eStep.REQ_SELL_VIEW:
			{
				{
					// Totals are recomputed from scratch each time the dialog opens, so a
					// cancelled sale does not add to the next one.
					this.m_Req_Sell_Param.m_GetMoney = 0;
					this.m_Req_Sell_Param.m_GetBlackStone = 0;
					for (int i = 0; i < m_WorkData.m_PanelData.m_PanelDataList.Count; i++)
					{
						if (m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0)
						{
							if (m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel != null)
							{
								// Only selected panels with a save ID of 0 or more are counted.
								// For example, two selected weapons selling for 100 and 250 give
								// m_GetMoney 350.
								if (m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_WeaponSaveId >= 0)
								{
									this.m_Req_Sell_Param.m_GetMoney += m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_Weapon_SellMoney;
									this.m_Req_Sell_Param.m_GetBlackStone += m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_Weapon_SellBlackStone;
								}
							}
							else if (m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel != null)
							{
								if (m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_WeaponSaveId >= 0)
								{
									this.m_Req_Sell_Param.m_GetMoney += m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_Weapon_SellMoney;
									this.m_Req_Sell_Param.m_GetBlackStone += m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_Weapon_SellBlackStone;
								}
							}
						}
					}
				}
				// Both totals go to the confirm label as strings. YES leads to the stone cap
				// check, and NO cancels.
				m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
					eStep.REQ_SELL_OVERCHECK,
					eStep.REQ_SELL_CANCEL,
					new Label_Id_And_Args(289, new object[] { this.m_Req_Sell_Param.m_GetMoney.ToString(), this.m_Req_Sell_Param.m_GetBlackStone.ToString() }), Render2DManager.eLayer.TOP, null, ComSound.eSeList.NONE, ComSound.eSeList.NONE);
			}
			break;
		case eStep.REQ_SELL_OVERCHECK:
			{
				// Going over the stone cap only asks for confirmation. Yes still sells, and No
				// cancels.
				if (ComUser.BlackStoneRest + this.m_Req_Sell_Param.m_GetBlackStone > ComUser.BlackStoneMax)
				{
					//魔法石が限界数を超えた.
					m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
						eStep.REQ_SELL_NET,
						eStep.REQ_SELL_CANCEL,
						new Label_Id_And_Args(309, new object[] { string.Empty }), Render2DManager.eLayer.TOP, null, ComSound.eSeList.NONE, ComSound.eSeList.NONE);
				}
				else
				{
					// For example, holding 95 stones with a cap of 100 and a sale giving 10 makes
					// 105, so the extra confirm dialog opens. Within the cap, the step goes
					// straight to the network request.
					m_StepReq = eStep.REQ_SELL_NET;
				}
			}
			break;
		case eStep.REQ_SELL_NET:
			{
				//送信情報生成.
				long[] input_weaponsaveids = new long[m_WorkData.m_PanelData.m_PanelDataList.Count];
				for (int i = 0; i < input_weaponsaveids.Length; i++)
				{
					input_weaponsaveids[i] = -1;
				}
				int count = 0;
				for (int i = 0; i < m_WorkData.m_PanelData.m_PanelDataList.Count; i++)
				{
					if (m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0)
					{
						if (m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel != null)
						{
							if (m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_WeaponSaveId >= 0)
							{
								input_weaponsaveids[count] = m_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_WeaponSaveId;
								count++;
							}
						}
						else if (m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel != null)
						{
							if (m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_WeaponSaveId >= 0)
							{
								input_weaponsaveids[count] = m_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_WeaponSaveId;
								count++;
							}
						}
					}
				}
				// The full array goes to the callback, including the -1 tail. The request's result
				// object receives the outcome.
				this.m_CallBack.Req_SelListNet_Sell(m_Req_Sell_Param.m_ResultData, m_WorkData, input_weaponsaveids);
				// Waits until IsBusy_Net clears, then REQ_SELL_NET_END checks the result.
				this.m_StepReq = this.m_LayoutDataStepManager.EndWaitNet(eStep.REQ_SELL_NET_END, m_CallBack.IsBusy_Net);
			}
			break;
		case eStep.REQ_SELL_NET_END:
			{
				// Only issuccess is checked. A failure goes straight to cancel with no dialog from
				// this class.
				if (m_Req_Sell_Param.m_ResultData.issuccess == true)
				{
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
						eStep.REQ_SELL_SUCCESS,
						null,
						new Label_Id_And_Args(290, new object[] { string.Empty }), Render2DManager.eLayer.TOP, null);
				}
				else
				{
					m_StepReq = eStep.REQ_SELL_CANCEL;
				}
			}
			break;
		case eStep.REQ_SELL_SUCCESS:
			{
				//売却処理後の状態更新.
				for (int i = 0; i < m_WorkData.m_PanelData.m_PanelDataList.Count;)
				{
					if (m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0)
					{
						m_WorkData.m_PanelData.m_PanelDataList.RemoveAt(i);
					}
					else
					{
						i++;
					}
				}
				// Decide list and filter are rebuilt after removal, so the sold items vanish from
				// both the selection and the display.
				m_WorkData.CreateDecideList();
				//フィルター更新.
				m_WorkData.m_Filter_Change = true;
				// A full reload follows before the list returns, the same as after a gacha stamp
				// reward.
				m_StepReq = eStep.REQ_SELL_LOADLIST;
			}
			break;
		case eStep.REQ_SELL_CANCEL:
			{
				// Cancel leaves the picks untouched, so the panels are still selected when the
				// list returns.
				m_StepReq = this.RequestFix(eStep.VIEW_ACTION);//表示へ.
			}
			break;
		case eStep.REQ_SELL_LOADLIST:
			{
				//再読み込み指定.
				this.m_ComDisp2DLoadList = new ComDisp2DLoadList(LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM), VillageDefine.VillageMain);
				this.m_ComDisp2DLoadList.SetRequest(true, true, true);
				this.m_ComDisp2DLoadList.SetDispReq();
				//-------------------------------------------------------------------.
				this.m_StepReq = eStep.REQ_SELL_LOADLIST_WAIT;
			}
			break;
		case eStep.REQ_SELL_LOADLIST_WAIT:
			{
				if (this.m_ComDisp2DLoadList != null)
				{
					this.m_ComDisp2DLoadList.ContMain();
					if (m_ComDisp2DLoadList.InputType == ComDisp2DLoadList.eInputType.EXIT)
					{
						this.m_ComDisp2DLoadList.SetFinish();
						this.m_ComDisp2DLoadList = null;
					}
				}
				if (this.m_ComDisp2DLoadList == null)
				{
					// After the reload, the sell flow goes back to VIEW_START instead of exiting,
					// so the list stays open with the sold panels gone.
					this.m_StepReq = this.RequestFix(eStep.VIEW_START);
				}
			}
			break;
		}

		// The layout and network are driven every frame after the step logic, including frames
		// that break out early.
		if (this.m_LayoutData != null)
		{
			m_LayoutData.ContMain(now_uic_flag);
		}
		// The network pass runs on every active frame, whether or not a layout exists.
		this.m_CallBack.ContNetMain();
		// true tells the caller the screen is active. That includes the exit steps, until
		// STEP_EXITWAIT has returned the state to NONE.
		return true;
	}
}
