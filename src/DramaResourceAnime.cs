/*
 * Loads a table that maps labels to sequences of frame ranges and play counts, and hands out
 * AnimeList copies for playback. The load follows the same Init, Update and GetLoadState cycle as
 * the other drama tables, and SetData turns each row into an AnimeList. GetAnimeList returns a
 * fresh clone on each call, so one caller's play position never changes the stored entry or
 * another caller's copy. An AnimeList walks its ranges with AddIdx and counts repeats of the
 * current range with AddPlayCount until IsPlayCountEnd.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// DramaResourceAnime
/// </summary>
public static class DramaResourceAnime
{
    // private
    private const string FILE_NAME = "Drama/DramaAnimeFileList.bytes";

    private static nsDRAMA.ComLoadBase                  m_Load;
    private static nsDRAMA.ComLoadBase.EnLOAD_STATE     m_State                 = nsDRAMA.ComLoadBase.EnLOAD_STATE.NONE;
    private static Dictionary< string, AnimeList >      m_List                  = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Init()
    {
        // Ignored while a load is pending; otherwise the list is replaced and a new load starts.
        if( m_State != nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
            m_List  = new Dictionary< string, AnimeList >();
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
        // Returns false only while the load is pending; it returns true once the load has
        // finished, after errors too.
        if( m_State == nsDRAMA.ComLoadBase.EnLOAD_STATE.WAIT )
        {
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
    public static bool SetData(string data)
    {
        string[] decode1st = data.Split(new char[] { '\n' });
        for (int i = 1; i <decode1st.Length; i++) // header is skip
        {
            string[] decode = decode1st[i].Split(new char[] { ',' });
            if ((decode.Length >0) && (decode[0] != string.Empty))
            {
                AnimeList list = new AnimeList();

                string[] sp, cp, rp;
                int pos;
                string temp;

                // Columns 1 to 3 hold '+'-separated start, end and play-count items matched by
                // position, so cp and rp need at least as many items as sp.
                sp = decode[1].Split(new char[] { '+' });
                cp = decode[2].Split(new char[] { '+' });
                rp = decode[3].Split(new char[] { '+' });

                for (int j = 0; j < sp.Length; j++)
                {
                    // Start and end items must contain '_', and only the digits before it are
                    // used; play counts are parsed whole. For example, "10_a+20_b", "15_a+25_b",
                    // "1+-1" adds (10,15,1) and (20,25,-1).
                    pos = sp[j].IndexOf('_');
                    temp = sp[j].Substring(0, pos);
                    sp[j] = temp;

                    pos = cp[j].IndexOf('_');
                    temp = cp[j].Substring(0, pos);
                    cp[j] = temp;

                    list.Add(int.Parse(sp[j]), int.Parse(cp[j]), int.Parse(rp[j]));
                }
                // A later row with the same label replaces the earlier one.
                m_List[decode[0]] = list;
            }
        }
        return true;
    }

    /// <summary>
    /// Labelからファイル名を取得する
    /// </summary>
    public static AnimeList GetAnimeList( string label )
    {
        // A null label or an unfinished load gives null rather than throwing.
        if (GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP && label != null)
        {
            AnimeList ret;
            if( !m_List.TryGetValue( label, out ret ) ) { return null; }
            return ret.Clone();
        }
        return null;
    }

    /// <summary>
    /// Labelからファイル名の数を取得する
    /// </summary>
    public static int GetAnimeListNum( string label )
    {
        AnimeList list = GetAnimeList( label );
        if( list != null )
        {
            // Counts ranges on a clone, so each call builds a new copy.
            return list.GetAddCount();
        }
        return 0;
    }

    /// <summary>
    /// アニメーションリスト
    /// </summary>
    public class AnimeList
    {
        /// <summary>
        /// The three lists are parallel: entry i of each describes range i.
        /// </summary>
        private List<int> m_list_start;
        private List<int> m_list_end;
        private List<int> m_list_play_count;
        /// <summary>
        /// m_idx is the current range, and m_count counts plays of that range; the count resets
        /// when the index moves.
        /// </summary>
        private int m_idx;
        private int m_count;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AnimeList()
        {
            m_list_start                = new List<int>();
            m_list_end                  = new List<int>();
            m_list_play_count           = new List<int>();
            m_idx                       = 0;
            m_count                     = 0;
        }

        /// <summary>
        /// クローン処理
        /// </summary>
        public AnimeList Clone()
        {
            // The clone copies the ranges but starts at index 0 with a zero play count, whatever
            // the source's position.
            return new AnimeList()
            {
                m_list_start = new List<int>( m_list_start ),
                m_list_end = new List<int>( m_list_end ),
                m_list_play_count = new List<int>( m_list_play_count ),
            };
        }
        public void Add( int start, int end, int count )
        {
            m_list_start.Add( start );
            m_list_end.Add( end );
            m_list_play_count.Add( count );
        }
        public int GetAddCount()
        {
            return m_list_start.Count;
        }
        /// <summary>
        /// An index of -1 means the current range; an index at or past the end returns 0 instead of
        /// throwing.
        /// </summary>
        public int GetStartIdx( int idx = (-1) )
        {
            if( idx == (-1) ) { idx = m_idx; }
            if( GetAddCount() > idx ) { return m_list_start[idx]; }
            return 0;
        }
        public int GetEndIdx( int idx = (-1) )
        {
            if( idx == (-1) ) { idx = m_idx; }
            if( GetAddCount() > idx )
            {
                return m_list_end[idx];
            }
            return 0;
        }
        public int GetPlayCount( int idx = (-1) )
        {
            if( idx == (-1) ) { idx = m_idx; }
            if( GetAddCount() > idx )
            {
                return m_list_play_count[idx];
            }
            return 0;
        }
        public void Reset()
        {
            m_idx = 0;
            m_count = 0;
        }
        public bool IsEnd()
        {
            if( m_idx >= GetAddCount()) { return true; }
            return false;
        }
        public bool IsPlayCountEnd()
        {
            // A negative play count means the range repeats without end, so this never reports the
            // end. With a count of 2, it reports the end after two AddPlayCount calls.
            if( GetPlayCount() < 0 ) { return false; }
            if( m_count >= GetPlayCount() )
            {
                return true;
            }
            return false;
        }
        public void AddPlayCount()
        {
            if( GetPlayCount() < 0 ) { return; }
            // The counter stops at the play count, so extra calls leave IsPlayCountEnd true
            // without growing m_count.
            if( GetPlayCount() > m_count ) { m_count++; }
        }
        public void AddIdx()
        {
            // Stops at GetAddCount, where IsEnd becomes true; past that point the call changes
            // nothing.
            if( GetAddCount() > m_idx )
            {
                m_idx++;
                m_count = 0;
            }
        }
    }
}
