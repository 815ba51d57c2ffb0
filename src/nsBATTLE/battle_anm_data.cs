using UnityEngine;

namespace nsBATTLE {
	/// <summary>
	/// AnmList order must match eBATTLE_ANM_DATA, since each ID indexes the list. Adding or
	/// removing a path means renumbering the IDs after it.
	/// </summary>
	public static class battle_anm_data {

	/* アニメーションリスト */
	public static string[] AnmList = 
	{
		"2D/Animation/battle_arena_hp_l",	//!< 勝敗HPL
		"2D/Animation/battle_arena_hp_lf",	//!< 勝敗HPLF
		"2D/Animation/battle_arena_hp_r",	//!< 勝敗HPR
		"2D/Animation/battle_arena_hp_rf",	//!< 勝敗HPRF
		"2D/Animation/battle_bonus_achieve",	//!< CBonusListの達成アニメ
		"2D/Animation/battle_bonus_blue",	//!< crystal
		"2D/Animation/battle_bonus_green",	//!< stamina
		"2D/Animation/battle_bonus_raid",	//!< raid
		"2D/Animation/battle_bonus_red",	//!< friendship
		"2D/Animation/battle_cost_return",	//!< 究極スキルレベルMAX成功
		"2D/Animation/battle_cut_boss",	//!< ボス生成
		"2D/Animation/battle_cut_boss2",	//!< ボス生成ループ
		"2D/Animation/battle_cut_boss3",	//!< ボス生成固定
		"2D/Animation/battle_cut_failed",	//!< 失敗
		"2D/Animation/battle_cut_raid_attack",	//!< レイド発生
		"2D/Animation/battle_cut_raid_attack2",	//!< レイド発生Ex
		"2D/Animation/battle_cut_raid_find",	//!< レイド発見
		"2D/Animation/battle_cut_raid_find2",	//!< レイド発見Ex
		"2D/Animation/battle_cut_ready",	//!< ゲーム開始前準備
		"2D/Animation/battle_cut_skil",	//!< 究極スキル発動
		"2D/Animation/battle_cut_timeup",	//!< タイムアップ
		"2D/Animation/battle_cut_victory",	//!< バトル成功
		"2D/Animation/battle_drop_ok",	//!< ドロップ上昇
		"2D/Animation/battle_geki_cst_boost",	//!< ドロップ上昇
		"2D/Animation/battle_geki_cst_max",	//!< ドロップ上昇
		"2D/Animation/battle_geki_eff",	//!< スキル
		"2D/Animation/battle_hp_bar",	//!< 体力バー
		"2D/Animation/battle_loading",	//!< loading
		"2D/Animation/battle_panel_sel_eff",	//!< 餌エフェクト
		"2D/Animation/battle_rare_ef",	//!< レアリティエフェクト
		"2D/Animation/battle_skil_bar",	//!< スキルバー
		"2D/Animation/battle_skil_sel_eff",	//!< 餌エフェクト
		"2D/Animation/battle_start",	//!< ソシャゲ演出
		"2D/Animation/battle_start_pc",	//!< 家ゲー演出
		"2D/Animation/battle_total_dm_bos",	//!< トータルダメージ
		"2D/Animation/battle_total_dm_eff",	//!< トータルダメージ
		"2D/Animation/battle_total_dm_sk1",	//!< トータルダメージ
		"2D/Animation/battle_total_dm_sk1b",	//!< トータルダメージ
		"2D/Animation/battle_total_dm_sk2",	//!< トータルダメージ
		"2D/Animation/battle_total_dm_sk2b",	//!< トータルダメージ
		"2D/Animation/battle_to_corps",	//!< 敵カットイン演出
	};


	/* アニメーションID */
	public enum eBATTLE_ANM_DATA : short
	{
		/// <summary>
		/// IDs must stay dense from 0 and in the same order as AnmList.
		/// </summary>
		ANM_ID_BATTLE_ARENA_HP_L					=	0, //!< 勝敗HPL
		ANM_ID_BATTLE_ARENA_HP_LF					=	1, //!< 勝敗HPLF
		ANM_ID_BATTLE_ARENA_HP_R					=	2, //!< 勝敗HPR
		ANM_ID_BATTLE_ARENA_HP_RF					=	3, //!< 勝敗HPRF
		ANM_ID_BATTLE_BONUS_ACHIEVE					=	4, //!< CBonusListの達成アニメ
		ANM_ID_BATTLE_BONUS_BLUE					=	5, //!< crystal
		ANM_ID_BATTLE_BONUS_GREEN					=	6, //!< stamina
		ANM_ID_BATTLE_BONUS_RAID					=	7, //!< raid
		ANM_ID_BATTLE_BONUS_RED						=	8, //!< friendship
		ANM_ID_BATTLE_COST_RETURN					=	9, //!< 究極スキルレベルMAX成功
		ANM_ID_BATTLE_CUT_BOSS						=	10, //!< ボス生成
		ANM_ID_BATTLE_CUT_BOSS2						=	11, //!< ボス生成ループ
		ANM_ID_BATTLE_CUT_BOSS3						=	12, //!< ボス生成固定
		ANM_ID_BATTLE_CUT_FAILED					=	13, //!< 失敗
		ANM_ID_BATTLE_CUT_RAID_ATTACK				=	14, //!< レイド発生
		ANM_ID_BATTLE_CUT_RAID_ATTACK2				=	15, //!< レイド発生Ex
		ANM_ID_BATTLE_CUT_RAID_FIND					=	16, //!< レイド発見
		ANM_ID_BATTLE_CUT_RAID_FIND2				=	17, //!< レイド発見Ex
		ANM_ID_BATTLE_CUT_READY						=	18, //!< ゲーム開始前準備
		ANM_ID_BATTLE_CUT_SKIL						=	19, //!< 究極スキル発動
		ANM_ID_BATTLE_CUT_TIMEUP					=	20, //!< タイムアップ
		ANM_ID_BATTLE_CUT_VICTORY					=	21, //!< バトル成功
		ANM_ID_BATTLE_DROP_OK						=	22, //!< ドロップ上昇
		ANM_ID_BATTLE_GEKI_CST_BOOST				=	23, //!< ドロップ上昇
		ANM_ID_BATTLE_GEKI_CST_MAX					=	24, //!< ドロップ上昇
		ANM_ID_BATTLE_GEKI_EFF						=	25, //!< スキル
		ANM_ID_BATTLE_HP_BAR						=	26, //!< 体力バー
		ANM_ID_BATTLE_LOADING						=	27, //!< loading
		ANM_ID_BATTLE_PANEL_SEL_EFF					=	28, //!< 餌エフェクト
		ANM_ID_BATTLE_RARE_EF						=	29, //!< レアリティエフェクト
		ANM_ID_BATTLE_SKIL_BAR						=	30, //!< スキルバー
		ANM_ID_BATTLE_SKIL_SEL_EFF					=	31, //!< 餌エフェクト
		ANM_ID_BATTLE_START							=	32, //!< ソシャゲ演出
		ANM_ID_BATTLE_START_PC						=	33, //!< 家ゲー演出
		ANM_ID_BATTLE_TOTAL_DM_BOS					=	34, //!< トータルダメージ
		ANM_ID_BATTLE_TOTAL_DM_EFF					=	35, //!< トータルダメージ
		ANM_ID_BATTLE_TOTAL_DM_SK1					=	36, //!< トータルダメージ
		ANM_ID_BATTLE_TOTAL_DM_SK1B					=	37, //!< トータルダメージ
		ANM_ID_BATTLE_TOTAL_DM_SK2					=	38, //!< トータルダメージ
		ANM_ID_BATTLE_TOTAL_DM_SK2B					=	39, //!< トータルダメージ
		ANM_ID_BATTLE_TO_CORPS						=	40, //!< 敵カットイン演出
		/// <summary>
		/// Equals AnmList.Length (41); use it for counts and bounds, never as an animation.
		/// </summary>
		ANM_ID_TERMINAL								=	41
	};


		} // battle_anm_data
} // nsBATTLE
