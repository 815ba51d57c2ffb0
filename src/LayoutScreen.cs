/************************************************************************************

	LayoutScreen.cs

	レイアウト用高負荷Screen
																From nsComDisp2DScreen.cs

************************************************************************************/
using System;
using System.Collections.Generic;
using nsComDisp2DScreen;
using UnityEngine;

/// <summary>
/// Wraps one raw 2D screen that holds a main layout unit under the key "-1", plus an optional mask
/// unit, two optional additional units, optional open and close animation units, a scroll view and
/// a list of sub-layouts. Callers set logical flags on m_LayoutDataState, and UpdateDisp and
/// UpdateInput turn them into the raw screen's display and touch flags. ContMain runs each frame
/// and passes the same frame work down to the scroll items and to the sub-layouts this screen owns.
/// </summary>
public class LayoutScreen : ILayoutItem {

	//
	// Raw
	//
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen = null;
	/// <summary>
	/// Logical display, input, init, disable and drag state. The raw screen's flags are worked out
	/// from this object and never read back into it.
	/// </summary>
	private LayoutDataState m_LayoutDataState = new LayoutDataState();
	/// <summary>
	/// Count of open forced-disable requests from SetMustDisableEvent. Any value above zero hides
	/// the screen and blocks input.
	/// </summary>
	private int m_Screen_MustDisable_Event = 0;
	/// <summary>
	/// Single flag that ContMain rewrites every frame from the legacy status-window checks. Unlike
	/// the event counter it is not counted, so the last write wins.
	/// </summary>
	private bool m_Screen_MustDisable_CommonWindowFlag = false;
	/// <summary>
	/// The same touch manager is given to the raw screen in the constructor.
	/// </summary>
	private Layout2TouchManager m_TouchManager;
	/// <summary>
	/// The uic flag from the latest ContMain call. UpdateInput enables touch only while it is true,
	/// so input stays off until the first ContMain with a true flag.
	/// </summary>
	private bool m_ContMainUicEnable  = false;
	/// <summary>
	/// Set together with the callback by SetLayoutItemCollector. RegToLayoutItemCollector does
	/// nothing while this is null.
	/// </summary>
	private LayoutItemCollector m_LayoutItemCollector = null;
	/// <summary>
	/// NUM means not set. InitStart reads this when it creates the main unit, so SetLayer has to be
	/// called before InitStart.
	/// </summary>
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
	/// <summary>
	/// Worked out by SetLayer and read by AddScrollSubLayout when it creates the mask unit.
	/// </summary>
	private Render2DManager.eLayer m_Layer_Mask = Render2DManager.eLayer.NUM;
	/// <summary>
	/// Read by AddAdditional_A_Layout when it creates its unit, so it must be set before that call.
	/// </summary>
	private Render2DManager.eLayer m_Layer_Additional_A = Render2DManager.eLayer.NUM;
	/// <summary>
	/// Read by AddAdditional_B_Layout when it creates its unit, so it must be set before that call.
	/// </summary>
	private Render2DManager.eLayer m_Layer_Additional_B = Render2DManager.eLayer.NUM;
	/// <summary>
	/// Created once in the constructor, so it is never null; the methods below call it without a
	/// check.
	/// </summary>
	private LayoutScrollView m_LayoutScrollView = null;
	/// <summary>
	/// Created lazily by AddSubLayout. Null means no sub-layouts, and every loop over it checks for
	/// null first.
	/// </summary>
	private List<SubLayoutState> m_SubLayout = null;
	/// <summary>
	/// Unit ids for the mask and additional units. Each stays null until its Add method really
	/// creates a unit, and null makes display, GUI text and animation code skip that unit.
	/// </summary>
	private string  m_Mask_UnitId = null;
	private string  m_Additional_A_UnitId = null;
	private string  m_Additional_B_UnitId = null;
	/// <summary>
	/// Controls GUI text drawing in ContGuiMain: Off never draws, On draws only while the logical
	/// input flag is set, and AlwaysOn draws whenever the screen is displayed and no common window
	/// is shown.
	/// </summary>
	public enum GuiType {
		Off,
		On,
		AlwaysOn,
	}
	/// <summary>
	/// One GuiType per unit. The setup methods overwrite these from their arguments, so a separate
	/// SetGuiType call only lasts if it comes after the matching setup method.
	/// </summary>
	private GuiType	m_GuiType = GuiType.Off;
	private GuiType	m_GuiType_Mask = GuiType.Off;
	private GuiType	m_GuiType_Additional_A = GuiType.Off;
	private GuiType	m_GuiType_Additional_B = GuiType.Off;
	/// <summary>
	/// The bool this delegate returns is passed back unchanged by CallCollectEventCallBack.
	/// </summary>
	public delegate bool	CollectEventCallBackType(string a_eventname, long a_value);
	/// <summary>
	/// Non-null only after a successful RegToLayoutItemCollector. SetFinish uses it to decide
	/// whether to unregister.
	/// </summary>
	private string	m_CollectorName = null;
	private CollectEventCallBackType	m_CollectorEventCallBack = null;
	//
	// Anime
	//
	private string m_Open_Base_Anime = null;
	/// <summary>
	/// The animation fields hold fixed unit ids of animation units created by the
	/// CreateOpenCloseAnime methods, or null when no layout was given. SetAnime and IsPlayAnime are
	/// only called for the non-null ones.
	/// </summary>
	private string m_Close_Base_Anime = null;
	private string m_Open_Mask_Anime = null;
	private string m_Close_Mask_Anime = null;
	private string m_Open_Additional_A_Anime = null;
	private string m_Open_Additional_B_Anime = null;
	private string m_Close_Additional_A_Anime = null;
	private string m_Close_Additional_B_Anime = null;
	/// <summary>
	/// These record which of open or close was last requested. They do not track whether the
	/// animation has finished; use the IsAnime methods for that.
	/// </summary>
	private bool m_OpenCloseFlag = false;
	private bool m_OpenCloseFlag_Additional_A = false;
	private bool m_OpenCloseFlag_Additional_B = false;

	// コンストラクタ
	public LayoutScreen(string a_name, Layout2TouchManager a_touchmanager) {
		// The raw screen is built on the same touch manager, so its touch checks go through the
		// caller's manager.
		m_TouchManager = a_touchmanager;
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(m_TouchManager);
		m_Screen_MustDisable_Event = 0;
		m_Screen_MustDisable_CommonWindowFlag = false;
		m_ContMainUicEnable = false;
		m_LayoutItemCollector = null;
		m_CollectorName = null;
		// Starts with cleared logical state. Nothing is displayed or initialised until InitStart
		// and SetDisp are called.
		m_LayoutDataState.Clear();
		m_Layer = Render2DManager.eLayer.NUM;
		m_Layer_Mask = Render2DManager.eLayer.NUM;
		m_Layer_Additional_A = Render2DManager.eLayer.NUM;
		m_Layer_Additional_B = Render2DManager.eLayer.NUM;
		// The scroll view gets this screen as its owner, and its items are driven from this
		// class's lifecycle methods.
		m_LayoutScrollView = new LayoutScrollView(this, "SCROLL");
		m_SubLayout = null;
		m_Mask_UnitId = null;
		m_Additional_A_UnitId = null;
		m_Additional_B_UnitId = null;
		m_GuiType = GuiType.Off;
		m_GuiType_Mask = GuiType.Off;
		m_GuiType_Additional_A = GuiType.Off;
		m_GuiType_Additional_B = GuiType.Off;
		m_CollectorEventCallBack = null;
	}

	// 文字列からカラーへの変換
	public Color GetColorFromString(string a_color_string)
	{
		// Matching is exact and case-sensitive, so a lower-case name such as "red" falls through
		// to the default white.
		switch(a_color_string)
		{
		// Half-transparent white.
		case "DRAG":
			return new Color(1.0f, 1.0f, 1.0f, 0.5f);
		case "BLACK":
			return new Color(0.0f, 0.0f, 0.0f, 1.0f);
		case "WHITE":
			return new Color(1.0f, 1.0f, 1.0f, 1.0f);
		case "WHITEGRAY":	//eColorDef.eCOLOR_DEF_WHITE_GRAY
			return new Color(0.8f, 0.8f, 0.8f, 1.0f);
		case "REDGRAY":		//eColorDef.eCOLOR_DEF_RED_GRAY
			return new Color(1.0f, 0.8f, 0.8f, 1.0f);
		case "GRAY":		//eColorDef.eCOLOR_DEF_GRAY
			return new Color(0.55f, 0.55f, 0.55f, 1.0f);
		case "DARKGRAY":	//eColorDef.eCOLOR_DEF_DARK_GRAY
			return new Color(0.3f, 0.3f, 0.3f, 1.0f);
		case "BLACKGRAY":	//eColorDef.eCOLOR_DEF_BLACK_GRAY
			return new Color(0.1f, 0.1f, 0.1f, 1.0f);
		case "RED":			//eColorDef.eCOLOR_DEF_RED
			return new Color(0.94f, 0.0f, 0.0f, 1.0f);
		case "PINK":
			return new Color(0.9f, 0.5f, 0.5f, 1.0f);
		case "BLUE":
			return new Color(0.0f, 0.0f, 1.0f, 1.0f);
		case "SKYBLUE":
			return new Color(0.0f, 0.8f, 1.0f, 1.0f);
		// Uses the same components as REDGRAY, 1.0, 0.8, 0.8, so the two names give equal colours.
		case "WHITERED":
			return new Color(1.0f, 0.8f, 0.8f, 1.0f);
		case "WHITEGREEN":
			return new Color(0.8f, 1.0f, 0.8f, 1.0f);
		case "ORANGE":
			return new Color(0.95f, 0.29f, 0.08f, 1.0f);
		case "YELLOW":
			return new Color(1.0f, 1.0f, 0.0f, 1.0f);
		// Unknown names, including null, fall back to opaque white.
		default:
			return new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
	}

	//---------------------------------
	//	ユーティリティ
	//---------------------------------

	// レイアウトアイテムコレクターのセット
	public void SetLayoutItemCollector(LayoutItemCollector a_layoutitemcollector, CollectEventCallBackType a_callback)
	{
		// Only stores the references. Registration happens later in RegToLayoutItemCollector,
		// which needs this collector set first.
		m_LayoutItemCollector = a_layoutitemcollector;
		m_CollectorEventCallBack = a_callback;
	}

	// レイアウトアイテムコレクターのゲット
	public LayoutItemCollector GetLayoutItemCollector()
	{
		return m_LayoutItemCollector;
	}

	// レイアウトアイテムコレクターのコールバックコール
	public bool CallCollectEventCallBack(string a_eventname, long a_value)
	{
		// With no callback registered, collector events count as accepted.
		if(m_CollectorEventCallBack != null)
		{
			// The callback's answer is returned as is, so a false from it reaches the caller
			// unchanged.
			return (m_CollectorEventCallBack(a_eventname, a_value));
		}
		return (true);
	}

	// 強制Disableイベントをセットする
	public void SetMustDisableEvent(bool a_flag)
	{
		// Forced disable is reference counted so nested callers can each request it; it is clamped
		// at zero so an extra release cannot leave the count negative and block a later request.
		if(a_flag == true)
		{
			m_Screen_MustDisable_Event++;
		}
		else
		{
			m_Screen_MustDisable_Event--;
			if(m_Screen_MustDisable_Event < 0)
			{
				m_Screen_MustDisable_Event = 0;
			}
		}
		// UpdateDisp writes to the raw screen only when the result changes. For example, two true
		// calls and one false call leave the count at 1, so the screen stays hidden.
		UpdateDisp();
	}

	// 旧型レイアウトからコールの強制Disableをセットする
	private void SetMustDisableFlag(bool a_flag)
	{
		// Written every frame by ContMain, so a value set here only lasts until the next ContMain.
		m_Screen_MustDisable_CommonWindowFlag = a_flag;
		UpdateDisp();
	}

	// ドラッグ値判定（左右のドラッグ値を判定 ドラッグベクトル値にかかわらず）
	public bool CheckDragX2Value(float a_draglimit)
	{
		// The drag check works on the raw screen together with the drag value stored in the state
		// object.
		if(m_LayoutDataState.CheckDragX2Value(m_Screen, a_draglimit) == true)
		{
			return (true);	// ドラッグ中
		}
		return (false);	// 非ドラッグ中
	}

	// ドラッグ値ゲット
	public float GetDragX2Value()
	{
		// The value is recalculated at the start of each ContMain, so it reflects the latest frame
		// that ran.
		return (m_LayoutDataState.GetDragX2Value());
	}

	// RawScreenゲット
	public nsComDisp2DScreen.Disp2DScreen2 GetRawScreen()
	{
		// AddScrollSubLayout calls this on each sub-layout's screen to reach that screen's "-1"
		// root view.
		return m_Screen;
	}

	//---------------------------------
	//	セットアップ系
	//---------------------------------

	// 解放
	public void SetFinish()
	{
		// Unregistered only if RegToLayoutItemCollector actually registered a name.
		if(m_CollectorName != null && m_LayoutItemCollector != null)
		{
			// The same name and instance used at registration are passed back so the collector can
			// remove this entry.
			m_LayoutItemCollector.UnReg_LayoutItem(m_CollectorName, this);
		}
		// Scroll items are finished before the sub-layouts and before the raw screen they draw
		// into.
		m_LayoutScrollView.	LayoutDataItem_SetFinish();
		if(m_SubLayout != null)
		for(int i=0, max=m_SubLayout.Count ; i<max ; i++)
		{
			// View-only sub-layouts are not finished here, because their owner releases them.
			if(m_SubLayout[i].m_From_LayoutData != null && m_SubLayout[i].m_AddViewOnly == false)
			{
				m_SubLayout[i].m_From_LayoutData.SetFinish();
			}
		}
		// Children are finished before the raw screen is released.
		m_Screen.Release();
		// Reset last, so any state query after SetFinish sees cleared state.
		m_LayoutDataState.Clear();
	}

	// レイアウトコレクタへレイアウトアイテムの登録
	public void RegToLayoutItemCollector(string a_collector_name)
	{
		// Without a collector the name stays null, which also tells SetFinish there is nothing to
		// unregister.
		if(m_LayoutItemCollector != null)
		{
			m_CollectorName = a_collector_name;
			m_LayoutItemCollector.Reg_LayoutItem(m_CollectorName, this);
		}
	}

	//---------------------------------
	//	操作系
	//---------------------------------

	// 操作入力
	public void SetInput(bool a_flag)
	{
		// The flag goes to the scroll items and to the owned sub-layouts first; view-only
		// sub-layouts are skipped.
		m_LayoutScrollView.	LayoutDataItem_SetInput(a_flag);
		if(m_SubLayout != null)
		for(int i=0, max=m_SubLayout.Count ; i<max ; i++)
		{
			if(m_SubLayout[i].m_AddViewOnly == false && m_SubLayout[i].m_From_LayoutData != null)
			{
				m_SubLayout[i].m_From_LayoutData.SetInput(a_flag);
			}
		}
		// Only the logical flag changes here. The raw touch flag follows at the next ContMain,
		// when UpdateInput runs.
		m_LayoutDataState.SetInput(a_flag);
	}

	// 操作入力判定
	public bool IsInput()
	{
		return m_LayoutDataState.IsInput();
	}

	// GUIModeの指定
	public void SetGuiType(GuiType a_guitype)
	{
		// InitStart overwrites this with its own a_guitype argument.
		m_GuiType = a_guitype;
	}

	// GUIModeの指定（ボトム）
	public void SetGuiType_Mask(GuiType a_guitype_mask)
	{
		// AddScrollSubLayout overwrites this with its a_guitype_mask argument.
		m_GuiType_Mask = a_guitype_mask;
	}

	// GUIModeの指定（追加A）
	public void SetGuiType_Additional_A(GuiType a_guitype_additional_a)
	{
		// AddAdditional_A_Layout overwrites this with its GuiType argument.
		m_GuiType_Additional_A = a_guitype_additional_a;
	}

	// GUIModeの指定（追加B）
	public void SetGuiType_Additional_B(GuiType a_guitype_additional_b)
	{
		// AddAdditional_B_Layout overwrites this with its GuiType argument.
		m_GuiType_Additional_B = a_guitype_additional_b;
	}

	//---------------------------------
	//	レイヤー関係
	//---------------------------------

	// レイヤーのセット
	public void SetLayer(Render2DManager.eLayer a_layer, Render2DManager.eLayer a_layer_mask = Render2DManager.eLayer.NUM)
	{
		m_Layer = a_layer;
		// With no explicit mask layer the mask is drawn one layer above the base, e.g. base 3
		// gives mask 4; NUM for either layer means not set.
		if(a_layer_mask == Render2DManager.eLayer.NUM)
		{
			// Enum arithmetic on the layer value. If the base is the last layer before NUM, the
			// result equals NUM, which the rest of the class treats as not set.
			m_Layer_Mask = m_Layer + 1;
		}
		else
		{
			m_Layer_Mask = a_layer_mask;
		}
	}

	// レイヤーのセット（追加A）
	public void SetLayer_Additional_A(Render2DManager.eLayer a_layer)
	{
		// Takes effect only for a unit created after this call.
		m_Layer_Additional_A = a_layer;
	}

	// レイヤーのセット（追加B）
	public void SetLayer_Additional_B(Render2DManager.eLayer a_layer)
	{
		m_Layer_Additional_B = a_layer;
	}

	// レイヤーのゲット
	public Render2DManager.eLayer GetLayer()
	{
		return m_Layer;
	}

	// レイヤーのゲット
	public Render2DManager.eLayer GetLayer_Additional_A()
	{
		return m_Layer_Additional_A;
	}

	// レイヤーのゲット
	public Render2DManager.eLayer GetLayer_Additional_B()
	{
		return m_Layer_Additional_B;
	}

	//---------------------------------
	//	レイアウト
	//---------------------------------

	// レイアウトをゲットする
	public Layout2 GetLayout()
	{
		// Returns null until InitStart has created the "-1" unit.
		nsComDisp2DScreen.UnitLayout2 unitlayout = m_Screen.GetUnit("-1");
		if(unitlayout != null)
		{
			return unitlayout.layout;
		}
		return null;
	}


	//---------------------------------
	//	状態管理
	//---------------------------------

	// 初期化実行中判定
	public bool IsInitNow()
	{
		return (m_LayoutDataState.IsInitNow());
	}

	// (LOW)表示状態の状態のゲット
	private bool GetDispEnable_Raw()
	{
		// UpdateDisp compares its new result against this raw flag to decide whether to write.
		return (m_Screen.IsDisp());
	}

	// (LOW)表示状態の状態のセット
	private void SetDispEnable_Raw(bool a_flag)
	{
		// The screen flag is set first, then the root of each unit that exists: main, mask,
		// additional A and additional B. Units whose ids are null or not found are skipped.
		m_Screen.SetDisp(a_flag);
		nsComDisp2DScreen.UnitLayout2 unitlayout;
		unitlayout = m_Screen.GetUnit("-1");
		if(unitlayout != null)
		{
			unitlayout.SetRootDisp(a_flag);
		}
		else
		{
		}

		// バック
		if(m_Mask_UnitId != null)
		{
			unitlayout = m_Screen.GetUnit(m_Mask_UnitId);
			if(unitlayout != null)
			{
				unitlayout.SetRootDisp(a_flag);
			}
			else
			{
			}
		}

		// 追加A
		if(m_Additional_A_UnitId != null)
		{
			unitlayout = m_Screen.GetUnit(m_Additional_A_UnitId);
			if(unitlayout != null)
			{
				unitlayout.SetRootDisp(a_flag);
			}
			else
			{
			}
		}

		// 追加B
		if(m_Additional_B_UnitId != null)
		{
			unitlayout = m_Screen.GetUnit(m_Additional_B_UnitId);
			if(unitlayout != null)
			{
				unitlayout.SetRootDisp(a_flag);
			}
			else
			{
			}
		}
	}

	// 表示状態の状態管理（各種フラグを見て表示非表示を制御）
	private void UpdateDisp()
	{
		bool	disp_old;
		bool	disp_new;
		// The current raw state is read first so the write below can be skipped when nothing
		// changes.
		disp_old = GetDispEnable_Raw();
		// Display defaults to on and is turned off by the first failing condition below.
		disp_new = true;
		// The forced-disable counter or the legacy-window flag hides the screen regardless of the
		// state object's own display flag.
		if(m_Screen_MustDisable_Event > 0 || m_Screen_MustDisable_CommonWindowFlag == true)
		{
			disp_new = false;
		}
		else
		if(m_LayoutDataState.IsDisp() == false)
		{
			disp_new = false;
		}
		// The raw display is only pushed on a change, so the per-unit SetRootDisp calls are not
		// repeated every frame.
		if(disp_old != disp_new)
		{
			SetDispEnable_Raw(disp_new);
		}
	}

	// (LOW)入力状態の状態のゲット
	private bool GetInputEnable_Raw()
	{
		// UpdateInput compares against this raw touch flag.
		return (m_Screen.TouchEnable);
	}

	// (LOW)入力状態の状態のセット
	private void SetInputEnable_Raw(bool a_flag)
	{
		// Only the screen and the main "-1" unit get the flag here; the mask and additional units
		// are not touched by this method.
		m_Screen.SetTouchCheck(a_flag);
		nsComDisp2DScreen.UnitLayout2 unitlayout;
		unitlayout = m_Screen.GetUnit("-1");
		if(unitlayout != null)
		{
			unitlayout.SetTouchCheck(a_flag);
		}
		else
		{
		}
	}

	// 入力状態の状態管理（各種フラグを見て入力の許可制御）
	private void UpdateInput()
	{
		// Input is enabled only when every condition passes; the chain stops at the first failing
		// check, and the order only decides which check is evaluated first.
		bool	input_old;
		bool	input_new;
		// The raw state is read first so the write at the end happens only on a change.
		input_old = GetInputEnable_Raw();
		input_new = true;
		if(m_ContMainUicEnable == false)
		{
			// ContMain's uic flag has to be true before anything else is checked.
			input_new = false;
		}
		else
		if(m_Screen_MustDisable_Event > 0 || m_Screen_MustDisable_CommonWindowFlag == true)
		{
			input_new = false;
		}
		else
		if(m_LayoutDataState.IsDisp() == false)
		{
			input_new = false;
		}
		else
		if(ComDisp2DMain.Window.ChkWindowDisp() == true)
		{
			input_new = false;
		}
		else
		if(m_LayoutDataState.IsInput() == false)
		{
			input_new = false;
		}
		else
		if(m_LayoutDataState.IsDisableNow() == true)
		{
			input_new = false;
		}
		else
		if(m_LayoutDataState.IsInitialize() == false)
		{
			input_new = false;
		}
		else
		if(m_LayoutDataState.IsInitNow() == true)
		{
			input_new = false;
		}
		// As with display, the touch flag is written only when it changes.
		if(input_old != input_new)
		{
			SetInputEnable_Raw(input_new);
		}
	}

	// Screen表示状態にする
	public bool SetDisp()
	{
		// The result is whatever the state object reports for the change, while UpdateDisp runs in
		// every case.
		bool	result = false;
		if(m_LayoutDataState.SetDisp(true) == true)
		{
			result = true;
		}
		UpdateDisp();
		return (result);
	}

	// Screen非表示状態にする
	public void SetDispOff()
	{
		// Clears the logical input flag along with display, so UpdateInput sees both off on the
		// next frame.
		m_LayoutDataState.SetInput(false);
		m_LayoutDataState.SetDisp(false);
		UpdateDisp();
	}

	// 表示状態か判定
	public bool IsDisp()
	{
		return m_LayoutDataState.IsDisp();
	}

	// Disable開始
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		// Fade-out and a delay count are alternatives: with fade-out the delay is forced to zero,
		// and a negative delay also becomes zero.
		m_LayoutDataState.StartDisable();
		// Stored here and read back by CheckContMainState_IsWaitFadeOut while the disable is
		// running.
		m_LayoutDataState.SetWaitFadeOut(a_fadeout);
		// Examples: (false, 3) stores 3, (false, -2) stores 0, and (true, 10) stores 0 because
		// fade-out replaces the delay.
		if(a_fadeout == true)
		{
			m_LayoutDataState.SetDisableDelayCount(0);
		}
		else
		if(a_delay_count < 0)
		{
			m_LayoutDataState.SetDisableDelayCount(0);
		}
		else
		{
			m_LayoutDataState.SetDisableDelayCount(a_delay_count);
		}
		// A fade is only started if one is not already fading out, so a running fade is not
		// restarted.
		if(a_fadeout == true && Fader.ChkFadeOut() == false)
		{
			Fader.StartFadeOut();
		}
		// Children get the raw a_delay_count, including negative values, and clamp it themselves.
		m_LayoutScrollView.	LayoutDataItem_DisableStart(a_fadeout, a_delay_count);
		if(m_SubLayout != null)
		for(int i=0, max=m_SubLayout.Count ; i<max ; i++)
		{
			if(m_SubLayout[i].m_AddViewOnly == false && m_SubLayout[i].m_From_LayoutData != null)
			{
				// Only owned sub-layouts are started; view-only entries are left to their owner.
				m_SubLayout[i].m_From_LayoutData.DisableStart(a_fadeout, a_delay_count);
			}
		}
	}

	// Disable実行中判定
	public bool IsDisableNow()
	{
		return m_LayoutDataState.IsDisableNow();
	}

	// GUIテキストメインから呼ばれるルーチン
	public void ContGuiMain()
	{
		// All GUI text is skipped while the screen is hidden or a common window is shown. After
		// that, each unit checks its own GuiType.
		if(m_LayoutDataState.IsDisp() == true && ComDisp2DMain.Window.ChkWindowDisp() == false)
		{
			// Main -------
			if(m_GuiType != GuiType.Off)
			{
				// Example: with GuiType.On and input off nothing is drawn, but with AlwaysOn the
				// main layout text is still drawn.
				if(m_LayoutDataState.IsInput() == true || m_GuiType == GuiType.AlwaysOn)
				{
					nsComDisp2DScreen.UnitLayout2 unitlayout;
					unitlayout = m_Screen.GetUnit("-1");
					if(unitlayout != null)
					{
						unitlayout.layout.GUITextDraw();
					}
					else
					{
					}
				}
			}
			// Mask -------
			if(m_GuiType_Mask != GuiType.Off)
			{
				if(m_LayoutDataState.IsInput() == true || m_GuiType_Mask == GuiType.AlwaysOn)
				{
					// A null unit id means no mask unit was created, so its GUI text is skipped.
					if(m_Mask_UnitId != null)
					{
						nsComDisp2DScreen.UnitLayout2 unitlayout;
						unitlayout = m_Screen.GetUnit(m_Mask_UnitId);
						if(unitlayout != null)
						{
							unitlayout.layout.GUITextDraw();
						}
						else
						{
						}
					}
				}
			}
			// Additional_A -------
			if(m_GuiType_Additional_A != GuiType.Off)
			{
				if(m_LayoutDataState.IsInput() == true || m_GuiType_Additional_A == GuiType.AlwaysOn)
				{
					if(m_Additional_A_UnitId != null)
					{
						nsComDisp2DScreen.UnitLayout2 unitlayout;
						unitlayout = m_Screen.GetUnit(m_Additional_A_UnitId);
						if(unitlayout != null)
						{
							unitlayout.layout.GUITextDraw();
						}
						else
						{
						}
					}
				}
			}
			// Additional_B -------
			if(m_GuiType_Additional_B != GuiType.Off)
			{
				if(m_LayoutDataState.IsInput() == true || m_GuiType_Additional_B == GuiType.AlwaysOn)
				{
					if(m_Additional_B_UnitId != null)
					{
						nsComDisp2DScreen.UnitLayout2 unitlayout;
						unitlayout = m_Screen.GetUnit(m_Additional_B_UnitId);
						if(unitlayout != null)
						{
							unitlayout.layout.GUITextDraw();
						}
						else
						{
						}
					}
				}
			}
		}
	}

	// メインルーチン
	public void ContMain(bool a_uic_flag, bool a_sleepflag = true)
	{
		// 左右のドラッグ値（方向情報なし）を算出
		m_LayoutDataState.CalcDragX2Value();
		
		//--------------------------------
		//	旧レイアウトシステム管理
		//--------------------------------
		if(
			ComDisp2DMain.Window.ChkWeaponStatusModel() ||
			ComDisp2DMain.Window.ChkCharaStatusModelDisp() ||
			ComDisp2DMain.Window.ChkUnitStatusModel()
		)
		{
			// While a legacy status window is up the screen is forced hidden and, through
			// UpdateInput, loses touch input.
			SetMustDisableFlag(true);
		}
		else
		{
			// Cleared in every frame with no legacy status window, so the forced hide ends as soon
			// as those windows close.
			SetMustDisableFlag(false);
		}
		//--------------------------------
		//	アイテム操作
		//--------------------------------
		m_LayoutScrollView.SetMouseUicFlag(a_uic_flag);
		
		//--------------------------------
		//	高負荷ScreenのContMain
		//--------------------------------
		m_ContMainUicEnable = a_uic_flag;
		// Input gating is settled before the screen update so touches this frame use the new
		// enable state.
		UpdateInput();
		// Uses the frame time from AppEnv, and a_sleepflag is passed through unchanged.
		m_Screen.Update(AppEnv.GetFrameSec(), false, a_sleepflag);
		// Draw follows Update in the same frame, so it shows the state that was just updated.
		m_Screen.Draw();

		// Children run after this screen's own update: first the scroll items, then the owned
		// sub-layouts, all with the same uic flag.
		m_LayoutScrollView.	LayoutDataItem_ContMain(a_uic_flag);
		if(m_SubLayout != null)
		for(int i=0, max=m_SubLayout.Count ; i<max ; i++)
		{
			if(m_SubLayout[i].m_AddViewOnly == false && m_SubLayout[i].m_From_LayoutData != null)
			{
				m_SubLayout[i].m_From_LayoutData.ContMain(a_uic_flag);
			}
		}
	}

	//------------------------------------
	// コンテストメインからContMainが呼ばれる直前に呼ばれる為のルーチン
	//------------------------------------
	public enum ContMainState {
		/// <summary>
		/// GetContMainState checks these in priority order: InitNow, then DisableNow, then DispNow,
		/// then None.
		/// </summary>
		None =0,	// 何もしていない
		InitNow,	// 初期化の実行中
		DisableNow,	// Disableの実行中
		DispNow,	// 通常表示中
	}

	// コンテストメインからContMainが呼ばれる直前に呼ばれる為のルーチン
	// 初期化 or Disable or それ以外のステートであることの返答
	public ContMainState GetContMainState(ref bool a_isbusy)
	{
		// 初期化
		if(m_LayoutDataState.IsInitNow() == true)
		{
			// Children are checked but the state is still InitNow; the caller decides when to call
			// SetContMainState_EndInit.
			if(m_LayoutScrollView.	LayoutDataItem_IsInitNow() == true)
			{
				// a_isbusy is only ever set to true and never reset, so the caller must start it
				// as false; it can also collect busy results across several screens.
				a_isbusy = true;
			}
			if(m_SubLayout != null)
			for(int i=0, max=m_SubLayout.Count ; i<max ; i++)
			{
				if(m_SubLayout[i].m_AddViewOnly == false && m_SubLayout[i].m_From_LayoutData != null)
				{
					if(m_SubLayout[i].m_From_LayoutData.IsInitNow() == true)
					{
						a_isbusy = true;
						// One busy child is enough, so the scan stops early.
						break;
					}
				}
			}
			// InitNow is returned whether or not anything is busy; a false a_isbusy tells the
			// caller init can be ended with SetContMainState_EndInit.
			return (ContMainState.InitNow);
		}
		// Disable
		if(m_LayoutDataState.IsDisableNow() == true)
		{
			if(CheckContMainState_IsWaitFadeOut() == true)
			{
				a_isbusy = true;
			}
			// This call also steps the delay counter, so each GetContMainState call during a
			// disable uses up one step of the delay.
			if(CheckContMainState_IsWaitDisableDelayCount() == true)
			{
				a_isbusy = true;
			}
			// Scroll items and owned sub-layouts still disabling keep the whole screen busy until
			// they are done too.
			if(m_LayoutScrollView.	LayoutDataItem_IsDisableNow() == true)
			{
				a_isbusy = true;
			}
			if(m_SubLayout != null)
			for(int i=0, max=m_SubLayout.Count ; i<max ; i++)
			{
				if(m_SubLayout[i].m_AddViewOnly == false && m_SubLayout[i].m_From_LayoutData != null)
				{
					if(m_SubLayout[i].m_From_LayoutData.IsDisableNow() == true)
					{
						a_isbusy = true;
						break;
					}
				}
			}
			return (ContMainState.DisableNow);
		}
		// 通常表示状態
		if(m_LayoutDataState.IsDisp() == true)
		{
			// A displayed screen whose input is still off counts as busy, e.g. while an open
			// animation runs.
			if(m_LayoutDataState.IsInput() == false)
			{
				a_isbusy = true;
			}
			// DispNow is returned even when busy; the caller reads a_isbusy to tell a fully ready
			// screen from one whose input is still off.
			return (ContMainState.DispNow);
		}
		// None means neither initialising, disabling nor displayed.
		return (ContMainState.None);
	}

	// GetContMainState()でInitNowが返答された場合に呼ばれるルーチン
	public void SetContMainState_EndInit()
	{
		// Ends init in the state object only. The raw touch flag follows at the next ContMain
		// through UpdateInput.
		m_LayoutDataState.EndInit();
	}

	// GetContMainState()でDisableNowが返答された場合に呼ばれるルーチン
	public void SetContMainState_EndDisable()
	{
		// EndDisable changes the display state, so UpdateDisp must follow before the scroll items
		// are removed.
		m_LayoutDataState.EndDisable();
		UpdateDisp();
		// Scroll items are removed only after the disable has finished and the display has been
		// updated.
		m_LayoutScrollView.RemoveAllItem();
	}

	// フェードアウト待ちを検出し開放する
	public bool CheckContMainState_IsWaitFadeOut()
	{
		// Waits only while a fade is still running, and only if this disable asked to wait for it.
		if(m_LayoutDataState.IsWaitFadeOut() == true && Fader.ChkFadeNow() == true)
		{
			// The fade is checked through the global Fader, so any fade running at that moment
			// keeps this screen waiting.
			return (true);	// true:まだ待ち状態
		}
		return (false);	// false:待ち状態（終了）
	}

	// disable delayカウンタチェック
	public bool CheckContMainState_IsWaitDisableDelayCount()
	{
		// Each call advances the delay counter, so it must be called once per frame while
		// disabling.
		return (m_LayoutDataState.StepDisableDelayCount());
	}

	//-------------------------------------
	//	
	//	初期化
	//
	//-------------------------------------

	// 初期化セット開始
	public void InitStart
	(
		string a_layout_name,
		string[] a_texture_name = null,
		string[] a_uvlistfile_name = null,
		GuiType a_guitype = GuiType.Off
	)
	{
		// A resource is built only when a layout name is given; with a null name nothing new is
		// created below.
		nsComDisp2DScreen.UnitLayoutResource create_param = null;
		if(a_layout_name != null)
		{
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			// A missing template does not stop setup; the resource is still passed on to
			// CreateUnit.
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layout_name);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			if(a_texture_name == null)
			{
				create_param.m_texture_list = null;
				create_param.m_uvlistfile_list = null;
			}
			else
			{
				// Both arrays take their size from the texture list. a_uvlistfile_name is indexed
				// with the same i, so it must be non-null and at least as long as a_texture_name.
				// With a null texture list, both lists stay null even if UV names are given.
				create_param.m_texture_list = new TextureChain[a_texture_name.Length];
				create_param.m_uvlistfile_list = new UvListFile[a_texture_name.Length];
				for(int i=0 ; i<a_texture_name.Length ; i++)
				{
					create_param.m_texture_list[i] = DataReferenceResource.GetTexture(a_texture_name[i]);
					if(	create_param.m_texture_list[i] == null)
					{
					}
					create_param.m_uvlistfile_list[i] = DataReferenceResource.GetUvListFile(a_uvlistfile_name[i]);
					if(create_param.m_uvlistfile_list[i] == null)
					{
					}
				}
			}
		}

		//---- 
		m_LayoutDataState.Clear();
		// Clear comes before StartInit, so state from an earlier use of this screen does not carry
		// into the new init.
		m_LayoutDataState.StartInit();
		
		// The same default flag value is passed to CreateUnit by every layout setup method here.
		uint layout_default_flag = 5;

		m_GuiType = a_guitype;
		// With a null layout name no unit is created, but an existing "-1" unit still gets its
		// defaults reset.
		if(create_param != null)
		{
			// The main unit always uses the key "-1", and other methods look it up by that key. It
			// is placed on m_Layer, so SetLayer must already have been called.
			m_Screen.CreateUnit("-1", create_param, layout_default_flag, m_Layer);
		}
		nsComDisp2DScreen.UnitLayout2 unit;
		unit = m_Screen.GetUnit("-1");
		if(unit != null)
		{
			// Defaults are applied to the root view of whichever "-1" unit exists after the create
			// step.
			LayoutDataTool.SetLayoutDefault(unit.layout.Root);
		}
		else
		{
		}
		// Display is recomputed because init has just changed the state that UpdateDisp reads.
		UpdateDisp();
	}


	//-------------------------------------
	//	
	//	Overlay関係
	//
	//-------------------------------------
	#region OVERLAY
	// Openアニメ / Closeアニメのセット
	public void CreateOpenCloseAnime(string a_layoutname_open_base, string a_layoutname_close_base, string a_layoutname_open_mask = null, string a_layoutname_close_mask = null)
	{
		// Resets to closed. The ids below are fixed strings, so every animation unit goes on the
		// BOTTOM layer under a known key with flag 0.
		m_OpenCloseFlag = false;
		nsComDisp2DScreen.UnitLayoutResource create_param = null;
		if(a_layoutname_open_base != null)
		{
			m_Open_Base_Anime = "OPEN_BASE_ANIME";
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layoutname_open_base);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			m_Screen.CreateUnit(m_Open_Base_Anime, create_param, 0, Render2DManager.eLayer.BOTTOM);
		}
		else
		{
			// A null id turns off the matching SetAnime call and, for open animations, the
			// matching IsAnime check.
			m_Open_Base_Anime = null;
		}
		if(a_layoutname_close_base != null)
		{
			m_Close_Base_Anime = "CLOSE_BASE_ANIME";
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layoutname_close_base);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			m_Screen.CreateUnit(m_Close_Base_Anime, create_param, 0, Render2DManager.eLayer.BOTTOM);
		}
		else
		{
			m_Close_Base_Anime = null;
		}
		if(a_layoutname_open_mask != null)
		{
			m_Open_Mask_Anime = "OPEN_MASK_ANIME";
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layoutname_open_mask);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			m_Screen.CreateUnit(m_Open_Mask_Anime, create_param, 0, Render2DManager.eLayer.BOTTOM);
		}
		else
		{
			m_Open_Mask_Anime = null;
		}
		if(a_layoutname_close_mask != null)
		{
			m_Close_Mask_Anime = "CLOSE_MASK_ANIME";
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layoutname_close_mask);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			m_Screen.CreateUnit(m_Close_Mask_Anime, create_param, 0, Render2DManager.eLayer.BOTTOM);
		}
		else
		{
			m_Close_Mask_Anime = null;
		}
	}

	// Openアニメ / Closeアニメのセット（追加A）
	public void CreateOpenCloseAnime_Additional_A(string a_layoutname_open_additional_a, string a_layoutname_close_additional_a)
	{
		// Works like CreateOpenCloseAnime but for additional unit A, with its own fixed ids.
		m_OpenCloseFlag_Additional_A = false;
		nsComDisp2DScreen.UnitLayoutResource create_param = null;
		if(a_layoutname_open_additional_a != null)
		{
			m_Open_Additional_A_Anime = "OPEN_ADDITIONAL_A_ANIME";
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layoutname_open_additional_a);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			m_Screen.CreateUnit(m_Open_Additional_A_Anime, create_param, 0, Render2DManager.eLayer.BOTTOM);
		}
		else
		{
			m_Open_Additional_A_Anime = null;
		}
		if(a_layoutname_close_additional_a != null)
		{
			m_Close_Additional_A_Anime = "CLOSE_ADDITIONAL_A_ANIME";
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layoutname_close_additional_a);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			m_Screen.CreateUnit(m_Close_Additional_A_Anime, create_param, 0, Render2DManager.eLayer.BOTTOM);
		}
		else
		{
			m_Close_Additional_A_Anime = null;
		}
	}


	// Openアニメ / Closeアニメのセット（追加B）
	public void CreateOpenCloseAnime_Additional_B(string a_layoutname_open_additional_b, string a_layoutname_close_additional_b)
	{
		// Works like CreateOpenCloseAnime but for additional unit B, with its own fixed ids.
		m_OpenCloseFlag_Additional_B = false;
		nsComDisp2DScreen.UnitLayoutResource create_param = null;
		if(a_layoutname_open_additional_b != null)
		{
			m_Open_Additional_B_Anime = "OPEN_ADDITIONAL_B_ANIME";
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layoutname_open_additional_b);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			m_Screen.CreateUnit(m_Open_Additional_B_Anime, create_param, 0, Render2DManager.eLayer.BOTTOM);
		}
		else
		{
			m_Open_Additional_B_Anime = null;
		}
		if(a_layoutname_close_additional_b != null)
		{
			m_Close_Additional_B_Anime = "CLOSE_ADDITIONAL_B_ANIME";
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layoutname_close_additional_b);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			m_Screen.CreateUnit(m_Close_Additional_B_Anime, create_param, 0, Render2DManager.eLayer.BOTTOM);
		}
		else
		{
			m_Close_Additional_B_Anime = null;
		}
	}


	// Openアニメのスタート
	public void OpenCloseAnime_Open()
	{
		if(m_Open_Base_Anime != null)
		{
			// All open and close animations use a blend time of 0.15; the boost variants pass 0
			// for an instant close.
			m_Screen.SetAnime("-1", m_Open_Base_Anime, 0.15f, true);
		}
		if(m_Open_Mask_Anime != null)
		{
			// The mask animation targets m_Mask_UnitId, so AddScrollSubLayout should have created
			// the mask unit first.
			m_Screen.SetAnime(m_Mask_UnitId, m_Open_Mask_Anime, 0.15f, true);
		}
		// Set even when no open animation was created, so the flag records the request, not the
		// animation.
		m_OpenCloseFlag = true;
	}

	// Closeアニメのスタート
	public void OpenCloseAnime_Close()
	{
		if(m_Close_Base_Anime != null)
		{
			m_Screen.SetAnime("-1", m_Close_Base_Anime, 0.15f, true);
		}
		if(m_Close_Mask_Anime != null)
		{
			m_Screen.SetAnime(m_Mask_UnitId, m_Close_Mask_Anime, 0.15f, true);
		}
		// Cleared even when no close animation was created.
		m_OpenCloseFlag = false;
	}

	// Openアニメのスタート
	public void OpenCloseAnime_Open_Additional_A()
	{
		if(m_Open_Additional_A_Anime != null)
		{
			// Targets m_Additional_A_UnitId, so AddAdditional_A_Layout must have created that unit
			// first.
			m_Screen.SetAnime(m_Additional_A_UnitId, m_Open_Additional_A_Anime, 0.15f, true);
		}
		m_OpenCloseFlag_Additional_A = true;
	}

	// Openアニメのスタート
	public void OpenCloseAnime_Open_Additional_B()
	{
		if(m_Open_Additional_B_Anime != null)
		{
			// Targets m_Additional_B_UnitId, so AddAdditional_B_Layout must have created that unit
			// first.
			m_Screen.SetAnime(m_Additional_B_UnitId, m_Open_Additional_B_Anime, 0.15f, true);
		}
		m_OpenCloseFlag_Additional_B = true;
	}

	// Closeアニメのスタート（追加A）
	public void OpenCloseAnime_Close_Additional_A(bool a_boost)
	{
		if(m_Close_Additional_A_Anime != null)
		{
			if(a_boost == true)
			{
				// With boost the close uses a blend time of 0 instead of 0.15.
				m_Screen.SetAnime(m_Additional_A_UnitId, m_Close_Additional_A_Anime, 0.0f, true);
			}
			else
			{
				m_Screen.SetAnime(m_Additional_A_UnitId, m_Close_Additional_A_Anime, 0.15f, true);
			}
		}
		m_OpenCloseFlag_Additional_A = false;
	}

	// Closeアニメのスタート（追加B）
	public void OpenCloseAnime_Close_Additional_B(bool a_boost)
	{
		if(m_Close_Additional_B_Anime != null)
		{
			if(a_boost == true)
			{
				m_Screen.SetAnime(m_Additional_B_UnitId, m_Close_Additional_B_Anime, 0.0f, true);
			}
			else
			{
				m_Screen.SetAnime(m_Additional_B_UnitId, m_Close_Additional_B_Anime, 0.15f, true);
			}
		}
		m_OpenCloseFlag_Additional_B = false;
	}

	// Openアニメ / Closeアニメのフラグのゲット
	// true:Open, false:Close
	public	bool	OpenCloseAnime_GetFlag()
	{
		return (m_OpenCloseFlag);
	}

	// Openアニメ / Closeアニメのフラグのゲット（追加A）
	// true:Open, false:Close
	public	bool	OpenCloseAnime_GetFlag_Additional_A()
	{
		return (m_OpenCloseFlag_Additional_A);
	}

	// Openアニメ / Closeアニメのフラグのゲット（追加B）
	// true:Open, false:Close
	public	bool	OpenCloseAnime_GetFlag_Additional_B()
	{
		return (m_OpenCloseFlag_Additional_B);
	}

	// オープン/クローズ
	public bool OpenCloseAnime_IsAnime()
	{
		// Only the open animation names gate these checks; a screen with only a close animation
		// always reports false.
		if(m_Open_Base_Anime != null && m_Screen.IsPlayAnime("-1") == true)
		{
			return true;
		}
		// The mask check runs only if the base animation is not playing; either one playing is
		// enough to return true.
		if(m_Open_Mask_Anime != null && m_Screen.IsPlayAnime(m_Mask_UnitId) == true)
		{
			return true;
		}
		return (false);
	}

	// オープン/クローズ（追加A）
	public bool OpenCloseAnime_IsAnime_Additional_A()
	{
		if(m_Open_Additional_A_Anime != null && m_Screen.IsPlayAnime(m_Additional_A_UnitId) == true)
		{
			return true;
		}
		return (false);
	}

	// オープン/クローズ（追加B）
	public bool OpenCloseAnime_IsAnime_Additional_B()
	{
		if(m_Open_Additional_B_Anime != null && m_Screen.IsPlayAnime(m_Additional_B_UnitId) == true)
		{
			return true;
		}
		return (false);
	}
	#endregion

	//-------------------------------------
	//	
	//	SubLayout関係
	//
	//-------------------------------------
	#region SUB
	private class SubLayoutState {
		/// <summary>
		/// True means the source's root view is only attached into this screen; init, input,
		/// ContMain, DisableStart and SetFinish are not passed to that source.
		/// </summary>
		public bool m_AddViewOnly;
		/// <summary>
		/// The source layout whose screen provides the root view that is attached.
		/// </summary>
		public IComDispLayoutDataInterface m_From_LayoutData;
		/// <summary>
		/// Unit id inside the source screen; null is read as "-1" when attaching.
		/// </summary>
		public string m_From_UnitId;
		/// <summary>
		/// Unit id inside this screen that receives the view; null is read as "-1".
		/// </summary>
		public string m_To_UnitId;
		/// <summary>
		/// Id path to the receiving view inside the target unit; null attaches to the unit's root.
		/// </summary>
		public string[] m_To_AbsoluteId_List;
		public SubLayoutState(bool a_addview_only, IComDispLayoutDataInterface a_from_layoutdata, string a_from_unitid, string a_to_unitid, string[] a_to_absoluteid_list) {
			m_AddViewOnly = a_addview_only;
			m_From_LayoutData = a_from_layoutdata;
			m_From_UnitId = a_from_unitid;
			m_To_UnitId = a_to_unitid;
			m_To_AbsoluteId_List = a_to_absoluteid_list;
		}
	}

	// サブレイアウトの追加
	public void AddSubLayout(bool a_addview_only, IComDispLayoutDataInterface a_from_layoutdata, string a_from_unitid, string a_to_unit_id, string a_to_absoluteid)
	{
		// Entries are only recorded here; they are attached when AddScrollSubLayout runs, so add
		// them before that call.
		if(m_SubLayout == null)
		{
			m_SubLayout = new List<SubLayoutState>();
		}
		// A single id becomes a one-element path, and a null id stores a null path, which means
		// the target root.
		if(a_to_absoluteid != null)
		{
			SubLayoutState sublayoutstate = new SubLayoutState(a_addview_only, a_from_layoutdata, a_from_unitid, a_to_unit_id, new string[]{a_to_absoluteid});
			m_SubLayout.Add(sublayoutstate);
		}
		else
		{
			SubLayoutState sublayoutstate = new SubLayoutState(a_addview_only, a_from_layoutdata, a_from_unitid, a_to_unit_id, null);
			m_SubLayout.Add(sublayoutstate);
		}
	}

	// サブレイアウトの追加（マルチ）
	public void AddSubLayout(bool a_addview_only, IComDispLayoutDataInterface a_from_layoutdata, string a_from_unitid, string a_to_unit_id, string[] a_to_absoluteid_list)
	{
		if(m_SubLayout == null)
		{
			m_SubLayout = new List<SubLayoutState>();
		}
		// The caller's array is kept by reference, so changing it before AddScrollSubLayout
		// changes where the view is attached.
		SubLayoutState sublayoutstate = new SubLayoutState(a_addview_only, a_from_layoutdata, a_from_unitid, a_to_unit_id, a_to_absoluteid_list);
		m_SubLayout.Add(sublayoutstate);
	}
	#endregion
	
	//-------------------------------------
	//	
	//	モデル追加
	//
	//-------------------------------------
	// 追加レイアウトのセットアップ（追加A）
	public void AddAdditional_A_Layout
	(
		string a_layout_name,
		string[] a_texture_name,
		string[] a_uvlistfile_name,
		string a_additional_a_unitid,
		GuiType a_guitype_additional_a
	)
	{
		nsComDisp2DScreen.UnitLayoutResource create_param = null;
		if(a_layout_name != null)
		{
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layout_name);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			if(a_texture_name == null)
			{
				create_param.m_texture_list = null;
				create_param.m_uvlistfile_list = null;
			}
			else
			{
				create_param.m_texture_list = new TextureChain[a_texture_name.Length];
				create_param.m_uvlistfile_list = new UvListFile[a_texture_name.Length];
				for(int i=0 ; i<a_texture_name.Length ; i++)
				{
					create_param.m_texture_list[i] = DataReferenceResource.GetTexture(a_texture_name[i]);
					if(	create_param.m_texture_list[i] == null)
					{
					}
					create_param.m_uvlistfile_list[i] = DataReferenceResource.GetUvListFile(a_uvlistfile_name[i]);
					if(create_param.m_uvlistfile_list[i] == null)
					{
					}
				}
			}
		}
		uint layout_default_flag = 5;
		
		// The GuiType is updated even when no layout name is given and no unit is created.
		m_GuiType_Additional_A = a_guitype_additional_a;
		if(create_param != null)
		{
			// The unit id is stored only when a unit is really created, so a null layout name
			// keeps the earlier id.
			m_Additional_A_UnitId = a_additional_a_unitid;
			// Created on m_Layer_Additional_A, so SetLayer_Additional_A must be called before this
			// method.
			m_Screen.CreateUnit(m_Additional_A_UnitId, create_param, layout_default_flag, m_Layer_Additional_A);
		}
		// Defaults are applied to the unit under the stored id, which may be one created by an
		// earlier call.
		if(m_Additional_A_UnitId != null)
		{
			nsComDisp2DScreen.UnitLayout2 unit;
			unit = m_Screen.GetUnit(m_Additional_A_UnitId);
			if(unit != null)
			{
				LayoutDataTool.SetLayoutDefault(unit.layout.Root);
			}
			else
			{
			}
		}
		UpdateDisp();
	}

	// 追加レイアウトのセットアップ
	public void AddAdditional_B_Layout
	(
		string a_layout_name,
		string[] a_texture_name,
		string[] a_uvlistfile_name,
		string a_additional_b_unitid,
		GuiType a_guitype_additional_b
	)
	{
		nsComDisp2DScreen.UnitLayoutResource create_param = null;
		if(a_layout_name != null)
		{
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layout_name);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			if(a_texture_name == null)
			{
				create_param.m_texture_list = null;
				create_param.m_uvlistfile_list = null;
			}
			else
			{
				create_param.m_texture_list = new TextureChain[a_texture_name.Length];
				create_param.m_uvlistfile_list = new UvListFile[a_texture_name.Length];
				for(int i=0 ; i<a_texture_name.Length ; i++)
				{
					create_param.m_texture_list[i] = DataReferenceResource.GetTexture(a_texture_name[i]);
					if(	create_param.m_texture_list[i] == null)
					{
					}
					create_param.m_uvlistfile_list[i] = DataReferenceResource.GetUvListFile(a_uvlistfile_name[i]);
					if(create_param.m_uvlistfile_list[i] == null)
					{
					}
				}
			}
		}
		uint layout_default_flag = 5;
		
		m_GuiType_Additional_B = a_guitype_additional_b;
		if(create_param != null)
		{
			// Stored only when a unit is really created, so a null layout name keeps any earlier
			// id.
			m_Additional_B_UnitId = a_additional_b_unitid;
			// Created on m_Layer_Additional_B, so SetLayer_Additional_B must be called before this
			// method.
			m_Screen.CreateUnit(m_Additional_B_UnitId, create_param, layout_default_flag, m_Layer_Additional_B);
		}
		if(m_Additional_B_UnitId != null)
		{
			nsComDisp2DScreen.UnitLayout2 unit;
			unit = m_Screen.GetUnit(m_Additional_B_UnitId);
			if(unit != null)
			{
				LayoutDataTool.SetLayoutDefault(unit.layout.Root);
			}
			else
			{
			}
		}
		UpdateDisp();
	}

	// スクロール付きサブレイアウトのセットアップ
	public void AddScrollSubLayout
	(
		string a_layout_name = null,
		string[] a_texture_name = null,
		string[] a_uvlistfile_name = null,
		string a_scroll_area = null,
		string a_mask_unitid = null,
		GuiType a_guitype_mask = GuiType.Off,
		int a_dummymode_size = -1
	)
	{
		nsComDisp2DScreen.UnitLayoutResource create_param = null;
		if(a_layout_name != null)
		{
			create_param = new nsComDisp2DScreen.UnitLayoutResource();
			create_param.m_viewtemplateitem = DataReferenceResource.GetViewTemplateItem(a_layout_name);
			if(create_param.m_viewtemplateitem == null)
			{
			}
			if(a_texture_name == null)
			{
				create_param.m_texture_list = null;
				create_param.m_uvlistfile_list = null;
			}
			else
			{
				create_param.m_texture_list = new TextureChain[a_texture_name.Length];
				create_param.m_uvlistfile_list = new UvListFile[a_texture_name.Length];
				for(int i=0 ; i<a_texture_name.Length ; i++)
				{
					create_param.m_texture_list[i] = DataReferenceResource.GetTexture(a_texture_name[i]);
					if(	create_param.m_texture_list[i] == null)
					{
					}
					create_param.m_uvlistfile_list[i] = DataReferenceResource.GetUvListFile(a_uvlistfile_name[i]);
					if(create_param.m_uvlistfile_list[i] == null)
					{
					}
				}
			}
		}
		uint layout_default_flag = 5;
		
		m_GuiType_Mask = a_guitype_mask;
		if(a_scroll_area != null)
		{
			// The scroll area is created before the mask unit and before the scroll items start.
			m_LayoutScrollView.CreateArea(a_scroll_area);
		}
		if(create_param != null)
		{
			m_Mask_UnitId = a_mask_unitid;
			// Placed on m_Layer_Mask, the value SetLayer worked out, one above the base unless a
			// mask layer was given.
			m_Screen.CreateUnit(m_Mask_UnitId, create_param, layout_default_flag, m_Layer_Mask);
		}
		// The scroll items start and connect after the mask unit exists, and sorting is requested
		// with zero margins and virtual line.
		m_LayoutScrollView.	LayoutDataItem_InitStart(a_dummymode_size);
		m_LayoutScrollView.	LayoutDataItem_Connect();
		m_LayoutScrollView.SetScrollMargin(0, 0, 0, 0);
		m_LayoutScrollView.SortRequest();
		m_LayoutScrollView.SetVirtualLine(0);
		if(m_SubLayout != null)
		for(int i=0, max=m_SubLayout.Count ; i<max ; i++)
		{
			// View-only entries only borrow another screen's root view, so their owner drives
			// init; this loop also reads m_From_LayoutData without a null check, unlike the
			// ContMain and DisableStart loops.
			if(m_SubLayout[i].m_AddViewOnly == false)
			{
				m_SubLayout[i].m_From_LayoutData.InitStart();
			}
		}
		// Attaching happens in a second pass after every non-view-only sub-layout has started
		// init, so each source root view exists before any AddView.
		if(m_SubLayout != null)
		for(int i=0, max=m_SubLayout.Count ; i<max ; i++)
		{
			string to_unitid;
			string[] to_absoluteid_list;
			// Target ids are read from each entry and replaced with "-1" when null.
			to_unitid = m_SubLayout[i].m_To_UnitId;
			to_absoluteid_list = m_SubLayout[i].m_To_AbsoluteId_List;
			// A null target unit id means the main unit, which this class always registers under
			// "-1".
			if(to_unitid == null)
			{
				to_unitid = "-1";
			}
			AbsoluteView2 to_layoutview = null;
			if(to_absoluteid_list != null)
			{
				// GetUnit is dereferenced without a null check, so every sub-layout target unit
				// must already exist here; run InitStart (and the additional layouts) before this
				// call or it throws.
				to_layoutview = m_Screen.GetUnit(to_unitid).GetViewBase(to_absoluteid_list) as AbsoluteView2;
			}
			else
			{
				to_layoutview = m_Screen.GetUnit(to_unitid).layout.Root;
			}
			// A path that does not lead to an AbsoluteView2 gives null through the as cast, and
			// that entry is skipped without attaching.
			if(to_layoutview != null)
			{
				string from_unitid;
				from_unitid = m_SubLayout[i].m_From_UnitId;
				if(from_unitid == null)
				{
					from_unitid = "-1";
				}
				AbsoluteView2 from_layoutview;
				// The source sub-layout must have created its "-1" unit already; the InitStart
				// loop above runs for non-view-only entries, but view-only entries rely on the
				// source having been initialised elsewhere.
				from_layoutview = m_SubLayout[i].m_From_LayoutData.GetLayoutScreen().GetRawScreen().GetUnit(from_unitid).layout.Root;
				// The source root view is added as a child of the target view in this screen.
				to_layoutview.	AddView(from_layoutview);
			}
			else
			{
			}
		}

		// Mask defaults are applied after the sub-layouts have been attached to their views.
		if(m_Mask_UnitId != null)
		{
			nsComDisp2DScreen.UnitLayout2 unit;
			unit = m_Screen.GetUnit(m_Mask_UnitId);
			if(unit != null)
			{
				LayoutDataTool.SetLayoutDefault(unit.layout.Root);
			}
			else
			{
			}
		}
		// Recomputed last so the new mask and attached units follow the current display state.
		UpdateDisp();
	}

	// LayoutScrollViewのゲット
	public LayoutScrollView GetLayoutScrollView()
	{
		return (m_LayoutScrollView);
	}

	//-------------------------------------
	//	
	//	LayoutItem生成
	//
	//-------------------------------------
	// LayoutImageButton
	public LayoutImageButton CreateLayoutImageButton
	(
		string a_unit_id,
		LayoutAbsolute a_layoutabsolute,
		string a_support_id,
		string a_id,
		bool a_enable,
		BaseUIC.UICEventerCall a_callback,	// 登録独自
		CallBackSoundData a_sounddata,		// 登録独自
		string a_hash_sub					// 登録独自
	)
	{
		// Every Create method here only builds the item with this screen as its owner plus the
		// given arguments and returns it; nothing else happens in the method.
		LayoutImageButton p = new LayoutImageButton(
			this,
			a_unit_id,
			a_layoutabsolute,
			a_support_id,
			a_id,
			a_enable,
			a_callback,	// 登録独自
			a_sounddata,// 登録独自
			a_hash_sub	// 登録独自
		);
		return (p);	// LayoutItem基本項目
	}

	// LayoutTextView
	public LayoutTextView CreateLayoutTextView
	(
		string a_unit_id,
		LayoutAbsolute a_layoutabsolute,
		string a_support_id,
		string a_id,
		bool a_enable = true
	)
	{
		LayoutTextView p = new LayoutTextView(
			this,
			a_unit_id,
			a_layoutabsolute,
			a_support_id,
			a_id,
			a_enable
		);
		return (p);	// LayoutItem基本項目
	}

	// LayoutEditTextView
	public LayoutEditTextView CreateLayoutEditTextView
	(
		string a_unit_id,
		LayoutAbsolute a_layoutabsolute,
		string a_support_id,
		string a_id,
		bool a_enable
	)
	{
		LayoutEditTextView p = new LayoutEditTextView(
			this,
			a_unit_id,
			a_layoutabsolute,
			a_support_id,
			a_id,
			a_enable
		);
		return (p);	// LayoutItem基本項目
	}

	// LayoutImageView
	public LayoutImageView CreateLayoutImageView
	(
		string a_unit_id,
		LayoutAbsolute a_layoutabsolute,
		string a_support_id,
		string a_id,
		bool a_enable = true
	)
	{
		LayoutImageView p = new LayoutImageView(
			this,
			a_unit_id,
			a_layoutabsolute,
			a_support_id,
			a_id,
			a_enable
		);
		return (p);	// LayoutItem基本項目
	}

	// LayoutAbsolute
	public LayoutAbsolute CreateLayoutAbsolute
	(
		string a_unit_id,
		LayoutAbsolute a_layoutabsolute,
		string a_support_id,
		string a_id,
		bool a_enable
	)
	{
		LayoutAbsolute p = new LayoutAbsolute(
			this,
			a_unit_id,
			a_layoutabsolute,
			a_support_id,
			a_id,
			a_enable
		);
		return (p);	// LayoutItem基本項目
	}

	// LayoutSwfView
	public LayoutSwfView CreateLayoutSwfView
	(
		string a_unit_id,
		LayoutAbsolute a_layoutabsolute,
		string a_support_id,
		string a_id,
		string a_src_id,
		bool a_enable,
		System.Type a_swf_type,
		string[] a_swf_animlist,
		nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA a_swf_imageid
	)
	{
		// Unlike the other items, this one also takes a source id, an SWF type, an animation name
		// list and a sprite image id.
		LayoutSwfView p = new LayoutSwfView(
			this,
			a_unit_id,
			a_layoutabsolute,
			a_support_id,
			a_id,
			a_src_id,
			a_enable,
			a_swf_type,
			a_swf_animlist,
			a_swf_imageid
		);
		return (p);	// LayoutItem基本項目
	}

	// LayoutImageNumber
	public LayoutImageNumber CreateLayoutImageNumber
	(
		string a_unit_id,
		LayoutAbsolute a_layoutabsolute,
		string a_support_id,
		string[] a_id,
		LayoutUvTextureData a_uvtexturedata,
		bool a_enable
	)
	{
		// Takes an array of ids instead of a single id, together with UV texture data.
		LayoutImageNumber p = new LayoutImageNumber(
			this,
			a_unit_id,
			a_layoutabsolute,
			a_support_id,
			a_id,
			a_uvtexturedata,
			a_enable
		);
		return (p);	// LayoutItem基本項目
	}
}
