/*
 * Runs the village-map flow for moving an existing facility, placing a stored one, or building a
 * new one, as a step machine advanced by one ContMain call at a time. InitStart reads the scene
 * mode and the target facility. CONT_MOVE_MAIN checks the cursor cell on every call and reacts to
 * the input type that other code sets through SetInputType. A request step then sends its server
 * request on its first call and polls it until success, which leads to EXIT_ALL or the tutorial
 * step. EXIT_ALL waits for the menu to close and the map to reload, then resets to INIT_START.
 */
using UnityEngine;

/// <summary>
/// 施設移動処理.
/// </summary>
public class VillageMoveMain
{
	/// <summary>
	/// ステップ.
	/// </summary>
	public enum eStep : int
	{
		INIT_START		= 0,		//初期処理開始
		CONT_MOVE_MAIN,				//メインコンテンツ
		ACCESS_MOVE_REQ,			//移動リクエスト
		ACCESS_PLACEMENT_REQ,		//配置リクエスト
		ACCESS_BUILDT_REQ,			//建設リクエスト

		ACCESS_TUTO_REQ,			//チュートリアルリクエスト
		EXIT_ALL,					//終了処理

		NUM,						//ステップ数
	};

	/// <summary>
	/// チュートリアル指定インデックス.
	/// </summary>
	private enum eTutoNo : int
	{
		NONE			= -1,

		/// <summary>
		/// These values are cast to int and passed as tutorial ids to ContAccessSetTutoClear, so
		/// they must match the ids 5 and 8 that ContAccessBuildReq checks with ChkTutoId.
		/// </summary>
		FIRST			= 5,		//初建造

		INN				= 8,		//宿建設

		NUM,
	};

	/// <summary>
	/// 入力タイプ.
	/// </summary>
	public enum eInputType : int
	{
		NONE			= 0,		//なし
		CANCEL						// キャンセル
			,MOVE					// 移動
			,ROT					// 回転（使用しない）
			,STORAGE				// 倉庫管理
		,NUM
	};

	/// <summary>
	/// 移動状態.
	/// </summary>
	public enum eMoveStat : int
	{
		NONE			= 0,		//なし

		/// <summary>
		/// ChkFacMove sets this on every main-step call; SAME is only set outside placement mode.
		/// </summary>
		MOVE						//移動可能
			,FAILE					//エラー不能
			,SAME					//位置変化なし

		,NUM
	};

	//スタック
	private eStep m_Step;			//処理ステップ
	/// <summary>
	/// ContMain copies this into m_Step at the start of its next call and resets m_CntStep, so a
	/// requested step starts one call later.
	/// </summary>
	private eStep m_StepReq;			//処理ステップ変更リクエスト
	private eInputType m_InputType;
	private eBuildKind m_BuildKind;		//対象施設
	/// <summary>
	/// Set equal to m_BuildKind in InitStart; ContAccessMoveReq compares the two to tell the server
	/// whether the kind changed.
	/// </summary>
	private eBuildKind m_BuildKindOld;	//対象施設。前回入力時
	private eMoveStat m_MoveStat;

	private eBuildType m_NewBuildType;	// 新規建設する建物タイプ
	private int m_Level;				//対象施設レベル
	/// <summary>
	/// Reset to -1 on every step change, so once Utility.AddCount has run, the first call of a step
	/// sees 0; the request steps send only at 0.
	/// </summary>
	private int m_CntStep = -1;
	private int m_CntStart = -1;
	/// <summary>
	/// Stays -1 in placement and new-build modes and is passed as such to ChkFacilitiesSpace.
	/// </summary>
	private int m_GroupNo = -1;
	private int m_BeforePosX = -1;
	private int m_BeforePosY = -1;
	private int m_AfterPosX = -1;
	private int m_AfterPosY = -1;

	private int m_PlacementFaciNo = 1;		//施設配置管理番号.
	/// <summary>
	/// Set from outside before a placement starts; outside placement mode, InitStart overwrites it
	/// with the id at the facility's cell.
	/// </summary>
	private long m_PlacementFaciId = 1;		//施設配置管理番号.

	//ローカル
	VillageMain m_Main = null;
	VillageMapMain m_MapMain = null;
	VillageMapData m_MapData = null;
	VillageFacNetReqMove m_NetReqMove = null;
	VillageFacNetReqPlacement m_NetReqPlacement = null;
	VillageFacNetReqBuild m_NetReqBuild = null;
	private bool isModelReq = false;			//背景モデル更新リクエスト

	private bool isPlacementFg = false;	//配置モードフラグ.
	/// <summary>
	/// Set when a move, placement or build is confirmed; ContExitWait turns it into
	/// m_Main.NetMapReq.
	/// </summary>
	private bool isMapLoadReq = false;		//マップ表示リクエスト

	private bool isNewBuildFg = false;			// 新規建設モードフラグ.
	private eTutoNo m_TutoNo = eTutoNo.NONE;		//チュートリアル指定

	/// <summary>
	/// Set through SetInputType; when true, ContExitWait returns until the move menu reports fully
	/// closed.
	/// </summary>
	private bool isWaitCloseMenuFg = false;	// 閉じる演出が終わったらステップ切り替え

	//コンストラクタ
	public VillageMoveMain( VillageMain parent )
	{
		//初期化
		m_Main = parent;
		m_MapMain = m_Main.MapMain;
		m_MapData = m_MapMain.MapData;
		// The three request objects are created once per instance and dropped by ContChangeScene.
		m_NetReqMove = new VillageFacNetReqMove( m_Main );
		m_NetReqPlacement = new VillageFacNetReqPlacement( m_Main );
		m_NetReqBuild = new VillageFacNetReqBuild( m_Main );
	}

	public eStep Step
	{
		get { return m_Step; }
		set	{ m_Step = value; }
	}
	public eStep StepReq
	{
		get { return m_StepReq; }
		set { m_StepReq = value; }
	}
	public eInputType InputType
	{
		get { return m_InputType; }
	}

	public eBuildKind BuildKind	{ get { return m_BuildKind; } }
	public eMoveStat MoveStat { get { return m_MoveStat; } }

	public eBuildType NewBuildType
	{
		get { return m_NewBuildType; }
		set { m_NewBuildType = value; }
	}
	public long PlacementFaciId
	{
		get { return m_PlacementFaciId; }
		set { m_PlacementFaciId = value; }
	}

	public int Level
	{
		get { return m_Level; }
	}
	public int CntStart { get { return m_CntStart; } }
	public int BeforePosX { get { return m_BeforePosX; } }
	public int BeforePosY { get { return m_BeforePosY; } }
	public int PlacementFaciNo
	{
		get { return m_PlacementFaciNo; }
		set { m_PlacementFaciNo = value; }
	}
	public bool RotPossibleFg
	{
		get {
			// Rotation is never offered; the ROT input type has no handling in this class.
			return false;
		}
	}
	public bool ModelReq
	{
		get { return isModelReq; }
		set { isModelReq = value; }
	}
	public bool PlacementFg
	{
		get { return isPlacementFg; }
		set { isPlacementFg = value; }
	}
	public bool NewBuildFg { get { return isNewBuildFg; } }


	//シーンチェンジ時のデータクリアー
	public void ContChangeScene()
	{
		// NetReq＊をnullクリアーする
		m_NetReqBuild = null;
		// Drops the request objects created in the constructor.
		m_NetReqPlacement = null;
		m_NetReqMove = null;
	}



	//メインコンテンツ
	public void ContMain()
	{
		//---------------------------------------------------
		// ステップ切り替え処理
		//---------------------------------------------------
		if( Step != StepReq ){
			Step = StepReq;
			// -1 so that the AddCount below makes the first call of the new step count 0.
			m_CntStep = -1;
		}

		Utility.AddCount( ref m_CntStep );	//ステップ内カウント

		switch( Step )
		{
			//初期化
			case eStep.INIT_START:
				InitStart();
				break;

			//メイン
			case eStep.CONT_MOVE_MAIN:
				ContMenuMain();
				break;

			//アクセス
			case eStep.ACCESS_MOVE_REQ:
				ContAccessMoveReq();
				break;
			case eStep.ACCESS_PLACEMENT_REQ:
				ContAccessPlacementReq();
				break;
			case eStep.ACCESS_BUILDT_REQ:
				ContAccessBuildReq();
				break;
			case eStep.ACCESS_TUTO_REQ:
				ContAccessTutoReq();
				break;

			//終了
			case eStep.EXIT_ALL:
				ContExitWait();
				break;
		}

		// チュートリアル矢印更新
		m_MapMain.ContTutoUpdate();

		// カーソルモデルNo表示OFF
		m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );

		// 2Dアイコン処理
		m_MapMain.MapDisp2D.ContMain( true );
	}

	//初期化
	private void InitStart()
	{
		// Fetched again on every start instead of relying on the reference taken in the
		// constructor.
		m_MapData = m_MapMain.MapData;
		isPlacementFg = false;
		isNewBuildFg = false;

		// FAC_PLACE_MOVE means placement only, FAC_BUILD_MOVE means placement plus new build, and
		// any other scene means moving a facility already on the map.
		if( m_Main.VilScene == VillageMain.eVilScene.FAC_PLACE_MOVE ) {
			isPlacementFg = true;
		} else
		if( m_Main.VilScene == VillageMain.eVilScene.FAC_BUILD_MOVE ) {
			isPlacementFg = true;
			isNewBuildFg = true;
		}

		// Takes effect on the next ContMain call, which then runs ContMenuMain with m_CntStep 0.
		StepReq = eStep.CONT_MOVE_MAIN;
		m_InputType = eInputType.NONE;
		m_MoveStat = eMoveStat.NONE;
		m_CntStart = 0;
		m_GroupNo = -1;
		m_Level = 0;

		m_TutoNo = eTutoNo.NONE;
		isMapLoadReq = false;

		if( isPlacementFg )
		{
			// In placement modes the start is the current cursor cell; m_BeforePosX/Y are not set
			// here and keep earlier values.
			m_AfterPosX = m_MapMain.MapChipMoveX;
			m_AfterPosY = m_MapMain.MapChipMoveY;

			if(isNewBuildFg) {
				//新規建設専用
				m_BuildKind = eBuildKind.NONE1;
				// Linear scan from NONE1 for the first kind whose ConvBuildKindToBuildType equals
				// m_NewBuildType; if no kind matches, the loop stops with m_BuildKind at value 76.
				while( (int)m_BuildKind < 76 ) {
					if( m_NewBuildType == VillageDefine.ConvBuildKindToBuildType( m_BuildKind ) ) {
						break;
					}
					m_BuildKind = m_BuildKind + 1;
				}
			} else {
				// Kind and level come from the owned facility record that matches
				// m_PlacementFaciId.
				m_BuildKind = ComUser.GetOwnerFacFromId(m_PlacementFaciId).BuildKind;
				m_Level = ComUser.GetOwnerFacFromId(m_PlacementFaciId).Level;
			}
		}
		else
		{
			//移動位置取得
			m_GroupNo = m_MapData.GetGroupNo( m_MapMain.SubInputPosX, m_MapMain.SubInputPosY );
			// The touched cell is mapped to its group, and the group's origin becomes the starting
			// position.
			m_BeforePosX = m_MapData.Group[m_GroupNo].PosX;
			m_BeforePosY = m_MapData.Group[m_GroupNo].PosY;

			// After-position starts equal to the before-position, so ChkFacMove reports SAME until
			// the cursor moves.
			m_AfterPosX = m_BeforePosX;
			m_AfterPosY = m_BeforePosY;
			m_BuildKind = m_MapData.GetBuildKind( m_BeforePosX, m_BeforePosY );
			m_Level = m_MapData.GetBuildLevel( m_BeforePosX, m_BeforePosY );
			m_PlacementFaciId = m_MapData.GetFacId( m_BeforePosX, m_BeforePosY );
		}

		// Snapshot for the kind-change flag sent with a move request.
		m_BuildKindOld = m_BuildKind;

		//建設地マーカー表示ON
		if( m_MapMain.IsConstruct ) {
			m_Main.MapModel.SetTownGridVisible( true );
		}
	}

	//終了
	private void ContExitWait()
	{
		if( isWaitCloseMenuFg ) {
			// Returning here retries on the next call, so the exit is delayed until the close
			// animation finishes.
			if( m_Main.MapMain.MapDisp2D.IsCloseMoveMenu() ) {		//メニューが完全に閉じたかチェック
				//完全に閉じたので、終わっていい
			} else {
				//まだ閉じてないので待つ
				return;
			}
		}

		//マップ読み込み更新処理			変化がなくてもリロードする
		if ( isMapLoadReq ){
			isMapLoadReq = false;
			// The reload is always requested after a confirmed action, even without a visible
			// change; the return below waits while m_Main.NetMapReq stays true.
			m_Main.NetMapReq = true;
		}
		if ( m_Main.NetMapReq ) {
			return;
		}

		//建設地マーカー表示OFF
		if( m_MapMain.IsConstruct ) {
			m_Main.MapModel.SetTownGridVisible( false );
			if (!isPlacementFg) {
				// Resets the current map model's move offset only when moving an existing
				// facility.
				m_Main.MapModel.MapModelCurr.SetMove(0, 0, false);
			}

			if( m_InputType == eInputType.MOVE ) {
				//決定ＳＥ
				m_Main.SoundMain.PlaySe(VillageSoundMain.eSeType.BUILD_SET2);

			}
		}

		//メインに戻る
		m_Step = eStep.INIT_START;
		// Both step and request are set directly, so the next ContMain runs InitStart with no
		// pending step change.
		m_StepReq = eStep.INIT_START;
		m_CntStep = -1;
		m_CntStart = -1;
		isWaitCloseMenuFg = false;

		// For STORAGE no scene request is made here, leaving the scene switch to other code.
		if( m_InputType == eInputType.STORAGE )
		{
		}
		else
		{
			m_Main.SetVilSceneReq( VillageMain.eVilScene.MAP );
		}
	}

	//メニューメイン
	private void ContMenuMain()
	{
		//---------------------------------------------------
		// ステップ開始処理
		//---------------------------------------------------
		if( m_CntStep == 0 )
		{
			// m_CntStart restarts on the first call of this step and then counts up on each call.
			m_CntStart = 0;
			if( Fader.ChkFadeOut() ) {
				Fader.StartFadeIn();
			}
		}
		Utility.AddCount( ref m_CntStart );		//ステップ開始カウント

		// Validation runs before input handling so that m_MoveStat reflects the current cursor
		// cell when MOVE is processed.
		ChkFacMove();
		//入力状態に応じてメニューを開閉
		if( VillageMapInput.TouchState == VillageMapInput.eTouchState.BEGIN )
		{
			m_Main.MapMain.MapDisp2D.OpenMoveMenu(false);
		}
		else if( VillageMapInput.TouchState == VillageMapInput.eTouchState.RELEASE )
		{
			m_Main.MapMain.MapDisp2D.OpenMoveMenu(true);
		}

		if( m_InputType == eInputType.STORAGE )
		{
			StepReq = eStep.EXIT_ALL;		// 倉庫管理へ
		}

		//ボタン入力
		if( m_InputType == eInputType.MOVE )
		{
			// New build takes priority over placement, which takes priority over moving an
			// existing facility.
			if( isNewBuildFg ) {
				StepReq = eStep.ACCESS_BUILDT_REQ;
			} else
			if( isPlacementFg ) {
				//移動しないで終わらされた場合は、通信不要
				if( m_MoveStat == eMoveStat.SAME ) {
					StepReq = eStep.EXIT_ALL;
					return;
				}
				StepReq = eStep.ACCESS_PLACEMENT_REQ;
			} else {
				StepReq = eStep.ACCESS_MOVE_REQ;
			}
			// Reached for all three request paths, but not for the early SAME exit above.
			isMapLoadReq = true;
		}
		else
		if( m_InputType == eInputType.CANCEL )
		{
			StepReq = eStep.EXIT_ALL;
		}
	}

	//建設位置チェック
	private void ChkFacMove()
	{
		m_AfterPosX = m_MapMain.MapChipMoveX;
		m_AfterPosY = m_MapMain.MapChipMoveY;
		// A negative cell means the cursor is not on a map cell, giving NONE.
		if( m_AfterPosX < 0 || m_AfterPosY < 0 )
		{
			m_MoveStat = eMoveStat.NONE;
			return;
		}

		//位置が変化無し
		if( m_BeforePosX == m_AfterPosX && m_BeforePosY == m_AfterPosY && !isPlacementFg )
		{
			m_MoveStat = eMoveStat.SAME;
			return;
		}

		//建設出来るかのチェック
		if( !m_MapData.ChkFacilitiesSpace( m_BuildKind, m_AfterPosX, m_AfterPosY, m_GroupNo ) )
		{
			m_MoveStat = eMoveStat.FAILE;
			return;
		}

		m_MoveStat = eMoveStat.MOVE;
	}

	//アクセス：移動
	private void ContAccessMoveReq()
	{
		// Recomputed on every call, but only the first call of the step sends it.
		bool is_buildkind_change = false;

		//リクエスト生成
		if( m_CntStep == 0 )
		{
			//リクエスト内容をスタック
			if( m_BuildKind != m_BuildKindOld ) {
				is_buildkind_change = true;
			}
			// Sent on the step's first call only; later calls just poll the result.
			m_NetReqMove.Request( m_PlacementFaciId, m_AfterPosX, m_AfterPosY, m_BuildKind, is_buildkind_change );
		}

		//確認
		if( m_NetReqMove.ChkSuccess() )
		{
			StepReq = eStep.EXIT_ALL;
		}
		else if( m_NetReqMove.ChkFailed() || m_NetReqMove.ChkError() )
		{
			// On failure or error the error page is shown, and this method leaves the step
			// unchanged.
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqMove.ResultCode, m_NetReqMove.ErrorMessage, true );
		}
	}

	//アクセス：配置
	private void ContAccessPlacementReq()
	{
		//リクエスト生成
		if( m_CntStep == 0 )
		{
			//リクエスト内容をスタック
			m_NetReqPlacement.Request( m_AfterPosX, m_AfterPosY, m_PlacementFaciId );
		}

		//確認
		if( m_NetReqPlacement.ChkSuccess() )
		{
			//ＳＥ
			m_Main.SoundMain.PlaySe( VillageSoundMain.eSeType.START_BUILD );
			StepReq = eStep.EXIT_ALL;
		}
		else if( m_NetReqPlacement.ChkFailed() )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqPlacement.ResultCode, m_NetReqPlacement.ErrorMessage, true );
		}
		//エラー
		else if( m_NetReqPlacement.ChkError() )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqPlacement.ResultCode, m_NetReqPlacement.ErrorMessage, true );
		}
	}

	//アクセス：建設
	private void ContAccessBuildReq()
	{
		//リクエスト生成
		if( m_CntStep == 0 )
		{
			//アニメ開始準備
			m_MapMain.MapDisp2D.PrepareGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAT );

			//リクエスト内容をスタック
			m_NetReqBuild.Request( m_BuildKind, m_AfterPosX, m_AfterPosY );
		}

		//確認
		if( m_NetReqBuild.ChkSuccess() )
		{
			//ＳＥ
			m_Main.SoundMain.PlaySe( VillageSoundMain.eSeType.START_BUILD );

			//アニメ開始
			m_MapMain.MapDisp2D.PlayGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAT );

			// Tutorial 5 takes priority; tutorial 8 is used only when 7 is done, 8 is not, and
			// StoryQuestId is at least 10.
			if ( ComTutorial.ChkTutoId( 5 ) == false ) {		//初建造施設チュートリアル
				m_TutoNo = eTutoNo.FIRST;
				StepReq = eStep.ACCESS_TUTO_REQ;
			} else if (ComTutorial.ChkTutoId( 7 ) == true && ComTutorial.ChkTutoId( 8 ) == false && ComUser.StoryQuestId >= 10 ) {	//宿建設チュートリアル（クエスト10クリア後）
				m_TutoNo = eTutoNo.INN;
				StepReq = eStep.ACCESS_TUTO_REQ;
			} else {
				StepReq = eStep.EXIT_ALL;
			}
		}
		else if( m_NetReqBuild.ChkFailed() )
		{
			//アニメ終了
			m_MapMain.MapDisp2D.StopGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAT );

			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqBuild.ResultCode, m_NetReqBuild.ErrorMessage, true );
		}
		else if( m_NetReqBuild.ChkError() )
		{
			//アニメ終了
			m_MapMain.MapDisp2D.StopGetAnime( VillageDisp2DCommonHeader.eGetAnime.MAT );

			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqBuild.ResultCode, m_NetReqBuild.ErrorMessage, true );
		}
	}


	//アクセス：チュートリアル終了
	private void ContAccessTutoReq()
	{
		// Polled on every call until it returns true, then the flow exits.
		if ( ComTutorial.ContAccessSetTutoClear( (int)m_TutoNo ) == true ) {
			StepReq = eStep.EXIT_ALL;
		}
	}

	//認識されたかどうか
	public bool ChkMoveFacPos( int x1, int y1 )
	{
		int sizex = 1;
		int sizey = 1;

		//施設のサイズ
		sizex = VillageDefine.GetBuildParam( BuildKind, VillageDefine.eBuildItem.SIZEX );
		// The size of the current kind replaces the default of 1×1.
		sizey = VillageDefine.GetBuildParam( BuildKind, VillageDefine.eBuildItem.SIZEY );

		// Half-open bounds: with the after-position at (3,4) and a 2×2 size, cells x 3–4 and y 4–5
		// match, so (5,4) returns false.
		if( m_AfterPosX <= x1 && x1 < m_AfterPosX+sizex &&
			m_AfterPosY <= y1 && y1 < m_AfterPosY+sizey )
		{
			return true;
		}
		return false;
	}

	//入力タイプを設定する
	public void SetInputType( eInputType type, bool wait_close ) {
		// Read by ContMenuMain on its next call; MOVE and CANCEL change the step, and STORAGE
		// exits without a scene request.
		m_InputType = type;
		isWaitCloseMenuFg = wait_close;
	}

	//GUIメイン
	public void ContGuiMain()
	{
	}
}
