/// <summary>
/// Runs a per-frame state machine that takes the user through linking a Twitter or Facebook account
/// from a village screen and reports the outcome in an alert window. ContMain is called once per
/// tick: it applies any pending step request, runs that step's handler, then keeps map input, zoom
/// and touch blocked. Step handlers, and the SNS callbacks through the Twitter and Facebook
/// sub-steps, only write request fields, so each change takes effect on the next tick. Call
/// StartSendMode before ContMain for send mode, and poll IsFinish to know when Exit has run.
/// </summary>
public class VillageSnsLinkMain
{
	/// <summary>
	/// Both link displays are created on the CEN_TOP layer and share the village's touch manager.
	/// </summary>
	public VillageSnsLinkMain(VillageMain main)
	{
		this.m_Main = main;
		this.m_Disp2DLinkTop = new VillageSnsDisp2DLinkTop(this.m_Main.TouchMgr, Render2DManager.eLayer.CEN_TOP);
		this.m_Disp2DLink = new VillageSnsDisp2DLink(this.m_Main.TouchMgr, Render2DManager.eLayer.CEN_TOP);
	}

	/// <summary>
	/// Forwards the scene change to both displays and drops them; ContMain must not run afterwards,
	/// because ContLinkTop would dereference the null top display.
	/// </summary>
	public void ContChangeScene()
	{
		this.m_Disp2DLink.ContChangeScene();
		this.m_Disp2DLink = null;
		this.m_Disp2DLinkTop.ContChangeScene();
		this.m_Disp2DLinkTop = null;
	}

	/// <summary>
	/// Restarts the flow at INIT with send mode on; the -1 counter lets the first tick of INIT see
	/// 0.
	/// </summary>
	public void StartSendMode()
	{
		this.m_Step = VillageSnsLinkMain.eStep.INIT;
		this.m_StepReq = VillageSnsLinkMain.eStep.INIT;
		this.m_CntStep = -1;
		this.m_SendModeFlag = true;
		this.m_FinishFlag = false;
	}

	public void ContMain()
	{
		// A step request is applied here, at the start of the next tick, and the counter is reset
		// so the new step's handler sees 0 on its first tick.
		if (this.m_Step != this.m_StepReq)
		{
			this.m_Step = this.m_StepReq;
			this.m_CntStep = -1;
		}
		// The handlers treat m_CntStep == 0 as their one-time setup tick and later values as
		// polling ticks.
		Utility.AddCount(ref this.m_CntStep, 1);
		switch (this.m_Step)
		{
		case VillageSnsLinkMain.eStep.INIT:
			this.Init();
			break;
		case VillageSnsLinkMain.eStep.CONT_LINK_TOP:
			this.ContLinkTop();
			break;
		case VillageSnsLinkMain.eStep.CONT_LINK_TWITTER:
			this.ContLinkTwitter();
			break;
		case VillageSnsLinkMain.eStep.CONT_LINK_FACEBOOK:
			this.ContLinkFacebook();
			break;
		case VillageSnsLinkMain.eStep.CONT_SUCCESS:
			this.ContSuccess();
			break;
		case VillageSnsLinkMain.eStep.CONT_FAILED:
			this.ContFailed();
			break;
		case VillageSnsLinkMain.eStep.EXIT:
			this.Exit();
			break;
		}
		// Runs after every step, Exit included, so the map stays locked for as long as the caller
		// keeps ticking this flow.
		this.m_Main.MapModel.ForbidInput = true;
		this.m_Main.MapModel.ForbidZoom = true;
		this.m_Main.MapMain.MapDisp2D.ForbidTouch = true;
		this.m_Main.MapMain.MapDisp2D.ContMain(true);
	}

	/// <summary>
	/// Clears the finish flag and moves straight to the top menu on the next tick.
	/// </summary>
	private void Init()
	{
		if (this.m_SendModeFlag)
		{
			ComDisp2DAlart.SetLayer(Render2DManager.eLayer.CEN_TOP);
		}
		this.m_FinishFlag = false;
		this.m_StepReq = VillageSnsLinkMain.eStep.CONT_LINK_TOP;
	}

	private void ContLinkTop()
	{
		// The first tick opens the top window; later ticks poll it for a button press.
		if (this.m_CntStep == 0)
		{
			this.m_Disp2DLinkTop.InitStart();
			this.m_Disp2DLinkTop.ShowWindow(true);
		}
		else
		{
			// Refreshed on every polling tick so the window shows the current login and token
			// state of both services.
			this.m_Disp2DLinkTop.SetRegistState(RalvevanFacebook.Instance.IsLogIn(), RalvevanTwitter.Instance.IsAvailableAccessToken());
			if (this.m_Disp2DLinkTop.IsClose)
			{
				switch (this.m_Disp2DLinkTop.Button)
				{
				case VillageSnsDisp2DLinkTop.eButton.TWITTER:
					this.m_RegType = VillageSnsLinkMain.eType.TWITTER;
					this.m_StepReq = VillageSnsLinkMain.eStep.CONT_LINK_TWITTER;
					break;
				case VillageSnsDisp2DLinkTop.eButton.FACEBOOK:
					this.m_RegType = VillageSnsLinkMain.eType.FACEBOOK;
					this.m_StepReq = VillageSnsLinkMain.eStep.CONT_LINK_FACEBOOK;
					break;
				case VillageSnsDisp2DLinkTop.eButton.CLOSE:
					this.m_StepReq = VillageSnsLinkMain.eStep.EXIT;
					break;
				}
				// Marks the window finished once its pressed button has been turned into a step
				// request.
				this.m_Disp2DLinkTop.SetFinish();
			}
		}
		this.m_Disp2DLinkTop.ContMain();
	}

	/// <summary>
	/// Twitter linking runs its own sub-step pair, m_TwStep and m_TwStepReq, which are set up on
	/// the first tick and advanced on later ticks by this method and by the two Twitter callbacks.
	/// </summary>
	private void ContLinkTwitter()
	{
		if (this.m_CntStep == 0)
		{
			this.m_TwStepReq = VillageSnsLinkMain.eTwStep.AUTHO;
			this.m_TwStep = VillageSnsLinkMain.eTwStep.AUTHO;
			this.m_CntWait = 0;
		}
		else
		{
			if (this.m_TwStep != this.m_TwStepReq)
			{
				this.m_TwStep = this.m_TwStepReq;
			}
			VillageSnsLinkMain.eTwStep twStep = this.m_TwStep;
			switch (twStep)
			{
			case VillageSnsLinkMain.eTwStep.AUTHO:
			{
				// If StartAuthorize returns false, the flow ends in FAILED.
				if (RalvevanTwitter.Instance.StartAuthorize(new RalvevanTwitter.onVerifier(this.OnTwitterVerifier)))
				{
					// Off the phone, a text-input alert asks for a PIN code, which is passed to
					// SetPINCode; on the phone, the flow goes straight to waiting for the verifier
					// callback.
					if (!AppEnv.ChkPhone())
					{
						ComAlart.SetInputTextSWindow(false);
						ComAlart.SetHeaderText(0, new object[]
						{
							"PINコード入力"
						});
						this.m_TwStepReq = VillageSnsLinkMain.eTwStep.INPUT_PIN;
					}
					else
					{
						this.m_TwStepReq = VillageSnsLinkMain.eTwStep.WAIT_AUTHO;
					}
				}
				else
				{
					this.m_TwStepReq = VillageSnsLinkMain.eTwStep.FAILED;
				}
				break;
			}
			case VillageSnsLinkMain.eTwStep.INPUT_PIN:
				if (!ComAlart.ChkWindowDisp())
				{
					switch (ComAlart.GetInputButton())
					{
					case ComAlart.eButton.OK:
						this.m_TwStepReq = VillageSnsLinkMain.eTwStep.WAIT_AUTHO;
						RalvevanTwitter.Instance.SetPINCode(ComAlart.GetInputText());
						break;
					case ComAlart.eButton.CLOSE:
						this.m_TwStepReq = VillageSnsLinkMain.eTwStep.CANCEL;
						break;
					}
				}
				break;
			case VillageSnsLinkMain.eTwStep.WAIT_AUTHO:
				// m_CntWait was reset on the first tick, so the 150th polling tick here cancels
				// verification and reports a timeout.
				if (this.ChkTimeout(150f))
				{
					RalvevanTwitter.Instance.CancelVerifying();
					this.m_TwStepReq = VillageSnsLinkMain.eTwStep.TIMEOUT;
				}
				else
				{
					ComDispIcon.Instance.SetDispConnectReq();
				}
				break;
			// Reached through OnTwitterVerifier reporting 2; the token request is sent exactly
			// once, and its callback then picks the next sub-step.
			case VillageSnsLinkMain.eTwStep.TOKEN:
				RalvevanTwitter.Instance.StartAccessToken(new RalvevanTwitter.onAToken(this.OnTwitterAToken));
				this.m_TwStepReq = VillageSnsLinkMain.eTwStep.WAIT_TOKEN;
				this.m_CntWait = 0;
				break;
			// WAIT_TOKEN has no timeout check; it stays here until OnTwitterAToken sets a new
			// request.
			case VillageSnsLinkMain.eTwStep.WAIT_TOKEN:
				ComDispIcon.Instance.SetDispConnectReq();
				break;
			case VillageSnsLinkMain.eTwStep.SUCCESS:
				this.m_StepReq = VillageSnsLinkMain.eStep.CONT_SUCCESS;
				break;
			case VillageSnsLinkMain.eTwStep.FAILED:
				this.m_FailedMsg = 1293;
				this.m_StepReq = VillageSnsLinkMain.eStep.CONT_FAILED;
				break;
			case VillageSnsLinkMain.eTwStep.TIMEOUT:
				this.m_FailedMsg = 1301;
				this.m_StepReq = VillageSnsLinkMain.eStep.CONT_FAILED;
				break;
			case VillageSnsLinkMain.eTwStep.CANCEL:
				this.m_StepReq = VillageSnsLinkMain.eStep.CONT_LINK_TOP;
				break;
			}
		}
	}

	/// <summary>
	/// Maps verifier results onto Twitter sub-step requests: -3 is cancel, -2 timeout, -1 failure
	/// and 2 go to TOKEN. Any other value, including 0 and 1, leaves the current request unchanged.
	/// </summary>
	private void OnTwitterVerifier(int result)
	{
		switch (result)
		{
		case -3:
			this.m_TwStepReq = VillageSnsLinkMain.eTwStep.CANCEL;
			break;
		case -2:
			this.m_TwStepReq = VillageSnsLinkMain.eTwStep.TIMEOUT;
			break;
		case -1:
			this.m_TwStepReq = VillageSnsLinkMain.eTwStep.FAILED;
			break;
		case 0:
			break;
		case 1:
			break;
		case 2:
			this.m_TwStepReq = VillageSnsLinkMain.eTwStep.TOKEN;
			break;
		}
	}

	/// <summary>
	/// Same mapping for the access-token result, where 2 means success; 0, 1 and unlisted values
	/// leave the request unchanged.
	/// </summary>
	private void OnTwitterAToken(int result)
	{
		switch (result)
		{
		case -2:
			this.m_TwStepReq = VillageSnsLinkMain.eTwStep.TIMEOUT;
			break;
		case -1:
			this.m_TwStepReq = VillageSnsLinkMain.eTwStep.FAILED;
			break;
		case 0:
			break;
		case 1:
			break;
		case 2:
			this.m_TwStepReq = VillageSnsLinkMain.eTwStep.SUCCESS;
			break;
		}
	}

	/// <summary>
	/// Pre-increments m_CntWait on each call; after a reset to 0, calls 1 to 149 return false and
	/// the 150th returns true.
	/// </summary>
	private bool ChkTimeout(float frame)
	{
		return (float)(++this.m_CntWait) >= frame;
	}

	/// <summary>
	/// Login starts on the first tick, and OnFacebookLogIn reports the outcome through m_FbStep.
	/// </summary>
	private void ContLinkFacebook()
	{
		if (this.m_CntStep == 0)
		{
			RalvevanFacebook.Instance.StartLogIn(new RalvevanFacebook.onLogIn(this.OnFacebookLogIn));
			this.m_FbStep = VillageSnsLinkMain.eFbStep.NONE;
			this.m_CntWait = 0;
		}
		else if (AppEnv.ChkPhone())
		{
			// SUCCESS also needs IsLogIn to be true; until it is, the step keeps waiting and the
			// timeout is no longer checked.
			if (this.m_FbStep == VillageSnsLinkMain.eFbStep.SUCCESS)
			{
				if (RalvevanFacebook.Instance.IsLogIn())
				{
					this.m_StepReq = VillageSnsLinkMain.eStep.CONT_SUCCESS;
				}
			}
			else if (this.m_FbStep == VillageSnsLinkMain.eFbStep.FAILED)
			{
				this.m_FailedMsg = 1293;
				this.m_StepReq = VillageSnsLinkMain.eStep.CONT_FAILED;
			}
			else if (this.m_FbStep == VillageSnsLinkMain.eFbStep.CANCEL)
			{
				this.m_StepReq = VillageSnsLinkMain.eStep.CONT_LINK_TOP;
			}
			else if (this.ChkTimeout(150f))
			{
				RalvevanFacebook.Instance.CancelVerifying();
				this.m_FailedMsg = 1301;
				this.m_StepReq = VillageSnsLinkMain.eStep.CONT_FAILED;
			}
			else
			{
				ComDispIcon.Instance.SetDispConnectReq();
			}
		}
		else
		{
			// Off the phone, the step returns to the top menu on the second tick without reading
			// the login result.
			this.m_StepReq = VillageSnsLinkMain.eStep.CONT_LINK_TOP;
		}
	}

	/// <summary>
	/// Results other than 1, -1 and -2 leave m_FbStep at NONE, so the phone path keeps counting
	/// toward its timeout.
	/// </summary>
	private void OnFacebookLogIn(int result)
	{
		switch (result)
		{
		case 1:
			this.m_FbStep = VillageSnsLinkMain.eFbStep.SUCCESS;
			break;
		case -1:
			this.m_FbStep = VillageSnsLinkMain.eFbStep.FAILED;
			break;
		case -2:
			this.m_FbStep = VillageSnsLinkMain.eFbStep.CANCEL;
			break;
		}
	}

	private void ContSuccess()
	{
		if (this.m_CntStep == 0)
		{
			int mesCode = 1291;
			// Twitter shows message 1292 and Facebook shows 1291; both come from the COMMON
			// message table.
			if (this.m_RegType == VillageSnsLinkMain.eType.TWITTER)
			{
				mesCode = 1292;
			}
			ComAlart.SetNormalSWindowOk(0, new object[]
			{
				ComMessage.GetText(ComMessage.eMesData.COMMON, mesCode, new object[0])
			});
		}
		else if (!ComAlart.ChkWindowDisp())
		{
			// In send mode a successful link ends the flow; otherwise the user goes back to the
			// top menu.
			if (ComAlart.eButton.OK == ComAlart.GetInputButton() || ComAlart.eButton.CLOSE == ComAlart.GetInputButton())
			{
				if (this.m_SendModeFlag)
				{
					this.m_StepReq = VillageSnsLinkMain.eStep.EXIT;
				}
				else
				{
					this.m_StepReq = VillageSnsLinkMain.eStep.CONT_LINK_TOP;
				}
			}
		}
	}

	/// <summary>
	/// Shows the message chosen by the step that failed, then always returns to the top menu.
	/// </summary>
	private void ContFailed()
	{
		if (this.m_CntStep == 0)
		{
			ComAlart.SetNormalSWindowOk(0, new object[]
			{
				ComMessage.GetText(ComMessage.eMesData.COMMON, this.m_FailedMsg, new object[0])
			});
		}
		else if (!ComAlart.ChkWindowDisp())
		{
			if (ComAlart.eButton.OK == ComAlart.GetInputButton() || ComAlart.eButton.CLOSE == ComAlart.GetInputButton())
			{
				this.m_StepReq = VillageSnsLinkMain.eStep.CONT_LINK_TOP;
			}
		}
	}

	/// <summary>
	/// Resets the machine to INIT and turns send mode off. If the caller keeps ticking, Init runs
	/// again and clears the finish flag.
	/// </summary>
	private void Exit()
	{
		if (this.m_SendModeFlag)
		{
			ComDisp2DAlart.SetLayer(Render2DManager.eLayer.CEN_TOP);
		}
		else
		{
			this.m_Main.SetVilSceneReq(VillageMain.eVilScene.HOME);
		}
		this.m_Step = VillageSnsLinkMain.eStep.INIT;
		this.m_StepReq = VillageSnsLinkMain.eStep.INIT;
		this.m_CntStep = -1;
		this.m_SendModeFlag = false;
		this.m_FinishFlag = true;
	}

	/// <summary>
	/// True only from Exit until the next Init or StartSendMode.
	/// </summary>
	public bool IsFinish()
	{
		return this.m_FinishFlag;
	}

	public void ContGuiMain()
	{
		if (this.m_Disp2DLink != null)
		{
			this.m_Disp2DLink.ContGuiMain();
		}
	}

	private const int WAIT_FRAME = 150;

	private VillageMain m_Main;

	private VillageSnsLinkMain.eStep m_Step;

	private VillageSnsLinkMain.eStep m_StepReq;

	private int m_CntStep = -1;

	private int m_CntWait;

	private VillageSnsLinkMain.eType m_RegType;

	private bool m_SendModeFlag;

	/// <summary>
	/// Holds a message code for ContFailed, set just before each request for CONT_FAILED.
	/// </summary>
	private int m_FailedMsg = -1;

	private bool m_FinishFlag;

	private VillageSnsLinkMain.eTwStep m_TwStep;

	private VillageSnsLinkMain.eTwStep m_TwStepReq;

	private VillageSnsLinkMain.eFbStep m_FbStep;

	private VillageSnsDisp2DLinkTop m_Disp2DLinkTop;

	private VillageSnsDisp2DLink m_Disp2DLink;

	private string m_AccountName = string.Empty;

	private string m_Password = string.Empty;

	private enum eStep
	{
		INIT,
		CONT_LINK_TOP,
		CONT_LINK_TWITTER,
		CONT_LINK_FACEBOOK,
		CONT_SUCCESS,
		CONT_FAILED,
		EXIT,
		NUM
	}

	private enum eTwStep
	{
		AUTHO,
		INPUT_PIN,
		WAIT_AUTHO,
		TOKEN,
		WAIT_TOKEN,
		SUCCESS,
		FAILED,
		CANCEL,
		TIMEOUT
	}

	private enum eFbStep
	{
		NONE,
		SUCCESS,
		FAILED,
		CANCEL
	}

	private enum eType
	{
		TWITTER,
		FACEBOOK
	}
}
