/*
 * Sells several weapons in one request and keeps the rewards for the caller. args[0] must be a
 * long array, and each of its ids is sent as a repeated weaponId parameter. After success,
 * RewardList and Funds expose what the server returned.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ComNetReqWeaponSell : NetBase
{
	private	int[,]		m_RewardList;
	private	int			m_Funds;

	public ComNetReqWeaponSell()
	{
	}

	/// <summary>報酬リストを返します([rewardKind][rewardValue][rewardCount])</summary>
	public int[,] RewardList{
		get { return m_RewardList; }
	}

	/// <summary>合計報酬資金を返します</summary>
	public int Funds{
		get { return m_Funds; }
	}
	
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "weapon/saleWeapon");
		for (int i = 0; i < ((long[])args[0]).Length; ++i) {
			AddParamAllay("weaponId", ((long[])args[0])[i].ToString());
		}
	}

	/// rewardList : 報酬リスト
	/// rewardKind : int	報酬種別
	/// rewardValue : int	報酬値
	/// rewardCount : int	報酬数
	/// funds : int	合計報酬資金
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		LitJson.JsonData list = NetUtil.GetJsonArray(jdata, "rewardList");
		
		if ( list != null && list.Count > 0 ) {
			// Each row holds kind, value and count in columns 0, 1 and 2; an empty or missing list
			// sets RewardList to null instead.
			m_RewardList = new int[list.Count, 3];
			for (int i = 0; i < list.Count; i++) {
				m_RewardList[i, 0] = int.Parse(NetUtil.GetJsonString( list[i], "rewardKind" ));
				m_RewardList[i, 1] = int.Parse(NetUtil.GetJsonString( list[i], "rewardValue" ));
				m_RewardList[i, 2] = int.Parse(NetUtil.GetJsonString( list[i], "rewardCount" ));
			}
		} else {
			m_RewardList = null;
		}

		//Fundsの有無をチェックしていれる
		if (NetUtil.ChkJsonArray(jdata, "funds"))
			m_Funds = int.Parse(NetUtil.GetJsonString( jdata, "funds" ));
		else
			m_Funds = 0;
	}

	/// Err
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
