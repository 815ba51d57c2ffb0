/*
 * Manages the arena confirmation window. It holds start, next and previous buttons, and attach
 * points where the caller places eight organize units, two battle power units and a close button
 * unit. It also shows the opponent's name, rank text and rank icon, plus a "no/max" organize
 * counter. The constructor hands the base static tables, including ANIME_FILE_INFO_LIST, which
 * ties the open and close animation IDs to separate layout files. Each Add method looks up an
 * attach point by ID and attaches the given unit's root only when that point is an AbsoluteView2.
 * Every public method does nothing while Enable is false.
 */
using UnityEngine;
using nsComDisp2DScreen;
using eDISP = nsComDisp2DScreen.UnitLayout2.eDISP;

/// <summary>
/// ComArenaConfirmBase レイアウト管理.
/// </summary>
public class ComArenaConfirmBaseUnitLayout2 : ComBaseUnitLayout2
{
    //ボタンId
    public const string ID_BTN_START = "btn_start";
    /// <summary>
    /// Next and previous use the TAB sound preset, while start uses IMPORTANT.
    /// </summary>
    public const string ID_BTN_NEXT = "btn_next";
    public const string ID_BTN_PREV = "btn_prev";

    //アニメId
    private const string ID_ANM_WINDOW_OPEN = "anm_base_open";
    /// <summary>
    /// The close animation reads the same off layout file as UNIT_FILE_INFO, while the open
    /// animation reads the on layout file.
    /// </summary>
    private const string ID_ANM_WINDOW_CLOSE = "anm_base_close";

    //コントロールId
    private const string ID_TXT_MY_ORG_NUM = "txt_my_org_num";
    /// <summary>
    /// These IDs must end in 1 to 4. The Add organize methods rebuild them as ID_ATP_MY_SLOT or
    /// ID_ATP_OP_SLOT plus slotNo + 1, so renaming one breaks that lookup.
    /// </summary>
    private const string ID_ATP_MY_SLOT_1 = "atp_my_slot1";    //アバータポイント(自分のオーガナイズ1)
    private const string ID_ATP_MY_SLOT_2 = "atp_my_slot2";    //アバータポイント(自分のオーガナイズ2)
    private const string ID_ATP_MY_SLOT_3 = "atp_my_slot3";    //アバータポイント(自分のオーガナイズ3)
    private const string ID_ATP_MY_SLOT_4 = "atp_my_slot4";    //アバータポイント(自分のオーガナイズ4)
    /// <summary>
    /// Opponent slot n is bound to the layout part "slot_n", and my slot n to "common_unit_n".
    /// </summary>
    private const string ID_ATP_OP_SLOT_1 = "atp_op_slot1";    //アバータポイント(相手のオーガナイズ1)
    private const string ID_ATP_OP_SLOT_2 = "atp_op_slot2";    //アバータポイント(相手のオーガナイズ2)
    private const string ID_ATP_OP_SLOT_3 = "atp_op_slot3";    //アバータポイント(相手のオーガナイズ3)
    private const string ID_ATP_OP_SLOT_4 = "atp_op_slot4";    //アバータポイント(相手のオーガナイズ4)
    private const string ID_TXT_RANK = "txt_rank";              //テキスト(相手ランク)
    /// <summary>
    /// The layout default is "Rank:", but SetOpponentsInfo overwrites it on every call.
    /// </summary>
    private const string ID_TXT_RANK_HD = "txt_rank_hd";        //テキスト(ランクヘッダー)
    private const string ID_TXT_NAME = "txt_name";              //テキスト(相手名前)
    /// <summary>
    /// This image control selects from UV_LIST_RANK_ICON, and SetOpponentsInfo picks entry category
    /// - 1.
    /// </summary>
    private const string ID_IMG_RANK_ICON = "img_rank_icon";    //アイコン(ランクアイコン)
    /// <summary>
    /// Attach point where AddCloseButtonUnit places the close unit. SetCloseButtonDisp toggles it.
    /// </summary>
    private const string ID_ATP_CLOSE = "atp_close";            //アバータポイント(閉じるボタン)
    /// <summary>
    /// Bound to the layout part common_hd_total_s_a, while the opponent's point uses
    /// common_hd_total_s_b.
    /// </summary>
    private const string ID_ATP_MY_POWER = "atp_my_power";       //アバータポイント(自分の戦闘力)
    private const string ID_ATP_OP_POWER = "atp_op_power";       //アバータポイント(相手の戦闘力)
    /// <summary>
    /// Prefix for the organize slot lookups. For example, "atp_my_slot" + (2 + 1) gives
    /// "atp_my_slot3".
    /// </summary>
    private const string ID_ATP_MY_SLOT = "atp_my_slot";        //アバータポイント(自分のオーガナイズ)
    private const string ID_ATP_OP_SLOT = "atp_op_slot";        //アバータポイント(相手のオーガナイズ)

    //ランクアイコン
    private static string[] UV_LIST_RANK_ICON = { "icon_common_unit_rank_bro", "icon_common_unit_rank_sil", "icon_common_unit_rank_gol", "icon_common_unit_rank_pla" };

    //ボタンId
    private static string[] BTN_ID_LIST = { 
        ID_BTN_START,
        ID_BTN_NEXT,
        ID_BTN_PREV,
    };

    //---------------------------------------
    // UnitFile読み込み設定.
    //---------------------------------------
    static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
        ("Layout/layout/sortie_dtl/sortie_dtl_arena_off_layout",
        new TexUVPath("Layout/tex/sortie_dtl_pack", "Layout/tex/sortie_dtl_pack_uvlist"),
        new TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist"),
        new TexUVPath("Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist"),
        new TexUVPath("Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist"),
        new TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist")
        );

    //---------------------------------------
    // アニメーション別ファイル情報.
    //---------------------------------------
    static AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new AnimeLayoutPath[]
    {
        new AnimeLayoutPath(ID_ANM_WINDOW_OPEN, "Layout/layout/sortie_dtl/sortie_dtl_arena_on_layout"),
        new AnimeLayoutPath(ID_ANM_WINDOW_CLOSE, "Layout/layout/sortie_dtl/sortie_dtl_arena_off_layout"),
    };

    //---------------------------------------
    // ユニット内のコントロール定義.
    //---------------------------------------
    static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        //開始ボタン
        new UnitLayout2ButtonViewData(new string[]{"btn_sortie_vs_start", "btn"},
                ID_BTN_START, eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP,
                UnitLayout2Define.ePresetSE.IMPORTANT, false, true),
        //次のオーガナイズへ
        new UnitLayout2ButtonViewData(new string[]{"btn_org_next", "btn_right"},
                ID_BTN_NEXT, eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP,
                UnitLayout2Define.ePresetSE.TAB, false, true),
        //前のオーガナイズへ
        new UnitLayout2ButtonViewData(new string[]{"btn_org_prev", "btn_left"},
                ID_BTN_PREV, eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP,
                UnitLayout2Define.ePresetSE.TAB, false, true),

        //●●/●●
        new UnitLayout2TextViewData(new string[]{"tx_org_num"}, ID_TXT_MY_ORG_NUM, eDISP.VISIBLE, "0/0", false),

        //オーガナイズ
        new UnitLayout2RefViewData(new string[]{"common_unit_4"}, ID_ATP_MY_SLOT_4, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"common_unit_3"}, ID_ATP_MY_SLOT_3, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"common_unit_2"}, ID_ATP_MY_SLOT_2, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"common_unit_1"}, ID_ATP_MY_SLOT_1, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"slot_4"}, ID_ATP_OP_SLOT_4, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"slot_3"}, ID_ATP_OP_SLOT_3, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"slot_2"}, ID_ATP_OP_SLOT_2, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"slot_1"}, ID_ATP_OP_SLOT_1, eDISP.VISIBLE),

        new UnitLayout2TextViewData(new string[]{"tx_rank"}, ID_TXT_RANK, eDISP.VISIBLE, "rank", false),
        new UnitLayout2TextViewData(new string[]{"tx_rank_hd"}, ID_TXT_RANK_HD, eDISP.VISIBLE, "Rank:", false),
        new UnitLayout2TextViewData(new string[]{"tx_name"}, ID_TXT_NAME, eDISP.VISIBLE, "name", false),
        new UnitLayout2ImageViewData(new string[]{"icon_common_unit_rank"}, ID_IMG_RANK_ICON, eDISP.VISIBLE, UV_LIST_RANK_ICON, 0),

        new UnitLayout2RefViewData(new string[]{"common_hd_bt_close_s"}, ID_ATP_CLOSE, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"common_hd_total_s_a"}, ID_ATP_MY_POWER, eDISP.VISIBLE),
        new UnitLayout2RefViewData(new string[]{"common_hd_total_s_b"}, ID_ATP_OP_POWER, eDISP.VISIBLE),
    };

    #region 定数
    // コンストラクタ.
    public ComArenaConfirmBaseUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen) : base(assetLoadFg, screen)
    {
        // Only this class in the document also sets AnimeFilePathList, which SetWindowOpen and
        // SetWindowClose rely on.
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        AnimeFilePathList = ANIME_FILE_INFO_LIST;
        ButtonIdList = BTN_ID_LIST;
    }
    #endregion


    /// <summary>
    /// 参照するレイアウト切替え
    /// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
        // Hands the base helper this class's static UNIT_FILE_INFO, the same layout and texture
        // paths the unit loads.
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

    ///////////////////////////////////////////////////
    // パネルレイアウト設定系.
    ///////////////////////////////////////////////////

    #region レイアウトセッター
    /// <summary>
    /// 閉じるボタンのユニット追加.
    /// </summary>
    public void AddCloseButtonUnit(ComBaseUnitLayout2 unit)
    {
        // The close unit must be non-null and enabled itself; otherwise nothing is attached.
        if (Enable && unit != null && unit.Enable)
        {
            // The second argument is passed as true. The as-cast gives null when the found view is
            // not an AbsoluteView2, and then the unit is not attached and no error is raised.
            AbsoluteView2 attachPointView = this.UnitLayout.GetRefView(ComArenaConfirmBaseUnitLayout2.ID_ATP_CLOSE, true) as AbsoluteView2;
            if (attachPointView != null)
            {
                attachPointView.AddView(unit.UnitLayout.layout.Root, true);
            }
        }
    }

    /// <summary>
    /// 自分の4体のオーガナイズユニットを追加.
    /// </summary>
    public void AddMyOrganizeUnit(int slotNo, ComBaseUnitLayout2 unit)
    {
        // slotNo is zero-based: 0 to 3 are accepted and anything else is ignored. For example,
        // slotNo 0 looks up "atp_my_slot1", which is bound to common_unit_1.
        if (Enable && slotNo >= 0 && slotNo < 4)
        {
            AbsoluteView2 attachPointView = this.UnitLayout.GetRefView(ComArenaConfirmBaseUnitLayout2.ID_ATP_MY_SLOT + (slotNo + 1), true) as AbsoluteView2;
            if (attachPointView != null)
            {
                // Only the unit's layout root is added. This class keeps no reference to the unit.
                attachPointView.AddView(unit.UnitLayout.layout.Root, true);
            }
        }
    }

    /// <summary>
    /// 相手の4体のオーガナイズユニットを追加.
    /// </summary>
    public void AddOpponentsOrganizeUnit(int slotNo, ComBaseUnitLayout2 unit)
    {
        // Same range rule with the opponent prefix. For example, slotNo 3 looks up "atp_op_slot4",
        // which is bound to "slot_4".
        if (Enable && slotNo >= 0 && slotNo < 4)
        {
            AbsoluteView2 attachPointView = this.UnitLayout.GetRefView(ComArenaConfirmBaseUnitLayout2.ID_ATP_OP_SLOT + (slotNo + 1), true) as AbsoluteView2;
            if (attachPointView != null)
            {
                attachPointView.AddView(unit.UnitLayout.layout.Root, true);
            }
        }
    }

    /// <summary>
    /// 自分の戦闘力をユニットを追加.
    /// </summary>
    public void AddMyBattlePowerUnit(ComBaseUnitLayout2 unit)
    {
        // Attaches to ID_ATP_MY_POWER when the unit is non-null and the point is an AbsoluteView2.
        if (Enable && unit != null)
        {
            AbsoluteView2 attachPointView = this.UnitLayout.GetRefView(ComArenaConfirmBaseUnitLayout2.ID_ATP_MY_POWER, true) as AbsoluteView2;
            if (attachPointView != null)
            {
                attachPointView.AddView(unit.UnitLayout.layout.Root, true);
            }
        }
    }

    /// <summary>
    /// 相手の戦闘力ユニットを追加.
    /// </summary>
    public void AddOpBattlePowerUnit(ComBaseUnitLayout2 unit)
    {
        if (Enable && unit != null)
        {
            AbsoluteView2 attachPointView = this.UnitLayout.GetRefView(ComArenaConfirmBaseUnitLayout2.ID_ATP_OP_POWER, true) as AbsoluteView2;
            if (attachPointView != null)
            {
                attachPointView.AddView(unit.UnitLayout.layout.Root, true);
            }
        }
    }
    #endregion



    #region レイアウトVIEW制御系
    /// <summary>
    /// 閉じるボタン表示制御.
    /// </summary>
    /// <param name="disp"></param>
    public void SetCloseButtonDisp(eDISP disp)
    {
        if (Enable)
        {
            // Toggles the attach point that holds the close unit, not the close unit's own button.
            SetRefViewDisp(ID_ATP_CLOSE, disp);
        }
    }
    #endregion



    #region レイアウトコントロール系
    /// <summary>
    /// 選択フレーム オープンアニメ.
    /// </summary>
    public void SetWindowOpen(float time)
    {
        if (Enable)
        {
            //オンレイアウトをUpdate
            SetAnime(ID_ANM_WINDOW_OPEN, time);
        }
    }


    /// <summary>
    /// 選択フレーム クローズアニメ.
    /// </summary>
    public void SetWindowClose(float time)
    {
        if (Enable)
        {
            //オフレイアウトをUpdate.
            SetAnime(ID_ANM_WINDOW_CLOSE, time);
        }
    }


    /// <summary>
    /// 相手の情報を更新
    /// </summary>
    public void SetOpponentsInfo(string name, int rank, int category)
    {
        if (Enable)
        {
            string strRankNum = string.Empty;

            this.UnitLayout.SetTextCtrlTextData(ID_TXT_NAME, name);
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_RANK_HD, "ランク");
            // A rank above 0 is formatted through message 1458 with the rank. A rank of 0 or below
            // uses message 1459 with no argument.
            if (rank > 0)
            {
                strRankNum = ComMessage.GetText(ComMessage.eMesData.COMMON, 1458, rank);
            }
            else
            {
                strRankNum = ComMessage.GetText(ComMessage.eMesData.COMMON, 1459);
            }

            this.UnitLayout.SetTextCtrlTextData(ID_TXT_RANK, strRankNum);
            // A category of 0 or below hides the icon instead of selecting an entry.
            if (category <= 0)
            {//カテゴリを持たない場合は非表示にします.
                SetRefViewDisp(ID_IMG_RANK_ICON, eDISP.INVISIBLE);
            }
            else
            {
                SetRefViewDisp(ID_IMG_RANK_ICON, eDISP.VISIBLE);
                // Categories are one-based. Category 1 selects index 0,
                // "icon_common_unit_rank_bro", and category 4 selects index 3, the last of the
                // four entries.
                this.UnitLayout.SetImageCtrlNo(ID_IMG_RANK_ICON, category - 1);
            }
        }
    }


    /// <summary>
    /// 自分のオーガナイズ番号を更新
    /// </summary>
    public void SetMyOrganizeNo(int no, int max)
    {
        if (Enable)
        {
            // For example, no 2 and max 4 give "2/4". The two values are not checked against each
            // other.
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_MY_ORG_NUM, no.ToString() + "/" + max.ToString());
        }
    }
    #endregion
}
