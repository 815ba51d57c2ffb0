/// <summary>
/// Keeps one shared set of route, raid type, raid detail id, drama id and tutorial step, created on
/// the first read of Instance. Reset, which the private constructor also runs, restores NONE, 0,
/// -1, null and 0.
/// </summary>
public class VillageBtlRuinBackupParam
{
	public VillageBtlRuinMain.eROUTE	m_RouteId;
	public int							m_RaidType;
	public long							m_RaidDtlId;
	public string						m_DramaId;
	public int							m_TutoStep;

	private VillageBtlRuinBackupParam()
	{
		Reset();
	}

	static private VillageBtlRuinBackupParam m_Instance = null;
	static public VillageBtlRuinBackupParam Instance
	{
		get
		{
			if( m_Instance == null )
			{
				m_Instance = new VillageBtlRuinBackupParam();
			}
			return m_Instance;
		}
	}

	public void Reset()
	{
		m_RouteId = VillageBtlRuinMain.eROUTE.NONE;
		m_RaidType = 0;
		m_RaidDtlId = -1;
		m_DramaId = null;
		m_TutoStep = 0;
	}
}
