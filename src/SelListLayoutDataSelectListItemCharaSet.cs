#if true // Layoutの更新
public class SelListLayoutDataSelectListItemCharaSet : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "SelListLayoutDataSelectListItemCharaSet";

    private LayoutScreen m_LayoutScreen;
    private ISelListLayoutDataSelectListItemCharaSet m_CallBack;
    private SelListTool.SelListWorkData m_WorkData;
    private LayoutDataWeaponAndChara m_LayoutData_WeaponAndChara;
    private SelListLayoutDataSelectListMenu m_Parent;

    private LayoutAbsolute m_Root_LayoutAbsolute;
    private LayoutImageView m_Bg_LayoutImageView;

    private LayoutAbsolute m_StateA_LayoutAbsolute;
    private LayoutTextView m_StateA_CharaName_LayoutTextView;
    private LayoutTextView m_StateA_CharaLevel_LayoutTextView;

    private LayoutAbsolute m_StateB1_LayoutAbsolute;
    private LayoutTextView m_StateB1_CharaInfo_LayoutTextView;
    private LayoutImageView m_StateB1_Back_LayoutimageView;

    private LayoutAbsolute m_StateB2_LayoutAbsolute;
    private LayoutImageView m_StateB2_WeaponKind_LayoutImageView;
    private LayoutTextView m_StateB2_WeaponName_LayoutTextView;
    private LayoutImageView m_StateB2_Cost_LayoutImageView;
    private LayoutImageNumber m_StateB2_Cost_LayoutImageNumber;

    private LayoutAbsolute m_StateC_LayoutAbsolute;
    private LayoutTextView m_StateC_Attack_LayoutTextView;
    private LayoutImageView m_StateC_Attack_LayoutImageView;
    private LayoutTextView m_StateC_Hp_LayoutTextView;
    private LayoutImageView m_StateC_Hp_LayoutImageView;
    private LayoutTextView m_StateC_Defence_LayoutTextView;
    private LayoutImageView m_StateC_Defence_LayoutImageView;

    private LayoutAbsolute m_SkillA_LayoutAbsolute;
    private LayoutImageView m_SkillA_Bg;
    private LayoutImageView[] m_SkillA_LearnIcon_LayoutImageView;
    private LayoutImageView m_SkillA_SkillTypeIcon_LayoutImageView;
    private LayoutTextView m_SkillA_SkillName_LayoutTextView;
    private LayoutTextView m_SkillA_SkillLevel_LayoutTextView;
    private LayoutImageView m_SkillA_LevelIcon_LayoutImageView;

    private LayoutAbsolute m_SkillB_LayoutAbsolute;
    private LayoutImageView[] m_SkillB_LearnIcon_LayoutImageView;
    private LayoutImageView m_SkillB_SkillTypeIcon_LayoutImageView;
    private LayoutTextView m_SkillB_SkillName_LayoutTextView;
    private LayoutTextView m_SkillB_SkillLevel_LayoutTextView;
    private LayoutImageView m_SkillB_LevelIcon_LayoutImageView;

    private LayoutAbsolute m_SkillC_LayoutAbsolute;
    private LayoutImageView[] m_SkillC_LearnIcon_LayoutImageView;
    private LayoutImageView m_SkillC_SkillTypeIcon_LayoutImageView;
    private LayoutTextView m_SkillC_SkillName_LayoutTextView;
    private LayoutTextView m_SkillC_SkillLevel_LayoutTextView;
    private LayoutImageView m_SkillC_LevelIcon_LayoutImageView;

    private LayoutTextView m_GuideText_LayoutTextView;
    private LayoutImageButton m_Info_LayoutImageButton;
    private LayoutImageButton m_ListItem_LayoutImageButton;

    private LayoutImageView m_StateIcon_Waku_LayoutImageView;
    private LayoutImageView m_StateIcon_LayoutImageView;

    private int m_ParentIndex = -1;
    private int m_Data_ListIndex = -1;
    
    public SelListLayoutDataSelectListItemCharaSet(SelListTool.SelListWorkData a_workdata, SelListLayoutDataSelectListMenu a_parent, int a_index
        , ISelListLayoutDataSelectListItemCharaSet a_callback
        , Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;
        m_Parent = a_parent;

        m_ParentIndex = a_index;

        InitSetFinishClear();

        m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

        m_CallBack = a_callback;
        
        m_LayoutData_WeaponAndChara = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
        m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara
            , null, null
            , new string[] { "sel_list_sub_unit_sol", "sel_list_slot_unit" }
            );


        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);

    }

    private void InitSetFinishClear()
    {
        m_Data_ListIndex = -1;
        InstanceDeleter.SetFinish(ref m_Root_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);

        InstanceDeleter.SetFinish(ref m_StateA_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_StateA_CharaName_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_StateA_CharaLevel_LayoutTextView);

        InstanceDeleter.SetFinish(ref m_StateB1_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_StateB1_CharaInfo_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_StateB1_Back_LayoutimageView);

        InstanceDeleter.SetFinish(ref m_StateB2_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_StateB2_WeaponKind_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_StateB2_WeaponName_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_StateB2_Cost_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_StateB2_Cost_LayoutImageNumber);

        InstanceDeleter.SetFinish(ref m_StateC_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_StateC_Attack_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_StateC_Attack_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_StateC_Hp_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_StateC_Hp_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_StateC_Defence_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_StateC_Defence_LayoutImageView);

        InstanceDeleter.SetFinish(ref m_SkillA_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_SkillA_Bg);
        InstanceDeleter.SetFinish(ref m_SkillA_LearnIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_SkillA_SkillTypeIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_SkillA_SkillName_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SkillA_SkillLevel_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SkillA_LevelIcon_LayoutImageView);

        InstanceDeleter.SetFinish(ref m_SkillB_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_SkillB_LearnIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_SkillB_SkillTypeIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_SkillB_SkillName_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SkillB_SkillLevel_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SkillB_LevelIcon_LayoutImageView);

        InstanceDeleter.SetFinish(ref m_SkillC_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_SkillC_LearnIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_SkillC_SkillTypeIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_SkillC_SkillName_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SkillC_SkillLevel_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SkillC_LevelIcon_LayoutImageView);

        InstanceDeleter.SetFinish(ref m_GuideText_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_Info_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);

        InstanceDeleter.SetFinish(ref m_StateIcon_Waku_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_StateIcon_LayoutImageView);
    }

    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;
    }

    //終了処理
    public void SetFinish()
    {
        m_LayoutScreen.SetFinish();
        InitSetFinishClear();
    }

    //入力できる状態にする、出来ない状態にするセット
    public void SetInput(bool a_flag)
    {
        m_LayoutScreen.SetInput(a_flag);
    }

    //連続タップ防止処理
    public void SetMustDisableEvent(bool a_flag)
    {
        m_LayoutScreen.SetMustDisableEvent(a_flag);
    }

    public int GetParentIndex()
    {
        return m_ParentIndex;
    }

    //初期化処理開始
    public void InitStart()
    {
        InitSetFinishClear();

        //SetGuiをOffにしておくと自動で aLayoutScreen.SetGui で Setされる
        m_LayoutScreen.InitStart("sel_list_sub_sol_layout"
            , new string[] { "sel_list_pack", "common_unit_pack" }
            , new string[] { "sel_list_pack_uvlist" , "common_unit_pack_uvlist" }
            , LayoutScreen.GuiType.Off);

        m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);

        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName + "." + m_ParentIndex.ToString());

        m_Data_ListIndex = -1;

        //武器やキャラがない場合の分も区別するために統合　通常時
        m_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_sub_unit_sol", true);
        m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_unit_sol", "parts_sel_list_fr_sol", false);

        //武器やキャラがない場合の分も区別するために統合　通常以外の時
        m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_set_cost", false);

        m_StateA_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_set_sol_00", true);
        m_StateA_CharaName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_sub_unit_sol", "tx_sol_name", true);
        m_StateA_CharaLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_sub_unit_sol", "tx_sol_lv", true);

        m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_aegis_00", "icon_common_unit_lock",false);
        m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_aegis_00", "icon_common_unit_unlock", false);

        m_StateB1_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_set_sol_01", true);
        m_StateB1_CharaInfo_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_sol_01", "tx_sol_chara", true);
        m_StateB1_Back_LayoutimageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_sol_01", "parts_sel_list_back_sol_01", true);

        m_StateB2_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_set_aegis_01", true);
        m_StateB2_WeaponKind_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_aegis_01", "icon_common_unit_kind_s", false);
        m_StateB2_WeaponName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_aegis_01", "tx_aegis_name", false);
        m_StateB2_Cost_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_aegis_01", "icon_common_unit_cost", true);
        m_StateB2_Cost_LayoutImageNumber = m_LayoutScreen.CreateLayoutImageNumber(null, null, "sel_list_set_aegis_01"
            , new string[] { "common_unit_fig_c_1", "common_unit_fig_c_2", "common_unit_fig_c_3" }
            , StaticTexturePackage.GetLayoutUvTextureData("common_unit_fig_x")
            , true
            );
        m_StateC_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_set_st", true);
        m_StateC_Attack_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_st", "tx_atk", true);
        m_StateC_Attack_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_st", "icon_common_unit_st_atk", true);
        m_StateC_Hp_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_st", "tx_vit", true);
        m_StateC_Hp_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_st", "icon_common_unit_st_vit", true);
        m_StateC_Defence_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_st", "tx_def", true);
        m_StateC_Defence_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_st", "icon_common_unit_st_def", true);

        m_SkillA_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_set_skill_1", false);
        m_SkillA_Bg = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_unit_sol", "parts_sel_list_back_blank_00", false);
        m_SkillA_LearnIcon_LayoutImageView = new LayoutImageView[2];
        m_SkillA_LearnIcon_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillA_LayoutAbsolute, null, "icon_common_unit_skill_00", false);
        m_SkillA_LearnIcon_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillA_LayoutAbsolute, null, "icon_common_unit_skill_01", false);
        m_SkillA_SkillTypeIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, m_SkillA_LayoutAbsolute, null, "icon_common_unit_skill", false);
        m_SkillA_SkillName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillA_LayoutAbsolute, null, "tx_skill_name", true);
        m_SkillA_SkillLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillA_LayoutAbsolute, null, "tx_skill_lv", true);
        m_SkillA_LevelIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_skill_1", "hd_sel_list_lv", true);

        m_SkillB_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_set_skill_2", false);
        m_SkillB_LearnIcon_LayoutImageView = new LayoutImageView[2];
        m_SkillB_LearnIcon_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillB_LayoutAbsolute, null, "icon_common_unit_skill_00", false);
        m_SkillB_LearnIcon_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillB_LayoutAbsolute, null, "icon_common_unit_skill_01", false);
        m_SkillB_SkillTypeIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, m_SkillB_LayoutAbsolute, null, "icon_common_unit_skill", false);
        m_SkillB_SkillName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillB_LayoutAbsolute, null, "tx_skill_name", true);
        m_SkillB_SkillLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillB_LayoutAbsolute, null, "tx_skill_lv", true);
        m_SkillB_LevelIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_skill_2", "hd_sel_list_lv", true);

        m_SkillC_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_set_skill_3", false);
        m_SkillC_LearnIcon_LayoutImageView = new LayoutImageView[2];
        m_SkillC_LearnIcon_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillC_LayoutAbsolute, null, "icon_common_unit_skill_00", false);
        m_SkillC_LearnIcon_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillC_LayoutAbsolute, null, "icon_common_unit_skill_01", false);
        m_SkillC_SkillTypeIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, m_SkillC_LayoutAbsolute, null, "icon_common_unit_skill", false);
        m_SkillC_SkillName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillC_LayoutAbsolute, null, "tx_skill_name", true);
        m_SkillC_SkillLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillC_LayoutAbsolute, null, "tx_skill_lv", true);
        m_SkillC_LevelIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_skill_3", "hd_sel_list_lv", true);

        m_GuideText_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_sub_unit_sol", "tx_sol_guide", true);

        m_Info_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, m_Root_LayoutAbsolute, "btn_sel_list_info", "btn", true, cbButtonCharaInfo, null, "INFO_" + m_ParentIndex.ToString());
        m_Info_LayoutImageButton.SetTranceParentColorFlag(false);

        m_ListItem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, m_Root_LayoutAbsolute, "btn_sel_list_s", "btn", true, cbButtonListItemNone
            , new CallBackSoundData(ComSound.eSeList.YES), "LISTITEM_" + m_ParentIndex.ToString());
        m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();
        m_ListItem_LayoutImageButton.RegToLayoutItemCollector(s_MyClassName + "." + m_ParentIndex.ToString() + ".ListItemButton");

        m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_unit_sol", "parts_sel_list_fr_off", false);
        m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_unit_sol", "sel_list_slot_unit", true);
        m_StateIcon_Waku_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_unit_sol", "parts_sel_list_fr_self", false);
        m_StateIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_unit_sol", "parts_sel_list_cur", false);
        m_StateIcon_LayoutImageView.SetTranceParentColorFlag(false);
    }

    //初期化処理中かどうか
    public bool IsInitNow()
    {
        return m_LayoutScreen.IsInitNow();
    }

    //終了処理開始
    public void DisableStart(bool a_fadeout, int a_delay_count)
    {
        m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
    }

    //終了処理中かどうか
    public bool IsDisableNow()
    {
        return m_LayoutScreen.IsDisableNow();
    }

    //更新処理
    public void ContGuiMain()
    {
        m_LayoutScreen.ContGuiMain();
    }

    public void ContMain(bool a_uic_flag)
    {
        bool flag_uic = (a_uic_flag);
        bool is_init_active = false;
        switch (m_LayoutScreen.GetContMainState(ref is_init_active))
        {
            case LayoutScreen.ContMainState.InitNow:
                if (!is_init_active)
                {
                    m_LayoutScreen.SetContMainState_EndInit();
                }
                break;

            case LayoutScreen.ContMainState.DisableNow:
                if (!is_init_active)
                {
                    m_LayoutScreen.SetContMainState_EndDisable();
                }
                break;

            case LayoutScreen.ContMainState.DispNow:
                {
                    SelListTool.CharaPanel charapanel = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_CharaPanel;
                    LayoutParam_WeaponAndChara work = charapanel.m_Param_WAC;
                    if (work.m_WeaponMasterId < 0)
                    {
                        if (work.m_Chara_ExistPairWeapon)
                        {
                            m_GuideText_LayoutTextView.SetRitchTextMode();
                            m_GuideText_LayoutTextView.SetColor("BLACK");
                        }
                        else
                        {
                            m_GuideText_LayoutTextView.SetRitchTextMode();
                            m_GuideText_LayoutTextView.SetColor("RED");
                        }
                    }
                }
                break;
        }

        m_LayoutScreen.ContMain(flag_uic, true);
    }

    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        if (a_eventname == "GetCommand_01_01_280_B_GrayLock")
        {
            if (m_Data_ListIndex >= 0)
            {
                if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_CharaPanel.m_Param_WAC.m_WeaponMasterId < 0
                    && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_CharaPanel.m_Param_WAC.m_CharaMasterId >= 0)
                {
                    m_Info_LayoutImageButton.SetGrayLockMode(true);
                    return true;
                }
            }
            m_Root_LayoutAbsolute.SetColor("GRAY");
            m_ListItem_LayoutImageButton.SetGrayLockMode(true);
            m_Info_LayoutImageButton.SetGrayLockMode(true);
        }
        return true;
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }

    public void SetDisp_StateChange()
    {
        m_SkillA_Bg.SetEnable(false);
        m_SkillA_LayoutAbsolute.SetEnable(false);
        m_SkillB_LayoutAbsolute.SetEnable(false);
        m_SkillC_LayoutAbsolute.SetEnable(false);
        m_StateA_LayoutAbsolute.SetEnable(false);
        m_StateB1_LayoutAbsolute.SetEnable(false);
        m_StateB2_LayoutAbsolute.SetEnable(false);
        m_StateC_LayoutAbsolute.SetEnable(false);
        m_GuideText_LayoutTextView.SetEnable(false); 
        m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
        
        if (m_WorkData.m_PanelData != null)
        {
            switch (m_WorkData.m_PanelState)
            {
                case 0:
                    m_StateA_LayoutAbsolute.SetEnable(true);
                    m_StateB1_LayoutAbsolute.SetEnable(true);
                    m_StateB2_LayoutAbsolute.SetEnable(true); 
                    m_StateC_LayoutAbsolute.SetEnable(true); 
                    m_GuideText_LayoutTextView.SetEnable(true);
                    m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
                    break;
                case 1:
                    m_SkillA_Bg.SetEnable(true);
                    m_SkillA_LayoutAbsolute.SetEnable(true);
                    m_SkillB_LayoutAbsolute.SetEnable(true);
                    m_SkillC_LayoutAbsolute.SetEnable(true);
                    m_GuideText_LayoutTextView.SetEnable(false);
                    break;
            }
        }
    }

    /// <summary>
    /// データセット処理1
    /// </summary>
    /// <param name="a_disp"></param>
    public void SetDisp_Item(bool a_disp, int a_data_listindex)
    {
        if (!a_disp)
        {
            m_LayoutScreen.SetDispOff();
        }
        else
        {
            if (m_LayoutScreen.SetDisp())
            {
                m_LayoutScreen.SetInput(true);
            }
        }

        if (a_disp)
        {
            m_Data_ListIndex = a_data_listindex;

            // 各LayoutParameter用の変数へデータセット
            SelListTool.CharaPanel charapanel = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_CharaPanel;
            LayoutParam_WeaponAndChara work = charapanel.m_Param_WAC;


            m_Root_LayoutAbsolute.SetEnable(true);

            if (work.m_WeaponMasterId >= 0)
            {
                m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"), work.m_Weapon_Rarity, true);
            }
            else
            {
                m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"), 10L, true);
            }
            m_Bg_LayoutImageView.SetEnable(true);

            if (work.m_CharaMasterId >= 0)
            {
                m_StateA_CharaName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_CharaName", new object[] { work.m_Chara_Name });
            }
            else
            {
                m_StateA_CharaName_LayoutTextView.SetTextFormat(true, "---");
            }

            m_StateA_CharaLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_CharaLevel", new object[] { work.m_Chara_Level });

            if (work.m_WeaponMasterId >= 0 || work.m_CharaMasterId < 0)
            {
                m_StateB1_Back_LayoutimageView.SetEnable(false);
                m_StateB1_CharaInfo_LayoutTextView.SetEnable(false);

                m_StateB2_WeaponKind_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_s_xxx"), work.m_Chara_Kind, true);
                m_StateB2_WeaponName_LayoutTextView.SetEnable(true);
                m_StateB2_WeaponName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponName", new object[] { work.m_Weapon_Name, work.m_Weapon_RankPoint });
                m_StateB2_Cost_LayoutImageView.SetEnable(true);
                m_StateB2_Cost_LayoutImageNumber.SetNumber(work.m_Weapon_Cost);
            }
            else
            {
                m_StateB1_Back_LayoutimageView.SetEnable(true);
                m_StateB1_CharaInfo_LayoutTextView.SetEnable(true);
                m_StateB1_CharaInfo_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_CharaInfo", new object[] { work.m_Chara_Info });

                m_StateB2_WeaponKind_LayoutImageView.SetEnable(false);
                m_StateB2_WeaponName_LayoutTextView.SetEnable(false);
                m_StateB2_Cost_LayoutImageView.SetEnable(false);
                m_StateB2_Cost_LayoutImageNumber.SetEnable(false);
            }

            if (work.m_WeaponMasterId >= 0)
            {
                m_StateC_Attack_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponAttack", new object[] { work.m_Weapon_Attack });
                m_StateC_Attack_LayoutImageView.SetEnable(true);
                m_StateC_Hp_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponHp", new object[] { work.m_Weapon_Hp });
                m_StateC_Hp_LayoutImageView.SetEnable(true);
                m_StateC_Defence_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponHp", new object[] { work.m_Weapon_Defense});
                m_StateC_Defence_LayoutImageView.SetEnable(true);
            }
            else
            {
                m_StateC_Attack_LayoutTextView.SetTextFormat(true, "---");
                m_StateC_Hp_LayoutTextView.SetTextFormat(true, "---");
                m_StateC_Defence_LayoutTextView.SetTextFormat(true, "---");
                m_StateC_Attack_LayoutImageView.SetEnable(false);
                m_StateC_Hp_LayoutImageView.SetEnable(false);
                m_StateC_Defence_LayoutImageView.SetEnable(false);
            }

            int learnType = -1;
            string skillName = string.Empty;
            long skillLv = -1;
            int skillType = -1;
            bool isPassive = false;

            if (work.m_Weapon_SkillIdList[0] >= 0)
            {
                skillName = work.m_Weapon_SkillNameList[0];
                skillLv = work.m_Weapon_SkillLevelList[0];
                skillType = work.m_Weapon_SkillTypeList[0];
                isPassive = work.m_Weapon_SkillIsPassive[0];

                if (work.m_Weapon_SkillLearnFlagList[0])
                {
                    learnType = 1;
                }
                else
                {
                    learnType = 0;
                }
            }

            m_SkillA_LearnIcon_LayoutImageView[0].SetEnable(false);
            m_SkillA_LearnIcon_LayoutImageView[1].SetEnable(false);

            if (learnType == 0)
            {
                m_SkillA_LearnIcon_LayoutImageView[0].SetEnable(true);
            }
            else if (learnType == 1)
            {
                m_SkillA_LearnIcon_LayoutImageView[1].SetEnable(true);
            }

            if (skillType >= 0)
            {
                if (isPassive)
                {
                    m_SkillA_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 0 + skillType, true);
                }
                else
                {
                    m_SkillA_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 20 + skillType, true);
                }
            }
            else
            {
                m_SkillA_SkillTypeIcon_LayoutImageView.SetEnable(false);
            }

            m_SkillA_SkillName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillName", new object[] { skillName });
            if (skillLv >= 0)
            {
                m_SkillA_SkillLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillLevel", new object[] { skillLv });
                m_SkillA_LevelIcon_LayoutImageView.SetEnable(true);
            }
            else
            {
                m_SkillA_SkillLevel_LayoutTextView.SetTextFormat(true, "---");
                m_SkillA_LevelIcon_LayoutImageView.SetEnable(false);
            }


            learnType = -1;
            skillName = string.Empty;
            skillLv = -1;
            skillType = -1;
            isPassive = false;

            if (work.m_Weapon_SkillIdList[1] >= 0)
            {
                skillName = work.m_Weapon_SkillNameList[1];
                skillLv = work.m_Weapon_SkillLevelList[1];
                skillType = work.m_Weapon_SkillTypeList[1];
                isPassive = work.m_Weapon_SkillIsPassive[1];

                if (work.m_Weapon_SkillLearnFlagList[1])
                {
                    learnType = 1;
                }
                else
                {
                    learnType = 0;
                }
            }

            m_SkillB_LearnIcon_LayoutImageView[0].SetEnable(false);
            m_SkillB_LearnIcon_LayoutImageView[1].SetEnable(false);

            if (learnType == 0)
            {
                m_SkillB_LearnIcon_LayoutImageView[0].SetEnable(true);
            }
            else if (learnType == 1)
            {
                m_SkillB_LearnIcon_LayoutImageView[1].SetEnable(true);
            }

            if (skillType >= 0)
            {
                if (isPassive)
                {
                    m_SkillB_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 0 + skillType, true);
                }
                else
                {
                    m_SkillB_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 20 + skillType, true);
                }
            }
            else
            {
                m_SkillB_SkillTypeIcon_LayoutImageView.SetEnable(false);
            }

            m_SkillB_SkillName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillName", new object[] { skillName });
            if (skillLv >= 0)
            {
                m_SkillB_SkillLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillLevel", new object[] { skillLv });
                m_SkillB_LevelIcon_LayoutImageView.SetEnable(true);
            }
            else
            {
                m_SkillB_SkillLevel_LayoutTextView.SetTextFormat(true, "---");
                m_SkillB_LevelIcon_LayoutImageView.SetEnable(false);
            }


            learnType = -1;
            skillName = string.Empty;
            skillLv = -1;
            skillType = -1;
            isPassive = false;

            if (work.m_Weapon_SkillIdList[2] >= 0)
            {
                skillName = work.m_Weapon_SkillNameList[2];
                skillLv = work.m_Weapon_SkillLevelList[2];
                skillType = work.m_Weapon_SkillTypeList[2];
                isPassive = work.m_Weapon_SkillIsPassive[2];

                if (work.m_Weapon_SkillLearnFlagList[2])
                {
                    learnType = 1;
                }
                else
                {
                    learnType = 0;
                }
            }

            m_SkillC_LearnIcon_LayoutImageView[0].SetEnable(false);
            m_SkillC_LearnIcon_LayoutImageView[1].SetEnable(false);

            if (learnType == 0)
            {
                m_SkillC_LearnIcon_LayoutImageView[0].SetEnable(true);
            }
            else if (learnType == 1)
            {
                m_SkillC_LearnIcon_LayoutImageView[1].SetEnable(true);
            }

            if (skillType >= 0)
            {
                if (isPassive)
                {
                    m_SkillC_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 0 + skillType, true);
                }
                else
                {
                    m_SkillC_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 20 + skillType, true);
                }
            }
            else
            {
                m_SkillC_SkillTypeIcon_LayoutImageView.SetEnable(false);
            }

            m_SkillC_SkillName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillName", new object[] { skillName });
            if (skillLv >= 0)
            {
                m_SkillC_SkillLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillLevel", new object[] { skillLv });
                m_SkillC_LevelIcon_LayoutImageView.SetEnable(true);
            }
            else
            {
                m_SkillC_SkillLevel_LayoutTextView.SetTextFormat(true, "---");
                m_SkillC_LevelIcon_LayoutImageView.SetEnable(false);
            }

            if (work.m_WeaponMasterId < 0)
            {
                if (work.m_Chara_ExistPairWeapon)
                {
                    m_GuideText_LayoutTextView.SetRitchTextMode();
                    m_GuideText_LayoutTextView.SetColor("BLACK");
                    m_GuideText_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_NoEquipWeapon");
                }
                else
                {
                    m_GuideText_LayoutTextView.SetRitchTextMode();
                    m_GuideText_LayoutTextView.SetColor("RED");
                    m_GuideText_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_NoExistPairWeapon");
                }
            }
            else
            {
                m_GuideText_LayoutTextView.SetTextFormat(true, "---");
            }

            m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);


            int stateIcon = -1;
            int cursorIndex = -1;
            int overlayIndex = -1;
            bool is_select = false;
            bool is_gray = false;

            switch (m_WorkData.m_ModeType)
            {
                case 1: //シールモード
                    {
                        if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 12;
                        }
                        else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 13;
                        }
                        else
                        {
                            if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
                            {
                                overlayIndex = 11;
                            }
                            if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
                            {
                                is_select = true;
                                stateIcon = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
                                overlayIndex = -1;
                            }
                            else
                            {
                                is_select = true;
                            }
                        }
                    }
                    break;

                case 7: //交換シールモード
                    {
                        is_select = false;
                        is_gray = true;
                    }
                    break;

                case 6: //背景
                    {
                        is_select = false;
                        is_gray = true;
                    }
                    break;

                case 5: //合成素材シール
                    {
                        if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 11;
                        }
                        else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 12;
                        }
                        else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 13;
                        }
                        else if (charapanel.m_Param_WAC.m_CharaSaveId < 0)
                        {
                            is_select = false;
                            is_gray = true;
                        }
                        else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
                        {
                            is_select = true;
                            stateIcon = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
                        }
                        else
                        {
                            is_select = true;
                        }
                    }
                    break;

                case 0: //本部選択シールモード
                    {
                        if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 12;
                        }
                        else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 13;
                        }
                        else
                        {
                            if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
                            {
                                overlayIndex = 11;
                            }
                            if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OnceTargetDecideID >= 0)
                            {
                                if (m_WorkData.m_ModeType == 2)
                                {
                                    is_select = false;
                                    overlayIndex = 10;
                                }
                                else
                                {
                                    is_select = false;
                                    overlayIndex = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OnceTargetDecideID;
                                }
                            }
                            else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
                            {
                                is_select = true;
                                cursorIndex = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
                            }
                            else
                            {
                                is_select = true;
                            }
                        }
                    }
                    break;

                case 4: //本部選択確認
                    {
                        if (m_WorkData.m_GachaStampMode_CheckMode)
                        {

                        }
                        else
                        {
                            is_select = true;
                        }
                    }
                    break;

                case 2: //本部装備モード
                    {
                        if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 12;
                        }
                        else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 13;
                        }
                        else
                        {
                            if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
                            {
                                overlayIndex = 11;
                            }
                        }
                    }
                    break;


                case 3: //ガチャ選択後
                    {
                        break;
                    }

                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    {
                        if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 11;
                        }
                        else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 12;
                        }
                        else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
                        {
                            is_select = false;
                            is_gray = true;
                            overlayIndex = 13;
                        }
                        else
                        {
                            if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
                            {
                                is_select = true;
                                stateIcon = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
                            }
                            else
                            {
                                is_select = true;
                            }
                        }
                    }
                    break;

                default:
                    break;
            }

            if (is_gray)
            {
                is_select = false;
            }

            switch (m_WorkData.m_ModeType)
            {
                case 1: //シールモード
                    m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
                    break;

                case 5: //合成素材シール
                    m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
                    break;

                case 7: //交換シールモード
                    m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
                    break;

                case 0: //本部選択シールモード
                    m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemNomal, new CallBackSoundData(ComSound.eSeList.YES), new CallBackSoundData(ComSound.eSeList.WARNING));
                    break;

                case 2: //本部装備モード
                    m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemNone, new CallBackSoundData(ComSound.eSeList.SELECT_TAB), new CallBackSoundData(ComSound.eSeList.BALOON));
                    break;

                case 4: //本部選択確認
                    m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemNomal, new CallBackSoundData(ComSound.eSeList.YES), new CallBackSoundData(ComSound.eSeList.WARNING));
                    break;

                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
                    break;

                default:
                    m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemNone, null, new CallBackSoundData(ComSound.eSeList.WARNING));
                    break;
            }


            if (is_select)
            {
                m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
            }
            else
            {
                m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
            }

            if (is_gray)
            {
                m_Root_LayoutAbsolute.SetColor("GRAY");
            }
            else
            {
                m_Root_LayoutAbsolute.SetColor(null);
            }

            if (overlayIndex >= 0)
            {
                m_StateIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_cur_set_self_x"), overlayIndex, true);
                m_StateIcon_Waku_LayoutImageView.SetEnable(true);
            }
            else if (cursorIndex >= 0)
            {
                m_StateIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_cur_set_x"), cursorIndex, true);
                m_StateIcon_Waku_LayoutImageView.SetEnable(false);
            }
            else if (stateIcon >= 0)
            {
                m_StateIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_cur_set_x"), stateIcon, true);
                m_StateIcon_Waku_LayoutImageView.SetEnable(false);
            }
            else
            {
                m_StateIcon_LayoutImageView.SetEnable(false);
                m_StateIcon_Waku_LayoutImageView.SetEnable(false);
            }

            m_LayoutData_WeaponAndChara.SetDisp(true, work, LayoutDataWeaponAndChara.ViewType.CostOnly);
        }
        else
        {
            m_Root_LayoutAbsolute.SetEnable(false);
            m_LayoutData_WeaponAndChara.SetDisp(false, null, LayoutDataWeaponAndChara.ViewType.None);
        }
    }

    private void cbButtonListItemNone()
    {

    }

    private void cbButtonListItemNomal()
    {
        if (m_WorkData.m_ModeType == 0) //本部選択シールモード
        {
            if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
            {
                int decide_id = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
                m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = -1;
                for (int i = 0; i < m_WorkData.m_PanelData.m_PanelDataList.Count; i++)
                {
                    if (decide_id >= 0 && m_WorkData.m_PanelData.m_PanelDataList[i].m_OnceTargetDecideID >= 0)
                    {
                        m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID = decide_id;
                        decide_id = -1;
                    }
                }
            }
        }

        m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = m_WorkData.Find_FreeDecideID_Once();

        m_WorkData.CreateDecideList();

        m_CallBack.Req_Decide();
    }

    private void cbButtonListItemMulti()
    {
        if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
        {
            m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = -1;

            m_WorkData.CreateDecideList();
            m_Parent.cbButtonListItem();
        }
        else
        {
            int decide_id = -1;
            if (m_WorkData.m_ModeType == 7) // 交換シールモード
            {
                if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].Get_LockFlag() == false
                    && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue < 0
                    && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue < 0
                    && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue < 0 )
                {
                    long[] equipCount = null;
                    long[] equipMax = null;
                    m_WorkData.TradeMode_CalcSelectPointList(out equipCount, out equipMax);

                    var chara_panel =  m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_CharaPanel;
                    LayoutParam_WeaponAndChara param = chara_panel.m_Param_WAC;
                    int list_no = m_WorkData.m_TradeMode_WorkData.Weapon_LimitCheck(param, equipCount, equipMax, m_WorkData.m_TradeMode_ListIndex);
                    if(list_no >= 0)
                    {
                        decide_id = m_WorkData.Find_FreeDecideID_Multi(
                            (int)(list_no * m_WorkData.m_TradeMode_MaxDecide),
                            (int)m_WorkData.m_TradeMode_MaxDecide
                            );
                    }
                }
            }
            else if (m_WorkData.m_ModeType == 3) //ガチャ選択後
            {
                if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].Get_LockFlag() == false
                    && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_WeaponPanel != null
                    && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].Get_IsRareWeapon() == false
                    )
                {
                    decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_GachaResultMode_MaxDecide);
                }
            }
            else if (m_WorkData.m_ModeType == 8)
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_SupportMode_MaxDecide);
            }
            else if (m_WorkData.m_ModeType == 9)
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_SupportMode_MaxDecide);
            }
            else if (m_WorkData.m_ModeType == 10)
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_SupportMode_MaxDecide);
            }
            else if (m_WorkData.m_ModeType == 11)
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_SupportMode_MaxDecide);
            }
            else if (m_WorkData.m_ModeType == 12)
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_SupportMode_MaxDecide);
            }
            else if (m_WorkData.m_ModeType == 13)
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_SupportMode_MaxDecide);
            }
            else if (m_WorkData.m_ModeType == 14)
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_SupportMode_MaxDecide);
            }
            else if (m_WorkData.m_ModeType == 15)
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, (int)m_WorkData.m_SupportMode_MaxDecide);
            }
            else
            {
                decide_id = m_WorkData.Find_FreeDecideID_Multi(0, 4);
            }

            if (decide_id >= 0)
            {
                m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = decide_id;

                m_WorkData.CreateDecideList();
                m_Parent.cbButtonListItem();
            }
        }
    }

    private void cbButtonCharaInfo()
    {
        m_CallBack.Req_CharaInfo(m_Data_ListIndex);
    }
}
#endif // Layoutの更新　完
