// ２Ｄ画面上で情報表示パネル用.
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// 2D画面上の情報表示パネル.
/// </summary>
public class ComDisp2DSelectPanelAll
{
    /// <summary>
    /// Each ID constant is the value the caller's event callback receives in Layout2TouchInfo.ID
    /// once CallbackPanelButton has renamed the layout's own button name. Callers should compare
    /// against these constants, not against the layout names.
    /// </summary>
    public const string	ID_BTN_WEAPON_INFO		  = "weapon_info";		// 武器情報パネル表示ボタンのID.
    public const string ID_BTN_SOLDIER_INFO       = "soldier_info";     // 兵士情報パネル表示ボタンのID.
    public const string ID_BTN_ITEM_INFO          = "item_info";        // アイテム情報パネル表示ボタンのID.
    public const string ID_BTN_FRIEND_INFO        = "friend_info";      // フレンド情報パネル表示ボタンのID.
    public const string ID_BTN_FRIEND_APPROVAL    = "friend_approval";  // フレンド情報パネル承認ボタンのID.
    public const string ID_BTN_FRIEND_REFUSE      = "friend_refuse";    // フレンド情報パネル拒否ボタンのID.
    public const string ID_BTN_FRIEND_CANCEL      = "friend_cancel";    // フレンド情報パネルキャンセルボタンのID.
    public const string ID_BTN_FRIEND_RELEASE     = "friend_release";   // フレンド情報パネル解除ボタンのID.

    /// <summary>
    /// The size and layout getters switch on this type. WEAPON, SOLDIER and ITEM all read the
    /// shared info panel, and FRIEND reads the friend panel. NONE and HELPER match no case there,
    /// so those getters give 0 or null.
    /// </summary>
    public enum ePanelType
    {
        NONE = 0,
        WEAPON,     // 武器情報表示.
        SOLDIER,    // 兵士情報表示.
        ITEM,       // アイテム情報表示.
        FRIEND,     // フレンド情報表示.
        HELPER,     // 助っ人情報表示.
    }


    /// <summary>
    /// InitStart stores this handler and SetFinish clears it. CallbackPanelButton forwards each
    /// renamed press to it.
    /// </summary>
    private Layout2TouchInfo.EventCallback      m_EventCallback;        // 各ボタン押されたときのコールバックイベント.
    /// <summary>
    /// One info panel object carries weapon, soldier and item content. Its own SetPanelType chooses
    /// which of the three forms it shows, so only one of them is on screen at a time.
    /// </summary>
    private ComSelListInfoUnitLayout2           m_UnitPanelInfo;        // 武器/兵士/アイテムのパネル情報.
    /// <summary>
    /// The friend panel's UnitFace child holds the weapon and soldier images that SetPanelFriend
    /// fills in. InitStart attaches that child with AddFaceUnit.
    /// </summary>
    private ComSelListFriendUnitLayout2         m_UnitPanelFriend;      // フレンドのパネル情報.
    /// <summary>
    /// InitStart sets this flag and SetFinish clears it. SetFinish, PanelReset, SetPanelType and
    /// SetPanelWeaponInfoSw do nothing while it is false.
    /// </summary>
    private bool                                m_Enable;               // ユニットの有効/無効.
    /// <summary>
    /// This stays NONE until SetPanelType writes it, and only SetPanelType ever does. The
    /// SetPanelWeapon, SetPanelSoldier, SetPanelItem and SetPanelFriend methods leave it unchanged.
    /// </summary>
    private ePanelType                          m_PanelType;            // パネルの種別.

    /// <summary>
    /// プロパティ：Enable読み取り専用.
    /// </summary>
    public bool Enable
    {
        get { return m_Enable; }
    }

    /// <summary>
    /// プロパティ：PanelType読み取り専用.
    /// </summary>
    public ePanelType PanelType
    {
        get { return m_PanelType; }
    }

    /// <summary>
    /// パネルの横幅を取得する.
    /// </summary>
    public int PanelSizeW
    {
        // This reads the root base width of whichever panel matches m_PanelType. For example, a
        // WEAPON type with a root BaseW of 320.75 returns 320.
        get
        {
            switch (m_PanelType)
            {
                case ePanelType.WEAPON:
                case ePanelType.SOLDIER:
                case ePanelType.ITEM:
                    if ( m_UnitPanelInfo != null )
                    {
                        // Root base size is cast to int and any fraction is dropped; unknown types
                        // or a missing panel give 0.
                        return (int)m_UnitPanelInfo.UnitLayout.Layout.Root.BaseW;
                    }
                    break;

                case ePanelType.FRIEND:
                    if (m_UnitPanelFriend != null)
                    {
                        return (int)m_UnitPanelFriend.UnitLayout.Layout.Root.BaseW;
                    }
                    break;
            }
            return 0;
        }
    }

    /// <summary>
    /// パネルの縦幅を取得する.
    /// </summary>
    public int PanelSizeH
    {
        // This mirrors PanelSizeW using BaseH. For example, a BaseH of 120.9 gives 120, and a
        // FRIEND type whose friend panel is null gives 0.
        get
        {
            switch (m_PanelType)
            {
                case ePanelType.WEAPON:
                case ePanelType.SOLDIER:
                case ePanelType.ITEM:
                    if (m_UnitPanelInfo != null)
                    {
                        return (int)m_UnitPanelInfo.UnitLayout.Layout.Root.BaseH;
                    }
                    break;

                case ePanelType.FRIEND:
                    if (m_UnitPanelFriend != null)
                    {
                        return (int)m_UnitPanelFriend.UnitLayout.Layout.Root.BaseH;
                    }
                    break;
            }
            return 0;
        }
    }

    /// <summary>
    /// パネルユニットレイアウトを取得する.
    /// </summary>
    public UnitLayout2 UnitLayout
    {
        // The layout object itself is returned, not its size. Callers must handle null, which
        // comes back for NONE, for HELPER and for a panel that was never created.
        get
        {
            switch (m_PanelType)
            {
                case ePanelType.WEAPON:
                case ePanelType.SOLDIER:
                case ePanelType.ITEM:
                    if (m_UnitPanelInfo != null)
                    {
                        return m_UnitPanelInfo.UnitLayout;
                    }
                    break;

                case ePanelType.FRIEND:
                    if (m_UnitPanelFriend != null)
                    {
                        return m_UnitPanelFriend.UnitLayout;
                    }
                    break;
            }
            return null;
        }
    }

    /// <summary>
    /// スプライト名が格納されている構造体のセット.
    /// </summary>
    /// <param name="data"></param>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        // The same data goes to the info, friend, face-image and item-image layout classes, which
        // are the four unit types InitStart creates. One static call therefore reaches every panel
        // this class builds.
        ComSelListInfoUnitLayout2.SetDataReferenceItem(data);
        ComSelListFriendUnitLayout2.SetDataReferenceItem(data);
        ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem(data);
        ComSelListImageItemPanelUnitLayout2.SetDataReferenceItem(data);
    }

    /// <summary>
    /// 生成.
    /// </summary>
    public void InitStart(string unitId, int unitNo, Render2DManager.eLayer drawLayer,
            bool dispFg, Disp2DScreen2 screen, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback eventCallback = null)
    {
        // Any existing panels are deleted first, so InitStart recreates them from scratch.
        SetFinish(screen);
        // SetFinish has just cleared the flag, so this block runs on every call.
        if (Enable == false)
        {
            if (m_UnitPanelInfo == null)
            {
                // Suffixes keep the info and friend unit IDs distinct under one screen.
                unitId += ",info";
                // The panel is built with CallbackPanelButton as its handler, so its button
                // presses pass through the ID renaming before reaching the caller.
                m_UnitPanelInfo = new ComSelListInfoUnitLayout2(true, screen);
                m_UnitPanelInfo.CreateUnit(unitId, unitNo, drawLayer, dispFg, touchMgr, CallbackPanelButton);
                if (m_UnitPanelInfo.Enable == true)
                {
                    // The face and item image units get no touch manager and no callback, and
                    // their display flag is forced to true instead of using dispFg.
                    m_UnitPanelInfo.UnitFace = new ComSelListImageFacePanelUnitLayout2(true, screen);
                    // Child face and item units only exist when the parent unit was created.
                    m_UnitPanelInfo.UnitFace.CreateUnit(unitId + ",face", unitNo, drawLayer, true, null, null);
                    // Only the info panel gets an item image unit. The friend panel below gets a
                    // face unit only.
                    m_UnitPanelInfo.UnitItem = new ComSelListImageItemPanelUnitLayout2(true, screen);
                    m_UnitPanelInfo.UnitItem.CreateUnit(unitId + ",item", unitNo, drawLayer, true, null, null);
                }
            }
            if (m_UnitPanelFriend == null)
            {
                // unitId already carries ",info" if that panel was built here, so the friend ID
                // becomes "<id>,info,friend".
                unitId += ",friend";
                // The friend panel shares the drawLayer, dispFg, touchMgr and CallbackPanelButton
                // used for the info panel, so presses on either panel reach the same handler.
                m_UnitPanelFriend = new ComSelListFriendUnitLayout2(true, screen);
                m_UnitPanelFriend.CreateUnit(unitId, unitNo, drawLayer, dispFg, touchMgr, CallbackPanelButton);
                if (m_UnitPanelFriend.Enable == true)
                {
                    m_UnitPanelFriend.UnitFace = new ComSelListImageFacePanelUnitLayout2(true, screen);
                    m_UnitPanelFriend.UnitFace.CreateUnit(unitId + ",face", unitNo, drawLayer, true, null, null);
                    // Only a successfully created face unit is attached through AddFaceUnit. The
                    // info panel's face and item units are assigned to properties only and are not
                    // attached this way.
                    if (m_UnitPanelFriend.UnitFace.Enable == true)
                    {
                        m_UnitPanelFriend.AddFaceUnit(m_UnitPanelFriend.UnitFace.UnitLayout);
                    }
                }
            }
            // The handler is stored only after both panels exist. From here on, presses routed
            // through CallbackPanelButton reach it.
            m_EventCallback = eventCallback;
            // Enable is set even when unit creation fails, so callers that check only Enable may
            // still meet null panels.
            m_Enable = true;
        }
    }

    /// <summary>
    /// 終了.
    /// </summary>
    public void SetFinish(Disp2DScreen2 screen)
    {
        // A second call in a row does nothing, because the first call has already cleared Enable.
        if (Enable == true)
        {
            if (m_UnitPanelInfo != null)
            {
                // Each panel is removed from the screen by its unit ID before the reference is
                // dropped. Once nulled, the getters and PanelReset skip that panel.
                screen.DeleteUnit(m_UnitPanelInfo.UnitId);
                m_UnitPanelInfo = null;
            }
            if (m_UnitPanelFriend != null)
            {
                screen.DeleteUnit(m_UnitPanelFriend.UnitId);
                m_UnitPanelFriend = null;
            }
            // CallbackPanelButton checks this field for null, so any press that arrives after this
            // point is dropped.
            m_EventCallback = null;
            // Clearing Enable lets the next InitStart build new units.
            m_Enable = false;
        }
    }

    /// <summary>
    /// パネルのボタンコールバック処理.
    /// </summary>
    private void CallbackPanelButton(Layout2TouchInfo info)
    {
        // コールバック情報.
        Layout2TouchInfo wk_info = new Layout2TouchInfo(info.ID, info.No, info.ButtonView, null, false);
        // Layout button IDs are renamed to this class's public IDs; unknown IDs are passed on
        // unchanged.
        switch (wk_info.ID)
        {
            // For example, a press on "btn_weapon_info" reaches the callback with the ID
            // "weapon_info".
            case "btn_weapon_info": wk_info.ID = ID_BTN_WEAPON_INFO; break;
            case "btn_soldier_info": wk_info.ID = ID_BTN_SOLDIER_INFO; break;
            case "btn_item_info": wk_info.ID = ID_BTN_ITEM_INFO; break;
            // The friend panel's info button is named "btn_unit_info" in the layout and is
            // reported as ID_BTN_FRIEND_INFO.
            case "btn_unit_info": wk_info.ID = ID_BTN_FRIEND_INFO; break;
            case "btn_req_approval": wk_info.ID = ID_BTN_FRIEND_APPROVAL; break;
            case "btn_req_refuse": wk_info.ID = ID_BTN_FRIEND_REFUSE; break;
            case "btn_req_cancel": wk_info.ID = ID_BTN_FRIEND_CANCEL; break;
            case "btn_req_release": wk_info.ID = ID_BTN_FRIEND_RELEASE; break;
            default: break;
        }
        // Callback is optional; presses are dropped when none was given.
        if (m_EventCallback != null)
        {
            m_EventCallback(wk_info);
        }
    }

    /// <summary>
    /// パネルの状態をリセットする.
    /// </summary>
    public void PanelReset(bool dispOnlyFg = false)
    {
        // Nothing happens while disabled. m_PanelType is never touched here, so the size getters
        // keep reporting the last selected type.
        if (Enable == true)
        {
            if (m_UnitPanelInfo != null)
            {
                if (dispOnlyFg == false)
                {
                    // Full reset also detaches the layout from its parent; dispOnlyFg=true only
                    // hides it.
                    m_UnitPanelInfo.UnitLayout.Layout.RemoveFromParentLayout();
                }
                // The panel ends INVISIBLE for both values of dispOnlyFg. The flag only decides
                // whether the layout is also detached from its parent.
                m_UnitPanelInfo.SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
            }
            if (m_UnitPanelFriend != null)
            {
                if (dispOnlyFg == false)
                {
                    m_UnitPanelFriend.UnitLayout.Layout.RemoveFromParentLayout();
                }
                m_UnitPanelFriend.SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
            }
        }
    }

    /// <summary>
    /// 生成したパネルを選択して表示する.
    /// </summary>
    public void SetPanelType(ePanelType type, bool resetFg = false)
    {
        // A call made before InitStart is ignored entirely, including storing the type.
        if (Enable == true)
        {
            if (resetFg == true)
            {
                // A reset here only hides both panels without detaching them. SetPanelType never
                // makes a panel visible; the SetPanel* content methods do that.
                PanelReset(true);
            }
            // The type is stored even when the matching panel is null, so size getters then return
            // 0.
            m_PanelType = type;
            switch (m_PanelType)
            {
                case ePanelType.WEAPON:
                    if ( m_UnitPanelInfo != null )
                    {
                        // The outer type is translated to the info panel's own ePanelType enum,
                        // which switches that panel's layout form.
                        m_UnitPanelInfo.SetPanelType(ComSelListInfoUnitLayout2.ePanelType.WEAPON);
                    }
                    break;
                case ePanelType.SOLDIER:
                    if (m_UnitPanelInfo != null)
                    {
                        m_UnitPanelInfo.SetPanelType(ComSelListInfoUnitLayout2.ePanelType.SOLDIER);
                    }
                    break;
                case ePanelType.ITEM:
                    if (m_UnitPanelInfo != null)
                    {
                        m_UnitPanelInfo.SetPanelType(ComSelListInfoUnitLayout2.ePanelType.ITEM);
                    }
                    break;
                // FRIEND only records the type. The friend panel's content and visibility come
                // from SetPanelFriend.
                case ePanelType.FRIEND:
                    // ※フレンド情報パネルはフレンド情報を取得したときにセットする.
                    break;
            }
        }
    }

    /// <summary>
    /// 武器情報パネルへ必要な情報を取得してセットする.
    /// </summary>
    public void SetPanelWeapon(int unitNo, long wepUid)
    {
        // 編成（メイン）フラグ.
        bool                m_Flag_OrgFg = false;

        // 編成（サブ）フラグ.
        bool                m_Flag_SubFg = false;

        // 遠征中フラグ.
        bool                m_Flag_TravelFg = false;

        // お気に入りフラグ.
        bool                m_Flag_Favorite = false;

        //画像管理ID.
        int m_IconNo;

        // 武器データ.
        OwnerWeapon wep_dat = ComUser.GetWeaponIdToOwnerWeapon(wepUid);

        // 武器名.
        string wep_name = wep_dat.GetParamWeapon().GetShortName();

        // 分類1：弓、3：銃、2：剣.
        int wep_type1 = wep_dat.GetParamWeapon().GetParam(2);
        // The two type values are read from fixed parameter indices of the weapon's parameter
        // record and are passed unchanged to SetWeaponInfo.
        int wep_type2 = wep_dat.GetParamWeapon().GetParam(3);

        // ステータス.
        int wep_status_element = wep_dat.GetParamWeapon().GetParam(36);

        // プログレスバー.
        float wep_progress_rank = 0.00f;

        // ランク.
        int wep_rank = wep_dat.RankPoint;

        // 耐久力.
        int wep_life = wep_dat.Life;

        // 攻撃力.
        int wep_atk = wep_dat.Atk;

        // 防御力.
        int wep_def = wep_dat.Def;

        // 武器レベル.
        int wep_lv = wep_dat.Level;

        // 経験値の取得.
        float[] Prg_box = new float[2];
        // 経験値の追加.
        wep_dat.AddExp(0, Prg_box, true);

        // 経験値のパーセンテージ.
        Prg_box[0] -= wep_dat.Level;
        // At or above the level cap the bar is shown full.
        if (wep_dat.Level >= wep_dat.LevelLimit)
        {
            Prg_box[0] = 1.00f;
        }
        wep_progress_rank = Prg_box[0];

        // スキル名.
        string[] wep_skill_name = new string[3];

        // スキルのレベル.
        int[] wep_skill_lv = new int[3];

        // スキルの解放状態.
        bool[] wep_skill_release_fg = new bool[3];

        // パスシーンスキル画像.
        int[] wep_skill_icon = new int[3];

        // スキル情報.
        
        // １つめ
        wep_skill_name[0] = ParamCommon.GetSkill(wep_dat.PassSkill1_1).GetName();                // スキル名.
        // For each of the three skill slots, the name and icon come from the first PassSkill field
        // and the level from the second. The release flag is set to true for every slot.
        wep_skill_lv[0] = wep_dat.PassSkill1_2;                                                    // スキルレベル.
        wep_skill_release_fg[0] = true;                                                    // スキル解放状態.
        // The icon number is looked up from the skill value through the ImageIdPurser singleton,
        // not from the skill record returned by ParamCommon.
        wep_skill_icon[0] = ImageIdPurser.Instance.GetSkillTypeToIconNo(wep_dat.PassSkill1_1);  // パスシーンスキル画像.
        
        // ２つめ
        wep_skill_name[1] = ParamCommon.GetSkill(wep_dat.PassSkill2_1).GetName();
        // Slot two follows the same pattern, using PassSkill2_1 and PassSkill2_2.
        wep_skill_lv[1] = wep_dat.PassSkill2_2;
        wep_skill_release_fg[1] = true;
        wep_skill_icon[1] = ImageIdPurser.Instance.GetSkillTypeToIconNo(wep_dat.PassSkill2_1);
        
        // 3つめ
        wep_skill_name[2] = ParamCommon.GetSkill(wep_dat.PassSkill3_1).GetName();
        // Slot three follows the same pattern, using PassSkill3_1 and PassSkill3_2.
        wep_skill_lv[2] = wep_dat.PassSkill3_2;
        wep_skill_release_fg[2] = true;
        wep_skill_icon[2] = ImageIdPurser.Instance.GetSkillTypeToIconNo(wep_dat.PassSkill3_1);

        // These defaults are what SetWeaponInfo receives when no soldier equips the weapon: a null
        // name, level 0, a bar of 0 and image ID -1.
        long equip_chara_id = wep_dat.EquipCharaId;
        string soldier_name = null;
        int soldier_lv = 0;
        float soldier_prg = 0f;
        int soldier_mid = -1;

        // -1 means no equipped soldier; the name then stays null and the image ID -1.
        if (equip_chara_id != -1)
        {
            // The equipped soldier is looked up through ComUser by the ID stored on the weapon.
            OwnerChara owner_chara = ComUser.GetCharaIdToOwnerChara(equip_chara_id);
            soldier_name = owner_chara.GetCharaName();
            soldier_lv = owner_chara.Level;

            // 経験値の追加.延長.
            owner_chara.AddExp(0, Prg_box, true);

            // 経験値のパーセンテージ.
            Prg_box[0] -= owner_chara.Level;

            // The soldier's level cap is read from parameter index 12 of its own parameter record,
            // whereas the weapon branch above compares against LevelLimit.
            int Chara_MaxLv = owner_chara.GetParamChara().GetParam(12);

            if (owner_chara.Level >= Chara_MaxLv)
            {
                Prg_box[0] = 1.00f;
            }

            // Prg_box was written by the weapon's AddExp call above and has now been rewritten by
            // the soldier's. For example, 7.25 at level 7 leaves 0.25, and at or above the cap the
            // value is 1.0.
            soldier_prg = Prg_box[0];
            // 兵士画像の管理ID.
            soldier_mid = ImageIdPurser.Instance.GetCharaUIDtoSoldierImgNo(owner_chara.CharaId);
        }

        // カーソルマークの判定.
        if (wep_dat.CheckFlag(true, false, false))
        {
            // The three boolean arguments choose which check CheckFlag makes. Main and sub exclude
            // each other, because sub is tested only when the main check fails.
            m_Flag_OrgFg = true;
        }
        else if (wep_dat.CheckFlag(false, false, true))
        {
            m_Flag_SubFg = true;
        }
        // Travel is tested on its own, so a weapon can carry both travel and main or sub. The mark
        // order below then decides which one is shown.
        if (wep_dat.CheckFlag(false, true, false))
        {
            m_Flag_TravelFg = true;
        }

        // お気に入りフラグの判定.
        if (wep_dat.FavoriteFg) m_Flag_Favorite = true;
        else m_Flag_Favorite = false;

        //画像管理ID.
        m_IconNo = ImageIdPurser.Instance.GetSprImg2ListNo(wep_dat.WeaponNo);

        // 武器情報.
        m_UnitPanelInfo.SetWeaponInfo(
            unitNo,
            wep_name,
            wep_type1,
            wep_type2,
            wep_status_element,
            wep_lv,
            wep_life,
            wep_atk,
            wep_def,
            wep_rank,
            wep_skill_name,
            wep_skill_lv,
            wep_skill_release_fg,
            wep_skill_icon,
            m_Flag_Favorite,
            m_IconNo,
            soldier_name,
            soldier_lv,
            soldier_prg,
            soldier_mid
        );
        // Travel outranks main, which outranks sub; only one cursor mark is shown.
        if (m_Flag_TravelFg == true)
        {
            // When none of the three flags is set, SetCursorMark is not called.
            m_UnitPanelInfo.SetCursorMark(ComSelListInfoUnitLayout2.eCursorMark.SET_TRAVEL, UnitLayout2.eDISP.VISIBLE);
        }
        else if (m_Flag_OrgFg == true)
        {
            m_UnitPanelInfo.SetCursorMark(ComSelListInfoUnitLayout2.eCursorMark.SET_ORG, UnitLayout2.eDISP.VISIBLE);
        }
        else if (m_Flag_SubFg == true)
        {
            m_UnitPanelInfo.SetCursorMark(ComSelListInfoUnitLayout2.eCursorMark.SET_ORG_SUB, UnitLayout2.eDISP.VISIBLE);
        }
        // This switches the info panel's own layout to its weapon form. This class's m_PanelType
        // is left as it was.
        m_UnitPanelInfo.SetPanelType(ComSelListInfoUnitLayout2.ePanelType.WEAPON);
        // Hide both panels without detaching, then show only the info panel, so a friend panel
        // left open is hidden.
        PanelReset(true);
        // After PanelReset has hidden both panels, only the info panel's root is made visible, now
        // holding the weapon content.
        m_UnitPanelInfo.SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
    }
    /// <summary>
    /// 武器情報パネルのメインのスキル情報を表示する・しないを切り替える.
    /// </summary>
    /// <param name="mainInfoFg"></param>
    public void SetPanelWeaponInfoSw(bool mainInfoFg)
    {
        // The flag is passed straight to the info panel, which decides what SetWeaponMainInfoSw
        // shows or hides.
        if (Enable == true)
        {
            // Assumes the info panel exists whenever Enable is true.
            m_UnitPanelInfo.SetWeaponMainInfoSw(mainInfoFg);
        }
    }

    /// <summary>
    /// 兵士情報パネルへ必要な情報を取得してセットする.
    /// </summary>
    public void SetPanelSoldier(int unitNo, long charaUid)
    {
        // 兵士データ.
        OwnerChara chara_dat = ComUser.GetCharaIdToOwnerChara(charaUid);

        // 兵士名.
        string soldier_name = chara_dat.GetParamChara().GetName();

        // 総合力.
        string soldier_powor = ParamCommon.GetSkill(chara_dat.GetParamChara().GetParam(27)).GetName();

        // 兵士レベル.
        int soldier_lv = chara_dat.Level;

        // プログレスバー.
        float soldier_progress_rank = 0.00f;

        // 兵士画像管理ID.
        int soldier_mid = ImageIdPurser.Instance.GetCharaUIDtoSoldierImgNo(chara_dat.CharaId);

        // 装備武器ID.
        long equip_wep_id = chara_dat.EquipWeaponId;

        // 武器の分類1：種類区別、分類2：弓、3：銃、2：剣. 
        int wep_type1 = chara_dat.GetCharaKind();
        // With no equipped weapon the soldier's kind stands in for the weapon type and the stats
        // stay at -1.
        int wep_type2 = 0;

        // 装備武器の属性.
        int wep_element = 0;
        
        // 武器のプログレスバー.
        float wep_progress_rank = 0.00f;

        // Without an equipped weapon, SetSoldierInfo receives weapon level 0, a bar of 0, image ID
        // -1, and -1 for life, attack and defense.
        int wep_weapon_lv = 0;

        int wep_life = -1;

        int wep_atk = -1;

        int wep_def = -1;

        // 装備武器の管理ID.
        int wep_mid = -1;


        // The cursor flags are set only inside the equipped-weapon branch below. A soldier with no
        // weapon therefore gets no cursor mark call.
        bool m_Flag_OrgFg = false;

        bool m_Flag_SubFg = false;

        bool m_Flag_TravelFg = false;

        // 経験値の取得.
        float[] Prg_box = new float[2];
		// 経験値の追加.
		chara_dat.AddExp( 0, Prg_box, true );

		// 経験値のパーセンテージ.
		Prg_box[0] -= chara_dat.Level;

		// The soldier's cap comes from the same parameter index 12 that SetPanelWeapon uses for
		// the equipped soldier.
		int Chara_MaxLv = chara_dat.GetParamChara().GetParam( 12 );			
		
		if( chara_dat.Level >= Chara_MaxLv )
		{
			// For example, a Prg_box[0] of 5.5 at level 5 leaves 0.5, while a soldier at or above
			// the cap shows 1.0.
			Prg_box[0] = 1.00f;
		}
        // Copied before the weapon branch reuses Prg_box.
        soldier_progress_rank = Prg_box[0];

        // -1 means no weapon equipped.
        if (equip_wep_id != -1)
        {
            // 装備武器データ.
            OwnerWeapon wep_dat = ComUser.GetWeaponIdToOwnerWeapon(equip_wep_id);

            // 装備武器の分類1：種類区別、分類2：弓、3：銃、2：剣. 
            wep_type1 = wep_dat.GetParamWeapon().GetParam(2);
            // With a weapon equipped, wep_type1 is overwritten with the weapon's parameter value,
            // replacing the soldier kind set earlier.
            wep_type2 = wep_dat.GetParamWeapon().GetParam(3);

            // Type and element use parameter indices 2, 3 and 36, the same ones SetPanelWeapon
            // reads, so both panels take these values from the same fields.
            wep_element = wep_dat.GetParamWeapon().GetParam(36);

            wep_weapon_lv = wep_dat.Level;

            wep_life = wep_dat.Life;

            wep_atk = wep_dat.Atk;

            wep_def = wep_dat.Def;

            // カーソルマークの判定.
            if (wep_dat.CheckFlag(true, false, false))
            {
                // The flag logic matches SetPanelWeapon: main first, sub only if main fails, and
                // travel checked independently.
                m_Flag_OrgFg = true;
            }
            else if (wep_dat.CheckFlag(false, false, true))
            {
                m_Flag_SubFg = true;
            }
            if (wep_dat.CheckFlag(false, true, false))
            {
                m_Flag_TravelFg = true;
            }

            // 装備武器の管理ID.
            wep_mid = ImageIdPurser.Instance.GetSprImg2ListNo(wep_dat.WeaponNo);

            // The same Prg_box array is refilled for the weapon. Its earlier soldier value was
            // already copied to soldier_progress_rank.
            wep_dat.AddExp(0, Prg_box, true);

            // 経験値のパーセンテージ.
            Prg_box[0] -= wep_dat.Level;
            if (wep_dat.Level >= wep_dat.LevelLimit)
            {
                Prg_box[0] = 1.00f;
            }
            // For example, 3.8 at weapon level 3 leaves 0.8, and a weapon at or above its
            // LevelLimit gets 1.0.
            wep_progress_rank = Prg_box[0];
        }

        // The soldier fields come first here, followed by the weapon fields. The weapon level and
        // bar come after life, attack and defense, which differs from the order in SetWeaponInfo.
        m_UnitPanelInfo.SetSoldierInfo(
            unitNo,
            soldier_name,
            soldier_powor,
            soldier_lv,
            soldier_progress_rank,
            soldier_mid,
            wep_type1,
            wep_type2,
            wep_element,
            wep_life,
            wep_atk,
            wep_def,
            wep_weapon_lv,
            wep_progress_rank,
            wep_mid
        );
        // The same priority applies here: travel, then main, then sub, and no mark call when no
        // weapon flag is set.
        if (m_Flag_TravelFg == true)
        {
            m_UnitPanelInfo.SetCursorMark(ComSelListInfoUnitLayout2.eCursorMark.SET_TRAVEL, UnitLayout2.eDISP.VISIBLE);
        }
        else if (m_Flag_OrgFg == true)
        {
            m_UnitPanelInfo.SetCursorMark(ComSelListInfoUnitLayout2.eCursorMark.SET_ORG, UnitLayout2.eDISP.VISIBLE);
        }
        else if (m_Flag_SubFg == true)
        {
            m_UnitPanelInfo.SetCursorMark(ComSelListInfoUnitLayout2.eCursorMark.SET_ORG_SUB, UnitLayout2.eDISP.VISIBLE);
        }
        // The info panel switches to its soldier form and is shown alone, following the same
        // reset-then-show sequence as SetPanelWeapon.
        m_UnitPanelInfo.SetPanelType(ComSelListInfoUnitLayout2.ePanelType.SOLDIER);
        PanelReset(true);
        m_UnitPanelInfo.SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
    }

    /// <summary>
    /// アイテム情報パネルへ必要な情報を取得してセットする.
    /// </summary>
    public void SetPanelItem(int unitNo, int itemNo)
    {
        // アイテムデータ.
        OwnerItem itm_dat = ComUser.GetOwnerItem(itemNo);

        // アイテムパラメータ.
        ParamItem itm_par = ParamCommon.GetItemFromItemId(itm_dat.ItemNo);

        // アイテムの分類.
        int item_type = itm_par.GetParam(8);

        // アイテム名.
        string item_name = itm_par.GetName();

        // 分類名.
        string itm_kind = ComMessage.GetText(ComMessage.eMesData.COMMON, /*"道具"*/ 1235 + item_type);

        // 個数.
        int itm_num = itm_dat.ItemNum;

        // 個数MAX.
        int item_num_max = 999;

        // レアリティ.
        int itm_rarity = itm_par.GetParam(2);

        // The kind text is the common message at 1235 plus the item type, so type 0 reads message
        // 1235 and type 2 reads 1237. The maximum count passed is a fixed 999 for every item.
        m_UnitPanelInfo.SetItemInfo(
            unitNo,
            item_name,
            itm_kind,
            itm_num,
            item_num_max,
            itm_rarity
        );
        // The item form is selected on the info panel before it is shown, after PanelReset has
        // hidden both panels.
        m_UnitPanelInfo.SetPanelType(ComSelListInfoUnitLayout2.ePanelType.ITEM);
        PanelReset(true);
        m_UnitPanelInfo.SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
    }

    /// <summary>
    /// フレンド情報パネルへ必要な情報を取得してセットする.
    /// </summary>
    public void SetPanelFriend(int unitNo, NetListUserData data)
    {
        // With null data, every content update below is skipped, but the panel is still made
        // visible at the end.
        if (data != null)
        {
            string ApplyDay = string.Empty;        // 承認日.
            string LastLogin = string.Empty;       // 日付/時刻文字列.

            string ApplyDay_Head = string.Empty;    // 「承認日:」.

            // 武器情報.
            int wepLv = 0;
            int wepRank = 0;

            
            // The header comes from common message 699 and is shown next to the user's time string
            // through SetTimeDisp in each list case.
            ApplyDay_Head = ComMessage.GetText(ComMessage.eMesData.COMMON, 699);
            LastLogin = data.m_TimeString;

            // 武器の情報を取得する.
            wepLv = data.m_WeaponLevel;
            // The weapon level and rank come straight from the list entry rather than from an
            // owned-weapon lookup through ComUser.
            wepRank = data.m_WeaponRank;

            // 画像の取得.
            int wepImgNo = ImageIdPurser.Instance.GetWepImg2ListNo(data.m_WeaponNo);
            // The sprite list number is what SetAegisNo receives in each list case.
            int wepSprNo = ImageIdPurser.Instance.GetSprImg2ListNo(data.m_WeaponNo);
            // The soldier image is looked up by the character number in the list data, through the
            // MID variant rather than the UID lookup used in the other methods.
            int soldierImgNo = ImageIdPurser.Instance.GetCharaMIDtoSoldierImgNo(data.m_CharaNo);

            // 武器種別の取得.
            int Rarity = ParamCommon.GetWeapon(data.m_WeaponNo).GetParam(3);

            // The same weapon record supplies the value stored as Rarity and the kind passed to
            // SetWeaponKindIcon.
            int kind = ParamCommon.GetWeapon(data.m_WeaponNo).GetParam(2);

            // 同じユニオンのユーザであるかを判定.
            bool isFriend = false;
            // Negative union IDs mean no union, so two such users are never matched.
            if (data.m_UnionId >= 0 && data.m_UnionId == ComUser.MyUnionId)
            {
                // ※自分のユーザ情報にユニオンIDを設定していないとTrueにならなそう.
                isFriend = true;
            }

            // Cast to the panel's ePanelType; friend list uses 1 or 3 and request lists 0 or 2
            // depending on union match.
            int disp_type = 0;
            // The unit number is set before the type switch, so it is recorded even when
            // m_DataType matches no case.
            m_UnitPanelFriend.SetFriendInfoNo(unitNo);
            // A data type outside the three cases below leaves the friend panel's texts, buttons
            // and images as they were before this call.
            switch (data.m_DataType)
            {
                // フレンド登録一覧.
                case NetListUserData.eTYPE.FRIEND_LIST:
                    // For example, a friend-list user in the same non-negative union gets type 3,
                    // and any other friend-list user gets type 1.
                    if (isFriend == true)
                    {
                        disp_type = 3;
                    }
                    else
                    {
                        disp_type = 1;
                    }
                    // The integer is cast to the friend panel's ePanelType, so 0 to 3 must stay in
                    // line with that enum's values.
                    m_UnitPanelFriend.SetFriendInfoDisp((ComSelListFriendUnitLayout2.ePanelType)disp_type, data.m_UserName, UnitLayout2.eDISP.VISIBLE);
                    // In the friend list, Release and Info are the only buttons left visible, and
                    // the reward line is hidden.
                    m_UnitPanelFriend.SetBtnApply(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnRelease(UnitLayout2.eDISP.VISIBLE);         // 解除ボタンは表示.
                    m_UnitPanelFriend.SetBtnReqApproval(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnReqRefuse(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnReqCancel(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnBody(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnInfo(UnitLayout2.eDISP.VISIBLE);            // 情報ボタンは表示.
                    m_UnitPanelFriend.SetRewardDisp(string.Empty, UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetTimeDisp(ApplyDay_Head, LastLogin, UnitLayout2.eDISP.VISIBLE);

                    m_UnitPanelFriend.SetWepRarity(Rarity);
                    // These calls go to the face unit that InitStart created and attached to the
                    // friend panel.
                    m_UnitPanelFriend.UnitFace.SetAegisNo(wepSprNo, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetSoldierNo(soldierImgNo, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetRality(Rarity, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetRank(wepRank, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetLevel(wepLv, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetWeaponKindIcon(kind, UnitLayout2.eDISP.VISIBLE);
                    // The NEW mark is shown only while the notice flag is false.
                    if (data.m_NoticeFlg == true)
                    {
                        m_UnitPanelFriend.SetNewMark(UnitLayout2.eDISP.INVISIBLE);
                    }
                    else
                    {
                        m_UnitPanelFriend.SetNewMark(UnitLayout2.eDISP.VISIBLE);
                    }
                    break;
                // フレンド申請リスト.
                case NetListUserData.eTYPE.FRIEND_RECEIVE_LSIT:
                    // The receive list and the request list choose the same type values, 2 or 0.
                    // They differ only in which request buttons are visible.
                    if (isFriend == true)
                    {
                        disp_type = 2;
                    }
                    else
                    {
                        disp_type = 0;
                    }
                    m_UnitPanelFriend.SetFriendInfoDisp((ComSelListFriendUnitLayout2.ePanelType)disp_type, data.m_UserName, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.SetBtnApply(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnRelease(UnitLayout2.eDISP.INVISIBLE);
                    // Here Approval and Refuse are visible along with Info, so their presses reach
                    // the caller as friend_approval and friend_refuse.
                    m_UnitPanelFriend.SetBtnReqApproval(UnitLayout2.eDISP.VISIBLE);     // 承認ボタンは表示.
                    m_UnitPanelFriend.SetBtnReqRefuse(UnitLayout2.eDISP.VISIBLE);       // 拒否ボタンは表示.
                    m_UnitPanelFriend.SetBtnReqCancel(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnBody(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnInfo(UnitLayout2.eDISP.VISIBLE);            // 情報ボタンは表示.
                    m_UnitPanelFriend.SetRewardDisp(string.Empty, UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetTimeDisp(ApplyDay_Head, LastLogin, UnitLayout2.eDISP.VISIBLE);

                    m_UnitPanelFriend.SetWepRarity(Rarity);
                    m_UnitPanelFriend.UnitFace.SetAegisNo(wepSprNo, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetSoldierNo(soldierImgNo, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetRality(Rarity, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetRank(wepRank, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetLevel(wepLv, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetWeaponKindIcon(kind, UnitLayout2.eDISP.VISIBLE);
                    if (data.m_NoticeFlg == true)
                    {
                        m_UnitPanelFriend.SetNewMark(UnitLayout2.eDISP.INVISIBLE);
                    }
                    else
                    {
                        m_UnitPanelFriend.SetNewMark(UnitLayout2.eDISP.VISIBLE);
                    }
                    break;

                // フレンド申請者リスト.
                case NetListUserData.eTYPE.FRIEND_REQUEST_LIST:
                    // This uses the same type choice as the receive list: 2 for a shared union and
                    // 0 otherwise.
                    if (isFriend == true)
                    {
                        disp_type = 2;
                    }
                    else
                    {
                        disp_type = 0;
                    }
                    m_UnitPanelFriend.SetFriendInfoDisp((ComSelListFriendUnitLayout2.ePanelType)disp_type, data.m_UserName, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.SetBtnApply(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnRelease(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnReqApproval(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnReqRefuse(UnitLayout2.eDISP.INVISIBLE);
                    // Only the Cancel request button is visible here, and its presses are reported
                    // as friend_cancel.
                    m_UnitPanelFriend.SetBtnReqCancel(UnitLayout2.eDISP.VISIBLE);       // キャンセルボタンは表示.
                    m_UnitPanelFriend.SetBtnBody(UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetBtnInfo(UnitLayout2.eDISP.VISIBLE);            // 情報ボタンは表示.
                    m_UnitPanelFriend.SetRewardDisp(string.Empty, UnitLayout2.eDISP.INVISIBLE);
                    m_UnitPanelFriend.SetTimeDisp(ApplyDay_Head, LastLogin, UnitLayout2.eDISP.VISIBLE);

                    m_UnitPanelFriend.SetWepRarity(Rarity);
                    m_UnitPanelFriend.UnitFace.SetAegisNo(wepSprNo, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetSoldierNo(soldierImgNo, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetRality(Rarity, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetRank(wepRank, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetLevel(wepLv, UnitLayout2.eDISP.VISIBLE);
                    m_UnitPanelFriend.UnitFace.SetWeaponKindIcon(kind, UnitLayout2.eDISP.VISIBLE);
                    if (data.m_NoticeFlg == true)
                    {
                        m_UnitPanelFriend.SetNewMark(UnitLayout2.eDISP.INVISIBLE);
                    }
                    else
                    {
                        m_UnitPanelFriend.SetNewMark(UnitLayout2.eDISP.VISIBLE);
                    }
                    break;
            }
        }
        // Runs even when data is null, so the friend panel is then shown with its previous
        // contents.
        PanelReset(true);
        // After PanelReset has hidden both panels, only the friend panel's root is made visible.
        m_UnitPanelFriend.SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
    }
}
