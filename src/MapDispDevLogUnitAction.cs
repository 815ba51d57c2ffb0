/*
 * Animates one reward panel through three phases driven by per-frame Update calls: a slide toward
 * a resting point, a timed hold, then a slide out that fades the panel before hiding it.
 * SetRewardData arms all three phase flags at once, and Update runs only the first pending phase
 * on each call, so the phases always run in order. During the hold, SetMovePos can insert a move
 * to a new resting point; the move takes priority and pauses the hold countdown. Slide steps are
 * fixed amounts per call and are not scaled by elapsed time.
 */
using UnityEngine;
using nsComDisp2DScreen;

internal class MapDispDevLogUnitAction {
	
// PUBLIC METHOD
	
// VAL

	public bool IsAnimPlay {
		get {
			if( m_InAnimFg || m_WaitAnimFg || m_OutAnimFg ){
				return true;
			}
			return false;
		}
	}
	
	public bool IsWaitAnimPlay {
		get {
			if( m_InAnimFg == false && m_WaitAnimFg ){
				return true;
			}
			return false;
		}
	}


// FUNC

	public MapDispDevLogUnitAction( Map2DRewardLogPanelUnitLayout2 unit ){
		if( unit != null ){
			m_UnitPanel = unit;
			m_UnitPanel.UnitLayout.SetRootPos( -999.0f, -999.0f );
		}
	}
	
	public void Update( float updateDt ){

		// Checked before the other phases so the hold timer does not run during a move. Arrival is
		// tested on y alone, which assumes y decreases.
		if( m_MoveAnimFg ){
			m_Pos += m_MoveAddVec;
			if( m_Pos.y <= m_MovePos.y ){
				m_Pos.y = m_MovePos.y;
				m_MoveAnimFg = false;
				m_OutAddVec = (m_EndPos - m_Pos) / 5.0f;
			}
			m_UnitPanel.UnitLayout.SetRootPos( m_Pos.x, m_Pos.y );
			m_UnitPanel.UnitLayout.SetRootColor( new Color(1.0f,1.0f,1.0f,1.0f) );
			
		} else if( m_InAnimFg ){
			m_Pos += m_InAddVec;
			// Arrival is tested on x alone. With from (100,0) and to (0,0) the step is (-20,0), so
			// x reaches 0 after five calls.
			if( m_Pos.x <= m_ToPos.x ){
				m_Pos.x = m_ToPos.x;
				m_InAnimFg = false;
			}
			m_UnitPanel.UnitLayout.SetRootPos( m_Pos.x, m_Pos.y );
			m_UnitPanel.UnitLayout.SetRootColor( new Color(1.0f,1.0f,1.0f,1.0f) );
		} else if( m_WaitAnimFg ){
			m_WaitTime -= updateDt;
			if( m_WaitTime < 0.0f ){
				m_WaitTime = 0.0f;
				m_WaitAnimFg = false;
				m_OutAddVec = (m_EndPos - m_Pos) / 5.0f;
				m_OutAddVec.y = -10.0f;
			}
			
		} else if( m_OutAnimFg ){
			// Alpha is the remaining y distance over 50 units, capped at 1. With a y step of -10,
			// a panel 40 above the end gets 40/10/5 = 0.8. It is computed before this call's step.
			float	fCol = (m_EndPos.y - m_Pos.y) / m_OutAddVec.y / 5.0f;
			if( fCol > 1.0f ){
				fCol = 1.0f;
			}
			
			m_Pos += m_OutAddVec;
			if( m_Pos.y <= m_EndPos.y ){
				m_Pos.y = m_EndPos.y;
				m_OutAnimFg = false;
			}
			m_UnitPanel.UnitLayout.SetRootPos( m_Pos.x, m_Pos.y );
			m_UnitPanel.UnitLayout.SetRootColor( new Color(1.0f,1.0f,1.0f,fCol) );
		} else {
			// Runs whenever no phase flag is set, so the panel is hidden again on each such call.
			m_UnitPanel.SetRootViewDisp( UnitLayout2.eDISP.INVISIBLE );
		}
	}
	
	public void Reset(){
		if( m_UnitPanel != null ){
			m_UnitPanel.UnitLayout.SetRootPos( -1000.0f, -1000.0f );
			m_UnitPanel.SetRootViewDisp( UnitLayout2.eDISP.INVISIBLE );
		}
		m_UnitPanel = null;
		m_Pos = Vector2.zero;
		m_ToPos = Vector2.zero;
		m_EndPos = Vector2.zero;
		m_WaitTime = 0.0f;
		m_InAnimFg = false;
		m_OutAnimFg = false;
		m_WaitAnimFg = false;
		m_MoveAnimFg = false;
		m_InAddVec = Vector2.zero;
		m_OutAddVec = Vector2.zero;
		m_MoveAddVec = Vector2.zero;
	}
	
	public void SetRewardData(
			ComRewardData			data,
			Vector2					fromPos,
			Vector2					toPos,
			Vector2					endPos,
			float					inTime,
			float					waitTime,
			float					outTime
	){
		if( m_UnitPanel != null){
			m_UnitPanel.SetPanelData( data );
			m_Pos = fromPos;
			m_ToPos = toPos;
			m_EndPos = endPos;
			m_WaitTime = waitTime;
			m_InAnimFg = true;
			m_OutAnimFg = true;	
			m_WaitAnimFg = true;
			m_MoveAnimFg = false;
			m_InAddVec = (toPos - fromPos) / 5.0f;
			m_OutAddVec = (endPos - toPos) / 5.0f;
			m_MoveAddVec = Vector2.zero;
			m_OutAddVec.y = -10.0f;
			m_UnitPanel.UnitLayout.SetRootPos( m_Pos.x, m_Pos.y );
			m_UnitPanel.SetRootViewDisp( UnitLayout2.eDISP.VISIBLE );
		}
	}
	
	public void SetMovePos( Vector2 movePos, float moveFrame ){
		if( IsWaitAnimPlay ){
			m_MovePos = movePos;
			m_MoveAnimFg = true;
			// The step is computed only while it is zero. A later call during the same hold keeps
			// the first step and changes only the target. For example, y 100 to 60 over 5 frames
			// gives (0,-8).
			if( m_MoveAddVec == Vector2.zero ){
				m_MoveAddVec = (movePos - m_Pos) / moveFrame;
			}
		}
	}
	
// MEMBER
	private Map2DRewardLogPanelUnitLayout2	m_UnitPanel;
	private Vector2							m_Pos;
	private Vector2							m_ToPos;
	private Vector2							m_EndPos;
	private Vector2							m_MovePos;
	private Vector2							m_InAddVec;
	private Vector2							m_OutAddVec;
	private Vector2							m_MoveAddVec;
	private float							m_WaitTime;
	private bool							m_InAnimFg;
	private bool							m_WaitAnimFg;
	private bool							m_OutAnimFg;
	private bool							m_MoveAnimFg;
}
