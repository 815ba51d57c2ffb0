/*
 * Requests the inn funds from "Inn/getInnBook" and stores the two acquired amounts in ComUser.
 * When both are zero, it scans innBook and raises InnMoneyRest to 1 if any entry has a positive
 * rewardCount, so a nonzero check also catches pending contracts. Error and failure leave ComUser
 * unchanged.
 */
using UnityEngine;
using LitJson;

//=============================================================================
/*!
 *	@brief	宿の獲得資金の取得
 */
//=============================================================================
public class VillageMapNetGetInnFunds : NetBase
{
	/*!
	 *	@brief	コンストラク
	 */
	public VillageMapNetGetInnFunds()
	{

	}

	/*!
	 *	@brief	一般リクエスト
	 */
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Inn/getInnBook");
	}

	/*!
	 *	@brief	成功
	 */
	protected override void DoDidSuccess(JsonData jdata)
	{
		// int.Parse throws if the returned string is not a valid integer.
		ComUser.InnMoneyRest = int.Parse(NetUtil.GetJsonString(jdata, "acquireFunds"));
		ComUser.InnMoneyCommerce = int.Parse(NetUtil.GetJsonString(jdata, "acquireBusinessFunds"));
		if(ComUser.InnMoneyRest==0 && ComUser.InnMoneyCommerce==0)
		{
			// 獲得量が０なら依頼書に受け渡し可能な契約書があるか確認
			JsonData jarray = NetUtil.GetJsonArray(jdata, "innBook");
			if (jarray != null && jarray.Count > 0)
			{
				for (int i = 0; i < jarray.Count; ++i)
				{
					int rewardCount = int.Parse(NetUtil.GetJsonString(jarray[i], "rewardCount"));
					if (rewardCount > 0)
					{
						ComUser.InnMoneyRest++;
						// The break keeps this to a single increment, so the result is 0 or 1
						// whatever the number of qualifying entries.
						break;
					}
				}
			}
		}
	}

	/*!
	 *	@brief	エラー
	 */
	protected override void DoDidError(JsonData jdata)
	{
	}

	/*!
	 *	@brief	失敗
	 */
	protected override void DoDidFailure() 
	{
	}
}
