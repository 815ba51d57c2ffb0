
/// <summary>
/// Runs the village option scene as a step machine that ContMain advances each frame. INIT_START
/// loads the voice samples and hides the model. INIT_DISP2D waits while the option_pack texture
/// load reports true, then builds the 2D screen. CONT_SETTING fades in and runs the screen or a
/// download. EXIT_ALL fades out, saves the options, tears everything down and asks VillageMain for
/// the HOME or TITLE scene. A step requested in one call is applied on the next, when the step
/// count restarts.
/// </summary>
public class VillageOptionMain
{
	/**
	* eStep.
	*/
	private enum eStep
	{
		INIT_START,
		INIT_DISP2D,		// 2D初期化.

		CONT_SETTING,		// 設定中.
		EXIT_ALL,

		NUM
	}

	/**
	* eSubUnitType
	*/
	private enum eSubUnitType
	{
		AUTO,       // 自動.
		MANUAL,		// 手動.

		NUM
	}

	public enum eInputType
	{
		NONE,
		EXIT,

		NUM
	}

	//================================================================================
	// メンバ変数.
	private VillageMain                     m_Main;									// VillageMain
	private VillageOptionDisp2DMain         m_Disp2DMain;							// VillageOptionDisp2DMain.
	private ComDownload                     m_Download;								// ダウンロード.
	/// <summary>
	/// Public so that VillageOptionDisp2DMain can pick a random index for the voice sample; the
	/// same list is loaded in InitStart.
	/// </summary>
	public string[]                         m_VoiceNameList = new string[]
	{
		"Option/voice01",
		"Option/voice02",
		"Option/voice03"
	};														/** ボイステスト用のリソース名. */
	private EasySound                       m_EasyVoice = null;

	private eStep                           m_Step;									// 現在のステップ.
	private eStep                           m_StepReq;								// 要求するステップ.
	private eSubUnitType                    m_SubUnitType;							// 選択した編成.
	private int                             m_CntStep    = -1;						// メインステップのカウント.
	private eInputType                      m_InputType  = eInputType.NONE;			// 入力.

	private int                             m_CntPushAccessStep = -1;
	private bool[,]                         m_PushSetting;							// Push設定.
	private bool                            m_TitleReq;								// タイトルへ戻るフラグ.
	private bool                            m_DownloadFg = false;					// ダウンロード中.

	//================================================================================
	// メソッド定義.
	public VillageOptionMain(VillageMain parent)
	{
		m_Main = parent;
		m_Download = new ComDownload();
	}

	public EasySound EasyVoice
	{
		get{ return m_EasyVoice; }
		set{ m_EasyVoice = value; }
	}

	private eStep Step		// ステップ.
	{
		get { return m_Step; }
		set { m_Step = value; }
	}

	private eStep StepReq	// 要求するステップ.
	{
		get { return m_StepReq; }
		set { m_StepReq = value; }
	}

	public bool DownloadFg
	{
		get { return m_DownloadFg; }
		set { m_DownloadFg = value; }
	}

	// メイン関数.
	public void ContMain()
	{
		// ステップのカウント.
		if (Step != StepReq)
		{
			Step = StepReq;

			// ステップのカウントリセット.
			m_CntStep		= -1;
		}
		Utility.AddCount(ref m_CntStep);

		switch (Step)
		{
			case eStep.INIT_START:
				InitStart();
				break;
			case eStep.INIT_DISP2D:
				InitDisp2D();
				break;

			case eStep.CONT_SETTING:
				ContSettingMain();
				break;

			case eStep.EXIT_ALL:
				ContExitWait();
				break;
		}
	}

	// 初期化開始.
	private void InitStart()
	{
		m_TitleReq = false;
		m_DownloadFg = false;
		m_InputType = eInputType.NONE;
		m_EasyVoice = EasySound.Initialize();
		m_EasyVoice.LoadSe( m_VoiceNameList , false);	//キャンセルサウンドを鳴らさないに設定

		m_Main.SetModelDisp(false);

		// Steps advance by +1, so the enum order is the run order.
		StepReq = Step + 1;
	}
	private void InitDisp2D()
	{
		// While ContLoadTexture returns true, this step is retried each frame; the screen is built
		// only once it returns false.
		if (AssetBundleData.ContLoadTexture("option_pack"))
		{
			return;
		}
		
		m_Disp2DMain = new VillageOptionDisp2DMain( this );
		m_Disp2DMain.InitStart();
		StepReq = Step + 1;
	}

	// 出て行く.
	private void ContExitWait()
	{
		// The fade-out starts on the first pass, and the screen keeps updating with input enabled
		// until the fade finishes.
		if (m_CntStep == 0)
		{
			Fader.StartFadeOut();
		}
		m_Disp2DMain.ContMain(true);

		if (!Fader.ChkFadeOut())
		{
			return;
		}

		// Step, request and count are reset so a later ContMain starts the scene from INIT_START;
		// the options are saved before the screen is finished.
		Step    = eStep.INIT_START;
		StepReq = eStep.INIT_START;
		m_CntStep = -1;
		ComOption.ContSave();
		m_EasyVoice.Release();
		m_EasyVoice = null;

		m_Disp2DMain.SetFinish();

		if (m_TitleReq)
		{
			m_Main.SetVilSceneReq(VillageMain.eVilScene.TITLE);
		}
		else
		{
			m_Main.SetVilSceneReq(VillageMain.eVilScene.HOME);
		}
	}

	// 設定中.
	private void ContSettingMain()
	{
		bool update_fg = true;

		// フェード開始.
		if (m_CntStep == 0 && Fader.ChkFadeOut())
		{
			// Fades in only on the first pass, and only if the screen is currently faded out.
			Fader.StartFadeIn();
		}

		// 終了.
		if (m_InputType == eInputType.EXIT)
		{
			StepReq = eStep.EXIT_ALL;
		}

		// While downloading, the screen receives input_fg false until ComDownload.ContMain returns
		// nonzero, which clears the flag.
		if (m_DownloadFg)
		{
			// ダウンロード終了.
			if ( m_Download.ContMain() != 0)
			{
				m_DownloadFg = false;
			}
			else
			{
				// ダウンロード中は2Dの更新を行わない.
				update_fg = false;
			}
		}

		// Null until INIT_DISP2D builds the screen.
		if (m_Disp2DMain != null)
		{
			m_Disp2DMain.ContMain(update_fg);
		}

	}

	// 終了指定.
	public void SetInputExit()
	{
		m_InputType = eInputType.EXIT;
	}

	//================================================================================
	// GUI描画のメイン関数.

	// GUI描画メイン関数.
	public void ContGuiMain()
	{
		if (m_Disp2DMain != null)
		{
			m_Disp2DMain.ContGuiMain();
		}
	}
}
