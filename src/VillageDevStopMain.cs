/*==============================================================================*/
/**		開発の中止
 **/
public class VillageDevStopMain
{
	//-----------------------------.
	//	関数用define
	public enum eStep {
		/// <summary>
		/// Steps run by ContMain. INIT_START sets up the window, CONT_MENU_MAIN waits for a button,
		/// ACCESS_STOP_DEV sends the cancel request, CONT_ERR_WINDOW shows a notice, and EXIT_ALL
		/// returns to the map. NUM is only a count.
		/// </summary>
		INIT_START = 0,
		CONT_MENU_MAIN,				//メインメニュー操作中
		ACCESS_STOP_DEV,			//開発中止通信中
		CONT_ERR_WINDOW,			//エラーウィンドウ操作中
		EXIT_ALL,					//全処理終了前処理
		NUM,
	}
	//-----------------------------.
	//	入力タイプ
	public enum eInputType {
		/// <summary>
		/// Answer from the confirmation window. ContMenuMain handles NO and CLOSE the same way.
		/// </summary>
		NONE = 0,					//入力なし
		CLOSE,						//閉じる
		YES,						//はい
		NO,							//いいえ
		NUM
	}

	private VillageMain				m_Main			= null;
	private VillageMapMain			m_MapMain		= null;
	private VillageMapData			m_MapData;
	private VillageDevNetReqCancel	m_NetReqCancel;
	private VillageMapGroup			m_Group;			// 建物情報取得用		
	/// <summary>
	/// m_Step is the running step and m_StepReq the requested one. A request takes effect at the
	/// start of the next ContMain and restarts m_CntStep.
	/// </summary>
	private eStep					m_Step;
	private eStep					m_StepReq;
	private eInputType				m_InputType;
	private eBuildKind				m_BuildKind;
	private eBuildType				m_BuildType;
	private eDevStat				m_DevStat		= eDevStat.NUM;
	/// <summary>
	/// Read from the tapped tile by InitStart in both scenes; -1 until then.
	/// </summary>
	private long					m_UserFacId		= -1;
	/// <summary>
	/// Frames spent in the current step. Resetting to -1 and incrementing at the top of ContMain
	/// makes each step's first frame read 0, which steps use for one-time setup.
	/// </summary>
	private int						m_CntStep		= -1;
	private int						m_NowLevel		= -1;

	public VillageDevStopMain( VillageMain parent )
	{
		m_Main = parent;
		m_MapMain = m_Main.MapMain;
		m_MapData = m_MapMain.MapData;
		m_NetReqCancel = new VillageDevNetReqCancel( m_Main );
	}

	/*--------------------------------------*/
	/*		ステップ管理					*/
	/*--------------------------------------*/
	public eStep Step
	{
		set{	m_Step	= value;		}
		get{	return m_Step;			}
	}

	public eStep StepReq
	{
		set{	m_StepReq	= value;	}
		get{	return m_StepReq;		}
	}

	/*--------------------------------------*/
	/*		メインコンテンツ				*/
	/*--------------------------------------*/
	//*
	//	シーン移動処理
	//
	public void ContChangeScene()
	{
		// NOP
	}

	//****************************************
	//	メインルーチン
	//****************************************
	public void ContMain()
	{
		// A requested step change is applied here, one frame after it was requested.
		if ( Step != StepReq ) {
			Step = StepReq;
			m_CntStep = -1;
		}
		Utility.AddCount( ref m_CntStep, 1 );

		switch( Step ){
		case eStep.INIT_START:
			InitStart();
			break;
		case eStep.CONT_MENU_MAIN:
			ContMenuMain();
			break;
		case eStep.ACCESS_STOP_DEV:
			ContAccessStopDev();
			break;
		case eStep.CONT_ERR_WINDOW:
			ContErrorWindow();
			break;
		case eStep.EXIT_ALL:
			ContExitWait();
			break;
		}
		
		// 共通表示部
		m_Main.MapModel.ForbidInput = m_Main.MapModel.ForbidZoom = true;
	}

	//****************************************
	//	初期化
	//****************************************
	private void InitStart()
	{
		// 基本変数の設定
		m_MapData = m_MapMain.MapData;
		// In DEV_STOP there is no group (m_Group is left unchanged and unused), so the status and
		// facility id come from the tapped tile.
		if ( m_Main.VilScene == VillageMain.eVilScene.DEV_STOP )
		{
			// In DEV_STOP, kind, level, status and facility id all come from the tapped tile.
			m_BuildKind = m_MapData.GetBuildKind( m_MapMain.SubInputPosX,
													m_MapMain.SubInputPosY );
			m_BuildType = VillageDefine.ConvBuildKindToBuildType( m_BuildKind );
			m_NowLevel = m_Main.GetMapData().GetBuildLevel(
					m_MapMain.SubInputPosX, m_MapMain.SubInputPosY );
			m_DevStat = m_MapData.GetDevStat( m_MapMain.SubInputPosX, m_MapMain.SubInputPosY );
			m_UserFacId = m_MapData.GetFacId( m_MapMain.SubInputPosX, m_MapMain.SubInputPosY );
		} else {
			m_BuildKind = m_MapData.GetBuildKind( m_MapMain.SubInputPosX,
													m_MapMain.SubInputPosY );
			m_BuildType = VillageDefine.ConvBuildKindToBuildType( m_BuildKind );
			// Outside DEV_STOP, level and status come from the selected group's origin tile, while
			// kind and facility id still come from the tapped tile.
			m_Group = m_Main.GetGroup( m_Main.SelGroupNo );
			m_NowLevel = m_Main.GetMapData().GetBuildLevel( m_Group.PosX, m_Group.PosY );
			m_DevStat = m_MapData.GetDevStat( m_Group.PosX, m_Group.PosY );
			m_UserFacId = m_MapData.GetFacId( m_MapMain.SubInputPosX, m_MapMain.SubInputPosY );
		}
		// The window opens on the next frame's step. Clearing m_InputType drops any answer left
		// over from a previous run.
		StepReq = eStep.CONT_MENU_MAIN;
		m_InputType = eInputType.NONE;

		// ウィンドウ起動
		InitWindow();

		// ヘッダーリセット
		m_Main.MapMain.MapDisp2D.ResetHeaderText();

		// ●マップチップの表示オン
		m_Main.SetModelDisp( true );
	}

	//****************************************
	//	ウィンドウの設定を行う
	//****************************************
	private void InitWindow()
	{
		int		menuTextNo;
		string	tempText;
		ComDisp2DInfoConst.InitParam	initParam = new ComDisp2DInfoConst.InitParam();
		
		// メッセージ作成
		tempText = string.Empty;
		// For a level-up, message 209 shows the current and next level when the next level is
		// below the maximum; otherwise 267 shows only the current level. For example, with a
		// maximum of 5, level 3 uses 209 with "3" and "4", while level 4 uses 267. FAC_STOP and
		// other scenes pass an empty base text to GetBuildTypeName.
		if ( m_DevStat == eDevStat.NOW_LEVELUP ) {
			if ( (m_NowLevel+1) < VillageDefine.GetFacLevelMax( m_BuildKind ) ) {
				tempText = ComMessage.GetText(ComMessage.eMesData.COMMON, 209, m_NowLevel.ToString(), (m_NowLevel+1).ToString() );
			} else {
				tempText = ComMessage.GetText( ComMessage.eMesData.COMMON, 267, m_NowLevel.ToString() );
			}
			tempText = VillageDefine.GetBuildTypeName( m_BuildType, tempText );
		} else if ( m_Main.VilScene == VillageMain.eVilScene.DEV_STOP ) {
			tempText = ComMessage.GetText( ComMessage.eMesData.COMMON, 208, m_NowLevel.ToString() );
			tempText = VillageDefine.GetBuildTypeName( m_BuildType, tempText );
		} else if ( m_Main.VilScene == VillageMain.eVilScene.FAC_STOP ) {
			tempText = VillageDefine.GetBuildTypeName( m_BuildType, tempText );
		} else {
			tempText = VillageDefine.GetBuildTypeName( m_BuildType, tempText );
		}
		
		// メッセージ初期化パラメータセットアップ
		initParam.m_TitleTextNo	= 0;
		initParam.m_TitleText	= tempText;
		// The level-up check comes first, so a level-up in DEV_STOP still gets 222 rather than
		// 229.
		if ( m_DevStat == eDevStat.NOW_LEVELUP ){
			menuTextNo = 222;
		} else if ( m_Main.VilScene == VillageMain.eVilScene.DEV_STOP ) {
			menuTextNo = 229;
		} else {
			menuTextNo = 223;
		}
		initParam.m_ExplainTextNo	= menuTextNo;
		initParam.m_OwnerId = m_UserFacId;
		eBuildKind	bKind = VillageDefine.ConvBuildTypeToBuildKind( m_BuildType );
		// The icon level is the facility's MODEL_LVL entry for the current level minus one; for
		// example, MODEL_LVL 3 gives icon level 2.
		int	workLevel = VillageDefine.GetFacLevelParam( bKind, m_NowLevel, VillageDefine.eFacLevelItem.MODEL_LVL ) - 1;
		initParam.MakeIconId( m_BuildType, workLevel );
		initParam.m_ButtonEnable = true;
		
		// ウィンドウ起動
		ComDisp2DInfoConst.eLayoutType	LayoutType = (m_DevStat == eDevStat.NOW_LEVELUP)
					? ComDisp2DInfoConst.eLayoutType.LEVELUP_STOP
					: ComDisp2DInfoConst.eLayoutType.CONST_STOP;
		ComDisp2DMain.Window.SetInfoConstDisp( LayoutType, initParam, Render2DManager.eLayer.CENTER_B );
	}

	//****************************************
	//	中断終了
	//****************************************
	private void ContExitWait()
	{
		// Requests a map reload, resets the steps so the next activation starts at INIT_START, and
		// asks for the MAP scene.
		m_Main.NetMapReq = true;
		Step = eStep.INIT_START;
		StepReq = eStep.INIT_START;
		m_CntStep = -1;

		m_Main.SetVilSceneReq( VillageMain.eVilScene.MAP );
	}

	//****************************************
	//	メインメニュー操作
	//****************************************
	private void ContMenuMain()
	{
		// A faded-out screen is faded back in only on the step's first frame.
		if ( m_CntStep == 0 ) {
			// フェードアウトしてたら戻す
			if ( Fader.ChkFadeOut() ) {
				Fader.StartFadeIn();
			}
		}
		// YES sends the cancel request. NO and CLOSE leave without sending it. NONE keeps waiting.
		ChkButtonInput();
		if ( m_InputType == eInputType.YES ) {
			StepReq = eStep.ACCESS_STOP_DEV;
		} else if ( m_InputType == eInputType.NO ) {
			StepReq = eStep.EXIT_ALL;
		} else if ( m_InputType == eInputType.CLOSE ) {
			StepReq = eStep.EXIT_ALL;
		}
	}

	//****************************************
	//	入力のチェック
	//****************************************
	private void ChkButtonInput()
	{
		// Any other window result leaves m_InputType as it was.
		switch( ComDisp2DMain.Window.GetInfoConstInputButton() ) {
		case ComDisp2DInfoConst.eInputType.CANCEL:
			m_InputType = eInputType.NO;
			break;
		case ComDisp2DInfoConst.eInputType.DECIDE:
			m_InputType = eInputType.YES;
			break;
		}
	}

	//****************************************
	//	中断リクエスト
	//****************************************
	private void ContAccessStopDev()
	{
		// The request is sent once, on the step's first frame; later frames only poll its result.
		if ( m_CntStep == 0 ) {
			m_NetReqCancel.Request( m_UserFacId );
		}

		if ( m_NetReqCancel.ChkSuccess() ) {
			// Map chips are marked only for a facility stop that is not a level-up, and only after
			// the server reports success.
			if (	m_Main.VilScene == VillageMain.eVilScene.FAC_STOP
				&&	m_DevStat != eDevStat.NOW_LEVELUP ) {
				NoticeFacStopMapChipModel();
			}
			StepReq = eStep.EXIT_ALL;
		}
		else if ( m_NetReqCancel.ChkError() )
		{
			// 通信時（コールバック時）にハンドリングすると、
			// 通信エラー扱いとなるのを防ぐ。（コールバック内ハンドリング禁止）
			if ( m_NetReqCancel.ResultCode == -20306 ) {
				// Only this result code leads to the notice window. Any other error, and any
				// failure, opens the error page with the server's code and message.
				StepReq = eStep.CONT_ERR_WINDOW;
			}
			else {
				SceneGame.SetErrorPage(
					  eErrorType.ERROR_CODE
					, m_NetReqCancel.ResultCode
					, m_NetReqCancel.ErrorMessage
					, true
				);
			}
		}
		else if ( m_NetReqCancel.ChkFailed() )
		{
			SceneGame.SetErrorPage(
				  eErrorType.ERROR_CODE
				, m_NetReqCancel.ResultCode
				, m_NetReqCancel.ErrorMessage
				, true
			);
		}
	}

	//****************************************
	//	エラーウィンドウ操作中
	//****************************************
	private void ContErrorWindow()
	{
		if ( m_CntStep == 0 ) {
			int	textNo = 0;
			// Level 0 shows message 274 and any other level shows 275. The step exits once the
			// alert window is no longer shown.
			if ( m_NowLevel == 0 ) {
				textNo = 274;
			} else {
				textNo = 275;
			}
			ComAlart.SetNormalSSWindowOk( textNo, "" );
			ComSound.PlaySe( ComSound.eSeList.ERROR );
		} else if ( !ComAlart.ChkWindowDisp() ) {
			StepReq = eStep.EXIT_ALL;
		}
	}

	/*--------------------------------------*/
	/*		GUIコンテンツ					*/
	/*--------------------------------------*/
	public void ContGuiMain()
	{
		// NOP
	}

	//*
	//	施設を警告色更新
	//
	public void NoticeFacStopMapChipModel()
	{
		// In FAC_STOP, InitStart takes the group branch, so m_Group holds the selected group.
		if ( m_Main.VilScene != VillageMain.eVilScene.FAC_STOP ) {
			return;
		}
		int	sx, sy, ex, ey;
		sx = m_Group.PosX;
		sy = m_Group.PosY;
		// Every tile from the group's origin up to origin plus size, exclusive, is marked. For
		// example, origin (4, 6) with size 2×2 marks x 4–5 and y 6–7.
		ex = sx + m_Group.SizeX;
		ey = sy + m_Group.SizeY;
		for ( int yy = m_Group.PosY; yy < ey; yy++ ) {
			for ( int xx = m_Group.PosX; xx < ex; xx++ ) {
				m_Main.MapModel.SetFacStopMapChipModel( xx, yy, true );
			}
		}
	}
}
