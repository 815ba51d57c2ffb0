/*
 * Drives a scrolling facility selection panel for the village, in a LIST, BUILD or PLACEMENT mode.
 * The constructor queues texture and layout loads, and the public InitStart only records a
 * request. ContMain polls the loader every frame and, once the loads finish, builds the base,
 * cover, row and animated window units, then runs the per-frame update. SetDataList hands in
 * facility data, which SortFaci orders and spreads over the ORDER_n row units, showing only
 * entries whose type matches the current mode. Outcomes such as close, build, placement or develop
 * are reported through InputType and SelectUnitNo for one frame. SetFinish releases the built
 * units but keeps the object, while ContChangeScene tears everything down for good.
 */
using System;
using UnityEngine;

public class VillageBuildDispFaciList
{
    /// <summary>
    /// Display modes. SortFaci casts each data entry's m_type to this enum and compares it with
    /// m_Mode, so the numbering must match the data's type values. LIST selects column 0 of the
    /// header table and BUILD or PLACEMENT column 1.
    /// </summary>
    public enum eMode
    {
        LIST,
        BUILD,
        PLACEMENT,
        NUM
    }

    /// <summary>
    /// Per-frame result for the owner. ContMain resets it to NONE at its start and sets it during
    /// the frame, so the caller reads it after ContMain returns.
    /// </summary>
    public enum eInputType
    {
        NONE,
        CLOSE,
        BUILD,
        PLACEMENT,
        DEVELOP
    }
    /// <summary>
    /// Sort orders. OnButtonSortType casts a button's number to this enum, and SortFaci uses the
    /// value as the image index of IMG_SORT on the cover, so the numbering must follow both.
    /// </summary>
    public enum eSortType
    {
        ORDER,
        LEVEL_H,
        LEVEL_L,
        SYMBOL,
        NUM
    }
    /// <summary>
    /// States of the build/placement window animation. m_WinState holds the current state and
    /// m_WinStateReq holds the request, or the state that follows an animation that has started.
    /// </summary>
    private enum eWinState
    {
        CLOSE,
        CLOSING,
        OPEN,
        OPENING
    }
    /// <summary>
    /// Kind of modal alert currently open. UpdateOverWindow acts on the buttons of a STEER alert,
    /// and for ALART it only waits for the alert to close.
    /// </summary>
    private enum eOverWindow
    {
        NONE,
        STEER,
        ALART,
        NUM
    }

    /// <summary>
    /// Prefix for the list layout resources created in InitFlashDataBuildPlacement.
    /// </summary>
    private const string PATH_LAYOUT = "Layout/layout/sel_list/";
    private const string PATH_TEX = "Layout/tex/";
    /// <summary>
    /// Screen key of the base list unit. It holds the scroll view and is nested inside the animated
    /// window base.
    /// </summary>
    private const string UNIT_BASE = "-1";
    private const string UNIT_COVER = "UNIT_COVER";
    private const string UNIT_SORT = "UNIT_SORT";
    private const string ANIM_SORT_OPEN = "ANIM_SORT_OPEN";
    private const string ANIM_SORT_CLOSE = "ANIM_SORT_CLOSE";
    /// <summary>
    /// The three ANIM_WIN keys name a displayed base unit and two layouts that are only used as
    /// SetAnime sources to open and close it, and the ANIM_COVER keys do the same for the cover.
    /// </summary>
    private const string ANIM_WIN_BASE = "ANIM_WIN_BASE";
    private const string ANIM_WIN_OPEN = "ANIM_WIN_OPEN";
    private const string ANIM_WIN_CLOSE = "ANIM_WIN_CLOSE";
    private const string ANIM_COVER_BASE = "ANIM_COVER_BASE";
    private const string ANIM_COVER_OPEN = "ANIM_COVER_OPEN";
    private const string ANIM_COVER_CLOSE = "ANIM_COVER_CLOSE";
    /// <summary>
    /// Name of the scroll view, created inside the base unit, that hosts the ORDER_n rows.
    /// </summary>
    private const string SCR_VIEW = "SCR_VIEW";
    /// <summary>
    /// Image control on the cover whose index SortFaci sets to the current sort type in LIST mode.
    /// </summary>
    private const string IMG_SORT = "IMG_SORT";

    private const string TAB_BUILD = "TAB_BUILD";
    private const string TAB_PLACE = "TAB_PLACE";

    private VillageMain m_Main;
    private VillageTextureAssetLoader m_TALoader;

    private nsComDisp2DScreen.Disp2DScreen2 m_Screen;
    private Render2DManager.eLayer m_Layer;
    private VillageDisp2DCommonHeader m_CommonHeader;
    private Layout2TouchManager m_TouchManager;
    private TexUVList m_TexUVManager;

    /// <summary>
    /// Fixed-capacity row array of m_OrderMax slots. Only the first m_InitListNum are filled, and
    /// every loop checks for null before using a slot.
    /// </summary>
    private VillageBuildDispFaciUnit[] m_OrderList;
    private int m_OrderMax;

    private VillageBuildDispFaciInfo m_Info;
    private VillageBuildDispFaciList.eSortType m_SortType;
    private VillageBuildDispFaciList.eInputType m_InputType;

    private VillageBuildDispFaciList.eWinState m_WinState;
    private VillageBuildDispFaciList.eWinState m_WinStateReq;

    /// <summary>
    /// Starts as BUILD, and the public InitStart overwrites it before any layout is built.
    /// </summary>
    private VillageBuildDispFaciList.eMode m_Mode = VillageBuildDispFaciList.eMode.BUILD;
    private VillageBuildDispFaciData[] m_DataList;
    private int m_DataListNum;
    /// <summary>
    /// Number of row units to create. It must not exceed m_OrderMax, or indexing m_OrderList in
    /// InitFlashDataBuildPlacement throws.
    /// </summary>
    private int m_InitListNum;
    /// <summary>
    /// Last material amount seen. UpdateDataList compares it with ComUser.MaterialRest to notice a
    /// change.
    /// </summary>
    private int m_Material;
    /// <summary>
    /// Data index of the last confirmed selection, -1 until SelectUnit records one.
    /// </summary>
    private int m_SelectNo = -1;

    /// <summary>
    /// m_SortOpen is the sort panel's target state, and m_PlayAnim stays true while its open or
    /// close animation runs, which blocks further toggles.
    /// </summary>
    private bool m_SortOpen;
    private bool m_PlayAnim;
    /// <summary>
    /// m_InitReq keeps ContMain waiting for the loader, and m_SortReq remembers a SortFaci call
    /// made before initialization so it runs right after it.
    /// </summary>
    private bool m_InitReq;
    private bool m_Initialized;
    private bool m_SortReq;
    /// <summary>
    /// Applied to the screen on every ContMain, so SetDisp persists across frames.
    /// </summary>
    private bool m_Disp = true;
    /// <summary>
    /// External touch permission. UpdateOverWindow also clears it while an alert is shown and sets
    /// it again when the alert closes.
    /// </summary>
    private bool m_TouchCheck = true;

    private VillageBuildDispFaciList.eOverWindow m_OverWindow = VillageBuildDispFaciList.eOverWindow.NONE;
    private ComShop.eShopType m_ShopType = ComShop.eShopType.NONE;
    private string[] m_SortTexName = new string[]{ "btn_tx_sel_list_sort_build", "btn_tx_sel_list_sort_build_lv_h", "btn_tx_sel_list_sort_build_lv_l" };
    
    /// <summary>
    /// Builds the helpers only. One touch manager is shared by the screen and the header so all
    /// their touches go through it. No layout is built until InitStart(mode, num) is called and
    /// ContMain sees the loads finish. The info popup sits four layers above the list.
    /// </summary>
    public VillageBuildDispFaciList(VillageMain main, int order_max, Render2DManager.eLayer layer)
    {
        m_Main = main;
        m_OrderMax = order_max;
        m_Layer = layer;
        m_TouchManager = new Layout2TouchManager();
        m_Screen = new nsComDisp2DScreen.Disp2DScreen2 (m_TouchManager);
        m_CommonHeader = new VillageDisp2DCommonHeader (m_TouchManager);

        m_OrderList = new VillageBuildDispFaciUnit [m_OrderMax];
        m_Info = new VillageBuildDispFaciInfo(null, m_Layer + 4);
        m_TexUVManager = new TexUVList ();


        // 必要なアセットのロードリクエスト
        m_TALoader = new VillageTextureAssetLoader (this.ToString ());
        m_TALoader.AddLoadLayoutTexture("common_const_ico_pack");
        m_TALoader.AddLoadLayoutUvList("common_const_ico_pack_uvlist");
        m_TALoader.AddLoadLayoutTexture("common_unit_pack");
        m_TALoader.AddLoadLayoutUvList("common_unit_pack_uvlist");
        m_TALoader.AddLoadLayoutTexture("sel_list_pack");
        m_TALoader.AddLoadLayoutUvList("sel_list_pack_uvlist");
        m_TALoader.AddLoadLayoutTexture("sel_unit_slot_pack");
        m_TALoader.AddLoadLayoutUvList("sel_unit_slot_pack_uvlist");
        m_TALoader.AddLoadLayoutTexture("win_mura02_pack");
        m_TALoader.AddLoadLayoutUvList("win_mura02_pack_uvlist");

        // Template layouts used by the list and the row units, loaded with the packs above.
        m_TALoader.AddLoadLayoutViewTemplateItem("sel_list_sub_const_layout");
        m_TALoader.AddLoadLayoutViewTemplateItem("sel_list_slot_const_layout");
        // 本当はスロット側も読むべきだけど、
        // スロット制御用の値を持たせてるのがスロット側になるのでやめる

        m_TouchManager.Enable = true;
    }

    /// <summary>
    /// Valid only for the frame of the latest ContMain, which resets it first.
    /// </summary>
    public VillageBuildDispFaciList.eInputType InputType
    {
        get
        {
            return m_InputType;
        }
    }

    /// <summary>
    /// Stays at its last value after later frames, so read it together with a BUILD or PLACEMENT
    /// InputType.
    /// </summary>
    public int SelectUnitNo
    {
        get
        {
            return m_SelectNo;
        }
    }

    public VillageBuildDispFaciInfo Info
    {
        get
        {
            return m_Info;
        }
    }

    public VillageDisp2DCommonHeader Header
    {
        get
        {
            return m_CommonHeader;
        }
    }

    public bool IsInitialized
    {
        get
        {
            return m_Initialized;
        }
    }

    /// <summary>
    /// Write-only. It switches drag and mouse-wheel scrolling of the list together, and needs the
    /// screen to exist, so it cannot be used after ContChangeScene.
    /// </summary>
    public bool ScrollMoveEnable
    {
        set
        {
            m_Screen.SetScrollDragEnable(SCR_VIEW, value);
            m_Screen.SetScrollMouseWheelEnable(SCR_VIEW, value);
        }
    }

    /// <summary>
    /// Final teardown. Each row, the header, the info popup, the screen and the loader are released
    /// and every reference is nulled, so no other method may be called afterwards. It walks the
    /// whole capacity with Length, and null slots are skipped.
    /// </summary>
    public void ContChangeScene()
    {
        // ここしかダメ
        int i;
        for (i = 0; i < m_OrderList.Length; i++ ){ if (m_OrderList[i] != null) { m_OrderList[i].ContChangeScene(); m_OrderList[i] = null; } }
        m_DataList = null;
        m_OrderList = null;
        m_TexUVManager = null;
        m_TouchManager = null;
        m_CommonHeader.ContChangeScene();
        m_CommonHeader = null;
        m_Info.ContChangeScene();
        m_Info = null;
        m_Screen.Release();
        m_Screen = null;
        m_TALoader.EndReference();
        m_TALoader.Unload();
        m_TALoader = null;
    }

    /// <summary>
    /// Only records the request. The real setup runs in ContMain once the loader reports its assets
    /// ready. Clearing m_Initialized makes any SetDataList made in between defer its sort through
    /// m_SortReq.
    /// </summary>
    public void InitStart(VillageBuildDispFaciList.eMode mode, int num)
    {
        m_Mode = mode;
        m_InitListNum = num;
        m_Material = ComUser.MaterialRest;
        m_InitReq = true;
        m_Initialized = false;
        m_SortReq = false;
    }

    /// <summary>
    /// The order matters. The icon texture must be in m_TexUVManager before rows and the info popup
    /// receive it, and the header must be initialized before InitFlashDataBuildPlacement attaches
    /// its units to the cover.
    /// </summary>
    private void InitStart()
    {
        InitIconTexture();
        InitCommonHeader();
        InitFlashDataBuildPlacement();

        // Both states start CLOSE, so the OPENING request below makes the next
        // UpdateBuildPlacement play the open animation. In LIST mode the request is ignored.
        m_WinStateReq = m_WinState = VillageBuildDispFaciList.eWinState.CLOSE;
        m_SortType = VillageBuildDispFaciList.eSortType.SYMBOL;

        SetBuildPlacementOpenReq(true);

        m_Info.InitStart(VillageBuildDispFaciInfo.eMode.FACILITIES, false, m_TexUVManager);

        m_Disp = true;
        m_TouchCheck = true;
        m_OverWindow = VillageBuildDispFaciList.eOverWindow.NONE;
        m_ShopType = ComShop.eShopType.NONE;
        // Taken again here as the baseline, so UpdateDataList does not treat the first frame as a
        // material change.
        m_Material = ComUser.MaterialRest;
    }

    /// <summary>
    /// Feeds the icon pack and its UV list into the shared TexUV manager. It relies on the loader
    /// having finished.
    /// </summary>
    private void InitIconTexture()
    {
        TextureChain tex = DataReferenceResource.GetTexture("common_const_ico_pack", true, true, true);
        UvListFile uvlist = DataReferenceResource.GetUvListFile("common_const_ico_pack_uvlist", true, true);
        m_TexUVManager.InitTex(uvlist, tex);
    }

    /// <summary>
    /// Rows are indexed by the header unit enum cast to int, so their order must follow that enum.
    /// Column 0 is LIST and column 1 is BUILD or PLACEMENT. For example, LIST shows only the large
    /// close button, while BUILD shows money, material, magic stone and the small close button.
    /// </summary>
    private void InitCommonHeader()
    {
        bool[][] common_header_disp = new bool[][]
        {
            //         一覧   建築・配置
            new bool[]{ false, false, },    // プレイヤー
            new bool[]{ false, true,  },    // お金
            new bool[]{ false, true,  },    // 素材
            new bool[]{ false, true,  },    // 魔法石
            new bool[]{ false, false, },    // ホーム
            new bool[]{ true,  false, },    // Xボタン
            new bool[]{ false, true,  },    // Xボタン(小)
            new bool[]{ false, false, },    // ←
        };

        // Any mode other than LIST uses column 1.
        int mode = (m_Mode == VillageBuildDispFaciList.eMode.LIST) ? 0 : 1;

        m_CommonHeader.InitStart(VillageDisp2DCommonHeader.eMode.ATTACH, Render2DManager.eLayer.BOTTOM);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.PLAYER, common_header_disp[(int)VillageDisp2DCommonHeader.eUnit.PLAYER][mode]);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MONEY, common_header_disp[(int)VillageDisp2DCommonHeader.eUnit.MONEY][mode]);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MATERIAL, common_header_disp[(int)VillageDisp2DCommonHeader.eUnit.MATERIAL][mode]);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MAG_STONE, common_header_disp[(int)VillageDisp2DCommonHeader.eUnit.MAG_STONE][mode]);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.HOME, common_header_disp[(int)VillageDisp2DCommonHeader.eUnit.HOME][mode]);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.CLOSE, common_header_disp[(int)VillageDisp2DCommonHeader.eUnit.CLOSE][mode]);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.CLOSE_S, common_header_disp[(int)VillageDisp2DCommonHeader.eUnit.CLOSE_S][mode]);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.BACK, common_header_disp[(int)VillageDisp2DCommonHeader.eUnit.BACK][mode]);
        // Header buttons report back through OnCommonHeader.
        m_CommonHeader.SetButtonEventCallback(OnCommonHeader);
    }

    /// <summary>
    /// Creates every screen unit. Rows come first, then the window and cover bases, which nest the
    /// list and cover so their animations move them together.
    /// </summary>
    private void InitFlashDataBuildPlacement()
    {
        nsComDisp2DScreen.UnitLayoutPath[] ulp_list;
        
        ulp_list = new nsComDisp2DScreen.UnitLayoutPath[]{
            new nsComDisp2DScreen.UnitLayoutPath (PATH_LAYOUT + "sel_list_base_const_layout",
                new nsComDisp2DScreen.TexUVPath[]{
                new nsComDisp2DScreen.TexUVPath("sel_list_pack", "sel_list_pack_uvlist"),
            }),
        };
        nsComDisp2DScreen.UnitLayout2 base_ulb = m_Screen.CreateUnit(UNIT_BASE, new nsComDisp2DScreen.UnitLayoutResource(ulp_list[0]), 5, m_Layer);
        base_ulb.SetRootDisp (true);
        base_ulb.SetTouchCheck (true);

        // The scroll lives in the base layout's scr_sel_list element and is emptied at once, so
        // only SortFaci decides which rows it holds.
        m_Screen.CreateScroll (SCR_VIEW, UNIT_BASE, Utility.GetStringList (
            "scr_sel_list"), true);
        m_Screen.RemoveScrollAllUnit (SCR_VIEW, false);
        m_Screen.SetScrollMouseWheelEnable (SCR_VIEW, true);
        
        ulp_list = new nsComDisp2DScreen.UnitLayoutPath[]{
            new nsComDisp2DScreen.UnitLayoutPath (PATH_LAYOUT + "sel_list_cover_const_layout",
                new nsComDisp2DScreen.TexUVPath[]{
                new nsComDisp2DScreen.TexUVPath("sel_list_pack", "sel_list_pack_uvlist")}),
        };
        // The cover is one layer above the base, so it draws over the scrolling rows.
        nsComDisp2DScreen.UnitLayout2 cover_ulb = m_Screen.CreateUnit(UNIT_COVER, new nsComDisp2DScreen.UnitLayoutResource(ulp_list[0]), 5, m_Layer + 1);
        cover_ulb.SetRootDisp (true);
        cover_ulb.SetTouchCheck (true);
        // The empty-list guide starts hidden, and SetupGuide shows it and fills its text.
        cover_ulb.AddRefView("VIEW_GUIDE", new string[]{ "parts_sel_list_guide" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        cover_ulb.AddTextCtrl("TXT_GUIDE", new string[]{ "parts_sel_list_guide", "tx_sel_list_guide" }, string.Empty);

        // The header's small close button is placed inside the cover and follows it.
        m_Screen.AddUnit (UNIT_COVER, new string[]{
                "common_hd_bt_close_s"}, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.CLOSE_S), true);

        int i;
        // Each row is keyed ORDER_i, the same key SortFaci passes to AddScrollUnit. Rows stay
        // hidden and untouchable until data is sorted in.
        for (i = 0; i < m_InitListNum; i++) {
            string el_name = "ORDER_" + i.ToString ();
            m_OrderList [i] = new VillageBuildDispFaciUnit (this);
            m_OrderList [i].InitStart (m_Screen, el_name, m_Layer, m_TexUVManager);
            m_OrderList [i].SetDisp (false);
            m_OrderList [i].SetTouchCheck (false);
        }

        // 施設選択ビルド時のウィンドウ
        ulp_list = new nsComDisp2DScreen.UnitLayoutPath[]{
            new nsComDisp2DScreen.UnitLayoutPath (PATH_LAYOUT + "sel_list_win_off_layout",
                new nsComDisp2DScreen.TexUVPath[]{
                new nsComDisp2DScreen.TexUVPath("sel_list_pack", "sel_list_pack_uvlist"),
            }),
        };
        nsComDisp2DScreen.UnitLayout2 win_base_ulb = m_Screen.CreateUnit(ANIM_WIN_BASE, new nsComDisp2DScreen.UnitLayoutResource(ulp_list[0]), 4, m_Layer);

        ulp_list = new nsComDisp2DScreen.UnitLayoutPath[]{
            new nsComDisp2DScreen.UnitLayoutPath (PATH_LAYOUT + "sel_list_win_on_layout",
                null),
        };
        // The open and close layouts carry no textures and sit on the BOTTOM layer, because
        // SetAnime only reads them as animation sources.
        m_Screen.CreateUnit(ANIM_WIN_OPEN, new nsComDisp2DScreen.UnitLayoutResource(ulp_list[0]), 0, Render2DManager.eLayer.BOTTOM);

        ulp_list = new nsComDisp2DScreen.UnitLayoutPath[]{
            new nsComDisp2DScreen.UnitLayoutPath (PATH_LAYOUT + "sel_list_win_off_layout",
                null),
        };
        m_Screen.CreateUnit(ANIM_WIN_CLOSE, new nsComDisp2DScreen.UnitLayoutResource(ulp_list[0]), 0, Render2DManager.eLayer.BOTTOM);

        win_base_ulb.SetRootDisp (true);
        win_base_ulb.SetTouchCheck (true);
        // Nesting the base list inside the window base lets the window animation carry the whole
        // list.
        m_Screen.AddUnit(ANIM_WIN_BASE, new string[]{ "sel_list_base_const" }, base_ulb, true);

        ulp_list = new nsComDisp2DScreen.UnitLayoutPath[]{
            new nsComDisp2DScreen.UnitLayoutPath ("Layout/layout/sel_list/sel_list_win_cover_off_layout",
                new nsComDisp2DScreen.TexUVPath[]{
                new nsComDisp2DScreen.TexUVPath("sel_list_pack", "sel_list_pack_uvlist"),
            }),
        };
        nsComDisp2DScreen.UnitLayout2 win_cover_ulb = m_Screen.CreateUnit(ANIM_COVER_BASE, new nsComDisp2DScreen.UnitLayoutResource(ulp_list[0]), 4, m_Layer);

        ulp_list = new nsComDisp2DScreen.UnitLayoutPath[]{
            new nsComDisp2DScreen.UnitLayoutPath ("Layout/layout/sel_list/sel_list_win_cover_on_layout",
                null),
        };
        m_Screen.CreateUnit(ANIM_COVER_OPEN, new nsComDisp2DScreen.UnitLayoutResource(ulp_list[0]), 0, Render2DManager.eLayer.BOTTOM);

        ulp_list = new nsComDisp2DScreen.UnitLayoutPath[]{
            new nsComDisp2DScreen.UnitLayoutPath ("Layout/layout/sel_list/sel_list_win_cover_off_layout",
                null),
        };
        m_Screen.CreateUnit(ANIM_COVER_CLOSE, new nsComDisp2DScreen.UnitLayoutResource(ulp_list[0]), 0, Render2DManager.eLayer.BOTTOM);

        win_cover_ulb.SetRootDisp (true);
        win_cover_ulb.SetTouchCheck (true);
        // The cover and the money, material and magic stone header units are nested in the cover
        // base, so they slide with the cover animation.
        m_Screen.AddUnit(ANIM_COVER_BASE, new string[]{ "sel_list_cover_const" }, cover_ulb, true);
        m_Screen.AddUnit(ANIM_COVER_BASE, new string[]{ "common_hd_res_gold" }, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MONEY), true);
        m_Screen.AddUnit(ANIM_COVER_BASE, new string[]{ "common_hd_res_mtrl" }, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MATERIAL), true);
        m_Screen.AddUnit(ANIM_COVER_BASE, new string[]{ "common_hd_res_ryu" }, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MAG_STONE), true);
        
        m_CommonHeader.SetLayer(m_Layer + 1);

        m_Screen.SetDisp (true);
        m_Screen.SetTouchCheck (true);
        
    }

    /// <summary>
    /// Ends a session but keeps this object. In LIST mode the sort type is saved to option slot
    /// [17, 0]. Rows are released and their slots nulled, the screen and UV list are cleared,
    /// assets are unloaded and a collection is run. Unlike ContChangeScene it keeps the screen,
    /// loader and header references.
    /// </summary>
    public void SetFinish()
    {
        int i;
        if (m_Mode == VillageBuildDispFaciList.eMode.LIST) {
            ComOption.WeaponSort [17, 0] = (int)m_SortType;
        }
        m_Info.SetFinish(false);
        m_CommonHeader.SetFinish (false);
        for (i = 0; i < m_OrderMax; i++)
        {
            if (m_OrderList[i] != null)
            {
                m_OrderList[i].SetFinish();
                m_OrderList[i] = null;
            }
        }
        m_Screen.Clear();
        m_TexUVManager.Clear();
        m_TALoader.EndReference();
        m_TALoader.Unload();

        ResourceManager.Instance.UnloadUnusedAssets();
        UnityTool.GC_Collect(this.GetType().FullName);

        m_Initialized = false;
    }

    /// <summary>
    /// One frame. It waits for loading, stays hidden while the shop is shown, handles alert
    /// results, refreshes button limits, advances the window animation, reacts to material changes,
    /// updates the info popup and header, and then updates, draws and polls touches.
    /// </summary>
    public void ContMain()
    {
        bool touch_check = true;
        float dt = AppEnv.GetFrameSec();

        m_InputType = VillageBuildDispFaciList.eInputType.NONE;

        // While loading is pending, each frame only polls. The frame that completes builds the
        // layout and runs any deferred sort but still returns, so the first draw happens on the
        // next frame.
        if (m_InitReq)
        {
            if (m_TALoader.LoadAndReference()) {
                InitStart();
                m_InitReq = false;
                m_Initialized = true;
                if (m_SortReq) {
                    SortFaci();
                    m_SortReq = false;
                }
            }
            return;
        }
        
        // While the shop is shown, nothing else runs, not even the touch manager update, and the
        // list stays hidden.
        if (ComUpdate.Instance.Shop.IsDisp)
        {
            m_Screen.SetDisp(false);
            return;
        }

        // Cleared every frame so the alert handler and header callback start from NONE.
        m_ShopType = ComShop.eShopType.NONE;
        UpdateOverWindow();

        // 毎フレーム、タッチコードはクリアする。
        m_TouchManager.TouchCheckListClear ();

        // Runs after the touch list is cleared and before the header update, so tutorial limits
        // hold for this frame's header input.
        UpdateButtonLimit();

        UpdateBuildPlacement();
    
        UpdateDataList();

        m_Info.ContMain();
        
        // Touch is allowed only when the info popup is hidden, no alert or owner has disabled it,
        // and no shop is opening. The same flag drives the header's back button and the list
        // screen.
        touch_check = !m_Info.IsDisp && m_TouchCheck && !ComUpdate.Instance.Shop.ChkShopOpen();
        m_CommonHeader.SetBackEnable(touch_check);
        m_CommonHeader.ContMain();

        UpdateSortList();

        m_Screen.SetDisp (m_Disp);
        m_Screen.SetTouchCheck (touch_check);
        // The screen updates before it draws, and the shared touch manager is polled last.
        m_Screen.Update (dt, false, false);
        m_Screen.Draw(false);

        m_TouchManager.Update();
    }

    /// <summary>
    /// Holds touch off while the alert is shown. For a STEER alert, the button read after it closes
    /// opens the shop on the material tab (DECIDE) or reports DEVELOP (CANCEL). Because ContMain
    /// resets InputType before this runs, DEVELOP survives to the end of the frame.
    /// </summary>
    private void UpdateOverWindow()
    {
        if (m_OverWindow == VillageBuildDispFaciList.eOverWindow.STEER)
        {
            m_TouchCheck = false;
        
            if (!ComAlart.ChkWindowDisp())
            {
                switch (ComAlart.GetInputButton())
                {
                    case ComAlart.eButton.DECIDE: m_ShopType = ComShop.eShopType.ALL; ComUpdate.Instance.Shop.SetShopStart(m_ShopType, ComShop.eTabType.MATERIAL); break;
                    case ComAlart.eButton.CANCEL: m_InputType = VillageBuildDispFaciList.eInputType.DEVELOP; break;
                    case ComAlart.eButton.CLOSE: break;
                    case ComAlart.eButton.OK: break;
                }
                m_TouchCheck = true;
                m_OverWindow = VillageBuildDispFaciList.eOverWindow.NONE;
            }
        } else if (m_OverWindow == VillageBuildDispFaciList.eOverWindow.ALART) {
            m_TouchCheck = false;

            if (!ComAlart.ChkWindowDisp())
            {
                m_TouchCheck = true;
                m_OverWindow = VillageBuildDispFaciList.eOverWindow.NONE;
            }
        }
    }

    /// <summary>
    /// Applies tutorial limits to the money, material, magic stone and small close units each
    /// frame. OFF hides the unit, INPUT_OFF grays it out and leaves its visibility as it was, and
    /// any other value shows it and removes the gray. It does nothing until the header is
    /// initialized.
    /// </summary>
    private void UpdateButtonLimit()
    {
        if (!m_CommonHeader.IsInitialized) { return; }

        if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.HOME_GOLD_SHOP) == ComTutorial.eLimitType.OFF)
        {
            m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MONEY, false);
        }
        else if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.HOME_GOLD_SHOP) == ComTutorial.eLimitType.INPUT_OFF)
        {
            m_CommonHeader.SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit.MONEY, true);
        }
        else
        {
            m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MONEY, true);
            m_CommonHeader.SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit.MONEY, false);
        }

        if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.HOME_MATERIAL_SHOP) == ComTutorial.eLimitType.OFF)
        {
            m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MATERIAL, false);
        }
        else if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.HOME_MATERIAL_SHOP) == ComTutorial.eLimitType.INPUT_OFF)
        {
            m_CommonHeader.SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit.MATERIAL, true);
        }
        else
        {
            m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MATERIAL, true);
            m_CommonHeader.SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit.MATERIAL, false);
        }

        if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.HOME_MAGSTONE_SHOP) == ComTutorial.eLimitType.OFF)
        {
            m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MAG_STONE, false);
        }
        else if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.HOME_MAGSTONE_SHOP) == ComTutorial.eLimitType.INPUT_OFF)
        {
            m_CommonHeader.SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit.MAG_STONE, true);
        }
        else
        {
            m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MAG_STONE, true);
            m_CommonHeader.SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit.MAG_STONE, false);
        }


        if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.BTN_CLOSE) == ComTutorial.eLimitType.OFF)
        {
            m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.CLOSE_S, false);
        }
        else if (ComTutorial.ChkButLimit(ComTutorial.eButLimit.BTN_CLOSE) == ComTutorial.eLimitType.INPUT_OFF)
        {
            m_CommonHeader.SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit.CLOSE_S, true);
        }
        else
        {
            m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.CLOSE_S, true);
            m_CommonHeader.SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit.CLOSE_S, false);
        }
    }

    /// <summary>
    /// Finishes the sort-panel toggle. When the animation ends, touch comes back to the sort unit
    /// if it opened, or to base and cover if it closed. A released tap outside the open sort panel
    /// then closes it.
    /// </summary>
    public void UpdateSortList()
    {
        if (m_PlayAnim && !m_Screen.IsPlayAnime(UNIT_SORT))
        {
            m_PlayAnim = false;
            if (m_SortOpen){
                m_Screen.GetUnit(UNIT_SORT, true).SetTouchCheck(true);
            } else {
                m_Screen.GetUnit(UNIT_BASE, true).SetTouchCheck(true);
                m_Screen.GetUnit(UNIT_COVER, true).SetTouchCheck(true);
            }
        }
        int tx, ty;
        // The short-circuit order matters: tx and ty are only valid once GetObjTouchReleasePos
        // returns true.
        if (!m_PlayAnim && m_SortOpen && TouchManager.Instance.GetObjTouchReleasePos(out tx, out ty) && !m_Screen.IsHitLayoutImage(UNIT_SORT, tx, ty))
        {
            OpenSortList(false);
        }
    }

    /// <summary>
    /// Money and material open the ALL shop on their tabs, and magic stone opens its own shop.
    /// Close in LIST mode reports CLOSE at once. In the other modes it only requests the window
    /// close, and UpdateBuildPlacement reports CLOSE when that animation ends.
    /// </summary>
    private void OnCommonHeader(VillageDisp2DCommonHeader.eUnit unit)
    {
        ComShop.eTabType tab = ComShop.eTabType.NONE;
        switch (unit)
        {
            case VillageDisp2DCommonHeader.eUnit.MONEY: m_ShopType = ComShop.eShopType.ALL; tab = ComShop.eTabType.GOLD; break;
            case VillageDisp2DCommonHeader.eUnit.MATERIAL: m_ShopType = ComShop.eShopType.ALL; tab = ComShop.eTabType.MATERIAL; break;
            case VillageDisp2DCommonHeader.eUnit.MAG_STONE: m_ShopType = ComShop.eShopType.MAG_STONE; tab = ComShop.eTabType.MAG_STONE; break;
            case VillageDisp2DCommonHeader.eUnit.CLOSE:
            case VillageDisp2DCommonHeader.eUnit.CLOSE_S:
                if (m_Mode == VillageBuildDispFaciList.eMode.LIST) {
                    m_InputType = VillageBuildDispFaciList.eInputType.CLOSE;
                } else {
                    SetBuildPlacementOpenReq(false);
                }
                break;
        }
        // Close buttons leave m_ShopType unchanged, so the shop starts only after one of the three
        // resource buttons sets it.
        if (m_ShopType != ComShop.eShopType.NONE) ComUpdate.Instance.Shop.SetShopStart(m_ShopType, tab);
    }

    private void OnButtonSort(Layout2TouchInfo info)
    {
        OpenSortList(!m_SortOpen);
    }

    /// <summary>
    /// Ignored outside LIST, while an animation plays, or when the panel is already in the
    /// requested state. Touch is removed from base, cover and sort units until UpdateSortList sees
    /// the animation stop.
    /// </summary>
    private void OpenSortList(bool open)
    {
        if (m_Mode != VillageBuildDispFaciList.eMode.LIST) { return; }
        if (m_PlayAnim) { return; }
        if (m_SortOpen == open){ return; }

        m_Screen.SetAnime(UNIT_SORT, open ? ANIM_SORT_OPEN : ANIM_SORT_CLOSE, 0.15f);
        m_SortOpen = open;
        m_PlayAnim = true;

        m_Screen.GetUnit (UNIT_BASE, true).SetTouchCheck (false);
        m_Screen.GetUnit (UNIT_COVER, true).SetTouchCheck (false);
        m_Screen.GetUnit (UNIT_SORT, true).SetTouchCheck (false);
    }

    /// <summary>
    /// The button's number is taken directly as the sort type, and the list is re-sorted only when
    /// the type changes.
    /// </summary>
    private void OnButtonSortType(Layout2TouchInfo info)
    {
        if (m_Mode == VillageBuildDispFaciList.eMode.LIST) {
            VillageBuildDispFaciList.eSortType st = (VillageBuildDispFaciList.eSortType)info.No;
            if (m_SortType != st) {
                m_SortType = st;
                SortFaci ();
            }
        }
    }
    /// <summary>
    /// The index refers to m_DataList. In BUILD mode each shortage state opens an alert and marks
    /// it STEER for UpdateOverWindow, and only a buildable entry reports BUILD with its index.
    /// PLACEMENT always reports, and LIST does nothing.
    /// </summary>
    public void SelectUnit(int no)
    {
        if (m_Mode == VillageBuildDispFaciList.eMode.BUILD) {
            // 建築
            if (m_DataList [no].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOMATERIAL) 
            {
                // The DECIDE and CANCEL buttons get their own textures here, matching
                // UpdateOverWindow's handling: DECIDE opens the material shop and CANCEL reports
                // DEVELOP.
                ComAlart.SetNormalSMWindowYesNoClose(264);
                ComAlart.SetButtonTexture(ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.BUY_RYU);
                ComAlart.SetButtonTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.DEVELOP);
                ComAlart.SetButtonBoardTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonBoardTexNo.NORMAL_BLUE);
                ComSound.PlaySe(ComSound.eSeList.WINDOW_LACK);
                m_OverWindow = VillageBuildDispFaciList.eOverWindow.STEER;
            } else if (m_DataList[no].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMBOLLV ||
                        m_DataList[no].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMITEM ||
                        m_DataList[no].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMMAT || 
                        m_DataList[no].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMMATITEM)
            {
                // OK-only alert, so UpdateOverWindow only waits for it to close.
                ComAlart.SetNormalSSWindowOk(265);
                ComSound.PlaySe(ComSound.eSeList.WINDOW_LACK);
                m_OverWindow = VillageBuildDispFaciList.eOverWindow.STEER;
            } else if (m_DataList[no].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOITEM ||
                        m_DataList[no].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOMATITEM)
            {
                ComAlart.SetNormalSWindowOk(268);
                ComSound.PlaySe(ComSound.eSeList.WINDOW_LACK);
                m_OverWindow = VillageBuildDispFaciList.eOverWindow.STEER;
            } else
            {
                m_InputType = VillageBuildDispFaciList.eInputType.BUILD;
                m_SelectNo = no;

            }
        } else if (m_Mode == VillageBuildDispFaciList.eMode.PLACEMENT) {
            // 配置
            m_InputType = VillageBuildDispFaciList.eInputType.PLACEMENT;
            m_SelectNo = no;
        }
    }

    /// <summary>
    /// Keeps the caller's array reference, so UpdateDataList changes the caller's entries in place.
    /// list_num must not exceed the array length.
    /// </summary>
    public void SetDataList(VillageBuildDispFaciData[] list, int list_num)
    {
        m_DataList = list;
        m_DataListNum = list_num;
        SortFaci();
    }
    
    /// <summary>
    /// Defers through m_SortReq until initialization. Otherwise it rebuilds the scroll contents
    /// from the sorter's output.
    /// </summary>
    private void SortFaci()
    {
        if (!m_Initialized)
        {
            m_SortReq = true;
            return;
        }
        VillageBuildDispFaciData[] list;

        VillageFaciListSorter fac_sorter = new VillageFaciListSorter();
        fac_sorter.Sort(m_DataList, out list, m_SortType, m_DataListNum);

        // The scroll is emptied first and only matching rows are added back, so stale rows never
        // stay.
        m_Screen.RemoveScrollAllUnit(SCR_VIEW, false);

        int i;
        // 内部データ
        for (i = 0; i < m_OrderMax; i++)
        {

            // Row i shows sorted entry i only if the entry's type equals the mode. Example: count
            // 3, mode BUILD, types BUILD, PLACEMENT, BUILD adds ORDER_0 and ORDER_2 and hides
            // ORDER_1. Entries beyond the created rows are not shown.
            if (m_OrderList[i] != null)
            {
                if (i < m_DataListNum)
                {
                    string el_name = "ORDER_" + i.ToString();
                    VillageBuildDispFaciList.eMode type = (VillageBuildDispFaciList.eMode)list[i].m_type;
                    if (type == m_Mode)
                    {
                        m_Screen.AddScrollUnit(SCR_VIEW, el_name, true);
                        m_OrderList[i].SetDisp(true);
                        m_OrderList[i].SetTouchCheck(true);
                        m_OrderList[i].SetData(list[i]);
                    }
                    else
                    {
                        m_OrderList[i].SetDisp(false);
                        m_OrderList[i].SetTouchCheck(false);
                    }

                }
                else
                {
                    m_OrderList[i].SetDisp(false);
                    m_OrderList[i].SetTouchCheck(false);
                }
            }
        }
        // Re-lays out the added rows vertically, so hidden rows leave no gaps.
        m_Screen.SortScrollUnit (SCR_VIEW, nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);

        if (m_Mode == VillageBuildDispFaciList.eMode.LIST) {
            // The cover image shows the current sort type only in LIST mode.
            m_Screen.GetUnit (UNIT_COVER, true).SetImageCtrlNo (IMG_SORT, (int)m_SortType);
        }

        SetupGuide();
    }

    /// <summary>
    /// With a nonzero data count the guide is hidden. With zero it is shown, and its text depends
    /// on whether every facility type whose required level is within the symbol's maximum level is
    /// already built.
    /// </summary>
    private void SetupGuide()
    {
        nsComDisp2DScreen.UnitLayout2 cover_ulb = m_Screen.GetUnit(UNIT_COVER);

        // The count covers entries of every type, not only those matching the mode.
        if (m_DataListNum != 0) { cover_ulb.SetRefViewDisp("VIEW_GUIDE", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE); }
        else
        {
            cover_ulb.SetRefViewDisp("VIEW_GUIDE", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            string str;
            int symbol_level = VillageDefine.GetFacLevelMax(eBuildKind.SYMBOL);
            bool all_complte = true;
            // Scans the build table from row 1 until column 0 is negative. Column 0 is the build
            // type and column 1 its required level, and rows above the symbol maximum are skipped.
            // The first type not yet built ends the scan.
            for (int fac = 1; MapFacBuildNum.m_FacBuildMax[fac, 0] >= 0; fac++)
            {
                eBuildType build = (eBuildType)MapFacBuildNum.m_FacBuildMax[fac, 0];
                if (MapFacBuildNum.m_FacBuildMax[fac, 1] > symbol_level) continue;

                if (!m_Main.MapMain.ChkFacBuild(build))
                {
                    all_complte = false;
                    break;
                }
            }
            if (all_complte) str = ComMessage.GetText(ComMessage.eMesData.COMMON, 1227, new object[0]);
            else str = ComMessage.GetText(ComMessage.eMesData.COMMON, 1226, new object[0]);
            cover_ulb.SetTextCtrlTextData("TXT_GUIDE", str);
        }
    }

    /// <summary>
    /// When the material amount changes, each entry with m_material at or below it loses the
    /// material part of its shortage state. NOMATERIAL becomes BUILD, NOMATITEM becomes NOITEM,
    /// NOSYMMAT becomes NOSYMBOLLV and NOSYMMATITEM becomes NOSYMITEM. Example: need 50, state
    /// NOMATITEM, material rising from 40 to 60 gives NOITEM and a re-sort. States are never made
    /// stricter when material drops.
    /// </summary>
    private void UpdateDataList()
    {
        if (m_Material != ComUser.MaterialRest){
            
            m_Material = ComUser.MaterialRest;

            bool sort = false;
            for (int i = 0; i < m_DataListNum; i++)
            {
                if (m_DataList[i].m_material <= m_Material)
                {
                    if (m_DataList[i].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOMATERIAL)
                    {
                        m_DataList[i].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.BUILD;
                        sort = true;
                    } else if ( m_DataList[i].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOMATITEM){
                        m_DataList[i].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOITEM;
                        sort = true;
                    } else if ( m_DataList[i].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMMAT){
                        m_DataList[i].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOSYMBOLLV;
                        sort = true;
                    } else if ( m_DataList[i].m_build_state == VillageBuildDispFaciData.eBUILD_STATE.NOSYMMATITEM){
                        m_DataList[i].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOSYMITEM;
                        sort = true;
                    }

                }
            }

            // Re-sorts only when some state changed.
            if (sort)
            {
                SortFaci();
            }
        }
    }

    /// <summary>
    /// Stored as well as applied, since ContMain sets the screen's display from m_Disp every frame.
    /// </summary>
    public void SetDisp(bool disp)
    {
        m_Disp = disp;
        m_Screen.SetDisp(disp);
    }

    /// <summary>
    /// Takes effect on the next ContMain. A closing alert sets the flag back to true.
    /// </summary>
    public void SetTouchCheck(bool enable)
    {
        m_TouchCheck = enable;
    }
    
    /// <summary>
    /// LIST mode has no animated window, so the request is dropped there.
    /// </summary>
    private void SetBuildPlacementOpenReq(bool open)
    {
        if (m_Mode == VillageBuildDispFaciList.eMode.BUILD || m_Mode == VillageBuildDispFaciList.eMode.PLACEMENT) {
            m_WinStateReq = open ? VillageBuildDispFaciList.eWinState.OPENING : VillageBuildDispFaciList.eWinState.CLOSING;
        }
    }

    /// <summary>
    /// Acts only while the window animation is idle. An OPENING request starts both open
    /// animations, sets the state to OPENING and the request to OPEN, and the next idle frame sets
    /// the state to OPEN. Closing works the same way and reports CLOSE at the end. A close
    /// requested during opening waits, then closes straight from OPENING.
    /// </summary>
    private void UpdateBuildPlacement()
    {
        if (m_Mode == VillageBuildDispFaciList.eMode.LIST) { return; }
        
        if (!m_Screen.IsPlayAnime(ANIM_WIN_BASE)) {
            if (m_WinStateReq == VillageBuildDispFaciList.eWinState.OPENING)
            {
                if (m_WinState != VillageBuildDispFaciList.eWinState.OPEN && m_WinState != VillageBuildDispFaciList.eWinState.OPENING) {
                    m_Screen.SetAnime (ANIM_WIN_BASE, ANIM_WIN_OPEN, 0.15f);
                    m_Screen.SetAnime (ANIM_COVER_BASE, ANIM_COVER_OPEN, 0.15f);
                    m_WinState = m_WinStateReq;
                    m_WinStateReq = VillageBuildDispFaciList.eWinState.OPEN;
                    ComSound.PlaySe(ComSound.eSeList.WINDOW_OPEN);
                }
            }
            else if (m_WinStateReq == VillageBuildDispFaciList.eWinState.CLOSING)
            {
                if (m_WinState != VillageBuildDispFaciList.eWinState.CLOSE && m_WinState != VillageBuildDispFaciList.eWinState.CLOSING) {
                    m_Screen.SetAnime (ANIM_WIN_BASE, ANIM_WIN_CLOSE, 0.15f);
                    m_Screen.SetAnime (ANIM_COVER_BASE, ANIM_COVER_CLOSE, 0.15f);
                    m_WinState = m_WinStateReq;
                    m_WinStateReq = VillageBuildDispFaciList.eWinState.CLOSE;
                    ComSound.PlaySe(ComSound.eSeList.WINDOW_CLOSE);
                }
            }
            else if (m_WinState == VillageBuildDispFaciList.eWinState.OPENING)
            {
                m_WinState = m_WinStateReq;
            }
            else if (m_WinState == VillageBuildDispFaciList.eWinState.CLOSING)
            {
                m_WinState = m_WinStateReq;
                // The owner learns the window finished closing through InputType CLOSE on this
                // frame.
                m_InputType = VillageBuildDispFaciList.eInputType.CLOSE;
            }
        }
    }
}
