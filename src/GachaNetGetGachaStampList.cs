//============================================================
//  ガチャスタンプリスト
//============================================================
public class GachaNetGetGachaStampList : NetBase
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
			// Resets the result object for this request; a null a_resultdata throws here.
			m_ResultData.Reset();
		}
	};
	
	/// <summary>
	/// Follows the same one-shot rule: every callback nulls it, so SetArgument is needed before
	/// each request.
	/// </summary>
	private Param m_Param = null;
	
	//------------------------------------------------------------
	//  コンストラクタ
	//------------------------------------------------------------
	public GachaNetGetGachaStampList()
	{
		m_Param = null;
	}
	
	//------------------------------------------------------------
	//  パラメータ設定
	//------------------------------------------------------------
	public void SetArgument(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata)
	{
		m_Param = new Param(a_resultdata, a_workdata);
	}
	
	//------------------------------------------------------------
	//  リクエスト
	//------------------------------------------------------------
	public void RequestWithArgument()
	{
		// An already requested error-page jump sends the request through Request_Error instead.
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
		// This endpoint is also called without parameters.
		SetAction(HttpAdrData.GetCommonUrl() + "Gacha/getGachaStampList");
		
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
			m_Param.m_ResultData.issuccess				= true;
			m_Param.m_ResultData.message				= CallBackResultData.eMessage.None;

			// Both slots are emptied before parsing. A kind with no entries in the response
			// therefore leaves its slot null, and that null later resets its reminder view.
			m_Param.m_WorkData.m_GachaStampData_Nomal	= null;
			m_Param.m_WorkData.m_GachaStampData_Event	= null;
			LitJson.JsonData _w_json_list = LayoutDataTool.Json_GetItem(a_json, "gachaStampList");
			if(_w_json_list != null)
			{
				for (int i = 0; i < _w_json_list.Count; i++)
				{
					LitJson.JsonData _w_json = _w_json_list[i];
					if(_w_json != null)
					{
						GachaTool.GachaStampListItem _w_work = new GachaTool.GachaStampListItem();
						if(_w_work != null)
						{
							_w_work.m_GachaStampId					= LayoutDataTool.Json_GetLongValue(_w_json, "gachaStampId");
							_w_work.m_GachaStampKind				= LayoutDataTool.Json_GetIntValue(_w_json, "gachaStampKind");
							_w_work.m_StartTime						= LayoutDataTool.Json_GetDateValue(_w_json, "startDt");
							_w_work.m_EndTime						= LayoutDataTool.Json_GetDateValue(_w_json, "endDt");
							_w_work.m_Info							= LayoutDataTool.Json_GetStringValue(_w_json, "rewardDesc");
							_w_work.m_TabCount						= LayoutDataTool.Json_GetIntValue(_w_json, "dispRewardDiv");
							_w_work.m_Point							= LayoutDataTool.Json_GetLongValue(_w_json, "userPoint");
							// Starts at -1 and becomes the largest point threshold among this
							// stamp's rewards.
							_w_work.m_NeedPoint_Max					= -1L;
							if(LayoutDataTool.Json_IsExistItem(_w_json, "gachaStampRewardList") == true)
							{
								LitJson.JsonData _w_json_reward_list = LayoutDataTool.Json_GetItem(_w_json, "gachaStampRewardList");
								if(_w_json_reward_list != null)
								{
									for (int j = 0; j < _w_json_reward_list.Count; j++)
									{
										LitJson.JsonData _w_json_reward = _w_json_reward_list[j];
										if(_w_json_reward != null)
										{
											GachaTool.GachaStampRewardGroupItem _w_reward_item = new GachaTool.GachaStampRewardGroupItem();
											if(_w_reward_item != null)
											{
												_w_reward_item.m_GachaStampId						= _w_work.m_GachaStampId;
												// The start point is only a placeholder here; it is
												// filled in after the rewards are sorted.
												_w_reward_item.m_NeedPoint_Start					= -1L;
												_w_reward_item.m_NeedPoint_End						= LayoutDataTool.Json_GetLongValue(_w_json_reward, "point");
												// For example, thresholds 30, 10 and 50 take the
												// maximum from -1 to 30, keep it at 30, then raise
												// it to 50.
												if( (_w_work.m_NeedPoint_Max < 0L )
												 || (_w_work.m_NeedPoint_Max < _w_reward_item.m_NeedPoint_End) )
												{
													_w_work.m_NeedPoint_Max						= _w_reward_item.m_NeedPoint_End;
												}
												// A rewardFlg of 0 means the reward is not yet
												// claimed; any other value counts as claimed.
												if(LayoutDataTool.Json_GetIntValue(_w_json_reward, "rewardFlg") == 0)
												{
													_w_reward_item.m_AlreadyGet					= false;
												}
												else
												{
													_w_reward_item.m_AlreadyGet					= true;
												}
												_w_reward_item.m_GachaStampRewardDetailListId		= LayoutDataTool.Json_GetLongValue(_w_json_reward, "gachaStampRewardDtlId");
											}
											
											if(_w_reward_item != null)
											{
												_w_work.m_RewardList.Add(_w_reward_item);
											}
										}
									}
								}
							}

							// 特殊指定
							if(_w_work.m_Point < 0)
							{
								_w_work.m_Point = 0;
							}
							else if(_w_work.m_Point > _w_work.m_NeedPoint_Max)
							{
								_w_work.m_Point = _w_work.m_NeedPoint_Max;
							}
							// モード
							_w_work.m_CompleteType				= GachaTool.GachaStampListItem.CompleteType.Complete;
							// The type stays Complete unless at least one reward is unclaimed; an
							// empty reward list stays Complete.
							for(int j=0; j<_w_work.m_RewardList.Count; j++)
							{
								if(_w_work.m_RewardList[j].m_AlreadyGet == false)
								{
									_w_work.m_CompleteType		= GachaTool.GachaStampListItem.CompleteType.ExistReward;
								}
							}

							// ボーナス期間
							if(LayoutDataTool.Json_IsExistItem(_w_json, "gachaStampEventList") == true)
							{
								LitJson.JsonData _w_json_reward_list = LayoutDataTool.Json_GetItem(_w_json, "gachaStampEventList");
								if(_w_json_reward_list != null)
								{
									// Each non-null event entry overwrites the bonus period and
									// rates, so only the last one in the list remains.
									for (int j = 0; j < _w_json_reward_list.Count; j++)
									{
										LitJson.JsonData _w_json_event = _w_json_reward_list[j];
										if(_w_json_event != null)
										{
											_w_work.m_Bonus_StartTime		= LayoutDataTool.Json_GetDateValue(_w_json_event, "startDt");
											_w_work.m_Bonus_EndTime			= LayoutDataTool.Json_GetDateValue(_w_json_event, "endDt");

											// The rate is divided by 100 and truncated: for
											// example, 200 gives 2 and 150 gives 1. When the key
											// is missing, the rate is 1.
											if(LayoutDataTool.Json_IsExistItem(_w_json_event, "pointRate1") == true)
											{
												// 補正が足されてるので引く
												_w_work.m_Bonus_BonusRate_Once	= (int)(LayoutDataTool.Json_GetIntValue(_w_json_event, "pointRate1") / 100f);
											}
											else
											{
												_w_work.m_Bonus_BonusRate_Once	= 1;
											}
											// The multi rate is converted the same way and also
											// falls back to 1.
											if(LayoutDataTool.Json_IsExistItem(_w_json_event, "pointRate2") == true)
											{
												// 補正が足されてるので引く
												_w_work.m_Bonus_BonusRate_Multi	= (int)(LayoutDataTool.Json_GetIntValue(_w_json_event, "pointRate2") / 100f);
											}
											else
											{
												_w_work.m_Bonus_BonusRate_Multi	= 1;
											}
										}
									}
								}
							}
						}

						// Rewards are sorted by ascending m_NeedPoint_End. Equal thresholds
						// compare as 0, and List.Sort keeps no fixed order between them.
						if(_w_work != null)
						{
							// 並び替え
							_w_work.m_RewardList.Sort
							(
								delegate(GachaTool.GachaStampRewardGroupItem a_item_test, GachaTool.GachaStampRewardGroupItem a_item_target)
								{
									if (a_item_target.m_NeedPoint_End < a_item_test.m_NeedPoint_End)
									{
										return 1;
									}
									else if (a_item_target.m_NeedPoint_End > a_item_test.m_NeedPoint_End)
									{
										return -1;
									}
									else
									{
										return 0;
									}
								}
							);

							// 開始ポイント調整
							long _need_point = 1L;
							// Each reward's range starts one above the previous threshold, and the
							// first starts at 1. For example, thresholds 10, 30 and 50 give ranges
							// 1–10, 11–30 and 31–50, and steps 0, 1 and 2.
							for(int j=0; j<_w_work.m_RewardList.Count; j++)
							{
								_w_work.m_RewardList[j].m_RewardStep			= j;
								_w_work.m_RewardList[j].m_NeedPoint_Start		= _need_point;

								_need_point = _w_work.m_RewardList[j].m_NeedPoint_End + 1L;
							}

							// 配置
							if(_w_work.m_GachaStampKind == 0)	// ノーマル
							{
								// Kind 0 fills the normal slot and kind 1 fills the event slot;
								// entries of any other kind are not stored. An occupant with
								// unclaimed rewards is kept and any other occupant is replaced.
								// The slot therefore ends with the first ExistReward entry of that
								// kind in list order, or with the last entry if none has unclaimed
								// rewards.
								if(m_Param.m_WorkData.m_GachaStampData_Nomal != null)
								{
									if(m_Param.m_WorkData.m_GachaStampData_Nomal.m_CompleteType != GachaTool.GachaStampListItem.CompleteType.ExistReward)
									{
										m_Param.m_WorkData.m_GachaStampData_Nomal = null;
									}
								}
								if(m_Param.m_WorkData.m_GachaStampData_Nomal == null)
								{
									m_Param.m_WorkData.m_GachaStampData_Nomal = _w_work;
								}
							}
							else if(_w_work.m_GachaStampKind == 1)	// イベント
							{
								if(m_Param.m_WorkData.m_GachaStampData_Event != null)
								{
									if(m_Param.m_WorkData.m_GachaStampData_Event.m_CompleteType != GachaTool.GachaStampListItem.CompleteType.ExistReward)
									{
										m_Param.m_WorkData.m_GachaStampData_Event = null;
									}
								}
								if(m_Param.m_WorkData.m_GachaStampData_Event == null)
								{
									m_Param.m_WorkData.m_GachaStampData_Event = _w_work;
								}
							}
						}
					}
				}
			}

			// リマインド用に格納 ノーマル
			if(m_Param.m_WorkData.m_GachaStampData_Nomal == null)
			{
				// s_LastView_Nomal is static and outlives this request; it is reset when no normal
				// stamp was found.
				GachaTool.s_LastView_Nomal.Reset();
			}
			else
			{
				GachaTool.s_LastView_Nomal.Initialize(m_Param.m_WorkData.m_GachaStampData_Nomal);

				// スタンプナビ
				GachaTool.s_LastView_Nomal.m_Notice_Stamp = false;
				// The stamp notice is raised when the fetched point differs from
				// s_LastView_Nomal.m_Point after Initialize.
				if(m_Param.m_WorkData.m_GachaStampData_Nomal.m_Point != GachaTool.s_LastView_Nomal.m_Point)
				{
					GachaTool.s_LastView_Nomal.m_Notice_Stamp = true;
				}
				// ナビ
				GachaTool.s_LastView_Nomal.m_Notice_Reward = 0;
				// Counts rewards that are reached but unclaimed. For example, point 35 with
				// thresholds 10 (claimed), 30 (unclaimed) and 50 (unclaimed) gives 1.
				for(int i=0; i<m_Param.m_WorkData.m_GachaStampData_Nomal.m_RewardList.Count; i++)
				{
					if(m_Param.m_WorkData.m_GachaStampData_Nomal.m_RewardList[i].m_NeedPoint_End <= m_Param.m_WorkData.m_GachaStampData_Nomal.m_Point)
					{
						if(m_Param.m_WorkData.m_GachaStampData_Nomal.m_RewardList[i].m_AlreadyGet == false)
						{
							GachaTool.s_LastView_Nomal.m_Notice_Reward ++;
						}
					}
				}
				// ボーナス期間ナビ
				GachaTool.s_LastView_Nomal.m_Notice_Bonus = false;
				// The bonus notice follows GachaTool.TimeRangeCheck over the bonus period from the
				// last event entry.
				if(GachaTool.TimeRangeCheck(m_Param.m_WorkData.m_GachaStampData_Nomal.m_Bonus_StartTime, m_Param.m_WorkData.m_GachaStampData_Nomal.m_Bonus_EndTime) == true)
				{
					GachaTool.s_LastView_Nomal.m_Notice_Bonus = true;
				}
			}
			//--------------------------------------------
			// リマインド用に格納 イベント
			if(m_Param.m_WorkData.m_GachaStampData_Event == null)
			{
				// The event slot goes through the same steps against s_LastView_Event.
				GachaTool.s_LastView_Event.Reset();
			}
			else
			{
				GachaTool.s_LastView_Event.Initialize(m_Param.m_WorkData.m_GachaStampData_Event);

				// スタンプナビ
				GachaTool.s_LastView_Event.m_Notice_Stamp = false;
				if(m_Param.m_WorkData.m_GachaStampData_Event.m_Point != GachaTool.s_LastView_Event.m_Point)
				{
					GachaTool.s_LastView_Event.m_Notice_Stamp = true;
				}
				// ナビ
				GachaTool.s_LastView_Event.m_Notice_Reward = 0;
				for(int i=0; i<m_Param.m_WorkData.m_GachaStampData_Event.m_RewardList.Count; i++)
				{
					if(m_Param.m_WorkData.m_GachaStampData_Event.m_RewardList[i].m_NeedPoint_End <= m_Param.m_WorkData.m_GachaStampData_Event.m_Point)
					{
						if(m_Param.m_WorkData.m_GachaStampData_Event.m_RewardList[i].m_AlreadyGet == false)
						{
							GachaTool.s_LastView_Event.m_Notice_Reward ++;
						}
					}
				}
				// ボーナス期間ナビ
				GachaTool.s_LastView_Event.m_Notice_Bonus = false;
				if(GachaTool.TimeRangeCheck(m_Param.m_WorkData.m_GachaStampData_Event.m_Bonus_StartTime, m_Param.m_WorkData.m_GachaStampData_Event.m_Bonus_EndTime) == true)
				{
					GachaTool.s_LastView_Event.m_Notice_Bonus = true;
				}
			}

			//-----------------------
			//	一覧更新完了フラグ
			m_Param.m_WorkData.m_Need_GachaStampList		= false;
		}
		else
		{
			// なし
		}
		// Cleared on every path, like the other callbacks.
		m_Param = null;
	}
	
	//------------------------------------------------------------
	//  エラー時の追加処理
	//------------------------------------------------------------
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if(m_Param != null)
		{
			// Only the server's code and message are recorded; both stamp slots are then emptied.
			m_Param.m_ResultData.result_netresultcode = this.ResultCode;
			m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
			
			// 失敗なのでクリア
			m_Param.m_WorkData.m_GachaStampData_Nomal = null;
			// 失敗なのでクリア
			m_Param.m_WorkData.m_GachaStampData_Event = null;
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
		// A transport failure empties both slots without touching the result object.
		if(m_Param != null)
		{
			// 失敗なのでクリア
			m_Param.m_WorkData.m_GachaStampData_Nomal = null;
			// 失敗なのでクリア
			m_Param.m_WorkData.m_GachaStampData_Event = null;
		}
		else
		{
			// なし
		}
		m_Param = null;
	}
	
};
