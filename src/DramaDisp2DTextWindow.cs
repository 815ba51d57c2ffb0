/*
 * Drives a single-unit drama text window that shows a whole message at once, with no name plate,
 * typing, shake or buttons. The owner calls InitStart to build the unit on a shared Disp2DScreen2,
 * then calls ContMain, ContDraw and ContOnGUI every frame. ContMain runs the INIT, MAIN or EXIT
 * step before updating the screen. In MAIN, the message is pushed to the unit once after each
 * SetMessage, and the enter icon shows only while the window is open and the unit is not
 * animating. SetFinish clears the screen and drops the unit.
 */
using UnityEngine;

/// <summary>
/// ドラマ内2Dメッセージウィンドウ
/// </summary>
public class DramaDisp2DTextWindow 
{
	/// <summary>
	/// ステップ
	/// </summary>
	private enum eSTEP
	{
		NONE = 0,
		INIT,						// 初期化
		EXIT,						// 終了
		MAIN,						// メイン

		NUM
	}

	// ------------------------------------------------
	// ユニット
	// ------------------------------------------------
	public const string UNIT_BASE = "base";						// 親ユニット

	// ------------------------------------------------
	// メンバ変数
	// ------------------------------------------------

	// 汎用
	private Render2DManager.eLayer m_DrawLayer;					// 描画レイヤー
	private Layout2TouchManager m_TouchMgr;						// タッチマネージャ
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;			// 2D描画管理


	// 外部設定用
	private ComDramaTextWindowUnitLayout2 m_UnitBase;			// ドラマ2Dテキスト レイアウト親
	private bool m_Enable = false;								// 有効か
	private eSTEP m_Step = eSTEP.NONE;							// 現在のステップ
	private eSTEP m_StepReq = eSTEP.NONE;						// リクエストされたステップ
	/// <summary>
	/// Holds -1 until the current step's first frame has run.
	/// </summary>
	private int m_StepCnt = -1;									// ステップカウンタ
	private bool m_OpenFlg = false;								// ウインドウ開閉フラグ
	private string m_Message = string.Empty;					// メッセージ
	/// <summary>
	/// Set to 1 by SetMessage and back to 0 once StepMain has pushed the text again.
	/// </summary>
	private int m_MessageIdx = 0;								// メッセージ表示インデックス


	//-------------------------------------------------------------
	/// <summary>
	/// 煩雑化しないようにコンストラクタでやりたくない初期化を行う.
	/// </summary>
	public DramaDisp2DTextWindow(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;

		// Created before InitStart so that TouchEnable and DispEnable work before the unit exists.
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);

		return;
	}

	//-------------------------------------------------------------
	/// <summary>
	/// 有効フラグの取得
	/// </summary>
	public bool Enable
	{
		get
		{
			return m_Enable;
		}
	}

	/// <summary>
	/// ステップの最初のフレームか
	/// </summary>
	private bool IsFirstStep
	{
		get
		{
			return m_StepCnt == 0;
		}
	}


	public bool TouchEnable
	{
		get
		{
			if(m_Screen != null)
			{
				return m_Screen.TouchEnable;
			}

			return false;
		}
		set
		{
			if(m_Screen != null)
			{
				m_Screen.SetTouchCheck(value);
			}
		}
	}

	public bool DispEnable
	{
		get
		{
			if(m_Screen != null)
			{
				return m_Screen.IsDisp();
			}

			return false;
		}
		set
		{
			if(m_Screen != null)
			{
				m_Screen.SetDisp(value);
			}
		}
	}

	/// <summary>
	/// データ参照アイテム設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Forwards the reference data to the only layout class this window creates.
		ComDramaTextWindowUnitLayout2.SetDataReferenceItem(data);
		return;
	}

	/// <summary>
	/// シーン切り替え
	/// </summary>
	public void ContChangeScene()
	{
		// Afterwards, the Cont methods skip their screen calls and the properties read false.
		if (m_Screen != null)
		{
			m_Screen.Release();
			m_Screen = null;
		}

		m_UnitBase = null;
		m_TouchMgr = null;
		return;
	}

	/// <summary>
	/// ディレクター制御開始
	/// </summary>
	public void ContMain(bool visible=true)
	{
		// The -1 reset lets the next step start counting from its first frame.
		if (m_Step != m_StepReq)
		{
			m_Step= m_StepReq;
			m_StepCnt= -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );

		// 現在のステップで分岐
		switch(m_Step)
		{
		case eSTEP.INIT:	StepInit();			break;
		case eSTEP.EXIT:	StepExit();			break;
		case eSTEP.MAIN:	StepMain();			break;
		}

		// 描画更新
		if (m_Screen != null)
		{
			// visible is negated into the screen's disable flag; the step above runs regardless.
			m_Screen.Update(AppEnv.GetFrameSec(), !visible, false);
		}
		return;
	}

	public void ContDraw(bool visible=true)
	{
		if (m_Screen != null)
		{
			m_Screen.Draw(!visible);
		}
		return;
	}

	/// <summary>
	/// 描画
	/// </summary>
	public void ContOnGUI()
	{
		if (m_Screen != null)
		{
			m_Screen.OnGUI();
		}
		return;
	}

	// ------------------------------------------------
	// public
	// ------------------------------------------------



	//-------------------------------------------------------------
	/// <summary>
	/// 初期起動要求.
	/// </summary>
	public void InitStart()
	{
		// Runs StepInit immediately, so the unit exists on return; MAIN begins on the next
		// ContMain.
		if (Enable == false)
		{
			m_StepReq = eSTEP.INIT;

			// INITステップへ
			{
				// 強制切り替え
				m_Step = eSTEP.INIT;
				m_StepReq = eSTEP.INIT;
				m_StepCnt = 0;

				// ステップのアップデート処理
				StepInit();
			}
		}
	}


	/// <summary>
	/// 終了.
	/// </summary>
	public void SetFinish()
	{
		// Ignored before InitStart; after StepExit no step runs until InitStart is called again.
		if (Enable == true)
		{
			m_StepReq = eSTEP.EXIT;

			// EXITステップへ
			{
				// 強制切り替え
				m_Step = eSTEP.EXIT;
				m_StepReq = eSTEP.EXIT;
				m_StepCnt = 0;

				// ステップのアップデート処理
				StepExit();
			}
		}
	}



	// ------------------------------------------------
	// private
	// ------------------------------------------------

	#region Step Do Function
	// 初期化ステップ
	private void StepInit()
	{
		// 初期化登録
		if (m_Enable == false)
		{
			// ウィンドウ背景の作成
			{
				// 親ページ
				m_UnitBase = new ComDramaTextWindowUnitLayout2(true, m_Screen);

				// No touch callback is passed, so this window records no button presses.
				m_UnitBase.CreateUnit(UNIT_BASE,
										-1,
										m_DrawLayer,
										true,
										m_TouchMgr,
										null
									);
			}
		}

		// 最初は表示が必要なさそうなのでこの値を反映しておく
		m_Screen.SetDisp(false);

		m_Enable = true;
		// MAIN takes effect on the next ContMain.
		m_StepReq = eSTEP.MAIN;
	}


	// 終了ステップ
	private void StepExit()
	{
		// The open flag is left as it was, but the next StepInit hides the screen anyway.
		m_Screen.Clear();

		m_UnitBase = null;

		m_Enable = false;
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
	}


	// メインステップ
	private void StepMain()
	{
		// ドラマ会話テキスト
		if (null != m_Message)
		{
			if (0<m_MessageIdx)
			{
				// The text was already set in SetMessage; it is set again on the first MAIN frame
				// after, and index 0 then stops repeats.
				m_UnitBase.SetMessage(m_Message);
				m_MessageIdx = 0;
			}
		}

		// ウィンドウが開いていてかつアニメーション中ではないので終了アイコンおよび次へアイコンの表示
		if( m_OpenFlg == true && m_UnitBase.IsPlayAnime == false ){
			// Unlike the talk window, touch state is not checked here.
			m_UnitBase.SetEnterIconDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		} else {
			m_UnitBase.SetEnterIconDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		}
	}

	#endregion

	/// <summary>
	/// 開く演出を開始する
	/// </summary>
	public void SetWindowOpen(float time)
	{

		// ウィンドウ表示
		m_Screen.SetDisp(true);
		// Screen display is turned on first so that the unit's open animation is visible.
		m_UnitBase.SetWindowOpen(time);
		m_OpenFlg = true;
	}

	/// <summary>
	/// 閉じる演出を開始する
	/// </summary>
	public void SetWindowClose(float time = 0)
	{
		m_UnitBase.SetWindowClose(time);

		// Only time 0 hides the screen here; after a timed close the screen stays displayed.
		if (time == 0)
		{
			m_Screen.SetDisp(false);
		}

		m_OpenFlg = false;
	}

	/// <summary>
	/// 閉じてそのまま非表示になる演出を開始する
	/// </summary>
	public void SetWindowOff(float time = 0)
	{
		m_UnitBase.SetWindowCloseOff(time);

		// Same rule: only time 0 hides the screen directly.
		if (time == 0)
		{
			m_Screen.SetDisp(false);
		}

		m_OpenFlg = false;
	}

	/// <summary>
	/// メッセージを設定する
	/// </summary>
	/// <param name="msg"> メッセージ</param>
	public void SetMessage(string msg)
	{
		// A null msg keeps the current text.
		if (null != msg)
		{
			m_Message = msg;
			m_MessageIdx = 1;
			// The text shows immediately, with no per-character typing.
			m_UnitBase.SetMessage(msg);
		}
	}
}
