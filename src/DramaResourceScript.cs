//----------------------------------------------------------------------
// DramaResourceScript
// 大本のドラマシナリオファイル名一覧
//----------------------------------------------------------------------

using System.Collections.Generic;

/// <summary>
/// DramaResourceScript
/// </summary>
public static class DramaResourceScript
{
    private const string FILE_NAME = "Drama/DramaScriptFileList.bytes";

    private static nsDRAMA.ComLoadBase                  m_Load;
    private static nsDRAMA.ComLoadBase.EnLOAD_STATE     m_State     = nsDRAMA.ComLoadBase.EnLOAD_STATE.NONE;
    /// <summary>
    /// Maps each script label to "label:third column", and GetScriptFileName takes the first nine
    /// characters of that value.
    /// </summary>
    private static Dictionary< string, string >         m_List      = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Init()
    {
        // Ignored while a load is pending; otherwise the list is rebuilt and the load restarts.
        if( m_State != nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
            m_List = new Dictionary< string, string >();
            m_Load = new nsDRAMA.ComLoadBase();
            m_Load.ReqLoad( FILE_NAME, DramaDefine.RESOURCE_LOAD_ASSET_BUNDLE );

            m_List.Clear();

            m_State = nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT;
        }
    }

    /// <summary>
    /// PON処理
    /// </summary>
    public static bool Update()
    {
        if( m_State == nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
            // Returns false only while the loader is busy; it returns true after success, after
            // failure, or when Init never ran.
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

    /// <summary>
    /// List データセット
    /// </summary>
    private static bool SetData( string data )
    {
        string[] decode1st = data.Split( new char[]{ '\n' } );
        for( int i=1 ; i<decode1st.Length ; i++ ) // header is skip
        {
            string[] decode = decode1st[i].Split( new char[]{ ',' } );
            // Rows need a third column, because decode[2] is read. The key comes from column 1 and
            // column 0 is not used; "0,abc,defghijk" stores "abc" mapped to "abc:defghijk".
            if( decode.Length > 1 )
            {
                string name = string.Empty;
                name += decode[1];
                name += ":";
                name += decode[2];
                m_List[ decode[1] ] = name;
            }
        }
        return true;
    }

    /// <summary>
    /// ファイルリストの数取得
    /// </summary>
    public static int GetScriptListMax()
    {
        if( GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
        {
            return m_List.Count;
        }
        return 0;
    }

    /// <summary>
    /// ファイル名取得
    /// </summary>
    public static string GetScriptLabel( int idx )
    {
        if( GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
        {
            int cnt = 0;
            // The index follows the dictionary's key enumeration, and an idx below zero or past
            // the last key returns null.
            foreach( string name in m_List.Keys )
            {
                if( cnt == idx )
                {
                    return name;
                }
                cnt++;
            }
        }
        return null;
    }

    /// <summary>
    /// 詳細情報取得
    /// </summary>
    public static string GetScriptFileName( string label )
    {
        string ret = null;
        if( GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
        {
            if( m_List.TryGetValue( label, out ret ) )
            {
                // Keeps the first nine characters of the stored value, so "abc:defghijk" gives
                // "abc:defgh". A value shorter than nine characters makes Substring throw.
                return ret.Substring( 0, 9 );
            }
        }
        return ret;
    }
}
