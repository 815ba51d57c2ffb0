/// <summary>
/// サーバー通信関係エラー：共通
/// </summary>
public static class ComNetErrorCode {
	// 成功.
	public const int SUCCESS = 0;
	//! 一般的なエラー
	public const int ERROR_DEFAULT = -5;
	//! 	TimeOutエラー
	public const int ERROR_TIMEOUT = -4;
	//! 	WWWはnullだった
	public const int ERROR_NULL = -3;
	//! 	WWWがnullにはならなかった
	public const int ERROR_NOT_NULL = -2;
	//! 	アクセスはできたが取ってきたデータがサイズ不足
	public const int ERROR_DATA_LESS = -1;
	//! 	アセットバンドルのエラー
	public const int ERROR_ASSETBUNDLE = -10;
	//! タイトルのダウンロードエラー
	public const int ERROR_TITLE_DOWNLOAD_A = -21;
	/// <summary>
	/// Second of the three title download codes under the comment above; A, B and C run -21, -22
	/// and -23, one apart and clear of the -1 to -5, -10 and -30 codes.
	/// </summary>
	public const int ERROR_TITLE_DOWNLOAD_B = -22;
	/// <summary>
	/// Last title download code at -23; a caller that has to tell the three apart compares against
	/// each constant, since the class has no grouping beyond their order.
	/// </summary>
	public const int ERROR_TITLE_DOWNLOAD_C = -23;
	//! クローズ後のエラー
	public const int ERROR_CLOSE_AFTER = -30;
	//! リプレイデータが違いました
	public const int ERROR_10100 = -10100;
	//! QRが間違っている
	public const int ERROR_10101 = -10101;
	//! IDが同一階層に存在しない
	public const int ERROR_10121 = -10121;

	//! netwait
	public const int ERRPR_19004 = -19004;
	//! netwaitのデータが違います
	public const int ERROR_19005 = -19005;

	//! ガチャの返って来た時
	public const int ERROR_20101 = -20101;
	/// <summary>
	/// Second code under the gacha return comment. Like every ERROR_ number here, the value is the
	/// negated number in the name, so -20102.
	/// </summary>
	public const int ERROR_20102 = -20102;
	/// <summary>
	/// Third gacha return code, -20103; the run from -20101 to -20104 has no gaps.
	/// </summary>
	public const int ERROR_20103 = -20103;
	/// <summary>
	/// Closes the gacha return run at -20104; the next constant, ERROR_20105, begins the mana
	/// shortage code.
	/// </summary>
	public const int ERROR_20104 = -20104;

	//! マナが足りない
	public const int ERROR_20105 = -20105;
	//! 仲間呪文リストに追加できない
	public const int ERROR_20107 = -20107;
	//! レアリティがおかしい
	public const int ERROR_20106 = -20106;
	//! 魂パラメータがおかしい
	public const int ERROR_20108 = -20108;
	//! ボスドラゴンの魂召喚に失敗した
	public const int ERROR_20109 = -20109;
	/// <summary>
	/// Declared right after ERROR_20109 under the boss dragon soul summon comment, and shares that
	/// block; its value is -20110.
	/// </summary>
	public const int ERROR_20110 = -20110;
	//! 精霊出現データがと違う
	public const int ERROR_20111 = -20111;
	//! 緊急精霊出現の時の精霊マスタデータが無い
	public const int ERROR_20112 = -20112;
	//! 緊急魂マスタデータが無い
	public const int ERROR_20113 = -20113;
	//! 緊急精霊出現時、daoｔs奥にデータが無い
	public const int ERROR_20114 = -20114;

	//! サーバー側のユーザ不正
	public const int ERROR_20300 = -20300;
	//! サーバー側のトークン不一致でタイトルに戻す
	public const int ERROR_20301 = -20301;
	//! 魂の残HP不一致でダイアログ
	public const int ERROR_20302 = -20302;
	//! 魂のHPが足りない
	public const int ERROR_20303 = -20303;
	//! スタミナが足りない
	public const int ERROR_20304 = -20304;
	//! 召喚回数でダメージとHPが整合性取れない
	public const int ERROR_20305 = -20305;
	//! わじゅ賞味期限切れ
	public const int ERROR_20306 = -20306;
	//! わじゅ保持数が足りない
	public const int ERROR_20307 = -20307;
	//! わじゅ使用タイプ異常
	public const int ERROR_20308 = -20308;
	//! わずの召喚に失敗した
	public const int ERROR_20309 = -20309;
	//! 未攻略エリアだから攻略できない
	public const int ERROR_20310 = -20310;
	//! 霊脈上限を超えてる
	public const int ERROR_20311 = -20311;
	//! スキルマスターIDが異常
	public const int ERROR_20312 = -20312;
	//! ダンジョンの使用魔法が足りない
	public const int ERROR_20313 = -20313;
	//! fend,ilterの使い方が違う
	public const int ERROR_20314 = -20314;
	//! スキル取得可能状態で呼ばれているのにfind_logスタックが0
	public const int ERROR_20315 = -20315;

	/// <summary>
	/// Sits alone between the 2031x run and the 2040x soul codes, at -20320; as a const int it is
	/// compiled into callers as the literal value, so changing it needs those callers rebuilt.
	/// </summary>
	public const int ERROR_20320 = -20320;
	//! 魂の情報が無い
	public const int ERROR_20400 = -20400;
	//! シェルが足りない
	public const int ERROR_20403 = -20403;
	//! 魔物の生存チェック
	public const int ERROR_20401 = -20401;

	//! ドラゴンのスキルが無い
	public const int ERROR_20519 = -20519;

	//! 精霊ストックが足りない
	public const int ERROR_20608 = -20608;

	//! ダンジョンIDが不正
	public const int ERROR_20614 = -20614;

	//! スキル基本効果保持数が足りない
	public const int ERROR_20702 = -20702;
	//! スキル基本効果のデータがおかしい
	public const int ERROR_20703 = -20703;
	//! スキル詳細効果のデータがおかしい
	public const int ERROR_20707 = -20707;
	/// <summary>
	/// Follows ERROR_20707 under the skill detail effect data comment, at -20708. The 207xx
	/// constants are declared out of numeric order, which has no effect on their values.
	/// </summary>
	public const int ERROR_20708 = -20708;
	//! スキルのゴルドが足りない
	public const int ERROR_20705 = -20705;
	//! わじゅのseed値が違う
	public const int ERROR_20701 = -20701;
	//! 同じスキルが存在しているか
	public const int ERROR_20706 = -20706;

	// SEED再ロード
	public const int ERROR_20814 = -20814;
	// SEED設定不整合
	public const int ERROR_20815 = -20815;
	// セッション切れ
	public const int ERROR_20816 = -20816;
	// ユーザー不整合
	public const int ERROR_20817 = -20817;
	// クエストサフィックス重複
	public const int ERROR_20818 = -20818;
	//! わじゅ使用タイプ異常
	public const int ERROR_20819 = -20819;
	//! わずの召喚に失敗した
	public const int ERROR_20820 = -20820;
	//! わじゅ賞味期限切れ
	public const int ERROR_20821 = -20821;

	// ユーザーIDがサーバのものと違います
	public const int ERROR_20901 = -20901;
	// アンロックのリクエストがレスポンスにならない
	public const int ERROR_20902 = -20902;
	// ユーザーの不正
	public const int ERROR_20904 = -20904;
	// トークンの不正
	public const int ERROR_20905 = -20905;
	// データ改ざん
	public const int ERROR_20906 = -20906;
	// エリア不整合
	public const int ERROR_20907 = -20907;
	// 宝箱の出現招待が不正
	public const int ERROR_20909 = -20909;
	// クエストの中のイベントを回収しているかのチェック
	public const int ERROR_20910 = -20910;
	// データ整合性チェック
	public const int ERROR_20911 = -20911;

	// ダンジョンのデータ化改ざん
	public const int ERROR_20913 = -20913;
	// 宝箱不整合
	public const int ERROR_20915 = -20915;

	//報酬のエラー
	public const int ERROR_20916 = -20916;
	/// <summary>
	/// Second of the reward error run that starts at ERROR_20916; -20916 to -20922 are seven
	/// consecutive codes.
	/// </summary>
	public const int ERROR_20917 = -20917;
	/// <summary>
	/// Reward error, -20918; the run under the reward comment steps by one per constant.
	/// </summary>
	public const int ERROR_20918 = -20918;
	/// <summary>
	/// Reward error, -20919, in the middle of the consecutive reward run.
	/// </summary>
	public const int ERROR_20919 = -20919;
	/// <summary>
	/// Reward error, -20920.
	/// </summary>
	public const int ERROR_20920 = -20920;
	/// <summary>
	/// Reward error, -20921. A caller testing for any reward error can check the range -20922 to
	/// -20916, because no other constant in this class falls inside it.
	/// </summary>
	public const int ERROR_20921 = -20921;
	/// <summary>
	/// Last of the reward run at -20922; no constant here holds -20923, and numbering picks up
	/// again at -20924.
	/// </summary>
	public const int ERROR_20922 = -20922;
	//見つけたエリアと宝箱がひもずいてない
	public const int ERRPR_20924 = -20924;
	//宝箱の不整合
	public const int ERROR_20925 = -20925;

	// ユーザーIDがサーバのものと違います
	public const int ERROR_21002 = -21002;
	// 不正ダンジョンチェック
	public const int ERROR_21005 = -21005;
	// モンスター不正
	public const int ERROR_21006 = -21006;
	// ユーザー不整合
	public const int ERROR_21101 = -21101;
	// トークン不整合
	public const int ERROR_21102 = -21102;
	// データ不整合
	public const int ERROR_21103 = -21103;
	// セッション不整合
	public const int ERROR_21104 = -21104;
	// ターン数改ざん
	public const int ERROR_21105 = -21105;
	// 戦闘ダメージアベレージの改ざん
	public const int ERROR_21107 = -21107;
	// スキルデータ改ざん
	public const int ERROR_21108 = -21108;
	// 年賀状の回収チェック
	public const int ERROR_21109 = -21109;
	// 宝箱データ改ざんチェック
	public const int ERROR_21110 = -21110;
	// バトルの組み合わせ数チェック
	public const int ERROR_21111 = -21111;
	// 戦闘データが違いました
	public const int ERROR_21201 = -21201;
	// セッション不整合
	public const int ERROR_21202 = -21202;
	// アドレスが不正
	public const int ERROR_21203 = -21203;
	// 魂の召喚に失敗している
	public const int ERROR_21204 = -21204;
	// モンスターは召喚しているか
	public const int ERROR_21206 = -21206;
	// 最小魂レベルではないか
	public const int ERROR_21207 = -21207;
	// 追加魂可能数は押し出れていないか
	public const int ERROR_21208 = -21208;
	// 通常魂数は押し出れていないか
	public const int ERROR_21209 = -21209;
	// 上限魂召喚数以下か
	public const int ERROR_21210 = -21210;
	// HP最小値以下か
	public const int ERROR_21212 = -21212;
	// 召喚回数最小値以下か
	public const int ERROR_21213 = -21213;
	// データが違いました
	public const int ERROR_21401 = -21401;
	// アドレスが不正
	public const int ERROR_21402 = -21402;
	// トレジャー回収チェック
	public const int ERROR_21404 = -21404;
	// 年賀状回収チェック
	public const int ERROR_21405 = -21405;
	// ユーザーが違います
	public const int ERROR_21501 = -21501;
	// セッションが違います
	public const int ERROR_21502 = -21502;
	// データが違います
	public const int ERROR_21503 = -21503;
	// データが違います
	public const int ERROR_21504 = -21504;
	// 魂召喚に失敗してますか
	public const int ERROR_21505 = -21505;
	// 所持できる魂の限界数を超ている
	public const int ERROR_21506 = -21506;
	// 上限を超えている
	public const int ERROR_21507 = -21507;
	// HPの最小値以下か
	public const int ERROR_21508 = -21508;
	// きちんと交代する魂がありません
	public const int ERROR_21510 = -21510;

	// 選択した魂に交代限界がないか
	public const int ERROR_21605 = -21605;
	// 倒した魂にゴールドが入っているか
	public const int ERROR_21701 = -21701;
	// 倒した魂の部分にアドレスが入っているか
	public const int ERROR_21702 = -21702;
	// 倒した魂が死んでるか
	public const int ERROR_21703 = -21703;
	// 倒した魂に経験値が入っているか
	public const int ERROR_21704 = -21704;
	// 外れたボスではないか
	public const int ERROR_21705 = -21705;
	// セッション切れ
	public const int ERROR_21800 = -21800;
	// 設定した場所に違うタイプの精霊がいます
	public const int ERROR_21801 = -21801;
	// アドレスが無い
	public const int ERROR_21900 = -21900;
	// 交代して取得したアドレスと合わない
	public const int ERROR_21901 = -21901;
	// 索敵LvのデータをSPRIT２に保存している
	public const int ERROR_21902 = -21902;

	/// <summary>
	/// Starts a block of seven 2022x and 2023x codes with no comment of their own; this one is
	/// -20220.
	/// </summary>
	public const int ERROR_20220 = -20220;
	/// <summary>
	/// -20229, declared before ERROR_20228, so this block is not in numeric order.
	/// </summary>
	public const int ERROR_20229 = -20229;
	/// <summary>
	/// -20230, which follows -20229 by value as well as by position.
	/// </summary>
	public const int ERROR_20230 = -20230;
	/// <summary>
	/// -20228, placed after -20230; declaration order has no effect on the values.
	/// </summary>
	public const int ERROR_20228 = -20228;
	/// <summary>
	/// -20232; no constant in this class holds -20231.
	/// </summary>
	public const int ERROR_20232 = -20232;
	/// <summary>
	/// -20233, one below ERROR_20232.
	/// </summary>
	public const int ERROR_20233 = -20233;
	/// <summary>
	/// -20234, the last of this block and its most negative value.
	/// </summary>
	public const int ERROR_20234 = -20234;

	//! ガチャの返って来た時
	public const int ERROR_22000 = -22000;
	//!魂の申請チェック
	public const int ERROR_22001 = -22001;
	//!最強のマスタデータが無い
	public const int ERROR_22002 = -22002;
	/// <summary>
	/// Last constant of the class at -22003, after the code under the missing strongest master data
	/// comment. The compiler accepts two constants with the same value, so a new code needs a
	/// number not already taken here.
	/// </summary>
	public const int ERROR_22003 = -22003;
}
