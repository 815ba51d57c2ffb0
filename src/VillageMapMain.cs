/*
 * Runs the village map in two modes, development and construction, each with its own controller.
 * m_MapContCurr points at the active one, and most queries and per-frame calls are forwarded to
 * it. ContMain runs each frame: it notices when the map model's mode differs from its own, runs
 * the active controller, swaps controllers when a mode change is pending, and steps the village
 * effect load until it finishes. ForceSetMapMode performs the same swap at once. ContChangeScene
 * tears down the 2D display and both controllers and drops its references to them.
 */
using UnityEngine;
using LanbeTix;

/// <summary>
/// 村マップメイン
/// </summary>
public class VillageMapMain {

	// 入力制御
	private enum eSubInput{
		NONE			= 0,
		MOVE_FACILITIES,			/* 施設移動 */

		NUM,
	}

	private const float GET_TIMER_INTERVAL = 60f;		// データ取得のタイマ

	private VillageMain m_Main;
	private VillageMapDisp2DMain			m_MapDisp2D;		// Disp2Dメイン
	private VillageMapContDevelop			m_MapDevelop;		// 開発入力
	private VillageMapContConstruct			m_MapConstruct;		// 建造入力
	/// <summary>
	/// Only ever assigned m_MapDevelop or m_MapConstruct, and it starts on the development
	/// controller to match m_MapMode's initial value.
	/// </summary>
	private VillageMapContBase				m_MapContCurr;		// 開発＆建造処理

	private bool					m_InitNoFadeIn=false;		// 村初期化 フェードインしない

	private VillageDefine.eMapMode	m_MapMode;					// 表示モード
	/// <summary>
	/// Starts at MAP; outside code reads and writes it through NextVilSceneReq.
	/// </summary>
	private VillageMain.eVilScene	m_NextVilSceneReq = VillageMain.eVilScene.MAP;	// エフェクトロード Req
	private VillageMain.eVilScene	m_InitVilSceneReq = VillageMain.eVilScene.NONE;	// 村モデル初期化処理が終わった後の次シーン
	/// <summary>
	/// Cursor passed to and returned from ComLoad.ContEffectLoad on each frame; a negative value
	/// means loading has finished.
	/// </summary>
	private int 					m_EffectLoadStep = 0;		// エフェクトロードステップ
	/// <summary>
	/// Raised by ContMain when the map model reports another mode, or from outside through the
	/// property, and consumed in the same ContMain pass after the controller has run.
	/// </summary>
	private bool					m_MapModeChangeReq = false;	// モードチェンジ要求
	/// <summary>
	/// Once true, ContMain stops calling the effect loader until SetEffectLoadClear resets it.
	/// </summary>
	private bool					m_EffectInitFg = false;		// エフェクト初期化終わり

	public VillageMapMain( VillageMain parent )
	{
		m_Main = parent;
		m_MapDisp2D = new VillageMapDisp2DMain( this );
		m_MapDevelop = new VillageMapContDevelop( parent, this );
		m_MapConstruct = new VillageMapContConstruct( parent, this );
		m_MapContCurr = m_MapDevelop;
			
		VillageDefine.InitBuildParam();

		m_MapMode = VillageDefine.eMapMode.DEVELOPMENT;					// 初期値
	}

	public VillageMain		Main			{get{return m_Main;}}
	public VillageMapContBase MapContCurr		{get{return m_MapContCurr;}}
	public VillageMapContDevelop MapContDev	{get{return m_MapDevelop;}}
	public VillageMapContConstruct MapContConst{get{return m_MapConstruct;}}
	/// <summary>
	/// Follows the active controller, so the same call returns different data after a mode switch.
	/// MapDataDevelop and MapDataConst always name one controller and return null once
	/// ContChangeScene has run.
	/// </summary>
	public VillageMapData 	MapData 		{get{return m_MapContCurr.MapData;}}
	public VillageMapData 	MapDataDevelop 	{get{return m_MapDevelop!=null ? m_MapDevelop.MapData : null;}}
	public VillageMapData 	MapDataConst 	{get{return m_MapConstruct!=null ? m_MapConstruct.MapData : null;}}
	public VillageMapDisp2DMain MapDisp2D	{get{return m_MapDisp2D;}}

	public VillageMapConst[] ConstData		{get{return m_MapContCurr.ConstData;}}
	public System.Collections.Generic.List<VillageMapConst> ConstWorkData {get{return m_MapContCurr.ConstWorkData;}}
	public VillageMain.eVilScene NextVilSceneReq	{get{return m_NextVilSceneReq;} set{m_NextVilSceneReq = value;}}
	public VillageMain.eVilScene InitVilSceneReq	{get{return m_InitVilSceneReq;} set{m_InitVilSceneReq = value;}}
	public bool				 InitNoFadeIn	{get{return m_InitNoFadeIn;} set{m_InitNoFadeIn = value;}}

	public int SubInputPosX	{get{return m_MapContCurr.SubInputPosX;}}
	public int SubInputPosY	{get{return m_MapContCurr.SubInputPosY;}}

	public bool IsDevelopment{	get{ return (m_MapMode == VillageDefine.eMapMode.DEVELOPMENT); }}		/* 開発モードか */
	public bool IsConstruct	 {	get{ return (m_MapMode == VillageDefine.eMapMode.CONSTRUCT); }}			/* 建造モードか */
	
	public  bool 	MapModeChangeReq	{	get	{ return m_MapModeChangeReq;		} set { m_MapModeChangeReq = value;		}}			/* モード変更要求 */
	/// <summary>
	/// Read from the active controller, unlike MapModeChangeReq, which is this class's own
	/// pending-swap flag.
	/// </summary>
	public  bool 	MapModeChangeFlag	{	get	{ return m_MapContCurr.MapModeChange;		}}			/* モード変更 */

	public bool		HubDisp			{get{return m_MapContCurr.HubDisp;}}		/* Hub表示 */
	public bool		HubTouch		{get{return m_MapContCurr.HubTouch;}}		/* Hubタッチ */

	/*----------------------------------------------------------------------------------------------*/
	/**  マップ中心点の座標 */
	public float MapDispCenterPosX{get; set;}
	public float MapDispCenterPosY{get; set;}
	/// <summary>
	/// These four properties forward to static fields on VillageMapInput, so the values are shared
	/// state rather than per instance.
	/// </summary>
	public int MapChipTouchX { get{return VillageMapInput.MapChipTouchX;}set{VillageMapInput.MapChipTouchX = value;}}		// 処理開始時のタッチチップのＸ座標
	public int MapChipTouchY { get{return VillageMapInput.MapChipTouchY;}set{VillageMapInput.MapChipTouchY = value;}}		// 処理開始時のタッチチップのＹ座標
	public int MapChipMoveX	{ get{return VillageMapInput.MapChipMoveX;}set{VillageMapInput.MapChipMoveX = value;}}		// 処理中のタッチチップのＸ座標
	public int MapChipMoveY	{ get{return VillageMapInput.MapChipMoveY;}set{VillageMapInput.MapChipMoveY = value;}}		// 処理中のタッチチップのＹ座標

	/*----------------------------------------------------------------------------------------------*/
	/*
	 * 開放
	 */
	public void ContChangeScene()
	{
		// Each child releases its own resources before its reference is dropped.
		m_MapDisp2D.ContChangeScene();
		m_MapDevelop.ContChangeScene();
		m_MapConstruct.ContChangeScene();

		m_MapDisp2D = null;
		m_MapDevelop = null;
		m_MapConstruct = null;
	}

	/*---------------------------------------------------------------------------------------------*/
	/*
	 * メイン
	 * 開発・建情報 制御
	 */
	public void ContMain()
	{
		// When the model's mode disagrees with this class, the active controller is stopped
		// without sending its start notice, and the swap below is requested for this same frame.
		if( m_Main.MapModel.GetMapMode() != m_MapMode ) {		// View からのモード変更
			m_MapContCurr.ForceModeChange( false );				// 開始通知を出さない
			m_MapModeChangeReq = true;							// モード切り替え要求を立てる
		}
		
		// サブ画面オープン待ち要求
		ComDisp2DJumpSceneRequest.JumpWaitRequest();

		// ロジック メイン
		m_MapContCurr.ContMain();

		// ロジッククラス入替え
		if( m_MapModeChangeReq ) {
			// Cleared first so that one request causes exactly one swap.
			m_MapModeChangeReq = false;
			
			// With only two modes, a swap always flips the current one. For example, DEVELOPMENT
			// becomes CONSTRUCT and m_MapContCurr moves to m_MapConstruct.
			if( m_MapMode == VillageDefine.eMapMode.DEVELOPMENT ){
				m_MapMode = VillageDefine.eMapMode.CONSTRUCT;
				m_MapContCurr = m_MapConstruct;
			}else{
				m_MapMode = VillageDefine.eMapMode.DEVELOPMENT;
				m_MapContCurr = m_MapDevelop;
			}
			
			// Tells the newly active controller that it has just been switched to.
			m_MapContCurr.MapModeChanged = true;
			
			// 入力系クリア
			VillageMapInput.Initialize();
			// Development status of the new controller's map is recomputed before the 3D model and
			// the 2D display are told the new mode.
			m_MapContCurr.MapData.ChkDevStatAll();							// マップ展開

			m_Main.MapModel.ChangeMapMode( m_MapMode );
			m_MapDisp2D.ChangeMapMode( m_MapMode );
		}
		
		// Runs after the controller logic each frame until the loader returns a negative step.
		if( m_EffectInitFg == false ) {
			// 村関連エフェクトロード
			m_EffectLoadStep = ComLoad.ContEffectLoad( ParamEffectList.eLoadType.VILLAGE_DEF, -1, m_EffectLoadStep );
			// On completion, the effect-table init request is raised once and the loader is no
			// longer called.
			if( m_EffectLoadStep < 0 ) {
				EffectManager.InitEffectTableReq = true;		// Effect初期化デリュゲートに連絡
				m_EffectInitFg = true;
			}
		}
	}

	/// <summary>
	/// Restarts effect loading from step 0 on the next ContMain.
	/// </summary>
	public void SetEffectLoadClear()
	{
		m_EffectLoadStep = 0;
		m_EffectInitFg = false;
	}

	/// <summary>
	/// Only forwards the request to the active controller. This class swaps controllers only when
	/// m_MapModeChangeReq is set or ForceSetMapMode is called.
	/// </summary>
	public void ReqMapModeChange()
	{
		m_MapContCurr.ReqModeChange();
	}

	/// <summary>
	/// Does nothing when the map is already in the given mode.
	/// </summary>
	public void ForceSetMapMode( VillageDefine.eMapMode mode )
	{
		if( m_MapMode != mode ) {												// 異なるモード？
			m_MapContCurr.ForceModeChange( false );								// 開始通知を出さない
			// Clearing the request here stops the next ContMain from flipping the mode straight
			// back.
			m_MapModeChangeReq = false;

			if( m_MapMode == VillageDefine.eMapMode.DEVELOPMENT ){
				m_MapMode = VillageDefine.eMapMode.CONSTRUCT;
				m_MapContCurr = m_MapConstruct;
			}else{
				m_MapMode = VillageDefine.eMapMode.DEVELOPMENT;
				m_MapContCurr = m_MapDevelop;
			}
			
			m_MapContCurr.MapModeChanged = true;
			VillageMapInput.Initialize();								// 入力系クリア
			m_MapContCurr.MapData.ChkDevStatAll();							// マップ展開

			m_Main.MapModel.ChangeMapMode( m_MapMode );
			m_MapDisp2D.ChangeMapMode( m_MapMode );
		}
	}

	public void ReqHome()
	{
		m_MapContCurr.ReqHome();
	}

	/**
	 * 大破絵から戻ってきた時の再始動リクエスト
	 */
	public void ReqBombDra()
	{
		m_MapDisp2D.ReqBombDraDisp();
	}

	public void ContMenuBackgroundMain()
	{
		m_MapContCurr.ContMenuBackgroundMain();
	}

	/// <summary>
	/// 村チュートリアルの演出処理を制御するアクセサです.
	/// </summary>
	public void ContTutoUpdate()
	{
		m_MapContCurr.ContTutoUpdateEx();
	}

	/*----------------------------------------------------------------------------------------------*/
	/**
	 * 指定のマップ座標にある建物No を戻す
	 */
	public int GetBuildData( int x1, int y1 )
	{
		// The lookups below ask whichever controller is active, so their results depend on the
		// current mode.
		return m_MapContCurr.GetBuildData( x1, y1 );
	}

	/**
	 * 指定のマップ座標にある建物Level を戻す
	 */
	public int GetLevelUpData( int x1, int y1 )
	{
		return m_MapContCurr.GetLevelUpData( x1, y1 );
	}

	/**
	 * 指定の施設関連番号のeBuildKind を戻す
	 */
	public eBuildKind GetBuildKind( int no1 )
	{
		return m_MapContCurr.GetBuildKind( no1 );
	}

	/**
	 * 指定のeBuildType をもつ建物の個数を返す
	 */
	public int ChkBuildTypeNum( eBuildType type )
	{
		return m_MapContCurr.ChkBuildTypeNum( type );
	}

	/**
	 * 指定のeBuildType をもつ建物に、指定のStat がセットされているかを返す
	 */
	public bool ChkBuildTypeStat( eBuildType type, VillageMapConst.eStat stat )
	{
		return m_MapContCurr.ChkBuildTypeStat( type, stat );
	}

	/**
	 * 指定FacId の施設が、建築ワークリストのどこにあるか探す
	 */
	public int ChkConstConnectFacId( long fac_id )
	{
		return m_MapContCurr.ChkConstConnectFacId( fac_id );
	}
	
	/**
	* 建造物が設置済みか
	* @param	eBuildKind knd: チェックする施設
	* @param	int new_lvl: 施設の新たなレベル
	* @return	0:条件クリア
	*			bit0	レベルが一個下の施設が足りない
	*			bit1	レベルが一個下の施設が建設中
	*			bit2	レベルが一個下の施設が破壊されている
	*			bit3	自前の施設参照時　上限を超えている(既に作成済みか、作成予定がある)
	*			bit4	コンプガチャで入手した施設の作成が制限されている
	*			bit5	同種の施設の建設中が存在する
	*			bit6	レベルが一個下の施設の個数を合わせても、施設上限を越える
	*			bit7	必要素材の不足
	* 
	*/
	public uint ChkBuildPossibleFlag( eBuildKind knd, int new_lvl = 1 )
	{
		return m_MapContCurr.ChkBuildPossibleFlag( knd, new_lvl );
	}
	/// <summary>
	/// Same check, but it also passes out the facility number and level that the active controller
	/// reports.
	/// </summary>
	public uint ChkBuildPossibleFlag( out int fac_no1, out int fac_lvl, eBuildKind knd, int new_lvl = 1 )
	{
		return m_MapContCurr.ChkBuildPossibleFlag( out fac_no1, out fac_lvl, knd, new_lvl );
	}
	
	/**
	 * 建築に必要な素材を返す
	 * @param	eBuildKind knd: チェックする施設
	 * @param	int new_lvl: 施設の新たなレベル
	 */
	public int[,] GetBuildNeedItem( eBuildKind knd, int new_lvl = 1 )
	{
		return m_MapContCurr.GetBuildNeedItem( knd, new_lvl );
	}

	/**
	 * 指定した施設の同種の施設が上限値かどうかを返す
	 * @param	eBuildKind knd
	 * @return	true	上限(作成結果に影響が出る値かどうか)
	 * 			false
	 */
	public bool ChkFacSameBuildMax( eBuildKind knd )
	{
		return m_MapContCurr.ChkFacSameBuildMax( knd );
	}
	
	public bool ChkFacSameBuildMax( eBuildType type )
	{
		return m_MapContCurr.ChkFacSameBuildMax( type );
	}

	public int GetFacSameBuildMax( eBuildType type )
	{
		return m_MapContCurr.GetFacSameBuildMax( type );
	}


	/**
	 * 指定した施設を、ユーザーが所有しているかどうかを返す
	 */
	public bool ChkFacBuild( eBuildType type )
	{
		// Scans owned-facility slots 0 to 63 and returns the build flag of the first slot that has
		// a non-negative FacId and a matching type. Returns false when no slot matches.
		for( int i = 0; i < 64; i++ ) {			// 使用可能施設管理テーブル(施設数分回る)
			OwnerFac fac = ComUser.GetOwnerFac( i ) ;						// ユーザーの施設データ取得
			if( fac.FacId >= 0 ) {											// FacId が有効なインデックス？
				if( fac.BuildType == type ) {								// 施設タイプが一致したら
					return fac.BuildFg;										// 設置状態を返す
				}
			}
		}
		return false;
	}

	/*----------------------------------------------------------------------------------------------*/
	/**
	 * 村マップ上に配置されている移動完了していない建物数
	 */
	public int GetBuildCompNum()
	{
		// Always asks the construction controller, whichever mode is active.
		return m_MapConstruct.GetBuildCompNum();
	}

	/*
	 * タッチ座標で施設が稼動中（経過時間中）か取得
	 */
	public bool ChkFacilityWork( int x1, int y1 )
	{
		return m_MapContCurr.ChkFacilityWork( x1, y1 );
	}
	
	/**
	 * 施設のマップ設置座標を返す
	 */
	public bool ChkFacilityPos( out int x1, out int y1, long faci_id )
	{
		return m_MapContCurr.ChkFacilityPos( out x1, out y1, faci_id );
	}
	
	/**
	 * シンボル配置位置を取得
	 */
	public void GetSymbolPos( out int x1, out int y1 )
	{
		m_MapContCurr.GetSymbolPos( out x1, out y1 );
	}
	
	/**
	 * シンボル配置位置をセット
	 */
	public void SetSymbolPos( int x1, int y1 )
	{
		m_MapContCurr.SetSymbolPos( x1, y1 );
	}

	/**
	 * 全施設が開発済みかをチェックして　戻す
	 * @return true: 全施設開発済み,false:未開発施設がある
	 */
	public bool ChkDevelopAll()
	{
		// Always asks the development controller, whichever mode is active; the same holds for the
		// next two methods.
		return m_MapDevelop.ChkDevelopAll();
	}

	/*
	 * 開発可能フラグを配置済み建物すべてに対してチェック
	 */
	public void ChkDevelopEnableAll()
	{
		m_MapDevelop.MapData.ChkDevelopEnableAll( true );
	}

	/*
	 * 開発完了マークをチェック
	 */
	public void ChkDevStatAllMapDevelop()
	{
		m_MapDevelop.MapData.ChkDevStatAll();
	}

	/*
	 * ニュース Texture 読み込み待ち状態かをチェックして返す
	 * ニュース Texture を Download できない状態のための対処
	 */
	public bool IsLoadingNewsTexture()
	{
		// After ContChangeScene the display is gone, so this returns false instead of blocking a
		// caller waiting for news textures.
		if( m_MapDisp2D == null ){
			return false;
		}
		return m_MapDisp2D.IsLoadingNewsTexture;
	}

	/*---------------------------------------------------------------------------------------------*/
	/**
	 * タイマー リクエスト用コールバック処理
	 */
	protected void GetDataTimerCallback()
	{
	}

	/*
	 * ハブメニュー遷移時にコールされる
	 */
	public void SelectHubMenu()
	{
	}
	
	/*---------------------------------------------------------------------------------------------*/
	/**
	 * GUI 描画
	 */
	public void ContGuiMain()
	{
		m_MapContCurr.ContGuiMain();
		m_MapDisp2D.ContGuiMain();
	}

	/// <summary>
	/// 村GUIMain.
	/// チュートル系
	/// </summary>
	public void ContTutoDebugGuiMain()
	{
		m_MapContCurr.ContTutoDebugGuiMain();
	}
}
