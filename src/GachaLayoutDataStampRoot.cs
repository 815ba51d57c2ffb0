/*
 * Runs a gacha stamp-card screen: a LayoutScreen with a close button and a scroll list of twenty
 * stamp item rows, filled from either the normal or the event stamp data. The constructor builds
 * the screen, button and rows. InitStart loads the layouts and creates the views, so it must run
 * before SetDisp or any animation call. SetDisp fills the header texts and rebuilds the scroll
 * list. Each frame, ContMain advances the screen state, while the bonus and stamp animations are
 * polled through their Update methods until they return true.
 */
using System;
using nsComDisp2DScreen;

public class GachaLayoutDataStampRoot : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "GachaLayoutDataStampRoot";

    private LayoutScreen m_LayoutScreen;

    private IGachaLayoutDataStampRoot m_CallBack;

    private GachaTool.GachaWorkData m_WorkData;

    private LayoutDataReturnButton m_LayoutData_ReturnButton;

    private GachaLayoutDataStampItem[] m_LayoutData_StampItem;

    private LayoutScrollView m_ScrollView;

    private LayoutImageView m_Bg_LayoutImageView;

    private LayoutTextView m_Guide_LayoutTextView;

    private LayoutTextView m_Date_LayoutTextView;

    private LayoutTextView m_Title_LayoutTextView;

    private LayoutSwfView m_BonusAnime_x2_LayoutSwfView;

    private LayoutSwfView m_BonusAnime_x3_LayoutSwfView;

    /// <summary>
    /// Frame countdown for the bonus animation; -1 means idle, and SetDisp_BonusAnime_Start sets it
    /// to 15.
    /// </summary>
    private int m_BonusAnime_Step = -1;

    private bool m_StampAnime_Request;

    /// <summary>
    /// Index of the row the list last scrolled to, so the scroll is issued only once per blocking
    /// row rather than every frame.
    /// </summary>
    private int m_StampAnime_LastIndex = -1;

    /// <summary>
    /// Trailing wait after every row has finished its stamp animation: -1 means no wait pending, 0
    /// to 14 are frames counted so far.
    /// </summary>
    private int m_StampAnime_AllEndWait = -1;

    /// <summary>
    /// True selects m_GachaStampData_Nomal as the data source; false selects
    /// m_GachaStampData_Event.
    /// </summary>
    private bool m_NomalMode;

    public GachaLayoutDataStampRoot(GachaTool.GachaWorkData a_workdata, IGachaLayoutDataStampRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		// Puts the view fields and counters into their idle state before the screen exists;
		// InitSetFinishClear does not touch m_LayoutScreen, so calling it this early is fine.
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
		this.m_LayoutData_ReturnButton = null;
		// The close button sits two layers above the screen's own layer so it is drawn over the
		// stamp list.
		this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer + 2, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.CloseS, "GachaLayoutDataStampRoot");
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_close_s");
		LayoutScrollView layoutScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		// The row count is fixed at 20; SetDisp hides rows past the reward count, and rewards past
		// index 19 have no row to show them.
		this.m_LayoutData_StampItem = new GachaLayoutDataStampItem[20];
		for (int i = 0; i < this.m_LayoutData_StampItem.Length; i++)
		{
			// Each row gets this root and its own index i, and is registered once with the scroll
			// view; SetDisp later chooses which rows appear in the list.
			this.m_LayoutData_StampItem[i] = new GachaLayoutDataStampItem(a_workdata, this, i, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			layoutScrollView.LayoutDataItem_Regist(this.m_LayoutData_StampItem[i]);
		}
	}

    /// <summary>
    /// Shared reset used by the constructor, SetFinish and InitStart: each view is passed by ref to
    /// InstanceDeleter.SetFinish, and the animation counters go back to their idle values.
    /// </summary>
    private void InitSetFinishClear()
    {
        InstanceDeleter.SetFinish<LayoutScrollView>(ref this.m_ScrollView);
        InstanceDeleter.SetFinish<LayoutImageView>(ref this.m_Bg_LayoutImageView);
        InstanceDeleter.SetFinish<LayoutTextView>(ref this.m_Guide_LayoutTextView);
        InstanceDeleter.SetFinish<LayoutTextView>(ref this.m_Date_LayoutTextView);
        InstanceDeleter.SetFinish<LayoutTextView>(ref this.m_Title_LayoutTextView);
        InstanceDeleter.SetFinish<LayoutSwfView>(ref this.m_BonusAnime_x2_LayoutSwfView);
        InstanceDeleter.SetFinish<LayoutSwfView>(ref this.m_BonusAnime_x3_LayoutSwfView);
        this.m_BonusAnime_Step = -1;
        this.m_StampAnime_Request = false;
        this.m_StampAnime_LastIndex = -1;
        this.m_StampAnime_AllEndWait = -1;
        this.m_NomalMode = false;
    }

    public LayoutScreen GetLayoutScreen()
    {
        return this.m_LayoutScreen;
    }

    public void SetFinish()
	{
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

    public void SetInput(bool a_flag)
    {
        this.m_LayoutScreen.SetInput(a_flag);
    }

    public void SetMustDisableEvent(bool a_flag)
	{
		this.m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

    public void InitStart()
    {
        this.InitSetFinishClear();
        this.m_LayoutScreen.InitStart("gacha2_stamp_base_off_layout", new string[]
		{
			"gacha2_pack"
		}, new string[]
		{
			"gacha2_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
        this.m_LayoutScreen.AddScrollSubLayout("gacha2_stamp_cover_off_layout", new string[]
		{
			"gacha2_pack"
		}, new string[]
		{
			"gacha2_pack_uvlist"
		}, "gh_stamp_scr", "mask", LayoutScreen.GuiType.Off, -1);
        // Pairs the base and cover layouts in their on and off forms so that OpenCloseAnime_Open
        // and OpenCloseAnime_Close can switch between them.
        this.m_LayoutScreen.CreateOpenCloseAnime("gacha2_stamp_base_on_layout", "gacha2_stamp_base_off_layout", "gacha2_stamp_cover_on_layout", "gacha2_stamp_cover_off_layout");
        this.m_LayoutScreen.RegToLayoutItemCollector("GachaLayoutDataStampRoot");
        // The scroll view is fetched only after the scroll sub-layout has been added; the stamp
        // animation and SetDisp depend on this field.
        this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
        this.m_ScrollView.SetSortType(Disp2DScreen2.eScrollSortType.SORT_FIT_V);
        this.m_ScrollView.SetScrollMargin(0, 0, 0, 5);
        this.m_Bg_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView("mask", null, null, "parts_gh_stamp_hd", true);
        this.m_Guide_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_gh_stamp_guide", true);
        this.m_Date_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_gh_stamp_date", true);
        this.m_Title_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_gh_stamp_title", true);
        // The x2 and x3 bonus views share the gc_stamp_cover anchor and differ only in the
        // animation name, GACHA2_BONUS_B here and GACHA2_BONUS below.
        this.m_BonusAnime_x2_LayoutSwfView = this.m_LayoutScreen.CreateLayoutSwfView("mask", null, "gc_stamp_cover", "gacha2_bonus", "GACHA2_BONUS_B", false, typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK);
        this.m_BonusAnime_x3_LayoutSwfView = this.m_LayoutScreen.CreateLayoutSwfView("mask", null, "gc_stamp_cover", "gacha2_bonus", "GACHA2_BONUS", false, typeof(nsGACHA2.gacha2_anm_data.eGACHA2_ANM_DATA), nsGACHA2.gacha2_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK);
        this.m_BonusAnime_Step = -1;
        this.m_StampAnime_Request = false;
        this.m_StampAnime_LastIndex = -1;
        this.m_StampAnime_AllEndWait = -1;
        this.m_NomalMode = false;
    }

    public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}

    public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

    public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}

    public void ContGuiMain()
    {
        this.m_LayoutScreen.ContGuiMain();
    }

    /// <summary>
    /// During the InitNow or DisableNow state, the state is ended on the first frame where
    /// GetContMainState leaves flag2 false; the screen's ContMain runs every frame whatever the
    /// state.
    /// </summary>
    public void ContMain(bool a_uic_flag)
	{
		bool flag = a_uic_flag;
		bool flag2 = false;
		switch (this.m_LayoutScreen.GetContMainState(ref flag2))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!flag2)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!flag2)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		this.m_LayoutScreen.ContMain(flag, true);
	}

    /// <summary>
    /// Accepts every collector event without acting on it.
    /// </summary>
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        return true;
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }

    /// <summary>
    /// Returns the scroll target rather than the current position; feeding it back into SetDisp as
    /// a_scrollbarvalue restores the list position.
    /// </summary>
    public float GetScrollBarValue()
    {
        return this.m_ScrollView.GetTargetY();
    }

    public void SetDisp_SetOpenAnime()
    {
        this.m_LayoutScreen.OpenCloseAnime_Open();
    }

    public void SetDisp_SetCloseAnime()
    {
        this.m_LayoutScreen.OpenCloseAnime_Close();
    }

    public bool SetDisp_IsAnime()
    {
        return this.m_LayoutScreen.OpenCloseAnime_IsAnime();
    }

    public void SetDisp_DirectMode(bool a_directmode)
    {
    }

    /// <summary>
    /// The rate picks the animation: 3 or more plays x3, 2 up to 3 plays x2, and below 2 plays
    /// nothing. For example, 2.5 plays x2. The countdown is set in every case, so callers still
    /// wait.
    /// </summary>
    public void SetDisp_BonusAnime_Start(float a_apply_stamppointrate)
    {
        if (a_apply_stamppointrate >= 3f)
        {
            this.m_BonusAnime_x3_LayoutSwfView.SetEnable(true);
            this.m_BonusAnime_x3_LayoutSwfView.SetLabel_Once(0, 1);
            this.m_BonusAnime_x3_LayoutSwfView.Play_Once();
        }
        else if (a_apply_stamppointrate >= 2f)
        {
            this.m_BonusAnime_x2_LayoutSwfView.SetEnable(true);
            this.m_BonusAnime_x2_LayoutSwfView.SetLabel_Once(0, 1);
            this.m_BonusAnime_x2_LayoutSwfView.Play_Once();
        }
        this.m_BonusAnime_Step = 15;
    }

    /// <summary>
    /// Starting from 15, the first 16 calls return false (the step counts down to -1) and the 17th
    /// returns true; if Start was never called it returns true at once.
    /// </summary>
    public bool SetDisp_BonusAnime_Update()
    {
        if (this.m_BonusAnime_Step >= 0)
        {
            this.m_BonusAnime_Step--;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Arms the sequence with the trailing wait at 0 and forgets the last scrolled row, so the
    /// first blocking row always triggers a scroll.
    /// </summary>
    public void SetDisp_StampAnime_Start()
    {
        this.m_StampAnime_Request = true;
        this.m_StampAnime_LastIndex = -1;
        this.m_StampAnime_AllEndWait = 0;
        for (int i = 0; i < this.m_LayoutData_StampItem.Length; i++)
        {
            this.m_LayoutData_StampItem[i].SetDisp_StampAnime_Start();
        }
    }

    /// <summary>
    /// Poll once per frame until it returns true; the sequence handles the rows one at a time, in
    /// index order.
    /// </summary>
    public bool SetDisp_StampAnime_Update()
    {
        if (this.m_StampAnime_Request)
        {
            // Row updates are paused while the list is still scrolling, so no row animates off
            // screen.
            if (this.m_ScrollView.IsMoveAnimation())
            {
                return false;
            }
            for (int i = 0; i < this.m_LayoutData_StampItem.Length; i++)
            {
                // The first row whose update returns false blocks every later row. The list
                // scrolls to i * 216 the first time that row blocks; for example, row 3 sets a
                // target of 648.
                if (!this.m_LayoutData_StampItem[i].SetDisp_StampAnime_Update())
                {
                    if (this.m_StampAnime_LastIndex != i)
                    {
                        this.m_StampAnime_LastIndex = i;
                        this.m_ScrollView.SetTargetY((float)i * 216f, false, 9);
                        this.m_LayoutData_StampItem[i].SetDisp_StampAnimeWaitScroll();
                    }
                    return false;
                }
            }
            // Once every row has finished, the count goes from 0 up to 15 and is then reset to -1.
            // This gives 15 more false returns before the next call falls through and returns
            // true.
            if (this.m_StampAnime_AllEndWait >= 0)
            {
                this.m_StampAnime_AllEndWait++;
                if (this.m_StampAnime_AllEndWait >= 15)
                {
                    this.m_StampAnime_AllEndWait = -1;
                }
                return false;
            }
        }
        // Also reached when no sequence is armed, so a stray poll returns true and
        // SetDisp_StampAnime_IsBusy reads false.
        this.m_StampAnime_Request = false;
        return true;
    }

    public bool SetDisp_StampAnime_IsBusy()
    {
        return this.m_StampAnime_Request;
    }

    public void SetDisp(bool a_disp, bool a_nomalmode, float a_scrollbarvalue)
	{
		// The hide path only turns off the screen and the close button; nothing else is refreshed.
		if (!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			// The mode is stored before any lookup, because the background frame, date, title and
			// row data below all branch on it.
			this.m_NomalMode = a_nomalmode;
			if (this.m_LayoutData_ReturnButton != null)
			{
				this.m_LayoutData_ReturnButton.SetDisp(true);
			}
			if (this.m_NomalMode)
			{
				// Both modes use the same UV texture and differ only in the frame index: 0 for
				// normal, 1 for event.
				this.m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gh_stamp_hd_x"), 0L, true);
			}
			else
			{
				this.m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gh_stamp_hd_x"), 1L, true);
			}
			this.m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_StampGuide", null);
			if (this.m_NomalMode)
			{
				this.m_Date_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_StampDate_Nomal", new object[]
				{
					this.m_WorkData.m_GachaStampData_Nomal.m_StartTime,
					this.m_WorkData.m_GachaStampData_Nomal.m_EndTime
				});
			}
			else
			{
				this.m_Date_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_StampDate_Event", new object[]
				{
					this.m_WorkData.m_GachaStampData_Event.m_StartTime,
					this.m_WorkData.m_GachaStampData_Event.m_EndTime
				});
			}
			if (this.m_NomalMode)
			{
				this.m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_StampTitle", new object[]
				{
					this.m_WorkData.m_GachaStampData_Nomal.m_Info
				});
			}
			else
			{
				this.m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_StampTitle", new object[]
				{
					this.m_WorkData.m_GachaStampData_Event.m_Info
				});
			}
			// Scroll input stays disabled while the open or close animation is running.
			if (this.m_LayoutScreen.OpenCloseAnime_IsAnime())
			{
				this.m_ScrollView.SetEnable(false);
			}
			else
			{
				this.m_ScrollView.SetEnable(true);
			}
			// The list is rebuilt from scratch each time it is shown, so switching modes leaves no
			// rows from the previous data.
			this.m_ScrollView.RemoveAllItem();
			for (int i = 0; i < this.m_LayoutData_StampItem.Length; i++)
			{
				// -1 marks a row with no reward in the selected data; that row is hidden and never
				// added to the scroll view.
				int num = -1;
				if (this.m_NomalMode)
				{
					if (i < this.m_WorkData.m_GachaStampData_Nomal.m_RewardList.Count)
					{
						num = i;
					}
				}
				else if (i < this.m_WorkData.m_GachaStampData_Event.m_RewardList.Count)
				{
					num = i;
				}
				if (num >= 0)
				{
					// A row's data index equals its position, so row i shows reward i of the
					// selected list.
					this.m_LayoutData_StampItem[i].SetDisp_Item(true, num, this.m_NomalMode);
					this.m_ScrollView.UnitMode_AddItem(this.m_LayoutData_StampItem[i].GetParentIndex());
				}
				else
				{
					this.m_LayoutData_StampItem[i].SetDisp_Item(false, num, this.m_NomalMode);
				}
			}
			this.m_ScrollView.SortRequest(false);
			// A negative value leaves the list wherever the sort places it; a value of 0 or more
			// jumps straight to that target.
			if (a_scrollbarvalue >= 0f)
			{
				this.m_ScrollView.SetTargetY(a_scrollbarvalue, false, 0);
			}
		}
		else
		{
			this.m_LayoutData_ReturnButton.SetDisp(false);
		}
	}
}
