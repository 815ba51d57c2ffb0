/*
 * Owns one instance of each 2D popup window (message windows, weapon, character and unit status
 * panels, info panels and a shop panel) and advances them all from a single per-frame ContMain.
 * Callers open a window through a Set...Req or Set...Disp method, which first clears pending
 * button input on both message windows and then configures the target window. The main message
 * window and the three status panels use a request flag that is consumed on the next ContMain,
 * plus a running flag that stays set until the window reports it is neither displayed nor
 * requested. The other windows are run from their own state. ChkWindowDisp and the Get...Input
 * methods let callers poll what is open and which button was pressed.
 */
using UnityEngine;

public class ComDisp2DWindowAll
{
	/// <summary>
	/// Creates every window up front, so each window field is non-null for the life of this object.
	/// </summary>
	public ComDisp2DWindowAll(ComDisp2DMain main)
	{
		m_Disp2DMain = main;
		m_ComWindow = new ComDisp2DComWindow();
		m_ComSWindow = new ComDisp2DComSWindow();
		m_StatWeapon = new ComDisp2DStatWeapon();
		m_StatChara = new ComDisp2DStatChara();
		m_StatUnit = new ComDisp2DStatUnit();
		m_InfoSkillWindow = new ComDisp2DInfoSkill();
		m_InfoConstWindow = new ComDisp2DInfoConst();
		m_ShopMagStoneWindow = new ComDisp2DShopMagStone();
	}

	/// <summary>
	/// Updates each window once per call, starting with the short message window and then the main
	/// one, the status panels, the info panels and the shop. Each Cont method decides on its own
	/// whether its window needs work on this call.
	/// </summary>
	public void ContMain()
	{
		this.ContComSWindow();
		this.ContComWindow();
		this.ContWeaponStatus();
		this.ContCharaStatus();
		this.ContUnitStatus();
		this.InfoSkillWindow();
		this.InfoConstWindow();
		this.ContShopMagStoneWindow();
	}

	/// <summary>
	/// Resets the input-button state of both message windows. Every open request calls this first,
	/// so GetComWindowInputButton reads these windows from cleared input.
	/// </summary>
	private void SetWindowStartDataClear()
	{
		this.m_ComSWindow.SetInputButtonClear();
		this.m_ComWindow.SetInputButtonClear();
	}

	/// <summary>
	/// The short window is already initialised by its SetComSWindowDispReq* call, so here it only
	/// runs while it is shown or has a pending request. m_ComSWindowReq is dropped on the first
	/// such run and matters to ChkWindowDisp(true) only in the gap before that run.
	/// </summary>
	private void ContComSWindow()
	{
		if (this.m_ComSWindow.DispFg || this.m_ComSWindow.DispReq)
		{
			this.m_ComSWindow.ContMain();
			this.m_ComSWindowReq = false;
		}
	}

	/// <summary>
	/// Two-flag state machine. A pending request while idle clears input, calls InitStart and sets
	/// m_ComWindowFg, and ContMain is not called on that same call. On later calls ContMain runs
	/// until the window reports both DispFg and DispReq false, which drops m_ComWindowFg.
	/// </summary>
	private void ContComWindow()
	{
		if (this.m_ComWindowReq)
		{
			// Only a request made while idle starts the window. For example, two requests before
			// the next ContMain set the same flag, so InitStart runs only once. A request that
			// arrives while the window is running is consumed without a second InitStart.
			if (!this.m_ComWindowFg)
			{
				this.SetWindowStartDataClear();
				this.m_ComWindow.InitStart();
				this.m_ComWindowFg = true;
			}
			this.m_ComWindowReq = false;
		}
		else if (this.m_ComWindowFg)
		{
			// With both flags false, the window has closed. Clearing m_ComWindowFg lets the next
			// request start it again and stops ChkWindowDisp from reporting it.
			if (!this.m_ComWindow.DispFg && !this.m_ComWindow.DispReq)
			{
				this.m_ComWindowFg = false;
			}
			else
			{
				this.m_ComWindow.ContMain();
			}
		}
	}

	/// <summary>
	/// Same request/running pattern as ContComWindow, applied to the weapon status panel.
	/// </summary>
	private void ContWeaponStatus()
	{
		if (this.m_StatWeaponReq)
		{
			if (!this.m_StatWeaponFg)
			{
				this.SetWindowStartDataClear();
				this.m_StatWeapon.InitStart();
				this.m_StatWeaponFg = true;
			}
			this.m_StatWeaponReq = false;
		}
		else if (this.m_StatWeaponFg)
		{
			if (!this.m_StatWeapon.DispFg && !this.m_StatWeapon.DispReq)
			{
				this.m_StatWeaponFg = false;
			}
			else
			{
				this.m_StatWeapon.ContMain();
			}
		}
	}

	/// <summary>
	/// Same request/running pattern as ContComWindow, applied to the character status panel.
	/// </summary>
	private void ContCharaStatus()
	{
		if (this.m_StatCharaReq)
		{
			if (!this.m_StatCharaFg)
			{
				this.SetWindowStartDataClear();
				this.m_StatChara.InitStart();
				this.m_StatCharaFg = true;
			}
			this.m_StatCharaReq = false;
		}
		else if (this.m_StatCharaFg)
		{
			if (!this.m_StatChara.DispFg && !this.m_StatChara.DispReq)
			{
				this.m_StatCharaFg = false;
			}
			else
			{
				this.m_StatChara.ContMain();
			}
		}
	}

	/// <summary>
	/// Same request/running pattern as ContComWindow, applied to the unit status panel.
	/// </summary>
	private void ContUnitStatus()
	{
		if (this.m_StatUnitReq)
		{
			if (!this.m_StatUnitFg)
			{
				this.SetWindowStartDataClear();
				this.m_StatUnit.InitStart();
				this.m_StatUnitFg = true;
			}
			this.m_StatUnitReq = false;
		}
		else if (this.m_StatUnitFg)
		{
			if (!this.m_StatUnit.DispFg && !this.m_StatUnit.DispReq)
			{
				this.m_StatUnitFg = false;
			}
			else
			{
				this.m_StatUnit.ContMain();
			}
		}
	}

	/// <summary>
	/// Runs on every call with no visibility check here, unlike the constant info window and the
	/// shop.
	/// </summary>
	private void InfoSkillWindow()
	{
		this.m_InfoSkillWindow.ContMain();
	}

	/// <summary>
	/// This window has no request flag; SetInfoConstDisp starts it directly, and it is updated only
	/// while it reports itself displayed.
	/// </summary>
	private void InfoConstWindow()
	{
		if (this.m_InfoConstWindow.DispFg)
		{
			this.m_InfoConstWindow.ContMain();
		}
	}

	private void ContShopMagStoneWindow()
	{
		if (this.m_ShopMagStoneWindow.DispFg)
		{
			this.m_ShopMagStoneWindow.ContMain();
		}
	}

	public bool ChkComSWindowDisp()
	{
		return this.m_ComSWindow.DispFg;
	}

	/// <summary>
	/// Returns true if any window is running or displayed. With check_req it also counts requests
	/// that ContMain has not yet taken, so a caller that has just issued a request gets true before
	/// the next frame. Requests are tracked only for the two message windows and the three status
	/// panels.
	/// </summary>
	public bool ChkWindowDisp(bool check_req = false)
	{
		return this.m_ComWindowFg || this.m_StatWeaponFg || this.m_StatCharaFg || this.m_StatUnitFg || this.m_ComSWindow.DispFg || this.m_InfoSkillWindow.DispFg || this.m_InfoConstWindow.DispFg || this.m_ShopMagStoneWindow.DispFg || (check_req && (this.m_ComWindowReq || this.m_StatWeaponReq || this.m_StatCharaReq || this.m_StatUnitReq || this.m_ComSWindowReq));
	}

	/// <summary>
	/// SetComSWindowDispReq1 to 6 differ only in the layout passed to InitStart. Each one clears
	/// input, initialises the short window immediately, and raises m_ComSWindowReq so that
	/// ChkWindowDisp(true) sees the window before its first run.
	/// </summary>
	public void SetComSWindowDispReq1(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.EXIT_ONLY, text_no, args);
		this.m_ComSWindowReq = true;
	}

	public void SetComSWindowDispReq2(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.SELECT, text_no, args);
		this.m_ComSWindowReq = true;
	}

	public void SetComSWindowDispReq3(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.OK_ONLY, text_no, args);
		this.m_ComSWindowReq = true;
	}

	public void SetComSWindowDispReq4(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.EXIT_SELECT, text_no, args);
		this.m_ComSWindowReq = true;
	}

	/// <summary>
	/// sec is handed to the auto-close timer after InitStart has applied the layout.
	/// </summary>
	public void SetComSWindowDispReq5(float sec, int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.WINDOW_ONLY, text_no, args);
		this.m_ComSWindow.SetAutoCloseRestSec(sec);
		this.m_ComSWindowReq = true;
	}

	public void SetComSWindowDispReq6(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.TEXT_SEARCH_INPUT, text_no, args);
		this.m_ComSWindowReq = true;
	}

	/// <summary>
	/// The item and weapon variants pass item_no ahead of text_no, and the weapon variants call
	/// InitStartWeapon instead of InitStart.
	/// </summary>
	public void SetComSItemWindowDispReq1(int item_no, int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.ITEM_EXIT_ONLY, item_no, text_no, args);
		this.m_ComSWindowReq = true;
	}

	public void SetComSItemWindowDispReq2(int item_no, int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.ITEM_SELECT, item_no, text_no, args);
		this.m_ComSWindowReq = true;
	}

	public void SetComSItemWindowDispReq3(int item_no, int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.ITEM_OK_ONLY, item_no, text_no, args);
		this.m_ComSWindowReq = true;
	}

	public void SetComSWeaponWindowDispReq1(int item_no, int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStartWeapon(ComDisp2DComSWindow.eLayoutType.WEAPON_EXIT_ONLY, item_no, text_no, args);
		this.m_ComSWindowReq = true;
	}

	public void SetComSWeaponWindowDispReq2(int item_no, int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStartWeapon(ComDisp2DComSWindow.eLayoutType.WEAPON_SELECT, item_no, text_no, args);
		this.m_ComSWindowReq = true;
	}

	public void SetComSWeaponWindowDispReq3(int item_no, int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStartWeapon(ComDisp2DComSWindow.eLayoutType.WEAPON_OK_ONLY, item_no, text_no, args);
		this.m_ComSWindowReq = true;
	}

	/// <summary>
	/// Takes one literal button text instead of a text number and format arguments.
	/// </summary>
	public void SetComSSelectWindowDispReq1(string text1)
	{
		this.SetWindowStartDataClear();
		this.m_ComSWindow.InitStart(ComDisp2DComSWindow.eLayoutType.SELECT_BUTTON1, text1);
		this.m_ComSWindowReq = true;
	}

	public string GetComSWindowInputText()
	{
		return this.m_ComSWindow.GetInputTextString();
	}

	/// <summary>
	/// These setters forward straight to the short window and change no flags in this class.
	/// </summary>
	public void SetComSWindowLayer(Render2DManager.eLayer layer)
	{
		this.m_ComSWindow.SetLayer(layer);
	}

	public void SetComSWindowSeReq(ComDisp2DComSWindow.eAbLayout button, int se_type)
	{
		this.m_ComSWindow.SetSeReq(button, se_type);
	}

	public void SetComSWindowButtonTexture(ComDisp2DComSWindow.eAbLayout button, ComDisp2DComSWindow.eButtonTexNo tex_no)
	{
		this.m_ComSWindow.SetButtonTexture(button, tex_no);
	}

	public void SetComSWindowButtonText(ComDisp2DComSWindow.eAbLayout button, string text)
	{
		this.m_ComSWindow.SetButtonText(button, text);
	}

	/// <summary>
	/// SetComWindowDispReq1 to 5 only store the request on the main window through SetDispReq.
	/// InitStart runs later, in ContComWindow, on the next ContMain.
	/// </summary>
	public void SetComWindowDispReq1(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetDispReq(ComDisp2DComWindow.eWindowType.NORMAL_CLOSE, text_no, args);
		this.m_ComWindowReq = true;
	}

	public void SetComWindowDispReq2(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetDispReq(ComDisp2DComWindow.eWindowType.NORMAL_SELECT, text_no, args);
		this.m_ComWindowReq = true;
	}

	public void SetComWindowDispReq3(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetDispReq(ComDisp2DComWindow.eWindowType.NORMAL_OK, text_no, args);
		this.m_ComWindowReq = true;
	}

	public void SetComWindowDispReq4(int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetDispReq(ComDisp2DComWindow.eWindowType.NORMAL_CLOSE_SEL, text_no, args);
		this.m_ComWindowReq = true;
	}

	public void SetComWindowDispReq5(float sec, int text_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetDispReq(ComDisp2DComWindow.eWindowType.NORMAL_AUTO, text_no, args);
		this.m_ComWindow.SetAutoCloseRestSec(sec);
		this.m_ComWindowReq = true;
	}

	public void SetExpSelectTimeDispReq(string title, string detail, string p1, string t1, string p2, string t2, string p3, string t3, int dif)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetExpSelectTimeDispReq(title, detail, p1, t1, p2, t2, p3, t3, dif);
		this.m_ComWindowReq = true;
	}

	/// <summary>
	/// Fixed-argument form of SetComInputTextWindowDispReq3 that passes a null body.
	/// </summary>
	public void SetComInputTextWindowDispReq1(int title_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetInputTextDispReq(null, -1, -1, 100, title_no, args);
		this.m_ComWindowReq = true;
	}

	public void SetComInputTextWindowDispReq2(int title_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetInputLineTextDispReq(title_no, args);
		this.m_ComWindowReq = true;
	}

	public void SetComInputTextWindowDispReq3(string body, int limit_width, int limit_height, int limit_length, int title_no, params object[] args)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetInputTextDispReq(body, limit_width, limit_height, limit_length, title_no, args);
		this.m_ComWindowReq = true;
	}

	/// <summary>
	/// The two-button form passes null for the third text; the three-button form fills it in.
	/// </summary>
	public void SetComSelectWindowDispReq2(string title, string text1, string text2)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetSelectDispReq(ComDisp2DComWindow.eWindowType.SELECT_BUTTON2, title, text1, text2, null);
		this.m_ComWindowReq = true;
	}

	public void SetComSelectWindowDispReq3(string title, string text1, string text2, string text3)
	{
		this.SetWindowStartDataClear();
		this.m_ComWindow.SetSelectDispReq(ComDisp2DComWindow.eWindowType.SELECT_BUTTON3, title, text1, text2, text3);
		this.m_ComWindowReq = true;
	}

	public void SetButtonGrayOut(ComDisp2DComWindow.eInputType button)
	{
		this.m_ComWindow.SetButtonGrayOut(button);
	}

	/// <summary>
	/// Unlike ChkWindowDisp, this looks only at the main message window, the info panels and the
	/// shop. It reads each window's DispFg rather than the flags in this class.
	/// </summary>
	public bool ChkComWindowDisp()
	{
		return this.m_InfoSkillWindow.DispFg || this.m_InfoConstWindow.DispFg || this.m_ShopMagStoneWindow.DispFg || this.m_ComWindow.DispFg;
	}

	/// <summary>
	/// smode picks the source. 0 reads only the main window; any other value first maps a
	/// short-window button to the matching main-window input type. If nothing maps, smode 1 yields
	/// NONE, while any other value, including the default -1, falls back to the main window. For
	/// example, with smode -1, no mapped short-window button and DECIDE pressed on the main window,
	/// DECIDE is returned.
	/// </summary>
	public ComDisp2DComWindow.eInputType GetComWindowInputButton(int smode = -1)
	{
		if (smode == 0)
		{
			return this.m_ComWindow.GetInputButton();
		}
		switch (this.m_ComSWindow.GetInputButton())
		{
		case ComDisp2DComSWindow.eAbLayout.BUTTON_DECIDE:
			return ComDisp2DComWindow.eInputType.DECIDE;
		case ComDisp2DComSWindow.eAbLayout.BUTTON_CANCEL:
			return ComDisp2DComWindow.eInputType.CANCEL;
		case ComDisp2DComSWindow.eAbLayout.BUTTON_OK:
			return ComDisp2DComWindow.eInputType.OK;
		case ComDisp2DComSWindow.eAbLayout.BUTTON_EXIT:
			return ComDisp2DComWindow.eInputType.EXIT;
		case ComDisp2DComSWindow.eAbLayout.BUTTON_SRCH_START:
			return ComDisp2DComWindow.eInputType.SEARCH;
		case ComDisp2DComSWindow.eAbLayout.BUTTON_SELECT1_1:
			return ComDisp2DComWindow.eInputType.SELECT1_1;
		default:
			if (smode == 1)
			{
				return ComDisp2DComWindow.eInputType.NONE;
			}
			return this.m_ComWindow.GetInputButton();
		}
	}

	public string GetComWindowInputText()
	{
		return this.m_ComWindow.GetInputTextString();
	}

	public string GetComWindowInputLineText()
	{
		return this.m_ComWindow.GetInputLineTextString();
	}

	public void SetComWindowLayer(Render2DManager.eLayer layer)
	{
		this.m_ComWindow.SetLayer(layer);
	}

	public void SetComWindowEraseReq()
	{
		this.m_ComWindow.SetEraseReq();
	}

	public void SetComWindowButtonSeOff(ComDisp2DComWindow.eInputType type)
	{
		this.m_ComWindow.ButtonSeOff(type);
	}

	/// <summary>
	/// The layer is applied before SetDispReq, even if the request is rejected. The request flag is
	/// raised only when SetDispReq returns true; otherwise nothing is started and the flags stay as
	/// they were.
	/// </summary>
	public void SetWeaponStatusReq(Render2DManager.eLayer layer, long weapon_id, bool my_fg = false, int weapon_no = -1)
	{
		this.SetWindowStartDataClear();
		this.m_StatWeapon.SetLayer(layer);
		if (this.m_StatWeapon.SetDispReq(weapon_id, my_fg, weapon_no))
		{
			this.m_StatWeaponReq = true;
		}
	}

	public void SetWeaponLevelUpStatusReq(Render2DManager.eLayer layer, long weapon_id, int bef_level, float bef_exp_per, float levelup_sec, int bef_skill1, int bef_skill2, int bef_skill3, bool rank_up_fg, int bef_rank_lv, bool my_fg = false, int weapon_no = -1)
	{
		this.SetWindowStartDataClear();
		this.m_StatWeapon.SetLayer(layer);
		if (this.m_StatWeapon.SetLevelUpDispReq(weapon_id, bef_level, bef_exp_per, levelup_sec, bef_skill1, bef_skill2, bef_skill3, rank_up_fg, bef_rank_lv, my_fg, weapon_no))
		{
			this.m_StatWeaponReq = true;
		}
	}

	public void SetWeaponSkillUpStatusReq(Render2DManager.eLayer layer, long weapon_id, int bef_skill1, int bef_skill2, int bef_skill3, bool my_fg = false, int weapon_no = -1)
	{
		this.SetWindowStartDataClear();
		this.m_StatWeapon.SetLayer(layer);
		if (this.m_StatWeapon.SetSkillUpDispReq(weapon_id, bef_skill1, bef_skill2, bef_skill3, my_fg, weapon_no))
		{
			this.m_StatWeaponReq = true;
		}
	}

	public void SetWeaponSkillInheritStatusReq(Render2DManager.eLayer layer, long weapon_id, bool skill2, bool skill3, bool my_fg = false, int weapon_no = -1)
	{
		this.SetWindowStartDataClear();
		this.m_StatWeapon.SetLayer(layer);
		if (this.m_StatWeapon.SetSkillInheritDispReq(weapon_id, skill2, skill3, my_fg, weapon_no))
		{
			this.m_StatWeaponReq = true;
		}
	}

	public void SetWeaponExternalStatusReq(Render2DManager.eLayer layer, OwnerWeapon owner_weapon, bool my_fg = false)
	{
		this.SetWindowStartDataClear();
		this.m_StatWeapon.SetLayer(layer);
		if (this.m_StatWeapon.SetExternalDispReq(owner_weapon, my_fg))
		{
			this.m_StatWeaponReq = true;
		}
	}

	/// <summary>
	/// Asks the panel to finish. m_StatWeaponFg drops later, once ContWeaponStatus sees the panel
	/// report neither DispFg nor DispReq.
	/// </summary>
	public void SetWeaponStatusFinish()
	{
		this.m_StatWeapon.SetFinish();
	}

	public bool ChkWeaponStatusDisp()
	{
		return this.m_StatWeapon.ChkWeaponStatusDisp();
	}

	/// <summary>
	/// Uses this class's flags rather than the panel's own display check, so it is already true
	/// right after an accepted request.
	/// </summary>
	public bool ChkWeaponStatusDispReq()
	{
		return this.m_StatWeaponFg || this.m_StatWeaponReq;
	}

	public void SetWeaponLevelUpStatusSkipAnime()
	{
		this.m_StatWeapon.SetLevelUpSkipReq();
	}

	public bool ChkWeaponLevelUpStatusAnime()
	{
		return this.m_StatWeapon.LevelUpAnimeFg;
	}

	public void SetWeaponStatusLayer(Render2DManager.eLayer layer)
	{
		this.m_StatWeapon.SetLayer(layer);
	}

	public void SetWeaponNoFavoriteFg(bool on)
	{
		this.m_StatWeapon.SetNoFavoriteFg(on);
	}

	public bool ChkWeaponAegisLoadFailed()
	{
		return this.m_StatWeapon.AegisLoadFailedFg;
	}

	public bool ChkWeaponStatusModel()
	{
		return this.m_StatWeapon.ChkWeaponModelDisp();
	}

	/// <summary>
	/// Unit panel requests follow the same rule as the weapon ones: the layer is set first, and the
	/// flag is raised only if the panel accepts.
	/// </summary>
	public void SetUnitStatusReq(Render2DManager.eLayer layer, long weapon_id, bool my_fg = false, int weapon_no = -1)
	{
		this.SetWindowStartDataClear();
		this.m_StatUnit.SetLayer(layer);
		if (this.m_StatUnit.SetDispReq(weapon_id, my_fg, weapon_no))
		{
			this.m_StatUnitReq = true;
		}
	}

	public void SetUnitTutoParam(bool tuto_fg)
	{
		this.m_StatUnit.SetTutoParam(tuto_fg);
	}

	public void SetUnitLevelUpStatusReq(Render2DManager.eLayer layer, long weapon_id, int bef_level, float bef_exp_per, float levelup_sec, bool skill1, bool skill2, bool skill3, bool my_fg = false, int weapon_no = -1)
	{
		this.SetWindowStartDataClear();
		this.m_StatUnit.SetLayer(layer);
		if (this.m_StatUnit.SetLevelUpDispReq(weapon_id, bef_level, bef_exp_per, levelup_sec, skill1, skill2, skill3, my_fg, weapon_no))
		{
			this.m_StatUnitReq = true;
		}
	}

	public void SetUnitSkillUpStatusReq(Render2DManager.eLayer layer, long weapon_id, bool skill1, bool skill2, bool skill3, bool my_fg = false, int weapon_no = -1)
	{
		this.SetWindowStartDataClear();
		this.m_StatUnit.SetLayer(layer);
		if (this.m_StatUnit.SetSkillUpDispReq(weapon_id, skill1, skill2, skill3, my_fg, weapon_no))
		{
			this.m_StatUnitReq = true;
		}
	}

	public void SetUnitExternalStatusReq(Render2DManager.eLayer layer, OwnerWeapon owner_weapon, OwnerChara owner_chara, bool my_fg = false)
	{
		this.SetWindowStartDataClear();
		this.m_StatUnit.SetLayer(layer);
		if (this.m_StatUnit.SetExternalDispReq(owner_weapon, owner_chara, my_fg))
		{
			this.m_StatUnitReq = true;
		}
	}

	public void SetUnitEquipDispReq(Render2DManager.eLayer layer, long weapon_id, long chara_id)
	{
		this.SetWindowStartDataClear();
		this.m_StatUnit.SetLayer(layer);
		if (this.m_StatUnit.SetEquipDispReq(weapon_id, chara_id))
		{
			this.m_StatUnitReq = true;
		}
	}

	public void SetUnitStatusFinish()
	{
		this.m_StatUnit.SetFinish();
	}

	public bool ChkUnitStatusDisp()
	{
		return this.m_StatUnit.ChkUnitStatusDisp();
	}

	public bool ChkUnitStatusDispReq()
	{
		// True from an accepted request until ContUnitStatus sees the panel closed.
		return this.m_StatUnitFg || this.m_StatUnitReq;
	}

	public ComDisp2DStatUnit.eInputType GetUnitStatusInput()
	{
		return this.m_StatUnit.InputType;
	}

	public void SetUnitLevelUpStatusSkipAnime()
	{
		this.m_StatUnit.SetLevelUpSkipReq();
	}

	public bool ChkUnitLevelUpStatusAnime()
	{
		return this.m_StatUnit.LevelUpAnimeFg;
	}

	public void SetUnitStatusLayer(Render2DManager.eLayer layer)
	{
		this.m_StatUnit.SetLayer(layer);
	}

	public void SetUnitNoFavoriteFg(bool on)
	{
		this.m_StatUnit.SetNoFavoriteFg(on);
	}

	public bool ChkUnitAegisLoadFailed()
	{
		return this.m_StatUnit.AegisLoadFailedFg;
	}

	public bool ChkUnitStatusModel()
	{
		return this.m_StatUnit.ChkUnitModelDisp();
	}

	/// <summary>
	/// Starts the skill info window at once; this class keeps no request or running flag for it.
	/// </summary>
	public void SetInfoSkillDisp(long weapon_id, Render2DManager.eLayer layer)
	{
		this.SetWindowStartDataClear();
		this.m_InfoSkillWindow.InitStart(weapon_id, layer);
	}

	/// <summary>
	/// Character requests follow the same rule: the layer is set first, and the flag is raised only
	/// if SetDispReq returns true.
	/// </summary>
	public void SetCharaStatusReq(Render2DManager.eLayer layer, long chara_id, bool my_fg = false, int chara_no = -1)
	{
		this.SetWindowStartDataClear();
		this.m_StatChara.SetLayer(layer);
		if (this.m_StatChara.SetDispReq(chara_id, my_fg, chara_no))
		{
			this.m_StatCharaReq = true;
		}
	}

	public bool ChkCharaStatusDisp(bool check_req)
	{
		return this.m_StatChara.ChkCharaStatusDisp(check_req);
	}

	public bool ChkCharaStatusModelDisp()
	{
		return this.m_StatChara.ModelDispFg;
	}

	/// <summary>
	/// Starts the constant info window at once, with no request flag. It is then updated by
	/// InfoConstWindow while its DispFg holds.
	/// </summary>
	public void SetInfoConstDisp(ComDisp2DInfoConst.eLayoutType layout, ComDisp2DInfoConst.InitParam init_param, Render2DManager.eLayer layer)
	{
		this.SetWindowStartDataClear();
		this.m_InfoConstWindow.InitStart(layout, init_param, layer);
	}

	public ComDisp2DInfoConst.eInputType GetInfoConstInputButton()
	{
		return this.m_InfoConstWindow.GetInputButton();
	}

	/// <summary>
	/// Starts the shop at once. ContShopMagStoneWindow updates it while its DispFg holds.
	/// </summary>
	public void SetMagStoneShopDisp()
	{
		this.SetWindowStartDataClear();
		this.m_ShopMagStoneWindow.InitStart();
	}

	/// <summary>
	/// Calls SetFinish only on windows that this class sees as running or displayed. It then resets
	/// every request and running flag, so the next ContMain neither starts pending requests nor
	/// keeps updating the flagged windows.
	/// </summary>
	public void SetAllWindowClose()
	{
		this.SetWindowStartDataClear();
		if (this.m_ComWindowFg)
		{
			this.m_ComWindow.SetFinish();
		}
		if (this.m_ComSWindow.DispFg)
		{
			this.m_ComSWindow.SetFinish();
		}
		if (this.m_StatWeaponFg)
		{
			this.m_StatWeapon.SetFinish();
		}
		if (this.m_StatUnitFg)
		{
			this.m_StatUnit.SetFinish();
		}
		if (this.m_StatCharaFg)
		{
			this.m_StatChara.SetFinish();
		}
		if (this.m_InfoSkillWindow.DispFg)
		{
			this.m_InfoSkillWindow.SetFinish();
		}
		if (this.m_InfoConstWindow.DispFg)
		{
			this.m_InfoConstWindow.SetFinish();
			this.m_InfoConstWindow.SetFinish();
		}
		if (this.m_ShopMagStoneWindow.DispFg)
		{
			this.m_ShopMagStoneWindow.SetFinish();
		}
		this.m_ComWindowReq = false;
		this.m_ComWindowFg = false;
		this.m_ComSWindowReq = false;
		this.m_StatWeaponReq = false;
		this.m_StatWeaponFg = false;
		this.m_StatCharaReq = false;
		this.m_StatCharaFg = false;
		this.m_StatUnitReq = false;
		this.m_StatUnitFg = false;
	}

	/// <summary>
	/// Forwards GUI events only to the two message windows.
	/// </summary>
	public void OnGUI()
	{
		this.m_ComWindow.OnGUI();
		this.m_ComSWindow.OnGUI();
	}

	private ComDisp2DMain m_Disp2DMain;

	private ComDisp2DComWindow m_ComWindow;

	private ComDisp2DComSWindow m_ComSWindow;

	private ComDisp2DStatWeapon m_StatWeapon;

	private ComDisp2DStatChara m_StatChara;

	private ComDisp2DStatUnit m_StatUnit;

	private ComDisp2DInfoSkill m_InfoSkillWindow;

	private ComDisp2DInfoConst m_InfoConstWindow;

	private ComDisp2DShopMagStone m_ShopMagStoneWindow;

	/// <summary>
	/// Set by the main message window requests and consumed by ContComWindow on the next ContMain.
	/// </summary>
	private bool m_ComWindowReq;

	/// <summary>
	/// True from the InitStart in ContComWindow until the window reports neither DispFg nor
	/// DispReq.
	/// </summary>
	private bool m_ComWindowFg;

	/// <summary>
	/// Set by the short-window requests and cleared on the first ContComSWindow run. Only
	/// ChkWindowDisp(true) reads it.
	/// </summary>
	private bool m_ComSWindowReq;

	/// <summary>
	/// Request/running pairs for the three status panels, with the same meaning as the
	/// message-window pair.
	/// </summary>
	private bool m_StatWeaponReq;

	private bool m_StatWeaponFg;

	private bool m_StatCharaReq;

	private bool m_StatCharaFg;

	private bool m_StatUnitReq;

	private bool m_StatUnitFg;
}
