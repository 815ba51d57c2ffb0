/*
 * Builds and runs a sort and filter popup for lists of owned weapons, characters, items, people or
 * master weapons. All instances share one static pool of ComSortData entries. MakeDataList fills
 * the front of that pool from one source. MakeSortIdxList then drops entries by the kind bitmask
 * and the omit entry, builds a string key for each remaining entry, and writes their pool
 * positions in key order into a static index array, which callers read through SortDataIndexList
 * and SortDataIndexListNum. InitStart builds the layout units at once and SetFinish tears them
 * down. ContMain, ContDraw and ContOnGUI drive the screen each frame. Button presses record the
 * pressed id, toggle filter bits or change the sort type, and rebuild the index list when either
 * value changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 補助ウィンドウコンポーネント処理
/// </summary>
public class ComSortWindow
{
    /*ソート用データ生成*/
    public const int SORT_DATA_MAX_EX = 0;
    /// <summary>
    /// Sizes both the static data pool and the static index array, so every list that MakeDataList
    /// builds must fit in this many entries; because the arrays are static, every instance shares
    /// this capacity.
    /// </summary>
    public const int SORT_DATA_MAX = 500;//武器所持数:100、能力強化素材所持数:110｜ポータル増加に伴い500に修正
    /// <summary>
    /// Count of filled entries at the front of m_SortDataList; only slots 0 to m_SortDataListNum-1
    /// hold valid data, and MakeDataList resets it to 0 before filling.
    /// </summary>
    private static int m_SortDataListNum;
	/// <summary>
	/// Pool positions in sorted order, as written by MakeSortIdxList; MakeDataList and StepExit set
	/// every slot to -1.
	/// </summary>
	private static int[] m_SortDataIdxList;
	/// <summary>
	/// Number of valid positions in m_SortDataIdxList; this can be lower than m_SortDataListNum
	/// when the filters or the omit entry drop entries.
	/// </summary>
	private static int m_SortDataIdxListNum;
    /// <summary>
    /// A single entry that MakeSortIdxList leaves out when an entry has the same data id; the check
    /// is skipped while its DataType is NONE, and SortItemClear clears it.
    /// </summary>
    private static ComSortData m_SortOmitData = null;//フィルターで無視される

	// レイアウトユニット名
	private const string UNIT_SORT  = "unit_sort";
    /// <summary>
    /// The close button unit is attached to the "atp_close" point of the UNIT_SORT unit in
    /// StepInit.
    /// </summary>
    private const string UNIT_CLOSE = "unit_close";

    /// <summary>
    /// ボタンID
    /// </summary>
    public enum eBUTTON
    {
        /// <summary>
        /// NONE means no press is pending; SetButtonInfo and ResetButtonInfo return SelectButtonId
        /// to this value.
        /// </summary>
        NONE = 0,
        CLOSE,
        SORT,
        FILLTER,
        NUM
    };

    /*アイテム　区分*/
    private int m_SortFillterType;
    /// <summary>
    /// Passed with the kind mask to SetKindFillterButtonDisp whenever the filter row is shown; only
    /// SortItemClear changes it.
    /// </summary>
    private bool m_SortFillterItemDispFg = false;

    /*ソートリスト種類*/
    public enum eSortKind
    {
        /// <summary>
        /// Chooses which source MakeDataList reads; ENHANCE_WEP_ITEM puts owned weapons first and
        /// then the matching items in the same list.
        /// </summary>
        WEAPON = 0,
        SOLDIER,
        ITEM,
        ENHANCE_WEP_ITEM,   // 能力強化(武器＋火薬)
        PERSON,             // 人物名のみ
        MASTER_WEAPON,      // マスター武器一覧
        NUM
    };

    /*ソートリスト項目*/
    public enum eSortType
    {
        /// <summary>
        /// m_SortType holds this value as a plain int, and CallbackMenuButton copies it from the
        /// pressed row button's No, so reordering members changes which sort a button selects; for
        /// example No 3 gives WEP_LV_DOWN.
        /// </summary>
        NONE = 0,

        /*Ｗタイプ要素*/
        WEP_RARE_DOWN,
        WEP_RARE_UP,
        WEP_LV_DOWN,
        WEP_LV_UP,
        WEP_KIND,
        WEP_ORG,
        WEP_EVO,
        WEP_GET,
        WEP_SKILL,
        WEP_ADD_SKILL,

        /*ＳＯタイプ要素*/
        SOL_LV_DOWN,
        SOL_LV_UP,
        SOL_NEW,
        SOL_KIND,
        SOL_UNIT,

        /*アイテムタイプ要素*/
        ITEM_CATEGORY,
        ITEM_MTRL_ADD,
        ITEM_MTRL_EVO,

        /*人物タイプ要素*/
        PERSON_GET,

        /// <summary>
        /// Each EVO_* value builds the same key as its WEP_* counterpart with an extra EVO element
        /// right after DATA; EVO_EVO has no case of its own and falls to the default key.
        /// </summary>
        EVO_RARE_DOWN,
        EVO_RARE_UP,
        EVO_LV_DOWN,
        EVO_LV_UP,
        EVO_KIND,
        EVO_ORG,
             EVO_EVO,
        EVO_GET,
        EVO_SKILL,
        NUM
    };

    /// <summary>
    /// Next row of m_SortItemCbList to fill; SortItemClear sets it to 0, and AddSortKindFillter
    /// sets it to 1 so that row 0 is left for the filter row.
    /// </summary>
    private int m_SortItemCnt;
    private static Dictionary<string, int> gi = null;

    /// <summary>
    /// ステップ列挙.
    /// </summary>
    private enum eSTEP
    {
        /// <summary>
        /// INIT moves to MAIN through m_StepReq, and EXIT ends in NONE; MAIN does nothing each
        /// frame.
        /// </summary>
        NONE = 0,
        INIT, 
        EXIT, 
        MAIN, 

        NUM
    };
    
    /*WINDOWs*/
    private Render2DManager.eLayer       m_DrawLayer;
    /// <summary>
    /// Copied from the sort unit's draw layer in StepInit, so callers can place their own drawing
    /// above the window.
    /// </summary>
    private Render2DManager.eLayer       m_DrawLayerMax;
    private Layout2TouchManager          m_TouchMgr;
    /// <summary>
    /// Owns the layout units of this window; StepExit and ContChangeScene set it to null, which is
    /// why the per-frame methods and the Touch and Disp properties check it for null first.
    /// </summary>
    private nsComDisp2DScreen.Disp2DScreen2 m_Screen;

    /// <summary>
    /// Created in StepInit; WindowOpen, WindowClose, SortItemClear and the other row methods use it
    /// without a null check, so they must run after InitStart.
    /// </summary>
    private ComSortWindowUnitLayout2 m_UnitSort;
    
    /// <summary>
    /// 初期化処理が完了しているかどうか
    /// </summary>
    private bool m_Enable;

    /// <summary>
    /// 保持しているステップ..
    /// </summary>
    private eSTEP m_Step;

    /// <summary>
    /// 変更が欲しいステップ.
    /// </summary>
    private eSTEP m_StepReq;

    /// <summary>
    /// 初期化処理に何フレーム必要なのか
    /// </summary>
    private int m_StepCnt = -1;

    /// <summary>
    /// どのボタンが押されたか
    /// </summary>
    private eBUTTON m_SelectButtonId;

    /// <summary>
    /// どのユニットが押されたか
    /// </summary>
    private int m_SelectUnitNo = -1;

    /// <summary>
    /// ソートウィンドウが開いているか
    /// </summary>
    private bool m_SortWindowOpenFg = false;

    /// <summary>
    /// ソートタイプ
    /// </summary>
    private int m_SortType = 0;

    /// <summary>
    /// Holds the up, down and change callback ids for each sort row, with 10 rows to match
    /// btn_item1 to btn_item10; an eleventh AddSortItem after a clear would index past the array.
    /// </summary>
    private int[,] m_SortItemCbList = new int[10, 3];

    /*ソートリスト*/
    private static ComSortData[] m_SortDataList = null;


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ComSortWindow(Layout2TouchManager touchMgr, Render2DManager.eLayer drawLayer)
    {
        // The pool, index array and omit entry are static, so only the first constructed instance
        // allocates them; later instances reuse the same entries and see the same contents.
        if (m_SortDataList == null)
        {
            m_SortDataList = new ComSortData[SORT_DATA_MAX];//武器所持数:100、能力強化素材所持数:110｜ポータル増加に伴い500に修正
            for (int i=0; i<m_SortDataList.Length; i++)
            {
                m_SortDataList[i] = new ComSortData();
            }
            // Same length as the pool, so each pool slot can appear at most once in the sorted
            // order.
            m_SortDataIdxList = new int[SORT_DATA_MAX];//武器所持数:100、能力強化素材所持数:110｜ポータル増加に伴い500に修正

            m_SortDataListNum = 0;
            m_SortOmitData = new ComSortData();
        }

        m_TouchMgr  = touchMgr;
        m_DrawLayer = drawLayer;
        // Each instance gets its own screen on the given touch manager, even though the data pool
        // is shared.
        m_Screen    = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);
    }


    /// <summary>
    /// 初期化処理が完了しているかどうか
    /// </summary>
    public bool Enable
    {
        get { return m_Enable; }
    }


    /// <summary>
    /// ステップを変更しているか
    /// </summary>
    private bool IsStepReq
    {
        // True while a step change is pending; ContMain applies it at the start of its next call.
        get { return m_Step != m_StepReq; }
    }


    /// <summary>
    /// 初期化処理を開始していたらtrue
    /// </summary>
    private bool IsFirstStep
    {
        // ContMain resets the counter to -1 on a step change before advancing it, so this holds on
        // the first frame of a step; InitStart and SetFinish set it to 0 directly.
        get { return m_StepCnt == 0; }
    }


    public string StepMsg
    {
        // Name of the current step, for example "MAIN" after initialisation.
        get { return m_Step.ToString(); }
    }


    public bool TouchEnable
    {
        // Forwards to the screen; once the screen has been dropped, the getter returns false and
        // the setter does nothing.
        get
        {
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


    public bool DispEnable
    {
        // Same null handling as TouchEnable, but for visibility of the screen.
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
    /// どのボタンが押された.
    /// </summary>
    public eBUTTON SelectButtonId
    {
        // Set by CallbackMenuButton when a button is pressed; it stays set until a caller assigns
        // it or calls ResetButtonInfo.
        get { return m_SelectButtonId; }
        set { m_SelectButtonId = value; }
    }


    public int SelectUnitNo
    {
        // For SORT and FILLTER presses this holds the button's No; for CLOSE and unknown ids it is
        // -1.
        get { return m_SelectUnitNo; }
        set { m_SelectUnitNo = value; }
    }


    public Render2DManager.eLayer DrawLayer
    {
        get { return m_DrawLayer; }
    }


    public Render2DManager.eLayer DrawLayerMax
    {
        get { return m_DrawLayerMax; }
    }

    public int SortFillterType
    {
        // Bitmask from GetKindFillterType, where a set bit keeps that kind in the list; -1 sets
        // every bit and also tells SetSortItemDispAll that there is no filter row.
        get { return m_SortFillterType; }
    }

    public int SortType
    {
        get { return m_SortType; }
    }

    public ComSortData[] SortDataList
    {
        // The whole shared pool; only the first SortDataListNum entries are filled, and
        // SortDataIndexList gives their sorted and filtered order.
        get { return m_SortDataList; }
    }

    public int SortDataListNum
    {
        get { return m_SortDataListNum; }
    }

    public int[] SortDataIndexList
    {
        get { return m_SortDataIdxList; }
    }

    public int SortDataIndexListNum
    {
        get { return m_SortDataIdxListNum; }
    }

    public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
    {
        // Forwards to the static setter on the unit layout class, so the value applies to every
        // sort unit and not only to this window.
        ComSortWindowUnitLayout2.SetDataReferenceItem(data);
    }

    /// <summary>
    /// コンテンツ切り替え.
    /// </summary>
    public void ContChangeScene()
    {
        // Only drops the references; unlike StepExit, it does not release the screen, clear the
        // shared pool or reset m_Enable, so InitStart will not rebuild afterwards while Enable is
        // still true.
        m_UnitSort  = null;
        m_TouchMgr  = null;
        m_Screen    = null;
    }


    /// <summary>
    /// マイクロプロセス
    /// </summary>
    public void ContMain()
    {
        // After InitStart, StepInit has already asked for MAIN, so the first ContMain switches
        // straight to MAIN and does not run StepInit a second time; the counter restarts from -1
        // before it is advanced below.
        if (IsStepReq)
        {
            m_Step        = m_StepReq;
            m_StepCnt     = -1;
        }

        Utility.AddCount(ref m_StepCnt, 1);

        // After StepExit the step is NONE, so no case runs and only the screen null check below
        // guards the update.
        switch (m_Step)
        {
            case eSTEP.INIT:
                // 準備中.
                StepInit();
                break;
            case eSTEP.EXIT:
                // 終了処理中.
                StepExit();
                break;
            case eSTEP.MAIN:
                // 準備完了.
                StepMain();
                break;
        }

        if (m_Screen != null)
        {
            // The screen is updated after the step logic every frame, using the frame time from
            // AppEnv.
            m_Screen.Update(AppEnv.GetFrameSec(), false, false);
        }
    }


    /// <summary>
    /// 描画処理
    /// </summary>
    public void ContDraw()
    {
        if (m_Screen != null)
        {
            m_Screen.Draw(false);
        }
    }


    public void ContOnGUI()
    {
        if (m_Screen != null)
        {
            m_Screen.OnGUI();
        }
    }


    /// <summary>
    /// SetupEndInterface.
    /// </summary>
    public void InitStart()
    {
        // Guarded so a second call does not rebuild the units; the INIT step runs at once instead
        // of waiting for ContMain, so m_UnitSort exists when this returns.
        if (!Enable)
        {
            m_Step        = eSTEP.INIT;
            m_StepReq     = eSTEP.INIT;
            m_StepCnt     = 0;
            StepInit();
        }
    }


    /// <summary>
    /// CloseStartInterface.
    /// </summary>
    public void SetFinish()
    {
        // Only acts after a successful InitStart; StepExit runs at once, so the shared pool and
        // the screen are gone when this returns.
        if (Enable)
        {
            m_Step    = eSTEP.EXIT;
            m_StepReq = eSTEP.EXIT;
            m_StepCnt = 0;
            StepExit();
        }
    }


    #region STEP_METHOD
    /// <summary>
    /// 準備中.
    /// </summary>
    private void StepInit()
    {
        // Touch stays off while the units are built; WindowOpen turns it back on.
        m_Screen.SetTouchCheck(false);

        // Every button in the sort unit reports to CallbackMenuButton.
        m_UnitSort = new ComSortWindowUnitLayout2(true, m_Screen);
        m_UnitSort.CreateUnit(UNIT_SORT, -1, m_DrawLayer, false, m_TouchMgr,
                new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));

        // The close button is only created when the sort unit was built; it uses the sort unit's
        // draw layer and the same callback, which maps its "comm_btn_close" id to CLOSE.
        if(m_UnitSort.Enable == true)
        {
            ComCommBtnCloseUnitLayout2 unit = new ComCommBtnCloseUnitLayout2(m_Screen);
            unit.CreateUnit(UNIT_CLOSE, -1, m_UnitSort.DrawLayer, true, m_TouchMgr,
                    new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));

            if(unit.Enable == true)
            {
                unit.AddToUnit( UNIT_SORT, "atp_close" );
            }
        }

        // Read even when the sort unit failed to build, and before m_Enable is set.
        m_DrawLayerMax = m_UnitSort.DrawLayer;

        // The step is set to MAIN through the request, so ContMain applies it on its next call
        // rather than here.
        m_Enable  = true;
        m_StepReq = eSTEP.MAIN;//メインにいく
    }
    

    /// <summary>
    /// 終了処理中.
    /// </summary>
    private void StepExit()
    {
        // Clears every slot of the static pool, not only the filled ones, which also empties the
        // data seen by any other instance.
        if(m_SortDataList != null)
        {
            for (int i=0; i<m_SortDataList.Length; i++)
            {
                m_SortDataList[i].Clear();
                m_SortDataIdxList[i] = -1;
            }
            m_SortDataListNum = 0;
        }

        if (m_Screen != null)
        {
            // The screen is released before the reference is dropped; after this, the Touch and
            // Disp properties and the per-frame methods do nothing.
            m_Screen.Release();
        }

        m_Screen   = null;

        m_UnitSort = null;

        // Returning to NONE with m_Enable false lets a later InitStart build the window again.
        m_Step    = eSTEP.NONE;
        m_StepReq = eSTEP.NONE;
        m_StepCnt = -1;
        m_Enable  = false;
    }


    /// <summary>
    /// メイン.
    /// </summary>
    private void StepMain()
    {
    }

    #endregion


    #region SORT_WINDOW
    /*-----------------------------------------------------------------*/
    /// <summary>
    /// ボタンが押された.
    /// </summary>
    private void SetButtonInfo(eBUTTON id = eBUTTON.NONE, int unitNo = -1)
    {
        // Called with no arguments, this gives NONE and -1, the "no press" state.
        m_SelectButtonId = id;
        m_SelectUnitNo   = unitNo;
    }

    public void ResetButtonInfo()
    {
        SetButtonInfo(eBUTTON.NONE);
    }

    /// <summary>
    /// Callback.
    /// </summary>
    /// <param name="info">Information.</param>
    private void CallbackMenuButton(Layout2TouchInfo info)
    {
        // The values before the switch are kept so that the index list is rebuilt below only when
        // the press really changed the sort type or the filter.
        int sortFillterType = m_SortFillterType;
        int sortType = m_SortType;

        // Touch is turned off for every press; only the default branch turns it back on, so after
        // a recognised button it stays off until TouchEnable is set again.
        TouchEnable = false;
        switch (info.ID)
        {
            case "comm_btn_close":
                SetButtonInfo(eBUTTON.CLOSE); break;

            // All 30 row buttons are handled the same way: the row is not read from the id, and
            // the button's No becomes the new sort type.
            case "btn_item10_up":
            case "btn_item10_down":
            case "btn_item10_change":
            case "btn_item9_up":
            case "btn_item9_down":
            case "btn_item9_change":
            case "btn_item8_up":
            case "btn_item8_down":
            case "btn_item8_change":
            case "btn_item7_up":
            case "btn_item7_down":
            case "btn_item7_change":
            case "btn_item6_up":
            case "btn_item6_down":
            case "btn_item6_change":
            case "btn_item5_up":
            case "btn_item5_down":
            case "btn_item5_change":
            case "btn_item4_up":
            case "btn_item4_down":
            case "btn_item4_change":
            case "btn_item3_up":
            case "btn_item3_down":
            case "btn_item3_change":
            case "btn_item2_up":
            case "btn_item2_down":
            case "btn_item2_change":
            case "btn_item1_up":
            case "btn_item1_down":
            case "btn_item1_change":
                SetButtonInfo(eBUTTON.SORT, info.No);
                m_SortType = info.No;
                // Redraws every row with the new m_SortType, so each row can show which sort is
                // now chosen.
                SetSortItemDispAll();
                break;

            // Each kind button flips one bit with XOR, so pressing it twice restores the mask; for
            // example, from 0x3F, pressing "btn_kind_bsword" gives 0x3E and pressing it again
            // gives 0x3F, and from -1 it gives -2.
            case "btn_kind_bsword":
                SetButtonInfo(eBUTTON.FILLTER, info.No);
                m_SortFillterType = m_SortFillterType ^ GetKindFillterType(false, true, false, false, false, false, false);
                SetKindFillterDisp(true);
                break;

            case "btn_kind_sword":
                SetButtonInfo(eBUTTON.FILLTER, info.No);
                m_SortFillterType = m_SortFillterType ^ GetKindFillterType(false, false, true, false, false, false, false);
                SetKindFillterDisp(true);
                break;

            case "btn_kind_sheld":
                SetButtonInfo(eBUTTON.FILLTER, info.No);
                m_SortFillterType = m_SortFillterType ^ GetKindFillterType(false, false, false, true, false, false, false);
                SetKindFillterDisp(true);
                break;

            case "btn_kind_bow":
                SetButtonInfo(eBUTTON.FILLTER, info.No);
                m_SortFillterType = m_SortFillterType ^ GetKindFillterType(false, false, false, false, true, false, false);
                SetKindFillterDisp(true);
                break;

            case "btn_kind_hammer":
                SetButtonInfo(eBUTTON.FILLTER, info.No);
                m_SortFillterType = m_SortFillterType ^ GetKindFillterType(false, false, false, false, false, true, false);
                SetKindFillterDisp(true);
                break;

            case "btn_kind_item":
                SetButtonInfo(eBUTTON.FILLTER, info.No);
                m_SortFillterType = m_SortFillterType ^ GetKindFillterType(false, false, false, false, false, false, true);
                SetKindFillterDisp(true);
                break;

            default:
                ResetButtonInfo();
                TouchEnable = true;
                break;
        }

        // Rebuilds the sorted index list only on a real change, so CLOSE and unknown ids leave it
        // as it is.
        if(sortFillterType != m_SortFillterType  ||  sortType != m_SortType)
        {
            MakeSortIdxList((eSortType)m_SortType);
        }
    }

    /// <summary>
    /// Shows the root view of the sort unit and allows touch; the screen and the sort unit must
    /// already exist from InitStart.
    /// </summary>
    public void WindowOpen(float time = 0.2f)
    {
        m_Screen.SetTouchCheck(true);
        m_UnitSort.SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

        m_SortWindowOpenFg = true;
    }

    /// <summary>
    /// The reverse of WindowOpen: touch is disabled before the root view is hidden.
    /// </summary>
    public void WindowClose(float time = 0.2f)
    {
        m_Screen.SetTouchCheck(false);

        m_UnitSort.SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

        m_SortWindowOpenFg = false;
    }

    /// <summary>
    /// Resets the rows and the state before rows are added again; the default mask of -1 keeps
    /// every kind and means there is no filter row, and clearing the omit entry means nothing is
    /// excluded until SetOmitData is called.
    /// </summary>
    public void SortItemClear(int sortType = 0, int sortFillterType = -1, bool fillterItemDispFg = false)
    {
       m_UnitSort.SetSortAllItemClear();
       m_SortType = sortType;
       m_SortFillterType = sortFillterType;
       m_SortFillterItemDispFg = fillterItemDispFg; 
       m_SortItemCnt = 0;
       m_SortOmitData.Clear();
    }

    public void AddSortKindFillter()
    {
        // Reserves row 0 for the kind filter, so call this after SortItemClear and before
        // AddSortItem; the sort rows then start at 1.
        m_SortItemCnt = 1;
        m_UnitSort.SetKindFillterDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        m_UnitSort.SetKindFillterButtonDisp(m_SortFillterType, m_SortFillterItemDispFg);
    }

    public void AddSortItem(string title, int cbUpId, int cbDownId, int cbChangeId)
    {
        // The three ids are kept so that SetSortItemDispAll can redraw this row later with the
        // current sort type.
        m_SortItemCbList[m_SortItemCnt, 0] = cbUpId;
        m_SortItemCbList[m_SortItemCnt, 1] = cbDownId;
        m_SortItemCbList[m_SortItemCnt, 2] = cbChangeId;
        m_UnitSort.SetSortItem(m_SortItemCnt, title, cbUpId, cbDownId, cbChangeId, m_SortType, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        m_SortItemCnt++;
    }

    public void SetSortItemDispAll()
    {
        // A mask of -1 means no filter row, so the redraw starts at row 0; any other mask assumes
        // row 0 is the filter row and skips it.
        int s = 0;
        if (m_SortFillterType != -1)
        {
            s = 1;
        }
        for(int i = s; i < m_SortItemCnt; i++)
        {
            m_UnitSort.SetSortItemDisp(i, m_SortItemCbList[i, 0], m_SortItemCbList[i, 1], m_SortItemCbList[i, 2], m_SortType);
        }
    }

    public static bool IsNewKindFillter(int oldSortFillterType)
    {
        // Uses only the 0x40 update bit: an old mask of 0x3F returns true, and 0x7F or -1 returns
        // false because that bit is set.
        int updateBit = GetKindFillterType(true, false, false, false, false, false, false);
        if ((oldSortFillterType & updateBit) != 0)//更新されているのなら表示しない
        {
            return false;
        }

        return true;
    }

    public static int GetKindFillterType(bool updateFg,
                                   bool gswordFg = true,
                                   bool swordFg  = true,
                                   bool sheldFg  = true,
                                   bool bowFg    = true,
                                   bool hammerFg = true,
                                   bool itemFg   = true)
    {
        // Bits are 0x1 gsword, 0x2 sword, 0x4 sheld, 0x8 bow, 0x10 hammer, 0x20 item and 0x40
        // update; with the default arguments, GetKindFillterType(false) returns 0x3F and
        // GetKindFillterType(true) returns 0x7F.
        int data = 0;
        if (gswordFg == true)
        {
            data |= 0x1;
        }
        if (swordFg == true)
        {
            data |= 0x2;
        }
        if (sheldFg == true)
        {
            data |= 0x4;
        }
        if (bowFg == true)
        {
            data |= 0x8;
        }
        if (hammerFg == true)
        {
            data |= 0x10;
        }
        if (itemFg == true)
        {
            data |= 0x20;
        }
        if (updateFg == true)
        {
            data |= 0x40;
        }
        return data;
    }

    public bool IsWepKindFillter(eWeaponKind kind)
    {
        // The result is stored in SortFillterFg, where true means the entry is left out; so a set
        // bit keeps that kind, a cleared bit drops it, and weapon kinds outside these five cases
        // always return true and are dropped. AXE is tested against the 0x1 bit that
        // "btn_kind_bsword" toggles.
        switch (kind)
        {
            case eWeaponKind.AXE:
            {
                if ((m_SortFillterType & ComSortWindow.GetKindFillterType(false, true, false, false, false, false, false)) != 0)
                {
                    return false;
                }
                break;
            }
            case eWeaponKind.SWORD:
            {
                if ((m_SortFillterType & ComSortWindow.GetKindFillterType(false, false, true, false, false, false, false)) != 0)
                {
                    return false;
                }
                break;
            }
            case eWeaponKind.SHIELD:
            {
                if ((m_SortFillterType & ComSortWindow.GetKindFillterType(false, false, false, true, false, false, false)) != 0)
                {
                    return false;
                }
                break;
            }
            case eWeaponKind.BOW:
            {
                if ((m_SortFillterType & ComSortWindow.GetKindFillterType(false, false, false, false, true, false, false)) != 0)
                {
                    return false;
                }
                break;
            }
            case eWeaponKind.HAMMER:
            {
                if ((m_SortFillterType & ComSortWindow.GetKindFillterType(false, false, false, false, false, true, false)) != 0)
                {
                    return false;
                }
                break;
            }
        }

        return true;
    }

    public bool IsItemKindFillter()
    {
        // All items share the single 0x20 bit, and the same inverted meaning applies: a set bit
        // keeps items in the list.
        if ((m_SortFillterType & ComSortWindow.GetKindFillterType(false, false, false, false, false, false, true)) != 0)
        {
            return false;
        }

        return true;
    }

    public void SetKindFillterDisp(bool dispFg)
    {
        // When shown, the filter buttons are redrawn from the current mask, so call this again
        // after the mask changes.
        if (dispFg == true)
        {
            m_UnitSort.SetKindFillterDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            m_UnitSort.SetKindFillterButtonDisp(m_SortFillterType, m_SortFillterItemDispFg);
        }
        else
        {
            m_UnitSort.SetKindFillterDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        }
    }

    /*-----------------------------------------------------------------*/
    public void SetOmitData(ComSortData omitData)
    {
        // Copied into the static omit entry, which affects the next MakeSortIdxList of every
        // instance; a null argument keeps the previous omit entry.
        if (omitData != null)
        {
            omitData.CopyTo(m_SortOmitData);
        }
    }

    private void AddDataListPerson(ComSortData[] list)
    {
        if(null != list)
        {
            // Copies into slot ii starting at 0 instead of at m_SortDataListNum, which lines up
            // only because MakeDataList resets the count first; the list must not be longer than
            // SORT_DATA_MAX.
            for(int ii=0; ii<list.Length; ii++)
            {
                list[ii].CopyTo(m_SortDataList[ii]);
                m_SortDataListNum ++;
            }
        }
    }

    /*-----------------------------------------------------------------*/
    /// <summary>
    /// 追加.
    /// </summary>
    private void AddDataListWeapon()
    {
        // A slot counts only when its Init call returns true; otherwise the same slot is tried
        // again for the next weapon. For example, with three weapons where the second fails, slots
        // 0 and 1 hold weapons 0 and 2.
        for (int i = 0; i < ComUser.OwnerWeaponNum; i++)
        {
            if (m_SortDataList[m_SortDataListNum].InitOwnerWeaponNo(i, m_SortDataListNum))
            {
                m_SortDataListNum++;
            }
        }
    }

    /// <summary>
    /// マスター武器一覧.
    /// </summary>
    private void AddDataListMasterWeapon()
    {
        // The only add method that clamps its loop to the pool length.
        int num = (ParamCommon.WeaponNum > m_SortDataList.Length ? m_SortDataList.Length : ParamCommon.WeaponNum);
        for(int i=0; i<num; i++)
        {
            if(m_SortDataList[m_SortDataListNum].InitMasterWeaponId(i, m_SortDataListNum))
            {
                m_SortDataListNum ++;
            }
        }
    }

    /*-----------------------------------------------------------------*/
    /// <summary>
    /// 追加.
    /// </summary>
    private void AddDataListChara()
    {
        // Same slot reuse as AddDataListWeapon, but over owned characters.
        for (int i = 0; i < ComUser.OwnerCharaNum; i++)
        {
            if (m_SortDataList[m_SortDataListNum].InitOwnerCharaNo(i, m_SortDataListNum))
            {
                m_SortDataListNum++;
            }
        }
    }

    /*-----------------------------------------------------------------*/
    /// <summary>
    /// 追加.
    /// </summary>
    private void AddDataListItem(int itemNum = 0)
    {
        // Scans 128 item numbers. When itemNum is greater than 1, each item found adds extra
        // copies while GetNum() > j, giving min(GetNum(), itemNum) entries: with itemNum 3 and
        // GetNum 5 there are 3 entries, and with GetNum 2 there are 2. MakeDataList calls this
        // with the default of 0 for ITEM, so each item gives one entry there.
        for (int i = 0; i < 128; i++)
        {
            if (m_SortDataList[m_SortDataListNum].InitOwnerItemNo(i, m_SortDataListNum))
            {
                int backListNum = m_SortDataListNum;
                m_SortDataListNum++;
                for (int j = 1; j < itemNum; j++)
                {
                    if (   m_SortDataList[backListNum].GetNum() > j 
                        && m_SortDataList[m_SortDataListNum].InitOwnerItemNo(i, m_SortDataListNum))
                    {
                        m_SortDataListNum++;
                    }
                }
            }
        }
    }

    private void AddDataListEnhanceItem(int itemNum = 0)
    {
        for (int i = 0; i < 128; i++)
        {
            if (m_SortDataList[m_SortDataListNum].InitOwnerItemNo(i, m_SortDataListNum))
            {
                // Keeps only entries whose DataKind is 10 or 11 and copies them like
                // AddDataListItem; all other items are dropped.
                if(   m_SortDataList[m_SortDataListNum].DataKind == 10
                   || m_SortDataList[m_SortDataListNum].DataKind == 11)
                {
                    int backListNum = m_SortDataListNum;
                    m_SortDataListNum++;
                    for (int j = 1; j < itemNum; j++)
                    {
                        if (   m_SortDataList[backListNum].GetNum() > j 
                            && m_SortDataList[m_SortDataListNum].InitOwnerItemNo(i, m_SortDataListNum))
                        {
                            m_SortDataListNum++;
                        }
                    }
                }
                else
                {
                    // The failed candidate has already been written into the slot by
                    // InitOwnerItemNo, so it is cleared before the slot is reused.
                    m_SortDataList[m_SortDataListNum].Clear();
                }
            }
        }
    }

    /*-----------------------------------------------------------------*/
    public void MakeDataList(eSortKind kind, ComSortData[] list = null, int itemNum = 0)
    {
        // Resets the whole pool and index array first, so the previous list never mixes with the
        // new one; call MakeSortIdxList afterwards to get an order.
        for (int i = 0; i < m_SortDataList.Length; i++)
        {
            m_SortDataList[i].Clear();
            m_SortDataIdxList[i] = -1;
        }
        m_SortDataListNum = 0;

        switch (kind)
        {
            case eSortKind.WEAPON:
                AddDataListWeapon();
                break; 

            case eSortKind.SOLDIER:
                AddDataListChara();
                break;

            case eSortKind.ITEM:
                AddDataListItem();
                break;

            case eSortKind.ENHANCE_WEP_ITEM:
                AddDataListWeapon();
                AddDataListEnhanceItem(itemNum);
                break;

            case eSortKind.PERSON:
                AddDataListPerson(list);
                break;

            case eSortKind.MASTER_WEAPON:
                AddDataListMasterWeapon();
                break;
        }
    }

    /*-----------------------------------------------------------------*/
    public void MakeSortIdxList(eSortType type)
    {
        // With an empty pool the count stays 0, and callers see no entries.
        m_SortDataIdxListNum = 0;

        if (m_SortDataListNum > 0)
        {
            // Keys must be unique, because SortedList.Add throws ArgumentException on a duplicate
            // key; MakeSortKey must therefore give a distinct key to each entry that is not
            // filtered out.
            SortedList<string, int> sl = new SortedList<string, int>();
            // Set in every branch that reads it, so a value left over from the previous entry is
            // never used.
            bool revFg = false;
            for (int i = 0; i < m_SortDataListNum; i++)
            {
                #region フィルター部分
                // Cleared on each build, so a filter result from an earlier build does not stick.
                m_SortDataList[i].SortFillterFg = false;

                if ((m_SortDataList[i].SortFillterFg == false) && (m_SortDataList[i].DataType == ComSortData.eDataType.WEAPON))
                {
                    int kind = m_SortDataList[i].DataKind;
                    // The DataKind of a weapon entry is read as an eWeaponKind for the filter
                    // test.
                    m_SortDataList[i].SortFillterFg = IsWepKindFillter((eWeaponKind)kind);
                }
                else if ((m_SortDataList[i].SortFillterFg == false) && (m_SortDataList[i].DataType == ComSortData.eDataType.ITEM))
                {
                    int kind = m_SortDataList[i].DataKind;
                    m_SortDataList[i].SortFillterFg = IsItemKindFillter();
                }

                //ここまでの処理がだめだったら
                //除外が必要かどうかチェック
                if (   (m_SortDataList[i].SortFillterFg == false) 
                    && m_SortOmitData.DataType != ComSortData.eDataType.NONE 
                    && m_SortDataList[i].IsSameDataId(m_SortOmitData))
                {
                    m_SortDataList[i].SortFillterFg = true;
                }

                if(m_SortDataList[i].SortFillterFg == true)
                {
                    //除外対象になったらもう中には入らない
                    continue;
                }
                #endregion

                #region ソートキーの要素をいれる
                // The key elements are rebuilt from scratch for each entry on every build.
                m_SortDataList[i].ClearSortKey();

                // Each case adds its own set of key elements. For the DOWN and UP variants, revFg
                // is true for DOWN and false for UP, and it is passed as the flag for RARE and
                // LEVEL; the other elements use fixed flags.
                switch (type)
                {
                    case eSortType.WEP_RARE_DOWN:
                    case eSortType.WEP_RARE_UP:
                    case eSortType.EVO_RARE_DOWN:
                    case eSortType.EVO_RARE_UP:

                        if (   type == eSortType.WEP_RARE_DOWN
                            || type == eSortType.EVO_RARE_DOWN)
                        {
                            revFg = true;
                        }
                        else
                        {
                            revFg = false;
                        }

                        // DATA is the first element here and in most cases below, and the EVO_*
                        // types add EVO right after it.
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック

                        if(   type == eSortType.EVO_RARE_DOWN
                           || type == eSortType.EVO_RARE_UP)
                        {
                            m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.EVO, true);
                        }

                        // For a rarity sort, RARE comes before LEVEL; the level sort below uses
                        // LEVEL before RARE.
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.RARE, revFg);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.LEVEL, revFg);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.KIND, true);//種類
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.WEP_LV_DOWN:
                    case eSortType.WEP_LV_UP:
                    case eSortType.EVO_LV_DOWN:
                    case eSortType.EVO_LV_UP:
                        if (   type == eSortType.WEP_LV_DOWN
                            || type == eSortType.EVO_LV_DOWN)
                        {
                            revFg = true;
                        }
                        else
                        {
                            revFg = false;
                        }

                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック

                        if(   type == eSortType.EVO_LV_DOWN
                           || type == eSortType.EVO_LV_UP)
                        {
                            m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.EVO, true);
                        }

                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.LEVEL, revFg);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.RARE, revFg);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.KIND, false);//種類
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.WEP_KIND:
                    case eSortType.EVO_KIND:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック

                        if(type == eSortType.EVO_KIND)
                        {
                            m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.EVO, true);
                        }

                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.KIND, false);//種類
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.RARE, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.LEVEL, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.WEP_ORG:
                    case eSortType.EVO_ORG:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック

                      if(type == eSortType.EVO_ORG)
                      {
                          m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.EVO, true);
                      }

                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.ORG, false);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.ORG_SUB, false);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.ORG_TRAVEL, false);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.RARE, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.LEVEL, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.KIND, true);//種類
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.WEP_SKILL:
                    case eSortType.EVO_SKILL:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック

                        if(type == eSortType.EVO_SKILL)
                        {
                            m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.EVO, true);
                        }

                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.SKILL, false);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.RARE, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.LEVEL, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.WEP_EVO:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.EVO, true);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.RARE, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.LEVEL, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.WEP_ADD_SKILL:
                        // Unlike the other cases, ADD_SKILL is added before DATA.
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.ADD_SKILL, true);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.WEP_GET:
                    case eSortType.EVO_GET:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        if(type == eSortType.EVO_GET)
                        {
                            m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.EVO, true);
                        }
                        
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.SOL_LV_DOWN:
                    case eSortType.SOL_LV_UP:
                        if (type == eSortType.SOL_LV_DOWN)
                        {
                            revFg = true;
                        }
                        else
                        {
                            revFg = false;
                        }
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.LEVEL, revFg);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.KIND, false);//種類
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.SOL_NEW:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.SOL_KIND:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.KIND, false);//種類
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.LEVEL, true);//大小
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.SOL_UNIT:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.ORG, false);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.ORG_SUB, false);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.ORG_TRAVEL, false);
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.ITEM_CATEGORY:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.KIND, false);//種類
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.ITEM_MTRL_ADD:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.ADD_ITEM, false);//追加条件
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.ITEM_MTRL_EVO:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.DATA, true);//取得済にチェック
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.EVO_ITEM, false);//進化条件
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.MASTER, true);//マスター武器(別武器の派生武器でないもの)
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;

                    case eSortType.PERSON_GET:
                        // This is the only case that passes false for GET; the default case uses
                        // true.
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, false);//New
                        break;

                    // Reached by NONE, EVO_EVO and any other value without a case, so these sort
                    // by the GET element alone.
                    default:
                        m_SortDataList[i].AddSortElementKey(ComSortData.eSortElementKey.GET, true);//New
                        break;
                }

                #endregion

                m_SortDataList[i].MakeSortKey();
                // Maps the key to the pool position, so the sorted order can be turned back into
                // pool slots.
                sl.Add(m_SortDataList[i].SortKey, i);
            }

            // SortedList enumerates in ascending key order. For example, with keys "b" at slot 0
            // and "a" at slot 2, the index list becomes 2, 0 and the count becomes 2.
            foreach (KeyValuePair<string, int> pair in sl)
            {
                m_SortDataIdxList[m_SortDataIdxListNum] = pair.Value;
                m_SortDataIdxListNum++;
            }
        }
    }
	#endregion // SORT_WINDOW
}
