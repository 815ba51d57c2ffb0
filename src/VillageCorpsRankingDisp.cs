//========================================================================.
/// <summary>
/// 城：勇者団対抗戦ランキング
/// </summary>
//========================================================================.
public class VillageCorpsRankingDisp
{
	//--------------------------------------------------------------------.
	public const int PANEL_MAX = 50;
	/// <summary>
	/// These are fixed pool sizes: StepInit builds exactly PANEL_MAX ranking panels and REWARD_MAX
	/// reward panels, and SetRankList and SetRewardData hide any panels beyond the data they are
	/// given.
	/// </summary>
	public const int REWARD_MAX = 10;
	/// <summary>
	/// Unit IDs passed to CreateUnit; panel and reward IDs get ",index" appended, giving
	/// "unit_panel,0" up to "unit_panel,49".
	/// </summary>
	public const string UNIT_BASE = "unit_base";
	public const string UNIT_MASK = "unit_mask";
	public const string UNIT_BACK = "unit_badk";
	public const string UNIT_PANEL = "unit_panel";
	public const string UNIT_REWARD = "unit_reward";
    
	//--------------------------------------------------------------------.
	/// <summary>
	/// メニュー状態定義
	/// </summary>
	private enum eSTEP
	{
		/// <summary>
		/// ContMain runs the matching Step method each frame; NONE and NUM have no handler, so
		/// nothing runs while the menu is inactive.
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
		/// <summary>
		/// CallbackMenuButton maps touched layout IDs onto these values, and SetButtonDisp maps
		/// them back to layout button names.
		/// </summary>
		NONE = 0,		// 無効
		BACK,
		RANK_NEAR,
		RANK_TOP10,
		REWARD_RANKING,
		REWARD_TOTAL,
		HELP,
		NUM
	}

	private Render2DManager.eLayer m_DrawLayer = Render2DManager.eLayer.NUM;
	/// <summary>
	/// Set by StepInit to m_DrawLayer+1, the layer of the mask unit drawn above the base.
	/// </summary>
	private Render2DManager.eLayer m_DrawLayerMax;		// 制御スクリーンの中で一番手前のレイヤー
	private int						m_StepCnt = -1;			// ステップの経過フレーム管理
	private Layout2TouchManager m_TouchMgr = null;
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen = null;
	private CorpsRankingBaseUnitLayout2 m_UnitBase = null;		// 背景ユニット
	private CorpsRankingMaskUnitLayout2 m_UnitMask = null;		// マスク表示ユニット

	/// <summary>
	/// Both pools are created only if the base unit comes up enabled.
	/// </summary>
	private ComCorpsEventRankUnionPanelUnitLayout2[] m_UnitPanelList = null;
	private ComCorpsEventRankItemPanelUnitLayout2[] m_UnitRewardList = null;

	public bool Enable 			{ get { return m_Enable; } }	// メニューの系処理が可動中か
	private bool IsFirstStep 	{ get { return (m_StepCnt == 0); } }
	public string StepMsg		{ get { return m_Step.ToString(); } }
	/// <summary>
	/// Both properties read false and ignore writes once m_Screen is null, that is after StepExit
	/// or ContChangeScene.
	/// </summary>
	public bool TouchEnable		{ get { return (m_Screen != null)? m_Screen.TouchEnable: false; } set { if(m_Screen != null) m_Screen.SetTouchCheck(value); } }
	public bool DispEnable		{ get { return (m_Screen != null)? m_Screen.IsDisp(): false; } set { if(m_Screen != null) m_Screen.SetDisp(value); } }
	
	/// <summary>
	/// Written by the touch callback; the caller polls SelectButtonId and clears the selection with
	/// ResetButtonInfo.
	/// </summary>
	private int m_SelectUnitNo = -1;	// 選択ユニット番号
	private eBUTTON m_SelectButtonId = eBUTTON.NONE;		// 選択機能ボタンID

	private bool m_Enable = false;	// 許可
	private eSTEP m_Step = eSTEP.NONE;		// ステップ
	private eSTEP m_StepReq = eSTEP.NONE;	// ステップのリクエスト

	/// <summary>
	/// Every unit that StepInit creates attaches to the screen built here, and StepExit releases
	/// it.
	/// </summary>
	public VillageCorpsRankingDisp(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;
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
	/// Forwards the same reference item to every layout class this menu creates, including the back
	/// button.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		//----------------------------------------------------.
		CorpsRankingBaseUnitLayout2.SetDataReferenceItem( data );
		CorpsRankingMaskUnitLayout2.SetDataReferenceItem( data );
		ComCorpsEventRankUnionPanelUnitLayout2.SetDataReferenceItem( data );
		ComCorpsEventRankItemPanelUnitLayout2.SetDataReferenceItem( data );
		ComCommBtnBackUnitLayout2.SetDataReferenceItem( data );
	}
    
    //----------------------------------------------------------------------.
	//----------------------------------------------------------------------.
	public void ContChangeScene()
	{
		// Only references are dropped here; the screen's Release call happens in StepExit.
		m_UnitRewardList = null;
		m_UnitPanelList = null;
        m_UnitMask = null;
        m_TouchMgr = null;

		m_Screen = null;
		
	}

	//----------------------------------------------------------------------.
	/// <summary>
	/// 管理処理
	/// </summary>
	public void ContMain()
	{
		// A pending request takes effect at the start of the frame, and the counter is reset to -1
		// before it is advanced.
		if( m_Step != m_StepReq )
		{
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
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

		// The screen is updated every frame whatever the step, and skipped once released.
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
		// StepInit runs at once, so the units exist before the next ContMain; because StepInit
		// then requests IDLE, that ContMain switches to IDLE instead of running INIT a second
		// time.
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
		// StepExit also runs at once, leaving the step at NONE, which ContMain's switch ignores.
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
		m_UnitBase = new CorpsRankingBaseUnitLayout2(true, m_Screen);
		// The base unit on m_DrawLayer reports its touches to CallbackMenuButton; panel and reward
		// units go on the base's layer and have no callback.
		m_UnitBase.CreateUnit(UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton);
		if( m_UnitBase.Enable )
		{
			// ランキング表示用ユニットの生成
			m_UnitPanelList = new ComCorpsEventRankUnionPanelUnitLayout2[ PANEL_MAX ];
			for(int i=0; i<PANEL_MAX; i++ )
			{
				// Each panel gets a distinct ID and its pool index as the unit number.
				string unitId = UNIT_PANEL +","+ i;
				m_UnitPanelList[i] = new ComCorpsEventRankUnionPanelUnitLayout2(true, m_Screen);
				m_UnitPanelList[i].CreateUnit(unitId, i, m_UnitBase.DrawLayer, true, m_TouchMgr);
				if( m_UnitPanelList[i].Enable )
				{
					// ランキング
					m_UnitBase.AddRankingPanelScrollUnit( m_UnitPanelList[i] );
				}
			}
			// Sorted once after all panels are added; SetRankList sorts again after it changes
			// visibility.
			m_UnitBase.SortRankingPanelScrollUnit();

			// 報酬表示用ユニットの生成
			m_UnitRewardList = new ComCorpsEventRankItemPanelUnitLayout2[ REWARD_MAX ];
			for(int i=0; i<REWARD_MAX; i++ )
			{
				string unitId = UNIT_REWARD +","+ i;
				m_UnitRewardList[i] = new ComCorpsEventRankItemPanelUnitLayout2(true, m_Screen);
				m_UnitRewardList[i].CreateUnit(unitId, i, m_UnitBase.DrawLayer, true, m_TouchMgr);
				if( m_UnitRewardList[i].Enable )
				{
					// 報酬
					m_UnitBase.AddRewardPanelScrollUnit( m_UnitRewardList[i] );
				}
			}
			m_UnitBase.SortRewardPanelScrollUnit();
		}

		//------------------------------------------------------.
		// マスクユニットの生成
		m_UnitMask = new CorpsRankingMaskUnitLayout2(true, m_Screen);
		// The mask is one layer above the base, so its buttons and texts are drawn in front of the
		// scrolling panels.
		m_UnitMask.CreateUnit(UNIT_MASK, -1, m_DrawLayer+1, true, m_TouchMgr, CallbackMenuButton);
		if( m_UnitMask.Enable )
		{
			ComCommBtnBackUnitLayout2 backBtn = new ComCommBtnBackUnitLayout2(true, m_Screen);
			// The back button shares the mask's layer and reports its touch as "comm_btn_back" to
			// CallbackMenuButton.
			backBtn.CreateUnit(UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if( backBtn.Enable) {
                m_UnitMask.AddBackButtonUnit( backBtn );
            }
		}
		//------------------------------------------------------.
		m_DrawLayerMax = m_DrawLayer+1;
		//------------------------------------------------------.

		m_Enable  = true;
		// This is only a request: the next ContMain sees it differs from m_Step, switches to IDLE
		// and resets the counter.
		m_StepReq = eSTEP.IDLE;
	}

	
	//----------------------------------------------------------------------.
	// 終了ステップ
	private void StepExit()
	{
		// The guard makes a repeated exit harmless after the screen is already released.
		if( m_Screen != null )
		{
			m_Screen.Release();
			m_Screen = null;
		}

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
		// Both defaults clear the selection, as ResetButtonInfo does.
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	// ボタン選択リセット
	public void ResetButtonInfo()
	{
		SetButtonInfo( eBUTTON.NONE, -1 );
	}

	public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		switch( id )
		{
			// BACK has no matching button on the mask, so its display cannot be changed here.
			case eBUTTON.BACK:
				break;
			case eBUTTON.RANK_NEAR:
				m_UnitMask.SetButtonDisp("btn_rank_near", disp);
				break;
			case eBUTTON.RANK_TOP10:
				m_UnitMask.SetButtonDisp("btn_rank_top10", disp);
				break;
			case eBUTTON.REWARD_RANKING:
				m_UnitMask.SetButtonDisp("btn_reward_list_RANK", disp);
				break;
			case eBUTTON.REWARD_TOTAL:
				m_UnitMask.SetButtonDisp("btn_reward_list_TOTAL", disp);
				break;
			case eBUTTON.HELP:
				m_UnitMask.SetButtonDisp("btn_help", disp);
				break;
		}
	}

	// メニュー画面のコールバック
	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// Touch is turned off first, so a recognised press blocks further input until the caller
		// sets TouchEnable again; unknown IDs reset the selection and turn touch back on at once.
		TouchEnable = false;

		switch( info.ID )
		{
			case "comm_btn_back":		// 戻る
				SetButtonInfo( eBUTTON.BACK, -1 );
				break;
			case "btn_rank_near":		// 近くのランキング
				SetButtonInfo( eBUTTON.RANK_NEAR, -1 );
				break;
			case "btn_rank_top10":		// 上位ランキング
				SetButtonInfo( eBUTTON.RANK_TOP10, -1 );
				break;
			case "btn_reward_list_RANK":		// 報酬リスト
				SetButtonInfo( eBUTTON.REWARD_RANKING, -1 );
				break;
			case "btn_reward_list_TOTAL":		// 累計報酬リスト
				SetButtonInfo( eBUTTON.REWARD_TOTAL, -1 );
				break;
			case "btn_help":		// ヘルプ
				SetButtonInfo( eBUTTON.HELP, -1 );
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
	public void SetMenuData( bool nearRankFg, int rankupNum, string eventHd, string eventPeriod, string totalHd, string totalPeriod )
	{
		// タイトル
		m_UnitMask.SetEventDesc( eventHd, eventPeriod, totalHd, totalPeriod );
		// When the flag is true the mask shows the NEAR rank type, otherwise TOP10.
		if( nearRankFg ) { m_UnitMask.SetRankType( CorpsRankingMaskUnitLayout2.eRankType.NEAR ); }
		else { m_UnitMask.SetRankType( CorpsRankingMaskUnitLayout2.eRankType.TOP10 ); }
		// 順位
		m_UnitMask.SetRankupNum( rankupNum );
	}
	
	// 勇者団情報
	public void SetUnionData( string name, int unionPoint, int totalPoint )
	{
		m_UnitMask.SetUnionData( name, unionPoint, totalPoint );
	}

	// 更新情報
	public void SetUpdateTime( string beforeTime, string afterTime )
	{
		m_UnitMask.SetUpdateTime( beforeTime, afterTime );
	}

	// ランキング情報
	public void SetRankList( CorpsRankData[] list, int num, long unionId )
	{
		// A null list or a count of zero shows the no-ranking state; the loop below then hides
		// every panel because num is not above any index.
		if( list == null || num == 0 ) {
			m_UnitMask.SetNotRankingEnable( true );
		}else{
			m_UnitMask.SetNotRankingEnable( false );
		}

		for( int i=0; i<PANEL_MAX; i++ )
		{
			// With num = 3, panels 0 to 2 get data and are shown and panels 3 to 49 are hidden; a
			// num above PANEL_MAX still fills only 50 panels.
			if( num > i )
			{
				// bCheck is false only for the entry whose union ID equals the given unionId.
				bool bCheck = (unionId != list[i].m_UnionId )? true: false;
				m_UnitPanelList[i].SetData( bCheck, list[i].m_TotalPoint, list[i].m_UnionName, list[i].m_Rank ); 
				m_UnitPanelList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}else
			{
				m_UnitPanelList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}
		// Re-sorted because panel visibility has just changed.
		m_UnitBase.SortRankingPanelScrollUnit();
	}

	// 報酬情報
	public void SetRewardData( CorpsRankRewardData data )
	{
		for( int i=0; i<REWARD_MAX; i++ )
		{
			// A null data or a null reward list hides every reward panel.
			if( data != null && data.m_RewardList != null && data.m_RewardList.Length > i )
			{
				string count = string.Empty;
				// A count of -1 leaves the text empty; a count of 5 gives "x5".
				if( data.m_RewardList[i].RewardCount != (-1) )
				{
					count = "x"+ data.m_RewardList[i].RewardCount;
				}
				m_UnitRewardList[i].SetData( data.m_RewardList[i].RewardName
				                            , count
				                            , data.m_RewardList[i].RewardImageNo
				                            , data.m_RewardList[i].RewardRare ); 
				m_UnitRewardList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}else
			{
				m_UnitRewardList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}
		// Re-sorted after the reward panels are shown or hidden, as in SetRankList.
		m_UnitBase.SortRewardPanelScrollUnit();
	}

}
