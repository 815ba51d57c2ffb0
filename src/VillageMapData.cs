/// <summary>
/// Holds the village grid (cell kind, level, development status, group and footprint) and derives
/// each cell's status from it. The constructor loads a default layout: from a binary resource in
/// development mode, or from a fixed facility table in construct mode. ChkDevStatAll first runs
/// SetupGroup to give multi-cell buildings a group and footprint offsets. It then sets cell
/// statuses from the kind table and the pending build, level-up and reposition data, and finally
/// runs either the construct-mode build checks or the development fill spreading out from the
/// symbol. The nested VillageMapPartsRoot stores cells as [y,x], while the public methods take (x,
/// y).
/// </summary>
public class VillageMapDataChkDevStat
{
    /// <summary>
    /// During the development fill, marks a cell that can pass development on to its neighbours.
    /// </summary>
    public bool m_Enable = false;	// ステータス有効
    /// <summary>
    /// Marks a cell the fill has already decided, so later sweeps skip it.
    /// </summary>
    public bool m_Set = false;	// 調査済み
}

public class VillageMapData
{
    /// <summary>
    /// Number of row bands GetMapCheckRange divides the map into.
    /// </summary>
    private const int CHECK_COUNT = 4;

    private VillageMapContBase              m_MapMain = null;

    //---------------------------------------------
    // 村データ
    private VillageMapPartsRoot  m_Parts;
    /// 村グループ
    VillageMapGroup[]   m_Group;

    /// <summary>
    /// Bounds found by the last layout load: minimum cell and size (maximum + 1).
    /// </summary>
    private int         m_MapMinX;
    private int         m_MapMinY;
    private int         m_MapSizeX;
    private int         m_MapSizeY;
    /// <summary>
    /// Actual cell array dimensions; every full-grid loop uses these, not MapSize.
    /// </summary>
    private int         m_ArraySizeX;
    private int         m_ArraySizeY;
    /// <summary>
    /// Length of m_Group; SetupGroup indexes it with yy * ArraySizeX + xx, so it must exceed the
    /// row-major index of any group origin.
    /// </summary>
    private int         m_GroupSize = 0;
    /// <summary>
    /// Rows per band: (MapSizeY - MapMinY) / CHECK_COUNT.
    /// </summary>
    private int         m_CheckRange = 0;
    /// <summary>
    /// Records which loader ran last; each loader sets one of these true and the other false.
    /// </summary>
    private bool        m_IsDevelop = false;
    private bool        m_IsConstruct = false;


    //-------------------------------------------------------------
    // コンストラクター

    public VillageMapData(VillageMapContBase map_cont, int array_x, int array_y, int group_size)
    {
        // Cells are created before a loader runs because the loaders write into them; development
        // mode loads resource map 1, construct mode loads table layer 0.
        ComUser.SetOwnerFacClear();

        m_MapMain = map_cont;

        m_Parts = new VillageMapPartsRoot();
        m_Parts.Create(array_y, array_x);

        m_Group = new VillageMapGroup[group_size];

        m_ArraySizeX = array_x;
        m_ArraySizeY = array_y;
        m_GroupSize = group_size;

        for (int yy = 0; yy < array_y; yy++)
        {
            for (int xx = 0; xx < array_x; xx++)
            {
                m_Parts.CreateItem(yy, xx, new VillageMapParts(xx, yy));
            }
        }

        for (int i = 0; i < group_size; i++)
        {
            m_Group[i] = new VillageMapGroup();
            m_Group[i].SetDataClear();
        }

        if (m_MapMain.IsDevelopment == true)
        {
            GetDefMapData(1);
        }
        else if (m_MapMain.IsConstruct == true)
        {
            GetDefFacMapData(0);
        }
    }

    //-------------------------------------------------------------
    // プロパティ

    //--------------------------------------------------
    // 村グループ管理

    public VillageMapGroup[] Group
    {
        get { return (m_Group); }
    }

    //--------------------------------------------------
    // マップサイズ

    public int MapSizeX
    {
        // Can be overwritten from outside after loading; GetMapCheckRange ends its last band at
        // this value.
        get { return(m_MapSizeX); }
        set { m_MapSizeX = value; }
    }

    public int MapSizeY
    {
        get { return(m_MapSizeY); }
        set { m_MapSizeY = value; }
    }

    public int MapMinX
    {
        get { return(m_MapMinX); }
    }

    public int MapMinY
    {
        get { return(m_MapMinY); }
    }

    //-------------------------------------------------------------
    // マップデータ処理

    public void GetDefMapData(int map_no)
    {
        int xx, yy, num;
        int symbol_x = int.MaxValue;
        int symbol_y = int.MaxValue;
        int max_x = -1;
        int max_y = -1;
        int min_x = 1000;
        int min_y = 1000;
        int offset = 0;

        // Each map occupies 64 rows × 64 cells × 2 bytes = 8192 bytes, so map_no selects a block
        // of that size.
        offset = 8192 * map_no;
        for (yy = 0; yy < 64; yy++)
        {
            // Rows past the array height stop reading; the remaining data is never used.
            if (yy >= m_ArraySizeY)
            {
                break;
            }
            for (xx = 0; xx < 64; xx++)
            {
                if (xx >= m_ArraySizeX)
                {
                    // Cells past the array width still advance 2 bytes to keep the offset aligned;
                    // a 40-wide array skips 24 cells (48 bytes) per row.
                    offset += 2;
                }
                else
                {
                    // The low 8 bits give the kind and the bits above give the level; the two
                    // offset increments in this branch together step over the 2-byte cell.
                    num = System.BitConverter.ToChar(ComLoad.ResMapDef.m_Bytes, offset);
                    m_Parts.SetBuildKind(yy, xx, (eBuildKind)(num & 0xff));
                    offset++;

                    // Kinds outside the enum range become NONE2.
                    if ((int)(m_Parts.GetBuildKind(yy, xx)) >= (int)eBuildKind.NUM)
                    {
                        m_Parts.SetBuildKind(yy, xx, eBuildKind.NONE2);
                    }

                    // TOWN_3x3 cells keep no level; their smallest x and smallest y give the
                    // symbol position.
                    if (m_Parts.GetBuildKind(yy, xx) != eBuildKind.TOWN_3x3)
                    {
                        m_Parts.SetBuildLevel(yy, xx, (num >> 8));
                    }
                    else
                    {
                        if (xx < symbol_x)
                        {
                            symbol_x = xx;
                        }
                        if (yy < symbol_y)
                        {
                            symbol_y = yy;
                        }
                    }
                    offset++;

                    // Every cell inside the array is counted whatever its kind, so a 40×30 array
                    // yields MapSize 40×30 and MapMin 0,0.
                    if (xx > max_x)
                    {
                        max_x = xx;
                    }
                    if (yy > max_y)
                    {
                        max_y = yy;
                    }
                    if (xx < min_x)
                    {
                        min_x = xx;
                    }
                    if (yy < min_y)
                    {
                        min_y = yy;
                    }

                    m_Parts.SetDevFg(yy, xx, false);
                }
            }
        }

        // The symbol position is set only if a TOWN_3x3 cell was found.
        if ((symbol_x != int.MaxValue) && (symbol_y != int.MaxValue))
        {
            m_MapMain.SetSymbolPos(symbol_x, symbol_y);
        }
        m_MapSizeX = max_x + 1;
        m_MapSizeY = max_y + 1;
        m_MapMinX = min_x;
        m_MapMinY = min_y;
        // For example, MapSizeY 30 and MapMinY 0 give 7 rows per band.
        m_CheckRange = (m_MapSizeY - m_MapMinY) / CHECK_COUNT;
        m_IsDevelop = true;
        m_IsConstruct = false;
    }

    public void GetDefFacMapData(int map_no)
    {
        int xx, yy;
        int symbol_x = int.MaxValue;
        int symbol_y = int.MaxValue;
        int max_x = -1;
        int max_y = -1;
        int min_x = 1000;
        int min_y = 1000;

        // Always reads table layer 0 whatever map_no is, and writes a 15×15 block, so the array
        // must be at least that size.
        for (yy = 0; yy < 15; yy++)
        {
            for (xx = 0; xx < 15; xx++)
            {
                m_Parts.SetBuildKind(yy, xx, (eBuildKind)VillageDefine.m_FacMapDefData[0, yy, xx]);
                if (m_Parts.GetBuildKind(yy, xx) == eBuildKind.SYMBOL)
                {
                    if (xx < symbol_x)
                    {
                        symbol_x = xx;
                    }
                    if (yy < symbol_y)
                    {
                        symbol_y = yy;
                    }
                }
                if (xx > max_x)
                {
                    max_x = xx;
                }
                if (yy > max_y)
                {
                    max_y = xx;
                }
                if (xx < min_x)
                {
                    min_x = xx;
                }
                if (yy < min_y)
                {
                    min_y = yy;
                }
            }
        }
        // Called even when no SYMBOL cell exists, in which case both coordinates are int.MaxValue.
        m_MapMain.SetSymbolPos(symbol_x, symbol_y);
        m_MapSizeX = max_x + 1;
        m_MapSizeY = max_y + 1;
        m_MapMinX = min_x;
        m_MapMinY = min_y;
        m_CheckRange = (m_MapSizeY - m_MapMinY) / CHECK_COUNT;
        m_IsDevelop = false;
        m_IsConstruct = true;
    }

    //-------------------------------------------------------------
    // マップ制御

    public int GetMapCheckRange(int index, out int srt_y, out int end_y)
    {
        // Band index gives rows [srt_y, end_y), and the last band runs to MapSizeY to absorb the
        // remainder. With CheckRange 7 and MapSizeY 30, index 3 gives rows 21 to 30 and returns 0,
        // so callers can cycle through the bands.
        srt_y = m_CheckRange * index;
        if (index == (CHECK_COUNT - 1))
        {
            end_y = (int)m_MapSizeY;
        }
        else
        {
            end_y = srt_y + m_CheckRange;
        }

        return ((index + 1) % CHECK_COUNT);
    }

    //-------------------------------------------------------------
    // コンテンツ

    /// メイン処理

    public void ContMain()
    {
    }

    //-------------------------------------------------------------
    // 施設管理

    public void SetBuildKindClearAll()
    {
        // Every cell becomes NONE1 at level 1 with id -1.
        for (int yy = 0; yy < m_ArraySizeY; yy++)
        {
            for (int xx = 0; xx < m_ArraySizeX; xx++)
            {
                m_Parts.SetBuildKindParam(yy, xx, eBuildKind.NONE1, 1, -1);
            }
        }
    }

    public eBuildKind GetBuildKind(int x1, int y1)
    {
        // The public accessors take (x, y) and pass (y, x) to the cell store.
        return (m_Parts.GetBuildKind(y1, x1));
    }

    public void SetBuildKind(int x1, int y1, eBuildKind kind, int level, long id)
    {
        m_Parts.SetBuildKindParam(y1, x1, kind, level, id);
    }

    public eDevStat GetDevStat(int x1, int y1)
    {
        return (m_Parts.GetDevStat(y1, x1));
    }

    public int GetGroupNo(int x1, int y1)
    {
        return (m_Parts.GetGroupNo(y1, x1));
    }

    public VillageMapGroup GetGroup(int x1, int y1)
    {
        // Returns null for a cell outside any group (group -1).
        int group_no = m_Parts.GetGroupNo(y1, x1);
        if (group_no != -1)
        {
            return (m_Group[group_no]);
        }

        return (null);
    }

    public int GetBuildLevel(int x1, int y1)
    {
        return (m_Parts.GetBuildLevel(y1, x1));
    }

    public int GetBuildSizeX(int x1, int y1)
    {
        return (m_Parts.GetBuildSizeX(y1, x1));
    }

    public int GetBuildSizeY(int x1, int y1)
    {
        return (m_Parts.GetBuildSizeY(y1, x1));
    }

    public int GetBuildSizeNo(int x1, int y1)
    {
        return (m_Parts.GetBuildSizeNo(y1, x1));
    }

    public long GetFacId(int x1, int y1)
    {
        return (m_Parts.GetFacId(y1, x1));
    }

    /// <summary>
    /// Maps a cell to its group's anchor when the group holds a building, otherwise returns the
    /// input position; returns -1 for an ungrouped cell.
    /// </summary>
    public int ConvPosToGroupPos(out int ox1, out int oy1, int ix1, int iy1)
    {
        int group_no = GetGroupNo(ix1, iy1);

        if (group_no < 0)
        {
            ox1 = -1;
            oy1 = -1;
            return (-1);
        }

        if (m_Group[group_no].BuildKind != eBuildKind.NONE1)
        {
            ox1 = m_Group[group_no].PosX;
            oy1 = m_Group[group_no].PosY;
        }
        else
        {
            ox1 = ix1;
            oy1 = iy1;
        }

        return (group_no);
    }

    public void SetDevelopFg(int x1, int y1, bool fg1)
    {
        m_Parts.SetDevFg(y1, x1, fg1);
    }

    public bool GetDevelopFg(int x1, int y1)
    {
        // In construct mode, every cell counts as developed.
        if (m_IsConstruct == true)
        {
            return (true);
        }

        return (m_Parts.GetDevFg(y1, x1));
    }

    //-------------------------------------------------------------
    // 状態管理

    public void ChkDevStatAll()
    {
        // Groups and footprints must be rebuilt first, because the pending-data checks below and
        // the development fill read them.
        SetupGroup();

        for (int yy = 0; yy < m_ArraySizeY; yy++)
        {
            for (int xx = 0; xx < m_ArraySizeX; xx++)
            {
                // Each cell starts from its kind's table status, and anything other than
                // FACILITIES is reset to UNREASON as a baseline.
                m_Parts.SetDevStat(yy, xx, (eDevStat)VillageDefine.GetBuildParam(m_Parts.GetBuildKind(yy, xx), VillageDefine.eBuildItem.DEVELOP));
                if (m_Parts.GetDevStat(yy, xx) != eDevStat.FACILITIES)
                {
                    m_Parts.SetDevStat(yy, xx, eDevStat.UNREASON);
                }


                // A pending build on a cell above level 1 is shown as a level-up. The level-up and
                // reposition checks that follow can overwrite it, so the last matching check wins.
                if (m_MapMain.GetBuildData(xx, yy) >= 0)
                {
                    if (m_Parts.GetBuildLevel(yy, xx) > 1)
                    {   // レベル1以上
                        SetLevelUpStart(xx, yy);
                    }
                    else
                    {
                        SetBuildStart(xx, yy);
                    }
                }
                if (m_MapMain.GetLevelUpData(xx, yy) >= 0)
                {
                    SetLevelUpStart(xx, yy);
                }
                if (m_MapMain.GetRepositionData(xx, yy) >= 0)
                {
                    SetRepositionStart(xx, yy);
                }
            }
        }

        // In construct mode, cells whose status is below POSS_DEVELOP in enum order get their
        // table status again before the build and level-up checks run.
        if (m_IsConstruct == true)
        {
            VillageMapCheck.Instance.ResetBuildEnable();
            for (int yy = 0; yy < m_ArraySizeY; yy++)
            {
                for (int xx = 0; xx < m_ArraySizeX; xx++)
                {
                    if (m_Parts.GetDevStat(yy, xx) >= eDevStat.POSS_DEVELOP)
                    {
                        continue;
                    }
                    eBuildKind mine_kind = m_Parts.GetBuildKind(yy, xx);
                    m_Parts.SetDevStat(yy, xx, (eDevStat)VillageDefine.GetBuildParam(mine_kind, VillageDefine.eBuildItem.DEVELOP));
                }
            }
            VillageMapCheck.Instance.ChkBuildEnable();

            VillageMapCheck.Instance.UpdateFacLvupEnable();
        }
        else if (m_IsDevelop == true)
        {
            ChkDevStatAllDevelop();
        }

        // On the very first call the flag is set, and if money remains the fill runs again. In
        // development mode the fill therefore runs twice, and only the second run reaches
        // ChkDevelopEnable.
        if (!VillageMapCheck.Instance.DevelopInit)
        {
            VillageMapCheck.Instance.DevelopInit = true;
            if (ComUser.MoneyRest > 0)
            {
                ChkDevStatAllDevelop();
            }
        }
    }

    /// <summary>
    /// Spreads development outward from the symbol's 3×3 area in repeated full sweeps until a sweep
    /// accepts nothing. Because cells are scanned in row-major order, a chain running right or down
    /// can resolve in one sweep, while a chain running left or up needs one sweep per step. Each
    /// cell is decided at most once, so the loop ends.
    /// </summary>
    private void ChkDevStatAllDevelop()
    {
        VillageMapCheck.Instance.ResetDevelopEnable();

        VillageMapDataChkDevStat[,] check = new VillageMapDataChkDevStat[m_ArraySizeY, m_ArraySizeX];

        for (int yy = 0; yy < m_ArraySizeY; yy++)
        {
            for (int xx = 0; xx < m_ArraySizeX; xx++)
            {
                check[yy, xx] = new VillageMapDataChkDevStat();
            }
        }

        int symbol_x, symbol_y;

        m_MapMain.GetSymbolPos(out symbol_x, out symbol_y);
        {
            // The seed area is sized from TOWN_3x3 and must lie inside the array.
            for (int yy = symbol_y; yy < (symbol_y + VillageDefine.GetBuildParam(eBuildKind.TOWN_3x3, VillageDefine.eBuildItem.SIZEY)); yy++)
            {
                for (int xx = symbol_x; xx < (symbol_x + VillageDefine.GetBuildParam(eBuildKind.TOWN_3x3, VillageDefine.eBuildItem.SIZEX)); xx++)
                {
                    check[yy, xx].m_Enable = true;
                    check[yy, xx].m_Set = true;
                }
            }
        }

        while (true)
        {
            bool ok = false;

            for (int yy = 0; yy < m_ArraySizeY; yy++)
            {
                for (int xx = 0; xx < m_ArraySizeX; xx++)
                {
                    if ((check[yy, xx].m_Enable == true) || (check[yy, xx].m_Set == true))
                    {
                        continue;
                    }
                    eBuildKind mine_kind = m_Parts.GetBuildKind(yy, xx);
                    eDevStat stat = (eDevStat)VillageDefine.GetBuildParam(mine_kind, VillageDefine.eBuildItem.DEVELOP);
                    // Only cells whose table status is POSS_BUILD, POSS_DEVELOP or SCALE can be
                    // reached.
                    switch (stat)
                    {
                        case eDevStat.POSS_BUILD:
                        case eDevStat.POSS_DEVELOP:
                        case eDevStat.SCALE:
                            break;
                        default:
                            continue;
                    }
                    bool enable = false;

                    // Up, down, left and right neighbours are tried in that order, each only when
                    // it is inside the array; the first match can replace stat.
                    if ((yy > 0) && ChkDevEnable(check, xx, yy, 0, -1, ref stat))
                    {
                        enable = true;
                    }
                    if ((enable == false) && (yy < (m_ArraySizeY - 1)) && ChkDevEnable(check, xx, yy, 0, 1, ref stat))
                    {
                        enable = true;
                    }
                    if ((enable == false) && (xx > 0) && ChkDevEnable(check, xx, yy, -1, 0, ref stat))
                    {
                        enable = true;
                    }
                    if ((enable == false) && (xx < (m_ArraySizeX - 1)) && ChkDevEnable(check, xx, yy, 1, 0, ref stat))
                    {
                        enable = true;
                    }
                    // A cell flagged as developed is accepted even with no qualifying neighbour.
                    if ((enable == false) && (m_Parts.GetDevFg(yy, xx)))
                    {
                        enable = true;
                    }
                    if (enable == true)
                    {
                        m_Parts.SetDevStat(yy, xx, stat);
                        // Only plain, symbol and town cells pass development on; other accepted
                        // cells get a status but do not spread it.
                        if ((mine_kind == eBuildKind.PLAIN) || (mine_kind == eBuildKind.SYMBOL) || (mine_kind == eBuildKind.TOWN_3x3))
                        {
                            check[yy, xx].m_Enable = true;
                        }
                        if ((VillageMapCheck.Instance.DevelopInit) && (!VillageMapCheck.Instance.DevelopEnable))
                        {
                            VillageMapCheck.Instance.ChkDevelopEnable(stat, mine_kind, m_Parts.GetBuildLevel(yy, xx));
                        }
                        check[yy, xx].m_Set = true;
                        ok = true;
                    }
                }
            }
            if (ok == false)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Resets every cell to ungrouped 1×1, then scans in row-major order. The first unclaimed
    /// non-NONE1 cell becomes a group origin, numbered by its row-major index, and claims its
    /// footprint so later cells in it are skipped. For example, a 2×2 at (3,1) in a 20-wide array
    /// is group 23, and its cells get BuildSizeNo 0, 10, 1 and 11 (xx2 * 10 + yy2).
    /// </summary>
    public void SetupGroup()
    {
        for (int yy = 0; yy < m_ArraySizeY; yy++)
        {
            for (int xx = 0; xx < m_ArraySizeX; xx++)
            {
                m_Parts.SetGroupNo(yy, xx, -1);
                m_Parts.SetBuildSizeX(yy, xx, 1);
                m_Parts.SetBuildSizeY(yy, xx, 1);
                m_Parts.SetBuildSizeNo(yy, xx, -1);
            }
        }

        for (int i = 0; i < m_GroupSize; i++)
        {
            m_Group[i].DataSetFg = false;
        }

        eBuildKind mine_kind;
        int group_no;
        int map_build;
        int group_count = 0;
        for (int yy = 0; yy < m_ArraySizeY; yy++)
        {
            for (int xx = 0; xx < m_ArraySizeX; xx++)
            {
                if ((int)m_Parts.GetBuildKind(yy, xx) == (int)eBuildKind.NONE1)
                {
                    continue;
                }
                if (m_Parts.GetGroupNo(yy, xx) >= 0)
                {
                    continue;
                }
                group_no = yy * m_ArraySizeX + xx;
                mine_kind = m_Parts.GetBuildKind(yy, xx);
                map_build = m_MapMain.GetBuildData(xx, yy);
                if (map_build >= 0)
                {
                    // A pending build's kind replaces the map kind, so its footprint size is used.
                    mine_kind = m_MapMain.GetBuildKind(map_build);
                }
                m_Parts.SetBuildSizeX(yy, xx, VillageDefine.GetBuildParam(mine_kind, VillageDefine.eBuildItem.SIZEX));
                m_Parts.SetBuildSizeY(yy, xx, VillageDefine.GetBuildParam(mine_kind, VillageDefine.eBuildItem.SIZEY));
                // Footprint cells are not bounds-checked, so a building must fit inside the array.
                for (int yy2 = 0; yy2 < m_Parts.GetBuildSizeY(yy, xx); yy2++)
                {
                    for (int xx2 = 0; xx2 < m_Parts.GetBuildSizeX(yy, xx); xx2++)
                    {
                        m_Parts.SetGroupNo(yy + yy2, xx + xx2, group_no);
                        m_Parts.SetBuildSizeNo(yy + yy2, xx + xx2, (xx2 * 10) + yy2);
                        VillageMapCheck.Instance.AddUpdateList(xx + xx2, yy + yy2);
                    }
                }
                // Only kinds at or above SYMBOL get a group record.
                if (m_Parts.GetBuildKind(yy, xx) >= eBuildKind.SYMBOL)
                {
                    m_Group[group_no].SetBuildData(mine_kind, xx, yy, map_build);
                    m_Group[group_no].SetGroupNo(group_no);
                    group_count++;
                }
            }
        }
    }

    /// <summary>
    /// A neighbour qualifies if it is a development source with status at or above FACILITIES other
    /// than SCALE. It also qualifies if it shares the cell's group and is POSS_DEVELOP, NOW_DEVELOP
    /// or REPOSITION; in that case its status is copied so the whole building shows the same
    /// status. Two ungrouped cells (-1) also count as the same group. The caller ensures the
    /// neighbour is inside the array.
    /// </summary>
    public bool ChkDevEnable(VillageMapDataChkDevStat[,] check,
                             int x1, int y1,
                             int ax1, int ay1,
                             ref eDevStat stat)
    {
        int xx = x1 + ax1;
        int yy = y1 + ay1;
        if ((m_Parts.GetDevStat(yy, xx) >= eDevStat.FACILITIES) &&
            (m_Parts.GetDevStat(yy, xx) != eDevStat.SCALE) &&
            (check[yy, xx].m_Enable == true))
        {
            return (true);
        }
        if (m_Parts.GetGroupNo(yy, xx) == m_Parts.GetGroupNo(y1, x1))
        {
            if ((m_Parts.GetDevStat(yy, xx) == eDevStat.POSS_DEVELOP) || (m_Parts.GetDevStat(yy, xx) == eDevStat.NOW_DEVELOP) || (m_Parts.GetDevStat(yy, xx) == eDevStat.REPOSITION))
            {
                stat = m_Parts.GetDevStat(yy, xx);
                return (true);
            }
        }
        return (false);
    }

    public void ChkDevelopEnableAll(bool initialized)
    {
        // Only runs in development mode; with initialized set, it also waits until the first
        // ChkDevStatAll has run.
        if (m_IsDevelop == false)
        {
            return;
        }
        if (initialized)
        {
            if (!VillageMapCheck.Instance.DevelopInit)
            {
                return;
            }
        }
        // Enable state is reset even when no money remains, so it stays cleared in that case.
        VillageMapCheck.Instance.ResetDevelopEnable();

        if (ComUser.MoneyRest <= 0)
        {
            return;
        }
        ChkDevStatAllDevelop();
    }
    //-------------------------------------------------------------
    // 建設管理

    public void SetBuildStart(int x1, int y1)
    {
        m_Parts.SetDevStat(y1, x1, eDevStat.NOW_BUILD);
    }

    public void SetBuildFinish(int x1, int y1)
    {
        m_Parts.SetDevStat(y1, x1, eDevStat.FACILITIES);
    }

    /// <summary>
    /// Marks the cell buildable.
    /// </summary>
    public void SetDevelopReceive(int const_no, int x1, int y1)
    {
        if (m_Parts.GetDevStat(y1, x1) != eDevStat.POSS_BUILD)
        {
            m_Parts.SetDevStat(y1, x1, eDevStat.POSS_BUILD);
        }
    }

    public void SetLevelUpStart(int x1, int y1)
    {
        m_Parts.SetDevStat(y1, x1, eDevStat.NOW_LEVELUP);
    }

    public void SetRepositionStart(int x1, int y1)
    {
        m_Parts.SetDevStat(y1, x1, eDevStat.REPOSITION);
    }

    public int ChkDevelopAdjoin(int x1, int y1)
    {
        return (1);
    }

    /// <summary>
    /// The footprint must fit inside the array, and every cell must be buildable or a facility of
    /// group move. A moving building can therefore overlap its own cells. A 2-wide kind at x = 19
    /// in a 20-wide array fails because 19 &gt; 18.
    /// </summary>
    public bool ChkFacilitiesSpace(eBuildKind kind, int x1, int y1, int move)
    {
        int max_x = VillageDefine.GetBuildParam(kind, VillageDefine.eBuildItem.SIZEX);
        int max_y = VillageDefine.GetBuildParam(kind, VillageDefine.eBuildItem.SIZEY);

        if (x1 > (m_ArraySizeX - max_x))
        {
            return (false);
        }
        if (y1 > (m_ArraySizeY - max_y))
        {
            return (false);
        }
        for (int yy = 0; yy < max_y; yy++)
        {
            for (int xx = 0; xx < max_x; xx++)
            {
                if (GetDevStat(x1 + xx, y1 + yy) == eDevStat.POSS_BUILD)
                {
                }
                else if (GetDevStat(x1 + xx, y1 + yy) == eDevStat.FACILITIES)
                {
                    if (GetGroupNo(x1 + xx, y1 + yy) != move)
                    {
                        return (false);
                    }
                }
                else
                {
                    return (false);
                }
            }
        }
        return (true);
    }

    public int ChkBuildTypeSetLevel(eBuildType type)
    {
        // チュートリアルは別の管理をしてる

        if (m_MapMain.IsDevelopment == true)
        {
            // In development mode the answer comes from the other map data held by the main
            // controller.
            return (m_MapMain.Main.MapMain.MapDataConst.ChkBuildTypeSetLevel(type));
        }

        // Returns the highest level among cells of the type, or 0 if none exist.
        int max_level = 0;

        for (int yy = 0; yy < m_ArraySizeY; yy++)
        {
            for (int xx = 0; xx < m_ArraySizeX; xx++)
            {
                if (type != VillageDefine.ConvBuildKindToBuildType(m_Parts.GetBuildKind(yy, xx)))
                {
                    continue;
                }
                int check_level = m_Parts.GetBuildLevel(yy, xx);
                if (check_level > max_level)
                {
                    max_level = check_level;
                }
            }
        }

        return (max_level);
    }

    /// <summary>
    /// Gives the first row-major cell of the type; ox and oy stay unchanged if none is found.
    /// </summary>
    public void GetBuildTypePos(eBuildType type, ref int ox, ref int oy)
    {
        for (int yy = 0; yy < m_ArraySizeY; yy++)
        {
            for (int xx = 0; xx < m_ArraySizeX; xx++)
            {
                if (type != VillageDefine.ConvBuildKindToBuildType(m_Parts.GetBuildKind(yy, xx)))
                {
                    continue;
                }
                ox = xx;
                oy = yy;
                return;
            }
        }
    }

    public bool ChkDevelopAll()
    {
        // The result is cached until a setter marks the grid changed; getters never clear the
        // cache.
        if (m_Parts.m_Change == false)
        {
            return (m_Parts.m_AllComp);
        }

        for (int yy = 0; yy < m_ArraySizeY; yy++)
        {
            for (int xx = 0; xx < m_ArraySizeX; xx++)
            {
                // Any remaining town, scale, wedge or road kind (by enum range) means development
                // is not finished.
                if ((((int)(m_Parts.GetBuildKind(yy, xx)) >= (int)eBuildKind.TOWN_3x3) && ((int)(m_Parts.GetBuildKind(yy, xx)) <= (int)eBuildKind.TOWN_SCALE)) ||
                     ((m_Parts.GetBuildKind(yy, xx) == eBuildKind.SCALE) || (m_Parts.GetBuildKind(yy, xx) == eBuildKind.WEDGE) ||
                      ((int)(m_Parts.GetBuildKind(yy, xx)) >= (int)eBuildKind.ROAD_VERTICAL) && ((int)(m_Parts.GetBuildKind(yy, xx)) <= (int)eBuildKind.ROAD_BONE)))
                {
                    m_Parts.m_Change = false;
                    m_Parts.m_AllComp = false;
                    return (m_Parts.m_AllComp);
                }
            }
        }

        m_Parts.m_Change = false;
        m_Parts.m_AllComp = true;
        return (m_Parts.m_AllComp);
    }

    /// <summary>
    /// Stores cells indexed [y,x]; every setter sets m_Change, which ChkDevelopAll uses to decide
    /// whether to rescan.
    /// </summary>
    private class VillageMapPartsRoot
    {
        private VillageMapParts[,] m_Data;
        public bool m_AllComp = false;
        /// <summary>
        /// Starts true so the first ChkDevelopAll scans the grid.
        /// </summary>
        public bool m_Change = true;
        public VillageMapPartsRoot()
        {
        }
        public void Create(int a_y, int a_x)
        {
            m_Data = new VillageMapParts[a_y, a_x];
            m_AllComp = false;
            m_Change = true;
        }
        public void CreateItem(int a_y, int a_x, VillageMapParts a_item)
        {
            m_Data[a_y, a_x] = a_item;
            m_Change = true;
        }
        public void SetBuildKindParam(int a_y, int a_x, eBuildKind a_kind, int a_level, long a_id)
        {
            m_Data[a_y, a_x].SetBuildKindParam(a_kind, a_level, a_id);
            m_Change = true;
        }
        public eBuildKind GetBuildKind(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].BuildKind;
        }
        public void SetBuildKind(int a_y, int a_x, eBuildKind a_buildkind)
        {
            m_Data[a_y, a_x].BuildKind = a_buildkind;
            m_Change = true;
        }
        public int GetBuildLevel(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].BuildLevel;
        }
        public void SetBuildLevel(int a_y, int a_x, int a_buildlevel)
        {
            m_Data[a_y, a_x].BuildLevel = a_buildlevel;
            m_Change = true;
        }
        public bool GetDevFg(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].DevFg;
        }
        public void SetDevFg(int a_y, int a_x, bool a_devfg)
        {
            m_Data[a_y, a_x].DevFg = a_devfg;
            m_Change = true;
        }
        public eDevStat GetDevStat(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].DevStat;
        }
        public void SetDevStat(int a_y, int a_x, eDevStat a_devstat)
        {
            m_Data[a_y, a_x].DevStat = a_devstat;
            m_Change = true;
        }
        public int GetGroupNo(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].GroupNo;
        }
        public void SetGroupNo(int a_y, int a_x, int a_groupno)
        {
            m_Data[a_y, a_x].GroupNo = a_groupno;
            m_Change = true;
        }
        public int GetBuildSizeX(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].BuildSizeX;
        }
        public void SetBuildSizeX(int a_y, int a_x, int a_buildsizex)
        {
            m_Data[a_y, a_x].BuildSizeX = a_buildsizex;
            m_Change = true;
        }
        public int GetBuildSizeY(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].BuildSizeY;
        }
        public void SetBuildSizeY(int a_y, int a_x, int a_buildsizey)
        {
            m_Data[a_y, a_x].BuildSizeY = a_buildsizey;
            m_Change = true;
        }
        public int GetBuildSizeNo(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].BuildSizeNo;
        }
        public void SetBuildSizeNo(int a_y, int a_x, int a_buildsizeno)
        {
            m_Data[a_y, a_x].BuildSizeNo = a_buildsizeno;
            m_Change = true;
        }
        public long GetFacId(int a_y, int a_x)
        {
            return m_Data[a_y, a_x].FacId;
        }
    }
}
