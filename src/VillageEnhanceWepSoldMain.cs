/// <summary>
/// Runs the weapon-selling screen of the village enhance menu as a step machine driven once per
/// frame. The owner calls InitStart to open it, then ContMain and ContGuiMain every frame; ContMain
/// applies a pending step request, advances the step counter, runs one step handler and then
/// updates and draws the menu. Step handlers ask for a change by writing m_StepReq, which takes
/// effect on the next ContMain call with the counter back at zero, the condition IsFirstStep tests.
/// Chosen weapons live in a fixed ten-slot array shared by the selection window, the menu, the
/// confirmation checks and the sell request. After a sale the parent's download flag is raised, and
/// the slots are cleared once that flag drops.
/// </summary>
public class VillageEnhanceWepSoldMain
{
	//ＳＴＥＰ
	public enum eSTEP
	{
		/// <summary>
		/// Idle state: ContMain's switch has no case for NONE, so a frame in this state only
		/// touches the menu, which is null after StepExit.
		/// </summary>
		NONE = 0,
		
		INIT,				//初期化
		EXIT,				//終了

		MAIN,				//メイン
		SELECT_WEAPON,		//選択
		INFO_WEAPON,        //武器情報

		/// <summary>
		/// CHECK_SOLD1 only forwards to CHECK_SOLD2, which shows the yes/no sale confirmation;
		/// CHECK_SOLD3 then checks the black stone cap before NET_SOLD.
		/// </summary>
		CHECK_SOLD1,		//確認画面処理１
		CHECK_SOLD2,		//確認画面処理２
		CHECK_SOLD3,		//確認画面処理３
		NET_SOLD,			//通信
		NET_AFTER,			//通信後

		TUTO_DRAMA,			//チュートリアルドラマ

		NUM,
	};

	//最大値
	private const int ALERT_RARE = 2;	// レア以上
	/// <summary>
	/// Number of sell slots; it sizes m_SelSoldList, bounds every slot loop and is the upper limit
	/// passed to the selection window.
	/// </summary>
	private const int SOLD_MAX	= 10;

	//ステップ用定数
	private const int STEP_SUB_EXIT = 9999;				// 終了

	//コンポーネント
	private VillageMain					m_VillageMain	= null;
	private VillageEnhanceMain			m_Parent		= null;
	private VillageEnhanceNetSold		m_NetSold		= null;
	private VillageEnhanceWepSoldDispMenu	m_DispMenu	= null;

	//表示系
	private ComSortUnitData[]	m_SelSoldList	= null;

	//フラグ
	private bool			m_Enable				= false;					//有効
	/// <summary>
	/// ContMain resets this to -1 on a step change before adding one, so a handler's first frame in
	/// a step is meant to see zero.
	/// </summary>
	private int				m_StepCnt				= -1;						//ステップカウント
	private eSTEP			m_Step					= eSTEP.NONE;				//ステップ

	/// <summary>
	/// Pending step; whenever it differs from m_Step, ContMain switches at the start of its next
	/// call.
	/// </summary>
	private eSTEP			m_StepReq				= eSTEP.NONE;				//ステップリクエスト
	private eSTEP			m_StepRet				= eSTEP.NONE;				//帰り先ステップ
	/// <summary>
	/// Sub-state inside the current step; handlers reset it on their first frame, and values of 100
	/// and up are side branches.
	/// </summary>
	private int				m_StepSub				= 0;						//ステップサブ

	/// <summary>
	/// True when ComTutorial.ChkTutoId(22) returned false at InitStart; it routes INIT to
	/// TUTO_DRAMA instead of MAIN.
	/// </summary>
	private bool			m_TutoDramaFg			= false;					//チュートリアル

	/// <summary>
	/// Data id of the slot whose info button was pressed; StepInfoWeapon looks the weapon up by it
	/// on every sub-step.
	/// </summary>
	private long			m_InfoId				= -1;

	//コンストラクタ
	public	VillageEnhanceWepSoldMain( VillageMain main, VillageEnhanceMain parent )
	{
		m_VillageMain	= main;
		m_Parent		= parent;
		m_NetSold		= new VillageEnhanceNetSold();
		// Each slot gets an object up front, so later code calls SetData and Clear on slots
		// without allocating.
		m_SelSoldList	= new ComSortUnitData[SOLD_MAX];

		for( int i=0; i<m_SelSoldList.Length; ++i )
		{
			m_SelSoldList[i] = new ComSortUnitData();
		}
	}

	public bool Enable
	{
		get { return m_Enable; }
	}

	public void ContChangeScene()
	{
		// Drops every reference held here; the GC_Collect call that follows is skipped on Android.
		m_SelSoldList	= null;
		m_NetSold		= null;
		m_DispMenu		= null;
		m_Parent		= null;
		m_VillageMain	= null;

		if( !AppEnv.ChkAndroid() )
		{
			UnityTool.GC_Collect( this.GetType().FullName, false );
		}
	}

	#region ステップ管理系
	private bool IsStepReq
	{
		get { return m_Step != m_StepReq; }
	}

	private bool IsFirstStep
	{
		get { return m_StepCnt == 0; }
	}
	#endregion

	/// <summary>
	/// 選択ウインドウコンポーネント取得
	/// </summary>
	private ComDisp2DSelUnitWindow	SelUnitWindow
	{
		// The window belongs to the parent, so this class resets its buttons and hides it whenever
		// it leaves weapon selection.
		get { return m_Parent.SelWindow; }
	}

	private bool NetUpdateFg
	{
		// Proxies the parent's DownloadReqFg; StepNetAfter sets it and waits for it to go false,
		// which nothing in this class does.
		get { return m_Parent.DownloadReqFg; }
		set { m_Parent.DownloadReqFg = value; }
	}

	#region メインコンテンツ
	public void ContMain()
	{
		//ステップシーケンス
		if( m_Step != m_StepReq )
		{
			m_Step		= m_StepReq;
			m_StepCnt	= -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );

		switch( m_Step )
		{
			case eSTEP.INIT :			StepInit();									break;
			case eSTEP.EXIT :			StepExit();									break;

			case eSTEP.MAIN :			StepMain();									break;
			case eSTEP.SELECT_WEAPON:	StepSelectWeapon();							break;
			case eSTEP.INFO_WEAPON:		StepInfoWeapon();							break;

			case eSTEP.CHECK_SOLD1:		StepCheckSold1();							break;
			case eSTEP.CHECK_SOLD2:		StepCheckSold2();							break;
			case eSTEP.CHECK_SOLD3:		StepCheckSold3();							break;
			case eSTEP.NET_SOLD:		StepNetSold();								break;
			case eSTEP.NET_AFTER:		StepNetAfter();								break;

			case eSTEP.TUTO_DRAMA :		StepTutoDrama();							break;
		}

		//メニュー管理
		if( m_DispMenu != null )
		{
			// The menu is updated after the step handler, so a handler reads button state the menu
			// recorded on an earlier frame.
			m_DispMenu.ContMain();
			m_DispMenu.ContDraw();
		}
	}

	public void ContGuiMain()
	{
		//メニュー管理
		if( m_DispMenu != null )
		{
			m_DispMenu.ContOnGUI();
		}
	}

	#endregion

	#region ステップ
	public void InitStart()
	{
		// Ignored while Enable is true, so a repeated call does not restart the flow.
		if( !Enable )
		{
			//チュートリアルフラグ取得
			m_TutoDramaFg	= !ComTutorial.ChkTutoId( 22 );

			m_Step		= eSTEP.INIT;
			m_StepReq	= eSTEP.INIT;
			m_StepCnt	= 0;

			// StepInit runs at once with count zero so the menu exists before the next ContMain;
			// that call raises the count to one and only waits for the fade.
			StepInit();
		}
	}

	public void SetFinish()
	{
		// Ignored when not enabled.
		if( Enable )
		{
			m_Step		= eSTEP.EXIT;
			m_StepReq	= eSTEP.EXIT;
			m_StepCnt	= 0;

			StepExit();
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void StepInit()
	{
		//処理
		if( IsFirstStep )
		{
			m_VillageMain.SetModelDisp( false );

			//メニュー用
			if( m_DispMenu == null )
			{
				// The menu opens with only the START button shown and a zero sale total.
				m_DispMenu = new VillageEnhanceWepSoldDispMenu( m_VillageMain.TouchMgr, Render2DManager.eLayer.BOTTOM );
				m_DispMenu.InitStart();

				m_DispMenu.SetButtonDisp( VillageEnhanceWepSoldDispMenu.eBUTTON.START, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				m_DispMenu.SetButtonDisp( VillageEnhanceWepSoldDispMenu.eBUTTON.CHANGE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				m_DispMenu.SetSoldPrice( 0, 0 );
				m_DispMenu.DispEnable		= true;

				m_Enable	= true;
			}
		}

		//フェードイン待ち
		if( Fader.FadeInNow(true) )
		{
			//チュートリアル初回処理
			if( m_TutoDramaFg )
			{
				// An uncleared tutorial plays its drama before the main step on entry.
				m_StepReq = eSTEP.TUTO_DRAMA;
			}
			else
			{
				m_StepReq = eSTEP.MAIN;
			}
		}
	}

	/// <summary>
	/// 終了
	/// </summary>
	private void StepExit()
	{
		if( IsFirstStep )
		{
			// Touch is turned off on the first exit frame so no press is taken during the
			// fade-out.
			m_DispMenu.TouchEnable = false;
		}

		// Teardown waits for the fade-out; until then StepExit runs again each frame.
		if( Fader.FadeOutNow(true) )
		{
			if( m_DispMenu != null )
			{
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}

			// Returning to NONE and clearing m_Enable lets a later InitStart open the screen
			// again.
			m_Step		= eSTEP.NONE;
			m_StepReq	= eSTEP.NONE;
			m_StepCnt	= -1;
			m_StepSub	= 0;
			m_Enable	= false;
		}
	}
	#endregion

	#region ステップ処理
	/// <summary>
	/// メイン
	/// </summary>
	private void StepMain()
	{
		//処理
		if( IsFirstStep )
		{
			m_DispMenu.TouchEnable	= true;
		}

		// Every recognised press calls ResetButtonInfo so the same press is not handled on the
		// next frame.
		switch( m_DispMenu.SelectButtonId )
		{
			//戻る
			case VillageEnhanceWepSoldDispMenu.eBUTTON.BACK:
				m_DispMenu.ResetButtonInfo();
				m_StepReq		= eSTEP.EXIT;
				break;

			//武器をえら
			case VillageEnhanceWepSoldDispMenu.eBUTTON.CHANGE:
			case VillageEnhanceWepSoldDispMenu.eBUTTON.START:
				m_DispMenu.ResetButtonInfo();
				m_StepReq		= eSTEP.SELECT_WEAPON;
				break;

			//売る
			case VillageEnhanceWepSoldDispMenu.eBUTTON.SOLD:
				m_DispMenu.ResetButtonInfo();
				m_StepReq		= eSTEP.CHECK_SOLD1;
				break;

			case VillageEnhanceWepSoldDispMenu.eBUTTON.UNIT_BODY:
				m_DispMenu.ResetButtonInfo();
				// Tapping a unit body only re-enables touch and stays in MAIN.
				m_DispMenu.TouchEnable = true;
				break;

			case VillageEnhanceWepSoldDispMenu.eBUTTON.UNIT_INFO:
				// SelectUnitNo indexes the slot array, so it must lie in 0..SOLD_MAX-1.
				m_InfoId = m_SelSoldList[m_DispMenu.SelectUnitNo].DataId;
				m_DispMenu.ResetButtonInfo();
				m_StepReq		= eSTEP.INFO_WEAPON;
				break;

			default:
				// Any other press is discarded and touch is given back.
				if( m_DispMenu.SelectButtonId != VillageEnhanceWepSoldDispMenu.eBUTTON.NONE )
				{
					m_DispMenu.ResetButtonInfo();
					m_DispMenu.TouchEnable = true;
				}
				break;
		}
	}

	/// <summary>
	/// 武器選択
	/// </summary>
	private void StepSelectWeapon()
	{
		if( IsFirstStep )
		{
			// Sub-steps: 0 fades out the menu, 1 sets up the window, 2 polls its buttons, 100
			// handles CLEAR.
			m_StepSub	= 0;
		}

		//詳細をフェードアウト
		if( m_StepSub == 0 )
		{
			if( Fader.FadeOutNow(true) )
			{
				m_DispMenu.DispEnable	= false;
				m_DispMenu.TouchEnable	= false;

				m_StepSub++;
			}
		}
		//武器選択ウインドウ
		else if( m_StepSub == 1 )
		{
			//武器選択処理開始
			SelUnitWindow.InitWeaponSoldListMenu( ComOption.eWeaponSortType.ENH_SOLD,
												  ComSortWindow.eSortType.WEP_RARE_UP,
												  ComSortWindow.GetKindFillterType( true, true, true, true, true, true, false ) );

			//アップボタン非表示
			SelUnitWindow.SetPanelMaxUpButton( true );

			SelUnitWindow.SetUnitNum( 0, SOLD_MAX );
			SelUnitWindow.SetSelectDataList( m_SelSoldList, true );
			SelUnitWindow.DispEnable		= true;
			SelUnitWindow.TouchEnable		= true;

			SetSelUnitWindowDisp();

			// The sub-step advances in the same frame as the fade-in starts, so button polling
			// begins on the next frame.
			Fader.StartFadeInFast();
			m_StepSub++;
		}
		else if( m_StepSub == 2 )
		{
			switch( SelUnitWindow.SelectButtonId )
			{
				case ComDisp2DSelUnitWindow.eBUTTON.BACK:
					// The fade-out is polled on each frame that BACK remains selected; the rest
					// runs once it completes.
					if( Fader.FadeOutNow(true) )
					{
						int slotScaleNum = 0;
						int slotPrice = 0;
						for( int jj=0; jj<SOLD_MAX; ++jj )
						{
							// Unlike DECIDE, BACK keeps the earlier slots instead of copying the
							// window's picks, but clears any slot whose weapon the window's sort
							// list now marks SelectNowLockFg.
							if( m_SelSoldList[jj] != null && m_SelSoldList[jj].DataId != -1 )
							{
								for( int kk=0; kk<SelUnitWindow.SortDataList.Length; ++kk )
								{
									if(SelUnitWindow.SortDataList[kk].DataId == m_SelSoldList[jj].DataId &&
									   SelUnitWindow.SortDataList[kk].SelectNowLockFg == true)
									    
									{
										m_SelSoldList[jj].Clear();
										break;
									}
								}
							}

						}

						m_DispMenu.SetSoldWeaponList( m_SelSoldList );

						for( int ii=0; ii<SOLD_MAX; ++ii )
						{
							if( m_SelSoldList[ii] != null)
							{
								// Totals cover all ten slots; for example prices 100 and 250 with
								// scale numbers 1 and 3 give SetSoldPrice(350, 4).
								slotScaleNum += m_SelSoldList[ii].m_ScaleNum;
								slotPrice	+= m_SelSoldList[ii].m_Price;
							}
						}
						m_DispMenu.SetSoldPrice( slotPrice, slotScaleNum );


						SelUnitWindow.ResetButtonInfo();
						SelUnitWindow.TouchEnable	= false;
						SelUnitWindow.DispEnable	= false;
						m_DispMenu.DispEnable		= true;
						m_StepReq					= eSTEP.MAIN;
						Fader.StartFadeInFast();
					}
					break;

				//未決定
				case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY:
					// A panel tap keeps selection open and refreshes the totals and button states
					// from the window's current picks.
					SelUnitWindow.ResetButtonInfo();
					SelUnitWindow.TouchEnable		= true;

					SetSelUnitWindowDisp();
					m_StepSub = 2;
					
					break;

				//決定
				case ComDisp2DSelUnitWindow.eBUTTON.DECIDE:
					if( Fader.FadeOutNow(true) )
					{
						//選択情報の変更
						int slotScaleNum = 0;
						int slotPrice = 0;
						for( int jj=0; jj<SOLD_MAX; ++jj )
						{
							// Copies window entries into slots by position, so SelectDataList must
							// hold at least SOLD_MAX entries.
							m_SelSoldList[jj].SetData( (ComSortData)SelUnitWindow.SelectDataList[jj] );
						}

						m_DispMenu.SetSoldWeaponList( m_SelSoldList );

						for( int ii=0; ii<SOLD_MAX; ++ii )
						{
							if( m_SelSoldList[ii] != null)
							{
								slotScaleNum += m_SelSoldList[ii].m_ScaleNum;
								slotPrice	+= m_SelSoldList[ii].m_Price;
							}
						}

						m_DispMenu.SetSoldPrice( slotPrice, slotScaleNum );
						

						SelUnitWindow.ResetButtonInfo();
						SelUnitWindow.TouchEnable	= false;
						SelUnitWindow.DispEnable	= false;
						m_DispMenu.DispEnable		= true;
						m_StepReq					= eSTEP.MAIN;
						Fader.StartFadeInFast();
					}
					break;

				//クリア
				case ComDisp2DSelUnitWindow.eBUTTON.CLEAR:
					// CLEAR is deferred to sub-step 100 and handled on the next frame.
					m_StepSub = 100;
					break;

				default:
					if( SelUnitWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE )
					{
						SelUnitWindow.TouchEnable = true;
					}
					break;
			}
		}
		//処理中クリアコール
		else if( m_StepSub == 100 )
		{
			// SetSelUnitWindowDisp then recomputes totals and button states from what the window
			// now holds.
			SelUnitWindow.SetSelectData( null );

			SelUnitWindow.ResetButtonInfo();
			SelUnitWindow.TouchEnable		= true;

			SetSelUnitWindowDisp();
			m_StepSub = 2;
		}
	}

	/// <summary>
	/// 売る確認
	/// </summary>
	private void StepCheckSold1()
	{
		if( IsFirstStep )
		{
			// Forwards on its first frame; no dialog is shown here.
			m_StepReq = eSTEP.CHECK_SOLD2;
		}
	}

	private void StepCheckSold2()
	{
        //====== 複数武器バージョン------------
        if (IsFirstStep)
        {
            //レア以上チェック
            bool alertRareCheck = false;
            // Any slot with rarity at or above ALERT_RARE picks the stronger warning; rarities 0,
            // 1 and 2 trigger it on the third slot.
            for (int ii = 0; ii < m_SelSoldList.Length; ++ii)
            {
                if (m_SelSoldList[ii]                     != null &&
                    m_SelSoldList[ii].m_WepRare >= ALERT_RARE)
                {
                    alertRareCheck = true;
                    break;
                }
            }

            //アラート
            if (alertRareCheck)
            {
                ComAlart.SetNormalSWindowYesNo(ComAlart.eType.WARRING_ENH_SOLD_ALERT);
            }
            else
            {
                ComAlart.SetNormalSWindowYesNo(ComAlart.eType.WARRING_ENH_SOLD);
                // The opening sound is set only for the normal warning; the decide-button sound
                // below applies to both.
                ComAlart.SetOpenWindowSe(ComAlart.eSe.W_SLOT_CHANGE);
            }
            ComAlart.SetButtonSe(ComAlart.eButton.DECIDE, ComAlart.eSe.D_SLOT_CHANGE_YES);

        }
        else
        {
            // Later frames poll the dialog; any other result keeps waiting in this step.
            ComAlart.eButton button = ComAlart.GetInputButton();
            switch (button)
            {
                case ComAlart.eButton.DECIDE: m_StepReq = eSTEP.CHECK_SOLD3; break;
                case ComAlart.eButton.CANCEL: m_StepReq = eSTEP.MAIN; break;
            }
        }
	}

	private void StepCheckSold3()
	{
		if( IsFirstStep )
		{
			//黒イシのチェック

			//ユーザーが持っている黒イシ　＋　売りに出すイシ　＞　最大黒イシが条件
			int blackStone = ComUser.BlackStoneRest;
			// Sum of scale numbers across the slots, the black stone the sale would add.
			int myStock = 0;
			for(int ii=0; ii<SOLD_MAX; ++ii)
			{
				if( m_SelSoldList[ii] != null)
				{
					myStock	+= m_SelSoldList[ii].m_ScaleNum;
				}
			}

			// With 90 stones held, a maximum of 100 and slots totalling 15, 105 exceeds the cap
			// and a warning opens; exactly 100 passes. After the warning, DECIDE still goes on to
			// NET_SOLD.
			if( myStock + blackStone > ComUser.BlackStoneMax )
			{
				ComAlart.SetNormalSWindowYesNo( ComAlart.eType.WARRING_INFO_OVER_ENH_SOLD );
				return;
			}

			// With no warning the step moves on next frame, before the polling branch is reached.
			m_StepReq = eSTEP.NET_SOLD;
		}
		else
		{
			ComAlart.eButton button = ComAlart.GetInputButton();
			switch( button )
			{
				case ComAlart.eButton.DECIDE	: m_StepReq = eSTEP.NET_SOLD;break;
				case ComAlart.eButton.CANCEL	: m_StepReq = eSTEP.MAIN;	break;
			}
		}
	}

	/// <summary>
	/// 売る通信
	/// </summary>
	private void StepNetSold()
	{
		//通信要求
		if( IsFirstStep )
		{
            // The request is sent once on the first frame; sub-step 0 then polls its result every
            // frame.
            m_NetSold.Request(m_SelSoldList);
            
			m_StepSub = 0;
		}
		else
		{
			if( m_StepSub == 0 )
			{
				if( m_NetSold.ChkSuccess() )
				{
					//パラメータ反映
					ComUser.MoneyRest			= m_NetSold.RecvData.m_Funds;
					// Funds and black stone counts are replaced by the values the server returned.
					ComUser.BlackStoneRest		= m_NetSold.RecvData.m_BlackStone;

					//成功
					ComAlart.SetNormalSSWindowOk( ComAlart.eType.OK_ENH_SOLD );

					ComAlart.SetOpenWindowSe( ComAlart.eSe.I_SALE );

					//進行
					m_StepSub++;
				}
				else if( m_NetSold.ChkError() )
				{
					switch( m_NetSold.ResultCode )
					{
						//配信期間外
						//permitted user
						case -21103:
						// These two codes show a dialog with the server message; in sub-step 1,
						// pressing OK on it leads to NET_AFTER, as on success.
						case -21102:
							ComAlart.SetNormalMWindowOk( ComAlart.eType.WARRING_NOT_PERMITTED, "ERROR\n\n" + m_NetSold.ErrorMessage );
							m_StepSub++;
							break;

						//基本は戻ってこないエラー
						default:
							// Other codes go to SetErrorPage without advancing the sub-step.
							SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetSold.ResultCode, m_NetSold.ErrorMessage, true );
							break;
					}
				}
				else if( m_NetSold.ChkFailed() )
				{
					SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetSold.ResultCode, m_NetSold.ErrorMessage, true );
				}
			}
			else if( m_StepSub == 1 )
			{
				ComAlart.eButton button = ComAlart.GetInputButton();

				switch( button )
				{
					//通常成功
					case ComAlart.eButton.OK: m_StepReq = eSTEP.NET_AFTER; break;

					//なにもしない
					default: break;
				}
			}
		}
	}

	private void StepNetAfter()
	{
		if( IsFirstStep )
		{
			// Raising the flag hands reloading to the parent; sub-step 0 waits for it to drop.
			NetUpdateFg = true;
			m_StepSub = 0;
		}
		else
		{
			if( m_StepSub == 0 )
			{
				if( !NetUpdateFg )
				{
					for( int ii=0; ii<SOLD_MAX; ++ii )
					{
						// Slot clearing and the zeroed display repeat each frame until the fade-in
						// completes, then MAIN is requested.
						m_SelSoldList[ii].Clear();
					}

					m_DispMenu.SetSoldWeaponList( null );
					m_DispMenu.SetSoldPrice( 0, 0 );

					if( Fader.FadeInNow(true) )
					{
						m_StepReq = eSTEP.MAIN;
					}
				}
			}
		}
	}

	/// <summary>
	/// 武器情報
	/// </summary>
	private void StepInfoWeapon()
	{
		if( IsFirstStep )
		{
			// An equipped weapon (EquipCharaId not -1) opens the unit status with its character;
			// otherwise the weapon status alone.
			OwnerWeapon weapon = ComUser.GetWeaponIdToOwnerWeapon( m_InfoId );
			if( weapon.EquipCharaId != -1 )
			{
				OwnerChara chara = ComUser.GetCharaIdToOwnerChara( weapon.EquipCharaId );
				ComDisp2DMain.Window.SetUnitExternalStatusReq( Render2DManager.eLayer.CEN_TOP, weapon, chara, false );
			}
			else
			{
				ComDisp2DMain.Window.SetWeaponExternalStatusReq( Render2DManager.eLayer.CEN_TOP, weapon, false );
			}

			m_StepSub	= 0;
		}
		else
		{
			//待機
			if( m_StepSub == 0 )
			{
				// Sub-step 0 waits for the requested status window to appear; sub-step 1 waits for
				// it to close, then 2 restores the menu.
				OwnerWeapon weapon = ComUser.GetWeaponIdToOwnerWeapon( m_InfoId );
				if( weapon.EquipCharaId != -1 )
				{
					if( ComDisp2DMain.Window.ChkUnitStatusDisp() )
					{
						m_StepSub = 1;
					}
				}
				else
				{
					if( ComDisp2DMain.Window.ChkWeaponStatusDisp() )
					{
						m_StepSub = 1;
					}
				}
			}
			else if( m_StepSub == 1 )
			{
				OwnerWeapon weapon = ComUser.GetWeaponIdToOwnerWeapon( m_InfoId );
				if( weapon.EquipCharaId != -1 )
				{
					if( !ComDisp2DMain.Window.ChkUnitStatusDisp() )
					{
						m_StepSub ++;
					}
				}
				else
				{
					if( !ComDisp2DMain.Window.ChkWeaponStatusDisp() )
					{
						m_StepSub ++;
					}
				}

				// While the window is open, a finished fade-out hides the menu and starts the 100
				// to 102 branch, which follows a fade-in, a fade-out and another fade-in before
				// returning to sub-step 1.
				if( Fader.ChkFadeOut() && !Fader.ChkFadeNow() )
				{
					m_DispMenu.DispEnable = false;
					m_StepSub = 100;
				}
			}
			else if( m_StepSub == 2 )
			{
				m_DispMenu.DispEnable = true;
				m_DispMenu.TouchEnable = true;
				
				m_StepReq = eSTEP.MAIN;
			}
			else if( m_StepSub == 100 )
			{
				if( Fader.ChkFadeIn() && !Fader.ChkFadeNow() )
				{
					m_StepSub ++;
				}
			}
			else if( m_StepSub == 101 )
			{
				if( Fader.ChkFadeOut() && !Fader.ChkFadeNow() )
				{
					m_DispMenu.DispEnable = true;
					m_StepSub ++;
				}
			}
			else if( m_StepSub == 102 )
			{
				if( Fader.ChkFadeIn() && !Fader.ChkFadeNow() )
				{
					m_StepSub = 1;
				}
			}
		}
	}

	/// <summary>
	/// チュートリアルドラマ開始
	/// </summary>
	private void StepTutoDrama()
	{
		//処理
		if( IsFirstStep )
		{
			// The menu is shown as GLAYOUT while the drama plays and set back to VISIBLE when the
			// tutorial is marked cleared.
			m_DispMenu.SetRootDisp( nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );

			ComDrama.DramaStart( "01_01_654", false, null, Render2DManager.eLayer.CEN_TOP );
			
			m_StepSub = 0;
		}
		else
		{
			//待機
			if( m_StepSub == 0 )
			{
				if( ComDrama.IsDramaPlayEnd() )
				{
					ComDrama.DramaReset();
					m_StepSub ++;
				}
			}
			else if( m_StepSub == 1 )
			{
				// Polled every frame until it returns true, then MAIN is requested.
				if( ComTutorial.ContAccessSetTutoClear( 22 ) )
				{
					m_DispMenu.SetRootDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					m_StepReq = eSTEP.MAIN;
				}
			}
		}
	}



	#endregion
	#region 汎用処理
	/// <summary>
	/// 選択ボタンＩＮＦＯ
	/// </summary>
	private void SetSelUnitWindowDisp()
	{
		// DECIDE and CLEAR stay GLAYOUT unless some slot holds data (DataId not -1); one filled
		// slot with price 200 and scale 2 shows 200 and 2 and makes both VISIBLE.
		nsComDisp2DScreen.UnitLayout2.eDISP panelButtonDisp = nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT;
		int scaleNum	= 0;
		int amount		= 0;

		for( int ii=0; ii<SOLD_MAX; ++ii )
		{
			if( SelUnitWindow.SelectDataList[ii]              != null &&
			    SelUnitWindow.SelectDataList[ii].DataId != -1 )
			{
				scaleNum += SelUnitWindow.SelectDataList[ii].m_ScaleNum;
				amount		+= SelUnitWindow.SelectDataList[ii].m_Price;
			    panelButtonDisp = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
			}

		}
	
		SelUnitWindow.SetRewardInfo( amount, scaleNum );
		SelUnitWindow.SetButtonDisp( ComDisp2DSelUnitWindow.eBUTTON.DECIDE, panelButtonDisp );
		SelUnitWindow.SetButtonDisp( ComDisp2DSelUnitWindow.eBUTTON.CLEAR, panelButtonDisp );
	}
	#endregion
}
