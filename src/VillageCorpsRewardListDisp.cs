//========================================================================.
/// <summary>
/// 城：勇者団対抗戦報酬リスト
/// </summary>
//========================================================================.
public class VillageCorpsRewardListDisp
{
	//--------------------------------------------------------------------.
	public const int PANEL_MAX = 50;
	/// <summary>
	/// Panel and bar unit IDs add a comma and an index to these bases, for example "unit_panel,3"
	/// and "unit_bar,3", so each of the PANEL_MAX copies has its own ID in the scroll.
	/// </summary>
	public const string UNIT_BASE = "unit_base";
	public const string UNIT_MASK = "unit_mask";
	public const string UNIT_CLOSE = "unit_close";
	public const string UNIT_PANEL = "unit_panel";
	public const string UNIT_BAR = "unit_bar";
	public const string UNIT_ITEM = "unit_item";

	//--------------------------------------------------------------------.
	/// <summary>
	/// メニュー状態定義
	/// </summary>
	private enum eSTEP
	{
		/// <summary>
		/// ContMain switches to m_StepReq at the start of a frame. INIT and EXIT also run at once
		/// from InitStart and SetFinish.
		/// </summary>
		NONE = 0,
		INIT,						// 初期化
		EXIT,						// 終了
		IDLE,						// 遷移指定
		NUM,
	};

	/// <summary>
	/// 機能ボタン定義
	/// </summary>
	public enum eBUTTON
	{
		NONE = 0,		// 無効
		CLOSE,			// 閉じる
		NUM
	}

	/// <summary>
	/// Stays NUM until the constructor stores the caller's layer. The base and its panels draw on
	/// this layer and the mask and close button one layer above it.
	/// </summary>
	private Render2DManager.eLayer m_DrawLayer = Render2DManager.eLayer.NUM;
	private Render2DManager.eLayer m_DrawLayerMax;		// 制御スクリーンの中で一番手前のレイヤー
	/// <summary>
	/// Set to -1 on a step change and raised to 0 on the same frame, so IsFirstStep holds only on a
	/// step's first frame.
	/// </summary>
	private int						m_StepCnt = -1;			// ステップの経過フレーム管理
	private Layout2TouchManager m_TouchMgr = null;
	/// <summary>
	/// Owns every unit created in StepInit. Released and nulled by StepExit and only nulled by
	/// ContChangeScene, and every wrapper below checks it for null.
	/// </summary>
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen = null;
	private ComCorpsEventRewardListBaseUnitLayout2 m_UnitBase = null;		// 背景ユニット
	private ComArenaRewardListMaskUnitLayout2 m_UnitMask = null;		// マスク表示ユニット
	/// <summary>
	/// Each panel shows up to two rewards, so one tier can span several panels.
	/// </summary>
	private ComCorpsEventRewardListPanelUnitLayout2[] m_UnitPanelList = null;
	/// <summary>
	/// Separator bars go between tiers. Bar k is used before tier k+1, so n tiers use n-1 bars.
	/// </summary>
	private ComCorpsEventRewardListBarUnitLayout2[] m_UnitBarList = null;

	public bool Enable 			{ get { return m_Enable; } }	// メニューの系処理が可動中か
	private bool IsFirstStep 	{ get { return (m_StepCnt == 0); } }
	public string StepMsg		{ get { return m_Step.ToString(); } }
	/// <summary>
	/// Reads false and ignores writes once m_Screen is null.
	/// </summary>
	public bool TouchEnable		{ get { return (m_Screen != null)? m_Screen.TouchEnable: false; } set { if(m_Screen != null) m_Screen.SetTouchCheck(value); } }
	public bool DispEnable		{ get { return (m_Screen != null)? m_Screen.IsDisp(): false; } set { if(m_Screen != null) m_Screen.SetDisp(value); } }
	
	/// <summary>
	/// CallbackMenuButton always stores -1 here, so the value changes only through the public
	/// setter.
	/// </summary>
	private int m_SelectUnitNo = -1;	// 選択ユニット番号
	/// <summary>
	/// Set by CallbackMenuButton when a button is pressed. The caller reads it and clears it with
	/// ResetButtonInfo.
	/// </summary>
	private eBUTTON m_SelectButtonId = eBUTTON.NONE;		// 選択機能ボタンID

	private bool m_Enable = false;	// 許可
	private eSTEP m_Step = eSTEP.NONE;		// ステップ
	private eSTEP m_StepReq = eSTEP.NONE;	// ステップのリクエスト

	/// <summary>
	/// The screen is created once here, not in InitStart. StepExit nulls it, and InitStart does not
	/// create it again.
	/// </summary>
	public VillageCorpsRewardListDisp(Layout2TouchManager touchMgr, Render2DManager.eLayer drawLayer)
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = drawLayer;
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2( touchMgr );
	}
    
	//----------------------------------------------------------------------.
	// 設定
	//----------------------------------------------------------------------.
	public eBUTTON SelectButtonId { get { return m_SelectButtonId; } set { m_SelectButtonId = value; } }
	public int SelectUnitNo { get { return m_SelectUnitNo; } set { m_SelectUnitNo = value; } }
	public Render2DManager.eLayer DrawLayer { get { return m_DrawLayer; } }
	public Render2DManager.eLayer DrawLayerMax { get { return m_DrawLayerMax; } }

	/// <summary>
	/// Passes the same reference item data to each of the four layout classes this dialog builds.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		//----------------------------------------------------.
		ComCorpsEventRewardListBaseUnitLayout2.SetDataReferenceItem( data );
		ComArenaRewardListMaskUnitLayout2.SetDataReferenceItem( data );
		ComCorpsEventRewardListPanelUnitLayout2.SetDataReferenceItem( data );
		ComCorpsEventRewardListBarUnitLayout2.SetDataReferenceItem( data );
	}
    
    //----------------------------------------------------------------------.
	//----------------------------------------------------------------------.
	public void ContChangeScene()
	{
        // Only drops references. Unlike StepExit, it neither calls Release nor changes m_Enable or
        // the step.
        m_UnitBase = null;
        m_UnitMask = null;
		m_UnitBarList = null;
		m_UnitPanelList = null;
        m_TouchMgr = null;

		m_Screen = null;
		
	}

	//----------------------------------------------------------------------.
	/// <summary>
	/// 管理処理
	/// </summary>
	public void ContMain()
	{
		// A step requested during the previous frame, such as IDLE after StepInit, takes effect
		// here and restarts the step counter.
		if( m_Step != m_StepReq )
		{
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		// Raises the counter from -1 to 0 on a step's first frame.
		Utility.AddCount( ref m_StepCnt, 1 );
        
		switch( m_Step )
		{
		case eSTEP.INIT:
			StepInit();
			break;
		case eSTEP.EXIT:
			StepExit();
			break;
		case eSTEP.IDLE:
			StepIdle();
			break;
		}

		// Runs every frame whatever the step, so touch and scrolling keep working while IDLE.
		if( m_Screen != null)
			m_Screen.Update( AppEnv.GetFrameSec(), false, false );
	}
    
	public void ContDraw()
	{
		if( m_Screen != null )
			m_Screen.Draw(false);
	}

	public void ContOnGUI()
	{
		// タッチ情報表示
		if( m_Screen != null)
			m_Screen.OnGUI();
	}

	//----------------------------------------------------------------------.
	// Dlgのインターフェイス
	//----------------------------------------------------------------------.
	//----------------------.
	// 開始リクエスト.
	public void InitStart()
	{
		// Ignored while enabled, so a second start cannot build a duplicate unit set. StepInit
		// runs inside this call.
		if( Enable == false )
		{
			m_Step  = eSTEP.INIT;
			m_StepReq  = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}

	// 終了リクエスト.
	public void SetFinish()
	{
		// Ignored unless enabled. StepExit runs inside this call, so the screen is released before
		// it returns.
		if( Enable )
		{
			m_Step  = eSTEP.EXIT;
			m_StepReq  = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}

	
	//----------------------------------------------------------------------.
	// 開始ステップ
	private void StepInit()
	{
		// タッチチェック無効化設定
		m_Screen.SetTouchCheck( false );

		//------------------------------------------------------.
		// 背景ユニットの生成
		m_UnitBase = new ComCorpsEventRewardListBaseUnitLayout2(true, m_Screen);
		// The base unit receives CallbackMenuButton, so its buttons report through the same path
		// as the mask's.
		m_UnitBase.CreateUnit(UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton);
		// Panels and bars are built only if the base loaded. Otherwise both arrays stay null, and
		// the Set…RewardList methods index into them.
		if( m_UnitBase.Enable )
		{
			// リスト表示用ユニットの生成
			m_UnitPanelList = new ComCorpsEventRewardListPanelUnitLayout2[ PANEL_MAX ];
			// PANEL_MAX panels are created up front and reused. The two list methods pick which
			// ones join the scroll.
			for(int i=0; i<PANEL_MAX; i++ )
			{
				string unitId = UNIT_PANEL +","+ i;
				m_UnitPanelList[i] = new ComCorpsEventRewardListPanelUnitLayout2(true, m_Screen);
				m_UnitPanelList[i].CreateUnit(unitId, i, m_UnitBase.DrawLayer, true, m_TouchMgr );
				if( m_UnitPanelList[i].Enable )
				{
					// The panels are registered with the scroll only to set up the layout.
					// SetRankingRewardList and SetTotalRewardList clear the scroll and re-add
					// panels in display order.
					m_Screen.AddScrollUnit( "scr_reward", unitId, false );
				}
			}
			// リスト表示用ユニットの生成
			m_UnitBarList = new ComCorpsEventRewardListBarUnitLayout2[ PANEL_MAX ];
			// One bar per panel slot. There are always fewer separators than panels in use, so
			// barCnt stays within the array.
			for(int i=0; i<PANEL_MAX; i++ )
			{
				string unitId = UNIT_BAR +","+ i;
				m_UnitBarList[i] = new ComCorpsEventRewardListBarUnitLayout2(true, m_Screen);
				m_UnitBarList[i].CreateUnit(unitId, i, m_UnitBase.DrawLayer, true, m_TouchMgr );
				if( m_UnitBarList[i].Enable )
				{
					m_Screen.AddScrollUnit( "scr_reward", unitId, false );
				}
			}
			// Lays out the initial contents of "scr_reward". The list methods empty and re-sort it
			// later.
			m_Screen.SortScrollUnit( "scr_reward",nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
		}

		//------------------------------------------------------.
		// マスクユニットの生成
		m_UnitMask = new ComArenaRewardListMaskUnitLayout2(true, m_Screen);
		// The mask draws one layer above the base, so its title and point text sit over the
		// scrolling list.
		m_UnitMask.CreateUnit(UNIT_MASK, -1, m_DrawLayer+1, true, m_TouchMgr, CallbackMenuButton);
		if( m_UnitMask.Enable )
		{
			ComCommBtnCloseUnitLayout2 closeBtn = new ComCommBtnCloseUnitLayout2( m_Screen );
			// The close button shares the mask's layer and reports through CallbackMenuButton.
			closeBtn.CreateUnit(UNIT_CLOSE, -1, m_DrawLayer+1, true, m_TouchMgr, CallbackMenuButton);
			// The close button is attached through its raw layout, not as a unit.
			if( closeBtn.Enable) { m_UnitMask.AddCloseButtonUnit( closeBtn.UnitLayout.layout ); }
		}
		//------------------------------------------------------.
		m_DrawLayerMax = m_DrawLayer+1;
		//------------------------------------------------------.

		m_Enable  = true;
		// Read by the next ContMain, which moves the dialog to IDLE.
		m_StepReq = eSTEP.IDLE;
	}

	
	//----------------------------------------------------------------------.
	// 終了ステップ
	private void StepExit()
	{
		// Release runs at most once, because m_Screen is nulled right after it.
		if( m_Screen != null )
		{
			m_Screen.Release();
			m_Screen = null;
		}
        m_UnitBase = null;
        m_UnitMask = null;
		m_UnitBarList = null;
		m_UnitPanelList = null;

		m_Step  = eSTEP.NONE;
		m_StepReq  = eSTEP.NONE;
		m_StepCnt = -1;
		m_Enable = false;
	}
    
	//----------------------------------------------------------------------.
	// 待機ステップ
	//----------------------------------------------------------------------.
	private void StepIdle()
	{
	}
    
	//----------------------------------------------------------------------.
	// 管理処理(ボタン状態、ボタンタッチ)
	//----------------------------------------------------------------------.
	private void SetButtonInfo( eBUTTON id = eBUTTON.NONE, int unitNo = -1 )
	{
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	// ボタン選択リセット
	public void ResetButtonInfo()
	{
		SetButtonInfo( eBUTTON.NONE, -1 );
	}

	/// <summary>
	/// CLOSE has no display state to change, so this method currently has no effect.
	/// </summary>
	public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		switch( id )
		{
			case eBUTTON.CLOSE:
			break;
		}
	}

	// メニュー画面のコールバック
	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// Touch is disabled on any press. After handling CLOSE the caller must re-enable it;
		// unknown IDs re-enable it here.
		TouchEnable = false;

		// Touch is disabled above for any press. After handling CLOSE, the caller must turn it
		// back on. Unknown IDs clear the selection and re-enable touch here.
		switch( info.ID )
		{
			case "comm_btn_close":		// 閉じる
				SetButtonInfo( eBUTTON.CLOSE, -1 );
				break;
			default:
				ResetButtonInfo();
				TouchEnable = true;
				break;
		}
	}

	//----------------------------------------------------------------------.
	//----------------------------------------------------------------------.
	//----------------------------------------------------------------------.

	// 報酬情報
	public void SetRankingRewardList( CorpsRankRewardData[] list, int listNum, int rank, int point )
	{
		// Fills the scroll with rank tiers taken from the first listNum entries of list. Each tier
		// shows a rank label, a mark if it contains rank, and its rewards two per panel.
		string ssText = string.Empty;
		int panelCnt = 0;
		int barCnt = 0;

		// Shows title 0 and a message built from point.
		m_UnitMask.SetTitle( 0 );	// タイトル表示
		ssText = ComMessage.GetText( ComMessage.eMesData.COMMON, 1694, point  );
		m_UnitMask.SetPointDisp( ssText, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );

		// The scroll is rebuilt from scratch on every call, so switching between the rank list and
		// the total list does not mix entries.
		m_Screen.RemoveScrollAllUnit( "scr_reward", false );
		// i walks the tiers and panelCnt the panels. List must hold at least min(listNum,
		// PANEL_MAX) entries, and a listNum of 0 leaves the scroll empty.
		for( int i=0; i<PANEL_MAX; i++ )
		{
			if( listNum > i )
			{
				// リンクされているパネル
				if( panelCnt != 0 )
				{
					m_Screen.AddScrollUnit( "scr_reward", m_UnitBarList[barCnt].UnitId, true );
					barCnt++;
				}
				
				// 順位
				if( (listNum-1) == i ) {
					ssText = string.Empty +list[i].m_FromRankNo+ "位\n以下"; 
					m_UnitPanelList[panelCnt].SetRank( ssText, false );
				}else {
					// A tier covering a single rank shows one number, for example "3位". Otherwise
					// it shows a From～To range.
					if( list[i].m_FromRankNo == list[i].m_ToRankNo ) {
						ssText = string.Empty + list[i].m_FromRankNo +"位";
						m_UnitPanelList[panelCnt].SetRank( ssText, true );
					}else {
						ssText = string.Empty + list[i].m_FromRankNo +"位\n～\n"+ list[i].m_ToRankNo +"位";
						m_UnitPanelList[panelCnt].SetRank( ssText, false );
					}
				}
				// マーク
				if( rank >= list[i].m_FromRankNo && rank <= list[i].m_ToRankNo ) {
					m_UnitPanelList[panelCnt].SetMarkDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				} else {
					m_UnitPanelList[panelCnt].SetMarkDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				}

				// 報酬数
				for( int j=0; list[i].m_RewardList != null && j<list[i].m_RewardList.Length; j+=2 ) {
					string count = string.Empty;
					// A count of -1 shows no "xN" text.
					if( list[i].m_RewardList[j].Count != (-1) )
					{
						count = "x"+ list[i].m_RewardList[j].Count;
					}
					m_UnitPanelList[panelCnt].SetItemData( 0, list[i].m_RewardList[j].RewardName, count
					                                         , list[i].m_RewardList[j].RewardImageNo
					                                         , list[i].m_RewardList[j].RewardRare, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					if( (j+1) < list[i].m_RewardList.Length ) {
						count = string.Empty;
						if( list[i].m_RewardList[j+1].Count != (-1) )
						{
							count = "x"+ list[i].m_RewardList[j+1].Count;
						}
						m_UnitPanelList[panelCnt].SetItemData( 1, list[i].m_RewardList[j+1].RewardName, count
						                                         , list[i].m_RewardList[j+1].RewardImageNo
						                                         , list[i].m_RewardList[j+1].RewardRare, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					}else {
						// An odd last reward leaves slot 1 blank and hidden.
						m_UnitPanelList[panelCnt].SetItemData( 1, string.Empty, string.Empty, 0, -1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					}

					// Panels are added in display order, so SORT_FIT_V lays them out as tier, bar,
					// tier.
					m_Screen.AddScrollUnit( "scr_reward", m_UnitPanelList[panelCnt].UnitId, true );
					panelCnt++;
					// The next panel is preset with a blank rank and no mark. If the tier
					// continues onto it, it reads as a continuation; if a new tier starts, SetRank
					// overwrites it.
					if( PANEL_MAX > panelCnt ) {
						m_UnitPanelList[panelCnt].SetRank( string.Empty, true );
						m_UnitPanelList[panelCnt].SetMarkDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					}else { break; }
				}
			}
			// This also exits the outer loop once all panels are used, since the inner break only
			// leaves the reward loop.
			if( panelCnt >= PANEL_MAX ) { break; }
		}

		// Re-sorts after the rebuild so the scroll fits the panels and bars just added.
		m_Screen.SortScrollUnit( "scr_reward",nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);

	}

	// 累計報酬リスト
	public void SetTotalRewardList( CorpsRankRewardData[] list, int point )
	{
		string ssText = string.Empty;
		int panelCnt = 0;
		int barCnt = 0;

		// Shows title 3 and a message built from point, in place of the rank list's header.
		m_UnitMask.SetTitle( 3 );	// タイトル表示
		ssText = ComMessage.GetText( ComMessage.eMesData.COMMON, 1695, point  );
		m_UnitMask.SetPointDisp( ssText, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );

		// Emptying the scroll first keeps entries from the rank list from mixing into the total
		// list.
		m_Screen.RemoveScrollAllUnit( "scr_reward", false );
		for( int i=0; i<PANEL_MAX; i++ )
		{
			// There is no count parameter here, so list.Length bounds the tiers and a null list
			// leaves the scroll empty.
			if( list != null && list.Length > i )
			{
				// リンクされているパネル
				if( panelCnt != 0 )
				{
					m_Screen.AddScrollUnit( "scr_reward", m_UnitBarList[barCnt].UnitId, true );
					barCnt++;
				}
				// 順位
				if( i == 0) {
					ssText = string.Empty +list[i].m_FromRankNo+ "pt\n以上";
					m_UnitPanelList[panelCnt].SetRank( ssText, false );
				}else {
					if( list[i].m_FromRankNo == list[i].m_ToRankNo ) {
						ssText = string.Empty + list[i].m_FromRankNo +"pt";
						m_UnitPanelList[panelCnt].SetRank( ssText, false );
					}else {
						// The range is printed as To～From, with m_ToRankNo first.
						ssText = string.Empty + list[i].m_ToRankNo +"pt\n～\n"+ list[i].m_FromRankNo +"pt";
						m_UnitPanelList[panelCnt].SetRank( ssText, false );
					}
				}
				// マーク
				if( point >= list[i].m_FromRankNo && point <= list[i].m_ToRankNo ) {
					m_UnitPanelList[panelCnt].SetMarkDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				} else {
					m_UnitPanelList[panelCnt].SetMarkDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				}

				// 報酬数
				for( int j=0; list[i].m_RewardList != null && j<list[i].m_RewardList.Length; j+=2 ) {
					string count = string.Empty;
					if( list[i].m_RewardList[j].Count != (-1) )
					{
						count = "x"+ list[i].m_RewardList[j].Count;
					}
					m_UnitPanelList[panelCnt].SetItemData( 0, list[i].m_RewardList[j].RewardName, count
					                                         , list[i].m_RewardList[j].RewardImageNo
					                                         , list[i].m_RewardList[j].RewardRare, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					if( (j+1) < list[i].m_RewardList.Length ) {
						count = string.Empty;
						if( list[i].m_RewardList[j+1].Count != (-1) )
						{
							count = "x"+ list[i].m_RewardList[j+1].Count;
						}
						m_UnitPanelList[panelCnt].SetItemData( 1, list[i].m_RewardList[j+1].RewardName, count
						                                         , list[i].m_RewardList[j+1].RewardImageNo
						                                         , list[i].m_RewardList[j+1].RewardRare, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					}else {
						m_UnitPanelList[panelCnt].SetItemData( 1, string.Empty, string.Empty, 0, -1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					}

					m_Screen.AddScrollUnit( "scr_reward", m_UnitPanelList[panelCnt].UnitId, true );
					panelCnt++;
					if( PANEL_MAX > panelCnt ) {
						m_UnitPanelList[panelCnt].SetRank( string.Empty, true );
						m_UnitPanelList[panelCnt].SetMarkDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					}else { break; }
				}
			}
			// This ends the tier loop once all PANEL_MAX panels are used.
			if( panelCnt >= PANEL_MAX ) { break; }
		}

		// Re-sorts the rebuilt scroll so SORT_FIT_V stacks the new panels and bars.
		m_Screen.SortScrollUnit( "scr_reward",nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
	}
}
