/*
 * Drives the tutorial intro as a per-frame state machine: ContMain is called once per update, runs
 * one eMainStep and returns 1 when the battle scene should follow, 2 for the village scene and 0
 * otherwise. Steps change only through m_MainStepReq, which takes effect at the start of the next
 * call and resets m_CntMainStep, so a step's first tick can start a drama or a network request
 * once and later ticks poll it. A load sub-state prepares the drama and BGM, dramas play from
 * m_DramaList, and name input, login and user data creation hand off to their own objects.
 * ContChangeScene comes last, since it drops most references.
 */
using UnityEngine;

/// <summary>
/// チュートリアルイントロシーンのメイン.
/// </summary>
public class TutorialIntroMain
{
	private TutorialNameInputMain m_NameInputMain = null;
	private TitleDisp2DNameInput m_Disp2DNameInput = null;
	private TutorialIntroLoad m_Load = null;

	private TutorialSoundMain m_Sound = null;

	private TitleNetLoginStart  m_NetLoginStart = null;
	private TitleNetDorbetorLogin   m_NetDorbetorLogin = null;
	private TitleNetCreateGameData m_NetCreateGameData = null;

	/// <summary>
	/// Member order matters: several steps advance with m_MainStep + 1, and the BGM check in
	/// ContMain compares numeric values, so inserting or reordering members changes both.
	/// </summary>
	public enum eMainStep
	{
		INIT_START = 0,		///< 開始待ち.
		WAIT_LOAD_START,	///< ロード待ち.
		WAIT_INTRO1,		///< バトルシーンで再生するドラマ.
		SET_BATTLE_SCENE,	///< バトルシーンへ移動.

		WAIT_LOAD_START2,	///< ロード待ち.
		WAIT_INTRO4,		///< ドラマ再生.
		CONT_INPUT_NAME,	///< 名前入力開始待ち.
		ACCESS_LOGIN,		///< ログイン.
		ACCESS_CREATE_USER_DATA, ///< ユーザーデータ作成.
		WAIT_INTRO5,
		SET_VILLAGE_SCENE,	///< 村シーンへ移動.

		NUM,
	};

	private eMainStep m_MainStep = eMainStep.INIT_START;	//!< 状態遷移.
	/// <summary>
	/// Applied only at the top of the next ContMain, so a change made during a tick never runs
	/// another step in that same tick.
	/// </summary>
	private eMainStep m_MainStepReq = eMainStep.INIT_START;	//!< 状態遷移要求.
	/// <summary>
	/// Reset to -1 on each step change, so the step's first tick is the one where the == 0 checks
	/// fire.
	/// </summary>
	private int m_CntMainStep = -1;	//!< 状態遷移カウンタ.

	//リソースパック
	private string[] m_DramaList = new string[]{
		"01_01_010",
		"01_01_020",
		"01_01_030",
		"01_01_050",
		"01_01_060",
		"01_01_080",
	};
	public TutorialIntroMain()
	{
		m_NameInputMain = new TutorialNameInputMain();
		m_Disp2DNameInput = new TitleDisp2DNameInput(null);
		m_Load = new TutorialIntroLoad(this);
		m_Sound = new TutorialSoundMain();

		m_NetLoginStart = new TitleNetLoginStart();
		m_NetDorbetorLogin = new TitleNetDorbetorLogin();
		m_NetCreateGameData = new TitleNetCreateGameData();
	}
	public eMainStep MainStep
	{
		get
		{
			return m_MainStep;
		}

	}

	/// <summary>
	/// Lets the name input, its 2D display and the loader release their own state first, then drops
	/// the references; the null checks on m_Sound and m_NameInputMain in ContMain and ContGuiMain
	/// keep later calls from failing on those two.
	/// </summary>
	public void ContChangeScene()
	{
		m_NameInputMain.ContChangeScene();
		m_Disp2DNameInput.ContChangeScene();
		m_Load.ContChangeScene();
		m_Disp2DNameInput = null;

		m_NetDorbetorLogin = null;
		
		m_NameInputMain = null;

		m_Load = null;
		m_Sound = null;
	}

	/// <summary>
	/// 遷移画面IDを返却する : 返却しない場合は 0 ：遷移なしを返却.
	/// </summary>
	public int ContMain()
	{
		// Example: a request for WAIT_INTRO1 set on the previous tick makes this tick run
		// WAIT_INTRO1 with the counter at 0.
		if (m_MainStep != m_MainStepReq)
		{
			m_MainStep = m_MainStepReq;
			m_CntMainStep = -1;
		}
		Utility.AddCount(ref m_CntMainStep, 1);

		switch (m_MainStep)
		{
			case eMainStep.INIT_START:	ContInitStart();	break;
			case eMainStep.WAIT_LOAD_START:
			// Both load steps share ContWaitLoadStart; its own m_LoadStep decides which step
			// follows.
			case eMainStep.WAIT_LOAD_START2:	ContWaitLoadStart();break;
			case eMainStep.WAIT_INTRO1:
				if (ContWaitIntro1())
				{
					// Relies on enum order: WAIT_INTRO1 + 1 is SET_BATTLE_SCENE.
					m_MainStepReq = (eMainStep)(m_MainStep + 1);
				}
				break;
			case eMainStep.SET_BATTLE_SCENE:
				if (m_Sound != null)
				{
					m_Sound.SetFinish();
				}
				// ContSetBattleScene always reports true, so this step returns 1 on its first
				// tick, after the sound has been finished.
				if( ContSetBattleScene())
				{
					return 1;
				}
				break;
			case eMainStep.WAIT_INTRO4:
				if (ContWaitIntro4())
				{
					m_MainStepReq = (eMainStep)(m_MainStep + 1);
				}
				break;
			case eMainStep.CONT_INPUT_NAME:
				if (m_NameInputMain != null && m_NameInputMain.ContMain())
				{
					m_MainStepReq = eMainStep.ACCESS_LOGIN;
				}
				break;
			case eMainStep.ACCESS_LOGIN:
				// A non-empty first entry in ComUser.WebPlayerString skips the login request and
				// moves straight on; the same test skips user data creation below.
				if (ComUser.WebPlayerString[0] != string.Empty)
				{
					m_MainStepReq = (eMainStep)(m_MainStep + 1);
				}
				else
				{
					// ContAccessLogin returns false both while waiting and after showing an error
					// page, so the step advances only on success.
					if (ContAccessLogin())
					{
						m_MainStepReq = (eMainStep)(m_MainStep + 1);
					}
				}
				break;

			case eMainStep.ACCESS_CREATE_USER_DATA:
				if (ComUser.WebPlayerString[0] != string.Empty)
				{
					m_MainStepReq = (eMainStep)(m_MainStep + 1);
				}
				else
				{
					if (ContAccessCreateUserData())
					{
						m_MainStepReq = (eMainStep)(m_MainStep + 1);
					}
				}
				break;
			case eMainStep.WAIT_INTRO5:
				if (ContWaitIntro5())
				{
					m_MainStepReq = (eMainStep)(m_MainStep + 1);
				}
				break;
			case eMainStep.SET_VILLAGE_SCENE:
				if (m_Sound != null)
				{
					m_Sound.SetFinish();
				}
				if (ContSetVillageScene())
				{
					return 2;
				}
				break;
		}

		//BGMの再生コントロール(村での再生が入らないように入れている)
		if (((int)m_MainStep > (int)eMainStep.WAIT_LOAD_START)
			&& (m_MainStep != eMainStep.SET_VILLAGE_SCENE)
			&& (m_Sound != null))
		{
			// Runs after the step's own work, from WAIT_INTRO1 onward including WAIT_LOAD_START2,
			// but not in the first load step nor the village step, where SetFinish has just been
			// called.
			m_Sound.ContBgmMain();
		}

		return 0;		//遷移なし.
	}

	//============================================

	/// <summary>
	/// 状態遷移を要求する.
	/// </summary>
	/// <param name="step">次の状態</param>
	private void SetMainStepReq(eMainStep step)
	{
		m_MainStepReq = step;
	}

	private void ContInitStart()
	{
		SetMainStepReq(eMainStep.WAIT_LOAD_START);
	}

	private enum eLoadStep
	{
		INIT_START = 0,
		INIT_DRAMA,
		WAIT_DRAMA,
		WAIT_BGM,
		FINISH,

		NUM,
	};
	private eLoadStep m_LoadStep = eLoadStep.INIT_START;	//!< 状態遷移.
	
	/// <summary>
	/// ロード待ち
	/// </summary>
	private void ContWaitLoadStart()
	{
		// Advances one load sub-step per call: reset the drama manager, wait for drama init,
		// prepare the BGM, then pick the next main step; m_Sound.InitStart runs exactly once per
		// pass, on either BGM branch.
		switch (m_LoadStep)
		{
			case eLoadStep.INIT_START:
				m_LoadStep = eLoadStep.INIT_DRAMA;
				break;
			case eLoadStep.INIT_DRAMA:
				ComUpdate.Instance.ResetDramaManager(true);
				m_LoadStep = eLoadStep.WAIT_DRAMA;
				break;
			case eLoadStep.WAIT_DRAMA:
				if (ComDrama.IsInitEnd())
				{
					m_LoadStep = eLoadStep.WAIT_BGM;
				}
				break;
			case eLoadStep.WAIT_BGM:
				// With BGM volume at zero or below, loading is skipped but InitStart still runs,
				// so the drama sound hooks are set either way.
				if (ComOption.GetVolBgmPer() <= 0.0f)
				{
					m_Sound.InitStart();
					m_LoadStep = eLoadStep.FINISH;
				}
				else
				{
					if (m_Sound.ContBgmLoad())
					{
						m_Sound.InitStart();
						m_LoadStep = eLoadStep.FINISH;
					}
				}
				break;
			case eLoadStep.FINISH:
				// Reset so the next load step runs the whole sub-sequence again.
				m_LoadStep = eLoadStep.INIT_START;
				// A cleared tutorial battle jumps to WAIT_INTRO4; otherwise the next step follows,
				// WAIT_INTRO1 from WAIT_LOAD_START or WAIT_INTRO4 from WAIT_LOAD_START2.
				if (ComBattle.TutoBattleClearFg)
				{
					SetMainStepReq(eMainStep.WAIT_INTRO4);
				}
				else
				{
					SetMainStepReq((eMainStep)(m_MainStep + 1));
				}
				break;
		}
	}
	

	/// <summary>
	/// 次のシーンをバトルに設定して返却する.
	/// </summary>
	private bool ContSetBattleScene()
	{
		if (m_CntMainStep == 0)
		{
		}
		// Marks the coming battle as TUTORIAL before ContMain returns 1.
		ComBattle.BattleType = ComBattle.eBattleType.TUTORIAL;
		return true;
	}

	/// <summary>
	/// 次のシーンを村に設定して返却する.
	/// </summary>
	private bool ContSetVillageScene()
	{
		if (m_CntMainStep == 0)
		{
		}
		return true;
	}

	//ドラマ******************
	private bool ContWaitIntro1()
	{
		// Starts the first drama once, on the step's first tick.
		if (m_CntMainStep == 0)
		{
			ComDrama.DramaStart(m_DramaList[0], true, null, Render2DManager.eLayer.CEN_TOP);
		}
		// While the drama sleeps, the Animator on the object named Main Camera is enabled and the
		// drama woken; this needs that object and component to exist.
		if(ComDrama.IsDramaSleep())
		{
			GameObject obj = GameObject.Find("Main Camera");
			var anim = obj.GetComponent<Animator>();
			anim.enabled = true;
			ComDrama.DramaWakeup();
		}

		// Resets the drama once it ends, before the next step starts another.
		if (ComDrama.IsDramaPlayEnd())
		{
			ComDrama.DramaReset();
			return true;
		}
		return false;
	}

	/// <summary>
	/// (ユーザー作成済み再訪問)ドラマ再生
	/// </summary>
	private bool ContWaitIntro4()
	{
		if (m_CntMainStep == 0)
		{
			// Index 4 of m_DramaList, reached from a load step either after a cleared battle or
			// from WAIT_LOAD_START2.
			ComDrama.DramaStart(m_DramaList[4], true, null, Render2DManager.eLayer.CEN_TOP);
		}
		if (ComDrama.IsDramaPlayEnd())
		{
			ComDrama.DramaReset();
			return true;
		}
		return false;
	}

	/// <summary>
	/// (ユーザー作成済み)ドラマ再生待ち
	/// </summary>
	/// <returns></returns>
	private bool ContWaitIntro5()
	{
		if (m_CntMainStep == 0)
		{
			// Index 5, played after user data is handled and before the village step.
			ComDrama.DramaStart(m_DramaList[5], true, null, Render2DManager.eLayer.CEN_TOP);
		}
		if (ComDrama.IsDramaPlayEnd())
		{
			ComDrama.DramaReset();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same request-and-poll pattern as ContAccessLogin, but also sets ComUser.DorbetorLoginFg on
	/// success.
	/// </summary>
	private bool ContAccessDorbetorLogin()
	{
		if (m_CntMainStep == 0)
		{
			m_NetDorbetorLogin.Request();
		}
		if (m_NetDorbetorLogin.ChkSuccess())
		{
			ComUser.DorbetorLoginFg = true;
			MessageManager.Instance.ReplaceKeyword = "{%プレイヤーネーム%}";
			MessageManager.Instance.ReplaceWord = ComUser.UserName;
			return true;
		}
		else if (m_NetDorbetorLogin.ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetDorbetorLogin.ResultCode, m_NetDorbetorLogin.ErrorMessage);
			return false;
		}
		else if (m_NetDorbetorLogin.ChkError())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetDorbetorLogin.ResultCode, m_NetDorbetorLogin.ErrorMessage);
			return false;
		}
		return false;
	}

	/// <summary>
	/// Sends the request only on the step's first tick and polls afterwards; failure and error both
	/// open the error page and return false, and since no new request is sent the step keeps
	/// waiting.
	/// </summary>
	private bool ContAccessLogin()
	{
		if (m_CntMainStep == 0)
		{
			m_NetLoginStart.Request();
		}
		if (m_NetLoginStart.ChkSuccess())
		{
			// Registers the user name as the replacement for the player-name placeholder in later
			// messages.
			MessageManager.Instance.ReplaceKeyword = "{%プレイヤーネーム%}";
			MessageManager.Instance.ReplaceWord = ComUser.UserName;
			return true;
		}
		else if (m_NetLoginStart.ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoginStart.ResultCode, m_NetLoginStart.ErrorMessage);
			return false;
		}
		else if (m_NetLoginStart.ChkError())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoginStart.ResultCode, m_NetLoginStart.ErrorMessage);
			return false;
		}
		return false;
	}

	private bool ContAccessCreateUserData()
	{
		// When no user data creation is requested, the step succeeds at once without any request.
		if (ComUser.CreateUserDataReq == false)
		{
			return true;
		}
		if (m_CntMainStep == 0)
		{
			m_NetCreateGameData.Request();
		}
		if (m_NetCreateGameData.ChkSuccess())
		{
			return true;
		}
		else if (m_NetCreateGameData.ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCreateGameData.ResultCode, m_NetCreateGameData.ErrorMessage);
			return false;
		}
		else if (m_NetCreateGameData.ChkError())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCreateGameData.ResultCode, m_NetCreateGameData.ErrorMessage);
			return false;
		}
		return false;
	}

	/// <summary>
	/// ＧＵＩの描画.
	/// </summary>
	public void ContGuiMain()
	{
		// Only the name input step draws GUI; other steps draw nothing here.
		switch (m_MainStep)
		{
			case eMainStep.CONT_INPUT_NAME:
				if (m_NameInputMain != null)
				{
					m_NameInputMain.ContGuiMain();
				}
				break;
		}
	}

	/// <summary>
	/// デバッグメニューのＧＵＩを表示.
	/// </summary>
	public void ContDebugGuiMenuMain()
	{
	}
}
