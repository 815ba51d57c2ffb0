/**
 * Achieveデータ
 */
public class VillageAchieveFolderDtlData
{
	public long m_UserAchieveId;
	public string m_AchieveName;	// 達成条件名
	public string m_AchieveDesc;	// 内容説明
	public long m_StartDt;		// 開始日時
	public long m_EndDt;		// 終了日時
	public long m_TargetCount;	// 達成条件
	/// <summary>
	/// Shown against m_TargetCount in the progress text when m_AchieveTarget is 0.
	/// </summary>
	public long m_QualityCount;	// 現在の個数
	public int m_AchieveTarget;	// 達成目標（個数取得or達成）
	public bool m_AchieveFlg;	// 達成フラグ
	/// <summary>
	/// Any nonzero value counts as received; see IsRewardRecv.
	/// </summary>
	public int m_RewardFg;		// 報酬取得フラグ
	public ComRewardData[] m_RewardList;	// 報酬

	/**
	 * コンストラクタ.
	 */
	public VillageAchieveFolderDtlData() {
	}

	/// <summary>
	/// Unlike the empty constructor, which leaves the string fields null, this sets them to empty
	/// and marks the id as -1.
	/// </summary>
	public void Clear()
	{
		m_UserAchieveId = -1;
		m_AchieveName = string.Empty;
		m_AchieveDesc = string.Empty;
		m_StartDt = 0;
		m_EndDt = 0;
		m_TargetCount = 0;
		m_QualityCount = 0;
		m_AchieveTarget = 0;
		m_AchieveFlg = false;
		m_RewardFg = 0;
		m_RewardList = null;
	}

	/**
	 * 達成している?
	 */
	public bool IsAchievement()
	{
		return m_AchieveFlg;
	}
	
	/**
	 * 報酬を受取済
	 */
	public bool IsRewardRecv()
	{
		if(m_RewardFg != 0) {
			return true;
		}
		
		return false;
	}
	
	/**
	 * パネルの報酬受け取りで、所持上限を超える報酬があればtrueを返す.
	 */
	public bool IsRewardGetLimitOver()
	{
		// Returns true at the first reward that reports IsGetHaveOver; a null list gives false.
		if (m_RewardList != null) {
			for (int i = 0; i < m_RewardList.Length; i++) {
				if(m_RewardList[ i ].IsGetHaveOver()) {
					return true;
				}
			}
		}

		return false;
	}
	
	/**
	 * 進捗状況を文字列を返す.
	 */
	public string GetPrgressMsg()
	{
		string resultMsg = string.Empty;
		// 0 gives count progress built from m_QualityCount and m_TargetCount; 1 gives achieved or
		// not-achieved text from m_AchieveFlg; any other value gives an empty string.
		if(m_AchieveTarget == 0) {
			// 個数取得.
			resultMsg = ComMessage.GetText( ComMessage.eMesData.COMMON, 1644, m_QualityCount, m_TargetCount );
		} else if(m_AchieveTarget == 1) {
			if (m_AchieveFlg) {
				// 達成.
				resultMsg = ComMessage.GetText( ComMessage.eMesData.COMMON, 1655 );
			} else {
				// 未達成.
				resultMsg = ComMessage.GetText( ComMessage.eMesData.COMMON, 1656 );
			}
		}

		return resultMsg;
	}
}
