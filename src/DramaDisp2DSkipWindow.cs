/*
 * Runs a single-unit skip window through the same step machine as the log window, with a
 * Disp2DScreen2 that owns the unit. InitStart builds the base unit with its "btn_skip" button
 * hidden, and the window is displayed and touchable as soon as InitStart returns. The host shows
 * the button through SetButtonDisp, polls SelectButtonId for SKIP after a press, and clears it
 * with ResetButtonInfo. SetFinish clears the screen, and ContChangeScene releases it.
 */
using UnityEngine;


// ゲーム中コンテンツで利用しているドラマ会話スキップ用ウィンドウ
public class DramaDisp2DSkipWindow
{
	public enum eBUTTON
	{
		NONE = 0,
		SKIP,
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


	private Render2DManager.eLayer m_DrawLayer;
	private Layout2TouchManager m_TouchMgr;
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;

	private ComKaiwaSkipWindowUnitLayout2 m_UnitBase;
	
	private bool m_Enable;
	private eSTEP m_Step, m_StepReq;
	private eBUTTON m_SelectButtonId;
	/// <summary>
	/// Frame count within the current step; -1 means not yet counted.
	/// </summary>
	private int m_StepCnt = -1;
	
	public const string	UNIT_BASE	= "base";
	#endregion


	#region method

	// コンストラクタ
	public DramaDisp2DSkipWindow( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;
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
	#endregion

	// 照会情報リストの設定
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Only the skip window layout needs the reference data, since it is the only unit type
		// created here.
		ComKaiwaSkipWindowUnitLayout2.SetDataReferenceItem( data );
	}

	// リソース開放
	public void ContChangeScene()
	{
		if(m_Screen != null)
		{
			m_Screen.Release();
			m_Screen = null;
		}
		m_UnitBase = null;// ベース
		m_TouchMgr = null;
	}

	// メイン更新
	public void ContMain(bool visible = true)
	{
		// A pending step request is applied here and restarts the frame count.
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
			// The screen updates every frame, and the visible flag is passed inverted.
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
		// Calls do nothing while the window is built; StepInit then requests IDLE, which ContMain
		// picks up next frame.
		if( Enable == false ) {
			m_Step = DramaDisp2DSkipWindow.eSTEP.INIT;
			m_StepReq = DramaDisp2DSkipWindow.eSTEP.INIT;	// 次ステップ（即時切り替え）
			m_StepCnt = 0;

			StepInit();
		}
	}
	// 終了開始（外部用）
	public void SetFinish()
	{
		if(Enable)
		{
			m_Step = DramaDisp2DSkipWindow.eSTEP.EXIT;
			m_StepReq = DramaDisp2DSkipWindow.eSTEP.EXIT;	// 次ステップ（即時切り替え）
			m_StepCnt = 0;

			StepExit();
		}
	}

	// 初期化
	private void StepInit()
	{
		if( m_Enable == false ) {

			// ベース
			m_UnitBase = new ComKaiwaSkipWindowUnitLayout2( true, m_Screen ); 
			// The button callback is registered on the base unit itself, because "btn_skip"
			// belongs to that layout.
			m_UnitBase.CreateUnit( UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton );
			if ( m_UnitBase.Enable ) {
				// The skip button starts hidden, and SetButtonDisp with SKIP is the way to reveal
				// it.
				m_UnitBase.SetButtonDisp( "btn_skip", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}

		// Unlike the log window, this window is visible and accepts touches right after
		// initialisation.
		DispEnable = true;
		TouchEnable = true;

		m_Enable = true;

		m_StepReq = DramaDisp2DSkipWindow.eSTEP.IDLE;	// 次ステップ
	}

	// 終了
	private void StepExit()
	{
		// Clearing the screen removes the base unit; the screen object itself is kept for a later
		// InitStart.
		m_Screen.Clear();

		m_UnitBase = null;

		m_Enable = false;
		m_Step = DramaDisp2DSkipWindow.eSTEP.NONE;
		m_StepReq = DramaDisp2DSkipWindow.eSTEP.NONE;
		m_StepCnt = -1;

	}

	// 入力/更新
	private void StepIdle()
	{
	}

	// ボタン押下情報設定
	private void SetButtonInfo( eBUTTON id = 0 ) {
		m_SelectButtonId = id;
	}
	// ボタン押下情報リセット
	public void ResetButtonInfo() {
		SetButtonInfo( eBUTTON.NONE );
	}

	/// <summary>
	/// Needs InitStart first, because m_UnitBase is null before it and after SetFinish; any id
	/// other than SKIP is ignored.
	/// </summary>
	public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp ) {

		switch ( id ) 
		{
			case eBUTTON.SKIP:
				m_UnitBase.SetButtonDisp( "btn_skip", disp );
				break;
		}
	}
	#region Callback
	private void CallbackMenuButton( Layout2TouchInfo info ) {

		// Touch is turned off on any press; within this class only StepInit turns it back on, so a
		// caller wanting another press sets TouchEnable.
		TouchEnable = false;

		switch ( info.ID )
		{
			case "btn_skip":			SetButtonInfo( eBUTTON.SKIP );	break;
		}
	}
	#endregion
}
