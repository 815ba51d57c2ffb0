using UnityEngine;

public class UserInfoTool
{
	//関連情報
	public class UserInfoWorkData : ILayoutDataWorkData
	{
		public bool m_VisibleJumpUnionButton = true;	///ユニオンページへ飛ぶボタン表示制御

		//上-----------------------------------
		public bool m_ViewFlag;	//表示制御
		public long m_UserId = -1;	//ユーザーID
		public string	m_OpenUserId;	//個別ユーザーID
		public string	m_UserName;	//ユーザー名
		public long m_UserTotalExp = -1;	//総経験値
		public long m_LastUpdateTime = -1;	//最終更新日時
		//下-----------------------------------

		public string	m_UserComment;	//ユーザーコメント
		public float	m_UserExpPer;	//経験値ゲージ用割合
		public long		m_UserLevel = -1;	//レベル

		public long m_SupportPowerValue;	//総合応援力 

		public bool			m_IsUnion;	//ユニオン入団済みか
		public bool			m_IsMyUnionMember;	//指定ユーザーの団員かどうか【ユニオンに所属している場合に判別可】

		public bool			m_IsFriend;	//フレンドか
		public bool			m_IsFriendRequest;	//フレンド申請受けているか


		public string m_UnionName;
		public long m_UnionEmblemId = -1;

		public long		m_MagicStoneCount;	//魔鉱石
		public long		m_GoldCount;	//ゴールド
		public long		m_MaterialCount;	//素材

		public long		m_UnionId = -1;	//入団済みのユニオン ※ 未加入時-1

		public LayoutParam_WeaponAndChara[]	m_Param_WAC;

		///ワーク作成
		public UserInfoWorkData ()
		{
			//上-----------------------------------
			m_ViewFlag = false;	//表示制御
			m_VisibleJumpUnionButton = true;

			m_UserId = -1;	//ユーザーID
			m_OpenUserId = null;
			m_UserName = null;	//ユーザー名
			m_UserLevel = -1;	//レベル
			m_UserTotalExp = -1;	//総経験値
			m_LastUpdateTime = -1;	//最終更新日時
			//下-----------------------------------

			m_UserComment = null;	//ユーザーコメント
			m_UserExpPer = 0.0f;	//経験値ゲージ用割合

			m_IsUnion = false;	//ユニオン入団済みか
			m_IsMyUnionMember = false;

			m_IsFriend = false;	//フレンドか
			m_IsFriendRequest = false;	//フレンド申請受けているか

			m_UnionId = -1;
			m_UnionName = null;
			m_UnionEmblemId = -1;

			m_MagicStoneCount = 0;	//魔鉱石
			m_GoldCount = 0;	//ゴールド
			m_MaterialCount = 0;	//素材


			// Five slots, indexed by the server's corpsPosition.
			m_Param_WAC = new LayoutParam_WeaponAndChara[5];

			for (int i = 0;i < m_Param_WAC.Length;i ++) {
				m_Param_WAC[i] = null;
			}
		}

		///ワーク再設定
		public void Reset ()
		{
			//上-----------------------------------
			m_ViewFlag = false;	//表示制御
			m_VisibleJumpUnionButton = true;

			m_UserId = -1;	//ユーザーID
			m_OpenUserId = null;
			m_UserName = null;	//ユーザー名
			m_UserLevel = -1;	//レベル
			m_UserTotalExp = -1;	//総経験値
			m_LastUpdateTime = -1;	//最終更新日時
			//下-----------------------------------

			m_UserComment = null;	//ユーザーコメント
			m_UserExpPer = 0.0f;	//経験値ゲージ用割合

			m_IsUnion = false;	//ユニオン入団済みか
			m_IsMyUnionMember = false;

			m_IsFriend = false;	//フレンドか
			m_IsFriendRequest = false;	//フレンド申請受けているか

			m_UnionId = -1;
			m_UnionName = null;
			m_UnionEmblemId = -1;

			m_MagicStoneCount = 0;	//魔鉱石
			m_GoldCount = 0;	//ゴールド
			m_MaterialCount = 0;	//素材


			m_Param_WAC = new LayoutParam_WeaponAndChara[5];

			for (int i = 0;i < m_Param_WAC.Length;i ++) {
				m_Param_WAC[i] = null;
			}
		}

	}
}
