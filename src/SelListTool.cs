/*
 * Builds, sorts and searches the flat item list behind a selection screen, and tracks which items
 * are selected. PanelDatas.ListUpPanelDataList fills the list from ComUser: an optional set-off
 * command item first, then owned weapons that pass the limit filters, then owned characters. Each
 * Sort_ method orders the list with a chain of SortParts_ comparers, where the first step that
 * returns non-zero wins. It then renumbers each item's list index. Items count as selected through
 * m_DecideID. SelListWorkData wraps the list with mode state and per-mode fields, gathers the
 * selections into m_DecideList through CreateDecideList, and reads that map in
 * Find_FreeDecideID_Multi.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class SelListTool  {

	/// <summary>
	/// A fixed count of organize positions. It is not read anywhere in this file.
	/// </summary>
	public const int s_OrganizeData_MaxPosition = 4;

	/// <summary>
	/// Panel state codes. ResetParam sets s_PanelState_None, and m_PanelState also starts at -1.
	/// </summary>
	public const int s_PanelState_None = -1;
	public const int s_PanelState_STATE = 0;
	public const int s_PanelState_SKILL = 1;
	public const int s_PanelState_Max = 2;

	/// <summary>
	/// Sort item type and sort sub index codes, declared here for use outside this file.
	/// </summary>
	public const int s_SortItemType_OnlyItem = 0;
	public const int s_SortItemType_UpDown = 1;
	public const int s_SortItemType_Filter = 2;

	public const int s_SortSubIndex_Up = 0;
	public const int s_SortSubIndex_Down = 1;
	public const int s_SortSubIndex_OnlyItem = 2;
	public const int s_SortSubIndex_Max = 3;

	/// <summary>
	/// Sort type codes. From WeaponRarity through CharaType they come in Up/Down pairs, odd for up
	/// and even for down. The support codes 19-26 follow the same order as support modes 8-15.
	/// </summary>
	public const int s_SortType_None = 0;
	public const int s_SortType_WeaponRarity_Up = 1;
	public const int s_SortType_WeaponRarity_Down = 2;
	public const int s_SortType_WeaponLevel_Up = 3;
	public const int s_SortType_WeaponLevel_Down = 4;
	public const int s_SortType_WeaponKind_Up = 5;
	public const int s_SortType_WeaponKind_Down = 6;
	public const int s_SortType_Organize_Up = 7;
	public const int s_SortType_Organize_Down = 8;
	public const int s_SortType_WeaponSkill_Up = 9;
	public const int s_SortType_WeaponSkill_Down = 10;
	public const int s_SortType_WeaponSaveId_Up = 11;
	public const int s_SortType_WeaponSaveId_Down = 12;
	public const int s_SortType_CharaSaveId_Up = 13;
	public const int s_SortType_CharaSaveId_Down = 14;
	public const int s_SortType_CharaLevel_Up = 15;
	public const int s_SortType_CharaLevel_Down = 16;
	public const int s_SortType_CharaType_Up = 17;
	public const int s_SortType_CharaType_Down = 18;
	public const int s_SortType_Support_Hp = 19;
	public const int s_SortType_Support_Attack = 20;
	public const int s_SortType_Support_Defence = 21;
	public const int s_SortType_Support_Recover = 22;
	public const int s_SortType_Support_VsHuman = 23;
	public const int s_SortType_Support_VsDragon = 24;
	public const int s_SortType_Support_VsBeast = 25;
	public const int s_SortType_Support_VsInsect = 26;

	/// <summary>
	/// Mode codes compared against a_modetype and m_ModeType. Modes 0, 1 and 2 turn on the
	/// once-select sort step. Modes 8-15 map to support indexes 0-7 in SortParts_SupportValue.
	/// </summary>
	public const int s_ModeType_None = -1;
	public const int s_ModeType_Organize_Once = 0;
	public const int s_ModeType_Organize_Multi = 1;
	public const int s_ModeType_Equip_Weapon = 2;
	public const int s_ModeType_Gacha_Result = 3;
	public const int s_ModeType_Gacha_Stamp = 4;
	public const int s_ModeType_ExpeditionChara = 5;
	public const int s_ModeType_ExpeditionWeapon = 6;
	public const int s_ModeType_TradeWeapon = 7;
	public const int s_ModeType_Support_Hp = 8;
	public const int s_ModeType_Support_Attack = 9;
	public const int s_ModeType_Support_Defence = 10;
	public const int s_ModeType_Support_Recover = 11;
	public const int s_ModeType_Support_VsHuman = 12;
	public const int s_ModeType_Support_VsDragon = 13;
	public const int s_ModeType_Support_VsBeast = 14;
	public const int s_ModeType_Support_VsInsect = 15;

	//s_ModeType_xxx の別名(m_ModeType と比較する).
	public static class eModeType {
		public const int SELL = s_ModeType_Organize_Once;
		public const int STRENGTHEN = s_ModeType_Organize_Multi;
		public const int EQUIP = s_ModeType_Equip_Weapon;
		public const int GACHA_RESULT = s_ModeType_Gacha_Result;
		public const int GACHA_STAMP = s_ModeType_Gacha_Stamp;
		public const int EXPEDITION_CHARA = s_ModeType_ExpeditionChara;
		public const int EXPEDITION_WEAPON = s_ModeType_ExpeditionWeapon;
		public const int TRADE = s_ModeType_TradeWeapon;
		public const int SUPPORT_HP = s_ModeType_Support_Hp;
		public const int SUPPORT_ATK = s_ModeType_Support_Attack;
		public const int SUPPORT_DEF = s_ModeType_Support_Defence;
		public const int SUPPORT_REC = s_ModeType_Support_Recover;
		public const int SUPPORT_VS_HUMAN = s_ModeType_Support_VsHuman;
		public const int SUPPORT_VS_DRAGON = s_ModeType_Support_VsDragon;
		public const int SUPPORT_VS_BEAST = s_ModeType_Support_VsBeast;
		public const int SUPPORT_VS_BUG = s_ModeType_Support_VsInsect;
	}

	/// <summary>
	/// A second set of alias names for the same mode values. Any of the three names for a mode
	/// compares equal with m_ModeType.
	/// </summary>
	public static class SelListWindowParamSet {
		public static class ModeType {
			public const int Read_Weapon_Organize_Once = s_ModeType_Organize_Once;
			public const int Read_Weapon_Organize_Multi = s_ModeType_Organize_Multi;
			public const int Read_Comand_Organize = s_ModeType_Equip_Weapon;
			public const int Read_Weapon_Gacha_Result = s_ModeType_Gacha_Result;
			public const int Read_SelectMenu_Gacha_Stamp = s_ModeType_Gacha_Stamp;
			public const int Read_Chara_Expedition = s_ModeType_ExpeditionChara;
			public const int Read_Weapon_Expedition = s_ModeType_ExpeditionWeapon;
			public const int Read_Weapon_Trade = s_ModeType_TradeWeapon;
			public const int Read_Support_Hp = s_ModeType_Support_Hp;
			public const int Read_Support_Attack = s_ModeType_Support_Attack;
			public const int Read_Support_Defence = s_ModeType_Support_Defence;
			public const int Read_Support_Recover = s_ModeType_Support_Recover;
			public const int Read_Support_VsHuman = s_ModeType_Support_VsHuman;
			public const int Read_Support_VsDragon = s_ModeType_Support_VsDragon;
			public const int Read_Support_VsBeast = s_ModeType_Support_VsBeast;
			public const int Read_Support_VsInsect = s_ModeType_Support_VsInsect;
		}
	}


	/// <summary>
	/// Holds one reward layout param.
	/// </summary>
	[System.Serializable]
	public class RewardItemPanel {
		/// <summary>
		/// Reset swaps in a new LayoutParam_Reward instead of clearing this one. A reference to the
		/// old object taken elsewhere keeps its old contents.
		/// </summary>
		public LayoutParam_Reward m_Reward;


		public RewardItemPanel()
		{
			m_Reward = new LayoutParam_Reward();
		}

		public void Reset()
		{
			this.m_Reward =  new LayoutParam_Reward();
		}



		/// <summary>
		/// Its body is empty, so refreshing lock flags on a reward item changes nothing.
		/// </summary>
		public void ChangeUpdate_LockFlag()
		{
		
		}

	}



	/// <summary>
	/// Wraps one LayoutParam_WeaponAndChara that holds a weapon and the character equipping it.
	/// CharaPanel has the same fields and code. Which panel field an item uses decides the branch
	/// taken in Get_LockFlag, the sort steps and the Find_ methods.
	/// </summary>
	[System.Serializable]
	public class WeaponPanel {
		//param
		public LayoutParam_WeaponAndChara m_Param_WAC;

		//##################################################################
		public WeaponPanel()
		{
			m_Param_WAC = new LayoutParam_WeaponAndChara();
		}

		/// <summary>
		/// Clears the existing param in place, so the instance built in the constructor is kept,
		/// unlike RewardItemPanel.Reset.
		/// </summary>
		public void Reset()
		{
			m_Param_WAC.Reset();
		}

		/// <summary>
		/// ListUpPanelDataList passes null for any part it could not look up, for example the
		/// character pair when the weapon is not equipped.
		/// </summary>
		public void SetParam(OwnerChara a_chara_owner, ParamChara a_chara_master,OwnerWeapon a_weapon_owner,ParamWeapon a_weapon_master)
		{
			m_Param_WAC.SetParam(a_chara_owner,a_chara_master,a_weapon_owner,a_weapon_master);
		}

		/// <summary>
		/// The lock flags are bool copies taken from the owner objects. Call this again after a
		/// FavoriteFg changes, or the cached flags stay stale.
		/// </summary>
		public void ChangeUpdate_LockFlag()
		{
			// The lock flag mirrors the owner's favourite flag. With no owner it is cleared.
			if(m_Param_WAC.m_Weapon_OwnerParam != null){
				m_Param_WAC.m_Weapon_LockFlag = m_Param_WAC.m_Weapon_OwnerParam.FavoriteFg;

			}else{
				m_Param_WAC.m_Weapon_LockFlag = false;
			}

			if(m_Param_WAC.m_Chara_OwnerParam != null){
				m_Param_WAC.m_Chara_LockFlag = m_Param_WAC.m_Chara_OwnerParam.FavoriteFg;
			}else{
				m_Param_WAC.m_Chara_LockFlag = false;
			}

		}

	}




	/// <summary>
	/// A non-unit list entry. ListUpPanelDataList creates it with SetOff when ListUpParam.setoff is
	/// true. SortParts_CommandPanel keeps it ahead of unit items in every Sort_ method except
	/// Sort_MakeListUpID.
	/// </summary>
	[System.Serializable]
	public class CommandPanel {
		//param
		public bool m_Active;

		public enum CommandType
		{
			None,
			SetOff,
		}

		/// <summary>
		/// Reset puts this back to None. ListUpPanelDataList sets SetOff right after Reset, so the
		/// order of those two calls matters.
		/// </summary>
		public CommandType m_CommandType;

		//##################################################################
		public CommandPanel()
		{
		
		}

		/// <summary>
		/// Clears the active flag and the command type. The constructor sets nothing, so the fields
		/// keep their default values until Reset runs.
		/// </summary>
		public void Reset()
		{
			m_Active = false;

			this.m_CommandType = SelListTool.CommandPanel.CommandType.None;
		}

		
		
	}


	/// <summary>
	/// Same shape as WeaponPanel, but filled from a character and the weapon it equips.
	/// Get_LockFlag reads the character lock for this panel, while Get_IsRareWeapon reads the
	/// weapon rarity.
	/// </summary>
	[System.Serializable]
	public class CharaPanel {
		//param
		public LayoutParam_WeaponAndChara m_Param_WAC;


		//##################################################################
		public CharaPanel()
		{
			m_Param_WAC = new LayoutParam_WeaponAndChara();
		}

		
		public void Reset()
		{
			m_Param_WAC.Reset();
		}

		public void SetParam(OwnerChara a_chara_owner, ParamChara a_chara_master,OwnerWeapon a_weapon_owner,ParamWeapon a_weapon_master)
		{
			m_Param_WAC.SetParam(a_chara_owner,a_chara_master,a_weapon_owner,a_weapon_master);
		}

		/// <summary>
		/// Same code as WeaponPanel.ChangeUpdate_LockFlag. Both lock flags are refreshed, though
		/// Get_LockFlag reads only the character one for this panel.
		/// </summary>
		public void ChangeUpdate_LockFlag()
		{
			if(m_Param_WAC.m_Weapon_OwnerParam != null){
				m_Param_WAC.m_Weapon_LockFlag = m_Param_WAC.m_Weapon_OwnerParam.FavoriteFg;
				
			}else{
				m_Param_WAC.m_Weapon_LockFlag = false;
			}
			
			if(m_Param_WAC.m_Chara_OwnerParam != null){
				m_Param_WAC.m_Chara_LockFlag = m_Param_WAC.m_Chara_OwnerParam.FavoriteFg;
			}else{
				m_Param_WAC.m_Chara_LockFlag = false;
			}
			
		}

	}



	/// <summary>
	/// Owns m_PanelDataList and every sort and lookup over it. Each Sort_ method reorders the list
	/// in place and then writes each item's position into m_PanelDataListIndex.
	/// </summary>
	[System.Serializable]
	public class PanelDatas {		//ui(3d)のWindowに依存するのは、表示順と上記のように表示ゲームオブジェクトの生成周りでの差異(やろうと思ったが、結局共用できる部分出来ないので差別化しない方がいいりようだな　2012.12.1)


		/// <summary>
		/// One row of the list. ListUpPanelDataList sets one of the four panel fields per item, and
		/// the others stay null from the constructor.
		/// </summary>
		[System.Serializable]
		public class PanelDataListItem {

			/// <summary>
			/// Unique per build of the list. It is kept through sorts, unlike m_PanelDataListIndex.
			/// </summary>
			public long m_MakeListUpID = -1;			//リストアップの順番　クリティカルな連続性とは自信がない

			/// <summary>
			/// Starts equal to m_MakeListUpID when listed. After each sort it holds the item's
			/// position, which is the index ChangeUpdate_LockFlag(int, bool) expects.
			/// </summary>
			public long m_PanelDataListIndex = -1;		//PanelDataList内でのindex(書き変わります)

			/// <summary>
			/// -1 means unselected. GetSelectCount and CreateDecideList treat any value of 0 or
			/// more as selected. TradeMode_CalcSelectPointList reads the value as a slot inside
			/// per-source blocks.
			/// </summary>
			public int m_DecideID = -1;					//決定番号

			/// <summary>
			/// A value of 0 or more lifts the item above items without one in the once-select sort
			/// step, for organize and weapon-equip modes only.
			/// </summary>
			public int m_OnceTargetDecideID = -1;		//ひとつ選択決定用のselect_table上での場所

			//--

			public long m_OrganizeValue = -1;		//-1以外なら、編成を行っている。0から始まる値
			/// <summary>
			/// SortParts_Organize ranks expedition values after team and support values by adding
			/// 20000.
			/// </summary>
			public long m_ExpeditionValue = -1;		//-1以外なら、出陣を行っている。0から始まる
			/// <summary>
			/// SortParts_Organize adds 10000 to this value, placing support after team positions
			/// but before expedition.
			/// </summary>
			public long m_SupportValue = -1;		//-1以外なら、支援を行っている。0から始まる値

			//param
			public SelListTool.RewardItemPanel m_RewardItemPanel;

			/// <summary>
			/// Getting the lock flag and rare check depends on which of these is non-null. A
			/// command item has neither a weapon panel nor a character panel, so both return false
			/// for it.
			/// </summary>
			public SelListTool.CommandPanel m_CommandPanel;
			public SelListTool.WeaponPanel m_WeaponPanel;
			public SelListTool.CharaPanel m_CharaPanel;
			
			//s 当分の間リストを非表示にしていてもスクロールは動く対応(consumelayoutmanagerに依存　ハナからそうすべきだとは思うけど)
			public bool m_ScrollListAttach;

			//##################################################################
			public PanelDataListItem()
			{
				m_RewardItemPanel = null;
				m_CommandPanel = null;
				m_WeaponPanel = null;
				m_CharaPanel = null;
				
				// Restates the field initial values, so a newly built item is unselected and has
				// no team, expedition or support assignment.
				m_MakeListUpID = -1;
				
				m_PanelDataListIndex = -1;
				
				m_DecideID = -1;
				m_OnceTargetDecideID = -1;
				
				m_OrganizeValue = -1;			//-1以外なら、編成をおこなっている。0から始まる値
				m_ExpeditionValue = -1;			//-1以外なら、出陣を行っている。0から始まる
				m_SupportValue = -1;			//-1以外なら、支援を行っている。0から始まる値

				m_ScrollListAttach = false;

			}




			//############################################################OK
			public void ChangeUpdate_LockFlag()
			{
				// Forwards to whichever panels exist and skips the null ones. A command item has
				// none of these panels, so this does nothing for it.
				if(m_WeaponPanel != null){
					m_WeaponPanel.ChangeUpdate_LockFlag();
				}
				if(m_CharaPanel != null){
					m_CharaPanel.ChangeUpdate_LockFlag();
				}

				if(m_RewardItemPanel != null){
					m_RewardItemPanel.ChangeUpdate_LockFlag();
				}

			}

		

			//############################################################OK
			public bool Get_LockFlag()
			{
				// The weapon lock has priority. For character items the character lock is used,
				// not the equipped weapon's lock.
				if(m_WeaponPanel != null){
					return m_WeaponPanel.m_Param_WAC.m_Weapon_LockFlag;
				}
				if(m_CharaPanel != null){
					return m_CharaPanel.m_Param_WAC.m_Chara_LockFlag;
				}
				return false;
			}



			public bool Get_IsRareWeapon()
			{
				// Rarity above 2 counts as rare. For character items it is the equipped weapon's
				// rarity that is checked.
				if(m_WeaponPanel != null && m_WeaponPanel.m_Param_WAC.m_Weapon_Rarity > 2){
					// Example: a weapon item with rarity 3 returns true here. With rarity 2 it
					// falls through, finds no character panel and returns false.
					return true;
				}
				if(m_CharaPanel != null && m_CharaPanel.m_Param_WAC.m_Weapon_Rarity > 2){
					return true;
				}
				return false;
			}

		

		}




		/// <summary>
		/// Options for ListUpPanelDataList: whether to add the set-off command, whether to list
		/// weapons and with which limits, and whether to list characters.
		/// </summary>
		public class ListUpParam
		{
			public bool setoff = false;

			/// <summary>
			/// One limit entry. The fields of an entry must all match, and a weapon is listed if it
			/// matches any one entry.
			/// </summary>
			public class LimitParam
			{
				public long kind = -1;
				public long rarity_value = -1;
				public bool rarity_only = false;
				public long masterid = -1;

				/// <summary>
				/// kind is taken as int but stored as long. Called with kind -1 and the default
				/// values, the entry passes every weapon whose ID is not negative.
				/// </summary>
				public LimitParam(int a_kind,int a_rarity_value = -1,bool a_rarity_only = false,long a_masterid = -1)
				{
					kind = a_kind;
					rarity_value = a_rarity_value;
					rarity_only = a_rarity_only;
					masterid = a_masterid;
				}

			}

			public bool weaponpanel_flag = false;
			/// <summary>
			/// The default single entry has every field negative, so it lets every weapon through.
			/// Replacing it with an empty array lists no weapons.
			/// </summary>
			public LimitParam[] weaponpanel_limitparam = 
				{
				new LimitParam( -1, -1, false, -1 )
				};

			public bool charapanel_flag = false;
		}




		
		
		//##################################################################
		public List<PanelDataListItem> m_PanelDataList;			//５つ分を一列にした表示データ 0が左端
		
		public PanelDatas()
		{
			// The capacity of 200 only pre-sizes the backing array, and the list grows past it as
			// needed.
			m_PanelDataList = new List<PanelDataListItem>(200);
		}

		/// <summary>
		/// Clears the list and rebuilds it in a fixed order: the command, then weapons by owner
		/// index, then characters by slot. a_param is dereferenced without a null check. Any old
		/// selections, decide IDs and sort order are lost, so sort and select again after calling
		/// this.
		/// </summary>
		public void ListUpPanelDataList(ListUpParam a_param)
		{
			//ごっちゃになってるヘンな設計を使い勝手よくしたい(デモから始まったヤツだから)データの作り方			
			m_PanelDataList.Clear();

			//新規追加
			long temp_typeid = 0;
			// The set-off command, when requested, is always the first item, with ID 0.
			if(a_param.setoff == true){
				PanelDataListItem item0 = new PanelDataListItem();
				// List-up IDs and starting indexes count up across the command item, weapons and
				// characters in that order. Every item gets a unique list-up ID, used as the final
				// sort tie-break.
				item0.m_MakeListUpID = temp_typeid;
				
				item0.m_PanelDataListIndex = temp_typeid;

				item0.m_CommandPanel = new CommandPanel();
				item0.m_CommandPanel.Reset();
				item0.m_CommandPanel.m_CommandType = CommandPanel.CommandType.SetOff;

				m_PanelDataList.Add(item0);
				temp_typeid++;
			}




			// Each check below sits in a do/while(false) block, where break jumps to the end of
			// that block to skip the rest of that check.
			if(a_param.weaponpanel_flag == true){
				for(int j = 0; j < ComUser.OwnerWeaponNum; j++){
					bool limit_check = false;


					//レアリティが高い順にsortで良いな(今決めた)。
					long masterid = ComUser.GetOwnerWeapon(j).WeaponId;
					// This block only sets limit_check. When the ID is negative or there are no
					// limits, it breaks out at once and leaves limit_check false.
					do{
						// A negative weapon ID, or a null or empty limit array, leaves limit_check
						// false. So an empty limit array lists no weapons at all, not every
						// weapon.
						if( masterid < 0 || a_param.weaponpanel_limitparam == null || a_param.weaponpanel_limitparam.Length <= 0 ){
							break;
						}

						//and条件
						for(int i = 0; i < a_param.weaponpanel_limitparam.Length; i++){
							// Null entries are skipped. If every entry is null, no weapon passes.
							if(a_param.weaponpanel_limitparam[i] == null){
								continue;
							}

							//種別
							bool kind_sort = false;
							do{
								// A negative field in a limit entry means no limit on that field.
								if(a_param.weaponpanel_limitparam[i].kind < 0){
									kind_sort = true;
									break;
								}
								if( ComUser.GetOwnerWeapon(j).GetParamWeapon().GetParam(2) == a_param.weaponpanel_limitparam[i].kind){
									kind_sort = true;
								}

							}while(false);



							//レアリティ
							bool rarity_sort = false;
							do{
								if(a_param.weaponpanel_limitparam[i].rarity_value < 0){
									rarity_sort = true;
									break;
								}
								// rarity_only asks for the exact rarity. Otherwise any rarity at
								// or above rarity_value passes.
								if(a_param.weaponpanel_limitparam[i].rarity_only){
									if(ComUser.GetOwnerWeapon(j).GetParamWeapon().GetParam(3) == a_param.weaponpanel_limitparam[i].rarity_value){
										rarity_sort = true;
										break;	
									}
								}else{
									// Example: with rarity_value 3 and rarity_only false, rarities
									// 3 and 4 pass and 2 fails. With rarity_only true, only 3
									// passes, in the branch above.
									if(ComUser.GetOwnerWeapon(j).GetParamWeapon().GetParam(3) >= a_param.weaponpanel_limitparam[i].rarity_value){
										rarity_sort = true;
										break;	
									}
								}
								


							}while(false);




							//武器マスターid
							bool id_sort = false;
							do{
								if(a_param.weaponpanel_limitparam[i].masterid < 0){
									id_sort = true;
									break;
								}
								// The limit masterid is compared with WeaponNo here, while the
								// negative check above and the lookup below use WeaponId.
								if(ComUser.GetOwnerWeapon(j).WeaponNo == a_param.weaponpanel_limitparam[i].masterid){
									id_sort = true;
									break;
								}

							}while(false);



							//条件にマッチした
							if(kind_sort && rarity_sort && id_sort){
								limit_check = true;
							}


						}


					
					}while(false);



					
					//--
					if(limit_check == true){



						//データ
						PanelDataListItem item0 = new PanelDataListItem();
						item0.m_MakeListUpID = temp_typeid;
				
						item0.m_PanelDataListIndex = temp_typeid;
	
						// Set to -1 again, matching the constructor, so newly listed weapons start
						// unselected and without a once-select slot.
						item0.m_DecideID = -1;
						item0.m_OnceTargetDecideID = -1;

						item0.m_WeaponPanel = new WeaponPanel();
						item0.m_WeaponPanel.Reset();

						OwnerChara ownerchara = null;
						ParamChara paramchara = null;

						OwnerWeapon ownerweapon = null;
						ParamWeapon paramweapon = null;

						if(masterid >= 0){
							// The panel is filled from a lookup by weapon ID, not from the indexed
							// owner entry, so duplicate IDs would all show the first match.
							ownerweapon = ComUser.GetWeaponIdToOwnerWeapon(masterid);
						}

						if(ownerweapon != null){
							paramweapon = ownerweapon.GetParamWeapon();
						}

						if(ownerweapon != null){
							// An EquipCharaId below 0 leaves the character parts null, so the
							// panel holds only the weapon.
							if(ownerweapon.EquipCharaId >= 0){
								ownerchara = ComUser.GetCharaIdToOwnerChara(ownerweapon.EquipCharaId);
							}
						}

						if(ownerchara != null){
							paramchara = ownerchara.GetParamChara();
						}
						
						// If the lookup by ID found nothing, the item is still added, with all
						// four parts passed as null.
						item0.m_WeaponPanel.m_Param_WAC.SetParam( ownerchara, paramchara, ownerweapon, paramweapon );


						//---
						m_PanelDataList.Add(item0);
						temp_typeid++;

					}//limit_check true
					
				}//ComUser.OwnerWeaponNum end
			}


			//------------------------------
			if(a_param.charapanel_flag == true){
				//s キャラ一覧
				for(int j = 0; j < 128; j++){ //キャラクターの登録数分回る

					// Character slots are scanned over a fixed range of 128. A null entry or a
					// negative CharaId skips the slot without using up a list-up ID.
					bool limit_check = false;
					OwnerChara ownerchara = ComUser.GetOwnerChara(j);
					if(ownerchara != null){
						if(ownerchara.CharaId >= 0){
							limit_check = true;
						}
					}

					
					//--
					if(limit_check == true){
						
						PanelDataListItem item0 = new PanelDataListItem();
						item0.m_MakeListUpID = temp_typeid;
				
						item0.m_PanelDataListIndex = temp_typeid;
	
	
						item0.m_DecideID = -1;
						item0.m_OnceTargetDecideID = -1;
						


						item0.m_CharaPanel = new SelListTool.CharaPanel();
						item0.m_CharaPanel.Reset();
						
						ParamChara paramchara = null;
						OwnerWeapon ownerweapon = null;
						ParamWeapon paramweapon = null;
						
						if(ownerchara != null){
							paramchara = ownerchara.GetParamChara();
						}
						
						if(ownerchara != null){
							//equipweaponidとparentweaponno参照では二重装備の可能性がある
							if(ownerchara.EquipWeaponId >= 0){
								ownerweapon = ComUser.GetWeaponIdToOwnerWeapon( ownerchara.EquipWeaponId );
							}
						}
						
						if(ownerweapon != null){
							paramweapon = ownerweapon.GetParamWeapon();
						}
						
						// All weapons are added before any character, so character list-up IDs
						// continue after the last weapon's. Example: with set-off and three
						// weapons, they take IDs 0 to 3 and the first character gets 4.
						item0.m_CharaPanel.SetParam( ownerchara, paramchara, ownerweapon, paramweapon );


						//---
						m_PanelDataList.Add(item0);
						temp_typeid++;
					}
		
				}
			}


		}



		/// <summary>
		/// Comparer halves take (test, target). A positive return puts target ahead of test. This
		/// keeps command items ahead of unit items, whatever a_inverse is.
		/// </summary>
		private int SortParts_CommandPanel(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//現在、コマンド選択群(setoff)しか存在しなことを考慮した上で(武器リストの表示ソート時に区別がなるべく違うようにするため)
			//武器と同じソートをすると、firstdataが0スタートの為に、とりあえずいれてる。
			if( a_item_target.m_CommandPanel != null && a_item_test.m_CommandPanel == null){
				return 1;
			}
			if( a_item_target.m_CommandPanel == null && a_item_test.m_CommandPanel != null){
				return -1;
			}
			
			return 0;
		}

		private int SortParts_OnceTargetDecideID(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			// Items with a once-select slot go ahead of those without, whatever a_inverse is.
			if( a_item_target.m_OnceTargetDecideID >= 0 && a_item_test.m_OnceTargetDecideID < 0){
				return 1;
			}
			if( a_item_target.m_OnceTargetDecideID < 0 && a_item_test.m_OnceTargetDecideID >= 0){
				return -1;
			}
			
			return 0;
		}

		//s 変えたい(兄弟としてcharatopは出来て行くようだな)(番兵が必ず一つ目に来るため)
		private int SortParts_Organize(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			// Each side's value comes from the first assignment it has, in the order team,
			// support, expedition. It stays -1 when the item has none. a_inverse is not applied in
			// this step.
			long target_value = -1;
			if(a_item_target.m_OrganizeValue >= 0){
				target_value = a_item_target.m_OrganizeValue;
			}else{
				if(a_item_target.m_SupportValue >= 0){
					// An item that is both in the team and supporting is ranked only by its team
					// value, because the team check runs first.
					target_value = a_item_target.m_SupportValue + 10000;
				}else{
					if(a_item_target.m_ExpeditionValue >= 0){
						target_value = a_item_target.m_ExpeditionValue + 20000;
					}
				}
			}
			long test_value = -1;
			if(a_item_test.m_OrganizeValue >= 0){
				test_value = a_item_test.m_OrganizeValue;
			}else{
				if(a_item_test.m_SupportValue >= 0){
					test_value = a_item_test.m_SupportValue + 10000;
				}else{
					if(a_item_test.m_ExpeditionValue >= 0){
						test_value = a_item_test.m_ExpeditionValue + 20000;
					}
				}
			}

			// Items with any assignment come before unassigned ones regardless of a_inverse, so
			// assigned units always stay at the top of the list.
			if( target_value >= 0 && test_value < 0){
				return 1;
			}
			if( target_value < 0 && test_value >= 0){
				return -1;
			}
			
			if( target_value >= 0 && test_value >= 0 ){
				// Returns the raw difference, so smaller values come first. Team positions come
				// before support (offset 10000), which come before expedition (offset 20000).
				// Example: team slot 2 versus support slot 0 compares 2 with 10000 and the team
				// slot wins. The offsets only keep the groups apart while each value stays below
				// 10000.
				return (int)(test_value - target_value);
			}
			
			return 0;
		}

		/// <summary>
		/// Ranks items whose param has both a character save ID and a weapon save ID of 0 or more
		/// ahead of the rest, without a_inverse. If either item has no weapon or character panel,
		/// this step returns 0.
		/// </summary>
		private int SortParts_Unit(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			// The weapon panel is chosen over the character panel when picking the param. Every
			// SortParts_ step below picks it the same way, and gives 0 for command items.
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			if(target_wac != null && test_wac != null){
				//キャラのみはキャラと武器
				bool target_be_set = false;
				bool test_be_set = false;
				
				if(target_wac.m_CharaSaveId >= 0 && target_wac.m_WeaponSaveId >= 0){
					target_be_set = true;
				}
				if(test_wac.m_CharaSaveId >= 0 && test_wac.m_WeaponSaveId >= 0){
					test_be_set = true;
				}
				
				if(target_be_set && !test_be_set){
					return 1;
				}else{
					if(!target_be_set && test_be_set){
						return -1;
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// Compares only the first skill ID, so each param's skill list must hold at least one
		/// entry. With a_inverse 1, the lower skill ID goes first.
		/// </summary>
		private int SortParts_WeaponSkill(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			if(target_wac != null && test_wac != null){
				//個数は今のところ一個だから考慮しない
				if(target_wac.m_Weapon_SkillIdList[0] != test_wac.m_Weapon_SkillIdList[0]){
					if(target_wac.m_Weapon_SkillIdList[0] <  test_wac.m_Weapon_SkillIdList[0]){
						return 1 * a_inverse;
					}else{
						if(target_wac.m_Weapon_SkillIdList[0] > test_wac.m_Weapon_SkillIdList[0]){
							return -1 * a_inverse;
						}
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// With a_inverse 1, the lower m_Weapon_Kind goes first, the reverse of the rarity and
		/// level steps.
		/// </summary>
		private int SortParts_WeaponKind(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			if(target_wac != null && test_wac != null){
				if(target_wac.m_Weapon_Kind != test_wac.m_Weapon_Kind){
					if(target_wac.m_Weapon_Kind <  test_wac.m_Weapon_Kind){
						return 1 * a_inverse;
					}else{
						if(target_wac.m_Weapon_Kind > test_wac.m_Weapon_Kind){
							return -1 * a_inverse;
						}
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// With a_inverse 1, the lower type index goes first.
		/// </summary>
		private int SortParts_CharaKind(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			if(target_wac != null && test_wac != null){
				int target_type = -1;
				int test_type = -1;
				// The chara type is the index of the first true equip flag, or -1 if none is true.
				for(int j = 0; j < target_wac.m_Chara_EquipFlag.Length; j++){
					if(target_wac.m_Chara_EquipFlag[j]){
						target_type = j;
						break;
					}
				}
				for(int j = 0; j < test_wac.m_Chara_EquipFlag.Length; j++){
					if(test_wac.m_Chara_EquipFlag[j]){
						test_type = j;
						break;
					}
				}
				
				// Example: flags false,true,... give type 1 and all-false flags give -1. With
				// a_inverse 1 the item with -1 goes ahead of the one with 1.
				if(target_type != test_type){
					if(target_type <  test_type){
						return 1 * a_inverse;
					}else{
						if(target_type > test_type){
							return -1 * a_inverse;
						}
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// With a_inverse 1, higher rarity goes first. Example: rarity 4 against 2 returns 1 when
		/// target holds the 4, so target leads.
		/// </summary>
		private int SortParts_WeaponRarity(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(target_wac != null && test_wac != null){
				long target_rarity = -1;
				// Items with no weapon master ID rank as rarity -1, behind every real weapon when
				// sorting high to low.
				if(target_wac.m_WeaponMasterId >= 0){
					target_rarity = target_wac.m_Weapon_Rarity;
				}
				long test_rarity = -1;
				if(test_wac.m_WeaponMasterId >= 0){
					test_rarity = test_wac.m_Weapon_Rarity;
				}
				
				//レアリティ
				if(target_rarity != test_rarity){
					if(target_rarity > test_rarity){
						return 1 * a_inverse;
					}else{
						if(target_rarity < test_rarity){
							return -1 * a_inverse;
						}
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// With a_inverse 1, higher character rarity goes first. Unlike the weapon rarity step,
		/// there is no master-ID check.
		/// </summary>
		private int SortParts_CharaRarity(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(target_wac != null && test_wac != null){
				//レア度は同じ値か差がでかい値を
				if(target_wac.m_Chara_Rarity != test_wac.m_Chara_Rarity){
					if(target_wac.m_Chara_Rarity >  test_wac.m_Chara_Rarity){
						return 1 * a_inverse;
					}else{
						if(target_wac.m_Chara_Rarity < test_wac.m_Chara_Rarity){
							return -1 * a_inverse;
						}
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// With a_inverse 1, the higher level goes first. Items without a weapon master ID count as
		/// level -1 with experience -1, so they fall behind when a_inverse is 1.
		/// </summary>
		private int SortParts_WeaponLevel(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(target_wac != null && test_wac != null){
				long target_level = -1;
				float target_exp = -1;
				if(target_wac.m_WeaponMasterId >= 0){
					target_level = target_wac.m_Weapon_Level;
					target_exp = target_wac.m_Weapon_ExpPer;
				}
				long test_level = -1;
				float test_exp = -1;
				if(test_wac.m_WeaponMasterId >= 0){
					test_level = test_wac.m_Weapon_Level;
					test_exp = test_wac.m_Weapon_ExpPer;
				}
				
				//レベルずっと同じだったけど、普通こっちがいいわな
				if(target_level > test_level){
					return 1 * a_inverse;
				}else{
					if(target_level < test_level){
						return -1 * a_inverse;
					}else{
						// Experience percentage breaks ties between equal levels.
						if(target_exp > test_exp){
							return 1 * a_inverse;
						}else{
							if(target_exp < test_exp){
								return -1 * a_inverse;
							}
						}
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// Works like the weapon level step, but with no master-ID check. Equal levels are split by
		/// m_Chara_ExpPer, the higher value first with a_inverse 1.
		/// </summary>
		private int SortParts_CharaLevel(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(target_wac != null && test_wac != null){
				//レベルずっと同じだったけど、普通こっちがいいわな
				if(target_wac.m_Chara_Level > test_wac.m_Chara_Level){
					return 1 * a_inverse;
				}else{
					if(target_wac.m_Chara_Level < test_wac.m_Chara_Level){
						return -1 * a_inverse;
					}else{
						if(target_wac.m_Chara_ExpPer > test_wac.m_Chara_ExpPer){
							return 1 * a_inverse;
						}else{
							if(target_wac.m_Chara_ExpPer < test_wac.m_Chara_ExpPer){
								return -1 * a_inverse;
							}
						}
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// With a_inverse 1, the higher m_Weapon_Hp goes first. There is no master-ID check, unlike
		/// the rarity and level steps.
		/// </summary>
		private int SortParts_WeaponHp(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(target_wac != null && test_wac != null){
				if(target_wac.m_Weapon_Hp != test_wac.m_Weapon_Hp){
					if(target_wac.m_Weapon_Hp > test_wac.m_Weapon_Hp){
						return 1 * a_inverse;
					}else{
						if(target_wac.m_Weapon_Hp < test_wac.m_Weapon_Hp){
							return -1 * a_inverse;
						}
					}
				}
			}
			
			return 0;
		}



		/// <summary>
		/// With a_inverse 1, the lower weapon save ID goes first. For character items, it is the
		/// equipped weapon's save ID that is compared.
		/// </summary>
		private int SortParts_WeaponSaveId(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(target_wac != null && test_wac != null){
				if(target_wac.m_WeaponSaveId != test_wac.m_WeaponSaveId){
					if(target_wac.m_WeaponSaveId < test_wac.m_WeaponSaveId){
						return 1 * a_inverse;
					}else{
						if(target_wac.m_WeaponSaveId > test_wac.m_WeaponSaveId){
							return -1 * a_inverse;
						}
					}
				}
			}
			
			return 0;
		}

		/// <summary>
		/// With a_inverse 1, the lower character save ID goes first. For weapon items, the
		/// equipping character's save ID is compared.
		/// </summary>
		private int SortParts_CharaSaveId(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//
			LayoutParam_WeaponAndChara target_wac = null;
			LayoutParam_WeaponAndChara test_wac = null;
			if(a_item_target.m_WeaponPanel != null){
				target_wac = a_item_target.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_target.m_CharaPanel != null){
					target_wac = a_item_target.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(a_item_test.m_WeaponPanel != null){
				test_wac = a_item_test.m_WeaponPanel.m_Param_WAC;
			}else{
				if(a_item_test.m_CharaPanel != null){
					test_wac = a_item_test.m_CharaPanel.m_Param_WAC;
				}
			}
			
			if(target_wac != null && test_wac != null){
				if(target_wac.m_CharaSaveId != test_wac.m_CharaSaveId){
					if(target_wac.m_CharaSaveId <  test_wac.m_CharaSaveId){
						return 1 * a_inverse;
					}else{
						if(target_wac.m_CharaSaveId > test_wac.m_CharaSaveId){
							return -1 * a_inverse;
						}
					}
				}
			}
			
			return 0;
		}


		//s サポートの数値ソート
		private int SortParts_SupportValue(PanelDataListItem a_item_test,PanelDataListItem a_item_target,int a_inverse,int a_modetype)
		{
			//サポートの種類判断
			int supporttype = -1;
			// Maps a support mode to the support index. Any other mode makes this step return 0.
			switch(a_modetype){
			case SelListTool.s_ModeType_Support_Hp : 		supporttype = 0; 	break;
			case SelListTool.s_ModeType_Support_Attack : 	supporttype = 1; 	break;
			case SelListTool.s_ModeType_Support_Defence : 	supporttype = 2; 	break;
			case SelListTool.s_ModeType_Support_Recover : 	supporttype = 3; 	break;
			case SelListTool.s_ModeType_Support_VsHuman : 	supporttype = 4; 	break;
			case SelListTool.s_ModeType_Support_VsDragon : 	supporttype = 5; 	break;
			case SelListTool.s_ModeType_Support_VsBeast : 	supporttype = 6; 	break;
			case SelListTool.s_ModeType_Support_VsInsect : 	supporttype = 7; 	break;
			default:
				break;
			}


			// Example: in mode 9, supporttype is 1. Values 50 and 80 put the item with 80 first
			// when a_inverse is 1.
			if(supporttype != -1){
				long target_value = -1;
				long test_value = -1;

				if(a_item_target.m_WeaponPanel != null){
					target_value = a_item_target.m_WeaponPanel.m_Param_WAC.GetSupportMasterValue(supporttype);
				}else if(a_item_target.m_CharaPanel != null){
					target_value = a_item_target.m_CharaPanel.m_Param_WAC.GetSupportMasterValue(supporttype);
				}

				if(a_item_test.m_WeaponPanel != null){
					test_value = a_item_test.m_WeaponPanel.m_Param_WAC.GetSupportMasterValue(supporttype);
				}else if(a_item_test.m_CharaPanel != null){
					test_value = a_item_test.m_CharaPanel.m_Param_WAC.GetSupportMasterValue(supporttype);
				}


				// If either side has no support value (negative), this step returns 0 and the
				// list-up order decides.
				if(target_value >= 0 && test_value >= 0){
					// The higher support value goes ahead when a_inverse is 1.
					if(target_value >  test_value){
						return 1 * a_inverse;
					}else{
						if(target_value < test_value){
							return -1 * a_inverse;
						}

					}

				}

			}

			return 0;
		}




		/// <summary>
		/// Keys in order: command items, once-select items (organize and equip modes only), weapon
		/// items, then rarity, level, kind, weapon save ID and finally list-up ID.
		/// </summary>
		public void Sort_WeaponRarity(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				// The once-select step only applies in organize and weapon-equip modes. In other
				// modes it is left out, so that field has no effect there.
				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}

				//武器リストの番兵を作らない場合のソート
				if(a_item_target.m_WeaponPanel != null && a_item_test.m_WeaponPanel == null){
					// Weapon items go ahead of character items here regardless of a_inverse. From
					// this point both sides are weapons or both are not.
					return 1;
				}
				if(a_item_target.m_WeaponPanel == null && a_item_test.m_WeaponPanel != null){
					return -1;
				}


				result = this.SortParts_WeaponRarity(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponLevel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponKind(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				

				//昇順で、新しい方が上に来るように(武器は並びが回りくどい、表示のために)(ダメージを受けた時武器に対しても同じ挙動をさせたいので、新しい順にセーブできる用にしようと思ったやっぱ間に挟める用にしておく)
				result = this.SortParts_WeaponSaveId(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				// Final tie-break on listing order. The sort is not stable, so this keeps equal
				// items in a fixed order; a_inverse of 1 puts the item listed earlier first, -1
				// the later one. The long difference is cast to int, which is exact while lists
				// stay far below int range.
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			// m_PanelDataListIndex has to be rewritten after every sort so it matches each item's
			// new position. Every Sort_ method below ends the same way.
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// Same chain as Sort_WeaponRarity, with level and rarity swapped, so level is the main key
		/// and rarity only splits equal levels.
		/// </summary>
		public void Sort_WeaponLevel(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}

				//武器リストの番兵を作らない場合のソート
				if(a_item_target.m_WeaponPanel != null && a_item_test.m_WeaponPanel == null){
					return 1;
				}
				if(a_item_target.m_WeaponPanel == null && a_item_test.m_WeaponPanel != null){
					return -1;
				}

				
				result = this.SortParts_WeaponLevel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponRarity(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponKind(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				

				//昇順で、新しい方が上に来るように(武器は並びが回りくどい、表示のために)
				result = this.SortParts_WeaponSaveId(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				// The tie-break works like this: with a_inverse 1 the larger list-up ID goes
				// first. For test ID 1 and target ID 5 it returns 4, a positive value, so ID 5
				// leads.
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// Kind is the main key here, with the lower kind first when a_inverse is 1. Rarity, level
		/// and weapon save ID follow before the list-up ID.
		/// </summary>
		public void Sort_WeaponKind(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;

				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }


				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}

				//武器リストの番兵を作らない場合のソート
				if(a_item_target.m_WeaponPanel != null && a_item_test.m_WeaponPanel == null){
					return 1;
				}
				if(a_item_target.m_WeaponPanel == null && a_item_test.m_WeaponPanel != null){
					return -1;
				}

				
				result = this.SortParts_WeaponKind(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponRarity(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponLevel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				

				//昇順で、新しい方が上に来るように(武器は並びが回りくどい、表示のために)
				result = this.SortParts_WeaponSaveId(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// Assigned items lead, ordered by their offset assignment value. Then come weapon items by
		/// rarity, level and kind. The save ID step is left out, so list-up ID settles the
		/// remaining ties.
		/// </summary>
		public void Sort_Organize(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}

				// Assignment order goes before the weapon check here, so assigned characters can
				// come ahead of weapons.
				result = this.SortParts_Organize(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				//武器リストの番兵を作らない場合のソート
				if(a_item_target.m_WeaponPanel != null && a_item_test.m_WeaponPanel == null){
					return 1;
				}
				if(a_item_target.m_WeaponPanel == null && a_item_test.m_WeaponPanel != null){
					return -1;
				}


				result = this.SortParts_WeaponRarity(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponLevel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponKind(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				

				//創成時刻が新しい順
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// The first skill ID is the main key, then rarity, level and weapon save ID.
		/// </summary>
		public void Sort_WeaponSkill(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}

				//武器リストの番兵を作らない場合のソート
				if(a_item_target.m_WeaponPanel != null && a_item_test.m_WeaponPanel == null){
					return 1;
				}
				if(a_item_target.m_WeaponPanel == null && a_item_test.m_WeaponPanel != null){
					return -1;
				}

				
				result = this.SortParts_WeaponSkill(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponRarity(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_WeaponLevel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				

				//昇順で、新しい方が上に来るように(武器は並びが回りくどい、表示のために)
				result = this.SortParts_WeaponSaveId(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// Only command items, once-select items and weapon save ID come before the list-up
		/// tie-break.
		/// </summary>
		public void Sort_WeaponSaveId(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}


				// No weapon-panel check here, so items with and without weapons are mixed by save
				// ID alone.
				result = this.SortParts_WeaponSaveId(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// Has no weapon-item step, so weapon items mix with character items, ordered by the save
		/// ID of the character equipping them.
		/// </summary>
		public void Sort_CharaSaveId(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}

				result = this.SortParts_CharaSaveId(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// Character level, with experience as its tie-break, comes before character save ID. There
		/// is no weapon-item step.
		/// </summary>
		public void Sort_CharaLevel(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}

				
				result = this.SortParts_CharaLevel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				

				result = this.SortParts_CharaSaveId(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// The character type from the equip flags is the main key, then character level and
		/// character save ID.
		/// </summary>
		public void Sort_CharaType(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				if(a_modetype == SelListTool.s_ModeType_Organize_Once || a_modetype == SelListTool.s_ModeType_Organize_Multi || a_modetype == SelListTool.s_ModeType_Equip_Weapon){
					result = this.SortParts_OnceTargetDecideID(a_item_test,a_item_target,a_inverse,a_modetype);
					if(result != 0){ return result; }
				}

				result = this.SortParts_CharaKind(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_CharaLevel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				result = this.SortParts_CharaSaveId(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// There is no once-select step, so outside support modes SortParts_SupportValue returns 0
		/// and this orders by list-up ID alone after command items.
		/// </summary>
		public void Sort_SupportValue(int a_inverse,int a_modetype)
		{
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				int result = 0;
				
				//s(並び順1) コマンドと決定番号考慮
				result = this.SortParts_CommandPanel(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }

				result = this.SortParts_SupportValue(a_item_test,a_item_target,a_inverse,a_modetype);
				if(result != 0){ return result; }
				

				//創成時刻が新しい順
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}

		/// <summary>
		/// Example: with a_inverse 1 the items come out in descending list-up ID, so a set-off item
		/// with ID 0 ends up last.
		/// </summary>
		public void Sort_MakeListUpID(int a_inverse,int a_modetype)
		{
			// Orders only by list-up ID. Command items get no special place, so they can move off
			// the top when a_inverse is -1.
			m_PanelDataList.Sort(delegate(PanelDataListItem a_item_test, PanelDataListItem a_item_target) {
				
				//創成時刻が新しい順
				return a_inverse * (int)(a_item_target.m_MakeListUpID - a_item_test.m_MakeListUpID);
			});

			
			for(int j = 0; j < m_PanelDataList.Count; j++){
				m_PanelDataList[j].m_PanelDataListIndex = j;
			}
		}



		//------------------------------------------------------
		public int GetSelectCount()
		{
			// Scans the whole list, command items included. A command item counts only if it was
			// given a decide ID.
			int count = 0;
			for(int j = 0; j < m_PanelDataList.Count; j++){
						// Counts selected items, meaning any with a decide ID of 0 or more.
						if(m_PanelDataList[j].m_DecideID >= 0 ){
					count++;
				}
			}
			return count;
		}

		//------------------------------------------------------
		public void ChangeUpdate_LockFlag(int a_data_listindex, bool a_reset_decide)
		{
			// Out-of-range indexes are ignored, not thrown on.
			if(m_PanelDataList != null && 0 <= a_data_listindex && a_data_listindex < m_PanelDataList.Count)
			{
				// a_data_listindex is a list position, which matches an item's
				// m_PanelDataListIndex after the last sort.
				m_PanelDataList[a_data_listindex].ChangeUpdate_LockFlag();

				if(a_reset_decide == true){
					// The selection is dropped only when the item is now locked, so favourited
					// items cannot stay selected when a_reset_decide is true.
					if(m_PanelDataList[a_data_listindex].Get_LockFlag() == true){
						m_PanelDataList[a_data_listindex].m_DecideID = -1;

					}
				}

			}
		}

		//############################################################OK
		public PanelDataListItem Find_DecideID(int a_decideid)
		{
			// List.Find returns the first match or null. Passing -1 returns the first unselected
			// item.
			PanelDataListItem hit = m_PanelDataList.Find(delegate(PanelDataListItem a_check_item) {
						if( a_check_item.m_DecideID == a_decideid){
									return true;
								}
						return false;
					});
			return hit;
		}

		public PanelDataListItem Find_WeaponSaveId(long a_weaponsaveid)
		{
			// Command items never match. For a character item, the equipped weapon's save ID is
			// matched, so the first item in list order holding that weapon is returned.
			PanelDataListItem hit = m_PanelDataList.Find(delegate(PanelDataListItem a_check_item) {
				if(a_check_item.m_WeaponPanel != null){
					if( a_check_item.m_WeaponPanel.m_Param_WAC.m_WeaponSaveId == a_weaponsaveid){
						return true;
					}
				}else if(a_check_item.m_CharaPanel != null){
					if( a_check_item.m_CharaPanel.m_Param_WAC.m_WeaponSaveId == a_weaponsaveid){
						return true;
					}
				}
				return false;
			});
			return hit;
		}

		public PanelDataListItem Find_CharaSaveId(long a_charasaveid)
		{
			// For a weapon item, the equipping character's save ID is matched. A search for a
			// character can return a weapon item if it comes earlier in the list.
			PanelDataListItem hit = m_PanelDataList.Find(delegate(PanelDataListItem a_check_item) {
				if(a_check_item.m_WeaponPanel != null){
					if( a_check_item.m_WeaponPanel.m_Param_WAC.m_CharaSaveId == a_charasaveid){
						return true;
					}
				}else if(a_check_item.m_CharaPanel != null){
					if( a_check_item.m_CharaPanel.m_Param_WAC.m_CharaSaveId == a_charasaveid){
						return true;
					}
				}
				return false;
			});
			return hit;
		}




		public PanelDataListItem Find_CommandType(CommandPanel.CommandType a_commandtype)
		{
			// Returns null when the list was built without set-off.
			PanelDataListItem hit = m_PanelDataList.Find(delegate(PanelDataListItem a_check_item) {
				if( a_check_item.m_CommandPanel != null &&
				    a_check_item.m_CommandPanel.m_CommandType == a_commandtype){
					return true;
				}
				return false;
			});
			return hit;
		}

	}




	//============================================================
	//##################################################################
	public class SelListWorkData : ILayoutDataWorkData
	{

		//s ダイレクトに描画データに詰めて利用する考えで行く
		public PanelDatas m_PanelData;


		//s モードごとの汎用データ
		public int m_ModeType = -1;
		/// <summary>
		/// Shared by the main panel and sub panel. ResetParam sets it to s_PanelState_None, the
		/// same value as its initializer.
		/// </summary>
		public int m_PanelState = -1;			//本体とサブで利用する

		//決定番号<->データリストid
		public Dictionary<int,long> m_DecideList = new Dictionary<int,long>();
		/// <summary>
		/// Keeps single-select mode from treating decide as a plain button press.
		/// </summary>
		public bool m_IsCancel = false;			//一個選択でdecideメソッドがただのボタンとして振る舞ってしまうのを防ぐ

		//現在デバッグ一個限定にするためだけ(にしては親切にポスとか保存してる)
		public int m_Once_DecideID = 0;


		//s Mode別情報
		//Organize
		public int m_OrgaMode_PageIndex = -1;

		//Equip
		public int m_EquipMode_PageIndex = -1;
		/// <summary>
		/// The equip-mode fields, along with the expedition position index, are set back to -1 by
		/// ResetParam.
		/// </summary>
		public int m_EquipMode_PosIndex = -1;
		public long m_EquipMode_WeaponSaveId = -1;
		public long m_EquipMode_CharaSaveId = -1;

		//Gacha(デバッグ限定のモードw)
		public GachaTool.GachaWorkData m_GachaStampMode_WorkData = null;
		/// <summary>
		/// The gacha fields and the trade work data are cleared by ResetParam. The trade work data
		/// must be assigned again before TradeMode_CalcSelectPointList is used.
		/// </summary>
		public bool m_GachaStampMode_CheckMode = false;

		//GachaResult
		public LayoutParam_Reward m_GachaResultMode_RewardItem = null;
		public int m_GachaResultMode_MaxDecide = 10;

		//Expedition
		public int m_ExpeditionMode_PosIndex = -1;

		//Trade
		public TradeTool.TradeWorkData m_TradeMode_WorkData = null;
		/// <summary>
		/// Number of decide IDs reserved for each trade source. It sets the block width used in
		/// TradeMode_CalcSelectPointList.
		/// </summary>
		public long m_TradeMode_MaxDecide = 33;
		/// <summary>
		/// Index into m_TradeMode_WorkData.m_TradeList used by TradeMode_CalcSelectPointList. Its
		/// start value of -1 is not a valid index, so it must be set first.
		/// </summary>
		public int m_TradeMode_ListIndex =  -1;

		//Support
		public int m_SupportMode_MaxDecide = 3;





		//------------------------------------------------------
		public bool m_GachaResultMode_SellFlag = false;

		//Filter
		public bool[] m_Filter_Flag;
		/// <summary>
		/// Filter text and a changed flag, set up by the constructor and not reset by ResetParam.
		/// </summary>
		public string m_Filter_String;
		public bool m_Filter_Change;



		//##################################################################
		public SelListWorkData()
		{
			//共通
			m_ModeType = SelListTool.s_ModeType_Organize_Once;

			// The list starts empty. It is filled by calling m_PanelData.ListUpPanelDataList.
			m_PanelData = new PanelDatas();


			// One flag per filter option (4 + 2 + 1 = 7), all on by default, so nothing is
			// filtered out at start.
			m_Filter_Flag = new bool[((4)+(2)+(1))];
			for(int j = 0; j < m_Filter_Flag.Length; j++){
				m_Filter_Flag[j] = true;
			}
			m_Filter_String = null;
			m_Filter_Change = false;


		}


		//新規作成
		public void ResetParam()
		{
			//パネル状態
			m_PanelState = SelListTool.s_PanelState_None;


			//リスト選択用
			m_DecideList = new Dictionary<int,long>();
			// The new empty m_DecideList above means lookups see no selections until
			// CreateDecideList runs again.
			m_IsCancel = false;
			m_Once_DecideID = 0;

			
			//編成
			m_OrgaMode_PageIndex = -1;


			//装備
			m_EquipMode_PageIndex = -1;
			m_EquipMode_PosIndex = -1;
			m_EquipMode_WeaponSaveId = -1;
			m_EquipMode_CharaSaveId = -1;


			//Gacha
			m_GachaStampMode_WorkData = null;
			m_GachaStampMode_CheckMode = false;


			//GachaResult
			m_GachaResultMode_RewardItem = null;


			//Expedition
			m_ExpeditionMode_PosIndex = -1;


			//Trade
			m_TradeMode_WorkData = null;

			// Not reset here: m_ModeType, m_PanelData, the three MaxDecide counts,
			// m_TradeMode_ListIndex and the filter fields.
			m_GachaResultMode_SellFlag = false;




		}

		/// <summary>
		/// Maps each selected item's decide ID to its list-up ID rather than its position, so the
		/// map stays valid through later sorts. It replaces any earlier map.
		/// </summary>
		public void CreateDecideList()
		{
			//構築
			m_DecideList = new Dictionary<int,long>();
			for(int j = 0; j < m_PanelData.m_PanelDataList.Count; j++){
				if(m_PanelData.m_PanelDataList[j].m_DecideID >= 0){
					// Dictionary.Add throws if two items share a decide ID, so decide IDs must be
					// unique across the list before this is called.
					m_DecideList.Add(m_PanelData.m_PanelDataList[j].m_DecideID,m_PanelData.m_PanelDataList[j].m_MakeListUpID);
				}
			}
		}



		//単一決定群で作られるテーブルを検索して空いているdecideidを探す
		public int Find_FreeDecideID_Once()
		{
			// Always hands back the single stored ID; no table is searched.
			return m_Once_DecideID;
		}

		/// <summary>
		/// Returns the lowest decide ID from a_decideid_start up to a_decideid_start + a_decide_max
		/// - 1 that is missing from m_DecideList. Example: start 0, max 3, with 0 and 2 taken,
		/// gives 1. A negative a_decide_max makes the array allocation throw.
		/// </summary>
		public int Find_FreeDecideID_Multi(int a_decideid_start,int a_decide_max)
		{
			//テーブル作成
			bool[] check_table = new bool[a_decide_max];
			for(int i = 0; i < check_table.Length; i++){
				check_table[i] = false;
			}
			// Mark each ID in the range as taken or free.
			for(int i = 0; i < check_table.Length; i++){
				long temp_listup = -1;
				int temp_decideid = a_decideid_start + i;
				// A slot counts as taken only if the ID is in m_DecideList with a list-up ID of 0
				// or more. m_DecideList must be rebuilt through CreateDecideList after selections
				// change, or stale entries are checked.
				if( m_DecideList.TryGetValue(temp_decideid,out temp_listup) == true && temp_listup >= 0){
					check_table[i] = true;
				}
			}
			
			//空いているテーブルを検索
			for(int i = 0; i < check_table.Length; i++){
				if(check_table[i] == false){
					int temp_decideid = a_decideid_start + i;
					return temp_decideid;
				}
			}
			
			// -1 means every ID from a_decideid_start to a_decideid_start + a_decide_max - 1 is
			// taken. A zero a_decide_max also returns -1.
			return -1;

		}


		//------------------------------------------------------
		public void TradeMode_CalcSelectPointList(out long[] a_select_count_list,out long[] a_select_point_list)
		{
			// Needs m_TradeMode_WorkData set and m_TradeMode_ListIndex in range. ResetParam clears
			// the work data to null, so it must be assigned again before this runs.
			TradeTool.TradeListItem trade_item = m_TradeMode_WorkData.m_TradeList[m_TradeMode_ListIndex];

			// An empty from_tradeitem_list gives two empty arrays, and the counting loop below
			// does not run.
			a_select_count_list = new long[trade_item.from_tradeitem_list.Count];
			a_select_point_list = new long[trade_item.from_tradeitem_list.Count];
			for(int i = 0; i < a_select_count_list.Length; i++){
				a_select_count_list[i] = 0;
				a_select_point_list[i] = 0;
			}

			// Decide IDs are laid out in blocks of m_TradeMode_MaxDecide per trade source. With
			// the default 33, IDs 0-32 count toward source 0 and IDs 33-65 toward source 1. IDs
			// past the last block are not looked at.
			for(int i = 0; i < a_select_count_list.Length * m_TradeMode_MaxDecide; i++){
				// Find_DecideID returns the first match only, so the counts assume each decide ID
				// is held by at most one item.
				PanelDatas.PanelDataListItem panel_item = m_PanelData.Find_DecideID(i);
				// Each ID calls Find_DecideID, which scans the list from the start, so the cost
				// grows with list length times the number of IDs checked.
				if(panel_item != null){
					// Integer division maps a decide ID to its source slot. Example: ID 40 / 33 =
					// 1.
					int calc_index = (int)(i/m_TradeMode_MaxDecide);

					//ランクポイントから加算(exp)
					long rank_point = 1;
					if(panel_item.m_WeaponPanel != null){
						// Each selected item adds its rank point plus one, so a rank-0 item still
						// adds 1. An item with neither panel also adds 1.
						rank_point = panel_item.m_WeaponPanel.m_Param_WAC.m_Weapon_RankPoint + 1;
					}else if(panel_item.m_CharaPanel != null){
						// For a character item, it is the equipped weapon's rank point that is
						// used.
						rank_point = panel_item.m_CharaPanel.m_Param_WAC.m_Weapon_RankPoint + 1;
					}
					// Example: decide IDs 0 and 34 held by items with rank points 2 and 0 give
					// counts 1 and 1, and points 3 and 1.
					a_select_count_list[calc_index]++;
					a_select_point_list[calc_index] += rank_point;
				}
			}
		}


	}
}
