/*
 * Shows one modal alert at a time, either a single reward, a list of rewards or a long text log,
 * on its own 2D screen and touch manager. A Set*Window call builds the screen through InitStart,
 * and SetHeaderText, SetText and SetOpenWindowSe can then adjust it before the next frame.
 * ContMain runs every frame: it starts the open animation, updates, draws and polls touches, and
 * releases everything once the close animation ends. CallbackButton records the touched button and
 * starts closing, and GetInputButton hands that button out once after the window is gone. The item
 * info button instead switches ContMain to ContModel, which fades out, shows the weapon model and
 * fades back in.
 */
using nsComDisp2DScreen;

/// <summary>
/// 報酬・長文ログのアラート. 窓枠(ComWinAlertMain)に中身のユニットを入れて表示する.
/// 開いている間は ChkWindowDisp が true、閉じ終わってから GetInputButton が押されたボタンを一度返す.
/// </summary>
public static class ComAlartWindow
{
	/// <summary>
	/// Every unit of the alert is created on this one layer.
	/// </summary>
	private const Render2DManager.eLayer LAYER = Render2DManager.eLayer.CEN_TOP;
	/// <summary>
	/// The same duration is used for the open animation and the close animation.
	/// </summary>
	private const float ANIME_SEC = 0.05f;		// 開閉アニメ.

	// ボタン.
	public enum eButton
	{
		/// <summary>
		/// GetInputButton returns this while the window is open, and again after the stored button
		/// has been read once.
		/// </summary>
		NONE = -1,
		DECIDE,		// はい.
		CANCEL,		// いいえ.
		OK,
	};

	// テキスト.
	public enum eText
	{
		MAIN_TEXT = 0,
	};

	// 武器の3D表示の段階.
	private enum eModelStep
	{
		NONE = 0,
		FADEOUT,
		DISP,
	};

	private static Layout2TouchManager			m_TouchMgr		= null;
	private static Disp2DScreen2				m_Screen		= null;
	private static ComWinAlertMainUnitLayout2	m_UnitMain		= null;
	private static ComBaseUnitLayout2			m_UnitBase		= null;	// ボタン・ヘッダー・文章を持つユニット.

	/// <summary>
	/// InitStart sets this to true, and only a yes, no or OK touch in CallbackButton sets it back
	/// to false.
	/// </summary>
	private static bool		m_DispReq;			// 開く・閉じる要求(false で閉じる).
	/// <summary>
	/// Set on the first ContMain after a window is built and cleared only after the close animation
	/// has finished and the screen is released.
	/// </summary>
	private static bool		m_DispFg;			// 開いている(閉じるアニメ中も含む).
	private static eButton	m_InputType		= eButton.NONE;
	/// <summary>
	/// -1 selects the default window-open sound. InitStart resets it, so SetOpenWindowSe only
	/// counts when it is called after a Set*Window call and before the next ContMain.
	/// </summary>
	private static int		m_OpenSeReq		= -1;

	// 武器の3D表示(アイテム情報ボタン).
	private static ComRewardData			m_ModelReward	= null;
	/// <summary>
	/// Exists only between the fade-out finishing and the model reporting that it is done.
	/// </summary>
	private static VillageDispWeaponModel	m_WeaponModel	= null;
	private static eModelStep				m_ModelStep		= eModelStep.NONE;

	/// <summary>
	/// 武器の3D表示中(下の画面は隠してよい).
	/// </summary>
	public static bool ModelDispFg
	{
		get { return m_ModelStep != eModelStep.NONE; }
	}

	public static bool ChkWindowDisp()
	{
		// Right after a Set*Window call only m_DispReq is true, and during the close animation
		// only m_DispFg is, so either flag counts as open.
		return m_DispFg || m_DispReq;
	}

	public static eButton GetInputButton()
	{
		// Callers poll this every frame. For example, if Yes is touched, DECIDE is stored, NONE is
		// returned during the close animation, the first call after release returns DECIDE, and
		// later calls return NONE.
		if(ChkWindowDisp())
		{
			return eButton.NONE;
		}
		eButton res = m_InputType;
		m_InputType = eButton.NONE;
		return res;
	}

	//--------------------------------.
	// ウィンドウ.
	//--------------------------------.

	/// <summary>
	/// 報酬1つ. model_disp で武器ならアイテム情報ボタンで3D表示できる.
	/// </summary>
	public static void SetRewardWindowOk(ComRewardData data, bool model_disp, int text_no, params object[] args)
	{
		// Passing a button id shows a single OK button; the yes/no variants pass null.
		SetRewardWindow(data, model_disp, ComWinAlertDefine.ID_BTN_OK, text_no, args);
	}

	public static void SetRewardWindowYesNo(ComRewardData data, bool model_disp, int text_no, params object[] args)
	{
		SetRewardWindow(data, model_disp, null, text_no, args);
	}

	public static void SetRewardListWindowOk(ComRewardData[] list, bool have_over_disp)
	{
		SetRewardListWindow(list, have_over_disp, ComWinAlertDefine.ID_BTN_OK);
	}

	public static void SetRewardListWindowYesNo(ComRewardData[] list, bool have_over_disp)
	{
		SetRewardListWindow(list, have_over_disp, null);
	}

	/// <summary>
	/// 長文(1行ずつ)、OKボタン.
	/// </summary>
	public static void SetTextLogWindow(string[] text_list)
	{
		// A request made while another alert is open or still closing is dropped without notice.
		if(!InitStart())
		{
			return;
		}
		// The scroll base gets no button callback; only the mask unit created below receives
		// CallbackButton.
		ComWinAlertTextLogBaseUnitLayout2 log_base = new ComWinAlertTextLogBaseUnitLayout2(false, m_Screen);
		log_base.CreateUnit("log_base", -1, LAYER, true, m_TouchMgr);
		m_UnitMain.AddUnit(log_base);
		for(int i = 0; i < text_list.Length; i++)
		{
			ComWinAlertTextLogPanelUnitLayout2 panel = new ComWinAlertTextLogPanelUnitLayout2(false, m_Screen);
			// Each panel's name and number carry its position i in text_list.
			panel.CreateUnit("log_panel," + i, i, LAYER, true, m_TouchMgr);
			panel.SetData(text_list[i]);
			log_base.AddScrollUnit(panel);
		}
		// Sorting happens once, after every panel has been added.
		log_base.SortScrollUnit();

		// The mask becomes m_UnitBase, so SetHeaderText and SetText write into it for this window.
		m_UnitBase = new ComWinAlertTextLogMaskUnitLayout2(false, m_Screen);
		m_UnitBase.CreateUnit("mask", -1, LAYER, true, m_TouchMgr, CallbackButton);
		m_UnitMain.AddUnit(m_UnitBase);
	}

	public static void SetHeaderText(int text_no, params object[] args)
	{
		// This acts on the m_UnitBase of the window that was just built, so it must follow a
		// Set*Window call; before that, SetTextCtrl finds no base and does nothing.
		SetTextCtrl(ComWinAlertDefine.ID_TXT_HEADER, text_no, args);
	}

	public static void SetText(eText text, int text_no, params object[] args)
	{
		SetTextCtrl(ComWinAlertDefine.ID_TXT_MAIN, text_no, args);
	}

	public static void SetOpenWindowSe(int se_type)
	{
		m_OpenSeReq = se_type;
	}

	//--------------------------------.
	// 毎フレーム(ComDisp2DMain から).
	//--------------------------------.

	public static void ContMain()
	{
		// While the weapon model is shown, the alert is neither updated nor drawn and takes no
		// touches.
		if(m_ModelStep != eModelStep.NONE)
		{
			ContModel();
			return;
		}
		// A null screen means that no alert has been built since the last release.
		if(m_Screen == null)
		{
			return;
		}

		// First frame after a Set*Window call: start the open animation and play the requested
		// sound, or the default one.
		if(!m_DispFg)
		{
			// 開く.
			m_DispFg = true;
			m_UnitMain.SetOpenAnime(ANIME_SEC);
			if(m_OpenSeReq >= 0)
			{
				ComSound.PlaySe((ComSound.eSeList)m_OpenSeReq);
			}
			else
			{
				ComSound.SetWindowOpen();
			}
		}
		else if(!m_DispReq && !m_UnitMain.IsPlayAnime)
		{
			// 閉じ終わった.
			m_Screen.Release();
			// All references are dropped so that the next InitStart builds a fresh screen.
			// m_InputType is kept so that GetInputButton can still deliver it.
			m_Screen	= null;
			m_TouchMgr	= null;
			m_UnitMain	= null;
			m_UnitBase	= null;
			m_DispFg	= false;
			return;
		}

		// Order each frame: clear the touch check list, update, draw, then handle touches.
		m_TouchMgr.TouchCheckListClear();
		m_Screen.Update(AppEnv.GetFrameSec(), false);
		m_Screen.Draw(false);
		// Touches are polled only while the window is not closing, so no second button can replace
		// the choice during the close animation.
		if(m_DispReq)
		{
			m_TouchMgr.Update();
		}
	}

	//--------------------------------.

	/// <summary>
	/// 窓枠を作る. 開いている間は何もしない(false).
	/// </summary>
	private static bool InitStart()
	{
		// This guard is the only protection against building over a live window.
		if(ChkWindowDisp())
		{
			return false;
		}
		// Each alert gets a new touch manager and screen. The previous ones were released in
		// ContMain.
		m_TouchMgr			= new Layout2TouchManager();
		m_TouchMgr.Enable	= true;
		m_Screen			= new Disp2DScreen2(m_TouchMgr);
		m_Screen.SetDisp(true);
		m_Screen.SetTouchCheck(true);
		m_UnitMain			= new ComWinAlertMainUnitLayout2(false, m_Screen);
		m_UnitMain.CreateUnit("main", -1, LAYER, true, m_TouchMgr);
		// Per-window state is reset here, which is why SetOpenWindowSe must be called afterwards.
		m_InputType			= eButton.NONE;
		m_OpenSeReq			= -1;
		m_ModelReward		= null;
		m_DispReq			= true;
		return true;
	}

	/// <summary>
	/// ok_button が null ならはい・いいえ.
	/// </summary>
	private static void SetRewardWindow(ComRewardData data, bool model_disp, string ok_button, int text_no, object[] args)
	{
		if(!InitStart())
		{
			return;
		}
		// This base unit owns the buttons, the header, the main text and the item group, and it
		// gets CallbackButton.
		m_UnitBase = new ComWinAlertCommonM2BaseUnitLayout2(false, m_Screen);
		m_UnitBase.CreateUnit("base", -1, LAYER, true, m_TouchMgr, CallbackButton);
		m_UnitMain.AddUnit(m_UnitBase);
		SetButtons(ok_button);
		SetTextCtrl(ComWinAlertDefine.ID_TXT_ALART, text_no, args);

		// The item group appears only when the base unit is enabled and the reward is valid;
		// otherwise only the buttons and the text show.
		if(m_UnitBase.Enable && data != null && data.IsRewardEnable())
		{
			// over selects different name and count messages and adds a guide line.
			bool over = data.IsGetHaveOver();
			UnitLayout2 unit = m_UnitBase.UnitLayout;
			m_UnitBase.SetRefViewDisp(ComWinAlertDefine.ID_GRP_ITEM, UnitLayout2.eDISP.VISIBLE);
			unit.SetImageCtrlNo(ComWinAlertDefine.ID_IMG_ITEM_ICON, data.RewardImageNo);
			unit.SetTextCtrlTextData(ComWinAlertDefine.ID_TXT_ITEM_NAME, ComMessage.GetText(ComMessage.eMesData.COMMON, over ? MessageLabelCommon.common_ComAlartWindow007 : MessageLabelCommon.common_ComAlartWindow006, data.RewardName));
			// A negative RewardCount leaves the count text empty.
			unit.SetTextCtrlTextData(ComWinAlertDefine.ID_TXT_ITEM_NOTATION, (data.RewardCount >= 0) ? ComMessage.GetText(ComMessage.eMesData.COMMON, over ? MessageLabelCommon.common_ComAlartWindow005 : MessageLabelCommon.common_ComAlartWindow004, data.RewardCount) : string.Empty);
			unit.SetTextCtrlTextData(ComWinAlertDefine.ID_TXT_ITEM_GUIDE, over ? ComMessage.GetText(ComMessage.eMesData.COMMON, MessageLabelCommon.common_ComAlartWindow009) : string.Empty);
			// The item info button appears only for weapons when model_disp is set, and it has an
			// effect only because m_ModelReward is stored here.
			if(model_disp && data.IsRewardWeapon())
			{
				m_ModelReward = data;
				m_UnitBase.SetButtonDisp(ComWinAlertDefine.ID_BTN_ITEM_INFO, UnitLayout2.eDISP.VISIBLE);
			}
		}
	}

	/// <summary>
	/// have_over_disp: 所持上限を超える報酬に注意を出す.
	/// </summary>
	private static void SetRewardListWindow(ComRewardData[] list, bool have_over_disp, string ok_button)
	{
		if(!InitStart())
		{
			return;
		}
		ComWinAlertItemGetBaseUnitLayout2 list_base = new ComWinAlertItemGetBaseUnitLayout2(false, m_Screen);
		list_base.CreateUnit("list_base", -1, LAYER, true, m_TouchMgr);
		m_UnitMain.AddUnit(list_base);
		for(int i = 0; i < list.Length; i++)
		{
			// Null or disabled entries are skipped, but the panel numbers keep the original index.
			// For example, a list of 3 with entry [1] null gives panels 0 and 2.
			if(list[i] == null || !list[i].IsRewardEnable())
			{
				continue;
			}
			ComWinAlertItemGetPanelUnitLayout2 panel = new ComWinAlertItemGetPanelUnitLayout2(false, m_Screen);
			panel.CreateUnit("list_panel," + i, i, LAYER, true, m_TouchMgr);
			// The over-limit mark needs both have_over_disp and that entry exceeding the limit.
			panel.SetData(list[i].RewardName, list[i].RewardCount, list[i].RewardImageNo, have_over_disp && list[i].IsGetHaveOver());
			list_base.AddScrollUnit(panel);
		}
		list_base.SortScrollUnit();

		m_UnitBase = new ComWinAlertItemGetMaskUnitLayout2(false, m_Screen);
		m_UnitBase.CreateUnit("mask", -1, LAYER, true, m_TouchMgr, CallbackButton);
		m_UnitMain.AddUnit(m_UnitBase);
		// The buttons go on the mask unit, which is the one that holds CallbackButton.
		SetButtons(ok_button);
	}

	private static void SetButtons(string ok_button)
	{
		if(ok_button != null)
		{
			m_UnitBase.SetButtonDisp(ok_button, UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			m_UnitBase.SetButtonDisp(ComWinAlertDefine.ID_BTN_YES, UnitLayout2.eDISP.VISIBLE);
			m_UnitBase.SetButtonDisp(ComWinAlertDefine.ID_BTN_NO, UnitLayout2.eDISP.VISIBLE);
		}
	}

	/// <summary>
	/// text_no が負なら args[0] がそのまま文章.
	/// </summary>
	private static void SetTextCtrl(string id, int text_no, object[] args)
	{
		// Does nothing when no window has been built or the base unit is disabled.
		if(m_UnitBase == null || !m_UnitBase.Enable)
		{
			return;
		}
		// A negative text_no uses args[0] as the finished string. For example,
		// SetText(eText.MAIN_TEXT, -1, "abc") shows "abc", so at least one argument is required.
		string text = (text_no < 0) ? (string)args[0] : ComMessage.GetText(ComMessage.eMesData.COMMON, text_no, args);
		m_UnitBase.UnitLayout.SetTextCtrlTextData(id, text);
		m_UnitBase.SetRefViewDisp(id, UnitLayout2.eDISP.VISIBLE);
	}

	/// <summary>
	/// ボタンのタッチ. はい・いいえ・OK で閉じる、アイテム情報で武器の3D表示.
	/// </summary>
	private static void CallbackButton(Layout2TouchInfo info)
	{
		switch(info.ID)
		{
		case ComWinAlertDefine.ID_BTN_YES:	m_InputType = eButton.DECIDE;	break;
		case ComWinAlertDefine.ID_BTN_NO:	m_InputType = eButton.CANCEL;	break;
		case ComWinAlertDefine.ID_BTN_OK:	m_InputType = eButton.OK;		break;
		// Item info never closes the window. It only starts the fade, and only when a weapon
		// reward was stored.
		case ComWinAlertDefine.ID_BTN_ITEM_INFO:
			if(m_ModelReward != null)
			{
				Fader.StartFadeOutFast();
				m_ModelStep = eModelStep.FADEOUT;
			}
			return;
		default:
			return;
		}
		// Only yes, no and OK reach this point; they stop input, start the close animation and
		// play the close sound.
		m_DispReq = false;
		m_UnitMain.SetCloseAnime(ANIME_SEC);
		ComSound.SetWindowClose();
	}

	/// <summary>
	/// 武器の3D表示. 暗転してから表示し、閉じたら明るくしてウィンドウに戻る.
	/// </summary>
	private static void ContModel()
	{
		// FADEOUT waits for the fade and creates the model. DISP runs the model until it finishes,
		// then fades in and returns to NONE so that ContMain resumes the window.
		switch(m_ModelStep)
		{
		case eModelStep.FADEOUT:
			if(Fader.ChkFadeOut())
			{
				m_WeaponModel = new VillageDispWeaponModel();
				// The weapon to show is taken from the reward's RewardValue.
				m_WeaponModel.InitStart(m_ModelReward.RewardValue, -1, true);
				m_ModelStep = eModelStep.DISP;
			}
			break;
		case eModelStep.DISP:
			m_WeaponModel.ContMain();
			if(m_WeaponModel.ChkDispFinish())
			{
				// The model is dropped before the fade-in starts; the alert then resumes with its
				// state unchanged.
				m_WeaponModel = null;
				Fader.StartFadeInFast();
				m_ModelStep = eModelStep.NONE;
			}
			break;
		}
	}
}
