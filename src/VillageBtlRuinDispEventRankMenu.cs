/*
 * Builds and runs a ranking screen out of 2D layout units on one Disp2DScreen2: a base, a mask
 * unit with a back button, 50 rank panels in the "scr_rank1" scroll and 10 reward panels in
 * "scr_rank2". InitStart builds every unit synchronously and SetFinish releases the screen.
 * ContMain, ContDraw and ContOnGUI forward each frame's work to the screen. Data is pushed in
 * through the Set…Data, SetRankList and SetUpdateTime methods, which need InitStart to have run.
 * Touches arrive in CallbackMenuButton, which turns touch off and records the button for the owner
 * to read through SelectButtonId.
 */
using UnityEngine;

public class VillageBtlRuinDispEventRankMenu {

	/// <summary>
	/// INIT and EXIT are also entered directly by InitStart and SetFinish. NONE is the closed state
	/// and ContMain does not dispatch it.
	/// </summary>
	private enum eSTEP
	{
		NONE = 0,	// 動作していません.
		INIT,
		EXIT,
		IDLE,

		NUM,
	}

	/// <summary>
	/// Only BACK, RANK_NEAR, RANK_TOP10, REWARD and HELP are produced, by CallbackMenuButton; NONE
	/// is the reset value.
	/// </summary>
	public enum eBUTTON
	{
		NONE = 0,
		BACK,
		REWARD,
		RANK_NEAR,
		RANK_TOP10,
		HELP,

		NUM,
	}

	//------------------------- ユニット名 -------------------------.
	public const string UNIT_BASE			= "unit_base";
	public const string UNIT_MASK			= "unit_mask";
	public const string UNIT_BACK			= "unit_badk";

	public const string UNIT_FUNDS			= "unit_funds";
	public const string UNIT_MTRL			= "unit_mtrl";
	public const string UNIT_RYURIN			= "unit_ryurin";

	public const string UNIT_PANEL			= "unit_panel";
	public const string UNIT_REWARD			= "unit_reward";

	/// <summary>
	/// Number of panels built up front. SetRankList shows at most 50 entries and ignores any beyond
	/// that.
	/// </summary>
	public const int PANEL_MAX	= 50;
	public const int REWARD_MAX	= 10;

	/// <summary>
	/// Frame counter within the current step, reset to -1 on a step change so the first frame reads
	/// 0.
	/// </summary>
	private int								m_StepCnt = -1;

	private Render2DManager.eLayer			m_DrawLayer;		// 基準レイヤー.
	private Render2DManager.eLayer			m_DrawLayerMax;		// そのレイヤー内で最前面に表示するUnitのレイヤー.
	private Layout2TouchManager				m_TouchMgr = null;
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen = null;

	private ComCorpsEventRankMaskUnitLayout2		m_UnitMask = null;
	private ComCorpsEventRankUnionPanelUnitLayout2[]	m_UnitPanelList = null;
	private ComCorpsEventRankItemPanelUnitLayout2[]		m_UnitRewardList = null;

	private bool							m_Enable = false;	//!<有効化フラグ.

	private eSTEP							m_Step = eSTEP.NONE;		// ビューアワーのステップ.
	private eSTEP							m_StepReq = eSTEP.NONE;		// ビューアワーのリクエスト用ステップ.

	/// <summary>
	/// Last touched button, kept until the owner calls ResetButtonInfo or writes the property.
	/// </summary>
	private eBUTTON							m_SelectButtonId = 0;
	private int								m_SelectUnitNo = -1;

	// このクラスはデータセットに参照が必要なデータ設定要求がある場合、
	// SetDataReferenceItem()関数を用意して、
	// ここからの参照データを各クラスに設定してください
	//------------------------- データセットに必要な参照データ -------------------------.
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComCorpsEventRankBaseUnitLayout2.SetDataReferenceItem(data);
		ComCorpsEventRankMaskUnitLayout2.SetDataReferenceItem(data);
		ComCorpsEventRankUnionPanelUnitLayout2.SetDataReferenceItem(data);
		ComCorpsEventRankItemPanelUnitLayout2.SetDataReferenceItem(data);
		ComCommBtnBackUnitLayout2.SetDataReferenceItem(data);
	}

	private static System.Collections.Generic.Dictionary<string, int> hm = null;

	//===============================================================================
	//===============================================================================
	public VillageBtlRuinDispEventRankMenu( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;
		// Only the screen exists after construction; no units are created until InitStart.
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2( touchMgr );
		//引数touchMgrは、ここのScreenから呼び出すUnitLayout系クラス用と、
		//タッチされた場合の通知、するだけのタッチキーのクラス用に設定する.
		//handleMode = eTOUCH_HANDLE_MODE.USE_TOUCHMANAGER );の引数と同じもの.
	}

	//===============================================================================
	/*!
	 *@brief	有効か無効か取得.
	 *@return	bool	有効か無効.
	 *@note
	 */
	//===============================================================================
	public bool Enable
	{
		get { return( m_Enable ); }
	}

	//===============================================================================
	/*!
	 *@brief	そのステップの最初だけに立つフラグ.
	 *@return	bool	有効か無効.
	 *@note		ステップごとに最初だけフリーに処理するための関数.
	 */
	//===============================================================================
	private bool IsFirstStep
	{
		// True only on a step's first frame, because the counter is reset to -1 and then advanced
		// in ContMain.
		get { return( m_StepCnt == 0 ); }
	}

	//===============================================================================
	/*!
	 *@brief	ステップフェイズの文字列を取得.
	 *@return	string	ステップの文字列.
	 *@note		デバッグ用.
	 */
	//===============================================================================
	public	string	StepMsg
	{
		get { return( m_Step.ToString() ); }
	}

	//===============================================================================
	/*!
	 *@brief	タッチできるかできないか
	 *@param	bool	タッチできるかできないか.
	 *@return	bool	タッチできるかできないか.
	 *@note
	 */
	//===============================================================================
	public	bool	TouchEnable
	{
		get
		{
			// The screen can be null after StepExit or ContChangeScene, so reads then return false
			// and writes are ignored.
			if( m_Screen != null )
			{
				return( m_Screen.TouchEnable );
			}
			return( false );
		}
		set
		{
			if( m_Screen != null )
			{
				m_Screen.SetTouchCheck( value );
			}
		}
	}

	//===============================================================================
	/*!
	 *@brief	表示かしないか
	 *@param	bool	表示するかしないか.
	 *@return	bool	表示しているかしていないか.
	 *@note
	 */
	//===============================================================================
	public	bool	DispEnable
	{
		get
		{
			if( m_Screen != null )
			{
				return( m_Screen.IsDisp() );
			}
			return( false );
		}
		set
		{
			if( m_Screen != null )
			{
				m_Screen.SetDisp( value );
			}
		}
	}

	//===============================================================================
	/*!
	 *@brief	選択しているボタン.
	 *@param	selectButtonId		ボタン番号.
	 *@return	selectButtonId		ボタン番号.
	 *@note
	 */
	//===============================================================================
	public eBUTTON SelectButtonId
	{
		get { return( m_SelectButtonId ); }
		set { m_SelectButtonId = value; }
	}

	//===============================================================================
	/*!
	 *@brief	選択しているボタンの個別の番号.
	 *@param	selectButtonId		ボタンの個別の番号.
	 *@return	selectButtonId		ボタンの個別の番号.
	 *@note
	 */
	//===============================================================================
	public int SelectUnitNo
	{
		get { return( m_SelectUnitNo ); }
		set { m_SelectUnitNo = value; }
	}

	//===============================================================================
	/*!
	 *@brief	
	 *@return	Render2DManager.eLayer	描画レイヤーから取る.
	 *@note
	 */
	//===============================================================================
	public Render2DManager.eLayer DrawLayer
	{
		get { return( m_DrawLayer ); }
	}

	//===============================================================================
	/*!
	 *@brief	
	 *@return	Render2DManager.eLayer	描画レイヤーをドローレイヤーの１つ上から取る.
	 *@note
	 */
	//===============================================================================
	public Render2DManager.eLayer DrawLayerMax
	{
		get { return( m_DrawLayerMax ); }
	}

	
	//===============================================================================
	/*!
	 *@brief	シーン切り替わり前呼び出し
	 */
	//===============================================================================
	public void ContChangeScene()
	{
		// Drops every reference without calling Release and leaves m_Enable unchanged; afterwards
		// every screen access that is guarded by a null check does nothing.
		m_UnitRewardList = null;
		m_UnitPanelList = null;
		m_UnitMask = null;
		m_TouchMgr = null;
		m_Screen = null;
	}


	//===============================================================================
	/*!
	 *@brief	メイン処理
	 */
	//===============================================================================
	public void ContMain()
	{
		// A new request is applied first and then the step runs. The screen is updated every frame
		// even in NONE, while no units exist.
		if( m_Step != m_StepReq ){
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );

		switch( m_Step ){
			case eSTEP.INIT: StepInit(); break;
			case eSTEP.EXIT: StepExit(); break;
			case eSTEP.IDLE: StepIdle(); break;
		}
		if( m_Screen != null )
		{
			m_Screen.Update( AppEnv.GetFrameSec(), false, false );
		}
	}

	//===============================================================================
	/*!
	 *@brief	描画.
	 */
	//===============================================================================
	public void ContDraw()
	{
		if( m_Screen != null )
		{
			m_Screen.Draw( false );
		}
	}

	//===============================================================================
	/*!
	 *@brief	ＧＵＩ.
	 */
	//===============================================================================
	public void ContOnGUI()
	{
		if( m_Screen != null )
		{
			m_Screen.OnGUI();
		}
	}

	//===============================================================================
	/*!
	 *@brief	UIを初期化してひらかせる	
	 */
	//===============================================================================
	public void InitStart()
	{
		// Ignored while already open. StepInit runs within this call, so the units exist as soon
		// as it returns, and its IDLE request takes effect on the next ContMain.
		if( !Enable )
		{
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}

	//===============================================================================
	/*!
	 *@brief	UIを閉じるサインを出す	
	 */
	//===============================================================================
	public void SetFinish()
	{
		// Ignored while closed. StepExit runs within this call and releases the screen at once.
		if( Enable )
		{
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}

	//===============================================================================
	/*!
	 *@brief	初期化処理.
	 *@note
	 */
	//===============================================================================
	private void StepInit()
	{
		// 通信完了までタッチ処理を行わないように制御
		m_Screen.SetTouchCheck( false );
		
		// ベース.
		ComCorpsEventRankBaseUnitLayout2	uLayout = new ComCorpsEventRankBaseUnitLayout2( true, m_Screen );
		// The base is local to this method; its DrawLayer is later used as the draw layer for both
		// panel lists.
		uLayout.CreateUnit( UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton );

		// メニュー.
		m_UnitMask = new ComCorpsEventRankMaskUnitLayout2( true, m_Screen );
		// The mask sits one layer above the base. The back button is created on the mask's layer
		// and attached at "atp_back" only when both the mask and the button are enabled.
		m_UnitMask.CreateUnit( UNIT_MASK, -1, m_DrawLayer + 1, true, m_TouchMgr, CallbackMenuButton );
		if( m_UnitMask.Enable ) { ComCommBtnBackUnitLayout2	uBack = new ComCommBtnBackUnitLayout2( true, m_Screen );
										uBack.CreateUnit( UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
									  if( uBack.Enable ) { uBack.AddToUnit( m_UnitMask, "atp_back" ); }}

		// パネル.
		m_UnitPanelList = new ComCorpsEventRankUnionPanelUnitLayout2[PANEL_MAX];
		for( int i = 0; i < PANEL_MAX; i++ )
		{
			string	key = UNIT_PANEL + "," + i;
			m_UnitPanelList[i] = new ComCorpsEventRankUnionPanelUnitLayout2( true, m_Screen );
			m_UnitPanelList[i].CreateUnit( key, i, uLayout.DrawLayer, true, m_TouchMgr, null );
			// Only panels whose creation left them enabled are added to the scroll, so the scroll
			// can hold fewer than 50 units.
			if( m_UnitPanelList[i].Enable ) { m_Screen.AddScrollUnit( "scr_rank1", key, true ); }
		}
		// Sorting after adding lays the scroll units out; the same sort is repeated whenever
		// visibility changes.
		m_Screen.SortScrollUnit( "scr_rank1", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );

		// リスト.
		m_UnitRewardList = new ComCorpsEventRankItemPanelUnitLayout2[REWARD_MAX];
		for( int i = 0; i < REWARD_MAX; i++ )
		{
			string	key = UNIT_REWARD + "," + i;
			m_UnitRewardList[i] = new ComCorpsEventRankItemPanelUnitLayout2( true, m_Screen );
			m_UnitRewardList[i].CreateUnit( key, i, uLayout.DrawLayer, true, m_TouchMgr, null );
			if( m_UnitRewardList[i].Enable ) { m_Screen.AddScrollUnit( "scr_rank2", key, false ); }
		}
		m_Screen.SortScrollUnit( "scr_rank2", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );

		// Set to one layer above the base, matching the mask's layer.
		m_DrawLayerMax = m_DrawLayer + 1;
		m_Enable = true;
		m_StepReq = eSTEP.IDLE;
	}

	//===============================================================================
	/*!
	 *@brief	開放時の処理.
	 *@note
	 */
	//===============================================================================
	private void StepExit()
	{
		// After release, the screen is nulled so that every guarded member becomes a no-op until
		// the object is set up again.
		if( m_Screen != null )	{ m_Screen.Release();		m_Screen = null;	}
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
		m_Enable = false;
	}

	//===============================================================================
	/*!
	 *@brief	アイドル中処理.
	 *@note
	 */
	//===============================================================================
	private void StepIdle()
	{
	}

	//===============================================================================
	/*!
	 *@brief	タッチされたｏｒタッチされていない場合.
	 *@param	id	タッチされたボタン
	 *@param	unitNo	タッチされたボタンの個別IDもしくは配列番号
	 *@return	なし
	 *@note
	 */
	//===============================================================================
	private void SetButtonInfo( eBUTTON id = 0, int unitNo = -1 )
	{
		// The defaults give NONE and -1, which is how ResetButtonInfo clears the selection.
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	//===============================================================================
	/*!
	 *@brief	外からリセットする場合
	 *@return	なし
	 *@note
	 */
	//===============================================================================
	public void ResetButtonInfo()
	{
		SetButtonInfo();
	}

	//===============================================================================
	/*!
	 *@brief	外からボタンの表示状態を設定したい場合
	 *@param	id		ボタンのID
	 *@param	disp	表示状態
	 *@return	なし
	 *@note
	 */
	//===============================================================================
	public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		switch(id)
		{
			case eBUTTON.BACK:	break;
		}
	}

	//===============================================================================
	/*!
	 *@brief	タッチされたｏｒタッチされていない場合
	 *@param	info	タッチリスナーから来た情報.
	 *@return	なし
	 *@note
	 */
	//===============================================================================
	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// タッチしたらタッチを無効に.
		TouchEnable = false;

		// ボタンを判別して処理.
		switch( info.ID )
		{
			// Each known button ID is recorded and touch stays off until something sets
			// TouchEnable back to true.
			case "comm_btn_back":		SetButtonInfo( eBUTTON.BACK );							break; // 戻るボタン.
			case "btn_rank_near":		SetButtonInfo( eBUTTON.RANK_NEAR );						break; // 周辺.
			case "btn_rank_top10":		SetButtonInfo( eBUTTON.RANK_TOP10 );						break; // トップ.
			case "btn_reward_list":		SetButtonInfo( eBUTTON.REWARD );						break; // リワード一覧.
			case "btn_help":			SetButtonInfo( eBUTTON.HELP );							break; // ヘルプ.
			// An unrecognised ID clears the selection and turns touch back on, so a stray touch
			// does not leave the screen unresponsive.
			default:					ResetButtonInfo();		TouchEnable = true;				break;
		}
	}


	//===============================================================================
	//===============================================================================
	public void SetMenuData( bool nearRankFg, string eventDesc, int rankupNum )
	{
		// Requires InitStart first, since m_UnitMask is null before it and after ContChangeScene.
		if( nearRankFg )	{ m_UnitMask.SetRankType( ComCorpsEventRankMaskUnitLayout2.eRankType.NEAR ); }
		else				{ m_UnitMask.SetRankType( ComCorpsEventRankMaskUnitLayout2.eRankType.TOP10 ); }
		m_UnitMask.SetEventDesc( eventDesc );
		m_UnitMask.SetRankupNum( rankupNum );
	}
	//===============================================================================
	//===============================================================================
	public void SetUnionData( string name, int rank, int num )
	{
		m_UnitMask.SetUnionData( name, rank, num );
	}

	//===============================================================================
	//===============================================================================
	public void SetRankList( CorpsEventRankData[] list, int num, long unionId )
	{
		// A null list or a num of 0 turns on the no-ranking display. For example, with num = 3,
		// panels 0 to 2 are filled and shown and panels 3 to 49 are hidden.
		if( list == null || num == 0 )	{ m_UnitMask.SetNotRankingEnable( true );   }
		else							{ m_UnitMask.SetNotRankingEnable( false );   }

		// リスト.
		for( int i = 0; i < PANEL_MAX; i++ )
		{
			if( num > i )
			{
				// The entry is marked as not the caller's own when its union id differs from
				// unionId.
				bool	notOwn = !( unionId == list[i].m_UnionId );	// 自分のユニオンでないかどうか.
				m_UnitPanelList[i].SetData( notOwn, list[i].m_TotalPoint, list[i].m_UnionName, list[i].m_Rank );
				m_UnitPanelList[i].SetRefViewDisp( "ROOT", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				m_UnitPanelList[i].SetRefViewDisp( "ROOT", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}
		// The sort is repeated so that the scroll lays out only the panels that are now visible.
		m_Screen.SortScrollUnit( "scr_rank1", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );
	}

	//===============================================================================
	//===============================================================================
	public void SetRewardData( CorpsEventRankRewardData data )
	{
		for( int i = 0; i < REWARD_MAX; i++ )
		{
			// A null data or null value array hides every panel. Otherwise,
			// min(m_RewardValue.Length, 10) panels are shown, and the name, count, image and
			// rarity arrays are read at the same indices.
			if( data != null && data.m_RewardValue != null && data.m_RewardValue.Length > i )
			{
				string	count = string.Empty;
				// A count of -1 shows no count text; a count of 5 becomes "x5".
				if( data.m_RewardCount[i] != -1 )
				{
					count = "x" + data.m_RewardCount[i];
				}
				m_UnitRewardList[i].SetData( data.m_RewardName[i], count, data.m_RewardImageNo[i], data.m_RewardRare[i] );
				m_UnitRewardList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				m_UnitRewardList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}
		m_Screen.SortScrollUnit( "scr_rank2", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );
	}

	//===============================================================================
	//===============================================================================
	public void SetUpdateTime( string beforeTime, string afterTime )
	{
		// Passes both strings through to the mask unit, which must already exist.
		m_UnitMask.SetUpdateTime( beforeTime, afterTime );
	}
}
