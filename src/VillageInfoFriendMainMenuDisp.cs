/*
 * Drives a three-tab friend screen (friends, received requests, sent requests) made of a scrolling
 * base unit, a mask unit that holds the tabs and back button, and a fixed pool of panel units that
 * are refilled as the list scrolls. SetDataReferenceItem must run before InitStart, because
 * StepInit creates every unit. After that, the owner calls ContMain, ContDraw and ContOnGUI each
 * frame. A SetFriend*List call supplies the data and picks the tab; until then StepMain returns at
 * once because m_TabId is NONE. Touches disable touch and record a button and unit number, which
 * the owner reads through SelectButtonId and SelectUnitNo.
 */
using UnityEngine;

/// <summary>
/// 村情報：フレンドのメインメニュー
/// </summary>
public class VillageInfoFriendMainMenuDisp
{
	//================================================================
	
	public const int PANEL_MAX			= 500;	// パネルの最大数
	/// <summary>
	/// Size of the recycled panel pool. StepMain fills one pool slot per index in the scroll hook
	/// range, so that range must cover at most this many entries.
	/// </summary>
	public const int PANEL_INSTANCE_MAX	= 20;	// 一度に表示しておくパネルの数
	
	/// <summary>
	/// Unit names passed to CreateUnit; the panel name gets its pool index appended, giving
	/// "unit_panel0" through "unit_panel19".
	/// </summary>
	public const string UNIT_BASE		= ("unit_base");
	public const string UNIT_MASK		= ("unit_mask");
	public const string UNIT_BACK		= ("unit_back");
	public const string UNIT_PANEL		= ("unit_panel");
	
	//================================================================
	
	/// <summary>
	/// ボタン
	/// </summary>
	public enum eBUTTON
	{
		/// <summary>
		/// Values reported to the owner through SelectButtonId; the three TAB values also serve as
		/// m_TabId to record which list is shown.
		/// </summary>
		NONE = 0,
		BACK,
		TAB_FRIEND,
		TAB_RECEIVE,
		TAB_REQUEST,
		FRIEND_SEARCH,
		FRIEND_INFO,
		FRIEND_APPLOVAL,
		FRIEND_REFUSE,
		FRIEND_CANCEL,
		FRIEND_RELEASE,
		
		NUM,
	};
	
	//================================================================
	
	private enum eSTEP
	{
		/// <summary>
		/// NONE means idle. INIT and EXIT do their work in one call; MAIN runs every frame.
		/// </summary>
		NONE = 0,
		
		INIT,
		EXIT,
		MAIN,
		
		NUM,
	};
	
	//================================================================
	
	private Render2DManager.eLayer				m_DrawLayer;				// 描画レイヤー.
	private Render2DManager.eLayer				m_DrawLayerMax;			// 描画レイヤー（最大）.
	
	private Layout2TouchManager					m_TouchMgr;				// タッチマネージャ.
	private nsComDisp2DScreen.Disp2DScreen2		m_Screen;					// 画面.
	
	/// <summary>
	/// ContMain resets this to -1 on a step change and then adds one, so it reads 0 on the first
	/// frame of a step, which is what IsFirstStep tests.
	/// </summary>
	private int									m_StepCnt = -1;			// ステップカウンタ.
	private bool								m_Enable = false;			// 処理が有効か.
	private eSTEP								m_Step = eSTEP.NONE;		// ステップ.
	/// <summary>
	/// Steps ask for the next step by writing here; ContMain applies the change at the start of its
	/// next call, not immediately.
	/// </summary>
	private eSTEP								m_StepReq = eSTEP.NONE;	// ステップリクエスト.
	
	private ComSelListBaseUnitLayout2			m_UnitBase;				// 基本UNIT.
	/// <summary>
	/// Written by the touch callbacks and cleared to NONE/-1 by ResetButtonInfo.
	/// </summary>
	private eBUTTON								m_SelectButtonId = eBUTTON.NONE;	// 選択ボタンID.
	private int									m_SelectUnitNo = -1;		// 選択UNIT番号.
	
	private ComSelListFriendMaskUnitLayout2		m_UnitMask;				// マスクUNIT.
	private ComDisp2DSelectPanelAll[]			m_UnitPanelList;			// パネルUNIT.
	/// <summary>
	/// -1 means the visible range is not yet known; the list setters reset it so that StepMain asks
	/// the base unit for the range again.
	/// </summary>
	private int									m_HockStartNo = -1;		// UNITフック対象開始番号.
	private int									m_HockEndNo = -1;			// UNITフック対象終了番号.
	private eBUTTON								m_TabId = eBUTTON.NONE;		// 表示タブID.
	
	/// <summary>
	/// List and count handed over by the last SetFriend*List call; m_HockDispMax is passed to
	/// GetScrollHookDispNo to bound the range.
	/// </summary>
	private NetListUserData[]					m_List;
	private int									m_HockDispMax;
	
	//================================================================
	
	public VillageInfoFriendMainMenuDisp(Layout2TouchManager touchMgr, Render2DManager.eLayer drawLayer)
	{
		// Only the screen is created here; the units are built later by StepInit.
		m_TouchMgr = touchMgr;
		m_DrawLayer = drawLayer;
		
		// 画面作成.
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);
	}
	
	/// <summary>
	/// 処理が有効か.
	/// </summary>
	public bool Enable
	{
		get
		{
			return m_Enable;
		}
	}

	/// <summary>
	/// ステップリクエストがあるか（現在のステップと違うか）
	/// </summary>
	private bool IsStepReq
	{
		get
		{
			return(m_Step != m_StepReq);
		}
	}

	/// <summary>
	/// 最初のステップか.
	/// </summary>
	private bool IsFirstStep
	{
		get
		{
			return(m_StepCnt == 0);
		}
	}
	
	/// <summary>
	/// タッチ許可
	/// </summary>
	public bool TouchEnable
	{
		get
		{
			// Reads false once StepExit or ContChangeScene has dropped the screen.
			if (m_Screen != null)
			{
				return m_Screen.TouchEnable;
			}
			return false;
		}
		set
		{
			if (m_Screen != null)
			{
				m_Screen.SetTouchCheck(value);
			}
		}
	}
	
	/// <summary>
	/// 表示許可
	/// </summary>
	public bool DispEnable
	{
		get
		{
			if (m_Screen != null)
			{
				return m_Screen.IsDisp();
			}
			return false;
		}
		set
		{
			if (m_Screen != null)
			{
				m_Screen.SetDisp(value);
			}
		}
	}
	
	/// <summary>
	/// 選択ボタン.
	/// </summary>
	public eBUTTON SelectButtonId
	{
		get
		{
			return m_SelectButtonId;
		}
		set
		{
			m_SelectButtonId = value;
		}
	}
	
	/// <summary>
	/// 選択ボタンUnitNo.
	/// </summary>
	public int SelectUnitNo
	{
		get
		{
			return m_SelectUnitNo;
		}
		set
		{
			m_SelectUnitNo = value;
		}
	}
	
	/// <summary>
	/// 描画レイヤーの取得.
	/// </summary>
	public Render2DManager.eLayer DrawLayer
	{
		get
		{
			return m_DrawLayer;
		}
	}
	
	/// <summary>
	/// 描画レイヤー（最大）の取得.
	/// </summary>
	public Render2DManager.eLayer DrawLayerMax
	{
		get
		{
			return m_DrawLayerMax;
		}
	}
	
	//================================================================
	// シーンに入った時.
	//----------------------------------------------------------------
	// params :
	// return :
	//================================================================
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Static setup shared by the four unit classes this menu creates; it has to run before
		// StepInit constructs them.
		ComSelListBaseUnitLayout2.SetDataReferenceItem(data);
		ComSelListFriendMaskUnitLayout2.SetDataReferenceItem(data);
		ComDisp2DSelectPanelAll.SetDataReferenceItem(data);
		ComCommBtnBackUnitLayout2.SetDataReferenceItem(data);
	}
	
	//================================================================
	// シーンから出る時.
	//----------------------------------------------------------------
	// params :
	// return :
	//================================================================
	public void ContChangeScene()
	{
		// Unlike StepExit, this only drops references: it does not call Release on the screen and
		// leaves m_Enable and the step fields as they are.
		m_UnitPanelList = null;
		m_List = null;
		m_UnitMask = null;
		m_UnitBase = null;

		// タッチ処理をクリア.
		m_TouchMgr = null;

		// 画面の解放.
		m_Screen = null;
	}
	
	//================================================================
	// メイン.
	//----------------------------------------------------------------
	// params :
	// return :
	//================================================================
	public void ContMain()
	{
		// A pending request takes effect here, and the counter is reset to -1 so that the
		// increment below makes it 0.
		if (m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);

		switch (m_Step)
		{
			case eSTEP.INIT : StepInit(); break;
			case eSTEP.EXIT : StepExit(); break;
			case eSTEP.MAIN : StepMain(); break;
		}
		
		// 画面処理.
		if (m_Screen != null)
		{
			// The screen updates after the step logic each frame, so panels assigned by StepMain
			// are included in the same frame's update.
			m_Screen.Update(AppEnv.GetFrameSec(), false, false);
		}
	}
	
	public void ContDraw()
	{
		// 画面の描画.
		if (m_Screen != null)
		{
			m_Screen.Draw(false);
		}
	}
	
	public void ContOnGUI()
	{
		// 画面のOnGUI.
		if (m_Screen != null)
		{
			m_Screen.OnGUI();
		}
	}
	
	
	//================================================================
	// 処理の開始.
	//----------------------------------------------------------------
	// params :
	// return :
	//================================================================
	public void InitStart()
	{
		// 有効な場合は無視.
		if (Enable == false)
		{
			// Runs StepInit at once instead of waiting for ContMain. StepInit leaves m_StepReq at
			// MAIN, so the next ContMain switches to MAIN with a count of 0. Does nothing if the
			// menu is already enabled.
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}
	
	//================================================================
	// 処理の終了.
	//----------------------------------------------------------------
	// params :
	// return :
	//================================================================
	public void SetFinish()
	{
		// 有効じゃない場合は無視.
		if (Enable == true)
		{
			// Runs StepExit at once. StepExit returns the step to NONE, so later ContMain calls
			// run no step and the null checks skip the released screen.
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}
	
	//================================================================
	//	初期化開始.
	//----------------------------------------------------------------
	// params :
	// return :
	//================================================================
	private void StepInit()
	{
		// Touch is switched off while the units are built, and this step does not switch it back
		// on.
		m_Screen.SetTouchCheck(false);
		
		// 基本階層の作成.
		m_UnitBase = new ComSelListBaseUnitLayout2(true, m_Screen);
		// The base and mask units and the back button send touches to CallbackMenuButton; the
		// panels use CallbackPanelButton instead.
		m_UnitBase.CreateUnit(UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton);
		
		// スクロールの設定.
		if (m_UnitBase.Enable == true)
		{
			// Reserves 40 units at the bottom of the scroll area and sets the hook capacity to
			// PANEL_MAX entries.
			m_UnitBase.SetScrollMargin(new UnityEngine.RectOffset(0, 0, 0, 40), new UnityEngine.RectOffset(0, 0, 0, 0));
			m_UnitBase.SetScrollHock(PANEL_MAX);
		}
		
		// マスクUNITの作成.
		m_UnitMask = new ComSelListFriendMaskUnitLayout2(true, m_Screen);
		// The mask draws one layer above the base. The back button shares the mask layer, and that
		// layer becomes m_DrawLayerMax.
		m_UnitMask.CreateUnit(UNIT_MASK, -1, (Render2DManager.eLayer)(m_UnitBase.DrawLayer+1), true, m_TouchMgr, CallbackMenuButton);
		
		if (m_UnitMask.Enable == true)
		{
			// 戻るボタン.
			ComCommBtnBackUnitLayout2 btb = new ComCommBtnBackUnitLayout2(true, m_Screen);
			btb.CreateUnit(UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			
			if (btb.Enable == true)
			{
				// The back button is attached at "atp_back", the same name SetButtonDisp uses for
				// BACK. Its touch ID is "comm_btn_back".
				btb.AddToUnit(m_UnitMask, "atp_back");
			}
		}
		
		// パネルUNIT作成.
		m_UnitPanelList = new ComDisp2DSelectPanelAll[PANEL_INSTANCE_MAX];
		for (int i=0; i<PANEL_INSTANCE_MAX; i++)
		{
			string unitname = UNIT_PANEL + i;
			m_UnitPanelList[i] = new ComDisp2DSelectPanelAll();
			// Every panel draws on the base layer and gets its pool index i as its number.
			m_UnitPanelList[i].InitStart(unitname, i, m_UnitBase.DrawLayer, false,
						m_Screen, m_TouchMgr, CallbackPanelButton);
		}
		
		m_DrawLayerMax = m_UnitMask.DrawLayer;
		
		// 有効化.
		m_Enable = true;
		
		// メインに移行する.
		m_StepReq = eSTEP.MAIN;
	}
	
	//================================================================
	//	終了開始.
	//----------------------------------------------------------------
	// params :
	// return :
	//================================================================
	private void StepExit()
	{
		// 画面の解放.
		if (m_Screen != null)
		{
			// Only this path releases the screen. Clearing the references afterwards leaves the
			// object ready for a fresh InitStart.
			m_Screen.Release();
			m_Screen = null;
		}
		m_UnitPanelList = null;
		m_List = null;
		m_UnitMask = null;
		m_UnitBase = null;

		// ステップを初期状態に戻す.
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;

		// 処理を無効化する.
		m_Enable = false;
	}
	
	//================================================================
	//	メイン.
	//----------------------------------------------------------------
	// params :
	// return :
	//================================================================
	private void StepMain()
	{
		//---------------------------------------------------
		// パネル設定
		//---------------------------------------------------
		if (m_TabId == eBUTTON.NONE)
		{
			// No list has been set yet, so there is nothing to lay out.
			return;
		}
		
		// 表示ページを取得する.
		m_UnitBase.GetScrollHookDispNo(ref m_HockStartNo, ref m_HockEndNo, m_HockDispMax);
		// Stays -1 while the base unit reports no visible range, for example before the scroll has
		// been sorted.
		if (m_HockStartNo == -1)
		{
			return;
		}
		
		// 全パネルを未設定に戻す.
		for (int i=0; i<m_UnitPanelList.Length; i++)
		{
			// All slots are cleared first, so slots beyond the current range show nothing.
			m_UnitPanelList[i].PanelReset(false);
		}
		
		int t_no = 0;
		// Pool slots are reused from 0 in order. If the hook reports 5 to 9, slots 0 to 4 receive
		// list entries 5 to 9, and each slot's layout is hooked to scroll position i. All three
		// tabs fill panels the same way.
		for (int i=m_HockStartNo; i<=m_HockEndNo; i++)
		{
			switch (m_TabId)
			{
				case eBUTTON.TAB_FRIEND:
					m_UnitPanelList[t_no].SetPanelFriend(i, m_List[i]);
					m_UnitBase.SetScrollHookUnit(i, m_UnitPanelList[t_no].UnitLayout);
					t_no++;
					break;
				case eBUTTON.TAB_RECEIVE:
					m_UnitPanelList[t_no].SetPanelFriend(i, m_List[i]);
					m_UnitBase.SetScrollHookUnit(i, m_UnitPanelList[t_no].UnitLayout);
					t_no++;
					break;
				case eBUTTON.TAB_REQUEST:
					m_UnitPanelList[t_no].SetPanelFriend(i, m_List[i]);
					m_UnitBase.SetScrollHookUnit(i, m_UnitPanelList[t_no].UnitLayout);
					t_no++;
					break;
			}
		}
	}
	
	//================================================================
	//	シーン操作.
	//================================================================

	/// <summary>
	/// ボタン情報の設定.
	/// </summary>
	private void SetButtonInfo(eBUTTON id = eBUTTON.NONE, int unitNo = -1)
	{
		// Called with the defaults, it clears the selection, which is what ResetButtonInfo relies
		// on.
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	/// <summary>
	/// ボタン情報のリセット.
	/// </summary>
	public void ResetButtonInfo()
	{
		this.SetButtonInfo(eBUTTON.NONE, -1);
	}

	/// <summary>
	/// ボタン表示の設定
	/// </summary>
	public void SetButtonDisp(eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		// Only BACK and the three tabs map to a mask button; any other id leaves the display
		// unchanged.
		switch (id)
		{
			case eBUTTON.BACK:
				m_UnitMask.SetButtonDisp("atp_back", disp);
				break;
			case eBUTTON.TAB_FRIEND:
				m_UnitMask.SetButtonDisp("btn_top_friend_list", disp);
				break;
			case eBUTTON.TAB_RECEIVE:
				m_UnitMask.SetButtonDisp("btn_top_friend_recive", disp);
				break;
			case eBUTTON.TAB_REQUEST:
				m_UnitMask.SetButtonDisp("btn_top_friend_apply", disp);
				break;
		}
	}
	
	// メニューボタン.
	private void CallbackMenuButton(Layout2TouchInfo info)
	{
		// Any touch disables further touches. Only an unrecognized ID clears the selection and
		// turns touch back on; otherwise touch stays off until the owner sets TouchEnable again.
		TouchEnable = false;
		switch (info.ID)
		{
			case "comm_btn_back":			// 戻る.
				this.SetButtonInfo(eBUTTON.BACK);
				break;
			case "btn_top_friend_list":		// フレンドタブ.
				this.SetButtonInfo(eBUTTON.TAB_FRIEND);
				break;
			case "btn_top_friend_recive":	// 受信タブ
				this.SetButtonInfo(eBUTTON.TAB_RECEIVE);
				break;
			case "btn_top_friend_apply":	// 申込タブ
				this.SetButtonInfo(eBUTTON.TAB_REQUEST);
				break;
			case "btn_top_friend_search":	// フレンド検索
				this.SetButtonInfo(eBUTTON.FRIEND_SEARCH);
				break;
			default:
				this.ResetButtonInfo();
				TouchEnable = true;
				break;
		}
	}
	
	// パネルボタン.
	private void CallbackPanelButton(Layout2TouchInfo info)
	{
		// Same pattern as the menu callback, but it also stores info.No so the owner knows which
		// panel was pressed.
		TouchEnable = false;
		switch (info.ID)
		{
			case "friend_info":				// 詳細.
				this.SetButtonInfo(eBUTTON.FRIEND_INFO, info.No);
				break;
			case "friend_approval":			// 受諾.
				this.SetButtonInfo(eBUTTON.FRIEND_APPLOVAL, info.No);
				break;
			case "friend_refuse":			// 拒否.
				this.SetButtonInfo(eBUTTON.FRIEND_REFUSE, info.No);
				break;
			case "friend_cancel":			// 申請取り消し.
				this.SetButtonInfo(eBUTTON.FRIEND_CANCEL, info.No);
				break;
			case "friend_release":			// フレンド解除.
				this.SetButtonInfo(eBUTTON.FRIEND_RELEASE, info.No);
				break;
			default:
				this.ResetButtonInfo();
				TouchEnable = true;
				break;
		}
	}

	/// <summary>
	/// Shows or hides the new mark on the mask tab that tabNo selects, using VISIBLE or INVISIBLE.
	/// </summary>
	public void SetTabNewMark(int tabNo, bool dispFg)
	{
		if (dispFg)
		{
			m_UnitMask.SetTabNewMarkDisp(tabNo, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			m_UnitMask.SetTabNewMarkDisp(tabNo, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	/// <summary>
	/// フレンド一覧の設定.
	/// </summary>
	public void SetFriendInfoList(NetListUserData[] list, int num)
	{
		// The three list setters share one sequence: record the tab, list and count, highlight the
		// chosen tab, reset the panels, enable hook slots 0 to num-1, sort the scroll, then choose
		// the guide text. This one uses ComUser.FriendMax as the capacity.
		m_TabId = eBUTTON.TAB_FRIEND;

		// 表示開始番号のHookを再度おこなうため．
		m_HockStartNo = -1;
		// Must not exceed list.Length, because StepMain indexes m_List with hook positions below
		// this count.
		m_HockDispMax = num;
		m_List = list;

		// タブの表示.
		SetButtonDisp(eBUTTON.TAB_FRIEND, nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE);
		SetButtonDisp(eBUTTON.TAB_RECEIVE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		SetButtonDisp(eBUTTON.TAB_REQUEST, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		
		// 情報の表示.
		m_UnitMask.SetPanelCount(num, ComUser.FriendMax);

		for (int i=0; i<m_UnitPanelList.Length; i++)
		{
			m_UnitPanelList[i].PanelReset(false);
			// Every tab uses the FRIEND panel type; only the list contents differ.
			m_UnitPanelList[i].SetPanelType(ComDisp2DSelectPanelAll.ePanelType.FRIEND, false);
		}
		
		// スクロールサイズの設定.
		m_UnitBase.SetScrollHookSize(m_UnitPanelList[0].PanelSizeW, m_UnitPanelList[0].PanelSizeH);

		// UNITフック処理情報のリセット.
		m_UnitBase.SetScrollHookDisp(-1, false);
		
		// Resets all hook slots with -1 first, then enables exactly num slots. With num 0 or less,
		// no slots are enabled.
		for (int i=0; i<m_HockDispMax; i++)
		{
			m_UnitBase.SetScrollHookDisp(i, true);
		}
		
		m_Screen.SetDisp(true);
		// The zero-delta updates before and after the vertical fit sort of "scr_list" refresh the
		// layout here, without waiting for the next ContMain.
		m_Screen.Update(0.0f, false, false);
		
		// スクロールのソートを行う.
		m_Screen.SortScrollUnit("scr_list", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
		
		m_Screen.Update(0.0f, false, false);
		
		// 表示開始番号のリセット.
		m_HockStartNo = -1;

		// ガイドを表示.
		if (num <= 0)
		{
			// An empty list shows message 800 from the COMMON table as a guide; otherwise the
			// guide is cleared with null.
			m_UnitMask.SetGuide(ComMessage.GetText(ComMessage.eMesData.COMMON, 800));
		}
		else
		{
			m_UnitMask.SetGuide(null);
		}
	}
	
	
	/// <summary>
	/// フレンド受信情報の設定.
	/// </summary>
	public void SetFriendReceiveList(NetListUserData[] list, int num)
	{
		// Same sequence as SetFriendInfoList, with the received tab active and
		// ComUser.FriendReceiveMax as the capacity.
		m_TabId = eBUTTON.TAB_RECEIVE;
		
		// 表示開始番号のHookを再度おこなうため．
		m_HockStartNo = -1;
		m_HockDispMax = num;
		m_List = list;
		
		// タブの表示.
		SetButtonDisp(eBUTTON.TAB_FRIEND, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		SetButtonDisp(eBUTTON.TAB_RECEIVE, nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE);
		SetButtonDisp(eBUTTON.TAB_REQUEST, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		
		// 情報の表示.
		m_UnitMask.SetPanelCount(num, ComUser.FriendReceiveMax);
		
		for (int i=0; i<m_UnitPanelList.Length; i++)
		{
			m_UnitPanelList[i].PanelReset(false);
			m_UnitPanelList[i].SetPanelType(ComDisp2DSelectPanelAll.ePanelType.FRIEND, false);
		}
		
		// スクロールサイズの設定.
		m_UnitBase.SetScrollHookSize(m_UnitPanelList[0].PanelSizeW, m_UnitPanelList[0].PanelSizeH);
		
		// UNITフック処理情報のリセット.
		m_UnitBase.SetScrollHookDisp(-1, false);
		
		for (int i=0; i<m_HockDispMax; i++)
		{
			m_UnitBase.SetScrollHookDisp(i, true);
		}
		
		m_Screen.SetDisp(true);
		m_Screen.Update(0.0f, false, false);
		
		// スクロールのソートを行う.
		m_Screen.SortScrollUnit("scr_list", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
		
		m_Screen.Update(0.0f, false, false);
		
		// 表示開始番号のリセット.
		m_HockStartNo = -1;

		// ガイドを表示.
		if (num <= 0)
		{
			// An empty received list shows message 801 instead.
			m_UnitMask.SetGuide(ComMessage.GetText(ComMessage.eMesData.COMMON, 801));
		}
		else
		{
			m_UnitMask.SetGuide(null);
		}
	}
	
	/// <summary>
	/// フレンド申請情報の設定.
	/// </summary>
	public void SetFriendRequestList(NetListUserData[] list, int num)
	{
		// Same sequence again, with the request tab active and ComUser.FriendSendMax as the
		// capacity.
		m_TabId = eBUTTON.TAB_REQUEST;
		
		// 表示開始番号のHookを再度おこなうため．
		m_HockStartNo = -1;
		m_HockDispMax = num;
		m_List = list;
		
		// タブの表示.
		SetButtonDisp(eBUTTON.TAB_FRIEND, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		SetButtonDisp(eBUTTON.TAB_RECEIVE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		SetButtonDisp(eBUTTON.TAB_REQUEST, nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE);
		
		// 情報の表示.
		m_UnitMask.SetPanelCount(num, ComUser.FriendSendMax);
		
		for (int i=0; i<m_UnitPanelList.Length; i++)
		{
			m_UnitPanelList[i].PanelReset(false);
			m_UnitPanelList[i].SetPanelType(ComDisp2DSelectPanelAll.ePanelType.FRIEND, false);
		}
		
		// スクロールサイズの設定.
		m_UnitBase.SetScrollHookSize(m_UnitPanelList[0].PanelSizeW, m_UnitPanelList[0].PanelSizeH);
		
		// UNITフック処理情報のリセット.
		m_UnitBase.SetScrollHookDisp(-1, false);
		
		for (int i=0; i<m_HockDispMax; i++)
		{
			m_UnitBase.SetScrollHookDisp(i, true);
		}
		
		m_Screen.SetDisp(true);
		m_Screen.Update(0.0f, false, false);
		
		// スクロールのソートを行う.
		m_Screen.SortScrollUnit("scr_list", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
		
		m_Screen.Update(0.0f, false, false);
		
		// 表示開始番号のリセット.
		m_HockStartNo = -1;

		// ガイドを表示.
		if (num <= 0)
		{
			// An empty request list shows message 802 instead.
			m_UnitMask.SetGuide(ComMessage.GetText(ComMessage.eMesData.COMMON, 802));
		}
		else
		{
			m_UnitMask.SetGuide(null);
		}
	}
};
