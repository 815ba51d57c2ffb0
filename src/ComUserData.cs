/*
 * Holds the client-side records of a player's owned weapons, characters, items and facilities,
 * plus plain profile, progress and management settings. Identifier fields start at -1 until filled
 * in through setters. Each Owner class takes its slot number in the constructor, and OwnerWeapon
 * and OwnerChara can change it afterwards only through Copy. Weapon and character records look up
 * their master entry by number through ParamCommon. Both AddExp methods read the level-experience
 * tables to predict level gains without changing the record itself, while OwnerFac is filled only
 * through SetData, which derives the build type from the kind.
 */
using UnityEngine;

//--------------------------------------
// ユーザー所持武器データクラス

public class OwnerWeapon
{
	// メンバー変数
	int			m_OwnerNo = -1;		// 所持ﾃﾞｰﾀ登録No
	/// <summary>
	/// Stays -1 until assigned; CheckFlag passes it together with m_EquipCharaId to the ComUser
	/// lookups.
	/// </summary>
	long		m_WeaponId = -1;	// 武器No
	long		m_EquipCharaId = -1;// 装備ｷｬﾗNo
	/// <summary>
	/// Master number read by GetParamWeapon, so AddExp and GetRankPointLimit depend on it being set
	/// before they run.
	/// </summary>
	int			m_WeaponNo = -1;	// 武器ﾏｽﾀｰNo

	int			m_Level;			// レベル
	/// <summary>
	/// Cap that AddExp and ChkLevelLimit compare m_Level against; both default to 0, so a fresh
	/// record already counts as at its limit.
	/// </summary>
	int			m_LevelLimit;		// レベルリミット
	/// <summary>
	/// Cumulative experience; AddExp compares m_Exp plus the gain against the table's per-level
	/// thresholds.
	/// </summary>
	int			m_Exp;				// 成長度
	int			m_Life;				// HP
	int			m_Atk;				// 物理攻撃
	int			m_Def;				// 物理防御
	int			m_MagAtk;			// 魔法攻撃
	int			m_MagDef;			// 魔法防御
	int			m_PassSkill1_1;		// ﾊﾟｯｼﾌﾞｽｷﾙ1No
	int			m_PassSkill1_2;		// ﾊﾟｯｼﾌﾞｽｷﾙ1Lv
	int			m_PassSkill2_1;		// ﾊﾟｯｼﾌﾞｽｷﾙ2No
	int			m_PassSkill2_2;		// ﾊﾟｯｼﾌﾞｽｷﾙ2Lv
	int			m_PassSkill3_1;		// ﾊﾟｯｼﾌﾞｽｷﾙ3No
	int			m_PassSkill3_2;		// ﾊﾟｯｼﾌﾞｽｷﾙ3Lv
	int			m_RankPoint;		// ラパーポイント
	bool		m_OrgFg;			// 編成フラグ
	bool		m_FavoriteFg;		// お気に入りフラグ


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public OwnerWeapon( int no1 = -1 )
	{
		m_OwnerNo = no1;
	}


	/// <summary>
	/// データコピー
	/// </summary>
	/// <param name="a_from"></param>
	public void Copy( OwnerWeapon a_from )
	{
		// Overwrites every field, including the slot number and m_OrgFg, so afterwards this record
		// holds the same values as a_from.
		m_OwnerNo = a_from.m_OwnerNo;
		m_WeaponId = a_from.m_WeaponId;
		m_EquipCharaId = a_from.m_EquipCharaId;
		m_WeaponNo = a_from.m_WeaponNo;
		m_Level = a_from.m_Level;
		m_LevelLimit = a_from.m_LevelLimit;
		m_Exp = a_from.m_Exp;
		m_Life = a_from.m_Life;
		m_Atk = a_from.m_Atk;
		m_Def = a_from.m_Def;
		m_MagAtk = a_from.m_MagAtk;
		m_MagDef = a_from.m_MagDef;
		m_PassSkill1_1 = a_from.m_PassSkill1_1;
		m_PassSkill1_2 = a_from.m_PassSkill1_2;
		m_PassSkill2_1 = a_from.m_PassSkill2_1;
		m_PassSkill2_2 = a_from.m_PassSkill2_2;
		m_PassSkill3_1 = a_from.m_PassSkill3_1;
		m_PassSkill3_2 = a_from.m_PassSkill3_2;
		m_RankPoint = a_from.m_RankPoint;
		m_OrgFg = a_from.m_OrgFg;
		m_FavoriteFg = a_from.m_FavoriteFg;
	}

	/// <summary>所持ﾃﾞｰﾀ登録No</summary>
	public int OwnerNo
	{
		get { return m_OwnerNo; }
	}

	/// <summary>武器No</summary>
	public long WeaponId
	{
		get { return m_WeaponId; }
		set { m_WeaponId = value; }
	}

	/// <summary>装備ｷｬﾗNo</summary>
	public long EquipCharaId
	{
		get { return m_EquipCharaId; }
		set { m_EquipCharaId = value; }
	}

	/// <summary>武器ﾏｽﾀｰNo</summary>
	public int WeaponNo
	{
		get { return m_WeaponNo; }
		set { m_WeaponNo = value; }
	}

	/// <summary>レベル</summary>
	public int Level
	{
		get { return m_Level; }
		set { m_Level = value; }
	}

	/// <summary>レベルリミット</summary>
	public int LevelLimit
	{
		get { return m_LevelLimit; }
		set { m_LevelLimit = value; }
	}

	/// <summary>成長度</summary>
	public int Exp
	{
		get { return m_Exp; }
		set { m_Exp = value; }
	}

	/// <summary>HP</summary>
	public int Life
	{
		get { return m_Life; }
		set { m_Life = value; }
	}

	/// <summary>物理攻撃</summary>
	public int Atk
	{
		get { return m_Atk; }
		set { m_Atk = value; }
	}

	/// <summary>物理防御</summary>
	public int Def
	{
		get { return m_Def; }
		set { m_Def = value; }
	}

	/// <summary>魔法攻撃</summary>
	public int MagAtk
	{
		get { return m_MagAtk; }
		set { m_MagAtk = value; }
	}

	/// <summary>魔法防御</summary>
	public int MagDef
	{
		get { return m_MagDef; }
		set { m_MagDef = value; }
	}

	/// <summary>ﾊﾟｯｼﾌﾞｽｷﾙ1No</summary>
	public int PassSkill1_1
	{
		get { return m_PassSkill1_1; }
		set { m_PassSkill1_1 = value; }
	}

	/// <summary>ﾊﾟｯｼﾌﾞｽｷﾙ1Lv</summary>
	public int PassSkill1_2
	{
		get { return m_PassSkill1_2; }
		set { m_PassSkill1_2 = value; }
	}

	/// <summary>ﾊﾟｯｼﾌﾞｽｷﾙ2No</summary>
	public int PassSkill2_1
	{
		get { return m_PassSkill2_1; }
		set { m_PassSkill2_1 = value; }
	}

	/// <summary>ﾊﾟｯｼﾌﾞｽｷﾙ2Lv</summary>
	public int PassSkill2_2
	{
		get { return m_PassSkill2_2; }
		set { m_PassSkill2_2 = value; }
	}

	/// <summary>ﾊﾟｯｼﾌﾞｽｷﾙ3No</summary>
	public int PassSkill3_1
	{
		get { return m_PassSkill3_1; }
		set { m_PassSkill3_1 = value; }
	}

	/// <summary>ﾊﾟｯｼﾌﾞｽｷﾙ3Lv</summary>
	public int PassSkill3_2
	{
		get { return m_PassSkill3_2; }
		set { m_PassSkill3_2 = value; }
	}

	/// <summary>ランクポイント</summary>
	public int RankPoint
	{
		get { return m_RankPoint; }
		set { m_RankPoint = value; }
	}

	/// <summary>お気に入りフラグ</summary>
	public bool FavoriteFg
	{
		get { return m_FavoriteFg; }
		set { m_FavoriteFg = value; }
	}

	/// <summary>
	/// 武器管理側でのフラグチェック
	/// </summary>
	public bool CheckFlag( bool a_organize, bool a_expedition, bool a_support )
	{
		// Enabled checks run in the order organize, expedition, support and return true at the
		// first hit; with all three flags false the result is false.
		if( a_organize ){
			if( ComUser.ExistCheck_Organize(WeaponId, m_EquipCharaId) ) return true;
		}
		if( a_expedition ){
			if( ComUser.ExistCheck_Expedition(WeaponId, m_EquipCharaId) ) return true;
		}
		if( a_support ){
			if( ComUser.ExistCheck_Support(WeaponId, m_EquipCharaId) ) return true;
		}
		return false;
	}

	/// <summary>
	/// 武器ﾏｽﾀｰから情報を取得
	/// </summary>
	/// <returns></returns>
	public ParamWeapon GetParamWeapon()
	{
		return ParamCommon.GetWeapon( m_WeaponNo );
	}

	/// <summary>
	/// 経験値を獲得する
	/// </summary>
	/// <param name="add">獲得予定の経験値</param>
	/// <param name="per">(参照渡し　[0]開始時点の％ [1]終了時点の%</param>
	public int AddExp( int add, float[] per=null, bool levellimitcheck = true )
	{
		// Predicts how many levels the gain yields without touching m_Level or m_Exp, and returns
		// that count for the caller to apply; rarity picks which experience table ParamCommon
		// reads.
		eRare rank = (eRare)GetParamWeapon().GetParam( ParamWeapon.RARITY );
		int next = m_Exp + add;
		int addlvl = 1;
		int nowit, ednit, val1, val2;
		int levellimit = 0;
		bool fg = false;

		levellimit = LevelLimit;
		// Already at or over the cap: nothing is gained, and both progress markers stay at the
		// current level.
		if( levellimitcheck && levellimit <= m_Level){
			if( per != null ){
				per[0] = m_Level;
				per[1] = m_Level;
			}
			return 0;
		}

		// レベルアップ経験値を求める
		if( per != null ){
			// Table values are cumulative experience totals per level, so the fraction into the
			// current level is (m_Exp - nowit) / (ednit - nowit).
			nowit = ParamCommon.GetWeaponLevelExp( rank, m_Level );
			ednit = ParamCommon.GetWeaponLevelExp( rank, m_Level+1 );

			val1 = m_Exp - nowit;
			val2 = ednit - nowit;
			// A non-positive span reports 0% instead of dividing by it.
			if( val2 > 0 ) {
				per[0] = (float)val1 / (float)val2;
			}
			else{
				per[0] = 0.0f;
			}

			// 次のレベルに届いていない時は、戻したときにレベルまで達してはいけない
			if( per[0] < 1.0f ){ fg = true; }

			// ％を反映
			per[0] += m_Level;

			// 100%に到達していないときは、
			if( fg == true && per[0] >= m_Level+1 ){
				// Adding the integer level can round a fraction just under 1 up to the next whole
				// level in float; clamping keeps an unfinished level shown below it.
				per[0] = m_Level+0.99f;
			}
		}

		// Walks up one level at a time while the total reaches that level's threshold; a negative
		// threshold ends the walk. Example: level 3, m_Exp 250, add 300, thresholds Lv4 300, Lv5
		// 500, Lv6 800 gives next 550, passes Lv4 and Lv5, stops at Lv6, and returns 2 after the
		// decrement.
		while( true ){
			nowit = ParamCommon.GetWeaponLevelExp( rank, m_Level+addlvl );
			if( next < nowit ||
				nowit < 0 ){
				break;
			}

			// 上限目前
			if( levellimitcheck && m_Level+addlvl >= levellimit ){
				if( per != null ){
					per[1] = m_Level+addlvl;
				}
				return addlvl;
			}
			addlvl++;
		}

		// The loop exits one step past the last level reached, so this turns the failed step into
		// the real gain, which is 0 when even the next level is out of reach.
		addlvl--;		// やることはやったので、レベル戻す

		if( per != null ){
			nowit = ParamCommon.GetWeaponLevelExp( rank, m_Level+addlvl );
			ednit = ParamCommon.GetWeaponLevelExp( rank, m_Level+addlvl+1 );
			val1 = next - nowit;
			val2 = ednit - nowit;

			// End marker is the reached level plus the fraction into it; in the example (550 -
			// 500) / (800 - 500) is about 0.17, so per[1] is about 5.17.
			per[1] = (float)val1 / (float)val2;
			per[1] += m_Level+addlvl;
		}

		return addlvl;
	}

	/// <summary>
	/// スキルNoを取得する
	/// </summary>
	public int GetSkillNo( int pos )
	{
		// pos 1 and 2 map to the second and third skill slots; 0 and any other value fall back to
		// the first slot.
		switch( pos ){
		case 1:		return PassSkill2_1;
		case 2:		return PassSkill3_1;
		}
		return PassSkill1_1;
	}

	/// <summary>
	/// スキルレベルを取得する
	/// </summary>
	public int GetSkillLevel( int pos )
	{
		// Same slot mapping as GetSkillNo, so a given pos returns the level that belongs to that
		// skill number.
		switch( pos ){
		case 1:		return PassSkill2_2;
		case 2:		return PassSkill3_2;
		}

		return PassSkill1_2;
	}

	/// <summary>
	/// レベルが限界を超えていないか
	/// </summary>
	public bool ChkLevelLimit()
	{
		// Returns true once the level has reached the cap, not only when it is above it.
		if( m_Level >= m_LevelLimit ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// ラパーポイントの限界値を取得する
	/// </summary>
	public int GetRankPointLimit()
	{
		eRare rank = (eRare)GetParamWeapon().GetParam( ParamWeapon.RARITY );
		// The cap depends only on the master entry's rarity, not on this weapon's level.
		int limit = ParamCommon.GetWeaponRankUpLimit( rank );

		return limit;
	}

	/// <summary>
	/// ラパーレートの限界を超えていないか
	/// </summary>
	public bool ChkRankPointLimit()
	{
		// True when rank points are at or above the rarity cap from GetRankPointLimit.
		if( RankPoint >= GetRankPointLimit() ){
			return true;
		}
		return false;
	}
}


//--------------------------------------
// ユーザー所持キャラクターデータクラス

public class OwnerChara
{
	// メンバー変数
	int			m_OwnerNo = -1;			// 所持ﾃﾞｰﾀ登録No
	long		m_CharaId = -1;			// キャラクターID
	long		m_EquipWeaponId = -1;	// 装備武器ID
	/// <summary>
	/// Master data number; every ParamChara lookup in this class, including AddExp and
	/// GetCharaKind, reads the entry through it.
	/// </summary>
	int			m_CharaNo = -1;			// キャラID・マスターデータNo

	/// <summary>
	/// Starts at 1, while OwnerWeapon's level starts at 0.
	/// </summary>
	int			m_Level = 1;			// レベル
	int			m_Exp;					// 経験値
	bool		m_FavoriteFg;			// お気に入りフラグ


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public OwnerChara( int no1 )
	{
		m_OwnerNo = no1;
	}


	/// <summary>
	/// データコピー
	/// </summary>
	/// <param name="a_from"></param>
	public void Copy( OwnerChara a_from )
	{
		m_OwnerNo = a_from.m_OwnerNo;
		m_CharaId = a_from.m_CharaId;
		m_EquipWeaponId = a_from.m_EquipWeaponId;
		m_CharaNo = a_from.m_CharaNo;
		m_Level = a_from.m_Level;
		m_Exp = a_from.m_Exp;
		m_FavoriteFg = a_from.m_FavoriteFg;
	}

	/// <summary>所持ﾃﾞｰﾀ登録No</summary>
	public int OwnerNo
	{
		get { return m_OwnerNo; }
	}

	/// <summary>キャラクターID</summary>
	public long CharaId
	{
		get { return m_CharaId; }
		set { m_CharaId = value; }
	}

	/// <summary>装備武器ID</summary>
	public long EquipWeaponId
	{
		get { return m_EquipWeaponId; }
		set { m_EquipWeaponId = value; }
	}

	/// <summary>キャラID・マスターデータNo</summary>
	public int CharaNo
	{
		get { return m_CharaNo; }
		set { m_CharaNo = value; }
	}

	/// <summary>レベル</summary>
	public int Level
	{
		get { return m_Level; }
		set { m_Level = value; }
	}

	/// <summary>経験値</summary>
	public int Exp
	{
		get { return m_Exp; }
		set { m_Exp = value; }
	}

	/// <summary>お気に入りフラグ</summary>
	public bool FavoriteFg
	{
		get { return m_FavoriteFg; }
		set { m_FavoriteFg = value; }
	}

	/// <summary>
	/// キャラクターエントリーを取得する
	/// </summary>
	public ParamChara GetParamChara()
	{
		return ParamCommon.GetCharaFromDataNo( m_CharaNo );
	}
	public string GetCharaName()
	{
		return ParamCommon.GetCharaFromDataNo( m_CharaNo ).GetName();
	}
	public string GetDataName()
	{
		return ParamCommon.GetCharaFromDataNo( m_CharaNo ).GetDataName();
	}
	public int GetWeaponSkill(int kind)
	{
		// The master entry evaluates the skill at this character's current level, so the result
		// follows m_Level.
		return ParamCommon.GetCharaFromDataNo( m_CharaNo ).GetWeaponSkill(kind, m_Level);
	}

	/// <summary>
	/// 経験値を獲得する
	/// </summary>
	/// <param name="add">獲得予定の経験値</param>
	/// <param name="per">[0]開始時点の％ [1]終了時点の%</param>
	public int AddExp( int add, float[] per=null, bool levellimitcheck = true )
	{
		// Same prediction as OwnerWeapon.AddExp, leaving m_Level and m_Exp unchanged; rarity
		// selects the character experience table.
		eRare rank = (eRare)GetParamChara().GetParam( ParamChara.RARE );
		// The cap here is the master entry's LEVEL_MAX, not a limit stored on the record as in
		// OwnerWeapon.
		int lvlmt = GetParamChara().GetParam( ParamChara.LEVEL_MAX );
		int next = m_Exp + add;
		int addlvl = 1;
		int nowit, ednit, val1, val2;
		bool fg = false;

		// 既に最大
		if( levellimitcheck && m_Level >= lvlmt ){
			if( per != null ){
				// At the cap both markers are set to the cap value, not to m_Level; the two differ
				// when the stored level is above LEVEL_MAX.
				per[0] = per[1] = lvlmt;
			}
			return 0;
		}

		// レベルアップ経験値を求める
		nowit = ParamCommon.GetCharaLevelExp( rank, m_Level );
		if( per != null ){
			ednit = ParamCommon.GetCharaLevelExp( rank, m_Level+1 );
			val1 = m_Exp - nowit;
			val2 = ednit - nowit;
			if( val2 > 0 ) {
				per[0] = (float)val1 / (float)val2;
			}
			else{
				per[0] = 0.0f;
			}

			// 次のレベルに届いていない時は、戻したときにレベルまで達してはいけない
			if( per[0] < 1.0f ){ fg = true; }

			// ％を反映
			per[0] += m_Level;

			// 100%に到達していないときは、
			if( fg == true && per[0] >= m_Level+1 ){
				per[0] = m_Level+0.99f;
			}
		}

		// When the limit check is enabled, the loop stops once the gain reaches LEVEL_LIMIT, even if
		// the experience table keeps going.
		while( true ){
			ednit = ParamCommon.GetCharaLevelExp( rank, m_Level+addlvl );
			if( ednit < 0 ){ break; }

			if( next < ednit ){
				break;
			}

			// 上限目前
			if( levellimitcheck && m_Level+addlvl >= lvlmt ){
				if( per != null ){
					per[1] = m_Level+addlvl;
				}
				return addlvl;
			}
			addlvl++;
		}

		// Undoes the overshoot from the loop's final failed step, the same way OwnerWeapon.AddExp
		// does.
		addlvl--;		// やることはやったので、レベル戻す
		if( per != null ){
			nowit = ParamCommon.GetCharaLevelExp( rank, m_Level+addlvl );
			ednit = ParamCommon.GetCharaLevelExp( rank, m_Level+addlvl+1 );
			val1 = next - nowit;
			val2 = ednit - nowit;

			per[1] = (float)val1 / (float)val2;
			per[1] += m_Level+addlvl;
		}

		return addlvl;
	}

	/// <summary>
	/// キャラクタータイプ番号を取得
	/// </summary>
	public int GetCharaKind()
	{
		// Scans seven consecutive parameters starting at AXE_MIN and returns the offset of the
		// first positive one, so 0 means the AXE_MIN column; returns -1 when none is positive.
		for( int lp=0; lp<7; lp++ ){
			if( GetParamChara().GetParam( ParamChara.AXE_MIN+lp ) > 0 ){ return lp; }
		}
		return -1;
	}

}

//--------------------------------------
// ユーザー所持アイテムデータクラス

public class OwnerItem
{
	// 定数定義

	public const int	ITEM_MAX = 999;			//MAX値
	// メンバー変数
	int					m_OwnerNo = -1;			// 所持ﾃﾞｰﾀ登録No
	/// <summary>
	/// Item id that GetParamItem looks up; -1 until assigned.
	/// </summary>
	int					m_ItemNo = -1;			// アイテムID
	int					m_ItemNum;				// 個数

	public OwnerItem(int no1)
	{
		m_OwnerNo = no1;
	}
	public int OwnerNo
	{
		get{ return m_OwnerNo; }
	}
	public int ItemNo
	{
		get { return m_ItemNo; }
		set { m_ItemNo = value; }
	}
	/// <summary>
	/// Stores whatever value is assigned; this class does not clamp it to ITEM_MAX.
	/// </summary>
	public int ItemNum
	{
		get { return m_ItemNum; }
		set { m_ItemNum = value; }
	}
	public ParamItem GetParamItem()
	{
		return ParamCommon.GetItemFromItemId(m_ItemNo);
	}
}

/// <summary>
/// ユーザー所持施設データクラス
/// </summary>
public class OwnerFac
{
	/// <summary>
	/// These four fields are written only through SetData and keep their defaults until then.
	/// </summary>
	eBuildKind			m_BuildKind;
	eBuildType			m_BuildType;
	int					m_Level;
	bool				m_BuildFg;

	int					m_OwnerNo = -1;		///< 所持ﾃﾞｰﾀ登録No
	long				m_FacId = -1;		///< 施設ID

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public OwnerFac( int no1 )
	{
		m_OwnerNo = no1;
	}

	/// <summary>施設ID</summary>
	public long FacId
	{
		get { return m_FacId; }
	}

	/// <summary>施設種別</summary>
	public eBuildKind BuildKind
	{
		get { return m_BuildKind; }
	}

	/// <summary>施設タイプ</summary>
	public eBuildType BuildType
	{
		get { return m_BuildType; }
	}

	/// <summary>施設レベル</summary>
	public int Level
	{
		get { return m_Level; }
	}

	/// <summary>施設建設フラグ(true:建設中)</summary>
	public bool BuildFg
	{
		get { return m_BuildFg; }
	}

	/// <summary>
	/// ﾃﾞｰﾀをｾｯﾄする
	/// </summary>
	/// <param name="id">施設ID</param>
	/// <param name="kind">施設種別</param>
	/// <param name="level">施設レベル</param>
	/// <param name="build">建設フラグ</param>
	public void SetData( long id, int kind, int level, int build )
	{
		// The id is stored even when negative. A negative id marks an empty slot and resets the
		// rest to NONE1, NONE, level 0 and not building, ignoring the other arguments.
		m_FacId = id;
		if( id < 0 ){
			m_BuildKind = eBuildKind.NONE1;
			m_BuildType = eBuildType.NONE;
			m_Level = 0;
			m_BuildFg = false;
			return;
		}

		m_BuildKind = (eBuildKind)kind;
		m_Level = level;
		m_BuildFg = false;
		// Any nonzero build value counts as under construction.
		if( build != 0 ) m_BuildFg = true;
		// The type is not passed in but looked up from the kind, so it always matches the kind set
		// above.
		m_BuildType = (eBuildType)VillageDefine.GetBuildParam( m_BuildKind, VillageDefine.eBuildItem.TYPE );
	}
}

//--------------------------------------
// ユーザー状態データクラス
public class UserData
{
	// 定数定義
	public enum eFriendStatus{
		/// <summary>
		/// NONE sits at -1, so NUM (6) counts only the six states POSSIBLE through RECEPTION.
		/// </summary>
		NONE = -1,			// 無効
		POSSIBLE = 0,		// フレンド申請可能
		FRIEND,				// フレンド状態
		MY_MAX,				// 自フレンド数オーバー
		YOU_MAX,			// 相手フレンド数オーバー
		REQUEST,			// フレンド申請中
		RECEPTION,			// フレンド受領中
		NUM
	};

	// メンバー変数
	public int				m_WeaponNum;		// 所持武器数
	public int				m_WeaponMax;		// 所持武器最大数
	public int				m_CharaNum;			// 所持ｷｬﾗｸﾀｰ数
	public int				m_CharaMax;			// 所持ｷｬﾗｸﾀｰ最大数
	public int				m_FriendNum;		// 所持フレンド数
	public int				m_FriendMax;		// 所持フレンド最大数
	public int				m_FriendSendNum;	// フレンド申請数
	public int				m_FriendSendMax;	// フレンド申請数限界
	public int				m_FriendReceiveNum;	// フレンド受領数
	public int				m_FriendReceiveMax;	// フレンド受領数限界
	public int				m_UserLevel;		// ユーザーレベル
	/// <summary>
	/// Text fields start empty rather than null.
	/// </summary>
	public string			m_UserName = string.Empty;		// ユーザー名
	public string			m_Profile = string.Empty;		// プロフィール
	public string			m_UnionName = string.Empty;		// 団体名
	public string			m_OpenId = string.Empty;		// サーバーから割り当てたユーザー表示用Id
	public eFriendStatus	m_FriendStatus = eFriendStatus.NONE;	// フレンド状態
	/// <summary>
	/// Id fields start at -1, meaning not yet received.
	/// </summary>
	public long				m_UserId = -1;		// ユーザーID
	public long				m_UnionId = -1;		// 団体ID
	/// <summary>
	/// Together with the next three fields, this describes the support weapon; each one stays -1
	/// until set.
	/// </summary>
	public long				m_WeaponId = -1;	// サポート名ID
	public int				m_WeaponNo = -1;	// サポート武器No
	public int				m_WeaponLevel = -1;	// サポート武器レベル
	public int				m_WeaponRankPoint = -1;		// サポート武器のグレードレート
	public int				m_Exp = -1;			// 経験値
}

//--------------------------------------
// ユーザー進行状況データクラス
public class UserQuestData
{
	// メンバー変数
	bool					m_NewUpdateFg;			// 最新更新フラグ

	public bool NewUpdateFg
	{
		get { return m_NewUpdateFg; }
		set { m_NewUpdateFg = value; }
	}
}

//--------------------------------------
// ユーザー管理データ
public class ManagementData
{
	// メンバー変数
	public int				m_WeaponRepositoryMax = 100;				// 最大武器保管数
	public int				m_WeaponRepositoryAddMagStone = 5;			// 所持武器拡張に必要なマグストーン数
	public int				m_ExpRevivalMagStone = 3;					// 経験値取り戻しに必要なマグストーン数
	public int				m_ExpRestoreMagStone = 1;					// 経験値復元に必要なマグストーン数
}
