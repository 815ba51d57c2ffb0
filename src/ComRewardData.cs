/// <summary>
/// 報酬1つ分(種類 eItemKind・番号・個数). 表示用の名前・画像・レア度は ImageIdPurser で引く.
/// </summary>
public class ComRewardData
{
	/// <summary>
	/// A negative kind means no reward: IsRewardEnable tests kind &gt;= 0, and IsGetHaveOver casts
	/// it to eItemKind.
	/// </summary>
	private int		m_RewardKind;
	private int		m_RewardValue;
	private int		m_Count;

	/// <summary>
	/// Display fields, filled only by SetData for an enabled kind; otherwise they keep their
	/// earlier values.
	/// </summary>
	private string	m_RewardName;
	private int		m_RewardImageNo;
	private int		m_RewardCount;
	private int		m_RewardRare;

	// 武器の時の追加情報.
	private int		m_LevelMax;
	private int		m_InitRank;
	private int		m_InitLevel;
	/// <summary>
	/// Three slots, one per skill level argument of SetSubDataForWeapon; Clear zeroes them in
	/// place.
	/// </summary>
	private int[]	m_SkillLevel = new int[3];

	public ComRewardData()
	{
		// Starting from Clear leaves a new reward disabled until SetData gets a kind of 0 or more.
		Clear();
	}

	public int		RewardValue		{ get { return m_RewardValue; } }		// 種類ごとの番号(武器ならデータ番号).
	public string	RewardName		{ get { return m_RewardName; } }
	public int		RewardImageNo	{ get { return m_RewardImageNo; } }		// ImageIdPurser.ItemImgList の番号.
	public int		RewardCount		{ get { return m_RewardCount; } }		// 表示する個数(出さない時 -1).
	public int		RewardRare		{ get { return m_RewardRare; } }
	public int		Count			{ get { return m_Count; } }				// 受け取る個数.

	public void Clear()
	{
		m_RewardKind	= -1;
		m_RewardValue	= -1;
		m_Count			= -1;
		m_RewardName	= string.Empty;
		m_RewardImageNo	= 0;
		m_RewardCount	= -1;
		m_RewardRare	= 0;
		m_LevelMax		= 0;
		m_InitRank		= 0;
		m_InitLevel		= 0;
		for(int i = 0; i < m_SkillLevel.Length; i++)
		{
			m_SkillLevel[i] = 0;
		}
	}

	public void SetData(int kind, int value, int count)
	{
		m_RewardKind	= kind;
		m_RewardValue	= value;
		m_Count			= count;
		// With a negative kind the lookups are skipped, so the display fields stay as Clear or an
		// earlier SetData left them.
		if(IsRewardEnable())
		{
			m_RewardName	= ImageIdPurser.Instance.GetRewardInfoToName(kind, value);
			m_RewardImageNo	= ImageIdPurser.Instance.GetRewardInfoToIconNo(kind, value);
			// The shown count is looked up from the kind and the received count, not the value.
			m_RewardCount	= ImageIdPurser.Instance.GetRewardInfoToCount(kind, count);
			m_RewardRare	= ImageIdPurser.Instance.GetRewardInfoToRare(kind, value);
		}
	}

	/// <summary>
	/// 武器の時: 最大レベル・初期ランク・初期レベル・スキルレベル1〜3.
	/// </summary>
	public void SetSubDataForWeapon(int level_max, int init_rank, int init_level, int skill_level1, int skill_level2, int skill_level3)
	{
		m_LevelMax		= level_max;
		m_InitRank		= init_rank;
		m_InitLevel		= init_level;
		m_SkillLevel[0]	= skill_level1;
		m_SkillLevel[1]	= skill_level2;
		m_SkillLevel[2]	= skill_level3;
	}

	public bool IsRewardEnable()
	{
		return m_RewardKind >= 0;
	}

	public bool IsRewardWeapon()
	{
		return m_RewardKind == (int)eItemKind.WEAPON;
	}

	/// <summary>
	/// 受け取ると所持上限を超えるか.
	/// </summary>
	public bool IsGetHaveOver()
	{
		switch((eItemKind)m_RewardKind)
		{
		// Each check is current plus m_Count against the max: 98 owned weapons with 3 received and
		// a max of 100 is over, 97 plus 3 is not.
		case eItemKind.WEAPON:		return ComUser.OwnerWeaponNum + m_Count > ComUser.OwnerWeaponMax;
		case eItemKind.CHARA:		return ComUser.OwnerCharaNum + m_Count > ComUser.OwnerCharaMax;
		case eItemKind.MAG_STONE:	return ComUser.MagStoneRest + m_Count > ComUser.MagStoneMax;
		case eItemKind.MATERIAL:	return ComUser.MaterialRest + m_Count > ComUser.MaterialMax;
		case eItemKind.MONEY:		return ComUser.MoneyRest + m_Count > ComUser.MoneyMax;
		case eItemKind.BLACK:		return ComUser.BlackStoneRest + m_Count > ComUser.BlackStoneMax;
		}
		// Other kinds, including a cleared kind of -1, never count as over.
		return false;
	}
}
