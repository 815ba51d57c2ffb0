/// <summary>
/// 村マップの建物の定義
/// </summary>
public static class MapItemDefine
{
	// 建物の表示名（eBuildType 順）
	public static string[] m_BuildKindName = new string[]
	{
		"",					// NONE
		"平地",				// PLAIN
		"森",				// WOOD
		"岩場",				// STONE
		"骨塚",				// BONE
		"山",				// MOUNTAIN
		"水辺",				// WATER
		"撃鱗",				// SYMBOL
		"竜鱗",				// SCALE
		"楔",				// WEDGE
		"商会",				// FAC_COMMERCIAL
		"宿屋",				// FAC_INN
		"地質調査所",		// FAC_GEOLOGY
		"酒場",				// FAC_BAR
		"採石場",			// FAC_MINING
		"伐採場",			// FAC_FELLING
		"骨材場",			// FAC_BONE
		"体力の石像",		// FAC_STRENGTH_SCALE_HP
		"経験の像",			// FAC_STATUE_BATTLE_EXP
		"幸運の像",			// FAC_STATUE_ITEM_DROP
		"兵団訓練所",		// FAC_CORPS
		"縮小の石像",		// FAC_EMPTINESS
		"爆弾工房",			// FAC_PL_SKILL
		"資材工場",			// FAC_POW_MATERIAL
		"遠征所",			// FAC_EXPEDITION
		"鍛冶屋",			// FAC_BLACKSMITH
		"兵舎",				// FAC_UNIT_COST
		"物見櫓",			// FAC_SEARCH_DEVELOP
		"盾兵の訓練所",		// FAC_STRENGTH_SHIELD
		"剣兵の訓練所",		// FAC_STRENGTH_SWORD
		"斧兵の訓練所",		// FAC_STRENGTH_AXE
		"弓兵の訓練所",		// FAC_STRENGTH_BOW
		"鎚兵の訓練所",		// FAC_STRENGTH_HAMMER
		"街",				// TOWN
		"畑",				// FAC_FIELD_A
		"畑",				// FAC_FIELD_B
		"畑",				// FAC_FIELD_C
		"交易所",			// TRADE
	};
}
