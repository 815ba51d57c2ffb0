/*
 * Draws one row of a union list: the emblem base and mark, the union name, a shortened recruit
 * text, a member count coloured by how full the union is, a join-state icon, and a select button
 * that reports the row's data index to a callback. The constructor creates the LayoutScreen that
 * owns every view. InitStart then builds the child views on that screen, SetDisp_Item fills them
 * from m_WorkData.m_UnionList at a given index, and ContMain moves the screen through its init and
 * disable states each frame. SetFinish finishes the screen and clears the view fields. InitStart
 * also clears them before rebuilding.
 */
using UnityEngine;


public class UnionLayoutDataUnionListItem : IComDispLayoutDataInterface
{
	//-------------------------------------------------------------------------
	public const string s_MyClassName = "UnionLayoutDataUnionListItem";
	//-------------------------------------------------------------------------
	private LayoutScreen m_LayoutScreen = null;
	/// <summary>
	/// Receives Req_SelectUnion when the select button is pressed; set once in the constructor.
	/// </summary>
	private IUnionLayoutDataUnionListItem m_CallBack = null;
	//-------------------------------------------------------------------------
	private UnionTool.UnionWorkData m_WorkData = null;
	private IComDispLayoutDataInterface m_Parent = null;
	/// <summary>
	/// Slot position handed in by the owner at construction and returned by GetParentIndex. It is
	/// separate from m_Data_ListIndex, which can change every time SetDisp_Item runs.
	/// </summary>
	private int m_ParentIndex = -1;
	/// <summary>
	/// Index into m_WorkData.m_UnionList of the entry currently shown. It stays -1 until
	/// SetDisp_Item is called with a_disp true, so a select press before that would report -1.
	/// </summary>
	private int m_Data_ListIndex = -1;
	//-------------------------------------------------------------------------
	private LayoutImageView m_Emblem_Base_LayoutImageView = null;
	private LayoutImageView m_Emblem_Mark_LayoutImageView = null;
	private LayoutTextView m_UnionName_LayoutTextView = null;
	private LayoutTextView m_RecruitText_LayoutTextView = null;
	private LayoutTextView m_MemberCount_LayoutTextView = null;
	private LayoutImageButton m_SelectUnion_LayoutImageButton = null;
	private LayoutImageButton m_JoinOn_LayoutImageButton = null;
	private LayoutImageButton m_JoinOff_LayoutImageButton = null;
	private LayoutImageView m_JoinState_LayoutImageView = null;
	//-------------------------------------------------------------------------
	public UnionLayoutDataUnionListItem(UnionTool.UnionWorkData a_workdata, IComDispLayoutDataInterface a_parent, int a_index, IUnionLayoutDataUnionListItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.m_Parent = a_parent;
		this.m_ParentIndex = a_index;
		// Runs before m_LayoutScreen exists; that is fine because it touches only the view fields
		// and the list index.
		this.InitSetFinishClear();
		// The screen is named after the runtime type's full name.
		this.m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer);
		this.m_CallBack = a_callback;
		// The event handler registered here returns true for every event, so collector events get
		// no handling of their own in this class.
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}
	//-------------------------------------------------------------------------
	private void InitSetFinishClear()
	{
		this.m_Data_ListIndex = -1;
		InstanceDeleter.SetFinish(ref this.m_Emblem_Base_LayoutImageView);
		InstanceDeleter.SetFinish(ref this.m_Emblem_Mark_LayoutImageView);
		InstanceDeleter.SetFinish(ref this.m_UnionName_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_RecruitText_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_MemberCount_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_SelectUnion_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_JoinOn_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_JoinOff_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_JoinState_LayoutImageView);
	}
	//-------------------------------------------------------------------------
	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}
	//-------------------------------------------------------------------------
	public void SetFinish()
	{
		// The screen is finished first, then the view references and list index are cleared.
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}
	//-------------------------------------------------------------------------
	public void SetInput(bool a_flag)
	{
		this.m_LayoutScreen.SetInput(a_flag);
	}
	//-------------------------------------------------------------------------
	public void SetMustDisableEvent(bool a_flag)
	{
		this.m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
	//-------------------------------------------------------------------------
	public int GetParentIndex()
	{
		return this.m_ParentIndex;
	}
	//-------------------------------------------------------------------------
	public void InitStart()
	{
		this.InitSetFinishClear();
		// Texture packs and uv-list files are given in matching order, so "sel_list_pack" pairs
		// with "sel_list_pack_uvlist".
		this.m_LayoutScreen.InitStart(
			"list_sub_srch_uni_layout",
			new string[] {
				"sel_list_pack",
				"sel_unit_base_pack",
			},
			new string[] {
				"sel_list_pack_uvlist",
				"sel_unit_base_pack_uvlist",
			},
			LayoutScreen.GuiType.Off
		);
		// Adds a scroll sub-layout with all-null names, GuiType.Off and -1.
		this.m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);
		this.m_Data_ListIndex = -1;
		//---------------------------------------------------------------------
		this.m_Emblem_Base_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_emb_base");
		this.m_Emblem_Mark_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_emb_mark");
		this.m_UnionName_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_uni_name");
		this.m_RecruitText_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_uni_invite");
		this.m_MemberCount_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_member_num");
		// Only the member-count view is switched to rich-text mode.
		this.m_MemberCount_LayoutTextView.SetRitchTextMode();
		// The select button is the only button given a click handler; it plays the YES sound and
		// calls cbButtonSelectUnion.
		this.m_SelectUnion_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
			null, null, "btn_sel_unit_info", "btn", true,
			new BaseUIC.UICEventerCall(this.cbButtonSelectUnion), new CallBackSoundData(ComSound.eSeList.YES), "SELECTUNION"
		);
		// JoinOn and JoinOff get sounds but no handler, and SetDisp_Item turns both off every time
		// a row is shown.
		this.m_JoinOn_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
			null, null, "btn_sel_unit_app", "btn", true,
			null, new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM), "JOINON"
		);
		this.m_JoinOff_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
			null, null, "btn_sel_unit_cancel", "btn", true,
			null, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK), "JOINOFF"
		);
		this.m_JoinState_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "parts_sel_unit_union");
	}
	//-------------------------------------------------------------------------
	public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}
	//-------------------------------------------------------------------------
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	//-------------------------------------------------------------------------
	public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}
	//-------------------------------------------------------------------------
	public void ContGuiMain()
	{
		this.m_LayoutScreen.ContGuiMain();
	}
	//-------------------------------------------------------------------------
	public void ContMain(bool a_uic_flag)
	{
		bool t_uic_flag = a_uic_flag;
		bool t_now_flag = false;
		// Returns the screen's phase and sets t_now_flag to tell whether that phase is still
		// running.
		switch(this.m_LayoutScreen.GetContMainState(ref t_now_flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			{
				// Stays in InitNow until the flag drops, then marks init as ended; the DisableNow
				// branch below works the same way for disabling.
				if(!t_now_flag)
				{
					this.m_LayoutScreen.SetContMainState_EndInit();
				}
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			{
				if(!t_now_flag)
				{
					this.m_LayoutScreen.SetContMainState_EndDisable();
				}
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
			break;
		}
		// Runs every frame whatever the phase, forwarding the caller's UI flag.
		this.m_LayoutScreen.ContMain(t_uic_flag, true);
	}
	//-------------------------------------------------------------------------
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}
	//-------------------------------------------------------------------------
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer);
	}
	//-------------------------------------------------------------------------
	public void SetDisp_Item(bool a_disp, int a_data_listindex)
	{
		// Shows or hides the screen first; the bool returned by SetDisp is not used.
		if(!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else
		{
			if(this.m_LayoutScreen.SetDisp())
			{
			}
		}
		if(a_disp)
		{
			// a_data_listindex must be a valid index into m_UnionList, because every field below
			// is read through it.
			this.m_Data_ListIndex = a_data_listindex;
			// エンブレム
			long t_iconist_id = this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_UnionEmblemParam.GetIconID_Base(); 
			// The base and mark icon IDs each pick a cell in their own uv sheet, "com_emb_0_xx"
			// and "com_emb_1_xx".
			this.m_Emblem_Base_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_0_xx"), t_iconist_id);
			long t_icon_id = this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_UnionEmblemParam.GetIconID_Mark(); 
			this.m_Emblem_Mark_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_1_xx"), t_icon_id);
			// ユニオン名
			this.m_UnionName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UnionName", this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_UnionName);
			// ユニオン募集文
			string t_recruittext = this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_RecruitText;
			// CR and LF are each replaced by a space, so "A\r\nB" becomes "A  B" (two spaces) and
			// stays on one line.
			t_recruittext = t_recruittext.Replace("\r"," ");
			t_recruittext = t_recruittext.Replace("\n"," ");
			// Text longer than 15 UTF-16 units is cut to its first 15 plus "...". A 20-unit text
			// becomes 18 units; a text of exactly 15 is left as is.
			if(t_recruittext.Length > 15)
			{
				t_recruittext = t_recruittext.Substring(0, 15)+"...";
			}
			this.m_RecruitText_LayoutTextView.SetTextFormat(true, "TextFormat_Union_RecruitText", t_recruittext);
			// メンバー数
			if(this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_MemberNum < this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_MemberMax)
			{
				this.m_MemberCount_LayoutTextView.SetColor("WHITE");
			}
			else
			{
				this.m_MemberCount_LayoutTextView.SetColor("RED");
			}
			this.m_MemberCount_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax", this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_MemberNum, this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_MemberMax);
			// ユニオン選択ボタン
			this.m_SelectUnion_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			// ユニオン加入状態ボタン
			this.m_JoinOn_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			this.m_JoinOff_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			// Auto-join unions use cell 0 of "parts_sel_unit_union_x"; all others use cell 1.
			if(this.m_WorkData.m_UnionList[this.m_Data_ListIndex].m_IsAutoJoin)
			{
				this.m_JoinState_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_unit_union_x"), 0);
			}
			else
			{
				this.m_JoinState_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_unit_union_x"), 1);
			}
		}
		else
		{
		}
	}
	//-------------------------------------------------------------------------
	private void cbButtonSelectUnion()
	{
		// Passes the data index rather than m_ParentIndex, so the receiver can look the entry up
		// in m_UnionList.
		this.m_CallBack.Req_SelectUnion(this.m_Data_ListIndex);
	}
	//-------------------------------------------------------------------------
}
