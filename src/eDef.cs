/*
 * Declares the shared enums for menus, language, money, items, building, layers and rarity.
 * Several of them place extra members after NUM, or give two names the same value. Code that loops
 * up to NUM, casts between enums or turns values back into names has to respect these layouts.
 */
using System.Xml.Serialization;
using UnityEngine;

public enum eHubMenuType
{
    NONE = -1,
    MAP = 0,
    MAP_DEVELOP = 1, //地図（開発）
    MAP_CONSTRUCT = 2, //地図（建設）
    FAC_BAR = 3, //施設バー
    FAC_INN = 4, // 宿屋
    HOME = 5, //拠点画面
    ORGANIZE_VIEW = 6, //編成制御
    EQUIP = 7, //武器制御
    ENHANCE = 8, //強化
    CREATE = 9, //制作
    SOLO = 10, //ソロメニュー
    EXPEDITION = 11, //遠征
    BTL_RUIN = 12,
    MAKEUNION_VIEW = 13, //団制作
    UNION_SEARCH = 14, //団検索
    UNION_JOINREQUESTINVITEDLIST = 15,
    USERINFO_VIEW = 16, // ユーザー情報
    FRIEND_LIST = 17, //フレンド一覧
    OPTION = 18, // オプション
    DOWNLOAD = 19, //ダウンロード
    SNS_LINK = 20, //SNSの設定
    SERIAL_CODE = 21,
    MAGICSTONE = 22, //マジックストーン
    OFFICIAL_SITE = 23, //公式サイトボタン
    HELP = 24, //ヘルプ
    TITLE = 25, // タイトル画面
    SELLIST_LISTUP_UNITLIST = 26, // 選択リスト
    SELLIST_LISTUP_ITEMLIST = 27, // 選択リスト
    SELLIST_LISTUP_WEAPONLIST = 28,
    SELLIST_LISTUP_CHARALIST = 29,
    FRIENDSEARCH_VIEW = 30,
    STAMINA_ADD = 31, // スタミナ追加
    INFO_LIST = 32, // お知らせ
    LICENSE = 33, // ライセンスページ
    NUM,
};

/// <summary>
/// NONE is declared last but set to -1. NUM therefore stays 2, counting JP 0 and EN 1, and NONE
/// falls outside the 0 to NUM-1 range.
/// </summary>
public enum eLanguage
{
    JP = 0,
    EN,
    NUM,
    NONE = -1
};

public enum eMoneyType
{
    REAL_MONEY = 0,
    MAG_STONE, // マジックストーン
    GAME_MONEY, // ゲームマネー
    NUM,
};

public enum ePeriodEventType
{
    NONE = 0, // なし
    VILLAGE, // 街
    QUEST_STORY,
    QUEST_CHARA,
    QUEST_EVENT,
    QUEST_CORPS, // 団探索
    ENHANCE, // 強化
    DEVELOP, // 開発
    SHOP, // ショップ
    GACHA, // ガチャ
    LIST_CHARA, // 仲間
    TITLE,
    EXPEDITION,
    ARENA,
    CORPS, // 団
    BAR, // バー
    INN, // 宿屋
    TRADE,
    ACHIEVE,
    NUM,
};

public enum eFontColorPtn
{
    // 通常 or NPC
    NORMAL = 0,

    // 団
    UNION,

    NUM,
};

public enum eFontColorType
{
    WHITE = 0,
    BLACK,
    YELLOW,
    RED,
    BLUE,
    GREEN,
    PURPLE,
    NUM,
};

public enum eCameraType
{
    WIDE = 0, //広い

    TORCH_BLANK_R1,
    TORCH_BLANK_R2,
    TORCH_BLANK_R3,

    TORCH_BLANK_L1,
    TORCH_BLANK_L2,
    TORCH_BLANK_L3,

    TORCH_BLANK_N,

    NUM,
};

public enum eLoadStat
{
    WAIT = 0, // 読み込み中
    SUCCESS, // 読み込み完了
    FAILED, // 読み込み失敗

    NUM
};

/// <summary>
/// PIECE follows NUM, so it is 8 and PIECE_SEIRYU is 9. A loop from ITEM up to NUM covers ITEM 0
/// through BLACK 6 and never reaches either piece kind.
/// </summary>
public enum eItemKind
{
    NONE = -1,
    ITEM = 0,
    WEAPON,
    CHARA,
    MAG_STONE, // マジックストーン
    MATERIAL, // 精錬素材
    MONEY,
    BLACK,
    NUM,
    PIECE,          // 欠片(NUM の外、アイコン無し)
    PIECE_SEIRYU,
}

/// <summary>
/// The shared entries line up with eItemKind from NONE -1 through BLACK 6, with STONE matching
/// MAG_STONE at 3. A cast between the two enums therefore keeps the meaning for those entries, but
/// eNetRewardKind has nothing at 8 or 9 for the piece kinds.
/// </summary>
public enum eNetRewardKind
{
    NONE = -1,
    ITEM = 0,
    WEAPON,
    CHARA,
    STONE, // マジックストーン
    MATERIAL, // 精錬素材
    MONEY,
    BLACK,
    NUM
}

//エラー
public enum eErrorType
{
    NONE = -1,

    ERROR_CODE = 0,
    NEW_DATA,
    TITLE_BEFORE1,
    TITLE_BEFORE2,
    DOWNLOAD_ERROR,
    RETRY_CANCEL,

    NUM

};

public enum eBuildKind
{
    NONE1 = 0,
    NONE2,
    PLAIN,
    WOOD_1x1,
    WOOD_2x2,
    WOOD_3x3,
    STONE_1x1,
    STONE_2x2,
    STONE_3x3,
    BONE_1x1,
    BONE_2x2,
    BONE_3x3,
    MOUNT_1x1,
    MOUNT_2x2,
    MOUNT_3x3,
    WATER_1x1,
    WATER_2x2,
    WATER_3x3,
    SYMBOL,
    SCALE,
    WEDGE,
    FAC_COMMERCIAL_2x2,
    FAC_INN_2x2,
    FAC_GEOLOGY_3x3,
    FAC_BAR_2x2,
    FAC_MINING_2x2,
    FAC_FELLING_2x2,
    FAC_BONE_2x2,
    FAC_STRENGTH_SCALE_HP_2x2,
    FAC_STATUE_BATTLE_EXP_2x2,
    FAC_STATUE_ITEM_2x2,
    FAC_CORPS_2x2,
    FAC_EMPTINESS_2x2,
    FAC_PL_SKILL_3x3,
    FAC_POW_MATERIAL_2x2,
    FAC_EXPEDITION_2x2,
    FAC_BLACKSMITH_3x3,
    FAC_UNIT_COST_2x2,
    FAC_SEARCH_DEVELOP_2x2,
    FAC_STRENGTH_SHIELD_2x2,
    FAC_STRENGTH_SWORD_2x2,
    FAC_STRENGTH_AXE_2x2,
    FAC_STRENGTH_BOW_2x2,
    FAC_STRENGTH_HAMMER_2x2,
    WOOD_A_1x1,
    WOOD_A_2x2,
    WOOD_A_3x3,
    STONE_A_1x1,
    STONE_A_2x2,
    STONE_A_3x3,
    BONE_A_1x1,
    BONE_A_2x2,
    BONE_A_3x3,
    WOOD_B_1x1,
    WOOD_B_2x2,
    WOOD_B_3x3,
    STONE_B_1x1,
    STONE_B_2x2,
    STONE_B_3x3,
    BONE_B_1x1,
    BONE_B_2x2,
    BONE_B_3x3,
    WOOD_C_1x1,
    WOOD_C_2x2,
    WOOD_C_3x3,
    STONE_C_1x1,
    STONE_C_2x2,
    STONE_C_3x3,
    BONE_C_1x1,
    BONE_C_2x2,
    BONE_C_3x3,
    TOWN_3x3,
    FIELD_2x2,
    FIELD_2x3,
    FIELD_3x2,
    TRADE_2x2,
    FAC_INVALID,
    TOWN_SCALE,
    ROAD_VERTICAL,
    ROAD_BONE,
    CASTLE_GATE,
    CASTLE_LEFT_TOP,
    NUM,
};

/// <summary>
/// This numbering is separate from eBuildKind. For example, PLAIN is 1 here but 2 in eBuildKind, so
/// a cast between the two does not keep the name.
/// </summary>
public enum eBuildType
{
    NONE = 0,
    PLAIN,
    WOOD,
    STONE,
    BONE,
    MOUNTAIN,
    WATER,
    SYMBOL,
    SCALE,
    WEDGE,
    FAC_COMMERCIAL,
    FAC_INN,
    FAC_GEOLOGY,
    FAC_BAR,
    FAC_MINING,
    FAC_FELLING,
    FAC_BONE,
    FAC_STRENGTH_SCALE_HP,
    FAC_STATUE_BATTLE_EXP,
    FAC_STATUE_ITEM_DROP,
    FAC_CORPS,
    FAC_EMPTINESS,
    FAC_PL_SKILL,
    FAC_POW_MATERIAL,
    FAC_EXPEDITION,
    FAC_BLACKSMITH,
    FAC_UNIT_COST,
    FAC_SEARCH_DEVELOP,
    FAC_STRENGTH_SHIELD,
    FAC_STRENGTH_SWORD,
    FAC_STRENGTH_AXE,
    FAC_STRENGTH_BOW,
    FAC_STRENGTH_HAMMER,
    TOWN,
    FAC_FIELD_A,
    FAC_FIELD_B,
    FAC_FIELD_C,
    TRADE,
    NUM,
    /// <summary>
    /// FAC_START is an alias for SYMBOL, with value 7, so NUM stays 38. A check of type &gt;=
    /// FAC_START also admits SCALE and WEDGE, not only the FAC_ members. Enum.ToString on 7 may
    /// return either name.
    /// </summary>
    FAC_START = SYMBOL,
};

public enum eDevStat
{
    UNREASON = 0,
    POSS_DEVELOP,
    NOW_DEVELOP,
    FIN_DEVELOP,
    POSS_BUILD,
    NOW_BUILD,
    FACILITIES,
    SCALE,
    NOW_LEVELUP,
    REPOSITION,
    POSS_CLEAR_TREE,
    NUM,
};

public enum eFacBuild
{
    NONE = -1,
    POSSIBLE = 0,
    PLACEMENT,
    NO_MONEY,
    NO_MATERIAL,
    LEVEL_MAX,
    OTHER_TERMS,
    NO_SPACE,
    SAME_MAX,
    NO_ITEM,
    NO_ITEM_01,
    NO_ITEM_02,
    NO_ITEM_03,
    NO_ITEM_04,
    NO_SYMBOL_LEVEL,
    NUM,
};

public enum eHearthType
{
    NONE = 0,
    SCALE,
    MAG_STONE, // マジックストーン
    NORMAL,
    CHG_RING,
    DUMMY1,
    DUMMY2,
    DUMMY3,
    DUMMY4,
    DUMMY5,
    DUMMY6,
    DUMMY7,
    DUMMY8,
    DUMMY9,
    DUMMY10,
    EVENT1,
    EVENT2,
    EVENT3,
    EVENT4,
    EVENT5,
    NUM,
};

public enum eLayer
{
    LAYER_PRERENDER_2D = 10,
    LAYER_PRERENDER_3D = 11,
    LAYER_3D_HIT = 12,
    LAYER_3D_BG = 13,
    LAYER_3D_MAIN = 16,
    LAYER_3D_EFFECT = 17,
};

public enum eLayerMask
{
    LAYERMASK_PRERENDER_2D = 1 << 10,
    LAYERMASK_PRERENDER_3D = 1 << 11,
    LAYERMASK_3D_HIT = 1 << 12,
    LAYERMASK_3D_BG = 1 << 13,
    LAYERMASK_3D_MAIN = 1 << 16,
    LAYERMASK_3D_EFFECT = 1 << 17,
    /// <summary>
    /// Each mask is 1 shifted by the matching eLayer value, so a layer added to or moved in eLayer
    /// needs the same change here. MODELS is 65536 | 131072, which is 196608.
    /// </summary>
    LAYERMASK_3D_MODELS = LAYERMASK_3D_MAIN | LAYERMASK_3D_EFFECT,
};

public enum eRare
{
    C = 0,
    UC,
    R,
    SR,
    UR,
    L,
    SP,
    NUM,
};

/// <summary>
/// REVIEW_VERSION and REQUEST_INTERVAL_LOGIN are both 1. These members act as named constants, and
/// turning the value 1 back into a name cannot tell them apart.
/// </summary>
public enum eReviewParam
{
    REVIEW_VERSION = 1,
    REQUEST_MAX_NUM = 2,
    REQUEST_INTERVAL_LOGIN = 1,
};
