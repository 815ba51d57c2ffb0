/*
 * Loads a table that maps labels to ordered lists of drama IDs and returns them as DramaExecList
 * copies. DramaResourceExec follows the same Init, Update and GetLoadState cycle as the other
 * drama tables, and SetData parses each row. A caller gets a clone from GetInfoList and steps
 * through it with AddIdx until IsIdxEnd.
 */
using UnityEngine;

using System.Collections.Generic;


namespace nsDRAMA
{
/// <summary>
/// DramaExecList
/// </summary>
public class DramaExecList
{
    /// <summary>
    /// The two lists are parallel, so m_drama_st[i] is the state stored with m_drama_id[i]; m_idx
    /// is the current position.
    /// </summary>
    private List<string> m_drama_id;
    private List<int> m_drama_st;
    private int m_idx;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DramaExecList()
    {
        m_drama_id      = new List<string>();
        m_drama_st      = new List<int>();
        m_idx           = 0;
    }

    /// <summary>
    /// クローン処理
    /// </summary>
    public DramaExecList Clone()
    {
        // Unlike AnimeList.Clone, this copy keeps the current index.
        return new DramaExecList()
        {
            m_drama_id  = new List<string>( m_drama_id ),
            m_drama_st  = new List<int>( m_drama_st ),
            m_idx       = m_idx
        };
    }

    public void AddInfo(string drama_id, int state)
    {
        m_drama_id.Add(drama_id);
        m_drama_st.Add(state);
    }
    public int GetInfoNum()
    {
        return m_drama_id.Count;
    }
    public string GetDramaId(int idx = (-1))
    {
        // An index of -1 means the current position. An ID of "0" and an index past the end both
        // give null, so a null result alone does not tell the two apart.
        if( idx == (-1) ) { idx = m_idx; }
        if (GetInfoNum() > idx)
        {
            if( m_drama_id[idx] == "0" )
            {
                return null;
            }
            else
            {
                return m_drama_id[idx];
            }
        }
        return null;
    }
    public void ResetIdx()
    {
        m_idx = 0;
    }
    public void AddIdx()
    {
        // Stops at the count, where IsIdxEnd becomes true.
        if ( GetInfoNum() > m_idx )
        {
            m_idx++;
        }
    }
    public bool IsIdxEnd()
    {
        if( m_idx >= GetInfoNum()) { return true; }
        return false;
    }
}
}

/// <summary>
/// DramaResourceExec
/// </summary>
public static class DramaResourceExec
{
    // private
    private const string FILE_NAME = "Drama/DramaExecFileList.bytes";

    private static nsDRAMA.ComLoadBase                          m_Load;
    private static nsDRAMA.ComLoadBase.EnLOAD_STATE             m_State                 = nsDRAMA.ComLoadBase.EnLOAD_STATE.NONE;
    private static Dictionary< string, nsDRAMA.DramaExecList >  m_List                  = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Init()
    {
        // Ignored while a load is pending; otherwise the list is replaced and the load restarts.
        if( m_State != nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
            m_List  = new Dictionary< string, nsDRAMA.DramaExecList >();
            m_Load  = new nsDRAMA.ComLoadBase();
            m_Load.ReqLoad( FILE_NAME, DramaDefine.RESOURCE_LOAD_ASSET_BUNDLE );

            m_List.Clear();

            m_State                 = nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT;
        }
    }

    /// <summary>
    /// PON処理
    /// </summary>
    public static bool Update()
    {
        if( m_State == nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
            // Returns false only while waiting, and true after success or failure.
            if( !m_Load.IsLoaded() ) { return false; }

            if( m_Load.GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
            {
                SetData( m_Load.GetText() );
            }

            m_State = m_Load.GetLoadState();
            m_Load  = null;
        }

        return true;
    }

    /// <summary>
    /// ロード完了しているか
    /// </summary>
    public static bool IsLoaded()
    {
        return Update();
    }

    /// <summary>
    /// ロード状態取得
    /// </summary>
    public static nsDRAMA.ComLoadBase.EnLOAD_STATE GetLoadState()
    {
        Update();
        return m_State;
    }

    public static bool SetData( string data )
    {
        string[] decode1st = data.Split(new char[] { '\n' });
        for (int i = 1; i < decode1st.Length; i++) // header is skip
        {
            string[] decode = decode1st[i].Split(new char[] { ',' });
            int itemnum = decode.Length - 1;
            if ((itemnum > 0) && (decode[0] != string.Empty))
            {
                nsDRAMA.DramaExecList list = new nsDRAMA.DramaExecList();
                // Column 0 is the label, the last column is never read, and empty columns are
                // skipped; "k,a,,b,x" gives ["a","b"]. Every entry gets state -1.
                for( int j=1 ; j<itemnum ; j++ )
                {
                    if( (decode[j] != null)&&(decode[j] != string.Empty) )
                    {
                        list.AddInfo( decode[j], -1 );
                    }
                }
                // A repeated label replaces the earlier list.
                m_List[decode[0]] = list;
            }
        }
        return true;
    }

    /// <summary>
    /// Labelからファイル名を取得する
    /// </summary>
    public static nsDRAMA.DramaExecList GetInfoList( string label )
    {
        nsDRAMA.DramaExecList ret = null;

        // Returns null while loading, after an error, or for a missing label; otherwise it returns
        // a clone whose index starts at 0.
        if( GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
        {
            if( !m_List.TryGetValue( label, out ret ) ) { return null; }
        }
        if( ret == null ) { return null; }
        return ret.Clone();
    }

    /// <summary>
    /// Labelからファイル名の数を取得する
    /// </summary>
    public static int GetAnimeListNum( string label )
    {
        nsDRAMA.DramaExecList list = GetInfoList( label );
        if( list != null )
        {
            // Counts IDs on a new clone, so each call copies the list.
            return list.GetInfoNum();
        }
        return 0;
    }
}
