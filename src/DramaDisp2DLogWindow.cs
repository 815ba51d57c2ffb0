/*
 * Runs a conversation-log window through a small step machine whose units all live on one
 * Disp2DScreen2. InitStart builds a base unit, a mask unit carrying a close button, and a pool of
 * panel units that are registered into the "scr_log" scroll area. The host calls ContMain each
 * frame to run the current step and update the screen, then calls ContDraw and ContOnGUI to render
 * it. SetWindowOpen fills the panels from "name,message" strings and plays the open animations.
 * SetWindowClose plays the close animations and raises a close request, which StepIdle clears once
 * both animations stop. SetFinish clears the screen, while ContChangeScene releases it.
 */
using System;
using UnityEngine;

// ゲーム中コンテンツで利用しているドラマ会話用ログウィンドウ
public class DramaDisp2DLogWindow
{
	public enum eBUTTON
	{
		NONE = 0,
		CLOSE,
		NUM
	}

	private enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		IDLE,
		NUM
	}

	#region Attributes

	/// <summary>
	/// SetWindowOpen uses this colour for the newest entry, at index 0, and uses MSG_COL_OLD, a
	/// grey, for every older entry.
	/// </summary>
	public static Color MSG_COL_NEW	= Color.white;
	public static Color MSG_COL_OLD	= new Color(0.6f, 0.6f, 0.6f, 1.0f);


	private Render2DManager.eLayer m_DrawLayer;
	private Layout2TouchManager m_TouchMgr;
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;

	private ComKaiwaLogWinBaseUnitLayout2 m_UnitBase;
	private ComKaiwaLogWinMaskUnitLayout2 m_UnitMask;
	private ComKaiwaLogPanelUnitLayout2[] m_PanelList;
	
	/// <summary>
	/// SetWindowOpen writes the list into panels by index, so the list it receives has to fit
	/// within this count.
	/// </summary>
	public const int		PANEL_MAX = 50;

	private bool m_Enable;
	/// <summary>
	/// m_StepReq is the requested step; ContMain copies it into m_Step at the start of the next
	/// frame and restarts the frame count.
	/// </summary>
	private eSTEP m_Step, m_StepReq;
	private eBUTTON m_SelectButtonId;
	/// <summary>
	/// Counts frames spent in the current step; -1 means not yet counted, so the first counted
	/// frame reads 0, which is what IsFirstStep tests.
	/// </summary>
	private int m_StepCnt = -1;
	/// <summary>
	/// m_OpenFg stays true from SetWindowOpen until StepIdle sees the close animations finish;
	/// m_CloseReqFg marks that pending close.
	/// </summary>
	private bool m_OpenFg, m_CloseReqFg;
	private const string	UNIT_BASE	= "unit_base";
	private const string	UNIT_MASK	= "unit_mask";
	private const string	UNIT_CLOSE	= "unit_close";
	private const string	UNIT_PANEL	= "unit_panel";
	#endregion


	#region method

	// コンストラクタ
	public DramaDisp2DLogWindow( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;
		// Every unit created later is attached to this screen, so releasing or clearing it takes
		// all of them with it.
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2( touchMgr );
	}

	// 使用中判定
	public bool Enable { get { return this.m_Enable; } }

	// 状態遷移　最初のステップか
	private bool IsFirstStep {get { return m_StepCnt == 0;}}


	// タッチ機能の有効/無効設定
	public bool	TouchEnable { get { return m_Screen != null ? m_Screen.TouchEnable : false; } set { if( m_Screen != null ) m_Screen.SetTouchCheck(value);} }
	public bool DispEnable { 
		get { return m_Screen != null ? m_Screen.IsDisp() : false; } 
		set { if( m_Screen != null ) m_Screen.SetDisp(value);} }
	// 選択状態取得
	public eBUTTON	SelectButtonId		{ get { return m_SelectButtonId; }set { m_SelectButtonId = value; } }
	public bool		IsOpen		{ get { return m_OpenFg; }}
	#endregion

	// 照会情報リストの設定
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Passes the same reference data to the three unit layout types that StepInit creates.
		ComKaiwaLogWinBaseUnitLayout2.SetDataReferenceItem( data );
		ComKaiwaLogWinMaskUnitLayout2.SetDataReferenceItem( data );
		ComKaiwaLogPanelUnitLayout2.SetDataReferenceItem( data );
	}

	// リソース開放
	public void ContChangeScene()
	{
		// Releases the screen and drops references, but m_Enable is left unchanged.
		if(m_Screen != null)
		{
			m_Screen.Release();
			m_Screen = null;
		}
		m_UnitBase = null;// ベース
		m_PanelList = null;
		m_TouchMgr = null;
	}

	// メイン更新
	public void ContMain(bool visible = true)
	{
		// A step change requested since the last frame takes effect here and restarts the frame
		// count.
		if( m_Step != m_StepReq ) {
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );

		switch( m_Step ) {
			case eSTEP.INIT:		StepInit();		break;
			case eSTEP.EXIT:		StepExit();		break;
			case eSTEP.IDLE:		StepIdle();	break;
		}

		// 画面管理を更新
		if(m_Screen != null)
		{
			// The screen is updated every frame, and the visible flag is passed inverted.
			m_Screen.Update( AppEnv.GetFrameSec(), !visible );
		}
	}
	// 描画更新
	public void ContDraw(bool visible = true)
	{
		if(m_Screen != null)
		{
			m_Screen.Draw( !visible );
		}
	}
	public void ContOnGUI()
	{
		if(m_Screen != null)
		{
			m_Screen.OnGUI();
		}
	}

	// 初期化開始（外部用）
	public void InitStart()
	{
		// Repeated calls do nothing while the window is built; StepInit runs at once instead of
		// waiting for the next ContMain.
		if( Enable == false ) {
			m_Step = DramaDisp2DLogWindow.eSTEP.INIT;
			m_StepReq = DramaDisp2DLogWindow.eSTEP.INIT;	// 次ステップ（即時切り替え）
			m_StepCnt = 0;

			StepInit();
		}
	}
	// 終了開始（外部用）
	public void SetFinish()
	{
		// Teardown runs immediately; StepExit sets both steps to NONE, so ContMain then dispatches
		// nothing.
		if(Enable)
		{
			m_Step = DramaDisp2DLogWindow.eSTEP.EXIT;
			m_StepReq = DramaDisp2DLogWindow.eSTEP.EXIT;	// 次ステップ（即時切り替え）
			m_StepCnt = 0;

			StepExit();
		}
	}

	// 初期化
	private void StepInit()
	{
		if( m_Enable == false ) {

			// ベース
			m_UnitBase = new ComKaiwaLogWinBaseUnitLayout2( true, m_Screen ); 
			m_UnitBase.CreateUnit( UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, null );
			if ( m_UnitBase.Enable ) {
			}
			//---------------------------------
			// マスク
			m_UnitMask = new ComKaiwaLogWinMaskUnitLayout2( true, m_Screen ); 
			// The mask draws one layer above the base, and the close button shares the mask's
			// layer.
			m_UnitMask.CreateUnit( UNIT_MASK, -1, m_DrawLayer+1, true, m_TouchMgr, null );
			if ( m_UnitMask.Enable ) {

				// 閉じるボタン
				ComCommBtnCloseUnitLayout2 unitBtnClose = new ComCommBtnCloseUnitLayout2( m_Screen );
				unitBtnClose.CreateUnit( UNIT_CLOSE, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
				if ( unitBtnClose.Enable ) {
					// Attaches the close button to the mask at anchor "atp_close", so it is shown
					// and animated with the mask.
					unitBtnClose.AddToUnit( m_UnitMask, ("atp_close") );
				}
			}
			//---------------------------------
			m_PanelList = new ComKaiwaLogPanelUnitLayout2[PANEL_MAX];
			for ( int i = 0; i < PANEL_MAX; i++ )
			{
				// Unit IDs run from "unit_panel,0" to "unit_panel,49".
				string strUnitID = UNIT_PANEL + "," + i;
				m_PanelList[i] = new ComKaiwaLogPanelUnitLayout2( true, m_Screen ); 
				m_PanelList[i].CreateUnit( strUnitID, i, m_UnitBase.DrawLayer, true, m_TouchMgr, null );
			}

			//一覧にスクロールユニットを追加する
			for ( int i=49 ; i>=0 ; i-- ) 
			{
				if ( m_PanelList[i].Enable )
				{
					m_Screen.AddScrollUnit( "scr_log", m_PanelList[i].UnitId, true );
				}
			}
			// The first offset gives the scroll area a top margin of 20; all other sides are 0.
			m_Screen.SetScrollMargin( "scr_log", new RectOffset( 0, 0, 20, 0 ),  new RectOffset( 0, 0, 0, 0 ));
			m_Screen.SortScrollUnit( "scr_log", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V, true );
			

		}

		// The window is built hidden and untouchable, and SetWindowOpen makes it visible.
		DispEnable = false;
		TouchEnable = false;

		m_Enable = true;

		m_StepReq = DramaDisp2DLogWindow.eSTEP.IDLE;	// 次ステップ
	}

	// 終了
	private void StepExit()
	{
		m_Screen.Clear();

		m_PanelList = null;
		m_UnitBase = null;
		m_OpenFg = false;
		m_CloseReqFg = false;

		m_Enable = false;
		m_Step = DramaDisp2DLogWindow.eSTEP.NONE;
		m_StepReq = DramaDisp2DLogWindow.eSTEP.NONE;
		m_StepCnt = -1;

	}

	// 入力/更新
	private void StepIdle()
	{

		// While either close animation still plays, the step returns early and checks again next
		// frame; IsOpen only turns false after both stop.
		if ( m_CloseReqFg ) {
			if ( m_UnitBase.IsPlayAnime ) return;
			if ( m_UnitMask.IsPlayAnime ) return;
			m_CloseReqFg = false;
			m_OpenFg = false;
		}

	}

	// ボタン押下情報設定
	private void SetButtonInfo( eBUTTON id = 0 ) {
		m_SelectButtonId = id;
	}
	// ボタン押下情報リセット
	public void ResetButtonInfo() {
		SetButtonInfo( eBUTTON.NONE );
	}

	#region Callback
	private void CallbackMenuButton( Layout2TouchInfo info ) {

		// Any press disables touch, so further presses are ignored until TouchEnable is set again;
		// the caller reads the result from SelectButtonId.
		TouchEnable = false;

		switch ( info.ID )
		{
			// Only "comm_btn_close" maps to a button; any other ID leaves the selection unchanged.
			case "comm_btn_close":			SetButtonInfo( eBUTTON.CLOSE );	break;
		}
	}
	#endregion
	//=========================================================================
	// 会話ログ画面の操作メソッド
	//=========================================================================
	#region MENU
	public void SetWindowOpen( string[] list, float time)
	{
		if( Enable )
		{
			//一度全部非表示にする
			for( int i=0; i<PANEL_MAX; i++ )
			{
				// Every panel is cleared and hidden first, then the first five are shown again as
				// empty rows, so a short log still fills five rows.
				m_PanelList[i].SetName( string.Empty, Color.white );
				m_PanelList[i].SetMsg( string.Empty, Color.white );
				m_PanelList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				if ( i < 5 ) 
				{
					m_PanelList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				}
			}

			for ( int i=0; i<list.Length; i++ ) 
			{
				// Each entry needs at least one comma: "Guide,Hello" gives the name "Guide" and
				// the message "Hello", and any text after a second comma is dropped.
				string[] strTemp = list[i].Split(',');
				//最新のものは、文字色を白くする
				if ( i == 0 ) {
					m_PanelList[i].SetName( strTemp[0], MSG_COL_NEW );
					m_PanelList[i].SetMsg( strTemp[1], MSG_COL_NEW );
				} else {
					m_PanelList[i].SetName( strTemp[0], MSG_COL_OLD );
					m_PanelList[i].SetMsg( strTemp[1], MSG_COL_OLD );
				}
				m_PanelList[i].SetRootViewDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}

			// Panel visibility has just changed, so the scroll list is sorted vertically again.
			m_Screen.SortScrollUnit( "scr_log", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V, true );
			
			m_Screen.SetScrollTargetPosTermY( "scr_log", 0.2f );

			// Both animations get the same duration, so the base and the mask open together.
			m_UnitBase.SetAnime( "anm_base_open", time );
			m_UnitMask.SetAnime( "anm_mask_open", time );

			DispEnable = true;
			TouchEnable = false;
			m_OpenFg = true;
			m_CloseReqFg = false;

			ComSound.PlaySe(ComSound.eSeList.WINDOW_ON);
		}

	}
	public void SetWindowClose( float time = 0 )
	{
		if( Enable ) {
			ResetButtonInfo();

			m_UnitBase.SetAnime( "anm_base_close", time );
			m_UnitMask.SetAnime( "anm_mask_close", time );

			TouchEnable = false;
			// With time 0 the display turns off at once and no sound plays; otherwise the window
			// stays displayed while the close animations run and the close sound plays.
			if ( time == 0) {
				DispEnable = false;
			}else{
				ComSound.PlaySe(ComSound.eSeList.WINDOW_OFF);
			}
			m_CloseReqFg = true;

		}
	}

	#endregion

}
