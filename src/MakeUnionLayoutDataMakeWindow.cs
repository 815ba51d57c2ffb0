// 組合作成
public class MakeUnionLayoutDataMakeWindow : IComDispLayoutDataInterface
{
	/// <summary>
	/// Passed to the close button's constructor and used by InitStart to register this screen with
	/// the layout item collector.
	/// </summary>
	public const string s_MyClassName = "MakeUnionLayoutDataMakeWindow";
	private LayoutScreen m_LayoutScreen;
	private IMakeUnionLayoutDataMakeWindow m_CallBack;
	/// <summary>
	/// Shared work data, stored here and handed to the close button; the window's own methods do
	/// not read it.
	/// </summary>
	private MakeUnionTool.MakeUnionWorkData m_WorkData;
	private LayoutDataReturnButton m_LayoutData_ReturnButton;
	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
	private LayoutImageButton m_SelectEmblem_LayoutImageButton;
	private LayoutImageButton m_Decide_LayoutImageButton;
	/// <summary>
	/// Auto-join choice sent with the decide request. InitStart sets it to true and the two tab
	/// callbacks overwrite it. SetDisp leaves it unchanged, so a choice carries over between shows
	/// until the next InitStart.
	/// </summary>
	private bool m_AutoJoin_Flag;
	private LayoutTextView m_AutoJoin_On_LayoutTextView;
	private LayoutImageButton m_AutoJoin_On_LayoutImageButton;
	private LayoutTextView m_AutoJoin_Off_LayoutTextView;
	private LayoutImageButton m_AutoJoin_Off_LayoutImageButton;
	private LayoutEditTextView m_InputUnionNameText_LayoutEditTextView;
	private LayoutTextView m_InputUnionNameText_LayoutTextView;
	private LayoutImageButton m_InputUnionNameText_LayoutImageButton;
	/// <summary>
	/// Emblem currently drawn. SetDisp or SetEmblemParam sets it, and the decide and emblem-change
	/// callbacks read it.
	/// </summary>
	private UnionEmblemParam m_Emblem_UnionEmblemParam;
	private LayoutImageView m_Emblem_Base_LayoutImageView;
	private LayoutImageView m_Emblem_Mark_LayoutImageView;
	private LayoutImageButton m_Emblem_Change_LayoutImageButton;

	public MakeUnionLayoutDataMakeWindow(MakeUnionTool.MakeUnionWorkData a_workdata, IMakeUnionLayoutDataMakeWindow a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		// The constructor builds only the screen and its close-button child; layout items are
		// created later by InitStart, so the item fields stay cleared until then.
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		this.m_LayoutData_ReturnButton = null;
		this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.CloseS, MakeUnionLayoutDataMakeWindow.s_MyClassName);
		// The close button hangs at the "common_hd_bt_close_s" part, the same part InitStart
		// anchors m_ConnectPoint_ReturnButton_LayoutAbsolute to.
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_ReturnButton, null, null, "common_hd_bt_close_s");
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	/// <summary>
	/// Releases every layout item field through InstanceDeleter.SetFinish and resets the auto-join
	/// flag to false. It runs from the constructor, from SetFinish and at the start of InitStart,
	/// so InitStart always begins from released fields. m_Emblem_UnionEmblemParam and the
	/// close-button child are not touched here.
	/// </summary>
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish<LayoutAbsolute>(ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish<LayoutImageButton>(ref this.m_SelectEmblem_LayoutImageButton);
		InstanceDeleter.SetFinish<LayoutImageButton>(ref this.m_Decide_LayoutImageButton);
		this.m_AutoJoin_Flag = false;
		InstanceDeleter.SetFinish<LayoutTextView>(ref this.m_AutoJoin_On_LayoutTextView);
		InstanceDeleter.SetFinish<LayoutImageButton>(ref this.m_AutoJoin_On_LayoutImageButton);
		InstanceDeleter.SetFinish<LayoutTextView>(ref this.m_AutoJoin_Off_LayoutTextView);
		InstanceDeleter.SetFinish<LayoutImageButton>(ref this.m_AutoJoin_Off_LayoutImageButton);
		InstanceDeleter.SetFinish<LayoutEditTextView>(ref this.m_InputUnionNameText_LayoutEditTextView);
		InstanceDeleter.SetFinish<LayoutTextView>(ref this.m_InputUnionNameText_LayoutTextView);
		InstanceDeleter.SetFinish<LayoutImageButton>(ref this.m_InputUnionNameText_LayoutImageButton);
		InstanceDeleter.SetFinish<LayoutImageView>(ref this.m_Emblem_Base_LayoutImageView);
		InstanceDeleter.SetFinish<LayoutImageView>(ref this.m_Emblem_Mark_LayoutImageView);
		InstanceDeleter.SetFinish<LayoutImageButton>(ref this.m_Emblem_Change_LayoutImageButton);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}

	// 終了
	public void SetFinish()
	{
		// The screen is finished first, then the item fields are released.
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

	// 入力切替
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
		// Loads the base layout with its texture pack and uv list, then creates each item by its
		// layout part name and wires callbacks and sounds. This must run before SetDisp, which
		// dereferences these fields. The select-emblem and OK buttons are created with a null
		// callback.
		this.InitSetFinishClear();
		this.m_LayoutScreen.InitStart("union2_mk_base_layout", new string[]
		{
			"union_pack"
		}, new string[]
		{
			"union_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		this.m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);
		this.m_LayoutScreen.RegToLayoutItemCollector(MakeUnionLayoutDataMakeWindow.s_MyClassName);
		this.m_ConnectPoint_ReturnButton_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_hd_bt_close_s", true);
		this.m_SelectEmblem_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, null, "btn_05", true, null, new CallBackSoundData(ComSound.eSeList.YES), "SELECTEMBLEM");
		this.m_Decide_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_decision", "btn_02", true, new BaseUIC.UICEventerCall(this.cbButtonDecide), new CallBackSoundData(ComSound.eSeList.YES), "DECIDE");
		// Each new init starts with auto-join on, replacing the false set by InitSetFinishClear.
		this.m_AutoJoin_Flag = true;
		this.m_AutoJoin_On_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_auto_on", "btn_04_1", true, new BaseUIC.UICEventerCall(this.cbButtonAutoJoinAllowMode), new CallBackSoundData(ComSound.eSeList.TAB), "AUTOJOIN_ON");
		// Both auto-join buttons are in tab mode; SetDisp_RecruitAutoJoinButton keeps their state
		// in step with m_AutoJoin_Flag.
		this.m_AutoJoin_On_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
		this.m_AutoJoin_On_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_auto_on", true);
		this.m_AutoJoin_On_LayoutTextView.SetTextFormat(true, "TextFormat_Text_AutoJoinOn", new object[0]);
		this.m_AutoJoin_Off_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_auto_off", "btn_04_2", true, new BaseUIC.UICEventerCall(this.cbButtonAutoJoinDenyMode), new CallBackSoundData(ComSound.eSeList.TAB), "AUTOJOIN_OFF");
		this.m_AutoJoin_Off_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
		this.m_AutoJoin_Off_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_auto_off", true);
		this.m_AutoJoin_Off_LayoutTextView.SetTextFormat(true, "TextFormat_Text_AutoJoinOff", new object[0]);
		this.m_InputUnionNameText_LayoutEditTextView = this.m_LayoutScreen.CreateLayoutEditTextView(null, null, null, "edit_name_uni", true);
		// The name field is put in one-line mode with 10 as the argument.
		this.m_InputUnionNameText_LayoutEditTextView.SetOneLineMode(10);
		// The name view and OK button get false as the last argument, unlike the other items;
		// SetDisp enables them later.
		this.m_InputUnionNameText_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "view_name_uni", false);
		this.m_InputUnionNameText_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, null, "btn_04_2", false, null, new CallBackSoundData(ComSound.eSeList.TAB), "OK");
		// There is no emblem until SetDisp supplies one.
		this.m_Emblem_UnionEmblemParam = null;
		this.m_Emblem_Base_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_emb_base", true);
		this.m_Emblem_Mark_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_emb_mark", true);
		this.m_Emblem_Change_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_union_emb", "btn", true, new BaseUIC.UICEventerCall(this.cbButtonEmblem), new CallBackSoundData(ComSound.eSeList.WINDOW_OPEN), "CHANGE");
	}

	public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}

	// 破棄スタート
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}

	// GUI制御
	public void ContGuiMain()
	{
		this.m_LayoutScreen.ContGuiMain();
	}

	// メイン制御
	public void ContMain(bool a_uic_flag)
	{
		// This is the per-frame update. GetContMainState reports the screen phase and sets flag
		// while that phase is still busy. Once flag is clear, the init or disable phase is closed
		// with SetContMainState_EndInit or SetContMainState_EndDisable.
		bool a_uic_flag2 = a_uic_flag;
		bool flag = false;
		switch (this.m_LayoutScreen.GetContMainState(ref flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!flag)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
			if (!flag)
			{
				bool flag2 = false;
				// The decide button is re-evaluated only when the edit view reports a change.
				// ConvertText(true) runs first, so the length is measured on the converted text.
				if (this.m_InputUnionNameText_LayoutEditTextView.IsChange())
				{
					this.m_InputUnionNameText_LayoutEditTextView.ConvertText(true);
					flag2 = true;
				}
				// For example, typing three characters gives length 3 and the decide button turns
				// active. Deleting them all gives 0 and it turns inactive again.
				if (flag2)
				{
					if (this.m_InputUnionNameText_LayoutEditTextView.GetTextLength() > 0L)
					{
						this.m_Decide_LayoutImageButton.SetActive(true, null);
					}
					else
					{
						this.m_Decide_LayoutImageButton.SetActive(false, null);
					}
				}
				// Only the first frame of a touch (INPUT_START) is tested against the name field.
				// A hit plays the YES sound through the callback.
				MyTouchInfo touchInfo = new MyTouchInfo();
				GameInput.eTouchType touchType = GameInput.GetTouchType(out touchInfo.x, out touchInfo.y);
				if (touchType == GameInput.eTouchType.INPUT_START)
				{
					if (this.m_InputUnionNameText_LayoutEditTextView.TouchDownCheck(touchInfo, -1))
					{
						this.m_CallBack.Req_PlaySound(new CallBackSoundData(ComSound.eSeList.YES));
					}
				}
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!flag)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		// The screen's own ContMain runs every frame, whatever the phase.
		this.m_LayoutScreen.ContMain(a_uic_flag2, true);
	}

	/// <summary>
	/// Accepts every collector event by returning true; both arguments are ignored.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// Passes NUM as the second argument, the same as the constructor.
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	// 自動参加ボタン表示
	public void SetDisp_RecruitAutoJoinButton()
	{
		// Each branch puts both buttons back in tab mode, then gives them opposite values for the
		// third flag. With the flag true, On gets false and Off gets true; with it false, the
		// reverse. It is called from SetDisp and after each tab press.
		if (this.m_AutoJoin_Flag)
		{
			this.m_AutoJoin_On_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
			this.m_AutoJoin_Off_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
			this.m_AutoJoin_On_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
			this.m_AutoJoin_Off_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
		}
		else
		{
			this.m_AutoJoin_On_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
			this.m_AutoJoin_Off_LayoutImageButton.SetMode(LayoutImageButton.Mode.TabMode);
			this.m_AutoJoin_On_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			this.m_AutoJoin_Off_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
		}
	}

	// 表示
	public void SetDisp(bool a_disp, UnionEmblemParam a_unionemblemparam)
	{
		// The screen is switched on or off first, and the result of SetDisp is not used. Items are
		// configured only when showing; hiding only turns the screen off.
		if (!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
			// a_unionemblemparam must be non-null when a_disp is true, because its icon IDs are
			// read on the next lines. The reference itself is stored.
			this.m_Emblem_UnionEmblemParam = a_unionemblemparam;
			// The base and mark icons come from two uv texture sets, each indexed by the icon ID
			// the param returns.
			this.m_Emblem_Base_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_0_xx"), this.m_Emblem_UnionEmblemParam.GetIconID_Base(), true);
			this.m_Emblem_Mark_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_1_xx"), this.m_Emblem_UnionEmblemParam.GetIconID_Mark(), true);
			this.m_Emblem_Change_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			this.m_SelectEmblem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, "WHITE");
			// The decide button starts with its last flag false, matching the empty name set
			// below; ContMain turns it on once text is entered.
			this.m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
			this.SetDisp_RecruitAutoJoinButton();
			// The name is cleared on every show, so an earlier entry does not carry over.
			this.m_InputUnionNameText_LayoutEditTextView.SetText(string.Empty, true);
			this.m_InputUnionNameText_LayoutEditTextView.SetEnable(true);
			this.m_InputUnionNameText_LayoutImageButton.SetEnable(true);
			if (this.m_LayoutData_ReturnButton != null)
			{
				this.m_LayoutData_ReturnButton.SetDisp(true);
			}
		}
	}

	// エンブレムパラメータの再セット
	public void SetEmblemParam(UnionEmblemParam a_unionemblemparam)
	{
		// A null argument is ignored, and an argument for which IsCompare returns true changes
		// nothing. Otherwise a new param holding only the argument's emblem ID replaces the stored
		// one, and both icons are redrawn from it. The caller's object is not kept.
		if (a_unionemblemparam != null)
		{
			if (!a_unionemblemparam.IsCompare(this.m_Emblem_UnionEmblemParam))
			{
				this.m_Emblem_UnionEmblemParam = new UnionEmblemParam();
				this.m_Emblem_UnionEmblemParam.SetEmblemID(a_unionemblemparam.GetEmblemID());
				this.m_Emblem_Base_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_0_xx"), this.m_Emblem_UnionEmblemParam.GetIconID_Base(), true);
				this.m_Emblem_Mark_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_1_xx"), this.m_Emblem_UnionEmblemParam.GetIconID_Mark(), true);
			}
		}
	}

	private void cbButtonDecide()
	{
		// Sends the name text, the stored emblem, recruit text formatted from
		// "TextFormat_Text_RecruitOn", true and the auto-join flag in one Req_Decide call. The
		// name is not checked here; the button's active state comes from ContMain.
		string text = this.m_InputUnionNameText_LayoutEditTextView.GetText();
		string a_recruittext = LayoutDataTool.TextFormatConvert("TextFormat_Text_RecruitOn", new object[0]);
		this.m_CallBack.Req_Decide(text, this.m_Emblem_UnionEmblemParam, a_recruittext, true, this.m_AutoJoin_Flag);
	}

	private void cbButtonAutoJoinAllowMode()
	{
		// Stores the choice, then refreshes the tab pair so the buttons match it.
		this.m_AutoJoin_Flag = true;
		this.SetDisp_RecruitAutoJoinButton();
	}

	private void cbButtonAutoJoinDenyMode()
	{
		this.m_AutoJoin_Flag = false;
		this.SetDisp_RecruitAutoJoinButton();
	}

	private void cbButtonEmblem()
	{
		// Passes a new param with the same emblem ID rather than the stored object, so the
		// receiver cannot change m_Emblem_UnionEmblemParam through it.
		UnionEmblemParam unionEmblemParam = new UnionEmblemParam();
		unionEmblemParam.SetEmblemID(this.m_Emblem_UnionEmblemParam.GetEmblemID());
		this.m_CallBack.Req_SelectEmblem(unionEmblemParam);
	}
}
