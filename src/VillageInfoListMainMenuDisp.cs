/*
 * Builds and runs a scrollable selection screen that lists weapons, soldiers or items, with tab,
 * sort, back and slot-add buttons plus funds, material and stone counters. InitStart creates every
 * layout unit on one Disp2DScreen2 along with a pool of 20 panels; one of SetWeaponInfoList,
 * SetSoldierInfoList or SetItemInfoList then supplies an id array and an entry count. Each frame
 * ContMain advances a small step machine whose MAIN step refills the pooled panels for the visible
 * scroll range, then refreshes the counters and updates the screen, which ContDraw and ContOnGUI
 * render. Touch callbacks only record the pressed button in SelectButtonId and SelectUnitNo for
 * the owner to read. SetFinish releases the screen and clears the references.
 */
using UnityEngine;

// village_infoの画面共通.
public class VillageInfoListMainMenuDisp
{
	/// <summary>
	/// Hook count given to the scroll list in StepInit; the Set...InfoList methods then call
	/// SetScrollHookDisp for hook indices 0 to num-1.
	/// </summary>
	public const int PANEL_MAX			  = 500;
	/// <summary>
	/// Size of the reusable panel pool. StepMain fills one panel per visible entry, so the visible
	/// scroll range may span at most 20 entries or the pool index runs past the array.
	/// </summary>
	public const int PANEL_INSTANCE_MAX	  = 20;

	/// <summary>
	/// Unit ids handed to CreateUnit; panels use UNIT_PANEL plus their index, giving unit_panel0 to
	/// unit_panel19.
	/// </summary>
	public const string UNIT_BASE         = "unit_base";
    public const string UNIT_MASK         = "unit_mask";
    public const string UNIT_BACK         = "unit_back";
	public const string UNIT_FUNDS        = "unit_funds";
	public const string UNIT_STONE        = "unit_stone";
	public const string UNIT_MTRL         = "unit_mtrl";
	public const string UNIT_PANEL        = "unit_panel";

	/// <summary>
	/// Button a touch resolved to, read by the owner through SelectButtonId; the TAB_* values also
	/// tag which list m_TabId currently holds.
	/// </summary>
	public enum eBUTTON
	{
		NONE = 0,
        BACK,
		SORT,
		PLUS_SLOT,
		PLUS_FUNDS,
		PLUS_STONE,
		PLUS_MTRL,
		TAB_WEAPON,
		TAB_SOLDIER,
		TAB_ITEM,
		INFO_WEAPON,
		INFO_SOLDIER,
		INFO_ITEM,
		INFO_CHANGE,
        NUM,
	};
	/// <summary>
	/// Steps driven by ContMain: NONE runs nothing, INIT builds the units, MAIN refreshes the list
	/// and EXIT tears everything down.
	/// </summary>
	private enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		MAIN,
		NUM,
	};

	private Render2DManager.eLayer m_DrawLayer;
	/// <summary>
	/// Layer of the mask unit, the highest layer StepInit uses, so callers can place their own
	/// units above it.
	/// </summary>
	private Render2DManager.eLayer m_DrawLayerMax;
	private Layout2TouchManager m_TouchMgr;
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;
	private ComSelListBaseUnitLayout2 m_UnitBase;
	private ComSelListAllMaskUnitLayout2 m_UnitMask;
	private ComCommDispFundsUnitLayout2 m_UnitFunds;
	private ComCommDispMaterialUnitLayout2 m_UnitMtrl;
	private ComCommDispStoneUnitLayout2 m_UnitStone;
	private ComDisp2DSelectPanelAll[] m_UnitPanelList;
	private bool m_Enable;
	private eSTEP m_Step;
	/// <summary>
	/// Requested step; ContMain copies it into m_Step at the start of the next frame and restarts
	/// m_StepCnt.
	/// </summary>
	private eSTEP m_StepReq;
	private eBUTTON m_SelectButtonId;
	/// <summary>
	/// Which list is loaded; it stays NONE until a Set...InfoList call, and StepMain does nothing
	/// while it is NONE.
	/// </summary>
	private eBUTTON m_TabId;
	/// <summary>
	/// Id array supplied by the caller and kept by reference; StepMain indexes it with hook
	/// numbers, and the item tab casts entries to int.
	/// </summary>
	private long[] m_List;
	/// <summary>
	/// Entry count of the current list: the number of hooks shown, and the bound handed to
	/// GetScrollHookDispNo.
	/// </summary>
	private int m_HockDispMax;
	private int m_StepCnt = -1;
	private int m_SelectUnitNo = -1;
	/// <summary>
	/// First and last visible hook numbers reported by the scroll list; the start is -1 when
	/// nothing is visible.
	/// </summary>
	private int m_HockStartNo = -1;
	private int m_HockEndNo = -1;
	private int m_AddSlotStoneNum = 1;
	private int m_AddSlotNum = 5;
	/// <summary>
	/// Which info view the weapon panels show; btn_change toggles it and loading a weapon list sets
	/// it back to true.
	/// </summary>
	private bool m_MainInfoSw = true;

	public VillageInfoListMainMenuDisp( Layout2TouchManager touchMgr, Render2DManager.eLayer drawLayer)
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = drawLayer;
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2( touchMgr);
	}

	public bool Enable
	{
		get { return m_Enable;}
	}


	private bool IsStepReq
	{
		get { return m_Step != m_StepReq; }
	} 
	private bool IsFirstStep
	{
		get { return m_StepCnt == 0; }
	}
	public string StepMsg
	{
		get { return m_Step.ToString();	}
	}

	public bool TouchEnable
	{
		// Reads false once the screen has been released or dropped, and the setter then does
		// nothing.
		get { return (m_Screen!=null) ? m_Screen.TouchEnable : false; }
		set { if(m_Screen!=null) m_Screen.SetTouchCheck(value);}
	}
	public bool DispEnable
	{
		get { return (m_Screen!=null) ? m_Screen.IsDisp() : false; }
		set { if(m_Screen!=null) m_Screen.SetDisp(value);}
	}

	public eBUTTON SelectButtonId
	{
		get { return m_SelectButtonId; }
		set { m_SelectButtonId = value; }
	}
	public int SelectUnitNo
	{
		get { return m_SelectUnitNo; }
		set { m_SelectUnitNo = value; }
	}

	public Render2DManager.eLayer DrawLayer
	{
		get{return m_DrawLayer;}
	}
	public Render2DManager.eLayer DrawLayerMax
	{
		get{return m_DrawLayerMax;}
	}

	public long[] IdList
	{
		get { return m_List; }
	}
	public long IdListSelectId
	{
		// Treats SelectUnitNo as an index into IdList, and gives -1 when nothing is selected; with
		// SelectUnitNo 3 it returns IdList[3].
		get { return (SelectUnitNo != -1) ? IdList[SelectUnitNo] : -1; }
	}
    
	// データ参照情報を取得
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data)
	{
		ComSelListBaseUnitLayout2.SetDataReferenceItem( data);
		ComSelListAllMaskUnitLayout2.SetDataReferenceItem( data);
		ComDisp2DSelectPanelAll.SetDataReferenceItem( data);
		ComCommBtnBackUnitLayout2.SetDataReferenceItem( data);
		ComCommDispStoneUnitLayout2.SetDataReferenceItem( data);
		ComCommDispFundsUnitLayout2.SetDataReferenceItem( data);
		ComCommDispMaterialUnitLayout2.SetDataReferenceItem( data);
	}

	// シーン変更時に必ず呼んでRenderTextureを解放するように
	public void ContChangeScene()
	{
		// Drops every reference without calling Release on the screen, and leaves the step,
		// m_Enable and m_TabId as they are.
		m_UnitPanelList = null;
		m_List = null;
		
		m_UnitStone = null;
		m_UnitMtrl = null;
		m_UnitFunds = null;
		m_UnitMask = null;
		m_UnitBase = null;
		m_TouchMgr = null;
		m_Screen = null;
	}

	public void ContMain()
	{
		// ステップ変更.
		if(m_Step != m_StepReq){
			m_Step = m_StepReq;
			// Reset to -1 so that after Utility.AddCount the first frame of a new step reads 0,
			// the same value InitStart and SetFinish set directly.
			m_StepCnt = -1;
		}
		Utility.AddCount( ref m_StepCnt, 1);
		// InitStart already ran StepInit, which requests MAIN, so by this call the step has moved
		// on to MAIN; after SetFinish the step is NONE and no case runs.
		switch(m_Step){
			case eSTEP.INIT:
				StepInit();
				break;
			case eSTEP.EXIT:
				StepExit();
				break;
			case eSTEP.MAIN:
				StepMain();
				break;
		}
		
		if(m_Screen != null)
		{
			// While weapons are listed, the slot-add button is hidden once the weapon maximum
			// reaches ParamCommon.WeaponAddLimit; otherwise the owned and maximum counts are
			// rewritten every frame, so a raised maximum shows without reloading the list.
			if(m_TabId == eBUTTON.TAB_WEAPON)
			{
				if(ComUser.OwnerWeaponMax >= ParamCommon.WeaponAddLimit)
				{
					SetButtonDisp(eBUTTON.PLUS_SLOT, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				}
				else
				{
					m_UnitMask.SetCount( ComSelListAllMaskUnitLayout2.eCounterIcon.NONE, ComUser.OwnerWeaponNum, ComUser.OwnerWeaponMax, nsComDisp2DScreen.UnitLayout2.eDISP.NONE );
				}
			}
			// The counters are rewritten from ComUser every frame, so changes made elsewhere
			// appear without any extra call.
			m_UnitFunds.SetNum( ComUser.MoneyRest, false );
			m_UnitMtrl.SetNum( ComUser.MaterialRest, false );
			m_UnitStone.SetNum( ComUser.MagStoneRest, false );
			m_Screen.Update( AppEnv.GetFrameSec(), false, false);
		}
	}

	public void ContDraw()
	{
		if(m_Screen != null) 
		{
			m_Screen.Draw( false);
		}
	}
	public void ContOnGUI()
	{
		if(m_Screen != null) {
			m_Screen.OnGUI();
		}
	}
	
	/// <summary>
	/// Ignored while already enabled. It runs StepInit at once instead of waiting for ContMain, so
	/// the units exist when this returns and a Set...InfoList call may follow directly.
	/// </summary>
	public void InitStart()
	{
		if(!this.Enable)
		{
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}
	/// <summary>
	/// Ignored when not enabled; otherwise it tears down at once through StepExit.
	/// </summary>
	public void SetFinish()
	{
		if(this.Enable)
		{
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}

	private void StepInit()
	{
		// Touch stays off after building; within this class only the callbacks turn it back on, so
		// the owner enables it through TouchEnable.
		m_Screen.SetTouchCheck( false);
		m_UnitBase = new ComSelListBaseUnitLayout2( true, m_Screen);  // リストベースを生成
		m_UnitBase.CreateUnit( UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton);
		
		if(m_UnitBase.Enable)
		{
			// Adds a 40-unit bottom margin inside the scroll area.
			m_UnitBase.SetScrollMargin( new RectOffset(0, 0, 0, 40), new RectOffset(0, 0, 0, 0) );
			m_UnitBase.SetScrollHock(PANEL_MAX);
		}

		m_UnitMask = new ComSelListAllMaskUnitLayout2( true, m_Screen);  // リストのマスクを生成
		// The mask goes one layer above the list base, and the back button and counters share the
		// mask's layer.
		m_UnitMask.CreateUnit( UNIT_MASK, -1, (Render2DManager.eLayer)(m_UnitBase.DrawLayer + 1), true, m_TouchMgr, CallbackMenuButton);
		
		// The back button and the three counters are created only when the mask exists, because
		// each is added to the mask under a named point.
		if(m_UnitMask.Enable)
		{
			ComCommBtnBackUnitLayout2 comBtnBack = new ComCommBtnBackUnitLayout2( true, m_Screen );
			comBtnBack.CreateUnit( UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
			if( comBtnBack.Enable )
			{
				// 戻るボタンを配置しておく
				comBtnBack.AddToUnit( (ComBaseUnitLayout2)m_UnitMask, "atp_back" );
			}
			m_UnitFunds = new ComCommDispFundsUnitLayout2( true, m_Screen );  // 資金
			// The second CreateUnit argument numbers the three counters 0, 1 and 2.
			m_UnitFunds.CreateUnit( UNIT_FUNDS, 0, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			
			if(m_UnitFunds.Enable)
			{
				// 資金
				m_UnitFunds.AddToUnit( (ComBaseUnitLayout2)m_UnitMask, "atp_gold");
			}
			
			m_UnitMtrl = new ComCommDispMaterialUnitLayout2( true, m_Screen );  // 素材
			m_UnitMtrl.CreateUnit( UNIT_MTRL, 1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			
			if(m_UnitMtrl.Enable)
			{
				// 素材
				m_UnitMtrl.AddToUnit( (ComBaseUnitLayout2)m_UnitMask, "atp_mtrl");
			}

			// ストーン
			m_UnitStone = new ComCommDispStoneUnitLayout2( true, m_Screen );  // ストーン
			m_UnitStone.CreateUnit( UNIT_STONE, 2, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if(m_UnitStone.Enable)
			{
				m_UnitStone.AddToUnit( (ComBaseUnitLayout2)m_UnitMask, "atp_stone");
			}
		}

		// The panels are built once here on the base layer and reused for every list and tab.
		m_UnitPanelList = new ComDisp2DSelectPanelAll[PANEL_INSTANCE_MAX];
		for(int i=0; i<PANEL_INSTANCE_MAX; i++)
		{
			string panelId = UNIT_PANEL + i;
			m_UnitPanelList[i] = new ComDisp2DSelectPanelAll();
			m_UnitPanelList[i].InitStart( panelId, i, m_UnitBase.DrawLayer, false, m_Screen, m_TouchMgr, CallbackPanelButton);
		}
		m_DrawLayerMax = m_UnitMask.DrawLayer;
		m_Enable = true;

		// Requests MAIN, so the next ContMain starts refreshing the list.
		m_StepReq = eSTEP.MAIN;
	}


	/// <summary>
	/// Releases the screen, drops every unit reference and returns the step machine to NONE with
	/// m_Enable false, which lets InitStart build again.
	/// </summary>
	private void StepExit()
	{
		if(m_Screen != null) 
		{
			m_Screen.Release();
			m_Screen = null;
		}
		m_UnitPanelList = null;
		m_List = null;

		m_UnitMtrl = null;
		m_UnitStone = null;
		m_UnitFunds = null;
		
		
		m_UnitMask = null;
		m_UnitBase = null;
		
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
		m_Enable = false;
	}
	
	// リストの中身を設定する
	private void StepMain()
	{
		// Nothing is listed before a Set...InfoList call.
		if(m_TabId == eBUTTON.NONE)
		{
			return;
		}

		// 始まりと終わりの番号を取得する
		m_UnitBase.GetScrollHookDispNo( ref m_HockStartNo, ref m_HockEndNo, m_HockDispMax);
		
		// -1が返ってきている時は表示がない
		if(m_HockStartNo == -1)
		{
			return;
		}
		
		// Every pooled panel is reset each frame, then one is refilled per visible entry, so
		// panels for entries scrolled out of view come back cleared.
		for(int i=0; i<m_UnitPanelList.Length; i++)
		{
			m_UnitPanelList[i].PanelReset();
		}
		
		// Pool index, kept separate from hockNo: if hooks 12 to 18 are visible, panels 0 to 6 show
		// list entries 12 to 18.
		int no = 0;
		// 表示する
		for(int hockNo = m_HockStartNo; hockNo <= m_HockEndNo; hockNo++)
		{
			if(m_TabId == eBUTTON.TAB_WEAPON)
			{
				m_UnitPanelList[no].SetPanelWeapon( hockNo, m_List[hockNo]);
				m_UnitPanelList[no].SetPanelWeaponInfoSw( m_MainInfoSw);
				
				// The filled panel's layout is attached to hook hockNo, tying it to that entry's
				// slot in the scroll.
				m_UnitBase.SetScrollHookUnit( hockNo, m_UnitPanelList[no].UnitLayout);
				
				no++;
			}
			else if(m_TabId == eBUTTON.TAB_SOLDIER)
			{
				m_UnitPanelList[no].SetPanelSoldier( hockNo, m_List[hockNo]);
				m_UnitBase.SetScrollHookUnit( hockNo, m_UnitPanelList[no].UnitLayout);
				
				no++;
			}
			else if(m_TabId == eBUTTON.TAB_ITEM)
			{
				// Item ids are narrowed to int here.
				m_UnitPanelList[no].SetPanelItem( hockNo, (int)m_List[hockNo]);
				m_UnitBase.SetScrollHookUnit( hockNo, m_UnitPanelList[no].UnitLayout);
				
				no++;
			}
		}
	}

	private void SetButtonInfo( eBUTTON id = eBUTTON.NONE, int unitNo = -1)
	{
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}
	/// <summary>
	/// Clears the recorded button and unit number back to NONE and -1.
	/// </summary>
	public void ResetButtonInfo()
	{
		SetButtonInfo( eBUTTON.NONE, -1);
	}
	// ボタンのDISPの調整
	public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		// The three counters switch their whole root view, while the other handled ids map to a
		// named button on the mask; NONE and the INFO_* ids have no case and change nothing.
		switch(id)
		{
			case eBUTTON.BACK:
                m_UnitMask.SetButtonDisp( "atp_back", disp);
				break;
			case eBUTTON.SORT:
				m_UnitMask.SetButtonDisp( "btn_sort", disp);
				break;
			case eBUTTON.PLUS_SLOT:
				m_UnitMask.SetButtonDisp( "btn_plus", disp);
				break;
			case eBUTTON.PLUS_FUNDS:
				m_UnitFunds.SetRootViewDisp( disp );
				break;
			case eBUTTON.PLUS_STONE:
				m_UnitStone.SetRootViewDisp( disp );
				break;
			case  eBUTTON.PLUS_MTRL:
				m_UnitMtrl.SetRootViewDisp( disp );
				break;
			case eBUTTON.TAB_WEAPON:
				m_UnitMask.SetButtonDisp( "btn_tab_wep", disp);
				break;
			case eBUTTON.TAB_SOLDIER:
				m_UnitMask.SetButtonDisp( "btn_tab_sol", disp);
				break;
			case eBUTTON.TAB_ITEM:
				m_UnitMask.SetButtonDisp( "btn_tab_item", disp);
				break;
			case eBUTTON.INFO_CHANGE:
				m_UnitMask.SetChangeButtonDisp( disp);
				break;
		}
	}


	private void CallbackMenuButton( Layout2TouchInfo info)
	{
		// Touch is switched off before any handling, so a further press cannot overwrite the
		// recorded button; recognised buttons leave it off for the owner to restore.
		TouchEnable = false;
		switch(info.ID)
		{
            case "comm_btn_back":
                this.SetButtonInfo(eBUTTON.BACK);
                break;
			case "btn_funds_plus":
				this.SetButtonInfo( eBUTTON.PLUS_FUNDS);
				break;
			case "btn_mtrl_plus":
				this.SetButtonInfo( eBUTTON.PLUS_MTRL);
				break;
			case "btn_stone_plus":
				this.SetButtonInfo( eBUTTON.PLUS_STONE);
				break;
			case "btn_plus":
				this.SetButtonInfo( eBUTTON.PLUS_SLOT);
				break;
			case "btn_change":
				// Handled here without involving the owner: touch comes back on and the visible
				// weapon panels switch view in place.
				ResetButtonInfo();
				TouchEnable = true;
				m_MainInfoSw = !m_MainInfoSw;
				int no = 0;
				// Walks the same hook range StepMain filled, so panel no matches hook hockNo.
				for(int hockNo = m_HockStartNo; hockNo <= m_HockEndNo; hockNo++)
				{
					m_UnitPanelList[no].SetPanelWeaponInfoSw( m_MainInfoSw);
					no++;
				}
				break;
			case "btn_tab_wep":
				this.SetButtonInfo( eBUTTON.TAB_WEAPON);
				break;
			case "btn_tab_sol":
				this.SetButtonInfo( eBUTTON.TAB_SOLDIER);
				break;
			case "btn_tab_item":
				this.SetButtonInfo( eBUTTON.TAB_ITEM);
				break;
			case "btn_sort":
				this.SetButtonInfo( eBUTTON.SORT);
				break;
			default:
				// Unknown ids record nothing and turn touch back on at once.
				ResetButtonInfo();
				TouchEnable = true;
				break;
		}
	}
	
	/// <summary>
	/// info.No is stored as SelectUnitNo, which IdListSelectId then uses as an index into IdList.
	/// </summary>
	private void CallbackPanelButton( Layout2TouchInfo info)
	{
		TouchEnable = false;
		
		switch(info.ID)
		{
			case "weapon_info":
				this.SetButtonInfo( eBUTTON.INFO_WEAPON, info.No);
				break;
			case "soldier_info":
				this.SetButtonInfo( eBUTTON.INFO_SOLDIER, info.No);
				break;
			case "item_info":
				this.SetButtonInfo( eBUTTON.INFO_ITEM, info.No);
				break;
			default:
				ResetButtonInfo();
				TouchEnable = true;
				break;
		}
	}

	/// <summary>
	/// Maps a ParamWeapon sort value to a sort-title image number from 1 to 17, with 0 for any
	/// other value; for example LEVEL_DOWN gives 4. All three list tabs use this mapping.
	/// </summary>
	private int GetSortImageNo(int sortType)
	{
		int no = 0;
		switch(sortType)
		{
			// 並び変え
			case (int)ParamWeapon.eSORT.RARE_UP:
				no = 1;
				break;
			case (int)ParamWeapon.eSORT.RARE_DOWN:
				no = 2;
				break;
			case (int)ParamWeapon.eSORT.LEVEL_UP:
				no = 3;
				break;
			case (int)ParamWeapon.eSORT.LEVEL_DOWN:
				no = 4;
				break;
			case (int)ParamWeapon.eSORT.RANK_UP:
				no = 5;
				break;
			case (int)ParamWeapon.eSORT.RANK_DOWN:
				no = 6;
				break;
			case (int)ParamWeapon.eSORT.BUY_UP:
				no = 7;
				break;
			case (int)ParamWeapon.eSORT.BUY_DOWN:
				no = 8;
				break;
			case (int)ParamWeapon.eSORT.DEFAULT:
				no = 9;
				break;
			case (int)ParamWeapon.eSORT.ATK_UP:
				no = 10;
				break;
			case (int)ParamWeapon.eSORT.ATK_DOWN:
				no = 11;
				break;
			case (int)ParamWeapon.eSORT.RES_UP:
				no = 12;
				break;
			case (int)ParamWeapon.eSORT.RES_DOWN:
				no = 13;
				break;
			case (int)ParamWeapon.eSORT.CRI_UP:
				no = 14;
				break;
			case (int)ParamWeapon.eSORT.CRI_DOWN:
				no = 15;
				break;
			case (int)ParamWeapon.eSORT.LUC_UP:
				no = 16;
				break;
			case (int)ParamWeapon.eSORT.LUC_DOWN:
				no = 17;
				break;
		}
		return no;
	}

	// 武器情報を設定する
	public void SetWeaponInfoList(long[] list, int num, int sortType)
	{
		// Needs InitStart first, since it uses the mask, the base and the panel pool. num is the
		// count of entries shown and should not exceed list.Length, because StepMain reads list at
		// each visible hook.
		m_TabId = eBUTTON.TAB_WEAPON;
		// A new weapon list always starts on the main info view.
		m_MainInfoSw = true;
		
		m_HockStartNo = -1;

		m_HockDispMax = num;
		
		m_List = list;
		
		m_UnitMask.SetTabActive( ComSelListAllMaskUnitLayout2.eTab.WEAPON );
		m_UnitMask.SetChangeButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );

		// Shows owned and maximum weapons with the weapon icon; ContMain keeps these numbers
		// current.
		m_UnitMask.SetCount( ComSelListAllMaskUnitLayout2.eCounterIcon.WEAPON, ComUser.OwnerWeaponNum, ComUser.OwnerWeaponMax, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );


		if(ComUser.OwnerWeaponMax >= ParamCommon.WeaponAddLimit)
		{
			SetButtonDisp(eBUTTON.PLUS_SLOT, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		}
		
		// リストをリセット
		for(int i=0; i<m_UnitPanelList.Length; i++)
		{
			// The panel type is set on every pooled panel before any panel is filled.
			m_UnitPanelList[i].PanelReset();
			m_UnitPanelList[i].SetPanelType( ComDisp2DSelectPanelAll.ePanelType.WEAPON);
		}

		// スクロール部分にホックパネルを設定しておく
		m_UnitBase.SetScrollHookSize( m_UnitPanelList[0].PanelSizeW, m_UnitPanelList[0].PanelSizeH );
		// 全て消す
		m_UnitBase.SetScrollHookDisp( -1, false);
		// Shows hooks 0 to num-1, one per entry.
		for(int i=0; i<m_HockDispMax; i++)
		{
			m_UnitBase.SetScrollHookDisp( i, true);
		}
		
		m_Screen.SetDisp(true);
		
		// 一度アップデートして折り返しを取っておく
		m_Screen.Update( 0.0f, false, false);
		m_Screen.SortScrollUnit( "scr_list", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );
		// 一度アップデートして折り返しを消しておく
		m_Screen.Update( 0.0f, false, false);
		
		m_HockStartNo = -1;
		// Title image chosen by GetSortImageNo, for example 9 for DEFAULT.
		m_UnitMask.SetSortTitleNo( GetSortImageNo(sortType));
	}

	// 兵士情報を設定する
	public void SetSoldierInfoList(long[] list, int num, int sortType)
	{
		// Same sequence as SetWeaponInfoList, except the info-change and slot-add buttons are
		// hidden and the counter shows characters.
		m_TabId = eBUTTON.TAB_SOLDIER;
		m_HockStartNo = -1;
		m_HockDispMax = num;
		
		m_List = list;
		
		m_UnitMask.SetTabActive( ComSelListAllMaskUnitLayout2.eTab.SOLDIER );
		m_UnitMask.SetChangeButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );

  		m_UnitMask.SetCount( ComSelListAllMaskUnitLayout2.eCounterIcon.SOLDIER, ComUser.OwnerCharaNum, ComUser.OwnerCharaMax, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );

		// 兵士にはスロットはない
		SetButtonDisp(eBUTTON.PLUS_SLOT, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		
		// リストをリセット
		for(int i=0; i<m_UnitPanelList.Length; i++)
		{
			m_UnitPanelList[i].PanelReset();
			m_UnitPanelList[i].SetPanelType( ComDisp2DSelectPanelAll.ePanelType.SOLDIER);
		}

		// スクロール部分にホックパネルを設定しておく
		m_UnitBase.SetScrollHookSize( m_UnitPanelList[0].PanelSizeW, m_UnitPanelList[0].PanelSizeH );
		// 全て消す
		m_UnitBase.SetScrollHookDisp( -1, false);
		for(int i=0; i<m_HockDispMax; i++)
		{
			m_UnitBase.SetScrollHookDisp( i, true);
		}

		m_Screen.SetDisp(true);
		
		// 一度アップデートして折り返しを取っておく
		m_Screen.Update( 0.0f, false, false);
		m_Screen.SortScrollUnit( "scr_list", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );
		// 一度アップデートして折り返しを消しておく
		m_Screen.Update( 0.0f, false, false);

		m_HockStartNo = -1;
		m_UnitMask.SetSortTitleNo( GetSortImageNo(sortType));
	}

	// アイテム情報を設定する
	public void SetItemInfoList(long[] list, int num, int sortType)
	{
		// Same sequence again; item lists hide both the info-change button and the counter,
		// passing 0 and 0 as its counts.
		m_TabId = eBUTTON.TAB_ITEM;
		m_HockStartNo = -1;
		m_HockDispMax = num;
		
		m_List = list;
		
		m_UnitMask.SetTabActive( ComSelListAllMaskUnitLayout2.eTab.ITEM );
		m_UnitMask.SetChangeButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );

		m_UnitMask.SetCount( ComSelListAllMaskUnitLayout2.eCounterIcon.ITEM, 0, 0, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		
		// リストをリセット
		for(int i=0; i<m_UnitPanelList.Length; i++)
		{
			m_UnitPanelList[i].PanelReset();
			m_UnitPanelList[i].SetPanelType( ComDisp2DSelectPanelAll.ePanelType.ITEM);
		}


		// スクロール部分にホックパネルを設定しておく
		m_UnitBase.SetScrollHookSize( m_UnitPanelList[0].PanelSizeW, m_UnitPanelList[0].PanelSizeH );
		// 全て消す
		m_UnitBase.SetScrollHookDisp( -1, false);
		for(int i=0; i<m_HockDispMax; i++)
		{
			m_UnitBase.SetScrollHookDisp( i, true);
		}


		m_Screen.SetDisp(true);
		
		// 一度アップデートして折り返しを取っておく
		m_Screen.Update( 0.0f, false, false);
		m_Screen.SortScrollUnit( "scr_list", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );
		// 一度アップデートして折り返しを消しておく
		m_Screen.Update( 0.0f, false, false);

		m_HockStartNo = -1;
		m_UnitMask.SetSortTitleNo( GetSortImageNo(sortType));
	}
}
