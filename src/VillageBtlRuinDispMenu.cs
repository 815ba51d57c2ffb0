/*
 * Builds and runs a scrolling menu screen with up to 80 quest panels (active quests first, then
 * cleared quests with rewards), resource counters and header buttons. InitStart builds every unit
 * at once and requests IDLE. ContMain, ContDraw and ContOnGUI are then called each frame, and
 * SetFinish releases the screen. Touch callbacks turn touch off and record the pressed button in
 * SelectButtonId and SelectUnitNo for the caller to read. The caller then calls ResetButtonInfo
 * and turns touch back on. SetQuestList fills the panels, and m_PanelListIdx marks where cleared
 * panels start; UpdateQuestList later uses that split to refresh the time text.
 */
using UnityEngine;
using nsComDisp2DScreen;

public class VillageBtlRuinDispMenu
{
	/// <summary>
	/// Values stored by the touch callbacks. For the PANEL entries, SelectUnitNo carries a panel
	/// index or a cleared-list index; for the others it is -1.
	/// </summary>
	public enum eBUTTON
	{
		NONE = 0,
		BACK,
		RELOAD,
		QUEST_LINK,
		PLUS_STAMINA,
		PLUS_FUNDS,
		PLUS_MTRL,
		PLUS_STONE,
		RANKING,
		PANEL,
		PANEL_LOG,
		PANEL_REWARD_LOG,
		PANEL_REWARD,
		NUM,
	}

	private enum eSTEP
	{
		NONE,
		INIT,
		EXIT,
		IDLE,
		NUM,
	}

	/// <summary>
	/// m_StepReq is the requested step. ContMain switches m_Step to it and resets m_StepCnt to -1,
	/// so the counter reads 0 on the new step's first frame, which IsFirstStep tests.
	/// </summary>
	private eSTEP				m_Step;
	private eSTEP				m_StepReq;
	private int					m_StepCnt		= -1;

	private Layout2TouchManager	m_TouchMgr;
	private Disp2DScreen2		m_Screen;
	/// <summary>
	/// Written by the callbacks and read by the caller; an m_SelectUnitNo of -1 means no panel.
	/// </summary>
	private	eBUTTON				m_SelectButtonId;
	private int					m_SelectUnitNo = -1;

	private	Render2DManager.eLayer				m_Layer;
	private Render2DManager.eLayer				m_LayerMax;

	private ComCorpsMainMaskUnitLayout2			m_UnitMask;

	private ComCorpsMainPanelUnitLayout2[]		m_PanelList;
	private ComCommDispNumPanelUnitLayout2		m_UnitFunds;
	private ComCommDispNumPanelUnitLayout2		m_UnitMtrl;
	private ComCommDispNumPanelUnitLayout2		m_UnitRyurin;

	/// <summary>
	/// References passed to SetQuestList, kept so UpdateQuestList can read end times and reward
	/// dates by panel position.
	/// </summary>
	private CorpsQuestData[]				m_QuestList;
	private CorpsQuestClear[]				m_ClearList;

	private bool						m_Enable;

	private const string				UNIT_BASE		= "base";
	private const string				UNIT_MASK		= "mask";
	private const string				UNIT_BACK		= "badk";
	private const string				UNIT_FUNDS		= "funds";
	private const string				UNIT_MTRL		= "mtrl";
	private const string				UNIT_RYURIN		= "ryurin";
	/// <summary>
	/// Each panel is named "panel," plus its index, so the names run from "panel,0" to "panel,79".
	/// PANEL_MAX is the hard cap on rows shown.
	/// </summary>
	private const string				UNIT_PANEL		= "panel";
	public const int					PANEL_MAX		= 80;

	//=========================================================================
	// public
	//=========================================================================
	public VillageBtlRuinDispMenu( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		m_TouchMgr	= touchMgr;
		m_Layer		= layer;
		m_Screen 	= new Disp2DScreen2( touchMgr );
	}

	public bool	Enable
	{
		get{ return (m_Enable); }
	}

	private bool	IsStepReq
	{
		get{ return (m_Step != m_StepReq); }
	}

	private bool IsFirstStep
	{
		get{ return (m_StepCnt == 0); }
	}
	
	public string	StepMsg
	{
		get{ return (m_Step.ToString()); }
	}

	public bool TouchEnable
	{
		get{ return ((m_Screen != null)? m_Screen.TouchEnable: false); }
		set{ if (m_Screen != null){ m_Screen.SetTouchCheck( value ); } }
	}

	public bool DispEnable
	{
		get{ return ((m_Screen != null)? m_Screen.IsDisp(): false); }
		set{ if (m_Screen != null){ m_Screen.SetDisp( value ); } }
	}

	public eBUTTON SelectButtonId
	{
		get{ return (m_SelectButtonId); }
		set{ m_SelectButtonId = value; }
	}
	public int SelectUnitNo
	{
		get{ return (m_SelectUnitNo); }
		set{ m_SelectUnitNo = value; }
	}

	public Render2DManager.eLayer Layer
	{
		get{ return (m_Layer); }
	}
	public Render2DManager.eLayer LayerMax
	{
		get{ return (m_LayerMax); }
	}

	//=========================================================================
	// public static
	//=========================================================================
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComCorpsMainBaseUnitLayout2.SetDataReferenceItem( data );
		ComCorpsMainMaskUnitLayout2.SetDataReferenceItem( data );
		ComCorpsMainPanelUnitLayout2.SetDataReferenceItem( data );
		ComCommBtnBackUnitLayout2.SetDataReferenceItem( data );
		ComCommDispNumPanelUnitLayout2.SetDataReferenceItem( data );
	}

	//=========================================================================
	// public
	//=========================================================================
	public void ContChangeScene()
	{
		m_UnitFunds		= null;
		m_UnitMtrl		= null;
		m_UnitRyurin	= null;
		m_UnitMask		= null;
		m_ClearList		= null;
		m_QuestList		= null;
		m_TouchMgr		= null;
		m_PanelList		= null;
		m_Screen		= null;
	}

	/// <summary>
	/// After SetFinish, m_Screen is null, so the counter refresh and screen update are skipped. The
	/// counter refresh relies on StepInit having created the counter units.
	/// </summary>
	public void ContMain()
	{
		if (m_Step != m_StepReq) {
			m_Step		= m_StepReq;
			m_StepCnt	= -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );
		switch (m_Step) {
			case eSTEP.INIT:	StepInit();		break;
			case eSTEP.EXIT:	StepExit();		break;
			case eSTEP.IDLE:	StepIdle();		break;
		}

		if (m_Screen != null) {
			// Counters are rewritten from ComUser every frame, so they follow balance changes made
			// elsewhere with no extra call.
			m_UnitMtrl.SetNum	( ComUser.MaterialRest, false );
			m_UnitFunds.SetNum	( ComUser.MoneyRest, false );
			m_UnitRyurin.SetNum	( ComUser.MagStoneRest, false );

			m_Screen.Update	( AppEnv.GetFrameSec(), false, false );
		}
	}

	public void ContDraw()
	{
		if (m_Screen != null) {
			m_Screen.Draw( false );
		}
	}

	public void ContOnGUI()
	{
		if (m_Screen != null) {
			m_Screen.OnGUI();
		}
	}

	/// <summary>
	/// Ignored while already enabled. StepInit runs at once and requests IDLE, so the next ContMain
	/// switches to IDLE with its counter at 0.
	/// </summary>
	public void InitStart()
	{
		if (Enable == false) {
			m_Step		= eSTEP.INIT;
			m_StepReq	= eSTEP.INIT;
			m_StepCnt	= 0;
			StepInit();
		}
	}

	/// <summary>
	/// Ignored unless enabled. StepExit runs at once and sets both steps to NONE, so later ContMain
	/// calls match no case.
	/// </summary>
	public void SetFinish()
	{
		if (Enable == true) {
			m_Step		= eSTEP.EXIT;
			m_StepReq	= eSTEP.EXIT;
			m_StepCnt	= 0;
			StepExit();
		}
	}

	private void StepInit()
	{
		// Touch checks are off while units are built. Nothing in StepInit turns them back on; the
		// TouchEnable setter does that.
		m_Screen.SetTouchCheck( false);
		ComCorpsMainBaseUnitLayout2 baseUnit = new ComCorpsMainBaseUnitLayout2( true, m_Screen );
		baseUnit.CreateUnit( UNIT_BASE, -1, m_Layer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ));
		if (baseUnit.Enable == true) {
		}

		// The mask sits one layer above the base. The back button and counters use the mask's
		// DrawLayer and attach to it at named anchors.
		m_UnitMask	= new ComCorpsMainMaskUnitLayout2( true, m_Screen );
		m_UnitMask.CreateUnit( UNIT_MASK, -1, m_Layer + 1, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ));
		if (m_UnitMask.Enable == true) {
			ComCommBtnBackUnitLayout2 unit = new ComCommBtnBackUnitLayout2( true, m_Screen );
			unit.CreateUnit( UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ));
			if (unit.Enable == true) {
				unit.AddToUnit( m_UnitMask, "atp_home" );
			}

			m_UnitFunds		= new ComCommDispNumPanelUnitLayout2( true, m_Screen );
			// The second argument (0, 1 and 2 for funds, material and stone) comes back as
			// info.No. The "btn_plus" case reads it, so 0 selects PLUS_FUNDS and 2 selects
			// PLUS_STONE.
			m_UnitFunds.CreateUnit( UNIT_FUNDS, 0, m_UnitMask.DrawLayer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ));
			if (m_UnitFunds.Enable == true) {
				m_UnitFunds.SetType( ComCommDispNumPanelUnitLayout2.eType.GOLD, 0 );
				m_UnitFunds.AddToUnit( m_UnitMask, "atp_gold" );
			}

			m_UnitMtrl		= new ComCommDispNumPanelUnitLayout2( true, m_Screen );
			m_UnitMtrl.CreateUnit( UNIT_MTRL, 1, m_UnitMask.DrawLayer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ));
			if (m_UnitMtrl.Enable == true) {
				m_UnitMtrl.SetType( ComCommDispNumPanelUnitLayout2.eType.MATERIAL, 0 );
				m_UnitMtrl.AddToUnit( m_UnitMask, "atp_material" );
			}

			m_UnitRyurin	= new ComCommDispNumPanelUnitLayout2( true, m_Screen );
			m_UnitRyurin.CreateUnit( UNIT_RYURIN, 2, m_UnitMask.DrawLayer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ));
			if (m_UnitRyurin.Enable == true) {
				m_UnitRyurin.SetType( ComCommDispNumPanelUnitLayout2.eType.RYURIN, 0 );
				m_UnitRyurin.AddToUnit( m_UnitMask, "atp_ryurin" );
			}
		}

		// If ChkTutoId returns false for any of 11, 12 or 13, the plus buttons, stamina plus, back
		// button and ranking banner are all set to GLAYOUT.
		if (ComTutorial.ChkTutoId( 11 ) == false
		||	ComTutorial.ChkTutoId( 12 ) == false
		||	ComTutorial.ChkTutoId( 13 ) == false) {
			// 無効化
			m_UnitRyurin.SetPlusDisp	( UnitLayout2.eDISP.GLAYOUT );
			m_UnitMtrl.SetPlusDisp		( UnitLayout2.eDISP.GLAYOUT );
			m_UnitFunds.SetPlusDisp		( UnitLayout2.eDISP.GLAYOUT );
			m_UnitMask.SetRefViewDisp	( "btn_stamina_plus", UnitLayout2.eDISP.GLAYOUT );
			m_Screen.GetUnit			( UNIT_BACK, true ).SetButtonEventDisp( "comm_btn_back", UnitLayout2.eDISP.GLAYOUT );
			m_UnitMask.SetRefViewDisp	( "btn_event_banner_ranking", UnitLayout2.eDISP.GLAYOUT );
		}

		// All 80 panels are built up front with No equal to their index, which is the info.No that
		// CallbackQuestButton receives. Only enabled panels join "scr_quest" here; SetQuestList
		// later removes them all and re-adds just the rows in use.
		m_PanelList	= new ComCorpsMainPanelUnitLayout2[PANEL_MAX];
		for (int i = 0; i < PANEL_MAX; i++) {
			string unitMask = UNIT_PANEL + "," + i;
			m_PanelList[i]	= new ComCorpsMainPanelUnitLayout2( true, m_Screen );
			m_PanelList[i].CreateUnit(unitMask, i, baseUnit.DrawLayer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackQuestButton ));
			if (m_PanelList[i].Enable == true) {
				m_Screen.AddScrollUnit( "scr_quest", unitMask, false );
			}
		}
		// This is the same margin that SetQuestList uses when eventFg is false.
		m_Screen.SetScrollMargin( "scr_quest", new RectOffset( 0, 0, 0, 40 ), new RectOffset( 0, 0, 0, 0 ) );
		m_Screen.SortScrollUnit( "scr_quest", Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );

		// LayerMax reports the mask's layer, the highest layer this menu creates.
		m_LayerMax	= m_UnitMask.DrawLayer;

		m_Enable	= true;
		m_StepReq	= eSTEP.IDLE;
	}

	/// <summary>
	/// Only the screen and panel array are dropped here. The mask, counters and lists stay
	/// referenced until ContChangeScene.
	/// </summary>
	private void StepExit()
	{
		if (m_Screen != null) {
			m_Screen.Release();
			m_Screen = null;
		}
		
		m_PanelList	= null;
		m_Step		= eSTEP.NONE;
		m_StepReq	= eSTEP.NONE;
		m_StepCnt	= -1;

		m_Enable 	= false;
	}

	/// <summary>
	/// Idle does no work; all changes come through the callbacks and the public setters.
	/// </summary>
	private void StepIdle()
	{
		;
	}

	//=========================================================================
	// button
	//=========================================================================
	private void SetButtonInfo( eBUTTON id = eBUTTON.NONE, int unitNo = -1 )
	{
		m_SelectButtonId	= id;
		m_SelectUnitNo		= unitNo;
	}

	public void ResetButtonInfo()
	{
		SetButtonInfo( eBUTTON.NONE, -1 );
	}

	/// <summary>
	/// Ids without a case, such as RANKING or the PANEL values, are ignored.
	/// </summary>
	public void SetButtonDisp( eBUTTON id, UnitLayout2.eDISP disp )
	{
		switch (id) {
			case eBUTTON.BACK:			m_Screen.GetUnit(UNIT_BACK,true).SetButtonEventDisp( "comm_btn_back", disp );	break;
			case eBUTTON.RELOAD:		m_UnitMask.SetButtonDisp( "btn_reload", disp );		break;
			case eBUTTON.PLUS_STAMINA:	m_UnitMask.SetStaminaPlusDisp( disp );				break;
			case eBUTTON.PLUS_FUNDS:	m_UnitFunds.SetPlusDisp( disp );					break;
			case eBUTTON.PLUS_MTRL:		m_UnitMtrl.SetPlusDisp( disp );						break;
			case eBUTTON.PLUS_STONE:	m_UnitRyurin.SetPlusDisp( disp );					break;
			case eBUTTON.QUEST_LINK:	m_UnitMask.SetQuestLinkDisp( disp );				break;
		}
	}

	/// <summary>
	/// Touch is turned off on every press, so only one selection is recorded until the caller
	/// re-enables it. Unknown ids clear the selection and turn touch back on.
	/// </summary>
	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		TouchEnable = false;

		switch (info.ID) {
			case "comm_btn_back":		SetButtonInfo( eBUTTON.BACK, -1 );							break;
			case "btn_reload":			SetButtonInfo( eBUTTON.RELOAD, -1 );						break;
			case "btn_stamina_plus":	SetButtonInfo( eBUTTON.PLUS_STAMINA, -1 );					break;
			case "btn_plus":
				if (info.No == 0) {
					SetButtonInfo( eBUTTON.PLUS_FUNDS, -1 );
				} else if (info.No == 1) {
					SetButtonInfo( eBUTTON.PLUS_MTRL, -1 );
				} else if (info.No == 2) {
					SetButtonInfo( eBUTTON.PLUS_STONE, -1 );
				}
				break;
			case "btn_event_banner_ranking":SetButtonInfo( eBUTTON.RANKING, -1 );					break;
			case "btn_quest_link":		SetButtonInfo( eBUTTON.QUEST_LINK, -1 );					break;
			default:					ResetButtonInfo();	TouchEnable = true;						break;
		}
	}

	/// <summary>
	/// Panel numbers are translated using m_PanelListIdx. For example, with 3 active quests, a
	/// battle log press on panel 4 gives PANEL_REWARD_LOG with 1, an index into the cleared list,
	/// while panel 2 gives PANEL_LOG with 2. btn_reward always subtracts the offset; btn_unit_body
	/// passes the raw panel number.
	/// </summary>
	private void CallbackQuestButton( Layout2TouchInfo info )
	{
		TouchEnable = false;

		switch (info.ID) {
			case "btn_unit_body":		SetButtonInfo( eBUTTON.PANEL, info.No );					break;
			case "btn_battle_log":
				if (info.No >= m_PanelListIdx) {
					SetButtonInfo( eBUTTON.PANEL_REWARD_LOG, info.No - m_PanelListIdx );
				} else {
					SetButtonInfo( eBUTTON.PANEL_LOG, info.No );
				}
				break;
			case "btn_reward":			SetButtonInfo( eBUTTON.PANEL_REWARD, info.No - m_PanelListIdx );	break;
			default:					ResetButtonInfo();	TouchEnable = true;						break;
		}
	}

	//=========================================================================
	//
	//=========================================================================
	private int		m_PanelListNum;
	private int		m_PanelListIdx;
	/// <summary>
	/// Rebuilds the scroll list: rows from list1[0..num1) become active panels, then rows from
	/// list2 become cleared panels while capacity remains. The arrays are kept by reference, not
	/// copied.
	/// </summary>
	public void SetQuestList( CorpsQuestData[] list1, int num1, CorpsQuestClear[] list2, int num2, bool eventFg )
	{
		m_PanelListNum = 0;

		m_QuestList	= null;
		m_ClearList	= null;

		m_UnitMask.SetNotQuestDisp( false );
		m_UnitMask.SetEventBannerDisp( false );
		// With both counts at zero, only the no-quest display is shown.
		if (num1 == 0 && num2 == 0) {
			m_UnitMask.SetNotQuestDisp( true );
		}

		m_Screen.RemoveScrollAllUnit ("scr_quest", false);

		m_QuestList = list1;
		for (int i = 0; i < num1; i++) {
			int				bossKind			= -1;
			// If the boss chara is not found, bossKind stays -1 and is still passed to
			// GetBossIDtoImgNo.
			ParamChara		prmChara			= ParamCommon.GetCharaFromCharaId(m_QuestList[i].m_BossImageId);
			if (prmChara != null) {
				bossKind = prmChara.GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND);
			}
			int				bossImgId			= ImageIdPurser.Instance.GetBossIDtoImgNo(bossKind);
			m_PanelList[m_PanelListNum].SetTitle	( (ComCorpsMainPanelUnitLayout2.eQuestType)m_QuestList[i].m_EventKind, m_QuestList[i].m_QuestName );
			m_PanelList[m_PanelListNum].SetBoss		( m_QuestList[i].m_RaidTotalHp, m_QuestList[i].m_RaidTotalDamage, bossImgId );
			m_PanelList[m_PanelListNum].SetCost		( m_QuestList[i].m_SallyPoint, true );
			m_PanelList[m_PanelListNum].SetFindUser	( m_QuestList[i].m_FindUserName );
			// The time text starts empty; UpdateQuestList fills it.
			m_PanelList[m_PanelListNum].SetTime		( ComCorpsMainPanelUnitLayout2.eTimeType.REST, string.Empty, true );
			m_PanelList[m_PanelListNum].SetBtnBody	( UnitLayout2.eDISP.VISIBLE );
			m_PanelList[m_PanelListNum].SetBtnReward( UnitLayout2.eDISP.INVISIBLE );
			m_PanelList[m_PanelListNum].SetBtnBattleLog( UnitLayout2.eDISP.VISIBLE );
			m_PanelList[m_PanelListNum].SetQuestClearDisp( UnitLayout2.eDISP.INVISIBLE );
			// The alert is shown when m_BomdoraEnable is false and hidden when it is true.
			if (m_QuestList[i].m_BomdoraEnable) {
				m_PanelList[m_PanelListNum].SetQuestBomdoraAlertDisp( UnitLayout2.eDISP.INVISIBLE );
			} else {
				m_PanelList[m_PanelListNum].SetQuestBomdoraAlertDisp( UnitLayout2.eDISP.VISIBLE );
			}
			if (m_QuestList[i].m_Illumination == 0) {
				m_PanelList[m_PanelListNum].SetRarePanelEffectDisp( UnitLayout2.eDISP.INVISIBLE );
			} else {
				m_PanelList[m_PanelListNum].SetRarePanelEffectDisp( UnitLayout2.eDISP.VISIBLE );
			}
			// The combo display is shown only for event kind 1.
			if (m_QuestList[i].m_EventKind == 1) {
				m_PanelList[m_PanelListNum].SetComboDisp( UnitLayout2.eDISP.VISIBLE );
			} else {
				m_PanelList[m_PanelListNum].SetComboDisp( UnitLayout2.eDISP.INVISIBLE );
			}
			// The battle log button is greyed if ChkTutoId returns false for any of 11, 12 or 13.
			// Each check only sets GLAYOUT, so their order does not matter.
			if (ComTutorial.ChkTutoId( 11 ) == false) {
				m_PanelList[m_PanelListNum].SetBtnBattleLog( UnitLayout2.eDISP.GLAYOUT );
			}
			if (ComTutorial.ChkTutoId( 12 ) == false) {
				m_PanelList[m_PanelListNum].SetBtnBattleLog( UnitLayout2.eDISP.GLAYOUT );
			}
			if (ComTutorial.ChkTutoId( 13 ) == false) {
				m_PanelList[m_PanelListNum].SetBtnBattleLog( UnitLayout2.eDISP.GLAYOUT );
			}
			m_Screen.AddScrollUnit ("scr_quest", m_PanelList[m_PanelListNum].UnitLayout.ID, true);
			m_PanelListNum++;
		}

		// Recorded before the cleared loop, so CallbackQuestButton and UpdateQuestList can tell
		// the two kinds of rows apart.
		m_PanelListIdx = m_PanelListNum;

		m_ClearList = list2;
		// Stops at the array length. For example, 78 active quests and 5 cleared ones show only 2
		// cleared rows, leaving m_PanelListNum at 80.
		for (int i = 0; ((i < num2) && (m_PanelListNum < m_PanelList.Length)); i++) {
			int				bossKind			= -1;
			ParamChara		prmChara			= ParamCommon.GetCharaFromCharaId(m_ClearList[i].m_BossImageId);
			if (prmChara != null) {
				bossKind = prmChara.GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND);
			}
			int				bossImgId			= ImageIdPurser.Instance.GetBossIDtoImgNo(bossKind);
			m_PanelList[m_PanelListNum].SetTitle	( (ComCorpsMainPanelUnitLayout2.eQuestType)m_ClearList[i].m_EventKind, m_ClearList[i].m_QuestName );
			// Cleared panels get zero hp and damage, and the cost display is hidden (false).
			m_PanelList[m_PanelListNum].SetBoss		( 0, 0, bossImgId );
			m_PanelList[m_PanelListNum].SetCost		( 0, false );
			m_PanelList[m_PanelListNum].SetFindUser	( m_ClearList[i].m_FindUserName );
			m_PanelList[m_PanelListNum].SetTime		( ComCorpsMainPanelUnitLayout2.eTimeType.REWARD, string.Empty, true );
			m_PanelList[m_PanelListNum].SetBtnBody	( UnitLayout2.eDISP.INVISIBLE );
			m_PanelList[m_PanelListNum].SetBtnReward( UnitLayout2.eDISP.VISIBLE );
			m_PanelList[m_PanelListNum].SetBtnBattleLog( UnitLayout2.eDISP.VISIBLE );
			m_PanelList[m_PanelListNum].SetQuestClearDisp( UnitLayout2.eDISP.VISIBLE );
			if (m_ClearList[i].m_Illumination == 0) {
				m_PanelList[m_PanelListNum].SetRarePanelEffectDisp( UnitLayout2.eDISP.INVISIBLE );
			} else {
				m_PanelList[m_PanelListNum].SetRarePanelEffectDisp( UnitLayout2.eDISP.VISIBLE );
			}
			if (ComTutorial.ChkTutoId( 11 ) == false) {
				m_PanelList[m_PanelListNum].SetBtnBattleLog( UnitLayout2.eDISP.GLAYOUT );
			}
			if (ComTutorial.ChkTutoId( 12 ) == false) {
				m_PanelList[m_PanelListNum].SetBtnBattleLog( UnitLayout2.eDISP.GLAYOUT );
			}
			if (ComTutorial.ChkTutoId( 13 ) == false) {
				m_PanelList[m_PanelListNum].SetBtnBattleLog( UnitLayout2.eDISP.GLAYOUT );
			}
			m_Screen.AddScrollUnit ("scr_quest", m_PanelList[m_PanelListNum].UnitLayout.ID, true);
			m_PanelListNum++;
		}

		// With eventFg set, the list gets 16 extra top margin; the bottom margin of 40 is the same
		// either way.
		if (eventFg) {
			m_Screen.SetScrollMargin( "scr_quest", new RectOffset( 0, 0, 16, 40 ), new RectOffset( 0, 0, 0, 0 ) );
		} else {
			m_Screen.SetScrollMargin( "scr_quest", new RectOffset( 0, 0, 0, 40 ), new RectOffset( 0, 0, 0, 0 ) );
		}
		m_Screen.SortScrollUnit( "scr_quest", Disp2DScreen2.eScrollSortType.SORT_FIT_V, true );
	}
	/// <summary>
	/// Compares each row's end time with the server clock: future times show in black, and times at
	/// or past the clock show in red. This needs SetQuestList first, because both loops rely on its
	/// arrays and counts.
	/// </summary>
	public void UpdateQuestList()
	{
		long		date	= ComUpdate.Instance.GetServerClockLong();
		for (int i = 0; i < m_PanelListIdx; i++) {
			long	dt		= m_QuestList[i].m_EndDtLong;
			string	time	= ComRestDateTime.GetDateTimeToRestDateTime2( dt );
			if (dt > date) {
				m_PanelList[i].SetTime( ComCorpsMainPanelUnitLayout2.eTimeType.REST, "<color=#000000>"+time+"</color>", false );
			} else {
				m_PanelList[i].SetTime( ComCorpsMainPanelUnitLayout2.eTimeType.REST, "<color=#f00000>"+time+"</color>", false );
			}
		}
		if (m_ClearList != null) {
			// Cleared rows sit after the active ones. For example, with m_PanelListIdx 3 and
			// m_PanelListNum 5, i runs 0 to 1 and updates panels 3 and 4.
			for (int i = 0; i < m_PanelListNum - m_PanelListIdx; i++) {
				// The reward date is converted to the same long form as the server clock before
				// the comparison.
				long	dt		= UtilClock.ConvDateTime( m_ClearList[i].m_RewardDate );
				string	time	= ComRestDateTime.GetDateTimeToRestDateTime2( dt );
				if (dt > date) {
					m_PanelList[m_PanelListIdx + i].SetTime( ComCorpsMainPanelUnitLayout2.eTimeType.REWARD, "<color=#000000>"+time+"</color>", false );
				} else {
					m_PanelList[m_PanelListIdx + i].SetTime( ComCorpsMainPanelUnitLayout2.eTimeType.REWARD, "<color=#f00000>"+time+"</color>", false );
				}
			}
		}
	}

	/// <summary>
	/// The banner's visibility and its text are set together.
	/// </summary>
	public void SetUnionBanner( bool enable, string eventTitle, string eventDate, string arrivalTitle, string arrivalDate )
	{
		m_UnitMask.SetEventBannerDisp( enable );
		m_UnitMask.SetEventBannerData( eventTitle, eventDate, arrivalTitle, arrivalDate );
	}

	public void SetStaminaDisp( int num, int stock, string time )
	{
		m_UnitMask.SetStaminaDisp( num, stock, time );
	}

	/// <summary>
	/// A null argument hides the combo display. Otherwise the display is shown, with zeros and
	/// empty time text outside combo time.
	/// </summary>
	public void SetComboDisp( CorpsEventData data )
	{
		if (data != null) {
			if (data.IsComboTime() == true) {
				m_UnitMask.SetComboData( data.m_ComboNum, data.m_ComboRate, data.GetComboRestTime() );
			} else {
				m_UnitMask.SetComboData( 0, 0, string.Empty );
			}
			m_UnitMask.SetComboDisp( true );
		} else {
			m_UnitMask.SetComboDisp( false );
		}
	}

	public void SetReloadButtonDisp( UnitLayout2.eDISP disp )
	{
		m_UnitMask.SetReloadButtonDisp( disp );
	}

	public void SetRareRaidGauge( int count, int max )
	{
		m_UnitMask.SetRareRaidGauge( count, max );
	}
}
