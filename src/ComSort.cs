/*
 * Orders a caller's array of owned weapon, character or item list numbers in place by packing
 * several sort keys into one long per entry. Each public method copies the non-negative entries
 * into the leading rows of m_SortList. It then ORs in up to three fields: a primary key chosen by
 * the sort type from bit 32 upward, the owned object's id in bits 14 to 31, and the list number in
 * bits 0 to 13. Finally it sorts the rows through UtilMath.GetSort and writes the LIST_NO column
 * back into the array. Every call rebuilds the shared table from scratch, so one instance handles
 * one sort at a time.
 */
using System;

public class ComSort{

    /// <summary>
    /// Offset of the primary key: type-specific values sit from bit 32 upward in SORT_DATA, above
    /// the id field and the list-number field.
    /// </summary>
    private const	int		SORT_SHIFT1			= 32;
    /// <summary>
    /// The id field starts at bit 14, which leaves bits 0 to 13 for the list-number key, since
    /// 16383 = 2^14 - 1.
    /// </summary>
    private const	int		SORT_SHIFT_CARD_NO	= 14;

    /// <summary>
    /// Column indexes of each m_SortList row; NUM is the column count used both to allocate the
    /// table and to tell UtilMath.GetSort the row width.
    /// </summary>
    private enum eSortElement
    {
        SORT_DATA	= 0,
        LIST_NO		= 1,
        CARD_NO		= 2,
        
        NUM,
    }

    /// <summary>
    /// One row per sortable entry. Rows are reset to -1 before every sort, and only the first
    /// m_ListNum rows are then filled with real entries.
    /// </summary>
    private long[,]		m_SortList;

    /// <summary>
    /// Row capacity fixed by the constructor. Every array passed to a sort method must have at most
    /// this many elements, because the write-back reads one row per array element.
    /// </summary>
    private int			m_ListMax;
    /// <summary>
    /// Number of non-negative entries collected by the current call; only these rows receive keys.
    /// </summary>
    private int			m_ListNum;
    private eSortType	m_SortType;
    private eSortOrder	m_SortOrder;

    public ComSort( int list_max )
    {
        // Allocates list_max rows of three long columns. Their contents mean nothing until a sort
        // method calls SetCardSortList.
        m_SortList	= new long[list_max,(int)eSortElement.NUM];

        m_ListMax	= list_max;
    }

    ~ComSort()
    {
        m_SortList	= null;
    }


    // ソート用リスト作成
    private void SetCardSortList()
    {
        // Marks every one of the m_ListMax rows as empty, with -1 in each column. Rows the current
        // call does not fill keep SORT_DATA and LIST_NO at -1 through the sort and the write-back.
        for( int i=0; i<m_ListMax; i++ )
        {
            m_SortList[i,(int)eSortElement.SORT_DATA]	= -1;
            m_SortList[i,(int)eSortElement.LIST_NO]		= -1;
            m_SortList[i,(int)eSortElement.CARD_NO]		= -1;
        }
    }

    // 並び替え設定( 武器 )
    public void SetSortOwnerWeapon( ref int[] list, eSortType type, eSortOrder order )
    {
        // m_ListNum is reset here so it counts only this call's entries.
        m_ListNum	= 0;
        m_SortType	= type;
        m_SortOrder	= order;

        // ソート用リスト作成
        SetCardSortList();
        {
            // リストの数分ループ
            int add_index	= 0;
            for( int i=0;i<list.Length;i++ )
            {
                // Negative slots are skipped, and add_index packs the valid entries into the
                // leading rows. For example {4, -1, 7} fills rows 0 and 1 with list numbers 4 and
                // 7 and leaves m_ListNum at 2.
                if( list[i] >= 0 )
                {
                    // 所有武器の武器ID取得
                    int	card_si	= ComUser.GetOwnerWeapon( list[i] ).GetParamWeapon().GetParam( ParamWeapon.WEAPON_ID );

                    // ソート番号に仮でIDを入れておいてソートをかけ元に戻す
                    m_SortList[add_index, (int)eSortElement.SORT_DATA]	= 0;
                    m_SortList[add_index, (int)eSortElement.LIST_NO]	= (int)list[i];
                    m_SortList[add_index, (int)eSortElement.CARD_NO]	= card_si;

                    add_index++;
                    m_ListNum++;
                }
            }
        }
        // With zero or one valid entry the method returns before any sorting, leaving the caller's
        // array exactly as passed, negative slots included.
        if( m_ListNum <= 1 )
        {
            return;
        }

        // 並び替えをしないなら終了
        if( m_SortType == eSortType.NONE )
        {
        }
        else
        {
            // para is a long, so Int32.MaxValue - para and the shift by 32 are done in 64-bit
            // arithmetic and keep their upper bits.
            long	para;

            if( m_SortType == eSortType.RARE )
            {
                for( int i=0; i<m_ListNum; i++ )
                {
                    if( m_SortList[i,(int)eSortElement.SORT_DATA] != -1 )
                    {
                        int	index	= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                        para		= ComUser.GetOwnerWeapon( index ).GetParamWeapon().GetParam( ParamWeapon.RARITY );
                        if( m_SortOrder == eSortOrder.DOWN )
                        {
                            // DOWN stores Int32.MaxValue minus the value, so a larger rarity gives
                            // a smaller primary key, the reverse of the UP branch. For rarity 5
                            // the field holds 2147483642 from bit 32 upward.
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( Int32.MaxValue - para ) << SORT_SHIFT1;
                        }
                        else
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( para ) << SORT_SHIFT1;
                        }
                    }
                }
            }
            else if( m_SortType == eSortType.LEVEL )
            {
                for( int i=0; i<m_ListNum; i++ )
                {
                    if( m_SortList[i,(int)eSortElement.SORT_DATA] != -1 )
                    {
                        int	index	= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                        para		= ComUser.GetOwnerWeapon( index ).Level;
                        if( m_SortOrder == eSortOrder.DOWN )
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( Int32.MaxValue - para ) << SORT_SHIFT1;
                        }
                        else
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( para ) << SORT_SHIFT1;
                        }
                    }
                }
            }
            else if( m_SortType == eSortType.WEAPON_KIND )
            {
                for( int i=0; i<m_ListNum; i++ )
                {
                    if( m_SortList[i,(int)eSortElement.SORT_DATA] != -1 )
                    {
                        int	index	= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                        para		= ComUser.GetOwnerWeapon( index ).GetParamWeapon().GetParam( ParamWeapon.KIND );
                        if( m_SortOrder == eSortOrder.DOWN )
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( Int32.MaxValue - para ) << SORT_SHIFT1;
                        }
                        else
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( para ) << SORT_SHIFT1;
                        }
                    }
                }
            }
            else if( m_SortType == eSortType.HIT_POINT || m_SortType == eSortType.ATTACK || m_SortType == eSortType.DEFFENCE )
            {
                // Hit point, attack and defence share one loop; only the property read for para
                // differs.
                for( int i=0; i<m_ListNum; i++ )
                {
                    if( m_SortList[i,(int)eSortElement.SORT_DATA] != -1 )
                    {
                        int	index	= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                        if( m_SortType == eSortType.HIT_POINT )
                        {
                            para	= ComUser.GetOwnerWeapon( index ).Life;
                        }
                        else if( m_SortType == eSortType.ATTACK )
                        {
                            para	= ComUser.GetOwnerWeapon( index ).Atk;
                        }
                        else
                        {
                            para	= ComUser.GetOwnerWeapon( index ).Def;
                        }
                        if( m_SortOrder == eSortOrder.DOWN )
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( Int32.MaxValue - para ) << SORT_SHIFT1;
                        }
                        else
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( para ) << SORT_SHIFT1;
                        }
                    }
                }
            }
        }

        // 副キーで武器ID順でソートする
        {
            for( int i=0; i<m_ListNum; i++ )
            {
                int	list_no				= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                // The weapon id is read again from the owned weapon rather than from the CARD_NO
                // column. For id 100 the field becomes 262043 << 14.
                int	life				= ComUser.GetOwnerWeapon( list_no ).GetParamWeapon().GetParam( ParamWeapon.WEAPON_ID );
                // The id key is 262143 minus the id, an 18-bit field, so higher ids sort first. Ids
                // above 262143 go negative and corrupt the higher bits.
                m_SortList[i,(int)eSortElement.SORT_DATA]	|= (long)( 262143 - life ) << SORT_SHIFT_CARD_NO;
            }
        }

        // 無条件の副キーで所有武器リスト番号のを降順ソートに変更
        {
            for( int i=0; i<m_ListNum; i++ )
            {
                int	list_no				= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                // 16383 - list_no fills bits 0 to 13, so a smaller list number gives a larger low
                // field; list_no 5 gives 16378. list_no must stay within 0 to 16383, because a
                // negative int result is sign-extended into the long and sets every higher bit.
                m_SortList[i,(int)eSortElement.SORT_DATA]	|= 16383 - list_no;
            }
        }


        // The packed keys are sorted ascending. After the sort, row i holds the i-th list index.
        // Rows beyond m_ListNum still hold -1, so they sort ahead of the filled rows.
        UtilMath.GetSort( ref m_SortList,(int)eSortElement.NUM, true );

        // This writes list.Length values, so negative slots come first as -1.
        for( int i=0; i<list.Length; i++ )
        {
            // Every array slot is overwritten from the row at the same position. This requires
            // list.Length <= m_ListMax; a longer array reads past the table and throws
            // IndexOutOfRangeException.
            list[i]		= (int)m_SortList[i,(int)eSortElement.LIST_NO];
        }
    }

    // 並び替え設定（所有キャラ）
    public void SetSortOwnerChara( ref int[] list, eSortType type, eSortOrder order )
    {
        m_ListNum	= 0;
        m_SortType	= type;
        m_SortOrder	= order;

        // ソート用リスト作成
        SetCardSortList();
        {
            // リストの数分ループ
            int add_index	= 0;
            for( int i=0;i<list.Length;i++ )
            {
                if( list[i] >= 0 )
                {
                    // 所有武器のカードID取得
                    int	card_si	= ComUser.GetOwnerChara( list[i] ).GetParamChara().GetParam( 0 );

                    // ソート番号に仮でIDを入れておいてソートをかけ元に戻す
                    m_SortList[add_index, (int)eSortElement.SORT_DATA]	= 0;
                    m_SortList[add_index, (int)eSortElement.LIST_NO]	= (int)list[i];
                    m_SortList[add_index, (int)eSortElement.CARD_NO]	= card_si;

                    add_index++;
                    m_ListNum++;
                }
            }
        }
        // Same early return as the weapon sort: fewer than two entries leave the array untouched.
        if( m_ListNum <= 1 )
        {
            return;
        }

        // 並び替えをしないなら終了
        if( m_SortType == eSortType.NONE )
        {
        }
        else
        {
            long	para;
            if( m_SortType == eSortType.OBTAINING )
            {
                for( int i=0; i<m_ListNum; i++ )
                {
                    if( m_SortList[i,(int)eSortElement.SORT_DATA] != -1 )
                    {
                        int	index	= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                        // OBTAINING keys on the owned character's CharaId, inverted for DOWN as in
                        // the weapon sort.
                        para		= ComUser.GetOwnerChara( index ).CharaId;
                        if( m_SortOrder == eSortOrder.DOWN )
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( Int32.MaxValue - para ) << SORT_SHIFT1;
                        }
                        else
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( para ) << SORT_SHIFT1;
                        }
                    }
                }
            }
            else if( m_SortType == eSortType.SEX )
            {
                for( int i=0; i<m_ListNum; i++ )
                {
                    if( m_SortList[i,(int)eSortElement.SORT_DATA] != -1 )
                    {
                        int	index	= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                        // SEX reads CHARA_KIND through GetCharaListNoToParamChara with the list
                        // number, a different lookup from the GetOwnerChara calls used elsewhere
                        // in this method.
                        para		= ComUser.GetCharaListNoToParamChara( index ).GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND );
                        if( m_SortOrder == eSortOrder.DOWN )
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( Int32.MaxValue - para ) << SORT_SHIFT1;
                        }
                        else
                        {
                            m_SortList[i,(int)eSortElement.SORT_DATA]		|= ( para ) << SORT_SHIFT1;
                        }
                    }
                }
            }
            else if( m_SortType == eSortType.EQUIP )
            {
            }
        }

        // 副キーで武器ID順でソートする
        {
            for( int i=0; i<m_ListNum; i++ )
            {
                int	list_no				= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                // Secondary key: the character id in bits 14 to 31, inverted exactly as the weapon
                // id is.
                int	life				= ComUser.GetOwnerChara( list_no ).GetParamChara().GetParam( ParamChara.CHARA_ID );
                m_SortList[i,(int)eSortElement.SORT_DATA]	|= (long)( 262143 - life ) << SORT_SHIFT_CARD_NO;
            }
        }

        // 無条件の副キーで所有武器リスト番号のを降順ソートに変更
        {
            for( int i=0; i<m_ListNum; i++ )
            {
                int	list_no				= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                m_SortList[i,(int)eSortElement.SORT_DATA]	|= 16383 - list_no;
            }
        }


        // Called with true, as in the weapon sort; the chosen order only shaped the primary key.
        UtilMath.GetSort( ref m_SortList,(int)eSortElement.NUM, true );

        for( int i=0; i<list.Length; i++ )
        {
            list[i]		= (int)m_SortList[i,(int)eSortElement.LIST_NO];
        }
    }

    // 並び替え設定（所有アイテム）
    public void SetSortOwnerItem( ref int[] list, eSortType type, eSortOrder order )
    {
        m_ListNum	= 0;
        m_SortType	= type;
        m_SortOrder	= order;

        // ソート用リスト作成
        SetCardSortList();
        {
            // リストの数分ループ
            int add_index	= 0;
            for( int i=0;i<list.Length;i++ )
            {
                if( list[i] >= 0 )
                {
                    // 所有武器のカードID取得
                    int	card_si	= ComUser.GetOwnerItem( list[i] ).GetParamItem().GetParam( 0 );

                    // ソート番号に仮でIDを入れておいてソートをかけ元に戻す
                    m_SortList[add_index, (int)eSortElement.SORT_DATA]	= 0;
                    m_SortList[add_index, (int)eSortElement.LIST_NO]	= (int)list[i];
                    m_SortList[add_index, (int)eSortElement.CARD_NO]	= card_si;

                    add_index++;
                    m_ListNum++;
                }
            }
        }
        if( m_ListNum <= 1 )
        {
            return;
        }

        // 副キーで武器ID順でソートする
        {
            // Items get no primary key; the type is stored but not read, so items are ordered only
            // by item id and list number.
            for( int i=0; i<m_ListNum; i++ )
            {
                int	list_no				= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                int	life				= ComUser.GetOwnerItem( list_no ).GetParamItem().GetParam( ParamItem.ITEM_ID );
                m_SortList[i,(int)eSortElement.SORT_DATA]	|= (long)( 262143 - life ) << SORT_SHIFT_CARD_NO;
            }
        }

        // 無条件の副キーで所有武器リスト番号のを降順ソートに変更
        {
            for( int i=0; i<m_ListNum; i++ )
            {
                int	list_no				= (int)m_SortList[i,(int)eSortElement.LIST_NO];
                m_SortList[i,(int)eSortElement.SORT_DATA]	|= 16383 - list_no;
            }
        }

        // Unlike the other two methods, the direction here is the flag passed to GetSort rather
        // than an inverted key: DOWN passes true and UP passes false.
        UtilMath.GetSort( ref m_SortList,(int)eSortElement.NUM, ( order == eSortOrder.DOWN ) );

        for( int i=0; i<list.Length; i++ )
        {
            list[i]		= (int)m_SortList[i,(int)eSortElement.LIST_NO];
        }
    }
}
