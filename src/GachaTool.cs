/*
 * Holds the data shapes and helpers used by the gacha screens: kind and currency constants,
 * entries for gachas, stamp cards and stamp rewards, draw results, and one work object per screen.
 * GetGachaCount divides the player's balance, read from ComUser, by the per-draw cost to get how
 * many draws are affordable. Two static LastView objects keep a snapshot of the normal and the
 * event stamp card, and Initialize only retakes the snapshot when it was reset or the card
 * changed. GachaWorkData carries request flags in and lists out. MakeRecvList is meant to run once
 * m_RecvData.m_RecvList is filled: it attaches weapon layout data, sets m_ResultEnd and sorts the
 * results.
 */
using System.Collections.Generic;

/// <summary>
/// ガチャツール
/// </summary>
public class GachaTool {
	/// <summary>
	/// ガチャの種類.
	/// </summary>
	public const int s_Kind_None        = -1;
	public const int s_Kind_Public      =  0;
	public const int s_Kind_Collabo     =  1;
	public const int s_Kind_Special     =  2;
	public const int s_Kind_Event       =  3;
	public const int s_Kind_DummyE      =  4;
	public const int s_Kind_DummyF      =  5;
	public const int s_Kind_DummyG      =  6;
	public const int s_Kind_DummyH      =  7;
	public const int s_Kind_DummyI      =  8;
	public const int s_Kind_DummyJ      =  9;
	public const int s_Kind_DummyK      = 10;
	public const int s_Kind_DummyL      = 11;
	public const int s_Kind_DummyM      = 12;
	public const int s_Kind_DummyN      = 13;
	public const int s_Kind_DummyO      = 14;
	public const int s_Kind_DummyP      = 15;
	public const int s_Kind_DummyQ      = 16;
	public const int s_Kind_DummyR      = 17;
	public const int s_Kind_DummyS      = 18;
	public const int s_Kind_DummyT      = 19;
	/// <summary>
	/// s_Kind_Max is one past the last kind (19), so it serves as a count or exclusive bound for
	/// the 0-based kinds, while s_Kind_None (-1) matches the default m_Kind of GachaListItem.
	/// </summary>
	public const int s_Kind_Max         = 20;

	/// <summary>
	/// ガチャを引く際に使用する使用通貨.
	/// </summary>
	public const int s_UseKind_Free = 0;
	/// <summary>
	/// These values select the branch in GetGachaCount: Pay reads the paid stone balance, Free
	/// reads MagStoneRest, and any other value, Item included, reads the item count.
	/// </summary>
	public const int s_UseKind_Item = 1;
	public const int s_UseKind_Pay = 2;

	/// <summary>
	/// 購入回数制限に限りがあるアイテム
	/// </summary>
	public class AttentionItem {
		public long							m_PickupFlag;
		public LayoutParam_Reward			m_Attention_Reward;
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public AttentionItem() {
			// The reward object is created here, so m_Attention_Reward is non-null after
			// construction.
			m_PickupFlag		= -1;
			m_Attention_Reward	= new LayoutParam_Reward();
		}
	};

	/// <summary>
	/// ガチャデータアイテム.
	/// </summary>
	public class GachaListItem {
		public long		m_GachaID_Value;						// ガチャID（実数）
		public bool		m_GachaID_Type;							// ガチャID（種類）
		public string	m_GachaName;							// ガチャ名
		public string	m_GachaInfo;							// ガチャの説明
		public string	m_Once_ButtonInfo;						// 1回ボタンの値段テキスト
		public string	m_Multi_ButtonInfo;						// 複数回ボタンの値段テキスト
		public int		m_Kind;									// ガチャの種類
		public long		m_StartTime;							// 開始日時
		public long		m_EndTime;								// 終了日時
		public long		m_ItemID;								// アイテムＩＤ
		public bool		m_PayFlag;								// 有料か？
		public bool		m_StampEnable;							// スタンプ機能が使用できるか？
		public int		m_First_Once_UseCount_Item;				// 初回１回引いた際に使用するアイテム使用数
		public int		m_First_Once_UseCount_MagicStone;		// 初回１回引いた際に使用するマジックストーン使用数
		public int		m_First_Multi_UseCount_Item;			// 初回１０回引いた際に使用するアイテム使用数
		public int		m_First_Multi_UseCount_MagicStone;		// 初回１０回引いた際に使用するマジックストーン使用数
		public int		m_Once_UseCount_Item;					// １回引いた際に使用するアイテム使用数
		public int		m_Once_UseCount_MagicStone;				// １回引いた際に使用するマジックストーン使用数
		public int		m_Multi_UseCount_Item;					// １０回引いた際に使用するアイテム使用数
		public int		m_Multi_UseCount_MagicStone;			// １０回引いた際に使用するマジックストーン使用数
		public int		m_Multi_CreateCount;					// 複数ガチャをした際の回数（通常は１０固定）
		public long		m_BannerID;								// バナーID
		public string	m_BannerUrl;							// バナーURL
		public bool		m_FirstSale_Once_Flag_Item;				// 購入回数制限フラグ.
		public bool		m_FirstSale_Once_Flag_MagicStone;		// 購入回数制限フラグ.
		public bool		m_FirstSale_Multi_Flag_Item;			// 購入回数制限フラグ.
		public bool		m_FirstSale_Multi_Flag_MagicStone;		// 購入回数制限フラグ.
		public int		m_FirstSale_Before_Once_UseCount_Item;			// 購入回数上限フラグ
		public int		m_FirstSale_Before_Once_UseCount_MagicStone;	// 購入回数上限フラグ
		public int		m_FirstSale_Before_Multi_UseCount_Item;			// 購入回数上限フラグ
		public int		m_FirstSale_Before_Multi_UseCount_MagicStone;	// 購入回数上限フラグ
		public List<AttentionItem>	m_AttentionList;
		public bool		m_WeaponCheckMode;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaListItem() {
			// Most ids and costs start at -1, and GetGachaCount answers -1 for them because it
			// requires a cost above zero and, for items, m_ItemID >= 0.
			m_GachaID_Value							= -1;
			m_GachaID_Type							= false;
			m_GachaName								= string.Empty;
			m_GachaInfo								= string.Empty;
			m_Once_ButtonInfo						= string.Empty;
			m_Multi_ButtonInfo						= string.Empty;
			m_Kind									= -1;
			m_StartTime								= 0;
			m_EndTime								= 0;
			m_ItemID								= -1;
			m_PayFlag								= false;
			m_StampEnable							= false;
			m_First_Once_UseCount_Item				= -1;
			m_First_Once_UseCount_MagicStone		= -1;
			m_First_Multi_UseCount_Item				= -1;
			m_First_Multi_UseCount_MagicStone		= -1;
			m_Once_UseCount_Item					= -1;
			m_Once_UseCount_MagicStone				= -1;
			m_Multi_UseCount_Item					= -1;
			m_Multi_UseCount_MagicStone				= -1;
			m_Multi_CreateCount						= -1;
			m_BannerID								= -1;
			// Unlike the other strings, the banner URL starts as null, not empty.
			m_BannerUrl								= null;
			m_FirstSale_Once_Flag_Item				= false;
			m_FirstSale_Once_Flag_MagicStone		= false;
			m_FirstSale_Multi_Flag_Item				= false;
			m_FirstSale_Multi_Flag_MagicStone		= false;
			m_FirstSale_Before_Once_UseCount_Item		= -1;
			m_FirstSale_Before_Once_UseCount_MagicStone	= -1;
			m_FirstSale_Before_Multi_UseCount_Item		= -1;
			m_FirstSale_Before_Multi_UseCount_MagicStone= -1;
			m_AttentionList							= new List<AttentionItem>();
			m_WeaponCheckMode						= true;
		}
		
		/// <summary>
		/// ガチャ可能な回数取得.
		/// </summary>
		/// <returns>ガチャ可能な回数.</returns>
		public long GetGachaCount( bool a_is_once, int a_usekind ) {
			// Only paid gachas (m_PayFlag) accept the Pay currency; the Free and item branches
			// reject them with -1.
			if (a_usekind == s_UseKind_Pay) {
				if (m_PayFlag == true) {
					if (a_is_once == true) {
						if (m_Once_UseCount_MagicStone > 0) {
							// Example: a paid balance of 250 with a single-draw cost of 50 gives
							// 5.
							return (ComUser.MagStoneRest_Pay / m_Once_UseCount_MagicStone);
						} else {
							return -1;
						}
					} else {
						if ((m_Multi_UseCount_MagicStone > 0) && (m_Multi_CreateCount > 0)) {
							// Example: a paid balance of 2500 with a batch cost of 1000 gives 2
							// batches, whatever m_Multi_CreateCount holds.
							return (ComUser.MagStoneRest_Pay / m_Multi_UseCount_MagicStone);
						} else {
							return -1;
						}
					}
				} else {
					return -1;
				}
			} else if (a_usekind == s_UseKind_Free) {
				if (m_PayFlag == true) {
					return -1;
				} else {
					if (a_is_once == true) {
						if (m_Once_UseCount_MagicStone > 0) {
							// The free branch divides the non-paid balance MagStoneRest instead of
							// MagStoneRest_Pay.
							return (ComUser.MagStoneRest / m_Once_UseCount_MagicStone);
						} else {
							return -1;
						}
					} else {
						if ((m_Multi_UseCount_MagicStone > 0) && (m_Multi_CreateCount > 0)) {
							return (ComUser.MagStoneRest / m_Multi_UseCount_MagicStone);
						} else {
							return -1;
						}
					}
				}
			} else {
				// Reached for every use kind other than Pay and Free.
				if (m_PayFlag == true) {
					return -1;
				} else {
					if (a_is_once == true) {
						if (m_Once_UseCount_Item > 0) {
							if (m_ItemID >= 0) {
								// m_ItemID is narrowed to int for the lookup. A shortfall such as
								// 3 items at 5 per draw gives 0, meaning none affordable, which
								// differs from -1, meaning not applicable.
								long ans = (ComUser.GetItemNum((int)m_ItemID) / m_Once_UseCount_Item);
								if (ans > 0) {
									return ans;
								} else {
									return 0;
								}
							} else {
								return -1;
							}
						} else {
							return -1;
						}
					} else {
						if ((m_Multi_UseCount_Item > 0) && (m_Multi_CreateCount > 0)) {
							if (m_ItemID >= 0) {
								// Same as the single-draw case, but divides by the batch cost, so
								// 25 items at 10 per batch gives 2.
								long ans = (ComUser.GetItemNum((int)m_ItemID) / m_Multi_UseCount_Item);
								if (ans > 0) {
									return ans;
								} else {
									return 0;
								}
							} else {
								return -1;
							}
						} else {
							return -1;
						}
					}
				}
			}
		}
	};

	/// <summary>
	/// スタンプ報酬アイテム.
	/// </summary>
	public class GachaStampRewardGroupItem {
		public long									m_GachaStampId;						// ガチャスタンプID
		public long									m_NeedPoint_Start;					// 必要ポイント開始.
		public long									m_NeedPoint_End;					// 必要ポイント終了.
		public int									m_RewardStep;						// 報酬段階.
		public long									m_GachaStampRewardDetailListId;		// 詳細データID	.
		public bool									m_AlreadyGet;						// 取得済みか？

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaStampRewardGroupItem() {
			// One reward step on a stamp card, covering the points from m_NeedPoint_Start to
			// m_NeedPoint_End. It links to detail entries through m_GachaStampRewardDetailListId.
			// Everything starts unset at -1.
			m_GachaStampId							= -1;
			m_NeedPoint_Start						= -1;
			m_NeedPoint_End							= -1;
			m_RewardStep							= -1;
			m_GachaStampRewardDetailListId			= -1;
			m_AlreadyGet							= false;
		}
	};

	/// <summary>
	/// スタンプデータアイテム.
	/// </summary>
	public class GachaStampListItem {
		/// <summary>
		/// ステータス.
		/// </summary>
		public enum CompleteType {
			ExistReward = 0,		// 報酬を受け取っていないものが存在する
			NewCard,				// 新しく手に入ったカードが存在する
			Complete,				// すべて受取り済み
		};

		public long									m_GachaStampId;						// ガチャスタンプID
		public int									m_GachaStampKind;					// ガチャスタンプ
		public long									m_StartTime;						// 開始日時.
		public long									m_EndTime;							// 終了日時.
		public string								m_Info;								// 情報.
		public int									m_TabCount;							// １ページ分のタブ総数.
		public long									m_Point;							// 蓄積ポイント.
		public long									m_NeedPoint_Max;					// 最大蓄積ポイント.
		public List<GachaStampRewardGroupItem>		m_RewardList;						// 報酬リスト
		public long									m_Bonus_StartTime;					// 特別付与倍率開始日時.
		public long									m_Bonus_EndTime;					// 特別付与倍率終了日時.
		public int									m_Bonus_BonusRate_Once;				// 特別付与倍率
		public int									m_Bonus_BonusRate_Multi;			// 特別付与倍率
		public CompleteType							m_CompleteType;						// 受け取り状態.
		
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaStampListItem() {
			m_GachaStampId							= -1;
			m_GachaStampKind						= -1;
			m_StartTime								= 0;
			m_EndTime								= 0;
			m_Info									= string.Empty;
			m_TabCount								= 0;
			m_Point									= 0;
			// The point total starts at 0, while the maximum stays -1 until data is assigned.
			m_NeedPoint_Max							= -1;
			m_RewardList							= new List<GachaStampRewardGroupItem>();
			m_Bonus_StartTime						= 0;
			m_Bonus_EndTime							= 0;
			// The bonus rates default to 1 rather than 0, the neutral value for a rate.
			m_Bonus_BonusRate_Once					= 1;
			m_Bonus_BonusRate_Multi					= 1;
			m_CompleteType							= CompleteType.ExistReward;
		}
	};

	/// <summary>
	/// スタンプ報酬詳細アイテム.
	/// </summary>
	public class GachaStampRewardDetailItem {
		/// <summary>
		/// スタンプ報酬の種類.
		/// </summary>
		public enum Type {
			None,		// 不明.
			SpecialItem,// 特殊アイテム.
			Item,		// アイテム.
			Weapon,		// 武器.
			Chara,		// キャラ.
		};
		
		public long									m_GachaStampRewardId;				// ガチャスタンプ報酬ID
		public long									m_GachaStampId;						// ガチャスタンプID
		public LayoutParam_Reward					m_RewardState_RewardBase;			// 報酬情報（報酬一覧表示用).
		public long									m_NeedPoint;						// 必要蓄積ポイント.
		public Type									m_Type;								// 報酬の種類.
		public long									m_GachaStampRewardDetailListId;		// 詳細データID
		
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaStampRewardDetailItem() {
			m_GachaStampId							= -1;
			m_NeedPoint								= -1;
			m_GachaStampRewardDetailListId			= -1;
			m_GachaStampRewardId					= -1;
			// The reward data is left null here, so it has to be assigned before being read.
			// RecvListItem and AttentionItem allocate theirs instead.
			m_RewardState_RewardBase				= null;
			m_Type									= Type.None;
		}
	};

	/// <summary>
	/// 受信リストアイテム.
	/// </summary>
	public class RecvListItem {
		public LayoutParam_Reward					m_Reward;				// 報酬データ.
		public long									m_WeaponSaveId;			// 武器（入手結果表示用）	
		public bool									m_ResultEnd;			// 結果表示終了(表示順で使用する.)
		
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public RecvListItem() {
			// MakeRecvList uses m_WeaponSaveId to look up the owned weapon when the reward kind is
			// WEAPON.
			m_WeaponSaveId							= -1;
			m_Reward								= new LayoutParam_Reward();
			m_ResultEnd								= false;
		}
	};

	// 引数でとるデータ.
	public static LastView	s_LastView_Nomal	= new LastView();
	public static LastView	s_LastView_Event	= new LastView();

	/// <summary>
	/// Compares inclusively against the server clock. With start 100 and end 200, a now of 200
	/// gives true and 201 gives false; a start later than the end never matches.
	/// </summary>
	public static bool TimeRangeCheck( long a_start_time, long a_end_time ) {
		long now = ComUpdate.Instance.GetServerClockLong();
		if (a_start_time <= now && now <= a_end_time) {
			return true;
		}
		return false;
	}

	public class LastView {
		public bool									m_ResetFlag;
		public long									m_GachaStampId;			// ガチャＩＤ
		public long									m_Point;				// ポイント
		public GachaStampListItem.CompleteType		m_CompleteType;			// ステータス
		public bool									m_Notice_Bonus;			// 一部報酬ボーナスフラグ
		public int									m_Notice_Reward;		// 新着報酬
		public bool									m_Notice_Stamp;			// 新着カードフラグ
		/// <summary>
		/// This field is restored to 1.0 by Initialize but left untouched by Reset.
		/// </summary>
		public float								m_Gacha_Apply_StampPointRate;
		public LastView() {
			m_ResetFlag								= true;
			m_GachaStampId							= -1;
			m_Point									= -1;
			m_CompleteType							= GachaStampListItem.CompleteType.ExistReward;
			m_Notice_Bonus							= false;
			m_Notice_Reward							= 0;
			m_Notice_Stamp							= false;
			m_Gacha_Apply_StampPointRate			= 1.0f;
		}

		/// <summary>
		/// Takes a new snapshot of the card only when the reset flag is set, no card is held, or
		/// the card id differs, and then returns true. Otherwise it returns false and keeps the
		/// stored point and status, so repeated calls for the same card don't overwrite them.
		/// m_Notice_Reward and m_Notice_Stamp are not touched here. a_stampdata is dereferenced, so
		/// it must not be null.
		/// </summary>
		public bool Initialize(GachaTool.GachaStampListItem a_stampdata) {
			if ((m_ResetFlag == true) || (m_GachaStampId < 0) || (m_GachaStampId != a_stampdata.m_GachaStampId) ) {
				m_ResetFlag				= false;
				m_GachaStampId			= a_stampdata.m_GachaStampId;
				m_Point					= a_stampdata.m_Point;
				// The bonus notice is turned on only while the server time falls inside the card's
				// bonus window.
				if(TimeRangeCheck(a_stampdata.m_Bonus_StartTime, a_stampdata.m_Bonus_EndTime) == true) {
					m_Notice_Bonus			= true;
				} else {
					m_Notice_Bonus			= false;
				}
				m_CompleteType			= a_stampdata.m_CompleteType;
				m_Gacha_Apply_StampPointRate = 1.0f;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the reset flag so the next Initialize retakes the snapshot whatever card it gets.
		/// m_Gacha_Apply_StampPointRate is not reset.
		/// </summary>
		public void Reset() {
			m_ResetFlag					= true;
			m_GachaStampId				= -1;
			m_Point						= -1;
			m_CompleteType				= GachaStampListItem.CompleteType.ExistReward;
			m_Notice_Bonus				= false;
			m_Notice_Reward				= 0;
			m_Notice_Stamp				= false;
		}
	};

	public class RecvData {
		public List<RecvListItem>					m_RecvList;				// 受信リスト.
		public bool									m_ToMailFlag;			// メールに送る。今のところはこれが駄目だったら駄目.

		/// <summary>
		/// m_ToMailFlag keeps its default false until Reset or a caller sets it.
		/// </summary>
		public RecvData() {
			m_RecvList							= new List<RecvListItem>();
		}

		/// <summary>
		/// リセット.
		/// </summary>
		public void Reset() {
			// The list is cleared in place, so any reference to m_RecvList stays valid.
			m_RecvList.Clear();
			m_ToMailFlag						= false;
		}
	};

	public class GachaWorkData : ILayoutDataWorkData {

		// 入力データ.
		public int									m_CurrentGachaIndex;	// 選択されているガチャのindex.
		public int									m_KindReq;				// リクエストガチャのKind.

		public bool									m_Need_GachaList;					// ガチャリストは要求されているか.
		public bool									m_Need_GachaStampList;				// スタンプリストは要求されているか.
		public bool									m_Need_GachaStampList_Wait;			// スタンプリストは要求されているか.

		public int									m_Need_GachaNetRequest_UseKind;		// ネットワーク通し直し.
		public int									m_Need_GachaNetRequest_Data_ListIndex;//ネットワーク通し直し.
		public bool									m_Need_GachaNetRequest_IsOnce;		// ネットワーク通し直し.
		public long									m_Need_GachaNetRequest_ItemID;		// ネットワーク通し直し.

		public bool									m_Need_OpenStampRequest;			// ガチャスタンプ画面の準備開始要求.
		public bool									m_Need_OpenStampRequest_NomalMode;	// ガチャスタンプ画面の準備開始要求.
		public float								m_Need_OpenStampRequest_ScrollBarValue;// ガチャスタンプ画面の準備開始要求.
		public bool									m_Need_LoadList;
				
		// 出力データ.
		public List<GachaListItem>					m_GachaList;						// ガチャリスト
		public GachaStampListItem					m_GachaStampData_Nomal;				// ガチャスタンプ（通常）
		public GachaStampListItem					m_GachaStampData_Event;				// ガチャスタンプ（特別）
		public List<GachaStampRewardDetailItem>		m_GachaStampRewardDetailList;		// ガチャスタンプ（報酬詳細）
		public RecvData								m_RecvData;							// 受信情報(ガチャ引いた際の結果).
		public LayoutParam_Reward					m_RecvOmakeReward;					// おまけの場合.
		
		public bool									m_AnimeSkip;						// アニメスキップするか.
		public string								m_GachaToTopMessage;				// 福引トップまで戻ってくる時のメッセージ.
		public bool									m_IsDisp_GachaStampWindow;			// ガチャスタンプ：メールメッセージ表示ウィンドウを起動したか？

		
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public GachaWorkData () {
			// A new work object asks for both the gacha list and the stamp list, with no gacha
			// selected (-1) and no pending draw request.
			m_CurrentGachaIndex							= -1;
			m_KindReq									= -1;
			m_Need_GachaList							= true;
			m_Need_GachaStampList						= true;
			m_Need_GachaStampList_Wait					= false;
			m_Need_GachaNetRequest_Data_ListIndex		= -1;
			m_Need_GachaNetRequest_IsOnce				= true;
			m_Need_GachaNetRequest_UseKind				= s_UseKind_Free;
			m_Need_GachaNetRequest_ItemID				= -1;
			m_Need_OpenStampRequest						= false;
			m_Need_OpenStampRequest_NomalMode			= false;
			m_Need_OpenStampRequest_ScrollBarValue		= -1;
			m_Need_LoadList								= false;
			
			m_GachaList									= new List<GachaListItem>();
			// The stamp cards stay null until loaded, so readers have to check for null.
			m_GachaStampData_Nomal						= null;
			m_GachaStampData_Event						= null;
			m_GachaStampRewardDetailList				= new List<GachaStampRewardDetailItem>();
			m_RecvData									= new RecvData();
			m_RecvOmakeReward							= null;
			
			m_AnimeSkip									= false;
			m_GachaToTopMessage							= null;
			m_IsDisp_GachaStampWindow					= false;
		}


		/// <summary>
		/// スタンプ演出要求（ソート後）
		/// </summary>
		/// <returns>正常にデータが作成できた場合は true を返す.</returns>
		public bool MakeRecvList() {
			// Stops at the first result it can't resolve and returns false. Entries before it are
			// already modified, and the list is left unsorted. A weapon fails if no owned weapon
			// or weapon parameters are found for its save id; any other kind fails if its item
			// master id is negative.
			bool bRet = false;

			// 入手データの作成.
			for (int i = 0 ; i < m_RecvData.m_RecvList.Count ; ++i) {
				// レイアウトデータ.
				if (m_RecvData.m_RecvList[i].m_Reward.Get_Kind() == eItemKind.WEAPON) {
					OwnerWeapon owner_weapon = ComUser.GetWeaponIdToOwnerWeapon(m_RecvData.m_RecvList[i].m_WeaponSaveId);
					ParamWeapon param_weapon = null;
					// The reward holds only a weapon, so the character half of the pair is an
					// empty owner (-1) with null parameters.
					OwnerChara owner_chara = new OwnerChara(-1);
					ParamChara param_chara = null;

					if (owner_weapon != null) {
						param_weapon = owner_weapon.GetParamWeapon();
					}
					if (param_weapon == null) {
						return false;
					} else {
						LayoutParam_WeaponAndChara wac = new LayoutParam_WeaponAndChara();
						wac.SetParam(owner_chara, param_chara, owner_weapon, param_weapon);
						m_RecvData.m_RecvList[i].m_Reward.SetParam_Weapon(wac);
					}
				} else if (m_RecvData.m_RecvList[i].m_Reward.Get_Item_MasterId() < 0) {
					return false;
				}
				
				// REC終端フラグ.
				if(m_RecvData.m_RecvList.Count > 1){
					if (m_RecvData.m_RecvList[i].m_Reward.Get_Weapon_Param_WAC() != null) {
						// 武器、レア度が最高値の場合。
						if (m_RecvData.m_RecvList[i].m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity <= 1) {
							m_RecvData.m_RecvList[i].m_ResultEnd = true;
						} else {
							m_RecvData.m_RecvList[i].m_ResultEnd = false;
						}
					} else if (m_RecvData.m_RecvList[i].m_Reward.Get_Item_MasterId() >= 0) {
						// 他レアリティから出る系のアイテム
						m_RecvData.m_RecvList[i].m_ResultEnd = true;
					} else {
						// その他一律フラグを立てておく(本来エラー)
						m_RecvData.m_RecvList[i].m_ResultEnd = true;
					}
				} else {
					if (m_RecvData.m_RecvList[i].m_Reward.Get_Weapon_Param_WAC() != null) {
						// 武器、レア度が最高値ではない場合。
						m_RecvData.m_RecvList[i].m_ResultEnd = false;
					} else if (m_RecvData.m_RecvList[i].m_Reward.Get_Item_MasterId() >= 0) {
						// 他レアリティから出る系のアイテム
						m_RecvData.m_RecvList[i].m_ResultEnd = false;
					} else {
						// その他一律フラグを立てておく(本来エラー)
						m_RecvData.m_RecvList[i].m_ResultEnd = true;
					}
				}
			}

			// ソートするよ.
			m_RecvData.m_RecvList.Sort (
			(GachaTool.RecvListItem a_item_test, GachaTool.RecvListItem a_item_target) => {
				// Scores each entry: a weapon scores 900 plus its rarity, an item 800, anything
				// else 0. Only weapons that had layout data attached above score as weapons.
				long test_total		= 0;
				long target_total	= 0;

				if (a_item_test.m_Reward.Get_Weapon_Param_WAC() != null) {
					test_total		= 900 + a_item_test.m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity; // 武器
				} else if (a_item_test.m_Reward.Get_Item_MasterId() >= 0) {
					test_total		= 800; // アイテム
				} else {
					test_total		= 0; // キャラ（今後ないだろう）
				}
				if (a_item_target.m_Reward.Get_Weapon_Param_WAC() != null) {
					target_total	= 900 + a_item_target.m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity; // 武器
				} else if (a_item_target.m_Reward.Get_Item_MasterId() >= 0) {
					target_total	= 800; // アイテム
				} else {
					target_total	= 0; // キャラ（今後ないだろう）
				}

				
				// Returning 1 when the target scores higher puts higher scores first, so rarity 4
				// (904), rarity 1 (901) and an item (800) sort as 904, 901, 800. List.Sort is not
				// stable, so entries with equal scores may change order.
				if (target_total > test_total) {
					return 1;
				} else if (target_total < test_total) {
					return -1;
				} else {
					return 0;
				}
			});

			// Reached only when every entry was resolved.
			bRet = true;

			return bRet;
		}
	};
}
