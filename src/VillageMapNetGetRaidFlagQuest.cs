/*
 * Requests "findRaid/getFindQuestList" and exposes RaidFlag, which is true when the response holds
 * a non-empty questList. The flag is cleared at each request, so it reflects only the latest
 * response. An error, a failure, a missing list or an empty list all leave it false.
 */
using UnityEngine;
using LitJson;

//=============================================================================
/*!
 *	@brief	クエストの返場発見フラグの取得
 */
//=============================================================================
public class VillageMapNetGetRaidFlagQuest : NetBase
{
//=============================================================================
/*!
 *	メンバ
 */
//=============================================================================
	private bool	m_RaidFlag;		//!< 拠点発見フラグ

//=============================================================================
/*!
 *	プロパティ
 */
//=============================================================================
	/*!
	 *	@brief	拠点発見フラグの取得
	 */
	public bool RaidFlag
	{
		get{ return m_RaidFlag; }
	}

//=============================================================================
/*!
 *	関数
 */
//=============================================================================
	/*!
	 *	@brief	コンストラク
	 */
	public VillageMapNetGetRaidFlagQuest()
	{

	}

	/*!
	 *	@brief	一般リクエスト
	 */
	protected override void DoRequest(params object[] args)
	{
		// Cleared before each request so a previous true does not survive a failed or empty reply.
		m_RaidFlag = false;
		SetAction(HttpAdrData.GetCommonUrl() + "findRaid/getFindQuestList");
	}

	/*!
	 *	@brief	成功
	 */
	protected override void DoDidSuccess(JsonData jdata)
	{
		// クエストのリストがあるかどうか
		if (NetUtil.ChkJsonArray(jdata, "questList")) {
			// The key is checked first and the array is checked for null and count, so a missing
			// or empty list keeps the flag false.
			JsonData jarray = NetUtil.GetJsonArray(jdata, "questList");
			// 数が1以上有るかどうか
			if (jarray != null && jarray.Count > 0) {
				m_RaidFlag = true;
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
