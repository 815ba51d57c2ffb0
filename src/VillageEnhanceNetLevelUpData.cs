/// <summary>
/// Holds a weapon level-up result: level, exp and funds start at -1, the skill and material arrays
/// start null, and their count properties return 0 for null. Clear does nothing.
/// </summary>
public class VillageEnhanceNetLevelUpData
{
	public class SkillData
	{
		public int m_Id;
		public int m_Level;
	}

	public int m_WeaponLevel = -1;
	public int m_WeaponExp = -1;
	public int m_Funds = -1;

	public SkillData[] m_SkillDataList = null;
	public int SkillDataListNum
	{
		get {
			if (m_SkillDataList != null) {
				return m_SkillDataList.Length;
			}
			return 0;
		}
	}

	public int[] m_SkillUpMatrialList = null;
	public int SkillUpMatrialListNum
	{
		get {
			if (m_SkillUpMatrialList != null) {
				return m_SkillUpMatrialList.Length;
			}
			return 0;
		}
	}
	
	
	
	public VillageEnhanceNetLevelUpData()
	{
	}
	public void Clear()
	{
	}

}
