/*
 * Runs a modal window with account and password entry, built from 2D layout units on one
 * Disp2DScreen2. InitStart builds the units. ShowWindow starts an open or close animation on
 * ANIM_BASE. ContMain runs once per frame: it advances the open/close state, turns touch off while
 * an animation plays, passes each field's text through ComNgWord.ChkSurrogate, then updates and
 * draws the screen. ContGuiMain draws the two edit fields in the GUI pass, and the caller reads
 * Button and GetEditViewText. After ContChangeScene the screen is null, so methods that use it
 * must not be called again.
 */
using System;

using nsComDisp2DScreen;

public class VillageSnsDisp2DLink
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

		OK,
		CLOSE,

		NUM,
	};

	/// <summary>
	/// Owns every layout unit of this window. ContChangeScene sets it to null.
	/// </summary>
	private Disp2DScreen2				m_Screen;

	/// <summary>
	/// Layer for the body, the ANIM_BASE container and the close button. The open and close
	/// animation sources are placed on BOTTOM whatever this is.
	/// </summary>
	private Render2DManager.eLayer		m_Layer;
	private Layout2TouchManager			m_TouchManager;

	/// <summary>
	/// Holds one slot per eEditView value, indexed by (int)eEditView. InitFlashData fills the
	/// slots, SetFinish empties them and ContChangeScene drops the array, so readers check both the
	/// array and each slot for null.
	/// </summary>
	private EditTextView2[]				m_EditTextView = null;

	private eState						m_State = eState.CLOSE;
	private eButton						m_Button = eButton.NONE;
	/// <summary>
	/// Pushed to the screen on every ContMain. It is false while an open or close animation plays,
	/// so buttons cannot fire mid-transition.
	/// </summary>
	private bool						m_TouchCheck = true;

	private enum eState
	{
		CLOSE = 0,
		CLOSING,
		OPEN,
		OPENING,
	};

	public enum eEditView
	{
		ACCOUNT = 0,
		PASSWORD,

		NUM,
	}

	/// <summary>
	/// Only allocates the screen and an empty two-slot edit-view array. No units exist until
	/// InitStart runs.
	/// </summary>
	public VillageSnsDisp2DLink(Layout2TouchManager touchMgr, Render2DManager.eLayer layer=Render2DManager.eLayer.BOTTOM)
	{
		m_Screen = new Disp2DScreen2(touchMgr);

		m_TouchManager = touchMgr;

		m_Layer = layer;

		m_EditTextView = new EditTextView2[(int)eEditView.NUM];
	}

	/// <summary>
	/// True only after the close animation has finished. While the state is CLOSING this still
	/// returns false.
	/// </summary>
	public bool IsClose
	{
		get { return m_State == eState.CLOSE; }
	}

	/// <summary>
	/// Holds the last id stored by OnButton and stays NONE until a press. The setter lets the
	/// caller reset it after handling.
	/// </summary>
	public eButton Button
	{
		get { return m_Button; }
		set { m_Button = value; }
	}

	public void ContChangeScene()
	{
		m_EditTextView = null;

		m_Screen.Release();
		m_Screen = null;

		// The forced collection is skipped on Android.
		if (AppEnv.ChkAndroid() == false)
		{
			UnityTool.GC_Collect(GetType().FullName, false);
		}
	}

	/// <summary>
	/// Builds all units and leaves the window in CLOSE with touch enabled. ShowWindow(true) must be
	/// called to make it appear.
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
		// Path 0 is the window body. Path 1 is the container that receives the body, and paths 2
		// and 3 are the open and close animation sources. Paths 1 and 3 load the same layout, but
		// only path 1 carries textures.
		UnitLayoutPath layout_path_0 = new UnitLayoutPath(PATH_LAYOUT+"win_alart_sns_account_layout", new TexUVPath[1]{new TexUVPath(TEX_NAME,TEX_UV_NAME)} );
		UnitLayoutPath layout_path_1 = new UnitLayoutPath(PATH_LAYOUT+"win_alart_st_off_layout", new TexUVPath[1]{new TexUVPath(TEX_NAME,TEX_UV_NAME)} );
		UnitLayoutPath layout_path_2 = new UnitLayoutPath(PATH_LAYOUT+"win_alart_st_on_layout", null );
		UnitLayoutPath layout_path_3 = new UnitLayoutPath(PATH_LAYOUT+"win_alart_st_off_layout", null );

		uint	prio = 5;

		m_Screen.SetDisp(true);
		m_Screen.SetTouchCheck(true);

		UnitLayout2 unit = m_Screen.CreateUnit(UNIT_BASE, new UnitLayoutResource(layout_path_0), prio, m_Layer);
		// The body's own root stays hidden while ANIM_BASE's root is shown. The body is displayed
		// through its attachment into ANIM_BASE at the end of this method.
		unit.SetRootDisp(false);
		unit.SetTouchCheck(true);

		// The title starts empty, and SetTitleMesNo fills it.
		unit.AddTextCtrl("TXT_TITLE",   new string[] { "parts_win_hd", "tx_win_hd" }, string.Empty);
		unit.AddTextCtrl("TXT_ACCOUNT", new string[] { "set_message_sns_account", "tx_hd_account" }, GetMessageText(1288));	// ヤッハーアカウント
		unit.AddTextCtrl("TXT_PASSWORD",new string[] { "set_message_sns_account", "tx_hd_pw" }, GetMessageText(1289));			// パスワード
		unit.AddTextCtrl("TXT_GUIDE",   new string[] { "set_message_sns_account", "tx_message_guide" }, GetMessageText(1290));			// 説明文

		// Reports eButton.OK to OnButton on touch release.
		unit.AddButtonEvent(
			"BTN_FB",
			(int)eButton.OK,
			new string[]{ "btn_ok", "btn_s04" },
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

		// Lists the view names in eEditView order: index 0 is ACCOUNT and index 1 is PASSWORD.
		string[] strEditViewList = { "tx_mes_input", "tx_mes_input2" };

		for (int i = 0; i < (int)eEditView.NUM; ++i)
		{
			m_EditTextView[i] = unit.GetViewBase(new string[] { "set_message_sns_account", strEditViewList[i] }, false) as EditTextView2;

			// 最初は空に(テキスト関係で一本線が表示されてしまう不具合対応)
			m_EditTextView[i].TextData = string.Empty;
			// Puts the field in GUI draw mode. ContGuiMain then calls its GUIDraw on each GUI
			// pass.
			m_EditTextView[i].DrawMode = ViewBase2.eDrawMode.GUI;
			m_EditTextView[i].SetDisp(true);
		}

		unit = m_Screen.CreateUnit(ANIM_BASE, new UnitLayoutResource(layout_path_1), prio, m_Layer);
		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);

		// These two units are only animation sources. SetAnime refers to them by name, so the
		// names must match ANIM_OPEN and ANIM_CLOSE.
		unit = m_Screen.CreateUnit(ANIM_CLOSE, new UnitLayoutResource(layout_path_3), prio, Render2DManager.eLayer.BOTTOM);
		unit = m_Screen.CreateUnit(ANIM_OPEN, new UnitLayoutResource(layout_path_2), prio, Render2DManager.eLayer.BOTTOM);

		// Places the body inside ANIM_BASE's "win_alart" view, so animations played on ANIM_BASE
		// move the body with them.
		m_Screen.AddUnit(ANIM_BASE, new string[] { "win_alart" }, m_Screen.GetUnit(UNIT_BASE, true), true);
	}

	/// <summary>
	/// メッセージデータを取得
	/// </summary>
	private string GetMessageText( int mes_no )
	{
		return ComMessage.GetText( ComMessage.eMesData.COMMON, mes_no );
	}

	/// <summary>
	/// Empties the edit-view slots but keeps the array, so ContMain, ContGuiMain and
	/// GetEditViewText skip the fields. It then clears the screen's units.
	/// </summary>
	public void SetFinish()
	{
		if (m_EditTextView != null)
		{
			for (int i = 0; i < (int)eEditView.NUM; ++i)
			{
				m_EditTextView[i] = null;
			}
		}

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

		if (m_EditTextView != null)
		{
			for (int i = 0; i < (int)eEditView.NUM; ++i)
			{
				if (m_EditTextView[i] != null)
				{
					// Only non-empty text is passed through ChkSurrogate, and the result is
					// written back to the field every frame.
					if (m_EditTextView[i].TextData.Length > 0)
					{
						m_EditTextView[i].TextData = ComNgWord.ChkSurrogate(m_EditTextView[i].TextData);
					}
				}
			}
		}

		m_Screen.Update(AppEnv.GetFrameSec());

		// 描画準備
		m_Screen.Draw();
	}

	//--------------------------------------------
	// アニメ終了チェック
	//--------------------------------------------
	private void ContAnimeUpdate()
	{
		// Polls ANIM_BASE only while OPENING or CLOSING, keeping touch off. Once the animation
		// stops, the state settles to OPEN or CLOSE and touch returns. In OPEN or CLOSE nothing
		// changes.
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
	// 関数名：ContGuiMain()
	// 説明	：GUI描画用の処理
	// 引数	：
	// 戻り値：
	//------------------------------------------------------------------------------------------
	public void ContGuiMain()
	{
		if (m_EditTextView != null)
		{
			// Sets the GUI color to black for the fields and does not restore it here.
			UnityEngine.GUI.color = UnityEngine.Color.black;

			for (int i = 0; i < (int)eEditView.NUM; ++i)
			{
				if (m_EditTextView[i] != null)
				{
					m_EditTextView[i].GUIDraw();
				}
			}
		}
	}

	//------------------------------------------------------------------------------------------
	//  ボタン
	//------------------------------------------------------------------------------------------
	public void OnButton(Layout2TouchInfo info)
	{
		// info.No is the id given when the button was registered. OK and CLOSE both start closing
		// the window. Any id, even one not matched by the switch, is stored in m_Button.
		eButton button = (eButton)info.No;

		switch (button)
		{
		case eButton.OK:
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
		// Repeated requests are ignored. For example, open while OPENING or OPEN does nothing, but
		// open while CLOSING switches to the open animation. Opening also sets the screen visible,
		// while closing does not hide it.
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
	/// タイトルメッセージID設定.
	/// </summary>
	/// <param name="mes_no">Mes no.</param>
	public void SetTitleMesNo( int mes_no )
	{
		// Does nothing when no base unit is returned.
		UnitLayout2 work_unit = m_Screen.GetUnit(UNIT_BASE, false);
		if (work_unit != null)
		{
			work_unit.SetTextCtrlTextData("TXT_TITLE", GetMessageText(mes_no));
		}
	}

	/// <summary>
	/// エディットテキスト取得.
	/// </summary>
	/// <returns>The edit view text.</returns>
	/// <param name="type">Type.</param>
	public string GetEditViewText(eEditView type)
	{
		// Returns an empty string once the views are cleared. type must be ACCOUNT or PASSWORD,
		// because NUM would index past the two-slot array.
		if (m_EditTextView != null && m_EditTextView[(int)type] != null)
		{
			return m_EditTextView[(int)type].TextData;
		}

		return string.Empty;
	}
}
