/*
 * Gives each item a fixed numeric ID through one enum. Every member has an explicit value, and the
 * members are grouped by name rather than sorted by number. A closing NUM member sits one above
 * the largest ID.
 */
using UnityEngine;
using System.Xml.Serialization;
using SelreVio;

/// <summary>
/// Each value is written out, so moving or inserting an entry never shifts another ID. The IDs are
/// sparse, for example 10005 is followed by 40001, so an eItemNo value cannot index a dense array
/// directly without first being mapped.
/// </summary>
public static class ItemDataDef
{
	// アイテム番号
    public enum eItemNo
    {
        // マジックストーン
        ITEM_MAG_STONE_DEF = 10001,
        ITEM_MAG_STONE_PC = 10002,
        ITEM_MAG_STONE_VITA = 10003,
        ITEM_MAG_STONE_IOS = 10004,
        ITEM_MAG_STONE_ANDROID = 10005,
        ITEM_40001 = 40001,
        ITEM_50001 = 50001,
        ITEM_50003 = 50003,
        ITEM_50004 = 50004,
        ITEM_50005 = 50005,
        ITEM_50006 = 50006,
        ITEM_60002 = 60002,
        ITEM_60003 = 60003,
        ITEM_60004 = 60004,
        ITEM_60005 = 60005,
        ITEM_60006 = 60006,
        ITEM_60007 = 60007,
        ITEM_60008 = 60008,
        ITEM_60009 = 60009,
        ITEM_60010 = 60010,
        ITEM_60011 = 60011,
        ITEM_60012 = 60012,
        ITEM_60013 = 60013,
        ITEM_60014 = 60014,
        ITEM_60015 = 60015,
        ITEM_60016 = 60016,
        ITEM_60022 = 60022,
        ITEM_60023 = 60023,
        ITEM_60024 = 60024,
        ITEM_60025 = 60025,
        ITEM_60026 = 60026,
        // ゲームマネー
        ITEM_MONEY = 100001,
        // 精錬素材
        ITEM_MATERIAL = 110001,
        /// <summary>
        /// ITEM_SCALE_BLACK is 29001, far smaller than the 110001 before it and the 100006 after
        /// it. A member's position in this list tells nothing about its numeric order, so anything
        /// that needs ascending IDs must sort by value.
        /// </summary>
        ITEM_SCALE_BLACK = 29001,
        ITEM_100006 = 100006,
        ITEM_100007 = 100007,
        ITEM_100008 = 100008,
        ITEM_100009 = 100009,
        ITEM_100010 = 100010,
        ITEM_130002 = 130002,
        ITEM_90017 = 90017,
        ITEM_90019 = 90019,
        ITEM_120002 = 120002,
        ITEM_120003 = 120003,
        ITEM_120004 = 120004,
        ITEM_120005 = 120005,
        ITEM_130001 = 130001,
        ITEM_70051 = 70051,
        ITEM_70050 = 70050,
        ITEM_70049 = 70049,
        ITEM_70048 = 70048,
        ITEM_70047 = 70047,
        ITEM_70046 = 70046,
        ITEM_40999 = 40999,
        ITEM_40998 = 40998,
        ITEM_90020 = 90020,
        ITEM_130003 = 130003,
        ITEM_130004 = 130004,
        ITEM_130005 = 130005,
        ITEM_41000 = 41000,
        ITEM_41001 = 41001,
        ITEM_41002 = 41002,
        ITEM_130006 = 130006,
        ITEM_60031 = 60031,
        ITEM_60032 = 60032,
        ITEM_60041 = 60041,
        ITEM_60042 = 60042,
        ITEM_60043 = 60043,
        ITEM_60044 = 60044,
        ITEM_60045 = 60045,
        ITEM_60051 = 60051,
        ITEM_60052 = 60052,
        ITEM_60053 = 60053,
        ITEM_60054 = 60054,
        ITEM_60055 = 60055,
        ITEM_120006 = 120006,
        
        ITEM_130007 = 130007,
        ITEM_130008 = 130008,
        ITEM_130009 = 130009,
        ITEM_120007 = 120007,
        ITEM_120008 = 120008,
        ITEM_60061 = 60061,
        ITEM_60062 = 60062,
        ITEM_60063 = 60063,
        ITEM_60064 = 60064,
        ITEM_130010 = 130010,
        ITEM_130011 = 130011,
        ITEM_130012 = 130012,
        ITEM_120009 = 120009,
        ITEM_130013 = 130013,
        /// <summary>
        /// NUM is 130014, one above the highest listed ID, 130013. Any new ID added above 130013
        /// would equal or pass NUM, so NUM has to be raised with it to keep every item below it.
        /// </summary>
        NUM = 130014,
    }
};
