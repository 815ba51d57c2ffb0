/*
 * Holds one inn visitor's user, visitor type, inn timing, profile, weapon, character and reward
 * values, and Clear resets it for reuse.
 */
using UnityEngine;

public class VillageInnVisitorData {

  // 定数/列挙型

  /// <summary>
  /// 客の種類
  /// </summary>
  public enum eVisitorType
  {
    NONE = -1,  // 無し
    NORMAL = 0, // 一般
    FRIEND = 1, // 相棒
    UNION  = 2, // ユニオン
    /// <summary>
    /// Numerically equal to FRIEND | UNION.
    /// </summary>
    FR_UN  = 3, // 相棒＋ユニオン
  }

  // 宣言

  // ユーザー情報
  public long              m_UserId               = -1;    // ユーザーID
  public string            m_Name                 = string.Empty;    // 名前
  public eVisitorType      m_Type                 = eVisitorType.NONE;     // タイプ
  // 宿屋
  public long              m_Time                 = 0;  // 宿屋利用開始時刻(downtimeより)
  public string            m_Profile              = string.Empty;  // プロフィール
  public bool              m_NoticeFlg            = false; // 確認フラグ
  // 武器
  public int               m_WeaponId             = -1;    // 武器ID
  public int               m_CharaId              = -1;    // キャラID
  public int               m_WeaponLevel          = -1;    // 武器レベル
  public int               m_WeaponRank           = -1;    // 武器ランク
  // 報酬
  public short                 m_RewardKind           = -1;      // 報酬の種類
  public int                   m_RewardValue          = 0;        // 額
  public int                   m_RewardCount          = 0;      // 数
  // ドクターベニー
  public bool              m_ReceiveFlag             = false; // ドクターベニー状態_受け取る

  // 初期化
  public VillageInnVisitorData() {
  }

  // クリア
  public void Clear() {
    // Resets the user, inn, reward and receive fields. The weapon and character fields keep their
    // current values.
    m_UserId             = -1;
    m_Name               = string.Empty;
    m_Type               = eVisitorType.NONE;
    m_Time               = 0;
    m_Profile            = string.Empty;
    m_NoticeFlg          = false;
    m_RewardKind         = -1;
    m_RewardValue        = 0;
    m_RewardCount        = 0;
    m_ReceiveFlag        = false;
  }
}
