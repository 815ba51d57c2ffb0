/// <summary>
/// Runs the village enhancement top menu as a frame-driven state machine. The owner calls
/// InitStart, then ContMain and ContGuiMain every frame, and SetFinish to close the menu. Each step
/// handler asks for the next step by setting m_StepReq, and ContMain switches to it on its next
/// call. The menu can lead to a scripted intro, per-option tip scenes, a paid weapon-slot expansion
/// (with a detour into the shop when stones are short), or an exit. On exit, the button that caused
/// it is exposed through SelectButtonId.
/// </summary>
public class VillageEnhanceMenuMain
{
    /// <summary>
    /// Result reported to the owner after the menu exits. StepMain maps the display menu's own
    /// button ids onto these values.
    /// </summary>
    public enum eBUTTON
    {
        NONE = 0,
        BACK,
        GACHA,
        WEP_UP,
        WEP_EVO,
        WEP_SOLD,
        ADD_SKILL,

        NUM
    };

    private enum eSTEP
    {
        NONE = 0,
        INIT,
        EXIT,
        MAIN,
        TIPS_DRAMA,
        TUTO_DRAMA,
        ADD_WEAPON_MAX,
        SHOP,

        NUM
    };

    private VillageMain m_Main;
    private VillageEnhanceMain m_Parent;
    private VillageInfoNetChargeWeaponMax m_NetChargeWepMax = null;

    private VillageEnhanceDispMainMenu m_DispMenu = null;
    private bool m_Enable;
    /// <summary>
    /// m_Step is the step running now and m_StepReq the step asked for. IsStepReq is true while a
    /// change is pending.
    /// </summary>
    private eSTEP m_Step, m_StepReq;
    /// <summary>
    /// m_StepCnt counts frames spent in the current step and is reset to -1 on each step change.
    /// m_StepSub is the sub-stage inside multi-stage steps.
    /// </summary>
    private int m_StepCnt = -1, m_StepSub;
    private eBUTTON m_SelectButtonId;

    private string m_TipsDrama = string.Empty;
    /// <summary>
    /// -1 means no tutorial clear is pending for the running tip scene.
    /// </summary>
    private int m_TutoId = -1;
    private bool m_TutoDramaFg = false;


    public VillageEnhanceMenuMain(VillageMain main, VillageEnhanceMain parent) {
        m_Main = main;
        m_Parent = parent;

	    // Created once and reused for every weapon-slot expansion request.
	    m_NetChargeWepMax = new VillageInfoNetChargeWeaponMax();
    }
    public bool Enable { get { return m_Enable; } }

    private bool IsStepReq { get { return (m_Step != m_StepReq); } }
    private bool IsFirstStep { get { return (m_StepCnt == 0); } }
    public Layout2TouchManager TouchMgr { get { return m_Main.TouchMgr; } }
    public VillageEnhanceDispMainMenu DispMenu{ get { return m_DispMenu; } }
    public eBUTTON SelectButtonId{ get { return m_SelectButtonId; } }
    //-----------------------------------------------
    // 遷移先で引き継ぐ必要のない場合はクリアを呼ぶ
    //-----------------------------------------------
    public void ContChangeScene() {
	    // Only drops references. m_Step, m_StepReq and m_Enable keep their values.
	    m_NetChargeWepMax = null;

        m_Main = null;
        m_Parent = null;
        m_DispMenu = null;
    }
    public void ContMain() {
        // A step requested during the previous frame takes effect here, so the requesting handler
        // finishes that frame unchanged.
        if(m_Step != m_StepReq) {
            m_Step = m_StepReq;
            m_StepCnt = -1;
        }

        // Because a change resets the count to -1, adding one here makes the first frame of a new
        // step 0, which is what IsFirstStep tests.
        Utility.AddCount(ref m_StepCnt, 1);     // 処理用カウント計算

        // After StepExit completes, m_Step is NONE and no case runs until InitStart is called
        // again.
        switch (m_Step) {
            case eSTEP.INIT: StepInit(); break;
            case eSTEP.EXIT: StepExit(); break;
            case eSTEP.MAIN: StepMain(); break;
            case eSTEP.TUTO_DRAMA: StepTutoDrama(); break;
            case eSTEP.TIPS_DRAMA: StepTipsDrama(); break;
            case eSTEP.ADD_WEAPON_MAX: StepAddWeaponMax(); break;
            case eSTEP.SHOP: StepShop(); break;
        }

        if(m_DispMenu != null) {
            // 派生先でDispMenuが削除されているかもしれない
            m_DispMenu.ContMain();
            m_DispMenu.ContDraw();
        }
    }
    public void ContGuiMain() {
        if(m_DispMenu != null) {
            m_DispMenu.ContOnGUI();
        }
    }
    /***********************************************************************************/
    /* メニュー
    /**********************************************************************************/
    // ビレッジステータスメインの設定
    public void InitStart() {
        // Ignored while already running.
        if (!Enable)
        {
            // The intro scene is played only while tutorial 15 is not yet marked done.
            m_TutoDramaFg = !ComTutorial.ChkTutoId(15);

            m_Step = eSTEP.INIT;
            m_StepReq = eSTEP.INIT;
            // StepInit is called directly with the count at 0, so its first-frame setup runs now.
            // On the next ContMain the step is unchanged and the count becomes 1, so the setup is
            // not repeated.
            m_StepCnt = 0;

            StepInit();
        }
    }
    // ビレッジステータスメインの終了
    public void SetFinish() {
        if (Enable)
        {
            // 現在の状態で終了させる
            m_Step = eSTEP.EXIT;
            m_StepReq = eSTEP.EXIT;
            m_StepCnt = 0;

            StepExit();
        }
    }
    // 初期化
    private void StepInit() {
        if (IsFirstStep)
        {
            m_DispMenu = new VillageEnhanceDispMainMenu(TouchMgr, Render2DManager.eLayer.BOTTOM);
            m_DispMenu.InitStart();
            m_DispMenu.DispEnable = true;
            // Touch stays off until StepMain's first frame, so no button can be pressed during the
            // fade-in or the intro scene.
            m_DispMenu.TouchEnable = false;

            m_Enable = true;

            UpdateCampaign();
        }

        // Polled every frame; the next step is chosen only once the fade-in reports true.
        if (Fader.FadeInNow(false)) {
            if (m_TutoDramaFg)
            {
                m_Parent.WelcomVoiceFg = false;
                m_StepReq = eSTEP.TUTO_DRAMA;
            }
            else
            {
                m_StepReq = eSTEP.MAIN;
            }

            if (m_Parent.WelcomVoiceFg)
            {
                m_Parent.WelcomVoiceFg = false;
            }
        }
    }
    // 終了
    private void StepExit() {
        // The display menu is kept until the fade-out reports done, and only then finished and
        // released.
        if (Fader.FadeOutNow(false)) {
            if(m_DispMenu != null) {
                m_DispMenu.SetFinish();
                m_DispMenu = null;
            }

            // NONE in both fields leaves ContMain with nothing to dispatch, and m_Enable false
            // lets InitStart start over.
            m_Step = m_StepReq = eSTEP.NONE;
            m_StepCnt = -1;
            m_StepSub = 0;

            m_Enable = false;
        }
    }

    private void StepMain() {
        if (IsFirstStep)
        {
            m_DispMenu.ResetButtonInfo();
            m_DispMenu.TouchEnable = true;
        }

        // The display menu's selection is checked every frame. Each exit case stores the matching
        // eBUTTON before asking for EXIT.
        switch(m_DispMenu.SelectButtonId)
        {
            case VillageEnhanceDispMainMenu.eBUTTON.BACK:
                m_SelectButtonId = eBUTTON.BACK;
                m_StepReq = eSTEP.EXIT;
                break;
            case VillageEnhanceDispMainMenu.eBUTTON.GACHA:
                m_SelectButtonId = eBUTTON.GACHA;
                m_StepReq = eSTEP.EXIT;
                break;
            // m_SelectButtonId is not changed, because this choice stays inside the menu.
            case VillageEnhanceDispMainMenu.eBUTTON.ADD_WEP_MAX:
                m_DispMenu.ResetButtonInfo();
                m_StepReq = eSTEP.ADD_WEAPON_MAX;
                break;

            case VillageEnhanceDispMainMenu.eBUTTON.SEL1:
                m_DispMenu.ResetButtonInfo();
                m_SelectButtonId = eBUTTON.WEP_UP;
                m_StepReq = eSTEP.EXIT;
                break;
            case VillageEnhanceDispMainMenu.eBUTTON.SEL2:
                m_DispMenu.ResetButtonInfo();
                m_SelectButtonId = eBUTTON.ADD_SKILL;
                m_StepReq = eSTEP.EXIT;
                break;
            case VillageEnhanceDispMainMenu.eBUTTON.SEL3:
                m_DispMenu.ResetButtonInfo();
                m_SelectButtonId = eBUTTON.WEP_EVO;
                m_StepReq = eSTEP.EXIT;
                break;
            case VillageEnhanceDispMainMenu.eBUTTON.SEL4:
                m_DispMenu.ResetButtonInfo();
                m_SelectButtonId = eBUTTON.WEP_SOLD;
                m_StepReq = eSTEP.EXIT;
                break;

            // Button info is deliberately not reset here, because StepTipsDrama reads the same
            // SelectButtonId on its first frame to pick the scene.
            case VillageEnhanceDispMainMenu.eBUTTON.SEL1_TIPS:
            case VillageEnhanceDispMainMenu.eBUTTON.SEL2_TIPS:
            case VillageEnhanceDispMainMenu.eBUTTON.SEL3_TIPS:
            case VillageEnhanceDispMainMenu.eBUTTON.SEL4_TIPS:
                m_StepReq = eSTEP.TIPS_DRAMA;
                break;

            default:
                // Any other pressed id is cleared and touch is turned back on, so unhandled
                // buttons do nothing.
                if(m_DispMenu.SelectButtonId != VillageEnhanceDispMainMenu.eBUTTON.NONE)
                {
                    m_DispMenu.ResetButtonInfo();
                    m_DispMenu.TouchEnable = true;
                }
                // Repeated on every idle frame, so the campaign popup follows the current value of
                // ComUser's campaign flag.
                UpdateCampaign();
                break;
        }
    }
    
    private void StepTutoDrama()
    {
        if (IsFirstStep)
        {
            m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);

            ComDrama.DramaStart("01_01_650", true, null, Render2DManager.eLayer.CEN_TOP);

            // Sub-stage 0 waits for the scene to end. Sub-stage 1 repeats the tutorial-clear call
            // each frame until it returns true, and only then shows the menu and moves to MAIN.
            m_StepSub = 0;
        }
        else
        {
            switch (m_StepSub)
            {
                case 0:
                    if (ComDrama.IsDramaPlayEnd())
                    {
                        ComDrama.DramaReset();
                        m_StepSub++;
                    }
                    break;
                case 1:
                    if(ComTutorial.ContAccessSetTutoClear(15))
                    {
                        m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                        m_StepReq = eSTEP.MAIN;
                    }
                    break;
            }
        }
    }

    private void StepTipsDrama()
    {
        if(IsFirstStep)
        {
            m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);

            // The tip button that led here picks both the scene and its tutorial id. For example,
            // SEL3_TIPS gives scene "01_01_653" with id 21.
            switch(m_DispMenu.SelectButtonId)
            {
                case VillageEnhanceDispMainMenu.eBUTTON.SEL1_TIPS:
                    m_TutoId = 19;
                    m_TipsDrama = "01_01_651";
                    break;
                case VillageEnhanceDispMainMenu.eBUTTON.SEL2_TIPS:
                    m_TutoId = 20;
                    m_TipsDrama = "01_01_652";
                    break;
                case VillageEnhanceDispMainMenu.eBUTTON.SEL3_TIPS:
                    m_TutoId = 21;
                    m_TipsDrama = "01_01_653";
                    break;
                case VillageEnhanceDispMainMenu.eBUTTON.SEL4_TIPS:
                    m_TutoId = 22;
                    m_TipsDrama = "01_01_654";
                    break;
            }
            ComDrama.DramaStart(m_TipsDrama, true, null, Render2DManager.eLayer.CEN_TOP);

            // When that tutorial is already marked, nothing needs to be sent, and -1 turns off the
            // clear request below.
            if(ComTutorial.ChkTutoId(m_TutoId))
            {
                m_TutoId = -1;
            }

            m_StepSub = 0;
        }
        else
        {
            switch(m_StepSub)
            {
                case 0:
                    // The clear is requested each frame until it returns true. On the frame it
                    // succeeds, the scene-end check is skipped and runs on a later frame.
                    if (m_TutoId != -1 && ComTutorial.ContAccessSetTutoClear(m_TutoId))
                    {
                        m_TutoId = -1;
                        return;
                    }
                    if (ComDrama.IsDramaPlayEnd())
                    {
                        ComDrama.DramaReset();
                        m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                        // Clears the tip selection so StepMain does not read it again.
                        m_DispMenu.ResetButtonInfo();
                        m_StepReq = eSTEP.MAIN;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 武器枠拡張
    /// </summary>
    private void StepAddWeaponMax()
    {
        ComAlart.eButton inputButton;
        int noMagicStone;
        if (IsFirstStep)
        {
            m_StepSub = 0;
        }

        // Sub-stages 0 to 5 cover confirm, stone check, request and result. Sub-stages 100 to 102
        // cover the shop detour for a stone shortage.
        if (m_StepSub == 0)
        {
            //武器枠が上限かどうか
            if (ComUser.OwnerWeaponMax < ParamCommon.WeaponAddLimit)
            {
                ComAlart.SetNormalSWindowYesNo(557, new object[] { ParamCommon.WeaponMaxUpNeedMagStone.ToString(), ParamCommon.WeaponAddSlotNum.ToString() });
            }
            else
            {
                ComAlart.SetNormalSSWindowOk(554, new object[0]);
            }

            ++m_StepSub;
        }
        else if (m_StepSub == 1)
        {
            inputButton = ComAlart.GetInputButton();
            switch (inputButton)
            {
                case ComAlart.eButton.CANCEL:
                case ComAlart.eButton.OK:
                    m_DispMenu.TouchEnable = true;
                    m_StepReq = eSTEP.MAIN;
                    break;
                case ComAlart.eButton.DECIDE:
                    ++m_StepSub;
                    break;
            }
        }
        else if (m_StepSub == 2)
        {
            // For example, with a cost of 100 and 30 stones left, the shortage dialog shows 70 and
            // the flow goes to sub-stage 100.
            if (ComUser.MagStoneRest >= ParamCommon.WeaponMaxUpNeedMagStone)
            {
                ++m_StepSub;
            }
            else
            {
                noMagicStone = ParamCommon.WeaponMaxUpNeedMagStone - ComUser.MagStoneRest;
                ComAlart.SetNormalSSWindowYesNo(558, new object[] { noMagicStone.ToString() });
                m_StepSub = 100;
            }
        }
        else if (m_StepSub == 3)
        {
            m_NetChargeWepMax.Request();

            ++m_StepSub;
        }
        else if (m_StepSub == 4)
        {
            // On success, the server's new stone count and weapon maximum replace the local
            // values, and a result notice is shown.
            if (m_NetChargeWepMax.ChkSuccess())
            {
                ComAlart.SetNormalSSWindowOk(559, new object[] { m_NetChargeWepMax.m_WeaponMax.ToString() });
                ComUser.MagStoneRest = m_NetChargeWepMax.m_MagicStone;
                ComUser.OwnerWeaponMax = m_NetChargeWepMax.m_WeaponMax;

                ++m_StepSub;
            }
            else if (m_NetChargeWepMax.ChkError())
            {
                switch (m_NetChargeWepMax.ResultCode)
                {
                    // These two codes show the server's message in a dialog and continue to
                    // sub-stage 5. Any other code opens the error page, and the sub-stage stays at
                    // 4.
                    case -20102:
                    case -20107:
                        ComAlart.SetNormalMWindowOk(0, new object[] { "ERROR\n\n" + m_NetChargeWepMax.ErrorMessage });
                        ++m_StepSub;
                        break;
                    default:
                        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetChargeWepMax.ResultCode, m_NetChargeWepMax.ErrorMessage, true);
                        break;
                }
            }
            else if (m_NetChargeWepMax.ChkFailed())
            {
                SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetChargeWepMax.ResultCode, m_NetChargeWepMax.ErrorMessage, true);
            }
        }
        else if (m_StepSub == 5)
        {
            switch (ComAlart.GetInputButton())
            {
                case ComAlart.eButton.OK:

                    m_DispMenu.TouchEnable = true;
                    m_StepReq = eSTEP.MAIN;

                    break;
            }
        }
        else if (m_StepSub == 100)
        {
            // DECIDE opens the shop for all types. CANCEL returns to the menu without buying.
            switch(ComAlart.GetInputButton())
            {
                case ComAlart.eButton.DECIDE:
                    ComUpdate.Instance.Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.NONE);
                    ++m_StepSub;
                    break;
                case ComAlart.eButton.CANCEL:
                    m_DispMenu.TouchEnable = true;
                    m_StepReq = eSTEP.MAIN;
                    break;
            }
        }
        else if (m_StepSub == 101)
        {
            if (ComUpdate.Instance.Shop.ChkShopOpen())
            {
                // The menu stays hidden while the shop is open.
                m_DispMenu.DispEnable = false;
                ++m_StepSub;
            }
        }
        else if (m_StepSub == 102)
        {
            if (!ComUpdate.Instance.Shop.ChkShopOpen())
            {
                m_DispMenu.DispEnable = true;
                // Going back to sub-stage 0 shows the confirmation again, so the stone check is
                // redone with the balance left after shopping.
                m_StepSub = 0;
            }
        }
    }

    /// <summary>
    /// ショップ通過
    /// </summary>
    private void StepShop()
    {
    }

    /// <summary>
    /// キャンペーン情報取得
    /// </summary>
    private void UpdateCampaign()
    {
        //ここでリセット
        m_DispMenu.SetPopDisp(VillageEnhanceDispMainMenu.eBUTTON.SEL1, string.Empty, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        // All four popups are cleared first, so a popup disappears once its campaign ends.
        m_DispMenu.SetPopDisp(VillageEnhanceDispMainMenu.eBUTTON.SEL2, string.Empty, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        m_DispMenu.SetPopDisp(VillageEnhanceDispMainMenu.eBUTTON.SEL3, string.Empty, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        m_DispMenu.SetPopDisp(VillageEnhanceDispMainMenu.eBUTTON.SEL4, string.Empty, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        //条件に合致した場合のみ表示
        if (ComUser.IsSkillLevelUpCampaign) { m_DispMenu.SetPopDisp(VillageEnhanceDispMainMenu.eBUTTON.SEL1, ComUser.SkillLevelUpCampaignMsg, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE); }

    }
}
