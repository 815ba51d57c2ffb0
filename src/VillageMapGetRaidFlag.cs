/*
 * Works out a single raid flag by running a small step machine that the caller drives by calling
 * ContMain repeatedly until it returns true. It first asks for the quest list; if that succeeds
 * with its raid flag set it stops there, otherwise it asks for the reward exchange list. Errors
 * and failed connections do not stop the run; they just move on to the next step. On finishing,
 * the flag from either request is stored in ComUser.FindCorpsActivateFg and the machine returns to
 * INIT for the next run.
 */
using UnityEngine;

//************************************************************
// クエスト通知情報取得クラス(ネットワーク含む)
//************************************************************
public class VillageMapGetRaidFlag {
	//************************************************************
	// 内部クラス
	//************************************************************

	//================================
	// enum
	//================================

	private enum eStep : int {		// ステップ
		INIT = 0,							// 初期化
		NET_QUEST,							// ネットワーク（クエスト一覧取得）
		NET_REWARD,							// ネットワーク（報酬交換一覧取得）
		EXIT,								// 終了
		NUM
	}

	//================================
	// 変数
	//================================

	private int m_CntStep = -1;					// ステップ用のカウンタ

	private VillageMapNetGetRaidFlagQuest m_NetRaidQuest;	// ネットワーク（クエスト一覧取得）
	private VillageMapNetGetRaidFlagReward m_NetRaidReward;	// ネットワーク（報酬交換一覧取得）

	/// <summary>
	/// Step changes are only requested through m_StepReq and take effect at the start of the next
	/// ContMain call.
	/// </summary>
	private eStep m_Step;				// ステップ
	private eStep m_StepReq;			// ステップリクエスト
	private bool m_Finish;

	//================================
	// メソッド
	//================================

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public VillageMapGetRaidFlag() {
		m_NetRaidQuest = new VillageMapNetGetRaidFlagQuest();
		m_NetRaidReward = new VillageMapNetGetRaidFlagReward();
	}

	/// <summary>
	/// シーン変更時接続クラス
	/// </summary>
	public void ContChangeScene () {
		m_NetRaidQuest = null;
		m_NetRaidReward = null;
	}

	/// <summary>
	/// メイン接続クラス
	/// </summary>
	/// <returns>true:処理完了 false:処理中</returns>
	public bool ContMain() {
		// ステップが変わった時の初期化
		if(m_Step != m_StepReq) {
			m_Step = m_StepReq;
			// Resetting to -1 means the new step's first call sees m_CntStep at 0, which is when
			// each network step sends its request once.
			m_CntStep = -1;
		}
		Utility.AddCount(ref m_CntStep, 1);

		switch(m_Step) {
		case eStep.INIT:
			Init();
			break;
		case eStep.NET_QUEST:
			NetQuest();
			break;
		case eStep.NET_REWARD:
			NetReward();
			break;
		case eStep.EXIT:
			Exit();
			break;
		}

		// Stays false until Exit runs; the following call runs Init again and sets it back to
		// false.
		return m_Finish;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init(){
		m_Finish = false;
		m_StepReq = eStep.NET_QUEST;
	}

	/// <summary>
	/// ネットワーク処理（クエスト一覧取得）
	/// </summary>
	private void NetQuest(){
		if(m_CntStep == 0) {
			m_NetRaidQuest.Request();
		}
		if(m_NetRaidQuest.ChkSuccess() == true) {
			// A raid flag from the quest list is enough, so the reward request is skipped.
			if( m_NetRaidQuest.RaidFlag == true ){
				m_StepReq = eStep.EXIT;
			}
			else{
				m_StepReq = eStep.NET_REWARD;
			}
		} else if(m_NetRaidQuest.ChkError() == true) {		// ネットワーク通信の結果、エラーが返された時
			m_StepReq = eStep.NET_REWARD;
		} else if(m_NetRaidQuest.ChkFailed() == true) {		// ネットワーク通信の結果、通信失敗した時
			m_StepReq = eStep.NET_REWARD;
		}
	}

	/// <summary>
	/// ネットワーク処理（報酬交換一覧取得）
	/// </summary>
	private void NetReward(){
		if(m_CntStep == 0) {
			m_NetRaidReward.Request();
		}
		if(m_NetRaidReward.ChkSuccess() == true) {
			m_StepReq = eStep.EXIT;
		} else if(m_NetRaidReward.ChkError() == true) {		// ネットワーク通信の結果、エラーが返された時
			m_StepReq = eStep.EXIT;
		} else if(m_NetRaidReward.ChkFailed() == true) {		// ネットワーク通信の結果、通信失敗した時
			m_StepReq = eStep.EXIT;
		}
	}

	/// <summary>
	/// 終了
	/// </summary>
	private void Exit(){
		// True if either request reported a raid flag; a request that was skipped or failed
		// contributes only whatever its RaidFlag holds.
		ComUser.FindCorpsActivateFg = m_NetRaidQuest.RaidFlag || m_NetRaidReward.RaidFlag;

		m_Finish = true;											// 処理終了のフラグを出す
		// Both step fields are reset here so the next ContMain call starts a fresh run.
		m_Step = eStep.INIT;				// 初期化へ戻す
		m_StepReq = eStep.INIT;
		m_CntStep = -1;
	}
}
