/// <summary>
/// Shows a character status panel with name, level, gender, weapon class, skill text, portrait and
/// an experience bar, plus an optional 3D model view. The constructor creates the screen, touch
/// manager, model viewer, sprite animation and a texture loader listing the atlases the layout
/// needs. SetDispReq resolves a character number from an owned character ID or a given number and
/// raises the display request. ContMain then waits for the textures, builds the layout units and
/// plays the open animation; each frame, ContUpdateMain refreshes the fields when the requested
/// character changes, handles the exit and model buttons and switches to and from the model view
/// through a fade. When the request is cleared, ContMain waits for the base animation and calls
/// SetFinish, which releases units and textures.
/// </summary>
public class ComDisp2DStatChara
{
    /// <summary>
    /// MODEL is consumed in ContUpdateMain; EXIT stays set until SetFinish resets it, so its
    /// handling repeats every frame.
    /// </summary>
    public enum eInputType
    {
        NONE = 0,
        EXIT,
        MODEL,
        NUM
    }

    private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.CEN_TOP;
    /// <summary>
    /// Unit names: BASE_NAME holds the panel, ANIM_BASE holds the animated frame, and ANIM_OPEN and
    /// ANIM_CLOSE are the animation sources used by SetAnime.
    /// </summary>
    private const string BASE_NAME = "-1";
    private const string ANIM_BASE = "UNIT_ANIM_BASE";
    private const string ANIM_OPEN = "UNIT_ANIM_OPEN";
    private const string ANIM_CLOSE = "UNIT_ANIM_CLOSE";

    private const string LABEL_TEXT_NAME = "l_name";
    private const string LABEL_TEXT_LEVEL = "l_level";
    private const string LABEL_TEXT_SEX = "l_sex";
    private const string LABEL_TEXT_CLASS = "l_class";
    private const string LABEL_TEXT_CHARA = "l_chara";
    private const string LABEL_TEXT_CHARADTL = "l_charadtl";
    private const string LABEL_TEXT_FLAVOR = "l_flavor";

    private const string LABEL_IMAGE_CHARA = "l_img_chara";
    private const string LABEL_IMAGE_CLASS1 = "l_img_class1";
    private const string LABEL_IMAGE_CLASS2 = "l_img_class2";
    private const string LABEL_IMAGE_SEX = "l_img_sex";

    Render2DManager.eLayer m_Layer = Render2DManager.eLayer.CEN_TOP;
    /// <summary>
    /// -1 means no owned character, so no owner is looked up and level and skill fall back to
    /// master data.
    /// </summary>
    long m_CharaId = -1;
    /// <summary>
    /// The display refreshes whenever the requested number differs from the shown one; -1 means
    /// none.
    /// </summary>
    int m_CharaNoDisp = -1;
    int m_CharaNoReq = -1;

    VillageDispWeaponModel m_CharaModel;
    nsComDisp2DScreen.Disp2DScreen2 m_InfoView;
    Layout2TouchManager m_TouchManager;
    SpriteAnime m_SpriteAnime;

    eInputType m_InputType;

    bool m_DispFg = false;
    bool m_DispReq = false;
    bool m_AnimFg = false;

    bool m_ModelDispFg = false;
    bool m_ModelDispReq = false;

    /// <summary>
    /// Indexed by character data number, from 0 to CharaNum inclusive, and used as the portrait
    /// image list.
    /// </summary>
    string[] m_CharaUVList;

    VillageTextureAssetLoader m_TALoader;

    public bool DispFg { get { return m_DispFg; } }
    public bool DispReq { get { return m_DispReq; } }
    public bool ModelDispFg { get { return m_ModelDispFg; } }

    public ComDisp2DStatChara()
    {
        m_CharaModel = new VillageDispWeaponModel();
        m_TouchManager = new Layout2TouchManager();
        m_InfoView = new nsComDisp2DScreen.Disp2DScreen2(m_TouchManager);
        m_SpriteAnime = new SpriteAnime();
        // The loader is named after this object; the four atlases and UV lists registered below
        // match the TexUVPath entries in InitFlashData, are loaded by LoadAndReference in ContMain
        // and released in SetFinish.
        m_TALoader = new VillageTextureAssetLoader(ToString());

        m_TouchManager.Enable = true;


        // テクスチャを読み込むかどうかのテーブルを作成
        m_TALoader.AddLoadLayoutTexture("info_unit_pack");
        m_TALoader.AddLoadLayoutTexture("common_unit_pack");
        m_TALoader.AddLoadLayoutTexture("ico_chr_a01_pack");
        m_TALoader.AddLoadLayoutTexture("ico_chr_a02_pack");
        m_TALoader.AddLoadLayoutUvList("info_unit_pack_uvlist");
        m_TALoader.AddLoadLayoutUvList("common_unit_pack_uvlist");
        m_TALoader.AddLoadLayoutUvList("ico_chr_a01_pack_uvlist");
        m_TALoader.AddLoadLayoutUvList("ico_chr_a02_pack_uvlist");
    }

    ~ComDisp2DStatChara()
    {
        m_InfoView = null;
        m_TouchManager = null;
    }


    /// <summary>
    /// Nothing to prepare here; the constructor creates the parts and InitFlashData builds the
    /// layout on display.
    /// </summary>
    public void InitStart() { }


    public void SetFinish()
    {
        // Also reached from ContMain at the end of the close path; EndReference and Unload balance
        // the LoadAndReference made at display start.
        m_SpriteAnime.Delete();
        m_TouchManager.Clear();
        m_InfoView.Clear();
        m_TALoader.EndReference();
        m_TALoader.Unload();

        if (m_ModelDispFg)
        {
            m_CharaModel.SetFinish();
            m_ModelDispFg = false;
        }

        m_InputType = eInputType.NONE;
        // Both numbers become -1, so no refresh runs until SetDispReq sets a new request.
        m_CharaNoDisp = -1;
        m_CharaNoReq = -1;
        m_DispFg = false;
        m_DispReq = false;
        m_ModelDispReq = false;
    }


    public void ContMain()
    {
        // Stays true here, so the SetDisp below shows the panel exactly when the model view is off
        // (true XOR true is false, true XOR false is true).
        bool EraseFg = true;
        if (m_DispFg == false)
        {
            if (m_DispReq == true)
            {
                // Polled every frame until the textures are ready; only then are the units built
                // and the open animation started.
                if (m_TALoader.LoadAndReference() == true)
                {
                    InitFlashData();

                    m_InputType = eInputType.NONE;

                    m_DispFg = true;
                    SetAnime(true);
                    m_InfoView.SetDisp(true);
                }
            }
        }
        else
        {
            if (m_DispReq == false)
            {
                // m_AnimFg is set by both the open and the close animation, so this waits for
                // whatever ANIM_BASE animation is playing before finishing; with an error page
                // pending, or with no animation started, the panel finishes at once.
                if (m_AnimFg == true && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
                {
                    if (m_InfoView.IsPlayAnime(ANIM_BASE) == false)
                    {
                        m_AnimFg = false;
                        SetFinish();
                    }
                }
                else
                {
                    SetFinish();
                }
            }
        }

        if (m_DispFg == true)
        {
            // The touch list is cleared before the update so this frame's buttons register afresh
            // before m_TouchManager.Update.
            m_TouchManager.TouchCheckListClear();

            ContUpdateMain();

            m_InfoView.SetDisp(m_ModelDispFg ^ EraseFg);
            // Advanced by the frame time, then drawn, every shown frame.
            m_InfoView.Update(AppEnv.GetFrameSec(), false, false);
            m_InfoView.Draw(false);

            m_TouchManager.Update();
        }
    }

    public void InitFlashData()
    {
        // The panel layout uses four atlases and the animation-off layout uses one; the on and
        // close layouts pass none, and the close path reads the same XML as the off layout.
        nsComDisp2DScreen.UnitLayoutPath resLayoutPath = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_sol_layout",
            new nsComDisp2DScreen.TexUVPath[] {
                new nsComDisp2DScreen.TexUVPath("info_unit_pack", "info_unit_pack_uvlist"),
                new nsComDisp2DScreen.TexUVPath("common_unit_pack", "common_unit_pack_uvlist"),
                new nsComDisp2DScreen.TexUVPath("ico_chr_a01_pack", "ico_chr_a01_pack_uvlist"),
                new nsComDisp2DScreen.TexUVPath("ico_chr_a02_pack", "ico_chr_a02_pack_uvlist")
            }
        );

        nsComDisp2DScreen.UnitLayoutPath animOffLayoutPath = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_anm_off_layout",
            new nsComDisp2DScreen.TexUVPath[] {
                new nsComDisp2DScreen.TexUVPath("info_unit_pack", "info_unit_pack_uvlist")
            }
        );

        nsComDisp2DScreen.UnitLayoutPath animOnLayoutPath = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_anm_on_layout", null);

        nsComDisp2DScreen.UnitLayoutPath animClosePath = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/info/info_anm_off_layout", null);

        string[] classTexList = new string[]
        {
            "icon_common_unit_kind_axe",
            "icon_common_unit_kind_sword",
            "icon_common_unit_kind_sheld",
            "icon_common_unit_kind_bow",
            "dummy",
            "icon_common_unit_kind_sword2"
        };

        string[] sexTexList = new string[] { "icon_common_unit_sol_male", "icon_common_unit_sol_female" };

        // Phase value passed when the panel and animation base units are created.
        const uint PHASE = 5;

        nsComDisp2DScreen.UnitLayout2 unitLayout;

        {
            // Created first because the animation base is attached to it below and SetLayer and
            // SetCharaParam look it up by BASE_NAME.
            unitLayout = m_InfoView.CreateUnit(BASE_NAME, new nsComDisp2DScreen.UnitLayoutResource(resLayoutPath), PHASE, m_Layer);

            //　ルートディスプレイ
            unitLayout.SetRootDisp(true);

            //　ルートタッチチェック
            unitLayout.SetTouchCheck(true);

            //共通閉じるボタン
            ComCommBtnCloseUnitLayout2 closeBtn
                = new ComCommBtnCloseUnitLayout2(m_InfoView);

            // The shared close button is built as its own unit and then attached at the
            // BTN_CLOSE_ATTACH view of the panel; tapping it calls ContCbButtonExit.
            closeBtn.CreateUnit("BTN_CLOSE",
                            -1, m_Layer, true, m_TouchManager,
                            ContCbButtonExit);

            string[] closeBtnPath = new string[2] { ("info_unit_sol_s"), ("common_hd_bt_close_s")};

            unitLayout.AddRefView
                ("BTN_CLOSE_ATTACH",
                closeBtnPath,
                nsComDisp2DScreen.UnitLayout2.eDISP.NONE);

            closeBtn.AddToUnit(BASE_NAME, "BTN_CLOSE_ATTACH");


            // Buttons fire on touch release and start visible.
            const ViewBase2.eTouchState C_TOUCH_TYPE = ViewBase2.eTouchState.TOUCH_UP;
            const nsComDisp2DScreen.UnitLayout2.eDISP C_START_DISP =
                nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;

            //　モデルボタン
            unitLayout.AddButtonEvent("BTN_MODEL",
                                            0,
                                            new string[3] { ("info_unit_sol_s"), ("btn_info_model"), ("btn") },
                                            C_TOUCH_TYPE,
                                            ContCbButtonModel,
                                            C_START_DISP);

            // Both class icons draw from classTexList; SetCharaParam picks the entry by the weapon
            // type value.
            unitLayout.AddImageCtrl(LABEL_IMAGE_CLASS1,
                                    new string[2] { ("info_unit_sol_s"), ("icon_common_unit_kind_1") },
                                    classTexList,
                                    0);

            unitLayout.AddImageCtrl(LABEL_IMAGE_CLASS2,
                                    new string[2] { ("info_unit_sol_s"), ("icon_common_unit_kind_2") },
                                    classTexList,
                                    0);

            // Entry 0 is the male icon and entry 1 the female icon, matching the index
            // SetCharaParam computes.
            unitLayout.AddImageCtrl(LABEL_IMAGE_SEX,
                                    new string[2] { ("info_unit_sol_s"), ("icon_common_unit_sol_male") },
                                    sexTexList,
                                    0);

            // A fixed level header; the null-text controls below are filled by SetCharaParam.
            unitLayout.AddTextCtrl("TXT_LV_HD",
                                    new string[2] { ("info_unit_sol_s"), ("tx_info_unit_sol_lv_hd") },
                                    "Lv.");

            unitLayout.AddTextCtrl(LABEL_TEXT_NAME,
                                    new string[2] { ("info_unit_sol_s"), ("tx_info_unit_sol_name") },
                                    null);

            unitLayout.AddTextCtrl(LABEL_TEXT_LEVEL,
                                    new string[2] { ("info_unit_sol_s"), ("tx_info_unit_sol_lv") },
                                    null);

            unitLayout.AddTextCtrl(LABEL_TEXT_SEX,
                                    new string[2] { ("info_unit_sol_s"), ("tx_info_unit_sol_gender") },
                                    null);

            unitLayout.AddTextCtrl(LABEL_TEXT_CLASS,
                                    new string[2] { ("info_unit_sol_s"), ("tx_info_unit_sol_kind") },
                                    null);

            unitLayout.AddTextCtrl(LABEL_TEXT_CHARA,
                                    new string[2] { ("info_unit_sol_s"), ("tx_info_unit_sol_chara") },
                                    null);

            unitLayout.AddTextCtrl(LABEL_TEXT_CHARADTL,
                                    new string[2] { ("info_unit_sol_s"), ("tx_info_unit_sol_chara_dtl") },
                                    null);

            unitLayout.AddTextCtrl(LABEL_TEXT_FLAVOR,
                                    new string[2] { ("info_unit_sol_s"), ("tx_info_unit_sol_flavor") },
                                    null);

            // The skill detail text uses rich color markup.
            unitLayout.SetTextCtrlUseRichColor2(LABEL_TEXT_CHARADTL);

            //キャラのUV

            m_CharaUVList = new string[ParamCommon.CharaNum + 1];

            // Each name is "ico_chr" followed by the character's texture ID, so the portrait index
            // equals the character data number.
            for (int i = 0; i <= ParamCommon.CharaNum; i++)
            {
                ParamChara TmpChara = ParamCommon.GetCharaFromDataNo(i);

                m_CharaUVList[i] = "ico_chr" + TmpChara.GetCharaTextureId();
            }

            unitLayout.AddImageCtrl(LABEL_IMAGE_CHARA,
                                    new string[2] { ("info_unit_sol_s"), ("dummy_info_unit_sol") },
                                    m_CharaUVList,
                                    0);

            m_InfoView.SetDisp(true);
            m_InfoView.SetTouchCheck(true);

            // This animation drives the experience bar; SetCharaParam sets its frame from the
            // level progress.
            m_SpriteAnime.SetAnime(0, nsCOMMON_UNIT.common_unit_anm_data.AnmList, 12);
            m_SpriteAnime.UseAnimeMatrix = true;

            SwfView2 bar = unitLayout.GetViewBase(new string[2] { ("info_unit_sol_s"), ("common_unit_bar_sol") }) as SwfView2;
            bar.Sprite = m_SpriteAnime;
            bar.SetDisp(true);
        }
        {
            // The animated frame unit is attached under the panel's info_main_anm view; the open
            // and close units only provide animations for SetAnime.
            unitLayout = m_InfoView.CreateUnit(ANIM_BASE, new nsComDisp2DScreen.UnitLayoutResource(animOffLayoutPath), PHASE, m_Layer);

            //　ルートディスプレイ
            unitLayout.SetRootDisp(true);

            //　ルートタッチチェック
            unitLayout.SetTouchCheck(true);

            m_InfoView.AddUnit(ANIM_BASE, new string[1] { ("info_main_anm") }, m_InfoView.GetUnit(BASE_NAME), true);
            m_InfoView.CreateUnit(ANIM_OPEN, new nsComDisp2DScreen.UnitLayoutResource(animOnLayoutPath));
            m_InfoView.CreateUnit(ANIM_CLOSE, new nsComDisp2DScreen.UnitLayoutResource(animClosePath));
        }
    }
    private void ContCbButtonExit(Layout2TouchInfo info)
    {
        // Starts the close animation; ContUpdateMain then drops the display request unless the
        // model view is showing.
        m_InputType = eInputType.EXIT;
        SetAnime(false);
    }

    private void ContCbButtonModel(Layout2TouchInfo info)
    {
        m_InputType = eInputType.MODEL;
    }

    private void SetCharaParam()
    {
        // The request is copied before the negative check, so a negative number is also marked as
        // handled and not retried every frame.
        m_CharaNoDisp = m_CharaNoReq;
        if (m_CharaNoDisp < 0) return;

        nsComDisp2DScreen.UnitLayout2 unitLayout = m_InfoView.GetUnit(BASE_NAME);

        OwnerChara TmpOwner
            = (m_CharaId == -1) ? null : ComUser.GetCharaIdToOwnerChara(m_CharaId);

        ParamChara TmpChara = ParamCommon.GetCharaFromDataNo(m_CharaNoDisp);
        string strWork;
        int iWork;

        unitLayout.SetTextCtrlTextData(LABEL_TEXT_NAME, TmpChara.GetName());

        //武器タイプ

        int[] weaponType = new int[] {
            (int)ParamCommon.eWeaponType.WEP_TYPE_0,
            (int)ParamCommon.eWeaponType.WEP_TYPE_1,
            (int)ParamCommon.eWeaponType.WEP_TYPE_2,
            (int)ParamCommon.eWeaponType.WEP_TYPE_3,
            (int)ParamCommon.eWeaponType.WEP_TYPE_5
        };

        // Picks the first type in list order with a weapon skill above zero; WEP_TYPE_4 is not
        // checked, and 0 stays if none match.
        int weaponTypePriority = 0;

        for (int i = 0; i < weaponType.Length; i++)
        {
            if (TmpChara.GetWeaponSkill(weaponType[i]) > 0)
            {
                weaponTypePriority = weaponType[i];

                break;
            }
        }

        unitLayout.SetImageCtrlNo(LABEL_IMAGE_CLASS1, weaponTypePriority);
        unitLayout.SetImageCtrlNo(LABEL_IMAGE_CLASS2, weaponTypePriority);

        // Owned characters show their current level, others show the LEVEL_START param;
        // LEVEL_MAX follows after a slash, e.g. "12/50".
        if (TmpOwner != null) {
            strWork = TmpOwner.Level.ToString();
        } else {
            strWork = TmpChara.GetParam(ParamChara.LEVEL_START).ToString();
        }

        iWork = TmpChara.GetParam(ParamChara.LEVEL_MAX);
        strWork += "/" + iWork.ToString();

        unitLayout.SetTextCtrlTextData(LABEL_TEXT_LEVEL, strWork);

        // CHARA_KIND 1 gives index 0 (male icon and first label); any other value gives 1.
        iWork = TmpChara.GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND) == 1 ? 0 : 1;
        unitLayout.SetImageCtrlNo(LABEL_IMAGE_SEX, iWork);

        strWork = (iWork == 0) ? "男" : "女";
        unitLayout.SetTextCtrlTextData(LABEL_TEXT_SEX, strWork);

        // Maps the chosen weapon type to a COMMON message ID: types 0, 1, 2, 3 and 5 give 21, 22,
        // 23, 24 and 25, anything else 0.
        iWork = weaponTypePriority == (int)ParamCommon.eWeaponType.WEP_TYPE_0 ? 21 :
                weaponTypePriority == (int)ParamCommon.eWeaponType.WEP_TYPE_1 ? 22 :
                weaponTypePriority == (int)ParamCommon.eWeaponType.WEP_TYPE_3 ? 24 :
                weaponTypePriority == (int)ParamCommon.eWeaponType.WEP_TYPE_2 ? 23 :
                weaponTypePriority == (int)ParamCommon.eWeaponType.WEP_TYPE_5 ? 25 : 0;
        unitLayout.SetTextCtrlTextData(LABEL_TEXT_CLASS, ComMessage.GetText(
            ComMessage.eMesData.COMMON, iWork, new object[] { string.Empty }));

        ParamSkill TmpSkill = ParamCommon.GetSkill(TmpChara.GetParam(ParamChara.SKILL_ID));

        unitLayout.SetTextCtrlTextData(LABEL_TEXT_CHARA, TmpSkill.GetName());

        // Skill text uses the owner's level, or 0 for an unowned character.
        strWork = TmpSkill.GetInfoText(TmpOwner != null ? TmpOwner.Level : 0, true, 0, null);
        unitLayout.SetTextCtrlTextData(LABEL_TEXT_CHARADTL, strWork);

        unitLayout.SetTextCtrlTextData(LABEL_TEXT_FLAVOR, TmpChara.GetInfoText());

        unitLayout.SetImageCtrlNo(LABEL_IMAGE_CHARA, m_CharaNoDisp);

        // The bar position is the fraction of the current level: if AddExp writes 12.4 for a
        // level-12 owner, 0.4 remains; unowned characters show 0.
        float[] exp_per = new float[2] { 0.0f, 0.0f };

        if (TmpOwner != null) {
            TmpOwner.AddExp(0, exp_per);
            exp_per[0] -= TmpOwner.Level;
        }

        m_SpriteAnime.PlayPerFrameFromLabel(0, 1, exp_per[0]);
    }

    /// <summary>
    /// Both params are reduced modulo 10000 with C# remainder, so 12345 becomes 2345 and -1 stays
    /// -1; only non-negative ones are formatted in, and if both are negative the string is returned
    /// unchanged.
    /// </summary>
    private string MakeCharaSkillInfoText(string str, int param1, int param2)
    {
        param1 %= 10000;
        param2 %= 10000;

        if (param1 >= 0 && param2 >= 0)
        {
            str = string.Format(str, param1, param2);
        }
        else if (param1 >= 0)
        {
            str = string.Format(str, param1);
        }
        else if (param2 >= 0)
        {
            str = string.Format(str, param2);
        }

        return str;
    }

    private void ContUpdateMain()
    {
        // A changed request triggers a full refresh of all fields.
        if (m_CharaNoReq != m_CharaNoDisp)
        {
            SetCharaParam();
        }

        // Exit or a pending error page drops the display request only while the model view is off,
        // so exiting from the model view waits until it closes.
        if (m_InputType == eInputType.EXIT || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
        {
            if (m_ModelDispFg == false)
            {
                SetEraseReq();
            }
        }

        if (m_InputType == eInputType.MODEL)
        {
            // Only starts a model view when none is showing; the input is cleared so the request
            // is made once.
            if (m_ModelDispFg == false)
            {
                m_ModelDispReq = true;
                m_InputType = eInputType.NONE;
            }
        }




        if (m_ModelDispFg == true)
        {
            m_CharaModel.ContMain();

            // When the model view reports it is done, the screen fades back in and the panel
            // becomes visible again through the XOR in ContMain.
            if (m_CharaModel.ChkDispFinish() == true)
            {
                Fader.StartFadeIn();

                m_ModelDispReq = false;
                m_ModelDispFg = false;
            }
        }
        else
        {
            if (m_ModelDispReq == true)
            {
                // Fade-out is requested every frame until it completes; then the model view starts
                // with the shown character number.
                Fader.StartFadeOut();
                if (Fader.ChkFadeOut() == true)
                {
                    m_CharaModel.InitStart(-1, m_CharaNoDisp, true);
                    m_ModelDispFg = true;
                }
            }
        }
    }

    //外部要求 true: 表示 false: 表示できない
    public bool SetDispReq(long chara_id, bool my_fg = false, int chara_no = -1)
    {
        // An ID of 0 or more takes the owned character's number and needs that owner to exist;
        // otherwise chara_no is used, so SetDispReq(-1, false, 3) shows data number 3 as unowned.
        // A negative result returns false and raises no request.
        m_CharaId = chara_id;

        if (m_CharaId >= 0)
        {
            OwnerChara TmpOwner = ComUser.GetCharaIdToOwnerChara(m_CharaId);
            m_CharaNoReq = TmpOwner.CharaNo;
        }
        else
        {
            m_CharaNoReq = chara_no;
        }

        if (m_CharaNoReq >= 0)
        {
            m_DispReq = true;

            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetEraseReq()
    {
        // ContMain then runs the close path on a following frame.
        m_DispReq = false;
    }

    public void SetLayer(Render2DManager.eLayer layer)
    {
        m_Layer = layer;

        // Null before the units exist; m_LayoutBase is then just stored and applied when
        // InitFlashData builds the units.
        nsComDisp2DScreen.UnitLayout2 unitLayout = m_InfoView.GetUnit(BASE_NAME, false);

        if (unitLayout != null)
        {
            unitLayout.SetRootLayer(m_Layer);
        }
    }

    private void SetAnime(bool open)
    {
        if (open)
        {
            // Both directions blend over 0.15 and set m_AnimFg, which the close path in ContMain
            // waits on.
            m_InfoView.SetAnime(ANIM_BASE, ANIM_OPEN, 0.15f);
            ComSound.PlaySe(ComSound.eSeList.WINDOW_OPEN);
        }
        else
        {
            m_InfoView.SetAnime(ANIM_BASE, ANIM_CLOSE, 0.15f);
            ComSound.PlaySe(ComSound.eSeList.WINDOW_CLOSE);
        }

        m_AnimFg = true;
    }

    //装備欄で使用
    public bool ChkCharaStatusDisp(bool check_req)
    {
        // With check_req true, a request not yet displayed also counts as showing.
        return (check_req == true) ? (m_DispFg || m_DispReq) : (m_DispFg);
    }
}
