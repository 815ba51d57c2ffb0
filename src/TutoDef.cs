/*
 * Numbers the tutorial steps and the groups they belong to. It uses two int enums, and one of them
 * also holds battle tutorial row numbers.
 */
using UnityEngine;
using SelreVio;

public static class TutoDef
{	
	public enum eTutoId		: int
	{
		NONE = 0,		//なし
		LOGIN_00,
		LOGIN_01,
		LOGIN_02,
		LOGIN_03,
		LOGIN_04,
		SOLO_01,
		BLACKSMITH_01,
		BLACKSMITH_02,
		BLACKSMITH_03,
		ORGANIZATION_01,
		ORGANIZATION_02,
		SOLO_02,
		SOLO_03,
		WRATH_01,
		CONSTRUCTION_01,
		EXPLOITATION_01,
		BAR_01,
		BAR_02,
		BAR_03,
		CONTRACT_01,
		CONTRACT_02,
		SOLO_04,
		SOLO_05,
		CONSTRUCTION_02,
		CONSTRUCTION_03,
		SOLO_06,
		ENHANCE_01,
		ENHANCE_02,
		SOLO_07,
		ENHANCE_03,
		ENHANCE_04,
		SOLO_08,
		EXPEDITION_01,
		EXPEDITION_02,
		EXPEDITION_03,
		SOLO_09,
		INN_01,
		INN_02,
		INN_03,
		SOLO_10,
		UNION_03,
		UNION_04,
		SOLO_11,
		UNION_01,
		UNION_02,
		ECLIPSE_01,
		WEDGE_01,
		WEDGE_02,
		WEDGE_03,
		BAR_04,
		SCALE_01,
		ENHANCE_05,
		LVUP_01,
		
		NUM,

		// バトルのチュートリアル(ComTutorial.TutoList の行番号)
		BASIC = 0,			// 基本(1-1)
		/// <summary>
		/// These battle values reuse numbers held by the tutorial IDs above. BASIC 0 equals NONE,
		/// BOSS 1 equals LOGIN_00, ARENA 6 equals SOLO_01, BOSS_BATTLE2 11 equals ORGANIZATION_02
		/// and BOSS_SUCCESS 12 equals SOLO_02. Because of this, a switch over eTutoId cannot list
		/// both names of a pair as cases.
		/// </summary>
		BOSS = 1,			// ボス(1-10)
		ARENA = 6,			// アリーナ(2-5)
		BOSS_BATTLE2 = 11,	// 巨神兵(敗北)
		BOSS_SUCCESS = 12,	// 巨神兵(勝利)
	}
	
	public enum eGroupId	: int
	{
		NONE = 0,
		LOGIN,
		SOLO,
		TITLE,
		VILLAGE,
		INN,
		ENHANCE,
		UNION,
		BLACKSMITH,
		BAR,
		CONTRACT,
		EXPEDITION,
		NUM,
	}
}
