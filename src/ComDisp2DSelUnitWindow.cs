/*
 * Runs a scrollable selection list of weapons, items or other players as a small state machine
 * that ContMain advances through init, main, detail screens, weapon-limit expansion and exit. One
 * of the Init...ListMenu methods fills the pooled m_SortDataList from a ComSortWindow and has that
 * window build a sorted index list. InitOrderList then creates a fixed pool of panels, and
 * StepMain binds them to whichever sorted rows the scroll base reports as visible. Touch callbacks
 * store the pressed control in m_SelectButtonId and m_SelectUnitNo, and keep the selection in
 * m_SelectDataList, which holds the same objects as m_SortDataList. InitStart must come before any
 * Init...ListMenu, because those methods use m_DispSort and m_UnitMask, which StepInit creates;
 * sort and filter choices are saved in ComOption.WeaponSort under the row m_SortSaveNo.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using nsComDisp2DScreen;

/// <summary>
/// Lifetime as the shown code uses it: construct once, call InitStart to build the layouts, call
/// one Init...ListMenu for each list shown, drive it with ContMain, ContDraw and ContOnGUI, call
/// SetFinish to tear the layouts down, and call ContChangeScene to drop every reference.
/// </summary>
public class ComDisp2DSelUnitWindow
{
	// インスタンス生成数最大数
	public const int UNIT_PANEL_MAX =			500;	// パネル最大数
	/// <summary>
	/// Size of the recycled panel pool that InitOrderList creates. StepMain's bind loops index
	/// m_UnitPanelList from 0 up to this count, so at most this many sorted rows can show a panel
	/// at once. A visible row with no free panel stays empty until some panel is released.
	/// </summary>
	public const int UNIT_PANEL_INSTANCE_MAX =	20;		// 生成済みのパネル数
	/// <summary>
	/// Capacity of m_SelectDataList. SetSelectListNo and SetSelectDataList give each distinct
	/// selected entry its own slot, so no more than this many entries can be selected at once.
	/// SelectNum counts on those entries can still raise m_SelectDataCount above it.
	/// </summary>
	public const int PANEL_SELECT_MAX =			10;		// パネルの選択数３
	public const int FRIEND_MAX =				50;

	public const int PANEL_ITEM_UNIT_MAX =	1;

	/// <summary>
	/// IDs under which the layouts are registered in m_Screen. StepInit creates the base, mask and
	/// back units with UNIT_BASE, UNIT_MASK and UNIT_BACK, and SetButtonDisp finds the mask and
	/// back units again through GetUnit with the same strings, so the two places must agree.
	/// </summary>
	private const string	UNIT_BASE =			"unit_base";
	private const string	UNIT_MASK =			"unit_mask";
	private const string	UNIT_BACK =			"unit_back";
	private const string	UNIT_SORT =			"unit_sort";
	private const string	UNIT_PANEL =		"unit_panel";
	private const string	UNIT_FUNDS =		"unit_funds";
	private const string	UNIT_RYURIN =		"unit_ryurin";
	private const string	VIEW_HOOK =			"hook";

	/// <summary>
	/// Which control was pressed, as stored in m_SelectButtonId. CallbackMenuButton sets BACK,
	/// DECIDE and CLEAR and leaves m_SelectUnitNo as it was; CallbackPanelButton sets the PANEL_
	/// values together with the touched panel's number. NONE means nothing is pending, and
	/// ResetButtonInfo restores it.
	/// </summary>
	public enum eBUTTON
	{
		NONE	= 0,
		BACK ,
		SORT ,
		CHANGE ,
		CHANGE2 ,
		DECIDE ,
		CLEAR ,
		PLUS ,
		PANEL_BODY ,
		PANEL_INFO ,
		PANEL_ADD ,
		PANEL_SUB ,
		PANEL_SUB1 ,
		PANEL_SUB2 ,
		PANEL_SUB3 ,
		PANEL_SUB4 ,
		PANEL_SUB5 ,

		NUM
	};

	// メッセージ
	private enum eSortMsgId
	{
		/// <summary>
		/// Message numbers looked up in the COMMON table through ComMessage.GetText to label the
		/// sort window's entries in each Init...ListMenu.
		/// </summary>
		WEP_LV = 491,		WEP_KIND = 477,		WEP_EVO = 492,		ORG = 487,
		RARE = 475,		SKILL = 488,			GET = 493,
	};

	/// <summary>
	/// システム。
	/// </summary>
	enum eSTEP
	{
		/// <summary>
		/// States that ContMain dispatches. NONE, which StepExit sets, and NUM have no handler, so
		/// in those states ContMain only updates the screen and the child windows.
		/// </summary>
		NONE = 0,

		INIT,
		EXIT,
		MAIN,
		ADD_WEAPON_MAX,
		INFO_WEAPON,
		INFO_ITEM,

		NUM
	};

	/// <summary>
	/// Counts ContMain calls since the current step began. ContMain sets it to -1 on a step change
	/// and advances it before dispatching, so the handler sees 0 on its first call, which is what
	/// IsFirstStep tests. InitStart and SetFinish set it to 0 themselves because they call their
	/// handler directly.
	/// </summary>
	private int						m_StepCnt			= -1;	//!< システムカウンタ.
	private Render2DManager.eLayer	m_DrawLayer;		//!< 描画レイヤー
	/// <summary>
	/// Highest layer used by this window's own layouts: the constructor's layer at first, then the
	/// mask's layer once StepInit has run. The sort window sits one layer above the mask.
	/// </summary>
	private Render2DManager.eLayer	m_DrawLayerMax;		//!< 描画レイヤー
	private Layout2TouchManager		m_TouchMgr;			//!< タッチ管理.
	private Disp2DScreen2			m_Screen;			//!< 2D表示.
	/// <summary>
	/// Network request object that StepAddWeaponMax starts and then polls to raise the owned-weapon
	/// limit.
	/// </summary>
	private VillageInfoNetChargeWeaponMax	m_NetChargeWepMax;	//!< 最大数拡张处理.

	/// <summary>
	/// Reference item shared with every layout class through SetDataReferenceItem. StepInit starts
	/// a reference on it, and StepExit and ContChangeScene end one, so the calls pair up over one
	/// InitStart/SetFinish cycle.
	/// </summary>
	private ComReferenceItemUnitLayout2		m_RefItemData;		// アイテム状態

	private ComSelListBaseUnitLayout2		m_UnitBase;			// 
	private ComSelListMaskUnitLayout2		m_UnitMask;			// 
	/// <summary>
	/// Pool that InitOrderList fills with UNIT_PANEL_INSTANCE_MAX panels. A panel's HockViewNo is
	/// -1 while it is free and otherwise holds the sorted row it shows; StepMain binds and releases
	/// panels by that value.
	/// </summary>
	private List<ComDisp2DSelUnitPanelBase>	m_UnitPanelList;	// リスト
	private ComSortWindow					m_DispSort;			// 分类表示制御
	private ComDisp2DInfoUser				m_DispInfoUser;		// ユーザー情報

	// 画面内容
	private bool		m_Enable;				// ウィンドウ表示
	private eSTEP		m_Step;					// ステップ
	/// <summary>
	/// Step wanted next. Callbacks and step handlers write it, and ContMain applies it at the start
	/// of its next call, so a request never interrupts the step that is running.
	/// </summary>
	private eSTEP		m_StepReq;				// ステップのリクエスト処理
	/// <summary>
	/// Sub-state inside INFO_WEAPON and ADD_WEAPON_MAX. Each of those handlers sets it to 0 on its
	/// first call and moves it forward as dialogs open and close.
	/// </summary>
	private int			m_StepSub;				// サブステップ

	// ボタン情報
	private eBUTTON		m_SelectButtonId;		// 選択ボタンID
	/// <summary>
	/// Number passed with the last button; -1 after ResetButtonInfo. SetButtonInfo keeps the old
	/// value when it is given -2.
	/// </summary>
	private int			m_SelectUnitNo		= -1;	// 選択エリアNo

	// 選択できる最大数
	private int m_SelectMax;

	// リスト用
	private int[]						m_InfoModeNoList;
	/// <summary>
	/// Number of usable entries in m_InfoModeNoList. CallbackMenuButton wraps m_InfoModeNoListIdx
	/// back to 0 when the index reaches this value.
	/// </summary>
	private int							m_InfoModeNoListNum;
	/// <summary>
	/// Index of the current info mode. StepMain and SetPanelInfoMode read m_InfoModeNoList at this
	/// index, so it must stay below m_InfoModeNoListNum.
	/// </summary>
	private int							m_InfoModeNoListIdx;
	/// <summary>
	/// First sorted row that the scroll base reports as visible, filled by GetScrollHookDispNo.
	/// Each list rebuild sets it back to -1, and StepMain binds no panels while it is -1.
	/// </summary>
	private int							m_HockStartNo		= -1;
	/// <summary>
	/// Last visible sorted row, inclusive; StepMain binds every row from m_HockStartNo through this
	/// one.
	/// </summary>
	private int							m_HockEndNo			= -1;
	/// <summary>
	/// Number of rows in the current sorted order, taken from m_DispSort.SortDataIndexListNum.
	/// ResetHock shows this many scroll rows, and StepMain passes it to GetScrollHookDispNo.
	/// </summary>
	private int							m_HockDispMax;
	/// <summary>
	/// Fixed pool of UNIT_PANEL_MAX data objects, created in the constructor and refilled with
	/// SetData by each Init...ListMenu; only the first m_SortDataListNum entries are current.
	/// Panels, selection slots and m_InfoData all refer to these same objects.
	/// </summary>
	private ComSortUnitData[]			m_SortDataList;			// ソートしたデータ
	private int							m_SortDataListNum;		// ソートしたデータ数
	/// <summary>
	/// Maps a sorted row to an index in m_SortDataList: row i shows
	/// m_SortDataList[m_SortIdxList[i]]. ResetHock copies it from the sort window.
	/// </summary>
	private int[]						m_SortIdxList;			// ソートしたインデックス
	private int							m_SortIdxListNum;		// ソートしたインデックス数
	/// <summary>
	/// Selected entries, as references into m_SortDataList, kept packed from slot 0. In a
	/// multi-select list an entry's SelectState is 1 plus its slot, which gives its pick order.
	/// </summary>
	private ComSortUnitData[]			m_SelectDataList;		// 選択したデータ
	/// <summary>
	/// Count of non-null slots at the front of m_SelectDataList.
	/// </summary>
	private int							m_SelectDataNum;		// 選択したデータ数
	/// <summary>
	/// Sum of SelectNum over the selected entries, recomputed by UpdateSelectDataCount; this is the
	/// value compared with m_SelectMax. Two entries with SelectNum 1 and 3 give 4.
	/// </summary>
	private int							m_SelectDataCount;		// 選択した要求数
	private bool						m_SelectNoMarkFg		= false;// メニューの選択マーク表示
	/// <summary>
	/// Entry whose detail screen is open. The unit_info touch sets it, and StepInfoWeapon and
	/// StepInfoItem read it.
	/// </summary>
	private ComSortUnitData				m_InfoData;
	/// <summary>
	/// Row of ComOption.WeaponSort that stores this list's sort and filter. With -1 nothing is
	/// saved, and SortType and SortFillterType read -1.
	/// </summary>
	private int							m_SortSaveNo			= -1;
	/// <summary>
	/// Passed to each panel's SetData when the panel is bound; every Init...ListMenu sets both
	/// flags to true.
	/// </summary>
	private bool						m_ButtonUnitBodyFg		= true;
	private bool						m_ButtonUnitInfoFg		= true;

	/// <summary>
	/// ウィンドウを使用しているか？
	/// </summary>
	/// <returns><c>true</c> 初期化中/動作中/終了中, <c>false</c> otherwise.</returns>
	public bool Enable { get { return m_Enable; } }

	/// <summary>
	/// システム。要求があるか？
	/// </summary>
	/// <returns><c>true</c> if this instance is step request; otherwise, <c>false</c>.</returns>
	bool IsStepReq { get { return m_Step != m_StepReq; } }
	/// <summary>
	/// True only on the first call of a step, when m_StepCnt is 0.
	/// </summary>
	bool IsFirstStep { get { return m_StepCnt == 0; } }

	/// <summary>
	/// タッチの可否.
	/// </summary>
	public bool TouchEnable
	{
		// Forwards to the screen. With no screen, as after ContChangeScene, writes are dropped and
		// reads return false.
		set { if(null != m_Screen) m_Screen.SetTouchCheck(value); }
		get { return null != m_Screen? m_Screen.TouchEnable : false; }
	}
	
	/// <summary>
	/// 表示の可否.
	/// </summary>
	public bool DispEnable
	{
		set { if(null != m_Screen) m_Screen.SetDisp(value); }
		get { return null != m_Screen? m_Screen.IsDisp() : false; }
	}

	/// <summary>
	/// 描画レイヤーの取得.
	/// </summary>
	/// <value>The draw layer.</value>
	public Render2DManager.eLayer DrawLayer		{ get{ return m_DrawLayer; } }
	public Render2DManager.eLayer DrawLayerMax	{ get{ return m_DrawLayerMax; } }

	public eBUTTON SelectButtonId
	{
		get{ return m_SelectButtonId; }
		set{ m_SelectButtonId = value; }
	}

	public int SelectUnitNo
	{
		get{ return m_SelectUnitNo; }
		set{ m_SelectUnitNo = value; }
	}

	/// <summary>
	/// Returns null in every case, and SelNoListNum returns 0; the current selection is read
	/// through SelectDataList and SelectDataNum.
	/// </summary>
	public int[] SelNoList
	{
		get{ return null; }
	}
	public int SelNoListNum
	{
		get{ return 0; }
	}

	public int[] SelNoSortList
	{
		get{ return null; }
	}

	/// <summary>
	/// Filter value stored in column 1 of row m_SortSaveNo of ComOption.WeaponSort. Each write
	/// calls ComOption.ContSave, so a change is saved at once. With no row, writes are ignored and
	/// reads return -1.
	/// </summary>
	private int SortFillterType
	{
		set
		{
			if(-1 != m_SortSaveNo)
			{
				ComOption.WeaponSort[ m_SortSaveNo , 1 ] = value;
				ComOption.ContSave();
			}
		}
		get
		{
			if(-1 != m_SortSaveNo)
			{
				return ComOption.WeaponSort[ m_SortSaveNo , 1 ];
			}
			return -1;
		}
	}

	/// <summary>
	/// Sort order stored in column 0 of the same row and saved on each write, as SortFillterType
	/// is. The Init...ListMenu methods treat a stored value of 0 or less as unset and replace it
	/// with their first sort type.
	/// </summary>
	private int SortType
	{
		set
		{
			if(-1 != m_SortSaveNo)
			{
				ComOption.WeaponSort[ m_SortSaveNo , 0 ] = value;
				ComOption.ContSave();
			}
		}
		get
		{
			if(-1 != m_SortSaveNo)
			{
				return ComOption.WeaponSort[ m_SortSaveNo , 0 ];
			}
			return -1;
		}
	}

	/// <summary>
	/// 選択されたデータリスト
	/// </summary>
	public ComSortUnitData[] SelectDataList
	{
		get{ return m_SelectDataList; }
	}

	/// <summary>
	/// 選択されたデータリスト数
	/// </summary>
	public int SelectDataNum
	{
		get{ return m_SelectDataNum; }
	}

	/// <summary>
	/// 選択されたデータの個数
	/// </summary>
	public int SelectDataCount
	{
		get{ return m_SelectDataCount; }
	}

	/// <summary>
	/// 選択できるデータの個数
	/// </summary>
	public int SelectDataMax
	{
		get{ return m_SelectMax; }
	}

	/// <summary>
	/// ソートされたデータリスト
	/// </summary>
	public ComSortUnitData[] SortDataList
	{
		get{ return m_SortDataList; }
	}

	/// <summary>
	/// Passes one reference item to the static setter of each layout, panel and sort class this
	/// window creates. The constructor calls it with its own m_RefItemData before any of those
	/// objects exist.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComSelListBaseUnitLayout2.SetDataReferenceItem( data );
		ComSelListMaskUnitLayout2.SetDataReferenceItem( data );
		ComCommBtnBackUnitLayout2.SetDataReferenceItem( data );

		ComDisp2DSelUnitPanel.SetDataReferenceItem( data );
		ComDisp2DSelUnitWepSoldOrder.SetDataReferenceItem( data );

		ComDisp2DSelUnitFriendPanel.SetDataReferenceItem( data );
		ComDisp2DSelUnitOpponentsPanel.SetDataReferenceItem( data );

		ComSortWindow.SetDataReferenceItem( data );
	}

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public ComDisp2DSelUnitWindow(Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		// Only the screen, the request object and the data pools are made here; StepInit creates
		// the layouts later, when InitStart runs.
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;
		m_DrawLayerMax = layer;
		m_Screen = new Disp2DScreen2(m_TouchMgr);
		m_NetChargeWepMax = new VillageInfoNetChargeWeaponMax();

		m_UnitPanelList	= new List<ComDisp2DSelUnitPanelBase>();

		// Selection slots start null. All UNIT_PANEL_MAX data objects are made now so the
		// Init...ListMenu methods can refill them with SetData instead of allocating new ones.
		m_SelectDataList		= new ComSortUnitData[ PANEL_SELECT_MAX ];
		m_SortDataList			= new ComSortUnitData[ UNIT_PANEL_MAX ];
		for( int i = 0 ; i < m_SortDataList.Length ; i++ )
		{
			m_SortDataList[ i ] = new ComSortUnitData();
		}
		m_SortIdxList			= new int[ UNIT_PANEL_MAX ];

		// 最大数拡张処理
		m_NetChargeWepMax = new VillageInfoNetChargeWeaponMax();
		// The reference item is named with this.ToString(), which gives the type name for a class
		// that does not override it. It is registered with every layout class before AddRefItem is
		// called.
		m_RefItemData = new ComReferenceItemUnitLayout2( this.ToString() );
		SetDataReferenceItem( m_RefItemData );
		m_RefItemData.AddRefItem();
	}

	/// <summary>
	/// 外部で更新
	/// </summary>
	public void ContChangeScene()
	{
		// Ends the reference and releases every member. StepInit reads m_RefItemData, so the
		// instance cannot be initialised again once this has run.
		if( m_RefItemData != null )
		{
			DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
		}
		m_RefItemData = null;
		m_InfoData = null;
		m_SelectDataList = null;
		m_SortIdxList = null;
		m_SortDataList = null;
		m_DispSort = null;
		m_NetChargeWepMax = null;
		m_DispInfoUser = null;
		m_UnitPanelList = null;
		m_UnitMask = null;
		m_UnitBase = null;
		m_Screen = null;
		m_TouchMgr = null;
	}

	/// <summary>
	/// 更新。
	/// </summary>
	public void ContMain()
	{
		// A pending step request is applied first, so a request made during the previous call
		// takes effect now and the new step's counter starts at 0.
		if (m_Step != m_StepReq)
		{	// ステップの切り替え.
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);

		// One handler runs per call. NONE has no case, so a window that has exited only updates
		// its screen and child windows below.
		switch (m_Step)
		{
		case eSTEP.INIT:	StepInit();	break;
		case eSTEP.EXIT:	StepExit();	break;
		case eSTEP.MAIN:	StepMain();	break;
		case eSTEP.ADD_WEAPON_MAX:StepAddWeaponMax();break;
		case eSTEP.INFO_WEAPON:		StepInfoWeapon();	break;
		case eSTEP.INFO_ITEM:		StepInfoItem();		break;
		}

		// The screen is updated after the step handler, so units the handler created or changed
		// are updated in the same call. The sort window and the user info window are updated after
		// it.
		if(null != m_Screen)
		{	// 2D管理側の更新.
			m_Screen.Update(AppEnv.GetFrameSec(), false, false);
		}

		if( null != m_DispSort )
		{
			m_DispSort.ContMain();
		}

		if( null != m_DispInfoUser )
		{
			m_DispInfoUser.ContMain();
		}
	}

	/// <summary>
	/// 描画.
	/// </summary>
	public void ContDraw()
	{
		// The sort window is drawn after the screen, so it appears over the list.
		if(m_Screen != null)
		{	// 2D描画.
			m_Screen.Draw(false);
		}

		if( null != m_DispSort )
		{
			m_DispSort.ContDraw();
		}
	}
	
	/// <summary>
	/// GUI描画.
	/// </summary>
	public void ContOnGUI()
	{
		if(m_Screen != null)
		{	// デバッグ情報.
			m_Screen.OnGUI();
		}
		if( null != m_DispSort )
		{
			m_DispSort.ContOnGUI();
		}

		if( null != m_DispInfoUser )
		{
			m_DispInfoUser.ContGuiMain();
		}
	}

	/// <summary>
	/// 初期化処理開始.
	/// </summary>
	public void InitStart()
	{
		// Runs StepInit at once instead of waiting for ContMain, so the layouts and the sort
		// window exist when this returns, which the Init...ListMenu methods need. StepInit
		// requests MAIN, and ContMain applies it on its next call. Calling this again while
		// enabled does nothing.
		if(Enable == false)
		{
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;

			StepInit();
		}
	}

	/// <summary>
	/// 終了処理開始.
	/// </summary>
	public void SetFinish()
	{
		// Tears down at once through StepExit; ignored when the window is not enabled.
		if(Enable == true)
		{
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;

			StepExit();
		}
	}

	/// <summary>
	/// 初期化処理.
	/// </summary>
	void StepInit()
	{
		// Starts the reference before any layout is created, matching the EndReference in
		// StepExit.
		DataReferenceCounter.StartReference( m_RefItemData.DataReferenceItem );

		// The base unit carries the scroll list. Its scroll hooks are prepared for UNIT_PANEL_MAX
		// rows, so any list up to that size can be hooked.
		m_UnitBase = new ComSelListBaseUnitLayout2( true , m_Screen );
		m_UnitBase.CreateUnit( UNIT_BASE , -1 , m_DrawLayer , true , m_TouchMgr , new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
		if( m_UnitBase.Enable == true )
		{
			m_UnitBase.SetScrollHock( UNIT_PANEL_MAX );
		}

		m_UnitMask = new ComSelListMaskUnitLayout2( true , m_Screen );
		// The mask goes one layer above the base. The back button shares the mask's layer and is
		// attached at the mask's atp_close point only when both units were created.
		m_UnitMask.CreateUnit( UNIT_MASK , -1 , m_UnitBase.DrawLayer+1 , true , m_TouchMgr , new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
		if( m_UnitMask.Enable == true )
		{
			ComCommBtnBackUnitLayout2 backUnit = new ComCommBtnBackUnitLayout2( true , m_Screen );
			backUnit.CreateUnit( UNIT_BACK , 1 , m_UnitMask.DrawLayer , true , m_TouchMgr , new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
			if( backUnit.Enable == true )
			{
				backUnit.AddToUnit( m_UnitMask , "atp_close" );
			}
		}

		// The sort window is created only if none exists. StepExit sets it to null, so each
		// InitStart after SetFinish makes a new one, one layer above the mask. It starts displayed
		// but not touchable.
		if( null == m_DispSort )
		{
			m_DispSort = new ComSortWindow( m_TouchMgr , (Render2DManager.eLayer)((int)m_UnitMask.DrawLayer+1) );
			m_DispSort.InitStart();

			m_DispSort.DispEnable = true;
			m_DispSort.TouchEnable = false;
		}

		m_DrawLayerMax = m_UnitMask.DrawLayer;

		// Ends enabled but hidden and untouchable. StepMain does nothing until the screen is
		// displayed, which ResetHock does through m_Screen.SetDisp when an Init...ListMenu builds
		// the list.
		m_Enable = true;
		DispEnable = false;
		TouchEnable = false;

		m_StepReq = eSTEP.MAIN;
	}

	/// <summary>
	/// 終了処理.
	/// </summary>
	void StepExit()
	{
		// Child windows are finished before the panels and the screen, and the reference is ended
		// last, after everything that used it is gone.
		if( m_DispInfoUser != null )
		{
			m_DispInfoUser.SetEraseReq();
			m_DispInfoUser.SetFinish();
			m_DispInfoUser = null;
		}

		if( m_DispSort != null )
		{
			m_DispSort.SetFinish();
			m_DispSort = null;
		}

		// Panels are finished and the list is emptied but kept, so the next InitOrderList refills
		// the same list object.
		if(m_UnitPanelList != null)
		{
			for(int i = 0 ; i < m_UnitPanelList.Count ; i ++)
			{
				m_UnitPanelList[i].SetFinish();
			}
		}
		m_UnitPanelList.Clear();

		m_UnitMask = null;
		m_UnitBase = null;
		m_Screen.Clear();

		// Resetting the step fields leaves Enable false, which lets InitStart run again.
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
		m_StepSub = 0;
		m_Enable = false;

		DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
	}

	/// <summary>
	/// メイン処理.
	/// </summary>
	void StepMain()
	{
		// Nothing happens while the screen is hidden, including polling of the sort window's
		// buttons.
		if( ! DispEnable )
		{
			return;
		}


		// インスタンス制御
		m_UnitBase.GetScrollHookDispNo( ref m_HockStartNo , ref m_HockEndNo , m_HockDispMax );
		// Binding waits until a visible range is known and at least one panel exists;
		// InitOrderList creates no panels for an empty list.
		if( -1 != m_HockStartNo && m_UnitPanelList.Count >= 1 )
		{
			// 制御から抜けたNoを破棄
			for( int i = 0 ; i < m_UnitPanelList.Count ; i++ )
			{
				// Releases panels whose row has scrolled out of the visible range. The fill loop
				// below treats a panel with HockViewNo -1 as free. For example, with rows 3 to 9
				// visible, the panel showing row 2 is reset here.
				if( -1 != m_UnitPanelList[ i ].HockViewNo )
				{
					if( m_UnitPanelList[ i ].HockViewNo < m_HockStartNo || m_HockEndNo < m_UnitPanelList[ i ].HockViewNo )
					{
						m_UnitPanelList[ i ].Reset( false );
					}
				}
			}

			// 足りないNoを設定
			if( m_SortIdxList != null )
			{
				// Binds each visible row that no panel shows yet to the first free panel. If all
				// UNIT_PANEL_INSTANCE_MAX panels are busy, the row stays unbound and is tried
				// again on the next call.
				for( int i = m_HockStartNo ; i <= m_HockEndNo ; i++ )
				{
					// 設定済みか確認
					bool	setFg	= false;
					for( int j = 0 ; j < UNIT_PANEL_INSTANCE_MAX ; j++ )
					{
						if( m_UnitPanelList[ j ].HockViewNo == i )
						{
							setFg = true;
							break;
						}
					}

					// セットするデータの取得
					if( ! setFg )
					{
						// Current info mode, passed to the panel so that a newly bound panel
						// matches the panels already shown.
						int m = m_InfoModeNoList[ m_InfoModeNoListIdx ];
						for( int j = 0 ; j < UNIT_PANEL_INSTANCE_MAX ; j++ )
						{
							if( -1 == m_UnitPanelList[ j ].HockViewNo )
							{
								// Turns the sorted row into a data index: with m_SortIdxList[4]
								// equal to 17, row 4 shows m_SortDataList[17]. The panel's unit is
								// then attached to that scroll row.
								int selectID = m_SortIdxList[ i ];
								// セット
								m_UnitPanelList[ j ].SetData( m_SortDataList[ selectID ] , m_ButtonUnitBodyFg , m_ButtonUnitInfoFg , m );
								m_UnitPanelList[ j ].HockViewNo = i;
								m_UnitBase.SetScrollHookUnit( i , m_UnitPanelList[ j ].Unit );
								break;
							}
						}
					}
				}
			}
		}


		// Updates the bound panels. A panel that reports SelectOffFg passes its DataNo to
		// SetSelectListNo, which toggles that entry's selection.
		for(int i = 0 ; i < m_UnitPanelList.Count ; i ++)
		{
			if(m_UnitPanelList[i].HockViewNo != -1)
			{
				m_UnitPanelList[i].Update();
				if( m_UnitPanelList[i].SelectOffFg )
				{
					SetSelectListNo( m_UnitPanelList[ i ].DataNo );
				}
			}
		}


		// Sort window buttons are handled only when no step change is pending, so a request made
		// in a callback during this call is not mixed with a sort action.
		if( ! IsStepReq )
		{
			switch (m_DispSort.SelectButtonId)
			{
			// Closing rebuilds the rows from the sort window's current index list, then the window
			// closes over 0.2 and touch returns to the list.
			case ComSortWindow.eBUTTON.CLOSE:
				{
					ResetHock();
					m_DispSort.ResetButtonInfo();
					m_DispSort.WindowClose( 0.2f );
					TouchEnable = true;
				}
				break;

			// A filter change is saved, but the sort window stays open and becomes touchable again
			// for further choices.
			case ComSortWindow.eBUTTON.FILLTER:
				{
					SortFillterType = m_DispSort.SortFillterType;
					m_DispSort.ResetButtonInfo();
					m_DispSort.TouchEnable = true;
				}
				break;

			// The chosen sort is saved first because ResetHock reads SortType to set the title;
			// then the list is rebuilt and the window closed.
			case ComSortWindow.eBUTTON.SORT:
				{

					SortType = m_DispSort.SelectUnitNo;
					ResetHock();
					m_DispSort.ResetButtonInfo();
					m_DispSort.WindowClose( 0.2f );
					TouchEnable = true;
				}
				break;

			default:
				// Any other button is only acknowledged, and the sort window becomes touchable
				// again.
				if( m_DispSort.SelectButtonId != ComSortWindow.eBUTTON.NONE )
				{
					m_DispSort.ResetButtonInfo();
					m_DispSort.TouchEnable = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// 武器詳細画面へ.
	/// </summary>
	void StepInfoWeapon()
	{
		// The first call opens the weapon's status window: the unit status window together with
		// the owning character when the weapon is equipped, otherwise the weapon status window.
		// Sub-step 0 then waits for it to open, 1 waits for it to close, and 2 refreshes the entry
		// and returns to MAIN.
		if( IsFirstStep )
		{
			OwnerWeapon ownerWepon		= ComUser.GetWeaponIdToOwnerWeapon(m_InfoData.DataId );
			if( ownerWepon.EquipCharaId != -1 )
			{
				OwnerChara ownerChara = ComUser.GetCharaIdToOwnerChara(ownerWepon.EquipCharaId);
				ComDisp2DMain.Window.SetUnitExternalStatusReq( Render2DManager.eLayer.CEN_TOP , ownerWepon , ownerChara , true );
			}else{
				ComDisp2DMain.Window.SetWeaponExternalStatusReq( Render2DManager.eLayer.CEN_TOP , ownerWepon , true );
			}
			m_StepSub = 0;
		}
		else
		{
			if( 0 == m_StepSub )
			{
				// The owned weapon is looked up by DataId again on each call, so the check follows
				// the weapon's current EquipCharaId.
				OwnerWeapon ownerWepon		= ComUser.GetWeaponIdToOwnerWeapon(m_InfoData.DataId );
				if( ownerWepon.EquipCharaId != -1 )
				{
					if( ComDisp2DMain.Window.ChkUnitStatusDisp() )
					{
						m_StepSub ++;
					}
				}else{
					if( ComDisp2DMain.Window.ChkWeaponStatusDisp() )
					{
						m_StepSub ++;
					}
				}
			}
			else if( 1 == m_StepSub )
			{
				OwnerWeapon ownerWepon		= ComUser.GetWeaponIdToOwnerWeapon(m_InfoData.DataId );
				if( ownerWepon.EquipCharaId != -1 )
				{
					if( ! ComDisp2DMain.Window.ChkUnitStatusDisp() )
					{
						m_StepSub ++;
					}
				}
				else
				{
					if( ! ComDisp2DMain.Window.ChkWeaponStatusDisp() )
					{
						m_StepSub ++;
					}
				}

				// 強化ステータスを閉じるなど行ったらフェードアウトをしてる
				if( Fader.ChkFadeOut() && ! Fader.ChkFadeNow() )
				{
					DispEnable = false;
					m_StepSub	= 100;
				}
			}
			else if( 2 == m_StepSub )
			{
				// Refreshes the entry that was viewed, clears m_InfoData and the button state, and
				// gives back display and touch before returning to MAIN.
				m_InfoData.UpdateInfo();
				m_InfoData = null;
				ResetButtonInfo();
				DispEnable = true;
				TouchEnable = true;
				m_StepReq = eSTEP.MAIN;
			}
			else if( 100 == m_StepSub )
			{
				if ( Fader.ChkFadeIn() && ! Fader.ChkFadeNow() )
				{// フェードイン完了.
					m_StepSub ++;
				}
			}
			else if( 101 == m_StepSub )
			{
				if ( Fader.ChkFadeOut() && ! Fader.ChkFadeNow() )
				{// フェードアウト完了.
					DispEnable = true;
					m_StepSub ++;
				}
			}
			else if( 102 == m_StepSub )
			{
				if ( Fader.ChkFadeIn() && ! Fader.ChkFadeNow() )
				{// フェードイン完了.
					m_StepSub = 1;
				}
			}
		}
	}

	/// <summary>
	/// アイテム詳細画面へ.
	/// </summary>
	void StepInfoItem()
	{
		// Shows the item info alert once, using the owned item found by the entry's DataId, then
		// waits for the alert's CLOSE button to return to MAIN.
		if( IsFirstStep )
		{
			int	itemNo		= ComUser.GetOwnerItem((int)m_InfoData.DataId).ItemNo;
			int	itemNum		= ComUser.GetOwnerItem((int)m_InfoData.DataId).ItemNum;
			ComAlart.SetItemInfoWindow( itemNo , itemNum );
		}

		ComAlart.eButton	btn = ComAlart.GetInputButton();
		switch( btn )
		{
		case ComAlart.eButton.CLOSE:
			{
				ResetButtonInfo();
				DispEnable = true;
				TouchEnable = true;
				m_StepReq = eSTEP.MAIN;
			}
			break;
		}
	}

	/// <summary>
	/// 魔法石購入画面へ
	/// </summary>
	void StepAddWeaponMax()
	{
		// Shows the limit dialog or the cost dialog. Step 0 waits for the answer, 1 checks the
		// MagStoneRest balance, 2 sends the request, 3 polls it and 4 waits for OK. A shortage
		// branches to 100, which can open the shop; 101 and 102 hide the list while the shop is
		// open and then go back to 1 so the balance is checked again.
		if( IsFirstStep )
		{
			// 表示
			// 拡張できない
			if (ComUser.OwnerWeaponMax >= ParamCommon.WeaponAddLimit)
			{
				int msgNo = 554;
				// At or above ParamCommon.WeaponAddLimit only an OK dialog is shown, and its OK
				// returns to MAIN. Otherwise a yes/no dialog shows the cost and the number of
				// slots added.
				ComAlart.SetNormalSSWindowOk( msgNo);
			}
			else
			{
				// 拡張する
				int msgNo = 557;
				string param1 = ParamCommon.WeaponMaxUpNeedMagStone.ToString();
				string param2 = ParamCommon.WeaponAddSlotNum.ToString();
				ComAlart.SetNormalSWindowYesNo( msgNo , param1 , param2 );
			}

			m_StepSub	= 0;
		}
		else if( 0 == m_StepSub )
		{
			// Yes moves on to the balance check. No, or OK on the limit dialog, re-enables touch
			// and returns to MAIN.
			ComAlart.eButton	btn = ComAlart.GetInputButton();
			switch( btn )
			{
			case ComAlart.eButton.DECIDE:// はい
				{
					m_StepSub++;
				}
				break;

			case ComAlart.eButton.CANCEL:// いいえ
			case ComAlart.eButton.OK:// OK
				{
					TouchEnable = true;
					m_StepReq = eSTEP.MAIN;
				}
				break;
			}
		}
		else if( 1 == m_StepSub )
		{
			// 足りてるか？
			if( ComUser.MagStoneRest >= ParamCommon.WeaponMaxUpNeedMagStone )
			{
				// 拡張する
				m_StepSub ++;
			}
			else
			{
				// 足りない
				int msgNo = 558;
				// The shortage shown is the cost minus the balance: with a cost of 50 and 30 held,
				// the dialog gets 20.
				string param1 = ( ParamCommon.WeaponMaxUpNeedMagStone - ComUser.MagStoneRest ).ToString();
				ComAlart.SetNormalSSWindowYesNo( msgNo , param1 );
				m_StepSub	= 100;
			}
		}
		else if( 2 == m_StepSub )
		{
			// 拡張する
			m_NetChargeWepMax.Request();
			m_StepSub++;
		}
		else if( 3 == m_StepSub )
		{
			// On success the new stone balance and weapon limit from the request are copied into
			// ComUser and the mask's count is updated; the plus button is hidden once the limit
			// reaches WeaponAddLimit. An error shows its message and moves to 4. A failure sends
			// the game to the error page, and the step stays at 3.
			if( m_NetChargeWepMax.ChkSuccess() )
			{
				// 拡張しました
				int msgNo = 559;
				string param1 = m_NetChargeWepMax.m_WeaponMax.ToString();
				ComAlart.SetNormalSSWindowOk( msgNo , param1 );
				ComUser.MagStoneRest = m_NetChargeWepMax.m_MagicStone;
				ComUser.OwnerWeaponMax = m_NetChargeWepMax.m_WeaponMax;
				m_UnitMask.SetPanelCount( ComUser.OwnerWeaponNum , ComUser.OwnerWeaponMax );
				// 限界拡张している场合はボタンをなくす
				if (ComUser.OwnerWeaponMax >= ParamCommon.WeaponAddLimit)
				{
					m_UnitMask.SetPanelMaxUpButton( false );
				}
				m_StepSub++;
			}
			else if( m_NetChargeWepMax.ChkError())
			{
				// エラー可能性大
				ComAlart.SetNormalMWindowOk( 0 , "ERROR\n\n" + m_NetChargeWepMax.ErrorMessage );

				m_StepSub++;
			}
			else if( m_NetChargeWepMax.ChkFailed() )
			{
				// 通信失敗
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE , m_NetChargeWepMax.ResultCode, m_NetChargeWepMax.ErrorMessage , true );
			}
		}
		else if( 4 == m_StepSub )
		{
			// Waits for OK on the result dialog, then returns to MAIN.
			ComAlart.eButton	btn = ComAlart.GetInputButton();
			switch( btn )
			{
			case ComAlart.eButton.OK:// OK
				{
					TouchEnable = true;
					m_StepReq = eSTEP.MAIN;
				}
				break;
			}
		}

		//-------------------------------------------------------
		// 購入拡張しない
		//-------------------------------------------------------
		else if( 100 == m_StepSub )
		{
			// Yes opens the shop with every type; no returns to MAIN.
			ComAlart.eButton	btn = ComAlart.GetInputButton();
			switch( btn )
			{
			case ComAlart.eButton.DECIDE:// はい
				// 魔法石購入画面へ
				ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL , ComShop.eTabType.NONE );
				m_StepSub++;
				break;

			case ComAlart.eButton.CANCEL:// いいえ
				TouchEnable = true;
				m_StepReq = eSTEP.MAIN;
				break;
			}
		}
		else if( 101 == m_StepSub )
		{
			// The list is hidden once the shop reports open and shown again after it closes. The
			// step then returns to 1, so the balance is checked again, and a balance that is still
			// short shows the shortage dialog again.
			if( ComUpdate.Instance.Shop.ChkShopOpen() )
			{
				DispEnable = false;
				m_StepSub++;
			}
		}
		else if( 102 == m_StepSub )
		{
			if( ! ComUpdate.Instance.Shop.ChkShopOpen() )
			{
				DispEnable = true;
				m_StepSub	= 1;
			}
		}
	}

	/// <summary>
	/// ボタン情報設定
	/// </summary>
	void SetButtonInfo( eBUTTON id = eBUTTON.NONE , int unitNo = -2 )
	{
		// A unitNo of -1 or more replaces m_SelectUnitNo, and the default -2 leaves it unchanged.
		// So SetButtonInfo(BACK, -2) keeps the last panel number, while ResetButtonInfo passes -1
		// to clear it.
		m_SelectButtonId = id;
		if( -1 <= unitNo )
		{
			m_SelectUnitNo = unitNo;
		}
	}

	/// <summary>
	/// ボタン情報リセット
	/// </summary>
	public void ResetButtonInfo()
	{
		SetButtonInfo( eBUTTON.NONE , -1 );
	}

	/// <summary>
	/// ボタン表示設定
	/// </summary>
	public void SetButtonDisp( eBUTTON id , int no , UnitLayout2.eDISP disp )
	{
		// Looks the unit up by ID on each call. PANEL_BODY, PANEL_INFO and ids without a case
		// change nothing.
		switch( id )
		{
		case eBUTTON.BACK:
			m_Screen.GetUnit(UNIT_BACK, true).SetButtonEventDisp( "comm_btn_back" , disp );
			break;

		case eBUTTON.CHANGE:
			m_Screen.GetUnit(UNIT_MASK, true).SetButtonEventDisp( "btn_info_change" , disp );
			break;
			
		case eBUTTON.CHANGE2:
			m_Screen.GetUnit(UNIT_MASK, true).SetButtonEventDisp( "btn_info_change2" , disp );
			break;

		case eBUTTON.DECIDE:
			m_Screen.GetUnit(UNIT_MASK, true).SetButtonEventDisp( "btn_sold_decide" , disp );
			break;

		case eBUTTON.CLEAR:
			m_Screen.GetUnit(UNIT_MASK, true).SetButtonEventDisp( "btn_sold_clear" , disp );
			break;

		case eBUTTON.PANEL_BODY:
			break;
			
		case eBUTTON.PANEL_INFO:
			break;
		}
	}

	/// <summary>
	/// ボタン表示設定
	/// </summary>
	public void SetButtonDisp( eBUTTON id , UnitLayout2.eDISP disp )
	{
		SetButtonDisp( id , -1 , disp );
	}

	/// <summary>
	/// ボタン選択コールバック
	/// </summary>
	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// Any menu touch disables touch first. The info change case and unknown IDs turn it back
		// on here. BACK, DECIDE, CLEAR, sort and plus leave it off until something sets
		// TouchEnable again, for example StepMain after the sort window closes or StepAddWeaponMax
		// on its return to MAIN.
		TouchEnable = false;

		switch (info.ID)
		{
		case "comm_btn_back":
			SetButtonInfo( eBUTTON.BACK , -2 );
			break;
			
		case "btn_sort":
			ResetButtonInfo();
			m_DispSort.WindowOpen( 0.2f );
			break;

		case "btn_top_wepup_unit_plus":
			ResetButtonInfo();
			m_StepReq = eSTEP.ADD_WEAPON_MAX;
			break;

		case "btn_info_change":
		case "btn_info_change2":
			// Cycles the info mode: with three modes, index 2 wraps to 0. The new mode goes to
			// every panel that is not standalone.
			m_InfoModeNoListIdx ++;
			if( m_InfoModeNoListIdx >= m_InfoModeNoListNum )
			{
				m_InfoModeNoListIdx = 0;
			}
			SetPanelInfoMode();
			ResetButtonInfo();
			TouchEnable = true;
			break;

		case "btn_sold_decide":
			SetButtonInfo( eBUTTON.DECIDE , -2 );
			break;

		case "btn_sold_clear":
			SetButtonInfo( eBUTTON.CLEAR , -2 );
			break;

		default:
			ResetButtonInfo();
			TouchEnable = true;
			break;
		}
	}

	private void CallbackPanelButton( Layout2TouchInfo info )
	{
		// Panel touches also disable touch first. Here only unit_sub on an unselected entry and
		// unknown IDs turn it back on.
		TouchEnable = false;

		switch (info.ID)
		{
		// A body touch toggles the entry's selection and reports PANEL_BODY with its index.
		// info.No is used as an index into m_SortDataList directly, not as a sorted row.
		case "unit_body":
			SetSelectListNo( info.No );
			SetButtonInfo( eBUTTON.PANEL_BODY , info.No );
			break;

		// Weapons and items open their own detail step and keep the entry in m_InfoData. Other
		// data types are only reported as PANEL_INFO.
		case "unit_info":
			if( info.No >= 0 )
			{
				if( m_SortDataList[ info.No ].DataType == ComSortData.eDataType.WEAPON )
				{
					m_InfoData = m_SortDataList[ info.No ];
					m_StepReq = eSTEP.INFO_WEAPON;
				}
				else if( m_SortDataList[ info.No ].DataType == ComSortData.eDataType.ITEM )
				{
					m_InfoData = m_SortDataList[ info.No ];
					m_StepReq = eSTEP.INFO_ITEM;
				}
				else
				{
					SetButtonInfo( eBUTTON.PANEL_INFO , info.No );
				}
			}
			break;

		// An unselected entry is selected with SelectNum 1. A selected entry gains one more only
		// if the total is below m_SelectMax, adding is not locked, and SelectNum is below
		// m_ItemNum. With a max of 5, a total of 4, m_ItemNum 3 and SelectNum 2, SelectNum becomes
		// 3 and the total 5.
		case "unit_add":
			if( m_SortDataList[ info.No ].SelectState == ComSortData.eSelectState.NONE )
			{
				SetSelectListNo( info.No );
				SetButtonInfo( eBUTTON.PANEL_ADD , info.No );
			}
			else
			{
				if( m_SelectMax	> m_SelectDataCount && ! m_SortDataList[ info.No ].SelectAddLockFg && m_SortDataList[ info.No ].m_ItemNum > m_SortDataList[ info.No ].SelectNum )
				{
					m_SortDataList[ info.No ].SelectNum ++;
					m_SortDataList[ info.No ].UpdateFg = true;
				}
				UpdateSelectDataCount();
				m_UnitMask.SetSelectCount( m_SelectDataCount , m_SelectMax );
				SetButtonInfo( eBUTTON.PANEL_ADD , info.No );
			}
			break;
		// Removes one from a selected, unlocked entry. When SelectNum reaches 0, the entry is
		// deselected through SetSelectListNo, which also repacks the slots.
		case "unit_sub":
			if( m_SortDataList[ info.No ].SelectState == ComSortData.eSelectState.NONE )
			{
				ResetButtonInfo();
				TouchEnable = true;
			}
			else
			{
				if( ! m_SortDataList[ info.No ].SelectSubLockFg && m_SortDataList[ info.No ].SelectNum > 0  )
				{
					m_SortDataList[ info.No ].SelectNum --;
					m_SortDataList[ info.No ].UpdateFg = true;
				}
				if( m_SortDataList[ info.No ].SelectNum == 0  )
				{
					SetSelectListNo( info.No );
				}
				UpdateSelectDataCount();
				m_UnitMask.SetSelectCount( m_SelectDataCount , m_SelectMax );
				SetButtonInfo( eBUTTON.PANEL_SUB , info.No );
			}
			break;
		// PANEL_SUB1 to PANEL_SUB5 are only recorded with the panel's number; nothing else changes
		// here.
		case "unit_sub1":
			SetButtonInfo( eBUTTON.PANEL_SUB1 , info.No );
			break;
		case "unit_sub2":
			SetButtonInfo( eBUTTON.PANEL_SUB2 , info.No );
			break;
		case "unit_sub3":
			SetButtonInfo( eBUTTON.PANEL_SUB3 , info.No );
			break;
		case "unit_sub4":
			SetButtonInfo( eBUTTON.PANEL_SUB4 , info.No );
			break;
		case "unit_sub5":
			SetButtonInfo( eBUTTON.PANEL_SUB5 , info.No );
			break;

		default:
			ResetButtonInfo();
			TouchEnable = true;
			break;
		}
	}

	
	/// <summary>
	/// Empties each of the UNIT_PANEL_MAX scroll slots of scr_list, then deletes each panel's unit
	/// from the screen and finishes the panel, leaving the pool empty for InitOrderList to refill.
	/// </summary>
	private void ClearUnitList()
	{
		//------------------------------------------
		//!< 消去.
		ScrollView2	unitParent = m_Screen.GetScrollView( "scr_list" );
		for( int i = 0 ; i < UNIT_PANEL_MAX ; i++ )
		{
			if( unitParent != null )
			{
				AbsoluteView2	absoluteView = unitParent.GetView( i ) as AbsoluteView2;
				if( absoluteView != null )
				{
					absoluteView.RemoveAllView( false );
				}
			}
		}
		for(int i = 0 ; i < m_UnitPanelList.Count ; i ++)
		{
			m_Screen.DeleteUnit( m_UnitPanelList[i].ID );
			m_UnitPanelList[i].SetFinish();
		}
		m_UnitPanelList.Clear();
	}

	/// <summary>
	/// Panels flagged standalone keep their own mode.
	/// </summary>
	private void SetPanelInfoMode()
	{
		int mode = m_InfoModeNoList[ m_InfoModeNoListIdx ];
		for(int i = 0 ; i < m_UnitPanelList.Count ; i ++)
		{
			if( ! m_UnitPanelList[i].IsStandaloneFg )
			{
				m_UnitPanelList[ i ].SetInfoMode( mode );
			}
		}
	}

	/// <summary>
	/// Toggles the selection of m_SortDataList[listNo] and returns whether the selected total now
	/// equals m_SelectMax. An index outside 0 to m_SortDataListNum-1 changes nothing, but the count
	/// is still recomputed and the mask refreshed.
	/// </summary>
	private bool SetSelectListNo( int listNo )
	{
		if( listNo >= 0 && listNo < m_SortDataListNum )
		{
			if( m_SortDataList[ listNo ].SelectState == ComSortData.eSelectState.NONE )
			{
				// Single-select lists swap: the previous entry is released before the new one is
				// taken, so touching another entry moves the selection instead of being refused.
				if( m_SelectMax == 1 && m_SelectDataNum == 1 )
				{
					// 解放
					m_SelectDataList[ 0 ].SelectState = ComSortData.eSelectState.NONE;
					m_SelectDataList[ 0 ].SelectNum = 0;
					m_SelectDataList[ 0 ] = null;
					m_SelectDataNum = 0;
					m_SelectDataCount = 0;
				}

				// The new entry goes into the first empty slot, which after compaction is slot
				// m_SelectDataNum. Single-select marks it SELECT; multi-select gives it 1 plus the
				// slot index as its pick number.
				if( m_SelectDataCount < m_SelectMax )
				{
					for( int i = 0 ; i < m_SelectDataList.Length ; i++ )
					{
						if( m_SelectDataList[ i ] == null )
						{
							m_SelectDataList[ i ] = m_SortDataList[ listNo ];
							if( m_SelectMax == 1 )
							{
								m_SelectDataList[ i ].SelectState = ComSortData.eSelectState.SELECT;
								m_SelectDataList[ i ].SelectNum = 1;
							}else{
								m_SelectDataList[ i ].SelectState = (ComSortData.eSelectState)( 1 + i );
								m_SelectDataList[ i ].SelectNum = 1;
							}
							m_SelectDataNum ++;
							break;
						}
					}
				}
				else
				{
					// When the total has already reached m_SelectMax, the touch is refused and
					// true is returned without recounting.
					return true;
				}
			}
			else
			{
				// Deselects by matching the data ID, not the reference, and clears that entry's
				// state and count.
				for( int i = 0 ; i < m_SelectDataList.Length ; i++ )
				{
					if( m_SelectDataList[ i ] != null && m_SelectDataList[ i ].IsSameDataId( m_SortDataList[ listNo ] ) )
					{
						m_SelectDataList[ i ].SelectState = ComSortData.eSelectState.NONE;
						m_SelectDataList[ i ].SelectNum = 0;
						m_SelectDataList[ i ] = null;
						m_SelectDataNum --;
						break;
					}
				}

				// 隙間を埋める
				m_SelectDataNum = 0;
				// Repacks the slots and renumbers them in order. For [A, null, C], A stays in slot
				// 0 as 1, and at i 2 C moves into slot 1 and becomes 2, leaving [A, C, null].
				// m_SelectDataNum ends as the count of non-null slots.
				for( int i = 0 ; i < m_SelectDataList.Length ; i++ )
				{
					if( m_SelectDataList[ m_SelectDataNum ] == null )
					{
						m_SelectDataList[ m_SelectDataNum ] = m_SelectDataList[ i ];
						m_SelectDataList[ i ] = null;
					}
					if( m_SelectDataList[ m_SelectDataNum ] != null )
					{
						if( m_SelectMax == 1 )
						{
							m_SelectDataList[ m_SelectDataNum ].SelectState = ComSortData.eSelectState.SELECT;
						}else{
							m_SelectDataList[ m_SelectDataNum ].SelectState = (ComSortData.eSelectState)( 1 + m_SelectDataNum );
						}
						m_SelectDataNum ++;
					}
				}
			}
		}

		// Apart from the refused case above, each path recomputes the count and refreshes the mask
		// before returning.
		UpdateSelectDataCount();
		m_UnitMask.SetSelectCount( m_SelectDataCount , m_SelectMax );
		return( m_SelectDataCount == m_SelectMax );
	}

	/// <summary>
	/// 選択した要求数を更新
	/// </summary>
	private void UpdateSelectDataCount()
	{
		// Sums only the first m_SelectDataNum slots, which relies on the selection being kept
		// packed from slot 0.
		m_SelectDataCount = 0;
		for( int i = 0 ; i < m_SelectDataNum ; i++ )
		{
			m_SelectDataCount += m_SelectDataList[ i ].SelectNum;
		}
	}

	/// <summary>
	/// 選択リストのリセット
	/// </summary>
	private void ResetSelectList()
	{
		// Clears SelectState and SelectNum on the referenced data entries too, so no entry in
		// m_SortDataList stays marked.
		for( int i = 0 ; i < m_SelectDataList.Length ; i++ )
		{
			if( m_SelectDataList[ i ] != null )
			{
				m_SelectDataList[ i ].SelectState = ComSortData.eSelectState.NONE;
				m_SelectDataList[ i ].SelectNum = 0;
				m_SelectDataList[ i ] = null;
			}
		}
		m_SelectDataNum = 0;
		m_SelectDataCount = 0;
	}

	/// <summary>
	/// ハック調整
	/// </summary>
	private void ResetHock()
	{
		// Copies the sort window's current order into m_SortIdxList, frees every panel, hides the
		// scroll rows and shows the first m_HockDispMax. m_HockStartNo is set to -1, so the next
		// StepMain binds panels again from the new visible range.
		m_HockDispMax = m_DispSort.SortDataIndexListNum;
		for( int i = 0 ; i < m_HockDispMax ; i++ )
		{
			m_SortIdxList[ i ] = m_DispSort.SortDataIndexList[ i ];
		}
		for(int i = 0 ; i < m_UnitPanelList.Count ; i ++)
		{
			m_UnitPanelList[i].Reset( false );
		}
		m_UnitBase.SetScrollHookDisp( -1 , false );
		for( int i = 0 ; i < m_HockDispMax ; i++ )
		{
			m_UnitBase.SetScrollHookDisp( i , true );
		}

		// This displays the screen, so building a list through InitOrderList also shows the
		// window. The screen is updated once before and once after the scroll units are laid out
		// again with SORT_FIT_V.
		m_Screen.SetDisp( true );
		m_Screen.Update( 0.0f , false , false );
		m_Screen.SortScrollUnit( "scr_list" , Disp2DScreen2.eScrollSortType.SORT_FIT_V , true );
		m_Screen.Update( 0.0f , false , false );
		m_HockStartNo = -1;

		// The title follows the saved SortType, which is -1 when no save row is set.
		m_UnitMask.SetSortTitle( (ComSortWindow.eSortType)SortType );
	}

	/// <summary>
	/// 初期選択リストの作成
	/// </summary>
	private void InitOrderList<T>(
		int listNum
		, Disp2DScreen2.eScrollSortType scrollType
		, RectOffset margin1 , RectOffset margin2 ) where T : ComDisp2DSelUnitPanelBase , new()
	{
		// Selection and button state are cleared and the old panels destroyed before anything new
		// is built. An empty list stops here with no panels, and StepMain's Count check handles
		// that case.
		ResetSelectList();
		ResetButtonInfo();

		ClearUnitList();
		if( listNum <= 0 )
		{
			return;
		}

		T		listInfo = null;
		UnitLayout2 unitLayout = null;
		// Creates UNIT_PANEL_INSTANCE_MAX panels of type T named 0, 1, and so on, and registers
		// their units on the screen; touches on them go to CallbackPanelButton.
		for( int i = 0 ; i < UNIT_PANEL_INSTANCE_MAX ; i++ )
		{
			listInfo	= new T();
			unitLayout = listInfo.InitStart( i.ToString() , i , m_DrawLayer , false , m_TouchMgr , new Layout2TouchInfo.EventCallback( CallbackPanelButton ) );

			m_UnitPanelList.Add( (ComDisp2DSelUnitPanelBase)listInfo );
			m_Screen.CreateUnit( unitLayout.ID , unitLayout );
		}

		ScrollView2	unitParent = m_Screen.GetScrollView( "scr_list" );
		// Sizes and shows one scroll slot per entry, up to UNIT_PANEL_MAX, using the size of the
		// last panel created, so every row has the panel's size before any panel is bound.
		for( int i = 0 ; i < listNum ; i++ )
		{
			if( i >= UNIT_PANEL_MAX )
			{
				break;
			}

			if( unitParent != null )
			{
				ViewBase2 dummy = unitParent.ScrollDrawView.ChildList[ i ];
				if( dummy != null )
				{
					dummy.BaseW = listInfo.UnitSize.x;
					dummy.BaseH = listInfo.UnitSize.y;
					dummy.SetDisp( true );
				}
			}
		}
		// Margins are applied before ResetHock lays out the new rows.
		m_Screen.SetScrollMargin( "scr_list" , margin1 , margin2 );

		ResetHock();
	}

	/// <summary>
	/// 報酬額
	/// </summary>
	public void SetRewardInfo( int funds , int bstone )
	{
		// Does nothing before StepInit has created the mask.
		if( m_UnitMask != null )
		{
			m_UnitMask.SetRewardInfo( funds , bstone );
		}
	}
	
	/// <summary>
	/// 選択できる数設定
	/// </summary>
	public void SetUnitNum( int num , int max )
	{
		// Sets the limit and shows num as the current count exactly as given, without counting the
		// selection. SetUnitMax shows the live m_SelectDataCount instead.
		m_SelectMax = max;
		m_UnitMask.SetSelectCount( num , max );
	}
	
	/// <summary>
	/// 選択できる数最大数変更
	/// </summary>
	public void SetUnitMax( int max )
	{
		m_SelectMax = max;
		m_UnitMask.SetSelectCount( m_SelectDataCount , max );
	}

	/// <summary>
	/// ガイド設定
	/// </summary>
	public void SetGuide( string str )
	{
		m_UnitMask.SetGuide( str );
	}

	/// <summary>
	/// 追加配置設定
	/// </summary>
	public void SetPanelMaxUpButton( bool disp )
	{
		// 限界拡张している場合は上書き
		if (ComUser.OwnerWeaponMax >= ParamCommon.WeaponAddLimit)
		{
			// At WeaponAddLimit the plus button stays hidden whatever disp says.
			m_UnitMask.SetPanelMaxUpButton( false );
		}
		else
		{
			m_UnitMask.SetPanelMaxUpButton( disp );
		}
	}

	/// <summary>
	/// 非表示リストの設定
	/// </summary>
	public void SetOmitData( ComSortData data )
	{
		if( data != null )
		{
			for(int i = 0 ; i < m_SortDataListNum ; i ++)
			{
				if( m_SortDataList[ i ].IsSameDataId( data ) )
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// 選択中リストの設定.
	/// </summary>
	public void SetSelectData(ComSortData data )
	{
		// Replaces the selection with the single entry whose data ID matches data, giving it
		// data's SelectState. The count shown comes from UpdateSelectDataCount, so it is that
		// entry's SelectNum, not the increment made here.
		ResetSelectList();

		if( data != null )
		{
			for(int i = 0 ; i < m_SortDataListNum ; i ++)
			{
				if( m_SortDataList[ i ].IsSameDataId( data ) )
				{
					m_SortDataList[ i ].SelectState = data.SelectState;
					m_SelectDataList[ 0 ] = m_SortDataList[ i ];
					m_SelectDataNum++;
					m_SelectDataCount++;
					break;
				}
			}
		}

		UpdateSelectDataCount();
		m_UnitMask.SetSelectCount( m_SelectDataCount , m_SelectMax );
	}

	/// <summary>
	/// 選択中リストの設定.
	/// </summary>
	public void SetSelectDataList(ComSortData[] dataList , bool selNoType = false )
	{
		// Rebuilds the selection from dataList by data ID, taking each match's SelectNum from the
		// given element. Matches fill slots in order, so dataList may hold at most
		// PANEL_SELECT_MAX matching elements.
		ResetSelectList();

		if( dataList != null )
		{
			int	selectNo	= 0;
			for( int i = 0 ; i < dataList.Length ; i++ )
			{
				if( dataList[ i ] != null )
				{
					for(int j = 0 ; j < m_SortDataListNum ; j ++)
					{
						if( m_SortDataList[ j ].IsSameDataId( dataList[ i ] ) )
						{
							if( selNoType )
							{
								// With selNoType set, the state numbers follow the order of the
								// entries found. Null or unlisted entries take no number and no slot.
								m_SortDataList[ j ].SelectState = (ComSortData.eSelectState)( 1 + selectNo );
								m_SortDataList[ j ].SelectNum = dataList[ i ].SelectNum;
							}
							else
							{
								m_SortDataList[ j ].SelectState = ComSortData.eSelectState.SELECT;
								m_SortDataList[ j ].SelectNum =  dataList[ i ].SelectNum;
							}
							m_SelectDataList[ selectNo ] = m_SortDataList[ j ];
							m_SelectDataNum ++;
							break;
						}
					}
				}
				// Keeps the next slot and pick number equal to the number of matches so far.
				selectNo = m_SelectDataNum;
			}
		}

		UpdateSelectDataCount();
		m_UnitMask.SetSelectCount( m_SelectDataCount , m_SelectMax );
	}

	/// <summary>
	/// EXPゲージの設定
	/// </summary>
	public void SetExpInfo( int lvNow , int lvAfter , float expPer , bool fg)
	{
		// 端数がでるため
		if( fg && expPer >= 1.0f )
		{
			// With fg set, whole levels are dropped and only the fraction is kept: 2.35 becomes
			// 0.35. Values below 1, or any value when fg is false, pass through unchanged.
			expPer -= (int)expPer;
		}

		m_UnitMask.SetExpBarInfo( lvNow , lvAfter , expPer );
	}

	/// <summary>
	/// 外部からレアリティをフィルター外部設定
	/// </summary>
	public void SetFilterLvMax( bool fg )
	{
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			m_SortDataList[ i ].m_FilterLvMax = fg;
		}
	}

	/// <summary>
	/// パネル内容の初期描画準備
	/// </summary>
	public void SetPanelInitMode()
	{
		SetPanelInfoMode();
	}

	/// <summary>
	/// 同タイプでロックをかける
	/// </summary>
	public void SetPanelLockFg( bool lockFg )
	{
		// Locks or unlocks selecting, adding and removing on every current entry.
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			m_SortDataList[ i ].SelectLockFg = lockFg;
			m_SortDataList[ i ].SelectAddLockFg = lockFg;
			m_SortDataList[ i ].SelectSubLockFg = lockFg;
		}
	}

	/// <summary>
	/// 武器の種類でロックをかける
	/// </summary>
	public void SetPanelLockFg( eWeaponKind kind , bool lockFg )
	{
		// eWeaponKind.NONE matches every weapon; item entries are left unchanged.
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			if( m_SortDataList[ i ].DataType == ComSortData.eDataType.WEAPON &&
				( eWeaponKind.NONE == kind || m_SortDataList[ i ].DataKind == (int)kind ) )
			{
				m_SortDataList[ i ].SelectLockFg = lockFg;
				m_SortDataList[ i ].SelectAddLockFg = lockFg;
				m_SortDataList[ i ].SelectSubLockFg = lockFg;
			}
		}
	}

	/// <summary>
	/// アイテムの種類でロックをかける
	/// </summary>
	public void SetPanelLockFg( ParamItem.eKind kind , bool lockFg )
	{
		// Only item entries of the given kind are changed.
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			if( m_SortDataList[ i ].DataType == ComSortData.eDataType.ITEM &&
				m_SortDataList[ i ].DataKind == (int)kind )
			{
				m_SortDataList[ i ].SelectLockFg = lockFg;
				m_SortDataList[ i ].SelectAddLockFg = lockFg;
				m_SortDataList[ i ].SelectSubLockFg = lockFg;
			}
		}
	}

	/// <summary>
	/// ユニット番号指定でロックをかける
	/// </summary>
	public void SetPanelLockFg( ComSortUnitData[] list , bool lockFg )
	{
		// Entries are matched by data ID, and only the first match for each list element is
		// changed; null elements are skipped.
		for( int i = 0 ; i < list.Length ; i++ )
		{
			if( list[ i ] != null )
			{
				for(int j = 0 ; j < m_SortDataListNum ; j ++)
				{
					if( m_SortDataList[ j ].IsSameDataId( list[ i ] ) )
					{
						m_SortDataList[ j ].SelectLockFg = lockFg;
						m_SortDataList[ j ].SelectAddLockFg = lockFg;
						m_SortDataList[ j ].SelectSubLockFg = lockFg;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// ユニット番号指定でロックをかける
	/// </summary>
	public void SetPanelLockFg( ComSortUnitData[] list , bool lockFg , bool addLockFg , bool subLockFg )
	{
		// Same matching as the overload above, with the three lock flags set separately.
		for( int i = 0 ; i < list.Length ; i++ )
		{
			if( list[ i ] != null )
			{
				for(int j = 0 ; j < m_SortDataListNum ; j ++)
				{
					if( m_SortDataList[ j ].IsSameDataId( list[ i ] ) )
					{
						m_SortDataList[ j ].SelectLockFg = lockFg;
						m_SortDataList[ j ].SelectAddLockFg = addLockFg;
						m_SortDataList[ j ].SelectSubLockFg = subLockFg;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// EXP情報表示設定
	/// </summary>
	public void SetExpInfoDisp( UnitLayout2.eDISP disp )
	{
		m_UnitMask.SetExpInfoDisp( disp );
	}

	/// <summary>
	/// スキルの表示非表示設定
	/// </summary>
	public void SetSkillInfoDisp( UnitLayout2.eDISP disp )
	{
		m_UnitMask.SetSkillInfoDisp( disp );
	}

	/// <summary>
	/// スキルバー表示設定
	/// </summary>
	public void SetSkillInfo( int per )
	{
		m_UnitMask.SetSkillInfo( per );
	}

	/// <summary>
	/// アリーナ用ランク表示設定
	/// </summary>
	public void SetArenaInfoDisp( int rankNo , int rankCategory , int comboNum , int comboRate ,  string comboTime , bool comboFg )
	{
		// Without a combo, the combo fields are shown as zero with an empty time.
		if( comboFg )
		{
			m_UnitMask.SetArenaInfoDisp( rankNo , rankCategory, comboNum , comboRate , comboTime );
		}
		else
		{
			m_UnitMask.SetArenaInfoDisp( rankNo , rankCategory , 0 , 0 , string.Empty );
		}
	}



	/// <summary>
	/// 武器一覧の設定
	/// </summary>
	public void InitWeaponListMenu( ComOption.eWeaponSortType sortSaveNo , ComSortWindow.eSortType firstSortType , int firstFillterType , int firstInfoModeNo = 0 )
	{
		// m_SortSaveNo must be set first, because SortType and SortFillterType read and write
		// through it.
		m_SortSaveNo = (int)sortSaveNo;
		// A stored sort of 0 or less counts as unset, and both saved values are replaced by the
		// first ones. The filter is replaced again if it is negative, above the value
		// GetKindFillterType returns with every flag set, or flagged by IsNewKindFillter.
		if( SortType <= 0 )
		{
			SortType = (int)firstSortType;
			SortFillterType = firstFillterType;
		}
		if(
			SortFillterType < 0 ||
			SortFillterType > ComSortWindow.GetKindFillterType( true , true , true , true , true , true , true )
		)
		{
			SortFillterType = firstFillterType;
		}
		if( ComSortWindow.IsNewKindFillter( SortFillterType ) )
		{
			SortFillterType = firstFillterType;
		}

		// The sort window is cleared with the saved sort and filter, given the kind filter and the
		// sort items in display order, and then builds its data list.
		m_DispSort.SortItemClear( SortType , SortFillterType , false );
		m_DispSort.AddSortKindFillter();
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.RARE )		, 2 , 1 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_LV )		, 4 , 3 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_KIND )	, 0 , 0 , 5 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.ORG ) 		, 0 , 0 , 6 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.SKILL )		, 0 , 0 , 9 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.GET ) 		, 0 , 0 , 8 );
		m_DispSort.MakeDataList( ComSortWindow.eSortKind.WEAPON , null , 0);

		// Copies the sort window's data into the pooled objects; m_SortDataListNum must not exceed
		// UNIT_PANEL_MAX.
		m_SortDataListNum = m_DispSort.SortDataListNum;
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			m_SortDataList[ i ].SetData( m_DispSort.SortDataList[ i ] );
		}
		// The sorted index list is built after the copy; ResetHock, called from InitOrderList,
		// then copies it into m_SortIdxList.
		m_DispSort.MakeSortIdxList( (ComSortWindow.eSortType)SortType );

		// Two info modes. firstInfoModeNo is used directly as the starting index, so it must be 0
		// or 1.
		m_InfoModeNoList		= new int[ 2 ] { ComDisp2DSelUnitPanel.INFO_MODE_BASE , ComDisp2DSelUnitPanel.INFO_MODE_SKILL };
		m_InfoModeNoListNum		= m_InfoModeNoList.Length;
		m_InfoModeNoListIdx		= firstInfoModeNo;

		m_HockStartNo = -1;
		m_HockDispMax = m_DispSort.SortDataIndexListNum;

		// The mask's menu, counts and title are set before the panels are built; the first
		// RectOffset adds 40 to the bottom margin of the scroll list.
		m_UnitMask.ResetMenu( ComSelListMaskUnitLayout2.eMenuType.ENHANCE_WEP_SEL );
		m_UnitMask.SetPanelCount( ComUser.OwnerWeaponNum , ComUser.OwnerWeaponMax );
		m_UnitMask.SetSortTitle( (ComSortWindow.eSortType )SortType );
		InitOrderList<ComDisp2DSelUnitPanel>(
			m_SortDataListNum
			, Disp2DScreen2.eScrollSortType.SORT_FIT_V
			, new RectOffset( 0 , 0 , 0 , 40 )
			, new RectOffset( 0 , 0 , 0 , 0 ) );
		m_ButtonUnitBodyFg	= true;
		m_ButtonUnitInfoFg	= true;
		m_SelectNoMarkFg	= true;
	}

	/// <summary>
	/// 素材一覧の設定
	/// </summary>
	public void InitMaterialListMenu( ComOption.eWeaponSortType sortSaveNo , ComSortWindow.eSortType firstSortType , int firstFillterType , ComSortUnitData omitData )
	{
		m_SortSaveNo = (int)sortSaveNo;
		if( SortType <= 0 )
		{
			SortType = (int)firstSortType;
			SortFillterType = firstFillterType;
		}
		if(
			SortFillterType < 0 ||
			SortFillterType > ComSortWindow.GetKindFillterType( true , true , true , true , true , true , true )
		)
		{
			SortFillterType = firstFillterType;
		}
		if( ComSortWindow.IsNewKindFillter( SortFillterType ) )
		{
			SortFillterType = firstFillterType;
		}

		// Unlike the weapon list, SortItemClear gets true here, and the data list is built for
		// ENHANCE_WEP_ITEM with 1 as the last argument.
		m_DispSort.SortItemClear( SortType , SortFillterType , true );
		m_DispSort.AddSortKindFillter();
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.RARE )		, 2 , 1 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_LV )		, 4 , 3 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_KIND )	, 0 , 0 , 5 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.ORG )		, 0 , 0 , 6 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.SKILL )		, 0 , 0 , 9 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.GET ) 		, 0 , 0 , 8 );
		m_DispSort.MakeDataList( ComSortWindow.eSortKind.ENHANCE_WEP_ITEM , null , 1 );

		m_SortDataListNum = m_DispSort.SortDataListNum;
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			m_SortDataList[ i ].SetData( m_DispSort.SortDataList[ i ] );
			// 条件追加
			m_SortDataList[ i ].m_FilterData		= omitData;	// 非表示リスト
			m_SortDataList[ i ].m_FilterOrg			= true;		// 別売り不可
			m_SortDataList[ i ].m_FilterTravel		= true;		// 育成中不可
			m_SortDataList[ i ].m_FilterLock		= true;		// ロック中不可
			m_SortDataList[ i ].m_FilterSameWepGroup= true;		// 同じ武器強化はできない
			m_SortDataList[ i ].m_FilterSameSkill	= true;		// 同じスキル強化はできない
			m_SortDataList[ i ].m_OrgSkillSelDispFg	= true;		// オリジナルの表示でスキル選択制御

			if( m_SortDataList[ i ].IsSkillUp( omitData , true ) )
			{
				// ピックアップ
				m_SortDataList[ i ].DataPickupFg = true;
			}
		}
		// The omitted entry is also passed to the sort window before the index list is built.
		m_DispSort.SetOmitData( omitData );
		m_DispSort.MakeSortIdxList( (ComSortWindow.eSortType)SortType );

		m_InfoModeNoList		= new int[ 2 ] { ComDisp2DSelUnitPanel.INFO_MODE_BASE , ComDisp2DSelUnitPanel.INFO_MODE_SKILL };
		m_InfoModeNoListNum		= m_InfoModeNoList.Length;
		m_InfoModeNoListIdx		= 0;

		m_HockStartNo = -1;
		m_HockDispMax = m_DispSort.SortDataIndexListNum;

		m_UnitMask.ResetMenu( ComSelListMaskUnitLayout2.eMenuType.MTRL_SEL );
		m_UnitMask.SetPanelCount( ComUser.OwnerWeaponNum , ComUser.OwnerWeaponMax );
		m_UnitMask.SetSortTitle((ComSortWindow.eSortType)SortType);

		// This list uses a bottom margin of 140, and the DECIDE button is set to GLAYOUT after the
		// build.
		InitOrderList<ComDisp2DSelUnitPanel>(
			m_SortDataListNum
			, Disp2DScreen2.eScrollSortType.SORT_FIT_V
			, new RectOffset( 0 , 0 , 0 , 140 )
			, new RectOffset( 0 , 0 , 0 , 0 ) );
		m_ButtonUnitBodyFg	= true;
		m_ButtonUnitInfoFg	= true;
		m_SelectNoMarkFg	= true;

		SetButtonDisp( eBUTTON.DECIDE , UnitLayout2.eDISP.GLAYOUT );
	}

	/// <summary>
	/// 進化素材専用一覧の設定
	/// </summary>
	public void InitWeaponEvoListMenu( ComOption.eWeaponSortType sortSaveNo , ComSortWindow.eSortType firstSortType , int firstFillterType )
	{
		m_SortSaveNo = (int)sortSaveNo;
		if( SortType <= 0 )
		{
			SortType = (int)firstSortType;
			SortFillterType = firstFillterType;
		}
		if(
			SortFillterType < 0 ||
			SortFillterType > ComSortWindow.GetKindFillterType( true , true , true , true , true , true , true )
		)
		{
			SortFillterType = firstFillterType;
		}
		if( ComSortWindow.IsNewKindFillter( SortFillterType ) )
		{
			SortFillterType = firstFillterType;
		}

		m_DispSort.SortItemClear( SortType , SortFillterType , false );
		m_DispSort.AddSortKindFillter();
		// The evolution list adds WEP_EVO as its first sort item and starts in INFO_MODE_EVO.
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_EVO )	, 0 , 0 , 7 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.RARE )		, 2 , 1 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_LV )		, 4 , 3 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_KIND )	, 0 , 0 , 5 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.ORG ) 		, 0 , 0 , 6 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.SKILL )		, 0 , 0 , 9 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.GET ) 		, 0 , 0 , 8 );
		m_DispSort.MakeDataList( ComSortWindow.eSortKind.WEAPON , null , 0);

		m_SortDataListNum = m_DispSort.SortDataListNum;
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			m_SortDataList[ i ].SetData( m_DispSort.SortDataList[ i ] );
			// 条件追加
			m_SortDataList[ i ].m_FilterEvo			= true;		// 進化できないものはだめ
			m_SortDataList[ i ].m_FilterTravel		= true;		// 育成中不可
		}
		m_DispSort.MakeSortIdxList( (ComSortWindow.eSortType)SortType );

		m_InfoModeNoList		= new int[ 3 ] { ComDisp2DSelUnitPanel.INFO_MODE_EVO , ComDisp2DSelUnitPanel.INFO_MODE_BASE , ComDisp2DSelUnitPanel.INFO_MODE_SKILL };
		m_InfoModeNoListNum		= m_InfoModeNoList.Length;
		m_InfoModeNoListIdx		= 0;

		m_HockStartNo = -1;
		m_HockDispMax = m_DispSort.SortDataIndexListNum;
		m_UnitMask.ResetMenu( ComSelListMaskUnitLayout2.eMenuType.ENHANCE_EVO_SEL );
		m_UnitMask.SetPanelCount( ComUser.OwnerWeaponNum , ComUser.OwnerWeaponMax );
		m_UnitMask.SetSortTitle( (ComSortWindow.eSortType )SortType );
		InitOrderList<ComDisp2DSelUnitPanel>(
			m_SortDataListNum
			, Disp2DScreen2.eScrollSortType.SORT_FIT_V
			, new RectOffset( 0 , 0 , 0 , 40 )
			, new RectOffset( 0 , 0 , 0 , 0 ) );
		m_ButtonUnitBodyFg	= true;
		m_ButtonUnitInfoFg	= true;
		m_SelectNoMarkFg	= true;
	}

	/// <summary>
	/// スキル素材用一覧の設定
	/// </summary>
	public void InitSkillMaterialListMenu( ComOption.eWeaponSortType sortSaveNo , ComSortWindow.eSortType firstSortType , int firstFillterType , ComSortUnitData omitData )
	{
		m_SortSaveNo = (int)sortSaveNo;
		if( SortType <= 0 )
		{
			SortType = (int)firstSortType;
			SortFillterType = firstFillterType;
		}
		if(
			SortFillterType < 0 ||
			SortFillterType > ComSortWindow.GetKindFillterType( true , true , true , true , true , true , true )
		)
		{
			SortFillterType = firstFillterType;
		}
		if( ComSortWindow.IsNewKindFillter( SortFillterType ) )
		{
			SortFillterType = firstFillterType;
		}

		m_DispSort.SortItemClear( SortType , SortFillterType , false );
		m_DispSort.AddSortKindFillter();
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.RARE )		, 2 , 1 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_LV )		, 4 , 3 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_KIND )	, 0 , 0 , 5 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.ORG )		, 0 , 0 , 6 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.SKILL )		, 0 , 0 , 9 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.GET ) 		, 0 , 0 , 8 );
		m_DispSort.MakeDataList( ComSortWindow.eSortKind.WEAPON , null , 0);

		m_SortDataListNum = m_DispSort.SortDataListNum;
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			m_SortDataList[ i ].SetData( m_DispSort.SortDataList[ i ] );
			// 条件追加
			m_SortDataList[ i ].m_FilterData		= omitData;	// 非表示リスト
			m_SortDataList[ i ].m_FilterSkillMatch	= true;		// スキル同タイプ不可
			m_SortDataList[ i ].m_FilterOrg			= true;		// 別売り不可
			m_SortDataList[ i ].m_FilterTravel		= true;		// 育成中不可
			m_SortDataList[ i ].m_FilterLock		= true;		// ロック中不可
		}
		m_DispSort.SetOmitData( omitData );
		m_DispSort.MakeSortIdxList( (ComSortWindow.eSortType)SortType );

		// The skill material list starts in INFO_MODE_SKILL and cycles through the original-skill
		// mode and the base mode.
		m_InfoModeNoList		= new int[ 3 ] { ComDisp2DSelUnitPanel.INFO_MODE_SKILL , ComDisp2DSelUnitPanel.INFO_MODE_ORG_SKILL , ComDisp2DSelUnitPanel.INFO_MODE_BASE };
		m_InfoModeNoListNum		= m_InfoModeNoList.Length;
		m_InfoModeNoListIdx		= 0;

		m_HockStartNo = -1;
		m_HockDispMax = m_DispSort.SortDataIndexListNum;
		m_UnitMask.ResetMenu( ComSelListMaskUnitLayout2.eMenuType.ENHANCE_SKILL_MTRL_SEL );
		m_UnitMask.SetPanelCount( ComUser.OwnerWeaponNum , ComUser.OwnerWeaponMax );
		m_UnitMask.SetSortTitle( (ComSortWindow.eSortType )SortType );
		InitOrderList<ComDisp2DSelUnitPanel>(
			m_SortDataListNum
			, Disp2DScreen2.eScrollSortType.SORT_FIT_V
			, new RectOffset( 0 , 0 , 0 , 40 )
			, new RectOffset( 0 , 0 , 0 , 0 ) );
		m_ButtonUnitBodyFg	= true;
		m_ButtonUnitInfoFg	= true;
		m_SelectNoMarkFg	= true;
	}

	/// <summary>
	/// 武器売却一覧の設定
	/// </summary>
	public void InitWeaponSoldListMenu( ComOption.eWeaponSortType sortSaveNo , ComSortWindow.eSortType firstSortType , int firstFillterType )
	{
		m_SortSaveNo = (int)sortSaveNo;
		if( SortType <= 0 )
		{
			SortType = (int)firstSortType;
			SortFillterType = firstFillterType;
		}
		if(
			SortFillterType < 0 ||
			SortFillterType > ComSortWindow.GetKindFillterType( true , true , true , true , true , true , true )
		)
		{
			SortFillterType = firstFillterType;
		}
		if( ComSortWindow.IsNewKindFillter( SortFillterType ) )
		{
			SortFillterType = firstFillterType;
		}

		m_DispSort.SortItemClear( SortType , SortFillterType , false );
		m_DispSort.AddSortKindFillter();
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.RARE )		, 2 , 1 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_LV )		, 4 , 3 , 0 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.WEP_KIND )	, 0 , 0 , 5 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.ORG ) 		, 0 , 0 , 6 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.SKILL )		, 0 , 0 , 9 );
		m_DispSort.AddSortItem(  ComMessage.GetText( ComMessage.eMesData.COMMON , (int)eSortMsgId.GET ) 		, 0 , 0 , 8 );
		m_DispSort.MakeDataList( ComSortWindow.eSortKind.WEAPON , null , 0);

		m_SortDataListNum = m_DispSort.SortDataListNum;
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			m_SortDataList[ i ].SetData( m_DispSort.SortDataList[ i ] );
			// 条件追加
			m_SortDataList[ i ].m_FilterOrg			= true;		// 別売り不可
			m_SortDataList[ i ].m_FilterTravel		= true;		// 育成中不可
			m_SortDataList[ i ].m_FilterLock		= true;		// ロック中不可
		}
		m_DispSort.MakeSortIdxList( (ComSortWindow.eSortType)SortType );

		// The sold list uses ComDisp2DSelUnitWepSoldOrder panels and that class's info mode
		// constants.
		m_InfoModeNoList		= new int[ 2 ] { ComDisp2DSelUnitWepSoldOrder.INFO_MODE_BASE , ComDisp2DSelUnitWepSoldOrder.INFO_MODE_SKILL };
		m_InfoModeNoListNum		= m_InfoModeNoList.Length;
		m_InfoModeNoListIdx		= 0;

		m_HockStartNo = -1;
		m_HockDispMax = m_DispSort.SortDataIndexListNum;
		m_UnitMask.ResetMenu( ComSelListMaskUnitLayout2.eMenuType.ENHANCE_SOLD_SEL );
		m_UnitMask.SetPanelCount( ComUser.OwnerWeaponNum , ComUser.OwnerWeaponMax );
		m_UnitMask.SetSortTitle( (ComSortWindow.eSortType )SortType );
		InitOrderList<ComDisp2DSelUnitWepSoldOrder>(
			m_SortDataListNum
			, Disp2DScreen2.eScrollSortType.SORT_FIT_V
			, new RectOffset( 0 , 0 , 0 , 140 )
			, new RectOffset( 0 , 0 , 0 , 0 ) );
		m_ButtonUnitBodyFg	= true;
		m_ButtonUnitInfoFg	= true;
		m_SelectNoMarkFg	= true;

		SetButtonDisp( eBUTTON.DECIDE , UnitLayout2.eDISP.GLAYOUT );
	}

	/// <summary>
	/// フレンド用一覧の設定
	/// </summary>
	public void InitHelperListMenu( ComOption.eWeaponSortType sortSaveNo , ComSortWindow.eSortType firstSortType , int firstFillterType , ComSortUnitData[] list )
	{
		m_SortSaveNo = (int)sortSaveNo;
		if( SortType <= 0 )
		{
			SortType = (int)firstSortType;
			SortFillterType = firstFillterType;
		}
		if(
			SortFillterType < 0 ||
			SortFillterType > ComSortWindow.GetKindFillterType( true , true , true , true , true , true , true )
		)
		{
			SortFillterType = firstFillterType;
		}
		if( ComSortWindow.IsNewKindFillter( SortFillterType ) )
		{
			SortFillterType = firstFillterType;
		}

		// Person lists clear the sort window with -1 as the filter and build the data list from
		// the supplied list.
		m_DispSort.SortItemClear( SortType , -1 , false );

		m_DispSort.MakeDataList( ComSortWindow.eSortKind.PERSON , list , 0 );

		m_SortDataListNum = m_DispSort.SortDataListNum;
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			// Entries are copied from list by position, so list must hold at least
			// m_SortDataListNum elements. The order is fixed to PERSON_GET, not taken from the
			// saved SortType.
			m_SortDataList[ i ].SetData( (ComSortData)list[ i ] );
		}
		m_DispSort.MakeSortIdxList( ComSortWindow.eSortType.PERSON_GET );

		m_UnitMask.ResetMenu( ComSelListMaskUnitLayout2.eMenuType.HELPER_SEL );
		InitOrderList<ComDisp2DSelUnitFriendPanel>(
			m_SortDataListNum
			, Disp2DScreen2.eScrollSortType.SORT_FIT_V
			, new RectOffset( 0 , 0 , 0 , 40 )
			, new RectOffset( 0 , 0 , 0 , 0 ) );

		// The info mode list is set after InitOrderList, which does not read it; StepMain reads it
		// once rows are bound.
		m_InfoModeNoList		= new int[ 2 ] { 0 , 1 };
		m_InfoModeNoListNum		= m_InfoModeNoList.Length;
		m_InfoModeNoListIdx		= 0;

		m_HockStartNo = -1;
		m_HockDispMax = m_DispSort.SortDataIndexListNum;
		m_ButtonUnitBodyFg	= true;
		m_ButtonUnitInfoFg	= true;
		m_SelectNoMarkFg	= true;
	}

	/// <summary>
	/// 対戦ユーザ用一覧の設定
	/// </summary>
	public void InitOpponentsListMenu( ComOption.eWeaponSortType sortSaveNo , ComSortWindow.eSortType firstSortType , int firstFillterType , ComSortUnitData[] list )
	{
		m_SortSaveNo = (int)sortSaveNo;
		if( SortType <= 0 )
		{
			SortType = (int)firstSortType;
			SortFillterType = firstFillterType;
		}
		if(
			SortFillterType < 0 ||
			SortFillterType > ComSortWindow.GetKindFillterType( true , true , true , true , true , true , true )
		)
		{
			SortFillterType = firstFillterType;
		}
		if( ComSortWindow.IsNewKindFillter( SortFillterType ) )
		{
			SortFillterType = firstFillterType;
		}

		m_DispSort.SortItemClear( SortType , -1 , false );

		m_DispSort.MakeDataList( ComSortWindow.eSortKind.PERSON , list , 0 );

		m_SortDataListNum = m_DispSort.SortDataListNum;
		for(int i = 0 ; i < m_SortDataListNum ; i ++)
		{
			m_SortDataList[ i ].SetData( (ComSortData)list[ i ] );
		}
		m_DispSort.MakeSortIdxList( ComSortWindow.eSortType.PERSON_GET );

		m_UnitMask.ResetMenu( ComSelListMaskUnitLayout2.eMenuType.OPPONENTS_SEL );
		InitOrderList<ComDisp2DSelUnitOpponentsPanel>(
			m_SortDataListNum
			, Disp2DScreen2.eScrollSortType.SORT_FIT_V
			, new RectOffset( 0 , 0 , 0 , 40 )
			, new RectOffset( 0 , 0 , 0 , 0 ) );

		// Opponent lists have one info mode, so the change button leaves the index at 0.
		m_InfoModeNoList		= new int[ 1 ] { 0 };
		m_InfoModeNoListNum		= m_InfoModeNoList.Length;
		m_InfoModeNoListIdx		= 0;

		m_HockStartNo = -1;
		m_HockDispMax = m_DispSort.SortDataIndexListNum;
		m_ButtonUnitBodyFg	= true;
		m_ButtonUnitInfoFg	= true;
		m_SelectNoMarkFg	= true;

		// ランキング
		SetArenaInfoDisp( 0 , 0 , 0 , 0 , string.Empty , false );
	}
}
