//============================================================
//  ガチャリスト
//============================================================
public class GachaNetGetGachaList : NetBase
{
	// パラメータ
	class Param
	{
		public CallBackResultData			m_ResultData = null;
		public GachaTool.GachaWorkData		m_WorkData = null;

		public Param(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata)
		{
			m_ResultData	= a_resultdata;
			m_WorkData		= a_workdata;
			// Resetting here gives each SetArgument call a fresh result object to fill; a null
			// a_resultdata throws a NullReferenceException at this line.
			m_ResultData.Reset();
		}
	};

	/// <summary>
	/// Holds the arguments of the one pending request. Every callback sets it back to null, so
	/// SetArgument must be called again before each RequestWithArgument, or the callbacks find null
	/// and change nothing.
	/// </summary>
	private Param m_Param = null;
	
	//------------------------------------------------------------
	//  コンストラクタ
	//------------------------------------------------------------
	public GachaNetGetGachaList()
	{
		m_Param = null;
	}
	
	//------------------------------------------------------------
	//  パラメータ設定
	//------------------------------------------------------------
	public void SetArgument(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata)
	{
		// Replaces any earlier pending arguments, so only the objects from the latest call receive
		// the response.
		m_Param = new Param(a_resultdata, a_workdata);
	}
	
	//------------------------------------------------------------
	//  リクエスト
	//------------------------------------------------------------
	public void RequestWithArgument()
	{
		// When an error-page scene jump has already been requested, Request_Error is used instead
		// of a normal Request.
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}
	
	//------------------------------------------------------------
	//  リクエスト時の引数をStringで返す
	//------------------------------------------------------------
	protected override void DoRequest(params object[] a_args)
	{
		// No parameters are added, so the endpoint is called with only the common URL plus this
		// path.
		SetAction(HttpAdrData.GetCommonUrl() + "Gacha/getGachaList");

		if(m_Param != null)
		{
			// パラメータを送るならここで
		}
	}
	
	//------------------------------------------------------------
	//  成功したときの追加処理
	//------------------------------------------------------------
	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if(m_Param != null)
		{
			// The success fields are set before parsing, so they read true even when the response
			// has neither list.
			m_Param.m_ResultData.issuccess				= true;
			m_Param.m_ResultData.message				= CallBackResultData.eMessage.None;

			// ガチャリスト
			m_Param.m_WorkData.m_GachaList.Clear();
			// 魔法石
			ComUser.MagStoneRest_Free	= (int)LayoutDataTool.Json_GetLongValue(a_json, "magicStoneFree");
			// Both balances arrive as long and are cast to int. The total is their sum: for
			// example, 120 free and 30 paid give 150.
			ComUser.MagStoneRest_Pay	= (int)LayoutDataTool.Json_GetLongValue(a_json, "magicStoneCharge");
			ComUser.MagStoneRest		= ComUser.MagStoneRest_Free + ComUser.MagStoneRest_Pay;

			// There are two passes over the response. Pass 0 reads gachaList and pass 1 reads
			// itemGachaList, and i decides the id key, the ID type flag and the attention format
			// for every entry in that pass. A missing list is skipped, and both passes append to
			// the same m_GachaList, with normal gachas first.
			for(int i=0; i<2; i++)
			{
				LitJson.JsonData _w_json_list = null;
				if(i == 0)
				{
					_w_json_list = LayoutDataTool.Json_GetItem(a_json, "gachaList");
				}
				else if(i == 1)
				{
					_w_json_list = LayoutDataTool.Json_GetItem(a_json, "itemGachaList");
				}

				if(_w_json_list != null)
				{
					for (int j = 0; j < _w_json_list.Count; j++)
					{
						LitJson.JsonData _w_json = _w_json_list[j];
						if(_w_json != null)
						{
							GachaTool.GachaListItem _w_work = new GachaTool.GachaListItem();
							if(_w_work != null)
							{
								// m_GachaID_Type tells the two sources apart: false for a gachaId
								// from gachaList, true for an itemGachaId from itemGachaList.
								if(i == 0)
								{
									_w_work.m_GachaID_Value		= LayoutDataTool.Json_GetLongValue(_w_json, "gachaId");
									_w_work.m_GachaID_Type		= false;
								}
								else if(i == 1)
								{
									_w_work.m_GachaID_Value		= LayoutDataTool.Json_GetLongValue(_w_json, "itemGachaId");
									_w_work.m_GachaID_Type		= true;
								}
								_w_work.m_GachaName			= LayoutDataTool.Json_GetStringValue(_w_json, "gachaName");
								_w_work.m_GachaInfo			= LayoutDataTool.Json_GetStringValue(_w_json, "gachaDesc");
								// Each button text falls back to an empty string when its key is
								// absent.
								if(LayoutDataTool.Json_IsExistItem(_w_json, "btnInfo1") == true)
								{
									_w_work.m_Once_ButtonInfo	= LayoutDataTool.Json_GetStringValue(_w_json, "btnInfo1");
								}
								else
								{
									_w_work.m_Once_ButtonInfo	= string.Empty;
								}
								if(LayoutDataTool.Json_IsExistItem(_w_json, "btnInfo2") == true)
								{
									_w_work.m_Multi_ButtonInfo	= LayoutDataTool.Json_GetStringValue(_w_json, "btnInfo2");
								}
								else
								{
									_w_work.m_Multi_ButtonInfo	= string.Empty;
								}
								_w_work.m_Kind				= LayoutDataTool.Json_GetIntValue(_w_json, "gachaKind");
								_w_work.m_StartTime			= LayoutDataTool.Json_GetDateValue(_w_json, "useStartDt");
								_w_work.m_EndTime			= LayoutDataTool.Json_GetDateValue(_w_json, "useEndDt");
								// A magicStoneType of 1 sets the pay flag and any other value
								// clears it. When the key is absent, as it is for item gachas, the
								// flag defaults to true.
								if(LayoutDataTool.Json_IsExistItem(_w_json, "magicStoneType") == true)
								{
									int _timing_type = LayoutDataTool.Json_GetIntValue(_w_json, "magicStoneType");
									if(_timing_type == 1)
									{
										_w_work.m_PayFlag		= true;
									}
									else
									{
										_w_work.m_PayFlag		= false;
									}
								}
								else
								{
									// 他のガチャのサーバー側が未対応
									// アイテムガチャの時のmagicStoneTypeは存在しないので、むりやりtrueにしておく
									_w_work.m_PayFlag			= true;
								}
								_w_work.m_ItemID			= LayoutDataTool.Json_GetIntValue (_w_json, "itemId");
								// Zero or negative item ids collapse to -1, so from here on
								// m_ItemID is either -1 or a positive id.
								if(_w_work.m_ItemID <= 0)
								{
									_w_work.m_ItemID = -1;
								}
								// 魔法石の課金フラグがfalseだった場合の救済措置
								if(_w_work.m_ItemID >= 0)
								{
									_w_work.m_PayFlag = false;
								}

								// When stampFlg is absent, m_StampEnable keeps the value the new
								// GachaListItem was created with.
								if(LayoutDataTool.Json_IsExistItem(_w_json, "stampFlg") == true)
								{
									int _flag = LayoutDataTool.Json_GetIntValue(_w_json, "stampFlg");
									if(_flag == 1)
									{
										_w_work.m_StampEnable	= true;
									}
									else
									{
										_w_work.m_StampEnable	= false;
									}
								}

								_w_work.m_BannerID			= LayoutDataTool.Json_GetLongValue(_w_json, "bannerNo");
								_w_work.m_BannerUrl			= LayoutDataTool.Json_GetStringValue(_w_json, "bannerUrl");
								if(LayoutDataTool.Json_IsExistItem(_w_json, "attentionList") == true)
								{
									LitJson.JsonData _w_attention_list = LayoutDataTool.Json_GetItem(_w_json, "attentionList");
									if(_w_attention_list != null)
									{
										// Each attention entry gets a pickup flag. A missing or
										// negative pickupFlg becomes 0, and any value of 0 or
										// above is kept as it is.
										for(int k=0; k<_w_attention_list.Count; k++)
										{
											LitJson.JsonData _attention = _w_attention_list[k];
											GachaTool.AttentionItem _w_attention_item = new GachaTool.AttentionItem();
											// ピックアップ
											long _flag = -1L;
											if(LayoutDataTool.Json_IsExistItem(_attention, "pickupFlg") == true)
											{
												_flag = LayoutDataTool.Json_GetLongValue(_attention, "pickupFlg");
											}
											if(_flag >= 0L)
											{
												_w_attention_item.m_PickupFlag = _flag;
											}
											else
											{
												_w_attention_item.m_PickupFlag = 0L;
											}

											// Attention entries of normal gachas are read as
											// weapons. An entry is added only when it has an id of
											// 0 or more, so entries without an id are dropped.
											// levelMax and weaponRank default to -1 when absent.
											if(i == 0)
											{
												// 武器だけに絞る
												long _weapon_no = -1L;
												if(LayoutDataTool.Json_IsExistItem(_attention, "id") == true)
												{
													_weapon_no = LayoutDataTool.Json_GetLongValue(_attention, "id");
												}
												// 最大レベル
												long _weapon_levelmax = -1L;
												if(LayoutDataTool.Json_IsExistItem(_attention, "levelMax") == true)
												{
													_weapon_levelmax = LayoutDataTool.Json_GetLongValue(_attention, "levelMax");
												}
												// 最大ランク
												long _weapon_rankmax = -1L;
												if(LayoutDataTool.Json_IsExistItem(_attention, "weaponRank") == true)
												{
													_weapon_rankmax = LayoutDataTool.Json_GetLongValue(_attention, "weaponRank");
												}
												// 反映
												if(_weapon_no >= 0)
												{
													// levelMax fills two of the level arguments, and the
													// other numbers are fixed constants rather than
													// values read from the response.
													_w_attention_item.m_Attention_Reward.SetParam_Weapon(_weapon_no, 1L, _weapon_levelmax, _weapon_levelmax, _weapon_rankmax, 10L, -1L, -1L);

													_w_work.m_AttentionList.Add(_w_attention_item);
												}
											}
											else if(i == 1)
											{
												// 基本
												_w_attention_item.m_Attention_Reward.Json_SetParam_Base(_attention, "rewardKind", "rewardValue", "rewardCount");
												if(_w_attention_item.m_Attention_Reward.Get_Kind() == eItemKind.WEAPON)
												{
													// This writes into the response's own JSON object,
													// overriding any skillLevel1 the server sent, before
													// the weapon fields are read from it. levelMax again
													// fills both level arguments.
													_attention["skillLevel1"] = 10.ToString();
													// 武器の場合は残りの情報を再設定
													_w_attention_item.m_Attention_Reward.Json_SetParam_Weapon(_attention, "levelMax", "levelMax"
														, "weaponRank"
														, "skillLevel1", "skillLevel2", "skillLevel3");
												}

												_w_work.m_AttentionList.Add(_w_attention_item);
											}
										}
									}
								}

								// 特殊ロジック
								// 初回1回本予定回数
								{
									// Each first-time cost follows the same rule: a missing key or
									// a value of 0 or less is stored as -1, so a positive value
									// means the server supplied one.
									if(LayoutDataTool.Json_IsExistItem(_w_json, "initItemCount") == true)
									{
										_w_work.m_First_Once_UseCount_Item		= LayoutDataTool.Json_GetIntValue (_w_json, "initItemCount");
									}
									else
									{
										_w_work.m_First_Once_UseCount_Item = -1;
									}
									if(_w_work.m_First_Once_UseCount_Item <= 0)
									{
										_w_work.m_First_Once_UseCount_Item = -1;
									}

									if(LayoutDataTool.Json_IsExistItem(_w_json, "initItemCount2") == true)
									{
										_w_work.m_First_Multi_UseCount_Item		= LayoutDataTool.Json_GetIntValue (_w_json, "initItemCount2");
									}
									else
									{
										_w_work.m_First_Multi_UseCount_Item = -1;
									}
									if(_w_work.m_First_Multi_UseCount_Item <= 0)
									{
										_w_work.m_First_Multi_UseCount_Item = -1;
									}
									
									if(LayoutDataTool.Json_IsExistItem(_w_json, "initMagicStoneCount") == true)
									{
										_w_work.m_First_Once_UseCount_MagicStone	= LayoutDataTool.Json_GetIntValue (_w_json, "initMagicStoneCount");
									}
									else
									{
										_w_work.m_First_Once_UseCount_MagicStone = -1;
									}
									if(_w_work.m_First_Once_UseCount_MagicStone <= 0)
									{
										_w_work.m_First_Once_UseCount_MagicStone = -1;
									}

									if(LayoutDataTool.Json_IsExistItem(_w_json, "initMagicStoneCount2") == true)
									{
										_w_work.m_First_Multi_UseCount_MagicStone	= LayoutDataTool.Json_GetIntValue (_w_json, "initMagicStoneCount2");
									}
									else
									{
										_w_work.m_First_Multi_UseCount_MagicStone = -1;
									}
									if(_w_work.m_First_Multi_UseCount_MagicStone <= 0)
									{
										_w_work.m_First_Multi_UseCount_MagicStone = -1;
									}
								}

								// The regular costs use the same rule; for example, an itemCount1
								// of 0 is stored as -1.
								if(LayoutDataTool.Json_IsExistItem(_w_json, "itemCount1") == true)
								{
									_w_work.m_Once_UseCount_Item		= LayoutDataTool.Json_GetIntValue (_w_json, "itemCount1");
								}
								else
								{
									_w_work.m_Once_UseCount_Item = -1;
								}
								if(_w_work.m_Once_UseCount_Item <= 0)
								{
									_w_work.m_Once_UseCount_Item = -1;
								}

								if(LayoutDataTool.Json_IsExistItem(_w_json, "itemCount2") == true)
								{
									_w_work.m_Multi_UseCount_Item		= LayoutDataTool.Json_GetIntValue (_w_json, "itemCount2");
								}
								else
								{
									_w_work.m_Multi_UseCount_Item = -1;
								}
								if(_w_work.m_Multi_UseCount_Item <= 0)
								{
									_w_work.m_Multi_UseCount_Item = -1;
								}
								

								if(LayoutDataTool.Json_IsExistItem(_w_json, "magicStoneCount1") == true)
								{
									_w_work.m_Once_UseCount_MagicStone	= LayoutDataTool.Json_GetIntValue (_w_json, "magicStoneCount1");
								}
								else
								{
									_w_work.m_Once_UseCount_MagicStone = -1;
								}
								if(_w_work.m_Once_UseCount_MagicStone <= 0)
								{
									_w_work.m_Once_UseCount_MagicStone = -1;
								}

								if(LayoutDataTool.Json_IsExistItem(_w_json, "magicStoneCount2") == true)
								{
									_w_work.m_Multi_UseCount_MagicStone	= LayoutDataTool.Json_GetIntValue (_w_json, "magicStoneCount2");
								}
								else
								{
									_w_work.m_Multi_UseCount_MagicStone = -1;
								}
								if(_w_work.m_Multi_UseCount_MagicStone <= 0)
								{
									_w_work.m_Multi_UseCount_MagicStone = -1;
								}


								// createCount is read without an existence check, and a value of 0
								// or less is stored as -1.
								_w_work.m_Multi_CreateCount		= LayoutDataTool.Json_GetIntValue (_w_json, "createCount");
								if(_w_work.m_Multi_CreateCount <= 0)
								{
									_w_work.m_Multi_CreateCount = -1;
								}

								// All four first-sale flags start false and can turn true only
								// when initUseKbn is the string "1".
								_w_work.m_FirstSale_Once_Flag_Item									= false;
								_w_work.m_FirstSale_Once_Flag_MagicStone							= false;
								_w_work.m_FirstSale_Multi_Flag_Item									= false;
								_w_work.m_FirstSale_Multi_Flag_MagicStone							= false;
								// When initUseKbn is "1", the regular costs are saved into the
								// FirstSale_Before fields, and each regular cost that has a
								// positive first-time count is replaced by it. For example,
								// itemCount1 10 and initItemCount 1 give a before-value of 10,
								// m_Once_UseCount_Item 1 and the once-item flag true. A first-time
								// count of -1 leaves its regular cost unchanged.
								if(LayoutDataTool.Json_GetStringValue(_w_json, "initUseKbn") == "1")
								{
									_w_work.m_FirstSale_Before_Once_UseCount_Item					= _w_work.m_Once_UseCount_Item;
									_w_work.m_FirstSale_Before_Once_UseCount_MagicStone				= _w_work.m_Once_UseCount_MagicStone;
									_w_work.m_FirstSale_Before_Multi_UseCount_Item					= _w_work.m_Multi_UseCount_Item;
									_w_work.m_FirstSale_Before_Multi_UseCount_MagicStone			= _w_work.m_Multi_UseCount_MagicStone;
									if(_w_work.m_First_Once_UseCount_Item > 0)
									{
										_w_work.m_Once_UseCount_Item								= _w_work.m_First_Once_UseCount_Item;
										_w_work.m_FirstSale_Once_Flag_Item							= true;
									}
									else
									{
										_w_work.m_FirstSale_Once_Flag_Item							= false;
									}
									if(_w_work.m_First_Multi_UseCount_Item > 0)
									{
										_w_work.m_Multi_UseCount_Item								= _w_work.m_First_Multi_UseCount_Item;
										_w_work.m_FirstSale_Multi_Flag_Item							= true;
									}
									else
									{
										_w_work.m_FirstSale_Multi_Flag_Item							= false;
									}
									if(_w_work.m_First_Once_UseCount_MagicStone > 0)
									{
										_w_work.m_Once_UseCount_MagicStone							= _w_work.m_First_Once_UseCount_MagicStone;
										_w_work.m_FirstSale_Once_Flag_MagicStone					= true;
									}
									else
									{
										_w_work.m_FirstSale_Once_Flag_MagicStone					= false;
									}
									if(_w_work.m_First_Multi_UseCount_MagicStone > 0)
									{
										_w_work.m_Multi_UseCount_MagicStone							= _w_work.m_First_Multi_UseCount_MagicStone;
										_w_work.m_FirstSale_Multi_Flag_MagicStone					= true;
									}
									else
									{
										_w_work.m_FirstSale_Multi_Flag_MagicStone					= false;
									}
								}

								// 武器チェフラ
								if(LayoutDataTool.Json_IsExistItem(_w_json, "weaponCheckFlg") == true)
								{
									if(LayoutDataTool.Json_GetLongValue(_w_json, "weaponCheckFlg") == 1L)
									{
										_w_work.m_WeaponCheckMode	= true;
									}
									else
									{
										_w_work.m_WeaponCheckMode	= false;
									}
								}
								else
								{
									_w_work.m_WeaponCheckMode	= true;
								}
							}

							if(_w_work != null)
							{
								// Entries are appended in the order of the JSON list within each
								// pass.
								m_Param.m_WorkData.m_GachaList.Add(_w_work);
							}
						}
					}
				}
			}

			//-----------------------
			//	一覧更新完了フラグ
			m_Param.m_WorkData.m_Need_GachaList			= false;
		}
		else
		{
			// なし
		}
		// Cleared on every path, so a later response cannot write into this request's objects
		// without a new SetArgument.
		m_Param = null;
	}
	
	//------------------------------------------------------------
	//  エラー時の追加処理
	//------------------------------------------------------------
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if(m_Param != null)
		{
			// On a server error only the code and message are copied; issuccess and message stay
			// as they were after Reset.
			m_Param.m_ResultData.result_netresultcode		= this.ResultCode;
			m_Param.m_ResultData.result_netresultmessage	= this.ErrorMessage;
			
			// 失敗なのでクリア
			m_Param.m_WorkData.m_GachaList.Clear();
		}
		else
		{
			// なし
		}
		m_Param = null;
	}
	
	//------------------------------------------------------------
	//  Fail時の追加処理
	//------------------------------------------------------------
	protected override void DoDidFailure()
	{
		// A transport failure clears the list but writes nothing into the result object.
		if(m_Param != null)
		{
			// 失敗なのでクリア
			m_Param.m_WorkData.m_GachaList.Clear();
		}
		else
		{
			// なし
		}
		m_Param = null;
	}
	
};
