/*
 * Loads the full production state and rebuilds the shared work data from the response. On success,
 * the auto-fix list, the catalog and the product slots are cleared. ProductList is refilled with
 * m_SystemSlotMax empty slots, each catalog entry is read with its in-progress products, and those
 * products fill the slots in arrival order. On the first open, products whose end time has already
 * passed go to m_AutoFixList and take no slot. The slots are then sorted, m_ProductNow is
 * recounted and m_FirstOpen is cleared. The caller sets the result holder and work data with
 * SetArgument and then calls RequestWithArgument.
 */
using System;
using LitJson;

public class BombDoraNetGetData : NetBase
{
//-------- フィールドの定義 --------------------------------------------
	private Param								m_Param = null;

//-------- メソッドの定義 ------------------------------------------------

	/** コンストラクタ
	 * 
	 */
	public BombDoraNetGetData()
	{
		m_Param = null;
	}
	/** 引数のセット
	* 
	*/
	public void SetArgument(CallBackResultData a_resultdata, BombDoraTool.BombDoraWorkData a_workdata)
	{
		m_Param = new Param(a_resultdata, a_workdata);
	}
	/** 引数使ってリクエスト.
	* 	
	* @return なし
	*/
	public void RequestWithArgument()
	{
		// While an error-page jump is pending, Request_Error runs and nothing is sent.
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false) {
			Request(new object[0]);
		} else {
			Request_Error();
		}
	}
	/** リクエスト発行する
	* 	
	*/
	protected override void DoRequest(params object [] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "ItemCreate/getBombDoraList");

		// The request carries no parameters besides the action.
		if (m_Param != null) {
		} else {
		}
	}
	/** 成功したよ
	* 	
	*/
	protected override void DoDidSuccess(JsonData a_json)
	{
		if (m_Param != null) {
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

			// All three lists are rebuilt from scratch, so no entry from an earlier load survives.
			m_Param.m_WorkData.m_AutoFixList.Clear();

			m_Param.m_WorkData.m_CatalogList.Clear();
			m_Param.m_WorkData.m_ProductList.Clear();
			int						l_product_data_index = 0;
			// The slot-expansion cost comes from local parameters, not from the response.
			m_Param.m_WorkData.m_MagicStone_SlotMaxUp = ParamCommon.BombCreateMaxUpNeedMagStone;

			m_Param.m_WorkData.m_SlotMax = LayoutDataTool.Json_GetLongValue(a_json, "userBombDoraMax");
			// m_SlotMax holds the user's own slot count, while m_SystemSlotMax sets how many slot
			// entries are allocated below.
			m_Param.m_WorkData.m_SystemSlotMax = LayoutDataTool.Json_GetLongValue(a_json, "bombDoraCreateMax");

			// 製造スロット配列確保
			for (int l_index=0; l_index<m_Param.m_WorkData.m_SystemSlotMax; l_index++) {
				// The loop leaves ProductList exactly m_SystemSlotMax long; for example, 5 gives
				// five empty items, which products overwrite from the front.
				BombDoraTool.ProductItem				l_productitem = new BombDoraTool.ProductItem();
				l_productitem.SetEmpty();
				m_Param.m_WorkData.m_ProductList.Add(l_productitem);
			}
			// Reset here and recounted after the sort.
			m_Param.m_WorkData.m_ProductNow = 0;

			// 製造可能リストの取得
			JsonData		l_json_bombdoralist = LayoutDataTool.Json_GetItem(a_json, "bombDoraList");
			// Without "bombDoraList" the catalog stays empty and every slot stays empty.
			if (l_json_bombdoralist != null) {
				for (int l_bombdora_nowcnt=0; l_bombdora_nowcnt<l_json_bombdoralist.Count; l_bombdora_nowcnt++) {
					JsonData							l_jd_element1 = l_json_bombdoralist[l_bombdora_nowcnt];
					BombDoraTool.CatalogItem			l_catalogitem = new BombDoraTool.CatalogItem();

					l_catalogitem.m_ItemId = LayoutDataTool.Json_GetLongValue(l_jd_element1, "itemId");							// 00:アイテムＩＤ
					l_catalogitem.m_SkillLevel = LayoutDataTool.Json_GetLongValue(l_jd_element1, "skillLv");					// 01:キメラ技術力(ItemCreate/getBombDoraList) -> スキルレベル(ItemCreate/get)
					l_catalogitem.m_CreateTime = LayoutDataTool.Json_GetLongValue(l_jd_element1, "createTime");					// 02:製造時間
					l_catalogitem.m_UseMaterial = LayoutDataTool.Json_GetLongValue(l_jd_element1, "material");					// 03:製造用素材アイテム数
					l_catalogitem.m_Count = LayoutDataTool.Json_GetLongValue(l_jd_element1, "count");							// 04:保有質
					l_catalogitem.m_ProductCount = 0;
					// The owned-count cap is fixed at 999, and m_ProductCount counts only the
					// products that land in a slot.
					l_catalogitem.m_CountMax = 999;

					// If no local item matches the id, the entry still goes into the catalog with
					// sprite -1 and empty name and info text.
					ParamItem			l_item = ParamCommon.GetItemFromItemId((int)l_catalogitem.m_ItemId);
					if (l_item != null) {
						l_catalogitem.m_SpriteNo = l_item.GetParam(7);
					} else {
						l_catalogitem.m_SpriteNo = -1;
					}
					if (l_item != null) {
						l_catalogitem.m_Name = l_item.GetName();
					} else {
						l_catalogitem.m_Name = string.Empty;
					}
					if (l_item != null) {
						l_catalogitem.m_InfoText = l_item.GetExplane();
					} else {
						l_catalogitem.m_InfoText = string.Empty;
					}

					m_Param.m_WorkData.m_CatalogList.Add(l_catalogitem);

					// 製造物リストの取得
					JsonData		l_json_createinfolist = LayoutDataTool.Json_GetItem(l_jd_element1, "createInfoList");		// 製造物リスト
					if (l_json_createinfolist != null) {
						for (int l_createinfo_cnt=0; l_createinfo_cnt<l_json_createinfolist.Count; l_createinfo_cnt++) {
							JsonData							l_jd_element2 = l_json_createinfolist[l_createinfo_cnt];
							// The bound check runs before the auto-fix test. For example, with 3
							// slots, a fourth product is dropped even if it would have gone to the
							// auto-fix list.
							if (0 <= l_product_data_index  &&  l_product_data_index < m_Param.m_WorkData.m_ProductList.Count) {
								BombDoraTool.ProductItem			l_productitem = new BombDoraTool.ProductItem();

								l_productitem.m_SaveId = LayoutDataTool.Json_GetLongValue(l_jd_element2,	"userCreateItemId");	// 00:ユーザー製造アイテムID
								l_productitem.m_ItemId = l_catalogitem.m_ItemId;						 // 00:アイテムＩＤ
								l_productitem.m_SkillLevel = l_catalogitem.m_SkillLevel;					// 01:キメラ技術力(ItemCreate/getBombDoraList) -> スキルレベル(ItemCreate/get)
								l_productitem.m_FixTime = LayoutDataTool.Json_GetDateValue(l_jd_element2,	"endDt");		// 02:完成日時
								l_productitem.m_CreateTime = l_catalogitem.m_CreateTime;					// 02:製造時間
								l_productitem.m_SpriteNo = l_catalogitem.m_SpriteNo;						// 中の人決定
								l_productitem.m_Name = l_catalogitem.m_Name;								// 中の人決定
								l_productitem.m_InfoText = l_catalogitem.m_InfoText;						// 中の人決定

								// Only while m_FirstOpen is set are past-due products moved aside;
								// they neither use a slot nor add to m_ProductCount.
								if (m_Param.m_WorkData.m_FirstOpen == true  &&  l_productitem.m_FixTime < ComUpdate.Instance.GetServerClockLong()) {
									m_Param.m_WorkData.m_AutoFixList.Add(l_productitem);		// 初回オープン時、放置されたあるいは自動完成させられるもの
								} else {
									m_Param.m_WorkData.m_ProductList[l_product_data_index] = l_productitem;
									l_product_data_index++;
									l_catalogitem.m_ProductCount++;
								}
							} else {
							}
						}
					}
				}
			}

			// The comparer orders entries with SaveId >= 0 ascending and places them ahead of
			// entries with a negative SaveId; for example, SaveIds 12, -1, 7 become 7, 12, -1.
			m_Param.m_WorkData.m_ProductList.Sort(
				delegate(BombDoraTool.ProductItem a_item_test, BombDoraTool.ProductItem a_item_target) {
					if (a_item_test.m_SaveId >= 0  ||  a_item_target.m_SaveId >= 0) {
						 if (a_item_test.m_SaveId >= 0  &&  a_item_target.m_SaveId >= 0) {
							return -1 * (int)(a_item_target.m_SaveId - a_item_test.m_SaveId);
						} else if (a_item_target.m_SaveId >= 0) {
							return 1;
						} else if (a_item_test.m_SaveId >= 0) {
							return -1;
						} else {
							// なにもしない
						}
					}
				   return 0;
			   }
			);

			// m_ProductNow ends as the number of slots with a non-negative SaveId.
			for (int l_cnt=0; l_cnt<m_Param.m_WorkData.m_ProductList.Count; l_cnt++) {
				if (m_Param.m_WorkData.m_ProductList[l_cnt].m_SaveId >= 0) {
					m_Param.m_WorkData.m_ProductNow++;
				}
			}

			// Cleared after a successful load, so the auto-fix split happens only on the first
			// one.
			m_Param.m_WorkData.m_FirstOpen = false;

		} else {
		}

		m_Param = null;
	}
	/** 失敗したよ
    * 	
    */
	protected override void DoDidError(JsonData a_json) 
	{
		if (m_Param != null) {
			// Only the server code and message are copied on error.
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		} else {
		}

		m_Param = null;
	}
	/** 失敗したよ
    * 	
    */
	protected override void DoDidFailure(){
		if (m_Param != null) {
		} else {
		}

		m_Param = null;
	}
//-------- サブクラスの定義 ----------------------------------------------
	private class Param
	{
		public CallBackResultData			m_ResultData			= null;
		public BombDoraTool.BombDoraWorkData				m_WorkData				= null;

		public Param(CallBackResultData a_resultdata, BombDoraTool.BombDoraWorkData a_workdata)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;

			m_ResultData.Reset();
		}
	};
}
