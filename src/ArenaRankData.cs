/// <summary>
/// Holds one arena ranking row: user ID, name, rank, ranking and total points, category and update
/// time. Clear zeroes the numbers, sets the ID to -1 and takes the name from common message text.
/// </summary>
public class ArenaRankData
{
	public	int		m_UserId = -1;		//ユーザーID
	public	string	m_UserName = string.Empty;	//ユーザー名
	public	int		m_Rank;				//順位
	public	int		m_RankPoint;		//ランキング用ポイント
	public	int		m_TotalPoint;		//総合ポイント
	public	int		m_Category;			//ランキング分別
	public	long	m_UpdateDt;			//更新日時

	public ArenaRankData()
	{
	}

	public void Clear()
	{
		m_Rank = 0;
		m_RankPoint = 0;
		m_TotalPoint = 0;

		m_UserId = -1;
		m_UserName = ComMessage.GetText( ComMessage.eMesData.COMMON, 822 );
		m_Category = 0;
		m_UpdateDt = 0;
	}
};
