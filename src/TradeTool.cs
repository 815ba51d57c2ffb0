/*
 * Models trade listings, where each listing gives one reward in exchange for a list of required
 * items, and a required weapon can be limited by kind, by rarity (exact or at least), or by one
 * weapon master id. UserWeaponState tallies the user's owned weapons into a grid of 7 kinds by 9
 * rarities, holding a count and a point total in each cell. TradeWorkData checks each requirement
 * against that grid, or scans owned weapons directly in master-id mode, or reads the owned item
 * count, and packs the results into dialog parameters. In the kind and rarity modes the grid is
 * read as it stands, so UserWeaponState.Calc must run before those checks. TradeTutorial is a
 * two-step state machine that, once per frame, feeds a fixed string script to a command executor
 * until the script ends, fails, or an error page is requested.
 */
using System.Collections.Generic;

public class TradeTool
{
	public const int s_EventType_Nomal = 0;
	public const int s_EventType_Event = 1;
	public const int s_TradeType_Nomal = 0;
	public const int s_TradeType_Once = 1;

	/// <summary>
	/// Reward side of a listing; the constructor always creates m_Reward, so Copy can write into it
	/// without a null check.
	/// </summary>
	public class ToTradeItem
	{

		public LayoutParam_Reward m_Reward;//交換して入手するアイテム

		//コンストラクタ
		public ToTradeItem()
		{
			m_Reward = new LayoutParam_Reward();
		}
		/// <summary>
		/// Copies into this item's own m_Reward object rather than taking a_from's reference, so
		/// the two items never share one reward instance.
		/// </summary>
		public void Copy (ToTradeItem a_from)
		{
			m_Reward.Copy (a_from.m_Reward);
		}
	}

	/// <summary>
	/// One required input of a listing; a value of -1 in m_Limit_Weapon_Rarity_Value or
	/// m_Limit_Weapon_Kind means no limit. In HaveCountAndPoint_LimitCheck and in the dialog
	/// titles, master-id mode takes priority over the kind and rarity limits, but Weapon_LimitCheck
	/// applies all three checks together.
	/// </summary>
	public class FromTradeItem
	{
		
		public LayoutParam_Reward m_Reward;//交換に必要なアイテム

		//制限事項
		public long m_Limit_Weapon_Rarity_Value = -1;
		/// <summary>
		/// When true, only the exact rarity counts; when false, the given rarity and every rarity
		/// above it count.
		/// </summary>
		public bool m_Limit_Weapon_Rarity_Only = false;
		public long m_Limit_Weapon_Kind = -1;
		public bool m_Limit_Weapon_MasterIdMode = false;

		//コンストラクタ
		public FromTradeItem()
		{
			m_Reward = new LayoutParam_Reward();
			m_Limit_Weapon_Rarity_Value = -1;
			m_Limit_Weapon_Rarity_Only = false;
			m_Limit_Weapon_Kind = -1;
			m_Limit_Weapon_MasterIdMode = false;
		}
		public void Copy (FromTradeItem a_from)
		{
			m_Reward.Copy (a_from.m_Reward);
			m_Limit_Weapon_Rarity_Value = a_from.m_Limit_Weapon_Rarity_Value;
			m_Limit_Weapon_Rarity_Only = a_from.m_Limit_Weapon_Rarity_Only;
			m_Limit_Weapon_Kind = a_from.m_Limit_Weapon_Kind;
			m_Limit_Weapon_MasterIdMode = a_from.m_Limit_Weapon_MasterIdMode;
		}
	}

	/// <summary>
	/// A single listing; numeric fields use -1 for unset, and both item references stay null until
	/// Copy or other code fills them.
	/// </summary>
	public class TradeListItem
	{
		
		public long   tradeeventid = -1;
		public long   sortindex = -1;
		public long   getindex = -1;
		public bool pickup;

		public long   eventtype = -1;
		public long   tradetype = -1;
		public string title;
		public string detail;
		public long   start_time = -1;
		public long   end_time = -1;
		public long   levellimit = -1;
		public List<FromTradeItem> from_tradeitem_list = null;
		public ToTradeItem   to_tradeitem = null;
	    
		//コンストラクタ
		public TradeListItem()
		{
			tradeeventid = -1;
			sortindex = -1;
			getindex = -1;
			pickup = false;
			eventtype = -1;
			tradetype = -1;
			title = string.Empty;
			detail = null;
			start_time = -1;
			end_time = -1;
			levellimit = -1;

			from_tradeitem_list = null;
			to_tradeitem = null;
		}
		/// <summary>
		/// Builds fresh FromTradeItem and ToTradeItem objects, so later edits to this listing never
		/// reach a_from; a_from's list and to_tradeitem must be non-null, which a freshly
		/// constructed item does not satisfy.
		/// </summary>
		public void Copy (TradeListItem a_from)
		{
			tradeeventid = a_from.tradeeventid;
			sortindex = a_from.sortindex;
			getindex = a_from.getindex;
			pickup = a_from.pickup;
			eventtype = a_from.eventtype;
			tradetype = a_from.tradetype;

			title = a_from.title;
			detail = a_from.detail;
			start_time = a_from.start_time;
			end_time = a_from.end_time;
			levellimit = a_from.levellimit;

			from_tradeitem_list = new List<TradeTool.FromTradeItem>();
			for(int i=0;i<a_from.from_tradeitem_list.Count;i++)
			{
				FromTradeItem new_fromtradeitem = new FromTradeItem();
				new_fromtradeitem.Copy(a_from.from_tradeitem_list[i]);
				this.from_tradeitem_list.Add(new_fromtradeitem);
			}
			to_tradeitem = new ToTradeItem();
			to_tradeitem.Copy (a_from.to_tradeitem);

		}	
	}

	/// <summary>
	/// Tally of owned weapons indexed as kind[kind].rarity[rarity], filled by Calc and read by
	/// HaveCountAndPoint_LimitCheck.
	/// </summary>
	public class UserWeaponState
	{
		public class Rarity
		{
			public long count;
			public long point;
			public Rarity()
			{
				count = 0;
				point = 0;
			}
			public void Reset()
			{
				count = 0;
				point = 0;
			}
		}
		public class Kind
		{
			public Rarity[] rarity;
			public Kind()
			{
				// Nine rarity slots, so the valid rarity indexes are 0 to 8.
				rarity = new Rarity[9];
				for(int i=0;i<rarity.Length;i++)
				{
					rarity[i] = new Rarity();
				}
			}
			public void Reset()
			{
				for(int i=0;i<rarity.Length;i++)
				{
					rarity[i].Reset();
				}
			}
		}
		
		public Kind[] kind;
		public UserWeaponState()
		{
			// Seven kind slots, so the valid kind indexes are 0 to 6.
			kind = new Kind[7];
			for(int i=0;i<kind.Length;i++)
			{
				kind[i] = new Kind();
			}
		}
		public void Reset()
		{
			for(int i=0;i<kind.Length;i++)
			{
				kind[i].Reset();
			}
		}
		/// <summary>
		/// Rebuilds the grid from every owned-weapon slot, skipping empty slots, weapons with no
		/// parameters and negative WeaponIds. Each weapon adds RankPoint + 1 points, so even a
		/// weapon with zero rank points is worth 1. For example, two kind-2, rarity-3 weapons with
		/// RankPoint 0 and 4 give count 2 and point 6.
		/// </summary>
		public void Calc()
		{
			// Clearing first keeps repeated calls from adding the same weapons twice.
			Reset();
			for(int owner_index=0;owner_index<ComUser.OwnerWeaponNum;owner_index++)
			{
				OwnerWeapon ownerweapon = ComUser.GetOwnerWeapon(owner_index);
				if(ownerweapon != null)
				{
					ParamWeapon paramweapon = ownerweapon.GetParamWeapon();
					if(paramweapon != null)
					{
						long weaponid = ownerweapon.WeaponId;
						if(weaponid>=0)
						{
							//武器あり
							long kind = paramweapon.GetParam(ParamWeapon.KIND);
							long rarity = paramweapon.GetParam(ParamWeapon.RARITY);
							long Point  = ownerweapon.RankPoint;
							// A weapon whose kind or rarity lies outside the grid is left out
							// without an error.
							if(0 <= kind && kind < this.kind.Length
							&& 0 <= rarity && rarity < this.kind[kind].rarity.Length
							)
							{
								this.kind[kind].rarity[rarity].count += 1;
								this.kind[kind].rarity[rarity].point += Point + 1;
							}
						}
					}
				}
			}
		}
	}

	

	public class TradeWorkData : ILayoutDataWorkData
	{
		public List<TradeListItem> m_TradeList;
		/// <summary>
		/// Stays -1 until CalcFacLevel runs.
		/// </summary>
		public int m_Fac_Level = -1;
		public long m_Select_TradeEventId = -1;
		public bool m_Need_OpenDialog;
		public UserWeaponState m_UserWeaponState;
		public bool m_Need_LoadList;
		public float m_Need_ScrollBarValue = -1.0f;
		public bool m_Need_RecvListRequest;

		//コンストラクタ
		public TradeWorkData()
		{
			m_TradeList = new List<TradeListItem>();

			m_Fac_Level = -1;
			m_Select_TradeEventId = -1;
			m_Need_OpenDialog = false;
			m_UserWeaponState = new UserWeaponState();
			m_Need_LoadList = false;
			m_Need_ScrollBarValue = -1.0f;
			m_Need_RecvListRequest = false;
		}
		
		/// <summary>
		/// Takes the level of the facility whose build type is TRADE, and falls back to level 1
		/// when the user has none.
		/// </summary>
		public void CalcFacLevel()
		{
			//交換所の施設を探す
			OwnerFac ownerfac = ComUser.GetOwnerFacFromBuildType(eBuildType.TRADE);
			if(ownerfac!=null)
			{
				m_Fac_Level = ownerfac.Level;
			}
			else
			{
				//レベルはrequire_levelで判断するので1つしかない場合はとりあえずここに来ることは無いはず
				m_Fac_Level = 1;//とりあえず1
			}
		}
		/// <summary>
		/// Returns true when the owned points reach the requirement's Get_Count, which acts as the
		/// exchange rate. Both out values are set on every path, so callers can show the amounts
		/// even when the check fails.
		/// </summary>
		public bool HaveCountAndPoint_LimitCheck(TradeTool.FromTradeItem a_fromtradeitem,out long a_have_count, out long a_have_point)
		{
			if(a_fromtradeitem.m_Reward.Get_Kind() == eItemKind.WEAPON)
			{
				a_have_count = 0;
				a_have_point = 0;
				
				//武器
				if(a_fromtradeitem.m_Limit_Weapon_MasterIdMode)
				{
					//ユーザーの武器から対象のcount、pointを割り出す
					//武器有
					for(int owner_index=0;owner_index<ComUser.OwnerWeaponNum;owner_index++)
					{
						OwnerWeapon ownerweapon = ComUser.GetOwnerWeapon(owner_index);
						if(ownerweapon != null)
						{
							ParamWeapon paramweapon = ownerweapon.GetParamWeapon();
							if(paramweapon != null)
							{
								long weapon_no = ownerweapon.WeaponNo;
								if(weapon_no == a_fromtradeitem.m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId)
								{
									a_have_count += 1;
									a_have_point += ownerweapon.RankPoint + 1;
								}
							}
						}
					}
					
					// For example, a requirement of 5 points and one matching weapon with
					// RankPoint 4 gives a point total of 5, so the check passes.
					if(a_have_point>=a_fromtradeitem.m_Reward.Get_Count())
					{
						//交換レート以上持っている場合
						return true;
					}
				}
				else
				{
					//武器種類指定
					if(a_fromtradeitem.m_Limit_Weapon_Kind>=0)
					{
						//武器種類あり
						if(a_fromtradeitem.m_Limit_Weapon_Rarity_Value<0)
						{
							//レアリティ指定なし
							for(int rarity_index=0;rarity_index<m_UserWeaponState.kind[a_fromtradeitem.m_Limit_Weapon_Kind].rarity.Length;rarity_index++)
							{
								int rarity = rarity_index;
								a_have_count += m_UserWeaponState.kind[a_fromtradeitem.m_Limit_Weapon_Kind].rarity[rarity].count;
								a_have_point += m_UserWeaponState.kind[a_fromtradeitem.m_Limit_Weapon_Kind].rarity[rarity].point;
							}
						}
						else
						{
							//レアリティ指定あり
							if(a_fromtradeitem.m_Limit_Weapon_Rarity_Only)
							{
								//点レアリティ指定
								int rarity = (int)a_fromtradeitem.m_Limit_Weapon_Rarity_Value;
								a_have_count += m_UserWeaponState.kind[a_fromtradeitem.m_Limit_Weapon_Kind].rarity[rarity].count;
								a_have_point += m_UserWeaponState.kind[a_fromtradeitem.m_Limit_Weapon_Kind].rarity[rarity].point;
							}
							else
							{
								//レアリティ以上指定
								for(int rarity_index=0;rarity_index<9;rarity_index++)
								{
									if(a_fromtradeitem.m_Limit_Weapon_Rarity_Value+rarity_index < m_UserWeaponState.kind[a_fromtradeitem.m_Limit_Weapon_Kind].rarity.Length)
									{
										int rarity = (int)a_fromtradeitem.m_Limit_Weapon_Rarity_Value+rarity_index;
										a_have_count += m_UserWeaponState.kind[a_fromtradeitem.m_Limit_Weapon_Kind].rarity[rarity].count;
										a_have_point += m_UserWeaponState.kind[a_fromtradeitem.m_Limit_Weapon_Kind].rarity[rarity].point;
									}
								}
							}
						}
					}
					else
					{
						//武器種類無指定
						if(a_fromtradeitem.m_Limit_Weapon_Rarity_Value>=0)
						{
							//レアリティ指定あり
							if(a_fromtradeitem.m_Limit_Weapon_Rarity_Only)
							{
								//点レアリティ指定
								for(int kind_index=0;kind_index<m_UserWeaponState.kind.Length;kind_index++)
								{
									// Adds the one given rarity across all seven kinds.
									if(a_fromtradeitem.m_Limit_Weapon_Rarity_Only)
									{
										//点レアリティ指定
										int rarity = (int)a_fromtradeitem.m_Limit_Weapon_Rarity_Value;
										a_have_count += m_UserWeaponState.kind[kind_index].rarity[rarity].count;
										a_have_point += m_UserWeaponState.kind[kind_index].rarity[rarity].point;
									}
								}
							}
							else
							{
								//レアリティ以上指定
								for(int kind_index=0;kind_index<m_UserWeaponState.kind.Length;kind_index++)
								{
									if(a_fromtradeitem.m_Limit_Weapon_Rarity_Only==false)
									{
										//レアリティ以上指定
										for(int rarity_index=0;rarity_index<9;rarity_index++)
										{
											if(a_fromtradeitem.m_Limit_Weapon_Rarity_Value+rarity_index < m_UserWeaponState.kind[kind_index].rarity.Length)
											{
												int rarity = (int)a_fromtradeitem.m_Limit_Weapon_Rarity_Value+rarity_index;
												a_have_count += m_UserWeaponState.kind[kind_index].rarity[rarity].count;
												a_have_point += m_UserWeaponState.kind[kind_index].rarity[rarity].point;
											}
										}
									}
								}
							}
						}
						else
						{
							//指定なし
							for(int kind_index=0;kind_index<m_UserWeaponState.kind.Length;kind_index++)
							{
								for(int rarity_index=0;rarity_index<9;rarity_index++)
								{
									int rarity = rarity_index;
									a_have_count += m_UserWeaponState.kind[kind_index].rarity[rarity].count;
									a_have_point += m_UserWeaponState.kind[kind_index].rarity[rarity].point;
								}
							}
						}
					}
					if(a_have_point>=a_fromtradeitem.m_Reward.Get_Count())
					{
						//交換レート以上持っている場合
						return true;
					}
				}
				
				//交換レート以下
				return false;
			}
			else if(a_fromtradeitem.m_Reward.Get_Item_MasterId()>=0)
			{
				// An item's points equal its owned count, so the rate is compared with the owned
				// quantity.
				a_have_count = LayoutParam_Reward.GetComUserCount(a_fromtradeitem.m_Reward.Get_Item_MasterId());
				a_have_point = a_have_count;
				if(a_have_point>=a_fromtradeitem.m_Reward.Get_Count())
				{
					//交換レート以上持っている場合
					return true;
				}
				return false;
			}
			else
			{
				//無し(起きない事)
				a_have_count = 0;
				a_have_point = 0;
				return false;
			}
		}
		/// <summary>
		/// Builds dialog data for the listing at a_listindex: the reward fields first, then arrays
		/// filled in parallel by requirement index, then the saved weapon selections. Owned amounts
		/// come from HaveCountAndPoint_LimitCheck, so the grid should be current before this call.
		/// </summary>
		public TradeDialogTool.DialogParam CreateTradeDialogParam(int a_listindex,List<TradeDialogTool.DialogParam.SelectWeaponItem>[] a_weaponsaveid_list)
		{
			TradeDialogTool.DialogParam ret_param = new TradeDialogTool.DialogParam();

			TradeTool.TradeListItem listitem = m_TradeList[a_listindex];
			ret_param.IconNo_To = listitem.to_tradeitem.m_Reward.Get_IconNo();
			if(listitem.to_tradeitem.m_Reward.Get_Kind() == eItemKind.WEAPON)
			{
				ret_param.Param_WAC_To = new LayoutParam_WeaponAndChara();
				ret_param.Param_WAC_To.Copy(listitem.to_tradeitem.m_Reward.Get_Weapon_Param_WAC());
				ret_param.ItemMasterId_To = -1;
			}
			else
			{
				ret_param.Param_WAC_To = null;
				ret_param.ItemMasterId_To = listitem.to_tradeitem.m_Reward.Get_Item_MasterId();
			}
			ret_param.GetCount_To = listitem.to_tradeitem.m_Reward.Get_Count();
			
			//武器の場合はここで数をセットするが、アイテムの場合は交換後に大丈夫なようにディスプレイ側で数をセットする
			if(listitem.to_tradeitem.m_Reward.Get_Kind() == eItemKind.WEAPON)
			{
				ret_param.HaveCount_To = ComUser.OwnerWeaponNum;
				ret_param.HaveMaxCount_To = -1;
			}
			else
			{
				ret_param.HaveCount_To = LayoutParam_Reward.GetComUserCount(listitem.to_tradeitem.m_Reward.Get_Item_MasterId());
				ret_param.HaveMaxCount_To = LayoutParam_Reward.GetComUserMaxCount(listitem.to_tradeitem.m_Reward.Get_Item_MasterId());
			}			ret_param.Name_To = listitem.to_tradeitem.m_Reward.Get_Name();
			//武器の場合だけ
			if(listitem.to_tradeitem.m_Reward.Get_Kind() == eItemKind.WEAPON)
			{
				//レアリティ
				long rarity = listitem.to_tradeitem.m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity;
				// Weapon rewards use the same rarity-and-name title format as a master-id
				// requirement.
				ret_param.Title_To = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_WeaponMasterId",rarity,listitem.to_tradeitem.m_Reward.Get_Name());
			}
			else
			{
				ret_param.Title_To = listitem.to_tradeitem.m_Reward.Get_Name();
			}

			// Every per-requirement array has one entry per requirement, and the entries are
			// matched by from_index.
			ret_param.IconNo_From = new long[listitem.from_tradeitem_list.Count];
			ret_param.Title_From = new string[listitem.from_tradeitem_list.Count];
			ret_param.NeedPoint_From = new long[listitem.from_tradeitem_list.Count];
			ret_param.HaveCount_From = new long[listitem.from_tradeitem_list.Count];
			ret_param.HavePoint_From = new long[listitem.from_tradeitem_list.Count];
			ret_param.ItemMasterId_From = new long[listitem.from_tradeitem_list.Count];
			ret_param.SelectWeaponList = new List<TradeDialogTool.DialogParam.SelectWeaponItem>[listitem.from_tradeitem_list.Count];
			for(int from_index=0;from_index<listitem.from_tradeitem_list.Count;from_index++)
			{
				//所持
				long count = 0;
				long point = 0;
				// The pass or fail result is dropped; only the owned count and points go into the
				// dialog, which lets it show a shortfall.
				this.HaveCountAndPoint_LimitCheck(listitem.from_tradeitem_list[from_index],out count,out point);
				
				ret_param.IconNo_From[from_index] = listitem.from_tradeitem_list[from_index].m_Reward.Get_IconNo();
				ret_param.NeedPoint_From[from_index] = listitem.from_tradeitem_list[from_index].m_Reward.Get_Count();
				ret_param.HaveCount_From[from_index] = count;
				ret_param.HavePoint_From[from_index] = point;
				// Set to -1 by default and replaced only for an item requirement that has a master
				// id of 0 or more.
				ret_param.ItemMasterId_From[from_index] = -1;
				if(listitem.from_tradeitem_list[from_index].m_Reward.Get_Kind() == eItemKind.WEAPON)
				{
					// The title is chosen through the same master-id, kind and rarity branches as
					// HaveCountAndPoint_LimitCheck, so each title matches the rule used to total
					// the owned amount.
					if(listitem.from_tradeitem_list[from_index].m_Limit_Weapon_MasterIdMode)
					{
						//ID制限
						long rarity = listitem.from_tradeitem_list[from_index].m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity;
						ret_param.Title_From[from_index] = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_WeaponMasterId",rarity,listitem.from_tradeitem_list[from_index].m_Reward.Get_Name());
					}
					else
					{
						//武器種類有
						if(listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Kind>=0)
						{
							if(listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value<0)
							{
								//レアリティ無し
								ret_param.Title_From[from_index] = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_WeaponKind",
								                                                                    listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Kind);
							}
							else
							{
								if(listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Only)
								{
									//レアリティ指定 点
									long rarity = listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value;
									ret_param.Title_From[from_index] = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_WeaponKindAndRarity_Only",
									                                                                    listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Kind,rarity);
								}
								else
								{
									//レアリティ指定 以上
									long rarity = listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value;
									ret_param.Title_From[from_index] = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_WeaponKindAndRarity_Over",
									                                                                    listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Kind,rarity);
								}
							}
						}
						else
						{
							//武器種類無
							if(listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value>=0)
							{
								if(listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Only)
								{
									//レアリティ指定 点
									long rarity = listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value;
									ret_param.Title_From[from_index] = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_Rarity_Only",
									                                                                         rarity);
								}
								else
								{
									//レアリティ指定 以上
									long rarity = listitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value;
									ret_param.Title_From[from_index] = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_Rarity_Over",
									                                                                         rarity);
								}
							}
							else
							{
								//指定無し
								ret_param.Title_From[from_index] = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_AllWeapon");
							}
						}
					}
				}
				else
				{
					if(listitem.from_tradeitem_list[from_index].m_Reward.Get_Item_MasterId()>=0)
					{
						ret_param.Title_From[from_index] = LayoutDataTool.TextFormatConvert("TextFormat_Trade_Limit_Item",listitem.from_tradeitem_list[from_index].m_Reward.Get_Name());
						ret_param.ItemMasterId_From[from_index] = listitem.from_tradeitem_list[from_index].m_Reward.Get_Item_MasterId();
					}
					else
					{
						// A requirement that is neither a weapon nor an identified item gets an
						// empty title.
						ret_param.Title_From[from_index] = string.Empty;
					}
				}
			}
			ret_param.TradeEventId = listitem.tradeeventid;
			
			//選択武器データ
			for(int i=0;i<ret_param.SelectWeaponList.Length;i++)
			{	
				ret_param.SelectWeaponList[i] = new List<TradeDialogTool.DialogParam.SelectWeaponItem>();
				if(a_weaponsaveid_list != null && i<a_weaponsaveid_list.Length)
				{
					for(int j=0;j<a_weaponsaveid_list[i].Count;j++)
					{
						ret_param.SelectWeaponList[i].Add(a_weaponsaveid_list[i][j]);
					}
				}
			}

			return ret_param;
		}


		/// <summary>
		/// Tests one weapon against the listing's weapon requirements, and returns the highest
		/// requirement index it matches whose selected count is below 10, or -1. The loop length
		/// comes from a_select_count_list, so that array must not be longer than the requirement
		/// list. For example, with slot 0 open to any weapon and slot 1 limited to kind 3 and
		/// rarity 4 or above, a kind-3, rarity-5 weapon matches both, and the result is 1 because a
		/// later match overwrites an earlier one.
		/// </summary>
		public int Weapon_LimitCheck(LayoutParam_WeaponAndChara a_param_wac, long[] a_select_count_list,long[] a_select_point_list,int a_data_listindex)
		{
			//交換可能リストからどれか1つでもマッチすればＯＫ
			//戻り値は別リストから差し替える場合に使用
			int ret_changelist_index = -1;
			
			TradeTool.TradeListItem tradelistitem = m_TradeList[a_data_listindex];
			for(int from_index=0;from_index<a_select_count_list.Length;from_index++)
			{
				if(tradelistitem.from_tradeitem_list[from_index].m_Reward.Get_Kind() == eItemKind.WEAPON)
				{
					bool kind_check_ok = false;
					bool rarity_check_ok = false;
					bool masterid_check_ok = false;
					
					//特殊項目は武器種類
					if(tradelistitem.from_tradeitem_list[from_index].m_Limit_Weapon_Kind<0)
					{
						//武器種類指定無し
						kind_check_ok = true;
					}
					else
					{
						//武器種類指定あり
						if(tradelistitem.from_tradeitem_list[from_index].m_Limit_Weapon_Kind == a_param_wac.m_Weapon_Kind)
						{
							kind_check_ok = true;
						}
					}
					//特殊項目はレアリティ
					if(tradelistitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value<0)
					{
						//レアリティ指定無し
						rarity_check_ok = true;
					}
					else if(tradelistitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Only)
					{
						//１つのレアリティ
						if(tradelistitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value == a_param_wac.m_Weapon_Rarity)
						{
							rarity_check_ok = true;
						}
					}
					else
					{
						//レアリティ以上
						if(tradelistitem.from_tradeitem_list[from_index].m_Limit_Weapon_Rarity_Value <= a_param_wac.m_Weapon_Rarity)
						{
							rarity_check_ok = true;
						}
					}
					//特殊項目はマスターid制限
					if(tradelistitem.from_tradeitem_list[from_index].m_Limit_Weapon_MasterIdMode==false)
					{
						//マスターID制限無し
						masterid_check_ok = true;
					}
					else
					{
						//マスターID制限
						if(tradelistitem.from_tradeitem_list[from_index].m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId == a_param_wac.m_WeaponMasterId)
						{
							masterid_check_ok = true;
						}
					}
					
					// A slot that already has 10 selected weapons is skipped even when the weapon
					// matches.
					if(kind_check_ok && rarity_check_ok && masterid_check_ok  && a_select_count_list[from_index]<10)
					{
						ret_changelist_index = from_index;
					}
				}
			}
			
			return ret_changelist_index;
		}
	}
}

//チュートリアル
public class TradeTutorial
{
	/// <summary>
	/// INIT waits for the start condition, and ACTION runs the script one frame at a time.
	/// </summary>
	enum eStep
	{
		NONE = 0,
		INIT = 1,
		ACTION = 2,
	}

	/// <summary>
	/// When set, this starts the script even if ComTutorial.ChkTutoId(25) returns true; starting
	/// the script clears it again.
	/// </summary>
	public static bool s_tutoreq = false;
	
	//マイページ演出
	public static bool s_tuto = false;

	
	//コマンドパターン
	private LayoutItemCollector m_LayoutItemCollector;
	private eStep m_Step;

	private CollectorCommand m_Command_Default = null;
	/// <summary>
	/// Position in m_Command_String while the script runs, and -1 while idle.
	/// </summary>
	int m_Command_Index = -1;
	private string[] m_Command_String = null;
	
	//コンストラクタ
	public TradeTutorial(LayoutItemCollector a_layout_itemcollector)
	{
		//コマンド実行クラス
		m_LayoutItemCollector = a_layout_itemcollector;
		
		//チュートリアルステップ
		m_Step = eStep.INIT;

		m_Command_Default = null;
		m_Command_String = null;
		m_Command_Index = -1;
	}


	
	//BUSY中かチェック
	public bool IsBusy()
	{
		// Busy only while the script is in the ACTION step.
		if(m_Step == eStep.ACTION)
		{
			return true;
		}
		return false;
	}

	
	/// <summary>
	/// Called every frame. In INIT it returns true only on the frame the script starts; in ACTION
	/// it always returns true.
	/// </summary>
	public bool ContMainAfter()
	{
		switch(m_Step)
		{
		case eStep.INIT:
		{
			// The script never starts while an error page is requested.
			if(!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() &&
			   m_LayoutItemCollector != null)
			{
				if(!ComTutorial.ChkTutoId(25) || s_tutoreq)
				{
					s_tutoreq = false;
					m_Command_Default = new CollectorCommand(m_LayoutItemCollector);
					
					m_Command_Index = 0;
					m_Command_String = GetCommand_01_01_710();
					m_Step = eStep.ACTION;
					return true;
				}
			}
			return false;
		}
			
		case eStep.ACTION:
		{
			// Each frame clears the frame request, then runs commands until a command or the step
			// limit sets it, which ends this frame's work.
			m_Command_Default.m_Command_FrameRequest = false;
			int change_count = 0; //続けて変更しすぎたら、次のフレームに
			bool command_reset_request = false;
			while(m_Command_Default.m_Command_FrameRequest==false)
			{
				// Reaching the end of the script ends the frame and sends the tutorial back to
				// INIT.
				if(m_Command_Index>=m_Command_String.Length)
				{
					//実行し終わったのにフレームリクエストがセットされていない場合はセットしてリセットだけリクエスト
					command_reset_request = true;
					m_Command_Default.m_Command_FrameRequest = true;
					break;
				}
				// The custom handler is tried first, and a negative result passes the command to
				// the default CollectorCommand executor.
				int ret_index = CustomDoCommand(m_Command_String,m_Command_Index);
				if(ret_index < 0)
				{
					ret_index = m_Command_Default.DoCommand(m_Command_String,m_Command_Index);
				}
				// A positive result is the number of strings to skip, so a command moves past its
				// own arguments; zero keeps the index in place so the same command is retried.
				if(ret_index>0)
				{
					//正常
					m_Command_Index += ret_index;
				}
				else if(ret_index==0)
				{
					//wait
				}
				else
				{
					//エラー
					command_reset_request = true;
				}
				change_count++;
				// After 100 attempts in one frame the loop stops and continues next frame, which
				// keeps a waiting command from holding up the frame.
				if(change_count>=100)
				{
					//ウオッチドックが反応しない様に抜ける 数を変更する場合は他も考慮
					m_Command_Default.m_Command_FrameRequest = true;
				}
			}
			// An error page requested during the script stops it even if the script has not
			// finished.
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				command_reset_request = true;
			}
			
			// Going back to INIT lets a later frame restart the script when the start condition
			// holds again.
			if(command_reset_request)
			{
				m_Command_Default = null;
				m_Command_String = null;
				m_Command_Index = -1;
				m_Step = eStep.INIT;
			}
			return true;
		}	
		}
		return true;
	}
	
	
	private int CustomDoCommand(string[] a_command_string,int a_command_index)
	{
		if(a_command_index >= a_command_string.Length)
		{
			// An index past the end returns -1, which hands the call to the default executor.
			return -1;
		}
		
		switch(a_command_string[a_command_index])
		{
		}
		return -1;
	}
	
	/// <summary>
	/// A flat script in which each command string is followed by its own arguments, in the order
	/// the executor consumes them through the returned index step.
	/// </summary>
	private string[] GetCommand_01_01_710()
	{	
		return new string[]{
							"StopWarningSe",
			                "SetDramaState",
			                "GetCommand_01_01_710",
			                "DramaStart", //演出
			                "01_01_710",
			                "DEFAULT",
			                "false",
			                "IsDramaPlayEnd", //演出終了まち
			                "SetTutoClear",
							TutoData.eTutoDef.STEP_TRADE.ToString(),
							"DramaReset"
							};
	}

}
