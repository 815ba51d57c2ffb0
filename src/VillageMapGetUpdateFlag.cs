/*
 * Runs a small per-frame state machine that fetches the village update flags from the server once
 * and copies them into ComUser's two corps-activation flags. The caller polls ContMain until it
 * returns true. Init clears the finish flag and requests NET_UPDATE. The first frame of NET_UPDATE
 * sends the request, and success, error or failure all move to EXIT. Exit writes the ComUser
 * flags, sets m_Finish and resets the steps, so the next ContMain starts a new cycle. After
 * ContChangeScene the request object is gone, so ContMain must not be called again.
 */
using UnityEngine;

//=============================================================================
/*!
 *	@brief	拠点マップ用の更新フラグデータの取得
 */
//=============================================================================
public class VillageMapGetUpdateFlag
{
//=============================================================================
/*!
 *	定義
 */
//=============================================================================
	private enum eStep
	{
		INIT = 0,				//!< 待機
		NET_UPDATE,				//!< サーバーからフラグデータを取得
		EXIT,					//!< 終了
		NUM
	};

//=============================================================================
/*!
 *	メンバ
 */
//=============================================================================
	private int	m_CntStep = -1;								//!< ステップ用カウント

	private VillageMapNetGetUpdateData	m_NetGetUpdateData;	//!< フラグデータ取得管理

	/// <summary>
	/// Step changes are only requested through m_StepReq; ContMain applies them at the start of the
	/// next call, so a step function never runs twice for different steps in one frame.
	/// </summary>
	private eStep		m_Step = eStep.INIT;				//!< 現在の状態
	private eStep		m_StepReq = eStep.INIT;				//!< メイン状態
	private bool		m_Finish;							//!< 終了

//=============================================================================
/*!
 *	関数
 */
//=============================================================================
	/*!
	 *	コンストラクタ
	 */
	public VillageMapGetUpdateFlag()
	{
		m_NetGetUpdateData = new VillageMapNetGetUpdateData();
	}

	/*!
	 *	シーンの移動前にリソースを除外
	 */
	public void ContChangeScene()
	{
		m_NetGetUpdateData = null;
	}

	/*!
	 *	メインループ
	 */
	public bool ContMain()
	{
		if(m_Step!=m_StepReq)
		{
			m_Step=m_StepReq;
			// Reset to -1 so that, after AddCount adds 1 below, the first frame of a new step sees
			// 0.
			m_CntStep=-1;
		}
		Utility.AddCount(ref m_CntStep, 1);

		switch(m_Step)
		{
		// INIT
		case eStep.INIT:
			Init();
			break;

		// NET_UPDATE
		case eStep.NET_UPDATE:
			NetUpdateData();
			break;
			
		// EXIT
		case eStep.EXIT:
			Exit();
			break;
		}

		return m_Finish;
	}

	/*!
	 *	初期化
	 */
	private void Init()
	{
		m_Finish = false;
		
		m_StepReq=eStep.NET_UPDATE;
	}

	/*!
	 *	ネットからフラグデータを取得
	 */
	private void NetUpdateData()
	{
		// The request is sent only on the first frame of this step; later frames just poll its
		// outcome.
		if( m_CntStep == 0 )
		{
			m_NetGetUpdateData.Request();
		}

		// 成功時に管理している状態に change する
		if(m_NetGetUpdateData.ChkSuccess()) 
		{
			// Success, error and failure all lead to EXIT, so Exit reads whatever states the
			// request object holds at that point.
			m_StepReq=eStep.EXIT;
		}
		else if(m_NetGetUpdateData.ChkError()) 
		{
			m_StepReq=eStep.EXIT;
		}
		else if(m_NetGetUpdateData.ChkFailed()) 
		{
			m_StepReq=eStep.EXIT;
		}
	}

	/*
	 *	終了
	 */
	private void Exit()
	{
		// RaidFlag and RaidRewadFlag are true for both NORMAL and RARE states, so a rare result
		// also turns on the normal flag here.
		if( m_NetGetUpdateData.RaidFlag ||
			m_NetGetUpdateData.RaidRewadFlag )
		{
			ComUser.FindCorpsActivateFg = true;
		}
		else
		{
			ComUser.FindCorpsActivateFg = false;
		}

		if( m_NetGetUpdateData.RareRaidFlag ||
			m_NetGetUpdateData.RareRaidRewardFlag )
		{
			ComUser.FindRareCorpsActivateFg = true;
		}
		else
		{
			ComUser.FindRareCorpsActivateFg = false;
		}

		// 終了
		m_Finish = true;

		// 状態を初期化
		m_Step=eStep.INIT;
		// ContMain still returns true on this call, because m_Finish was just set; the following
		// call re-enters INIT, which clears m_Finish again.
		m_StepReq=eStep.INIT;
		m_CntStep=-1;
	}
}
