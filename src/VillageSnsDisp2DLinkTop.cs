/*
 * Runs a modal window with link buttons for two services and a close button, built from 2D layout
 * units on one Disp2DScreen2. InitStart builds the units. ShowWindow starts an open or close
 * animation on ANIM_BASE. ContMain runs once per frame, advancing the open/close state, turning
 * touch off during animations, then updating and drawing. SetRegistState sets each service's check
 * mark, status text and button. Any button press closes the window, and the caller reads Button to
 * act on it. After ContChangeScene the screen is null, so methods that use it must not be called
 * again.
 */
using nsComDisp2DScreen;

public class VillageSnsDisp2DLinkTop
{
	private const string PATH_LAYOUT = "Layout/layout/win_alart/";
	private const string PATH_TEX    = "Layout/tex/";

	private const string TEX_NAME    = "Layout/tex/win_alart_pack";
	private const string TEX_UV_NAME = "Layout/tex/win_alart_pack_uvlist";

	private const string UNIT_BASE  = "UNIT_BASE";
	private const string ANIM_BASE  = "ANIM_BASE";
	private const string ANIM_OPEN  = "ANIM_OPEN";
	private const string ANIM_CLOSE = "ANIM_CLOSE";

	public enum eButton
	{
		NONE = 0,

		TWITTER,
		FACEBOOK,

		CLOSE,

		NUM,
	};

	/// <summary>
	/// Owns every layout unit of this window. ContChangeScene sets it to null.
	/// </summary>
	private Disp2DScreen2				m_Screen;

	/// <summary>
	/// Layer for the body, the ANIM_BASE container and the close button. The animation sources
	/// always go on BOTTOM.
	/// </summary>
	private Render2DManager.eLayer		m_Layer;
	private Layout2TouchManager			m_TouchManager;

	private eState						m_State = eState.CLOSE;
	private eButton						m_Button = eButton.NONE;
	/// <summary>
	/// Pushed to the screen on every ContMain. It is false while an open or close animation plays.
	/// </summary>
	private bool						m_TouchCheck = true;

	private enum eState
	{
		CLOSE = 0,
		CLOSING,
		OPEN,
		OPENING,
	};


	/// <summary>
	/// Only allocates the screen. No units exist until InitStart runs.
	/// </summary>
	public VillageSnsDisp2DLinkTop(Layout2TouchManager touchMgr, Render2DManager.eLayer layer=Render2DManager.eLayer.BOTTOM)
	{
		m_Screen = new Disp2DScreen2(touchMgr);

		m_TouchManager = touchMgr;

		m_Layer = layer;
	}

	/// <summary>
	/// True only after the close animation has finished, not while CLOSING.
	/// </summary>
	public bool IsClose
	{
		get { return m_State == eState.CLOSE; }
	}

	/// <summary>
	/// Holds the last id stored by OnButton, NONE until a press. The caller may reset it through
	/// the setter.
	/// </summary>
	public eButton Button
	{
		get { return m_Button; }
		set { m_Button = value; }
	}

	public void ContChangeScene()
	{
		m_Screen.Release();
		m_Screen = null;

		// The forced collection is skipped on Android.
		if (AppEnv.ChkAndroid() == false)
		{
			UnityTool.GC_Collect(GetType().FullName, false);
		}
	}

	/// <summary>
	/// Builds all units and leaves the window in CLOSE with touch enabled. The window appears only
	/// after ShowWindow(true).
	/// </summary>
	public void InitStart()
	{
		// StartなのでFlashDataを初期化
		InitFlashData();
		m_TouchCheck = true;

		m_State = eState.CLOSE;
	}

	private void InitFlashData()
	{
		// Path 0 is the window body. Path 1 is the container that receives it, and paths 2 and 3
		// are the open and close animation sources. Paths 1 and 3 load the same layout, but only
		// path 1 carries textures.
		UnitLayoutPath layout_path_0 = new UnitLayoutPath(PATH_LAYOUT+"win_alart_sns_top_layout", new TexUVPath[1]{new TexUVPath(TEX_NAME,TEX_UV_NAME)} );
		UnitLayoutPath layout_path_1 = new UnitLayoutPath(PATH_LAYOUT+"win_alart_st_off_layout", new TexUVPath[1]{new TexUVPath(TEX_NAME,TEX_UV_NAME)} );
		UnitLayoutPath layout_path_2 = new UnitLayoutPath(PATH_LAYOUT+"win_alart_st_on_layout", null );
		UnitLayoutPath layout_path_3 = new UnitLayoutPath(PATH_LAYOUT+"win_alart_st_off_layout", null );

		uint	prio = 5;

		m_Screen.SetDisp(true);
		m_Screen.SetTouchCheck(true);

		UnitLayout2 unit = m_Screen.CreateUnit(UNIT_BASE, new UnitLayoutResource(layout_path_0), prio, m_Layer);
		// The body's root stays hidden. It is shown through its attachment into ANIM_BASE at the
		// end of this method.
		unit.SetRootDisp(false);
		unit.SetTouchCheck(true);

		unit.AddTextCtrl("TXT_TITLE",   new string[] { "parts_win_hd", "tx_win_hd" }, ComMessage.GetText(ComMessage.eMesData.COMMON, 1297));	// リンクサービスの登録 , "リンクサービス"
		unit.AddTextCtrl("TXT_GUIDE",   new string[] { "tx_message_guide" }, ComMessage.GetText(ComMessage.eMesData.COMMON, 1285));		// 直接域入力不要！ >STEP1: 以下のサービスで登録！
		// The two status texts start empty, and SetRegistState fills them.
		unit.AddTextCtrl("TXT_STATS_FB",new string[] { "alart_text_stats" }, string.Empty);
		unit.AddTextCtrl("TXT_STATS_TW",new string[] { "alart_text_stats2" }, string.Empty);

		// Each service button reports its enum id to OnButton on touch release. SetRegistState
		// later decides whether it stays registered.
		unit.AddButtonEvent(
			"BTN_FB",
			(int)eButton.FACEBOOK,
			new string[]{ "btn_win_alart_fb", "btn"},
			ViewBase2.eTouchState.TOUCH_UP,
			OnButton,
			UnitLayout2.eDISP.VISIBLE,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true);

		unit.AddButtonEvent(
			"BTN_TW",
			(int)eButton.TWITTER,
			new string[]{ "btn_win_alart_tw", "btn"},
			ViewBase2.eTouchState.TOUCH_UP,
			OnButton,
			UnitLayout2.eDISP.VISIBLE,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true);

		UnitLayout2 unit_btn_close;
		{
			// The shared close button is a separate unit that reports eButton.CLOSE to OnButton.
			// It is attached to the body at the BTN_CLOSE_ATTACH reference view.
			ComCommBtnCloseUnitLayout2 work = new ComCommBtnCloseUnitLayout2(m_Screen);
			unit_btn_close = work.CreateUnit("BTN_CLOSE", (int)eButton.CLOSE, m_Layer, true, m_TouchManager, OnButton);

			unit.AddRefView("BTN_CLOSE_ATTACH", new string[] { "common_hd_bt_close_s" }, UnitLayout2.eDISP.NONE);
			work.AddToUnit(UNIT_BASE, "BTN_CLOSE_ATTACH");

			ButtonView2 view = unit_btn_close.GetButtonEvent("comm_btn_close").ButtonView;
			view.BackFg = true;
		}

		// Both check views start hidden, and only SetRegistState shows them.
		unit.AddRefView("CHECK_FB", new string[] { "parts_win_alart_check" }, UnitLayout2.eDISP.NONE);	// YES,NO
		unit.AddRefView("CHECK_TW", new string[] { "parts_win_alart_check2" }, UnitLayout2.eDISP.NONE);		// 共通文字列を利用

		unit = m_Screen.CreateUnit(ANIM_BASE, new UnitLayoutResource(layout_path_1), prio, m_Layer);
		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);

		// These units are only animation sources that SetAnime refers to by name.
		unit = m_Screen.CreateUnit(ANIM_CLOSE, new UnitLayoutResource(layout_path_3), prio, Render2DManager.eLayer.BOTTOM);
		unit = m_Screen.CreateUnit(ANIM_OPEN, new UnitLayoutResource(layout_path_2), prio, Render2DManager.eLayer.BOTTOM);

		// Places the body inside ANIM_BASE's "win_alart" view, so animations on ANIM_BASE carry
		// it.
		m_Screen.AddUnit(ANIM_BASE, new string[] { "win_alart" }, m_Screen.GetUnit(UNIT_BASE, true), true);
	}

	/// <summary>
	/// Clears the screen's units but keeps the screen object, so InitStart can build the units
	/// again.
	/// </summary>
	public void SetFinish()
	{
		// 解放
		m_Screen.Clear();
		UnityTool.GC_Collect(GetType().FullName, false);
	}

	//------------------------------------------------------------------------------------------
	// 関数名：ContMain()
	// 説明	：メイン処理
	// 引数	：
	// 戻り値：
	//------------------------------------------------------------------------------------------
	public void ContMain()
	{
		// The state is advanced before touch is applied. In the frame an animation ends, touch is
		// therefore already re-enabled.
		ContAnimeUpdate();
		m_Screen.SetTouchCheck(m_TouchCheck);
		m_Screen.Update(AppEnv.GetFrameSec());

		// 描画準備
		m_Screen.Draw();
	}

	//--------------------------------------------
	// アニメ終了チェック
	//--------------------------------------------
	private void ContAnimeUpdate()
	{
		// While OPENING or CLOSING, touch stays off until ANIM_BASE stops playing. The state then
		// settles to OPEN or CLOSE and touch returns.
		if (m_State == eState.OPENING)
		{
			m_TouchCheck = false;
			if (m_Screen.IsPlayAnime(ANIM_BASE) == false)
			{
				m_State = eState.OPEN;
				m_TouchCheck = true;
			}
		}
		else
		if (m_State == eState.CLOSING)
		{
			m_TouchCheck = false;
			if (m_Screen.IsPlayAnime(ANIM_BASE) == false)
			{
				m_State = eState.CLOSE;
				m_TouchCheck = true;
			}
		}
	}
	//------------------------------------------------------------------------------------------
	//  ボタン
	//------------------------------------------------------------------------------------------
	public void OnButton(Layout2TouchInfo info)
	{
		// TWITTER, FACEBOOK and CLOSE all start closing the window. The id is stored in m_Button
		// for every press, so the caller can act after IsClose turns true.
		eButton button = (eButton)info.No;

		switch(button)
		{
		case eButton.TWITTER:
		case eButton.FACEBOOK:
			ShowWindow(false);
			break;
		case eButton.CLOSE:
			ShowWindow(false);
			break;
		}

		// ボタンに応じた処理へ
		m_Button = button;
	}

	/// <summary>
	/// ウィンドウ表示切り替え.
	/// </summary>
	/// <param name="open">If set to <c>true</c> open.</param>
	public void ShowWindow(bool open)
	{
		// Requests that are already in progress or done are ignored. Open while CLOSING switches
		// to the open animation. Opening sets the screen visible, while closing leaves that to the
		// caller.
		if (open)
		{
			if (m_State != eState.OPENING && m_State != eState.OPEN)
			{
				m_State = eState.OPENING;
				m_Screen.SetAnime(ANIM_BASE, ANIM_OPEN, 0.15f, false);
				m_Screen.SetDisp(true);
				ComSound.SetWindowOpen();
			}
		}
		else
		{
			if (m_State != eState.CLOSING && m_State != eState.CLOSE)
			{
				m_State = eState.CLOSING;
				m_Screen.SetAnime(ANIM_BASE, ANIM_CLOSE, 0.15f, false);
				ComSound.SetWindowClose();
			}
		}
	}

	/// <summary>
	/// 連携状態設定.
	/// </summary>
	/// <param name="facebook">If set to <c>true</c> facebook.</param>
	/// <param name="twitter">If set to <c>true</c> twitter.</param>
	public void SetRegistState( bool facebook, bool twitter )
	{
		// Does nothing when no base unit is returned. Each flag selects VISIBLE_2 for true or
		// VISIBLE_1 for false on its check view. It also picks message 1283 + (flag ? 1 : 0), so
		// true gives 1284 and false gives 1283.
		UnitLayout2 work_unit = m_Screen.GetUnit(UNIT_BASE, false);
		if (work_unit != null)
		{
			work_unit.SetRefViewDisp("CHECK_FB", facebook ? UnitLayout2.eDISP.VISIBLE_2 : UnitLayout2.eDISP.VISIBLE_1);		// Yes/No表示
			work_unit.SetRefViewDisp("CHECK_TW", twitter ? UnitLayout2.eDISP.VISIBLE_2 : UnitLayout2.eDISP.VISIBLE_1);			// Yes/No表示

			int mes_no		= 1283;
			string facebook_msg= ComMessage.GetText(ComMessage.eMesData.COMMON, mes_no+(facebook?1:0));		// メッセージ文言
			string twitter_msg= ComMessage.GetText(ComMessage.eMesData.COMMON, mes_no+(twitter?1:0));	// メッセージ文言

			work_unit.SetTextCtrlTextData("TXT_STATS_FB", facebook_msg);
			work_unit.SetTextCtrlTextData("TXT_STATS_TW", twitter_msg);

			// ボタン有効無効
			work_unit.SetButtonEventDisp("BTN_FB", facebook ? UnitLayout2.eDISP.UNREGIST : UnitLayout2.eDISP.VISIBLE);
			// A service whose flag is true has its button unregistered. A service whose flag is
			// false keeps its button visible and pressable.
			work_unit.SetButtonEventDisp("BTN_TW", twitter ? UnitLayout2.eDISP.UNREGIST : UnitLayout2.eDISP.VISIBLE);
		}
	}
}
