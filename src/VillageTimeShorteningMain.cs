/*
 * Runs a per-frame step machine that shortens a village facility's build or level-up time, from a
 * confirmation window to a server request and then a result. ContMain is called every frame and
 * dispatches on the current step; step methods never switch directly but write m_StepReq, which
 * takes effect at the start of the next ContMain call. m_CntStep is reset on each switch, and
 * every step uses m_CntStep == 0 for its one-time setup before polling windows, the network
 * component or the map request flag on later frames. A success ends with a map refresh, the
 * quick-complete model change and a return to the map scene.
 */
using UnityEngine;

/// <summary>
/// 拠点マップの時間短縮メイン
/// </summary>
public class VillageTimeShorteningMain
{
	// ============================================================================================================
	/** 時間短縮メイン状態 */
	public enum eStep
	{
		INIT_START = 0,			// 初期開始
		CONT_MENU_MAIN,			// メニュー継続
		ACCESS_TIME_SHORTENING,	// 短縮化のアクセス		
		CONT_WAIT_MAP,			// マップ取得待ち
		CONT_COMP_MSG,			// 完了メッセージ
		CONT_ERR_MSG,			// エラー時のメッセージ
		CONT_CONF_MAG,			// 魔法石削減の確認
		CONT_MAG_SHOP,			// 魔法石ショップを開く
		EXIT_ALL,				// 終了
		// 以下、自動設定
		NUM,
	}
	/** 入力タイプ */
	public enum eInputType
	{
		NONE = 0,		// なし
		EXIT,			// 終了
		START,			// 開始
		CANCEL,			// キャンセル
		// 以下、自動設定
		NUM,
	}

	// ============================================================================================================
	/** ゲームメイン */
	VillageMain m_Main;
	/** 施設通信コンポーネント */
	VillageFacNetReqDirectComp m_NetReqDirectComp;
	/** マップメイン */
	VillageMapMain m_MapMain;
	/** ステップ */
	VillageTimeShorteningMain.eStep m_Step;
	/** ステップ変更要求 */
	VillageTimeShorteningMain.eStep m_StepReq;
	/** 入力タイプ */
	VillageTimeShorteningMain.eInputType m_InputType;
	/** 建物タイプ */
	eBuildType m_BuildType;
	long m_BuildId = -1;			// 拠点ID
	/** 拠点レベル */
	int m_Level;
	/** 拠点レベルUPを扱うか */
	bool m_LevelUpPoss;
	/** 位置Ｘ */
	int m_PosX = -1;
	/** 位置Ｙ */
	int m_PosY = -1;
	/** 成功した場合 */
	bool m_Success;
	/** カウント */
	int m_CntStep = -1;
	/** 拠点設備可否リスト */
	bool[] m_BuildEnableList;

	// ============================================================================================================
	/*
	 *  初期化.
	 */
	public VillageTimeShorteningMain( VillageMain main )
	{
		m_Main = main;

		// The direct-request component sends the shortening call for m_BuildId and is polled by
		// ContAccessTimeShortening for its success, failed or error state.
		m_NetReqDirectComp = new VillageFacNetReqDirectComp( main );
	}

	/*
	 *  シーン変更中ループ.
	 */
	public void ContChangeScene()
	{
	}

	/*
	 *  メインループ.
	 */
	public void ContMain()
	{
		// ステップ変更チェック
		if( m_Step != m_StepReq )
		{
			// A requested step is applied only here, so a change made during this frame's step
			// runs from the next frame.
			m_Step = m_StepReq;
			// The count is set back so the step bodies see 0 on their first frame and run their
			// setup once.
			m_CntStep = -1;
		}

		// カウントする
		Utility.AddCount( ref m_CntStep, 1 );

		// ステップ別
		switch( m_Step )
		{
		// m_Step starts as INIT_START (0), so the first call runs InitStart, which sets m_MapMain
		// before the display call at the end of ContMain uses it.
		case eStep.INIT_START:			// 初期開始
			InitStart();
			break;
		case eStep.CONT_MENU_MAIN:		// メニュー継続		
			ContMenuMain();
			break;
		case eStep.ACCESS_TIME_SHORTENING:	// 短縮化のアクセス
			ContAccessTimeShortening();
			break;
		case eStep.CONT_WAIT_MAP:		// マップ取得待ち
			ContWaitMap();
			break;
		case eStep.CONT_COMP_MSG:		// 完了メッセージ
			ContCompMessage();
			break;
		case eStep.CONT_ERR_MSG:		// エラー時のメッセージ
			ContErrorMessage();
			break;
		case eStep.CONT_CONF_MAG:		// 魔法石削減の確認
			ContConfMagStone();
			break;
		case eStep.CONT_MAG_SHOP:		// 魔法石ショップを開く
			ContMagShop();
			break;
		case eStep.EXIT_ALL:			// 終了
			ContExitWait();
			break;
		}

		// 演出表示
		m_MapMain.MapDisp2D.ContMain( true );
	}

	// ============================================================================================================
	/*
	 *  初期開始.
	 */
	private void InitStart()
	{
		// マップメインを取得
		m_MapMain = m_Main.MapMain;

		// 各種設定
		m_StepReq = eStep.CONT_MENU_MAIN;
		// A later return from the shop re-enters this step, so the success flag is cleared each
		// time.
		m_Success = false;

		// 確認ウィンドウの設定
		InitConfWindow();

		// モデルは表示
		m_Main.SetModelDisp( true );
	}

	/*
	 *  確認ウィンドウの設定.
	 */
	private void InitConfWindow()
	{
		// Everything is read from the currently selected map group, so that selection must already
		// be set when this step starts.
		VillageMapGroup group = m_Main.GetGroup( m_Main.SelGroupNo );
		VillageMapData mapData = m_Main.GetMapData();
		m_BuildType = VillageDefine.ConvBuildKindToBuildType( group.BuildKind );
		m_BuildId = mapData.GetFacId( group.PosX, group.PosY );
		m_Level = mapData.GetBuildLevel( group.PosX, group.PosY );
		m_PosX = group.PosX;
		m_PosY = group.PosY;

		// 建築情報を取得する
		int constIdx = m_MapMain.GetBuildData( group.PosX, group.PosY );
		if( constIdx == -1 )
		{
			// A build entry is looked up first, and a level-up entry is used when none is found.
			constIdx = m_MapMain.GetLevelUpData( group.PosX, group.PosY );
		}

		// タイトル情報を設定する
		ComDisp2DInfoConst.InitParam param = new ComDisp2DInfoConst.InitParam();
		param.m_OwnerId = m_BuildId;
		eBuildKind buildKind = VillageDefine.ConvBuildTypeToBuildKind( m_BuildType );
		// Max(1, ...) makes a level-0 facility use level-1 icon data, and the model level is
		// turned into a zero-based icon level.
		int iconLvl = VillageDefine.GetFacLevelParam( buildKind, Mathf.Max( 1, m_Level ), VillageDefine.eFacLevelItem.MODEL_LVL ) - 1;
		param.MakeIconId( m_BuildType, iconLvl );
		param.m_TitleTextNo = 0;
		string levelText = string.Empty;
		// With a maximum of 5, level 3 gives 4 < 5 and uses text 209 with "3" and "4", while level
		// 4 uses text 267 with "4" only.
		if( m_Level + 1 < VillageDefine.GetFacLevelMax(buildKind) )
		{
			levelText = ComMessage.GetText( ComMessage.eMesData.COMMON, 209, new object[]{ m_Level.ToString(), (m_Level+1).ToString() } );
		}
		else
		{
			levelText = ComMessage.GetText( ComMessage.eMesData.COMMON, 267, new object[]{ m_Level.ToString() } );
		}
		param.m_TitleText = VillageDefine.GetBuildTypeName( m_BuildType, levelText );

		// 完成時間を計算する
		long time = UtilClock.GetDateTimeDiv( m_MapMain.ConstData[constIdx].CompDayTime, ComUpdate.Instance.ServerDayTime, true );
		int year, month, day, hour, min, sec;
		UtilClock.ConvDateTimeSplit( out year, out month, out day, out hour, out min, out sec, time );
		// The largest non-zero unit decides the format, so 1 day 3 hours shows only the day count.
		if( day > 0 )
		{
			param.m_TimeTextNo = 211;
			param.AddTimeText( day.ToString() );
		}
		else
		if( hour > 0 )
		{
			// With 0 days and 2 hours, hours, minutes and seconds are all shown.
			param.m_TimeTextNo = 210;
			param.AddTimeText( hour.ToString() );
			param.AddTimeText( min.ToString() );
			param.AddTimeText( sec.ToString() );
		}
		else
		{
			// With 0 days and 0 hours, for example 45 minutes and 10 seconds, text 212 gets "45"
			// and "10".
			param.m_TimeTextNo = 212;
			param.AddTimeText( min.ToString() );
			param.AddTimeText( sec.ToString() );
		}

		// The cost uses whole minutes and drops seconds: 1 day, 2 hours and 5 minutes gives 1440 +
		// 120 + 5 = 1565.
		int magNum = VillageDefine.GetFacChargeNeedMagStone( (day*24)*60 + (hour*60) + min );
		param.m_ExplainTextNo = 254;
		param.AddExplainText( magNum.ToString() );

		// タイトル窓を開く
		ComDisp2DMain.Window.SetInfoConstDisp( ComDisp2DInfoConst.eLayoutType.JITAN, param, Render2DManager.eLayer.BOT_CEN_B );
	}

	/*
	 *  終了処理.
	 */
	private void ContExitWait()
	{
		// マップ取得チェック
		if( m_CntStep == 0 && m_Success )
		{
			// On success a map fetch is requested again on the first exit frame, before the
			// quick-complete change is applied.
			m_Main.NetMapReq = true;
		}

		// マップ取得待ち
		if( m_Main.NetMapReq )
		{
			// m_Main clears NetMapReq once the fetch is done, and the code waits here until then.
			return;
		}

		// クイック完成
		if( m_Success )
		{
			// The model at the stored position is switched to its completed state only after the
			// map data is current.
			m_Main.MapModel.SetQuickComplete( m_PosX, m_PosY );
		}

		// 初期化
		m_Step = eStep.INIT_START;
		// Both step fields and the count are reset directly, so the next entry into this scene
		// starts again at InitStart.
		m_StepReq = eStep.INIT_START;
		m_CntStep = -1;

		// 拠点シーンへ
		m_Main.SetVilSceneReq( VillageMain.eVilScene.MAP );
	}

	/*
	 *  メニュー継続.
	 */
	private void ContMenuMain()
	{
		// 設定窓オープン
		if( m_CntStep == 0 )
		{
			// Input from an earlier pass is cleared, and the screen fades in if it is still faded
			// out.
			m_InputType = eInputType.NONE;
			// フェードインする
			if( Fader.ChkFadeOut() == true )
			{
				Fader.StartFadeIn();
			}
		}

		// 入力チェック
		if( !ComDisp2DMain.Window.ChkWindowDisp(true) )
		{
			// Buttons are read only once the info window is no longer shown.
			switch( ComDisp2DMain.Window.GetInfoConstInputButton() )
			{
			case ComDisp2DInfoConst.eInputType.EXIT:
			case ComDisp2DInfoConst.eInputType.CANCEL:	
				// EXIT and CANCEL both leave without sending a request.
				m_StepReq = eStep.EXIT_ALL;
				break;
			case ComDisp2DInfoConst.eInputType.DECIDE:
				m_StepReq = eStep.ACCESS_TIME_SHORTENING;
				break;
			}
		}
	}

	/*
	 *  短縮化アクセス継続.
	 */
	private void ContAccessTimeShortening()
	{
		// 短縮開始
		if( m_CntStep == 0 )
		{
			// 拠点設備の含有を取得
			SetupBuildFaciEnableList();

			// 獲得演出の準備
			m_MapMain.MapDisp2D.PrepareGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAG );

			// リクエスト
			m_NetReqDirectComp.Request(new object[]
			{
				m_BuildId
			});
		}

		// 短縮の完了チェック
		if( m_NetReqDirectComp.ChkSuccess() == true )
		{
			// 拠点設備の含有の新規チェック
			SetBuildFaciNewBitFg();
			// 獲得演出を流す
			m_MapMain.MapDisp2D.PlayGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAG );
			// m_Success later makes ContExitWait refresh the map and apply quick completion.
			m_Success = true;
			m_StepReq = eStep.CONT_WAIT_MAP;
		}
		else
		if( m_NetReqDirectComp.ChkFailed() == true )
		{
			// アクセス失敗
			m_MapMain.MapDisp2D.StopGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAG );
			// A failed result goes straight to the error page, and the step is not changed.
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqDirectComp.ResultCode, m_NetReqDirectComp.ErrorMessage, true );
		}
		else
		if( m_NetReqDirectComp.ChkError() == true )
		{
			// アクセスエラー
			m_MapMain.MapDisp2D.StopGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAG );

			// サーバから帰ってくるエラーで魔法石が足りない場合は、購入メッセージを表示する
			if( m_NetReqDirectComp.ResultCode == -20102 )
			{
				// This result code leads to the magic-stone confirmation, and from there to the
				// shop.
				m_StepReq = eStep.CONT_CONF_MAG;
			}
			// サーバから帰ってくるエラーで建築が終了している場合は、アナウンスウィンドウを開く
			else
			if( m_NetReqDirectComp.ResultCode == -20306 ||
				m_NetReqDirectComp.ResultCode == -20301 )
			{
				// These two codes show a message instead of the error page, then exit.
				m_StepReq = eStep.CONT_ERR_MSG;
			}
			else
			{
				// Any other error code goes to the error page.
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqDirectComp.ResultCode, m_NetReqDirectComp.ErrorMessage, true );
			}
		}
	}

	/*
	 *  短縮完了後のマップ取得待ち.
	 */
	private void ContWaitMap()
	{
		// マップリクエスト
		if( m_CntStep == 0 )
		{
			// The map is requested again so the state after the shortening is loaded before the
			// completion window opens.
			m_Main.NetMapReq = true;
		}

		// リクエストが終わるまで待ち
		if( !m_Main.NetMapReq )
		{
			// 要請のチェック
			m_MapMain.ChkDevStatAllMapDevelop();

			// 施設完了
			m_StepReq = eStep.CONT_COMP_MSG;
		}
	}

	/*
	 *  施設完了メッセージ.
	 */
	private void ContCompMessage()
	{
		// The window, effect and sound start once on the step's first frame, and every later frame
		// only polls for input.
		if( m_CntStep == 0 )
		{
			// 完了ウィンドウ表示
			InitCompWindow();

			// エフェクト開始
			m_Main.MapModel.SetEffectStart( VillageMapModelBase.eEffectType.BUILD_COMP_1x1, m_PosX, m_PosY );
			// 施設完了のSE
			m_Main.SoundMain.PlaySe( VillageSoundMain.eSeType.BUILD_COMP );
		}

		// 入力チェック
		if( !ComDisp2DMain.Window.ChkWindowDisp(true) )
		{
			switch( ComDisp2DMain.Window.GetInfoConstInputButton() )
			{
			case ComDisp2DInfoConst.eInputType.EXIT:
			case ComDisp2DInfoConst.eInputType.DECIDE:
			case ComDisp2DInfoConst.eInputType.CANCEL:	
				m_StepReq = eStep.EXIT_ALL;
				break;
			}
		}
	}

	/// <summary>
	/// エラーメッセージ.
	/// </summary>
	public void ContErrorMessage()
	{
		if( m_CntStep == 0 )
		{
			int messegeId = 0;
			// Level 0 means the facility is being built rather than levelled up, so a different
			// message is used.
			if( m_Level == 0 )
			{
				messegeId = 274;
			}
			else
			{
				messegeId = 275;
			}
			// The alert closes after its first frame, and the step then exits the scene.
			ComAlart.SetNormalSSWindowOk( messegeId, new object[]{ string.Empty } );
			ComSound.PlaySe( ComSound.eSeList.ERROR );
		}
		else
		if( !ComAlart.ChkWindowDisp() )
		{
			m_StepReq = eStep.EXIT_ALL;
		}
	}

	/// <summary>
	/// 魔法石削減を認める
	/// </summary>
	public void ContConfMagStone()
	{
		// 確認ウィンドウを開く
		if( m_CntStep == 0 )
		{
			// 警告ウィンドウ表示
			ComAlart.SetNormalSMWindowYesNo( 345, new object[]{} );
			// The next frame checks for DECIDE or CANCEL once the alert has closed, and any other
			// button leaves the step waiting.
			ComSound.PlaySe( ComSound.eSeList.WINDOW_CONFIRM );
		}
		// 警告ウィンドウ確認が終わるまで待つ
		else if( !ComAlart.ChkWindowDisp() )
		{
			switch( ComAlart.GetInputButton() )
			{
			case ComAlart.eButton.DECIDE:
				m_StepReq = eStep.CONT_MAG_SHOP;
				break;
			case ComAlart.eButton.CANCEL:
				m_StepReq = eStep.EXIT_ALL;
				break;
			}
		}
	}

	/*
	 *  魔法石ショップオープン.
	 */
	public void ContMagShop()
	{
		// ショップ開始
		if( m_CntStep == 0 )
		{
			// The shop opens on the magic-stone tab, and later frames only wait for it to close.
			ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE );
		}
		// ショップ終了チェック
		else
		if( !ComUpdate.Instance.Shop.ChkShopOpen() )
		{
			// Going back to INIT_START rebuilds the confirmation window, so the time and cost are
			// worked out again after a purchase.
			m_StepReq = eStep.INIT_START;
		}
	}

	/*
	 *  施設完成のウィンドウを開く.
	 */
	private void InitCompWindow()
	{
		// The facility is looked up again by id, and its build type is used for the icon and
		// title.
		OwnerFac ownerFac = ComUser.GetOwnerFacFromId( m_BuildId );

		// タイトル情報を設定する
		ComDisp2DInfoConst.InitParam param = new ComDisp2DInfoConst.InitParam();
		param.m_OwnerId = m_BuildId;
		eBuildKind buildKind = VillageDefine.ConvBuildTypeToBuildKind( ownerFac.BuildType );
		// The icon uses m_Level + 1, the level reached once the work is finished.
		int iconLvl = VillageDefine.GetFacLevelParam( buildKind, m_Level + 1, VillageDefine.eFacLevelItem.MODEL_LVL ) - 1;
		param.MakeIconId( ownerFac.BuildType, iconLvl );
		param.m_TitleTextNo = 0;
		string levelText = string.Empty;
		if( m_Level + 1 < VillageDefine.GetFacLevelMax(buildKind) )
		{
			levelText = ComMessage.GetText( ComMessage.eMesData.COMMON, 209, new object[]{ m_Level.ToString(), (m_Level+1).ToString() } );
		}
		else
		{
			levelText = ComMessage.GetText( ComMessage.eMesData.COMMON, 267, new object[]{ m_Level.ToString() } );
		}
		param.m_TitleText = VillageDefine.GetBuildTypeName( ownerFac.BuildType, levelText );

		// 説明文を設定する
		param.m_ExplainTextNo = 114 + (int)ownerFac.BuildType;

		// タイトル窓を開く
		ComDisp2DInfoConst.eLayoutType cmpType = m_Level == 0 ? ComDisp2DInfoConst.eLayoutType.CONST_COMP : ComDisp2DInfoConst.eLayoutType.LEVELUP_COMP;
		// Level 0 uses the construction-complete layout, and any other level uses the level-up
		// layout.
		ComDisp2DMain.Window.SetInfoConstDisp( cmpType, param, Render2DManager.eLayer.BOT_CEN_B );
	}

	/*
	 *  拠点設備の含有する、リストを作成する.
	 */
	private void SetupBuildFaciEnableList()
	{
		// Only the SYMBOL type records unlocks, so for other types the list stays null and
		// SetBuildFaciNewBitFg also returns early.
		if( m_BuildType != eBuildType.SYMBOL )
		{
			return;
		}

		// 可能リストを初期化する
		m_BuildEnableList = new bool[38];
		// The table is read from row 1 until column 0 is negative: column 0 gives the build type
		// and column 1 the level it needs.
		for( int i=1; MapFacBuildNum.m_FacBuildMax[i,0]>=0; i++ )
		{
			// This runs before the request, so the list holds the types already unlocked at the
			// old level.
			if( MapFacBuildNum.m_FacBuildMax[i,1] <= m_Level )
			{
				eBuildType buildType = (eBuildType)MapFacBuildNum.m_FacBuildMax[i,0];
				m_BuildEnableList[(int)buildType] = true;
			}
		}
	}

	/*
	 *  拠点設備の含有の新規チェック.
	 */
	private void SetBuildFaciNewBitFg()
	{
		if( m_BuildType != eBuildType.SYMBOL )
		{
			return;
		}

		// 現在のリストと比較して、新規が有ったら、新規フラグをたてる
		bool newFg = false;
		// m_Level still holds the old level, so + 1 is the level after completion. A row with
		// level 3 at old level 2 was not in the list and is now marked new.
		int chkLevel = m_Level+1;
		for( int i=1; MapFacBuildNum.m_FacBuildMax[i,0]>=0; i++ )
		{
			if( MapFacBuildNum.m_FacBuildMax[i,1] <= chkLevel )
			{
				eBuildType buildType = (eBuildType)MapFacBuildNum.m_FacBuildMax[i,0];
				// 現在のフラグで可否が見つからない？
				if( !m_BuildEnableList[(int)buildType] )
				{
					// パラメータ設定
					ComOption.SetBuildFaciNewBitFg( buildType );
					// All new types are flagged first, and the options are then saved only once.
					newFg = true;
				}
			}
		}

		// 新規が有る場合は更新
		if( newFg == true )
		{
			// オプション更新
			ComOption.ContSave();
		}
	}

	/*
	 *  GUI表示メイン.
	 */
	public void ContGuiMain()
	{
	}
}
