/*
 * Builds and runs the weapon enhance screen that shows a target weapon on the left and a scrolling
 * list of materials on the right. The constructor registers resource references. InitStart builds
 * every layout unit at once and requests IDLE. After that, ContMain runs once per frame to apply
 * step changes and refresh the currency widgets, and ContDraw and ContOnGUI forward to the screen.
 * Touch callbacks turn touch off and record the pressed button in SelectButtonId and SelectUnitNo,
 * which the caller reads, acts on and clears with ResetButtonInfo before turning touch back on.
 * SetFinish releases the screen and ends the data reference.
 */
using System.Collections.Generic;


///==========================================================================================
/// <summary>
/// 
/// 武器の強化→レベルアップ
/// 
/// </summary>
///==========================================================================================
public class VillageEnhanceWepUpDispMenu
{
	/// <summary>
	/// Panel i shows material list entry i, so SetTargetMatrial needs a list of at most PANEL_MAX
	/// entries.
	/// </summary>
	public const		int			PANEL_MAX		= 10;				// 画面に表示できるアイテムの最大数(スクロールするタイプ)

	/// <summary>
	/// NONE means no press is pending; NUM only counts the values.
	/// </summary>
	public enum eBUTTON
	{
		NONE = 0,
		BACK,
		DECIDE,
		TARGET_WEP_SELECT,
		TARGET_WEP_CHANGE,
		TARGET_WEP_INFO,
		TARGET_MTR_SELECT,
		TARGET_MTR_CHANGE,
		TARGET_MTR_INFO,
		NUM,
	}

	/// <summary>
	/// These names both create the units and look them up again through m_Screen.GetUnit in
	/// SetButtonDisp, so renaming one must keep the two uses in step.
	/// </summary>
	public const		string		UNIT_BASE				= "unit_base";
	public const		string		UNIT_MASK				= "unit_mask";

	public const		string		UNIT_LEFT				= "unit_left";
	public const		string		UNIT_RIGHT				= "unit_right";
	public const		string		UNIT_BACK				= "unit_back";
	public const		string		UNIT_FUNDS				= "unit_funds";
	public const		string		UNIT_MTRL				= "unit_mtrl";
	public const		string		UNIT_STONE				= "unit_stone";
	public const		string		UNIT_PANEL				= "unit_panel";

	//==============================================================================================
	//==============================================================================================
	
	// object
	Render2DManager.eLayer m_DrawLayer;
	/// <summary>
	/// Set in StepInit to one layer above the mask unit, so callers can draw above everything this
	/// screen uses.
	/// </summary>
	Render2DManager.eLayer m_DrawLayerMax;
	Layout2TouchManager m_TouchMgr;
	nsComDisp2DScreen.Disp2DScreen2						m_Screen;
	private DataReferenceItem							m_DataReferenceItem;
	private ComReferenceItemUnitLayout2					m_ComRefItemUnitLayout2;
	private ComEnhanceBaseUnitLayout2 m_UnitBase;		// ベース画像操作
	private ComEnhanceMaskUnitLayout2 m_UnitMask;		// 文字画像操作
	private ComEnhanceTargetLeftUnitLayout2 m_UnitL;	// 最初の武器操作
	private ComEnhanceTargetRightUnitLayout2 m_UnitR;	// 追加の武器操作
	private ComCommDispFundsUnitLayout2 m_UnitFunds;	// 資金ウィジェット
	private ComCommDispStoneUnitLayout2 m_UnitBStone;	// 黒石ウィジェット
	private ComCommDispStoneUnitLayout2 m_UnitMStone;	// 魔法石ウィジェット
	private ComDisp2DSelUnitPanel[] m_PanelList;		// 操作リスト


	//==============================================================================================
	//==============================================================================================
	bool m_Enable = false;
	/// <summary>
	/// Stays -1 when the press did not come from a material panel.
	/// </summary>
	int m_SelectUnitNo = -1;
	/// <summary>
	/// m_Step is the running step and m_StepReq the requested one; a request is only taken at the
	/// start of the next ContMain.
	/// </summary>
	eSTEP m_Step = eSTEP.NONE;
	eSTEP m_StepReq = eSTEP.NONE;
	/// <summary>
	/// Counts frames spent in the current step and restarts whenever ContMain switches steps.
	/// </summary>
	int m_StepCnt = -1;
	eBUTTON m_SelectButtonId = eBUTTON.NONE;

	private enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		IDLE,

		NUM
	};


	public bool Enable
	{
		get { return m_Enable; }
	}

	private eSTEP Step
	{
		get { return m_Step; }
	}
	private eSTEP StepReq
	{
		get { return m_StepReq; }
		set { m_StepReq = value; }
	}
	private int StepCnt
	{
		get { return m_StepCnt; }
		set { m_StepCnt = value; }
	}
	/// <summary>
	/// True while a requested step has not yet been taken by ContMain.
	/// </summary>
	private bool IsStepReq
	{
		get { return (Step != StepReq); }
	}
	private bool IsFirstStep
	{
		get { return (m_StepCnt == 0); }
	}
	public string StepMsg
	{
		get { return m_Step.ToString(); }
	}

	// タッチ可能フラグ
	public bool TouchEnable
	{
		// Reads false once StepExit or ContChangeScene has dropped the screen; setting it then has
		// no effect.
		get
		{
			if (m_Screen != null) {
				return m_Screen.TouchEnable;
			}
			return false;
		}
		set
		{
			if (m_Screen != null) {
				m_Screen.SetTouchCheck(value);
			}
		}
	}
	public bool DispEnable
	{
		get
		{
			if (m_Screen != null) {
				return m_Screen.IsDisp();
			}
			return false;
		}
		set
		{
			if (m_Screen != null) {
				m_Screen.SetDisp(value);
			}
		}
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
		get { return m_DrawLayer; }
	}
	public Render2DManager.eLayer DrawLayerMax
	{
		get { return m_DrawLayerMax; }
	}

	//==============================================================================================
	//==============================================================================================
	// 全部持たなくていいからnameだけで対処
	static Dictionary<string, int> ic;
	static Dictionary<string, int> ie;
	/// <summary>
	/// Hands the same reference collector to the static hook of each layout class this screen
	/// creates, so their resources are counted under this screen.
	/// </summary>
	static public void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComEnhanceBaseUnitLayout2.SetDataReferenceItem(data);
		ComEnhanceMaskUnitLayout2.SetDataReferenceItem(data);
		ComEnhanceMaskUnitLayout2.SetDataReferenceItem(data);
		ComEnhanceTargetLeftUnitLayout2.SetDataReferenceItem(data);
		ComEnhanceTargetRightUnitLayout2.SetDataReferenceItem(data);
		ComDisp2DSelUnitPanel.SetDataReferenceItem(data);
		ComCommDispStoneUnitLayout2.SetDataReferenceItem(data);
		ComCommDispFundsUnitLayout2.SetDataReferenceItem(data);
	}


	//==============================================================================================
	//==============================================================================================
	public VillageEnhanceWepUpDispMenu(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		// The object's default ToString, the type name, labels the reference collector; AddRefItem
		// at the end starts referencing resources before InitStart builds anything.
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;

		// 2Dレンダリング用
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);

		// 参照を集める部分
		m_ComRefItemUnitLayout2 = new ComReferenceItemUnitLayout2(ToString());
		m_DataReferenceItem = m_ComRefItemUnitLayout2.DataReferenceItem;
		SetDataReferenceItem(m_ComRefItemUnitLayout2);

		// リソース参照を開始する
		m_ComRefItemUnitLayout2.AddRefItem();
	}
	/// <summary>
	/// Drops every reference without calling Release or EndReference; afterwards ContMain, ContDraw
	/// and ContOnGUI skip all screen work because m_Screen is null.
	/// </summary>
	public void ContChangeScene()
	{
		m_ComRefItemUnitLayout2 = null;
		m_DataReferenceItem = null;

		//--------------------------------------
		// 操作部分
		m_PanelList = null;
		m_UnitL = null;			
		m_UnitR = null;
		m_UnitMStone = null;
		m_UnitBStone = null;		
		m_UnitFunds = null;		

		m_UnitMask = null;	
		m_UnitBase = null;
		m_Screen = null;

		m_TouchMgr = null;
	}
	//==============================================================================================
	public void ContMain()
	{
		// The counter restarts at -1 so that the AddCount below brings it to its first value on
		// the first frame of the new step.
		if (m_Step != m_StepReq) {
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);

		switch (m_Step) {
		case eSTEP.INIT:	StepInit();		break;
		case eSTEP.EXIT:	StepExit();		break;
		case eSTEP.IDLE:	StepIdle();		break;
		}

		// The widgets exist only after StepInit, so InitStart must run before ContMain while the
		// screen exists. Funds and stones are read from ComUser every frame, so they follow any
		// spend without an explicit refresh.
		if (m_Screen != null) {
			m_UnitFunds.SetNum(ComUser.MoneyRest, false);
			m_UnitMStone.SetNum(ComUser.MagStoneRest, false);
			m_UnitBStone.SetNum(ComUser.BlackStoneRest, false);
			m_Screen.Update(AppEnv.GetFrameSec(), false, false);
		}
	}
	//==============================================================================================
	public void ContDraw()
	{
		if (m_Screen != null) {
			m_Screen.Draw(false);
		}
	}
	//==============================================================================================
	public void ContOnGUI()
	{
		if (m_Screen != null) {
			m_Screen.OnGUI();
		}
	}




	//==============================================================================================
	//==============================================================================================
	// 開始と終了
	public void InitStart()
	{
		// Guarded by Enable, so a second call while the screen is built does nothing. StepInit
		// runs at once, not on the next frame, and it requests IDLE, which ContMain takes on its
		// next call.
		if (!Enable) {
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;

			StepInit();
		}
	}
	/// <summary>
	/// Runs StepExit at once. Because StepExit resets both step fields to NONE, later ContMain
	/// calls run no step and skip the screen block.
	/// </summary>
	public void SetFinish()
	{
		if (Enable) {
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;

			StepExit();
		}
	}

	/// <summary>
	/// The build order sets the layering. The base goes on m_DrawLayer and the mask one above it.
	/// The back button and currency widgets use the mask layer, the left and right units use the
	/// base layer, and the panels use the right unit's layer. Touch is turned off here and is not
	/// turned back on inside this class.
	/// </summary>
	void StepInit()
	{
		// データの参照を開始する
		DataReferenceCounter.StartReference(m_DataReferenceItem);

		// 操作をロック
		m_Screen.SetTouchCheck(false);

		//------------------------
		// 背景
		m_UnitBase = new ComEnhanceBaseUnitLayout2(true, m_Screen);
		m_UnitBase.CreateUnit(UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton);
		if (m_UnitBase.Enable) {
			m_UnitBase.ResetDisp(ComEnhanceBaseUnitLayout2.eDispType.ENHANCE_UP);
		}
		// 文字
		m_UnitMask = new ComEnhanceMaskUnitLayout2(true, m_Screen);
		m_UnitMask.CreateUnit(UNIT_MASK, -1, m_DrawLayer+1, true, m_TouchMgr, CallbackMenuButton);
		if (m_UnitMask.Enable) {
			// リターンボタン
			ComCommBtnBackUnitLayout2 ut_rtn = new ComCommBtnBackUnitLayout2(true, m_Screen);
			ut_rtn.CreateUnit(UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if (ut_rtn.Enable) {
				// Each child is positioned by the anchor name given to AddToUnit, not by its own
				// unit name. For example, the funds widget goes to atp_mtrl and the magic stone
				// widget to atp_funds.
				ut_rtn.AddToUnit(m_UnitMask, "atp_back");
			}
			// お金
			m_UnitFunds = new ComCommDispFundsUnitLayout2(true, m_Screen);
			m_UnitFunds.CreateUnit(UNIT_FUNDS, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if (m_UnitFunds.Enable) {
				m_UnitFunds.SetPlusDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				m_UnitFunds.SetNum(0, false);
				m_UnitFunds.AddToUnit(m_UnitMask, "atp_mtrl");
			}

			// 魔法石
			m_UnitMStone = new ComCommDispStoneUnitLayout2(true, m_Screen);
			m_UnitMStone.CreateUnit(UNIT_STONE, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if (m_UnitMStone.Enable) {
				m_UnitMStone.SetIconType(ComCommDispStoneUnitLayout2.eIconType.STONE);
				m_UnitMStone.SetPlusDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				m_UnitMStone.SetNum(0, false);
				m_UnitMStone.AddToUnit(m_UnitMask, "atp_funds");
			}
			// 黒石
			m_UnitBStone = new ComCommDispStoneUnitLayout2(true, m_Screen);
			m_UnitBStone.CreateUnit(UNIT_MTRL, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if (m_UnitBStone.Enable) {
				m_UnitBStone.SetIconType(ComCommDispStoneUnitLayout2.eIconType.BLACK);
				m_UnitBStone.SetPlusDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				m_UnitBStone.SetNum(0, false);
				m_UnitBStone.AddToUnit(m_UnitMask, "atp_stone");
			}

			// 武器偏
			// 最初の武器左側
			m_UnitL = new ComEnhanceTargetLeftUnitLayout2( true, m_Screen );
			m_UnitL.CreateUnit( UNIT_LEFT, -1, m_UnitBase.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
			if( m_UnitL.Enable ){
				m_UnitL.ResetDisp( ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_UP );
				m_UnitL.AddToUnit( m_UnitBase, "atp_taret_left" );
			}

			// 最初の武器右側
			m_UnitR = new ComEnhanceTargetRightUnitLayout2( true, m_Screen );
			m_UnitR.CreateUnit( UNIT_RIGHT, -1, m_UnitBase.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
			if( m_UnitR.Enable ){
				m_UnitR.ResetDisp( ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_UP );
				m_UnitR.AddToUnit( m_UnitBase, "atp_taret_right" );
			}

			// リストを情報表示に差し替える
			m_UnitMask.ResetDisp( ComEnhanceMaskUnitLayout2.eDispType.ENHANCE_UP );
		}

		//------------------------
		// 入手済み武器のリスト
		m_PanelList = new ComDisp2DSelUnitPanel[PANEL_MAX];
		// Builds unit_panel0 to unit_panel9, because string plus int concatenates (unit_panel + 3
		// gives unit_panel3). Only enabled panels join the scr_list_r scroll list.
		for (int i = 0; i < PANEL_MAX; i++) {
			string name = UNIT_PANEL + i;
			m_PanelList[i] = new ComDisp2DSelUnitPanel();
			m_PanelList[i].InitStart(name, i, m_UnitR.DrawLayer, true, m_TouchMgr, CallbackPanelButton);
			if (m_PanelList[i].Enable) {
				m_PanelList[i].SelectStateDispFg = false;
				m_Screen.CreateUnit(name, m_PanelList[i].Unit);
				m_Screen.AddScrollUnit("scr_list_r", name, false);
			}
		}
		// Lays the list out top to bottom to fit; SetTargetMatrial repeats this after filling
		// panels.
		m_Screen.SortScrollUnit("scr_list_r", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);

		// Example: if the mask sits on layer 5, DrawLayerMax is 6.
		m_DrawLayerMax = (Render2DManager.eLayer)((int)m_UnitMask.DrawLayer + 1);
		m_Enable = true;
		StepReq = eSTEP.IDLE;
	}
	void StepExit()
	{
		if (m_Screen != null) {
			// Release comes before nulling so the screen frees its units; EndReference below
			// closes the StartReference made in StepInit.
			m_Screen.Release();
			m_Screen = null;
		}
		m_PanelList = null;
		m_UnitL = null;			
		m_UnitR = null;
		m_UnitMStone = null;
		m_UnitBStone = null;		
		m_UnitFunds = null;		
		m_UnitMask = null;		

		m_Step	= eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;

		m_Enable = false;

		// データ参照を終了する
		DataReferenceCounter.EndReference(m_DataReferenceItem);
	}
	/// <summary>
	/// Nothing runs per frame in IDLE; the touch callbacks and the public setters do all the work.
	/// </summary>
	void StepIdle()
	{
	}

	//--------------------------------------------------------------------------------------
	void CallbackMenuButton(Layout2TouchInfo info)
	{
		// Touch goes off on every press, so a second tap cannot overwrite the recorded button
		// before the caller handles it. An ID not listed below leaves touch off with nothing
		// recorded.
		TouchEnable = false;
		switch (info.ID) {
		case "comm_btn_back": {
			SetButtonInfo(eBUTTON.BACK, -1);
			break;
		}
		case "btn_up": {
			SetButtonInfo(eBUTTON.DECIDE, -1);
			break;
		}
		case "btn_first_sel": {
			SetButtonInfo(eBUTTON.TARGET_WEP_SELECT, -1);
			break;
		}
		case "btn_dtl_change": {
			SetButtonInfo(eBUTTON.TARGET_WEP_CHANGE, -1);
			break;
		}
		case "btn_dtl_info": {
			SetButtonInfo(eBUTTON.TARGET_WEP_INFO, -1);
			break;
		}
		case "btn_first_sel_r": {
			SetButtonInfo(eBUTTON.TARGET_MTR_SELECT, -1);
			break;
		}
		case "btn_sold2": {
			SetButtonInfo(eBUTTON.TARGET_MTR_CHANGE, -1);
			break;
		}
		}
	}
	//--------------------------------------------------------------------------------------
	void CallbackPanelButton(Layout2TouchInfo info)
	{
		// A body tap and any unlisted ID turn touch straight back on, because they record nothing.
		// Only the info button records a press, and it stores the panel's number as SelectUnitNo.
		TouchEnable = false;
		switch (info.ID) {
		case "unit_body": {
			// ほんとはDrawだけなのにタッチしないといけない
			TouchEnable = true;
			break;
		}
		case "unit_info": {
			SetButtonInfo(eBUTTON.TARGET_MTR_INFO, info.No);
			break;
		}
		default: {
			TouchEnable = true;
			break;
		}
		}
	}

	//--------------------------------------------------------------------------------------
	void SetButtonInfo(eBUTTON id, int unitNo = -2)
	{
		// The default unitNo of -2 keeps the stored unit number; -1 or more replaces it, so every
		// call here that passes -1 also clears it.
		m_SelectButtonId = id;
		// いらないかもしれないけど
		if (unitNo >= -1) {
			m_SelectUnitNo = unitNo;
		}
	}
	/// <summary>
	/// The caller clears the press after handling it, so the same button is not handled twice.
	/// </summary>
	public void ResetButtonInfo()
	{
		SetButtonInfo(eBUTTON.NONE, -1);
	}
	/// <summary>
	/// Each case looks the unit up by name on the screen, so m_Screen must still exist. NONE,
	/// TARGET_MTR_INFO and NUM match no case and change nothing.
	/// </summary>
	public void SetButtonDisp(eBUTTON id, int no, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		switch (id) {
		case eBUTTON.BACK:					m_Screen.GetUnit(UNIT_BACK).SetButtonEventDisp("comm_btn_back", disp);	break;
		case eBUTTON.DECIDE:				m_Screen.GetUnit(UNIT_MASK).SetButtonEventDisp("btn_up", disp);			break;
		case eBUTTON.TARGET_WEP_SELECT:		m_Screen.GetUnit(UNIT_LEFT).SetButtonEventDisp("btn_first_sel", disp);	break;
		case eBUTTON.TARGET_WEP_CHANGE:		m_Screen.GetUnit(UNIT_LEFT).SetButtonEventDisp("btn_dtl_change", disp);	break;
		case eBUTTON.TARGET_WEP_INFO:		m_Screen.GetUnit(UNIT_LEFT).SetButtonEventDisp("btn_dtl_info", disp);	break;
		case eBUTTON.TARGET_MTR_SELECT:		m_Screen.GetUnit(UNIT_RIGHT).SetButtonEventDisp("btn_first_sel_r", disp);	break;
		case eBUTTON.TARGET_MTR_CHANGE:		m_Screen.GetUnit(UNIT_MASK).SetButtonEventDisp("btn_sold2", disp);		break;
		}
	}
	/// <summary>
	/// Forwards with -1 as the number, which no case reads.
	/// </summary>
	public void SetButtonDisp(eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		SetButtonDisp(id, -1, disp);
	}



	//--------------------------------------------------------------------------------------
	// 武器関連
	public void SetTargetWeapon(ComSortUnitData data, bool updateFg)
	{
		// A null weapon resets both sides and hides the material change button; otherwise the left
		// unit gets the current stats, the level-up deltas and the rank-up deltas.
		if (data != null) {
			string skillDesc = string.Empty;
			int addlv = data.m_UpWepLv;
			if (addlv != 0) {
				addlv += data.m_WepLvNow;
			}

			// The shown rank gain is capped at the weapon's maximum rank, e.g. a rank-up value of
			// 7 with a maximum of 5 shows 5.
			int rankAddlv = data.m_RankUpWepLv;
			if (rankAddlv > data.m_WepRankMax) {
				rankAddlv = data.m_WepRankMax;
			}

			// 武器パラメータ
			m_UnitL.SetWeapon(ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_UP);
			m_UnitL.SetWeaponData(
				data.m_WepName,
				data.m_WepLvNow,
				data.m_WepCost,
				data.m_WepVtl,
				data.m_WepAtk,
				data.m_WepDef,
				data.m_WepRec,
				data.m_WepRankNow,
				rankAddlv
			);

			m_UnitL.SetLevelupData(
				data.m_UpWepLv,
				data.m_UpWepCost,
				data.m_UpWepVtl,
				data.m_UpWepAtk,
				data.m_UpWepDef,
				data.m_UpWepRec
			);

			m_UnitL.SetRankupData(
				data.m_RankUpWepLv,
				data.m_RankUpWepCost,
				data.m_RankUpWepVtl,
				data.m_RankUpWepAtk,
				data.m_RankUpWepDef,
				data.m_RankUpWepRec
			);

			m_UnitL.SetWepKind((ComEnhanceTargetLeftUnitLayout2.eWepKindId)data.m_WepKind);
			m_UnitL.SetWepRarity(data.m_WepRare);

			// スキル
			if (data.m_SkillLevelUp[0] == 0) {
				// For each of the three skill slots, the second description is used when a
				// level-up is pending (m_SkillLevelUp not 0) and the plain one otherwise, with
				// newlines removed. The skill arrays need at least three entries.
				skillDesc = data.m_SkillDesc[0].Replace("\n", string.Empty);
			}
			else {
				skillDesc = data.m_SkillDesc2[0].Replace("\n", string.Empty);
			}
			m_UnitL.SetSkillData(
				ComEnhanceTargetLeftUnitLayout2.eSkillId.ORIGINAL,
				data.m_SkillName[0],
				data.m_SkillLevel[0],
				data.m_SkillLevelUp[0],
				data.m_SkillImgNo[0],
				skillDesc,
				data.m_SkillLevelUpProb[0]
			);
			if (data.m_SkillLevelUp[1] == 0) {
				skillDesc = data.m_SkillDesc[1].Replace("\n", string.Empty);
			}
			else {
				skillDesc = data.m_SkillDesc2[1].Replace("\n", string.Empty);
			}
			m_UnitL.SetSkillData(
				ComEnhanceTargetLeftUnitLayout2.eSkillId.FREE1,
				data.m_SkillName[1],
				data.m_SkillLevel[1],
				data.m_SkillLevelUp[1],
				data.m_SkillImgNo[1],
				skillDesc,
				data.m_SkillLevelUpProb[1]
			);
			if (data.m_SkillLevelUp[2] == 0) {
				skillDesc = data.m_SkillDesc[2].Replace("\n", string.Empty);
			}
			else {
				skillDesc = data.m_SkillDesc2[2].Replace("\n", string.Empty);
			}
			m_UnitL.SetSkillData(
				ComEnhanceTargetLeftUnitLayout2.eSkillId.FREE2,
				data.m_SkillName[2],
				data.m_SkillLevel[2],
				data.m_SkillLevelUp[2],
				data.m_SkillImgNo[2],
				skillDesc,
				data.m_SkillLevelUpProb[2]
			);

			m_UnitL.SetExpBar(data.m_WepExpPer);

			// ステータス表示が更新された場合
			if (!updateFg) {
				// 武器が選択されたことで、右側には初期選択画面が表示されるので、
				// ここでセットしてしまいます
				m_UnitR.SetFirstSelect(ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_UP);
				// Runs only when updateFg is false, that is, on a fresh weapon choice. The right
				// side goes back to its first-select view, so the select button is shown and the
				// change button hidden. A refresh with updateFg true leaves the right side as it
				// is.
				SetButtonDisp(eBUTTON.TARGET_MTR_SELECT, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				SetButtonDisp(eBUTTON.TARGET_MTR_CHANGE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}
		else {
			m_UnitL.ResetDisp(ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_UP);
			m_UnitR.ResetDisp(ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_UP);
			SetButtonDisp(eBUTTON.TARGET_MTR_CHANGE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}
	public void SetTargetAegis(UvData_And_Texture uvData, bool must)
	{
		m_UnitL.SetAegisImage(uvData, must);
	}
	/// <summary>
	/// With fg set, only the fraction above a whole number is kept, because the int cast truncates:
	/// 2.35 becomes 0.35 and exactly 2.0 becomes 0. Values up to 1.0 pass unchanged.
	/// </summary>
	public void SetTargetExpBar(float per, bool fg)
	{
		if (fg && per > 1.0f) {
			per -= (int)per;
		}
		m_UnitL.SetExpBar(per);
	}

	// 進化素材リスト
	public void SetTargetMatrial(ComSortUnitData[] list, int num)
	{
		// Every panel is hidden first, so panels whose list entry is empty stay hidden.
		for (int i = 0; i < m_PanelList.Length; i++) {
			// 非表示
			m_PanelList[i].RootView.SetDisp(false);
		}
		
		// Counts the panels shown; it decides below whether Decide can be pressed.
		int cnt = 0;
		if (list != null) {
			ComSortUnitData data = new ComSortUnitData();
			for (int i = 0; i < list.Length; i++)
			{
				// ないブロック
				if ( list[i] == null || list[i].DataType == ComSortData.eDataType.NONE )
				{
					// Null entries and entries of type NONE leave a gap: panel indexes follow list
					// indexes and are not packed.
					continue;
				}

				// スキルと最大レベルを引き継げるように
				data.SetData(list[i]);
				// ListNo keeps the entry's index in the caller's list, so a panel's number matches
				// its list slot.
				data.ListNo = i;
				if (list[i] != null) {
					data.m_FilterData = list[i].m_FilterData;
					data.m_FilterLvMax = list[i].m_FilterLvMax;
					data.m_FilterOrg = list[i].m_FilterOrg;
					data.m_FilterLock = list[i].m_FilterLock;
					data.m_FilterEvo = list[i].m_FilterEvo;
					data.m_FilterSkillMatch = list[i].m_FilterSkillMatch;
					data.m_FilterSameSkill = list[i].m_FilterSameSkill;
					data.m_FilterSameWepGroup = list[i].m_FilterSameWepGroup;
					data.m_OrgSkillSelDispFg = list[i].m_OrgSkillSelDispFg;
					data.m_ForSoldFg = list[i].m_ForSoldFg;
					data.m_EvoItemUse = list[i].m_EvoItemUse;
				}
				// The same ComSortUnitData object is refilled for every entry and passed to each
				// panel's SetData.
				m_PanelList[i].SetData(data, false, true);
				// 追加削除ボタンの絵は非表示
				m_PanelList[i].SetCountAddButtonDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				m_PanelList[i].SetCountSubButtonDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

				// 表示
				m_PanelList[i].RootView.SetDisp(true);
				cnt++;
			}

		}
		// Example: a list of null, A, an entry of type NONE, B shows panels 1 and 3 and gives cnt
		// 2, which enables Decide and the change button. An all-empty list gives cnt 0 and greys
		// Decide out.
		if (cnt > 0) {
			// 右メインに武器画像を表示
			m_UnitR.SetWeapon(ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_UP);
			// 決定できなかったのをできるようにする
			SetButtonDisp(eBUTTON.DECIDE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetButtonDisp(eBUTTON.TARGET_MTR_CHANGE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

			// Re-sorted because the set of visible panels has changed.
			m_Screen.SortScrollUnit("scr_list_r", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
		}
		else {
			SetButtonDisp(eBUTTON.DECIDE, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
		}

	}

	//--------------------------------------------------------------------------------------
	public void SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		// Only the base and mask roots are set; the panels are not touched here.
		m_UnitBase.SetRootViewDisp(disp);
		m_UnitMask.SetRootViewDisp(disp);
	}
}
