/// <summary>
/// Holds the solo quest screen's navigation state in one lazily created shared instance, reached
/// through Instance because the constructor is private. The fields keep route, group, quest, drama
/// and tutorial state plus the quest list scroll position. Reset restores every field to the same
/// defaults the field initializers give.
/// </summary>
public class VillageSoloBackupParam {

	public VillageSoloMain.eROUTE m_RouteId = VillageSoloMain.eROUTE.NONE;
	public VillageSoloMain.eGroupType m_GroupType = VillageSoloMain.eGroupType.NONE;
	public long m_GroupId = -1;
	public int m_GroupNo = -1;
	public int m_QuestNo = -1;
	public long m_QuestId = -1;
	public VillageSoloMain.eQuestType m_QuestType = VillageSoloMain.eQuestType.NONE;
	public bool m_BattleFg = false;

	public string m_DramaId = null;
	public int m_TutoStep = 0;
	public VillageSoloMain.eDramaPlayState m_DramaPlayState = VillageSoloMain.eDramaPlayState.INVISIBLE;

	public float m_QuestScrollPosY = 0;


	private VillageSoloBackupParam()
	{
		Reset();
	}
	private static VillageSoloBackupParam m_Instance = null;
	public static VillageSoloBackupParam Instance{
		get{
			if(m_Instance == null){
				m_Instance = new VillageSoloBackupParam();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// Saved state is discarded only by calling Reset. Apart from construction, nothing in this
	/// class calls it.
	/// </summary>
	public void Reset(){
		m_RouteId = VillageSoloMain.eROUTE.NONE;
		m_GroupType = VillageSoloMain.eGroupType.NONE;
		m_GroupId = -1;
		m_GroupNo = -1;
		m_QuestNo = -1;
		m_QuestId = -1;
		m_QuestType = VillageSoloMain.eQuestType.NONE;
		m_BattleFg = false;

		m_DramaId = null;
		m_TutoStep = 0;
		m_DramaPlayState = VillageSoloMain.eDramaPlayState.INVISIBLE;
	
		m_QuestScrollPosY = 0;

	}
}
