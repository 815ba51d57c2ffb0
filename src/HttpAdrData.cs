/*
 * Holds the client's fixed web addresses and server endpoint paths, and builds the base URLs used
 * to reach a server and download asset bundles. GetCommonUrl and GetAssetBundleUrl share one rule:
 * while SelectAccessType is false, the base comes from the version list read through ComVersion
 * (entry URL1 or URL2), and a null entry falls back to the DORBETOR_STAGE constant. Once
 * SelectAccessType is true, the base is chosen from m_AccessType, which SetAccessType sets.
 * GetAccessServer and ChkAccessApple work the other way, matching the common URL in use against
 * the constants to name a server. All state is static and shared by every caller.
 */
using SelreVio;
using UnityEngine;

/// <summary>
/// HTTPアドレス
/// </summary>
public static class HttpAdrData
{
	/// <summary>
	/// URL種類
	/// </summary>
	public enum eAccessType
	{
		/// <summary>
		/// NONE has no branch of its own in the URL methods, so a NONE access type falls through to
		/// the BELLETRA addresses there.
		/// </summary>
		NONE = -1,

		BELLETRA = 0,

		DORBETOR_TEST,

		/// <summary>
		/// The addresses for this kind are also the fallback whenever the version list has no entry
		/// for the needed URL.
		/// </summary>
		DORBETOR_STAGE,

		/// <summary>
		/// ChkAccessApple returns true only when GetAccessServer reports this kind.
		/// </summary>
		APPLE,

		/// <summary>
		/// GetAccessServer also reports MASTER for any common URL it cannot match to another
		/// constant.
		/// </summary>
		MASTER,

		PREMASTER,

		/// <summary>
		/// Members after BELLETRA = 0 number upward in declaration order, so NUM is 6, the count of
		/// server kinds from BELLETRA to PREMASTER. Inserting an entry shifts every later value.
		/// NUM is not a server, and the URL methods treat it like BELLETRA.
		/// </summary>
		NUM
	}

	#region 定数

	/// <summary>
	/// GetTeaserSiteCommonUrl chooses between these two full addresses. Unlike the endpoint paths
	/// below, they carry a scheme and a host.
	/// </summary>
	public const string TEASER_SITE_URL_DEF = @"https://wee.game-portal.example/";			//!< ティザーサイトURL
	public const string TEASER_SITE_URL_YAHOO = @"https://y-wee.game-portal.example/";		//!< ティザーサイトURL(Yahoo!系OS用)

	/// <summary>
	/// Page paths with no scheme or host, so they only make sense relative to a base address.
	/// </summary>
	public const string TERMS_URL						= @"client/support/rule/";		//!< 利用規約
	public const string MAINTENACE_URL					= @"news/maintenance/";			//!< メンテナンス画面
	public const string GAMEGUIDE_URL					= @"client/gameguide/";			//!< ゲームガイド
	public const string GAMEGUIDE_URL_PC					= @"introduction/gameguide";			//!< ゲームガイド
	public const string GAMEGUIDE_ECLIPSE_URL			= @"client/gameguide/cooperation/eclipse/";	//!< ゲームガイド・蒼蝕
	public const string GAMEGUIDE_ECLIPSE_URL_PC		= @"introduction/gameguide/cooperation/eclipse/";	//!< ゲームガイド・蒼蝕
	/// <summary>
	/// The store notice path has three variants, one each for PC, iOS and Android.
	/// </summary>
	public const string SHOP_AGREE_URL_PC				= @"client/support/asct/pc/";	//!< 販売に対する事業者notice
	public const string SHOP_AGREE_URL_IOS				= @"client/support/asct/ios/";	//!< 販売に対する事業者notice
	public const string SHOP_AGREE_URL_ANDROID			= @"client/support/asct/android/";	//!< 販売に対する事業者notice


	public const string GOOGLE_STORE					= @"https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID";	//!< AndroidのURL
	public const string APP_STORE						= @"https://itunes.apple.com/jp/app/idYOUR_IOS_APP_ID";					//!< iOSのURL


	/// <summary>
	/// Asset bundle roots, one per eAccessType. GetAssetBundleUrl picks among them by m_AccessType
	/// only while SelectAccessType is true. Each root ends with '/', because GetAssetBundleUrl
	/// appends version folders straight after it.
	/// </summary>
	public const string ASSET_BUNDLE_URL_BELLETRA			= @"http://192.168.230.120/asset/";		//!< AssetBundleURL
	public const string ASSET_BUNDLE_URL_DORBETOR_TEST		= @"http://wee-dev.game-portal.example/asset/";		//!< AssetBundleURL
	/// <summary>
	/// Also the fallback root when SelectAccessType is false and the version list has no URL2
	/// entry.
	/// </summary>
	public const string ASSET_BUNDLE_URL_DORBETOR_STAGE		= @"http://wee-stg.game-portal.example/asset/";		//!< AssetBundleURL
	public const string ASSET_BUNDLE_URL_APPLE			= @"http://wee-qa.game-portal.example/asset/";		//!< AssetBundleURL
	public const string ASSET_BUNDLE_URL_MASTER			= @"http://wee-dl.game-portal.example/asset/";		//!< AssetBundleURL
	public const string ASSET_BUNDLE_URL_PREMASTER		= @"http://wee-stg2.game-portal.example/asset/";		//!< AssetBundleURL
	/// <summary>
	/// Same address as ASSET_BUNDLE_URL_MASTER.
	/// </summary>
	public const string ASSET_BUNDLE_URL_SYSTEM_PARAM	= @"http://wee-dl.game-portal.example/asset/";		//!< AssetBundleURL

	/// <summary>
	/// Common base URLs, one per eAccessType, each ending in '/'. GetAccessServer compares the URL
	/// in use against these by exact string equality, so editing one here also changes which server
	/// it reports.
	/// </summary>
	public const string COMMON_URL_BELLETRA					= "http://192.168.230.120/";			//!< COMMON URL
	public const string COMMON_URL_DORBETOR_TEST			= @"http://wee-dev.game-portal.example/";			//!< COMMON URL
	/// <summary>
	/// GetCommonUrl returns this when SelectAccessType is false and the version list has no URL1
	/// entry.
	/// </summary>
	public const string COMMON_URL_DORBETOR_STAGE			= @"http://wee-stg.game-portal.example/";			//!< COMMON URL
	public const string COMMON_URL_APPLE				= @"http://wee-qa.game-portal.example/";				//!< COMMON URL
	/// <summary>
	/// GetAccessServer has no test for this value; it reaches MASTER through its final default
	/// return.
	/// </summary>
	public const string COMMON_URL_MASTER				= @"http://wee-api.game-portal.example/";			//!< COMMON URL
	public const string COMMON_URL_PREMASTER			= @"http://wee-stg2.game-portal.example/";			//!< COMMON URL
	/// <summary>
	/// Same address as COMMON_URL_MASTER, so GetAccessServer would report MASTER for it.
	/// </summary>
	public const string COMMON_URL_VERSION_CHECK		= @"http://wee-api.game-portal.example/";			//!< バージョンチェック.

	/// <summary>
	/// A full address on its own host, not a path under one of the common URLs.
	/// </summary>
	public const string DEB_NET_TEST					= "http://sns1.dev-studio.example/gallia_login/world/getAssetFileNoTitleScreen";		//!< データ取得

	/// <summary>
	/// Endpoint paths from here on are relative strings with no scheme or host. They are kept
	/// exactly as written, mixed letter case included.
	/// </summary>
	public const string GET_DATA_VERSION		= @"system/getFileVersion";				//!< データバージョン

	public const string SYSTEM_GET_SYSTEM_PARAM = @"system/getSystemParam";				//!< システムパラメータ取得.

	public const string GET_MAINTENANCE = @"system/getMaintenance";						//!< メンテナンス.

	public const string LOGIN_LOGIN				= @"Debug/login";						//!< ログイン
	public const string LOGIN_DELETE_USER		= @"login/deleteUser";					//!< ログイン(AppVer更新やり直し)
	public const string LOGIN_LOGIN_PC			= @"login/loginPc";						//!< ログイン(PC)
	public const string LOGIN_REGIST_USER_NAME_PC	= @"login/registUserNamePc";		//!< プレイヤー名登録(PC)
	public const string LOGIN_BONUS_CEHCK		= @"LoginBonus/loginBonusCheck";		//!< ログインボーナスチェック
	public const string TIME_BONUS_CEHCK		= @"LoginBonus/timeBonusCheck";			//!< タイムボーナスチェック
	public const string LOGIN_LOGIN_SP			= @"login/LoginSp";						//!< ログイン
	public const string LOGIN_REGIST_USER_NAME_SP	= @"login/RegistUserNameSp";		//!< プレイヤー名登録
	public const string LOGIN_CREATE_GAME_DATA	= @"Login/createGameData";				//!< ゲームデータ作成.

	public const string LOGIN_LOGIN_SECRET			= @"Login/loginSecret";				//!< ログイン(秘匿ルーチン版)
	public const string LOGIN_SET_CUSTOMER_PWD		= @"login/setCustomerPwd";			//!< ユーザーIDとパスワードを登録
	public const string LOGIN_GET_CUSTOMER_CD		= @"login/getCustomerCd";			//!< ゲストユーザーからユーザーIDを発行
	public const string LOGIN_INTERLOCK				= @"login/interlock";				//!< 他アカウントと連携する.

	public const string GET_USER_DATA			= @"user/getUserData";					//!< ユーザーデータ
	public const string EDIT_USER_PROFILE		= @"user/editUserProfile";				//!< ユーザー情報編集
	public const string USER_GET_USER_LIST			= @"user/getUserList";				//!< ユーザーリスト取得
	public const string USER_SEARCHFRIEND			= @"user/searchFriend";				//!< ユーザー検索
	public const string USER_GET_SALLY_POINT		= @"user/getSallyPoint";			//!< ユーザー参戦情報取得
	public const string USER_MAGICSTONE_DETAIL		= @"user/getMagicStoneDtl";			//!< マジックストーン詳細取得
	public const string USER_EDITUSERNAME			= @"user/editUserName";				//!< ユーザー名変更
	public const string USER_GET_NOTICE_SET_LIST	= @"user/getNoticeSetList";			//!< スマホPUSH通知設定取得.
	public const string USER_EDIT_NOTICE_SET_DATA	= @"user/editNoticeSetData";		//!< スマホPUSH通知設定変更.

	public const string GET_WEAPON_LIST			= @"weapon/getWeaponList";				//!< 魔装一覧

	public const string SET_WEAPON_CHARA_EQUIP	= @"weapon/setCharaToWeapon";			//!< 魔装にキャラを装備する
	public const string SET_WEAPON_CHARA_REMOVE	= @"weapon/removeCharaToWeapon";		//!< 魔装のキャラを外す
	public const string SET_WEAPON_SELL			= @"weapon/saleWeapon";					//!< 魔装を売る

	public const string GET_CHARACTER_LIST		= @"character/getUserCharacterList";	//!< キャラリスト

	public const string GET_CORPS_LIST			= @"corps/getCorpsList";				//!< 編成編成リスト

	public const string LOAD_ORGA_SUPPORT			= @"Support/getSupportList";		//!< 旅団ロード
	public const string SAVE_ORGA_SUPPORT			= @"Support/editSupport";			//!< 旅団セーブ
	public const string CORPS_CHANGECORPSFORCE		= "Corps/changeCorpsForce";			//!< 編隊入れ替え

	public const string EDIT_CORPS				= @"corps/editCorps";					//!< 編成編集
	public const string EDIT_CORPS_CURRENT		= @"corps/editActiveCorpsNo";			//!< 現在の編成を変更

	public const string GET_UNION_CORPS_DATA	= @"corps/getUnionCorpsData";			//!< オンライン連合用編成を取得
	public const string EDIT_UNION_CORPS		= @"corps/editUnionCorps";				//!< オンライン連合用編成を編集

	public const string SET_WEAPON_FAVORITE		= @"Weapon/setWeaponFavorite";			//!< 魔装お気に入り設定

	public const string CHARGE_WEAPON_MAX		= @"Weapon/chargeWeaponMax";			//!< 魔装にマックスエナジーを補充

	public const string USERITEM_GET_USER_ITEM_LIST	= @"userItem/getUserItemList";		//!< ユーザアイテムリスト取得
	public const string USERITEM_USE_OF_USER_ITEM	= @"userItem/useOfUserItem";		//!< ユーザーアイテム使用

	public const string SHOP_GET_SHOP_ITEM_LIST		= "shop/getShopItemList";			//!< ショップアイテムリスト取得
	public const string SHOP_BUY_SHOP_ITEM			= "shop/buyShopItem";				//!< ショップアイテム購入
	public const string SHOP_GET_ITEM_LINEUP_LIST			= "shop/getShopLineupList";			//!< アイテム陳列用リスト読み込み
	public const string SHOP_BUY_ITEM_LINEUP				= "shop/buyShopLineup";				//!< アイテム陳列品購入

	public const string SHOP_GET_MAGIC_STONE_LINEUP_LIST	= "Payment/getMagicStoneLineupList";	//!< マジックストーン陳列用リスト読み込み
	public const string PAYMENT_YAHOO_PAYMENT_CHECK			= "Payment/yahooPaymentCheck";		//!< Yahooマジックストーン購入判定

	public const string PAYMENT_ISAO_PAYMENT_CHECK			= "Payment/isaoPaymentCheck";		//!< ISAOマジックストーン購入判定

	public const string PAYMENT_SP_PAYMENT_CHECK			= "Payment/spPaymentCheck";		//!< スマホマジックストーン購入判定

	public const string PAYMENT_IOS_PAYMENT					= "Payment/iosPayment";				//!< iOSのマジックストーン購入.
	public const string PAYMENT_ANDROID_PAYMENT				= "Payment/androidPayment";			//!< AndroidのマジックストーンOK.

	//	for VillageTop URL
	public const string VILLAGE_GET_VILLAGE_DATA		= @"village/getVillageData";		//!< dataload
	public const string VILLAGE_GET_VILLAGE_MAP			= @"village/getVillageMap";			// mapload
	public const string VILLAGE_GET_VILLAGE_UPDATE		= @"village/getVillageUpdateData";	//!< dataload
	public const string VILLAGE_REQUEST_CONSTRUCTION	= @"village/requestConstruction";	//!< 施設の建設
	public const string VILLAGE_REQUEST_DEVELOPMENT		= @"village/requestDevelopment";	//!< 拓地開拓
	public const string VILLAGE_REQUEST_CANCEL			= @"village/requestCancel";			//!< キャンセル
	public const string VILLAGE_GET_ACQUIRE_MATERIAL	= @"village/requestGetAcquireMaterial";		//!< 素材取得
	public const string VILLAGE_REQUEST_FAC_LEVEL_UP	= @"village/requestFacilityLevelUp";		//!< 施設レベルアップ
	public const string VILLAGE_REQUEST_FAC_MOVE		= @"village/requestFacilityMove";			//!< 施設移動
	public const string VILLAGE_REQUEST_FAC_STORAGE		= @"village/requestFacilityConfinement";	//!< 施設格納
	public const string VILLAGE_REQUEST_FAC_PLACEMENT	= @"village/requestFacilityDeployment";	//!< 施設再配置
	public const string VILLAGE_REQUEST_DEV_SCALE		= @"village/requestDevelopDragonScale";		//!< ドラゴン素材の開発
	public const string VILLAGE_REQUEST_WEDGE_DEST		= @"village/requestWedgeDestruction";		//!< 楔撤去
	public const string VILLAGE_REQUEST_COMPLETE_NOTICE	= @"village/requestCompleteNotice";			//!< 完了通知
	public const string VILLAGE_GET_MAP_DATA			= @"village/getMapData";					//!< マップ情報取得
	public const string VILLAGE_SET_MAP_MOVE			= @"village/requestMovingMap";				//!< マップ移動
	public const string VILLAGE_REQUEST_DIRECT_COMPLETE	= @"village/requestDirectComplete";			//!< ダブルオーダー一括完了.

	// for バー URL
	public const string BAR_GET_CHARA_LIST	 	= @"Bar/getCharacterList";				//!< バー雇用キャラクタリスト取得
	public const string BAR_REQ_CHARA_EMPLOYMENT= @"Bar/requestCharacterEmployment";	//!< バー雇用コールのリクエスト
	public const string BAR_REQ_CHARA_RELEASE 	= @"Bar/requestCharacterRelease";		//!< キャラ契約開放

	// for 酒場 URL
	public const string INN_GET_BOOK	 		= @"Inn/getInnBook";					//!< 酒場用本リスト取得
	public const string INN_ACQUIRE_FUNDS 		= @"Inn/acquireInnFunds";				//!< 資金獲得リクエスト

	// for アイテム生成
	public const string ITEMCREATE_GETDATA_BOMBDORA = @"ItemCreate/getBombDoraList";		//!< ボムドラ用情報取得
	public const string ITEMCREATE_CREATE_BOMBDORA  = @"ItemCreate/createBombDora";			//!< ボムドラ生成
	public const string ITEMCREATE_CANCEL_BOMBDORA 	= @"ItemCreate/cancelBombDora";			//!< ボムドラキャンセル
	public const string ITEMCREATE_FINISH_BOMBDORA 	= @"ItemCreate/finishBombDora";			//!< ボムドラ完成
	public const string ITEMCREATE_MAXUP_BOMBDORA = "ItemCreate/chargeBombDoraMax";			//!< ボムドラマックスアップ.

	// for 遠征
	public const string EXPEDITION_GETQUESTLIST		= @"Conquest/getConquestList";				//!< 遠征可能クエストリスト
	public const string EXPEDITOPN_STARTQUEST		= @"Conquest/sallyConquest";				//!< 遠征開始
	public const string EXPEDITION_GETEXECUTEQUESTLIST	= @"Conquest/getConquestUnderList";		//!< 遠征実行中クエストリスト
	public const string EXPEDITION_GETORGANIZEDATA	= @"Conquest/getConquestCorpsList";		//!< 遠征編成リスト
	public const string EXPEDITION_GETRESULTQUESTLIST	= @"Conquest/resultConquest";		//!< 遠征結果取得
	public const string EXPEDITION_PRESTARTQUEST	= @"Conquest/editConquestCorps";			//!< 遠征実行前の編成設定
	public const string EXPEDITION_CANCEL			= @"Conquest/cancelConquest";				//!< 遠征キャンセル

	// for 交易
	public const string TRADE_GETTRADELIST			= @"Trade/getTradeList";			//!< 交易可能アイテムリスト
	public const string TRADE_EXECUTETRADE			= @"Trade/excuteTrade";				//!< 交易の実行

	// for ガチャ
	public const string GACHA_GET_GACHALIST			= @"Gacha/getGachaList";			//!< ガチャリスト
	public const string GACHA_REQ_WEAPON			= @"Gacha/weaponGacha";				//!< ガチャ実行リクエスト
	public const string GACHA_REQ_ITEM				= @"Gacha/itemGacha";				//!< アイテムガチャ実行リクエスト
	public const string GACHA_GET_STAMPLIST			= @"Gacha/getGachaStampList";			//!< ガチャスタンプリスト取得
	public const string GACHA_GET_STAMPREWARDLIST	= @"Gacha/getGachaStampRewardDtlList";	//!< ガチャスタンプ報酬詳細リスト取得
	public const string GACHA_REQ_STAMPREWARD		= @"Gacha/setGachaStampReward";			//!< ガチャスタンプ報酬受け取り

	// for 魔装育成
	public const string WEAPON_GET_EVENT			= @"weapon/getWeaponEvent";			//!< 実行可能イベントの取得
	public const string WEAPON_LEVELUP				= @"weapon/weaponLevelUp";			//!< 魔装強化
	public const string WEAPON_SKILL_LEVELUP		= @"/Weapon/weaponSkillLevelUp";	//!< 魔装スキル強化
	public const string WEAPON_SKILL_GRANT			= @"weapon/weaponSkillGrant";		//!< 魔装スキル装着
	public const string WEAPON_SKILL_DELETE			= @"weapon/weaponSkillDelete";		//!< 魔装スキル削除
	public const string WEAPON_SKILL_ENHANCE		= @"weapon/weaponSkillEnhance";		//!< 魔装スキル素材化
	public const string WEAPON_SKILL_EVOLUTION		= @"weapon/weaponEvolution";		//!< 魔装進化

	// for オンライン連合
	public const string UNION_GET_UNION_DETAIL		= @"union/getUnionDetail";			//!< 連合詳細を取得
	public const string UNION_GET_UNION_MEMBERLIST	= @"union/getUnionMemberList";		//!< 連合メンバーリストを取得
	public const string UNION_GET_MY_UNION_INFO		= @"union/getMyUnionInfo";			//!< 自分の所属している連合の情報を取得
	public const string UNION_GET_UNION_APPLY_LIST	= @"union/getUnionApplyList";		//!< 連合申請リストを取得
	public const string UNION_APPLY_ACCEPT			= @"union/applyAccept";				//!< 連合申請を承諾
	public const string UNION_GET_MY_APPLY_LIST		= @"union/getMyApplyList";			//!< 自分の申請中の連合リストを取得
	public const string UNION_APPLY_CANCEL			= @"union/applyCancel";				//!< 申請を取下げる
	public const string UNION_APPLY_UNION			= @"union/applyUnion";				//!< 連合に申請
	public const string UNION_CREATE_UNION			= @"union/createUnion";				//!< 連合を作る
	public const string UNION_EDIT_UNION			= @"union/editUnion";				//!< 連合情報を編集
	public const string UNION_EDIT_UNION_MSG		= @"union/editUnionMessage";		//!< 連合メッセージを編集
	public const string UNION_GET_UNION_LIST		= @"union/getUnionList";			//!< 連合リストを取得
	public const string UNION_SET_POSITION			= @"union/setPosition";				//!< 役職を設定
	public const string UNION_SET_EXPULSION			= @"union/expulsion";				//!< メンバーを追放
	public const string UNION_SET_RETIRE			= @"union/dropout";					//!< 連合から脱退

	// for 連合掲示板
	public const string UNI_BOARD_GET_THREAD_LIST		= @"unionBoard/getBoardThreadList";		//!< 連合掲示板スレッド取得
	public const string UNI_BOARD_REGIST_THREAD			= @"unionBoard/registBoardThread";		//!< 連合掲示板スレッド登録
	public const string UNI_BOARD_DELETE_THREAD			= @"unionBoard/deleteBoardThread";		//!< 連合掲示板スレッド削除
	public const string UNI_BOARD_GET_COMMENT_LIST		= @"unionBoard/getBoardCommentList";	//!< 連合掲示板コメント取得
	public const string UNI_BOARD_REGIST_COMMENT		= @"unionBoard/registBoardComment";		//!< 連合掲示板コメント登録
	public const string UNI_BOARD_DELETE_COMMENT		= @"unionBoard/deleteBoardComment";		//!< 連合掲示板コメント削除

	// for 連合チャット
	public const string CHAT_GET_UNION_CHAT_LIST		= @"chat/getUnionChatList";			//!< 連合チャット取得

	//	for アイテムプレゼント.
	public const string MAIL_GET_RECIEVE_MAIL_LIST  	= @"Mail/getReceiveMailList";			//!< 受信メール一覧の取得
	public const string MAIL_GET_SEND_MAIL_LIST     	= @"Mail/getSendMailList";				//!< 送信メール一覧の取得
	public const string MAIL_GET_UNREAD_MAIL_COUNT		= @"Mail/getUnreadMailCount";			//!< 未読メール通知件数の取得
	public const string MAIL_GET_REWARD					= @"Mail/getMailReward";				//!< メール報酬を受け取る
	public const string MAIL_SET_MAIL_OPENED			= @"Mail/setMailOpened";				//!< メールを開く
	public const string MAIL_SET_MAIL_DELETED			= @"Mail/setMailDeleted";				//!< メール削除
	public const string MAIL_SEND_MAIL					= @"Mail/sendMail";						//!< メール送信
	public const string MAIL_SET_MAIL_FAVORITE			= @"Mail/setMailFavorite";				//!< メールお気に入り設定/解除

	//	for 相棒システム
	public const string FRIEND_GET_FRIEND_LIST             = @"Friend/getFriendList";             		//!< フレンドリストの取得
	public const string FRIEND_RELEASE_FRIEND              = @"Friend/releaseFriend";             		//!< フレンド解除
	public const string FRIEND_FAVORITE_FRIEND             = @"Friend/setFriendFavorite";             	//!< フレンドお気に入り設定
	public const string FRIEND_GET_SEND_REQUEST_LIST       = @"Friend/getSendFriendRequestList";       	//!< 送信フレンド申請の取得
	public const string FRIEND_GET_RECEIVE_REQUEST_LIST    = @"Friend/getReceiveFriendRequestList";    	//!< 受信フレンド申請の取得
	public const string FRIEND_REQUEST_FRIEND              = @"Friend/friendRequest";             		//!< フレンド申請
	public const string FRIEND_REQUEST_FRIEND_APPROVAL     = @"Friend/friendRequestApproval";     		//!< フレンド申請承認
	public const string FRIEND_REQUEST_FRIEND_CANCEL       = @"Friend/";                                //!< フレンド申請取消
	
	//	for ユニオンバトル.
	public const string UNIONBATTLE_GET_INIT_PARAMETER	= @"unionBattle/getInitParameter";		// 初期パラメータの取得
	public const string UNIONBATTLE_GET_START_TIME		= @"unionBattle/getStartTime";			// 開戦時刻の取得
	public const string UNIONBATTLE_SEND_COMMAND		= @"unionBattle/sendCommand";			// 指令送信
	public const string UNIONBATTLE_GET_SITUATION		= @"unionBattle/getSituation";			// 情勢の取得
	public const string UNIONBATTLE_GET_BATTLE_RESULT	= @"unionBattle/getBattleResult";		// 戦闘結果の取得

	//	for 1p戦.
	public const string BATTLE_GET_NPC_INIT_PARAM		= @"SoloChallenge/startSoloQuest";		// 初期パラメータの取得

	//	for ユニオンバトル(ルーム)
	public const string UNIONROOM_GET_ROOM_LIST			= @"roomUnionBattle/getRoomList";		// ルーム一覧の取得.
	public const string UNIONROOM_CREATE_ROOM			= @"roomUnionBattle/createRoom";		// ルーム作成.
	public const string UNIONROOM_GET_ROOM_INFO			= @"roomUnionBattle/getRoomInfo";		// ルーム情報の取得.
	public const string UNIONROOM_REQ_ROOM_JOIN			= @"roomUnionBattle/entryRoom";			// ルーム入室.
	public const string UNIONROOM_REQ_ROOM_CANCEL		= @"roomUnionBattle/cancelRoom";		// ルーム処理キャンセル.
	public const string UNIONROOM_REQ_START_SOON		= @"roomUnionBattle/startSoon";			// ルーム即時開始.

	public const string UNIONBTL_REQ_ENTRY				= @"unionBattle/entryUnionBattle";		// 戦闘参加.
	public const string UNIONBTL_GET_ENTRY_UNION_CORPS	= @"unionBattle/getEntryUnionCorps";	// エントリー連合編成
	public const string UNIONBTL_EDIT_ENTRY_UNION_CORPS	= @"unionBattle/editEntryUnionCorps";	// エントリー連合編成

	//	for 正義.
	public const string CORPS_GET_EVENT_LIST			= @"findRaid/getFindEventList";			// イベント一覧の取得.
	public const string CORPS_GET_QUEST_LIST			= @"findRaid/getFindQuestList";			// クエスト一覧の取得.
	public const string CORPS_GET_QUEST_HISTORY			= @"findRaid/getFindQuestHstList";		// クエスト戦歴の取得.
	public const string CORPS_GET_QUEST_REWARD_LIST		= @"findRaid/getFindRewardList";		// クエスト結果の取得.
	public const string CORPS_GET_QUEST_REWARD			= @"findRaid/rcvFindReward";			// クエスト報酬受取り画面の検索.
	public const string CORPS_GET_QUEST_REWARD_END	= @"findRaid/endRcvFindReward";				// クエスト報酬受取り完了通知
	public const string CORPS_GET_EVENT_RANK_LIST		= @"findRaid/getFindRankList";			// イベント個人順位情報取得.
	public const string CORPS_GET_EVENT_RANK_TOP10_LIST	= @"findRaid/getFindRankTop10List";		// イベント個人順位情報(トップ10)取得.
	public const string CORPS_GET_EVENT_RANK_REWARD_LIST= @"findRaid/getFindRankRewardList";	// イベント報酬情報取得.
	public const string CORPS_SELECT_QUEST				= @"eclipseBattle/selectEclipseQuest";	// 任意クエスト選択
//	for 正義.
	public const string FINDLAID_SALLY_FIND_QUEST				= @"findRaid/sallyFindQuest";		// 出撃API.
	public const string FINDLAID_RESULT_FIND_QUEST				= @"findRaid/resultFindQuest";		// リザルトAPIのアドレス.
	public const string FINDLAID_CONTINUE_QUEST					= @"findRaid/continueQuest";		// 続ける、やめるを選択したときの処理を呼ぶAPIのアドレス(正義)

	// for クエスト.
	public const string QUEST_GET_CHANGE_STATUS			= @"Quest/getQuestChangeStatus";		//	クエスト状態変更情報の検索
	public const string QUEST_GET_QUEST_LIST			= @"Quest/getQuestList";			// クエスト一覧の取得.
	public const string QUEST_GET_QUEST_DATA			= @"Quest/getQuestData";			// クエスト情報の取得.
	public const string	QUEST_SET_ORDER					= @"Quest/orderQuest";				// クエストオーダー変更.
	public const string	SOLO_GET_NEW_QUEST_CHECK_LIST	= @"SoloChallenge/updateSoloQuestList";					// ストーリー、イベントの未クリアリストを取得
	public const string	SOLO_GET_QUEST_LIST		 		= @"SoloChallenge/getSoloQuestList";					// ストーリー、イベントのクエストリストを取得
	public const string	SOLO_GET_QUEST_SUB_LIST		 	= @"SoloChallenge/getSoloQuestSubList";					// 特定クエスト関連のクエストリストを取得
	public const string	SOLO_SET_QUEST_READ_STATE		= @"SoloChallenge/setSoloQuestReadStatus";				// 開放済みクエストの既読フラグを設定
	public const string	SOLO_GET_QUEST_DATA		 		= @"SoloChallenge/getSoloQuestData";					// クエスト情報
	public const string SOLO_GET_RESERVE_LIST		  	= @"user/getReserveUnitList";							// クエスト前衛表情報を取得.
	public const string SOLO_SET_QUEST_RESULT		  	= @"SoloChallenge/setSoloQuestResult";					// 戦闘結果登録API(ストーリー、イベント)
	public const string SOLO_CLEAR_QUEST_NO_BATTLE	  	= @"SoloChallenge/clearNoBattleQuest";					// 戦闘無しクエストクリア.
	public const string	SOLO_RETRY_SOLO_QUEST			= @"SoloChallenge/retrySoloQuest";						// リトライ.
	public const string SOLO_SET_STORY_RESULT		    = @"SoloChallenge/setStoryQuestResult";					// RSMを呼ばないストーリークリア更新.
	public const string SOLO_SET_EVENT_RESULT		    = @"SoloChallenge/setEventQuestResult";					// イベントクリア更新

	// for アチーブ.
	public const string ACHIEVE_GET_FOLDER_LIST		= @"Achieve/getAchieveFolderList";		// アチーブフォルダ一覧.
	public const string ACHIEVE_GET_FOLDER_DTL_LIST	= @"Achieve/getAchieveFolderDtlList";	// アチーブフォルダ詳細一覧.
	public const string	ACHIEVE_GET_REWARD			= "Achieve/getAchieveReward";			// アチーブ報酬受け取り状態更新.

	//	for アリーナ.
	public const string ARENA_GET_ARENA_EVENT_LIST			= @"Arena/getArenaEventList";		// 開催中イベント一覧.
	public const string ARENA_GET_ARENA_BATTLE_LIST			= @"Arena/getArenaBattleList";		// 戦闘一覧.
	public const string ARENA_SALLY_ARENA_BATTLE			= @"Arena/sallyArenaBattle";		// 出撃.
	public const string ARENA_RESULT_ARENA_BATTLE			= @"Arena/resultArenaBattle";		// 戦闘結果登録.
	public const string ARENA_GET_ARENA_RANK_LIST			= @"Arena/getArenaRankList";		// アリーナ順位情報取得.
	public const string ARENA_GET_ARENA_RANK_TOP10_LIST		= @"Arena/getArenaRankTop10List";	// アリーナ順位情報(トップ10)取得.
	public const string ARENA_GET_ARENA_REWARD_LIST			= @"Arena/getArenaRewardList";		// イベント報酬情報取得.

	//	for チュートリアル.
	public const string TUTO_GET_TUTORIAL_LIST			= @"user/getTutorialList";			// チュートリアル状態の取得.
	public const string TUTO_EDIT_TUTORIAL_DATA			= @"user/editTutorialData";			// チュートリアル完了報告.

	//	for ホーム.
	public const string HOME_GET_BANNER_LIST		= @"home/getBannerList";				// バナー取得.
	public const string HOME_GET_EVENT_LIST			= @"home/getEventList";					// イベント開催一覧取得.

	//	for シリアル.
	public const string SERIAL_CODE_REGIST			= @"SpecialFavor/registSerialCode";		// シリアルコード認証.

	//	for 公式SNS.
	public const string SNS_GET_INFO				= @"Sns/getSns";						// 公式SNS情報.
	public const string SNS_GET_REWARD				= @"Sns/snsReward";						// 公式SNS報酬.

	//	for レビュー.
	public const string REVIEW_SITE_ANDROID			= @"https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID";	//!< AndroidのURL
	public const string REVIEW_SITE_IOS				= @"https://itunes.apple.com/jp/app/idYOUR_IOS_APP_ID";					//!< iOSのURL
	/// <summary>
	/// Unlike the two store addresses above, this is a relative server path.
	/// </summary>
	public const string REGIST_REVIEW				= @"Review/registReview";			// レビュー.
	#endregion //定数

	#region データアクセス
	/// <summary>
	/// Filename prefixes that GetAssetBundleUrl picks by fixed index: 0 for Web, 1 for Android, 2
	/// for iOS. Reordering the entries would give bundles the wrong platform prefix.
	/// </summary>
	private static string[]	m_AssetDataFileName =
	{
			"web_",
			"and_",
			"ios_",
	};
	
	/// <summary>
	/// アクセス先
	/// </summary>
	private static eAccessType m_AccessType = eAccessType.DORBETOR_TEST;

	/// <summary>
	/// Stored through DataVerNo for callers. GetAssetBundleUrl does not use it; it takes its data
	/// version folder from the version list instead.
	/// </summary>
	private static int m_DataVerNo = 0;

	/// <summary>
	/// Starts false, so until a caller sets SelectAccessType to true, the URL methods ignore
	/// m_AccessType and use the version list.
	/// </summary>
	private static bool m_SelectAccessType = false;
	
	/// <summary>
	/// アクセス先種類
	/// </summary>
	public static eAccessType AccessType
	{
		// Returns the stored choice even while SelectAccessType is false, when the URL methods are
		// not using it. GetAccessServer reports the server actually in use.
		get	{ return m_AccessType; }
	}
	
	/// <summary>
	/// データVerNo
	/// </summary>
	public static int DataVerNo
	{
		get	{ return m_DataVerNo; }
		set	{ m_DataVerNo = value; }
	}

	/// <summary>
	/// アクセス先種類選択中か
	/// </summary>
	public static bool SelectAccessType
	{
		// Setting this to true is what makes the value given to SetAccessType take effect. The two
		// are set separately, so a caller switching servers must set both.
		set	{ m_SelectAccessType = value; }
		get	{ return m_SelectAccessType; }
	}

	/// <summary>
	/// アクセス先設定
	/// </summary>
	/// <param name="type">アクセス先種類.</param>
	public static void SetAccessType(eAccessType type)
	{
		// Only stores the type. It leaves SelectAccessType as it is, so GetCommonUrl and
		// GetAssetBundleUrl ignore the type until that flag is true.
		m_AccessType = type;
	}
	#endregion

	/// <summary>
	/// ベースURL取得
	/// </summary>
	/// <returns>The common URL.</returns>
	public static string GetCommonUrl()
	{
		if( SelectAccessType == false ){
			// With no explicit selection, the base URL is the URL1 entry of the version list read
			// through ComVersion, which takes priority over m_AccessType and over every constant
			// here.
			string ver = ComVersion.GetVersionListData(ComVersion.eVerListItem.URL1);
			if( ver == null ){
				// Every branch of this method returns a non-null string, so callers need no null
				// check on the result.
				return HttpAdrData.COMMON_URL_DORBETOR_STAGE;
			} else {
				return ver;
			}
		}
		// Explicit selection maps each access type to its own constant; for example, PREMASTER
		// gives COMMON_URL_PREMASTER.
		if( m_AccessType == eAccessType.MASTER ) {
			return HttpAdrData.COMMON_URL_MASTER;
		} else if( m_AccessType == eAccessType.PREMASTER) {
			return HttpAdrData.COMMON_URL_PREMASTER;
		} else if( m_AccessType == eAccessType.DORBETOR_TEST ) {
			return HttpAdrData.COMMON_URL_DORBETOR_TEST;
		} else if( m_AccessType == eAccessType.DORBETOR_STAGE ) {
			return HttpAdrData.COMMON_URL_DORBETOR_STAGE;
		} else if( m_AccessType == eAccessType.APPLE ) {
			return HttpAdrData.COMMON_URL_APPLE;
		} else {
			// BELLETRA lands here, and so do NONE and NUM, since no earlier branch tests for them.
			return HttpAdrData.COMMON_URL_BELLETRA;
		}
	}

	/// <summary>
	/// ティザーサイト用BaaseURL
	/// </summary>
	/// <returns>The common URL.</returns>
	public static string GetTeaserSiteCommonUrl()
	{
		// The || short-circuits, so WebPlayerString is read only when YahooLoginFg is false. That
		// read needs WebPlayerString to hold at least two elements, because it indexes element 1.
		// Either condition alone selects TEASER_SITE_URL_YAHOO.
		if( ComUser.YahooLoginFg == true || (ComUser.WebPlayerString[1] == "2") ) {	//	連携状態もしくはYなら無条件でYahooテーザーサイトへ
			return	HttpAdrData.TEASER_SITE_URL_YAHOO;
		} else {
			return	HttpAdrData.TEASER_SITE_URL_DEF;
		}
	}


	/// <summary>
	/// ストアサイト用BaaseURL
	/// </summary>
	/// <returns>The Store URL.</returns>
	public static string GetStoreSiteCommonUrl()
	{
		// Any platform that AppEnv.ChkIos does not report as iOS, Android and PC alike, gets the
		// Google Play address.
		if( AppEnv.ChkIos() == true ) {
			return	HttpAdrData.APP_STORE;
		} else {
			return	HttpAdrData.GOOGLE_STORE;
		}
	}


	/// <summary>
	/// otherベースURL取得
	/// </summary>
	/// <returns>The bundle URL.</returns>
	public static string GetAssetBundleUrl(int data_no, bool local = false)
	{
		string ret;
		if( local == true ){
			ret = "file://" + Application.dataPath + "/../AssetBundleLocal/";
		} else if( SelectAccessType == false ){
			// Same rule as GetCommonUrl, but it uses the URL2 entry and falls back to the
			// DORBETOR_STAGE asset root.
			ret = ComVersion.GetVersionListData(ComVersion.eVerListItem.URL2);
			if( ret == null ){
				ret = ASSET_BUNDLE_URL_DORBETOR_STAGE;
			}
		} else {
			// m_AccessType picks the root only once SelectAccessType is true; NONE, NUM and
			// BELLETRA all end in the final branch.
			if( m_AccessType == eAccessType.MASTER ) {
				ret = ASSET_BUNDLE_URL_MASTER;
			} else if( m_AccessType == eAccessType.PREMASTER ) {
				ret = ASSET_BUNDLE_URL_PREMASTER;
			} else if( m_AccessType == eAccessType.DORBETOR_TEST ) {
				ret = ASSET_BUNDLE_URL_DORBETOR_TEST;
			} else if( m_AccessType == eAccessType.DORBETOR_STAGE ) {
				ret = ASSET_BUNDLE_URL_DORBETOR_STAGE;
			} else if( m_AccessType == eAccessType.APPLE ) {
				ret = ASSET_BUNDLE_URL_APPLE;
			} else {
				ret = ASSET_BUNDLE_URL_BELLETRA;
			}
		}

		// -2 returns the bare root, which is the local file root when local is true.
		if( data_no == -2 ) {
			return ret;
		} else if( data_no == -1 || data_no == -3 ) {	//	公開下層
			// -1 and -3 build the same path: root, then the data version folder, then 'Com/'. For
			// example, root R/ with DATA_VER 12 gives R/12/Com/, and a null DATA_VER gives
			// R/0/Com/.
			if( ComVersion.GetVersionListData(ComVersion.eVerListItem.DATA_VER) != null ){
				ret = ret + ComVersion.GetVersionListData(ComVersion.eVerListItem.DATA_VER) + "/";
			}else{
				ret = ret + "0/";
			}
			ret = ret + "Com/";
			return ret;
		} else {
			// Any other data_no is a row index into AssetBundleData.m_Import.m_NameTbl, whose
			// column 1 holds the bundle name, so it must be within that table's rows. The version
			// folder comes from the asset bundle version stored under "Assets".
			string abVer = ComVersion.GetAssetBundleVerData("Assets");
			if( AppEnv.ChkIos() == true ) {
				// The path is root + version + platform folder + prefixed name + extension. For
				// example, root R/, version v3, an iOS device and name ui give
				// R/v3/Ios/ios_ui.assetbundle. No '/' is inserted after the root, because every
				// root ends with one.
				ret = ret + abVer + "/Ios/" + m_AssetDataFileName[2] + AssetBundleData.m_Import.m_NameTbl[data_no, 1] + ".assetbundle";
			} else if( AppEnv.ChkAndroid() == true ) {
				// Android is tested only after iOS, so a platform that both checks report takes
				// the iOS path.
				ret = ret + abVer + "/And/" + m_AssetDataFileName[1] + AssetBundleData.m_Import.m_NameTbl[data_no, 1] + ".assetbundle";
			} else {
				// Every platform that is neither iOS nor Android gets the Web folder and the
				// 'web_' prefix.
				ret = ret + abVer + "/Web/" + m_AssetDataFileName[0] + AssetBundleData.m_Import.m_NameTbl[data_no, 1] + ".assetbundle";
			}
		}
		return ret;
	}

	/// <summary>
	/// アップルサーバー接続判定
	/// </summary>
	/// <returns><c>true</c>, if access apple was checked, <c>false</c> otherwise.</returns>
	public static bool ChkAccessApple()
	{
		// Decided by the URL actually in use, not by m_AccessType, so a version-list URL1 equal to
		// COMMON_URL_APPLE also counts.
		if( GetAccessServer() == eAccessType.APPLE ) {
			return true;
		}
		return false;
	}

	/// アクセスサーバー取得.
	public static eAccessType GetAccessServer()
	{
		// Reads the same base URL as every other request, so the result follows SelectAccessType
		// and the version list exactly as GetCommonUrl does.
		string cur = GetCommonUrl();

		// Matches are exact and case-sensitive; a URL that differs only by a trailing slash or by
		// letter case matches none of them.
		if( cur == COMMON_URL_APPLE ) {
			return eAccessType.APPLE;
		}
		if( cur == COMMON_URL_DORBETOR_STAGE ) {
			return eAccessType.DORBETOR_STAGE;
		}
		if( cur == COMMON_URL_DORBETOR_TEST ) {
			return eAccessType.DORBETOR_TEST;
		}
		if( cur == COMMON_URL_BELLETRA ) {
			return eAccessType.BELLETRA;
		}
		if( cur == COMMON_URL_PREMASTER ) {
			return eAccessType.PREMASTER;
		}
		// Anything unmatched, including a version-list URL not listed among the constants, is
		// reported as MASTER. This method never returns NONE or NUM.
		return eAccessType.MASTER;
	}
}
