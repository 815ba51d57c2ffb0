using UnityEngine;

/// <summary>
/// 魂の種族のENUM.
/// </summary>
public enum ECharaType
{
    /// <summary>
    /// Values run from 0 in declaration order.
    /// </summary>
    NONE = 0,			// No man's land んー?
    HUMAN,              // 人間.     : 人間の魂.
    DRAGON,             // ドラゴン. : ドラゴン系の魂.
    BEAST,              // 獣.       : 獣系の魂.
    INSECT,             // 昆虫.     : 昆虫系の魂.
    /// <summary>
    /// FIRE (5) through TORCH (9) are the kinds marked special. NUM = 10.
    /// </summary>
    FIRE,               // 火.       : [特殊]
    WATER,              // 水.       : [特殊]
    TREE,               // 木.       : [特殊]
    EARTH,              // 土.       : [特殊]
    TORCH,              // 松明.     : [特殊]
    NUM,
}
