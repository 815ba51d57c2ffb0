/*
 * Drives one conversation background layout on its own Disp2DScreen2 through a small step machine
 * and adds a per-frame shake to it. InitStart and SetFinish run StepInit or StepExit at once.
 * ContMain then applies any requested step change, runs the current step and updates the screen,
 * while ContDraw and ContOnGUI only forward to the screen. StepInit swaps SwfView2 children for
 * DramaSwfView so that the sprite attach methods can find them by id, and SetShake loads the state
 * that StepMain consumes each frame.
 */
using UnityEngine;

/**
 * 会話シーン背景.
 */
public class DramaDisp2DBG
{
	/***********************************************************************************************
		* enum定義.
		**********************************************************************************************/
	public enum eSTEP
	{
		NONE = 0,
		INIT,
		EXIT,
		MAIN,
		
		NUM,
	}
	public enum eBUTTON
	{
		NONE = 0,
		
		NUM,
	}

	/***********************************************************************************************
	 * privateメンバ.
	 **********************************************************************************************/
	//レイアウト情報
	public  const string			UNIT_BASE = "unit_base";
	
	//ステータス系.
	private Render2DManager.eLayer	m_DrawLayer;
	private Render2DManager.eLayer	m_DrawLayerMax;
	private Layout2TouchManager		m_TouchMgr;
	private nsComDisp2DScreen.Disp2DScreen2		m_Screen;
	private ComKaiwaSceneUnitLayout2		m_UnitBase;
	private bool					m_Enable = false;
	private eSTEP					m_Step = eSTEP.NONE;
	private eSTEP					m_StepReq = eSTEP.NONE;
	/// <summary>
	/// Counts frames spent in the current step. It is set to -1 on each step change so the first
	/// counted frame reads 0 for IsFirstStep, and StepMain also sets it to -1 to end a shake.
	/// </summary>
	private int						m_StepCnt = -1;
	private eBUTTON					m_SelectButtonId = eBUTTON.NONE;
	private int						m_SelectUnitNo = -1;
	private string					m_ResourceName;
	
	//シェイクで使用する値.
	private bool					m_ShakeRandFg = true;
	private Vector4					m_ShakePow;
	private Vector4					m_ShakeDmp;
	private float					m_ShakeOfsX;
	private float					m_ShakeOfsY;
	/// <summary>
	/// A value of -1 means no shake. 0 shakes until StopShake is called, and a value n above 0
	/// gives n shaken frames.
	/// </summary>
	private int						m_ShakeCount;
	private bool					m_ShakeSync;
	
	/**
	 *	@brief コンストラクタ
	 */
	public DramaDisp2DBG(Layout2TouchManager touchMgr, Render2DManager.eLayer drawLayer)
	{
		m_TouchMgr = touchMgr;
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(m_TouchMgr);
		m_DrawLayer = drawLayer;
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
	/// ステップ情報を描画
	/// </summary>
	public string StepMsg {
		get {
			return m_Step.ToString();
		}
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
	
	/// <summary>
	/// ボタンデータ管理
	/// </summary>
	public eBUTTON SelectButtonId {
		get {
			return m_SelectButtonId;
		}
		set {
			m_SelectButtonId = value;
		}
	}
	
	/// <summary>
	/// ユニット番号管理
	/// </summary>
	public int SelectUnitNo {
		get {
			return m_SelectUnitNo;
		}
		set {
			m_SelectUnitNo = value;
		}
	}
	
	/// <summary>
	/// 描画レイヤー
	/// </summary>
	public Render2DManager.eLayer DrawLayer {
		get {
			return m_DrawLayer;
		}
	}
	/// <summary>
	/// 描画レイヤー
	/// </summary>
	public Render2DManager.eLayer DrawLayerMax {
		get {
			return m_DrawLayerMax;
		}
	}
	
	// 名称取得.
	public string Label {
		get{ return m_ResourceName; }
	}
	
	/// <summary>
	/// シーン切り替わりに対応した継続処理の破棄を行う
	/// </summary>
	public void ContChangeScene()
	{
		// Only drops the references; unlike StepExit it does not release the screen, and
		// afterwards the screen-based members do nothing or return false.
		m_UnitBase = null;
		m_Screen = null;
		m_TouchMgr = null;
	}
	
	/// <summary>
	/// メイン.
	/// </summary>
	public void ContMain(bool disenable)
	{
		//ステップ.
		if (m_Step != m_StepReq) {
			// A step requested during the previous frame takes effect here. StepInit's request for
			// MAIN is therefore seen on the next ContMain, whose first MAIN frame runs with
			// IsFirstStep true.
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
			m_Screen.Update(AppEnv.GetFrameSec(), disenable, false );
		}
	}
	
	/// <summary>
	/// 描画継続処理.
	/// </summary>
	public void ContDraw(bool disenable)
	{
		if (m_Screen != null)
		{
			m_Screen.Draw(disenable);
		}
	}

	/**
	 *	@brief GUI描画(ImmediateModeGUI)
	 */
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
	public void	InitStart(string label)
	{
		if (Enable == false) {
			// Setting the current step as well as the request keeps the next ContMain from
			// treating INIT as a new step. Nothing happens while the background is already
			// enabled.
			m_Step = eSTEP.INIT;		//即設定.
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;

			m_ResourceName = label;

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
			// The request stays at EXIT, so StepExit also runs on every later ContMain until
			// InitStart sets a new step.
			m_Step = eSTEP.EXIT;	//即設定.
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			
			//直接終了処理を呼ぶ
			StepExit();
		}
	}

	/// <summary>
	///  初期化処理.
	/// </summary>
	private void StepInit()
	{
		//レイアウトファイル
		nsComDisp2DScreen.UnitLayoutPath layoutInfo = DramaResourceLayout.GetPathData(m_ResourceName);
		
		//メインユニット
		m_UnitBase = new ComKaiwaSceneUnitLayout2( layoutInfo, true, m_Screen );
		m_UnitBase.CreateUnit(UNIT_BASE,	//Unit ID.
		                      -1,			//バリアントファイル.
		                      m_DrawLayer,	//draw layer.
		                      true,			//touch on.
		                      m_TouchMgr,	//touch manager.
		                      CallbackMenuButton);
		// Each direct child of the root that is a SwfView2 is copied into a new DramaSwfView, put
		// back in the same slot and reparented to the root. Id lookups then return the
		// DramaSwfView type.
		if (m_UnitBase.Enable) {
			//SWF.
			AbsoluteView2 parentObj = m_UnitBase.GetRefView(null) as AbsoluteView2;
			for (int i = 0; i < parentObj.ChildNum; i++) {
				if ((parentObj.ChildList[i] is SwfView2) == false) {
					continue;
				}
				DramaSwfView swfObj = new DramaSwfView();
				parentObj.ChildList[i].CopyTo(swfObj);
				parentObj.ChildList[i] = swfObj;
				parentObj.ChildList[i].Parent = parentObj;
			}
		}
		m_DrawLayerMax = m_UnitBase.DrawLayer;
		
		m_Enable = true;

		m_StepReq = eSTEP.MAIN;	//Mainへ.
	}
	
	/// <summary>
	/// 終了処理
	/// </summary>
	private void StepExit()
	{
		if (m_Screen != null) {
			m_Screen.Release();
			m_Screen = null;
		}
		m_UnitBase = null;
		m_Enable = false;
	}
	
	/// <summary>
	/// メイン処理.
	/// </summary>
	private void StepMain()
	{
		// The first MAIN frame clears all shake state and puts the root view back at offset 0.
		// This happens both after StepInit and after a finished shake has reset m_StepCnt.
		if (IsFirstStep) {
			StopShake();
		}
		
		if (m_ShakeCount >= 0) {
			// Random mode draws X between -pow.x and pow.y, and Y between -pow.z and pow.w.
			if (m_ShakeRandFg) {
				m_ShakeOfsX = Random.Range(-m_ShakePow[0], m_ShakePow[1]);
				m_ShakeOfsY = Random.Range(-m_ShakePow[2], m_ShakePow[3]);
			} else {
				// Alternating mode flips the sign from the previous offset: a value at or above 0
				// becomes -pow.x, and a negative one becomes pow.y, with Y handled the same way.
				// With pow.x = pow.y = 4 and a start offset of 0, X goes -4, then +4 times the
				// damper.
				if (m_ShakeOfsX >= 0f) {
					m_ShakeOfsX = -m_ShakePow[0];
				} else {
					m_ShakeOfsX = m_ShakePow[1];
				}
				if (m_ShakeOfsY >= 0f) {
					m_ShakeOfsY = -m_ShakePow[2];
				} else {
					m_ShakeOfsY = m_ShakePow[3];
				}
			}
			m_UnitBase.GetRefView(null).OffsetPosX = m_ShakeOfsX;
			m_UnitBase.GetRefView(null).OffsetPosY = m_ShakeOfsY;
	
			// Decay is applied component by component: a power of 4 with a damper of 0.5 gives 2,
			// then 1, then 0.5 on the following frames.
			m_ShakePow = Vector4.Scale(m_ShakePow, m_ShakeDmp);
			
			// At count 1, setting m_StepCnt to -1 makes IsFirstStep true on the next frame, and
			// StopShake runs then. Count 3 therefore shakes three frames (3, 2, 1). Count 0 is
			// never decremented.
			if (m_ShakeCount == 1) {
				m_StepCnt = -1;
			} else if (m_ShakeCount > 1) {
				m_ShakeCount--;
			}
		}
	}
	
	/// <summary>
	/// ボタン情報を設定.
	/// </summary>
	private void SetButtonInfo(eBUTTON id=eBUTTON.NONE, int unitNo = -1)
	{
		m_SelectButtonId = id;
		m_SelectUnitNo = unitNo;
	}

	/// <summary>
	/// ボタン情報をリセット.
	/// </summary>
	public void ResetButtonInfo()
	{
		SetButtonInfo(eBUTTON.NONE, -1);
	}
	
	/// <summary>
	/// 指定ボタンの表示/非表示.
	/// </summary>
	public void SetButtonDisp(eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{

	}

	/// <summary>
	/// タッチコールバック
	/// </summary>
	private void CallbackMenuButton(Layout2TouchInfo info)
	{
	}
	
	/// <summary>
	/// DramaSWFを取得.
	/// </summary>
	public DramaSwfView GetDramaSwfView(string id)
	{
		// Only views that StepInit turned into DramaSwfView are returned; no match or any other
		// view type gives null.
		ViewBase2 view = m_UnitBase.UnitLayout.GetViewBase(Utility.GetStringList(id), true);
		if (view == null) {
		}
		if (view is DramaSwfView) {
			return view as DramaSwfView;
		}
		return null;
	}
	
	/// <summary>
	/// アタッチ.
	/// </summary>
	public void AttachSprite(string id, DramaDisp2DSprite spr)
	{
		DramaSwfView sv = GetDramaSwfView(id);
		if (sv != null) {
			spr.AttachBG( sv );
		}
	}
	
	/// <summary>
	/// デタッチ.
	/// </summary>
	public void DetachSprite(string id)
	{
		DramaSwfView sv = GetDramaSwfView(id);
		if (sv != null) {
			sv.Clear();
		}
	}
	
	public bool IsDisp()
	{
		return DispEnable;
	}
	
	public bool IsShake()
	{
		return m_ShakeCount >= 0;
	}
	
	//指定スピードでシェイクを開始。
	public void	SetShake(bool randFg, Vector4 pow, Vector4 dmp, int count, bool sync)
	{
    	// The current offsets are kept, so alternating mode starts from the sign of the last
    	// offset.
    	m_ShakeRandFg = randFg;
    	m_ShakePow = pow;
		m_ShakeDmp = dmp;
		m_ShakeCount = count;
    	m_ShakeSync = sync;
	}
	
	//シェイク停止.
	public void	StopShake()
	{
		m_ShakePow.Set(0f,0f,0f,0f);
		m_ShakeDmp.Set(0f,0f,0f,0f);
		m_ShakeCount = -1;
		m_ShakeSync = false;
		// Dereferences m_UnitBase, so this may only run after StepInit has created the unit.
		m_UnitBase.GetRefView(null).OffsetPosX = 0f;
		m_UnitBase.GetRefView(null).OffsetPosY = 0f;
	}
}
