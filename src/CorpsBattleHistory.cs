/// <summary>
/// Holds one user's sally count, damage total and damage date string; Clear puts every field back
/// to the same defaults the initializers give.
/// </summary>
public class CorpsBattleHistory
{
	public long m_UserId = -1;
	public string m_UserName = string.Empty;
	public int m_SallyCount = 0;
	public int m_Damage = 0;
	public string m_DamageDate = string.Empty;

	public CorpsBattleHistory()
	{
	}
    public void Clear()
    {
        m_UserId = -1;
        m_UserName = string.Empty;
        m_SallyCount = 0;
        m_Damage = 0;
        m_DamageDate = string.Empty;
	}
}
