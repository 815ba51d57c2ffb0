using UnityEngine;

/// <summary>
/// 武器レベルアップ系情報の種類
/// </summary>
public enum eWepLvUpInfo
{
	/// <summary>
	/// Positional from 0; NUM gives the entry count for arrays indexed by this enum.
	/// </summary>
	NEED,
	GAIN,
	MONEY,
	NUM
}
