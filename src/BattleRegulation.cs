/// <summary>
/// Keeps a fixed table of arena regulation slots, each holding a flag and an integer parameter,
/// indexed by regulation type. ChkRegulation switches entries on for an arena battle, and the three
/// getters read a slot by that same index.
/// </summary>
public class BattleRegulation
{
    private BattleCalc m_calc;

    ArenaRegulationData[] m_arena_reg_data;

    public class ArenaRegulationData
    {
        public bool m_flag;
        public int m_param;
    }

	public BattleRegulation(BattleCalc calc)
    {
        m_calc = calc;

        // Slots 0 to 40 exist, and none of the accessors check the range, so a type outside it
        // throws IndexOutOfRangeException.
        m_arena_reg_data = new ArenaRegulationData[41];
        for (int i = 0; i < m_arena_reg_data.Length; i++) {
            m_arena_reg_data[i] = new ArenaRegulationData();
            m_arena_reg_data[i].m_flag = false;
            m_arena_reg_data[i].m_param = 0;
        }
	}

    public ArenaRegulationData GetRegData(int type)
    {
        return m_arena_reg_data[type];
    }

    public bool ChkRegData(int type)
    {
        if (m_arena_reg_data[type].m_flag) {
            return true;
        }

        return false;
    }

    public int GetRegDataParam(int type)
    {
        return m_arena_reg_data[type].m_param;
    }

    /* レギュレーション */
    public void ChkRegulation()
    {
        if (ComBattle.BattleType == ComBattle.eBattleType.ARENA) {
            // Reads only the first three rows of ArenaRegList. In each row, [0] is the slot index
            // and [1] is its parameter, so a row {5, 2} turns slot 5 on with param 2.
            for (int i = 0; i < 3; i++) {
                m_arena_reg_data[ComBattle.ArenaRegList[i][0]].m_flag = true;
                m_arena_reg_data[ComBattle.ArenaRegList[i][0]].m_param = ComBattle.ArenaRegList[i][1];
            }
        }
    }
}
