using UnityEngine;

/// <summary>
/// 武器のENUM.
/// </summary>
public enum EWeaponKind : int
{
    AX = 0,
    SWORD,
    SHIELD,
    BOW,
    CANE,
    HAMMER,
    LANCE,
    /// <summary>
    /// LANCE is already 6, so NORMAL is the same value as LANCE. The values continue from 7 at
    /// ENEMY_01.
    /// </summary>
    NORMAL = 6,
    ENEMY_01,           // 敵0
    ENEMY_02,           // 敵1
    ENEMY_03,           // 敵2
    BOSS,               // 4個にしたらボスがゴリゴリ動いてビジュアル的にイヤな感じだったから
    OBJECT,             // ギミック系
    ENEMY_01_METAL,     // 神殺し金属
    ENEMY_01_MUSI,      // 闘いの戦話(のミニオン
    AX_P,               // 斧
    SWORD_P,            // 剣
    SHIELD_P,           // 盾(右手)
    BOW_P,              // 弓
    HAMMER_P,           // 槌
	/// <summary>
	/// MAX = 19, one past HAMMER_P.
	/// </summary>
	MAX                 // 武器の種類数
}
