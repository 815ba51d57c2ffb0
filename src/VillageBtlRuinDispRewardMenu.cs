/*
 * Runs a 2D reward screen made of one base unit layout with three treasure boxes, their arrows and
 * a receipt button, driven by a small step machine. InitStart builds the screen at once and
 * requests IDLE; ContMain applies any pending step request, runs that step's handler and updates
 * the screen, while ContDraw and ContOnGUI pass drawing on to it. A touch on a known button
 * records which button or box was pressed and leaves touch off until the caller reads
 * SelectButtonId and SelectUnitNo and sets TouchEnable again. SetRewardData maps one
 * CorpsQuestClear result onto the layout, and SetFinish releases the screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class VillageBtlRuinDispRewardMenu
{
	static Dictionary<string,int> ht;
	/// <summary>
	/// A static call, so the reference item goes to the ComCorpsRewardBaseUnitLayout2 class itself
	/// rather than to any one menu instance.
	/// </summary>
	static public void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComCorpsRewardBaseUnitLayout2.SetDataReferenceItem( data );
	}
	
	/// <summary>
	/// Unit name passed to CreateUnit when StepInit builds the base layout.
	/// </summary>
	public const string UNIT_BASE = "base";

	private Render2DManager.eLayer m_Layer;
	/// <summary>
	/// Only set by StepInit, to one above m_Layer; before InitStart it keeps the enum's default
	/// value.
	/// </summary>
	private Render2DManager.eLayer m_LayerMax;

	private Layout2TouchManager m_TouchMgr;
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;

	private ComCorpsRewardBaseUnitLayout2 m_UnitBase;
	
	private bool m_Enable = false;
	private eSTEP m_Step = eSTEP.NONE;
	/// <summary>
	/// Requested step; ContMain switches m_Step to it on its next call, so a request made inside a
	/// handler takes effect one call later.
	/// </summary>
	private eSTEP m_StepReq = eSTEP.NONE;
	/// <summary>
	/// Frames spent in the current step; set to -1 on a step change so that the AddCount call right
	/// after restarts it for the new step, and IsFirstStep tests it against 0.
	/// </summary>
	private int m_StepCnt = -1;

	private eBUTTON m_SelectButtonId;
	/// <summary>
	/// Box index 0 to 2 when the BOX button is selected, -1 otherwise.
	/// </summary>
	private int m_SelectUnitNo = -1;

	public enum eBUTTON : int
	{
		NONE = 0,

		// メイン
		RECEIPT,
		BOX,
		
		NUM	
	}

	/// <summary>
	/// Creates only the screen; no unit exists until InitStart runs StepInit, so SetRewardData,
	/// SetButtonDisp and the box methods need InitStart first.
	/// </summary>
	public VillageBtlRuinDispRewardMenu( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		m_TouchMgr = touchMgr;
		m_Layer = layer;
		
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2( touchMgr );
	}

	public bool Enable{ get{ return m_Enable;} }
	private bool IsFirstStep{ get{ return m_StepCnt==0; } }
	public string StepMsg{ get{ return m_Step.ToString();} }

	public bool TouchEnable
	{
		get{ return m_Screen!=null ? m_Screen.TouchEnable : false ;}
		set{ if ( m_Screen != null ){ m_Screen.SetTouchCheck(value); } }
	}

	public bool DispEnable
	{
		get{ return m_Screen != null ? m_Screen.IsDisp() : false ;}
		set{ if ( m_Screen != null ) m_Screen.SetDisp(value); }
	}
	
	public eBUTTON SelectButtonId
	{
		get{ return m_SelectButtonId; }
		set{ m_SelectButtonId = value;}
	}
	public int SelectUnitNo
	{
		get{ return m_SelectUnitNo; }
		set{ m_SelectUnitNo = value;}
	}

	public Render2DManager.eLayer Layer{ get{ return m_Layer; } }
	public Render2DManager.eLayer LayerMax{ get{ return m_LayerMax; } }
	
	/// <summary>
	/// Drops the references only; unlike StepExit it does not call Release. Afterwards the null
	/// checks in ContDraw, ContOnGUI and the touch and display properties make them do nothing.
	/// </summary>
	public void ContChangeScene()
	{
		m_UnitBase = null;
		m_TouchMgr = null;
		m_Screen = null;
	}
	
	public void ContMain()
	{
		
		if ( m_Step != m_StepReq )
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

		// Runs after the step handler, so changes made by that handler are picked up by the same
		// update.
		if ( m_Screen != null )  m_Screen.Update( AppEnv.GetFrameSec(), false, false );
		
	}

	public void ContDraw()
	{
		if ( m_Screen != null )
		{
			m_Screen.Draw( false );
		}
	}
	public void ContOnGUI()
	{
		if ( m_Screen != null )
		{
			m_Screen.OnGUI();
		}
	}
	/// <summary>
	/// Runs StepInit right away instead of waiting for ContMain; the Enable check makes a second
	/// call do nothing while the menu is open. StepInit leaves IDLE requested, so the next ContMain
	/// moves to IDLE.
	/// </summary>
	public void InitStart()
	{
		if ( !Enable )
		{
			m_Step = eSTEP.INIT;	
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}

	/// <summary>
	/// Runs StepExit right away; it sets the step back to NONE, so later ContMain calls match no
	/// case and only skip the null screen.
	/// </summary>
	public void SetFinish()
	{
		if ( Enable )
		{
			m_Step = eSTEP.EXIT;	
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}

	/////////////////////////////////////

	private enum eSTEP : int
	{
		NONE = 0,

		INIT,
		EXIT,
		IDLE,
	
		NUM	
	}
	
	private void StepInit()
	{

		// Touch stays off after init; nothing here turns it back on, so the caller must set
		// TouchEnable.
		m_Screen.SetTouchCheck(false);
		// BASE&宝箱
		m_UnitBase = new ComCorpsRewardBaseUnitLayout2( true, m_Screen );
		// CallbackMenuButton becomes the touch handler for every button in this unit.
		m_UnitBase.CreateUnit( UNIT_BASE, -1, m_Layer, true, m_TouchMgr, CallbackMenuButton );
		if ( m_UnitBase.Enable ) ;

		m_LayerMax = m_Layer + 1;
		
		// おわり
		m_Enable = true;
		// Only a request; m_Step changes to IDLE on the next ContMain.
		m_StepReq = eSTEP.IDLE;
	}
	private void StepExit()
	{
		
		if( m_Screen != null )
		{
			// The screen is nulled after release so the null checks elsewhere skip it; m_UnitBase
			// is left as it is.
			m_Screen.Release();
			m_Screen = null;
		}

		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
		m_Enable = false;
	}
	
	private void StepIdle()
	{
		
	}

	
	private void SetButtonInfo( eBUTTON id = eBUTTON.NONE, int unitNo = -1 )
	{
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	public void ResetButtonInfo()
	{
		SetButtonInfo( eBUTTON.NONE, -1 );
	}

	/// <summary>
	/// Only RECEIPT is handled; any other id is ignored.
	/// </summary>
	public void SetButtonDisp(eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		//どのボタンか
		switch( id )	
		{
			case eBUTTON.RECEIPT: m_UnitBase.SetReceiptButtonDisp(disp); break;
			default:break;
		}
	}

	/////////////////////////////////////
	// コールバック
	
	// メニューボタン
	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// Touch goes off on every touch. A known ID leaves it off so the caller can act on the
		// selection; an unknown ID clears the selection and turns touch back on.
		TouchEnable = false;
		switch( info.ID )
		{
			// Each box button and the lock text of the same box give the same unit number, 0 to 2.
			case "btn_treasure":	SetButtonInfo( eBUTTON.RECEIPT, -1 ); break;
			case "btn_box1":	SetButtonInfo( eBUTTON.BOX, 0 ); break;
			case "btn_box2":	SetButtonInfo( eBUTTON.BOX, 1 ); break;
			case "btn_box3":	SetButtonInfo( eBUTTON.BOX, 2 ); break;
			case "txt_key1_lock":	SetButtonInfo( eBUTTON.BOX, 0 ); break;
			case "txt_key2_lock":	SetButtonInfo( eBUTTON.BOX, 1 ); break;
			case "txt_key3_lock":	SetButtonInfo( eBUTTON.BOX, 2 ); break;
			default:	ResetButtonInfo(); TouchEnable = true; break;
		}
	}

	public void SetRewardData( CorpsQuestClear data, int rewardStoneNum  )
	{
		bool rewardFlg = false;
		// 宝箱判定
		for( int i = 0; i < CorpsQuestClear.REWARD_MAX; i++ )
		{
			// m_RewardIdxList[i] picks the slot reward i is drawn in, so the order chosen when the
			// list was parsed decides where each reward appears.
			ComCorpsRewardBaseUnitLayout2.eTreasureId treasureId = (ComCorpsRewardBaseUnitLayout2.eTreasureId)data.m_RewardIdxList[i];
				// 当たった個数が 1 以上の場合は電文が帰ってきた順に移動させるので ソートはせずに順番通り 
			m_UnitBase.SetRewardData( 	treasureId, data.m_RewardName[ i ], data.m_RewardCount[ i ], data.m_RewardImageNo[ i ], data.m_RewardRare[i] );

			// 当たってたら矢印表示
			if( data.m_RewardFlg[ i ] != 0 )
			{
				m_UnitBase.SetArrowDisp( treasureId, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );	// 当たっている個数が 1 以上の場合は右側固定でずっと表示
				// Set when any flag is nonzero; it decides between LOCK and FIRST_CLOSE below.
				rewardFlg = true;
			}
			else
			{
				m_UnitBase.SetArrowDisp( treasureId, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}

		bool boxOpenFlg = false;
		// 当たりがあるなら鍵付きの箱、なければすべて閉じた宝箱
		if( data.GetRewardNum() < 3 )
		{
			// Only when fewer than three flags equal 1 are all slots first reset, to LOCK with the
			// stone count if any reward was won, else to FIRST_CLOSE. Example: flags {1,0,0} give
			// GetRewardNum 1, so all three slots go LOCK, then the next loop opens one.
			int stoneNum = rewardStoneNum;
			for( int i = 0; i < CorpsQuestClear.REWARD_MAX; i++ )
			{
				// Here the slot is the loop index itself, not taken from m_RewardIdxList.
				ComCorpsRewardBaseUnitLayout2.eTreasureId treasureId = (ComCorpsRewardBaseUnitLayout2.eTreasureId)i;

				if( rewardFlg )
				{
					m_UnitBase.SetTreasureBox( treasureId, ComCorpsRewardBaseUnitLayout2.eBoxState.LOCK, stoneNum );
				}
				else
				{
					m_UnitBase.SetTreasureBox( treasureId, ComCorpsRewardBaseUnitLayout2.eBoxState.FIRST_CLOSE, 0 );
				}
			}
		}


		// 開ける箱
		for( int i = 0; i < CorpsQuestClear.REWARD_MAX; i++ )
		{
			// 表示中箱
			if( data.m_RewardFlg[ i ] == 1 )
			{
				// m_RewardPos is 1-based: a position of 1 opens slot 0.
				ComCorpsRewardBaseUnitLayout2.eTreasureId treasureId = (ComCorpsRewardBaseUnitLayout2.eTreasureId)(data.m_RewardPos[ i ] - 1);
				// Runs after the reset loop so opened boxes overwrite the LOCK state; the receipt
				// button is shown only if at least one box was opened.
				m_UnitBase.SetTreasureBox( treasureId, ComCorpsRewardBaseUnitLayout2.eBoxState.OPEN, 0 );
				boxOpenFlg = true;
			}
		}
		
		// 開いた宝箱がない場合
		if( !boxOpenFlg )
		{
			// 右上の受け取るはグレーアウト
			m_UnitBase.SetReceiptButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );
		}
		else
		{
			// 右上の受け取る（宝箱が開く）は表示
			m_UnitBase.SetReceiptButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}
	}

	/// <summary>
	/// Starts the opening state of slot no (0 to 2); poll IsTreasureBoxOpenEnd with the same number
	/// to know when it has finished.
	/// </summary>
	public void SetTreasureBoxOpen( int no )
	{
		m_UnitBase.SetTreasureBox( (ComCorpsRewardBaseUnitLayout2.eTreasureId)(0 + no), ComCorpsRewardBaseUnitLayout2.eBoxState.OPEN_START, 0 );
	}

	public bool IsTreasureBoxOpenEnd(int no)
	{
		return m_UnitBase.IsTreasureBoxAnimeEnd( (ComCorpsRewardBaseUnitLayout2.eTreasureId)(0 + no ) );
	}
}
