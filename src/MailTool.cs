using System;
using System.Collections.Generic;

public class MailTool
{
	// ---------------------------------------------------------
	// Data
	// ---------------------------------------------------------

	public const int s_TabIndex_RecvMail = 0;
	public const int s_TabIndex_SendMail = 1;
	public const int s_TabIndex_FriendUser = 2;
	public const int s_TabIndex_UnionUser = 3;

	public const long s_RewardState_None = -1;
	public const long s_RewardState_No = 0;
	public const long s_RewardState_Fixed = 1;
	public const long s_RewardState_Exist = 2;


	// ---------------------------------------------------------
	// Class
	// ---------------------------------------------------------

	// ユーザー情報
	public class UserListItem
	{
		public UserListItem()
		{
			m_UserId			= -1L;
			m_UserName			= null;
			m_UnionId			= -2L;
			m_IsFriend			= false;
			m_LastUpdateTime	= -1L;

			m_Param_WAC			= new LayoutParam_WeaponAndChara();
		}

		public long		m_UserId		= -1;
		public string	m_UserName		= null;
		public long		m_UnionId		= -2;
		public bool		m_IsFriend		= false;
		public long		m_LastUpdateTime = -1;

		public string	m_OpenUserId	= null;

		// メインキャラと装備品
		public LayoutParam_WeaponAndChara	m_Param_WAC;


		public void Reset()
		{
			m_UserId		= -1;
			m_UserName		= null;
			m_UnionId		= -2;
			m_IsFriend		= false;
			m_LastUpdateTime= -1;

			m_Param_WAC.Reset();
		}

		// 指定されたキャラ、装備品マスターからパラメーターを補完
		public void SetParam(	OwnerChara		a_chara_owner,
								ParamChara		a_chara_master,
								OwnerWeapon		a_weapon_owner,
		                        ParamWeapon		a_weapon_master )
		{
			m_Param_WAC.SetParam( a_chara_owner, a_chara_master, a_weapon_owner, a_weapon_master );
		}
	};

	// メールリスト１行
	public class MailListItem
	{
		public long		m_MailId		= -1L;
		public long		m_From_UserId	= -1L;
		public string	m_From_UserName	= null;
		public string	m_From_OpenUserId= null;

		public long		m_To_UserId		= -1L;
		public string	m_To_UserName	= null;
		public string	m_To_OpenUserId	= null;

		public bool		m_IsMasterMail	= false;

		public bool		m_IsOpened		= false;

		public long		m_SendTime		= -1L;

		public bool		m_LocktFlag		= false; // ロック状態:  ( mail_ope_mail = 1,ロック、 0,ロック解除 )

		public	string	m_Subject		= null;

		public	long			m_RewardState			= -1; // 報酬の状態:  ( -1,未選択（未指定状態）、 0,付与物なし、 1,付与物で確定済、 2,付与物で確定は未、選択はされている )
		public enum RewardState { Non = 0, Opened = 1, UnOpen = 2 }	// m_RewardState の値
		public	LayoutParam_Reward[]	m_RewardItemList		= null; // 報酬
		public bool		m_Select		= false;

		public	string[]	m_Body			= null;	// メール本文
	};


	// ワークデータ
	public class MailWorkData : ILayoutDataWorkData
	{
		public MailWorkData()
		{
			m_NeedNet_RecvList		= true;
			m_NeedNet_SendList		= true;
			m_NeedNet_UserList		= true;

			m_UnionId				= ComUser.MyUnionId; // 投函者が所属するユニオン番号を保持

			m_RecvMailCount			= 0;
			m_SendMailCount			= 0;
			m_UnreadRecvMailCount	= 0;

			m_UserList_Friend		= new List<UserListItem>();
			m_UserList_Union		= new List<UserListItem>();
			m_UserList				= new List<UserListItem>();
			m_RecvMailList			= new List<MailListItem>();
			m_SendMailList			= new List<MailListItem>();
		}

		public bool		m_NeedNet_RecvList;
		public bool		m_NeedNet_SendList;
		public bool		m_NeedNet_UserList;

		public long		m_UnionId			= -1L; // 投函者が所属するユニオン番号を保持

		public long		m_RecvMailCount;
		public long		m_SendMailCount;
		public long		m_UnreadRecvMailCount;

		public List<UserListItem>	m_UserList_Friend;	// フレンドリスト
		public List<UserListItem>	m_UserList_Union;	// ユニオンリスト
		public List<UserListItem>	m_UserList;			// ユーザ表示リスト
		public List<MailListItem>	m_RecvMailList;		// 受信BOXメール表示リスト
		public List<MailListItem>	m_SendMailList;		// 送信BOXメール表示リスト


		// 未開封の受信BOXを数える
		public void CalcUnreadRecvMailCount()
		{
			m_UnreadRecvMailCount = 0;
			for( int i = 0 ; i < m_RecvMailList.Count ; i++ )
			{
				if( !m_RecvMailList[i].m_IsOpened )
				{
					m_UnreadRecvMailCount++;
				}
			}
		}


		//================================================================
		// ユーザーリスト作成処理
		// 自分と同じ団かつフレンド＞フレンド＞自分と同じ団＞ユーザーIDの大きい順に並び替える
		public void CreateUserListFromUnionAndFriend()
		{
			m_UserList.Clear();

			for( int i = 0 ; i < m_UserList_Friend.Count ; i++ )
			{
				// 同じUserIdの要素があるか走査
				long t_userid = m_UserList_Friend[i].m_UserId;

				// Linear search over the list built so far, so building the whole list is O(n²) in
				// the number of entries. A negative id never matches, so entries with an unset id
				// are all kept.
				UserListItem t_item = m_UserList.Find(delegate(UserListItem a_check_item){
					if( t_userid >= 0 && a_check_item.m_UserId == t_userid ){
						return true;
					}
					return false;
				});

				// A friend listed twice collapses into one entry; the entry added first is the one
				// kept.
				if( t_item != null ){ // 被った
					t_item.m_IsFriend = true;
				}
				else{
					m_UserList.Add( m_UserList_Friend[i] );
				}
			}

			// Friends are merged first, so for a user in both lists the friend entry is the one
			// kept. The union entry is dropped even if its m_UnionId differs from the friend
			// entry's.
			for( int i = 0 ; i < m_UserList_Union.Count ; i++ )
			{
				// 同じUserIdの要素があるか走査
				long t_userid = m_UserList_Union[i].m_UserId;
				UserListItem t_item = m_UserList.Find(delegate(UserListItem a_check_item){
					if( t_userid >= 0 && a_check_item.m_UserId == t_userid ){
						return true;
					}
					return false;
				});
				
				// The kept entry's m_IsFriend is left as it was; a union member who is not in the
				// friend list stays non-friend.
				if( t_item != null ){ // 被ったら、そっちは追加しない
					continue;
				}

				// 被ってないので追加
				m_UserList.Add( m_UserList_Union[i] );
			}

			// ユーザーIDの大きい順に
				m_UserList.Sort((a_item_test,a_item_target)=>{
					bool t_isSelfUnion_test		= false;		// a_item_testが自分と同じ団に所属しているか
					bool t_isSelfUnion_target	= false;		// a_item_targetが自分と同じ団に所属しているか
					// 団IDが有効
					if( m_UnionId >= 0 )
					{
						// 同じ団に所属している
						if( a_item_test.m_UnionId == m_UnionId )
							t_isSelfUnion_test		= true;
						// 同じ団に所属している
						if( a_item_target.m_UnionId == m_UnionId )
							t_isSelfUnion_target	= true;
					}

					int t_num_test		= 0;
					int t_num_target	= 0;

					if( t_isSelfUnion_test && a_item_test.m_IsFriend )
					{
						t_num_test	= 3; // 自分の団 && フレンド
					}
					else if( a_item_test.m_IsFriend )
					{
						t_num_test	= 2; // フレンド
					}
					else if( t_isSelfUnion_test )
					{
						t_num_test	= 1; // 自分の団
					}

					if( t_isSelfUnion_target && a_item_target.m_IsFriend )
					{
						t_num_target	= 3; // 自分の団 && フレンド
					}
					else if( a_item_target.m_IsFriend )
					{
						t_num_target	= 2; // フレンド
					}
					else if( t_isSelfUnion_target )
					{
						t_num_target	= 1; // 自分の団
					}
					
					if( t_num_test != t_num_target )
					{
						// Returning target minus test puts the higher rank first; for example,
						// test=1 and target=3 gives 2, so target sorts ahead.
						return t_num_target - t_num_test;
					}
					// The long difference is cast to int, so ids that differ by more than int
					// range can flip sign. List.Sort is not stable, so equal keys may come out in
					// any order.
					return (int)( a_item_target.m_UserId - a_item_test.m_UserId );
				});
		}


		// a_recvlistmode リストの種別 true=受信BOX false=送信BOX
		// a_current_listindex 現在のメールリストインデックス
		// a_find_prev true=１つ前のメールを探す false=１つ後ろのメールを探す
		// a_find_unread true=未開封メールを探す false=開封or未開封関わらず探す
		// Return 見つかったインデックス or -1( 見つからなかった )
		public int SearchListIndex( bool a_recvlistmode, int a_current_listindex, bool a_find_prev, bool a_find_unread )
		{
			int t_index = a_current_listindex;

			if( !a_find_prev )
			{
				// １つ後に進める
				t_index += 1;
			}
			else
			{
				// １つ前に戻す
				t_index -= 1;
			}

			if( a_recvlistmode )
			{
				// 受信BOX
				while( 0 <= t_index && t_index < m_RecvMailList.Count )
				{
					// 開封or未開封関わらず探す
					if( a_find_unread )
					{
						// 未開封メールを探す
						if( !m_RecvMailList[t_index].m_IsOpened )
						{
							// 見つかった
							return t_index;
						}
					}
					else
					{
						// 見つかった
						return t_index;
					}

					if( !a_find_prev )
					{
						// １つ後に進める
						t_index += 1;
					}
					else
					{
						// １つ前に戻す
						t_index -= 1;
					}
				}
			}
			else
			{
				// 送信BOX
				while( 0 <= t_index && t_index < m_SendMailList.Count )
				{
					// 開封or未開封関わらず探す
					if( a_find_unread )
					{
						// 未開封メールを探す
						if( !m_SendMailList[t_index].m_IsOpened )
						{
							// 見つかった
							return t_index;
						}
					}
					else
					{
						// 見つかった
						return t_index;
					}

					if( !a_find_prev )
					{
						// １つ後に進める
						t_index += 1;
					}
					else
					{
						// １つ前に戻す
						t_index -= 1;
					}
				}
			}

			// 見つからなかった
			return -1;
		}


	};


}
