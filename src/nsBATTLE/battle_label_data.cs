namespace nsBATTLE {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class battle_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eBATTLE_LABEL_DATA : short {
		/// <summary>
		/// Every label group restarts at 0, so many names share a value; Enum.ToString and
		/// Enum.Parse by value cannot tell them apart.
		/// </summary>
		LABEL_BATTLE_ARENA_HP_LF_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_ARENA_HP_LF_00E,			// ラベルの終了オフセット
		LABEL_BATTLE_ARENA_HP_LF_01S,			// ラベルの開始オフセット
		LABEL_BATTLE_ARENA_HP_LF_01E,			// ラベルの終了オフセット

		/// <summary>
		/// Restarts at 0, equal to LABEL_BATTLE_ARENA_HP_LF_00S.
		/// </summary>
		LABEL_BATTLE_ARENA_HP_L_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_ARENA_HP_L_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_ARENA_HP_RF_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_ARENA_HP_RF_00E,			// ラベルの終了オフセット
		LABEL_BATTLE_ARENA_HP_RF_01S,			// ラベルの開始オフセット
		LABEL_BATTLE_ARENA_HP_RF_01E,			// ラベルの終了オフセット

		LABEL_BATTLE_ARENA_HP_R_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_ARENA_HP_R_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_BONUS_ACHIEVE_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_ACHIEVE_00E,			// ラベルの終了オフセット

		/// <summary>
		/// This group has no E00 or E02; the values run S00 = 0, S01 = 1, E01 = 2, S02 = 3.
		/// </summary>
		LABEL_BATTLE_BONUS_BLUE_S00 = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_BLUE_S01,			// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_BLUE_E01,			// ラベルの終了オフセット
		LABEL_BATTLE_BONUS_BLUE_S02,			// ラベルの開始オフセット

		LABEL_BATTLE_BONUS_GREEN_S00 = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_GREEN_S01,			// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_GREEN_E01,			// ラベルの終了オフセット
		LABEL_BATTLE_BONUS_GREEN_S02,			// ラベルの開始オフセット

		LABEL_BATTLE_BONUS_RAID_S00 = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_RAID_S01,			// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_RAID_E01,			// ラベルの終了オフセット
		LABEL_BATTLE_BONUS_RAID_S02,			// ラベルの開始オフセット

		LABEL_BATTLE_BONUS_RED_S00 = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_RED_S01,				// ラベルの開始オフセット
		LABEL_BATTLE_BONUS_RED_E01,				// ラベルの終了オフセット
		LABEL_BATTLE_BONUS_RED_S02,				// ラベルの開始オフセット

		/// <summary>
		/// Six start/end pairs give S00 = 0 up to E05 = 11.
		/// </summary>
		LABEL_BATTLE_COST_RETURN_S00 = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_COST_RETURN_E00,			// ラベルの終了オフセット
		LABEL_BATTLE_COST_RETURN_S01,			// ラベルの開始オフセット
		LABEL_BATTLE_COST_RETURN_E01,			// ラベルの終了オフセット
		LABEL_BATTLE_COST_RETURN_S02,			// ラベルの開始オフセット
		LABEL_BATTLE_COST_RETURN_E02,			// ラベルの終了オフセット
		LABEL_BATTLE_COST_RETURN_S03,			// ラベルの開始オフセット
		LABEL_BATTLE_COST_RETURN_E03,			// ラベルの終了オフセット
		LABEL_BATTLE_COST_RETURN_S04,			// ラベルの開始オフセット
		LABEL_BATTLE_COST_RETURN_E04,			// ラベルの終了オフセット
		LABEL_BATTLE_COST_RETURN_S05,			// ラベルの開始オフセット
		LABEL_BATTLE_COST_RETURN_E05,			// ラベルの終了オフセット

		LABEL_BATTLE_CUT_BOSS2_00S = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_CUT_BOSS2_00E,				// ラベルの終了オフセット

		/// <summary>
		/// The 01 pair is nested inside 00: 00S = 0, 01S = 1, 01E = 2, 00E = 3.
		/// </summary>
		LABEL_BATTLE_CUT_BOSS3_00S = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_CUT_BOSS3_01S,				// ラベルの開始オフセット
		LABEL_BATTLE_CUT_BOSS3_01E,				// ラベルの終了オフセット
		LABEL_BATTLE_CUT_BOSS3_00E,				// ラベルの終了オフセット

		LABEL_BATTLE_CUT_BOSS_00S = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_CUT_BOSS_00E,				// ラベルの終了オフセット

		LABEL_BATTLE_CUT_FAILED_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_CUT_FAILED_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_CUT_RAID_ATTACK2_00S = 0,	// ラベルの開始オフセット
		LABEL_BATTLE_CUT_RAID_ATTACK2_00E,		// ラベルの終了オフセット

		LABEL_BATTLE_CUT_RAID_ATTACK_00S = 0,	// ラベルの開始オフセット
		LABEL_BATTLE_CUT_RAID_ATTACK_00E,		// ラベルの終了オフセット

		LABEL_BATTLE_CUT_RAID_FIND2_00S = 0,	// ラベルの開始オフセット
		LABEL_BATTLE_CUT_RAID_FIND2_00E,		// ラベルの終了オフセット

		LABEL_BATTLE_CUT_RAID_FIND_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_CUT_RAID_FIND_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_CUT_READY_00S = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_CUT_READY_00E,				// ラベルの終了オフセット

		LABEL_BATTLE_CUT_SKIL_00S = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_CUT_SKIL_00E,				// ラベルの終了オフセット

		LABEL_BATTLE_CUT_TIMEUP_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_CUT_TIMEUP_00E,				// ラベルの終了オフセット

		LABEL_BATTLE_CUT_VICTORY_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_CUT_VICTORY_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_DROP_OK_00S = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_DROP_OK_00E,				// ラベルの終了オフセット

		LABEL_BATTLE_GEKI_CST_BOOST_S00 = 0,	// ラベルの開始オフセット
		LABEL_BATTLE_GEKI_CST_BOOST_E00,		// ラベルの終了オフセット

		LABEL_BATTLE_GEKI_CST_MAX_S00 = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_GEKI_CST_MAX_E00,			// ラベルの終了オフセット

		LABEL_BATTLE_GEKI_EFF_S00 = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_GEKI_EFF_E00,				// ラベルの終了オフセット
		LABEL_BATTLE_GEKI_EFF_S01,				// ラベルの開始オフセット
		LABEL_BATTLE_GEKI_EFF_E01,				// ラベルの終了オフセット

		LABEL_BATTLE_HP_BAR_S00 = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_HP_BAR_E00,				// ラベルの終了オフセット

		LABEL_BATTLE_LOADING_S00 = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_LOADING_E00,				// ラベルの終了オフセット
		LABEL_BATTLE_LOADING_S01,				// ラベルの開始オフセット
		LABEL_BATTLE_LOADING_E01,				// ラベルの終了オフセット
		LABEL_BATTLE_LOADING_S02,				// ラベルの開始オフセット
		LABEL_BATTLE_LOADING_E02,				// ラベルの終了オフセット

		LABEL_BATTLE_PANEL_SEL_EFF_S00 = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_PANEL_SEL_EFF_E00,			// ラベルの終了オフセット
		LABEL_BATTLE_PANEL_SEL_EFF_S01,			// ラベルの開始オフセット
		LABEL_BATTLE_PANEL_SEL_EFF_E01,			// ラベルの終了オフセット

		LABEL_BATTLE_RARE_EF_S00 = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_RARE_EF_E00,				// ラベルの終了オフセット

		LABEL_BATTLE_SKIL_BAR_S00 = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_SKIL_BAR_E00,				// ラベルの終了オフセット

		LABEL_BATTLE_SKIL_SEL_EFF_S00 = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_SKIL_SEL_EFF_E00,			// ラベルの終了オフセット

		LABEL_BATTLE_START_S00 = 0,				// ラベルの開始オフセット
		LABEL_BATTLE_START_E00,					// ラベルの終了オフセット
		LABEL_BATTLE_START_S01,					// ラベルの開始オフセット
		LABEL_BATTLE_START_E01,					// ラベルの終了オフセット
		LABEL_BATTLE_START_S02,					// ラベルの開始オフセット
		LABEL_BATTLE_START_E02,					// ラベルの終了オフセット

		LABEL_BATTLE_START_PC_S00 = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_START_PC_E00,				// ラベルの終了オフセット
		LABEL_BATTLE_START_PC_S01,				// ラベルの開始オフセット
		LABEL_BATTLE_START_PC_E01,				// ラベルの終了オフセット
		LABEL_BATTLE_START_PC_S02,				// ラベルの開始オフセット
		LABEL_BATTLE_START_PC_E02,				// ラベルの終了オフセット

		LABEL_BATTLE_TOTAL_DM_BOS_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_TOTAL_DM_BOS_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_TOTAL_DM_EFF_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_TOTAL_DM_EFF_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_TOTAL_DM_SK1B_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_TOTAL_DM_SK1B_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_TOTAL_DM_SK1_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_TOTAL_DM_SK1_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_TOTAL_DM_SK2B_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_TOTAL_DM_SK2B_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_TOTAL_DM_SK2_00S = 0,		// ラベルの開始オフセット
		LABEL_BATTLE_TOTAL_DM_SK2_00E,			// ラベルの終了オフセット

		LABEL_BATTLE_TO_CORPS_00S = 0,			// ラベルの開始オフセット
		LABEL_BATTLE_TO_CORPS_00E,				// ラベルの終了オフセット
	};
}} // namespace nsBATTLE

