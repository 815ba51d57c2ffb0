/// <summary>
/// Runs the inn screen as a per-frame state machine: ContMain applies any pending StepReq, then
/// runs the handler for the current step. The steps download the guest book, load assets and total
/// the money and item rewards from the visitor list. They then play the tutorial drama if needed,
/// wait in the main menu, claim rewards over the network on request and fade out to another village
/// scene. Handlers never switch steps directly; they set StepReq, and the change takes effect at
/// the start of the next ContMain call. The display object calls the public Req* methods to drive
/// these transitions.
/// </summary>
public class VillageInnMain
{

	public enum eStep
	{
		DOWNLOAD = 0,
		LOAD_ASSET,
		INIT_WAIT,
		CONT_MENU_MAIN,
		CONT_CONF_CLEAR,
		CONT_CONF_FUNDS,
		NET_FUNDS,
		CONT_TUTORIAL,
		EXIT_ALL,
		NUM
	}

	/// <summary>
	/// The visitor array is preallocated with this many entries; only the first VisitorListNum of
	/// them are read by the reward loops.
	/// </summary>
	public const int VisitorListMax = 51;

	//------

	private VillageMain				m_Main;
	private VillageInnDispMain		m_DispInnVisitor;
	private VillageInnNetGuestBook	m_NetGurstBook;
	private VillageInnNetFunds		m_NetFunds;

	private VillageMapGroup			m_Group;
	private VillageMapMain			m_MapMain;

	/// <summary>
	/// The entries are reused rather than replaced, so their m_ReceiveFlag values persist until
	/// FriendRewardsReceiveFlagOn sets them.
	/// </summary>
	private VillageInnVisitorData[]	m_VisitorList = null;
	private int						m_VisitorListNum = 0;

	/// <summary>
	/// Money total from InitStart: stored inn money plus every money-kind visitor reward; it
	/// decides whether rewards can be claimed and which money sound plays.
	/// </summary>
	private int						m_GetMoney;
	private int						m_GetItems;

	private eStep					m_Step;
	private eStep					m_StepReq;

	//------

	public VillageInnMain( VillageMain main )
	{
		m_Main = main;
		m_MapMain = m_Main.MapMain;

		m_NetGurstBook = new VillageInnNetGuestBook( this );
		m_NetFunds = new VillageInnNetFunds();

		m_DispInnVisitor = new VillageInnDispMain( this, Render2DManager.eLayer.BOTTOM );

		m_VisitorList = new VillageInnVisitorData[ VisitorListMax ];
		for( int i = 0; i < VisitorListMax; i ++ )
		{
			m_VisitorList[ i ] = new VillageInnVisitorData();
		}
	}

	public eStep Step			{ get{ return m_Step; } set{ m_Step = value; } }
	public eStep StepReq		{ get{ return m_StepReq; } set{ m_StepReq = value; } }

	public VillageInnVisitorData[] VisitorList					{ get{ return m_VisitorList; } }
	public int VisitorListNum									{ get{ return m_VisitorListNum; } set{ m_VisitorListNum = value; } }

	//------

	//+++++
	
	// 各シーンの初期化.
	public void ContChangeScene()
	{
		m_DispInnVisitor.ContChangeScene();
	}

	/// <summary>
	/// Reset to -1 on each step change so that, after the AddCount in ContMain, handlers see 0 on
	/// their first frame and use that for one-time work such as sending a request.
	/// </summary>
	private int m_CntStep = -1;
	/// <summary>
	/// -1 means no tutorial; 0 waits for the drama, 1 waits for the tutorial-clear access, 2
	/// returns to the menu.
	/// </summary>
	private int m_TutoNow = -1;

	public void ContMain()
	{
		// Applying the request here means a handler that sets StepReq keeps running its current
		// step for the rest of this frame.
		if( Step != StepReq )
		{
			Step = StepReq;
			m_CntStep = -1;
		}

		Utility.AddCount( ref m_CntStep, 1 );

		// 表示Update
		if( m_TutoNow < 0 )
		{
			// Inputs stay disabled for the whole tutorial; steps that call SetUIC(false) later in
			// the frame override this line.
			m_DispInnVisitor.SetUIC( true );
		}
		else
		{
			m_DispInnVisitor.SetUIC( false );
		}

		ComDisp2DJumpSceneRequest.JumpWaitRequest();

		switch( Step )
		{
		case eStep.DOWNLOAD:		downloadData();		break;
		case eStep.LOAD_ASSET:		loadAsset();		break;
		case eStep.INIT_WAIT:		initWait();			break;

		case eStep.CONT_MENU_MAIN:	ContMenuMain();		break;

		case eStep.CONT_CONF_CLEAR:	ContConfClear();	break;
		case eStep.CONT_CONF_FUNDS:	ContConfFunds();	break;
		case eStep.NET_FUNDS:		NetFunds();			break;

		case eStep.CONT_TUTORIAL:	ContTutorial();		break;

		case eStep.EXIT_ALL:		ContExitWait();		break;
		}

		m_MapMain.ContTutoUpdate();

		// Dispの更新.
		m_DispInnVisitor.ContMain();

		// モデルを処理しないように強制入力無効.
		m_Main.MapModel.ForbidInput = m_Main.MapModel.ForbidZoom = true;
	}

	//-----

	private void downloadData()
	{
		// Sends the guest-book request only once, then polls the result every frame until success,
		// error or failure.
		if( m_CntStep == 0 )
		{
			m_NetGurstBook.Request();
		}

		if( m_NetGurstBook.ChkSuccess() == true )
		{
			StepReq = eStep.LOAD_ASSET;
		}
		else if( m_NetGurstBook.ChkError() == true )
		{
			// Error and failure both go to the same error page with the request's result code and
			// message.
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGurstBook.ResultCode, m_NetGurstBook.ErrorMessage );
		}
		else if( m_NetGurstBook.ChkFailed() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGurstBook.ResultCode, m_NetGurstBook.ErrorMessage );
		}
	}

	private void loadAsset()
	{
		// Polled each frame until the display reports its assets are ready.
		if( m_DispInnVisitor.LoadAsset() == true )
		{
			InitStart();
		}
	}

	private void InitStart()
	{
		m_MapMain = m_Main.MapMain;

		// 表示系初期化.
		m_DispInnVisitor.Init();

		// 獲得金額を算出、回収するものがない場合は回収無効.
		m_GetMoney = ComUser.InnMoneyRest + ComUser.InnMoneyCommerce;
		m_GetItems = 0;
		for( int i = 0; i < VisitorListNum; i ++ )
		{
			if( m_VisitorList[ i ].m_RewardKind != (int)eNetRewardKind.MONEY )
			{
				m_GetItems += m_VisitorList[ i ].m_RewardCount;
			}
			else
			{
				m_GetMoney += m_VisitorList[ i ].m_RewardCount;
			}
		}
		// With no money and every visitor reward already received, the claim control is disabled
		// and the empty-visitor display is shown.
		if( ChkRecoverFunds() == false )
		{
			m_DispInnVisitor.SetRecoverFundsDisable();
			m_DispInnVisitor.SetNoVisitorDisp();
		}
		else
		{
			m_DispInnVisitor.SetFunds( m_GetMoney );
		}

		m_MapMain.MapDisp2D.ResetHeaderText();

		m_Main.SetModelDisp( false );

		// If tutorial 9 is already cleared, the menu starts directly; otherwise the drama starts
		// and INIT_WAIT routes to CONT_TUTORIAL.
		if( ComTutorial.ChkTutoId( 9 ) == true )
		{
			m_TutoNow = -1;
		}
		else
		{
			m_TutoNow = 0;

			ComDrama.DramaStart( "01_01_510", true, null, Render2DManager.eLayer.CEN_TOP );
		}

		// Lets the inn voice play again once the next fade-in finishes.
		m_PlayVoice = false;

		StepReq = eStep.INIT_WAIT;
	}

	private void initWait()
	{
		if( m_TutoNow < 0 )
		{
			StepReq = eStep.CONT_MENU_MAIN;
		}
		else
		{
			StepReq = eStep.CONT_TUTORIAL;
		}
	}

	private void ContExitWait()
	{
		bool is_jump_title = false;

		// While the fade-out is still running, the counter is set back to -1 so the next frame is
		// again treated as the first and checks the fade once more.
		if( m_CntStep == 0 )
		{
			if( Fader.ChkFadeOut() == true )
			{
				m_DispInnVisitor.SetFinish();
			}
			else
			{
				m_CntStep = -1;

				return;
			}
		}

		if( m_DispInnVisitor.IsFinishEnd() == false )
		{
			return;
		}

		// Resets the machine to DOWNLOAD so the next visit to the inn downloads and initializes
		// again.
		Step = StepReq = eStep.DOWNLOAD;
		m_CntStep = -1;

		// シーン終了指示.
		if( ComDisp2DJumpSceneRequest.IsRequest() == true )
		{
			m_Main.SetVilSceneReq( ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, new ComResumeDummy("INN") );
		}
		else
		{
			// With no jump request pending, the scene returns to HOME.
			if( is_jump_title == false )
			{
				m_Main.SetVilSceneReq( VillageMain.eVilScene.HOME );
			}
		}
	}

	//------

	// メイン共通待機入力.
	private void ContMenuMain()
	{
		if( m_CntStep == 0 && Fader.ChkFadeOut() == true )
		{
			Fader.StartFadeIn();
		}

		// Plays once per visit, as soon as the fade-in completes.
		if( m_PlayVoice == false && Fader.ChkFadeIn() == true )
		{
			m_Main.SoundMain.PlaySeVoice( VillageSoundMain.eSeType.VOICE_INN1 );
			m_PlayVoice = true;
		}

		//--

		// ショップが閉じた.
		if( ComUpdate.Instance.Shop.ChkShopOpen() == false && ComUpdate.Instance.Shop.IsDisp == false )
		{
			m_DispInnVisitor.SetUIC( true );
		}

		if( ComDisp2DJumpSceneRequest.IsRequest() == true )
		{
			ReqExit();
		}
	}

	//------

	// お金が得られない場合のリワード受け取りへ.
	private void ContConfClear()
	{
		m_DispInnVisitor.SetUIC( false );

		StepReq = eStep.NET_FUNDS;
	}

	// 獲得演出を準備してリワード受け取りへ.
	private void ContConfFunds()
	{
		m_DispInnVisitor.SetUIC( false );

		// This branch has money to claim, so the money animation is prepared before the request;
		// ContConfClear skips it.
		m_DispInnVisitor.CommonHeader.PrepareGetAnime( VillageDisp2DCommonHeader.eGetAnime.MONEY );

		StepReq = eStep.NET_FUNDS;
	}

	private bool m_ReceiveNotice	= false;

	// リワード獲得処理通信.
	private void NetFunds()
	{
		m_DispInnVisitor.SetUIC( false );

		if( m_CntStep == 0 )
		{
			// m_ReceiveNotice splits success handling into two phases: the reward presentation on
			// the first success frame, then waiting for the alert window.
			m_NetFunds.Request();

			m_ReceiveNotice = false;
		}

		if( m_NetFunds.ChkSuccess() == true )
		{
			if( m_ReceiveNotice == false )
			{
				FriendRewardsReceiveFlagOn();

				m_DispInnVisitor.SetRecoverFundsDisable();
				m_DispInnVisitor.SetDataListClear();
				m_DispInnVisitor.SetNoVisitorDisp();

				m_DispInnVisitor.CommonHeader.PlayGetAnime( VillageDisp2DCommonHeader.eGetAnime.MONEY );

				// Sound tiers: 1500 or more plays GET_MONEY3, 500 to 1499 plays GET_MONEY2, and
				// anything lower plays GET_MONEY1; for example, 800 plays GET_MONEY2.
				if( m_GetMoney >= 1500 )
				{
					ComSound.PlaySe( ComSound.eSeList.GET_MONEY3 );
				}
				else if( m_GetMoney >= 500 )
				{
					ComSound.PlaySe( ComSound.eSeList.GET_MONEY2 );
				}
				else
				{
					ComSound.PlaySe( ComSound.eSeList.GET_MONEY1 );
				}

				m_ReceiveNotice = true;
			}
			else
			{
				// Stays in this step until no alert window is shown, then asks for the net data to
				// be refreshed and returns to the menu.
				if( ComAlart.ChkWindowDisp() == false )
				{
					VillageMain.SetNetDataReq();

					StepReq = eStep.CONT_MENU_MAIN;
				}
			}
		}
		else if( m_NetFunds.ChkError() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetFunds.ResultCode, m_NetFunds.ErrorMessage );
		}
		else if( m_NetFunds.ChkFailed() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetFunds.ResultCode, m_NetFunds.ErrorMessage );
		}
	}

	//------

	// ストーリーモード.
	private void ContTutorial()
	{
		if( m_TutoNow == 0 )
		{
			if( ComDrama.IsDramaPlayEnd() == true )
			{
				m_TutoNow = 1;

				ComDrama.DramaReset();

				m_Main.SoundMain.StopBgmScene();
			}
		}
		else if( m_TutoNow == 1 )
		{
			// Polled every frame until the tutorial-clear access reports completion.
			if( ComTutorial.ContAccessSetTutoClear( 9 ) == true )
			{
				m_TutoNow = 2;
			}
		}
		else
		{
			StepReq = eStep.CONT_MENU_MAIN;
		}
	}

	//+++++
	// みんな呼ぶ共通ルーチン.

	// GUIの処理.
	public void ContGuiMain()
	{
		if( m_DispInnVisitor != null )
		{
			m_DispInnVisitor.ContGuiMain();
		}
	}
	
	// オンオフに関わらずリワード回収.
	public void ReqFunds()
	{
		// Does nothing when there is neither money nor an unreceived visitor reward. Visitors with
		// zero money go through CONT_CONF_CLEAR, which prepares no money animation.
		if( ChkRecoverFunds() == true )
		{
			if( m_VisitorListNum > 0 && m_GetMoney == 0 )
			{
				StepReq = eStep.CONT_CONF_CLEAR;
			}
			else
			{
				StepReq = eStep.CONT_CONF_FUNDS;
			}
		}
	}

	// TOPメニューへ戻る.
	public void ReqExit()
	{
		// The fade-out starts here; ContExitWait waits for it to finish before finishing the
		// display.
		Fader.StartFadeOut();

		StepReq = eStep.EXIT_ALL;
	}

	// 各種ショップを開く.
	public void ReqGold()
	{
		ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.GOLD );
		// Inputs stay off while the shop is open; ContMenuMain turns them back on after the shop
		// closes.
		m_DispInnVisitor.SetUIC( false );
	}
	public void ReqMaterial()
	{
		ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.MATERIAL );
		m_DispInnVisitor.SetUIC( false );
	}
	public void ReqMagStone()
	{
		ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE );
		m_DispInnVisitor.SetUIC( false );
	}

	//+++++

	private bool ChkRecoverFunds()
	{
		// True if there is money to collect or any visitor reward is still unreceived.
		return ( m_GetMoney > 0 || ChkFriendRewards() == true );
	}

	private bool ChkFriendRewards()
	{
		bool flag = false;

		// Returns false when VisitorListNum is zero, because only the first VisitorListNum entries
		// are checked.
		for( int i = 0; i < m_VisitorListNum; i ++ )
		{
			if( m_VisitorList[ i ].m_ReceiveFlag == false )
			{
				flag = true;

				break;
			}
		}

		return flag;
	}

	/// <summary>
	/// Called once after a successful claim so that ChkFriendRewards reports nothing left to claim.
	/// </summary>
	private void FriendRewardsReceiveFlagOn()
	{
		for( int i = 0; i < m_VisitorListNum; i ++ )
		{
			m_VisitorList[ i ].m_ReceiveFlag = true;
		}
	}

	//-----

	private bool m_PlayVoice = false;
}
