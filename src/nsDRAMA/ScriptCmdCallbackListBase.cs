/*
 * Maps command names to ScriptCmdProcBase handlers and returns the handler for a name, or null
 * when the name was never registered.
 */
namespace nsDRAMA
{
using System.Collections.Generic;

/// <summary>
/// ScriptCmdCallbackリストベースクラス
/// </summary>
public class ScriptCmdCallbackListBase
{
    private Dictionary< string, ScriptCmdProcBase > m_list = new Dictionary<string, ScriptCmdProcBase>();


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ScriptCmdCallbackListBase()
    {

    }


    /// <summary>
    /// コマンド紐付け
    /// </summary>
    public void Regist( string key, ScriptCmdProcBase callback )
    {
        ScriptCmdProcBase info = null;
        // The first registration for a key wins, and any later registration with the same key is
        // ignored.
        if( m_list.TryGetValue( key, out info ) )
        {
            return;
        }
        m_list[key] = callback;
    }

    /// <summary>
    /// コマンドの流し込み処理取得
    /// </summary>
    public ScriptCmdProcBase GetScriptCmdProcBase( string key )
    {
        if( m_list.ContainsKey( key ) )
        {
            return m_list[key];
        }
        return null;
    }
}
}
