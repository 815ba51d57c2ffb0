using UnityEngine;

/// <summary>
/// キャラの種類のENUM値.
/// </summary>
public enum ECharaKind
{
    NONE = 0,			// No man's land んー?
	MAN,				// 1:人間(男)
	WOMAN,				// 2:人間(女)
	/// <summary>
	/// ENEMY_START takes no value of its own: it is 3, and DRAGON shares it. A kind at or above 3
	/// is not human.
	/// </summary>
	ENEMY_START,		// 人間ではない
	DRAGON = ENEMY_START,		// 3:ドラゴン(仮
	HYDRA,				// 4:ヒドラ(仮
	GATEKEEPER,			// 5:門番(仮
	DINOSAUR,			// 6:古代種(仮
	/// <summary>
	/// Values continue by one from 7. The numbered comments stop at 6.
	/// </summary>
	INOPIG,				// いのぶた
	MOTHERPIG,			// ママぶた
	BEE,				// はちさん
	WOLF,				// おおかみ
	SAHAGIN,			// さはぎん
	SCORPION,			// さそり
	SPIDER,				// くも
	CYCLOPS,			// きょじん
	B_BOSS1,			// 斥候りゅう
	M_BOSS1,			// 森の主
	M_BOSS2,			// しろねこ
	M_BOSS3,			// 悪魔の侯爵
	M_BOSS4,			// カリフ
	M_BOSS5,			// ダルク
	PIRATES,			// 海賊団ガイコツ
	OBJECT,				// 各ギミック
    INSECT1,            // 虫サイズ１
    INSECT2,            // 虫サイズ２
    INSECT3,            // マンティス
    WORMS,              // ミミズ
    ANGLER,             // アンコウ
    RABBIT,             // うさぎ
    WORMS_L,            // ミミズサイズL
    INSECT1_L,          // 巨大虫サイズ１
    BEE_L,              // 巨大はちさん
    SCORPION_M,            // さそりサイズM
    SCORPION_L,            // さそりサイズL
    INOPIG_L,              // 巨大ぶた
    MOTHERPIG_L,            // 巨大おかあさんぶた
    WOLF_L,             // 巨大おおかみ
    CYCLOPS_L,          // 巨大きょじん
    ZIOROOT,            // じーおるーとさん
    BASIL,              // ばじる
    BEE_SOFT,        //蜂：ソフト
    SCORPION_SOFT,  //サソリ：ソフト
	/// <summary>
	/// MAX = 42. New kinds go just before it so earlier values stay fixed.
	/// </summary>
	MAX					// TOP OF MAX!!(祭り
}
