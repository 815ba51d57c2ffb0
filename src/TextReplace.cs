//--------------------------------------------------------------
/// <summary>
/// 文字の置き換え
/// </summary>
//--------------------------------------------------------------

using System.Collections.Generic;

/// <summary>
/// Holds key and value pairs and substitutes each "{%key}" placeholder in a text with its value.
/// </summary>
public class TextReplace
{
    
    //--------------------------------------------------------------
    // メンバー変数
    //--------------------------------------------------------------
    private Dictionary<string, string> m_replaceList = new Dictionary<string, string>();

    //--------------------------------------------------------------
    // 定数
    //--------------------------------------------------------------
    
	public enum ReplaceKeyType
	{
		CURRENT_MONEY = 0,
		GET_MONEY,
		NEED_MONEY,
		CURRENT_POINT,
		NEED_POINT,
		CURRENT_MONTH,
		CURRENT_DAY,
		CURRENT_HOURS,
		LIVEHOUSE_EXP,
		SPECIFIC_ITEM,
		MISSION_TARGET_MONEY,
		MISSION_TARGET_COUNTER,
		MISSION_REMAIN_VALUE,
		MISSION_GET_MONEY,
		MISSION_USE_MONEY,
		MISSION_DO_TRAINING,
		MISSION_DO_LIVE,
		MISSION_ENT_CONTEST,
		FRIEND_NAME,
		TRAINING_NAME,
		GETCOMENT_COUNT,
		GETFRIEND_COUNT,
		ACCOUNT_NAME,
		ACCOUNT_PASS,
		CAMPAIGN_SERIAL,	// キャンペーンシリアル
		LEVEL,
		AP,
		RANKING,	// ランキング
		TOTAL,		// 受注総数
		TOTAL_MAX,	// 受注総数上限
		NAME,		// アイドルの名前
		
        key_type_count_max,
	};

    /// <summary>
    /// This array is indexed by the ReplaceKeyType value, so its order must follow the enum, and
    /// key_type_count_max has no entry and would index past the end. Keys match case-sensitively,
    /// so the LEVEL entry needs "{%Level}" in the text.
    /// </summary>
    private static string[] ReplaceKey = new string[]
    {
        "current_money",
        "get_money",
        "need_money",
        "current_point",
		"need_point",
		"current_month",
		"current_day",
		"current_hours",
		"livehouse_exp",
		"specific_item",
		"mission_target_money",
		"mission_target_counter",
		"mission_remain_value",
		"mission_get_money",
		"mission_use_money",
		"mission_do_training",
		"mission_do_live",
		"mission_ent_contest",
		"friend_name",
		"training_name",
		"getcoment_count",
		"getfriend_count",
		"account_name",
		"account_pass",
		"campaign_serial",
		"Level",
		"ap",
		"ranking",
		"total",
		"totalmax",
		"name"
    };
    
    
    //--------------------------------------------------------------
    // メンバー関数
    //--------------------------------------------------------------
    public TextReplace()
    {
        
    }
    
    // 置き換え設定
    public void SetParam(ReplaceKeyType key, object param)
    {
        // A later call with the same key overwrites the value, and a null param throws. The value
        // is escaped first, so a value "{%ap}" is stored as "{%%ap}". It is not matched as a
        // placeholder by other keys and comes out of Replace as "{%ap}".
        m_replaceList[ReplaceKey[(int)key]] = GetNotReplaceText(param.ToString());
    }
    public void SetParam(string key, object param)
    {
        m_replaceList[key] = GetNotReplaceText(param.ToString());
    }
    
    // 置き換え文字列削除
    public void RemoveParam(string key)
    {
        m_replaceList.Remove(key);
    }
    
    // 文字列置き換え
    public string Replace(string text)
    {
        string replaceString = text;
        
        // Keys with no placeholder in the text leave it unchanged, and placeholders whose key is
        // not set stay as written.
        foreach(KeyValuePair<string, string> keyValue in m_replaceList)
        {
            replaceString = replaceString.Replace(
                "{%" + keyValue.Key + "}",
                keyValue.Value
            );
        }
        
        // 文字だけ表示 -> {%と表示
        replaceString = replaceString.Replace("{%%", "{%");
        
        return replaceString;
    }
    
    public static string GetNotReplaceText( string text )
    {
        text = text.Replace("{%", "{%%");
        text = text.Replace("{#", "{##");
        text = text.Replace("{$", "{$$");  
        return text;
    }
    
}
