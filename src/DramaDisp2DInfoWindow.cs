/*
 * Manages an information window layout on a touch-enabled Disp2DScreen2 with the same step machine
 * as the background. InitStart and SetFinish run StepInit or StepExit at once, and ContMain runs
 * the current step and updates the screen. The window starts hidden; SetWindowOpen shows and opens
 * it, and SetWindowClose closes it. Each MAIN frame uses the open flag, the unit's animation state
 * and IconDispFg to decide whether the enter icon is visible.
 */
using UnityEngine;

public class DramaDisp2DInfoWindow
{
	/***********************************************************************************************
		* enum定義.
		**********************************************************************************************/
	private enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		MAIN,
		
		NUM,
	}

	/***********************************************************************************************
	 * privateメンバ.
	 **********************************************************************************************/
	//レイアウト情報
	public	const string			UNIT_BASE = "base";
	
	//ステータス系.
	private Render2DManager.eLayer	m_DrawLayer;
	private Layout2TouchManager		m_TouchMgr;
	private nsComDisp2DScreen.Disp2DScreen2		m_Screen;
	private ComDramaInfoWindowUnitLayout2	m_UnitBase;
	private bool					m_Enable = false;
	private eSTEP					m_Step = eSTEP.NONE;
	private eSTEP					m_StepReq = eSTEP.NONE;
	private int						m_StepCnt = -1;
	private bool					m_OpenFg = false;
	private bool					m_IconDispFg = true;
	/**
	 *	@brief コンストラクタ
	 */
	public DramaDisp2DInfoWindow(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(m_TouchMgr);
	}
	
	/// <summary>
	/// 許可フラグ取得
	/// </summary>
	public bool Enable
	{
		get { return m_Enable; }
	}

	/// <summary>
	/// 開始ステップか
	/// </summary>
	private bool IsFirstStep
	{
		get { return m_StepCnt == 0; }
	}
	
	/// <summary>
	/// タッチ処理遷移フラグ
	/// </summary>
	public bool TouchEnable {
		get {
			if (m_Screen != null) {
				return m_Screen.TouchEnable;
			}
			return false;
		}
		set {
			if (m_Screen != null) {
				m_Screen.SetTouchCheck(value);
			}
		}
	}
	
	/// <summary>
	/// 表示フラグ
	/// </summary>
	public bool DispEnable {
		get {
			if (m_Screen != null) {
				return m_Screen.IsDisp();
			}
			return false;
		}
		set {
			if (m_Screen != null) {
				m_Screen.SetDisp(value);
			}
		}
	}
	
	public bool IconDispFg {
		get {
			return m_IconDispFg;
		}
		set {
			m_IconDispFg = value;
		}
	}
	
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data) {
		ComDramaInfoWindowUnitLayout2.SetDataReferenceItem(data);
	}
	
	/// <summary>
	/// シーン切り替わりに対応した継続処理の破棄を行う
	/// </summary>
	public void ContChangeScene()
	{
		// Unlike StepExit this releases and nulls the screen, after which the screen-based members
		// return false or do nothing.
		if (m_Screen != null)
		{
			m_Screen.Release();
			m_Screen = null;
		}

		m_UnitBase = null;
		m_TouchMgr = null;
	}
	
	/// <summary>
	/// メイン.
	/// </summary>
	public void ContMain(bool visible = true)
	{
		//ステップ.
		if (m_Step != m_StepReq) {
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount(ref m_StepCnt, 1);

		switch (m_Step) {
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

		if (m_Screen != null)
		{
			m_Screen.Update(AppEnv.GetFrameSec(), !visible, false );
		}
	}
	
	/// <summary>
	/// 描画継続処理.
	/// </summary>
	public void ContDraw(bool visible = true)
	{
		if (m_Screen != null)
		{
			m_Screen.Draw(!visible);
		}
	}

	/// <summary>
	/// GUI描画
	/// </summary>
	public void ContOnGUI()
	{
		if (m_Screen != null)
		{
			m_Screen.OnGUI();
		}
	}

	/// <summary>
	/// 開始処理.
	/// </summary>
	public void	InitStart()
	{
		if (Enable == false) {
			m_Step = eSTEP.INIT;		//即設定.
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			
			//直接初期化処理を呼ぶ
			StepInit();
		}
	}

	/// <summary>
	/// 終了リクエスト.
	/// </summary>
	public void SetFinish()
	{
		if (Enable == true) {
			m_Step = eSTEP.EXIT;		//即設定.
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;

			//直接終了処理を呼ぶ
			StepExit();
		}
	}

	private void StepInit()
	{
		// Guarded so that an existing unit is not replaced; no touch callback is registered.
		if (m_Enable == false) {
			//メインユニット
			m_UnitBase = new ComDramaInfoWindowUnitLayout2( true, m_Screen );
			m_UnitBase.CreateUnit(UNIT_BASE,		//Unit ID.
				                      -1,				//バリアントファイル.
				                      m_DrawLayer,		//draw layer.
				                      true,				//touch on.
				                      m_TouchMgr,		//touch manager.
				                      null);
			if (m_UnitBase.Enable) {
			}
		}
		
		//非表示にしておく.
		m_Screen.SetDisp(false);

		m_Enable = true;
		
		//通常.
		m_StepReq = eSTEP.MAIN;
	}
	
	private void StepExit()
	{
		m_Screen.Clear();
		m_UnitBase = null;
		
		//各種ステータス初期化.
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
		
		m_Enable = false;
	}
	private void StepMain()
	{
		// Checked every MAIN frame: the icon shows only while the window is open, the unit is not
		// playing an animation and IconDispFg is set. Any other state forces it invisible.
		if (m_OpenFg && !m_UnitBase.IsPlayAnime && m_IconDispFg)
		{
			//展開中でアニメーション再生中でなければアイコンを表示する
			m_UnitBase.SetEnterIconDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			//閉じた瞬間に上書き（念のため）
			m_UnitBase.SetEnterIconDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}
	
	/// <summary>
	/// 展開.
	/// </summary>
	public void SetWindowOpen(int x, int y, float time, bool iconDispFg)
	{
		// The sound plays on every call, even if the window is already open.
		ComSound.PlaySe( ComSound.eSeList.WINDOW_OPEN );
		
		m_Screen.SetDisp(true);
		m_UnitBase.SetWindowOpen(x, y, time);
		m_OpenFg = true;
		
		// The new icon flag replaces IconDispFg and takes effect on the next StepMain.
		m_IconDispFg = iconDispFg;
	}
	
	/// <summary>
	/// 格納.
	/// </summary>
	public void SetWindowClose(float time=0)
	{
		m_UnitBase.SetWindowClose(time);
		// Only an immediate close (time 0) hides the screen here. With a duration the screen stays
		// displayed and only the unit is told to close.
		if (time == 0) {
			m_Screen.SetDisp(false);
		}
		m_OpenFg = false;
	}

	/// <summary>
	/// ドラマ用にメッセージのみセットする
	/// </summary>
	public void SetMessage( string msg )
	{
		m_UnitBase.SetMessage( msg );
	}
}
