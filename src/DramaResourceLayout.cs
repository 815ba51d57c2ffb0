/*
 * Loads the layout path table and turns its rows into UnitLayoutPath entries keyed by label, which
 * CreateLayout in Drama2DResource looks up. Loading uses the shared Init, Update and GetLoadState
 * cycle on ComLoadBase. Rows starting with PATH set directory prefixes that later rows use until
 * the next PATH row.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// DramaResourceLayout
/// </summary>
public static class DramaResourceLayout
{
    // private
    private const string FILE_NAME             = "Drama/DramaLayoutFileList.bytes";

    private static nsDRAMA.ComLoadBase                                      m_Load;
    private static nsDRAMA.ComLoadBase.EnLOAD_STATE                         m_State             = nsDRAMA.ComLoadBase.EnLOAD_STATE.NONE;
    private static Dictionary< string, nsComDisp2DScreen.UnitLayoutPath >   m_List              = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Init()
    {
        // Ignored while a load is pending, so a second Init cannot replace the loader mid-load.
        if( m_State != nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
            // データ用意
            m_List  = new Dictionary< string, nsComDisp2DScreen.UnitLayoutPath >();
            m_Load  = new nsDRAMA.ComLoadBase();
            m_Load.ReqLoad( FILE_NAME, DramaDefine.RESOURCE_LOAD_ASSET_BUNDLE );

            // データセット
            m_List.Clear();

            // ステータス変更
            m_State                 = nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT;
        }
    }

    /// <summary>
    /// PON処理
    /// </summary>
    public static bool Update()
    {
        if (m_State == nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT)
        {
            // Returns false only while waiting; it returns true after success or failure.
            if (!m_Load.IsLoaded()) { return false; }
            
            if (m_Load.GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP)
            {
                SetData( m_Load.GetText() );
            }

            m_State = m_Load.GetLoadState();
            m_Load = null;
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
        // The prefixes start empty, so rows before the first PATH row use their columns unchanged.
        string path = string.Empty;
        string path_uv = string.Empty;
        string path_tex = string.Empty;

        string[] decode1st = data.Split( new char[]{ '\n' } );
        for( int i=1 ; i<decode1st.Length ; i++ ) // header is skip
        {
            string[] decode = decode1st[i].Split( new char[]{ ',' } );
            if( (decode.Length > 0)&&(decode[0] != string.Empty) )
            {
                // 初期化コマンドの場合
                if( decode[0] == "PATH" )
                {
                    // A PATH row needs four columns, and its prefixes apply to every following row
                    // until the next PATH row.
                    path     = decode[1];
                    path_uv  = decode[2];
                    path_tex = decode[3];
                }

                // そうでない場合
                else
                {
                    // テクスチャUVデータの作成
                    nsComDisp2DScreen.TexUVPath[] tex_uv = null;
                    // Pairs begin at column 2, so the count is length - 2.
                    int tex_uv_num = decode.Length - 2;
                    if( tex_uv_num > 0 )
                    {
                        // Integer halving drops an unpaired last column. After "PATH,L/,U/,T/",
                        // the row "btn,b,u1,t1" gives layout "L/b" and one pair ("U/u1","T/t1"),
                        // while "btn,b" leaves tex_uv null.
                        tex_uv = new nsComDisp2DScreen.TexUVPath[ tex_uv_num/2 ];
                        for( int j=0 ; j<(tex_uv_num/2) ; j++ )
                        {
                            tex_uv[j] = new nsComDisp2DScreen.TexUVPath( path_uv + decode[2+j*2], path_tex + decode[3+j*2] );
                        }
                    }

                    // A later row with the same label replaces this entry.
                    m_List[ decode[0] ] = new nsComDisp2DScreen.UnitLayoutPath( path + decode[1], tex_uv );
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Labelから格納されている構造体を取得する
    /// </summary>
    public static nsComDisp2DScreen.UnitLayoutPath GetPathData( string label )
    {
        nsComDisp2DScreen.UnitLayoutPath ret = null;

        if( GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP )
        {			
			// Gives null for a missing label and also while the table is not COMP.
			if (!m_List.TryGetValue(label, out ret)) { return null; }
		}

        return ret;
    }

    /// <summary>
    /// キーリストを取得する
    /// </summary>
    public static string[] GetKeyList()
    {
        // Reads m_List without checking the load state, so it throws if Init never ran.
        string[] ret = new string[ m_List.Count ];
        m_List.Keys.CopyTo( ret, 0 );
        return ret;
    }

    /// <summary>
    /// パスリストを取得する
    /// </summary>
    public static nsComDisp2DScreen.UnitLayoutPath[] GetPathList()
    {
        nsComDisp2DScreen.UnitLayoutPath[] ret = new nsComDisp2DScreen.UnitLayoutPath[ m_List.Count ];
        m_List.Values.CopyTo( ret, 0 );
        return ret;
    }
}
