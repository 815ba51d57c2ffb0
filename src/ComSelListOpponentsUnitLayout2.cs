/*
 * Builds and drives one cell in an opponent selection list. The constructor hands the base class
 * three static tables: the layout asset with its texture packs, the view table that binds each
 * string id to a node path, and the two button ids. Every public setter except the static
 * SetDataReferenceItem does nothing unless Enable is true; otherwise it switches visibility, text
 * or image index by id. SetWepRarity turns a rarity into a frame index and passes it to
 * SetBaseType. SetOpponentsUnionName writes into the same two text fields that
 * SetOpponentsInfoDisp fills with the point header and value, so whichever runs last wins.
 */
using UnityEngine;
using nsComDisp2DScreen;

public class ComSelListOpponentsUnitLayout2 : ComBaseUnitLayout2
{
    /// <summary>
    /// FRI_UNI makes SetOpponentsInfoDisp show both the friend and the union icon; NUM only counts
    /// the real values and is not a panel type.
    /// </summary>
    public enum ePanelType
    {
        PERSONAL,
        FRIEND,
        UNION,
        FRI_UNI,
        NUM,
    }

    /// <summary>
    /// Each value is cast straight to an index into the five frame names in UV_LIST_PANEL_BASE
    /// (BRONZE=0 … DIA=4), so the order here must match that list; NUM falls to the default branch
    /// of SetBaseType and hides the frame.
    /// </summary>
    public enum eBaseType
    {
        BRONZE,
        SILVER,
        GOLD,
        PLATINUM,
        DIA,
        NUM,
    }

    private const string ID_IMG_PANEL_BASE = "img_panel_base";

    private const string ID_GRP_INFO0          = "grp_info0";
    private const string ID_TXT_INFO0_NAME     = "txt_info0_name";
    private const string ID_REF_INFO0_F_ICON   = "img_info0_f_icon";
    private const string ID_REF_INFO0_U_ICON   = "img_info0_u_icon";

    private const string ID_GRP_INFO1          = "grp_info1";
    private const string ID_TXT_INFO1_RANK     = "txt_info1_rank";
    private const string ID_TXT_INFO1_RANK_HD  = "txt_info1_rank_hd";
    private const string ID_IMG_INFO1_RANK_ICON = "img_info1_rank_icon";

    private const string ID_GRP_INFO2          = "grp_info2";
    private const string ID_TXT_INFO2_POINT    = "txt_info2_point";
    private const string ID_TXT_INFO2_POINT_HD = "txt_info2_point_hd";

    private const string ID_ATP_FACE_PANEL    = "atp_face_panel";

    /// <summary>
    /// These two ids are public and are also the only entries in BTN_ID_LIST, which the constructor
    /// passes to the base class.
    /// </summary>
    public const string ID_BTN_UNIT_BODY = "btn_unit_body";
    public const string ID_BTN_UNIT_INFO = "btn_unit_info";

    /// <summary>
    /// All instances are given the same static arrays; nothing here copies them, so every cell
    /// reads the one shared table.
    /// </summary>
    public ComSelListOpponentsUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) : base(assetLoadFg, screen)
    {
        UnitFilePath  = UNIT_FILE_INFO;
        // In this table only the opponent info group starts INVISIBLE; it is shown by the disp
        // argument of SetOpponentsInfoDisp.
        UnitViewDataList = VIEW_CTRL_LIST;
        ButtonIdList     = BTN_ID_LIST;
    }

    // ボタンID
    private static string[] BTN_ID_LIST =
    {
        ID_BTN_UNIT_BODY,
        ID_BTN_UNIT_INFO,
    };

    //--------------------------------------------------.
    //
    //-- デフォルト系パラメータ .
    //
    //--------------------------------------------------.

    // UVLIST板
    private static string[] UV_LIST_PANEL_BASE =
    {
        "parts_sel_list_fr_bro",
        "parts_sel_list_fr_sil",
        "parts_sel_list_fr_gol",
        "parts_sel_list_fr_pla",
        "parts_sel_list_fr_dia",
    };

    // UVLISTランクアイコン
    private static string[] UV_LIST_RANK_ICON =
    {
        "icon_common_unit_rank_bro",
        "icon_common_unit_rank_sil",
        "icon_common_unit_rank_gol",
        "icon_common_unit_rank_pla",
    };

    /// <summary>
    /// パネルのデータ .
    /// </summary>
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
                                           "Layout/layout/sel_list/sel_list_sub_arena_layout",
                                           new TexUVPath[] {
                                               new TexUVPath("Layout/tex/sel_list_pack",
                                                             "Layout/tex/sel_list_pack_uvlist"),
                                               new TexUVPath("Layout/tex/common_unit_pack",
                                                             "Layout/tex/common_unit_pack_uvlist")
                                           });

    /// <summary>
    /// UVテーブル対戦相手選択ユニット .
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
    {
        // 選択ユニットのベース
        new UnitLayout2ImageViewData(new string[] { "parts_sel_list_fr" }, ID_IMG_PANEL_BASE, UnitLayout2.eDISP.VISIBLE, UV_LIST_PANEL_BASE, 0),

        // パーソナルランク .
        new UnitLayout2RefViewData(new string[] { "sel_list_set_arena_02" }, ID_GRP_INFO2, UnitLayout2.eDISP.VISIBLE),    // リンク先
        new UnitLayout2TextViewData(new string[] { "sel_list_set_arena_02", "tx_arena_pt" }, ID_TXT_INFO2_POINT, UnitLayout2.eDISP.VISIBLE, "point", false),
        new UnitLayout2TextViewData(new string[] { "sel_list_set_arena_02", "tx_arena_pt_hd" }, ID_TXT_INFO2_POINT_HD, UnitLayout2.eDISP.VISIBLE, "point_hd", false),

        // ユニオンランク .
        new UnitLayout2RefViewData(new string[] { "sel_list_set_arena_01" }, ID_GRP_INFO1, UnitLayout2.eDISP.VISIBLE),    // リンク先
        new UnitLayout2TextViewData(new string[] { "sel_list_set_arena_01", "tx_arena_rank" }, ID_TXT_INFO1_RANK, UnitLayout2.eDISP.VISIBLE, "rank", false),
        new UnitLayout2TextViewData(new string[] { "sel_list_set_arena_01", "tx_arena_rank_hd" }, ID_TXT_INFO1_RANK_HD, UnitLayout2.eDISP.VISIBLE, "rank_hd", false),
        new UnitLayout2ImageViewData(new string[] { "sel_list_set_arena_01", "icon_common_unit_rank" }, ID_IMG_INFO1_RANK_ICON, UnitLayout2.eDISP.VISIBLE, UV_LIST_RANK_ICON, 0),

        // 対戦相手情報 .
        new UnitLayout2RefViewData(new string[] { "sel_list_set_friend_00" }, ID_GRP_INFO0, UnitLayout2.eDISP.INVISIBLE), // リンク先
        new UnitLayout2TextViewData(new string[] { "sel_list_set_friend_00", "tx_fr_name" }, ID_TXT_INFO0_NAME, UnitLayout2.eDISP.VISIBLE, "name", false),
        new UnitLayout2RefViewData(new string[] { "sel_list_set_friend_00", "icon_sel_list_friend" }, ID_REF_INFO0_F_ICON, UnitLayout2.eDISP.VISIBLE), // リンク先
        new UnitLayout2RefViewData(new string[] { "sel_list_set_friend_00", "icon_sel_list_union" }, ID_REF_INFO0_U_ICON, UnitLayout2.eDISP.VISIBLE), // リンク先

        // 顔とボタン .
        new UnitLayout2RefViewData(new string[] { "sel_list_slot_unit" }, ID_ATP_FACE_PANEL, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2ButtonViewData(new string[] { "btn_sel_list_s", "btn" }, ID_BTN_UNIT_BODY, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.UNIT1, false, true),
        new UnitLayout2ButtonViewData(new string[] { "btn_sel_list_info", "btn" }, ID_BTN_UNIT_INFO, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NONE, false, true),
    };

    //---------------------------------------------.
    //
    //-- 外部から呼ばれる関数 .
    //
    //---------------------------------------------.

    /// <summary>
    /// 参照アイテムのデータのセット .
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// ユニットのオブジェクトを１つ登録させる .
    /// オブジェクトの回転とか考えていないので注意
    /// </summary>
    public void AddFaceUnit(Layout2 unit)
    {
        if(Enable)
        {
            // If the face panel is not found or is not an AbsoluteView2, the unit is not attached
            // and the call returns without any signal.
            var refView = GetRefView(ID_ATP_FACE_PANEL) as AbsoluteView2;
            if(refView != null)
            {
                refView.AddView(unit.Root, true, false);
            }
        }
    }

    /// <summary>
    /// ベース表示タイプのセット .
    /// </summary>
    public void SetBaseType(eBaseType type, UnitLayout2.eDISP disp)
    {
        if(Enable)
        {
            switch(type)
            {
                case eBaseType.BRONZE:
                case eBaseType.SILVER:
                case eBaseType.GOLD:
                case eBaseType.PLATINUM:
                case eBaseType.DIA:
                    // The image index is set before visibility is applied; e.g. GOLD is 2, which
                    // selects "parts_sel_list_fr_gol".
                    UnitLayout.SetImageCtrlNo(ID_IMG_PANEL_BASE, (int)type);
                    SetRefViewDisp(ID_IMG_PANEL_BASE, disp);
                    break;
                default:
                    // NUM, or any integer cast to eBaseType outside 0..4, hides the frame instead
                    // of indexing past the five-entry list.
                    SetRefViewDisp(ID_IMG_PANEL_BASE, UnitLayout2.eDISP.INVISIBLE);
                break;
            }
        }
    }

    /// <summary>
    /// The two button setters only change visibility by id and, like the other setters, are ignored
    /// while Enable is false.
    /// </summary>
    public void SetButtonBodyDisp(UnitLayout2.eDISP disp)
    {
        if(Enable)
        {
            SetRefViewDisp(ID_BTN_UNIT_BODY, disp);
        }
    }

    public void SetButtonInfoDisp(UnitLayout2.eDISP disp)
    {
        if(Enable)
        {
            SetRefViewDisp(ID_BTN_UNIT_INFO, disp);
        }
    }

    /// <summary>
    /// 対戦相手情報のセット .
    /// </summary>
    public void SetOpponentsInfoDisp(ePanelType type, string name, int rank, int point, int category, UnitLayout2.eDISP disp)
    {
        if(Enable)
        {
            string rankText = string.Empty;
            // A rank of zero or below counts as no rank and gets the placeholder message instead
            // of a formatted number.
            if(rank > 0)
            {
                rankText = ComMessage.GetText(ComMessage.eMesData.COMMON, 1458, rank);   // "X位"
            }
            else
            {
                rankText = ComMessage.GetText(ComMessage.eMesData.COMMON, 1459);   // "--位"
            }

            // Both icons are hidden before the type is checked, so a cell reused for a different
            // opponent drops icons left by an earlier call; PERSONAL leaves both hidden.
            SetRefViewDisp(ID_GRP_INFO0, disp);
            SetRefViewDisp(ID_REF_INFO0_F_ICON, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_INFO0_U_ICON, UnitLayout2.eDISP.INVISIBLE);
            if(type == ePanelType.FRIEND || type == ePanelType.FRI_UNI)   // フレンドならフレンドアイコンをONにする
            {
                SetRefViewDisp(ID_REF_INFO0_F_ICON, UnitLayout2.eDISP.VISIBLE);
            }
            if(type == ePanelType.UNION || type == ePanelType.FRI_UNI)   // ユニオンならユニオンアイコンをONにする
            {
                SetRefViewDisp(ID_REF_INFO0_U_ICON, UnitLayout2.eDISP.VISIBLE);
            }
            UnitLayout.SetTextCtrlTextData(ID_TXT_INFO0_NAME, name);
            // The headers are fixed literals; SetOpponentsUnionName later overwrites the point
            // header and value, but not the rank header.
            UnitLayout.SetTextCtrlTextData(ID_TXT_INFO1_RANK_HD, "ランク");
            UnitLayout.SetTextCtrlTextData(ID_TXT_INFO1_RANK, rankText);
            UnitLayout.SetTextCtrlTextData(ID_TXT_INFO2_POINT_HD, "ランクポイント");
            // The point is shown as a plain integer string, e.g. 1500 becomes "1500".
            UnitLayout.SetTextCtrlTextData(ID_TXT_INFO2_POINT, point.ToString());

            // A category of zero or below hides the rank icon and leaves its image index as it
            // was.
            if(category <= 0)
            {
                SetRefViewDisp(ID_IMG_INFO1_RANK_ICON, UnitLayout2.eDISP.INVISIBLE);
            }
            else
            {
                SetRefViewDisp(ID_IMG_INFO1_RANK_ICON, UnitLayout2.eDISP.VISIBLE);
                // UV_LIST_RANK_ICON has four entries, so categories 1 to 4 map to indices 0 to 3;
                // e.g. category 3 gives index 2, "icon_common_unit_rank_gol".
                UnitLayout.SetImageCtrlNo(ID_IMG_INFO1_RANK_ICON, category - 1); // カテゴリは1からの値で来る
            }
        }
    }

    /// <summary>
    /// ユニオンの名前のセット .
    /// </summary>
    public void SetOpponentsUnionName(string title, string name)
    {
        // Call this after SetOpponentsInfoDisp; a later call to that method writes "ランクポイント" and
        // the point number back into these two fields.
        if(Enable)
        {
            UnitLayout.SetTextCtrlTextData(ID_TXT_INFO2_POINT_HD, title);
            UnitLayout.SetTextCtrlTextData(ID_TXT_INFO2_POINT, name);
        }
    }

    /// <summary>
    /// レアリティセット .
    /// </summary>
    public void SetWepRarity(int rare)
    {
        if(Enable)
        {
            // A result of -1 leaves the frame as it was; any other result is cast to eBaseType, so
            // a value outside 0..4 reaches SetBaseType's default branch and hides the frame.
            int no = ImageIdPurser.Instance.GetRareToIdx(rare, 0);
            if(no != -1)
            {
                SetBaseType((eBaseType)no, UnitLayout2.eDISP.VISIBLE);
            }
        }
    }
}
