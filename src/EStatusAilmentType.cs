/// <summary>
/// Each value is the bit position of the member with the same name in EStatusAilmentType, so the
/// type bit is 1L &lt;&lt; (long)num. For example, DEATH is 31 and 1L &lt;&lt; 31. Members without
/// a value take the previous value plus one, so inserting a line renumbers everything after it.
/// </summary>
public enum EStatusAilmentNum
{
    INVINCIBLE = 0,         // 無敵
    NON_POISON,         // 毒無効
    NON_SLOW,           // 鈍足無効
    NON_STAN,           // 気絶無効
    NON_BACK,           // 後退無効
    POISON,             // 毒発動
    SLOW,               // 鈍足発動
    STAN,               // 気絶発動
    /// <summary>
    /// The explicit values interleave N and P variants: UP_HP_P is 18, UP_ATK_P is 19 and UP_DEF_P
    /// is 20. Order in the source is not numeric order.
    /// </summary>
    UP_ATK_N = 8,           // 攻撃力上昇(デバフ)
    UP_ATK_P = 19,           // 攻撃力上昇
    UP_DEF_N = 9,           // 防御力上昇(デバフ)
    UP_DEF_P = 20,           // 防御力上昇
    UP_HP_N = 10,            // 体力上昇（デバフ)
    UP_HP_P = 18,            // 体力上昇
    UP_ATT = 11,             // 攻属性強化(デバフ)
    UP_ASPEED,          // 攻撃速度上昇
    UP_MSPEED,          // 移動速度上昇
    UP_RANGE,           // 攻撃範囲増加
    UP_RECOVER_N,       // 自動回復増加
    UP_RECOVER_P = 21,       // 自動回復増加
    UP_WEIGHT = 16,          // 体重増加
    UP_BACK,            // 後退力強化
    DOWN_ATK_N = 22,           // 攻撃力下降(デバフ)
    DOWN_ATK_P,           // 攻撃力下降
    DOWN_DEF_N,           // 防御力下降(デバフ)
    DOWN_DEF_P,           // 防御力下降
    COUNT_DOWN,         // 出撃不可
    MINIMUM,            // ちび
    BERSERK,            // 狂乱
    NON_MINIMUM,        // ちび無効
    NON_BERSERK,        // 狂乱無効
    DEATH,              // 死亡
    NON_DEATH,          // 死亡無効
    IKKI,               // イッキ
    ZOMBIE,             // ゾンビ化
    NON_ZOMBIE,         // ゾンビ化無効
    HIDING,             // 地中
    PENET_TYPE,         // 貫通
    RANGE_TYPE,         // 遠距離
    SKILL_COST_UP,      // キャラコスト増加
    SKILL_COST_DOWN,    // キャラコスト減少
    POISON_NUM,         // 毒だめ
    NON_GRAVIDE,        // 妊娠無効
    NON_COUNT,          // 出撃不可状態無効
    RES_POISON,         // 毒状態時の解除
    HP_ATK_UP,          // 体力割合 攻撃力UP
    HP_DEF_UP,          // 体力割合 防御力UP
    KIND_KILLER,        // 対異キラー
    KIND_RESIST,        // 異属性耐性

    /// <summary>
    /// MAX is 49, one past KIND_RESIST. KNOCK_BACK and KNOCK_BACK_MOVE lie beyond it, so any count
    /// or loop bounded by MAX leaves them out.
    /// </summary>
    MAX,
    KNOCK_BACK = 62,        // 打たれ強さ
    KNOCK_BACK_MOVE = 63,   // 打たれ強さ 効果無効
}
/** ステータス異常ビット列 */
public enum EStatusAilmentType : long
{
    NONE = 0,
    INVINCIBLE = 1 << 0,         // 無敵
    NON_POISON = 1 << 1,         // 毒無効
    NON_SLOW = 1 << 2,         // 鈍足無効
    NON_STAN = 1 << 3,         // 気絶無効
    NON_BACK = 1 << 4,         // 後退無効
    POISON = 1 << 5,         // 毒発動
    SLOW = 1 << 6,         // 鈍足発動
    STAN = 1 << 7,         // 気絶発動
    UP_ATK_N = 1 << 8,          // 攻撃力上昇(デバフ)
    UP_ATK_P = 1 << 19,          // 攻撃力上昇
    UP_DEF_N = 1 << 9,          // 防御力上昇(デバフ)
    UP_DEF_P = 1 << 20,          // 防御力上昇
    DOWN_ATK_N = 1 << 22,          // 攻撃力下降(デバフ)
    DOWN_ATK_P = 1 << 23,          // 攻撃力下降
    DOWN_DEF_N = 1 << 24,          // 防御力下降(デバフ)
    DOWN_DEF_P = 1 << 25,          // 防御力下降
    UP_HP_N = 1 << 10,        // 体力上昇（デバフ)
    UP_HP_P = 1 << 18,        // 体力上昇
    UP_ATT = 1 << 11,       // 攻属性強化(デバフ)
    UP_ASPEED = 1 << 12,       // 攻撃速度上昇
    UP_MSPEED = 1 << 13,       // 移動速度上昇
    UP_RANGE = 1 << 14,       // 攻撃範囲増加
    UP_RECOVER_N = 1 << 15,        // 自動回復増加
    UP_RECOVER_P = 1 << 21,          // 自動回復増加
    UP_WEIGHT = 1 << 16,      // 体重増加
    UP_BACK = 1 << 17,       // 後退力強化
    COUNT_DOWN = 1 << 26,       // 出撃不可
    MINIMUM = 1 << 27,       // ちび
    BERSERK = 1 << 28,       // 狂乱
    NON_MINIMUM = 1 << 29,       // ちび無効
    NON_BERSERK = 1 << 30,       // 狂乱無効
    /// <summary>
    /// From bit 31 upward the shift must start from the long literal 1L. An int 1 &lt;&lt; 31 is
    /// negative and would sign-extend, setting every bit from 31 to 63.
    /// </summary>
    DEATH = 1L << 31,       // 死亡
    NON_DEATH = 1L << 32,       // 死亡無効
    IKKI = 1L << 33,       // イッキ
    ZOMBIE = 1L << 34,       // ゾンビ化
    NON_ZOMBIE = 1L << 35,       // ゾンビ化無効
    HIDING = 1L << 36,       // 地中
    PENET_TYPE = 1L << 37,       // 貫通
    RANGE_TYPE = 1L << 38,       // 遠距離
    SKILL_COST_UP = 1L << 39,       // キャラコスト増加
    SKILL_COST_DOWN = 1L << 40,       // キャラコスト減少
    POISON_NUM = 1L << 41,       // 毒だめ
    NON_GRAVIDE = 1L << 42,       // 妊娠無効
    NON_COUNT = 1L << 43,       // 出撃不可状態無効
    RES_POISON = 1L << 44,       // 毒状態時の解除
    HP_ATK_UP = 1L << 45,       // 体力割合 攻撃力UP
    HP_DEF_UP = 1L << 46,       // 体力割合 防御力UP
    KIND_KILLER = 1L << 47,       // 対異キラー
    KIND_RESIST = 1L << 48,       // 異属性耐性

    KNOCK_BACK = 1L << 62,     // 打たれ強さ
    /// <summary>
    /// Bit 63 is the sign bit, so this value equals long.MinValue and any combined mask that
    /// includes it is negative.
    /// </summary>
    KNOCK_BACK_MOVE = 1L << 63,     // 打たれ強さ 効果無効
}
