/// <summary>
/// One scout-list entry: character MID, employment item and its count, lottery id and lock state.
/// Clear resets the ids to -1 and unlocks the entry.
/// </summary>
public class VillageBarCharaData
{
	public const int CHARA_LOCK = 0;
	public const int CHARA_UNLOCK = 1;

	public int m_CharaMID = -1;
	public int m_EmploymentItemId = -1;
	public int m_EmploymentItemCount;
	public int m_LotteryId = -1;
	public int m_CharaLockSt;

	public VillageBarCharaData()
	{
		Clear();
	}

	public void Clear()
	{
		m_CharaMID = -1;
		m_EmploymentItemId = -1;
		m_EmploymentItemCount = 0;
		m_LotteryId = -1;
		m_CharaLockSt = CHARA_UNLOCK;
	}
}
