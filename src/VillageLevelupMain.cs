/*
 * Drives the facility level-up screen. INIT_START reads the selected map group's build kind, level
 * and facility id, then fills an info window with cost, time and the blocking reasons for the next
 * level. The menu step turns window button presses into an input type. START sends the level-up
 * request and then refreshes the item list; exit, cancel, develop and finished requests all end at
 * EXIT_ALL, which returns to the map scene. As in the other village screens, handlers set StepReq,
 * and ContMain applies it on the next frame and resets the step counter.
 */
using System;

public class VillageLevelupMain
{
	public enum eStep
	{
		INIT_START = 0,
		CONT_MENU_MAIN,
		ACCESS_LEVELUP,
		ACCESS_ITEM_LIST,
		EXIT_ALL,
		NUM
	}

	public enum eInputType
	{
		NONE = 0,
		EXIT,
		START,
		CANCEL,
		DEVELOP,
		NUM
	}

	private VillageMain					m_Main;
	private VillageFacNetReqLevelUp	m_NetReqLevelUp;
	private ComNetGetItemList			m_NetItemList;

	private VillageMapGroup				m_Group		= null;
	private VillageMapMain 				m_MapMain	= null;
	private VillageMapData	 			m_MapData	= null;

	private eStep						m_Step;
	private eStep						m_StepReq;
	/// <summary>
	/// Facility id of the selected group, filled in by InitStart and sent with the level-up
	/// request.
	/// </summary>
	private long						m_BuildId = (long)-1;
	private eBuildKind					m_BuildKind;
	private eBuildType					m_BuildType;
	private eInputType					m_InputType;

	/// <summary>
	/// True only when the map reports no blocking flags and work points remain; a level-up press is
	/// refused otherwise.
	/// </summary>
	private bool						m_LevelUpPoss;

	public VillageLevelupMain( VillageMain main )
	{
		m_Main = main;

		m_NetReqLevelUp = new VillageFacNetReqLevelUp(m_Main);
		m_NetItemList = new ComNetGetItemList();
	}

	public eStep Step			{ get{ return m_Step; } set{ m_Step = value; } }
	public eStep StepReq		{ get{ return m_StepReq; } set{ m_StepReq = value; } }

	//------

	//+++++

	// 各シーンの初期化.
	public void ContChangeScene()
	{
	}

	private int m_CntStep = -1;
	private int m_NowLevel = -1;

	/// <summary>
	/// m_Step starts at INIT_START (0), so the first call runs InitStart, which assigns m_MapMain
	/// before the display update below uses it.
	/// </summary>
	public void ContMain()
	{
		if( Step != StepReq )
		{
			Step = StepReq;
			m_CntStep = -1;
		}

		Utility.AddCount( ref m_CntStep, 1 );

		switch( Step )
		{
		case eStep.INIT_START:		InitStart();		break;

		case eStep.CONT_MENU_MAIN:	ContMenuMain();	break;

		case eStep.ACCESS_LEVELUP:	ContAccessLevelup();	break;
		case eStep.ACCESS_ITEM_LIST:	ContAccessItemList();	break;

		case eStep.EXIT_ALL:		ContExitWait();		break;
		}

		// 表示Update
		m_MapMain.MapDisp2D.ContMain( true );
	}

	//------

	private void InitStart()
	{
		m_Group = m_Main.GetGroup( m_Main.SelGroupNo );
		m_MapMain = m_Main.MapMain;
		m_MapData = m_Main.GetMapData();

		m_BuildKind = m_Group.BuildKind;
		m_BuildType = VillageDefine.ConvBuildKindToBuildType( m_BuildKind );

		// Level and id are read at the group's map position and must be set before InitWindow
		// builds its texts.
		m_NowLevel = m_MapData.GetBuildLevel( m_Group.PosX, m_Group.PosY );
		m_BuildId = m_MapData.GetFacId( m_Group.PosX, m_Group.PosY );

		StepReq = eStep.CONT_MENU_MAIN;

		InitWindow();

		// モデルを表示するように設定.
		m_Main.SetModelDisp( true );
	}

 	/// <summary>
 	/// Tests the bit (1 &lt;&lt; fac_build) in a build-possible flag; for example, a member with
 	/// value 3 uses mask 8, so a flag of 9 reports it as set.
 	/// </summary>
 	private Func<uint,eFacBuild,bool> 	iz	= ( uint flag, eFacBuild fac_build ) =>{ return ( ( flag & ( 1 << (int)fac_build ) ) != 0 ); };

	private void InitWindow()
	{
		bool _time_disp = false;

		ComDisp2DInfoConst.InitParam init_param = new ComDisp2DInfoConst.InitParam();
		init_param.m_OwnerId = m_BuildId;
		// The icon uses the model level of the next facility level, minus one.
		init_param.MakeIconId( m_BuildType, VillageDefine.GetFacLevelParam( m_BuildKind, m_NowLevel + 1, VillageDefine.eFacLevelItem.MODEL_LVL ) - 1 );
		init_param.SetSymbolLevel( ComUser.SymbolLevel, VillageDefine.GetFacLevelParam( m_BuildKind, m_NowLevel + 1, VillageDefine.eFacLevelItem.NEED_SYMBOL_LVL ) );
		m_LevelUpPoss = true;

		int _type = (int)VillageDefine.ConvBuildKindToBuildType( m_BuildKind );
		int _next_lvl = m_NowLevel + 1;
		uint flag = m_MapMain.ChkBuildPossibleFlag( m_BuildKind, _next_lvl );

		int _time = VillageDefine.GetFacLevelParam( m_BuildKind, _next_lvl, VillageDefine.eFacLevelItem.TIME );
		// Splits seconds into parts; for example, 93784 gives sec 4, min 3, hour 2 and day 1.
		int _sec = ( _time % 60 ); _time = ( _time / 60 );
		int _min = ( _time % 60 ); _time = ( _time / 60 );
		int _hour = ( _time % 24 );
		int _day = ( _time / 24 );
		init_param.m_TitleTextNo = 0;

		string _titlename;
		// Below the maximum level, the title shows the current and next level; at the maximum, it
		// shows only the current level.
		if( _next_lvl < VillageDefine.GetFacLevelMax( m_BuildKind ) )
		{
			_titlename =  ComMessage.GetText( ComMessage.eMesData.COMMON, 209, m_NowLevel.ToString(), _next_lvl.ToString() );
		}
		else
		{
			_titlename =  ComMessage.GetText( ComMessage.eMesData.COMMON, 267, m_NowLevel.ToString() );
		}

		init_param.m_TitleText = VillageDefine.GetBuildTypeName( (eBuildType)_type, _titlename );
		init_param.m_ExplainTextNo = 114 + _type;

		m_LevelUpPoss = ( flag == 0 && ComUser.WorkPointRest > 0 );

		// Only one main state is chosen, in this order: level max, missing symbol level, then no
		// work points left.
		if( iz( flag, eFacBuild.LEVEL_MAX ) == true )
		{
			init_param.m_State = ComDisp2DInfoConst.InitParam.eState.LEVEL_MAX;
			init_param.m_ExplainTextNo = 226;
			init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.LEVEL_MAX );
			_titlename =  ComMessage.GetText( ComMessage.eMesData.COMMON, 208, m_NowLevel.ToString() );

			init_param.m_TitleText = VillageDefine.GetBuildTypeName( (eBuildType)_type, _titlename + "（最大）" );
		}
		else if( iz( flag, eFacBuild.NO_SYMBOL_LEVEL ) == true )
		{
			init_param.m_ExplainTextNo = 249;
			init_param.m_State = ComDisp2DInfoConst.InitParam.eState.SYMBOL;
			init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.SYMBOL );
			_time_disp = true;
		}
		else if( ComUser.WorkPointRest <= 0 )
		{
			init_param.m_ExplainTextNo = 225;
			init_param.m_State = ComDisp2DInfoConst.InitParam.eState.WORK;
			init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.WORK );
		}
		
		// Each missing-resource bit adds its own state flag, so several shortages can be shown at
		// once, and any blocking flag also turns on the time display.
		if( flag != 0 )
		{
			if( iz( flag, eFacBuild.NO_MONEY ) == true )
			{
				init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.MONEY );
			}
			if( iz( flag, eFacBuild.NO_MATERIAL ) == true )
			{
				init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.MATERIAL );
			}
			if( iz( flag, eFacBuild.NO_ITEM_01 ) == true )
			{
				init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.ITEM_01 );
			}
			if( iz( flag, eFacBuild.NO_ITEM_02 ) == true )
			{
				init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.ITEM_02 );
			}
			if( iz( flag, eFacBuild.NO_ITEM_03 ) == true )
			{
				init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.ITEM_03 );
			}
			if( iz( flag, eFacBuild.NO_ITEM_04 ) == true )
			{
				init_param.OnStateFlag( ComDisp2DInfoConst.InitParam.eState.ITEM_04 );
			}

			_time_disp = true;
		}

		// The time text and the button are enabled only when level-up is possible or a block is
		// being explained; a day count shows days only, and otherwise hours or minutes down to
		// seconds are shown.
		if( m_LevelUpPoss == true || _time_disp == true )
		{
			if( _day > 0 )
			{
				init_param.m_TimeTextNo = 211;
				init_param.AddTimeText( _day.ToString() );
			}
			else if( _hour > 0 )
			{
				init_param.m_TimeTextNo = 210;
				init_param.AddTimeText( _hour.ToString() );
				init_param.AddTimeText( _min.ToString() );
				init_param.AddTimeText( _sec.ToString() );
			}
			else
			{
				init_param.m_TimeTextNo = 212;
				init_param.AddTimeText( _min.ToString() );
				init_param.AddTimeText( _sec.ToString() );
			}

			init_param.m_ButtonEnable = true;
		}

		init_param.m_MaterialText = VillageDefine.GetFacLevelParam( m_BuildKind, _next_lvl,VillageDefine.eFacLevelItem.MATERIAL ).ToString();
		init_param.m_MoneyText = VillageDefine.GetFacLevelParam( m_BuildKind, _next_lvl,VillageDefine.eFacLevelItem.MONEY ).ToString();

		int[,] need_item = m_MapMain.GetBuildNeedItem( m_BuildKind, _next_lvl );
		// need_item holds rows of item id and required count, so Length / 2 is the number of rows;
		// for example, a [3,2] array has Length 6 and 3 items.
		if( need_item != null )
		{
			for( int i = 0; i < need_item.Length / 2; i++ )
			{
				init_param.AddItemText( ParamCommon.GetItemFromItemId( need_item[ i, 0 ] ).GetName(), ComUser.GetItemNum( need_item[ i, 0 ] ), need_item[ i, 1 ] );
			}
		}

		ComDisp2DMain.Window.SetInfoConstDisp( ComDisp2DInfoConst.eLayoutType.LEVELUP, init_param, Render2DManager.eLayer.BOT_CEN_B );
	}

	private void ContExitWait()
	{
		// Develop exits the same way as the other inputs, but also queues MAP_DEVELOP as the map's
		// initial scene.
		bool is_jump_develop = ( m_InputType == eInputType.DEVELOP );

		m_Main.NetMapReq = true;
		// Resetting to INIT_START makes the next visit read the group and rebuild the window.
		Step = StepReq = eStep.INIT_START;
		m_CntStep = -1;


		if( is_jump_develop == true )
		{
			m_MapMain.InitVilSceneReq = VillageMain.eVilScene.MAP_DEVELOP;
		}

		m_Main.SetVilSceneReq( VillageMain.eVilScene.MAP );
	}

	//------

	// メイン共通待機入力.
	private void ContMenuMain()
	{
		if( m_CntStep == 0 )
		{
			// Clears input left over from an earlier visit, so this visit cannot exit or start
			// immediately.
			m_InputType = eInputType.NONE;

			if( Fader.ChkFadeOut() == true )
			{
				Fader.StartFadeIn();
			}
		}

		// 仮入力.
		ChkButtonInput();

		// Cancel, exit and develop all leave through EXIT_ALL; ContExitWait tells develop apart by
		// m_InputType.
		if( m_InputType == eInputType.EXIT || m_InputType == eInputType.CANCEL ||
			m_InputType == eInputType.DEVELOP )
		{
			StepReq = eStep.EXIT_ALL;
		}
		else if( m_InputType == eInputType.START )
		{
			StepReq = eStep.ACCESS_LEVELUP;
			m_Main.SoundMain.PlaySe( VillageSoundMain.eSeType.START_BUILD );
		}
	}

	// 入力チェック.
	private void ChkButtonInput()
	{
		ComDisp2DInfoConst.eInputType input_type = ComDisp2DMain.Window.GetInfoConstInputButton();
		// NONE leaves m_InputType unchanged, so the value set on the first menu frame holds until
		// a button is pressed.
		switch( input_type )
		{
		case ComDisp2DInfoConst.eInputType.NONE:
			break;
		case ComDisp2DInfoConst.eInputType.EXIT:
			m_InputType = eInputType.EXIT;
			break;
		case ComDisp2DInfoConst.eInputType.CANCEL:
			m_InputType = eInputType.CANCEL;
			break;
		case ComDisp2DInfoConst.eInputType.LEVELUP:
			// A level-up press while blocked plays a warning and is treated as an exit.
			if( m_LevelUpPoss == true )
			{
				m_InputType = eInputType.START;
			}
			else
			{
				ComSound.SetWarning();
				m_InputType = eInputType.EXIT;
			}
			break;
		case ComDisp2DInfoConst.eInputType.DEVELOP:
			m_InputType = eInputType.DEVELOP;
			break;
		default:
			break;
		}
	}

	//------

	//+++++

	// 直接呼びだし.
	private void ContAccessLevelup()
	{
		// 通信.
		if( m_CntStep == 0 )
		{
			// The material animation is prepared before the request, then played on success or
			// stopped on failure or error.
			m_MapMain.MapDisp2D.PrepareGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAT );
			m_NetReqLevelUp.Request(m_BuildId);
		}

		if( m_NetReqLevelUp.ChkSuccess() == true )
		{
			m_MapMain.MapDisp2D.PlayGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAT );
			
			// The item list is fetched after a successful level-up before the screen exits.
			StepReq = eStep.ACCESS_ITEM_LIST;
		}
		else if( m_NetReqLevelUp.ChkFailed() == true )
		{
			m_MapMain.MapDisp2D.StopGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAT );
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqLevelUp.ResultCode, m_NetReqLevelUp.ErrorMessage );
		}
		else if( m_NetReqLevelUp.ChkError() == true )
		{
			m_MapMain.MapDisp2D.StopGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAT );
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqLevelUp.ResultCode, m_NetReqLevelUp.ErrorMessage );
		}
	}

	// アイテムリスト通信.
	private void ContAccessItemList()
	{
		if( m_CntStep == 0 )
		{
			// Sent once; on success the screen exits, and failure or error goes to the error page.
			m_NetItemList.Request();
		}

		if( m_NetItemList.ChkSuccess() == true )
		{
			StepReq = eStep.EXIT_ALL;
		}
		else if( m_NetItemList.ChkFailed() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetItemList.ResultCode, m_NetItemList.ErrorMessage );
		}
		else if( m_NetItemList.ChkError() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetItemList.ResultCode, m_NetItemList.ErrorMessage );
		}
	}

	//+++++
	// みんな呼ぶ共通ルーチン.

	// GUIの処理.
	public void ContGuiMain()
	{
	}
}
