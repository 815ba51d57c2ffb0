

//============================================================================
// [Tag] 村強化メイン制御.
//============================================================================
public class VillageEnhanceMain
{
	// ステップ.
	public enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		IDLE,
		TOP_MENU,
		WEPUP_MENU,
		WEPEVO_MENU,
		WEPSOLD_MENU,
		ADDSKILL_MENU,
		DOWNLOAD,
		NUM,
	};


	//---------------------------.
	// ダウンロードステップ.
	private enum eStepDownload
	{
		NET_LOAD_CHARA,
		NET_LOAD_WEAPON,
		NET_LOAD_SKILLUP,
		NET_LOAD_ORG,
		NET_LOAD_SUPPORT,
		NET_LOAD_ITEM,
        NET_LOAD_EVENT,
		EXIT,
	};

	//---------------------------.
	// 初期化ステップ.
	private enum eStepInit
	{
		ASSET_INIT = 0,
		ASSET_LOAD,
		EXIT,
	};


	//--------------------.
	// 通信ステップ.
	//--------------------.
	private enum eNET
	{
		LOAD_CHARA,
		LOAD_WEAPON,
		LOAD_ITEM,
		LOAD_ORG,
		LOAD_SUPPORT,
        LOAD_EVENT,
		SAVE_SUPPORT,
		NUM,
	};


	public enum eMODE
	{
		SELECT_MENU = 0,
		WEP_UP,
		WEP_EVO,
		WEP_SOLD,
		SKIL_ADD,
		NUM,
	};

	// 種類.
	private const int						TYPE_WEP		= 0;
	private const int						TYPE_ITEM		= 1;

	//---
	private VillageMain.eVilScene			m_BackupOldScene;	// 保存過去状態.
	private VillageMain						m_Main;
	/// <summary>
	/// Steps change only through m_StepReq: a handler writes the new step, and ContMain applies it
	/// at the start of the next frame and resets m_StepCnt to -1.
	/// </summary>
	private eSTEP							m_Step			= eSTEP.INIT;
	private eSTEP							m_StepReq		= eSTEP.INIT;
	/// <summary>
	/// Frame counter within the current step; IsFirstStep expects the first pass of a step to see 0
	/// after the -1 reset goes through Utility.AddCount.
	/// </summary>
	private int								m_StepCnt		= -1;
	/// <summary>
	/// Read only by the EXIT stage of StepDownload, where any value other than NONE delays the move
	/// to TOP_MENU by one frame.
	/// </summary>
	private eSTEP							m_StepRet;
	/// <summary>
	/// Sub-stage counter shared by every step handler; each handler sets it to 0 on its first
	/// frame, so a stage value from the previous step never carries over.
	/// </summary>
	private int								m_StepSub;
	/// <summary>
	/// When true, the next Download call sends a new request instead of polling; ResetDownload sets
	/// it before each stage so every stage sends exactly one request.
	/// </summary>
	private bool							m_FirstDownloadFg = true;

	/// <summary>
	/// Every non-null screen controller is ticked by ContMain and ContGuiMain no matter which step
	/// is active, so setting one to null is what stops it.
	/// </summary>
	private VillageEnhanceMenuMain			m_MenuMain;
	private VillageEnhanceWepUpMain			m_WepUpMain;
	private VillageEnhanceWepEvoMain		m_WepEvoMain;
	private VillageEnhanceWepSoldMain		m_WepSoldMain;
	private VillageEnhanceSkillAddMain		m_SkillAddMain;

	/// <summary>
	/// Created only after the asset bundles finish loading in StepInit; StepExit calls SetFinish on
	/// it before dropping it.
	/// </summary>
	private ComDisp2DSelUnitWindow			m_SelWindow;

	private NetBase[]						m_NetGetDataList;
	/// <summary>
	/// Created in StepInit and released in StepExit or ContChangeScene, which end its reference
	/// before dropping it.
	/// </summary>
	private ComReferenceItemUnitLayout2		m_RefItemData = null;

	/// <summary>
	/// Set through the DownloadReqFg property; while it is true, the open screen's step runs its
	/// reload chain and then clears it.
	/// </summary>
	private bool							m_DownloadReqFg = false;  //ダウンロードが必要？
	private bool							m_WelcomVoiceFg = false;
	private bool							m_ExitToGachaFg;		// 終了時に武器ガチャへ.


	// ステップが遷移中か？.
	private bool IsStepReq
	{
		get{ return ( m_Step != m_StepReq ); }
	}

	// ステップが最初の処理か？.
	private bool IsFirstStep
	{
		// True only on the frame a step is entered, because ContMain resets the counter to -1
		// whenever m_Step changes.
		get{ return ( m_StepCnt == 0 ); }
	}

	// データへのアクセス.
	public int Funds
	{
		// Read live from ComUser, so the value also changes when VillageEnhanceNetSold writes the
		// sale result back.
		get{ return ComUser.MoneyRest; }
	}
	public int BlackStone
	{
		get{ return ComUser.BlackStoneRest; }
	}

	// ウィンドウへのアクセス.
	public ComDisp2DSelUnitWindow SelWindow
	{
		get{ return m_SelWindow; }
	}

	public bool DownloadReqFg
	{
		get{ return m_DownloadReqFg; }
		set{ m_DownloadReqFg = value; }
	}

	public bool WelcomVoiceFg
	{
		get{ return m_WelcomVoiceFg; }
		set{ m_WelcomVoiceFg = value; }
	}

	public VillageEnhanceNetGetEvent NetGetEvent
	{
		// Casts the LOAD_EVENT slot, which the constructor fills with a VillageEnhanceNetGetEvent;
		// it works only until ContChangeScene nulls the list.
		get{ return (VillageEnhanceNetGetEvent)m_NetGetDataList[ (int)eNET.LOAD_EVENT ]; }
	}

	//============================================================================
	// [Tag] 初期化.
	//============================================================================

	//----------------------------------------------------------------------------
	// コンストラクタ.
	//----------------------------------------------------------------------------
	public VillageEnhanceMain( VillageMain main )
	{
		// Builds one request object per eNET slot and reuses it for every download, so each
		// Download call works on the same instance as the previous call of that type.
		m_Main						= main;
		m_NetGetDataList			= new NetBase[ (int)eNET.NUM ];
		m_NetGetDataList[ (int)eNET.LOAD_CHARA ]		= new ComNetGetCharaList();
		m_NetGetDataList[ (int)eNET.LOAD_WEAPON ]		= new ComNetGetWeaponList();
		m_NetGetDataList[ (int)eNET.LOAD_ITEM ]			= new ComNetGetItemList();
		m_NetGetDataList[ (int)eNET.LOAD_ORG ]			= new ComNetOrgExpLoad();
		m_NetGetDataList[ (int)eNET.LOAD_SUPPORT ]		= new ComNetGetSupportData();
		m_NetGetDataList[ (int)eNET.LOAD_EVENT ]		= new VillageEnhanceNetGetEvent();
		m_NetGetDataList[ (int)eNET.SAVE_SUPPORT ]		= new ComNetSetSupportData();
	}


	//============================================================================
	// [Tag] 更新.
	//============================================================================


	//----------------------------------------------------------------------------
	// シーン部分変更.
	//----------------------------------------------------------------------------
	public void ContChangeScene()
	{
		// The reference is ended before the field is cleared, so the counter is not left holding
		// the item data after the scene changes.
		if( m_RefItemData != null)
		{
			if( m_RefItemData.DataReferenceItem != null)
			{
				DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
			}
			m_RefItemData = null;
		}

		m_Main					= null;
		m_MenuMain				= null;
		m_WepUpMain				= null;
		m_WepEvoMain			= null;
		m_WepSoldMain			= null;
		m_SkillAddMain          = null;
		m_SelWindow				= null;
		m_NetGetDataList		= null;
		m_RefItemData				= null;

		// Garbage collection is forced only when not running on Android.
		if( AppEnv.ChkAndroid() == false )
		{
			UnityTool.GC_Collect( GetType().FullName );
		}
	}


	//----------------------------------------------------------------------------
	// メイン.
	//----------------------------------------------------------------------------
	public void ContMain()
	{
		//--------------.
		// メイン.
		//--------------.
		// 状態遷移.
		if( m_Step != m_StepReq )
		{
			// A change requested while a handler ran last frame takes effect here, before
			// dispatch, so the new handler sees m_StepCnt go from -1 to 0 on its first pass.
			m_Step		= m_StepReq;
			m_StepCnt	= -1;
		}
		Utility.AddCount( ref m_StepCnt );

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

		case eSTEP.TOP_MENU:
			StepTopMenu();
			break;

		case eSTEP.WEPUP_MENU:
			StepWepUpMenu();
			break;

		case eSTEP.WEPEVO_MENU:
			StepWepEvoMenu();
			break;

		case eSTEP.WEPSOLD_MENU:
			StepWepSoldMenu();
			break;

		case eSTEP.ADDSKILL_MENU:
			StepAddSkillMenu();
			break;

		case eSTEP.DOWNLOAD:
			StepDownload();
			break;
		}
		
		// The screen controllers are ticked after the step handler, so a controller that its
		// handler set to null this frame is not ticked again.
		if( m_MenuMain != null )
		{
			m_MenuMain.ContMain();	// 2Dオブジェクトには個別の制御が必要.
		}

		if( m_WepUpMain != null )
		{
			m_WepUpMain.ContMain();	// 2Dオブジェクトには個別の制御が必要.
		}

		if( m_WepEvoMain != null )
		{
			m_WepEvoMain.ContMain();	// 2Dオブジェクトには個別の制御が必要.
		}

		if( m_WepSoldMain != null )
		{
			m_WepSoldMain.ContMain();	// 2Dオブジェクトには個別の制御が必要.
		}

		if( m_SkillAddMain != null )
		{
			m_SkillAddMain.ContMain();	// 2Dオブジェクトには個別の制御が必要.
		}


		// The selection window is updated and then drawn each frame from the point StepInit
		// creates it.
		if( m_SelWindow != null )
		{
			m_SelWindow.ContMain();
			m_SelWindow.ContDraw();
		}
	}


	//---------------------------------------------------------------------------
	// GUI処理関数.
	//---------------------------------------------------------------------------
	public void ContGuiMain()
	{
		// Runs the GUI pass in the same order as ContMain, guarding each controller against null
		// in the same way.
		if( m_MenuMain != null )
		{
			m_MenuMain.ContGuiMain();
		}

		if( m_WepUpMain != null )
		{
			m_WepUpMain.ContGuiMain();
		}

		if( m_WepEvoMain != null )
		{
			m_WepEvoMain.ContGuiMain();
		}

		if( m_WepSoldMain != null )
		{
			m_WepSoldMain.ContGuiMain();
		}

		if( m_SkillAddMain != null )
		{
			m_SkillAddMain.ContGuiMain();
		}

		if( m_SelWindow != null )
		{
			m_SelWindow.ContOnGUI();
		}
	}


	//============================================================================
	// [Tag] ステップ制御.
	//============================================================================

	//----------------------------------------------------------------------------
	// ステップ初期化.
	//----------------------------------------------------------------------------
	private void StepInit()
	{
		if( IsFirstStep == true )
		{
			m_WelcomVoiceFg		= true;

			// Saved before anything else so StepExit can return to the scene that opened this one.
			m_BackupOldScene	= m_Main.VilSceneOld;
			m_Main.SetModelDisp( false );
			m_Main.MapMain.MapDisp2D.ResetHeaderText();
			m_Main.SoundMain.PlayBgm( VillageSoundMain.eBgmType.SMITH );
			m_StepSub			= 0;
		}

		// Stage 0 creates the shared reference container and gives it to every display menu and
		// the selection window before the bundle load starts, so all of them use one referenced
		// set.
		if( m_StepSub == 0 )
		{
			m_RefItemData = new ComReferenceItemUnitLayout2( this.ToString() );
			VillageEnhanceDispMainMenu.SetDataReferenceItem			( m_RefItemData );
			VillageEnhanceWepUpDispMenu.SetDataReferenceItem		( m_RefItemData );
			VillageEnhanceWepEvoDispMenu.SetDataReferenceItem		( m_RefItemData );
			VillageEnhanceWepSoldDispMenu.SetDataReferenceItem		( m_RefItemData );
			VillageEnhanceSkillAddDispMenu.SetDataReferenceItem		( m_RefItemData );
			ComDisp2DSelUnitWindow.SetDataReferenceItem				( m_RefItemData );
			m_RefItemData.AddRefItem();
			DataReferenceCounter.StartReference( m_RefItemData.DataReferenceItem );
			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start();

			m_StepSub++;
		}
		else if( m_StepSub == 1 )
		{
			// The load is polled once per frame; until it completes the loading icon is requested,
			// and while a retry dialog is open the fader is forced off.
			if( m_RefItemData.DataReferenceItem.LoadAssetBundle_Update() == true )
			{
				m_SelWindow = new ComDisp2DSelUnitWindow( m_Main.TouchMgr, Render2DManager.eLayer.BOTTOM );
				m_SelWindow.InitStart();

				m_StepSub++;
			}
			else
			{
				ComDispIcon.Instance.SetDispLoadingReq();
				if( AssetBundleData.RetryDialogFg == true )
				{
					Fader.MustDisable = true;
				}
			}
		}
		else if( m_StepSub == 2 )
		{
			// Waits for the window to report Enable, then hands over to DOWNLOAD, which fetches
			// data before any menu is shown.
			if( m_SelWindow.Enable == true )
			{
				// ダウンロード開始.
				m_StepReq = eSTEP.DOWNLOAD;
			}
		}
	}


	//----------------------------------------------------------------------------
	// ステップ終了.
	//----------------------------------------------------------------------------
	private void StepExit()
	{
		// Tears down in reverse order of StepInit: window first, then the reference end, and then
		// VillageDefault data that nothing references any more is unloaded.
		if( m_SelWindow != null )
		{
			m_SelWindow.SetFinish();
			m_SelWindow = null;
		}

		if( m_RefItemData != null )
		{
			if( m_RefItemData.DataReferenceItem != null )
			{
				DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, false );
			}
			m_RefItemData = null;
		}

		// Puts every step field back to its starting value, so the next ContMain pass starts again
		// from INIT.
		m_Step		= eSTEP.INIT;
		m_StepReq	= eSTEP.INIT;
		m_StepCnt	= -1;
		m_StepSub	= 0;

		// A map reload is always requested; the gacha exit also sets HOME as the custom previous
		// scene before asking for GACHA_VIEW.
		m_Main.VilMapLoadReq = true;
		if( m_ExitToGachaFg == true )
		{
			m_Main.VilSceneCustomOld = VillageMain.eVilScene.HOME;
			m_Main.SetVilSceneReq( VillageMain.eVilScene.GACHA_VIEW );
		}
		else
		{
			m_Main.SetVilSceneReq( m_BackupOldScene );
		}
	}


	//----------------------------------------------------------------------------
	// ステップIDLE.
	//----------------------------------------------------------------------------
	private void StepIdle()
	{
	}

	// トップメニュー画面.
	private void StepTopMenu()
	{
		if( IsFirstStep == true )
		{
			// The menu is created only if none exists, so re-entering TOP_MENU with a live menu
			// reuses it.
			if( m_MenuMain == null )
			{
				m_MenuMain = new VillageEnhanceMenuMain( m_Main, this );
				m_MenuMain.InitStart();
			}

			m_StepSub = 0;
		}
		else
		{
			// Stage 0 waits for the menu to open, that is, for Enable to become true; stage 1
			// waits for it to close again before reading which button was chosen.
			if( m_StepSub == 0 )
			{
				if( m_MenuMain.Enable == true )
				{
					m_StepSub++;
				}
			}
			else if( m_StepSub == 1 )
			{
				if( m_MenuMain.Enable == false )
				{
					switch( m_MenuMain.SelectButtonId )
					{
					case VillageEnhanceMenuMain.eBUTTON.BACK: // 終了.
						m_ExitToGachaFg = false;
						m_StepReq = eSTEP.EXIT;
						break;
						
					case VillageEnhanceMenuMain.eBUTTON.GACHA: // 武器ガチャ.
						m_ExitToGachaFg = true;
						m_StepReq = eSTEP.EXIT;
						break;
						
					case VillageEnhanceMenuMain.eBUTTON.WEP_UP: // 武器レベルアップ.
						m_StepReq = eSTEP.WEPUP_MENU;
						break;
						
					case VillageEnhanceMenuMain.eBUTTON.WEP_EVO: // 武器進化.
						m_StepReq = eSTEP.WEPEVO_MENU;
						break;
						
					case VillageEnhanceMenuMain.eBUTTON.WEP_SOLD: // 武器売却.
						m_StepReq = eSTEP.WEPSOLD_MENU;
						break;
						
					case VillageEnhanceMenuMain.eBUTTON.ADD_SKILL: // スキル付与.
						m_StepReq = eSTEP.ADDSKILL_MENU;
						break;
						
					default:
						break;
					}
					
					// Dropping the menu stops its ticks; the next time TOP_MENU is entered, a
					// fresh menu is built.
					m_MenuMain = null;
				}
			}
		}
	}

	// 武器レベルアップメニュー.
	private void StepWepUpMenu()
	{
		// A new level-up screen is created on every entry; stage 0 idles until the screen asks for
		// a reload or closes.
		if( IsFirstStep == true )
		{
			m_WepUpMain = new VillageEnhanceWepUpMain( m_Main, this );
			m_WepUpMain.InitStart();

			m_StepSub = 0;
		}
		else
		{
			if( m_StepSub == 0 )
			{
				// A reload request is checked before the close check, so a screen that closes
				// while a reload is pending stays until the chain returns to stage 0.
				if (DownloadReqFg) {
					ResetDownload();
					m_StepSub++;
				}
				else if (m_WepUpMain.Enable == false )
				{
					// This screen is told ContChangeScene before being dropped and the step
					// returns to TOP_MENU.
					m_WepUpMain.ContChangeScene();
					m_WepUpMain	= null;
					m_StepReq	= eSTEP.TOP_MENU;
				}
			}

			else if( m_StepSub == 1 )
			{
				// Reload chain: weapons, then org, support, items and finally the support save;
				// each stage waits for Download to return true before moving on.
				if( Download( eNET.LOAD_WEAPON ) == true )
				{
					ResetDownload();
					m_StepSub++;
				}
			}

			else if( m_StepSub == 2 )
			{
				if( Download( eNET.LOAD_ORG ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}

			else if (m_StepSub == 3) 
			{
				if( Download( eNET.LOAD_SUPPORT ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			else if (m_StepSub == 4) 
			{
				if( Download( eNET.LOAD_ITEM ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			else if( m_StepSub == 5 )
			{
				if( Download( eNET.SAVE_SUPPORT ) == true)
				{
					ResetDownload();
					// Clearing the flag last means a request made during the chain is absorbed by
					// this run and does not start a second one.
					DownloadReqFg = false;
					m_StepSub = 0;
				}
			}
		}
	}

	// 武器進化メニュー.
	private void StepWepEvoMenu()
	{
		// Same pattern as StepWepUpMenu, but the reload chain also fetches the character list
		// right after the weapons, which gives it six stages.
		if( IsFirstStep == true )
		{
			m_WepEvoMain = new VillageEnhanceWepEvoMain( m_Main, this );
			m_WepEvoMain.InitStart();

			m_StepSub = 0;
		}
		else
		{
			if( m_StepSub == 0 )
			{
				if (DownloadReqFg) {
					ResetDownload();
					m_StepSub++;
				} else if (m_WepEvoMain.Enable == false )
				{
					m_WepEvoMain	= null;
					m_StepReq		= eSTEP.TOP_MENU;
				}
			}

			else if( m_StepSub == 1 )
			{
				if( Download( eNET.LOAD_WEAPON ) == true )
				{
					ResetDownload();
					m_StepSub++;
				}
			}

			else if( m_StepSub == 2 )
			{
				if( Download( eNET.LOAD_CHARA ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}

			else if( m_StepSub == 3 )
			{
				if( Download( eNET.LOAD_ORG ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			else if (m_StepSub == 4) 
			{
				if( Download( eNET.LOAD_SUPPORT ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			else if (m_StepSub == 5) 
			{
				if( Download( eNET.LOAD_ITEM ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			else if( m_StepSub == 6 )
			{
				if( Download( eNET.SAVE_SUPPORT ) == true)
				{
					ResetDownload();
					DownloadReqFg = false;
					m_StepSub = 0;
				}
			}
		}
	}

	// スキルアドメニュー.
	private void StepAddSkillMenu()
	{
		// Same stage layout as StepWepUpMenu: weapons, org, support, items, support save, then
		// back to stage 0.
		if( IsFirstStep == true )
		{
			m_SkillAddMain = new VillageEnhanceSkillAddMain( m_Main, this );
			m_SkillAddMain.InitStart();
			
			m_StepSub = 0;
		}
		else
		{
			if( m_StepSub == 0 )
			{
				if (DownloadReqFg) {
					ResetDownload();
					m_StepSub++;
				} else if (m_SkillAddMain.Enable == false )
				{
					m_SkillAddMain	= null;
					m_StepReq		= eSTEP.TOP_MENU;
				}
			}
			
			else if( m_StepSub == 1 )
			{
				if( Download( eNET.LOAD_WEAPON ) == true )
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			
			else if( m_StepSub == 2 )
			{
				if( Download( eNET.LOAD_ORG ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			else if (m_StepSub == 3) 
			{
				if( Download( eNET.LOAD_SUPPORT ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			else if (m_StepSub == 4)
			{
				if( Download( eNET.LOAD_ITEM ) == true)
				{
					ResetDownload();
					m_StepSub++;
				}
			}
			else if( m_StepSub == 5 )
			{
				if( Download( eNET.SAVE_SUPPORT ) == true)
				{
					ResetDownload();
					DownloadReqFg = false;
					m_StepSub = 0;
				}
			}
		}
	}

	// 武器売却メニュー.
	private void StepWepSoldMenu()
	{
		// The shortest reload chain, weapons then org; when the screen closes it is dropped and
		// the step returns to TOP_MENU.
		if( IsFirstStep == true )
		{
			m_WepSoldMain = new VillageEnhanceWepSoldMain( m_Main, this );
			m_WepSoldMain.InitStart();

			m_StepSub = 0;
		}
		else
		{
			if( m_StepSub == 0 )
			{
				if (DownloadReqFg)
				{
					ResetDownload();
					m_StepSub++;
				}
				else if (m_WepSoldMain.Enable == false )
				{
					m_WepSoldMain	= null;
					m_StepReq		= eSTEP.TOP_MENU;
				}
			}

			else if( m_StepSub == 1 )
			{
				if( Download( eNET.LOAD_WEAPON ) == true )
				{
					ResetDownload(); 
					m_StepSub++;
				}
			}

			else if( m_StepSub == 2 )
			{
				if( Download( eNET.LOAD_ORG ) == true)
				{
					ResetDownload();
					DownloadReqFg = false;
					m_StepSub = 0;
				}
			}
		}
	}

	// 必要なデータのダウンロードを行う. 
	private void StepDownload()
	{
		// On the first frame the request flag is re-armed and the stage counter starts at
		// NET_LOAD_CHARA, the first eStepDownload value.
		if( IsFirstStep == true )
		{
			//強化素材を取ってくるときに必要.
			ResetDownload();
			m_StepSub = 0;
		}
		// Stages run in eStepDownload order, and each one advances only when its Download returns
		// true, which also happens after an error page has been set.
		if( m_StepSub == (int)eStepDownload.NET_LOAD_CHARA )
		{	
			if( Download( eNET.LOAD_CHARA ) == true )
			{
				ResetDownload();
				m_StepSub++;
			}
		}

		else if( m_StepSub == (int)eStepDownload.NET_LOAD_WEAPON )
		{	
			if( Download( eNET.LOAD_WEAPON ) == true )
			{
				ResetDownload();
				m_StepSub++;
			}
		}

		else if( m_StepSub == (int)eStepDownload.NET_LOAD_SKILLUP )
		{
			// Skill-up data is loaded through ComLoad rather than m_NetGetDataList, and the stage
			// advances only on COMP.
			if (ComLoad.ContWeaponSkillUpDataLoad() == ComLoad.eDownloadStat.COMP) {
				ResetDownload();
				m_StepSub++;
			}
		}
		else if( m_StepSub == (int)eStepDownload.NET_LOAD_ORG )
		{	
			// Only this org load passes TYPE_WEP as the request argument; the menu reload chains
			// call it with no argument.
			if( Download( eNET.LOAD_ORG, TYPE_WEP ) == true )
			{
				ResetDownload();
				m_StepSub++;
			}
		}
		else if (m_StepSub == (int)eStepDownload.NET_LOAD_SUPPORT) 
		{
			if( Download( eNET.LOAD_SUPPORT ) == true)
			{
				ResetDownload();
				m_StepSub++;
			}
		}
		else if (m_StepSub == (int)eStepDownload.NET_LOAD_ITEM) 
		{
			if( Download( eNET.LOAD_ITEM ) == true)
			{
				ResetDownload();
				m_StepSub++;
			}
		}
        else if (m_StepSub == (int)eStepDownload.NET_LOAD_EVENT)
        {
            if (Download(eNET.LOAD_EVENT) == true)
            {
                ResetDownload();
                m_StepSub++;
            }
        }
        else if (m_StepSub == (int)eStepDownload.EXIT)
		{ 				
			// If a return step is set, it is cleared and this frame stays in DOWNLOAD; the next
			// frame sees NONE and requests TOP_MENU.
			if( m_StepRet != eSTEP.NONE )
			{
				m_StepRet = eSTEP.NONE;
			}
			else
			{
				m_StepReq = eSTEP.TOP_MENU;
			}
		}

		// The connecting icon is requested on every DOWNLOAD frame, including the final EXIT-stage
		// frames.
		ComDispIcon.Instance.SetDispConnectReq();
	}



	//============================================================================
	// [Tag] 共通.
	//============================================================================

	//----------------------------------------------------------------------------
	// ダウンロードリセット.
	//----------------------------------------------------------------------------
	private void ResetDownload()
	{
		m_FirstDownloadFg = true;
	}

	// ダウンロード.
	private bool Download( eNET type, int arg0 = -1 )
	{
		// The first call after ResetDownload only sends the request and returns false; later calls
		// poll. An arg0 of -1 means no argument, so -1 cannot be sent as a real argument.
		if( m_FirstDownloadFg == true )
		{
			m_FirstDownloadFg = false;
			if( arg0 != -1 )
			{
				m_NetGetDataList[ (int)type ].Request( arg0 );
			}
			else
			{
				m_NetGetDataList[ (int)type ].Request();
			}

			return false;
		}


		// Returns true for success, server error and failure alike; in the last two cases the
		// error page is set first, so callers that advance on true also advance after an error.
		if( m_NetGetDataList[ (int)type ].ChkSuccess() == true )
		{
			return true;
		}
		if( m_NetGetDataList[ (int)type ].ChkError() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetDataList[ (int)type ].ResultCode, m_NetGetDataList[ (int)type ].ErrorMessage );
			return true;
		}
		if( m_NetGetDataList[ (int)type ].ChkFailed() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetDataList[ (int)type ].ResultCode, m_NetGetDataList[ (int)type ].ErrorMessage );
			return true;
		}

		return false;
	}
};
