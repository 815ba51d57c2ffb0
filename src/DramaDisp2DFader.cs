/*
 * Shows a fixed layout on its own Disp2DScreen2, which has no touch manager, on the draw layer
 * given at construction. InitStart and SetFinish call StepInit or StepExit directly. ContMain then
 * moves to the step they requested: IDOL, which does nothing, or NONE. ContMain, ContDraw and
 * ContGuiMain forward to the screen, passing the negation of DispEnable as the hidden state.
 */
using UnityEngine;

/**
 * 会話シーン用フェーダー.
 */
public class DramaDisp2DFader
{
	/***********************************************************************************************
		* enum定義.
		**********************************************************************************************/
	private enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		IDOL,
		
		NUM,
	}

	/***********************************************************************************************
	 * privateメンバ.
	 **********************************************************************************************/
	//レイアウト情報
	public  const string	UNIT_BASE = "base";
	
	//ステータス系.
	private nsComDisp2DScreen.Disp2DScreen2		m_Screen;
	private Render2DManager.eLayer	m_DrawLayer;
	private bool					m_Enable = false;
	private eSTEP					m_Step = eSTEP.NONE;
	private eSTEP					m_StepReq = eSTEP.NONE;
	private int						m_StepCnt = -1;
	
	/**
	 *	@brief コンストラクタ
	 */
	public DramaDisp2DFader(Render2DManager.eLayer layer)
	{
		m_DrawLayer = layer;
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(null);
	}
	
	/// <summary>
	/// 許可フラグ取得
	/// </summary>
	public bool Enable
	{
		get { return m_Enable; }
	}
	
	/// <summary>
	/// ステップ取得
	/// </summary>
	private eSTEP Step
	{
		get { return m_Step; }
	}
	
	private eSTEP StepReq
	{
		get { return m_StepReq; }
		set { m_StepReq = value; }
	}
	
	/// <summary>
	/// 開始ステップか
	/// </summary>
	private bool IsFirstStep
	{
		get { return m_StepCnt == 0; }
	}
	
	/// <summary>
	/// ステップ情報を描画
	/// </summary>
	public string StepMsg {
		get {
			return m_Step.ToString();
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
	
	/// <summary>
	/// 描画レイヤー
	/// </summary>
	public Render2DManager.eLayer Layer {
		get {
			return m_DrawLayer;
		}
	}
	
	/// <summary>
	/// シーン切り替わりに対応した継続処理の破棄を行う
	/// </summary>
	public void ContChangeScene()
	{
		// After this the screen is null, and since StepInit and StepExit dereference it, neither
		// may run again.
		if (m_Screen != null)
		{
			m_Screen.Release();
			m_Screen = null;
		}
	}
	
	/// <summary>
	/// メイン.
	/// </summary>
	public void ContMain()
	{
		//ステップ.
		if (m_Step != m_StepReq) {
			// InitStart never sets m_Step, so it stays NONE until this point. After StepInit the
			// request is already IDOL, so the INIT case is skipped.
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
		case eSTEP.IDOL:
			StepMain();
			break;
		}

		if (m_Screen != null)
		{
			// The second argument is true while the screen is not displayed.
			m_Screen.Update(AppEnv.GetFrameSec(), !DispEnable, false );
		}
	}
	
	/// <summary>
	/// 描画継続処理.
	/// </summary>
	public void ContDraw()
	{
		if (m_Screen != null)
		{
			m_Screen.Draw(!DispEnable);
		}
	}

	/// <summary>
	/// メイン
	/// </summary>
	public void ContGuiMain()
	{
		if (m_Screen != null)
		{
			m_Screen.OnGUI();
		}
	}
	
	/// <summary>
	/// 開始処理.
	/// </summary>
	public void InitStart()
	{
		if (Enable == false) {
			m_StepReq = eSTEP.INIT;
			//直接初期化へ.
			StepInit();
		}
	}
	
	/// <summary>
	/// 終了リクエスト.
	/// </summary>
	public void SetFinish()
	{
		if (Enable == true) {
			// StepExit sets the request back to NONE at once, so ContMain never reaches the EXIT
			// case and simply moves to NONE.
			m_StepReq = eSTEP.EXIT;
			//直接終了へ.
			StepExit();
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	private void StepInit()
	{
		// 画面作成
		nsComDisp2DScreen.UnitLayoutPath path = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/kaiwa_p1/kaiwa_p1_white_on_layout", new nsComDisp2DScreen.TexUVPath[]{new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack", "Layout/tex/kaiwa_p1_pack_uvlist"),});
		uint layout_option = 0;
		 
		
		// Creates the unit with option 0 and its root display on, then shows the screen. m_Enable
		// keeps a second InitStart from building it again.
		m_Screen.CreateUnit(UNIT_BASE, new nsComDisp2DScreen.UnitLayoutResource(path), layout_option, m_DrawLayer).SetRootDisp(true);
		m_Screen.SetDisp(true);
		m_Enable = true;

		StepReq = eSTEP.IDOL;	//通常処理へ.
	}
	/// <summary>
	/// 終了処理.
	/// </summary>
	private void StepExit()
	{
		// Clear keeps the screen object, unlike ContChangeScene, so a later InitStart can rebuild
		// the unit on it.
		m_Screen.Clear();
		m_Enable = false;

		StepReq = eSTEP.NONE;	//待機へ.
	}
	/// <summary>
	/// 通常処理.
	/// </summary>
	private void StepMain()
	{
	}
}
