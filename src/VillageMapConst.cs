/// <summary>
/// Tracks one construction slot on the village map. SetDevelopBuildStart fills it from server
/// values: kind, status, completion time and connected facility ids. It also marks the affected
/// cells in VillageMapData, and for a new build it stops the chip models under the footprint.
/// ContUpdate is meant to be called repeatedly. It recomputes the remaining time against
/// ComUpdate.Instance.ServerDayTime, and once that reaches zero without a completion flag it raises
/// Main.NetMapReq after a short countdown. SetClear sets the status back to NONE, which makes
/// ContUpdate return at once.
/// </summary>
public class VillageMapConst
{
    private VillageMapMain  m_MapMain = null;
    private VillageMapData  m_MapData = null;
    private int         m_ConstNo = -1;
    private System.DateTime m_CompDay;
    private System.TimeSpan m_RestTime;
    private long[]          m_ConnectFac;
    /// <summary>
    /// Completion time, in the same units as ComUpdate.Instance.ServerDayTime; -1 until
    /// SetDevelopBuildStart runs.
    /// </summary>
    private long            m_CompDayTime = -1;
    /// <summary>
    /// CompDayTime minus ServerDayTime; ContComplete treats zero or less as finished, so this goes
    /// negative once the time has passed.
    /// </summary>
    private long            m_RestDayTime = 0;
    private int         m_PosX = 0;
    private int         m_PosY = 0;
    private int         m_SizeX = 0;
    private int         m_SizeY = 0;
    private int         m_GroupNo = -1;
    private int         m_DevelopPer = 100;
    private int         m_LevelUp = -1;
    private int         m_TotalSeconds = -1;
    private long        m_FacId = -1;
    /// <summary>
    /// Number of ContComplete calls to skip after the time runs out, before the first map request;
    /// set to 15 only when the entry is filled as not yet complete.
    /// </summary>
    private int         m_Delay = 0;
    /// <summary>
    /// Set from the server's completion flag; while true, ContComplete never raises a map request.
    /// </summary>
    private bool        m_CompAccessFg = false;
    /// <summary>
    /// True while this entry has raised Main.NetMapReq and is waiting for it to drop back to false.
    /// </summary>
    private bool        m_NetMapReqFg = false;
    private eStat       m_Stat = eStat.NONE;
    private eBuildKind  m_BuildKind = eBuildKind.NONE1;

    public enum eStat
    {
        NONE=0,
        BUILD,
        LEVELUP,
        REPOSITION,
        NUM
    }
    /// <summary>
    /// Length of m_ConnectFac; unused slots hold -1 after SetDevelopBuildStart.
    /// </summary>
    public const int CONNECT_FAC_MAX = 12;

    /// <summary>
    /// m_Stat starts as NONE, so ContUpdate does nothing until SetDevelopBuildStart gives it a
    /// status.
    /// </summary>
    public VillageMapConst(int no1, VillageMapMain map_main, VillageMapData map_data)
    {
        m_MapMain = map_main;
        m_MapData = map_data;
        m_ConnectFac = new long[CONNECT_FAC_MAX];
        m_ConstNo = no1;
    }

    public System.DateTime CompDay
    {
        get { return m_CompDay; }
    }

    public System.TimeSpan RestTime
    {
        get { return m_RestTime; }
    }

    public long[] ConnectFac
    {
        get { return m_ConnectFac; }
    }

    public long CompDayTime
    {
        get { return m_CompDayTime; }
    }

    public long RestDayTime
    {
        get { return m_RestDayTime; }
    }

    public int PosX
    {
        get { return m_PosX; }
    }

    public int PosY
    {
        get { return m_PosY; }
    }

    public int SizeX
    {
        get { return m_SizeX; }
    }

    public int SizeY
    {
        get { return m_SizeY; }
    }

    public int GroupNo
    {
        get { return (m_GroupNo); }
    }

    public int DevelopPer
    {
        get { return m_DevelopPer; }
    }

    public int LevelUp
    {
        get { return m_LevelUp; }
    }

    public int TotalSeconds
    {
        get { return m_TotalSeconds; }
    }

    public long FacId
    {
        get { return m_FacId; }
    }

    public bool CompAccessFg
    {
        get { return m_CompAccessFg; }
    }

    public eStat Stat
    {
        get { return m_Stat; }
    }

    public eBuildKind BuildKind
    {
        get { return m_BuildKind; }
    }

    public void ContUpdate()
    {
        // Remaining time is refreshed before ContComplete so the completion check sees the current
        // server time.
        if (m_Stat == eStat.NONE)
        {
            return;
        }

        ContRestTimeUpdate();
        ContComplete();
    }

    public void SetClear()
    {
        // Only the status is reset; position, kind, ids and times keep their old values.
        m_Stat = eStat.NONE;
    }

    /// <summary>
    /// Fills the entry from server data. stat is the server's status (1 build, 2 level-up, 3
    /// reposition, as eStat); any other value leaves Stat, position, size and TotalSeconds unchanged.
    /// </summary>
    public void SetDevelopBuildStart(int x1, int y1,
                                     eBuildKind kind, int stat, long fac_id, int level,
                                     long comp_day, bool complete, long[] connect)
    {
        // The group is read before the status branches because the LEVELUP branch takes its
        // position from this group's anchor cell.
        m_GroupNo = m_MapData.GetGroupNo(x1, y1);
        m_BuildKind = kind;
        m_FacId = fac_id;
        m_LevelUp = level;
        m_CompDayTime = comp_day;
        m_CompAccessFg = complete;

        // When not complete, the remaining time is computed now and the 15-call countdown starts
        // before any request.
        if(complete == true)
        {
            m_RestDayTime = 0;
        }
        else
        {
            ContRestTimeUpdate();
            m_Delay = 15;
        }


        // Every slot is reset to -1 first, so a shorter list leaves the tail empty; for example,
        // three ids fill slots 0 to 2 and slots 3 to 11 stay -1.
        for (int i = 0; i < CONNECT_FAC_MAX; i++)
        {
            m_ConnectFac[i] = -1;
        }
        if (connect != null)
        {
            for (int i = 0; i < connect.Length; i++)
            {
                m_ConnectFac[i] = connect[i];
            }
        }

        // Level-up marks only the cell (x1, y1) as NOW_LEVELUP, and its duration comes from the
        // table at the target level.
        if (stat == (int)eStat.LEVELUP)
        {
            m_Stat = eStat.LEVELUP;
            m_PosX = m_MapData.Group[m_GroupNo].PosX;
            m_PosY = m_MapData.Group[m_GroupNo].PosY;
            m_SizeX = VillageDefine.GetBuildParam(m_BuildKind, VillageDefine.eBuildItem.SIZEX);
            m_SizeY = VillageDefine.GetBuildParam(m_BuildKind, VillageDefine.eBuildItem.SIZEY);
            m_MapData.SetLevelUpStart(x1, y1);
            m_TotalSeconds = VillageDefine.GetFacLevelParam(kind, level, VillageDefine.eFacLevelItem.TIME);
        }
        else if (stat == (int)eStat.REPOSITION)
        {
            // Repositioning marks only the origin cell and has no duration.
            m_Stat = eStat.REPOSITION;
            m_PosX = x1;
            m_PosY = y1;
            m_SizeX = VillageDefine.GetBuildParam(kind, VillageDefine.eBuildItem.SIZEX);
            m_SizeY = VillageDefine.GetBuildParam(kind, VillageDefine.eBuildItem.SIZEY);
            m_MapData.SetRepositionStart(x1, y1);
            m_TotalSeconds = 0;
        }
        else if (stat == (int)eStat.BUILD)
        {
            // A new build marks every footprint cell as NOW_BUILD and stops its chip model; a 2×2
            // at (5,7) touches (5,7), (6,7), (5,8) and (6,8). The duration is the level-1 time.
            m_Stat = eStat.BUILD;
            m_PosX = x1;
            m_PosY = y1;
            m_SizeX = VillageDefine.GetBuildParam(kind, VillageDefine.eBuildItem.SIZEX);
            m_SizeY = VillageDefine.GetBuildParam(kind, VillageDefine.eBuildItem.SIZEY);

            for (int yy = 0; yy < m_SizeY; yy++)
            {
                for (int xx = 0; xx < m_SizeX; xx++)
                {
                    m_MapData.SetBuildStart(x1 + xx, y1 + yy);
                    m_MapMain.Main.MapModel.SetFacStopMapChipModel(x1 + xx, y1 + yy, false);
                }
            }
            m_TotalSeconds = VillageDefine.GetFacLevelParam(kind, 1, VillageDefine.eFacLevelItem.TIME);
        }
    }

    public void ContRestTimeUpdate()
    {
        m_RestDayTime = m_CompDayTime - ComUpdate.Instance.ServerDayTime;
    }

    /// <summary>
    /// UtilClock splits the difference between completion and server time into components; year and
    /// month are discarded and days are folded into hours, so 1 day 3 h gives hour 27.
    /// </summary>
    public void GetRestTime(out int hour, out int min, out int sec)
    {
        long sa = UtilClock.GetDateTimeDiv(this.m_CompDayTime, ComUpdate.Instance.ServerDayTime, true);
        int year, month, day;

        UtilClock.ConvDateTimeSplit(out year, out month, out day, out hour, out min, out sec, sa);
        hour = hour + (day * 24);   // 24時間は1日として加算
    }

    private void ContComplete()
    {
        // Nothing happens while a shop screen is open or while time remains.
        if (ComUpdate.Instance.Shop.ShopType != ComShop.eShopType.NONE)
        {
            return;
        }
        if (m_RestDayTime > 0)
        {
            return;
        }

        if (m_CompAccessFg == false)
        {
            if (m_Delay > 0)
            {
                m_Delay--;
            }
            else
            {
                // Once the previous request has been cleared, the flag drops and a new request is
                // raised in the same call, so an incomplete entry keeps re-requesting after each
                // finished request.
                if (m_NetMapReqFg == true)
                {
                    if (m_MapMain.Main.NetMapReq == false)
                    {
                        m_NetMapReqFg = false;
                    }
                }

                if (m_NetMapReqFg == false)
                {
                    m_MapMain.Main.NetMapReq = true;
                    m_NetMapReqFg = true;
                }
            }
        }
    }

    public void SetDataCopy(VillageMapConst dt1)
    {
        // ConnectFac is copied element by element into this entry's own array, so the two entries
        // do not share it; dt1's array must have at least as many slots.
        m_CompDay = dt1.CompDay;
        m_RestTime = dt1.RestTime;
        for (int i = 0; i < m_ConnectFac.Length; i++)
        {
            m_ConnectFac[i] = dt1.ConnectFac[i];
        }
        m_CompDayTime = dt1.CompDayTime;
        m_RestDayTime = dt1.RestDayTime;
        m_PosX = dt1.PosX;
        m_PosY = dt1.PosY;
        m_SizeX = dt1.SizeX;
        m_SizeY = dt1.SizeY;
        m_GroupNo = dt1.GroupNo;
        m_DevelopPer = dt1.DevelopPer;
        m_LevelUp = dt1.LevelUp;
        m_TotalSeconds = dt1.TotalSeconds;
        m_CompAccessFg = dt1.CompAccessFg;
        m_Stat = dt1.Stat;
        m_BuildKind = dt1.BuildKind;
    }

}
