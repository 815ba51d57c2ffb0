/*
 * Holds the logged-in user's state in one static class: login strings, stamina, currency and
 * capacity counters, and fixed-size slot arrays for owned weapons, characters, items, facilities,
 * formations and support sets. The static constructor creates every slot object up front, so
 * lookups scan whole arrays and treat an id of -1 as an empty slot instead of checking for null.
 * Server data comes in through GetUserData and the setters. Equip and the Remove methods keep
 * weapon and character equip links two-sided, and SetOrgAjust then drops formation members whose
 * ownership or equip link no longer holds. Stamina recovery, campaign and limited-event checks
 * read the server clock on each call.
 */
using UnityEngine;
using System.Collections.Generic;

internal static class ComUser 
{
	/// <summary>
	/// Sizes of the owned-slot arrays. Every lookup below scans the full length, not just the owned
	/// count, so raising a size lengthens each of those loops.
	/// </summary>
	public const int	WEAPON_MAX = 300;
	public const int CHARA_MAX = 128;
	public const int ITEM_MAX = 128;
	public const int ORG_MAX = 5;
	public const int FAC_MAX = 64;
	public const int STAMINA_MAX = 5;
	/// <summary>
	/// Also used as the money cap through m_MoneyMax, not only for magic stones.
	/// </summary>
	public const int MAG_STONE_MAX = 9999999;
	public const int BLACK_STONE_MAX = 99999;

	// ユーザー情報
	private static string		m_LoginId;
	private static string		m_UserName;
	private static string		m_UserComment;
	private static string		m_SessionId;
	private static string		m_Uuid;
	private static string		m_OpenId;
	private static string	m_CustomerCode;
	private static string	m_CustomerPass;
	private static string	m_DevelopUserId;
	private static string	m_DevelopPass;
	/// <summary>
	/// -1 means no id has been assigned yet. SetUserId treats the change from a negative to a
	/// non-negative value as its one-time trigger.
	/// </summary>
	private static long		m_UserId = -1;		// ユーザーID
	private static int			m_VersionNo= -1;
	private static bool			m_UseUuidFg;
	private static bool			m_DevelopUserFg;
	private static bool			m_DebugUserLoginFg;		// デバッグメニューID検索用
	private static OwnerWeapon[]	m_OwnerWeapon;
	private static OwnerChara[]	m_OwnerChara;
	private static OwnerItem[]		m_OwnerItem;
	private static ParamOrganize[]	m_OrgData;		// 編成
	private static ParamSupport[]	m_SupportData;	// 支援
	private static ParamExpedition	m_ExpeditionData;	// 遠征パーティ
	private static List< ParamGacha >	m_ParamGacha;	// ガチャ関連
	private static ParamArena				m_ArenaData;		// 闘技場関連
	private static int					m_OrgCurrentPage;		// 現在の編成ページ
	private static OwnerFac[]		m_OwnerFac;				// 施設情報
	private static int				m_NewMailData;				// 未開封メール数
	private static UserQuestData	m_QuestData;		// 編成時クエスト情報
	/// <summary>
	/// Starts at -2, set both here and again in the static constructor, which keeps it distinct
	/// from the -1 used elsewhere.
	/// </summary>
	private static long						m_MyUnionId = -2;		// 自分が参加している討伐隊ID
	private static ManagementData m_ManageData;		// 運営情報（自身連合）

	/// <summary>
	/// Replaced in the static constructor by a two-element array of empty strings, so it is not
	/// null once the class is in use.
	/// </summary>
	private static string[] m_WebPlayerString = null;
	private static string	m_LoginKey = string.Empty;		// NoahLogin用
	private static string	m_DevelopPayload = string.Empty;	// NoahLogin用

	// リクエスト情報
	private static long			m_SeqNo = -1;

	// ユーザー情報
	private static long		m_MapMoveDate;				// 前回移動日(施設、町テーブル以外)
	private static long		m_MapMoveDate_CompBonus;	// 前回移動日(クリアボーナス用 施設、町テーブル以外)
	/// <summary>
	/// These four recovery times start at -1. Any value of 0 or below makes the matching
	/// Get...PointAddRestTime method return -1.
	/// </summary>
	private static long			m_SortieQuestAddTime = -1;		// スタミナ回復時刻	クエスト	(0):無効
	private static long			m_SortieEclipseAddTime = -1;		// スタミナ回復時刻	エクリプス
	private static long			m_SortieRaidAddTime = -1;		// スタミナ回復時刻	レイド
	private static long			m_SortieArenaAddTime = -1;		// スタミナ回復時刻	対人戦
	private static long		m_PeddlerLimitTime;			// 行商開放時間
	private static int			m_OwnerWeaponNum;				// 武器所持数
	/// <summary>
	/// Starts at 50 and is overwritten by the server value in GetUserData.
	/// </summary>
	private static int			m_OwnerWeaponMax = 50;			// 武器所持最大数
	private static int			m_OwnerCharaNum;				// キャラ所持数
	private static int			m_OwnerCharaMax = 50;			// キャラ所持最大数
	private static int			m_OwnerItemNum;					// アイテム所持数
	private static int			m_OwnerFacNum;					// 施設所持数
	private static int			m_WorkPointRest = 3;		// 資源回数
	private static int			m_WorkPointMax = 3;			// 資源回数容量
	private static int			m_DraEnergyRest;	// 精霊エネルギー
	private static int			m_DraEnergyMax;		// 精霊エネルギー容量
	private static int			m_SortieQuestPointRest = 100;		// スタミナ	クエスト
	private static int			m_SortieQuestPointMax = 300;		// スタミナ容量 クエスト
	private static int			m_SortieEclipsePointRest = 100;		// スタミナ	エクリプス
	private static int			m_SortieEclipsePointMax = 300;		// スタミナ容量 エクリプス
	private static int			m_SortieRaidPointRest = 100;		// スタミナ	レイド
	private static int			m_SortieRaidPointMax = 300;		// スタミナ容量 レイド
	private static int			m_SortieArenaPointRest = 100;		// スタミナ	対人戦
	private static int			m_SortieArenaPointMax = 300;		// スタミナ容量 対人戦
	private static int			m_MagStoneRest = 2000;		// 魔法石
	private static int			m_MagStoneRest_Pay = 0;			// 魔法石 有料分
	private static int			m_MagStoneRest_Free = 0;		// 魔法石 無料
	private static int			m_MagStoneMax = MAG_STONE_MAX;			// 魔法石容量
	private static int			m_MoneyRest = 3000;		// お金
	private static int			m_MoneyMax = MAG_STONE_MAX;			// お金容量
	private static int			m_MaterialRest = 3000;		// 材料
	private static int			m_MaterialMax = 10000;			// 材料容量
	private static int			m_BlackStoneRest = 0;		// 蒼石
	private static int			m_BlackStoneMax = BLACK_STONE_MAX;			// 蒼石容量
	private static int			m_VillageCameraDis = 150;		// 町カメラ位置
	private static int			m_VillageMapNo = -1;			// 町位置(New or Old)
	private static int			m_FacilityMapNo = -1;			// 施設位置
	private static int			m_SymbolLevel = 1;				// 城レベル
	private static int			m_InnMoneyRest;				// 宿屋のお金

	
	
	private static int			m_InnMoneyMax;					// 宿屋のお金容量
	private static int			m_InnMoneyCommerce;			// 宿屋のお金（すれ違い）
	private static int			m_UserExp;						// ユーザーの経験値
	private static int			m_UserLevel = 1;				// ユーザーのレベル
	/// <summary>
	/// Overwritten in the static constructor with the row count of the user level table, so this 5
	/// only holds until the class is first used.
	/// </summary>
	private static int			m_UserLevelMax = 5;				// ユーザーのレベルMAX
	private static int			m_MapMoveCost;				// 街移動のお金

	private static int			m_StoryQuestId;							// ストーリーMAP用：（セーブ情報から取得した最新クリアクエスト）+1

	private static int			m_FriendNum;			// スキルＲＰＧフレンド：現在のフレンド数
	private static int			m_FriendMax = 1;			// スキルＲＰＧフレンド：最大フレンド数
	private static int			m_FriendSendNum;		// スキルＲＰＧフレンド：現在の送信数
	private static int			m_FriendSendMax = 1;		// スキルＲＰＧフレンド：最大送信数
	private static int			m_FriendReceiveNum;	// スキルＲＰＧフレンド：現在の受信数
	private static int			m_FriendReceiveMax = 1;	// スキルＲＰＧフレンド：最大受信数
	private static int			m_SnsFg = -1;				// イン	ターンシップ：SNS投稿フラグ

	// その他
	private static bool m_OwnerWeaponLoadFg;		// 武器リスト情報をダウンロード？
	private static bool m_OwnerCharaLoadFg;		// クルー情報をダウンロード？
	private static bool m_OwnerItemLoadFg;			// アイテム情報をダウンロード？
	private static bool m_BtlUnionFg = true;		// 共闘許可するか
	private static bool m_TimeLoginBonusFg;		// タイムログインボーナスフラグ
	private static bool m_DorbetorLogoFg;					// Segaロゴ表示フラグ
	private static bool m_FindCorpsActivateFg;	// ネームドクルー発掘ボタン表示フラグ
	private static bool m_FindRareCorpsActivateFg;	// ボス発掘ボタン表示フラグ
	private static bool m_FriendListNoticeFg;		// 指定時間ログインしていない場合に通知を出す
	private static bool m_BombDraCmpFg;					// 精霊エナジーボンバー完了フラグ
	private static bool	m_BarSolFg;						// ハーネス改修解放完了フラグ
	private static bool	m_HomeUnionApplyFg;		// 討伐隊:自身の連合から申請を受けました.フラグ

	// ログイン方法フラグ（推奨はSegaLoginFgがtrue,UuidLoginFg,YahooLoginFgがfalse)
	private static bool m_DorbetorLoginFg;					// Segaログインならtrue
	private static bool m_UuidLoginFg;					// uuidログインならtrue
	private static bool m_YahooLoginFg;					// yahooログインならtrue

	//新規登録リクエストフラグ
	private static bool m_CreateUserDataReq;		//trueの時、ルーム入室前にアドホック生成情報更新を送る。

	//レビューリクエストフラグ
	private static bool m_ReviewReq;

	// パワーゲージ情報
	private static long		m_SendPowerValue;					// 送ったパワー値

	// スキルレベルアップ情報
	public static int		m_SkillLevelUpData_Length_Item;								// SkillLevelUpData.m_ItemNumPerTblの要素数
	/// <summary>
	/// Both lengths are assigned from outside this class. The skill level-up lookups clamp against
	/// the level length, so it must be set before they are called.
	/// </summary>
	public static int		m_SkillLevelUpData_Length_Level;							// SkillLevelUpData.m_ItemNumPerTblの要素数

	// スキルレベルアップキャンペーン情報
	private static long 	m_CampSkillLevelUpStartTime;						// スキルレベルアップのキャンペーン開始時間
	private static long 	m_CampSkillLevelUpEndTime;						// スキルレベルアップのキャンペーン終了時間
	private static string m_CampSkillLevelUpMsg = string.Empty;			// システムメッセージ
		private static int		m_CampSkillLevelUpProb;						// スキルレベルアップレート

	// 期間限定イベント情報
	private static long m_PeriodEventStartTime;											// 開始時間
	private static long m_PeriodEventEndTime;												// 終了時間
	private static int[] m_PeriodEventTypeList;									// 期間限定イベントの種別（カンマ区切りで複数ありうる）
	private static int[] m_PeriodEventDtlList;	// 期間限定イベントの対象（カンマ区切りで複数ありうる） version_noで管理（項目が追加されていないものは取得出来ない）

	private static int m_PeriodEventDispType;												// 期間限定イベント中に表示を変更する種別
	private static int m_PeriodEventDispDtl;												// 期間限定イベント中に表示を変更する対象

	private static int m_PeriodEventImageId = -1;						// 背景画像から差し替える画像ID
	private static string m_PeriodEventDramaId = string.Empty;				// 特殊動作処理用のID
	private static int m_PeriodEventBgmId = -1;							// 差し替えBGMID	

	private static int m_AchieveRewardCount;

	public static int m_DebDigNum;

	private static bool m_GameCloseFg; //メンテナンスダウンロード時、馬車移動時ゲーム閉除外フラグ
	
	// 初期化
	static ComUser()
	{
		// Each slot gets its own object here, so the lookup loops can read WeaponId, CharaId and
		// ItemNo without null checks. The number passed to each constructor is the slot's array
		// index.
		m_OwnerWeapon = new OwnerWeapon[WEAPON_MAX];
		m_OwnerChara = new OwnerChara[CHARA_MAX];
		m_OwnerItem = new OwnerItem[ITEM_MAX];
		m_OrgData = new ParamOrganize[ORG_MAX];
		// Eight support sets, one for each ParamSupport.Type value from 0 to 7. GetSupportData and
		// ExistCheck_Support rely on this length.
		m_SupportData = new ParamSupport[8];
		m_ExpeditionData = new ParamExpedition();
		m_ParamGacha = new List< ParamGacha >();
		m_ArenaData = new ParamArena();
		m_OrgCurrentPage = 0;
		m_OwnerFac = new OwnerFac[FAC_MAX];
		m_NewMailData = 0;
		m_QuestData = new UserQuestData();
		m_ManageData = new ManagementData();
		m_MyUnionId = -2;
		m_WebPlayerString = new string[2];
		
		int i;
		for( i = 0; i < WEAPON_MAX; i++ ){
			m_OwnerWeapon[i] = new OwnerWeapon(i);
		}
		for( i = 0; i < CHARA_MAX; i++ ){
			m_OwnerChara[i] = new OwnerChara(i);
		}
		for( i = 0; i < ITEM_MAX; i++ ){
			m_OwnerItem[i] = new OwnerItem(i);
		}
		for( i = 0; i < ORG_MAX; i++ ){
			m_OrgData[i] = new ParamOrganize(i);
		}
		for( i = 0; i < 8; i++ ){
			m_SupportData[i] = new ParamSupport((ParamSupport.Type)i);
		}
		for( i = 0; i < FAC_MAX; i++ ){
			m_OwnerFac[i] = new OwnerFac(i);
		}
		m_WebPlayerString[0] = string.Empty;
		m_WebPlayerString[1] = string.Empty;
		
		// Marks every weapon, character and item slot as unowned (id -1) and sets the owned counts
		// to zero before first use.
		SetOwnerWeaponClear();
		SetOwnerCharaClear();
		SetOwnerItemClear();
		
		// The level table has two columns, so Length / 2 is its row count. That count becomes the
		// level cap used by AddUserExpLevelPer.
		UserLevelMax = UserLevelData.m_ListTbl.Length / 2;
	}
	
	//プロパティ
	public static int VersionNo
	{
		set{
			m_VersionNo = value;
		}
		get{
			return m_VersionNo;
		}
	}
	
	public static bool DebugUserLoginFg
	{
		set{
			m_DebugUserLoginFg = value;
		}
		get{
			return m_DebugUserLoginFg;
		}
	}
		
	public static long MyUnionId
	{
		set{
			m_MyUnionId = value;
		}
		get{
			return m_MyUnionId;
		}
	}
	
	public static int NewMailData
	{
		set{
			m_NewMailData = value;
		}
		get{
			return m_NewMailData;
		}
	}
	
	public static UserQuestData QuestData
	{
		get{
			return m_QuestData;
		}
	}
	
	public static ManagementData ManageData
	{
		get {
			return m_ManageData;
		}
	}

	public static string LoginId
	{
		set{
			m_LoginId = value;
		}
		get{
			return m_LoginId;
		}
	}
	
	public static string UserName
	{
		set{
			m_UserName = value;
		}
		get{
			return m_UserName;
		}
	}
	
	public static string UserComment
	{
		set{
			m_UserComment = value;
		}
		get{
			return m_UserComment;
		}
	}
	
	public static string SessionId
	{
		set{
			m_SessionId = value;
		}
		get{
			return m_SessionId;
		}
	}
	
	public static string Uuid
	{
		set{
			m_Uuid = value;
		}
		get{
			return m_Uuid;
		}
	}
	
	public static string[] WebPlayerString
	{
		set{
			m_WebPlayerString = value;
		}
		get{
			return m_WebPlayerString;
		}
	}
	
	public static string LoginKey
	{
		set{
			m_LoginKey = value;
		}
		get{
			return m_LoginKey;
		}
	}
	
	public static string DevelopPayload
	{
		set{
			m_DevelopPayload = value;
		}
		get{
			return m_DevelopPayload;
		}
	}
	
	/// <summary>
	/// Read-only here; it is filled only by GetUserData.
	/// </summary>
	public static string OpenId {
		get {
			return m_OpenId;
		}
	}

	public static string CustomerCode
	{
		set{
			m_CustomerCode = value;
		}
		get{
			return m_CustomerCode;
		}
	}
	
	public static string CustomerPass
	{
		set{
			m_CustomerPass = value;
		}
		get{
			return m_CustomerPass;
		}
	}
	
	public static string DevelopUserId
	{
		set{
			m_DevelopUserId = value;
		}
		get{
			return m_DevelopUserId;
		}
	}
	
	public static string DevelopPass
	{
		set{
			m_DevelopPass = value;
		}
		get{
			return m_DevelopPass;
		}
	}
	
	/// <summary>
	/// There is no setter. The id changes only through SetUserId, which may also send the one-time
	/// notification.
	/// </summary>
	public static long UserId
	{
		get{
			return m_UserId;
		}
	}
	
	public static bool UseUuidFg
	{
		set{
			m_UseUuidFg = value;
		}
		get{
			return m_UseUuidFg;
		}
	}
	
	public static bool DevelopUserFg
	{
		set{
			m_DevelopUserFg = value;
		}
		get{
			return m_DevelopUserFg;
		}
	}
	
	public static long SeqNo
	{
		set{
			m_SeqNo = value;
		}
		get{
			return m_SeqNo;
		}
	}
	
	public static long SortieQuestAddTime
	{
		set{
			m_SortieQuestAddTime = value;
		}
		get{
			return m_SortieQuestAddTime;
		}
	}
	
	public static long SortieEclipseAddTime
	{
		set{
			m_SortieEclipseAddTime = value;
		}
		get{
			return m_SortieEclipseAddTime;
		}
	}
	
	public static long SortieRaidAddTime
	{
		set{
			m_SortieRaidAddTime = value;
		}
		get{
			return m_SortieRaidAddTime;
		}
	}
	
	public static long SortieArenaAddTime
	{
		set{
			m_SortieArenaAddTime = value;
		}
		get{
			return m_SortieArenaAddTime;
		}
	}
	
	public static long PeddlerLimitTime
	{
		set{
			m_PeddlerLimitTime = value;
		}
		get{
			return m_PeddlerLimitTime;
		}
	}
	
	public static int UserExp
	{
		set{
			m_UserExp = value;
		}
		get{
			return m_UserExp;
		}
	}
	
	/// <summary>
	/// Changed only by AddWeaponNum and SetOwnerWeaponClear. It is a counter kept beside the array
	/// and is never recomputed from the slots.
	/// </summary>
	public static int OwnerWeaponNum
	{
		get{
			return m_OwnerWeaponNum;
		}
	}
	
	public static int OwnerWeaponMax
	{
		set{
			m_OwnerWeaponMax = value;
		}
		get{
			return m_OwnerWeaponMax;
		}
	}
	
	/// <summary>
	/// Changed only by AddCharaNum and SetOwnerCharaClear.
	/// </summary>
	public static int OwnerCharaNum
	{
		get{
			return m_OwnerCharaNum;
		}
	}
	
	public static int OwnerCharaMax
	{
		get{
			return m_OwnerCharaMax;
		}
	}
	
	public static int OwnerItemNum
	{
		get{
			return m_OwnerItemNum;
		}
	}
	
	public static int OwnerFacNum
	{
		get{
			return m_OwnerFacNum;
		}
	}
	
	public static int WorkPointRest
	{
		set{
			m_WorkPointRest = value;
		}
		get{
			return m_WorkPointRest;
		}
	}
	
	public static int WorkPointMax
	{
		set{
			m_WorkPointMax = value;
		}
		get{
			return m_WorkPointMax;
		}
	}
	
	public static int DraEnergyRest
	{
		set{
			m_DraEnergyRest = value;
		}
		get{
			return m_DraEnergyRest;
		}
	}
	
	public static int DraEnergyMax
	{
		set{
			m_DraEnergyMax = value;
		}
		get{
			return m_DraEnergyMax;
		}
	}
	
	public static int SortieQuestPointRest
	{
		set{
			m_SortieQuestPointRest = value;
		}
		get{
			return m_SortieQuestPointRest;
		}
	}
	
	public static int SortieQuestPointMax
	{
		set{
			m_SortieQuestPointMax = value;
		}
		get{
			return m_SortieQuestPointMax;
		}
	}
	
	public static int SortieEclipsePointRest
	{
		set{
			m_SortieEclipsePointRest = value;
		}
		get{
			return m_SortieEclipsePointRest;
		}
	}
	
	public static int SortieEclipsePointMax
	{
		set{
			m_SortieEclipsePointMax = value;
		}
		get{
			return m_SortieEclipsePointMax;
		}
	}
	
	public static int SortieRaidPointRest
	{
		set{
			m_SortieRaidPointRest = value;
		}
		get{
			return m_SortieRaidPointRest;
		}
	}
	
	public static int SortieRaidPointMax
	{
		set{
			m_SortieRaidPointMax = value;
		}
		get{
			return m_SortieRaidPointMax;
		}
	}
	
	public static int SortieArenaPointRest
	{
		set{
			m_SortieArenaPointRest = value;
		}
		get{
			return m_SortieArenaPointRest;
		}
	}
	
	public static int SortieArenaPointMax
	{
		set{
			m_SortieArenaPointMax = value;
		}
		get{
			return m_SortieArenaPointMax;
		}
	}
	
	public static int MagStoneRest
	{
		set{
			m_MagStoneRest = value;
		}
		get{
			return m_MagStoneRest;
		}
	}
	
	public static int MagStoneRest_Pay
	{
		set{
			m_MagStoneRest_Pay = value;
		}
		get{
			return m_MagStoneRest_Pay;
		}
	}
	
	public static int MagStoneRest_Free
	{
		set{
			m_MagStoneRest_Free = value;
		}
		get{
			return m_MagStoneRest_Free;
		}
	}
	
	/// <summary>
	/// Fixed at MAG_STONE_MAX; unlike the other caps it has no setter.
	/// </summary>
	public static int MagStoneMax
	{
		get{
			return m_MagStoneMax;
		}
	}
	
	public static int MoneyRest
	{
		set{
			m_MoneyRest = value;
		}
		get{
			return m_MoneyRest;
		}
	}
	
	public static int MoneyMax
	{
		set{
			m_MoneyMax = value;
		}
		get{
			return m_MoneyMax;
		}
	}
	
	public static int MaterialRest
	{
		set{
			m_MaterialRest = value;
		}
		get{
			return m_MaterialRest;
		}
	}
	
	public static int MaterialMax
	{
		set{
			m_MaterialMax = value;
		}
		get{
			return m_MaterialMax;
		}
	}
	
	public static int BlackStoneRest
	{
		set{
			m_BlackStoneRest = value;
		}
		get{
			return m_BlackStoneRest;
		}
	}
	
	public static int BlackStoneMax
	{
		set{
			m_BlackStoneMax = value;
		}
		get{
			return m_BlackStoneMax;
		}
	}
	
	public static int VillageCameraDis
	{
		set{
			m_VillageCameraDis = value;
		}
		get{
			return m_VillageCameraDis;
		}
	}
	
	public static int VillageMapNo
	{
		set{
			m_VillageMapNo = value;
		}
		get{
			return m_VillageMapNo;
		}
	}
	
	public static int FacilityMapNo
	{
		set{
			m_FacilityMapNo = value;
		}
		get{
			return m_FacilityMapNo;
		}
	}
	
	public static int SymbolLevel
	{
		set{
			m_SymbolLevel = value;
		}
		get{
			return m_SymbolLevel;
		}
	}
	
	public static int InnMoneyRest
	{
		set{
			m_InnMoneyRest = value;
		}
		get{
			return m_InnMoneyRest;
		}
	}
	
	public static int InnMoneyMax
	{
		set{
			m_InnMoneyMax = value;
		}
		get{
			return m_InnMoneyMax;
		}
	}
	
	public static int InnMoneyCommerce
	{
		set{
			m_InnMoneyCommerce = value;
		}
		get{
			return m_InnMoneyCommerce;
		}
	}
	
	public static int UserLevel
	{
		set{
			m_UserLevel = value;
		}
		get{
			return m_UserLevel;
		}
	}
	
	/// <summary>
	/// Set once by the static constructor from the level table's row count, and read as the cap in
	/// AddUserExpLevelPer.
	/// </summary>
	public static int UserLevelMax
	{
		set{
			m_UserLevelMax = value;
		}
		get{
			return m_UserLevelMax;
		}
	}
	
	public static int MapMoveCost
	{
		set{
			m_MapMoveCost = value;
		}
		get{
			return m_MapMoveCost;
		}
	}
	
	public static int StoryQuestId
	{
		set{
			m_StoryQuestId = value;
		}
		get{
			return m_StoryQuestId;
		}
	}
	
	/// <summary>
	/// The six friend counts are read-only here and are set together by GetUserData.
	/// </summary>
	public static int FriendNum {
		get {
			return m_FriendNum;
		}
	}

	public static int FriendMax {
		get {
			return m_FriendMax;
		}
	}

	public static int FriendSendNum {
		get {
			return m_FriendSendNum;
		}
	}

	public static int FriendSendMax {
		get {
			return m_FriendSendMax;
		}
	}

	public static int FriendReceiveNum {
		get {
			return m_FriendReceiveNum;
		}
	}

	public static int FriendReceiveMax {
		get {
			return m_FriendReceiveMax;
		}
	}
	
	public static long MapMoveDate
	{
		set{
			m_MapMoveDate = value;
		}
		get{
			return m_MapMoveDate;
		}
	}
	
	public static long MapMoveDate_CompBonus
	{
		set{
			m_MapMoveDate_CompBonus = value;
		}
		get{
			return m_MapMoveDate_CompBonus;
		}
	}
	
	public static bool OwnerWeaponLoadFg
	{
		set{
			m_OwnerWeaponLoadFg = value;
		}
		get{
			return m_OwnerWeaponLoadFg;
		}
	}
	
	public static bool OwnerCharaLoadFg
	{
		set{
			m_OwnerCharaLoadFg = value;
		}
		get{
			return m_OwnerCharaLoadFg;
		}
	}
	
	public static bool OwnerItemLoadFg
	{
		set{
			m_OwnerItemLoadFg = value;
		}
		get{
			return m_OwnerItemLoadFg;
		}
	}
	
	public static bool BtlUnionFg
	{
		set{
			m_BtlUnionFg = value;
		}
		get{
			return m_BtlUnionFg;
		}
	}
	
	public static bool TimeLoginBonusFg
	{
		set{
			m_TimeLoginBonusFg = value;
		}
		get{
			return m_TimeLoginBonusFg;
		}
	}
	
	public static bool DorbetorLogoFg
	{
		set{
			m_DorbetorLogoFg = value;
		}
		get{
			return m_DorbetorLogoFg;
		}
	}
	
	public static bool FindCorpsActivateFg
	{
		set{
			m_FindCorpsActivateFg = value;
		}
		get{
			return m_FindCorpsActivateFg;
		}
	}
	
	public static bool FindRareCorpsActivateFg
	{
		set{
			m_FindRareCorpsActivateFg = value;
		}
		get{
			return m_FindRareCorpsActivateFg;
		}
	}
	
	public static bool FriendListNoticeFg
	{
		set{
			m_FriendListNoticeFg = value;
		}
		get{
			return m_FriendListNoticeFg;
		}
	}
	
	public static int SnsFg
	{
		set{
			m_SnsFg = value;
		}
		get{
			return m_SnsFg;
		}
	}
	
	public static bool BombDraCmpFg
	{
		set{
			m_BombDraCmpFg = value;
		}
		get{
			return m_BombDraCmpFg;
		}
	}
	
	public static bool BarSolFg
	{
		set{
			m_BarSolFg = value;
		}
		get{
			return m_BarSolFg;
		}
	}
	
	public static bool HomeUnionApplyFg
	{
		set{
			m_HomeUnionApplyFg = value;
		}
		get{
			return m_HomeUnionApplyFg;
		}
	}
	
	public static bool DorbetorLoginFg
	{
		set{
			m_DorbetorLoginFg = value;
		}
		get{
			return m_DorbetorLoginFg;
		}
	}
	
	public static bool UuidLoginFg
	{
		set{
			m_UuidLoginFg = value;
		}
		get{
			return m_UuidLoginFg;
		}
	}

	public static bool YahooLoginFg
	{
		set{
			m_YahooLoginFg = value;
		}
		get{
			return m_YahooLoginFg;
		}
	}
	
	public static bool CreateUserDataReq
	{
		set{
			m_CreateUserDataReq = value;
		}
		get{
			return m_CreateUserDataReq;
		}
	}
	
	
	public static bool ReviewReq
	{
		set{
			m_ReviewReq = value;
		}
		get{
			return m_ReviewReq;
		}
	}
	
	public static long SendPowerValue
	{
		set{
			m_SendPowerValue = value;
		}
		get{
			return m_SendPowerValue;
		}
	}
	
	public static long SkillLevelUpCampaignStartDate
	{
		set{
			m_CampSkillLevelUpStartTime = value;
		}
		get{
			return m_CampSkillLevelUpStartTime;
		}
	}

	public static long SkillLevelUpCampaignEndDate
	{
		set{
			m_CampSkillLevelUpEndTime = value;
		}
		get{
			return m_CampSkillLevelUpEndTime;
		}
	}

	
	public static string SkillLevelUpCampaignMsg
	{
		set{
			m_CampSkillLevelUpMsg = value;
		}
		get{
			return m_CampSkillLevelUpMsg;
		}
	}
	
	public static int SkillLevelUpCampaignProb
	{
		set{
			m_CampSkillLevelUpProb = value;
		}
		get{
			return m_CampSkillLevelUpProb;
		}
	}
	
	/// <summary>
	/// Both bounds are inclusive, and the server clock is read again on each access. With a start
	/// of 100 and an end of 200, the times 100 and 200 both count as inside the campaign.
	/// </summary>
	public static bool IsSkillLevelUpCampaign {
		get {
			long server_time = ComUpdate.Instance.GetServerClockLong();
			
			// 現在時刻が有効かどうか
			if( server_time >= ComUser.SkillLevelUpCampaignStartDate && server_time <= ComUser.SkillLevelUpCampaignEndDate ){
				return true;
			} else {
				return false;
			}
		}
	}
	
	public static long PeriodEventStartTime
	{
		set{m_PeriodEventStartTime = value;}
		get{return m_PeriodEventStartTime;}
	}
	
	public static long PeriodEventEndTime
	{
		set{m_PeriodEventEndTime = value;}
		get{return m_PeriodEventEndTime;}
	}
	
	public static int[] PeriodEventTypeList
	{
		set{m_PeriodEventTypeList = value;}
		get{return m_PeriodEventTypeList;}
	}
	
	/// <summary>
	/// Returns 0 while no list has been assigned, so callers can loop over the count without a null
	/// check.
	/// </summary>
	public static int PeriodEventTypeListNum
	{
		get
		{
			if (m_PeriodEventTypeList != null)
				return m_PeriodEventTypeList.Length;
			else
				return 0;
		}
	}

	public static int[] PeriodEventDtlList
	{
		set{m_PeriodEventDtlList = value;}
		get{return m_PeriodEventDtlList;}
	}

	public static int PeriodEventDispType
	{
		set{m_PeriodEventDispType = value;}
		get{return m_PeriodEventDispType;}
	}

	public static int PeriodEventDispDtl
	{
		set{m_PeriodEventDispDtl = value;}
		get{return m_PeriodEventDispDtl;}
	}

	public static int PeriodEventImageId
	{
		set{m_PeriodEventImageId = value;}
		get{return m_PeriodEventImageId;}
	}
	
	public static string PeriodEventDramaId
	{
		set{m_PeriodEventDramaId = value;}
		get
		{
			return m_PeriodEventDramaId;
		}
	}
	
	/// <summary>
	/// True only for a non-null, non-empty id. The field starts as an empty string, so this stays
	/// false until an id is set.
	/// </summary>
	public static bool IsPeriodEventDrama
	{
		get
		{
			if ((m_PeriodEventDramaId  != null) && (m_PeriodEventDramaId != string.Empty))
			{
				return true;
			}
			return false;
		}
	}
	
	public static int PeriodEventBgmId
	{
		set{m_PeriodEventBgmId = value;}
		get{return m_PeriodEventBgmId;}
	}

	/// <summary>
	/// Uses the same inclusive window test as the campaign check, applied to the event start and
	/// end times.
	/// </summary>
	public static bool IsPeriodEventDuring
	{
		get
		{
			long server_time = ComUpdate.Instance.GetServerClockLong();

			// 現在時刻が有効期間内かどうか
			if( server_time >= ComUser.PeriodEventStartTime && server_time <= ComUser.PeriodEventEndTime ){
				return true;
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// Compares with &lt;= on the start time only, so at the exact start instant both this and
	/// IsPeriodEventDuring are true. The end time is never consulted.
	/// </summary>
	public static bool IsPeriodEventPlan
	{
		get
		{
			long server_time = ComUpdate.Instance.GetServerClockLong();

			// 現在時刻が有効期間前かどうか
			return server_time <= ComUser.PeriodEventStartTime;
		}
	}

	public static int AchieveRewardCount
	{
		set{
			m_AchieveRewardCount = value;
		}
		get{
			return m_AchieveRewardCount;
		}
	}

	public static bool GameCloseFg {
		set{m_GameCloseFg = value;}
		get{return m_GameCloseFg;}
	}
	
	//関数
	
	// バージョンデータセット
	public static void SetVersionData( int version_no )
	{
		ComUser.VersionNo = version_no;
	}
	
	// ユーザーＩＤアクセサ
	public static void SetUserId(long id, bool noah = true)
	{
		// The notification runs only when noah is true, the stored id is still negative (it starts
		// at -1) and the new id is non-negative, so it fires once, on the first real id. The id is
		// stored before the call so the handler can read it. The assignment after the block covers
		// every other case.
		if(noah && m_UserId < 0 && id >= 0)
		{
			// 新規登録のタイミングでNoah側にセグメントを送る
			m_UserId = id;
			NoahHandler.updateUserId();
		}
		m_UserId = id;
	}
	
	// 武器リストクリア（全て未所持の状態にします）
	public static void SetOwnerWeaponClear()
	{
		// Only WeaponId is reset here; EquipCharaId on each slot is left as it was.
		for( int i = 0; i < WEAPON_MAX; i++ ){
			m_OwnerWeapon[i].WeaponId = -1;
		}
		
		m_OwnerWeaponNum = 0;
	}
	
	// 武器リストアクセスアクセサ
	public static OwnerWeapon GetOwnerWeapon( int no1 )
	{
		// no1 is a slot index from 0 to WEAPON_MAX - 1, and out-of-range values throw.
		return(m_OwnerWeapon[no1]);
	}
	
	// 武器リストNOから武器にアクセス
	public static ParamWeapon GetWeaponListNoToParamWeapon( int no1 )
	{
		if (m_OwnerWeapon[no1] == null)
		{
			return(null);
		}
		return(m_OwnerWeapon[no1].GetParamWeapon());
	}
	
	// 武器数加算(デフォルト１増加)
	public static void AddWeaponNum(int add = 1)
	{
		// Adds without checking against OwnerWeaponMax or WEAPON_MAX. Pass a negative value to
		// lower the count.
		m_OwnerWeaponNum = m_OwnerWeaponNum + add;
	}
	
	// 武器ＩＤから武器リストインデクスに変換
	public static int GetWeaponIdToOwnerWeaponListNo( long id )
	{
		// Negative ids return -1 at once, so an empty slot's -1 is never matched. Otherwise the
		// first slot holding the id wins.
		if( id < 0 ) {
			return(-1);
		}
		for( int i=0; i < WEAPON_MAX; i++ ){
			if( id == m_OwnerWeapon[i].WeaponId ){
				return(i);
			}
		}
		return(-1);
	}
	
	// 武器ＩＤから所持武器リストにアクセス
	public static OwnerWeapon GetWeaponIdToOwnerWeapon( long id )
	{
		// Linear scan that returns the first slot whose WeaponId equals id, or null when none
		// does.
		for( int i=0; i < WEAPON_MAX; i++ ){
			if( id == m_OwnerWeapon[i].WeaponId ){
				return(m_OwnerWeapon[i]);
			}
		}
		return(null);
	}
	
	// 武器ＩＤから所有情報を外す
	public static void RemoveEquipFromWeaponId( long id_weapon )
	{
		// Clears the link from both sides. It first follows the weapon's own EquipCharaId, then
		// scans every character slot. The scan also catches characters that still point at this
		// weapon after the weapon side was already cleared.
		OwnerWeapon weapon = ComUser.GetWeaponIdToOwnerWeapon( id_weapon );
		if( weapon != null ){
			// A negative EquipCharaId means the weapon is not equipped, so there is no partner to
			// unlink.
			if( weapon.EquipCharaId >= 0 ){
				OwnerChara chara = ComUser.GetCharaIdToOwnerChara( weapon.EquipCharaId );
				if( chara != null ){
					chara.EquipWeaponId = -1;
				}
			}
			weapon.EquipCharaId = -1;
		}
		
		for( int i=0; i < ComUser.CHARA_MAX; i++ ){
			if( ComUser.m_OwnerChara[i].EquipWeaponId == id_weapon ){
				ComUser.m_OwnerChara[i].EquipWeaponId = -1;
			}
		}
	}
	
	// キャラＩＤから所有情報を外す
	public static void RemoveEquipFromCharaId( long id_chara )
	{
		// Mirror of RemoveEquipFromWeaponId. It follows the character's EquipWeaponId first, then
		// scans all weapon slots for any that still name this character.
		OwnerChara chara = ComUser.GetCharaIdToOwnerChara( id_chara );
		if( chara != null ){
			if( chara.EquipWeaponId >= 0 ){
				OwnerWeapon weapon = ComUser.GetWeaponIdToOwnerWeapon( chara.EquipWeaponId );
				if( weapon != null ){
					weapon.EquipCharaId = -1;
				}
			}
			chara.EquipWeaponId = -1;
		}
		
		// Catches weapons that point at this character even when the character side no longer
		// points back.
		for( int i=0; i < ComUser.WEAPON_MAX; i++ ){
			if( ComUser.m_OwnerWeapon[i].EquipCharaId == id_chara ){
				ComUser.m_OwnerWeapon[i].EquipCharaId = -1;
			}
		}
	}
	
	// 共通装備処理
	public static void Equip( long id_weapon, long id_chara )
	{
		// Does nothing unless both ids are owned. Example: weapon W is on character A while B
		// holds weapon V. Equip(W, B) unlinks A, unlinks V, then links W and B both ways, leaving
		// A and V unequipped.
		OwnerWeapon weapon = GetWeaponIdToOwnerWeapon( id_weapon );
		OwnerChara chara = GetCharaIdToOwnerChara( id_chara );
		if(( weapon == null ) || ( chara == null )){return;}
		
		// もともと持っていた連線は外す
		RemoveEquipFromWeaponId( id_weapon );
		RemoveEquipFromCharaId( id_chara );
		
		// The new link is written only after both removals. Otherwise the old partners would keep
		// pointing at ids that are now equipped elsewhere.
		weapon.EquipCharaId = id_chara;
		chara.EquipWeaponId = id_weapon;
	}

	// 武器ＩＤから所持武器リストにアクセス
	public static ParamWeapon GetWeaponIdToParamWeapon( long id )
	{
		// Null when the weapon id is not owned, so callers get no ParamWeapon for unowned ids.
		OwnerWeapon weapon = GetWeaponIdToOwnerWeapon( id );
		if( weapon == null ) {
			return(null);
		}
		return(weapon.GetParamWeapon());
	}
	
	// キャラクタリストクリア（全て未所持の状態にします）
	public static void SetOwnerCharaClear()
	{
		// Resets only CharaId and the owned count; EquipWeaponId values on the slots are kept.
		for( int i = 0; i < CHARA_MAX; i++ ){
			m_OwnerChara[i].CharaId = -1;
		}
		
		m_OwnerCharaNum = 0;
	}
	
	// キャラクタリストアクセスアクセサ
	public static OwnerChara GetOwnerChara( int no1 )
	{
		return(m_OwnerChara[no1]);
	}
	
	// キャラクタリストNOからキャラクタにアクセス
	public static ParamChara GetCharaListNoToParamChara( int no1 )
	{
		if (m_OwnerChara[no1] == null)
		{
			return(null);
		}
		return(m_OwnerChara[no1].GetParamChara());
	}
	
	// キャラクター数加算
	public static void AddCharaNum()
	{
		// No bound check against CHARA_MAX or OwnerCharaMax.
		m_OwnerCharaNum++;
	}
	
	// キャラＩＤからキャラクターリストインデクスに変換
	public static int GetCharaIdToOwnerCharaListNo( long id )
	{
		for( int i = 0; i < CHARA_MAX; i++ ){
			if( id == m_OwnerChara[i].CharaId ){
				return(i);
			}
		}
		return(-1);
	}
	
	// キャラＩＤから所持キャラクターリストにアクセス
	public static OwnerChara GetCharaIdToOwnerChara( long id )
	{
		// Negative ids return null, so empty slots are never returned. SetOrgAjust relies on this
		// to treat -1 formation positions as unowned.
		if( id < 0 ) {
			return(null);
		}
		for( int i = 0; i < CHARA_MAX; i++ ){
			if( id == m_OwnerChara[i].CharaId ){
				return(m_OwnerChara[i]);
			}
		}
		return(null);
	}
	
	// キャラクタ装備設定
	public static void SetCharaEquip()
	{
		// Rebuilds each owned character's EquipWeaponId from the weapon side. The first owned
		// weapon whose EquipCharaId names the character is used, and a character with no such
		// weapon gets -1. Empty character slots are skipped.
		for( int i = 0; i < CHARA_MAX; i++ ){
			if( m_OwnerChara[i].CharaId >= 0 ){
				int j;
				bool fg = false;
				for( j = 0; j < WEAPON_MAX; j++ ){
					if(( m_OwnerWeapon[j].WeaponId >= 0 ) && ( m_OwnerWeapon[j].EquipCharaId == m_OwnerChara[i].CharaId )){
						m_OwnerChara[i].EquipWeaponId = m_OwnerWeapon[j].WeaponId;
						fg = true;
						break;
					}
				}
				if( fg == false ){
					m_OwnerChara[i].EquipWeaponId = -1;
				}
			}
		}
	}
	
	// キャラクタ装備チェック
	public static int ChkCharaEquip( int list_no )
	{
		// Returns the weapon slot index, not the weapon id, of the first owned weapon equipped to
		// the character in slot list_no, or -1 when there is none.
		for( int i = 0; i < WEAPON_MAX; i++ ){
			if(( m_OwnerWeapon[i].WeaponId >= 0 ) && ( m_OwnerWeapon[i].EquipCharaId == m_OwnerChara[list_no].CharaId )){
				return(i);
			}
		}
		return(-1);
	}
	
	// アイテムリストクリア（全て未所持の状態にします）
	public static void SetOwnerItemClear()
	{
		for( int i = 0; i < ITEM_MAX; i++ ){
			m_OwnerItem[i].ItemNo = -1;
			m_OwnerItem[i].ItemNum = 0;
		}
		m_OwnerItemNum = 0;
	}
	
	// アイテムリストアクセスアクセサ
	public static OwnerItem GetOwnerItem( int no1 )
	{
		return(m_OwnerItem[no1]);
	}
	
	// アイテムリストNOからアイテムにアクセス
	public static OwnerItem GetItemIdToOwnerItem( int no1 )
	{
		// Despite the comment's wording, this matches on ItemNo and returns the slot object, or
		// null when no slot holds that number.
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNo == no1 ){
				return(m_OwnerItem[i]);
			}
		}
		return(null);
	}
	
	// アイテムインスタンスNOからリスト番号を取得
	public static int GetIndexFromItemNo(int itemno)
	{
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNo == itemno ){
				return(i);
			}
		}
		return -1;
	}

	// アイテム数加算
	public static void AddItemNum()
	{
		m_OwnerItemNum++;
	}
	
	// アイテム情報設定
	public static void SetItemData( int item_no, int num )
	{
		// An existing item_no has its count updated in place, and the method returns without
		// touching OwnerItemNum. Example: on an empty list, SetItemData(7, 3) fills slot 0 and the
		// count becomes 1. A later SetItemData(7, 5) only changes slot 0's count to 5.
		int i;
		for( i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNo == item_no ){
				m_OwnerItem[i].ItemNum = num;
				return;
			}
		}
		// A new item_no goes into the first slot whose ItemNo is negative, and the owned count
		// then rises by one.
		for( i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNo < 0 ){
				m_OwnerItem[i].ItemNo = item_no;
				m_OwnerItem[i].ItemNum = num;
				break;
			}
		}
		AddItemNum();
	}
	
	// アイテムの効果時間が経過したかどうかを調べる
	public static bool ChkItemTimeCrunch()
	{
		// True as soon as any held item (count above 0) has a definition whose parameter 8 equals
		// 8. Items whose definition lookup returns null are skipped.
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNum > 0 ){
				ParamItem item = ParamCommon.GetItemFromItemId( m_OwnerItem[i].ItemNo );
				if( item != null ){
					if( item.GetParam( 8 ) == 8 ){
						return(true);
					}
				}
			}
		}
		return(false);
	}
	
	// アイテム（出撃１回復ドリンク）の収集個数取得
	public static int ChkItemSortieItem()
	{
		// Sums the held counts, not the number of slots, over items whose parameter 8 equals 19.
		// Example: two such slots holding 3 and 2 give 5.
		int s = 0;
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNum > 0 ){
				ParamItem item = ParamCommon.GetItemFromItemId( m_OwnerItem[i].ItemNo );
				if( item != null ){
					if( item.GetParam( 8 ) == 19 ){
						s += m_OwnerItem[i].ItemNum;
					}
				}
			}
		}
		
		return( s );
	}
	
	// アイテム（団出撃１回復ドリンク）の収集個数取得
	public static int ChkItemCorpsSortieItem()
	{
		// Same summing as ChkItemSortieItem, for items whose parameter 8 equals 21.
		int s = 0;
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNum > 0 ){
				ParamItem item = ParamCommon.GetItemFromItemId( m_OwnerItem[i].ItemNo );
				if( item != null ){
					if( item.GetParam( 8 ) == 21 ){
						s += m_OwnerItem[i].ItemNum;
					}
				}
			}
		}
		
		return( s );
	}
	
	// アイテム（対人戦参戦１回復ドリンク）の収集個数取得
	public static int ChkItemArenaItem()
	{
		// Same summing as ChkItemSortieItem, for items whose parameter 8 equals 24.
		int s = 0;
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNum > 0 ){
				ParamItem item = ParamCommon.GetItemFromItemId( m_OwnerItem[i].ItemNo );
				if( item != null ){
					if( item.GetParam( 8 ) == 24 ){
						s += m_OwnerItem[i].ItemNum;
					}
				}
			}
		}
		
		return( s );
	}
	
	// アイテムインスタンスNOから所持数を取得
	public static int GetItemNum( int item_no )
	{
		// Returns 0 when no slot holds item_no.
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNo == item_no ){
				return(m_OwnerItem[i].ItemNum);
			}
		}
		return(0);
	}
	
	// アイテムインスタンスNOから所持数を設定
	public static void SetItemNum( int item_no,int num )
	{
		// Unlike SetItemData, this does nothing when item_no has no slot, and it never changes the
		// owned count.
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNo == item_no ){
				m_OwnerItem[i].ItemNum = num;
				return;
			}
		}
	}
	
	// アイテムIDから残りの所持数を取得
	public static int GetItemRestNum( int item_no )
	{
		// Matches on parameter 1 of each held item's definition rather than on ItemNo, and returns
		// the count of the first match. Slots with a count of 0 are skipped, so an emptied item
		// reads 0.
		for (int i = 0; i < ITEM_MAX; i++)
		{
			if (m_OwnerItem[i].ItemNum > 0
				&& ParamCommon.GetItemFromItemId(m_OwnerItem[i].ItemNo).GetParam(1) == item_no)
			{
				return (m_OwnerItem[i].ItemNum);
			}
		}
		return (0);
	}

	// アイテムIDから残りの所持数を設定
	public static void SetItemRestNum(int item_no, int num)
	{
		// Writes num to every held slot whose definition has parameter 1 equal to item_no, not
		// just the first. Slots already at 0 are never matched, so this cannot bring back an
		// emptied one.
		for (int i = 0; i < ITEM_MAX; i++)
		{
			if (m_OwnerItem[i].ItemNum > 0
				&& ParamCommon.GetItemFromItemId(m_OwnerItem[i].ItemNo).GetParam(1) == item_no)
			{
				m_OwnerItem[i].ItemNum = num;
			}
		}
	}
	
	// アイテム種別数のチェック
	// 引数のアイテム種別で引数の個数以上を所持してたら、そのアイテム番号を返す
	public static int ChkItemKind( ParamItem.eKind kind, int num )
	{
		// Compares parameter 8 of the item definition with the kind's int value. The first slot
		// that passes both the count test and the kind test supplies the returned ItemNo.
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNum >= num && ParamCommon.GetItem2(m_OwnerItem[i].ItemNo).GetParam(8) == (int)kind ){
				return( m_OwnerItem[i].ItemNo );
			}
		}
		return(-1);
	}
	
	// 引数のアイテム種別で所持してるアイテム数の合計を返す
	public static int GetItemKindNum( ParamItem.eKind kind )
	{
		// Totals the held counts across every slot of that kind, so duplicates in several slots
		// all count.
		int s = 0;
		for( int i = 0; i < ITEM_MAX; i++ ){
			if( m_OwnerItem[i].ItemNum > 0 && ParamCommon.GetItem2(m_OwnerItem[i].ItemNo).GetParam(8) == (int)kind ){
				s += m_OwnerItem[i].ItemNum;
			}
		}
		return(s);
	}
	
	// ガチャアクセス
	public static List< ParamGacha > GetParamGacha()
	{
		return(m_ParamGacha);
	}
	
	// 闘技場アクセス
	public static ParamArena GetParamArena()
	{
		return(m_ArenaData);
	}
	
	// 編成関連アクセサ
	public static ParamOrganize GetOrgData( int pageindex )
	{
		// 1-5:展開できる編成は5パーティまで
		if( 0 <= pageindex && pageindex < m_OrgData.Length ){
			return(m_OrgData[pageindex]);
		}
		// Indices outside the array give null rather than throwing.
		return(null);
	}
	/// <summary>
	/// Null when the stored current page lies outside 0 to ORG_MAX - 1, since SetOrgCurrentPage
	/// does not check the range.
	/// </summary>
	public static ParamOrganize GetOrgCurrentData()
	{
		return( GetOrgData( GetOrgCurrentPage() ) );
	}

	// 支援
	public static ParamSupport GetSupportData( ParamSupport.Type type )
	{
		// Null for a type whose int value falls outside the eight allocated sets.
		if( 0 <= (int)type && (int)type < m_SupportData.Length ){
			return(m_SupportData[(int)type]);
		}
		return(null);
	}
	
	// 遠征
	public static ParamExpedition GetExpeditionData()
	{
		return(m_ExpeditionData);
	}
	
	// 武器IDとキャラIDを使用している編成情報を持っているかどうか
	public static bool ExistCheck_Organize(long a_weaponsaveid = -1, long a_charasaveid = -1)
	{
		// True if any of the ORG_MAX formations reports a match for the given ids through its
		// ExistCheck. The default -1 values are passed through unchanged.
		for (int cnt = 0; cnt < ORG_MAX; cnt++)
		{
			ParamOrganize org_data = GetOrgData(cnt);
			if (org_data.ExistCheck(a_weaponsaveid, a_charasaveid))
			{
				return (true);
			}
		}
		return (false);
	}
	
	public static bool ExistCheck_Expedition(long a_weaponsaveid = -1, long a_charasaveid = -1)
	{
		if (GetExpeditionData().ExistCheck(a_weaponsaveid, a_charasaveid))
		{
			return (true);
		}
		return (false);
	}
	
	/// <summary>
	/// cnt tracks the position within the foreach so each set is fetched by its type; the loop
	/// variable itself is not used.
	/// </summary>
	public static bool ExistCheck_Support(long a_weaponsaveid = -1, long a_charasaveid = -1)
	{
		int cnt = 0;
		foreach (ParamSupport supdata in m_SupportData)
		{
			if (GetSupportData((ParamSupport.Type)cnt).ExistCheck(a_weaponsaveid, a_charasaveid))
			{
				return (true);
			}
			cnt++;
		}
		return (false);
	}
	
	// 現在の編成ページアクセサ
	public static void SetOrgCurrentPage(int pageindex)
	{
		// Takes any value. An out-of-range page only shows up later as null from
		// GetOrgCurrentData.
		m_OrgCurrentPage = pageindex;
	}

	public static int GetOrgCurrentPage()
	{
		return( m_OrgCurrentPage );
	}

	// OwnerFac初期化
	public static void SetOwnerFacClear()
	{
		// Each slot is reset through SetData with -1 as its first argument, and the owned facility
		// count goes back to 0.
		for( int i = 0; i < FAC_MAX; i++ ){
			m_OwnerFac[i].SetData(-1, 0, 0, 0);
		}
		m_OwnerFacNum = 0;
	}

	// OwnerFacアクセサ
	public static OwnerFac GetOwnerFac( int no1 )
	{
		return(m_OwnerFac[no1]);
	}
	
	//オーナー施設数
	public static void AddFacNum()
	{
		m_OwnerFacNum++;
	}

	// 施設確認
	public static int ChkFacNoAndLevel(eBuildType fac_no, int level)
	{
		// 町と城は例外
		if (fac_no == eBuildType.SYMBOL || fac_no == eBuildType.TOWN)
		{
			// For SYMBOL or TOWN, -1 means the castle level already meets level. When it falls
			// short, the code falls through to the ordinary slot scan below.
			if (m_SymbolLevel >= level) return(-1);
		}
		
		// Returns the slot index of the first owned facility of this type at or above level, or -2
		// when none qualifies. Unlike the placement checks, BuildFg is not required here.
		for (int i = 0; i < FAC_MAX; ++i) {
			if (m_OwnerFac[i].FacId >= 0) {
				eBuildKind kind = m_OwnerFac[i].BuildKind;
				if (VillageDefine.ConvBuildKindToBuildType(kind) == fac_no &&
					 m_OwnerFac[i].Level >= level) {
					return(i);
				}
			}
		}
		return(-2);
	}

	//オーナー施設ID検索
	public static OwnerFac GetOwnerFacFromId(long id)
	{
		// Returns the first slot whose FacId equals id, or null.
		for (int i = 0; i < FAC_MAX; ++i)
		{
			if (m_OwnerFac[i].FacId == id) return m_OwnerFac[i];
		}
		return(null);
	}

	//オーナー施設施設番号検索
	public static OwnerFac GetOwnerFacFromBuildType(eBuildType type)
	{
		for (int i = 0; i < FAC_MAX; ++i)
		{
			if (m_OwnerFac[i].BuildType == type) return m_OwnerFac[i];
		}
		return(null);
	}

	// 施設有無チェック
	public static int ChkFacPlacement(eBuildType fac_no)
	{
		// Returns the highest level among owned facilities of this type with BuildFg set, or -1 if
		// there are none. SYMBOL and TOWN return the castle level instead. Example: built
		// facilities of the type at levels 2 and 4 give 4.
		eBuildKind kind;
		int fac_level = -1;

		// 城レベルは例外
		if (fac_no == eBuildType.SYMBOL || fac_no == eBuildType.TOWN)
		{
			return m_SymbolLevel;
		}

		for (int i = 0; i < FAC_MAX; i++){
			if (m_OwnerFac[i].FacId >= 0) {
				kind = m_OwnerFac[i].BuildKind;
				if (VillageDefine.ConvBuildKindToBuildType(kind) == fac_no &&
					 m_OwnerFac[i].BuildFg &&
					 m_OwnerFac[i].Level >= fac_level){
					fac_level = m_OwnerFac[i].Level;
				}
			}
		}
		return(fac_level);
	}

	//！施設有無チェック(レベル指定オプション付き)
	public static int ChkFacPlacementWithLevel(eBuildType fac_no, int level = 999) 
	{
		// Works like ChkFacPlacement, but facilities below level are skipped, so the result is the
		// highest qualifying level or -1. Example: built levels 2 and 4 with level 3 give 4, and
		// with level 5 they give -1. With the default of 999, only levels of 999 or more count.
		eBuildKind kind;
		int fac_level = -1;

		//城レベルは例外
		if (fac_no == eBuildType.SYMBOL || fac_no == eBuildType.TOWN)
		{
			// For SYMBOL and TOWN, the castle level is returned only when it reaches level.
			if (m_SymbolLevel < level) return -1;
			return m_SymbolLevel;
		}

		for (int i = 0; i < FAC_MAX; ++i){
			if (m_OwnerFac[i].FacId >= 0) {	
				kind = m_OwnerFac[i].BuildKind;
				if (VillageDefine.ConvBuildKindToBuildType(kind) == fac_no &&
					 m_OwnerFac[i].BuildFg &&
					 m_OwnerFac[i].Level >= fac_level){
						// Facilities below the requested level are skipped before they can raise
						// fac_level.
						if (m_OwnerFac[i].Level < level) continue;
						fac_level = m_OwnerFac[i].Level;
				}
			}
		}
		return fac_level;
	}
	
	// スキルレベルアップ情報
	public static int GetSkillLevelUpDataCostPerTbl( int lvup_costtype, int skilllevel )
	{
		// skilllevel is 1-based: level n reads column n-1. Levels past the table length reuse the
		// last column, so with a level length of 10, level 12 reads column 9. Levels of 0 or less
		// cost 0.
		if( skilllevel <= 0 ) {
			return(0);
		}
		
		
		if( skilllevel -1 < ComUser.m_SkillLevelUpData_Length_Level) {
			return(SkillLevelUpData.m_CostPerTbl[ lvup_costtype , skilllevel-1 ]);
		} else {
			return(SkillLevelUpData.m_CostPerTbl[ lvup_costtype , ComUser.m_SkillLevelUpData_Length_Level-1 ]);
		}
	}
	
	/// <summary>
	/// Uses the same 1-based mapping and clamp as the cost lookup, on the charge-time table. It has
	/// no branch for levels of 0 or less, so callers pass 1 or more.
	/// </summary>
	public static int GetSkillLevelUpDataChargeTimePerTbl( int lvup_charge, int skilllevel )
	{
		if( skilllevel -1 < ComUser.m_SkillLevelUpData_Length_Level) {
			return(SkillLevelUpData.m_ChargeTimePerTbl[ lvup_charge , skilllevel-1 ]);
		} else {
			return(SkillLevelUpData.m_ChargeTimePerTbl[ lvup_charge , ComUser.m_SkillLevelUpData_Length_Level-1 ]);
		}
	}
	
	// ユーザーレベル計算
	public static float GetUserLevelPer()
	{
		// Returns the level plus fractional progress toward the next level, computed from the
		// stored experience.
		return(GetExpLevelPer(m_UserExp));
	}
	
	// 経験値と% を算出
	public static float GetExpLevelPer(int exp)
	{
		// In the level table, column 0 of row i holds the experience needed for level i+1. The
		// result is the current level plus the fraction toward the next one. Example: with rows 1
		// and 2 at 100 and 250, exp 175 gives level 2 and (175 - 100) / (250 - 100) = 0.5, so the
		// result is 2.5.
		float per = 1.0f;
		int tbllen = UserLevelData.m_ListTbl.Length / 2;
		int nowlevel = 1;
		for( int i=1; i<tbllen; i++ ){
			// After row 0, a threshold of 0 marks the end of the filled rows.
			if( UserLevelData.m_ListTbl[ i , 0 ] == 0 ){
				break;
			}
			if( UserLevelData.m_ListTbl[ i , 0 ] <= exp ){
				nowlevel = i+1;
			} else {
				break;
			}
		}
		// At or beyond the last row there is no next threshold, so the whole level is returned
		// with no fraction.
		if( nowlevel >= tbllen ) {
			return((float)nowlevel);
		}
		float nowlevelexp,nextlevelexp;
		// Level 1 measures progress from 0 up to row 1's threshold.
		if( nowlevel <= 1 ) {
			nextlevelexp = UserLevelData.m_ListTbl[ 1 , 0 ];
			nowlevelexp = 0;
		} else {
			nextlevelexp = UserLevelData.m_ListTbl[ nowlevel , 0 ];
			nowlevelexp = UserLevelData.m_ListTbl[ nowlevel-1 , 0 ];
		}
		// Both operands are floats, so the division keeps the fraction instead of truncating it.
		per = ( exp-nowlevelexp ) / ( nextlevelexp - nowlevelexp );
		per += nowlevel;
		return(per);
	}
	
	// 経験値を追加して、レベルUPさせる
	// レベルUPした数を戻します
	public static int AddUserExpLevelPer( int add, float[] per = null )
	{
		// Adds add to the stored experience and returns how many levels that crosses, capped by
		// m_UserLevelMax; m_UserLevel itself is not changed here. When per is given it needs at
		// least three elements. per[0] gets the level and fraction before the gain, per[1] after
		// it, both made 1-based by the final increments, and per[2] is only incremented.
		int exp = m_UserExp + add;
		int r = 1;
		
		// 最大ならもう上げない
		if( ComUser.m_UserLevel >= ComUser.m_UserLevelMax ) {
			// At the cap, both per values are set to the cap and the experience is still added,
			// but no levels are reported.
			if( per != null ) {
				per[ 0 ] = ComUser.m_UserLevelMax;
				per[ 1 ] = ComUser.m_UserLevelMax;
			}
			m_UserExp += add;
			return(0);
		}
		
		// 0-based table row of the current level, used as the base for all row lookups below.
		int usernowlevel = m_UserLevel-1;
		int nowlv = UserLevelData.m_ListTbl[ usernowlevel ,0 ];
		int nextlv;
		float min,max;
		if( per != null ) {
			nextlv = UserLevelData.m_ListTbl[ usernowlevel+1 ,0 ];
			min = ( m_UserExp-nowlv );
			max = ( nextlv-nowlv );
			per[ 0 ] = (float)min/(float)max;
			per[ 0 ] += usernowlevel;
		}
		
		// Walks up the rows while the new total reaches the next threshold. Example: level 2,
		// stored 200, add 300, rows 1 to 4 holding 100, 250, 450 and 700. The total of 500 passes
		// 250 and 450 and stops at 700, so r ends at 3, and the decrement below makes it 2.
		while( true ){
			nextlv = UserLevelData.m_ListTbl[ usernowlevel+r ,0 ];
			nowlv = UserLevelData.m_ListTbl[ usernowlevel+r-1 ,0 ];
			if( exp < nextlv ){
				break;
			}
			r++;
			
			// Stops once the next row would reach the level cap, so r never takes the user past
			// m_UserLevelMax.
			if( usernowlevel + r >= ComUser.m_UserLevelMax ) {
				break;
			}
		}
		// r counted one past the last threshold reached; this turns it into the number of levels
		// gained.
		r--;
		if( per != null ) {
			min = ( exp-nowlv );
			max = ( nextlv-nowlv );
			per[ 1 ] = (float)min/(float)max;
			per[ 1 ] += usernowlevel + r;
			// In the worked case, per[1] is (500 - 450) / (700 - 450) + 1 + 2 = 3.2 before this
			// shift and 4.2 after it. per[0] is (200 - 100) / (250 - 100) + 1, about 1.67, which
			// becomes 2.67.
			per[ 0 ] ++;
			per[ 1 ] ++;
			per[ 2 ] ++;
		}
		
		m_UserExp += add;
		return(r);
	}
	
	// サーバからきたユーザデータを変換
	public static void GetUserData(UserData dt)
	{
		// Copies the server's weapon capacity, experience, level, friend counts and open id into
		// the static fields. Every other field is left unchanged.
		ComUser.m_OwnerWeaponMax = dt.m_WeaponMax;
		
		ComUser.m_UserExp = dt.m_Exp;
		ComUser.m_UserLevel = dt.m_UserLevel;
		
		ComUser.m_FriendNum = dt.m_FriendNum;
		ComUser.m_FriendMax = dt.m_FriendMax;
		
		ComUser.m_FriendSendNum = dt.m_FriendSendNum;
		ComUser.m_FriendSendMax = dt.m_FriendSendMax;
		
		ComUser.m_FriendReceiveNum = dt.m_FriendReceiveNum;
		ComUser.m_FriendReceiveMax = dt.m_FriendReceiveMax;
		
		ComUser.m_OpenId = dt.m_OpenId;
	}
	
	// スタミナの自然回復までの時間を取得する
	public static long GetSortieQuestPointAddRestTime()
	{
		// 回復時刻が(0)の場合は処理しない
		if( ComUser.SortieQuestPointRest >= ComUser.SortieQuestPointMax ){
			// Stamina already at or above its cap has nothing to recover, so the result is -1.
			return(-1);
		}
		// A recovery time of 0 or below (it starts at -1) means none is scheduled.
		if( ComUser.SortieQuestAddTime <= 0 ){
			return(-1);
		}
		// Otherwise the result is what UtilClock.GetDateTimeDiv gives for the recovery time
		// against the current server clock, called with its flag set to true.
		long sa = UtilClock.GetDateTimeDiv( ComUser.SortieQuestAddTime, ComUpdate.Instance.GetServerClockLong(), true );
		return(sa);
	}
	
	// スタミナ自然回復時間 エクリプス
	public static long GetSortieEclipsePointAddRestTime()
	{
		// 回復時刻が(0)の場合は処理しない
		if( ComUser.SortieEclipsePointRest >= ComUser.SortieEclipsePointMax ){
			return(-1);
		}
		if( ComUser.SortieEclipseAddTime <= 0 ){
			return(-1);
		}
		// Applies the same two -1 cases and the same clock difference as the quest version, using
		// the eclipse stamina fields.
		long sa = UtilClock.GetDateTimeDiv( ComUser.SortieEclipseAddTime, ComUpdate.Instance.GetServerClockLong(), true );
		return(sa);
	}
	
	// スタミナ自然回復時間 レイド
	public static long GetSortieRaidPointAddRestTime()
	{
		// 回復時刻が(0)の場合は処理しない
		if( ComUser.SortieRaidPointRest >= ComUser.SortieRaidPointMax ){
			return(-1);
		}
		if( ComUser.SortieRaidAddTime <= 0 ){
			return(-1);
		}
		// Applies the same two -1 cases and the same clock difference as the quest version, using
		// the raid stamina fields.
		long sa = UtilClock.GetDateTimeDiv( ComUser.SortieRaidAddTime, ComUpdate.Instance.GetServerClockLong(), true );
		return(sa);
	}
	
	// スタミナ自然回復時間 対人戦
	public static long GetSortieArenaPointAddRestTime()
	{
		// 回復時刻が(0)の場合は処理しない
		if( ComUser.SortieArenaPointRest >= ComUser.SortieArenaPointMax ){
			return(-1);
		}
		if( ComUser.SortieArenaAddTime <= 0 ){
			return(-1);
		}
		// Applies the same two -1 cases and the same clock difference as the quest version, using
		// the arena stamina fields.
		long sa = UtilClock.GetDateTimeDiv( ComUser.SortieArenaAddTime, ComUpdate.Instance.GetServerClockLong(), true );
		return(sa);
	}

	// 所持クルー、武器から、編成をチェックする
	public static void SetOrgAjust()
	{
		// 編成ループ 0 - 4
		for( int i=0,n=5; i<n; i++ ){
			// Meant to run after the owned lists and equip links are loaded. In each of the five
			// formations and five positions, a character is kept only if it is owned and its
			// equipped weapon is owned and points back to it; any other position is set to -1. The
			// bound 5 matches ORG_MAX, and GetOrgData would return null past it.
			var org = GetOrgData(i);
			if( org == null ){
				continue;
			}
			// 全5配置ループ
			for( int k=0,kn=5; k<kn; k++ ){
				long id_chara = org.GetCharaId(k);
				// Empty positions hold -1, for which this lookup returns null, so they are simply
				// rewritten as -1.
				var charaown = GetCharaIdToOwnerChara( id_chara );
				if( charaown == null ){
					// クルーが所持していない
					org.SetCharaId(k,-1);
				} else {
					// クルーが所持している
					long id_weapon = charaown.EquipWeaponId;
					// とりあえず、武器所持チェック
					if( id_weapon >= 0 ){
						var weaponown = GetWeaponIdToOwnerWeapon( id_weapon );
						// An owned weapon that names a different character also counts as invalid,
						// so a one-sided link removes the character from the formation.
						if( weaponown == null ){
							// -1扱いにする
							id_weapon = -1;
						} else {
							// 装備されているクルーIDを確認
							if( id_chara != weaponown.EquipCharaId ){
								// 不正
								id_weapon = -1;
							}
						}
					}
					
					// 武器を装備していない場合、設定を解除
					if( id_weapon < 0 ){
						org.SetCharaId( k,-1 );
					}
				}
			}
			// リーダーの配置をチェックする
			int lpos = org.GetLeaderPosition();
			// If the leader's position was cleared, the first remaining occupied position becomes
			// leader. When all five positions are empty, the leader position is left unchanged.
			long id = org.GetCharaId( lpos );
			if( id < 0 ){
				// リーダーキャラがいないので、もう一度ループで予約できるようになった順に格納させる。
				for( int k=0,kn=5; k<kn; k++ ){
					id = org.GetCharaId( k );
					if( id >= 0 ){
						org.SetLeaderPosition( k );
						break;
					}
				}
			}
		}
	}
}
