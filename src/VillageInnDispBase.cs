/*
 * Builds and drives the inn's 2D screen: a base layout with a funds button and a scrolling visitor
 * list, a mask layer with a visitor counter and header resource readouts, a common header, 51
 * order rows and a user-info popup. The owner calls Init and then ContMain every frame. ContMain
 * applies the requested step, runs init-wait, main-loop or exit-wait, and then updates and draws
 * each part unless the shop is showing. SetDataList fills the scroll with an optional funds row
 * followed by visitor rows. ReqInfoUser queues the popup, which mainLoop then shows. SetFinish
 * starts teardown, and ContChangeScene drops every part for a scene change.
 */
using UnityEngine;

public class VillageInnDispBase
{
    //! ステップ
    private enum eStep {
        /// <summary>
        /// Init requests INIT_WAIT, initWait moves to MAIN_LOOP, SetFinish requests EXIT_WAIT, and
        /// exitWait returns to NONE; NUM only marks the count.
        /// </summary>
        NONE = 0,	//!< なし
        INIT_WAIT,  //!< 初期化待ち
        MAIN_LOOP,  //!< メイン
        EXIT_WAIT,  //!< 終了待ち

        NUM
    };

    //----------------------------------------------------------------------
    // メンバ変数
    //----------------------------------------------------------------------
    private Render2DManager.eLayer			m_DrawLayer;
    /// <summary>
    /// Receives funds and header-button requests; each forward checks it for null first.
    /// </summary>
    private VillageInnDispMain              m_Parent;

    private nsComDisp2DScreen.Disp2DScreen2	m_Screen;	//!< スクリーン
    private VillageDisp2DCommonHeader		m_CommonHeader;
    /// <summary>
    /// Holds m_OrderMax rows that initStart creates; slots stay null until then, which is why every
    /// loop checks each slot.
    /// </summary>
    private VillageInnDispVisitOrder[]		m_OrderList;//!< オーダーリスト
    /// <summary>
    /// SetDataList never fills more rows than this, the funds row included.
    /// </summary>
    private int								m_OrderMax;
    private Layout2TouchManager				m_TouchManager;

    private TexUVList						m_TexUVManager;
    /// <summary>
    /// Step is the step being run and StepReq is the one asked for. ContMain copies StepReq into
    /// Step at the start of the next call, so a change made during a frame takes effect one frame
    /// later.
    /// </summary>
    private eStep							m_Step      = eStep.NONE;
    private eStep							m_StepReq   = eStep.NONE;
    private int								m_CntStep   = -1;	//!< ステップ内カウント

    private SwfView2						m_SwfView;
    private SpriteAnime						m_SwfAnime;

    /// <summary>
    /// The visitor array as passed to SetDataList; ReqInfoUser reads the user id from it by index.
    /// </summary>
    private VillageInnVisitorData[]         m_DataList;
    private int                             m_DataListNum;
    private int                             m_SelectUnitId = -1;

    private ComDisp2DInfoUser				m_InfoUser;
    /// <summary>
    /// Set by ReqInfoUser and cleared by the next mainLoop, which then shows the popup.
    /// </summary>
    private bool							m_InfoUserReq;
    /// <summary>
    /// Becomes true when a touch starts and false on a just-trigger. It starts true, so ReqInfoUser
    /// ignores taps until the first just-trigger is seen.
    /// </summary>
    private bool							m_DragFlg = true;
    
    //--------------------------------------------------------------。--------
    // 定数
    //----------------------------------------------------------------------
    private const string UNIT_BASE = "-1";
    private const string UNIT_MASK = "mask";
    private const string TEX_NAME  = "inn_pack";
    private const string TEX_UV_NAME = "Layout/tex/inn_pack_uvlist";

    //----------------------------------------------------------------------
    /**
     *  コンストラクタ
     */
    public VillageInnDispBase(VillageInnDispMain parent, Render2DManager.eLayer layer) {
        m_Parent        = parent;
        m_DrawLayer     = layer;
        m_TouchManager  = new Layout2TouchManager();
        m_Screen        = new nsComDisp2DScreen.Disp2DScreen2(m_TouchManager);
        m_CommonHeader  = new VillageDisp2DCommonHeader(m_TouchManager);
        m_SwfAnime      = new SpriteAnime();

        // Fixed at 51; initStart names the slots ORDER_00 to ORDER_50.
        m_OrderMax      = 51;
        m_OrderList     = new VillageInnDispVisitOrder[m_OrderMax];
        // The popup starts one layer above the base; ReqInfoUser later moves it to two layers
        // above.
        m_InfoUser      = new ComDisp2DInfoUser(layer + 1, null); 
        m_TexUVManager  = new TexUVList();
        m_TouchManager.Enable = true;
    }

    //----------------------------------------------------------------------
    /**
     *  ステップ変更
     */
    private eStep Step {
        get { return m_Step; }
        set { m_Step = value; }
    }

    //----------------------------------------------------------------------
    /**
     *  ステップリクエスト
     */
    private eStep StepReq {
        get { return m_StepReq; }
        set { m_StepReq = value; }
    }

    public nsComDisp2DScreen.Disp2DScreen2 BarScreen {
        get { return m_Screen; }
    }

    public VillageDisp2DCommonHeader CommonHeader {
        get { return m_CommonHeader; }
    }

    //----------------------------------------------------------------------
    /**
     * シーン切り替え関係のみでクリアする変数群
     */
    public void ContChangeScene() {
        // Each created order row and the header release their scene state before the screen is
        // released and every part is dropped. ContMain and the setters dereference these fields,
        // so afterwards only ContGuiMain, which checks for null, is still usable.
        for (int i = 0; i < m_OrderList.Length; i++) {
            if (m_OrderList[i] != null) {
                m_OrderList[i].ContChangeScene();
            }
        }
        m_CommonHeader.ContChangeScene();

        m_Screen.Release();
        m_OrderList = null;
        m_Screen = null;
        m_CommonHeader = null;

        m_InfoUser = null;

        m_TouchManager = null;
        m_TexUVManager = null;
    }

    //----------------------------------------------------------------------
    /**
     *  メイン制御
     */
    public void ContMain() {
        // ポップアップステップ制御
        if( Step != StepReq) {
            // A new step was requested: switch to it and reset the in-step counter to -1 so
            // counting restarts for that step.
            Step = StepReq;
            m_CntStep = -1;
        }
        // カウント
        Utility.AddCount(ref m_CntStep, 1);

        // The touch check list is cleared at the start of each frame, before the step and the
        // parts run; m_TouchManager.Update comes last.
        m_TouchManager.TouchCheckListClear();
        switch( Step ) {
            case eStep.INIT_WAIT: //シーン初期化待ち
                initWait();
                break;
            case eStep.MAIN_LOOP: //メイン
                mainLoop();
                break;
            case eStep.EXIT_WAIT: //シーン出待ち
                exitWait();
                break;
        }
        // While the shop is displayed, nothing below is updated or drawn, the touch manager
        // included, although the step logic above has still run.
        if (!ComUpdate.Instance.Shop.IsDisp) {
            for (int i = 0; i < m_OrderList.Length; i++) {
                if (m_OrderList[i] != null) {
                    m_OrderList[i].ContMain();
                }
            }
            m_CommonHeader.ContMain();
            m_Screen.Update(AppEnv.GetFrameSec());
            m_Screen.Draw();

            m_InfoUser.ContMain();

            m_TouchManager.Update();
        }
    }

    //----------------------------------------------------------------------
    /**
     *  ポップアップGUI制御
     */
    public void ContGuiMain() {
        if (m_InfoUser != null) {
            m_InfoUser.ContGuiMain();
        }
    }

    //----------------------------------------------------------------------
    /**
     *  初期化開始
     */
    private void initStart() {
        nsComDisp2DScreen.UnitLayout2 ul;

        //--------------------------------
        // Base
        //--------------------------------
        {
            nsComDisp2DScreen.UnitLayoutPath ulp = new nsComDisp2DScreen.UnitLayoutPath(
                "Layout/layout/inn/inn_base_layout",
                new nsComDisp2DScreen.TexUVPath[] {
                    new nsComDisp2DScreen.TexUVPath(TEX_NAME, TEX_UV_NAME),});

            uint dispType = 7u;
            ViewBase2.eTouchState touchState = ViewBase2.eTouchState.TOUCH_UP;
            nsComDisp2DScreen.UnitLayout2.eDISP initDisp = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
            nsComDisp2DScreen.UnitLayout2Define.ePresetSE ePreSE = nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL;
        
            // The base unit sits on m_DrawLayer under the name UNIT_BASE; SetFunds,
            // SetRecoverFundsDisable and SetNoVisitorDisp look it up by that name.
            ul = m_Screen.CreateUnit(UNIT_BASE, new nsComDisp2DScreen.UnitLayoutResource(ulp), dispType, m_DrawLayer);
            ul.SetRootDisp(true);
            ul.SetTouchCheck(true);
            // The funds button calls cbButtonFunds on touch-up. BTN_FUNDS_FIN starts hidden, with
            // no callback and no sound, until SetRecoverFundsDisable swaps it in.
            ul.AddButtonEvent("BTN_FUNDS", 0, Utility.GetStringList("btn_get", "btn_01"), touchState, cbButtonFunds, initDisp, ePreSE, false, true);
            ul.AddButtonEvent("BTN_FUNDS_FIN", 0, new string[] { "btn_finish", "btn_03" }, ViewBase2.eTouchState.NONE, null , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE, false, true );
            // Stays hidden until SetNoVisitorDisp shows it.
            ul.AddRefView("VIEW_NO_VISITOR", new string[] { "parts_non_visitor" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            ul.AddTextCtrl("TXT_FUNDS_GET", new string[] { "btn_get", "tx_inn_sales" });

            // The visitor list scrolls inside inn_bar_area of the base unit; SetDataList adds and
            // sorts the rows in it.
            m_Screen.CreateScroll("SCR_VIEW", UNIT_BASE, Utility.GetStringList("inn_bar_area"), true);
            m_Screen.SetScrollDisp("SCR_VIEW", true);

            // The bust view takes m_SwfAnime as its sprite but starts hidden; exitWait deletes the
            // anime.
            SwfView2 swfView = ul.GetViewBase(new string[] { "chr_bust_solo" }, true) as SwfView2;
            swfView.Sprite = m_SwfAnime;
            swfView.SetDisp(false);
            m_SwfAnime.SetAnime(0, nsKAIWA.kaiwa_anm_data.AnmList, (TextureChain)null);
            m_SwfAnime.UseAnimeMatrix = true;
            m_SwfAnime.PlayOnceByLabel(4, 5);
        }

        //--------------------------------
        // マスク
        //--------------------------------
        {
            nsComDisp2DScreen.UnitLayoutPath ulp = new nsComDisp2DScreen.UnitLayoutPath(
                "Layout/layout/inn/inn_sub_mask_layout",
                new nsComDisp2DScreen.TexUVPath[] {
                    new nsComDisp2DScreen.TexUVPath(TEX_NAME, TEX_UV_NAME),});

            uint dispType = 7u;

            // The mask unit draws one layer above the base and holds the visitor counter, which
            // starts at 0 against a maximum of 50.
            ul = m_Screen.CreateUnit(UNIT_MASK, new nsComDisp2DScreen.UnitLayoutResource(ulp), dispType, m_DrawLayer + 1);
            ul.SetRootDisp(true);
            ul.SetTouchCheck(true);
            ul.AddTextCtrl("TXT_VI_MAX", new string[] { "parts_inn_count", "tx_inn_count_p" }, "50");
            ul.AddTextCtrl("TXT_VI_CNT", new string[] { "parts_inn_count", "tx_inn_count_c" }, "0");
        }

        //--------------------------------
        // TexUv一括登録
        //--------------------------------
        string[,] load_img = new string[,] {
             { "ico_chr_a01_pack_uvlist",		"ico_chr_a01_pack"}
            ,{ "ico_chr_a02_pack_uvlist",		"ico_chr_a02_pack"}
            ,{ "ico_aigis_a01_pack_uvlist",		"ico_aigis_a01_pack"}
            ,{ "ico_aigis_a02_pack_uvlist",		"ico_aigis_a02_pack"}
            ,{ "common_const_ico_pack_uvlist",	"common_const_ico_pack"}
        };
        // load_img is 5 by 2, so Length is 10 and shifting right by one gives 5 rows. Each row
        // registers a UV list (column 0) with its texture (column 1) in m_TexUVManager, which
        // every order row receives.
        for (int i = 0; i < load_img.Length >> 1; ++i) {
            // UVファイルの登録
            UvListFile uvList = DataReferenceResource.GetUvListFile(load_img[i, 0], true, true);
            // テクスチャの登録
            TextureChain texChain = DataReferenceResource.GetTexture(load_img[i, 1], true, true, true);
            m_TexUVManager.InitTex(uvList, texChain);
        }
        
        //--------------------------------
        // 受注アイテム
        //--------------------------------
        for (int i = 0; i < m_OrderList.Length; ++i) {
            // Rows are named with D2 formatting, so ORDER_00 to ORDER_50, and start hidden;
            // initWait waits until each one reports IsInitEnd.
            m_OrderList[i] = new VillageInnDispVisitOrder(this, m_Screen, m_DrawLayer);
            m_OrderList[i].InitStart( "ORDER_"+i.ToString("D2") , m_TexUVManager);
            m_OrderList[i].SetDisp(false);
        }

        //--------------------------------
        // ヘッダー
        //--------------------------------
        m_CommonHeader.InitStart(VillageDisp2DCommonHeader.eMode.ATTACH, Render2DManager.eLayer.BOTTOM);
        // The header shows MONEY, MATERIAL, MAG_STONE and BACK and hides PLAYER, HOME, CLOSE and
        // CLOSE_S.
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.PLAYER, false);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MONEY, true);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MATERIAL, true);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.MAG_STONE, true);

        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.HOME, false);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.CLOSE, false);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.CLOSE_S, false);
        m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.BACK, true);
        m_CommonHeader.SetLayer(m_DrawLayer + 1);
        // Header presses go to cbButtonCommonHeader; back handling is disabled overall and then
        // enabled for the BACK unit only.
        m_CommonHeader.SetButtonEventCallback(cbButtonCommonHeader);
        m_CommonHeader.SetBackEnable(false);
        m_CommonHeader.SetUnitBackEnable(VillageDisp2DCommonHeader.eUnit.BACK, true);

        // The header's MONEY, MATERIAL, MAG_STONE and BACK layouts are attached to the mask unit
        // at the named anchors, so SetDisp shows or hides them together with the mask.
        m_Screen.AddUnit(UNIT_MASK, new string[] { "common_hd_res_gold" }, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MONEY ), true);
        m_Screen.AddUnit(UNIT_MASK, new string[] { "common_hd_res_mtrl" }, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MATERIAL ), true);
        m_Screen.AddUnit(UNIT_MASK, new string[] { "common_hd_res_ryu" }, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MAG_STONE ), true);
        m_Screen.AddUnit(UNIT_MASK, new string[] { "common_hd_bt_back" }, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.BACK ), true);

    }

    //----------------------------------------------------------------------
    /**
     *  初期化待ち
     */
    private void initWait() {
        // Stays in INIT_WAIT while any created row is still initialising; null slots are skipped.
        for (int i = 0; i < m_OrderList.Length; i++) {
            if (m_OrderList[i] != null && !m_OrderList[i].IsInitEnd) {
                return;
            }
        }
        StepReq = eStep.MAIN_LOOP;
    }

    //----------------------------------------------------------------------
    /**
     *  終了開始
     */
    private void exitStart() {
        // Touch is turned off before the rows are told to finish, so no button fires during
        // teardown.
        SetUIC(false);
        for (int i = 0; i < m_OrderList.Length; i++) {
            if (m_OrderList[i] != null) {
                m_OrderList[i].SetFinish();
            }

        }
    }

    //----------------------------------------------------------------------
    /**
     *  終了待ち
     */
    private void exitWait() {
        // Waits for each row to finish, then clears the screen, anime, header and texture UV list.
        // Step and StepReq are set directly to NONE, so IsFinishEnd is true at once and the next
        // ContMain sees no step change.
        for (int i = 0; i < m_OrderList.Length; i++) {
            if (m_OrderList[i] != null && !m_OrderList[i].IsFinishEnd) {
                return;
            }
        }

        m_Screen.Clear();
        m_SwfAnime.Delete();
        m_CommonHeader.SetFinish(false);
		m_TexUVManager.Clear();

        Step		= eStep.NONE;
        StepReq		= eStep.NONE;
        m_CntStep	= -1;
    }
	
    //----------------------------------------------------------------------
    /**
     *  メイン処理中
     */
	private void mainLoop() {
		// Stays true unless the popup is up over a weapon status model; in that case SetDisp at
		// the end hides the screen and the mask.
		bool dragEnableFlg = true;
		
        // Drag state is tracked only while no window is open. A touch start marks a drag and a
        // just-trigger clears it.
        if(!ComDisp2DMain.Window.ChkWindowDisp()) {
			float tmp_x = 0.0f;
			float tmp_y = 0.0f;
			switch ( GameInput.GetTouchType(out tmp_x, out tmp_y) ) {
				case GameInput.eTouchType.INPUT_START:m_DragFlg = true;break;
				case GameInput.eTouchType.JUST_TRG:   m_DragFlg = false;break;
			}
		}
			
        // Only one popup case runs per frame. Exit closes the popup and restores touch and wheel
        // scrolling; a pending request shows it; otherwise, while it is busy or shown, touch stays
        // off.
        if (m_InfoUser.InputType == ComDisp2DInfoUser.eInputType.EXIT) {
            m_InfoUser.InputType = ComDisp2DInfoUser.eInputType.NONE;
            m_InfoUser.SetFinish();
            SetUIC(true);
            m_Screen.SetScrollMouseWheelEnable("SCR_VIEW", true);
        } else if (m_InfoUserReq) {
            m_InfoUser.SetDispReq();
            m_InfoUserReq = false;
            SetUIC(false);
        } else if (m_InfoUser.IsBusy || m_InfoUser.DispFg) {
            SetUIC(false);
            if (ComDisp2DMain.Window.ChkWeaponStatusModel()) {
            	dragEnableFlg = false;
            }
        }
        
        SetDisp(dragEnableFlg);
    }

    //----------------------------------------------------------------------
    /**
     */
    private void SetSelectUnit(int idx) {
        m_SelectUnitId = idx;
    }

    //----------------------------------------------------------------------
    /**
     * ファンド受け取りボタン
     */
    private void cbButtonFunds(Layout2TouchInfo info) {
		if (m_Parent != null) {
			m_Parent.ReqFunds();
		}
    }

    //----------------------------------------------------------------------
    /**
     * ヘッダーボタン
     */
    private void cbButtonCommonHeader(VillageDisp2DCommonHeader.eUnit unit) {
		// Each of the four header units maps to one parent request; presses on other units are
		// ignored.
		if (m_Parent != null) {
	        if (unit == VillageDisp2DCommonHeader.eUnit.MONEY) {
				m_Parent.ReqGold();
	        } else if (unit == VillageDisp2DCommonHeader.eUnit.MATERIAL) {
				m_Parent.ReqMaterial();
	        } else if (unit == VillageDisp2DCommonHeader.eUnit.MAG_STONE) {
				m_Parent.ReqMagStone();
	        } else if (unit == VillageDisp2DCommonHeader.eUnit.BACK) {
				m_Parent.ReqExit();
	        }		
		}
    }

    //----------------------------------------------------------------------
    /**
    * in_01画面への遷移
    */
    public void ReqInfoUser(int index) {
		// Ignored while the tutorial limits inn buttons.
		if ( ComTutorial.ChkButLimit(ComTutorial.eButLimit.INN_BUTTON_ALL) != ComTutorial.eLimitType.NONE ) {
			return;
		}
        //ScrollClick退避対策
        if (m_DragFlg == true) {
            return;
        }
        
        // Touch and wheel scrolling go off, and the popup is set up for m_DataList[index] two
        // layers above the base; index must lie within m_DataList. The flag makes the next
        // mainLoop show it.
        SetUIC(false);
        SetSelectUnit(index);
        m_InfoUser.InitStart();
        m_InfoUser.SetUserID(m_DataList[index].m_UserId);
        m_InfoUser.SetLayer(m_DrawLayer + 2);
        m_Screen.SetScrollMouseWheelEnable("SCR_VIEW", false);
        m_InfoUserReq = true;
    }
	
	
    //----------------------------------------------------------------------
    /**
     *  初期化開始
     */
    public void Init() {
        // Builds every unit at once, then requests INIT_WAIT, which becomes the running step on
        // the next ContMain.
        initStart();
        StepReq = eStep.INIT_WAIT;
    }

    //----------------------------------------------------------------------
    /**
     *  初期化終了確認
     */
    public bool IsInitEnd() {
        // True as soon as initWait requests MAIN_LOOP, one frame before mainLoop first runs.
        return StepReq == eStep.MAIN_LOOP;
    }

    //----------------------------------------------------------------------
    /**
     *  ダイアログ終了
     */
    public void SetFinish() {
        exitStart();
        StepReq = eStep.EXIT_WAIT;
    }
    
    //----------------------------------------------------------------------
    /**
     *  ダイアログ終了確認
     */
    public bool IsFinishEnd() {
        // True once exitWait has reset the step, and also before Init has ever been called.
        return StepReq == eStep.NONE;
    }

    //----------------------------------------------------------------------
    /**
     *  表示設定
     */
    public void SetDisp(bool visible) {
        // Shows or hides the whole screen and, separately, the mask unit that carries the counter
        // and header readouts.
        m_Screen.SetDisp(visible);
        m_Screen.SetUnitDisp(UNIT_MASK, visible);
    }

    //----------------------------------------------------------------------
    /**
     *  入力設定
     */
    public void SetUIC(bool enable) {
        m_Screen.SetTouchCheck(enable);
    }

    //----------------------------------------------------------------------
    /**
     * SetFunds e
     */
    public void SetFunds(int funds) {
        // Writes the amount into the funds button text; does nothing if the base unit is not
        // found.
        nsComDisp2DScreen.UnitLayout2 ul = m_Screen.GetUnit(UNIT_BASE, false);
        if(ul != null) {
            ul.SetTextCtrlTextData("TXT_FUNDS_GET", funds.ToString());
        }
    }

    public void SetRecoverFundsDisable() {
        // Hides the collect button and its amount, and shows the finished button in its GLAYOUT
        // state.
        nsComDisp2DScreen.UnitLayout2 ul = m_Screen.GetUnit(UNIT_BASE, true);
        if(ul != null) {
            ul.SetButtonEventDisp("BTN_FUNDS", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            ul.SetButtonEventDisp("BTN_FUNDS_FIN", nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
            ul.SetTextCtrlDisp("TXT_FUNDS_GET", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        }
    }

    public void SetNoVisitorDisp() {
        nsComDisp2DScreen.UnitLayout2 ul = m_Screen.GetUnit(UNIT_BASE, true);
        if(ul != null) {
            ul.SetRefViewDisp("VIEW_NO_VISITOR", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        }
    }

    //----------------------------------------------------------------------

    public void SetDataList(VillageInnVisitorData[] list, int num) {
        // The visitor counter shows num even when fewer rows fit in the list.
        int mapNo = 0;
        m_DataList = list;
        m_DataListNum = 0;
        nsComDisp2DScreen.UnitLayout2 ul = m_Screen.GetUnit(UNIT_MASK, false);

        if(ul != null) {
            ul.SetTextCtrlTextData("TXT_VI_CNT", num.ToString());
            // The counter and maximum turn red at exactly 50 visitors; any other count is white.
            Color clr = ( num != 50 ) ? Color.white : ComDefineData.m_TextRed;
            ul.SetTextCtrlColor("TXT_VI_CNT", clr);
            ul.SetTextCtrlColor("TXT_VI_MAX", clr);
        }

        // The scroll is emptied first, so each call rebuilds the list from scratch.
        m_Screen.RemoveScrollAllUnit("SCR_VIEW");		//一旦クリア
        // The funds total is ComUser's rest plus commerce amounts. When it is positive, the funds
        // row (ORDER_00_FC, since mapNo is 0 here) takes slot 0.
        int funds = ComUser.InnMoneyRest + ComUser.InnMoneyCommerce;
        if ( funds > 0 ) {
            string uName = "ORDER_" + mapNo.ToString("D2") + "_FC";
            m_Screen.AddScrollUnit("SCR_VIEW", uName);
            // 商会利益も出す
            m_OrderList[m_DataListNum].SetFaciData( eBuildType.FAC_INN, funds.ToString() );
            m_DataListNum++;
        }

        mapNo = 0;
        // Visitor rows fill from the next free slot, so with funds shown visitor 0 uses
        // ORDER_01_FR. Filling stops at m_OrderMax: with funds and 60 visitors, slot 0 plus 50
        // visitors fill all 51 slots and the last 10 visitors are left out.
        for (; mapNo < num; mapNo++) {
            if (m_DataListNum >= m_OrderMax) {
                break;
            }

            string uName = "ORDER_" + m_DataListNum.ToString("D2") + "_FR";
            m_Screen.AddScrollUnit("SCR_VIEW", uName);
            m_OrderList[m_DataListNum].SetFriendData( mapNo , list[mapNo]);
            m_DataListNum++;
        }
        // After every rebuild, wheel scrolling is re-enabled, margins are zeroed and the rows are
        // sorted vertically.
        m_Screen.SetScrollMouseWheelEnable("SCR_VIEW", true);
        m_Screen.SetScrollMargin("SCR_VIEW", new RectOffset(0, 0, 0, 0), new RectOffset(0, 0, 0, 0));
        m_Screen.SortScrollUnit("SCR_VIEW", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V, true);
    }

    public void SetDataListClear() {
        m_Screen.RemoveScrollAllUnit("SCR_VIEW");
        nsComDisp2DScreen.UnitLayout2 ul = m_Screen.GetUnit(UNIT_MASK, false);
        if(ul != null) {
            // Resets the counter to 0 in white but leaves m_DataList as it was.
            ul.SetTextCtrlTextData("TXT_VI_CNT", "0");
            ul.SetTextCtrlColor("TXT_VI_CNT", Color.white);
            ul.SetTextCtrlColor("TXT_VI_MAX", Color.white);
        }
    }

    public void SetDataListDisp(bool disp) {
        m_Screen.SetScrollDisp("SCR_VIEW", disp);
    }

}
