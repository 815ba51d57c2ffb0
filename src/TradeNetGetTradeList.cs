/*
 * Requests the trade list from the server and rebuilds the work data's trade list from the reply.
 * A caller first hands the result record and work data to SetArgument, which resets the result,
 * then calls RequestWithArgument; the NetBase success or error hook then fills in the result. On
 * success every JSON entry becomes a list item with its offered items, their limits and its
 * reward, and the list is sorted for display. Every outcome drops the stored arguments, so each
 * request needs a fresh SetArgument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TradeNetGetTradeList : NetBase {

	//---------------------------------------------------------
	// IMPLEMENTABLE INTERNALS

	Param m_Param;

	//---------------------------------------------------------
	// INTERNAL IMPLEMENTS

	private class Param {
		public CallBackResultData						m_ResultData;
		public TradeTool.TradeWorkData					m_WorkData;

		/**
		 * @biref Constructor
		 */
		public Param(
			CallBackResultData a_resultdata,
			TradeTool.TradeWorkData a_workata
		) {
			m_ResultData	= a_resultdata;
			m_WorkData		= a_workata;
			m_ResultData.Reset();
		}
	};

	/**
	 * @biref Constructor
	 */
	public TradeNetGetTradeList() {
		m_Param = null;
	}

	//---------------------------------------------------------
	// IMPLEMENTS

	//--------------------------------
	public void SetArgument(CallBackResultData a_resultdata, TradeTool.TradeWorkData a_workdata) {
		m_Param = new Param(a_resultdata, a_workdata);
	}

	public void RequestWithArgument() {
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false){
			Request();
		}else{
			Request_Error();
		}
	}

	protected override void DoRequest(params object[] a_args) {
		// The endpoint is the common base URL with Trade/getTradeList appended; no request
		// arguments are used.
		SetAction(HttpAdrData.GetCommonUrl() + "Trade/getTradeList");
	}
	
	protected override void DoDidSuccess(LitJson.JsonData a_json) {
		if (m_Param != null) {

			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

			// The list is emptied before parsing, so it holds only entries from this reply, and a
			// reply without tradeList leaves it empty.
			m_Param.m_WorkData.m_TradeList.Clear();

			LitJson.JsonData trade_list = LayoutDataTool.Json_GetItem( a_json , "tradeList" );
			if( trade_list != null ){
				for( int loop = 0 ; loop < trade_list.Count ; loop++ ){
					LitJson.JsonData json_item = trade_list[ loop ];

					TradeTool.TradeListItem t_item = new TradeTool.TradeListItem();

					t_item.tradeeventid = LayoutDataTool.Json_GetLongValue( json_item , "tradeEventId" );
					t_item.sortindex = LayoutDataTool.Json_GetLongValue( json_item , "sortNo" );
					// The entry's position in the reply is kept as the last tiebreaker of the sort
					// below.
					t_item.getindex = loop;
					// Any positive pickupType marks the item as pickup; zero or a negative value
					// leaves it unmarked.
					if( LayoutDataTool.Json_GetIntValue( json_item , "pickupType" ) > 0 ){
						t_item.pickup = true;
					}else{
						t_item.pickup = false;
					}
					t_item.eventtype = LayoutDataTool.Json_GetLongValue( json_item , "eventType" );
					t_item.tradetype = LayoutDataTool.Json_GetLongValue( json_item , "tradeType" );
					t_item.title = LayoutDataTool.Json_GetStringValue( json_item , "tradeName" );
					t_item.detail = LayoutDataTool.Json_GetStringValue( json_item , "tradeDesc" );
					t_item.start_time = LayoutDataTool.Json_GetDateValue( json_item , "startDt" );
					t_item.end_time = LayoutDataTool.Json_GetDateValue( json_item , "endDt" );
					t_item.levellimit = LayoutDataTool.Json_GetLongValue( json_item , "tradeNeedLevel" );

					t_item.from_tradeitem_list = new List<TradeTool.FromTradeItem>();
					LitJson.JsonData from_list = LayoutDataTool.Json_GetItem( json_item , "tradeOriginList" );
					if( from_list != null ){
						for( int loop_from = 0 ; loop_from < from_list.Count ; loop_from++ ){
							LitJson.JsonData json_packitem = from_list[ loop_from ];

							TradeTool.FromTradeItem f_item = new TradeTool.FromTradeItem();

							// Each offered item takes its kind, value and count from the
							// tradeOrigin keys; the weapon step passes null for every key name.
							f_item.m_Reward = new LayoutParam_Reward();
							f_item.m_Reward.Json_SetParam_Base(
								json_packitem ,
								"tradeOriginKind" ,
								"tradeOriginValue" ,
								"tradeOriginCount"
							);
							f_item.m_Reward.Json_SetParam_Weapon(
								json_packitem ,
								null ,
								null ,
								null ,
								null ,
								null ,
								null
							);

							// Offered weapons get one of two limit styles: with a WAC parameter,
							// master-id mode with rarity and kind left at -1; without one, rarity
							// and kind come from the server codes below. Items that are not
							// weapons get no limits at all.
							if( f_item.m_Reward.Get_Kind() == eItemKind.WEAPON ){
								if( f_item.m_Reward.Get_Weapon_Param_WAC() != null ){
									f_item.m_Limit_Weapon_Rarity_Value = -1;
									f_item.m_Limit_Weapon_Rarity_Only = false;
									f_item.m_Limit_Weapon_Kind = -1;
									f_item.m_Limit_Weapon_MasterIdMode = true;
								}else{
									//武器種別・レアリティのコードは(殆ど)内部と異なる
									//(-1:全レアリティ , 0:☆1, 1:☆2, 2:☆3_0, 3:☆3_1, 4:☆4_0, 5:☆4_1, 6:☆5)
									long t_rarity_value = LayoutDataTool.Json_GetLongValue( json_packitem , "tradeOriginWeaponRarity" );
									
									// Server codes 0 to 6 limit the trade to exactly that rarity,
									// and codes 7 to 13 map to the same rarities without the
									// "only" flag. For example, 2 gives R only, and 9 gives
									// R without it. -1 and any unknown code mean any
									// rarity.
									switch( t_rarity_value ){
										case -1:
										default:
											f_item.m_Limit_Weapon_Rarity_Value = -1;
											break;
										case 0:
											f_item.m_Limit_Weapon_Rarity_Only = true;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.C;
											break;
										case 1:
											f_item.m_Limit_Weapon_Rarity_Only = true;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.UC;
											break;
										case 2:
											f_item.m_Limit_Weapon_Rarity_Only = true;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.R;
											break;
										case 3:
											f_item.m_Limit_Weapon_Rarity_Only = true;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.SR;
											break;
										case 4:
											f_item.m_Limit_Weapon_Rarity_Only = true;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.UR;
											break;
										case 5:
											f_item.m_Limit_Weapon_Rarity_Only = true;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.L;
											break;
										case 6:
											f_item.m_Limit_Weapon_Rarity_Only = true;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.SP;
											break;
										case 7:
											f_item.m_Limit_Weapon_Rarity_Only = false;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.C;
											break;
										case 8:
											f_item.m_Limit_Weapon_Rarity_Only = false;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.UC;
											break;
										case 9:
											f_item.m_Limit_Weapon_Rarity_Only = false;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.R;
											break;
										case 10:
											f_item.m_Limit_Weapon_Rarity_Only = false;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.SR;
											break;
										case 11:
											f_item.m_Limit_Weapon_Rarity_Only = false;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.UR;
											break;
										case 12:
											f_item.m_Limit_Weapon_Rarity_Only = false;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.L;
											break;
										case 13:
											f_item.m_Limit_Weapon_Rarity_Only = false;
											f_item.m_Limit_Weapon_Rarity_Value = (int)eRare.SP;
											break;
									}
									
									//--------------------
									//武器種別のコードは(殆ど)内部と異なる
									//(-1:全種類 , 0:剣, 1:槍, 2:弓, 3:魔冶, 4:癒)
									f_item.m_Limit_Weapon_Kind = LayoutDataTool.Json_GetLongValue( json_packitem , "tradeOriginWeaponType" );
									f_item.m_Limit_Weapon_MasterIdMode = false;
									
									f_item.m_Reward.SetParam_IconNo_FromWeaponKind( f_item.m_Limit_Weapon_Kind );
								}
							}else{
									f_item.m_Limit_Weapon_Rarity_Value = -1;
									f_item.m_Limit_Weapon_Rarity_Only = false;
									f_item.m_Limit_Weapon_Kind = -1;
									f_item.m_Limit_Weapon_MasterIdMode = false;
							}
							
							t_item.from_tradeitem_list.Add( f_item );
						}
					}

					t_item.to_tradeitem = new TradeTool.ToTradeItem();
					t_item.to_tradeitem.m_Reward.Json_SetParam_Base(
						json_item ,
						"tradeTargetKind" ,
						"tradeTargetValue" ,
						"tradeTargetCount"
					);
					t_item.to_tradeitem.m_Reward.Json_SetParam_Weapon(
						json_item ,
						null ,
						null ,
						null ,
						null ,
						null ,
						null
					);
					//交換景品が武器で, そのパラメータがあって, 得られるレベルの上限指定が無い場合は９９とする;
					if( t_item.to_tradeitem.m_Reward.Get_Weapon_Param_WAC() != null && t_item.to_tradeitem.m_Reward.Get_Weapon_Param_WAC().m_Weapon_MaxLevel <= 1 ){
						t_item.to_tradeitem.m_Reward.Get_Weapon_Param_WAC().m_Weapon_MaxLevel = 99;
						if( t_item.to_tradeitem.m_Reward.Get_Weapon_Param_WAC().m_Weapon_OwnerParam != null ){
							t_item.to_tradeitem.m_Reward.Get_Weapon_Param_WAC().m_Weapon_OwnerParam.LevelLimit = ( int )t_item.to_tradeitem.m_Reward.Get_Weapon_Param_WAC().m_Weapon_MaxLevel;
						}
				    }
					// Entries that share a tradeeventid collapse into one: a later duplicate is
					// copied onto the item already in the list instead of being appended, so the
					// list keeps one item per id at the first one's position.
					TradeTool.TradeListItem wk_item;
					wk_item = m_Param.m_WorkData.m_TradeList.Find(
						(TradeTool.TradeListItem a_item) => {
							if( a_item.tradeeventid == t_item.tradeeventid ){
								return true;
							}
							return false;
						}
					);
					if( wk_item != null ){
						wk_item.Copy( t_item );
					}else{
						m_Param.m_WorkData.m_TradeList.Add( t_item );
					}
				}
			}

			// The order is pickup items first, then ascending sortindex, then reply position. For
			// example, A (not pickup, sortNo 2), B (pickup, sortNo 5) and C (not pickup, sortNo 1)
			// sort as B, C, A.
			m_Param.m_WorkData.m_TradeList.Sort(
				delegate( TradeTool.TradeListItem a_item_test , TradeTool.TradeListItem a_item_target ){
					if( a_item_test.pickup == true && a_item_target.pickup == false ){
						return -1;
					}else if( a_item_test.pickup == false && a_item_target.pickup == true ){
						return 1;
					}

					if( a_item_test.sortindex != a_item_target.sortindex ){
						return ( int )( a_item_test.sortindex - a_item_target.sortindex );
					}

					return ( int )( a_item_test.getindex - a_item_target.getindex );
				}
			);

		}
		m_Param = null;
	}

	protected override void DoDidError(LitJson.JsonData a_json) {
		
		if (m_Param != null) {
			// Only the server's code and message are recorded here; issuccess is left as
			// SetArgument's reset left it.
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		m_Param = null;
	}


	protected override void DoDidFailure() {
		// A failure only drops the arguments, leaving the result record as SetArgument reset it.
		m_Param = null;
	}

}
