/// <summary>
/// チュートリアルの助っ人
/// [番号, 0:武器ID 1:武器レベル 2:キャラID 3:キャラレベル]
/// </summary>
public static class TutoData2
{
	/// <summary>チュートリアル戦闘のフレンドと同じ助っ人（ComTutorial.BATTLE_FRIEND_*）</summary>
	public static int[,] m_TutoHelperList = new int[,]
	{
		{ ComTutorial.BATTLE_FRIEND_WEAPON_ID, ComTutorial.BATTLE_FRIEND_WEAPON_LV, ComTutorial.BATTLE_FRIEND_CHARA_ID, ComTutorial.BATTLE_FRIEND_CHARA_LV },
		{ ComTutorial.BATTLE_FRIEND_WEAPON_ID, ComTutorial.BATTLE_FRIEND_WEAPON_LV, ComTutorial.BATTLE_FRIEND_CHARA_ID, ComTutorial.BATTLE_FRIEND_CHARA_LV },
	};
}
