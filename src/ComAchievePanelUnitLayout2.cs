/*
 * Builds and fills one achievement list panel. The constructor hands the base class the shared
 * layout file, control table and button ID list. CreateUnit styles the title once the base has
 * created the unit, and SetPanelData and SetDate then fill in texts and switch visibility. Every
 * public method after construction does nothing while Enable is false. The eSTATE value passed to
 * SetPanelData decides which of the two reward buttons, the highlight frame and the clear mark
 * animation are shown.
 */
using nsComDisp2DScreen;
using eDISP = nsComDisp2DScreen.UnitLayout2.eDISP;
/// <summary>
/// ComAchievePanel レイアウト管理.
/// </summary>
public class ComAchievePanelUnitLayout2 : ComBaseUnitLayout2
{
    /// <summary>
    /// Public so code outside this class can use the button's control ID. The same string is
    /// registered for btn_ach_conf in VIEW_CTRL_LIST and listed in BTN_ID_LIST.
    /// </summary>
    public const string ID_BTN_REWARD_CHECK = "ID_BTN_CONF";            //報酬確認ボタン
    public const string ID_BTN_REWARD_GET = "ID_BTN_RW";                //報酬取得ボタン
    /// <summary>
    /// Private ID for the frame reference. It starts INVISIBLE in VIEW_CTRL_LIST, and only the
    /// ACHIEVE case in SetPanelData shows it.
    /// </summary>
    private const string ID_REF_WAKU = "ID_REF_WAKU";

    // コンストラクタ.
    public ComAchievePanelUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen) : base(assetLoadFg, screen)
    {
        // The three tables are static, so every instance hands the base the same objects.
        // VIEW_CTRL_LIST is a static initializer that reads ImageIdPurser.Instance.ItemImgList, so
        // that list is read once, when the class is first used and before any constructor runs.
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        ButtonIdList = BTN_ID_LIST;
    }

    #region 定数
    //ボタンID一覧
    private static string[] BTN_ID_LIST = { 
        ID_BTN_REWARD_GET,
        ID_BTN_REWARD_CHECK
    };

    //---------------------------------------
    // UnitFile読み込み設定.
    //---------------------------------------
    static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
        ("Layout/layout/ach/ach_list_sub_layout",
        new TexUVPath("Layout/tex/ach_pack", "Layout/tex/ach_pack_uvlist"),
        new TexUVPath("Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist"),
        new TexUVPath("Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist")
        );

    //---------------------------------------
    // ユニット内のコントロール定義.
    //---------------------------------------
    static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        //枠
        new UnitLayout2RefViewData(new string[]{"parts_ach_panel_sub_ef"}, ID_REF_WAKU, eDISP.INVISIBLE),
        //吹き出し
        new UnitLayout2RefViewData(new string[]{"set_ach_huki_time"}, "ID_GRP_FUKIDASHI", eDISP.INVISIBLE),
        new UnitLayout2TextViewData(new string[]{"set_ach_huki_time", "tx_ach_huki_time"}, "ID_TXT_FUKIDASHI_DATE", eDISP.VISIBLE, "time", false),
        //もっと見る
        new UnitLayout2RefViewData(new string[]{"parts_ach_more"}, "ID_REF_ITEM_MORE", eDISP.VISIBLE),
        new UnitLayout2TextViewData(new string[]{"tx_ach_item_count"}, "ID_TXT_ITEM_COUNT", eDISP.VISIBLE, "count", false),
        // 報酬ICON.
        new UnitLayout2ImageViewData(new string[]{"dummy_ach_item"}, "ID_IMG_ITEM_ICON", eDISP.VISIBLE, ImageIdPurser.Instance.ItemImgList, 0),
        new UnitLayout2TextViewData(new string[]{"tx_ach_dtl"}, "ID_TXT_DTL", eDISP.VISIBLE, "dtl", false),
        new UnitLayout2TextViewData(new string[]{"tx_ach_count_sub"}, "ID_TXT_SUB", eDISP.VISIBLE, "999/999", false),
        new UnitLayout2TextViewData(new string[]{"tx_ach_title_sub"}, "ID_TXT_TITLE", eDISP.VISIBLE, "title", false),
        //ボタン.
        new UnitLayout2ButtonViewData(new string[]{"btn_ach_got", "btn"}, "ID_BTN_GOT", eDISP.VISIBLE_NOTTOUCH, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true),
        new UnitLayout2ButtonViewData(new string[]{"btn_ach_rw", "btn"}, ID_BTN_REWARD_GET, eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true),
        new UnitLayout2ButtonViewData(new string[]{"btn_ach_conf", "btn"}, ID_BTN_REWARD_CHECK, eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false, true),
        new UnitLayout2SwfViewData(new string[]{"common_mark_clear"}, "ID_SWF_EXC", eDISP.INVISIBLE, InitExcSwf),
    };

    /// <summary>
    /// Callback given to the ID_SWF_EXC entry in VIEW_CTRL_LIST. It builds a SpriteAnime from the
    /// common mark animation list, passing 0 and 11 as written, turns on its animation matrix, and
    /// only then attaches it to the view.
    /// </summary>
    static void InitExcSwf(SwfView2 view)
    {
        SpriteAnime spriteAnm = new SpriteAnime();
        spriteAnm.SetAnime(0, nsCOMMON_MARK.common_mark_anm_data.AnmList, 11);
        spriteAnm.UseAnimeMatrix = true;
        view.Sprite = spriteAnm;
    }
    #endregion



    /// <summary>
    /// 参照するレイアウト切替え
    /// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
        // Hands the base helper this class's static UNIT_FILE_INFO, so the helper gets the same
        // layout and texture paths this unit loads itself.
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

    ///////////////////////////////////////////////////
    // 生成系.
    ///////////////////////////////////////////////////

    /// <summary>
    /// ユニットの作成開始
    /// </summary>
    /// <param name="unitId">ユニット固有のID列挙</param>
    /// <param name="layer">配置するLayer</param>
    /// <param name="eventCallback">ボタンイベント通知先</param>
    public override nsComDisp2DScreen.UnitLayout2 CreateUnit(string unitId, int unitNo, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback eventCallback = null)
	{
        // The base creates the unit first. The title styling below needs that unit and is skipped
        // if Enable is false afterwards.
        base.CreateUnit(unitId, unitNo, layer, dispFg, touchMgr, eventCallback);

        if (Enable)
        {
            //タイトルはリッチカラーを使用し、影を強制的にオフにする
            this.UnitLayout.SetTextCtrlUseRichColor("ID_TXT_TITLE");
            // The shadow is forced off for the title text only. Other texts keep the layout's own
            // setting.
            this.UnitLayout.SetTextCtrlShadowOnForcibly("ID_TXT_TITLE", false);
        }

        // Returns the UnitLayout property set up by the base call; the base call's own return
        // value is discarded.
        return UnitLayout;
    }

    ///////////////////////////////////////////////////
    // パネルデータ設定系.
    ///////////////////////////////////////////////////

    /// <summary>
    /// パネルデータのセット
    /// </summary>
    public void SetPanelData(string strTitle, string strDesc, string strPrgs, int rewardImageNo, int rewardNum, bool rewardMoreFg, eSTATE state)
    {
        if (Enable)
        {
            // The reward count is formatted through common message 1645, with the count turned
            // into a string as its argument.
            string strRewarNum = ComMessage.GetText(ComMessage.eMesData.COMMON, 1645, rewardNum.ToString());

            //タイトルの設定
            this.UnitLayout.SetTextCtrlTextData("ID_TXT_TITLE", strTitle);
            //内容
            this.UnitLayout.SetTextCtrlTextData("ID_TXT_DTL", strDesc);
            //進捗表示部
            this.UnitLayout.SetTextCtrlTextData("ID_TXT_SUB", strPrgs);

            //文章テキスト
            this.UnitLayout.SetTextCtrlTextData("ID_TXT_ITEM_COUNT", strRewarNum);
            //報酬ICON設定
            if (rewardImageNo > 0)
            {
                // rewardImageNo indexes ImageIdPurser.Instance.ItemImgList, the list given to this
                // control in VIEW_CTRL_LIST. Only values above 0 reach here, so 0 or -1 hide the
                // icon instead, and index 0 is never selected by this method.
                this.UnitLayout.SetImageCtrlNo("ID_IMG_ITEM_ICON", rewardImageNo);
                this.SetRefViewDisp("ID_IMG_ITEM_ICON", eDISP.VISIBLE);
            }
            else
            {
                this.SetRefViewDisp("ID_IMG_ITEM_ICON", eDISP.INVISIBLE);
            }
            //もっと見るマークが必要な場合は設定する
            if (rewardMoreFg == true)
            {
                // The more mark follows the flag directly: true shows ID_REF_ITEM_MORE and false
                // hides it. ID_TXT_ITEM_COUNT is written either way.
                this.SetRefViewDisp("ID_REF_ITEM_MORE", eDISP.VISIBLE);
            }
            else
            {
                this.SetRefViewDisp("ID_REF_ITEM_MORE", eDISP.INVISIBLE);
            }


            // Each case sets both reward buttons, the frame and the mark. Reusing a panel for
            // another state therefore fully replaces the previous look. A value outside the three
            // members matches no case and leaves these controls unchanged.
            switch (state)
            {
            case eSTATE.NOT_ACHIEVED://未達成
                //報酬確認ボタン(表示)
                this.SetButtonDisp(ID_BTN_REWARD_CHECK, eDISP.VISIBLE);
                //報酬取得ボタン(非表示)
                this.SetButtonDisp(ID_BTN_REWARD_GET, eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_REF_WAKU, eDISP.INVISIBLE);
                this.SetRefViewDisp("ID_SWF_EXC", eDISP.INVISIBLE);
                break;

            case eSTATE.ACHIEVE://達成済み
                    //報酬確認ボタン(非表示)
                this.SetButtonDisp(ID_BTN_REWARD_CHECK, eDISP.INVISIBLE);
                //報酬取得ボタン(表示)
                this.SetButtonDisp(ID_BTN_REWARD_GET, eDISP.VISIBLE);
                this.SetRefViewDisp(ID_REF_WAKU, eDISP.VISIBLE);
                this.SetRefViewDisp("ID_SWF_EXC", eDISP.VISIBLE);
                // Playback is started after the mark is made visible. It is called on every
                // SetPanelData with ACHIEVE, not only the first.
                this.UnitLayout.SetSwfBeginPlay("ID_SWF_EXC");
                break;
            // Both reward buttons are hidden. ID_BTN_GOT is not touched by this method and keeps
            // whatever state it already has.
            case eSTATE.REWARD_RECV://報酬受取済み
                //報酬確認ボタン(非表示)
                this.SetButtonDisp(ID_BTN_REWARD_CHECK, eDISP.INVISIBLE);
                //報酬取得ボタン(非表示)
                this.SetButtonDisp(ID_BTN_REWARD_GET, eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_REF_WAKU, eDISP.INVISIBLE);
                this.SetRefViewDisp("ID_SWF_EXC", eDISP.INVISIBLE);
                break;
            } 
        }
    }

    /// <summary>
    /// 実績到達日時を設定.
    /// </summary>
    /// <param name="date">表示する到達日時の文字列.</param>
    public void SetDate(string date, eDISP disp = eDISP.NONE)
    {
        if (Enable)
        {
            // eDISP.NONE, the default, leaves the bubble group's visibility as it is, so the date
            // text can change without showing or hiding the bubble.
            if (disp!= eDISP.NONE)
            {
                this.SetRefViewDisp("ID_GRP_FUKIDASHI", disp);
            }

            // A null date keeps the current text, so SetDate(null, eDISP.VISIBLE) only shows the
            // bubble.
            if (date != null)
            {
                this.UnitLayout.SetTextCtrlTextData("ID_TXT_FUKIDASHI_DATE", date);
            }
        }
    }

    /// <summary>
    /// Button状態設定
    /// </summary>
    public enum eSTATE
    {
        /// <summary>
        /// The only state in which the reward check button is shown.
        /// </summary>
        NOT_ACHIEVED,
        /// <summary>
        /// Shows the reward get button, the frame and the playing clear mark.
        /// </summary>
        ACHIEVE,
        /// <summary>
        /// Hides both reward buttons, the frame and the mark.
        /// </summary>
        REWARD_RECV
    }
}
