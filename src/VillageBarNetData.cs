/*
 * Builds the HTTP requests for the bar screen's character actions on top of NetBase. Each class
 * overrides DoRequest to set a "Bar/..." endpoint under HttpAdrData.GetCommonUrl() and add
 * parameters from its args array. Only VillageBarNetLoad reads a response: it merges the regular
 * and lottery character lists into one VillageBarCharaData array, exposed through List and
 * ListNum. SetTutoList works on that loaded array, so it has an effect only after a successful
 * load.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// args[0] must be a boxed long, because the unboxing cast throws InvalidCastException for a boxed
/// int.
/// </summary>
public class VillageBarNetDismiss : NetBase
{
	// 解雇
	// パラメータ　01:ユーザキャラID
	
	public VillageBarNetDismiss()
	{}
	
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Bar/requestCharacterRelease");
		AddParamAllay("uCharaId", ((long)args[0]).ToString());
	}
	
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{}
	
	protected override void DoDidError(LitJson.JsonData jdata)
	{}
	
	protected override void DoDidFailure()
	{}
}

/// <summary>
/// List stays null and ListNum stays 0 until DoDidSuccess runs.
/// </summary>
public class VillageBarNetLoad : NetBase
{
	// バー人材情報一覧

	VillageBarCharaData[] m_List = null;
	int m_ListNum = 0;

	public VillageBarNetLoad()
	{}

	// 取得したリストを返す.
	public VillageBarCharaData[] List
	{
		get
		{
			return m_List;
		}
	}

	public int ListNum
	{
		get
		{
			return m_ListNum;
		}
	}
	
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Bar/getCharacterList");
	}
	
	/// <summary>
	/// Both loops share one write index, so regular entries fill the front and lottery entries
	/// follow. With 4 regular and 2 lottery entries, slots 0 to 3 are regular and slots 4 and 5 are
	/// lottery.
	/// </summary>
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		LitJson.JsonData jdataPanelList;										// 人材分のリスト情報
		LitJson.JsonData jdataLotteryList;										// ガチャ期間の場合のリスト情報
		
		int index = 0;

		jdataPanelList = NetUtil.GetJsonArray(jdata, "characterList");
		jdataLotteryList = NetUtil.GetJsonArray(jdata, "characterLotteryList");

		// トータルの数の計算.
		m_ListNum = 0;
		// A missing or empty list adds nothing, so when both lists are absent the result is an
		// empty array, not null.
		if(jdataPanelList!=null && jdataPanelList.Count>0)
		{
			m_ListNum += jdataPanelList.Count;
		}
		if(jdataLotteryList!=null && jdataLotteryList.Count>0)
		{
			m_ListNum += jdataLotteryList.Count;
		}

		// 用意.
		m_List = new VillageBarCharaData[m_ListNum];

		if(jdataPanelList != null && jdataPanelList.Count > 0)
		{
			for(int i=0; i<jdataPanelList.Count; i++)
			{
				// 値を登録.
				m_List[index] = new VillageBarCharaData();

				m_List[index].m_CharaMID					= int.Parse(NetUtil.GetJsonString(jdataPanelList[i], "mCharaId", null));
				m_List[index].m_EmploymentItemId			= int.Parse(NetUtil.GetJsonString(jdataPanelList[i], "employmentItemId", null));
				m_List[index].m_EmploymentItemCount			= int.Parse(NetUtil.GetJsonString(jdataPanelList[i], "employmentItemCount", null));
				m_List[index].m_LotteryId					= int.Parse(NetUtil.GetJsonString(jdataPanelList[i], "lotteryId", null));
				index++;
			}
		}

		if(jdataLotteryList != null && jdataLotteryList.Count > 0)
		{
			for(int i=0; i<jdataLotteryList.Count; i++)
			{
				// 値を登録.
				m_List[index] = new VillageBarCharaData();
				
				m_List[index].m_CharaMID					= int.Parse(NetUtil.GetJsonString(jdataLotteryList[i], "mCharaId", null));
				m_List[index].m_EmploymentItemId			= int.Parse(NetUtil.GetJsonString(jdataLotteryList[i], "employmentItemId", null));
				m_List[index].m_EmploymentItemCount			= int.Parse(NetUtil.GetJsonString(jdataLotteryList[i], "employmentItemCount", null));
				m_List[index].m_LotteryId					= int.Parse(NetUtil.GetJsonString(jdataLotteryList[i], "lotteryId", null));
				index++;
			}
		}
	}
	
	protected override void DoDidError(LitJson.JsonData jdata)
	{}
	
	protected override void DoDidFailure()
	{}

	// 初心者ガイド用に使用するキャラは「フランツ＆バッカス」と「サーシャ＆シェリーと「委員長＆ンフフ」とします
	// サーバーから帰ってくる順番を固定してくれるかもしれないが、万が一のことを考えて
	// ハードコーディングチックに処理を作成しておきます
	public void SetTutoList()
	{
		// Nulls every slot from index 3 on but keeps the array length, so callers must iterate by
		// ListNum. With 5 loaded entries, slots 3 and 4 become null and ListNum becomes 3; with 2
		// entries, ListNum stays 2.
		int count = 0;

		for (int i = 0; i < m_ListNum; i++ )
		{
			if (i >= 3)	// フランツ＆バッカス, サーシャ＆シェリー, 委員長＆ンフフでストップをかけます
				m_List[i] = null;
			else
				count++;
		}

		m_ListNum = count;
	}
}

public class VillageBarNetRelease : NetBase
{
	// 開放
	// パラメータ　01:人材ID
	
	public VillageBarNetRelease()
	{}
	
	/// <summary>
	/// Uses the same endpoint as the dismiss request but sends the id as "charaId". args[0] must be
	/// a boxed long.
	/// </summary>
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Bar/requestCharacterRelease");
		AddParamAllay("charaId", ((long)args[0]).ToString());
	}
	
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{}
	
	protected override void DoDidError(LitJson.JsonData jdata)
	{}
	
	protected override void DoDidFailure()
	{}
}

public class VillageBarNetScout : NetBase
{
	// スカウト
	// パラメータ　01:人材ID　02:ガチャID
	
	public VillageBarNetScout()
	{}
	
	/// <summary>
	/// Both args must be boxed ints: the master character id first, then the lottery id.
	/// </summary>
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Bar/requestCharacterEmployment");
		AddParam("mCharaId", ((int)args[0]).ToString());
		AddParam("lotteryId", ((int)args[1]).ToString());
	}
	
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{}
	
	protected override void DoDidError(LitJson.JsonData jdata)
	{}
	
	protected override void DoDidFailure()
	{}
}
