/// <summary>
/// Runs the serial-code flow as a step machine that ContMain drives once per frame. It loads the
/// code-input textures, builds the input screen, waits for send or back, and sends the code. It
/// then shows a result window and returns to input, or on exit fades out, releases everything and
/// requests the village HOME scene. Steps change only through m_StepReq. ContMain applies a pending
/// request at the start of the next frame and resets m_CntStep, so each step's first frame sees a
/// count of 0.
/// </summary>
public class VillageSerialCodeMain
{
	private enum eStep
	{
		LOAD_ASSET,
		INIT_START,
		CONT_INPUT,
		ACCESS_SEND,
		CONT_RESULT,
		EXIT_ALL,
		NUM
	}

	private VillageMain m_VillageMain;

	private VillageSerialCodeDisp2DMain m_Disp2DMain;

	private VillageSerialCodeNetRegist m_NetRegist;

	private eStep m_Step;

	private eStep m_StepReq;

	/// <summary>
	/// Starts at -1 so the increment in ContMain gives 0 on a step's first frame.
	/// </summary>
	private int m_CntStep = -1;

	private int m_ErrCode;

	private VillageTextureAssetLoader m_TALoader;

	public VillageSerialCodeMain(VillageMain main)
	{
		m_VillageMain = main;
		m_Disp2DMain = new VillageSerialCodeDisp2DMain();
		m_NetRegist = new VillageSerialCodeNetRegist();
		m_TALoader = new VillageTextureAssetLoader(ToString());
		m_TALoader.AddLoadLayoutTexture("code_input_pack");
		m_TALoader.AddLoadLayoutUvList("code_input_pack_uvlist");
	}

	public void ContChangeScene()
	{
		m_Disp2DMain.ContChangeScene();
		m_TALoader.EndReference();
		m_TALoader.Unload();
		m_TALoader = null;
	}

	public void ContMain()
	{
		if (m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_CntStep = -1;
		}
		Utility.AddCount(ref m_CntStep, 1);
		switch (m_Step)
		{
		case eStep.LOAD_ASSET:
			LoadAsset();
			break;
		case eStep.INIT_START:
			InitStart();
			break;
		case eStep.CONT_INPUT:
			ContCodeInput();
			break;
		case eStep.ACCESS_SEND:
			AccessSend();
			break;
		case eStep.CONT_RESULT:
			ContResult();
			break;
		case eStep.EXIT_ALL:
			ContExitWait();
			break;
		}
		// The input screen updates after every step, including frames spent in network or result
		// steps.
		m_Disp2DMain.ContMain();
	}

	private void LoadAsset()
	{
		if (m_TALoader.LoadAndReference())
		{
			m_StepReq = eStep.INIT_START;
		}
	}

	private void InitStart()
	{
		m_Disp2DMain.InitStart();
		m_StepReq = eStep.CONT_INPUT;
	}

	private void ContCodeInput()
	{
		if (m_CntStep == 0)
		{
			Fader.StartFadeIn();
		}
		// Touch stays disabled until the fade-in has finished.
		m_Disp2DMain.SetTouchEnable(Fader.ChkFadeIn());
		if (m_Disp2DMain.IsSend)
		{
			m_StepReq = eStep.ACCESS_SEND;
		}
		else if (m_Disp2DMain.IsBack)
		{
			m_StepReq = eStep.EXIT_ALL;
		}
	}

	private void AccessSend()
	{
		if (m_CntStep == 0)
		{
			m_NetRegist.Request(m_Disp2DMain.GetCode());
		}
		// Success stores 0 and a server error stores ResultCode, and both move to the result
		// window. A communication failure only raises the error page and leaves the step
		// unchanged.
		if (m_NetRegist.ChkSuccess())
		{
			m_ErrCode = 0;
			m_StepReq = eStep.CONT_RESULT;
		}
		else if (m_NetRegist.ChkError())
		{
			m_ErrCode = m_NetRegist.ResultCode;
			m_StepReq = eStep.CONT_RESULT;
		}
		else if (m_NetRegist.ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetRegist.ResultCode, m_NetRegist.ErrorMessage);
		}
		m_Disp2DMain.SetTouchEnable(enable: false);
	}

	private void ContResult()
	{
		if (m_CntStep == 0)
		{
			if (m_ErrCode == 0)
			{
				ComAlart.SetNormalSWindowClose(1232, string.Empty);
			}
			else
			{
				int i_textid = 0;
				// Maps the known server error codes to message text ids; any other code keeps text
				// id 0.
				switch (m_ErrCode)
				{
				case -21701:
					i_textid = 1228;
					break;
				case -21702:
					i_textid = 1231;
					break;
				case -21703:
					i_textid = 1230;
					break;
				case -21704:
					i_textid = 1229;
					break;
				case -21705:
					i_textid = 1233;
					break;
				}
				ComAlart.SetNormalSWindowOk(i_textid, string.Empty);
			}
			// Hides the edit field while the alert window is shown.
			m_Disp2DMain.SetCodeDisp(disp: false);
		}
		else if (!ComAlart.ChkWindowDisp())
		{
			m_Disp2DMain.ClearInputType();
			m_Disp2DMain.SetCodeDisp(disp: true);
			if (m_ErrCode == 0)
			{
				// The code is cleared only after success, so a rejected code stays in the field
				// for correction.
				m_Disp2DMain.ResetCode();
			}
			m_StepReq = eStep.CONT_INPUT;
		}
		m_Disp2DMain.SetTouchEnable(enable: false);
	}

	private void ContExitWait()
	{
		m_Disp2DMain.SetTouchEnable(enable: false);
		if (m_CntStep == 0)
		{
			Fader.StartFadeOut();
		}
		if (Fader.ChkFadeOut())
		{
			m_TALoader.EndReference();
			m_TALoader.Unload();
			m_Disp2DMain.SetFinish();
			ResourceManager.Instance.UnloadUnusedAssets();
			// Resetting the step state lets the next entry into this flow start again from loading
			// assets.
			m_Step = eStep.LOAD_ASSET;
			m_StepReq = eStep.LOAD_ASSET;
			m_CntStep = -1;
			m_ErrCode = 0;
			m_VillageMain.SetVilSceneReq(VillageMain.eVilScene.HOME);
		}
	}

	public void ContGuiMain()
	{
		m_Disp2DMain.ContGuiMain();
	}
}
