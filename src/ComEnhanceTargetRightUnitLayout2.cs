/*
 * Drives a weapon detail panel of an enhancement screen, built on ComBaseUnitLayout2. Static
 * tables name the layout file, its two texture/UV packs and each addressable node with its
 * starting display state, and the constructor hands these tables to the base class. A caller picks
 * a mode with ResetDisp, then SetFirstSelect, SetWeapon or SetWeapon2 switch between the
 * first-select group and the skill-add group. The data setters then fill in the name, level, kind,
 * rarity, skills, image and gauge. Most setters do nothing while Enable is false, but ResetDisp,
 * SetWeapon and SetWeapon2 do not check it.
 */
using UnityEngine;

using nsComDisp2DScreen;

/// <summary>
/// All layout data is held in static members, so every instance shares the same path and view
/// tables; instance methods only change the display state and content of views looked up by the ID
/// constants below.
/// </summary>
public class ComEnhanceTargetRightUnitLayout2 : ComBaseUnitLayout2
{
    //========ユニット定義ここから========
    public enum eDispType : int
    {
        /// <summary>
        /// ResetDisp, SetFirstSelect, SetWeapon and SetWeapon2 take these modes. ENHANCE_UP and
        /// ENHANCE_EVO show the scroll list after a reset, ENHANCE_ADD is the only mode SetWeapon2
        /// acts on, and ENHANCE_SOLD changes nothing in any of the four methods.
        /// </summary>
        ENHANCE_UP = 0,
        ENHANCE_EVO,
        ENHANCE_SOLD,           // 派遣先
        ENHANCE_ADD,
        NUM
    }

    public enum eWepKindId : int
    {
        /// <summary>
        /// SetWepKind casts these values directly to the image number of ID_IMG_WEP_KIND, which
        /// draws from ImageIdPurser.Instance.WepKindSmallIconList, so the member order must match
        /// that list: DUMMY occupies index 4, which puts HAMMER at 5.
        /// </summary>
        BSWORD = 0,
        SWORD,
        SHELD,
        BOW,
        DUMMY,
        HAMMER,
        NUM
    }

    public enum eBaseType : int
    {
        /// <summary>
        /// SetBaseType uses these values as indexes into UV_LIST_BASE, whose five entries are in
        /// the same order, so BRONZE is 0 and DIA is 4. SetWepRarity reaches them through
        /// ImageIdPurser.Instance.GetRareToIdx.
        /// </summary>
        BRONZE = 0,
        SILVER,
        GOLD,
        PLATINUM,
        DIA,
        NUM
    }

    /// <summary>
    /// Each ID constant is the key that VIEW_CTRL_LIST registers with a view and that the methods
    /// below pass to SetRefViewDisp or the UnitLayout setters. Registration and use go through the
    /// same constant, so the two always agree.
    /// </summary>
    public const string ID_SCR_LIST = "scr_list_r";

    /// <summary>
    /// The skill-add group starts INVISIBLE; SetWeapon2 shows it in ENHANCE_ADD mode, and
    /// SetFirstSelect and SetWeapon hide it again.
    /// </summary>
    public const string ID_GRP_SKILL_ADD = "grp_skill_add_r";
    public const string ID_IMG_AEGIS = "img_aegis_r";

    /// <summary>
    /// These are the original-skill texts and icon; SetSkillData with eSkillId.ORIGINAL makes them
    /// visible and fills them.
    /// </summary>
    public const string ID_GRP_ORG_SKILL = "grp_org_skill_info_r";
    public const string ID_TXT_ORG_SKILL_DESC = "txt_org_skill_desc_r";
    public const string ID_TXT_ORG_SKILL_LEVEL = "txt_org_skill_level_r";
    public const string ID_TXT_ORG_SKILL_NAME = "txt_org_skill_name_r";
    public const string ID_IMG_ORG_SKILL_ICON = "img_org_skill_icon_r";

    /// <summary>
    /// The two added-skill slots each have a description, level text, level frame, name and icon;
    /// SetSkillData shows or hides all five of a slot together.
    /// </summary>
    public const string ID_GRP_NEW_SKILL = "grp_new_skill_info_r";
    public const string ID_TXT_NEW_SKILL2_DESC = "txt_new_skill2_desc_r";
    public const string ID_REF_NEW_SKILL2_LEVEL = "ref_new_skill2_level_r";
    public const string ID_TXT_NEW_SKILL2_LEVEL = "txt_new_skill2_level_r";
    public const string ID_TXT_NEW_SKILL2_NAME = "txt_new_skill2_name_r";
    public const string ID_IMG_NEW_SKILL2_ICON = "img_new_skill2_icon_r";

    public const string ID_TXT_NEW_SKILL1_DESC = "txt_new_skill1_desc_r";
    public const string ID_REF_NEW_SKILL1_LEVEL = "ref_new_skill1_level_r";
    public const string ID_TXT_NEW_SKILL1_LEVEL = "txt_new_skill1_level_r";
    public const string ID_TXT_NEW_SKILL1_NAME = "txt_new_skill1_name_r";
    public const string ID_IMG_NEW_SKILL1_ICON = "img_new_skill1_icon_r";

    /// <summary>
    /// The level group, level text and experience gauge; SetWeaponData writes the level text and
    /// SetExpBar drives the gauge.
    /// </summary>
    public const string ID_GRP_WEP_LEVEL = "grp_wep_level_r";
    public const string ID_TXT_WEP_LEVEL = "txt_wep_level_r";
    public const string ID_SWF_WEP_EXP = "swf_wep_exp_r";
    public const string ID_GRP_WEP_NAME = "grp_wep_name_r";
    public const string ID_IMG_WEP_BASE = "img_wep_base_r";
    public const string ID_TXT_WEP_NAME = "txt_wep_name_r";
    public const string ID_IMG_WEP_KIND = "img_wep_kind_r";
    /// <summary>
    /// SetWepRarity hides all seven stars and then shows STAR1 upward, one more star than the
    /// rarity value.
    /// </summary>
    public const string ID_REF_WEP_STAR7 = "ref_wep_star7_r";
    public const string ID_REF_WEP_STAR6 = "ref_wep_star6_r";
    public const string ID_REF_WEP_STAR5 = "ref_wep_star5_r";
    public const string ID_REF_WEP_STAR4 = "ref_wep_star4_r";
    public const string ID_REF_WEP_STAR3 = "ref_wep_star3_r";
    public const string ID_REF_WEP_STAR2 = "ref_wep_star2_r";
    public const string ID_REF_WEP_STAR1 = "ref_wep_star1_r";

    /// <summary>
    /// All three buttons react on TOUCH_UP. WEP_INFO uses the NONE sound preset, while WEP_CHANGE
    /// and FIRST_SELECT use NORMAL.
    /// </summary>
    public const string ID_BTN_WEP_CHANGE = "btn_wep_change_r";
    public const string ID_BTN_WEP_INFO = "btn_wep_info_r";
    /// <summary>
    /// The first-select group starts INVISIBLE. SetFirstSelect, and SetWeapon in ENHANCE_ADD mode,
    /// show it; SetWeapon2 hides it when it shows the skill-add group.
    /// </summary>
    public const string ID_GRP_FIRST_SELECT = "grp_first_sel_r";
    public const string ID_BTN_FIRST_SELECT = "btn_first_sel_r";

    public enum eSkillId : int
    {
        /// <summary>
        /// SetSkillData branches on these values. ORIGINAL is shown at any level, FREE1 and FREE2
        /// are hidden when their level is 0, and NUM matches no branch, so it changes nothing.
        /// </summary>
        ORIGINAL = 0,
        FREE1,
        FREE2,
        NUM
    }

    //========ユニット定義ここまで========
    public ComEnhanceTargetRightUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null)
        : base(assetLoadFg, screen)
    {
        // These assignments run after the base constructor. Both tables are static, so every
        // instance receives the same layout path and view definitions.
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }
    //---------------------------------------
    //非公開メンバ
    //---------------------------------------
    //========ユニット定義ここから========
    static private string[] UV_LIST_BASE = new string[]{
        "parts_wep_aegis_name_bro",
        "parts_wep_aegis_name_sil",
        "parts_wep_aegis_name_gol",
        "parts_wep_aegis_name_pla",
        "parts_wep_aegis_name_dia"
	    };
    //UVの場所
    const string PATH_UV = "Layout/tex/wep_up_pack_uvlist";
    //画像の場所
    const string PATH_TEX = "Layout/tex/wep_up_pack";
    //レイアウトの場所
    const string PATH_LAYOUT = "Layout/layout/wep_up/engage_target_r_layout";
    //アクターマネージャーの場所
    const string COMMON_PATH_TEX_MNG = "Layout/tex/common_unit_pack";
    //UVリストのパス
    const string COMMON_PATH_UV = "Layout/tex/common_unit_pack_uvlist";

    /// <summary>
    /// Bundles the layout path with two texture/UV pairs, this screen's pack and the common unit
    /// pack. SetDataReferenceItem passes this same object to the base, so it refers to the same
    /// files as the constructor.
    /// </summary>
    static private UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		PATH_LAYOUT,
		new TexUVPath[]{ 
            new TexUVPath(PATH_TEX, PATH_UV),
            new TexUVPath(COMMON_PATH_TEX_MNG, COMMON_PATH_UV)
        });

    /// <summary>
    /// Each entry gives a node path inside the layout (outer node first), the ID used to reach it,
    /// and its starting state. The groups ID_SCR_LIST, ID_GRP_SKILL_ADD, ID_GRP_ORG_SKILL,
    /// ID_GRP_NEW_SKILL and ID_GRP_FIRST_SELECT start INVISIBLE while most children start VISIBLE;
    /// the mode methods toggle the groups, and SetSkillData and SetWepRarity toggle individual
    /// children. Image entries also carry a UV name list and a starting index of 0. The level-up
    /// text entry has no ID, so no method here can address it.
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2ScrollViewData(new string[]
        {
            "scr_wep_list"
        },
        ComEnhanceTargetRightUnitLayout2.ID_SCR_LIST,
        UnitLayout2.eDISP.INVISIBLE),

        new UnitLayout2RefViewData(
            new string[]{
                "wep_aegis_dtl_add",
            },
            ComEnhanceTargetRightUnitLayout2.ID_GRP_SKILL_ADD,
            UnitLayout2.eDISP.INVISIBLE),

            //イージス
            new UnitLayout2ImageViewData(
                new string[]{
                    "wep_aegis_dtl_add",
                    "dummy_wep_aegis",
                },
                ComEnhanceTargetRightUnitLayout2.ID_IMG_AEGIS,
                UnitLayout2.eDISP.VISIBLE,
                new string[]{"dummy_wep_aegis"},
                0),

            //オリジナルスキル表示
            new UnitLayout2RefViewData(
                new string[]{
                    "wep_aegis_dtl_add",
                    "skil_panel_add"
                },
                ComEnhanceTargetRightUnitLayout2.ID_GRP_ORG_SKILL,
                UnitLayout2.eDISP.INVISIBLE),
                //オリジナルスキル説明
                new UnitLayout2TextViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_add",
                        "tx_skil_dtl_0"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_ORG_SKILL_DESC,
                    UnitLayout2.eDISP.VISIBLE,
                    "desc",
                    true),
                //オリジナルスキルレベル
                new UnitLayout2TextViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_add",
                        "tx_skil_lv4_0"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_ORG_SKILL_LEVEL,
                    UnitLayout2.eDISP.VISIBLE,
                    "level",
                    true),
                //オリジナルスキル名前
                new UnitLayout2TextViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_add",
                        "tx_skil_name4_0"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_ORG_SKILL_NAME,
                    UnitLayout2.eDISP.VISIBLE,
                    "level",
                    true),
                //オリジナルスキルアイコン
                new UnitLayout2ImageViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_add",
                        "icon_common_unit_skill_3",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_IMG_ORG_SKILL_ICON,
                    UnitLayout2.eDISP.VISIBLE,
                    ImageIdPurser.Instance.SkillIconList,
                    0),

            //追加スキル表示
            new UnitLayout2RefViewData(
                new string[]{
                    "wep_aegis_dtl_add",
                    "skil_panel_added"
                },
                ComEnhanceTargetRightUnitLayout2.ID_GRP_NEW_SKILL,
                UnitLayout2.eDISP.INVISIBLE),
            //追加スキル2説明
            new UnitLayout2TextViewData(
                new string[]{
                    "wep_aegis_dtl_add",
                    "skil_panel_added",
                    "tx_skil_dtl_2"
                },
                ComEnhanceTargetRightUnitLayout2.ID_TXT_NEW_SKILL2_DESC,
                UnitLayout2.eDISP.VISIBLE,
                "desc",
                true),
            //追加スキル1説明
            new UnitLayout2TextViewData(
                new string[]{
                "wep_aegis_dtl_add",
                    "skil_panel_added",
                    "tx_skil_dtl_1"
                },
                ComEnhanceTargetRightUnitLayout2.ID_TXT_NEW_SKILL1_DESC,
                UnitLayout2.eDISP.VISIBLE,
                "desc",
                true),
                //追加スキル2レベル
                new UnitLayout2TextViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_added",
                        "tx_skil_lv4_2"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_NEW_SKILL2_LEVEL,
                    UnitLayout2.eDISP.VISIBLE,
                    "level",
                    true),
                //追加スキル1レベル
                new UnitLayout2TextViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_added",
                        "tx_skil_lv4_1"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_NEW_SKILL1_LEVEL,
                    UnitLayout2.eDISP.VISIBLE,
                    "level",
                    true),
                //追加スキル2レベル枠
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_added",
                        "parts_wep_aegis_skill_lv_2"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_NEW_SKILL2_LEVEL,
                    UnitLayout2.eDISP.VISIBLE),
                //追加スキル1レベル枠
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_added",
                        "parts_wep_aegis_skill_lv_1"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_NEW_SKILL1_LEVEL,
                    UnitLayout2.eDISP.VISIBLE),
                //追加スキル2名前
                new UnitLayout2TextViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_added",
                        "tx_skil_name4_2"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_NEW_SKILL2_NAME,
                    UnitLayout2.eDISP.VISIBLE,
                    "name",
                    true),
                //追加スキル1名前
                new UnitLayout2TextViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_added",
                        "tx_skil_name4_1"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_NEW_SKILL1_NAME,
                    UnitLayout2.eDISP.VISIBLE,
                    "name",
                    true),
                //追加スキル2アイコン
                new UnitLayout2ImageViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_added",
                        "icon_common_unit_skill_2",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_IMG_NEW_SKILL2_ICON,
                    UnitLayout2.eDISP.VISIBLE,
                    ImageIdPurser.Instance.SkillIconList,
                    0),
                //追加スキル1アイコン
                new UnitLayout2ImageViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "skil_panel_added",
                        "icon_common_unit_skill_1",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_IMG_NEW_SKILL1_ICON,
                    UnitLayout2.eDISP.VISIBLE,
                    ImageIdPurser.Instance.SkillIconList,
                    0),

            //ベース
            new UnitLayout2RefViewData(
                new string[]{
                    "wep_aegis_dtl_add",
                    "wep_name_r"
                },
                ComEnhanceTargetRightUnitLayout2.ID_GRP_WEP_NAME,
                UnitLayout2.eDISP.VISIBLE),
                //ベース
                new UnitLayout2ImageViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "parts_wep_aegis_name"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_IMG_WEP_BASE,
                    UnitLayout2.eDISP.VISIBLE,
                    UV_LIST_BASE,
                    0),
                //名前
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "tx_wep_aegis_name"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_WEP_NAME,
                    UnitLayout2.eDISP.VISIBLE),
                //武器種類
                new UnitLayout2ImageViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "icon_common_unit_kind_s",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_IMG_WEP_KIND,
                    UnitLayout2.eDISP.VISIBLE,
                    ImageIdPurser.Instance.WepKindSmallIconList,
                    0),
                //レアリティ枠７
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "icon_common_unit_star_7",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_WEP_STAR7,
                    UnitLayout2.eDISP.VISIBLE),
                //レアリティ枠６
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "icon_common_unit_star_6",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_WEP_STAR6,
                    UnitLayout2.eDISP.VISIBLE),
                //レアリティ枠５
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "icon_common_unit_star_5",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_WEP_STAR5,
                    UnitLayout2.eDISP.VISIBLE),
                //レアリティ枠４
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "icon_common_unit_star_4",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_WEP_STAR4,
                    UnitLayout2.eDISP.VISIBLE),
                //レアリティ枠３
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "icon_common_unit_star_3",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_WEP_STAR3,
                    UnitLayout2.eDISP.VISIBLE),
                //レアリティ枠２
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "icon_common_unit_star_2",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_WEP_STAR2,
                    UnitLayout2.eDISP.VISIBLE),
                //レアリティ枠１
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_name_r",
                        "icon_common_unit_star_1",
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_REF_WEP_STAR1,
                    UnitLayout2.eDISP.VISIBLE),


            //武器レベル
            new UnitLayout2RefViewData(
                new string[]{
                    "wep_aegis_dtl_add",
                    "wep_lv"
                },
                ComEnhanceTargetRightUnitLayout2.ID_GRP_WEP_LEVEL,
                UnitLayout2.eDISP.VISIBLE),

                //LVアップ
                new UnitLayout2ViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_lv",
                        "tx_wep_aigis_lv_up"
                    },
                    UnitLayout2.eDISP.INVISIBLE),

                //武器レベル数字
                new UnitLayout2RefViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_lv",
                        "tx_wep_aigis_lv"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_TXT_WEP_LEVEL,
                    UnitLayout2.eDISP.VISIBLE),

                //ゲージ
                new UnitLayout2SwfViewData(
                    new string[]{
                        "wep_aegis_dtl_add",
                        "wep_lv",
                        "common_unit_bar_skill"
                    },
                    ComEnhanceTargetRightUnitLayout2.ID_SWF_WEP_EXP,
                    UnitLayout2.eDISP.VISIBLE,
                    new UnitLayout2ViewData.InitSwfCacllback(InitExpGaugeSwf)),

            //武器情報ボタン
            new UnitLayout2ButtonViewData(
                new string[]{
                    "wep_aegis_dtl_add",
                    "btn_wep_info",
                    "btn",
                },
                ComEnhanceTargetRightUnitLayout2.ID_BTN_WEP_INFO,
                UnitLayout2.eDISP.VISIBLE,
                ViewBase2.eTouchState.TOUCH_UP,
                UnitLayout2Define.ePresetSE.NONE,
                false,
                true),
            //武器変更ボタン
            new UnitLayout2ButtonViewData(
                new string[]{
                    "wep_aegis_dtl_add",
                    "btn_re_sel",
                    "btn_06",
                },
                ComEnhanceTargetRightUnitLayout2.ID_BTN_WEP_CHANGE,
                UnitLayout2.eDISP.VISIBLE,
                ViewBase2.eTouchState.TOUCH_UP,
                UnitLayout2Define.ePresetSE.NORMAL,
                false,
                true),

            //初期選択グループ
            new UnitLayout2RefViewData(
                new string[]{
                    "first_sel_sol_l"
                },
                ComEnhanceTargetRightUnitLayout2.ID_GRP_FIRST_SELECT,
                UnitLayout2.eDISP.INVISIBLE),
            //初期選択ボタン
            new UnitLayout2ButtonViewData(
                new string[]{
                    "first_sel_sol_l",
                    "btn_wep_sel_wp",
                    "btn"
                },
                ComEnhanceTargetRightUnitLayout2.ID_BTN_FIRST_SELECT,
                UnitLayout2.eDISP.VISIBLE,
                ViewBase2.eTouchState.TOUCH_UP,
                UnitLayout2Define.ePresetSE.NORMAL,
                false,
                true)
    };

    //========ユニット定義ここまで========

    //---------------------------------------
    //外部用関数
    //---------------------------------------
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        // Forwards to the base method together with this layout's UNIT_FILE_INFO, so the reference
        // item refers to the same layout and texture packs the constructor registers.
        ComBaseUnitLayout2.SetDataReferenceItem(data, ComEnhanceTargetRightUnitLayout2.UNIT_FILE_INFO);
    }

    //ゲージ初期化
    static void InitExpGaugeSwf(SwfView2 view)
    {
        //スプライト
        {
            // VIEW_CTRL_LIST registers this as the init callback of ID_SWF_WEP_EXP. It builds the
            // sprite animation that SetExpBar later positions.
            SpriteAnime anime = new SpriteAnime();
            anime.SetAnime(0, nsCOMMON_UNIT.common_unit_anm_data.AnmList, (int)nsCOMMON_UNIT.common_unit_anm_data.eAnime.ANM_BAR2LINE);
            // The animation matrix is enabled on the sprite before it is stopped and attached to
            // the view.
            anime.UseAnimeMatrix = true;
            // The animation is stopped so the gauge stays still until SetExpBar picks a frame with
            // PlayPerFrameFromLabel.
            anime.Stop();
            // SetExpBar skips its update while view.Sprite is null, so the gauge does not respond
            // until this assignment has run.
            view.Sprite = anime;
        }
    }

    //---------------------------------------
    //ユニットコントロール用関数
    //---------------------------------------
    /// リセット表示
    public void ResetDisp(eDispType type)
    {
        // Sets every ref view to INVISIBLE first, so nothing from an earlier mode stays on screen;
        // the switch then brings back only what the mode needs.
        SetRefViewDispAll(UnitLayout2.eDISP.INVISIBLE);

        switch (type)
        {
            case eDispType.ENHANCE_UP:
            case eDispType.ENHANCE_EVO:
                // Only these two modes show the scroll list, which starts INVISIBLE in
                // VIEW_CTRL_LIST.
                SetRefViewDisp(ID_SCR_LIST, UnitLayout2.eDISP.VISIBLE);

                break;
            // ENHANCE_SOLD and ENHANCE_ADD leave everything hidden after the reset. For
            // ENHANCE_ADD, SetFirstSelect, SetWeapon or SetWeapon2 then bring the groups back.
            case eDispType.ENHANCE_SOLD:          // 派遣先
            case eDispType.ENHANCE_ADD:
                break;
            default:
                break;
        }
    }

    //初期表示
    public void SetFirstSelect(eDispType type)
    {
        // The whole method is skipped while Enable is false, and the display stays as it was.
        if (this.Enable)
        {
            switch (type)
            {
                case eDispType.ENHANCE_UP:
                    // ENHANCE_UP and ENHANCE_ADD both hide the skill-add group and show the
                    // first-select group. ENHANCE_EVO and ENHANCE_SOLD leave the display as it
                    // was.
                    SetRefViewDisp(ID_GRP_SKILL_ADD, UnitLayout2.eDISP.INVISIBLE);
                    SetRefViewDisp(ID_GRP_FIRST_SELECT, UnitLayout2.eDISP.VISIBLE);
                    break;
                case eDispType.ENHANCE_EVO:
                case eDispType.ENHANCE_SOLD:          // 派遣先
                    break;
                case eDispType.ENHANCE_ADD:
                    SetRefViewDisp(ID_GRP_SKILL_ADD, UnitLayout2.eDISP.INVISIBLE);
                    SetRefViewDisp(ID_GRP_FIRST_SELECT, UnitLayout2.eDISP.VISIBLE);
                    break;
                default:
                    break;
            }
        }
    }


    //武器強化表示
    public void SetWeapon(eDispType type)
    {
        // Unlike SetFirstSelect, this method does not check Enable, so it changes the views even
        // while Enable is false.
        switch (type)
        {
            case eDispType.ENHANCE_UP:
                // ENHANCE_UP hides both groups, so neither the first-select prompt nor the
                // skill-add panel remains.
                SetRefViewDisp(ID_GRP_FIRST_SELECT, UnitLayout2.eDISP.INVISIBLE);
                SetRefViewDisp(ID_GRP_SKILL_ADD, UnitLayout2.eDISP.INVISIBLE);
                break;
            case eDispType.ENHANCE_EVO:
                break;
            case eDispType.ENHANCE_SOLD:          // 派遣先
                break;
            case eDispType.ENHANCE_ADD:
                // ENHANCE_ADD keeps the first-select group visible and the skill-add group hidden,
                // which is the same result SetFirstSelect gives for this mode.
                SetRefViewDisp(ID_GRP_FIRST_SELECT, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_GRP_SKILL_ADD, UnitLayout2.eDISP.INVISIBLE);
                break;
            default:
                break;
        }
    }

    //武器付与
    public void SetWeapon2(eDispType type)
    {
        // Only ENHANCE_ADD acts here, and this method does not check Enable.
        switch (type)
        {
            case eDispType.ENHANCE_UP:
            case eDispType.ENHANCE_EVO:
            case eDispType.ENHANCE_SOLD:          // 派遣先
                break;
            case eDispType.ENHANCE_ADD:
                // The first-select group is hidden in the same pass that shows the skill-add
                // group, so the two are never both shown by this method.
                SetRefViewDisp(ID_GRP_FIRST_SELECT, UnitLayout2.eDISP.INVISIBLE);
                SetRefViewDisp(ID_GRP_SKILL_ADD, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_IMG_AEGIS, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_GRP_ORG_SKILL, UnitLayout2.eDISP.VISIBLE);
                // The added-skill group gets GLAYOUT rather than VISIBLE, unlike the
                // original-skill group on the line above.
                SetRefViewDisp(ID_GRP_NEW_SKILL, UnitLayout2.eDISP.GLAYOUT);

                // The level, kind and name views are set explicitly, because ResetDisp may have
                // hidden them even though VIEW_CTRL_LIST starts them VISIBLE.
                SetRefViewDisp(ID_GRP_WEP_LEVEL, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_TXT_WEP_LEVEL, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_IMG_WEP_KIND, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_SWF_WEP_EXP, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_GRP_WEP_NAME, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_TXT_WEP_NAME, UnitLayout2.eDISP.VISIBLE);

                // Only the change button is set here; the info button keeps whatever state it
                // already had.
                SetRefViewDisp(ID_BTN_WEP_CHANGE, UnitLayout2.eDISP.VISIBLE);

                // Shadow is forced on for the added-skill level and name texts only; the
                // added-skill descriptions and all original-skill texts are left as they are.
                UnitLayout.SetTextCtrlShadowOnForcibly(ID_TXT_NEW_SKILL2_LEVEL, true);
                UnitLayout.SetTextCtrlShadowOnForcibly(ID_TXT_NEW_SKILL1_LEVEL, true);
                UnitLayout.SetTextCtrlShadowOnForcibly(ID_TXT_NEW_SKILL2_NAME, true);
                UnitLayout.SetTextCtrlShadowOnForcibly(ID_TXT_NEW_SKILL1_NAME, true);

                break;
            default:
                break;
        }
    }

    //武器データ設定
    public void SetWeaponData(string name, int level)
    {
        if (this.Enable)
        {
            // Writes the name and the bare level number, so level 12 shows as "12", and makes both
            // texts visible.
            UnitLayout.SetTextCtrlTextData(ID_TXT_WEP_NAME, name);
            UnitLayout.SetTextCtrlDisp(ID_TXT_WEP_NAME, UnitLayout2.eDISP.VISIBLE);

            UnitLayout.SetTextCtrlTextData(ID_TXT_WEP_LEVEL, level.ToString());
            UnitLayout.SetTextCtrlDisp(ID_TXT_WEP_LEVEL, UnitLayout2.eDISP.VISIBLE);
        }
    }
    /// <summary>
    /// This overload writes the same two texts but prefixes the level with "Lv.", so 12 becomes
    /// "Lv.12", and it leaves the texts' visibility unchanged.
    /// </summary>
    public void SetWeaponData(string name, int level, int move, int vital, int atk, int def)
    {
        if (this.Enable)
        {
            UnitLayout.SetTextCtrlTextData(ID_TXT_WEP_NAME, name);

            UnitLayout.SetTextCtrlTextData(ID_TXT_WEP_LEVEL, "Lv." + level.ToString());
        }
    }

    //武器種類
    public void SetWepKind(eWepKindId id)
    {
        if (this.Enable)
        {
            // The enum value is used as the image number with no range check here, so the order of
            // eWepKindId decides which icon appears.
            UnitLayout.SetImageCtrlNo(ID_IMG_WEP_KIND, (int)id);
        }
    }

    //レアリティ
    public void SetWepRarity(int rare)
    {
        if (this.Enable)
        {
            // All seven stars are hidden first, so a lower rarity clears the stars left over from
            // a higher one.
            SetRefViewDisp(ID_REF_WEP_STAR1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEP_STAR2, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEP_STAR3, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEP_STAR4, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEP_STAR5, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEP_STAR6, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEP_STAR7, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

            // Each threshold adds one star, so rare + 1 stars show. For example, rare 0 shows
            // STAR1, rare 2 shows STAR1 to STAR3, rare 6 or more shows all seven, and a negative
            // rare shows none.
            if (rare >= 0)
            {
                SetRefViewDisp(ID_REF_WEP_STAR1, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            }
            if (rare >= 1)
            {
                SetRefViewDisp(ID_REF_WEP_STAR2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            }
            if (rare >= 2)
            {
                SetRefViewDisp(ID_REF_WEP_STAR3, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            }
            if (rare >= 3)
            {
                SetRefViewDisp(ID_REF_WEP_STAR4, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            }
            if (rare >= 4)
            {
                SetRefViewDisp(ID_REF_WEP_STAR5, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            }
            if (rare >= 5)
            {
                SetRefViewDisp(ID_REF_WEP_STAR6, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            }
            if (rare >= 6)
            {
                SetRefViewDisp(ID_REF_WEP_STAR7, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            }

            // ImageIdPurser maps the rarity to a base frame. A result of -1 leaves the base image
            // as it was; any other value goes to SetBaseType, which ignores values outside BRONZE
            // to DIA.
            int id = ImageIdPurser.Instance.GetRareToIdx(rare);
            if (id != -1)
            {
                SetBaseType((eBaseType)id);
            }
        }
    }

    //スキル設定
    public void SetSkillData(eSkillId id, string name, int level, int kind, string desc)
    {
        if (this.Enable)
        {
            // The original skill is made visible and written whatever its level is, including 0.
            if (id == eSkillId.ORIGINAL)
            {
                //スキル名
                SetRefViewDisp(ID_TXT_ORG_SKILL_NAME, UnitLayout2.eDISP.VISIBLE);
                //スキルレベル
                SetRefViewDisp(ID_TXT_ORG_SKILL_LEVEL, UnitLayout2.eDISP.VISIBLE);
                //スキル概要
                SetRefViewDisp(ID_TXT_ORG_SKILL_DESC, UnitLayout2.eDISP.VISIBLE);
                //スキル画像
                SetRefViewDisp(ID_IMG_ORG_SKILL_ICON, UnitLayout2.eDISP.VISIBLE);

                //スキル名
                UnitLayout.SetTextCtrlTextData(ID_TXT_ORG_SKILL_NAME, name);
                //スキルレベル
                UnitLayout.SetTextCtrlTextData(ID_TXT_ORG_SKILL_LEVEL, level.ToString());
                //スキル概要
                UnitLayout.SetTextCtrlTextData(ID_TXT_ORG_SKILL_DESC, desc);
                //スキル画像
                UnitLayout.SetImageCtrlNo(ID_IMG_ORG_SKILL_ICON, kind);
            }
            else if (id == eSkillId.FREE1)
            {
                // Level 0 hides all five parts of the first added skill and does not apply name,
                // desc or kind, so the hidden views keep their earlier content.
                if (level == 0)
                {
                    //スキル名
                    SetRefViewDisp(ID_TXT_NEW_SKILL1_NAME, UnitLayout2.eDISP.INVISIBLE);
                    //スキルレベル
                    SetRefViewDisp(ID_TXT_NEW_SKILL1_LEVEL, UnitLayout2.eDISP.INVISIBLE);
                    //スキル概要
                    SetRefViewDisp(ID_TXT_NEW_SKILL1_DESC, UnitLayout2.eDISP.INVISIBLE);
                    //スキルレベル枠
                    SetRefViewDisp(ID_REF_NEW_SKILL1_LEVEL, UnitLayout2.eDISP.INVISIBLE);
                    //スキル画像
                    SetRefViewDisp(ID_IMG_NEW_SKILL1_ICON, UnitLayout2.eDISP.INVISIBLE);
                }
                else
                {
                    //スキル名
                    SetRefViewDisp(ID_TXT_NEW_SKILL1_NAME, UnitLayout2.eDISP.VISIBLE);
                    //スキルレベル
                    SetRefViewDisp(ID_TXT_NEW_SKILL1_LEVEL, UnitLayout2.eDISP.VISIBLE);
                    //スキル概要
                    SetRefViewDisp(ID_TXT_NEW_SKILL1_DESC, UnitLayout2.eDISP.VISIBLE);
                    //スキルレベル枠
                    SetRefViewDisp(ID_REF_NEW_SKILL1_LEVEL, UnitLayout2.eDISP.VISIBLE);
                    //スキル画像
                    SetRefViewDisp(ID_IMG_NEW_SKILL1_ICON, UnitLayout2.eDISP.VISIBLE);

                    //スキル名
                    UnitLayout.SetTextCtrlTextData(ID_TXT_NEW_SKILL1_NAME, name);
                    //スキルレベル
                    UnitLayout.SetTextCtrlTextData(ID_TXT_NEW_SKILL1_LEVEL, level.ToString());
                    //スキル概要
                    UnitLayout.SetTextCtrlTextData(ID_TXT_NEW_SKILL1_DESC, desc);
                    //スキル画像
                    UnitLayout.SetImageCtrlNo(ID_IMG_NEW_SKILL1_ICON, kind);
                }
            }
            else if (id == eSkillId.FREE2)
            {
                // The second added skill follows the same rule as FREE1, using its own IDs, so
                // either slot can be hidden while the other stays visible.
                if (level == 0)
                {
                    //スキル名
                    SetRefViewDisp(ID_TXT_NEW_SKILL2_NAME, UnitLayout2.eDISP.INVISIBLE);
                    //スキルレベル
                    SetRefViewDisp(ID_TXT_NEW_SKILL2_LEVEL, UnitLayout2.eDISP.INVISIBLE);
                    //スキル概要
                    SetRefViewDisp(ID_TXT_NEW_SKILL2_DESC, UnitLayout2.eDISP.INVISIBLE);
                    //スキルレベル枠
                    SetRefViewDisp(ID_REF_NEW_SKILL2_LEVEL, UnitLayout2.eDISP.INVISIBLE);
                    //スキル画像
                    SetRefViewDisp(ID_IMG_NEW_SKILL2_ICON, UnitLayout2.eDISP.INVISIBLE);
                }
                else
                {
                    //スキル名
                    SetRefViewDisp(ID_TXT_NEW_SKILL2_NAME, UnitLayout2.eDISP.VISIBLE);
                    //スキルレベル
                    SetRefViewDisp(ID_TXT_NEW_SKILL2_LEVEL, UnitLayout2.eDISP.VISIBLE);
                    //スキル概要
                    SetRefViewDisp(ID_TXT_NEW_SKILL2_DESC, UnitLayout2.eDISP.VISIBLE);
                    //スキルレベル枠
                    SetRefViewDisp(ID_REF_NEW_SKILL2_LEVEL, UnitLayout2.eDISP.VISIBLE);
                    //スキル画像
                    SetRefViewDisp(ID_IMG_NEW_SKILL2_ICON, UnitLayout2.eDISP.VISIBLE);

                    //スキル名
                    UnitLayout.SetTextCtrlTextData(ID_TXT_NEW_SKILL2_NAME, name);
                    //スキルレベル
                    UnitLayout.SetTextCtrlTextData(ID_TXT_NEW_SKILL2_LEVEL, level.ToString());
                    //スキル概要
                    UnitLayout.SetTextCtrlTextData(ID_TXT_NEW_SKILL2_DESC, desc);
                    //スキル画像
                    UnitLayout.SetImageCtrlNo(ID_IMG_NEW_SKILL2_ICON, kind);
                }
            }
        }
    }

    //イージス画像設定
    public void SetAegisImage(UvData_And_Texture uvData, bool must)
    {
        // Like the other setters, this does nothing while Enable is false.
        if (this.Enable)
        {
            // A non-null uvData is applied as the image texture, and must is passed unchanged to
            // SetImageCtrlTex; the image is then made visible.
            if (uvData != null)
            {
                UnitLayout.SetImageCtrlTex(ID_IMG_AEGIS, uvData, must);
                SetRefViewDisp(ID_IMG_AEGIS, UnitLayout2.eDISP.VISIBLE);
            }
            else
            {
                // A null uvData hides the image and keeps its previous texture.
                SetRefViewDisp(ID_IMG_AEGIS, UnitLayout2.eDISP.INVISIBLE);
            }
        }
    }

    //経験値ゲージ設定
    public void SetExpBar(float per)
    {
        if (this.Enable)
        {
            {
                // The gauge view is fetched with an as cast, so a view of any other type yields
                // null and the update is skipped.
                SwfView2 view = UnitLayout.GetRefView(ID_SWF_WEP_EXP) as SwfView2;

                // view.Sprite is null until InitExpGaugeSwf has assigned it, and in that case
                // nothing is drawn.
                if (view != null && view.Sprite != null)
                {
                    // per is passed through without clamping; how values outside the animation's
                    // range behave is left to PlayPerFrameFromLabel.
                    view.Sprite.PlayPerFrameFromLabel(0, 1, per);
                }
            }
        }
    }

    //ベースタイプ一括変更
    public void SetBaseType(eBaseType type)
    {
        if (this.Enable)
        {
            // Each of the five named types shows the base image and selects the UV_LIST_BASE entry
            // with the same index; for example, GOLD is 2 and selects parts_wep_aegis_name_gol.
            // NUM, or any cast value outside 0 to 4, falls to default and changes nothing.
            switch (type)
            {
                case eBaseType.BRONZE:
                case eBaseType.SILVER:
                case eBaseType.GOLD:
                case eBaseType.PLATINUM:
                case eBaseType.DIA:
                    {
                        // The image is made visible before its frame is set, because ResetDisp may
                        // have hidden it.
                        SetRefViewDisp(ID_IMG_WEP_BASE, UnitLayout2.eDISP.VISIBLE);
                        UnitLayout.SetImageCtrlNo(ID_IMG_WEP_BASE, (int)type);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
