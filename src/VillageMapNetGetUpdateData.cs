/*
 * Requests "village/getVillageUpdateData" and keeps two server states, raid discovery and raid
 * reward, each NONE, NORMAL or RARE. Both are reset to NONE before each request. On success each
 * is overwritten only when its key yields an int. The four properties turn them into booleans:
 * RaidFlag and RaidRewadFlag are true for NORMAL or RARE, and the Rare ones only for RARE.
 * VillageMapGetUpdateFlag reads these once its request has ended.
 */
using UnityEngine;
using LitJson;

//=============================================================================
/*!
 *	@brief	更新データの取得
 */
//=============================================================================
public class VillageMapNetGetUpdateData : NetBase
{
	public enum eRaidDiscorvyState
	{
		NONE = 0,		//!< フラグOFF
		NORMAL,			//!< 通常フラグON
		RARE,			//!< レアフラグON
		NUM,
	};

	public enum eRaidRewardState
	{
		NONE = 0,		//!< フラグOFF
		NORMAL,			//!< 通常フラグON
		RARE,			//!< レアフラグON
		NUM,
	};

	/// <summary>
	/// Public fields, so other code can read or overwrite the states directly as well as through
	/// the properties.
	/// </summary>
	public VillageMapNetGetUpdateData.eRaidDiscorvyState m_RaidDiscvoveryState;
	public VillageMapNetGetUpdateData.eRaidRewardState m_RaidRewardState;

	/*!
	 *	@brief	コンストラクタ
	 */
	public VillageMapNetGetUpdateData()
	{
		m_RaidDiscvoveryState = VillageMapNetGetUpdateData.eRaidDiscorvyState.NONE;
		m_RaidRewardState = VillageMapNetGetUpdateData.eRaidRewardState.NONE;
	}

	/*!
	 *	@brief	ポータルフラグの取得
	 */
	public bool RaidFlag
	{
		get
		{
			// Only the integer values 1 and 2 pass, so a server value of 2 (RARE) makes both
			// RaidFlag and RareRaidFlag true.
			if( ( (int)m_RaidDiscvoveryState > 0 ) &&
				( (int)m_RaidDiscvoveryState < 3 ) )
			{
				return true;
			}
			return false;
		}
	}

	/*!
	 *	@brief	レアポータルフラグの取得
	 */
	public bool RareRaidFlag
	{
		get
		{
			if( m_RaidDiscvoveryState == VillageMapNetGetUpdateData.eRaidDiscorvyState.RARE )
			{
				return true;
			}
			return false;
		}
	}

	/*!
	 *	@brief	ポータル報酬フラグの取得
	 */
	public bool RaidRewadFlag
	{
		get
		{
			if( ( (int)m_RaidRewardState > 0 ) &&
				( (int)m_RaidRewardState < 3 ) )
			{
				return true;
			}
			return false;
		}
	}

	/*!
	 *	@brief	レアポータル報酬フラグの取得
	 */
	public bool RareRaidRewardFlag
	{
		get
		{
			if( m_RaidRewardState == VillageMapNetGetUpdateData.eRaidRewardState.RARE )
			{
				return true;
			}
			return false;
		}
	}

	/*!
	 *	@brief	一般リクエスト
	 */
	protected override void DoRequest(params object[] args)
	{
		m_RaidDiscvoveryState = VillageMapNetGetUpdateData.eRaidDiscorvyState.NONE;
		m_RaidRewardState = VillageMapNetGetUpdateData.eRaidRewardState.NONE;
		
		SetAction(HttpAdrData.GetCommonUrl() + "village/getVillageUpdateData");
	}

	/*!
	 *	@brief	成功
	 */
	protected override void DoDidSuccess(JsonData jdata)
	{
		int flag;
		if (NetUtil.GetJsonParamInt(jdata, "findRaidFlag", out flag)) {
			// The cast is unchecked, so an out-of-range value such as 5 is stored as is and makes
			// both flags for this state false.
			m_RaidDiscvoveryState = (VillageMapNetGetUpdateData.eRaidDiscorvyState)flag;
		}

		// A missing key leaves the state at the NONE set in DoRequest.
		if (NetUtil.GetJsonParamInt(jdata, "findRaidRewardFlag", out flag)) {
			m_RaidRewardState = (VillageMapNetGetUpdateData.eRaidRewardState)flag;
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
