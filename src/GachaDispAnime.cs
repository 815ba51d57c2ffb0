//============================================================================================================
//!	ガチャ演出（抽選）
//!	GachaMainView が決めたガチャ（ワークの m_Need_GachaNetRequest_*）を引き、武器一覧を読み直して結果の一覧を作り、結果へ進める.
//!	リストインデックスが負の時は引き直さない（チュートリアルは結果をワークに入れてから来る）.
//------------------------------------------------------------------------------------------------------------
public class GachaDispAnime {
	//============================================================================================================
	//メンバ
	//------------------------------------------------------------------------------------------------------------
	public  const string s_MyClassName = "GachaDispAnime";
	/// <summary>
	/// Holds the draw parameters (list index, once flag, use kind, item id) and builds the result
	/// list after the draw.
	/// </summary>
	private GachaTool.GachaWorkData			m_WorkData						;
	private CallBackResultData				m_ResultData					;
	private CallBackResultData				m_ResultData_Net				;	//!< 抽選の通信結果
	private ComNetGetWeaponList				m_NetWeaponList					;	//!< 引いた後の武器一覧

	private ComDisp2DDefaultCallBack		m_CallBack						;

	/// <summary>
	/// A new step is written to m_StepReq and only takes effect at the start of the next ContMain,
	/// so each step change costs one frame.
	/// </summary>
	private eStep							m_Step							;		//!< ステップ
	private eStep							m_StepReq						;		//!< ステップ要望
	//============================================================================================================
	//構築
	//------------------------------------------------------------------------------------------------------------
	public GachaDispAnime( GachaTool.GachaWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer ) {
		m_WorkData					= a_workdata;
		m_CallBack					= a_callback;

		m_Step						= eStep.NONE;
		m_StepReq					= eStep.NONE;
		m_ResultData				= null;
		m_ResultData_Net			= null;
	}
	//============================================================================================================
	//外部へのアクセス関数
	//------------------------------------------------------------------------------------------------------------
	//!開始準備
	public void InitStart() {
	}
	//!終了
	public void SetFinish() {
	}
	//!入力切り替え（入力を受けるレイアウトはない）
	public void SetMustDisableEvent( bool a_flag ) {
	}
	//!表示スタート
	public bool DispStart( CallBackResultData a_resultdata ) {
		// Accepted only while idle; otherwise it returns false and keeps the current run's result
		// data.
		if ( m_StepReq == eStep.NONE && m_Step == eStep.NONE ) {
			m_StepReq					= eStep.STEP_LOAD;
			m_ResultData				= a_resultdata;
			m_ResultData_Net			= null;
			return true;
		}
		return false;
	}
	//!ビジー中か
	public bool IsBusy( bool a_complete_stop ) {
		// The argument does not change the result. It stays busy until Finish sets the request to
		// NONE and the next ContMain applies it.
		return !( m_StepReq == eStep.NONE && m_Step == eStep.NONE );
	}
	//============================================================================================================
	//メイン
	//------------------------------------------------------------------------------------------------------------
	//!ＧＵＩメイン
	public void ContGuiMain() {
	}
	//!メイン
	public bool ContMain( bool a_uic_flag ) {
		//ステップ要望
		if ( m_Step != m_StepReq ) {
			m_Step						= m_StepReq;
		}
		//ステップ情報が無いなら処理しない
		if ( m_Step == eStep.NONE ) {
			return	false;
		}
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch( m_Step ) {
		//抽選の通信
		case eStep.STEP_LOAD:
			// With a negative index no draw is sent, so m_ResultData_Net stays null and
			// STEP_NETWAIT finishes with true, going to the result with what the work data already
			// holds.
			if ( m_WorkData.m_Need_GachaNetRequest_Data_ListIndex >= 0 ) {
				m_ResultData_Net		= new CallBackResultData();
				m_CallBack.Req_GachaNet_WeaponGacha(
					m_ResultData_Net,
					m_WorkData,
					m_WorkData.m_Need_GachaNetRequest_Data_ListIndex,
					m_WorkData.m_Need_GachaNetRequest_IsOnce,
					m_WorkData.m_Need_GachaNetRequest_UseKind,
					m_WorkData.m_Need_GachaNetRequest_ItemID
				);
			}
			m_StepReq					= eStep.STEP_NETWAIT;
			break;
		//通信待ち：引けたら持ち物を読み直し、引けなければ戻る
		case eStep.STEP_NETWAIT:
			if ( m_CallBack.IsBusy_Net() ) {
				break;
			}
			// Only a successful draw reloads the weapon list.
			if ( m_ResultData_Net != null && m_ResultData_Net.issuccess ) {
				m_NetWeaponList			= new ComNetGetWeaponList();
				m_NetWeaponList.Request();
				m_StepReq				= eStep.STEP_DATAWAIT;
				break;
			}
			// True only when no draw was sent. A failed draw gives false, so the caller is not
			// sent to the result screen.
			Finish( m_ResultData_Net == null );
			break;
		//武器一覧の読み直し待ち：引いた武器を結果の一覧に入れて結果へ
		case eStep.STEP_DATAWAIT:
			if ( m_NetWeaponList.ChkSuccess() ) {
				// The result screen is chosen only when MakeRecvList returns true.
				Finish( m_WorkData.MakeRecvList() );
			} else if ( m_NetWeaponList.ChkFailed() || m_NetWeaponList.ChkError() ) {
				Finish( false );
			}
			break;
		}

		//ネットワーク巡回管理
		m_CallBack.ContNetMain();

		return	true;
	}
	//!終わり：結果へ進めるか
	private void Finish( bool a_result ) {
		if ( m_ResultData != null ) {
			// The caller's result is marked successful with no message whether or not the draw
			// worked. Only scenechange tells the cases apart: it is set to Gacha_Result only when
			// a_result holds and no error page is pending.
			m_ResultData.issuccess	= true;
			m_ResultData.message	= CallBackResultData.eMessage.None;
			if ( a_result && !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
				m_ResultData.scenechange	= CallBackResultData.eSceneChange.Gacha_Result;
			}
		}
		m_ResultData_Net			= null;
		// Goes back to idle on the next ContMain, after which DispStart is accepted again.
		m_StepReq					= eStep.NONE;
	}
	//============================================================================================================
	//内部定義
	//------------------------------------------------------------------------------------------------------------
	//!ステップ
	private enum eStep {
		NONE					,
		STEP_LOAD				,	//!< 抽選の通信
		STEP_NETWAIT			,	//!< 通信待ち
		STEP_DATAWAIT			,	//!< 武器一覧の読み直し待ち
		NUM						,	//!< 最大
	}
	//============================================================================================================
}
