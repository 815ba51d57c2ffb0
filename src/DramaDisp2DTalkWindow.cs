/*
 * Drives a two-part drama message window: a base layout unit that plays the open and close
 * animations, and a window unit attached to it that shows the name plate, the typed-out message,
 * and the next and log buttons. The owner calls InitStart to build the units, then calls ContMain,
 * ContDraw and ContOnGUI every frame. ContMain advances a small step machine (INIT, MAIN, EXIT)
 * and then updates the shared Disp2DScreen2. In MAIN, each frame applies window shake, reveals the
 * message one character at a time, and shows or hides the enter icon and log button. Button taps
 * are stored in SelectButtonId for the owner to poll and clear with ResetButtonInfo, and SetFinish
 * clears the screen and drops both units.
 */
using UnityEngine;

/// <summary>
/// ドラマ内2Dメッセージウィンドウ
/// </summary>
public class DramaDisp2DTalkWindow 
{
	/// <summary>
	/// Values written to SelectButtonId by CallbackMenuButton; NONE means no tap has been recorded
	/// since the last reset.
	/// </summary>
	public enum eBUTTON
	{
		NONE = 0,
		NEXT,
		LOG,

		NUM
	}

	/// <summary>
	/// Chooses the name plate SetWindowOpen shows: NONE hides it, while SHORT and LONG put m_Name
	/// on the plate of that size.
	/// </summary>
	public enum eNAME_TYPE
	{
		NONE = 0,
		SHORT,
		LONG,
	}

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
	public const string UNIT_WINDOW = "window";					// ウィンドウ

	// ------------------------------------------------
	// メンバ変数
	// ------------------------------------------------

	// 汎用
	private Render2DManager.eLayer m_DrawLayer;					// 描画レイヤー
	private Layout2TouchManager m_TouchMgr;						// タッチマネージャ
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;			// 2D描画管理

	// 外部設定用
	private ComDramaTalkBaseUnitLayout2 m_UnitBase;				// ドラマ2Dメッセージ レイアウト親
	private ComDramaTalkWindowUnitLayout2 m_UnitWindow;			// ドラマ2Dメッセージ ウィンドウ
	private bool m_Enable = false;								// 有効か
	private eSTEP m_Step = eSTEP.NONE;							// 現在のステップ
	/// <summary>
	/// Step changes are requested here and take effect at the start of the next ContMain; InitStart
	/// and SetFinish are the exceptions, since they set both fields at once.
	/// </summary>
	private eSTEP m_StepReq = eSTEP.NONE;						// リクエストされたステップ
	/// <summary>
	/// Holds -1 until the first frame of the current step has run; IsFirstStep tests for 0.
	/// </summary>
	private int m_StepCnt = -1;									// ステップカウンタ
	private bool m_OpenFlg = false;								// ウインドウ開閉フラグ
	private	eNAME_TYPE m_NameType = eNAME_TYPE.NONE;			// 表示する名前プレートの種類
	private string m_Name = string.Empty;						// 名前
	private string m_Message = string.Empty;					// メッセージ
	/// <summary>
	/// 0 means there is no typing in progress; 1 or more is the number of characters shown on the
	/// next MAIN frame.
	/// </summary>
	private int m_MessageIdx = 0;								// メッセージ表示インデックス
	/// <summary>
	/// Set by SetMessageEnd so that the next MAIN frame shows the full message at once.
	/// </summary>
	private bool m_MessageEndFg = false;						// メッセージ一括表示フラグ
	private eBUTTON m_SelectButtonId = eBUTTON.NONE;			// 選択ボタンの選んだ値を格納する変数

	// ウィンドウゆれ
	private Vector4 m_ShakePow;									// 横縦の上下左右の揺れ幅
	/// <summary>
	/// Multiplied component-wise into m_ShakePow after each shake frame, so components below 1
	/// shrink the shake.
	/// </summary>
	private Vector4 m_ShakeDmp;									// 横縦の上下左右の揺れのばし減衰値
	private float m_ShakeOfsX = 0f;								// 横の揺れ
	private float m_ShakeOfsY = 0f;								// 縦の揺れ
	private bool m_ShakeRandFg = true;							// ランダムな動きか(falseなら片方ずつ交互に動く)
	/// <summary>
	/// A count above 1 counts down to 1, and the shake stops on the frame after it reaches 1.
	/// </summary>
	private int m_ShakeCount = 0;								// ゆれ時間(-1で無効,0で無限)



	//-------------------------------------------------------------
	/// <summary>
	/// 煩雑化しないようにコンストラクタでやりたくない初期化を行う.
	/// </summary>
	public DramaDisp2DTalkWindow(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
	{
		m_TouchMgr = touchMgr;
		m_DrawLayer = layer;

		// The screen is created here rather than in StepInit, so TouchEnable and DispEnable
		// already work before InitStart builds the units on it.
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
			// m_Screen is null after ContChangeScene, so the property then reads false and ignores
			// writes.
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

	public eBUTTON SelectButtonId
	{
		get
		{
			return m_SelectButtonId;
		}
		set
		{
			m_SelectButtonId = value;
		}
	}

	public bool IsOpen
	{
		get
		{
			return m_OpenFlg;
		}
	}

	/// <summary>
	/// データ参照アイテム設定
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// Forwards the same reference data to both layout classes this window creates.
		ComDramaTalkBaseUnitLayout2.SetDataReferenceItem(data);
		ComDramaTalkWindowUnitLayout2.SetDataReferenceItem(data);
		return;
	}

	/// <summary>
	/// シーン切り替え
	/// </summary>
	public void ContChangeScene()
	{
		// After this, ContMain, ContDraw and ContOnGUI skip their screen calls.
		if (m_Screen != null)
		{
			m_Screen.Release();
			m_Screen = null;
		}

		m_UnitWindow = null;
		m_UnitBase = null;
		m_TouchMgr = null;
		return;
	}

	/// <summary>
	/// ディレクター制御開始
	/// </summary>
	public void ContMain(bool visible=true)
	{
		// Resetting to -1 before the count is advanced lets IsFirstStep see 0 on the new step's
		// first frame.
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
			// The screen takes a disable flag, so visible is negated; the step logic above runs
			// whatever visible is.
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
		// Ignored while the window is enabled, so repeated calls do not rebuild the units.
		if (Enable == false)
		{
			m_StepReq = eSTEP.INIT;

			// INITステップへ
			{
				// 強制切り替え
				m_Step = eSTEP.INIT;
				m_StepReq = eSTEP.INIT;
				// StepInit runs immediately rather than on the next ContMain, so the units exist
				// when this returns. StepInit then requests MAIN, which starts on the next
				// ContMain.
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
		// Ignored unless InitStart has run. StepExit resets the step to NONE, so later ContMain
		// calls run no step until InitStart is called again.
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
				m_UnitBase = new ComDramaTalkBaseUnitLayout2(true, m_Screen);

				// Both units receive CallbackMenuButton, so taps on either unit's buttons end up
				// in SelectButtonId.
				m_UnitBase.CreateUnit(	UNIT_BASE,
										-1,
										m_DrawLayer,
										true,
										m_TouchMgr,
										CallbackMenuButton
									);
				
				if(m_UnitBase.Enable)
				{
					m_UnitBase.UnitLayout.SetTouchCheck(true);
				}

				// ウィンドウの作成
				{
					m_UnitWindow = new ComDramaTalkWindowUnitLayout2(true, m_Screen);

					m_UnitWindow.CreateUnit(UNIT_WINDOW,
												-1,
												m_DrawLayer,
												true,
												m_TouchMgr,
												CallbackMenuButton
											);
					if(m_UnitWindow.Enable)
					{
						// The window unit is placed under the base unit at "atp_window", and only
						// when it was created successfully.
						m_UnitWindow.AddToUnit((ComBaseUnitLayout2)m_UnitBase,"atp_window");
					}
				}
			}
		}

		// 最初は表示が必要なさそうなのでこの値を反映しておく
		m_Screen.SetDisp(false);


		m_Enable = true;
		// MAIN starts on the next ContMain, and its first frame calls StopShake.
		m_StepReq = eSTEP.MAIN;
	}


	// 終了ステップ
	private void StepExit()
	{
		m_Screen.Clear();

		m_UnitWindow = null;
		m_UnitBase = null;
		m_SelectButtonId = eBUTTON.NONE;
		// A later InitStart therefore begins with a closed window and no pending tap.
		m_OpenFlg = false;

		m_Enable = false;
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepCnt = -1;
	}


	// メインステップ
	private void StepMain()
	{

		// 初期化フレームだったら値を初期化
		if (IsFirstStep) {
			// The same reset runs when a counted shake ends, because the countdown below forces
			// m_StepCnt back to -1.
			StopShake();
		}

		// 揺れ処理
		if (0 <= m_ShakeCount)
		{
			// Random.Range on floats includes both ends, so each frame X falls in [-pow.x, pow.y]
			// and Y in [-pow.z, pow.w].
			if (m_ShakeRandFg)
			{

				// ランダム振りによる値を取得
				m_ShakeOfsX = UnityEngine.Random.Range(-m_ShakePow.x, m_ShakePow.y);
				m_ShakeOfsY = UnityEngine.Random.Range(-m_ShakePow.z, m_ShakePow.w);
			}
			else
			{
				// 交互の動きの場合

				if (0 <= m_ShakeOfsX)
				{
					// Alternating mode flips the sign every frame. Starting from the 0 that
					// StopShake leaves, the first frame goes to -pow.x and the next goes to pow.y.
					m_ShakeOfsX = -m_ShakePow.x;
				}
				else
				{
					m_ShakeOfsX = m_ShakePow.y;
				}
				if (0 <= m_ShakeOfsY)
				{
					m_ShakeOfsY = -m_ShakePow.z;
				}
				else
				{
					m_ShakeOfsY = m_ShakePow.w;
				}
			}
			
			// The offsets set an absolute root position, not an increment, so the window does not
			// drift. The bounds are then damped: pow.x 8 with dmp.x 0.5 gives 8, 4, 2 over three
			// frames.
			m_UnitWindow.UnitLayout.SetRootPos(m_ShakeOfsX, m_ShakeOfsY);

			// 減衰値に加える
			m_ShakePow = Vector4.Scale(m_ShakePow, m_ShakeDmp);

			// With count 3, frames one and two shake and the count drops to 2, then 1. Frame three
			// shakes and resets m_StepCnt, so on frame four IsFirstStep is true and StopShake ends
			// the shake. A count of 0 never changes here, so that shake runs until StopShake.
			if (1 == m_ShakeCount)
			{
				m_StepCnt = -1;

			}
			else if (1 < m_ShakeCount)
			{
				m_ShakeCount = m_ShakeCount-1;
			}
		}

		// Set while a message is typing, which keeps the enter icon hidden and the log button in
		// GLAYOUT.
		bool isDisablePlayAnime = false;

		// ドラマ会話テキスト
		if (null != m_Message)
		{
			if (0<m_MessageIdx)
			{
				// Typing pauses while the base unit reports an animation playing.
				if (!m_UnitBase.IsPlayAnime)
				{
					string str = string.Empty;

					if (m_MessageEndFg)
					{
						// Shows everything at once and ends typing.
						str = m_Message;
						m_MessageIdx = 0;
					}
					else
					{
						// The unrevealed tail is drawn fully transparent instead of being left
						// out, so the text keeps its final layout while it types. For "abc": idx 1
						// shows "a" with "bc" hidden, idx 3 shows all three with an empty tail,
						// and then idx becomes 4 > 3 and resets to 0.
						str = "<color=white>" + m_Message.Substring(0, m_MessageIdx) + "</color>";
						str += "<color=#00000000>" + m_Message.Substring(m_MessageIdx) + "</color>";

						m_MessageIdx++;

						if (m_MessageIdx > m_Message.Length)
						{
							m_MessageIdx = 0;
						}
					}

					m_UnitWindow.SetMessage(str);
				}


				// アニメーションよりメッセージアニメーションのみ無効の演出
				isDisablePlayAnime = true;
			}
		}

		// メッセージ表示中でなく、ウィンドウが開いていてかつアニメーション中ではないので終了アイコンおよび次へアイコンの表示
		if( !isDisablePlayAnime && m_OpenFlg == true && m_UnitBase.IsPlayAnime == false && TouchEnable )
		{
			// Both controls become active only when typing is done, the window is open, the base
			// is not animating and touch is enabled; otherwise the enter icon is hidden and the
			// log button uses GLAYOUT.
			m_UnitWindow.SetEnterIconDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			m_UnitWindow.SetLogButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}
		else
		{
			m_UnitWindow.SetEnterIconDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			m_UnitWindow.SetLogButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );
		}
	}

	// ボタン情報を設定する。
	private void SetButtonInfo(eBUTTON id = eBUTTON.NONE)
	{
		m_SelectButtonId			= id;
	}

	/// <summary>
	/// Resets the button info.
	/// </summary>
	public void ResetButtonInfo()
	{
		// Needed after a tap has been handled, because CallbackMenuButton only overwrites the
		// value on the next tap.
		SetButtonInfo();
	}

	#endregion

	// ボタンが押された時のコールバック.
	private void CallbackMenuButton(Layout2TouchInfo info)
	{
		// Any tap turns touch off, which also hides the enter icon in StepMain; TouchEnable must
		// be set again before the next tap is accepted. IDs other than btn_next and btn_log leave
		// SelectButtonId unchanged.
		TouchEnable = false;

		switch (info.ID)
		{
		case "btn_next":
				m_SelectButtonId = eBUTTON.NEXT;
			break;
		case "btn_log":
				m_SelectButtonId = eBUTTON.LOG;	
			break;
		}

		return;
	}

	/// <summary>
	/// 開く演出を開始する
	/// </summary>
	public void SetWindowOpen(eNAME_TYPE type , float time)
	{
		// The open sound plays only when the window is closed, so calling again while it is open
		// only refreshes the name plate and restarts the open animation.
		if (!m_OpenFlg)
		{
			ComSound.PlaySe(ComSound.eSeList.WINDOW_OPEN);
		}

		// ネームプレートの設定
		switch (type)
		{
		case eNAME_TYPE.NONE:
			// The plate shows m_Name, which SetMessage changes only when it is given a name, so
			// set the message and name before opening.
			m_UnitWindow.SetInvisibleNamePlate();
			break;
		case eNAME_TYPE.SHORT:
			m_UnitWindow.SetTextShortNamePlate(m_Name);
			break;
		case eNAME_TYPE.LONG:
			m_UnitWindow.SetTextLongNamePlate(m_Name);
			break;
		}

		// ウィンドウ表示
		m_NameType = type;
		m_Screen.SetDisp(true);
		m_UnitBase.SetWindowOpen(time);
		m_OpenFlg = true;
	}

	/// <summary>
	/// 閉じる演出を開始する
	/// </summary>
	public void SetWindowClose(float time = 0)
	{
		m_UnitBase.SetWindowClose(time);

		// With time 0 the screen is hidden at once; with any other time, this method does not hide
		// the screen afterwards.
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

		// Same rule as SetWindowClose: only time 0 hides the screen here.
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
	public void SetMessage(string msg, string name = null)
	{
		// A null name keeps the previous speaker's name for the next SetWindowOpen.
		if (name != null)
		{
			m_Name = name;
		}

		// A null msg leaves the current message and typing state untouched.
		if (null != msg)
		{
			m_MessageEndFg = false;
			m_Message = msg;
			// Typing starts on the next MAIN frame, and the window text is emptied now so the old
			// message does not show in between.
			m_MessageIdx = 1;
			m_UnitWindow.SetMessage(string.Empty);
		}
	}

	/// <summary>
	/// メッセージを計算せずに一瞬で表示する
	/// </summary>
	public bool SetMessageEnd()
	{
		m_MessageEndFg = true;
		// Returns true only if the current message had already finished (index 0); otherwise the
		// full text appears on the next MAIN frame and false is returned.
		return (0==m_MessageIdx);
	}

	/// <summary>
	/// ウィンドウを震わせる設定をする
	/// </summary>
	/// <param name="pow"> 上下左右に動く幅</param>
	/// <param name="dmp"> 動きを小さくしていく割合(引数はpowに設定しているの同じ順番で指定する)</param>
	/// <param name="count"> 初回が1になるカウント</param>
	public void SetShake(Vector4 pow, Vector4 dmp, int count=0)
	{
		// Takes effect on the next MAIN frame; count 0 shakes until StopShake, and -1 disables the
		// shake.
		m_ShakePow = pow;
		m_ShakeDmp = dmp;
		m_ShakeCount = count;
	}

	/// <summary>
	/// ウィンドウを震わせるのを止める
	/// </summary>
	public void StopShake()
	{
		m_ShakePow.Set(0,0,0,0);
		m_ShakeDmp.Set(0,0,0,0);
		m_ShakeCount = -1;

		// Needs the window unit, so call this only after InitStart.
		m_UnitWindow.UnitLayout.SetRootPos(0, 0);
	}
}
