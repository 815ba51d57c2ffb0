/*
 * Keeps the client-side tutorial state in static fields: a clear flag per tutorial, per-button
 * input limits, and some event and intro values. The clear table has one row per entry of
 * TutoData.m_TutoIdTbl, addressed by row index or, in SetTutoClearFg2, by tutorial id.
 * ContAccessGetList and ContAccessSetTutoClear are polled repeatedly and share m_AccessStep. The
 * first call sends a request, later calls check it, and the step returns to 0 on success, failure
 * or error. Screens query ChkButLimit to learn how far each button is restricted.
 */
using UnityEngine;

internal static class ComTutorial
{
    /// <summary>
    /// NONE has value 0, so a freshly allocated limit table starts with every button at NONE.
    /// </summary>
    public enum eLimitType
    {
        NONE	= 0,		// 制限なし
        INPUT_OFF,			// 入力制限しているだけ
        OFF,				// 制限アリ
        
        NUM
    }
    
    public enum eButLimit
    {
        MAP_ALL_CLEAR = 0,
        MAP_INFO,
        UNION_TOP,
        UNIT_TOP,
        UNIT_WEAPON_CREATE,
        UNIT_WEAPON_ENHANCE,
        UNIT_ORGANIZE,
        UNIT_EQUIP,
        UNIT_ORG_DECIDE,
        UNIT_WEAPON_ENHANCE_SUB1,
        UNIT_WEAPON_ENHANCE_SUB2,
        UNIT_WEAPON_ENHANCE_SUB3,
        UNIT_WEAPON_ENHANCE_SUB4,
        UNIT_WEAPON_CRE_EQUIP,
        UNIT_WEAPON_TOP_SEL,
        SORTIE_TOP,
        SORTIE_EXPEDITION,
        SORTIE_SOLO,
        SORTIE_RUIN,
        SORTIE_UNION,
        INFO_TOP,
        INFO_PLAYER,
        INFO_WEAPON,
        INFO_FACILITY,
        INFO_ITEM,
        INFO_SEARCH_UNION,
        INFO_OPTION,
        INFO_FRIEND,
        INFO_SEARCH_PLAYER,
        INFO_CHARA,
        EXP_SEL_AREA1,
        EXP_SEL_AREA1_OTHER,
        EXP_INFO_EXIT,
        ORG_POS_ALL,
        INN_BUTTON_ALL,
        SHOP,
        MAIL,
        MAG_STONE,
        D_ENEAGY,
        SORTIE_POINT,
        WEAPON_MAX_UP,
        GACHA,
        
        EXIT,
        RE_SELECT,
        DECIDE,
        BOW_OTHER,

        HOME_PLAYER,
        HOME_GOLD_SHOP,
        HOME_MATERIAL_SHOP,
        HOME_MAGSTONE_SHOP,
        HOME_PEDDLER_SHOP,
        HOME_GACHA,
        HOME_MAIL,
        HOME_EXPEDITION,
        HOME_DAILY,
        HOME_ARENA,
        HOME_NEWS,
        HOME_EXTRA,
        HOME_EVENT,
        HOME_ACHIEVEMENT,

        MAP_EXIT,
        MAP_STATUS,
        MAP_DEVELOP,
        MAP_LEVELUP,
        MAP_STOP,
        MAP_ENTER_BAR,
        MAP_ENTER_BOMBDRA,
        MAP_ENTER_TRADE,
        MAP_GUEST_BOOK,
        MAP_REPLACE,
        MAP_MOVE,
        MAP_TIME_SHORTENING,
        MAP_TOWN,
        MAP_ENHANCE,
        MAP_SUMMON,
        
        HUB_OTHER,
        HUB_UNION,
        HUB_DEVELOP,
        HUB_CONSTRUCT,
        HUB_WEAPON,
        HUB_ORGANIZE,
        HUB_CORPS,
        HUB_QUEST,
        HUB_STAMINA,

        BTN_CLOSE,
        DEV_HOME,
        
        NUM
    }
    /// <summary>
    /// Column indexes of each m_TutoList row.
    /// </summary>
    public enum eTutoListItem
    {
        ID = 0,
        CLEAR,
        
        NUM
    }

    public const int MAIN_SCENARIO_1_1	= 1001001;
    public const int MAIN_SCENARIO_1_4	= 1001004;
    public const int MAIN_SCENARIO_1_5	= 1001005;
    public const int MAIN_SCENARIO_1_6	= 1001006;
    public const int MAIN_SCENARIO_1_7	= 1001007;
    public const int MAIN_SCENARIO_1_8	= 1001008;
    public const int MAIN_SCENARIO_1_9	= 1001009;
    public const int MAIN_SCENARIO_1_10	= 1001010;

    public const int BATTLE_FRIEND		= 1001001;
    public const int BATTLE_WEAPON_SET1 = 2400001;
    public const int BATTLE_WEAPON_SET2 = 2400002;
    public const int BATTLE_WEAPON_SET3 = 1001005;
    public const int BATTLE_BOMB		= 1002005;
    public const int BATTLE_SKILL		= 2400003;
    public const int BATTLE_FRIEND_CHARA_ID	= 43;
    public const int BATTLE_FRIEND_CHARA_LV	= 1;
    public const int BATTLE_FRIEND_WEAPON_ID	= 2;
    public const int BATTLE_FRIEND_WEAPON_LV	= 1;
    public const int BATTLE_BOMB_ID	= 1;
    public const int GET_WEAPON_NO			= 309;
    public const int EQUIP_WEAPON_NO		= 220;
    public const int EQUIP_CHARA_NO			= 142;
    public const int TUTO_REST_HP			= 300;
    
    static private ComNetGetTutorialList	m_NetGetList;
    static private ComNetSetTutorialList	m_NetSetList;
    
    /// <summary>
    /// Rows are indexed like TutoData.m_TutoIdTbl. Column ID holds the tutorial id, and column
    /// CLEAR holds a flag where any nonzero value counts as cleared.
    /// </summary>
    static int[,] m_TutoList;
    /// <summary>
    /// One limit per eButLimit value, all NONE after construction.
    /// </summary>
    static eLimitType[] m_ButLimit;

    static int				m_EventId		= -1;
    static int				m_EventMapStep	= 0;
    
    /// <summary>
    /// 0 means no request is in flight and 1 means a request was sent and is being polled. Both
    /// access methods read and write it, so only one of them should be polled at a time.
    /// </summary>
    static int				m_AccessStep	= 0;

    static bool				m_QuestToMapReq	= false;

    static bool				m_IntroFg		= false;		// オープニングを見たかどうか
    
    /// <summary>
    /// Every tutorial starts marked cleared (1) until flags are loaded or reset.
    /// </summary>
    static ComTutorial()
    {
        m_EventId = -1;
        m_TutoList = new int[(int)TutoData.TUTO_ID_NUM,(int)eTutoListItem.NUM];

        for( int i=0; i<(int)TutoData.TUTO_ID_NUM; i++ )
        {
            m_TutoList[i,(int)eTutoListItem.ID] = (int)TutoData.m_TutoIdTbl[i];
            m_TutoList[i,(int)eTutoListItem.CLEAR] = 1;
        }

        m_ButLimit	= new eLimitType[(int)eButLimit.NUM];
    }

    public static int[,] TutoList
    {
        get{ return m_TutoList; }
        set{ m_TutoList=value; }
    }

    public static bool IntroFg
    {
        get{ return m_IntroFg; }
        set{ m_IntroFg=value; }
    }
    
    public static int EventId
    {
        get{ return m_EventId; }
        set{ m_EventId=value; }
    }
    
    public static int EventMapStep
    {
        get{ return m_EventMapStep; }
        set{ m_EventMapStep=value; }
    }
    
    public static bool QuestToMapReq
    {
        get{ return m_QuestToMapReq; }
        set{ m_QuestToMapReq=value; }
    }

    public static DramaManager DramaMgr{
        get{ return ComUpdate.Instance.DramaMgr; }
    }
    
    // リセット
    public static void Reset()
    {
        // Clears the event, access and intro state and marks every tutorial cleared; the button
        // limits are kept as they are.
        m_EventId		= -1;
        m_EventMapStep	= 0;
        
        m_AccessStep	= 0;
        
        m_QuestToMapReq	= false;

        m_IntroFg		= false;
        
        for( int i=0; i<(int)TutoData.TUTO_ID_NUM; i++ )
        {
            m_TutoList[i,(int)eTutoListItem.CLEAR] = 1;
        }
    }

    /// <summary>
    /// Only the clear flags change. ContAccessGetList calls this before its request when flagReset
    /// is true.
    /// </summary>
    public static void ResetFlgOnly()
    {
        for( int i=0; i<(int)TutoData.TUTO_ID_NUM; i++ )
        {
            m_TutoList[i,(int)eTutoListItem.CLEAR] = 1;
        }
    }

    /// <summary>
    /// tuto_no is a row index, not a tutorial id; any nonzero flag returns true.
    /// </summary>
    public static bool ChkTutoId( int tuto_no )
    {
        if( m_TutoList[tuto_no,(int)eTutoListItem.CLEAR] != 0 )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // チュートリアルのクリアフラグを立てる
    public static void SetTutoClearFg( int tuto_no, int fg1 )
    {
        m_TutoList[ tuto_no ,(int)eTutoListItem.CLEAR] = fg1;
    }
    /// <summary>
    /// Searches by tutorial id and sets every row whose id matches; an id with no row changes
    /// nothing.
    /// </summary>
    public static void SetTutoClearFg2( int turo_id, int fg1 )
    {
        for( int i=0; i<TutoData.m_TutoIdTbl.Length; i++ )
        {
            if( turo_id == TutoData.m_TutoIdTbl[i] )
            {
                m_TutoList[ i, (int)eTutoListItem.CLEAR ] = fg1;
            }
        }
    }

    /// <summary>
    /// Marks every tutorial not cleared, the opposite of ResetFlgOnly.
    /// </summary>
    public static void SetTutoResetFg()
    {
        // リセット処理
        for( int i=0; i<(int)TutoData.TUTO_ID_NUM; i++ )
        {
            m_TutoList[i,(int)eTutoListItem.CLEAR] = 0;
        }
    }
    
    //
    // 通信系関数
    //

    // チュートリアルデータ取得
    public static bool ContAccessGetList( bool flagReset=false )
    {
        // The first call sends the request; while it is pending each call returns false.
        if( m_AccessStep == 0 )
        {
            if( flagReset )
            {
                ResetFlgOnly();
            }
            
            // チュートリアル情報取得のリクエスト
            m_NetGetList	= new ComNetGetTutorialList();
            m_NetGetList.Request();
            m_AccessStep = 1;
        }
        
        // On success the request object is dropped and the step reset, so the next call starts a
        // new request.
        if( m_NetGetList.ChkSuccess() )
        {
            m_AccessStep = 0;
            m_NetGetList = null;
            
            return true;
        }
        else
        if( m_NetGetList.ChkFailed() )
        {
            // Failure and error take the same path: an error page with the result code and
            // message, the step back to 0, and a false return.
            m_AccessStep = 0;
            SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetList.ResultCode, m_NetGetList.ErrorMessage );
            m_NetGetList = null;
        }
        else
        if( m_NetGetList.ChkError() )
        {
            m_AccessStep = 0;
            SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetList.ResultCode, m_NetGetList.ErrorMessage );
            m_NetGetList = null;
        }
        
        return false;
    }
    
    // チュートリアルクリア状態を登録
    public static bool ContAccessSetTutoClear( int tuto_id )
    {
        if( m_AccessStep == 0 )
        {
            m_NetSetList	= new ComNetSetTutorialList();
            // tuto_id is sent with the request and, on success, used as the row index for
            // SetTutoClearFg.
            m_NetSetList.Request(	tuto_id );
            m_AccessStep = 1;
        }
        
        if( m_NetSetList.ChkSuccess() )
        {
            SetTutoClearFg( tuto_id, 1 );

            m_AccessStep = 0;
            m_NetSetList = null;
            
            return true;
        }
        else
        if( m_NetSetList.ChkFailed() )
        {
            m_AccessStep = 0;
            SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetSetList.ResultCode, m_NetSetList.ErrorMessage );
            m_NetSetList = null;
        }
        else
        if( m_NetSetList.ChkError() )
        {
            m_AccessStep = 0;
            SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetSetList.ResultCode, m_NetSetList.ErrorMessage );
            m_NetSetList = null;
        }

        return false;
    }


    // ボタン制限関係
    public static void SetButLimitAll( eLimitType fg1 )
    {
        // The loop starts at 1, so index 0, MAP_ALL_CLEAR, keeps its current limit.
        for( int i=1; i<m_ButLimit.Length; i++ )
        {
            m_ButLimit[i] = fg1;
        }
    }
    public static void SetButLimit( eButLimit button, eLimitType fg1 )
    {
        m_ButLimit[(int)button] = fg1;
    }
    public static void SetButLimitOnly( eButLimit button, eLimitType fg1, eLimitType fg2 )
    {
        // Order matters: setting all buttons first and the single button second leaves only that
        // button at fg1.
        SetButLimitAll( fg2 );
        m_ButLimit[(int)button] = fg1;
    }
    public static eLimitType ChkButLimit( eButLimit button )
    {
        return m_ButLimit[(int)button];
    }
}
