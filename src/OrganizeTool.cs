/*
 * Holds the working state of a party-organize screen and the rules that check it and write it to
 * ComUser. OrganizeWorkData keeps five pages of four slots, as a current copy and a server copy,
 * with one leader slot per page. It also keeps eight support lists, one per support index 0 to 7.
 * Each slot pairs a character and a weapon through LayoutParam_WeaponAndChara, where a save id
 * below 0 means absent. The Omakase methods fill support lists from owned weapons, the Check
 * methods compare current pages with the server copy, and the UpdateToComUser methods push pages
 * and support lists into ComUser. ComUserListCheck repairs mismatched equip links between
 * characters and weapons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OrganizeTool
{
	//================================================================================
	//================================================================================
	public const int s_OrganizeData_MaxPage			= 5;
	/// <summary>
	/// Pages times slots gives the 20 items the OrganizeWorkData constructor builds for the current
	/// list, and another 20 for the server list.
	/// </summary>
	public const int s_OrganizeData_MaxPosition		= 4;

	/// <summary>
	/// These indices serve both as indexes into m_SupportList and as the argument to
	/// GetSupportValue. -1 marks an item with no support type.
	/// </summary>
	public const int s_SupportIndex_None			= -1;
	public const int s_SupportIndex_Hp				= 0;
	public const int s_SupportIndex_Attack			= 1;
	public const int s_SupportIndex_Defence			= 2;
	public const int s_SupportIndex_Recover			= 3;
	public const int s_SupportIndex_VsHuman			= 4;
	public const int s_SupportIndex_VsDragon		= 5;
	public const int s_SupportIndex_VsBeast			= 6;
	public const int s_SupportIndex_VsInsect		= 7;
	/// <summary>
	/// Length of m_SupportList, which is one past the highest support index.
	/// </summary>
	public const int s_SupportType_Max				= 8;
	
	//================================================================================
	//================================================================================
	//================================================================================
	//================================================================================
	public class SupportListItem
	{
		/// <summary>
		/// Unlike a slot item, this starts with no parameter object. One must be assigned before
		/// the item enters a support list, because sorting and de-duplication read it directly.
		/// </summary>
		public LayoutParam_WeaponAndChara		m_Param_WAC			= null;
		public int								m_SupportIndex		= s_SupportIndex_None;

		public SupportListItem()
		{
			m_SupportIndex	= s_SupportIndex_None;
			m_Param_WAC		= null;
		}
		
	}
	//================================================================================
	//================================================================================
	//================================================================================
	//================================================================================
	public class OrganizeDataListItem
	{
		/// <summary>
		/// Each slot owns its parameter object from construction, so Reset, Copy and SetParam work
		/// in place on it.
		/// </summary>
		public LayoutParam_WeaponAndChara		m_Param_WAC				= null;
		public int								m_Position				= -1;
		
		public OrganizeDataListItem()
		{
			m_Position				= -1;
			m_Param_WAC				= new LayoutParam_WeaponAndChara();
		}
		
		public void Reset()
		{
			m_Position				= -1;
			m_Param_WAC.Reset();
		}

		/// <summary>
		/// Copies into this item's own parameter object instead of taking a_from's object, so the
		/// two items keep separate objects.
		/// </summary>
		public void Copy( OrganizeTool.OrganizeDataListItem a_from )
		{
			m_Position = a_from.m_Position;
			m_Param_WAC.Copy( a_from.m_Param_WAC );
		}
		
		/// <summary>
		/// Swaps only the parameter objects, while the positions stay put. Example: slot 0 holding
		/// character A and slot 2 holding character B end with B in slot 0 and A in slot 2.
		/// </summary>
		public void Change( OrganizeTool.OrganizeDataListItem a_item )
		{
			LayoutParam_WeaponAndChara	save_work		= m_Param_WAC;
			m_Param_WAC									= a_item.m_Param_WAC;
			a_item.m_Param_WAC							= save_work;
		}
		
		public void SetParam( OwnerChara a_chara_owner, ParamChara a_chara_master, OwnerWeapon a_weapon_owner, ParamWeapon a_weapon_master )
		{
			m_Param_WAC.SetParam( a_chara_owner, a_chara_master, a_weapon_owner, a_weapon_master );
		}
	}
	
	//================================================================================
	//================================================================================
	//================================================================================
	//================================================================================
	public class OrganizeWorkData : ILayoutDataWorkData
	{
		/// <summary>
		/// Stays -1 until a page is chosen. UpdateToComUserOrg writes the current page to ComUser
		/// only when this is 0 or more.
		/// </summary>
		public int								m_Current_PageIndex			= -1;
		public List< OrganizeDataListItem >[]	m_OrganizeDataList		= null;
		/// <summary>
		/// Mirrors the current lists slot for slot. The Check methods compare against it, and the
		/// EquipSetOff and EquipAbsorb methods edit it directly.
		/// </summary>
		public List< OrganizeDataListItem >[]	m_OrganizeDataList_Server= null;
		/// <summary>
		/// Holds the leader's slot index per page, or -1 for none. CalcLeader keeps it on a slot
		/// holding both a character and a weapon.
		/// </summary>
		public int[]							m_LeaderPosition			= null;
		public int[]							m_LeaderPosition_Server		= null;
		
		public bool								m_Need_LoadOrganize			= true;

		public LayoutUvTextureData				m_WeaponIcon_Texture		= null;
		
		public List< SupportListItem >[]		m_SupportList				= null;
		public bool								m_Need_LoadSupport			= false;
		public int								m_Current_Suppor_ListIndex	= -1;

		public int								m_Change_Type				= -1;
		public bool								m_Change1_Now				= false;
		public int								m_Change1_A_PageIndex		= -1;
		public int								m_Change1_A_Position		= -1;
		public int								m_Change1_B_PageIndex		= -1;
		public int								m_Change1_B_Position		= -1;
		public int								m_Change1_Target_PageIndex	= -1;
		public int								m_Change1_Target_Position	= -1;
		public float							m_Change1_Offset_X			= 0.0f;
		public float							m_Change1_Offset_Y			= 0.0f;
		public bool								m_Change2_Now				= false;
		public int								m_Change2_A_PageIndex		= -1;
		public int								m_Change2_A_Position		= -1;
		public int								m_Change2_B_PageIndex		= -1;
		public int								m_Change2_B_Position		= -1;
		public int								m_Change2_Target_PageIndex	= -1;
		public int								m_Change2_Target_Position	= -1;
		public float							m_Change2_Offset_X			= 0.0f;
		public float							m_Change2_Offset_Y			= 0.0f;
		
		public OrganizeWorkData()
		{
			m_Current_PageIndex			= -1;
			m_OrganizeDataList			= new List< OrganizeDataListItem >[s_OrganizeData_MaxPage];
			m_OrganizeDataList_Server	= new List< OrganizeDataListItem >[s_OrganizeData_MaxPage];
			m_LeaderPosition			= new int[s_OrganizeData_MaxPage];
			m_LeaderPosition_Server		= new int[s_OrganizeData_MaxPage];
			// Every page gets exactly four slots, numbered 0 to 3 and all empty, in both the
			// current and the server list. Page and slot lookups below rely on this fixed shape.
			for( int ii=0; ii<m_OrganizeDataList.Length; ii++ )
			{
				m_OrganizeDataList[ii]				= new List< OrganizeDataListItem >();
				m_OrganizeDataList_Server[ii]		= new List< OrganizeDataListItem >();
				m_LeaderPosition[ii]				= -1;
				m_LeaderPosition_Server[ii]			= -1;
				for( int jj=0; jj<s_OrganizeData_MaxPosition; jj++ )
				{
					OrganizeDataListItem	organization_data_item		= new OrganizeDataListItem();
					organization_data_item.m_Position					= jj;
					organization_data_item.m_Param_WAC.Reset();
					m_OrganizeDataList[ii].Add( organization_data_item );

					OrganizeDataListItem	organization_data_item_server= new OrganizeDataListItem();
					organization_data_item_server.m_Position			= jj;
					organization_data_item_server.m_Param_WAC.Reset();
					m_OrganizeDataList_Server[ii].Add( organization_data_item_server );
				}
			}
			// One list per support index, all empty until an Omakase call or AddToSupportList
			// fills them.
			m_SupportList				= new List< SupportListItem >[s_SupportType_Max];
			for( int ii=0; ii<m_SupportList.Length; ii++ )
			{
				m_SupportList[ii]	= new List< SupportListItem >();
			}
			m_Need_LoadSupport					= false;
			m_Current_Suppor_ListIndex			= -1;

			m_WeaponIcon_Texture				= new LayoutUvTextureData();

			m_Change_Type						= -1;
			m_Change1_Now						= false;
			m_Change1_A_PageIndex				= -1;
			m_Change1_A_Position				= -1;
			m_Change1_B_PageIndex				= -1;
			m_Change1_B_Position				= -1;
			m_Change1_Offset_X					= 0.0f;
			m_Change1_Offset_Y					= 0.0f;
			
			m_Change2_Now						= false;
			m_Change2_A_PageIndex				= -1;
			m_Change2_A_Position				= -1;
			m_Change2_B_PageIndex				= -1;
			m_Change2_B_Position				= -1;
			m_Change2_Offset_X					= 0.0f;
			m_Change2_Offset_Y					= 0.0f;
			
			m_Need_LoadOrganize					= true;
		}
		
		/// <summary>
		/// Empties each list but keeps the list objects themselves.
		/// </summary>
		public void ClearSupportList()
		{
			for( int ii=0; ii<m_SupportList.Length; ii++ )
			{
				m_SupportList[ii].Clear();
			}
		}

		/// <summary>
		/// Each list is ordered by its own support type's value, highest first; ties go by weapon
		/// save id, higher first. Example: values 30, 50, 50 with save ids 7, 2, 9 sort to (50, 9),
		/// (50, 2), (30, 7).
		/// </summary>
		public void SortSupportList()
		{
			for( int ii=0; ii<m_SupportList.Length; ii++ )
			{
				int			support_index			= ii;
				m_SupportList[ii].Sort(
				             delegate( SupportListItem a_item_test, SupportListItem a_item_target )
				             {
					long	item_target_value			= a_item_target.m_Param_WAC.GetSupportValue( support_index );
					long	item_test_value				= a_item_test.m_Param_WAC.GetSupportValue( support_index );
							if( item_target_value > item_test_value )
							{
								return 1;
							}
							if( item_target_value < item_test_value )
							{
								return -1;
							}
							return (int)( a_item_target.m_Param_WAC.m_WeaponSaveId - a_item_test.m_Param_WAC.m_WeaponSaveId );
				} );
			}
		}
		
		/// <summary>
		/// Rebuilds every support list from scratch. It calls the add step three times in a row per
		/// type: attack and the four Vs types first, then HP, defence and recover. Types called
		/// earlier get first pick. A weapon already placed anywhere is skipped later, so a type
		/// ends with fewer than three items once candidates run out.
		/// </summary>
		public void OmakaseSupportList()
		{
			ClearSupportList();

			OmakaseSupportListAdd( s_SupportIndex_Attack );
			OmakaseSupportListAdd( s_SupportIndex_Attack );
			OmakaseSupportListAdd( s_SupportIndex_Attack );
			OmakaseSupportListAdd( s_SupportIndex_VsHuman );
			OmakaseSupportListAdd( s_SupportIndex_VsHuman );
			OmakaseSupportListAdd( s_SupportIndex_VsHuman );
			OmakaseSupportListAdd( s_SupportIndex_VsDragon );
			OmakaseSupportListAdd( s_SupportIndex_VsDragon );
			OmakaseSupportListAdd( s_SupportIndex_VsDragon );
			OmakaseSupportListAdd( s_SupportIndex_VsBeast );
			OmakaseSupportListAdd( s_SupportIndex_VsBeast );
			OmakaseSupportListAdd( s_SupportIndex_VsBeast );
			OmakaseSupportListAdd( s_SupportIndex_VsInsect );
			OmakaseSupportListAdd( s_SupportIndex_VsInsect );
			OmakaseSupportListAdd( s_SupportIndex_VsInsect );

			OmakaseSupportListAdd( s_SupportIndex_Hp );
			OmakaseSupportListAdd( s_SupportIndex_Hp );
			OmakaseSupportListAdd( s_SupportIndex_Hp );
			OmakaseSupportListAdd( s_SupportIndex_Defence );
			OmakaseSupportListAdd( s_SupportIndex_Defence );
			OmakaseSupportListAdd( s_SupportIndex_Defence );
			OmakaseSupportListAdd( s_SupportIndex_Recover );
			OmakaseSupportListAdd( s_SupportIndex_Recover );
			OmakaseSupportListAdd( s_SupportIndex_Recover );

			SortSupportList();
		}
		
		public void OmakaseSupportListAdd( int a_support_index )
		{
			// After a type holds three items, further calls for it add nothing.
			if( m_SupportList[a_support_index].Count < 3 )
			{
				//こいつが目的のサポート値を持っているかどうかを探す
				List< LayoutParam_WeaponAndChara >		all_list	= new List< LayoutParam_WeaponAndChara >();
				// One candidate is built per owned weapon slot with an id of 0 or more, paired
				// with its equipped character when one is found.
				for( int ii=0; ii<ComUser.OwnerWeaponNum; ii++ )
				{
					long	weapon_id		= ComUser.GetOwnerWeapon( ii ).WeaponId;
					if( weapon_id >= 0 )
					{
						OwnerChara						owner_chara			= null;
						ParamChara						master_chara		= null;
						OwnerWeapon						owner_weapon		= null;
						ParamWeapon						master_weapon		= null;

						if( weapon_id >= 0 )
							owner_weapon = ComUser.GetWeaponIdToOwnerWeapon( weapon_id );
						if( owner_weapon != null )
							master_weapon = owner_weapon.GetParamWeapon();
						if( owner_weapon != null )
						if( owner_weapon.EquipCharaId >= 0 )
							owner_chara = ComUser.GetCharaIdToOwnerChara( owner_weapon.EquipCharaId );
						if( owner_chara != null )
							master_chara = owner_chara.GetParamChara();
						LayoutParam_WeaponAndChara		param_wac		= new LayoutParam_WeaponAndChara();
						param_wac.SetParam( owner_chara, master_chara, owner_weapon, master_weapon );

						long							support_value	= param_wac.GetSupportValue( a_support_index );
						if( support_value > 0 )//0だと意味がない
						{
							all_list.Add( param_wac );
						}
					}
				}

				//すでに他で登録されているものは除外したい
				for( int ii=0; ii<m_SupportList.Length; ii++ )
				for( int jj=0; jj<m_SupportList[ii].Count; jj++ )
				{
					// Drops candidates whose weapon already sits in any support list. Find returns
					// only the first match, so at most one candidate goes per placed weapon.
					long	save_weapon_id	= m_SupportList[ii][jj].m_Param_WAC.m_WeaponSaveId;
					if( save_weapon_id >= 0 )
					{
						LayoutParam_WeaponAndChara	compled			= all_list.Find(
										             delegate( LayoutParam_WeaponAndChara a_check_item )
										             {
							if( a_check_item.m_WeaponSaveId == save_weapon_id )
											 {
												return true;
											 }
											 return false;
									} );
						if( compled != null )
						{
							all_list.Remove( compled );
						}
					}
				}
				//すでに編成で登録されているものは除外したい
				for( int ii=0; ii<m_OrganizeDataList.Length; ii++ )
				for( int jj=0; jj<m_OrganizeDataList[ii].Count; jj++ )
				{
					// The same removal applies to weapons placed in any slot of the current
					// organize pages; the server copy is not consulted.
					long	save_weapon_id	= m_OrganizeDataList[ii][jj].m_Param_WAC.m_WeaponSaveId;
					if( save_weapon_id >= 0 )
					{
						LayoutParam_WeaponAndChara	compled			= all_list.Find(
										             delegate( LayoutParam_WeaponAndChara a_check_item )
										             {
							if( a_check_item.m_WeaponSaveId == save_weapon_id )
											 {
												return true;
											 }
											 return false;
									} );
						if( compled != null )
						{
							all_list.Remove( compled );
						}
					}
				}
				{
					//遠征中のキャラは除外したい
					ParamExpedition		expedition_data				= ComUser.GetExpeditionData();
					// Matches on character save id, and removes at most one candidate per
					// character in the expedition's executing list.
					for( int ii=0; ii<expedition_data.m_ExecuteList.Count; ii++ )
					{
						long				chara_save_id			= expedition_data.m_ExecuteList[ii].m_CharaSaveId;
						if( chara_save_id >= 0 )
						{
							LayoutParam_WeaponAndChara	compled			= all_list.Find(
												             delegate( LayoutParam_WeaponAndChara a_check_item )
												             {
								if( a_check_item.m_CharaSaveId == chara_save_id )
													 {
														return true;
													 }
													 return false;
											} );
							if( compled != null )
							{
								all_list.Remove( compled );
							}
						}
					}
				}
				
				//サポート値でソート。※サポート値のみなので、名前でのソートはなし。
				all_list.Sort(
				             delegate( LayoutParam_WeaponAndChara a_item_test, LayoutParam_WeaponAndChara a_item_target )
				             {
					// Highest value for this type comes first. Ties have no defined order, because
					// List.Sort is not stable.
					return (int)(a_item_target.GetSupportValue( a_support_index ) - a_item_test.GetSupportValue( a_support_index ));
				} );
				//とりあえず一個だけ残っってるやつを候補に
				if( all_list.Count > 0 )
				{
					SupportListItem next_item	= new SupportListItem();
					next_item.m_Param_WAC		= all_list[0];
					next_item.m_SupportIndex	= a_support_index;
					AddToSupportList( a_support_index, next_item );
				}
			}
		}
		
		/// <summary>
		/// First removes every item with the same weapon save id from all eight lists. The index
		/// steps back after each removal so the item shifted into that place is still checked. Only
		/// then is the item appended, so the weapon ends up only in the chosen list.
		/// </summary>
		public void AddToSupportList( int a_support_index, SupportListItem a_item )
		{
			for( int ii=0; ii<m_SupportList.Length; ii++ )
			for( int jj=0; jj<m_SupportList[ii].Count; jj++ )
			{
				if( m_SupportList[ii][jj].m_Param_WAC.m_WeaponSaveId == a_item.m_Param_WAC.m_WeaponSaveId )
				{
					m_SupportList[ii].RemoveAt( jj );
					jj--;
				}
			}
			m_SupportList[a_support_index].Add( a_item );
		}

		/// <summary>
		/// Per page, it first drops a leader whose slot lacks a character or a weapon. If no leader
		/// remains, it takes the lowest slot holding both. Example: leader at slot 2 now empty,
		/// slots 1 and 3 complete, gives leader 1.
		/// </summary>
		public void CalcLeader()
		{
			for( int ii=0; ii<m_LeaderPosition.Length; ii++ )
			{
				if( m_LeaderPosition[ii] >= 0 ) 
				{
					if( m_OrganizeDataList[ii][m_LeaderPosition[ii]].m_Param_WAC.m_CharaSaveId < 0 ||
					    m_OrganizeDataList[ii][m_LeaderPosition[ii]].m_Param_WAC.m_WeaponSaveId < 0 )
					{
						m_LeaderPosition[ii] = -1;
					}
				}
				for( int jj=0; jj<m_OrganizeDataList[ii].Count; jj++ )
				{
					if( m_OrganizeDataList[ii][jj].m_Param_WAC.m_CharaSaveId >= 0 &&
						m_OrganizeDataList[ii][jj].m_Param_WAC.m_WeaponSaveId >= 0 &&
						m_LeaderPosition[ii] < 0 ) 
					{
						m_LeaderPosition[ii] = jj;
					}
				}
			}
		}
		
		/// <summary>
		/// Empties every slot on every current page, restores each item's position to its index and
		/// clears each leader. The server copy is untouched.
		/// </summary>
		public void AllPageReset()
		{
			for( int ii=0; ii<m_OrganizeDataList.Length; ii++ )
			{
				for( int jj=0; jj<m_OrganizeDataList[ii].Count; jj++ )
				{
					m_OrganizeDataList[ii][jj].m_Position			= jj;
					m_OrganizeDataList[ii][jj].m_Param_WAC.Reset();
				}
				m_LeaderPosition[ii]			= -1;
			}
		}
		/// <summary>
		/// Same reset, applied only to the server copy.
		/// </summary>
		public void AllPageReset_Server()
		{
			for( int ii=0; ii<m_OrganizeDataList_Server.Length; ii++ )
			{
				for( int jj=0; jj<m_OrganizeDataList_Server[ii].Count; jj++ )
				{
					m_OrganizeDataList_Server[ii][jj].m_Position			= jj;
					m_OrganizeDataList_Server[ii][jj].m_Param_WAC.Reset();
				}
				m_LeaderPosition_Server[ii]			= -1;
			}
		}

		/// <summary>
		/// Resets one current page; a_pageindex must be 0 to 4.
		/// </summary>
		public void PageReset( int a_pageindex )
		{
			for( int ii=0; ii<m_OrganizeDataList[a_pageindex].Count; ii++ )
			{
				m_OrganizeDataList[a_pageindex][ii].m_Position			= ii;
				m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.Reset();
			}
			m_LeaderPosition[a_pageindex]	= -1;
		}

		//ComUserへ
		public void UpdateToComUserSupport()
		{
			//サポート値
			for( int ii=0; ii<m_SupportList.Length; ii++ )
			{
				// Converts a list index to its ComUser support type; the switch covers all eight
				// list indices.
				ParamSupport.Type			support_type	= ParamSupport.Type.None;
				switch( ii )
				{
				case s_SupportIndex_Hp:
					support_type	= ParamSupport.Type.Hp;
					break;
				case s_SupportIndex_Attack:
					support_type	= ParamSupport.Type.Attack;
					break;
				case s_SupportIndex_Defence:
					support_type	= ParamSupport.Type.Defence;
					break;
				case s_SupportIndex_Recover:
					support_type	= ParamSupport.Type.Recover;
					break;
				case s_SupportIndex_VsHuman:
					support_type	= ParamSupport.Type.VsHuman;
					break;
				case s_SupportIndex_VsDragon:
					support_type	= ParamSupport.Type.VsDragon;
					break;
				case s_SupportIndex_VsBeast:
					support_type	= ParamSupport.Type.VsBeast;
					break;
				case s_SupportIndex_VsInsect:
					support_type	= ParamSupport.Type.VsInsect;
					break;
				}
				// Each type's ComUser data is cleared, then rebuilt with each item's weapon save
				// id and its value for this type. An empty list leaves that type cleared.
				ComUser.GetSupportData( support_type ).ClearValue();
				for( int jj=0; jj<m_SupportList[ii].Count; jj++ )
				{
					ComUser.GetSupportData( support_type ).AddValue( m_SupportList[ii][jj].m_Param_WAC.m_WeaponSaveId, m_SupportList[ii][jj].m_Param_WAC.GetSupportValue( ii ) );
				}
			}
		}
		public void UpdateToComUserOrg()
		{
			//編成
			if( m_Current_PageIndex >= 0 )
			{
				// A page index of -1 leaves ComUser's current page as it was.
				ComUser.SetOrgCurrentPage( m_Current_PageIndex );
			}
			// Writes all five pages by character save id only. Each ComUser page is cleared and
			// then given five positions. A position gets -1 when its slot has no character, and
			// also for the fifth position, which has no slot in the four-slot list. A page without
			// a leader is stored with leader 0.
			for( int ii=0; ii<5; ii++ )//ページ
			{
				ParamOrganize		target_org		= ComUser.GetOrgData( ii );
				target_org.ClearAll();
				for( int jj=0; jj<5; jj++ )//編成位置
				{
					long				charasaveid		= -1;
					if( jj < m_OrganizeDataList[ii].Count && m_OrganizeDataList[ii][jj].m_Param_WAC.m_CharaSaveId >= 0 )
					{
						charasaveid = m_OrganizeDataList[ii][jj].m_Param_WAC.m_CharaSaveId;
					}
					target_org.SetCharaId( jj, charasaveid );
				}
				if( m_LeaderPosition[ii] >= 0 )
				{
					target_org.SetLeaderPosition( m_LeaderPosition[ii] );
				}
				else
				{
					target_org.SetLeaderPosition( 0 );//未設定は0に。
				}
			}
		}


		//オリジナルデータの指定ウェポン、もしくは指定キャラ、指定リーダーを全部はずす
		public void EquipSetOffToServerList( long a_weaponsaveid, long a_charasaveid )
		{
			// Resets every server slot matching either id. Passing -1 for one id matches on the
			// other only. Server leaders are left unchanged.
			for( int ii=0; ii<m_OrganizeDataList_Server.Length; ii++ )//ページ
			{
				for( int jj=0; jj<m_OrganizeDataList_Server[ii].Count; jj++ )
				{
					bool	hit		= false;
					if( a_weaponsaveid >= 0 )
					if( m_OrganizeDataList_Server[ii][jj].m_Param_WAC.m_WeaponSaveId == a_weaponsaveid )
					{
						hit = true;
					}
					if( a_charasaveid >= 0 )
					if( m_OrganizeDataList_Server[ii][jj].m_Param_WAC.m_CharaSaveId == a_charasaveid )
					{
						hit = true;
					}
					if( hit == true )
					{
						m_OrganizeDataList_Server[ii][jj].m_Param_WAC.Reset();
					}
				}
			}
		}

		//オリジナルデータの指定キャラにウェポンが存在するかを調べて、もしあれば解除。
		public bool EquipAbsorbCheckToServerList( long a_weaponsaveid, long a_charasaveid, int a_newpair_pageindex )
		{
			// Skips the page a_newpair_pageindex. On the other server pages, it clears slots
			// holding this weapon paired with a different character, and returns true if any were
			// cleared. Example: weapon 12 for character 5 on page 2 clears a page 0 slot of weapon
			// 12 with character 8, but keeps one with character 5.
			bool	ret_work		= false;
			for( int ii=0; ii<m_OrganizeDataList_Server.Length; ii++ )//ページ
			{
				if( ii != a_newpair_pageindex )//編成位置がかわって一緒に行くページは対象から外す
				{
					for( int jj=0; jj<m_OrganizeDataList_Server[ii].Count; jj++ )
					{
						bool	hit		= false;
						if( a_weaponsaveid >= 0 )
						if( m_OrganizeDataList_Server[ii][jj].m_Param_WAC.m_WeaponSaveId == a_weaponsaveid &&
						m_OrganizeDataList_Server[ii][jj].m_Param_WAC.m_CharaSaveId != a_charasaveid )
						{
							hit = true;
						}
						if( hit == true )
						{
							m_OrganizeDataList_Server[ii][jj].m_Param_WAC.Reset();
							ret_work = true;
						}
					}
				}
			}
			return ret_work;
		}

		//ユニットが存在するか
		public bool CheckExistUnit( int a_pageindex )
		{
			// Returns true at the first slot holding both a character and a weapon. A page of
			// empty or half-filled slots returns false.
			for( int ii=0; ii<m_OrganizeDataList[a_pageindex].Count; ii++ )
			{
				long				charasaveid		= m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.m_CharaSaveId;
				long				weaponsaveid	= m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.m_WeaponSaveId;
				if( charasaveid >= 0 && weaponsaveid >= 0 )
				{
					return true;
				}
			}
			return false;
		}

		//不完全データでないかをチェック
		public bool CheckEquip( int a_pageindex )
		{
			// Only a character without a weapon fails. A weapon alone passes, and so does a fully
			// empty page.
			for( int ii=0; ii<m_OrganizeDataList[a_pageindex].Count; ii++ )
			{
				long				charasaveid		= m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.m_CharaSaveId;
				long				weaponsaveid	= m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.m_WeaponSaveId;
				//キャラがいてウェポンがないのはNG
				if( charasaveid >= 0 && weaponsaveid < 0 )
				{
					return false;
				}
				// キャラがいなくて、ウェポンがいるのはOKにする
			}
			return true;
		}
		
		
		//サーバー版と現在版の差異チェック
		public bool CheckChange( int a_pageindex )
		{
			// Half-filled current slots are compared as fully empty (-1, -1). Example: current
			// character 4 with weapon -1, against a server slot of -1, -1, counts as no
			// difference. Any other slot mismatch, or a changed leader, returns true.
			for( int ii=0; ii<m_OrganizeDataList[a_pageindex].Count; ii++ )
			{
				long				charasaveid		= m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.m_CharaSaveId;
				long				weaponsaveid	= m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.m_WeaponSaveId;
				if( charasaveid >= 0 && weaponsaveid >= 0 )
				{
				}
				else
				{
					charasaveid		= -1;//不完全は-1で入る
					weaponsaveid	= -1;
				}
				if( m_OrganizeDataList_Server[a_pageindex][ii].m_Param_WAC.m_CharaSaveId != charasaveid )
				{
					return true;
				}
				if( m_OrganizeDataList_Server[a_pageindex][ii].m_Param_WAC.m_WeaponSaveId != weaponsaveid )
				{
					return true;
				}
			}
			if( m_LeaderPosition[a_pageindex] != m_LeaderPosition_Server[a_pageindex] )
			{
				return true;
			}
			return false;
		}

		//キャラが抜かれてないか。
		public bool CheckSave( int a_pageindex )
		{
			// Returns false only when this page has no complete slot and every complete slot on
			// the other server pages holds a character that also sits weaponless on this page.
			// Otherwise it returns true. Example: an empty page, with the other server pages also
			// empty, returns false; the same page with one complete slot returns true.
			bool	data_ok	= true;
			//まず、今回のデータに完全体がいないケースを細かく調べる既存キャラが残っていて、不完全のままセーブした場合、不整合になる
			List< long >			save_charaid_list	= new List< long >();
			for( int ii=0; ii<m_OrganizeDataList[a_pageindex].Count; ii++ )
			{
				long				charasaveid		= m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.m_CharaSaveId;
				long				weaponsaveid	= m_OrganizeDataList[a_pageindex][ii].m_Param_WAC.m_WeaponSaveId;
				if( charasaveid >= 0 && weaponsaveid >= 0 )
				{
					data_ok	= false;
				}
				else
				if( charasaveid >= 0 )
				{
					save_charaid_list.Add( charasaveid );
				}
			}
			//もし完全体がいないのが確定したら、他のページを見て、そっち側でいるかどうかをチェックする
			if( data_ok == true )
			{
				for( int ii=0; ii<m_OrganizeDataList_Server.Length; ii++ )
				{
					if( ii != a_pageindex )
					{
						for( int jj=0; jj<m_OrganizeDataList_Server[ii].Count; jj++ )
						{
							long				save_charasaveid	= m_OrganizeDataList_Server[ii][jj].m_Param_WAC.m_CharaSaveId;
							long				save_weaponsaveid	= m_OrganizeDataList_Server[ii][jj].m_Param_WAC.m_WeaponSaveId;
							if( save_charasaveid >= 0 && save_weaponsaveid >= 0 )
							{
								// The lookup compares characters only; the server slot's weapon
								// plays no part.
								int				index					= save_charaid_list.FindIndex(
								             delegate( long a_target ){
									return( save_charasaveid == a_target );
								} );
								if( index < 0 )
								{
									data_ok = false;
								}
							}
						}
					}
				}
				//他で抜けているキャラはない
				if( data_ok == true )
				{
					return false;
				}
			}
			else
			{
			}
			//今回のデータに完全体がないので、抜けがあっても問題はないらしいので、OKになる
			return true;
		}
	}
	
	
	//================================================================================
	//================================================================================
	//================================================================================
	//================================================================================
	public static void ComUserListCheck()
	{
		//相手キャラが持っているウェポンと、そのウェポンの情報が一致しているかをチェック
		for( int ii=0; ii<128; ii++ )
		{
			// First pass over character slots 0 to 127. If a character's equipped weapon no longer
			// exists, the character's link is cleared. If the weapon points at another character,
			// the weapon is repointed to this one.
			OwnerChara				owner_chara		= ComUser.GetOwnerChara( ii );
			if( owner_chara != null )
			if( owner_chara.CharaId >= 0 )
			if( owner_chara.EquipWeaponId >= 0 )
			{
				OwnerWeapon			owner_weapon	= ComUser.GetWeaponIdToOwnerWeapon( owner_chara.EquipWeaponId );
				if( owner_weapon != null )
				{
					if( owner_weapon.EquipCharaId == owner_chara.CharaId )
					{
					}
					else
					{
						//カードの取り出しで壊れておかしくなってる可能性があるので回復させる
						owner_weapon.EquipCharaId = owner_chara.CharaId;
					}
				}
				else
				{
					//カードの取り出しで壊れておかしくなってる可能性があるので回復させる
					owner_chara.EquipWeaponId = -1;
				}
			}
		}
		//相手ウェポンが持っているキャラと、そのキャラの情報が一致しているかをチェック
		for( int ii=0; ii<ComUser.OwnerWeaponNum; ii++ )
		{
			// Second pass over owned weapons: a weapon's link is cleared when its character is
			// missing or that character equips another weapon. Links changed by the first pass are
			// checked again here from the weapon side.
			long					save_weaponid	= ComUser.GetOwnerWeapon( ii ).WeaponId;
			if( save_weaponid >= 0 )
			{
				OwnerWeapon			owner_weapon	= ComUser.GetWeaponIdToOwnerWeapon( save_weaponid );
				if( owner_weapon != null )
				if( owner_weapon.EquipCharaId >= 0 )
				{
					OwnerChara		owner_chara		= ComUser.GetCharaIdToOwnerChara( owner_weapon.EquipCharaId );
					if( owner_chara != null )
					{
						if( owner_chara.EquipWeaponId == save_weaponid )
						{
						}
						else
						{
							//カードの取り出しで壊れておかしくなってる可能性があるので回復させる
							owner_weapon.EquipCharaId = -1;
						}
					}
					else
					{					
						//カードの取り出しで壊れておかしくなってる可能性があるので回復させる
						owner_weapon.EquipCharaId = -1;
					}
				}
			}
		}
	}
}
