/*
 * Runs the name entry flow as its own per-frame state machine, driven by TutorialIntroMain while
 * it is in its name input step. Each ContMain call applies a pending step, runs it, then updates
 * the 2D display. The flow waits for the display's name flag, registers the name and creates game
 * data on the server, waits for the display's end flag, and returns true once FINISH is reached.
 */
using UnityEngine;


/// <summary>
/// チュートリアル名前入力のメイン.
/// </summary>
public class TutorialNameInputMain
{
	private TutorialDisp2DNameInput m_Disp2DNameInput = null;
	private TitleNetRegistUserName m_NetRegistUserName = null;
	private TitleNetCreateGameData m_NetCreateGameData = null;

	/// <summary>
	/// Steps advance by m_MainStep + 1, so member order is the order of the flow.
	/// </summary>
	public enum eMainStep
	{
		INIT_START = 0,					///< 開始.
		WAIT_INPUT_NAME,				///< 名前入力待ち.
		WAIT_ACCESS_SEND_NAME,			///< 名前送信待ち.
		WAIT_ACCESS_CREATE_DATA,		///< ゲームデータ作成待ち.
		WAIT_COMPLETE,					///< 画面表示終了待ち.
		FINISH,							///< 終了.
		
		NUM,
	};
	
	private eMainStep m_MainStep = eMainStep.INIT_START;	//!< 状態遷移.
	private eMainStep m_MainStepReq = eMainStep.INIT_START;	//!< 状態遷移要求.
	private int m_CntMainStep = -1;							//!< 状態遷移カウンタ.
		
	
	public TutorialNameInputMain()
	{
		// The display receives this instance, and its InputNameFg and EndFg flags gate the input
		// and completion steps.
		m_Disp2DNameInput = new TutorialDisp2DNameInput(this);
		m_NetRegistUserName = new TitleNetRegistUserName();
		m_NetCreateGameData = new TitleNetCreateGameData();
	}
	
	public eMainStep MainStep
	{
		get
		{
			return m_MainStep;
		}
	}
	
	public int CntMainStep
	{
		get
		{
			return m_CntMainStep;
		}
	}
	
	/// <summary>
	/// Lets the display release its state before dropping references; ContMain and ContGuiMain use
	/// m_Disp2DNameInput without a null check, so they must not be called afterwards.
	/// </summary>
	public void ContChangeScene()
	{
		m_Disp2DNameInput.ContChangeScene();
		m_NetCreateGameData = null;
		m_NetRegistUserName = null;
		
		m_Disp2DNameInput = null;
	}
	
	//============================================

	private void InitStart()
	{
		m_MainStepReq = (eMainStep)(m_MainStep + 1);
	}

	private void ContWaitInputName()
	{
		if (m_CntMainStep == 0)
		{
		}
		if (m_Disp2DNameInput.InputNameFg)
		{
			m_MainStepReq = (eMainStep)(m_MainStep + 1);
		}
	}

	private void ContWaitComplete()
	{
		if (m_CntMainStep == 0)
		{
		}
		if (m_Disp2DNameInput.EndFg)
		{
			m_MainStepReq = (eMainStep)(m_MainStep + 1);
		}
	}


	private void ContWaitAccessSendName()
	{
		if (m_CntMainStep == 0)
		{
			// Request only on the first tick; later ticks poll. On failure or error the error page
			// opens and the step neither advances nor sends again.
			m_NetRegistUserName.Request();
		}

		if (m_NetRegistUserName.ChkSuccess())
		{
			MessageManager.Instance.ReplaceKeyword = "{%プレイヤーネーム%}";
			MessageManager.Instance.ReplaceWord = ComUser.UserName;
			m_MainStepReq = (eMainStep)(m_MainStep + 1);
		}
		else if (m_NetRegistUserName.ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetRegistUserName.ResultCode, m_NetRegistUserName.ErrorMessage);
		}
		else if (m_NetRegistUserName.ChkError())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetRegistUserName.ResultCode, m_NetRegistUserName.ErrorMessage);
		}
	}

	private void ContWaitAccessCreateData()
	{
		if (m_CntMainStep == 0)
		{
			m_NetCreateGameData.Request();
		}

		if (m_NetCreateGameData.ChkSuccess())
		{
			m_MainStepReq = (eMainStep)(m_MainStep + 1);
		}
		else if (m_NetCreateGameData.ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCreateGameData.ResultCode, m_NetCreateGameData.ErrorMessage);
		}
		else if (m_NetCreateGameData.ChkError())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCreateGameData.ResultCode, m_NetCreateGameData.ErrorMessage);
		}
	}

	/// <summary>
	/// メイン.
	/// </summary>
	public bool ContMain()
	{
		if (m_MainStep != m_MainStepReq)
		{
			m_MainStep = m_MainStepReq;
			m_CntMainStep = -1;
		}
		Utility.AddCount(ref m_CntMainStep, 1);

		switch (m_MainStep)
		{
			case eMainStep.INIT_START:				InitStart();				break;

			case eMainStep.WAIT_INPUT_NAME:			ContWaitInputName();		break;
			case eMainStep.WAIT_ACCESS_SEND_NAME:	ContWaitAccessSendName();	break;
			case eMainStep.WAIT_ACCESS_CREATE_DATA:	ContWaitAccessCreateData();	break;
			case eMainStep.WAIT_COMPLETE:			ContWaitComplete();			break;
			// Returns before updating the display, so the display's ContMain stops running once
			// the flow has finished.
			case eMainStep.FINISH:
				return true;

			default:
				break;
		}
		m_Disp2DNameInput.ContMain();
		
		return false;
	}
	
	
	/// <summary>
	/// ＧＵＩの描画.
	/// </summary>
	public void ContGuiMain()
	{
		m_Disp2DNameInput.ContGuiMain();
	}
}
