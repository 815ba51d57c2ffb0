/// <summary>
/// Tracks whether a tips page is shown and whether its removal has been requested. ContUpdate
/// raises the request once a drama starts, and both SetDispStart and SetDispClear cancel any
/// pending request.
/// </summary>
public static class ComTips
{
    static		bool		m_DispFg								= false;
    public static	bool	DispFg									{	get{ return m_DispFg;}	}

    static		bool		m_DispClearReq								= false;
    public static	bool	DispClearReq								{	get{ return m_DispClearReq;}	}

    public static void SetDispClearReq()
    {
        m_DispClearReq	= true;
    }

    // ページ表示開始
    public static void SetDispStart()
    {
        m_DispFg = true;
        
        m_DispClearReq	= false;
    }
    // ページ表示解除
    public static void SetDispClear()
    {
        m_DispFg		= false;

        m_DispClearReq	= false;
    }

    public static void ContUpdate()
    {
        // 消去ページのときは演出開始で解除する
        if( m_DispFg )
        {
            if( ComDrama.IsDramaPlayStart() )
            {
                SetDispClearReq();
            }
        }
    }
}
