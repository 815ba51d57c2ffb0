/// <summary>
/// Drives a quest-confirmation window that shows six organisation slots, each a frame panel holding
/// a weapon-and-soldier face icon, plus a battle-power readout and yes, no and drama controls, all
/// built as layout units on one shared screen. InitStart builds the units and moves the step to
/// IDLE. The owner then calls ContMain, ContDraw and ContOnGUI each frame, fills the slots with
/// SetOrgData, SetHelperData and SetBattlePoint, and shows or hides the window with WindowOpen and
/// WindowClose. Button touches arrive through CallbackMenuButton, which records the pressed button
/// in SelectButtonId and locks touch until the owner acts on it and calls ResetButtonInfo.
/// SetFinish releases the screen and drops the units.
/// </summary>
public class VillageSoloDispQuestConfirm
{
    public const float ANIME_TIME = 0.05f;

    /// <summary>
    /// Size of both slot arrays and the loop bound in StepInit and SetOrgData, so slot indices run
    /// from 0 to 5.
    /// </summary>
    public const int UNIT_ORG_MAX = 6;

    /*
    * ユニット登録用ID
    */
    public const string UNIT_BASE = "unit_base";
    /// <summary>
    /// Slot panels are registered as "unit_org,&lt;index&gt;" and their face icons as
    /// "unit_org,&lt;index&gt;,face".
    /// </summary>
    public const string UNIT_ORG = "unit_org";
    public const string UNIT_BATTLE_POWER = "unit_power";

    /// <summary>
    /// ContMain runs the handler of the current step each frame; steps change through m_StepReq, or
    /// directly in InitStart and SetFinish.
    /// </summary>
    public enum eSTEP
    {
        NONE = 0,

        INIT,               //初期化
        EXIT,               //終了
        IDLE,               //待機

        NUM,
    };

    /*
    * @brief ボタン種別
    */
    public enum eBUTTON
    {
        /// <summary>
        /// NONE means no button has been pressed since the last reset.
        /// </summary>
        NONE = 0,
        YES,
        NO,
        DRAMA,

        NUM,
    };

    /*
    * @brief チェックボックスの状態
    */
    public enum eCheckBox
    {
        INVISIBLE = 0,    //!< 非表示
        NOTOUCH_CHECK_ON, //!< 非操作 チェック有り
        NOTOUCH_CHECK_OFF,//!< 非操作 チェック無し
        CHECK_ON,         //!< 操作可 チェック有り
        CHECK_OFF,        //!< 操作可 チェック無し

        NUM,
    };

    /// <summary>
    /// Render layer of the base unit, given by the constructor.
    /// </summary>
    private Render2DManager.eLayer m_Layer;
    /// <summary>
    /// Set to m_Layer + 1 in StepInit; until then it keeps its default value.
    /// </summary>
    private Render2DManager.eLayer m_LayerMax;

    private Layout2TouchManager m_TouchMgr = null;
    private nsComDisp2DScreen.Disp2DScreen2 m_Screen = null;

    private ComQuestConfirmBaseUnitLayout2 m_UnitBase = null;
    /// <summary>
    /// Both arrays are indexed by slot number; a face entry stays null when its panel was not
    /// created.
    /// </summary>
    private ComQuestConfirmPanelUnitLayout2[] m_UnitPanelList = null;
    private ComSelListImageFacePanelUnitLayout2[] m_UnitFaceList = null;
    private ComBattlePowerMiddleUnitLayout2 m_UnitBattlePower = null;

    /// <summary>
    /// Reset to -1 on a step change and incremented right after, so it reads 0 on the first frame
    /// of each step.
    /// </summary>
    private int m_StepCnt = -1;                  //!< ステップカウンタ
    private bool m_Enable = false;                 //!< クエストチェック可能(処理Enable)
    private VillageSoloDispQuestConfirm.eSTEP m_Step = VillageSoloDispQuestConfirm.eSTEP.NONE;//!< クエストチェックステップ
    /// <summary>
    /// Requested step; ContMain adopts it at the start of the next frame, so a change made inside a
    /// step handler takes effect one frame later.
    /// </summary>
    private VillageSoloDispQuestConfirm.eSTEP m_StepReq = VillageSoloDispQuestConfirm.eSTEP.NONE;//!< クエストチェックステップリクエスト

    private VillageSoloDispQuestConfirm.eBUTTON m_SelectButtonId = VillageSoloDispQuestConfirm.eBUTTON.NONE;//選択したボタンの情報格納用変数
    /// <summary>
    /// Stays -1 for every button press recorded by CallbackMenuButton.
    /// </summary>
    private int m_SelectUnitNo = -1;

    /// <summary>
    /// True between WindowOpen and WindowClose; StepIdle hides the screen only while this is false.
    /// </summary>
    private bool m_OpenWindowFg = false;

    //=========================================================================
    //=========================================================================
    /** コンストラクタ
     */
    public VillageSoloDispQuestConfirm(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
    {
        m_TouchMgr = touchMgr;
        m_Screen = new nsComDisp2DScreen.Disp2DScreen2(m_TouchMgr);
        m_Layer = layer;
    }

    public bool Enable { get { return m_Enable; } }
    /// <summary>
    /// True on the first ContMain frame after a step change, or right after InitStart or SetFinish
    /// set the counter to 0.
    /// </summary>
    private bool IsFirstStep { get { return (m_StepCnt == 0); } }

    public string StepMsg
    {
        get { return m_Step.ToString(); }
    }

    /// <summary>
    /// Reads false and ignores writes once the screen has been released or cleared.
    /// </summary>
    public bool TouchEnable
    {
        get { return (m_Screen != null) ? m_Screen.TouchEnable : false; }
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
        get { return (m_Screen != null) ? m_Screen.IsDisp() : false; }
        set
        {
            if (m_Screen != null)
            {
                m_Screen.SetDisp(value);
            }
        }
    }

    public VillageSoloDispQuestConfirm.eBUTTON SelectButtonId
    {
        get { return m_SelectButtonId; }
        set { m_SelectButtonId = value; }
    }

    public int SelectUnitNo
    {
        get { return m_SelectUnitNo; }
        set { m_SelectUnitNo = value; }
    }

    public Render2DManager.eLayer Layer { get { return m_Layer; } }
    public Render2DManager.eLayer LayerMax { get { return m_LayerMax; } }

    public bool OpenWindowFg { get { return m_OpenWindowFg; } }

    /// <summary>
    /// Hands the same reference data to all three layout classes at once; it is static, so it is
    /// shared by every instance.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComQuestConfirmBaseUnitLayout2.SetDataReferenceItem(data);
        ComQuestConfirmPanelUnitLayout2.SetDataReferenceItem(data);
        ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem(data);
    }

    /// <summary>
    /// Drops every reference, including the touch manager, without running StepExit, so Release is
    /// not called on the screen here.
    /// </summary>
    public void ContChangeScene()
    {
        m_UnitBattlePower = null;
        m_UnitFaceList = null;
        m_UnitPanelList = null;
        m_UnitBase = null;
        m_TouchMgr = null;
        m_Screen = null;
    }

    public void ContMain()
    {
        //ステップ変更
        if (m_Step != m_StepReq)
        {
            // Example: StepInit sets the request to IDLE, so on the next frame m_Step becomes
            // IDLE, the counter goes from -1 to 0, and StepIdle runs.
            m_Step = m_StepReq;
            m_StepCnt = -1;
        }
        m_StepCnt++;

        // メインステップ
        switch (m_Step)
        {
            /*
            * 初期化
            */
            case VillageSoloDispQuestConfirm.eSTEP.INIT:
                {
                    StepInit();
                }
                break;
            /*
            * 終了
            */
            case VillageSoloDispQuestConfirm.eSTEP.EXIT:
                {
                    StepExit();
                }
                break;
            /*
            * 待機
            */
            case VillageSoloDispQuestConfirm.eSTEP.IDLE:
                {
                    StepIdle();
                }
                break;
        }

        // The update is passed the inverse of DispEnable, so a hidden screen is still updated,
        // with that flag set.
        if (m_Screen != null)
        {
            m_Screen.Update(AppEnv.GetFrameSec(), !DispEnable, false);
        }
    }

    public void ContDraw()
    {
        if (m_Screen != null)
        {
            m_Screen.Draw(!DispEnable);
        }
    }

    public void ContOnGUI()
    {
        if (m_Screen != null)
        {
            m_Screen.OnGUI();
        }
    }

    /*
     * @brief 初期化開始
     */
    public void InitStart()
    {
        // Runs only when the window is not already initialised. It calls StepInit at once instead
        // of waiting for the next ContMain, so the units exist as soon as this returns.
        if (!Enable)
        {
            m_Step = eSTEP.INIT;
            m_StepReq = eSTEP.INIT;
            m_StepCnt = 0;

            // メインステップ
            StepInit();
        }
    }

    //=========================================================================
    //=========================================================================
    /** 終了
     */
    public void SetFinish()
    {
        // Runs StepExit at once; the step stays EXIT, so later ContMain calls repeat StepExit,
        // which then finds the screen already null.
        if (Enable)
        {
            m_Step = eSTEP.EXIT;
            m_StepReq = eSTEP.EXIT;
            m_StepCnt = 0;

            // メインステップ
            StepExit();
        }
    }

    /*
    * @brief 初期化
    */
    private void StepInit()
    {
        // The base unit is the parent of everything else: the battle-power unit and every slot
        // panel are created on its DrawLayer and attached to it.
        m_UnitBase = new ComQuestConfirmBaseUnitLayout2(true, m_Screen);

        // Registers CallbackMenuButton as the touch handler; the base is the only unit given the
        // touch manager.
        m_UnitBase.CreateUnit(UNIT_BASE, -1, m_Layer, true, m_TouchMgr, CallbackMenuButton);
        if (m_UnitBase.Enable)
        {
            string titleMes = ComMessage.GetText(ComMessage.eMesData.COMMON, 720);
            m_UnitBase.SetTitle(titleMes);

            m_UnitBase.SetDramaCheckBox(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

            // Starts with an empty name and icon -1 until the owner calls SetBomdoraInfo.
            m_UnitBase.SetBomdoraInfo(string.Empty, -1);

            //戦闘力表示　ユニット初期化
            m_UnitBattlePower = new ComBattlePowerMiddleUnitLayout2(m_Screen);
            // Created only when the base unit was created; otherwise m_UnitBattlePower stays null.
            m_UnitBattlePower.CreateUnit(UNIT_BATTLE_POWER, -1, m_UnitBase.DrawLayer, true, null, null);
            if (m_UnitBattlePower.Enable)
            {
                m_UnitBase.AddBattlePowerUnit(m_UnitBattlePower);
            }
        }

        m_UnitPanelList = new ComQuestConfirmPanelUnitLayout2[UNIT_ORG_MAX];
        m_UnitFaceList = new ComSelListImageFacePanelUnitLayout2[UNIT_ORG_MAX];
        for (int i = 0; i < UNIT_ORG_MAX; i++)
        {
            // Example: slot 2 gets "unit_org,2" and its face icon gets "unit_org,2,face".
            string slotName = UNIT_ORG + "," + i;

            //スロット初期化
            m_UnitPanelList[i] = new ComQuestConfirmPanelUnitLayout2(true, m_Screen);
            m_UnitPanelList[i].CreateUnit(slotName, i, m_UnitBase.DrawLayer, true, null, null);
            // A face icon is built and attached only when its panel was created.
            if (m_UnitPanelList[i].Enable)
            {
                m_UnitBase.AddOrganizeUnit(i, m_UnitPanelList[i].UnitLayout.layout);
                //顔アイコン初期化
                m_UnitFaceList[i] = new ComSelListImageFacePanelUnitLayout2(true, m_Screen);
                m_UnitFaceList[i].CreateUnit(slotName + ",face", i, m_UnitBase.DrawLayer, true, null, null);
                if (m_UnitFaceList[i].Enable)
                {
                    m_UnitPanelList[i].AddFaceUnit(m_UnitFaceList[i].UnitLayout.layout);
                }
            }
        }

        //最大レイヤー
        m_LayerMax = m_Layer + 1;

        //初期化完了処理
        m_Enable = true;

        //Step変更
        m_StepReq = eSTEP.IDLE;
    }

    /*
    * @brief 終了
    */
    private void StepExit()
    {
        // Releases the screen that owns the units before dropping the references to them.
        if (m_Screen != null)
        {
            m_Screen.Release();
            m_Screen = null;
        }

        m_UnitFaceList = null;
        m_UnitPanelList = null;
        m_UnitBase = null;

        //終了
        m_Enable = false;
    }

    /*
    * @brief 待機
    */
    private void StepIdle()
    {
        // Example: after WindowClose the flag is false but the close animation is still playing,
        // so the screen stays visible until the animation ends and is then hidden with touch off.
        // Before any WindowOpen, the screen is hidden on the first idle frame.
        if (!OpenWindowFg &&
            !m_UnitBase.IsPlayAnime)
        {
            DispEnable = false;
            TouchEnable = false;
        }
    }


    /// <summary>
    /// With no arguments it restores NONE and -1, which is what ResetButtonInfo relies on.
    /// </summary>
    private void SetButtonInfo(VillageSoloDispQuestConfirm.eBUTTON id = VillageSoloDispQuestConfirm.eBUTTON.NONE, int unitNo = -1)
    {
        m_SelectButtonId = id;
        m_SelectUnitNo = unitNo;
    }

    public void ResetButtonInfo()
    {
        //--------------------------------
        // ボタン情報リセット
        //--------------------------------
        SetButtonInfo();
    }

    /// <summary>
    /// YES and NO are addressed by their layout names, while DRAMA goes to the drama check box;
    /// NONE and NUM change nothing.
    /// </summary>
    public void SetButtonDisp(VillageSoloDispQuestConfirm.eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        switch (id)
        {
            case VillageSoloDispQuestConfirm.eBUTTON.YES:
                m_UnitBase.SetButtonDisp("btn_yes", disp);
                break;

            case VillageSoloDispQuestConfirm.eBUTTON.NO:
                m_UnitBase.SetButtonDisp("btn_no", disp);
                break;

            case VillageSoloDispQuestConfirm.eBUTTON.DRAMA:
                m_UnitBase.SetDramaCheckBox(disp);
                break;
        }
    }

    //=========================================================================
    //=========================================================================
    private void CallbackMenuButton(Layout2TouchInfo info)
    {
        // Touch is locked first so that one press is recorded at a time; for a recognised button
        // it stays off until the owner turns it back on.
        TouchEnable = false;

        switch (info.ID)
        {
            case "btn_yes":
                SetButtonInfo(VillageSoloDispQuestConfirm.eBUTTON.YES);
                break;

            case "btn_no":
                SetButtonInfo(VillageSoloDispQuestConfirm.eBUTTON.NO);
                break;

            case "btn_drama":
                SetButtonInfo(VillageSoloDispQuestConfirm.eBUTTON.DRAMA);
                break;

            default:
                // An unknown touch ID clears any recorded button and turns touch back on, so stray
                // touches do not block input.
                ResetButtonInfo();
                TouchEnable = true;
                break;
        }
    }

    //=========================================================================
    //=========================================================================
    public void WindowOpen(float time, bool touchEnable = true)
    {
        // Shows the screen before starting the open animation; passing false leaves touch off.
        DispEnable = true;
        TouchEnable = touchEnable;

        // Sets the open flag, which keeps StepIdle from hiding the screen while the window is up.
        m_UnitBase.SetAnime("anm_base_open", time);
        m_OpenWindowFg = true;
    }

    public void WindowClose(float time)
    {
        // Touch goes off at once, but StepIdle hides the screen itself only after the close
        // animation has finished.
        TouchEnable = false;

        m_UnitBase.SetAnime("anm_base_close", time);

        m_OpenWindowFg = false;
    }

    /// <summary>
    /// Maps each check box state to one display mode for the "grp_drama" group and one for the
    /// check box itself; NUM changes nothing.
    /// </summary>
    public void SetDramaCheckBox(VillageSoloDispQuestConfirm.eCheckBox type)
    {
        // ﾄﾞﾗﾏ見る 項目
        switch (type)
        {
            case VillageSoloDispQuestConfirm.eCheckBox.INVISIBLE:
                m_UnitBase.SetRefViewDisp("grp_drama", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
                break;

            case VillageSoloDispQuestConfirm.eCheckBox.NOTOUCH_CHECK_ON:
                // The non-touch states show the group in GLAYOUT mode; a ticked box uses ACTIVE
                // and an unticked one VISIBLE_NOTTOUCH.
                m_UnitBase.SetRefViewDisp("grp_drama", nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
                m_UnitBase.SetDramaCheckBox(nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE);
                break;

            case VillageSoloDispQuestConfirm.eCheckBox.NOTOUCH_CHECK_OFF:
                m_UnitBase.SetRefViewDisp("grp_drama", nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
                m_UnitBase.SetDramaCheckBox(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
                break;

            case VillageSoloDispQuestConfirm.eCheckBox.CHECK_ON:
                // The touchable states show the group as VISIBLE; a ticked box uses ACTIVE_TOUCH
                // and an unticked one plain VISIBLE.
                m_UnitBase.SetRefViewDisp("grp_drama", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                m_UnitBase.SetDramaCheckBox(nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
                break;

            case VillageSoloDispQuestConfirm.eCheckBox.CHECK_OFF:
                m_UnitBase.SetRefViewDisp("grp_drama", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                m_UnitBase.SetDramaCheckBox(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                break;
        }
    }

    public void SetBomdoraInfo(string name, int iconNo)
    {
        m_UnitBase.SetBomdoraInfo(name, iconNo);
    }

    /// <summary>
    /// Fills all six slots from the organisation data, taking weapon and character ids by slot
    /// index.
    /// </summary>
    public void SetOrgData(ParamOrganize data, int no, int max)
    {
        for (int i = 0; i < UNIT_ORG_MAX; i++)
        {
            // A weapon id of -1 marks an empty slot; the character id is used only when the slot
            // has a weapon.
            long wepId = data.GetWeaponId(i);
            long charaId = data.GetCharaId(i);

            //スロット
            if (wepId != -1)
            {
                OwnerWeapon w = null;
                ParamWeapon pw = null;

                // The owned weapon is looked up only for a non-negative id; its parameters supply
                // the rarity (index 3) and the weapon kind (index 2).
                if (wepId >= 0)
                {
                    w = ComUser.GetWeaponIdToOwnerWeapon(wepId);
                }
                if (w != null)
                {
                    pw = w.GetParamWeapon();
                }

                // The same rarity goes to both the face icon and the slot frame, so the two match
                // for a filled slot.
                int rarity = pw.GetParam(3);
                int kindId = pw.GetParam(2);

                //メニュー
                m_UnitFaceList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);  //武器情報表示

                m_UnitPanelList[i].SetSlotNoDisp(i, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);	//キャラ割り当て番号表示

                m_UnitFaceList[i].SetRality(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE); //顔アイコン レア表示
                m_UnitPanelList[i].SetRarity(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);    //スロット レア表示

                m_UnitFaceList[i].SetWeaponKindIcon(kindId, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                m_UnitFaceList[i].SetLevel(w.Level, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                m_UnitFaceList[i].SetRank(w.RankPoint, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

                //顔アイコン武器画像
                m_UnitFaceList[i].SetAegisNo(ImageIdPurser.Instance.GetSprImg2ListNo(wepId), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

                //顔アイコン兵士画像
                m_UnitFaceList[i].SetSoldierNo(ImageIdPurser.Instance.GetCharaUIDtoSoldierImgNo(charaId), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

                m_UnitPanelList[i].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);  //顔アイコン表示
                m_UnitPanelList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);  //フレーム背景表示
            }
            else
            {
                // それ以外は空欄表示
                m_UnitPanelList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);	//フレーム背景表示
                // An empty slot keeps its frame and slot number but hides the face icon.
                m_UnitPanelList[i].SetSlotNoDisp(i, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);	//キャラ割り当て番号表示

                m_UnitPanelList[i].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE); //顔アイコン非表示
            }
        }
    }

    /// <summary>
    /// Writes the helper into slot 5, the last slot, using master ids rather than owned ids.
    /// SetOrgData also fills slot 5, so whichever method runs last decides what that slot shows.
    /// </summary>
    public void SetHelperData(int wepMID, int wepLv, int wepRank, int charaMID)
    {
        int i = 5;

        //メニュー
        m_UnitPanelList[i].SetSlotNoDisp(0, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        m_UnitPanelList[i].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);            //顔アイコン非表示
        m_UnitPanelList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);  //フレーム背景表示

        // The slot number is hidden and the rarity reset to 0 first, so a helper without a weapon
        // still shows a reset frame.
        m_UnitPanelList[i].SetRarity(0, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

        // When a master id is -1 that part is skipped, yet the face panel is still shown, keeping
        // whatever weapon or soldier image it had before.
        if (wepMID != -1)
        {
            ParamWeapon pw = ParamCommon.GetWeapon(wepMID);
            int kindId = pw.GetParam(2);
            int rarity = pw.GetParam(3);

            m_UnitFaceList[i].SetAegisNo(ImageIdPurser.Instance.GetSprImg2ListNo(wepMID), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            m_UnitFaceList[i].SetWeaponKindIcon(kindId, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            m_UnitFaceList[i].SetLevel(wepLv, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            m_UnitFaceList[i].SetRank(wepRank, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            m_UnitFaceList[i].SetRality(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            m_UnitPanelList[i].SetRarity(rarity, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        }
        if (charaMID != -1)
        {
            // The soldier image is looked up by master id here, whereas SetOrgData converts the
            // character UID.
            m_UnitFaceList[i].SetSoldierNo(ImageIdPurser.Instance.GetCharaMIDtoSoldierImgNo(charaMID), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        }
        m_UnitPanelList[i].SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);            //顔アイコン表示
        m_UnitPanelList[i].SetRootViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);  //フレーム背景表示
    }

    public void SetBattlePoint(long point)
    {
        // Formats the number through the named common text format before passing the string to the
        // battle-power unit.
        string pointStr = LayoutDataTool.TextFormatConvert("TextFormat_Common_Simple_PowerValue", point);
        m_UnitBattlePower.SetBattlePoint(pointStr);
    }
}
