/*
 * Loads a comma-separated character table in the background and answers lookups on it. Init starts
 * the load through ComLoadBase. Update polls the load and, on success, parses the text into m_List
 * keyed by each row's first column. Every query first calls GetLoadState, which polls again, and
 * returns null or false until the state is COMP. A failed load leaves the state at its error value
 * and the list empty.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// DramaResource2DChara
/// </summary>
public static class DramaResource2DChara
{
    // private
    private const string FILE_NAME = "Drama/Drama2DCharaList.bytes";

    /// <summary>
    /// Non-null only between Init and the poll that sees the load finish; Update drops it
    /// afterwards.
    /// </summary>
    private static nsDRAMA.ComLoadBase                  m_Load;
    private static nsDRAMA.ComLoadBase.EnLOAD_STATE     m_State                 = nsDRAMA.ComLoadBase.EnLOAD_STATE.NONE;
    private static Dictionary< string, string[] >       m_List                  = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Init()
    {
        // Calling Init while a load is pending does nothing; after a finished or failed load it
        // discards the old list and loads again.
        if( m_State != nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
            m_List  = new Dictionary< string, string[] >();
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
        // Returns false only while waiting; once finished it returns true even after an error, and
        // also when Init never ran (state NONE).
        if( m_State == nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
            if( !m_Load.IsLoaded() ) { return false; }

            if( m_Load.GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
            {
                SetData( m_Load.GetText() );
            }

            // The loader's final state (COMP, INIT_ERR or LOAD_ERR) is kept, so later calls skip
            // this branch.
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

    /// <summary>
    /// List データセット
    /// </summary>
    private static bool SetData( string data )
    {
        string[] decode1st = data.Split( new char[]{ '\n' } );
        for( int i=1 ; i<decode1st.Length ; i++ ) // header is skip
        {
            // Rows with an empty first column are skipped, and a repeated label replaces the
            // earlier row; the whole row, label included, is stored.
            string[] decode = decode1st[i].Split( new char[]{ ',' } );
            if( (decode.Length > 0)&&(decode[0] != string.Empty) )
            {
                m_List[ decode[0] ] = decode;
            }
        }
        return true;
    }

    /// <summary>
    /// Labelから2Dキャラファイル名か調べる
    /// </summary>
    public static bool Is2DChara( string label )
    {
        if( (GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP)&&m_List.ContainsKey( label ) )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 指定したLabelの中のラベルリストを返す
    /// </summary>
    public static string[] GetLabelList( string label )
    {
        string[] ret = null;
        if( GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
        {
            string[] check; if( !m_List.TryGetValue( label, out check ) ){ return ret; }
            // Copies columns 1 through Length-2, leaving out the label and the last column;
            // "hero,a,b,c" gives ["a","b"].
            ret = new string[check.Length-2];
            for( int i=0 ; i<ret.Length ; i++ )
            {
                ret[i] = check[i+1];
            }
        }
        return ret;
    }

    /// <summary>
    /// 指定したLabelの中のファイル名リストを返す
    /// </summary>
    public static string[] GetFileList( string label )
    {
        string[] ret = null;
        if( GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
        {
            string[] check; if( !m_List.TryGetValue( label, out check ) ){ return ret; }
            ret = new string[check.Length-2];
            for( int i=0 ; i<ret.Length ; i++ )
            {
                // Uses the same column range as GetLabelList but prefixes each entry with the
                // label: "hero,a,b,c" gives ["hero_a","hero_b"].
                ret[i] = check[0] + "_" + check[i+1];
            }
        }
        return ret;
    }

    /// <summary>
    /// キーリストを返す
    /// </summary>
    public static string[] GetKeyList()
    {
        // Reads m_List without checking the load state, so it returns an empty array while loading
        // and throws if Init never ran.
        string[] ret = new string[ m_List.Count ];
        m_List.Keys.CopyTo( ret, 0 );
        return ret;
    }
}
