/*
 * Runs a frame-driven screen that lists the player's weapons, soldiers and items, with a sort
 * window, detail views, a weapon-slot purchase flow and shop shortcuts. ContMain is the per-frame
 * entry point: it dispatches on m_Step to one Step method, then updates and draws the menu and
 * sort layouts, while ContGuiMain forwards OnGUI. StepInit downloads four data sets one after
 * another through Download, loads the referenced asset bundle, then creates both layouts and
 * builds the first list. The Step methods move between screens by setting m_StepReq, which
 * ContMain applies on its next call, and keep sub-progress in m_StepSub. Tab, sort and filter
 * choices live in ComOption.WeaponSort and are saved on every write.
 */
using UnityEngine;

public class VillageInfoListMain
{
	/// <summary>
	/// Fallbacks used when the stored tab or sort value is -1; DEFAULT_SORT_SOLDIER and
	/// DEFAULT_SORT_ITEM are also passed as the sort id of one sort-window entry each, so changing
	/// them changes that entry too.
	/// </summary>
	public const int DEFAULT_TAB				= 8;
	public const int DEFAULT_SORT_WEAPON		= 1;
	public const int DEFAULT_SORT_SOLDIER		= 13;
	public const int DEFAULT_SORT_ITEM			= 16;
	
	/// <summary>
	/// Screen states dispatched by ContMain; the values after INIT follow in declaration order.
	/// </summary>
	private enum eSTEP
	{
		NONE			= 0,
		
		INIT			= 1,
		EXIT,
		
		MAIN,
		TAB_CHANGE,
		
		INFO_WEAPON,
		INFO_SOLDIER,
		INFO_ITEM,
		
		ADD_WEAPON_MAX,
		
		SHOP,
		
		NUM,
	};
	
	/// <summary>
	/// Public choice of starting tab, mapped to a stored tab value by SetStartDirectMenu.
	/// </summary>
	public enum eTAB_TYPE
	{
		CHARA			= 0,
		WEAPON,
		ITEM,
	
		NUM
	};
	
	/// <summary>
	/// Index into m_NetGetDataList, so the order here must match the array slots filled in the
	/// constructor.
	/// </summary>
	private enum eNET_TYPE
	{
		CHARA			= 0,
		WEAPON,
		ITEM,
		ORG,
		
		NUM
	};
	
	private VillageMain						m_VillageMain;
	private VillageInfoNetChargeWeaponMax	m_NetChargeWepMax;
	private VillageInfoListMainMenuDisp		m_DispMenu;
	private ComSortWindow					m_DispSort;
	/// <summary>
	/// Holds the asset reference shared by both layouts; it is ended in StepExit or
	/// ContChangeScene, and only StepExit also unloads unreferenced data.
	/// </summary>
	private ComReferenceItemUnitLayout2		m_RefItemData;
	
	// 管理.
	private eSTEP							m_Step						= eSTEP.INIT;
	/// <summary>
	/// A step written here during a frame only becomes m_Step on the next ContMain call.
	/// </summary>
	private eSTEP							m_StepReq					= eSTEP.INIT;
	/// <summary>
	/// Starts at -1 and is reset to -1 on each step change, then incremented before dispatch, so
	/// the first frame of any step sees 0.
	/// </summary>
	private int								m_StepCnt					= -1;
	/// <summary>
	/// Sub-progress inside the current step; the values are local to each Step method, such as 100
	/// to 102 for the shop branch of StepAddWeaponMax.
	/// </summary>
	private int								m_StepSub					= -1;
	
	private NetBase[]						m_NetGetDataList			= null;
	/// <summary>
	/// When true, the next Download call sends its request instead of polling; ResetDownload sets
	/// it back before each new download.
	/// </summary>
	private bool							m_FirstDownloadFg			= true;
	
	// 属性.
	
	private	bool							IsStepReq					{ get { return (m_Step != m_StepReq ); } }
	private bool							IsFirstStep					{ get { return (m_StepCnt == 0); } }		// 現在のステップで最初のフレーム.
	
	private Layout2TouchManager				TouchMgr					{ get { return m_VillageMain.TouchMgr; } }
	
	// セーブするパラメータは２桁目を 0 で。
	private	int								SortTabType					{ get {return ComOption.WeaponSort[18, 0]; }
												  						// Each setter writes into ComOption.WeaponSort and
												  						// calls ContSave at once, so every assignment,
												  						// including the -1 fallbacks in StepTabChange, is
												  						// saved immediately.
												  						set { ComOption.WeaponSort[18, 0] = value; ComOption.ContSave(); } }
	private int								FillterWeaponType			{ get {return ComOption.WeaponSort[19, 1]; }
												  						set { ComOption.WeaponSort[19, 1] = value; ComOption.ContSave(); } }
	private int								SortWeaponType				{ get {return ComOption.WeaponSort[19, 0]; }
												  						set { ComOption.WeaponSort[19, 0] = value; ComOption.ContSave(); } }
	private int								SortSoldierType				{ get {return ComOption.WeaponSort[20, 0]; }
												  						set { ComOption.WeaponSort[20, 0] = value; ComOption.ContSave(); } }
	private int								SortItemType				{ get {return ComOption.WeaponSort[21, 0]; }
												  						set { ComOption.WeaponSort[21, 0] = value; ComOption.ContSave(); } }
	// コンストラクタ.
	
	public	VillageInfoListMain( VillageMain parent )
	{
		m_VillageMain		= parent;
		
		m_NetChargeWepMax	= new VillageInfoNetChargeWeaponMax();
		
		{
			// The array is sized by eNET_TYPE.NUM and filled slot by slot, so StepInit can choose
			// a request by enum value.
			m_NetGetDataList		= new NetBase[(int)eNET_TYPE.NUM];
			m_NetGetDataList[(int)eNET_TYPE.CHARA]	= new ComNetGetCharaList();
			m_NetGetDataList[(int)eNET_TYPE.WEAPON]	= new ComNetGetWeaponList();
			m_NetGetDataList[(int)eNET_TYPE.ITEM]	= new ComNetGetItemList();
			m_NetGetDataList[(int)eNET_TYPE.ORG]	= new ComNetOrgExpLoad();
		}
	}
	
	// 次のシーンに行くときの解放.
	// すぐ次のシーンに行くなら ContMain() が反応する前に
	// this でインスタンス化しているもの、
	// VillageMain から受け取ったデータだけを解放しておけばいいはず。
	
	public	void	ContChangeScene()
	{
		// 参照を解除( シーン遷移時はこちらで解除する )
		if( m_RefItemData != null )
		{
			// Ends the reference without unloading, because the scene is being left; fields are
			// then nulled so ContMain has nothing left to drive.
			if( m_RefItemData.DataReferenceItem != null )
			{
				DataReferenceCounter.EndReference(m_RefItemData.DataReferenceItem);
			}
			m_RefItemData = null;
		}
		
		m_NetGetDataList		= null;
		
		// Layout2
		m_DispSort				= null;
		m_DispMenu				= null;
		
		// Other.
		m_NetChargeWepMax		= null;
		
		// VillageMain.
		m_VillageMain			= null;
		
		// Runs an explicit garbage collection after the release, on every platform except Android.
		if( !AppEnv.ChkAndroid() )
		{
			UnityTool.GC_Collect( this.GetType().FullName, false );
		}
	}
	
	//==========================================================================
	// 稼動.
	
	// メイン稼動.
	public	void	ContMain()
	{
		// While an error page is requested, this branch disables touch on both layouts and only
		// runs StepExit each frame, which ends the screen once the fade-out completes; the layouts
		// are not updated or drawn during that time.
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
		{
			if( m_DispMenu != null )
			{
				m_DispMenu.TouchEnable = false;
			}
			if( m_DispSort != null )
			{
				m_DispSort.TouchEnable = false;
			}
			// エラーページ要求がある場合は、ステップを抜ける
			// 念のため、タッチを無効スキーム走行
			StepExit();
			return;
		}
		
		// ステップ変更.
		if( m_Step != m_StepReq )
		{
			// Applies the request made last frame. For example, if StepMain sets EXIT on frame N,
			// then on frame N+1 m_Step becomes EXIT, m_StepCnt becomes 0, and StepExit sees its
			// first frame.
			m_Step			= m_StepReq;
			m_StepCnt		= -1;
		}
		// Incrementing after the reset is what turns -1 into 0 for IsFirstStep.
		Utility.AddCount( ref m_StepCnt, 1 );
		
		// ステップ内容.
		     if( m_Step == eSTEP.INIT )				{ StepInit(); }
		else if( m_Step == eSTEP.EXIT )				{ StepExit(); }
		
		else if( m_Step == eSTEP.MAIN )				{ StepMain(); }
		else if( m_Step == eSTEP.TAB_CHANGE )		{ StepTabChange(); }
		
		else if( m_Step == eSTEP.INFO_WEAPON )		{ StepInfoWeapon(); }
		else if( m_Step == eSTEP.INFO_SOLDIER )		{ StepInfoSoldier(); }
		else if( m_Step == eSTEP.INFO_ITEM )		{ StepInfoItem(); }
		
		else if( m_Step == eSTEP.ADD_WEAPON_MAX )	{ StepAddWeaponMax(); }

		else if( m_Step == eSTEP.SHOP )				{ StepShop(); }
		
		// Layout2.
		if( m_DispMenu != null )
		{
			// Layouts update after the step logic, so button flags set during this update are read
			// by the Step methods on the next frame.
			m_DispMenu.ContMain();
			m_DispMenu.ContDraw();
		}
		if( m_DispSort != null )
		{
			m_DispSort.ContMain();
			m_DispSort.ContDraw();
		}
	}
	
	// OnGUI 稼動.
	public	void	ContGuiMain()
	{
		// Layout2.
		if( m_DispMenu != null ){
			m_DispMenu.ContOnGUI();
		}
		if(m_DispSort != null){
			m_DispSort.ContOnGUI();
		}
	}	
	
	// 最初に表示するタブの変更
	public	void	SetStartDirectMenu( eTAB_TYPE type )
	{
		// Writes the tab that StepTabChange will build first; CHARA and unknown types both store
		// DEFAULT_TAB.
		switch(type)
		{
		case eTAB_TYPE.CHARA:
			SortTabType = DEFAULT_TAB;
			break;
		case eTAB_TYPE.WEAPON:
			// Weapon resolves to DEFAULT_SORT_WEAPON+6, i.e. 7, which is stored as
			// the tab; it relies on tab button ids differing from sort ids.
			SortTabType = DEFAULT_SORT_WEAPON+6;	// ダサい、CHARA, WEAPONの数が一緒はNG
			break;
		case eTAB_TYPE.ITEM:
			SortTabType = (int)VillageInfoListMainMenuDisp.eBUTTON.TAB_ITEM;
			break;
		default:
			SortTabType = DEFAULT_TAB;
			break;
		}
	}
	
	//==========================================================================
	// ステップ.
	private void StepInit()
	{
		// On the first frame the model is hidden and the download flag is re-armed; sub-steps 0 to
		// 3 fetch weapon, chara, org and item data in that fixed order, each starting only after
		// the previous Download returns true.
		if( IsFirstStep == true )
		{
			// 最初のフレーム.
			m_VillageMain.SetModelDisp( false );
			
			ResetDownload();
			
			m_StepSub = 0;
		}
		if( m_StepSub == 0 )
		{
			// Download also returns true after it has set an error page, so the sub-step advances
			// in either case and ContMain's error check takes over on a later frame.
			if( Download( eNET_TYPE.WEAPON ) == true )
			{
				ResetDownload();
				m_StepSub ++;
			}
		}
		else if( m_StepSub == 1 )
		{
			if( Download( eNET_TYPE.CHARA ) == true )
			{
				ResetDownload();
				m_StepSub ++;
			}
		}
		else if( m_StepSub == 2 )
		{
			if( Download( eNET_TYPE.ORG ) == true )
			{
				ResetDownload();
				m_StepSub ++;
			}
		}
		else if( m_StepSub == 3 )
		{
			if( Download( eNET_TYPE.ITEM ) == true )
			{
				ResetDownload();
				m_StepSub ++;
			}
		}
		else if( m_StepSub == 4 )
		{
			// 参照を保持.
			m_RefItemData = new ComReferenceItemUnitLayout2( this.ToString() );
			
			// The reference is registered with both layout classes before they are constructed at
			// sub-step 5.
			VillageInfoListMainMenuDisp.SetDataReferenceItem( m_RefItemData );
			ComSortWindow.SetDataReferenceItem( m_RefItemData );
			m_RefItemData.AddRefItem();
			
			// 参照を開始
			DataReferenceCounter.StartReference(m_RefItemData.DataReferenceItem);
			
			// AssetBundle 読み込み開始.
			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start();
			
			m_StepSub++;
		}
		else if( m_StepSub == 5 )
		{
			// Polled each frame until the asset bundle finishes loading; only then are the layouts
			// created.
			if( m_RefItemData.DataReferenceItem.LoadAssetBundle_Update() == true )
			{
				// 作成.
				if( m_DispMenu == null )
				{
					m_DispMenu	= new VillageInfoListMainMenuDisp( m_VillageMain.TouchMgr, Render2DManager.eLayer.BOTTOM );
					m_DispMenu.InitStart();
					m_DispMenu.DispEnable	= true;
					m_DispMenu.TouchEnable	= true;
				}
				if( m_DispSort == null )
				{
					// The sort window is placed one layer above the menu's highest draw layer, so
					// it draws over the list, and starts with touch off until it is opened.
					m_DispSort	= new ComSortWindow( m_VillageMain.TouchMgr, (Render2DManager.eLayer)((int)m_DispMenu.DrawLayerMax+1) );
					m_DispSort.InitStart();
					m_DispSort.DispEnable	= true;
					m_DispSort.TouchEnable	= false;
				}
				
				// StepTabChange runs directly here to fill the list before the fade-in; it already
				// requests MAIN, and the next line repeats that request.
				StepTabChange();
				m_StepReq = eSTEP.MAIN;
				Fader.StartFadeInFast();
			}
		}
	}
	
	/// <summary>
	/// Repeats each frame until Fader.FadeOutNow(true) returns true, then tears the screen down
	/// once.
	/// </summary>
	private void StepExit()
	{
		// 画面終了.はFadeOutで行う
		if( Fader.FadeOutNow( true ) == true )
		{
			if( m_DispMenu != null ){
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}
			if( m_DispSort != null ){
				m_DispSort.SetFinish();
				m_DispSort = null;
			}
			// 参照を解除(シーン遷移時はここで破棄しない)
			if(m_RefItemData != null)
			{
				// Unlike ContChangeScene, this path stays inside the village scene, so
				// unreferenced village data is unloaded here.
				DataReferenceCounter.EndReference(m_RefItemData.DataReferenceItem);

				// 不要なアイテムをアンロード
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
				
				m_RefItemData = null;
			}
			
			// 初期化.
			m_Step		= eSTEP.INIT;
			m_StepReq	= eSTEP.INIT;
			m_StepCnt	= -1;
			m_StepSub	= 0;
			
			// まだ Village のシーン内である。
			m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.HOME );
		}
	}
	
	/// <summary>
	/// Handles one menu button per frame, then the sort window only if no step change was
	/// requested, so a menu press in the same frame takes priority over the sort window.
	/// </summary>
	private void StepMain()
	{
		// 最初のフレーム.
		if( IsFirstStep == true )
		{
			// リセット.
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.TouchEnable = true;	// TouchMgrに入れて押しっぱなし回避したい
		}
		
		// ボタン取得.
		switch( m_DispMenu.SelectButtonId )
		{
			// ボタン.
			case VillageInfoListMainMenuDisp.eBUTTON.BACK:
					m_StepReq	= eSTEP.EXIT;
				break;
			// Opening the sort window does not change the step; its result is read below on later
			// frames.
			case VillageInfoListMainMenuDisp.eBUTTON.SORT:	
					m_DispMenu.ResetButtonInfo();
					m_DispSort.WindowOpen(0.2f);
				break;
			case VillageInfoListMainMenuDisp.eBUTTON.PLUS_SLOT:
					m_DispMenu.ResetButtonInfo();
					m_StepReq	= eSTEP.ADD_WEAPON_MAX;
				break;
			// These buttons do not reset the button info, because StepShop reads SelectButtonId on
			// its first frame to choose the shop tab.
			case VillageInfoListMainMenuDisp.eBUTTON.PLUS_FUNDS:
			case VillageInfoListMainMenuDisp.eBUTTON.PLUS_STONE:
			case VillageInfoListMainMenuDisp.eBUTTON.PLUS_MTRL:
					m_StepReq	= eSTEP.SHOP;
				break;
			// タブ.
			case VillageInfoListMainMenuDisp.eBUTTON.TAB_WEAPON:
			case VillageInfoListMainMenuDisp.eBUTTON.TAB_SOLDIER:
			case VillageInfoListMainMenuDisp.eBUTTON.TAB_ITEM:
					// The tab button id itself is stored as SortTabType, which is why
					// StepTabChange compares the stored value with eBUTTON.TAB_* ids.
					SortTabType	= (int)m_DispMenu.SelectButtonId;
					m_StepReq	= eSTEP.TAB_CHANGE;
				break;
			// 情報.
			case VillageInfoListMainMenuDisp.eBUTTON.INFO_WEAPON:
					m_StepReq	= eSTEP.INFO_WEAPON;
				break;
			case VillageInfoListMainMenuDisp.eBUTTON.INFO_SOLDIER:
					m_StepReq	= eSTEP.INFO_SOLDIER;
				break;
			case VillageInfoListMainMenuDisp.eBUTTON.INFO_ITEM:
					m_StepReq	= eSTEP.INFO_ITEM;
				break;
			default:
				if( m_DispMenu.SelectButtonId != VillageInfoListMainMenuDisp.eBUTTON.NONE )
				{
					m_DispMenu.ResetButtonInfo();
					m_DispMenu.TouchEnable = true;	// TouchMgrに入れて押しっぱなし回避したい
				}
				break;
		}
		
		// ソート.
		if( IsStepReq == false )
		{
			// CLOSE and SORT both request TAB_CHANGE, so the list is rebuilt with the current
			// filter and sort after the window closes.
			switch( m_DispSort.SelectButtonId )
			{
				// ソート.ウィンドウの閉じるボタン.
				case ComSortWindow.eBUTTON.CLOSE:
					m_DispSort.ResetButtonInfo();
					m_DispSort.WindowClose(0.2f);
					m_StepReq = eSTEP.TAB_CHANGE;
					break;

				// ソート.フィルターボタン.
				case ComSortWindow.eBUTTON.FILLTER:
					// 変化後の値
					FillterWeaponType	= m_DispSort.SortFillterType;
					// The filter value is saved as soon as it changes, but the window stays open
					// and the list is only rebuilt when the window closes.
					m_DispSort.ResetButtonInfo();
					m_DispSort.TouchEnable = true;
					break;

				// ソート.ソートボタン.
				case ComSortWindow.eBUTTON.SORT:
					// 武器.
					if( SortTabType == (int)VillageInfoListMainMenuDisp.eBUTTON.TAB_WEAPON )
					{
						// SelectUnitNo is saved as the sort type of whichever tab is active; if no
						// tab matches, nothing is stored but the window still closes.
						SortWeaponType	= m_DispSort.SelectUnitNo;
					}
					// 兵士.
					else if( SortTabType == (int)VillageInfoListMainMenuDisp.eBUTTON.TAB_SOLDIER )
					{
						SortSoldierType	= m_DispSort.SelectUnitNo;
					}
					// アイテム.
					else if( SortTabType == (int)VillageInfoListMainMenuDisp.eBUTTON.TAB_ITEM )
					{
						SortItemType	= m_DispSort.SelectUnitNo;
					}

					m_DispSort.ResetButtonInfo();
					m_DispSort.WindowClose(0.2f);
					m_StepReq = eSTEP.TAB_CHANGE;
					break;
				// それ以外.
				default:
					if( m_DispSort.SelectButtonId != ComSortWindow.eBUTTON.NONE )
					{
						m_DispSort.ResetButtonInfo();
						m_DispSort.TouchEnable = true;	// TouchMgrに入れて押しっぱなし回避したい
					}
					break;
				}
		}
	}
	
	/// <summary>
	/// Rebuilds the sort window entries and the menu list for the stored tab, using the saved sort
	/// and filter with -1 replaced by defaults; each tab branch ends by requesting MAIN.
	/// </summary>
	private void StepTabChange()
	{
		long[] idlist = null;
		int idlist_max = 0;
		// タブタイプがおかしい場合.
		if( SortTabType == -1 ) { SortTabType = DEFAULT_TAB; }
		
		// 武器.
		if( SortTabType == (int)VillageInfoListMainMenuDisp.eBUTTON.TAB_WEAPON )
		{
			// ソートタイプがおかしい場合.
			if( SortWeaponType == -1 ) 
			{
				// The weapon filter is reset together with the sort, and only when the saved sort
				// is -1.
				SortWeaponType = DEFAULT_SORT_WEAPON; 
				FillterWeaponType = ComSortWindow.GetKindFillterType(true,true,true,true,true,true,false); 
			}
			// Only the weapon tab passes a saved filter and adds the kind filter; the soldier and
			// item tabs pass -1.
			m_DispSort.SortItemClear(SortWeaponType, FillterWeaponType, false);
			m_DispSort.AddSortKindFillter();

			// Each entry takes a message text and three numbers; the last number of most entries
			// is a sort id that MakeSortIdxList can receive.
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 475 ),	2,	1,	0);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 491 ),	4,	3,	0);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 477 ),	0,	0,	5);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 487 ),	0,	0,	6);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 488 ),	0,	0,	9);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 493 ),	0,	0,	8);
			
			m_DispSort.MakeDataList(ComSortWindow.eSortKind.WEAPON, null, 0);
			m_DispSort.MakeSortIdxList((ComSortWindow.eSortType)SortWeaponType);
			// ソート後のIDリストを作成.
			idlist_max = m_DispSort.SortDataIndexListNum;
			// SortDataIndexList holds sorted positions into SortDataList; for example, {2,0,1}
			// gives ids from entries 2, 0 and 1 in that order. With no data, idlist stays null and
			// 0 is passed.
			if( 0 < idlist_max )
			{
				idlist = new long[idlist_max];
				for( int i = 0; i < idlist_max; i++ )
				{
					int idx = m_DispSort.SortDataIndexList[i];
					idlist[i] = m_DispSort.SortDataList[idx].DataId;
				}
			}
			// The menu receives the ids already sorted, along with the sort type used.
			m_DispMenu.SetWeaponInfoList( idlist, idlist_max, SortWeaponType );
			
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.TouchEnable = true;	// TouchMgrに入れて押しっぱなし回避したい
			m_StepReq	= eSTEP.MAIN;
		}
		// 兵士.
		else if( SortTabType == (int)VillageInfoListMainMenuDisp.eBUTTON.TAB_SOLDIER )
		{
			// ソートタイプがおかしい場合.
			if( SortSoldierType == -1 ) { SortSoldierType = DEFAULT_SORT_SOLDIER; }
			// The soldier list has no filter, so -1 is passed in its place.
			m_DispSort.SortItemClear(SortSoldierType, -1, false);

			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 479 ),	12,	11,	0);
			// DEFAULT_SORT_SOLDIER doubles as this entry's sort id, so the fallback sort matches a
			// listed choice.
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 480 ),	0,	0,	DEFAULT_SORT_SOLDIER);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 495 ),	0,	0,	14);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 487 ),	0,	0,	15);
			
			m_DispSort.MakeDataList(ComSortWindow.eSortKind.SOLDIER, null, 0);
			m_DispSort.MakeSortIdxList((ComSortWindow.eSortType)SortSoldierType);
			// ソート後のIDリストを作成.
			idlist_max = m_DispSort.SortDataIndexListNum;
			if( 0 < idlist_max )
			{
				idlist = new long[idlist_max];
				for( int i = 0; i < idlist_max; i++ )
				{
					int idx = m_DispSort.SortDataIndexList[i];
					idlist[i] = m_DispSort.SortDataList[idx].DataId;
				}
			}
			m_DispMenu.SetSoldierInfoList( idlist, idlist_max, SortSoldierType );
			
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.TouchEnable = true;	// TouchMgrに入れて押しっぱなし回避したい
			m_StepReq	= eSTEP.MAIN;
		}
		// アイテム.
		else if( SortTabType == (int)VillageInfoListMainMenuDisp.eBUTTON.TAB_ITEM )
		{
			// ソートタイプがおかしい場合.
			if( SortItemType == -1 ) { SortItemType = DEFAULT_SORT_ITEM; }
			// 上下矢印で表示切り替えが発生しないのでsortDispFlgは無し
			m_DispSort.SortItemClear(SortItemType, -1, false);

			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 496 ),	0,	0,	DEFAULT_SORT_ITEM);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 497 ),	0,	0,	17);
			m_DispSort.AddSortItem(ComMessage.GetText( ComMessage.eMesData.COMMON, 498 ),	0,	0,	18);
			
			m_DispSort.MakeDataList(ComSortWindow.eSortKind.ITEM, null, 0);
			m_DispSort.MakeSortIdxList((ComSortWindow.eSortType)SortItemType);
			// ソート後のIDリストを作成.
			idlist_max = m_DispSort.SortDataIndexListNum;
			if( 0 < idlist_max )
			{
				idlist = new long[idlist_max];
				for( int i = 0; i < idlist_max; i++ )
				{
					int idx = m_DispSort.SortDataIndexList[i];
					idlist[i] = m_DispSort.SortDataList[idx].DataId;
				}
			}
			m_DispMenu.SetItemInfoList( idlist, idlist_max, SortItemType );
			
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.TouchEnable = true;	// TouchMgrに入れて押しっぱなし回避したい
			m_StepReq	= eSTEP.MAIN;
		}
	}
	/// <summary>
	/// The selected weapon is looked up again on every frame, and EquipCharaId -1 means the weapon
	/// is not equipped.
	/// </summary>
	private void StepInfoWeapon()
	{
		long id	= m_DispMenu.IdListSelectId;
		OwnerWeapon ow = ComUser.GetWeaponIdToOwnerWeapon (id);
		if( IsFirstStep == true )
		{
			// An equipped weapon opens the combined unit status with its character, otherwise the
			// weapon-only status; later sub-steps must poll the same window type.
			if( ow.EquipCharaId != -1 )
			{
				OwnerChara oc = ComUser.GetCharaIdToOwnerChara(ow.EquipCharaId);
				ComDisp2DMain.Window.SetUnitExternalStatusReq( Render2DManager.eLayer.CEN_TOP, ow, oc, true);
			}
			else
			{
				ComDisp2DMain.Window.SetWeaponExternalStatusReq( Render2DManager.eLayer.CEN_TOP, ow, true);
			}
			m_StepSub = 0;
		}
		else
		{
			// 表示が終わるのを待つ.武器が装備してるとキャラ後ろに編成画面から重複しての出現.
			if( m_StepSub == 0 )
			{
				// Sub-step 0 waits until the window is actually shown, so that sub-step 1 does not
				// see it as already closed.
				if (ow.EquipCharaId != -1)
				{
					if( ComDisp2DMain.Window.ChkUnitStatusDisp() == true )				{ m_StepSub ++; }
				}
				else
				{
					if( ComDisp2DMain.Window.ChkWeaponStatusDisp() == true )			{ m_StepSub ++; }
				}
			}
			else if( m_StepSub == 1 )
			{
				// Closing the status returns to MAIN; opening its model view hides the menu and
				// moves to sub-step 100 until the model view closes.
				if ( ow.EquipCharaId != -1 )
				{
					if( ComDisp2DMain.Window.ChkUnitStatusDisp() == false )				{ m_StepReq = eSTEP.MAIN; }
					else if( ComDisp2DMain.Window.ChkUnitStatusModel() == true )
					{
						m_DispMenu.DispEnable = false;
						m_StepSub = 100;
					}
				}
				else
				{
					if( ComDisp2DMain.Window.ChkWeaponStatusDisp() == false )			{ m_StepReq = eSTEP.MAIN; }
					else if( ComDisp2DMain.Window.ChkWeaponStatusModel() == true )		
					{
						m_DispMenu.DispEnable = false;
						m_StepSub = 100;
					}
				}
			}
			else if( m_StepSub == 100 )
			{			
				// When the model view closes, the menu is shown again and control goes back to
				// sub-step 1, which keeps watching for the window to close.
				if (ow.EquipCharaId != -1)
				{
					if( ComDisp2DMain.Window.ChkUnitStatusModel() == false )			
					{
						m_DispMenu.DispEnable = true;
						m_StepSub = 1;
					}
				}
				else
				{
					if( ComDisp2DMain.Window.ChkWeaponStatusModel() == false )			
					{
						m_DispMenu.DispEnable = true;
						m_StepSub = 1;
					}
				}
			}
		}
	}
	/// <summary>
	/// Follows the same sub-step pattern as StepInfoWeapon, but starts from the selected character;
	/// EquipWeaponId -1 selects the character-only status window.
	/// </summary>
	private void StepInfoSoldier()
	{
		long id	= m_DispMenu.IdListSelectId;
		OwnerChara oc = ComUser.GetCharaIdToOwnerChara (id);
		if( IsFirstStep == true )
		{
			if( oc.EquipWeaponId != -1 )
			{
				OwnerWeapon ow = ComUser.GetWeaponIdToOwnerWeapon(oc.EquipWeaponId);
				ComDisp2DMain.Window.SetUnitExternalStatusReq( Render2DManager.eLayer.CEN_TOP, ow, oc, true);
			}
			else
			{
				ComDisp2DMain.Window.SetCharaStatusReq( Render2DManager.eLayer.CEN_TOP, id, true, -1);
			}
			m_StepSub = 0;
		}
		else
		{
			// 表示が終わるのを待つ.武器が装備してるとキャラ後ろに編成画面から重複しての出現.(STEPINFOWEAPONと同内容)
			if( m_StepSub == 0 )
			{
				if (oc.EquipWeaponId != -1)
				{
					if( ComDisp2DMain.Window.ChkUnitStatusDisp() == true )				{ m_StepSub ++; }
				}
				else
				{
					if( ComDisp2DMain.Window.ChkCharaStatusDisp(true) == true )	{ m_StepSub ++; }
				}
			}
			else if( m_StepSub == 1 )
			{
				if ( oc.EquipWeaponId != -1 )
				{
					if( ComDisp2DMain.Window.ChkUnitStatusDisp() == false )				{ m_StepReq = eSTEP.MAIN; }
					else if( ComDisp2DMain.Window.ChkUnitStatusModel() == true ){
						m_DispMenu.DispEnable = false;
						m_StepSub = 100;
					}
				}
				else
				{
					if( ComDisp2DMain.Window.ChkCharaStatusDisp(true) == false )	{ m_StepReq = eSTEP.MAIN; }
					else if( ComDisp2DMain.Window.ChkCharaStatusModelDisp() == true )		
					{
						m_DispMenu.DispEnable = false;
						m_StepSub = 100;
					}
				}
			}
			else if( m_StepSub == 100 )
			{			
				if (oc.EquipWeaponId != -1)
				{
					if( ComDisp2DMain.Window.ChkUnitStatusModel() == false )			
					{
						m_DispMenu.DispEnable = true;
						m_StepSub = 1;
					}
				}
				else
				{
					if( ComDisp2DMain.Window.ChkCharaStatusModelDisp() == false )		
					{
						m_DispMenu.DispEnable = true;
						m_StepSub = 1;
					}
				}
			}
		}
	}
	private void StepInfoItem()
	{
		if( IsFirstStep == true )
		{
			long id		= m_DispMenu.IdListSelectId;
			// The selected id is narrowed to int to look up the owned item.
			int itemno = ComUser.GetOwnerItem((int)id).ItemNo;
			int itemnum = ComUser.GetOwnerItem((int)id).ItemNum;

			ComAlart.SetItemInfoWindow(itemno, itemnum);
		}
		// Polled from the first frame on; only CLOSE restores the menu and returns to MAIN.
		ComAlart.eButton button = ComAlart.GetInputButton();
		
		// 閉じるが押されたか.
		if( button == ComAlart.eButton.CLOSE ){
			// 情報を閉じる
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.DispEnable	= true;
			m_StepReq = eSTEP.MAIN;
		}
	}
	
	/// <summary>
	/// Sub-steps: 0 shows a dialog, 1 reads its answer, 2 checks magic stones locally, 3 sends the
	/// request, 4 polls it, 5 waits for OK; 100 to 102 handle the shop when stones are short.
	/// </summary>
	private void StepAddWeaponMax()
	{
		if( IsFirstStep == true )
		{
			m_StepSub = 0;
		}
		
		if( m_StepSub == 0 )
		{
			// At or above the limit, only an OK dialog is shown; otherwise a Yes/No dialog shows
			// the stone cost and the number of slots added.
			if( ComUser.OwnerWeaponMax >= ParamCommon.WeaponAddLimit ){
				int MesNo = 554;
				ComAlart.SetNormalSSWindowOk( MesNo );
			}else{
				// 武器保持数拡張メッセージ.
				{
					int MesNo = 557;
					
					string NeedJewel = ParamCommon.WeaponMaxUpNeedMagStone.ToString();
					string AddNum = ParamCommon.WeaponAddSlotNum.ToString();
					ComAlart.SetNormalSWindowYesNo( MesNo, NeedJewel, AddNum );
				}
			}
			m_StepSub ++;
		}
		else if( m_StepSub == 1 )
		{
			ComAlart.eButton button = ComAlart.GetInputButton();
			switch( button )
			{
				// OK comes from the limit dialog and CANCEL from the Yes/No dialog; both return to
				// MAIN with touch enabled again.
				case ComAlart.eButton.DECIDE:					++ m_StepSub;				break;
				case ComAlart.eButton.CANCEL:	m_DispMenu.TouchEnable = true;	m_StepReq = eSTEP.MAIN;		break;
				case ComAlart.eButton.OK:		m_DispMenu.TouchEnable = true;	m_StepReq = eSTEP.MAIN;		break;
			}
		}
		else if( m_StepSub == 2 )
		{
			// The stone check happens before any request is sent.
			if( ComUser.MagStoneRest >= ParamCommon.WeaponMaxUpNeedMagStone )
			{
				++ m_StepSub;
			}
			else
			{
				//静華結晶が不足しています。
				int MesNo = 558;
				// The dialog shows the shortfall; for example, a cost of 50 with 30 left shows 20.
				string NeedJewel = (ParamCommon.WeaponMaxUpNeedMagStone - ComUser.MagStoneRest).ToString();
				ComAlart.SetNormalSSWindowYesNo( MesNo, NeedJewel );
				// ストーンが足らない場合
				m_StepSub = 100;
			}
		}
		else if( m_StepSub == 3 )
		{
			m_NetChargeWepMax.Request();
			++ m_StepSub;
		}
		else if( m_StepSub == 4 )
		{
			// On success, the new maximum from the response is shown and both the stone count and
			// the weapon maximum are copied into ComUser.
			if( m_NetChargeWepMax.ChkSuccess() == true )
			{
				{
					int MesNo = 559;
					
					string Text = m_NetChargeWepMax.m_WeaponMax.ToString();
					ComAlart.SetNormalSSWindowOk( MesNo, Text );
				}
				
				ComUser.MagStoneRest	= m_NetChargeWepMax.m_MagicStone;
				ComUser.OwnerWeaponMax	= m_NetChargeWepMax.m_WeaponMax;
				
				// モード変更.
				++ m_StepSub;
			}
			else if( m_NetChargeWepMax.ChkError() == true )
			{
				// エラーコードに応じて分岐
				switch(m_NetChargeWepMax.ResultCode)
				{
					// ダイアログ表示(ジュエル不足)
					case ComNetErrorCode.ERROR_20107://エラー番号-20107
					// These two result codes show the server's message in a dialog and move on to
					// sub-step 5; any other error code opens the error page.
					case ComNetErrorCode.ERROR_20102:    //エラー番号-20102
					{
						int MesNo = 0;
						ComAlart.SetNormalMWindowOk(MesNo, "ERROR\n\n" + m_NetChargeWepMax.ErrorMessage);
						++ m_StepSub;
					}
					break;
					// エラーページ表示.
					default:
						SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetChargeWepMax.ResultCode, m_NetChargeWepMax.ErrorMessage, true );
						break;
				}
			}
			else if( m_NetChargeWepMax.ChkFailed() == true )
			{
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetChargeWepMax.ResultCode, m_NetChargeWepMax.ErrorMessage, true );
			}
		}
		else if( m_StepSub == 5 )
		{
			ComAlart.eButton button = ComAlart.GetInputButton();
			
			// 完了を押したかを判定
			if( button == ComAlart.eButton.OK )
			{
				m_DispMenu.TouchEnable = true;
				m_StepReq = eSTEP.MAIN;
			}
		}
		// ジュエルが不足している場合.
		else if( m_StepSub == 100 )
		{
			ComAlart.eButton button = ComAlart.GetInputButton();
			switch( button )
			{
				// DECIDE opens the shop on all tabs; CANCEL returns to MAIN.
				case ComAlart.eButton.DECIDE:	{ComUpdate.Instance.Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.NONE); ++ m_StepSub;}				break;
				case ComAlart.eButton.CANCEL:	m_DispMenu.TouchEnable = true;	m_StepReq = eSTEP.MAIN;		break;
			}
		}
		// ショップ稼動中.
		else if( m_StepSub == 101 )
		{
			// ショップを開いた.
			if( ComUpdate.Instance.Shop.ChkShopOpen() == true )
			{
				// The menu is hidden only after the shop reports it is open, and shown again when
				// it closes.
				m_DispMenu.DispEnable = false;
				++ m_StepSub;
			}
		}
		// ショップ稼動中.
		else if( m_StepSub == 102 )
		{
			// ショップ完了.
			if( ComUpdate.Instance.Shop.ChkShopOpen() == false )
			{
				m_DispMenu.DispEnable = true;
				// Returning to sub-step 0 asks again from the start, so the check at sub-step 2
				// uses the stone count after shopping.
				m_StepSub = 0;
			}
		}
	}
	
	private void StepShop()
	{
		// 最初のフレーム.
		if( IsFirstStep == true )
		{
			// SelectButtonId still holds the PLUS button pressed in StepMain, which picks the shop
			// tab; other ids open nothing, and sub-step 0 then waits for a shop to open.
			switch( m_DispMenu.SelectButtonId )
			{
				case VillageInfoListMainMenuDisp.eBUTTON.PLUS_FUNDS:	ComUpdate.Instance.Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.GOLD);			break;
				case VillageInfoListMainMenuDisp.eBUTTON.PLUS_MTRL:		ComUpdate.Instance.Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.MATERIAL);		break;
				case VillageInfoListMainMenuDisp.eBUTTON.PLUS_STONE:	ComUpdate.Instance.Shop.SetShopStart(ComShop.eShopType.ALL, ComShop.eTabType.MAG_STONE);		break;
			}
			
			m_StepSub = 0;
		}
		else
		{
			// ショップを開いた.
			if( m_StepSub == 0 )
			{
				if( ComUpdate.Instance.Shop.ChkShopOpen() == true )
				{
					m_DispMenu.DispEnable = false;
					++ m_StepSub;
				}
			}
			// ショップ完了.
			else if( m_StepSub == 1 )
			{
				if( ComUpdate.Instance.Shop.ChkShopOpen() == false )
				{
					// The button info is reset only now, after the shop has closed.
					m_DispMenu.ResetButtonInfo();
					m_DispMenu.DispEnable = true;
					
					m_StepReq = eSTEP.MAIN;
				}
			}
		}
	}
	
	//=========================================================================
	// 補助.
	
	private void ResetDownload()
	{
		// Must be called before each new Download type, or the next call would poll without
		// sending a request.
		m_FirstDownloadFg = true;
	}
	
	/*
		通信を開始する	*/
	private bool Download( eNET_TYPE type ,int arg0=-1)
	{
		// 最初のフレーム.
		if( m_FirstDownloadFg == true ) {
			// The first call only sends the request and returns false; later calls poll its state.
			// arg0 -1 means a request with no argument.
			m_FirstDownloadFg = false;

			if( arg0 != -1 )
			{
				m_NetGetDataList[(int)type].Request( arg0 );	// アップデートタイプ
			}
			else
			{
				m_NetGetDataList[(int)type].Request();
			} 
			return false;
		}
		
		// 成功時
		if( m_NetGetDataList[(int)type].ChkSuccess() == true )
		{
			return true;	// おわり!
		}
		// 失敗時.
		else if( m_NetGetDataList[(int)type].ChkError() == true )
		{
			// Error and failure both set the error page and return true, so a caller cannot tell
			// failure from success by the return value alone.
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetDataList[(int)type].ResultCode, m_NetGetDataList[(int)type].ErrorMessage, true );
			return true;	// 失敗時は、おわり! 
		}
		else if( m_NetGetDataList[(int)type].ChkFailed() == true )
		{
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetDataList[(int)type].ResultCode, m_NetGetDataList[(int)type].ErrorMessage, true );
			return true;	// 失敗時は、おわり! 
		}
		// Still waiting for the response, so the caller keeps its sub-step and calls again next
		// frame.
		return false;	// まだ通信中
	}
	
}
