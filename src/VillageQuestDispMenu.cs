// ---------------------------------------------------------------------
//
// VillageQuestDispMenu.cs
//
// 説明 ： 村クエスト一覧の管理クラス
//
// ---------------------------------------------------------------------

using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// 村クエスト一覧の管理クラス
/// </summary>
public class VillageQuestDispMenu
{
	// 定数
	public const	int INVISIBLE_REST_DAY = 90;									// 日にちを表示しない日数
	/// <summary>
	/// StepInit builds exactly this many group panels, and StepGroupListOnAnime,
	/// SetGroupListNewMarkUpdate and the date refresh in ContMain index m_UnitGroupPanel by group
	/// list index. A group list passed to SetGroupList must therefore have at most 50 entries.
	/// </summary>
	public const	int UNIT_GROUP_MAX = 50;											// グループユニット最大数
	/// <summary>
	/// Quest panels are indexed by quest list index in StepQuestListOnAnime and the tutorial
	/// helpers, so a quest list passed to SetQuestList must have at most 50 entries.
	/// </summary>
	public const	int UNIT_QUEST_MAX = 50;											// クエストユニット最大数
	/// <summary>
	/// Box image used in StepQuestListOnAnime when a quest has drop slots but only some of them
	/// have m_DropFg set.
	/// </summary>
	public	const	int COMP_BONUS_IMAGE_NO = 55;										// コンプボーナスの宝箱番号

	/// <summary>
	/// Passed as unit ids to CreateUnit in StepInit.
	/// </summary>
	public const	string	UNIT_BASE			= "unit_base";		// ユニットファイル名
	public const	string	UNIT_SCROLL			= "unit_scroll";	// ユニットファイル名
	public const	string	UNIT_MASK			= "unit_mask";		// ユニットファイル名
	/// <summary>
	/// UNIT_GROUP and UNIT_QUEST are prefixes, not whole ids. StepInit appends the panel index,
	/// giving ids such as "unit_group,3". SetQuestListDisp rebuilds the same format to look quest
	/// panels up on the screen.
	/// </summary>
	public const	string	UNIT_GROUP			= "unit_group";		// ユニットファイル名
	public const	string	UNIT_QUEST			= "unit_quest";		// ユニットファイル名

	/// <summary>
	/// ContMain dispatches on these values. Each animation step ends by requesting IDLE, except the
	/// group list opening, which requests GROUP_SELECT. NONE and NUM have no handler, so ContMain
	/// runs no step code for them.
	/// </summary>
	public	enum eSTEP				// シーンリクエスト
	{
		NONE = 0,			// なし
		INIT,				// 初期化
		EXIT,				// 終了

		IDLE,				// 待機
		GROUP_SELECT,		// グループ選択
		ANIME_ALL_LIST_OFF,				// グループ一覧閉じるアニメ
		ANIME_GROUP_LIST_ON,			// グループ一覧開くアニメ
		ANIME_GROUP_SELECT,				// グループ一覧選択アニメ
		ANIME_QUEST_LIST_ON,			// クエスト一覧開くアニメ
		ANIME_QUEST_LIST_OFF,			// クエスト一覧閉じるアニメ

		NUM,
	};

	/// <summary>
	/// Values reported to the owning scene through SelectButtonId. TAB1 to TAB3 also serve as the
	/// tab argument of SetGroupList and decide which panel details are shown.
	/// </summary>
	public enum eBUTTON
	{
		NONE = 0,
		BACK,
		PLUS_STAMINA,
		PLUS_MTRL,
		PLUS_FUNDS,
		PLUS_STONE,
		TAB1,
		TAB2,
		TAB3,
		CORPS,
		GROUP_UNIT,
		GROUP_BACK,
		QUEST_UNIT,

		NUM,
	}

	// 変数
	private	int						m_StepCnt = -1;
	/// <summary>
	/// Sub-phase inside an animation step. Each animation step sets it on its first frame and then
	/// uses it to wait for one scroll animation before starting the next.
	/// </summary>
	private	int						m_StepSub = -1;
	/// <summary>
	/// m_Step is the step being run and m_StepReq is the requested one. Callbacks and public
	/// setters only write m_StepReq, so a request takes effect at the start of the next ContMain.
	/// </summary>
	private	eSTEP					m_Step   = eSTEP.NONE;
	private	eSTEP					m_StepReq = eSTEP.NONE;
	private	Render2DManager.eLayer	m_DrawLayer;
	private	Render2DManager.eLayer	m_DrawLayerMax;
	private	Layout2TouchManager		m_TouchMgr;
	/// <summary>
	/// Result read by the owning scene. It stays NONE (unit number -1) while an animation runs,
	/// because tab and close presses go through the delayed pair below instead.
	/// </summary>
	private	eBUTTON					m_SelectButtonId;
	private	int						m_SelectUnitNo = -1;
	private	Disp2DScreen2			m_Screen;
	private	ComQuestMainBaseUnitLayout2			m_UnitBase;
	private	ComQuestMainBase2UnitLayout2		m_UnitBase2;
	private	ComQuestMainMaskUnitLayout2			m_UnitMask;
	/// <summary>
	/// One panel per possible list entry. Panel i always shows entry i of m_GroupList or
	/// m_QuestList.
	/// </summary>
	private	ComQuestMainGroupPanelUnitLayout2[]	m_UnitGroupPanel;
	private	ComQuestMainQuestPanelUnitLayout2[]	m_UnitQuestPanel;

	private ComCommDispFundsUnitLayout2		m_UnitFunds;
	private ComCommDispMaterialUnitLayout2	m_UnitMtrl;
	private ComCommDispStoneUnitLayout2		m_UnitStone;

	/// <summary>
	/// Supplied by the owning scene through SetGroupList and SetQuestList. These arrays are kept as
	/// references, not copied, and are read again in ContMain and the NEW-mark update methods.
	/// </summary>
	private VillageSoloGroupInfo[]		m_GroupList;
	private VillageSoloQuestInfo[]		m_QuestList;

	private bool			m_Enable				= false;
	/// <summary>
	/// Index of the opened group, or -1 while only the group list is shown. SetGroupNo sets it, and
	/// the list-closing steps reset it to -1 once their animation is over.
	/// </summary>
	private int				m_SelectGroupNo			= -1;
	private ComShop.eTabType	m_ShopType				= ComShop.eTabType.ENERGY;
	/// <summary>
	/// Frame count of the NEW mark animation, read from group panel 0 in StepInit. While it is
	/// still -1, SetNewMarkAnimeSync does nothing.
	/// </summary>
	private int				m_NewMarkFrameNum		= -1;
	private int				m_NewMarkFrameNo		= -1;

	/// <summary>
	/// Tab whose group list is loaded, set by SetGroupList. ContMain rewrites the group dates only
	/// while this is TAB2.
	/// </summary>
	private eBUTTON			m_SelectTabId;
	/// <summary>
	/// Button held back until an animation finishes. CopyDelayButtonInfo moves it into the reported
	/// pair, and StepGroupSelect and StepGroupListOnAnime also read it to know the active tab.
	/// </summary>
	private eBUTTON			m_DelaySelectButtonId;
	private int				m_DelaySelectUnitNo		= -1;

	private float			m_BackGroupUnitPosY		= 0;		// 戻る時の群の一覧の位置
	private float			m_NextGroupUnitPosY		= 0;		// 次への時の群の一覧の位置
	private	float			m_QuestScrollPosY		= 0;		// クエスト一覧開く時の位置

	/// <summary>
	/// When set, each animation step jumps to its end state on its first frame and requests the
	/// next step at once.
	/// </summary>
	private bool			m_AnimeSkipFg			= false;	// アニメスキップフラグ

	private bool			m_TutoFg				= false;	// チュートリアル中フラグ
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public VillageQuestDispMenu(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		// The screen is created here, but no unit exists until StepInit runs, so InitStart must
		// come before any setter that touches panels or base units.
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;
		m_Screen = new Disp2DScreen2(touchMgr);
	}

	// システム参照用プロパティ
	public bool	Enable{ get{return m_Enable;} }			// 有効かどうか
	private bool	IsStepReq{ get{ return m_Step != m_StepReq;} }		// ステップ切り替えが要求されているか
	private bool	IsFirstStep{ get{ return m_StepCnt == 0;} }			// ステップが最初か
    public string StepMsg{ get{ return m_Step.ToString();} }	// ステップデバック

	// 制御用プロパティ
	public bool		TouchEnable {			// タッチ有効
		// After ContChangeScene or SetFinish has cleared m_Screen, reads return false and writes
		// are ignored.
		get{ return (m_Screen != null)?m_Screen.TouchEnable:false;}
		set{ if(m_Screen != null){m_Screen.SetTouchCheck(value);}}
	}
	public bool		DispEnable {			// 表示状態
		get{ return (m_Screen != null)?m_Screen.IsDisp():false;}
		set{ if(m_Screen != null){m_Screen.SetDisp(value);}}
	}
	/// <summary>
	/// Writable so the owning scene can clear the result once it has acted on it. ResetButtonInfo
	/// does the same for both the button and the unit number.
	/// </summary>
	public eBUTTON	SelectButtonId{ get{return m_SelectButtonId;} set{ m_SelectButtonId = value;}}
	public int		SelectUnitNo{ get{return m_SelectUnitNo;} set{ m_SelectUnitNo = value;}}
	public Render2DManager.eLayer	DrawLayer{ get{return m_DrawLayer;}}
	public Render2DManager.eLayer	DrawLayerMax{ get{return m_DrawLayerMax;}}
	/// <summary>
	/// True only in IDLE. GROUP_SELECT moves to IDLE after one frame, so a caller polling this sees
	/// the end of an animation at most one frame later.
	/// </summary>
	public bool		IsAnimeEnd{get{return m_Step==eSTEP.IDLE;}}
	public bool		AnimeSkipFg{get{return m_AnimeSkipFg;} set{m_AnimeSkipFg=value;}}
	public bool		TutoFg{get{return m_TutoFg;} set{m_TutoFg=value;}}

	/// <summary>
	/// 参照用データ設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// 静的データの初期化
		ComQuestMainBaseUnitLayout2.SetDataReferenceItem(data);
		// Each of the nine layout classes that StepInit instantiates receives the same reference
		// data. The method is static, so it can be called before any instance exists.
		ComQuestMainBase2UnitLayout2.SetDataReferenceItem(data);
		ComQuestMainMaskUnitLayout2.SetDataReferenceItem(data);
		ComQuestMainGroupPanelUnitLayout2.SetDataReferenceItem(data);
		ComQuestMainQuestPanelUnitLayout2.SetDataReferenceItem(data);
		ComCommBtnBackUnitLayout2.SetDataReferenceItem(data);
		ComCommDispStoneUnitLayout2.SetDataReferenceItem(data);
		ComCommDispFundsUnitLayout2.SetDataReferenceItem(data);
		ComCommDispMaterialUnitLayout2.SetDataReferenceItem(data);
	}

	/// <summary>
	/// シーン切り替え直後リクエスト
	/// </summary>
	public void ContChangeScene()
	{
		// This drops only references and does not call Release on the screen. StepExit is the path
		// that releases it.
		m_GroupList	= null;
		// m_Enable and the step fields are left unchanged here, so InitStart remains a no-op until
		// SetFinish runs. ContMain, ContDraw and ContOnGUI do nothing while m_Screen is null.
		m_QuestList	= null;
		m_UnitStone	= null;
		m_UnitMtrl	= null;
		m_UnitFunds	= null;
		m_UnitQuestPanel	= null;
		m_UnitGroupPanel	= null;
		m_UnitMask			= null;
		m_UnitBase2			= null;
		m_UnitBase			= null;
		m_TouchMgr	= null;
		m_Screen	= null;
	}

	/// <summary>
	/// メイン処理
	/// </summary>
	public void ContMain()
	{
		// A step requested during the previous frame starts here. For example, a tab press sets
		// m_StepReq to ANIME_ALL_LIST_OFF in the touch callback. The next call switches m_Step,
		// and the count goes from -1 to 0, so the close animation's first-frame setup runs in this
		// same call.
		if (m_Step != m_StepReq) {
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);
		switch(m_Step){
		case eSTEP.INIT:				StepInit();						break;
		case eSTEP.EXIT:				StepExit();						break;
		case eSTEP.IDLE:				StepIdle();						break;
		case eSTEP.GROUP_SELECT:		StepGroupSelect();				break;
		case eSTEP.ANIME_ALL_LIST_OFF:	StepAllListOffAnime();			break;
		case eSTEP.ANIME_GROUP_LIST_ON:	StepGroupListOnAnime();			break;
		case eSTEP.ANIME_GROUP_SELECT:	StepGroupSelectAnime();			break;
		case eSTEP.ANIME_QUEST_LIST_ON:	StepQuestListOnAnime();			break;
		case eSTEP.ANIME_QUEST_LIST_OFF:StepQuestListOffAnime();		break;
		}

		// Once the step logic has run, per-frame display refreshes follow, and the screen update
		// comes last so that it sees this frame's changes.
		if (m_Screen != null) {
			// グループの更新有りならヘッダ日付
			if(m_GroupList != null && m_SelectTabId == eBUTTON.TAB2){
				// 表示処理
				long now = ComUpdate.Instance.GetServerClockLong();
				string timeStr = ComMessage.GetText(ComMessage.eMesData.COMMON, 731);
				for (int i = 0; i < m_GroupList.Length; i++) {
					// 更新日時処理
					long time = UtilClock.ConvDateTime(m_GroupList[i].m_QuestEndTime, 0);
					// INVISIBLE_REST_DAY is passed as the day limit. When the call returns null,
					// the colour wrapping is skipped and null goes to SetDate.
					string dateStr = ComRestDateTime.GetDateTimeToRestDateTime2(time, INVISIBLE_REST_DAY);
					if (dateStr != null) {
						// 今かどうか
						if (time > now) {
							dateStr = "<color=#000000>"+timeStr+dateStr+"</color>";
						}
						else {
							dateStr = "<color=#f00000>"+timeStr+dateStr+"</color>";
						}
					}
					// ユニット表示
					m_UnitGroupPanel[i].SetDate(dateStr, UnitLayout2.eDISP.NONE);
				}
			}

			// ユニットリソース
			if (m_UnitFunds != null) {
				// Resource counts are read from ComUser every frame. Each unit is null-checked
				// because StepInit creates these only when the mask unit was enabled.
				m_UnitFunds.SetNum(ComUser.MoneyRest, false);
			}
			if (m_UnitMtrl != null) {
				m_UnitMtrl.SetNum(ComUser.MaterialRest, false);
			}
			if (m_UnitStone != null) {
				m_UnitStone.SetNum(ComUser.MagStoneRest, false);
			}

			// This advances scroll animations by the frame time. The IsGroupScrollAnimeEnd and
			// IsQuestScrollAnimeEnd polls in the animation steps depend on these updates.
			m_Screen.Update(AppEnv.GetFrameSec());
		}
	}

	/// <summary>
	/// 描画処理
	/// </summary>
	public void ContDraw() {
		// Drawing and OnGUI both do nothing once the screen has been released or dropped.
		if (m_Screen != null) {
			m_Screen.Draw();
		}
	}

	public void ContOnGUI() {
		if (m_Screen != null) {
			m_Screen.OnGUI();
		}
	}

	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart()
	{
		// Init and finish run their step at once rather than waiting for ContMain. The Enable
		// guard makes repeated calls do nothing.
		if (!Enable) {
			// StepInit ends by requesting IDLE, so the first ContMain after this switches straight
			// to the idle step.
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	public void SetFinish()
	{
		// StepExit resets the step to NONE and m_Enable to false, so afterwards ContMain runs no
		// step until InitStart is called again.
		if (Enable) {
			m_Step    = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}

	#region リクエスト系

	private void StepInit()
	{
		UnityTool.GC_Collect(GetType().FullName);

		// ベースユニット
		m_UnitBase = new ComQuestMainBaseUnitLayout2(true, m_Screen);
		// All base-level units share CallbackMenuButton, which tells their buttons apart by
		// control id.
		m_UnitBase.CreateUnit(UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton);
		// Both scrolls start hidden and are made visible only when StepGroupSelect runs.
		if (m_UnitBase.Enable == true) {
			// クエスト一覧空にする
			m_UnitBase.SetQuestScrollDisp(UnitLayout2.eDISP.INVISIBLE);
		}

		// ベースユニット
		m_UnitBase2 = new ComQuestMainBase2UnitLayout2(true, m_Screen);
		// Each base unit is drawn one layer above the previous one: scroll over base, mask over
		// scroll. DrawLayerMax ends as the mask's layer.
		m_UnitBase2.CreateUnit(UNIT_SCROLL, -1, m_UnitBase.DrawLayer+1, true, m_TouchMgr, CallbackMenuButton);
		if (m_UnitBase2.Enable == true) {
			// グループ一覧空にする
			m_UnitBase2.SetGroupScrollDisp(UnitLayout2.eDISP.INVISIBLE);
		}

		// マスクユニット
		m_UnitMask = new ComQuestMainMaskUnitLayout2(true, m_Screen);
		m_UnitMask.CreateUnit(UNIT_MASK, -1, m_UnitBase2.DrawLayer+1, true, m_TouchMgr, CallbackMenuButton);
		// The back button and the three resource units are created only when the mask unit is
		// enabled. SetButtonDisp for the plus buttons and SetMtrlPanelDisp use those units without
		// a null check, so they rely on this branch having run.
		if (m_UnitMask.Enable == true) {
			// 戻るボタン
			ComCommBtnBackUnitLayout2 unitBtnBack = new ComCommBtnBackUnitLayout2(true, m_Screen);
			// The back button is not kept in a field. SetButtonDisp finds it again through
			// m_Screen.GetUnit("unit_back").
			unitBtnBack.CreateUnit("unit_back", 1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if(unitBtnBack.Enable==true){
				unitBtnBack.AddToUnit(m_UnitMask, "atp_back");
			}

			// クロスリソースユニット
			m_UnitFunds = new ComCommDispFundsUnitLayout2(true, m_Screen);
			// Resource units use the mask's layer and are attached to it, so they draw above both
			// scrolls.
			m_UnitFunds.CreateUnit("unit_funds", -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if (m_UnitFunds.Enable == true) {
				m_UnitFunds.AddToUnit(m_UnitMask, "atp_funds");
			}

			m_UnitMtrl = new ComCommDispMaterialUnitLayout2(true, m_Screen);
			m_UnitMtrl.CreateUnit("unit_mtrl", -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if (m_UnitMtrl.Enable == true) {
				m_UnitMtrl.AddToUnit(m_UnitMask, "atp_mtrl");
			}

			m_UnitStone = new ComCommDispStoneUnitLayout2(true, m_Screen);
			m_UnitStone.CreateUnit("unit_stone", -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
			if (m_UnitStone.Enable == true) {
				m_UnitStone.AddToUnit(m_UnitMask, "atp_stone");
			}
		}

		// グループユニット
		m_UnitGroupPanel = new ComQuestMainGroupPanelUnitLayout2[UNIT_GROUP_MAX];
		for(int i=0; i<UNIT_GROUP_MAX; i++){
			string id = string.Format("{0},{1}", UNIT_GROUP, i);
			m_UnitGroupPanel[i] = new ComQuestMainGroupPanelUnitLayout2(true, m_Screen);
			// Group panels sit on the scroll unit's layer, one below the mask, and report touches
			// to CallbackGroupButton.
			m_UnitGroupPanel[i].CreateUnit(id, i, m_UnitBase2.DrawLayer, false, m_TouchMgr, CallbackGroupButton);
		}
		// Panel 0's NEW mark frame count stands for all group and quest panels in
		// SetNewMarkAnimeSync.
		if (m_UnitGroupPanel[0] != null) {
			m_NewMarkFrameNum = m_UnitGroupPanel[0].GetNewMarkFrameNum();
		}

		// クエストユニット
		m_UnitQuestPanel = new ComQuestMainQuestPanelUnitLayout2[UNIT_QUEST_MAX];
		// Only the first half of the quest panels, 25 of UNIT_QUEST_MAX = 50, are built here. The
		// rest stay null until StepQuestListOnAnime fills the gaps, so any code indexing
		// m_UnitQuestPanel before then must allow for null entries above 24.
		for (int i=0; i < (UNIT_QUEST_MAX / 2); i++) {						// 仮では見えているだけ
			string id = string.Format("{0},{1}", UNIT_QUEST, i);
			m_UnitQuestPanel[i] = new ComQuestMainQuestPanelUnitLayout2(true, m_Screen);
			// Quest panels sit on the base unit's layer, below the group scroll layer.
			m_UnitQuestPanel[i].CreateUnit(id, i, m_UnitBase.DrawLayer, false, m_TouchMgr, CallbackQuestButton);
		}

		// Mask is the topmost of the three stacked base units, so its layer is published as the
		// maximum this menu uses.
		m_DrawLayerMax = m_UnitMask.DrawLayer;

		// 完了
		m_Enable = true;
		m_StepReq = eSTEP.IDLE;
	}

	private void StepExit()
	{
		if (m_Screen != null) {
			// Releasing the screen is what frees the units. The array fields below are then
			// cleared so that no panel is reached through them.
			m_Screen.Release();
			m_Screen = null;
		}
		// The resource unit fields and both lists keep their references. ContMain and ContDraw
		// still skip them because m_Screen is now null.
		m_UnitGroupPanel = null;
		m_UnitQuestPanel = null;
		m_UnitMask = null;
		m_UnitBase2 = null;
		m_UnitBase = null;
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
		m_Enable = false;
	}

	/// <summary>
	/// Nothing happens while idle. The menu waits for a touch callback or a public setter to
	/// request the next step.
	/// </summary>
	private void StepIdle()
	{
	}

	private void StepGroupSelect()
	{
		// This normally runs for one frame. StepGroupListOnAnime's skip path also calls it
		// directly while the count is still 0, so the setup runs in that same frame.
		if (IsFirstStep == true) {

			SetButtonDisp(eBUTTON.BACK, UnitLayout2.eDISP.VISIBLE);
			SetButtonDisp(eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.VISIBLE);
			// Tab highlighting follows the delayed button. After a tab press or SetGroupList it
			// holds the tab, so that tab is shown ACTIVE.
			SetButtonDisp(eBUTTON.TAB1, (m_DelaySelectButtonId==eBUTTON.TAB1)?UnitLayout2.eDISP.ACTIVE:UnitLayout2.eDISP.VISIBLE);
			SetButtonDisp(eBUTTON.TAB2, (m_DelaySelectButtonId==eBUTTON.TAB2)?UnitLayout2.eDISP.ACTIVE:UnitLayout2.eDISP.VISIBLE);
			SetButtonDisp(eBUTTON.TAB3, (m_DelaySelectButtonId==eBUTTON.TAB3)?UnitLayout2.eDISP.ACTIVE:UnitLayout2.eDISP.VISIBLE);
			// The reported button is cleared so the owning scene does not act on a stale press
			// once the list is shown.
			SetButtonInfo();

			m_UnitBase2.SetGroupScrollDisp(UnitLayout2.eDISP.VISIBLE);
			m_UnitBase.SetQuestScrollDisp(UnitLayout2.eDISP.VISIBLE);
		}
		m_StepReq = eSTEP.IDLE;
	}

	/// <summary>
	/// Closes every open list after a tab press: the quest list first if a group is open, then the
	/// group list. The stored tab is reported only when both have finished.
	/// </summary>
	private void StepAllListOffAnime()
	{
		if (IsFirstStep == true) {

			// Both scrolls are disabled so neither list can be dragged while it closes.
			m_UnitBase.SetQuestScrollEnable(false);
			m_UnitBase2.SetGroupScrollEnable(false);

			// アニメキャンセル処理
			if (m_AnimeSkipFg) {
				m_SelectGroupNo = -1;
				m_UnitBase.SetQuestScrollRemoveAll();
				m_UnitBase2.SetGroupScrollRemoveAll();
				CopyDelayButtonInfo();
				m_StepReq = eSTEP.IDLE;
				return;
			}

			// クエスト一覧から先に
			if (m_SelectGroupNo != -1) {
				// The path depends on the open group. With a group open, sub-step 0 waits for the
				// quest list to close and then starts the group list. Without one, the group list
				// closes at once and sub-step 1 waits for it.
				m_UnitBase.SetQuestScrollOff(5);
				m_StepSub = 0;
			}
			else {
				m_UnitBase2.SetGroupScrollOff(5);
				m_StepSub = 1;
			}
		}

		// クエスト一覧から先
		if (m_StepSub == 0) {
			if (m_UnitBase.IsQuestScrollAnimeEnd() == true) {
				m_UnitBase2.SetGroupScrollOff(5);
				m_StepSub++;
			}
		}

		// グループ一覧から
		else if (m_StepSub == 1) {
			if (m_UnitBase2.IsGroupScrollAnimeEnd() == true) {
				// The selected group is cleared only after both lists are off, so the check at 416
				// still sees the old selection during the close.
				m_SelectGroupNo = -1;
				m_UnitBase.SetQuestScrollRemoveAll();
				m_UnitBase2.SetGroupScrollRemoveAll();
				// The tab press is passed on as the selected button only after the close animation
				// ends. The caller then sees TAB1-3 and supplies the new group list.
				CopyDelayButtonInfo();
				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	/// <summary>
	/// Fills the group scroll from m_GroupList on its first frame, configuring panel i for group i.
	/// It then plays the open animation and hands over to GROUP_SELECT.
	/// </summary>
	private void StepGroupListOnAnime()
	{
		if (IsFirstStep == true) {
			// ユニットリソースの初期化
			m_Screen.RemoveScrollAllUnit("scr_group", false);

			// グループを登録
			for (int i=0; i<m_GroupList.Length; i++) {

				// カラー変更
				m_UnitGroupPanel[i].UnitLayout.SetRootColor(Color.white);

				// NEWマーク
				if (m_GroupList[i].m_NewMarkFg) {
					// The frame set here is overwritten by SetNewMarkAnimeSync once the loop is
					// done.
					m_UnitGroupPanel[i].SetNewMarkCurrentFrameNo(0);				// ストーリーの次は０以外で
					m_UnitGroupPanel[i].SetNewMarkDisp(UnitLayout2.eDISP.VISIBLE);
				} else {
					m_UnitGroupPanel[i].SetNewMarkDisp(UnitLayout2.eDISP.INVISIBLE);
				}

				// 背景設定
				switch (m_GroupList[i].m_QuestType) {
				case VillageSoloMain.eQuestType.STORY:
					m_UnitGroupPanel[i].SetStoryBgNo(m_GroupList[i].m_ImageId);			// ストーリー背景
					break;
				case VillageSoloMain.eQuestType.CHARA:
					m_UnitGroupPanel[i].SetCharaBgNo(m_GroupList[i].m_ImageId);			// キャラ背景
					break;
				default:
					m_UnitGroupPanel[i].SetEventBgNo(m_GroupList[i].m_ImageId);			// イベント背景
					break;
				}

				// グループ情報設定
				m_UnitGroupPanel[i].SetTitile(m_GroupList[i].m_QuestName);					// クエスト名

				// 閉じるボタンは非表示
				m_UnitGroupPanel[i].SetButtonDisp("btn_close", UnitLayout2.eDISP.INVISIBLE);

				// 本体ボタン有効
				m_UnitGroupPanel[i].UnitLayout.SetButtonEventEnable("btn_unit_body", true);

				// 進行状況
				if (m_DelaySelectButtonId == eBUTTON.TAB1) {
					m_UnitGroupPanel[i].SetQuestProgress(m_GroupList[i].m_SubQuestNum, m_GroupList[i].m_SubQuestMax, UnitLayout2.eDISP.VISIBLE);
				}
				else {
					m_UnitGroupPanel[i].SetQuestProgress(0, 0, UnitLayout2.eDISP.INVISIBLE);
				}

				// グループ時刻設定
				if (m_DelaySelectButtonId == eBUTTON.TAB2) {
					m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.VISIBLE);				// 最新日時
				}
				else {
					m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);				// 最新日時
				}

				// 所持プレイヤー情報より制限チェック
				// Lvチェック
				if (m_GroupList[i].IsUnionQuestDisenable) {
					// グローアップ不足
					string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 733);
					m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);
					m_UnitGroupPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
					SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.GLAYOUT);		// 使用不可
				}
				// 必要レベル不足
				else if (m_GroupList[i].m_LimitPlayerLv > 0 && m_GroupList[i].m_LimitPlayerLv > ComUser.UserLevel) {
					string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 734, m_GroupList[i].m_LimitPlayerLv);
					m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);
					m_UnitGroupPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
					SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.GLAYOUT);		// 使用不可
				}
				// 最大Lv不足
				else if (m_GroupList[i].m_LimitPlayerLv < 0 && m_GroupList[i].m_LimitPlayerLv > -ComUser.UserLevel) {
					string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 735, -m_GroupList[i].m_LimitPlayerLv);
					m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);
					m_UnitGroupPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
					SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.GLAYOUT);		// 使用不可
				}
				// 武器Lvチェック
				else if (m_GroupList[i].m_LimitWepLvType != VillageSoloMain.eLimitWepLvType.NONE) {
					// 装備レベル以上
					if ((m_GroupList[i].m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_OVER_ONE) && (m_GroupList[i].m_LimitWepLv > ComUser.GetOrgCurrentData().GetWeaponTopLevel())) {
						string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 736, m_GroupList[i].m_LimitWepLv);
						m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);
						m_UnitGroupPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
						SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.GLAYOUT);	// 使用不可
					} else if ((m_GroupList[i].m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_OVER_ALL) && (m_GroupList[i].m_LimitWepLv > ComUser.GetOrgCurrentData().GetWeaponLowLevel())) {
						string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 737, m_GroupList[i].m_LimitWepLv);
						m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);
						m_UnitGroupPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
						SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.GLAYOUT);	// 使用不可
					// 装備レベル以下
					} else if ((m_GroupList[i].m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_LESS_ONE) && (m_GroupList[i].m_LimitWepLv < ComUser.GetOrgCurrentData().GetWeaponLowLevel())) {
						string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 738, m_GroupList[i].m_LimitWepLv);
						m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);
						m_UnitGroupPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
						SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.GLAYOUT);	// 使用不可
					} else if ((m_GroupList[i].m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_LESS_ALL) && (m_GroupList[i].m_LimitWepLv < ComUser.GetOrgCurrentData().GetWeaponTopLevel())) {
						string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 739, m_GroupList[i].m_LimitWepLv);
						m_UnitGroupPanel[i].SetDate(string.Empty, UnitLayout2.eDISP.INVISIBLE);
						m_UnitGroupPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
						SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.GLAYOUT);	// 使用不可
					} else {
						m_UnitGroupPanel[i].SetGuideDisp(string.Empty, UnitLayout2.eDISP.INVISIBLE);
						SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.VISIBLE);	// 使用可能
					}
				} else {
					m_UnitGroupPanel[i].SetGuideDisp(string.Empty, UnitLayout2.eDISP.INVISIBLE);
					SetButtonDisp(eBUTTON.GROUP_UNIT, i, UnitLayout2.eDISP.VISIBLE);		// 使用可能
				}

				// 作成
				m_Screen.AddScrollUnit("scr_group", m_UnitGroupPanel[i].UnitId);
			}
			m_Screen.SortScrollUnit("scr_group", Disp2DScreen2.eScrollSortType.SORT_V);

			// NEWマークのアニメ同期
			SetNewMarkAnimeSync();

			// アニメキャンセル処理
			if (m_AnimeSkipFg) {
				m_UnitBase.SetQuestScrollEnable(false);
				m_UnitBase2.SetGroupScrollEnable(false);
				// Skipping the animation jumps the group scroll to its on position, then runs
				// StepGroupSelect directly so the buttons are set this frame.
				m_UnitBase2.SetGroupScrollOn(0, -1, 1);
				m_UnitBase2.SetGroupScrollEnable(true);
				StepGroupSelect();
				m_StepReq = eSTEP.IDLE;
				return;
			}

			// グループスクロール開始
			m_UnitBase.SetQuestScrollEnable(false);
			m_UnitBase2.SetGroupScrollEnable(false);
			// The list is first moved off-screen instantly, then slid on once that settles, so it
			// always animates in from the same place.
			m_UnitBase2.SetGroupScrollOff(0);
			m_StepSub = 0;
		}
		// Sub-step 0 waits for the instant off move to settle and then starts the slide on.
		// Sub-step 1 waits for the slide to finish before enabling dragging.
		if (m_StepSub == 0) {
			if (m_UnitBase2.IsGroupScrollAnimeEnd() == true) {
				// グループスクロール位置設定
				m_UnitBase2.SetGroupScrollOn(0, 10, 1);
				m_StepSub++;
			}
		}
		else if (m_StepSub == 1) {
			if (m_UnitBase2.IsGroupScrollAnimeEnd() == true) {
				m_UnitBase2.SetGroupScrollEnable(true);
				m_StepReq = eSTEP.GROUP_SELECT;
			}
		}
	}

	/// <summary>
	/// Slides the group scroll so the panel picked in SetGroupNo comes to the top, while every
	/// other panel fades out. It ends by hiding those panels and showing the picked panel's back
	/// button.
	/// </summary>
	private void StepGroupSelectAnime()
	{
		if (IsFirstStep == true) {
			// アニメキャンセル処理
			if (m_AnimeSkipFg) {
				m_UnitBase.SetQuestScrollEnable(false);
				m_UnitBase2.SetGroupScrollEnable(false);
				m_UnitBase2.SetGroupScrollOn(m_NextGroupUnitPosY, 0);
				// On the skip path, the other panels go straight to zero alpha and are hidden in
				// the same frame.
				for (int i=0; i<m_GroupList.Length; i++) {
					if (m_SelectGroupNo != i) {
						Color col = m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor;
						col.a = 0.0f;
						m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor = col;
					}
				}
				for (int i=0; i<m_GroupList.Length; i++) {
					if (m_SelectGroupNo != i) {
						m_UnitGroupPanel[i].SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
					}
				}
				// m_SelectGroupNo must be a valid panel index here. SetGroupNo sets it before
				// requesting this step.
				m_UnitGroupPanel[m_SelectGroupNo].SetBackButtonDisp(UnitLayout2.eDISP.VISIBLE);
				m_StepReq = eSTEP.IDLE;
				return;
			}

			m_UnitBase.SetQuestScrollEnable(false);
			m_UnitBase2.SetGroupScrollEnable(false);

			// グループスクロール位置設定
			m_UnitBase2.SetGroupScrollOn(m_NextGroupUnitPosY, -1);

			m_StepSub = 0;
		}
		// グループスクロール開始
		if (m_StepSub == 0) {
			// flg stays true only if every non-selected panel dropped below zero this frame. From
			// 1.0 the alpha goes 0.8, 0.6, 0.4, 0.2, about 0, and the next subtraction clamps it.
			// With a single group the loop changes nothing, so only the scroll decides when the
			// step ends.
			bool flg = true;
			for (int i=0; i<m_GroupList.Length; i++) {
				if (m_SelectGroupNo != i) {
					Color col = m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor;
					// Non-selected panels fade out by 0.2 alpha per frame, about 5 frames from
					// 1.0. The step ends only when both the fade and the scroll have finished.
					col.a -= 0.2f;
					if (col.a < 0.0f) {
						col.a = 0.0f;
					}
					else {
						flg = false;
					}
					m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor = col;
				}
			}

			if (m_UnitBase2.IsGroupScrollAnimeEnd() && flg) {
				for (int i=0; i<m_GroupList.Length; i++) {
					if (m_SelectGroupNo != i) {
						m_UnitGroupPanel[i].SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
					}
				}
				m_UnitGroupPanel[m_SelectGroupNo].SetBackButtonDisp(UnitLayout2.eDISP.VISIBLE);
				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	/// <summary>
	/// Builds the quest scroll for the opened group from m_QuestList, configuring panel i for quest
	/// i, and then slides the list in.
	/// </summary>
	private void StepQuestListOnAnime()
	{
		if (IsFirstStep == true) {
			UnityTool.GC_Collect(GetType().FullName);
			// 足りない分を追加
			for (int i = 0; i < UNIT_QUEST_MAX; i++) {
				if (m_UnitQuestPanel[i] == null) {
					string id = string.Format("{0},{1}", UNIT_QUEST, i);
					m_UnitQuestPanel[i] = new ComQuestMainQuestPanelUnitLayout2(true, m_Screen);
					m_UnitQuestPanel[i].CreateUnit(id, i, m_UnitBase.DrawLayer, false, m_TouchMgr, CallbackQuestButton);
				}
			}
			// This reads the selected group's NEW mark frame before the scroll is rebuilt, so
			// quest NEW marks start in phase with the group mark. It needs m_SelectGroupNo to be a
			// valid index, which SetGroupNo sets.
			int markFrame = m_UnitGroupPanel[m_SelectGroupNo].GetNewMarkCurrentFrameNo();

			// 既存ユニットの削除
			m_Screen.RemoveScrollAllUnit("scr_quest", false);

			// クエスト一覧
			for (int i = 0; i < m_QuestList.Length; i++) {
				// Quest i is shown in panel i, so the list must not be longer than UNIT_QUEST_MAX.
				VillageSoloQuestInfo quest = m_QuestList[i];

				int donation = 0;		// 寄付中
				int addReward = 0;		// 追加中
				int imageNo;

				// 獲得ソウル設定
				int rewardUP = quest.m_ClearRewardCount < 0 ? 0 : quest.m_ClearRewardCount;
				if (quest.m_BattleFg) {
					m_UnitQuestPanel[i].SetPanel(false);			// 施設
				} else {
					m_UnitQuestPanel[i].SetPanel(true);			// 現場
				}
				m_UnitQuestPanel[i].SetTitile(quest.m_QuestName);										// タイトル
				m_UnitQuestPanel[i].SetRecommedLevel(quest.m_RecommendLevel);							// 推奨レベル
				m_UnitQuestPanel[i].SetReward(rewardUP);												// 獲得ソウル
				m_UnitQuestPanel[i].SetLimitDisp(quest.m_ContinueCount, quest.m_BomdoraEnable);			// 10連続＆ボムドラ

				// The first-reward display receives the battle flag and whether the quest is
				// cleared, along with the reward image and count.
				m_UnitQuestPanel[i].SetFirstReward(quest.m_BattleFg, 
					quest.m_QuestStatus == VillageSoloMain.eQuestStat.CLEAR, 
					quest.m_FirstRewardData.RewardImageNo, quest.m_FirstRewardData.RewardCount);	// 初回報酬(戦闘場のみ)

				// A need type of 1 shows a held/needed item count, using text 748 when enough is
				// held and 749 when not. Any other value shows m_NeedCount as stamina.
				if (quest.m_NeedType == 1) {
					int needNum = quest.m_NeedCount;
					int haveNum = ComUser.GetItemNum(quest.m_NeedItemId);
					string needStr;
					if (needNum <= haveNum) {
						needStr = ComMessage.GetText(ComMessage.eMesData.COMMON, 748, haveNum, needNum);
					} else {
						needStr = ComMessage.GetText(ComMessage.eMesData.COMMON, 749, haveNum, needNum);
					}
					m_UnitQuestPanel[i].SetNeedItem(quest.m_NeedItemId, needStr);			// スタミナor必要アイテム
				}else{
					m_UnitQuestPanel[i].SetStamina(quest.m_NeedCount);						// スタミナor必要アイテム
				}
				// A drop kind of -1 marks an empty slot. Every other slot counts toward addReward,
				// and slots with m_DropFg set also count toward donation and show their icon.
				// Slots without the flag show icon 0.
				for (int j = 0; j < quest.m_DropKind.Length; j++) {
					if (quest.m_DropKind[j] == -1) {
						m_UnitQuestPanel[i].SetItemNo(j, -1);
						continue;
					}

					// The icon is looked up for every used slot but shown only for flagged ones.
					// For example, drops [A, B, -1] with flags [true, false, -] give icon A, icon
					// 0 and -1, with addReward 2 and donation 1.
					imageNo = ImageIdPurser.Instance.GetRewardInfoToIconNo(quest.m_DropKind[j], quest.m_DropValue[j]);
					m_UnitQuestPanel[i].SetItemNo(j, 0);
					if (quest.m_DropFg[j] == true) {
						m_UnitQuestPanel[i].SetItemNo(j, imageNo);
						donation++;
					}
					addReward++;
				}
				// 回収物がなければ
				if (addReward == 0) {
					m_UnitQuestPanel[i].SetBoxNo(0, UnitLayout2.eDISP.INVISIBLE);
				} else if (addReward == donation) {		// 全部寄付済み
					imageNo = ImageIdPurser.Instance.GetRewardInfoToIconNo(quest.m_CompRewardKind, quest.m_CompRewardValue);		// コンプ確立が無い時は初期値が入っている
					m_UnitQuestPanel[i].SetBoxNo(imageNo, UnitLayout2.eDISP.VISIBLE);
				} else {	// 一部寄付
					imageNo = COMP_BONUS_IMAGE_NO;
					m_UnitQuestPanel[i].SetBoxNo(imageNo, UnitLayout2.eDISP.VISIBLE);
				}

				// The NEW mark outranks CLEAR and COMP. A cleared quest shows COMP only when every
				// drop is flagged.
				if (quest.m_ReadStatus == VillageSoloMain.eQuestRead.UNREAD) {
					// Unread quests start their NEW mark at the group panel's frame read above.
					// Other marks start at frame 0.
					m_UnitQuestPanel[i].SetStateMark(ComQuestMainQuestPanelUnitLayout2.eStateMark.NEW, markFrame, UnitLayout2.eDISP.VISIBLE);
				} else if (quest.m_QuestStatus == VillageSoloMain.eQuestStat.CLEAR) {
					if (addReward == donation) {
						m_UnitQuestPanel[i].SetStateMark(ComQuestMainQuestPanelUnitLayout2.eStateMark.COMP, 0, UnitLayout2.eDISP.VISIBLE);
					}else{
						m_UnitQuestPanel[i].SetStateMark(ComQuestMainQuestPanelUnitLayout2.eStateMark.CLEAR, 0, UnitLayout2.eDISP.VISIBLE);
					}
				} else {
					m_UnitQuestPanel[i].SetStateMark(ComQuestMainQuestPanelUnitLayout2.eStateMark.NEW, 0, UnitLayout2.eDISP.INVISIBLE);
				}

				// 通常のクエスト
				if (quest.m_QuestLock == 0) {
					// 所持プレイヤー情報より制限チェック
					// 必要レベル不足
					if (m_QuestList[i].m_LimitPlayerLv > 0 && m_QuestList[i].m_LimitPlayerLv > ComUser.UserLevel) {
						string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 734, m_QuestList[i].m_LimitPlayerLv);
						m_UnitQuestPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
						SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.GLAYOUT);		// 使用不可
					}
					// 最大Lv不足
					else if (m_QuestList[i].m_LimitPlayerLv < 0 && m_QuestList[i].m_LimitPlayerLv > -ComUser.UserLevel) {
						string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 735, -m_QuestList[i].m_LimitPlayerLv);
						m_UnitQuestPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
						SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.GLAYOUT);		// 使用不可
					}
					// 武器Lvチェック
					else if (m_QuestList[i].m_LimitWepLvType != VillageSoloMain.eLimitWepLvType.NONE) {
						// 装備レベル以上
						if ((m_QuestList[i].m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_OVER_ONE) && (m_QuestList[i].m_LimitWepLv > ComUser.GetOrgCurrentData().GetWeaponTopLevel())) {
							string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 736, m_QuestList[i].m_LimitWepLv);
							m_UnitQuestPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
							SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.GLAYOUT);	// 使用不可
						} else if ((m_QuestList[i].m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_OVER_ALL) && (m_QuestList[i].m_LimitWepLv > ComUser.GetOrgCurrentData().GetWeaponLowLevel())) {
							string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 737, m_QuestList[i].m_LimitWepLv);
							m_UnitQuestPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
							SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.GLAYOUT);	// 使用不可
						} else if ((m_QuestList[i].m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_LESS_ONE) && (m_QuestList[i].m_LimitWepLv < ComUser.GetOrgCurrentData().GetWeaponLowLevel())) {
							string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 738, m_QuestList[i].m_LimitWepLv);
							m_UnitQuestPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
							SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.GLAYOUT);	// 使用不可
						} else if ((m_QuestList[i].m_LimitWepLvType == VillageSoloMain.eLimitWepLvType.AND_LESS_ALL) && (m_QuestList[i].m_LimitWepLv < ComUser.GetOrgCurrentData().GetWeaponTopLevel())) {
							string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 739, m_QuestList[i].m_LimitWepLv);
							m_UnitQuestPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
							SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.GLAYOUT);	// 使用不可
						} else {
							m_UnitQuestPanel[i].SetGuideDisp(string.Empty, UnitLayout2.eDISP.INVISIBLE);
							SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.VISIBLE);	// 使用可能
						}
					} else {
						m_UnitQuestPanel[i].SetGuideDisp(string.Empty, UnitLayout2.eDISP.INVISIBLE);
						SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.VISIBLE);		// 使用可能
					}

					// 通常ではここに入っている
					// シーンスクロールユニット追加(使用可能)
					m_Screen.AddScrollUnit("scr_quest", m_UnitQuestPanel[i].UnitId);
				}
				// 出現条件を満たしていないクエスト
				else if (quest.m_QuestLock == 2) {
					string mes = ComMessage.GetText(ComMessage.eMesData.COMMON, 740);
					m_UnitQuestPanel[i].SetGuideDisp(mes, UnitLayout2.eDISP.VISIBLE);
					SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.GLAYOUT);		// 使用不可
					m_Screen.AddScrollUnit("scr_quest", m_UnitQuestPanel[i].UnitId);
				}
				// オープンしていないクエスト
				else {
					m_UnitQuestPanel[i].SetGuideDisp(string.Empty, UnitLayout2.eDISP.INVISIBLE);
					SetButtonDisp(eBUTTON.QUEST_UNIT, i, UnitLayout2.eDISP.INVISIBLE);
					m_Screen.AddScrollUnit("scr_quest", m_UnitQuestPanel[i].UnitId, false);
				}
			}

			// シーンユニットスクロールの整列
			m_Screen.SortScrollUnit("scr_quest", Disp2DScreen2.eScrollSortType.SORT_V);

			// NEWマークのアニメ同期
			SetNewMarkAnimeSync();

			// アニメキャンセル処理
			if (m_AnimeSkipFg) {
				m_UnitBase.SetQuestScrollEnable(false);
				m_UnitBase2.SetGroupScrollEnable(false);
				// The skip path places the list at the position given to SetQuestList. The
				// animated path always slides in to 0 and does not use m_QuestScrollPosY.
				m_UnitBase.SetQuestScrollOn(m_QuestScrollPosY, 0);
				m_UnitBase.SetQuestScrollEnable(true);
				m_StepReq = eSTEP.IDLE;
				return;
			}

			// クエストスクロール開始
			m_UnitBase.SetQuestScrollEnable(false);
			m_UnitBase2.SetGroupScrollEnable(false);
			// As with the group list, the quest list is first moved off instantly and then slid
			// on, so the slide always starts from the same place.
			m_UnitBase.SetQuestScrollOff(0);
			m_StepSub = 0;
		}
		// クエストスクロール開始
		if (m_StepSub == 0) {
			if (m_UnitBase.IsQuestScrollAnimeEnd() == true) {
				// クエストスクロール位置設定
				m_UnitBase.SetQuestScrollOn(0.0f, 10);
				m_StepSub++;
			}
		}
		else if (m_StepSub == 1) {
			if (m_UnitBase.IsQuestScrollAnimeEnd() == true) {
				m_UnitBase.SetQuestScrollEnable(true);
				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	/// <summary>
	/// Reverses StepGroupSelectAnime. The quest list closes, the group scroll returns to
	/// m_BackGroupUnitPosY, and the other group panels are shown again and fade back in. When that
	/// is done, GROUP_BACK is reported through the delayed pair.
	/// </summary>
	private void StepQuestListOffAnime()
	{
		if (IsFirstStep == true) {
			// アニメキャンセル処理
			if (m_AnimeSkipFg) {
				m_UnitBase.SetQuestScrollEnable(false);
				m_UnitBase2.SetGroupScrollEnable(false);
				// On the skip path, all panels come back at full alpha, the quest scroll is
				// emptied, and group dragging is enabled again in one frame.
				m_UnitBase2.SetGroupScrollOn(m_BackGroupUnitPosY, -1);
				for (int i=0; i<m_GroupList.Length; i++) {
					if (m_SelectGroupNo != i) {
						m_UnitGroupPanel[i].SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
					}
				}
				m_UnitGroupPanel[m_SelectGroupNo].SetBackButtonDisp(UnitLayout2.eDISP.INVISIBLE);
				for (int i=0; i<m_GroupList.Length; i++) {
					if (m_SelectGroupNo != i) {
						Color col = m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor;
						col.a = 1.0f;
						m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor = col;
					}
				}
				m_UnitBase.SetQuestScrollRemoveAll();
				m_UnitBase2.SetGroupScrollEnable(true);
				CopyDelayButtonInfo();
				m_SelectGroupNo = -1;
				m_StepReq = eSTEP.IDLE;
				return;
			}

			m_UnitBase.SetQuestScrollEnable(false);
			m_UnitBase2.SetGroupScrollEnable(false);

			// クエストスクロールオフ
			m_UnitBase.SetQuestScrollOff(5);

			m_StepSub = 0;
		}
		// The group scroll starts moving only once the quest list is fully off. The other panels
		// are made visible at zero alpha so that sub-step 1 can fade them in.
		if (m_StepSub == 0) {
			if (m_UnitBase.IsQuestScrollAnimeEnd() == true) {
				// グループスクロール位置設定
				m_UnitBase2.SetGroupScrollOn(m_BackGroupUnitPosY, -1);
				for (int i=0; i<m_GroupList.Length; i++) {
					if (m_SelectGroupNo != i) {
						m_UnitGroupPanel[i].SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
						Color col = m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor;
						col.a = 0.0f;
						m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor = col;
					}
				}
				m_UnitGroupPanel[m_SelectGroupNo].SetBackButtonDisp(UnitLayout2.eDISP.INVISIBLE);
				// NEWマークのアニメ同期
				SetNewMarkAnimeSync();
				m_StepSub++;
			}
		}
		else if (m_StepSub == 1) {
			// flg stays true only once every non-selected panel has gone past 1.0 and been
			// clamped. From 0 this takes about six frames: 0.2, 0.4, 0.6, 0.8, about 1.0, then
			// clamped.
			bool flg = true;
			for (int i=0; i<m_GroupList.Length; i++) {
				if (m_SelectGroupNo != i) {
					Color col = m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor;
					// Non-selected panels fade back in at 0.2 per frame. Their alpha was set to 0
					// in sub-step 0 so the fade starts from fully transparent.
					col.a += 0.2f;
					if (col.a > 1.0f) {
						col.a = 1.0f;
					}
					else {
						flg = false;
					}
					m_UnitGroupPanel[i].UnitLayout.Layout.Root.OffsetColor = col;
				}
			}

			if (m_UnitBase2.IsGroupScrollAnimeEnd() && flg) {
				// m_SelectGroupNo is cleared only after the fade, because the loop above uses it
				// to skip the selected panel.
				m_UnitBase.SetQuestScrollRemoveAll();
				m_UnitBase2.SetGroupScrollEnable(true);
				CopyDelayButtonInfo();
				m_SelectGroupNo = -1;
				m_StepReq = eSTEP.IDLE;
			}
		}
	}

	#endregion

	#region ボタン制御

	/// <summary>
	/// ボタン情報セット
	/// </summary>
	private void SetButtonInfo(eBUTTON id = eBUTTON.NONE, int unitNo = -1)
	{
		// With no arguments this clears the result to NONE and -1, which is how ResetButtonInfo
		// and StepGroupSelect use it.
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	/// <summary>
	/// ボタン情報セット(遅延)
	/// </summary>
	private void SetDelayButtonInfo(eBUTTON id = eBUTTON.NONE, int unitNo = -1)
	{
		// The delayed pair holds a press until an animation step calls CopyDelayButtonInfo.
		m_DelaySelectButtonId = id;
		m_DelaySelectUnitNo = unitNo;
	}

	/// <summary>
	/// ボタン情報コピー(遅延)
	/// </summary>
	private void CopyDelayButtonInfo()
	{
		// The delayed values are copied, not moved. m_DelaySelectButtonId keeps its value, and
		// StepGroupSelect and StepGroupListOnAnime still read it afterwards.
		m_SelectButtonId = m_DelaySelectButtonId;
		m_SelectUnitNo = m_DelaySelectUnitNo;
	}

	public void ResetButtonInfo(){
		SetButtonInfo();
	}
	/// <summary>
	/// 共通ボタンの有効無効設定
	/// </summary>
	public void SetButtonDisp(eBUTTON id, UnitLayout2.eDISP disp)
	{
		// Maps a common button id to the unit that owns it. PLUS_FUNDS, PLUS_MTRL and PLUS_STONE
		// need the resource units that StepInit creates only when the mask unit is enabled.
		switch (id) {
		case eBUTTON.BACK:
			if (m_Screen.GetUnit("unit_back") != null) {
				m_Screen.GetUnit("unit_back").SetButtonEventDisp("comm_btn_back", disp);
			}
			break;
		case eBUTTON.PLUS_STAMINA:
			m_UnitMask.SetStaminaPlusDisp(disp);
			break;
		case eBUTTON.PLUS_FUNDS:
			m_UnitFunds.SetPlusDisp(disp);
			break;
		case eBUTTON.PLUS_MTRL:
			m_UnitMtrl.SetPlusDisp(disp);
			break;
		case eBUTTON.PLUS_STONE:
			m_UnitStone.SetPlusDisp(disp);
			break;
		case eBUTTON.TAB1:
			m_UnitMask.SetButtonDisp("btn_tab1", disp);
			break;
		case eBUTTON.TAB2:
			// During the tutorial TAB2 is always greyed out, whatever display state is requested.
			if (TutoFg) {
				m_UnitMask.SetButtonDisp("btn_tab2", UnitLayout2.eDISP.GLAYOUT);		// チュートリアル中は使用不可
			} else {
				m_UnitMask.SetButtonDisp("btn_tab2", disp);
			}
			break;
		case eBUTTON.TAB3:
			m_UnitMask.SetButtonDisp("btn_tab3", disp);
			break;
		case eBUTTON.CORPS:
			// The first argument comes from the user's flag. The requested display state is
			// applied in both cases.
			if (ComUser.FindRareCorpsActivateFg) {
				m_UnitMask.SetCorpsLinkDisp(true, disp);
				break;
			}
			m_UnitMask.SetCorpsLinkDisp(false, disp);
			break;
		case eBUTTON.GROUP_BACK:
			// This loops over all UNIT_GROUP_MAX panels, not only the listed groups, so every
			// panel must exist, which StepInit ensures.
			for (int i = 0; i < UNIT_GROUP_MAX; i++) {
				m_UnitGroupPanel[i].UnitLayout.SetButtonEventDisp("btn_unit_body", disp);
				m_UnitGroupPanel[i].UnitLayout.SetButtonEventDisp("btn_close", disp);
			}
			break;
		default:
			break;
		}
		return;
	}

	/// <summary>
	/// ボタンの有効無効設定
	/// </summary>
	public void SetButtonDisp(eBUTTON id, int no, UnitLayout2.eDISP disp)
	{
		// Sets the display of one panel's button. no must be a valid panel index. For QUEST_UNIT,
		// indices 25 to 49 exist only after the first quest list has been opened.
		switch (id) {
		case eBUTTON.GROUP_UNIT:
			m_UnitGroupPanel[no].UnitLayout.SetButtonEventDisp("btn_unit_body", disp);
			break;
		case eBUTTON.GROUP_BACK:
			m_UnitGroupPanel[no].UnitLayout.SetButtonEventDisp("btn_close", disp);
			break;
		case eBUTTON.QUEST_UNIT:
			m_UnitQuestPanel[no].SetButtonDisp("btn_unit_body", disp);
			break;
		default:
			break;
		}
		return;
	}

	// 共通ボタン
	public void CallbackMenuButton(Layout2TouchInfo info)
	{
		// Every button press disables touch. The calling scene is expected to enable it again
		// after it reads SelectButtonId.
		TouchEnable = false;

		// info.ID is the name of the touched control. Unknown names change nothing but still leave
		// touch disabled.
		switch(info.ID){
		case "comm_btn_back":
			SetButtonInfo(eBUTTON.BACK);
			break;
		case "btn_plus":
			SetButtonInfo(eBUTTON.PLUS_STAMINA);
			break;
		case "btn_funds_plus":
			SetButtonInfo(eBUTTON.PLUS_FUNDS);
			break;
		case "btn_mtrl_plus":
			SetButtonInfo(eBUTTON.PLUS_MTRL);
			break;
		case "btn_stone_plus":
			SetButtonInfo(eBUTTON.PLUS_STONE);
			break;
		// Tab presses do not report the button right away. They clear the current selection, store
		// the tab as delayed, and start the close animation, which copies it back when it ends.
		case "btn_tab1":
			// 状態にないときだけ
			ResetButtonInfo();
			SetDelayButtonInfo(eBUTTON.TAB1);
			SetButtonDisp(eBUTTON.TAB1, UnitLayout2.eDISP.ACTIVE);
			SetButtonDisp(eBUTTON.TAB2, UnitLayout2.eDISP.VISIBLE);
			SetButtonDisp(eBUTTON.TAB3, UnitLayout2.eDISP.VISIBLE);
			m_StepReq = eSTEP.ANIME_ALL_LIST_OFF;
			break;
		case "btn_tab2":
			ResetButtonInfo();
			SetDelayButtonInfo(eBUTTON.TAB2);
			SetButtonDisp(eBUTTON.TAB1, UnitLayout2.eDISP.VISIBLE);
			SetButtonDisp(eBUTTON.TAB2, UnitLayout2.eDISP.ACTIVE);
			SetButtonDisp(eBUTTON.TAB3, UnitLayout2.eDISP.VISIBLE);
			m_StepReq = eSTEP.ANIME_ALL_LIST_OFF;
			break;
		case "btn_tab3":
			ResetButtonInfo();
			SetDelayButtonInfo(eBUTTON.TAB3);
			SetButtonDisp(eBUTTON.TAB1, UnitLayout2.eDISP.VISIBLE);
			SetButtonDisp(eBUTTON.TAB2, UnitLayout2.eDISP.VISIBLE);
			SetButtonDisp(eBUTTON.TAB3, UnitLayout2.eDISP.ACTIVE);
			m_StepReq = eSTEP.ANIME_ALL_LIST_OFF;
			break;
		case "btn_corps":
			SetButtonInfo(eBUTTON.CORPS);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Handles group panel touches. The panel body either reports which group was picked or, when a
	/// group is already open, closes it like the close button does.
	/// </summary>
	private void CallbackGroupButton(Layout2TouchInfo info)
	{
		TouchEnable = false;

		switch(info.ID){
		case "btn_unit_body":
			// シーン状態がクエストの場合だけ
			if (m_SelectGroupNo != -1) {
				SetDelayButtonInfo(eBUTTON.GROUP_BACK);
				m_StepReq = eSTEP.ANIME_QUEST_LIST_OFF;
			} else {
				// With no group open, the panel's unit number goes straight to the result.
				// StepGroupSelectAnime starts only after the owning scene calls SetGroupNo.
				SetButtonInfo(eBUTTON.GROUP_UNIT, info.No);
			}
			break;
		case "btn_close":
			SetDelayButtonInfo(eBUTTON.GROUP_BACK);
			m_StepReq = eSTEP.ANIME_QUEST_LIST_OFF;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// A quest press is reported at once, with the panel's unit number. No animation is involved.
	/// </summary>
	private void CallbackQuestButton(Layout2TouchInfo info)
	{
		TouchEnable = false;

		SetButtonInfo(eBUTTON.QUEST_UNIT, info.No);
	}
	#endregion

	#region ユーザー制御

	/// <summary>
	/// Restarts the NEW mark animation on every existing group and quest panel so that they all run
	/// in step.
	/// </summary>
	private void SetNewMarkAnimeSync()
	{
		// Nothing can be synced until StepInit has read the frame count.
		if (m_NewMarkFrameNum == -1)return;

		m_NewMarkFrameNo++;
		if (m_NewMarkFrameNo > m_NewMarkFrameNum) {
			m_NewMarkFrameNo = 0;
		}

		// 各ユニットを指定フレームに同期
		m_NewMarkFrameNo = 0;
		if (m_UnitGroupPanel != null) {
			for (int i=0; i<m_UnitGroupPanel.Length; i++) {
				if (m_UnitGroupPanel[i] != null) {
					m_UnitGroupPanel[i].SetNewMarkCurrentFrameNo(m_NewMarkFrameNo);
				}
			}
		}
		if (m_UnitQuestPanel != null) {
			for (int i=0; i<m_UnitQuestPanel.Length; i++) {
				if (m_UnitQuestPanel[i] != null) {
					m_UnitQuestPanel[i].SetNewMarkCurrentFrameNo(m_NewMarkFrameNo);
				}
			}
		}
	}

	/// <summary>
	/// グループの新規リスト設定
	/// </summary>
	public void SetGroupList(VillageSoloGroupInfo[] list, eBUTTON tab)
	{
		// The tab is stored both as the loaded tab, for the TAB2 date refresh, and as the delayed
		// button, for tab highlighting and per-tab panel details.
		m_GroupList = list;
		m_SelectTabId = tab;
		m_DelaySelectButtonId = tab;
		// A null or empty list shows the alert and skips the group animation. StepGroupSelect
		// still runs so the tabs and buttons are set.
		if ((m_GroupList == null) || (m_GroupList.Length == 0)) {
			// 表示なしセット
			m_UnitBase.SetAlertDisp(UnitLayout2.eDISP.VISIBLE);
			m_StepReq = eSTEP.GROUP_SELECT;
		} else {
			m_UnitBase.SetAlertDisp(UnitLayout2.eDISP.INVISIBLE);
			m_StepReq = eSTEP.ANIME_GROUP_LIST_ON;
		}
	}

	/// <summary>
	/// 選択後に呼ばれる
	/// </summary>
	public void SetGroupNo(int no)
	{
		// no must be the index of a listed group. StepGroupSelectAnime and the quest steps use it
		// as a panel index.
		m_SelectGroupNo = no;
		// The current scroll position is negated and saved so closing the quest list returns the
		// group list to where it was. The selected panel's offset becomes the target so it slides
		// to the top.
		m_BackGroupUnitPosY = -m_UnitBase2.GetGroupScrollDrawPosY();
		// The selected panel's own offset becomes the scroll target in StepGroupSelectAnime.
		m_NextGroupUnitPosY = m_UnitGroupPanel[no].UnitLayout.OffsetPosY;
		m_StepReq = eSTEP.ANIME_GROUP_SELECT;
	}

	/// <summary>
	/// 表示中グループリストのNEWマークだけを更新する
	/// </summary>
	public void SetGroupListNewMarkUpdate()
	{
		// This only hides marks and never shows them. It needs a group list to be set, since
		// m_GroupList is not null-checked.
		for (int i=0; i<m_GroupList.Length; i++) {
			if (m_GroupList[i].m_NewMarkFg == false) {
				m_UnitGroupPanel[i].SetNewMarkDisp(UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}

	/// <summary>
	/// Returns 0 when StepInit has not built the base unit or the menu has been torn down.
	/// </summary>
	public float GetQuestScrollPosY()
	{
		if (m_UnitBase != null) {
			return m_UnitBase.GetQuestScrollDrawPosY();
		}
		return 0.0f;
	}

	public void SetQuestList(VillageSoloQuestInfo[] list, float scrollPosY = 0.0f)
	{
		// The position is used only when the quest list opens on the animation-skip path.
		m_QuestList = list;
		m_QuestScrollPosY = scrollPosY;
		m_StepReq = eSTEP.ANIME_QUEST_LIST_ON;
	}

	public void SetQuestListDisp(UnitLayout2.eDISP disp)
	{
		// Panels are looked up by id on the screen rather than through the array, so any id the
		// screen does not know is skipped.
		for (int i=0; i<m_QuestList.Length; i++) {
			string id = string.Format("{0},{1}", UNIT_QUEST, i);
			UnitLayout2 unit = m_Screen.GetUnit(id);
			if (unit != null) {
				unit.SetRefViewDisp("ROOT", disp);
			}
		}
	}

	/// <summary>
	/// 表示中クエストリストのNEWマークだけを更新する
	/// </summary>
	public void SetQuestListNewMarkUpdate()
	{
		// Hides the NEW mark on quests that are now read but not cleared. Cleared quests keep
		// their CLEAR or COMP mark, and unread quests are left as they are.
		for (int i=0; i<m_QuestList.Length; i++) {
			if (m_QuestList[i].m_ReadStatus == VillageSoloMain.eQuestRead.READ && m_QuestList[i].m_QuestStatus != VillageSoloMain.eQuestStat.CLEAR) {
				m_UnitQuestPanel[i].SetStateMark(ComQuestMainQuestPanelUnitLayout2.eStateMark.NEW, 0, UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}

	/// <summary>
	/// スタミナ分情報の設定
	/// </summary>
	public void SetStaminaDisp(int num, int stok, string time)
	{
		// Ignored until InitStart has built the mask unit, and again after StepExit.
		if (m_Enable) {
			m_UnitMask.SetStaminaNum(num);
			m_UnitMask.SetStaminaTime(time);
			m_UnitMask.SetStaminaItemNum(stok);
		}
	}
	
	/// <summary>
	/// タブNewの設定
	/// </summary>
	public void SetTabNewMarkDisp(int tabNo, UnitLayout2.eDISP disp)
	{
		// There is no m_Enable guard here, so this needs the mask unit from StepInit.
		m_UnitMask.SetTabNewMarkDisp(tabNo, disp);
	}

	/// <summary>
	/// チュートリアル以外のクエストのグレーアウト
	/// </summary>
	public void SetTutoQuestGrayout(int questNo, UnitLayout2.eDISP disp = UnitLayout2.eDISP.NONE)
	{
		// Dragging is turned off and every quest other than questNo is greyed. With disp left at
		// NONE, the matching quest's button is not changed. If several quests share that number,
		// all of them stay usable.
		if(m_QuestList == null){
			return;
		}
		m_UnitBase.SetQuestScrollEnable(false);
		for (int i=0; i<m_QuestList.Length; i++) {
			if (m_QuestList[i].m_QuestNo != questNo) {
				m_UnitQuestPanel[i].SetButtonDisp("btn_unit_body", UnitLayout2.eDISP.GLAYOUT);
			}else if (disp != UnitLayout2.eDISP.NONE) {
				m_UnitQuestPanel[i].SetButtonDisp("btn_unit_body", disp);
			}
		}
	}

	/// <summary>
	/// チュートリアル用クエストの一時的全表示
	/// </summary>
	public void SetTutoQuestAllVisible()
	{
		// Turns dragging back on and makes every quest button visible, including ones hidden or
		// greyed by their lock or restriction checks.
		if (m_QuestList == null) {
			return;
		}
		m_UnitBase.SetQuestScrollEnable(true);
		for (int i = 0; i < m_QuestList.Length; i++) {
			m_UnitQuestPanel[i].SetButtonDisp("btn_unit_body", UnitLayout2.eDISP.VISIBLE);
		}
	}

	/// <summary>
	/// 左上の所持素材箱の表示・非表示
	/// </summary>
	public void SetMtrlPanelDisp(bool enable)
	{
		// Shows or hides the whole material unit. It needs the unit that StepInit creates only
		// when the mask unit is enabled.
		if(enable == true){
			m_UnitMtrl.SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
		}else{
			m_UnitMtrl.SetRootViewDisp(UnitLayout2.eDISP.INVISIBLE);
		}
	}
	#endregion
}
