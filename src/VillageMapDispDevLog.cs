/*
 * Shows incoming rewards as a short stack of animated panels on the village map. A step machine
 * run from ContMain first loads the shared item assets, then builds one base layout and five
 * panels, each wrapped in a MapDispDevLogUnitAction. After that, SetWindowOpen queues up to ten
 * rewards and switches to the open step. In that step, each frame drops finished panels from the
 * slot list, moves the remaining panels forward, and starts at most one queued reward on a free
 * panel. ContMain also advances every panel animation and the screen, so it must run every frame;
 * ContDraw and ContOnGUI render the result.
 */
using UnityEngine;
using nsComDisp2DScreen;

/** @日本語 村マップ・開発ログをハンドリングする */
public class VillageMapDispDevLog {
	
// PUBLIC METHOD
	
// VAL
	public enum eBUTTON {
		NONE = 0,
		NUM,
	}
	
	public bool Enable {
		get { return m_Enable; }
	}
	
	private bool IsFirstStep {
		get { return m_StepCnt == 0; }
	}
	
	public string StepMsg {
		get { return m_Step.ToString(); }
	}
	
	public bool TouchEnable {
		get {
			if( m_Screen != null ){
				return m_Screen.TouchEnable;
			} else {
				return false;
			}
		} set {
			if( m_Screen != null ){
				m_Screen.SetTouchCheck( value );
			}
		}
	}
	
	public bool DispEnable {
		get {
			if( m_Screen != null ){
				return m_Screen.IsDisp();
			} else {
				return false;
			}
		} set {
			if( m_Screen != null ){
				m_Screen.SetDisp( value );
			}
		}
	}
	
	public Render2DManager.eLayer DrawLayer { get { return m_DrawLayer; } }
	public Render2DManager.eLayer DrawLayerMax { get { return m_DrawLayerMax; } }
	
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data ){
		Map2DRewardLogPointUnitLayout2.SetDataReferenceItem( data );
		Map2DRewardLogPanelUnitLayout2.SetDataReferenceItem( data );
	}
	
// FUNC
	public VillageMapDispDevLog( Layout2TouchManager touchMgr, Render2DManager.eLayer drawLayer ){
		m_TouchMgr = touchMgr;
		m_Screen = new Disp2DScreen2( m_TouchMgr );
		m_DrawLayer = drawLayer;
		m_PanelMax = 5;
	}
	
	// 村を離れる際に生じさせたオブジェクト達を開放
	public void ContChangeScene(){
		
		// アイテム系素材を開放
		if( m_RefItemData != null ){
			m_RefItemData.EndReference();
			m_RefItemData.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, false );
			m_RefItemData = null;
		}
		
		m_TouchMgr = null;
		m_Screen = null;
	}
	
	public void ContMain(){
		
		// A newly requested step restarts the counter at -1, so the increment makes its first call
		// see 0 and IsFirstStep is true. A request made during a step takes effect on the next
		// call.
		if( m_Step != m_StepReq ){
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		m_StepCnt++;
		
		switch( m_Step ){
		case eSTEP.INIT:
			StepInit();
			break;
		case eSTEP.EXIT:
			StepExit();
			break;
		case eSTEP.IDLE:
			StepIdle();
			break;
		case eSTEP.OPEN:
			StepOpenAnim();
			break;
		}
		
		// Panel animations advance every frame whatever the current step. Frame seconds matter
		// only to the hold countdown.
		if( m_PanelActionList != null ){
			for( int i=0;i<m_PanelActionList.Length;i++ ){
				if( m_PanelActionList[i] != null ){
					m_PanelActionList[i].Update( AppEnv.GetFrameSec() );
				}
			}
		}
		
		if( m_Screen != null ){
			m_Screen.Update( AppEnv.GetFrameSec(), DispEnable == false, false );
		}
	}
	
	public void ContDraw(){
		if( m_Screen != null ){
			m_Screen.Draw( DispEnable == false );
		}
	}
	
	public void ContOnGUI(){
		if( m_Screen != null ){
			m_Screen.OnGUI();
		}
	}
	
	public void InitStart(){
		// Runs the first init call immediately with count 0, so the request list exists before the
		// next ContMain. That call then continues from count 1 into asset loading.
		if( Enable == false ){
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}
	
	public void SetFinish(){
		
		// Releases everything at once. ContMain keeps calling StepExit while EXIT stays requested,
		// and those calls find the fields already null.
		if( Enable == true ){
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}
	
// FUNC
	private void StepInit(){
		
		if( IsFirstStep ){
			// 前提ステータスを組み立て
			m_ReqRewardList = new ComRewardData[DATA_LIST_MAX];
			m_StepSub = 0;
			
		} else {
			// Later init calls step through m_StepSub. A value of 0 starts the reference and the
			// asset bundle load, and 1 polls the load until it is done. Any other value is marked
			// -1, and init makes no further progress.
			if( m_StepSub == 0 ){
				// 参照する素材を指定
				m_RefItemData = new ComReferenceItemUnitLayout2( this.ToString() );
				SetDataReferenceItem( m_RefItemData );
				
				// 参照する素材を一括ロードの為に指定
				m_RefItemData.AddRefItem();
				
				m_RefItemData.StartReference();
				m_RefItemData.LoadAssetBundle_Start();
				m_StepSub = 1;
				
			} else if( m_StepSub == 1 ){
				
				if( m_RefItemData.LoadAssetBundle_Update() == false ){
				} else {
					m_UnitBase = new Map2DRewardLogPointUnitLayout2( true, m_Screen );
					m_UnitBase.CreateUnit( UNIT_BASE, -1, m_DrawLayer, true, null, null );
					// Panels are built only if the base unit came up. A panel whose unit fails
					// leaves a null action slot, which ContMain skips. Init still finishes and
					// reports enabled either way.
					if( m_UnitBase.Enable ){
						// アイテム札を作る
						m_RefActionList = new MapDispDevLogUnitAction[m_PanelMax];
						m_PanelActionList = new MapDispDevLogUnitAction[m_PanelMax];
						m_UnitPanel = new Map2DRewardLogPanelUnitLayout2[m_PanelMax];
						
						for( int i=0;i<m_PanelMax;i++ ){
							m_UnitPanel[i] = new Map2DRewardLogPanelUnitLayout2( true, m_Screen );
							m_UnitPanel[i].CreateUnit( UNIT_PANEL + i, i, m_DrawLayer, true, null, null );
							if( m_UnitPanel[i].Enable ){
								m_PanelActionList[i] = new MapDispDevLogUnitAction( m_UnitPanel[i] );
							}
						}
					}
					// 描画レイヤー最後尾
					m_DrawLayerMax = m_UnitBase.DrawLayer;
					
					// 準備終わり
					m_Enable = true;
					m_StepReq = eSTEP.IDLE;
				}
			}
			
			// 次の処理が指定されていない場合はタイムアラート
			else {
				SetStepSubAlert();
			}
		}
	}
	
	private void StepExit(){
		// 表示部品を開放
		if( m_Screen != null ){
			m_Screen.Release();
			m_Screen = null;
		}
	
		// アイテム系素材を開放
		if( m_RefItemData != null ){
			m_RefItemData.EndReference();
			m_RefItemData.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, false );
			m_RefItemData = null;
		}
		
		// アイテム札を開放
		m_RefActionList = null;
		m_PanelActionList = null;
		m_ReqRewardList = null;
		m_UnitPanel = null;
		m_UnitBase = null;
		
		m_Enable = false;
	}
	
	private void StepIdle(){
	}
	
	private void StepOpenAnim(){
			
		// 最初の処理
		if( IsFirstStep ){
			m_StepSub = 0;
			
		} else {
			
			// ステータスの進行状態
			// アイテム取得演出終わり
			if( m_StepSub == 0 ){
				
				// Slot order decides each panel's resting point. When a finished entry is found,
				// every later entry shifts one slot forward and is sent to that slot's in point
				// over 5 frames. For example, slots [A, B(done), C] become [A, C, null], with C
				// moving to point 1.
				if( m_RefActionList != null ){	// 終わっている物はパネルの順番を整え直す
					for(int i=0;i<m_RefActionList.Length;i++){
						if( m_RefActionList[i] != null ){
							if( m_RefActionList[i].IsAnimPlay == false ){
								// 終わっている物
								for(int j=i;j<(m_RefActionList.Length-1);j++){
									m_RefActionList[j] = m_RefActionList[j+1];
									m_RefActionList[j+1] = null;
									if( m_RefActionList[j] != null ){
										m_RefActionList[j].SetMovePos( m_UnitBase.GetInPointPos( j ), 5.0f );
									}
								}
								m_RefActionList[m_RefActionList.Length-1] = null;
							}
						}
					}
				}
				// Requests are served from the front, and the break limits this to one per frame.
				// If no panel action is free, the queue waits for a later frame.
				if( m_ReqRewardList != null ){	// リクエスト列を捜査する
					for(int i=0;i<m_ReqRewardList.Length;i++){
						if( m_ReqRewardList[i] != null ){
		
							// まだ有効なアイテム
							MapDispDevLogUnitAction unit = GetFreePanelAction();
							if( unit != null ){
								// 空きの演出有り
								// 格納先
								int freeIdx = GetFreeRefActionIdx();
								// The panel starts at its slot's out point, rests at the slot's in
								// point, and leaves toward the shared end position. The 3.5
								// becomes the hold time in seconds.
								unit.SetRewardData( m_ReqRewardList[i], m_UnitBase.GetOutPointPos( freeIdx ), m_UnitBase.GetInPointPos( freeIdx ), m_UnitBase.GetEndPos(), 0.5f, 3.5f, 0.2f );
								m_RefActionList[freeIdx] = unit;
								// 前に詰める
								for(int j=i;j<(m_ReqRewardList.Length-1);j++){
									m_ReqRewardList[j] = m_ReqRewardList[j+1];
									m_ReqRewardList[j+1] = null;
								}
								break;
							}
						}
					}
				}
			}
			
			// 次の処理が指定されていない場合はタイムアラート
			else {
				SetStepSubAlert();
			}
		}
	}
	
	private void SetStepSubAlert(){
		// -1 marks an unknown sub-step. Neither handler acts on it, so the step stalls until a new
		// step is requested and its first call resets m_StepSub to 0.
		if( m_StepSub != -1 ){
			m_StepSub = -1;
		}
	}
	
	private bool IsMoveAction(){
		for(int i=0;i<m_PanelMax;i++){
			if( m_PanelActionList[i].IsAnimPlay && m_PanelActionList[i].IsWaitAnimPlay == false ){
				return true;
			}
		}
		return false;
	}
	
	private int GetFreeActionNum(){
		int num = 0;
		for(int i=0;i<m_PanelMax;i++){
			if( m_PanelActionList[i].IsAnimPlay == false ){
				num++;
			}
		}
		return num;
	}
	
	private MapDispDevLogUnitAction GetFreePanelAction(){
		for(int i=0;i<m_PanelMax;i++){
			if( m_PanelActionList[i].IsAnimPlay == false ){
				return m_PanelActionList[i];
			}
		}
		return null;
	}
	
	private int GetFreeRefActionIdx(){
		for(int i=0;i<m_PanelMax;i++){
			if( m_RefActionList[i] == null ){
				return i;
			}
		}
		return (-1);
	}
	
	private bool SetRequestRewardData( ComRewardData data ){
		// Fills the first empty slot. Returns false when all ten slots are taken, or before init
		// has allocated the list.
		if( m_ReqRewardList != null ){
			
			for(int i=0;i<m_ReqRewardList.Length;i++){
				if( m_ReqRewardList[i] == null ){
					// なかったら挿入
					m_ReqRewardList[i] = data;
					
					// 挿入成功かえす
					return true;
				}
			}
		}
		// 挿入に失敗した
		return false;
	}
	
	public void SetRootDisp(UnitLayout2.eDISP disp){
		// Dereferences m_UnitBase, so this is only valid after init has built it.
		m_UnitBase.SetRootViewDisp( disp );
		if( m_UnitPanel != null ){
			for(int i=0;i<m_UnitPanel.Length;i++){
				m_UnitPanel[i].SetRootViewDisp( disp );
			}
		}
	}
	
	// touchbutton フィールドマップにパネル表示
	public void SetWindowOpen( ComRewardData[] list ){
		if( list != null ){
			for(int i=0;i<list.Length;i++){
				// When the queue is full, the remaining rewards are dropped without notice. The
				// open step is requested either way.
				if( SetRequestRewardData( list[i] ) == false ){
				}
			}
		}
		m_StepReq = eSTEP.OPEN;
	}
	
	public void SetWindowClose(){
		// Only hides the layouts. The step stays as it was, and queued requests are kept.
		SetRootDisp(UnitLayout2.eDISP.INVISIBLE);
	}
	
// VAL
	
/// @cond	
	// setup
	private enum eSTEP {
		NONE = 0,
		
		INIT,
		EXIT,
		IDLE,
		OPEN,
		
		NUM,
	}
	
	private enum eStepInit {
		ASSET_INIT = 0,
		ASSET_LOAD,
	}
	private const float	ANIM_TIME_WIN_OPEN = 0.15f;
	private const float	ANIM_TIME_WIN_CLOSE = 0.15f;
	
	private const string UNIT_BASE = 	"unit_base";
	private const string UNIT_PANEL = 	"unit_panel";
	private const int LOG_DISP_TIME = 	3;
	private const int DATA_LIST_MAX = 	10;	// 予約できる最大
	private int	m_PanelMax = 5;
	
	private int							m_StepCnt = -1;
	private eSTEP						m_Step;
	private eSTEP						m_StepReq;
	private int							m_StepSub;
	private ComRewardData[]				m_ReqRewardList;
	
	private Render2DManager.eLayer		m_DrawLayer;
	private Render2DManager.eLayer		m_DrawLayerMax;
	
	private Layout2TouchManager			m_TouchMgr;
	private Disp2DScreen2				m_Screen;
	private ComReferenceItemUnitLayout2	m_RefItemData;
	private Map2DRewardLogPointUnitLayout2	m_UnitBase;
	private Map2DRewardLogPanelUnitLayout2[]	m_UnitPanel;
	private MapDispDevLogUnitAction[]	m_PanelActionList;
	/// <summary>
	/// Active panels in display order: the index is the resting slot, and null means the slot is
	/// free.
	/// </summary>
	private MapDispDevLogUnitAction[]	m_RefActionList;
	
	private bool						m_Enable;
/// @endcond
}
