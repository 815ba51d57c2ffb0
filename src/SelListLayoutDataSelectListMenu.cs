/*
 * Builds and drives a two-column scrolling selection screen whose rows are bound to the panel list
 * in the shared work data. The constructor uses the mode type to choose which pools of reusable
 * row items exist, registers them in the scroll view under one running index, and attaches the
 * header sub layouts. InitStart must then run to load the layout and create the buttons, texts and
 * connect points that SetDisp reads. SetDisp either does a full refresh of caption, guide,
 * counters, team or trade panel and list, or only rebinds pooled items when the scroll position
 * has moved by whole rows. Button callbacks change the work data, such as the panel state or
 * decide IDs, and then call SetDisp again or pass a request to the callback interface.
 */
using UnityEngine;
using System;
using nsComDisp2DScreen;

/// <summary>
/// Layout data for the selection list screen. It owns the layout screen, the pooled list items and
/// the header and footer parts. One SetDisp call rebuilds what is shown from the shared work data,
/// and the mode type picks which parts exist and appear.
/// </summary>
public class SelListLayoutDataSelectListMenu : IComDispLayoutDataInterface
{
	/// <summary>
	/// Used as the collector registration name for the screen and, with a suffix, for the sort and
	/// change-state buttons and the three resource counters. It is also passed to the return button
	/// and power value sub layouts.
	/// </summary>
	public const string s_MyClassName = "SelListLayoutDataSelectListMenu";

	//SelListTool.s_SortType_xxx と同じ並び(0はソート無し).
	public enum eSortType {
		/// <summary>
		/// Only the first member is given a value, so each later member is one more than the one
		/// before it. The 26 members line up with the 26 non-empty entries of the sort label table
		/// built in InitStart. Inserting or reordering a member therefore shifts every later value
		/// and the label it selects.
		/// </summary>
		RARE_UP = SelListTool.s_SortType_WeaponRarity_Up, RARE_DOWN, LEVEL_UP, LEVEL_DOWN, KIND_UP, KIND_DOWN, ORGANIZE_UP, ORGANIZE_DOWN, SKILL_UP, SKILL_DOWN,
		GET_WEAPONSAVEID_UP, GET_WEAPONSAVEID_DOWN, GET_CHARSAVEID_UP, GET_CHARSAVEID_DOWN, CHAR_LEVEL_UP, CHAR_LEVEL_DOWN, CHAR_TYPE_UP, CHAR_TYPE_DOWN,
		SUPPORT_HP_DOWN, SUPPORT_ATK_DOWN, SUPPORT_DEF_DOWN, SUPPORT_REC_DOWN, SUPPORT_VS_HUMAN_DOWN, SUPPORT_VS_DRAGON_DOWN, SUPPORT_VS_BEAST_DOWN, SUPPORT_VS_BUG_DOWN,
	}

	/// <summary>
	/// Created once in the constructor and never replaced. Every lifecycle method here (InitStart,
	/// SetFinish, SetDisp, ContMain, the disable and input calls) forwards to it, so it must exist
	/// before any of them is called.
	/// </summary>
	private LayoutScreen m_LayoutScreen = null;

	/// <summary>
	/// Receives the requests this screen cannot handle itself: opening the sort window, decide,
	/// sell and weapon max up. The same object is also handed to every pooled item and sub layout.
	/// </summary>
	private ISelListLayoutDataSelectListMenu m_CallBack = null;
	/// <summary>
	/// Shared with the pooled items and sub layouts. SetDisp reads the mode, panel list, filters
	/// and selection from it, and the button callbacks write the panel state and decide IDs back
	/// into it.
	/// </summary>
	private SelListTool.SelListWorkData m_WorkData = null;
	/// <summary>
	/// After the constructor each of the four pool arrays is non-null: 16 items or 0 for weapons,
	/// charas and rewards, and 2 or 0 for commands. Because of that, the loops in SetDisp and
	/// CollectorEventCallBack need no null check.
	/// </summary>
	private SelListLayoutDataSelectListItemWeaponSet[] m_LayoutData_SelectListItemWeaponSet = null;
	private SelListLayoutDataSelectListItemCommand[] m_LayoutData_SelectListItemCommand = null;
	private SelListLayoutDataSelectListItemCharaSet[] m_LayoutData_SelectListItemCharaSet = null;
	private SelListLayoutDataSelectListItemRewardItemSet[] m_LayoutData_SelectListItemRewardItemSet = null;
	/// <summary>
	/// When created it holds four slot views. Slot ii shows the panel whose decide ID is ii, and it
	/// is attached at the connect point of the same number.
	/// </summary>
	private LayoutDataWeaponAndChara[] m_LayoutData_WeaponAndChara_Multi = null;
	/// <summary>
	/// The return button, power value and three resource counters are sub layouts built in the
	/// constructor. Each is hooked to a connect point name that InitStart recreates as a layout
	/// absolute, and that absolute's enable state decides whether the part shows.
	/// </summary>
	private LayoutDataReturnButton m_LayoutData_ReturnButton = null;
	private LayoutDataPowerValue m_LayoutData_PowerValue = null;
	private LayoutDataResourceCount m_LayoutData_MagicStoneCount = null;
	private LayoutDataResourceCount m_LayoutData_GoldCount = null;
	private LayoutDataResourceCount m_LayoutData_MaterialCount = null;

	/// <summary>
	/// Spare rows kept around the visible area. It is subtracted once when the scroll offset is
	/// turned into a start row, and counted twice when the bound-to-view window is sized.
	/// </summary>
	private const int s_ScrollItem_YobiLine = 1;
	private const int s_ScrollItem_ViewLine = 6;
	/// <summary>
	/// Height of one row in scroll units. Dividing the scroll target Y by it gives a row number;
	/// for example, a target Y of 360 is row 3.
	/// </summary>
	private const float s_ScrollItem_Height = 120.0f;
	/// <summary>
	/// Set to true by the list-item and filter callbacks and set back to false by a reset. The
	/// multi-select decide button stays inactive until it is true.
	/// </summary>
	private bool m_ChangeFlag = false;
	private LayoutScrollView m_ScrollView = null;
	private string m_FilterString = string.Empty; //リスト表示に使われたフィルター文字列。
	/// <summary>
	/// The smoothed scroll speed and the target Y from the previous SetDisp call. Together they let
	/// SetDisp hold back small row shifts while the list is still moving.
	/// </summary>
	private float m_ScrollView_Speed = 0.0f;
	private float m_ScrollView_Old_Y = 0.0f;
	/// <summary>
	/// Connect points for the header sub layouts. SetDisp enables or disables each one per mode,
	/// which shows or hides the part attached to it.
	/// </summary>
	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute = null;
	private LayoutAbsolute m_ConnectPoint_PowerValue_LayoutAbsolute = null;
	private LayoutAbsolute m_ConnectPoint_MagicStoneCount = null;
	private LayoutAbsolute m_ConnectPoint_GoldCount = null;
	private LayoutAbsolute m_ConnectPoint_MaterialCount = null;
	private LayoutImageView m_Caption_LayoutImageView = null;
	private LayoutImageButton m_Sort_LayoutImageButton = null;
	private LayoutImageView m_Sort_LayoutImageView = null;
	private LayoutUvTextureData m_Sort_LayoutUvTextureData = null;
	/// <summary>
	/// Holds the last sort type given to a full SetDisp so the list-item and filter callbacks can
	/// refresh with the same value. A reset sets it to -1.
	/// </summary>
	private int m_Sort_SortType = -1;
	private LayoutImageButton m_ChangeState_LayoutImageButton = null;
	private LayoutTextView m_Guide_LayoutTextView = null;
	private LayoutAbsolute m_Num_LayoutAbsolute = null;
	private LayoutTextView m_Num_Base_LayoutTextView = null;
	private LayoutTextView m_Num_Value_LayoutTextView = null;
	private LayoutAbsolute m_Multi_LayoutAbsolute = null;
	private LayoutImageButton m_Multi_Decide_LayoutImageButton = null;
	private LayoutImageButton m_Multi_Clear_LayoutImageButton = null;
	/// <summary>
	/// Four connect points, one per team slot view. SetDisp enables a point only while its slot has
	/// a decided panel.
	/// </summary>
	private LayoutAbsolute[] m_Multi_ConnectPoint_LayoutAbsolute = null;
	private LayoutAbsolute m_Trade_LayoutAbsolute = null;
	private LayoutImageButton m_Trade_Decide_LayoutImageButton = null;
	private LayoutImageButton m_Trade_Clear_LayoutImageButton = null;
	/// <summary>
	/// Requirement rows for the trade panel. The 3_x set is the three-slot layout and the 2_x set
	/// is the two-slot layout; SetDisp enables the set that matches the number of requirements.
	/// </summary>
	private LayoutAbsolute m_Trade_Limit_3_1_Root_LayoutAbsolute = null;
	private LayoutAbsolute m_Trade_Limit_3_2_Root_LayoutAbsolute = null;
	private LayoutAbsolute m_Trade_Limit_3_3_Root_LayoutAbsolute = null;
	private LayoutAbsolute m_Trade_Limit_2_1_Root_LayoutAbsolute = null;
	private LayoutAbsolute m_Trade_Limit_2_2_Root_LayoutAbsolute = null;
	private LayoutImageView m_Trade_Limit_3_1_Icon_LayoutTextView = null;
	private LayoutImageView m_Trade_Limit_3_2_Icon_LayoutTextView = null;
	private LayoutImageView m_Trade_Limit_3_3_Icon_LayoutTextView = null;
	private LayoutImageView m_Trade_Limit_2_1_Icon_LayoutTextView = null;
	private LayoutImageView m_Trade_Limit_2_2_Icon_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_3_1_Title_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_3_2_Title_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_3_3_Title_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_2_1_Title_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_2_2_Title_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_3_1_Count_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_3_2_Count_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_3_3_Count_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_2_1_Count_LayoutTextView = null;
	private LayoutTextView m_Trade_Limit_2_2_Count_LayoutTextView = null;
	/// <summary>
	/// Header A holds a plus button and two counts, and header B holds two counts. Both roots are
	/// created disabled in InitStart.
	/// </summary>
	private LayoutAbsolute m_Header_A_Root_LayoutAbsolute = null;
	private LayoutImageButton m_Header_A_LayoutImageButton = null;
	private LayoutTextView m_Header_A_CountA_LayoutTextView = null;
	private LayoutTextView m_Header_A_CountB_LayoutTextView = null;
	private LayoutAbsolute m_Header_B_Root_LayoutAbsolute = null;
	private LayoutTextView m_Header_B_CountA_LayoutTextView = null;
	private LayoutTextView m_Header_B_CountB_LayoutTextView = null;
	/// <summary>
	/// Shown only when the work data's sell flag is set. It is active only while at least one panel
	/// is selected.
	/// </summary>
	private LayoutImageButton m_Sell_LayoutImageButton = null;

	/// <summary>
	/// Builds the parts whose number depends on the mode, so the mode in the work data must already
	/// be set and is fixed for this instance. Parts that depend on the loaded layout are made later
	/// in InitStart, which must run before the first SetDisp.
	/// </summary>
	public SelListLayoutDataSelectListMenu(SelListTool.SelListWorkData a_workdata, ISelListLayoutDataSelectListMenu a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;

		// Resets state before the layout screen exists. The same reset runs again from InitStart
		// and SetFinish so that a reused instance starts clean.
		InitSetFinishClear();

		// The screen is named with the full type name and receives the touch manager, which it
		// shares with every pooled item and sub layout created below.
		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		// Stored here and also passed to each pooled item and sub layout in the loops below.
		m_CallBack = a_callback;

		// The registration index runs across all pools in order (commands, weapons, charas,
		// rewards), so every pooled item gets its own index in the scroll view.
		int layoutdataitem_regist_index = 0;


		//////////////////
		//作成する部品の選別。
		bool flag_selectitem_Command = false;
		// Each flag decides whether its pool gets items or stays an empty array.
		bool flag_selectitem_Weapon = false;
		bool flag_selectitem_Chara = false;
		bool flag_selectitem_Lottery = false;
		// Modes not listed fall to the default and get all four pools, which is 2 + 16 + 16 + 16 =
		// 50 registered items. Read_Weapon_Trade, for example, gets only the 16 weapon items.
		switch (m_WorkData.m_ModeType)
		{
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:		flag_selectitem_Command = true;		flag_selectitem_Chara = true;	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:				 								flag_selectitem_Chara = true;	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:				 						flag_selectitem_Weapon = true;						break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:					 						flag_selectitem_Weapon = true;						break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:		 		flag_selectitem_Weapon = true;		flag_selectitem_Lottery = true;	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:			flag_selectitem_Command = true;		flag_selectitem_Weapon = true;						break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:		 		flag_selectitem_Weapon = true;		flag_selectitem_Lottery = true;	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:								flag_selectitem_Weapon = true;						break;
			default:							flag_selectitem_Command = true;		flag_selectitem_Weapon = true;	flag_selectitem_Chara = true;	flag_selectitem_Lottery = true; break;
		}

	
		//////////////
		//list item
		if( flag_selectitem_Command )
		{
			// Commands have 2 pooled items; weapons, charas and rewards have 16, which matches the
			// 8-row, 2-per-row window used in SetDisp.
			m_LayoutData_SelectListItemCommand = new SelListLayoutDataSelectListItemCommand[2];
		}
        else
		{
            // A zero-length array rather than null, so every later loop over this pool simply runs
            // zero times.
            m_LayoutData_SelectListItemCommand = new SelListLayoutDataSelectListItemCommand[0];
		}

		if( flag_selectitem_Weapon )
		{
			m_LayoutData_SelectListItemWeaponSet = new SelListLayoutDataSelectListItemWeaponSet[16];
		}
        else
		{
            m_LayoutData_SelectListItemWeaponSet = new SelListLayoutDataSelectListItemWeaponSet[0];
		}

		if( flag_selectitem_Chara )
		{
			m_LayoutData_SelectListItemCharaSet = new SelListLayoutDataSelectListItemCharaSet[16];
		}
        else
		{
            m_LayoutData_SelectListItemCharaSet = new SelListLayoutDataSelectListItemCharaSet[0];
		}

		if( flag_selectitem_Lottery )
		{
			m_LayoutData_SelectListItemRewardItemSet = new SelListLayoutDataSelectListItemRewardItemSet[16];
		}
        else
		{
            m_LayoutData_SelectListItemRewardItemSet = new SelListLayoutDataSelectListItemRewardItemSet[0];
		}

		//////////////
		//
		LayoutScrollView l_scrollview = m_LayoutScreen.GetLayoutScrollView();

		for (int ii = 0; ii < m_LayoutData_SelectListItemCommand.Length; ii++)
		{
			// Each item receives the work data, this menu and its own registration index. With
			// commands enabled, weapon items therefore start at index 2, not 0.
			m_LayoutData_SelectListItemCommand[ii] = new SelListLayoutDataSelectListItemCommand(a_workdata, this, layoutdataitem_regist_index, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			// Registration follows the index order, so the scroll view sees commands, then
			// weapons, charas and rewards.
			l_scrollview.LayoutDataItem_Regist(m_LayoutData_SelectListItemCommand[ii]);
			layoutdataitem_regist_index++;
		}

		for(int ii=0; ii<m_LayoutData_SelectListItemWeaponSet.Length; ii++)
		{
			m_LayoutData_SelectListItemWeaponSet[ii] = new SelListLayoutDataSelectListItemWeaponSet(a_workdata, this, layoutdataitem_regist_index, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			l_scrollview.LayoutDataItem_Regist(m_LayoutData_SelectListItemWeaponSet[ii]);
			layoutdataitem_regist_index++;
		}

		for(int ii=0; ii<m_LayoutData_SelectListItemCharaSet.Length; ii++)
		{
			m_LayoutData_SelectListItemCharaSet[ii] = new SelListLayoutDataSelectListItemCharaSet(a_workdata, this, layoutdataitem_regist_index, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			l_scrollview.LayoutDataItem_Regist(m_LayoutData_SelectListItemCharaSet[ii]);
			layoutdataitem_regist_index++;
		}

		for(int ii=0; ii<m_LayoutData_SelectListItemRewardItemSet.Length; ii++)
		{
			m_LayoutData_SelectListItemRewardItemSet[ii] = new SelListLayoutDataSelectListItemRewardItemSet(a_workdata, this, layoutdataitem_regist_index, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			l_scrollview.LayoutDataItem_Regist(m_LayoutData_SelectListItemRewardItemSet[ii]);
			layoutdataitem_regist_index++;
		}
		

		//////////////////
		//
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_close");

		m_LayoutData_PowerValue = new LayoutDataPowerValue(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, LayoutDataPowerValue.ViewType.M, s_MyClassName);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_PowerValue, null, "mask", "common_hd_total_m");

		// The three counters are the same class and are told apart only by the name suffix and by
		// the icon type that SetDisp gives each one.
		m_LayoutData_MagicStoneCount = new LayoutDataResourceCount(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, s_MyClassName+".MagicStone");
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_MagicStoneCount, null, "mask", "common_hd_res_ryu");
		m_LayoutData_GoldCount = new LayoutDataResourceCount(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, s_MyClassName+".Gold");
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_GoldCount, null, "mask", "common_hd_res_gold");
		m_LayoutData_MaterialCount = new LayoutDataResourceCount(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, s_MyClassName+".Material");
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_MaterialCount, null, "mask", "common_hd_res_mtrl");

		// Team slot views are created only for the two modes that pick several members. In every
		// other mode the field stays null, and only code for these two modes reads it.
		switch (m_WorkData.m_ModeType)
		{
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:
			{
				m_LayoutData_WeaponAndChara_Multi = new LayoutDataWeaponAndChara[4];
				m_LayoutData_WeaponAndChara_Multi[0] = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager);
				m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara_Multi[0], null, "mask", "common_unit_1");
				m_LayoutData_WeaponAndChara_Multi[1] = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager);
				m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara_Multi[1], null, "mask", "common_unit_2");
				m_LayoutData_WeaponAndChara_Multi[2] = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager);
				m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara_Multi[2], null, "mask", "common_unit_3");
				m_LayoutData_WeaponAndChara_Multi[3] = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager);
				m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara_Multi[3], null, "mask", "common_unit_4");
			}	break;
			
			case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:
			case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:
			{
				// Left null so that only the two multi modes ever use the slot views.
				m_LayoutData_WeaponAndChara_Multi = null;
			}	break;
			
			default:
			{
				m_LayoutData_WeaponAndChara_Multi = null;
			}	break;
		}



		// Collector events are forwarded through CollectorEventCallBack.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);

    }

	/// <summary>
	/// Clears the per-run state and finishes every part created in InitStart. The list item pools
	/// and sub layouts made in the constructor are kept.
	/// </summary>
	private void InitSetFinishClear()
	{
		// Runs from the constructor, InitStart and SetFinish. A part that was never created is
		// passed here as well as a live one.
		m_ChangeFlag = false;
		m_FilterString = string.Empty;
		// The scroll view reference is released here and taken again from the layout screen in
		// InitStart.
		InstanceDeleter.SetFinish(ref m_ScrollView);
		m_ScrollView_Speed = 0.0f;
		m_ScrollView_Old_Y = 0.0f;
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_PowerValue_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_MagicStoneCount);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_GoldCount);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_MaterialCount);
		InstanceDeleter.SetFinish(ref m_Caption_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Sort_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Sort_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Sort_LayoutUvTextureData);
		// Plain fields such as the sort type and the scroll speed are reset by assignment instead
		// of being finished.
		m_Sort_SortType = -1;
		InstanceDeleter.SetFinish(ref m_ChangeState_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Guide_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Num_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Num_Base_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Num_Value_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Multi_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Multi_Decide_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Multi_Clear_LayoutImageButton);
		// The connect point array is released as one field, and InitStart builds a new array of
		// four.
		InstanceDeleter.SetFinish(ref m_Multi_ConnectPoint_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Trade_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Trade_Decide_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Trade_Clear_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_1_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_2_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_3_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_2_1_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_2_2_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_1_Icon_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_2_Icon_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_3_Icon_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_2_1_Icon_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_2_2_Icon_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_1_Title_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_2_Title_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_3_Title_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_2_1_Title_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_2_2_Title_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_1_Count_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_2_Count_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_3_3_Count_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_2_1_Count_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Trade_Limit_2_2_Count_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Header_A_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Header_A_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Header_A_CountA_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Header_A_CountB_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Header_B_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Header_B_CountA_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Header_B_CountB_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Sell_LayoutImageButton);
	}

	/// <summary>
	/// Gives callers the screen that owns the layout, the scroll view and all parts created here.
	/// </summary>
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	/// <summary>
	/// The layout screen is finished first, then the fields that point into it are cleared.
	/// </summary>
	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	/// <summary>
	/// Input is switched for the whole screen, pooled items included, and not for single parts.
	/// </summary>
	public void SetInput( bool a_flag )
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent( bool a_flag )
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
	
	//全体の初期化に入った時にやる動作。
	public void InitStart()
	{
		// Parts from an earlier run are finished first, so the parts created below with the same
		// names do not sit next to old ones.
		InitSetFinishClear();

		// Loads the main layout from the pack and its UV list with the GUI off. Every part created
		// below is looked up by name inside this layout.
		m_LayoutScreen.InitStart("sel_list_layout", new string[]{"sel_list_pack"}, new string[]{"sel_list_pack_uvlist"}, LayoutScreen.GuiType.Off);

		//ワーカー
		m_LayoutScreen.AddScrollSubLayout("sel_list_cover_layout", new string[]{"sel_list_pack"}, new string[]{"sel_list_pack_uvlist"}, "scr_sel_list", "mask", LayoutScreen.GuiType.Off, 300);


		// The screen is registered under the class name. The sort and change-state buttons
		// register with suffixed names, so the collector can address each one on its own.
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);



		//////
		m_ChangeFlag = false;
		m_FilterString = string.Empty;


		// SetDisp uses this field directly, so InitStart must run before the first SetDisp.
		m_ScrollView = m_LayoutScreen.GetLayoutScrollView();
		// Rows are packed vertically to fit, which the two-panels-per-row arithmetic in SetDisp
		// relies on.
		m_ScrollView.SetSortType(nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
		m_ScrollView_Speed = 0.0f;
		m_ScrollView_Old_Y = 0.0f;
		// Modes with the bottom slot or trade panel get a 152 bottom margin so the last rows are
		// not hidden behind it. All other modes use 12.
		switch(m_WorkData.m_ModeType)
		{
			// The same margin is set for these three modes; only the last value differs from the
			// other modes.
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:				m_ScrollView.SetScrollMargin(0, 0, 7, 152);	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:					m_ScrollView.SetScrollMargin(0, 0, 7, 152);	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:						m_ScrollView.SetScrollMargin(0, 0, 7, 152);	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:				m_ScrollView.SetScrollMargin(0, 0, 7, 12);	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:			m_ScrollView.SetScrollMargin(0, 0, 7, 12);	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:				m_ScrollView.SetScrollMargin(0, 0, 7, 12);	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:					m_ScrollView.SetScrollMargin(0, 0, 7, 12);	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:					m_ScrollView.SetScrollMargin(0, 0, 7, 12);	break;
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:
			case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:					m_ScrollView.SetScrollMargin(0, 0, 7, 12);	break;
			default:																				m_ScrollView.SetScrollMargin(0, 0, 7, 12);	break;
		}
		

		//////
		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute				("mask", null,	null,									"common_hd_bt_close",		true);
		m_ConnectPoint_PowerValue_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute					("mask", null,	null,									"common_hd_total_m",		true);
		m_ConnectPoint_MagicStoneCount = m_LayoutScreen.CreateLayoutAbsolute							("mask", null,	null,									"common_hd_res_ryu",		true);
		m_ConnectPoint_GoldCount = m_LayoutScreen.CreateLayoutAbsolute									("mask", null,	null,									"common_hd_res_gold",		true);
		m_ConnectPoint_MaterialCount = m_LayoutScreen.CreateLayoutAbsolute								("mask", null,	null,									"common_hd_res_mtrl",		true);

		// Created with a placeholder image. SetDisp replaces the texture with an entry chosen by
		// mode.
		m_Caption_LayoutImageView = m_LayoutScreen.CreateLayoutImageView								("mask", null,	null,									"cap_sel_list_dummy_l",	true);		

		// Clicking only forwards a sort window request to the callback; no sound data is given for
		// this button.
		m_Sort_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_sel_list_wp_kind", "btn", true, cbButtonSearchWindowOpen, null, "SORT");
		m_Sort_LayoutImageButton.RegToLayoutItemCollector(s_MyClassName+".SortButton");
		// The label drawn on the sort button. Its texture is switched through
		// m_Sort_LayoutUvTextureData using the sort type as the index.
		m_Sort_LayoutImageView = m_LayoutScreen.CreateLayoutImageView									("mask", null, "btn_sel_list_wp_kind",					"btn_tx_sel_list_sort",		true);

		// Label table indexed by sort type. Several sort types share one label, so a higher/lower
		// pair can map to the same texture name.
		string[] l_sort_uvlistname = new string[]
		{
			string.Empty,
			"btn_tx_sel_list_sort_rare_h",
			"btn_tx_sel_list_sort_rare_l",
			"btn_tx_sel_list_sort_wp_lv_h",
			"btn_tx_sel_list_sort_wp_lv_l",
			"btn_tx_sel_list_sort_kind",
			"btn_tx_sel_list_sort_kind",
			"btn_tx_sel_list_sort_unit",
			"btn_tx_sel_list_sort_unit",
			"btn_tx_sel_list_sort_skill",
			"btn_tx_sel_list_sort_skill",
			"btn_tx_sel_list_sort_get",
			"btn_tx_sel_list_sort_get",
			"btn_tx_sel_list_sort_rec",
			"btn_tx_sel_list_sort_rec",
			"btn_tx_sel_list_sort_sol_lv_h",
			"btn_tx_sel_list_sort_sol_lv_l",
			"btn_tx_sel_list_sort_kind",
			"btn_tx_sel_list_sort_kind",
			"btn_tx_sel_list_sup_1",
			"btn_tx_sel_list_sup_2",
			"btn_tx_sel_list_sup_3",
			"btn_tx_sel_list_sup_4",
			"btn_tx_sel_list_sup_5",
			"btn_tx_sel_list_sup_6",
			"btn_tx_sel_list_sup_7",
			"btn_tx_sel_list_sup_8"
		};
		// Wraps the label table with the same pack and UV list as the main layout, so a sort type
		// number selects one label.
		m_Sort_LayoutUvTextureData = new LayoutUvTextureData(l_sort_uvlistname, new string[]{"sel_list_pack"}, new string[]{"sel_list_pack_uvlist"});
		// A sort type of -1 means none has been applied yet. SetDisp overwrites it from the caller
		// before it is used as a texture index.
		m_Sort_SortType = -1;

		// Clicking cycles the panel state and redraws the weapon and chara items, with the tab
		// sound.
		m_ChangeState_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton				("mask", null,	"btn_sel_list_change",					"btn",						true,	cbButtonChangeState,			new CallBackSoundData(ComSound.eSeList.TAB), "CHANGESTATE");
		m_ChangeState_LayoutImageButton.RegToLayoutItemCollector(s_MyClassName+".ChangeState");

		// Guide text whose format key SetDisp picks by mode; modes not listed get a plain
		// placeholder.
		m_Guide_LayoutTextView = m_LayoutScreen.CreateLayoutTextView									("mask", null,	null,									"tx_sel_list_top_guide",	true);

		
		// The selected-count display. SetDisp enables it only in the two multi modes.
		m_Num_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute										("mask", null,	null,									"parts_sel_unit_count",	true);
		m_Num_Base_LayoutTextView = m_LayoutScreen.CreateLayoutTextView									("mask", null,	"parts_sel_unit_count",					"tx_sel_list_count_p",		true);
		m_Num_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView								("mask", null,	"parts_sel_unit_count",					"tx_sel_list_count_c",		true);

		
		// The multi and trade panels start disabled. SetDisp enables whichever one the mode needs.
		m_Multi_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute									("mask", null,	null,									"sel_list_table_unit",		false);
		// The decide and clear buttons are children of the multi root, so disabling that root
		// hides them too.
		m_Multi_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton						("mask", m_Multi_LayoutAbsolute,	"btn_sel_list_decide_s",		"btn",						true,	cbButtonMultiDecide,		new CallBackSoundData(ComSound.eSeList.IMPORTANT1), "DECIDE");
		m_Multi_Clear_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton						("mask", m_Multi_LayoutAbsolute,	"btn_sel_list_clear_s",			"btn",						true,	cbButtonMultiClear,			new CallBackSoundData(ComSound.eSeList.NO), "CLEAR");
		// One connect point per team slot, with names matching the slot views attached in the
		// constructor.
		m_Multi_ConnectPoint_LayoutAbsolute = new LayoutAbsolute[4];
		m_Multi_ConnectPoint_LayoutAbsolute[0] = m_LayoutScreen.CreateLayoutAbsolute					("mask", m_Multi_LayoutAbsolute,		null,								"common_unit_1",			true);
		m_Multi_ConnectPoint_LayoutAbsolute[1] = m_LayoutScreen.CreateLayoutAbsolute					("mask", m_Multi_LayoutAbsolute,		null,								"common_unit_2",			true);
		m_Multi_ConnectPoint_LayoutAbsolute[2] = m_LayoutScreen.CreateLayoutAbsolute					("mask", m_Multi_LayoutAbsolute,		null,								"common_unit_3",			true);
		m_Multi_ConnectPoint_LayoutAbsolute[3] = m_LayoutScreen.CreateLayoutAbsolute					("mask", m_Multi_LayoutAbsolute,		null,								"common_unit_4",			true);
		
		
		m_Trade_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute									("mask", null,	null,									"sel_list_table_trade",		false);
		// Trade decide and clear sit under the trade root and call the same requests as the multi
		// buttons.
		m_Trade_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton						("mask", m_Trade_LayoutAbsolute,	"btn_sel_list_decide_s",		"btn",						true,	cbButtonTradeDecide,		new CallBackSoundData(ComSound.eSeList.IMPORTANT1), "DECIDE");
		m_Trade_Clear_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton						("mask", m_Trade_LayoutAbsolute,	"btn_sel_list_clear_s",			"btn",						true,	cbButtonTradeClear,			new CallBackSoundData(ComSound.eSeList.NO), "CLEAR");
		// All five requirement roots start disabled. In trade mode SetDisp enables the three-slot,
		// two-slot or middle-only set.
		m_Trade_Limit_3_1_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute						("mask", m_Trade_LayoutAbsolute,		null,								"trade_item3_1",			false);
		m_Trade_Limit_3_2_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute						("mask", m_Trade_LayoutAbsolute,		null,								"trade_item3_2",			false);
		m_Trade_Limit_3_3_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute						("mask", m_Trade_LayoutAbsolute,		null,								"trade_item3_3",			false);
		m_Trade_Limit_2_1_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute						("mask", m_Trade_LayoutAbsolute,		null,								"trade_item2_1",			false);
		m_Trade_Limit_2_2_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute						("mask", m_Trade_LayoutAbsolute,		null,								"trade_item2_2",			false);
		// Each requirement row has an icon, a title and a count, all parented to its own root.
		m_Trade_Limit_3_1_Icon_LayoutTextView = m_LayoutScreen.CreateLayoutImageView					("mask", m_Trade_Limit_3_1_Root_LayoutAbsolute,	null,								"trade_icon_dummy",		true);
		m_Trade_Limit_3_2_Icon_LayoutTextView = m_LayoutScreen.CreateLayoutImageView					("mask", m_Trade_Limit_3_2_Root_LayoutAbsolute,	null,								"trade_icon_dummy",		true);
		m_Trade_Limit_3_3_Icon_LayoutTextView = m_LayoutScreen.CreateLayoutImageView					("mask", m_Trade_Limit_3_3_Root_LayoutAbsolute,	null,								"trade_icon_dummy",		true);
		m_Trade_Limit_2_1_Icon_LayoutTextView = m_LayoutScreen.CreateLayoutImageView					("mask", m_Trade_Limit_2_1_Root_LayoutAbsolute,	null,								"trade_icon_dummy",		true);
		m_Trade_Limit_2_2_Icon_LayoutTextView = m_LayoutScreen.CreateLayoutImageView					("mask", m_Trade_Limit_2_2_Root_LayoutAbsolute,	null,								"trade_icon_dummy",		true);
		m_Trade_Limit_3_1_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_3_1_Root_LayoutAbsolute,	null,								"tx_trade_itemname",		true);
		m_Trade_Limit_3_2_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_3_2_Root_LayoutAbsolute,	null,								"tx_trade_itemname",		true);
		m_Trade_Limit_3_3_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_3_3_Root_LayoutAbsolute,	null,								"tx_trade_itemname",		true);
		m_Trade_Limit_2_1_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_2_1_Root_LayoutAbsolute,	null,								"tx_trade_itemname",		true);
		m_Trade_Limit_2_2_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_2_2_Root_LayoutAbsolute,	null,								"tx_trade_itemname",		true);
		m_Trade_Limit_3_1_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_3_1_Root_LayoutAbsolute,	null,								"tx_trade_need",			true);
		m_Trade_Limit_3_2_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_3_2_Root_LayoutAbsolute,	null,								"tx_trade_need",			true);
		m_Trade_Limit_3_3_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_3_3_Root_LayoutAbsolute,	null,								"tx_trade_need",			true);
		m_Trade_Limit_2_1_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_2_1_Root_LayoutAbsolute,	null,								"tx_trade_need",			true);
		m_Trade_Limit_2_2_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView					("mask", m_Trade_Limit_2_2_Root_LayoutAbsolute,	null,								"tx_trade_need",			true);
		// These text views are created without keeping a reference and are never updated here.
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_3_1_Root_LayoutAbsolute,	null,								"tx_trade_have",			false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_3_2_Root_LayoutAbsolute,	null,								"tx_trade_have",			false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_3_3_Root_LayoutAbsolute,	null,								"tx_trade_have",			false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_2_1_Root_LayoutAbsolute,	null,								"tx_trade_have",			false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_2_2_Root_LayoutAbsolute,	null,								"tx_trade_have",			false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_3_1_Root_LayoutAbsolute,	null,								"tx_trade_icon_sub",		false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_3_2_Root_LayoutAbsolute,	null,								"tx_trade_icon_sub",		false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_3_3_Root_LayoutAbsolute,	null,								"tx_trade_icon_sub",		false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_2_1_Root_LayoutAbsolute,	null,								"tx_trade_icon_sub",		false);
		m_LayoutScreen.CreateLayoutTextView																("mask", m_Trade_Limit_2_2_Root_LayoutAbsolute,	null,								"tx_trade_icon_sub",		false);


		// Both header roots start disabled and are disabled again on every full refresh.
		m_Header_A_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute							("mask", null,	null,									"sel_list_table_top_wp",	false);
		// The plus button forwards a weapon max up request. It and the header counts start
		// disabled.
		m_Header_A_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton							("mask", m_Header_A_Root_LayoutAbsolute,	"btn_sel_list_plus",						"btn",						false,	cbButtonWeaponMaxUp,			new CallBackSoundData(ComSound.eSeList.YES), "WEAPONMAXUP");
		m_Header_A_CountA_LayoutTextView = m_LayoutScreen.CreateLayoutTextView							("mask", m_Header_A_Root_LayoutAbsolute,	null,								"tx_sel_list_capa_c",		false);
		m_Header_A_CountB_LayoutTextView = m_LayoutScreen.CreateLayoutTextView							("mask", m_Header_A_Root_LayoutAbsolute,	null,								"tx_sel_list_capa_p",		false);
		m_Header_B_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute							("mask", null,	null,									"sel_list_table_top_unit",	false);
		m_Header_B_CountA_LayoutTextView = m_LayoutScreen.CreateLayoutTextView							("mask", m_Header_B_Root_LayoutAbsolute,	null,								"tx_sel_list_capa_c",		false);
		m_Header_B_CountB_LayoutTextView = m_LayoutScreen.CreateLayoutTextView							("mask", m_Header_B_Root_LayoutAbsolute,	null,								"tx_sel_list_capa_p",		false);
		
		// Created disabled. SetDisp shows it only when the work data's sell flag is set, and
		// clicking forwards a sell request.
		m_Sell_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_sel_list_return", "btn", false, cbButtonSell, new CallBackSoundData(ComSound.eSeList.YES), "SELL");
	}

	//初期化処理が終わっているかを調べます。
	public bool IsInitNow()
	{
		// Reports the screen's own init state; the pooled items are not checked here.
		return m_LayoutScreen.IsInitNow();
	}
	
	//終了後の自分の座標の計算終わりました。
	public void DisableStart( bool a_fadeout, int a_delay_count )
	{
		// The fade flag and delay count are passed straight to the screen.
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	//終了後の自分の座標の計算が終わっているかを取得します。
	public bool IsDisableNow()
	{
		// Reports whether the screen's disable phase is still running.
		return m_LayoutScreen.IsDisableNow();
	}

	//GUI状態のまま中身の動作は進めるタイプの動作。
	public void ContGuiMain()
	{
		// Keeps the screen's contents moving while it is in GUI state.
		m_LayoutScreen.ContGuiMain();
	}
	//GUI時以外の時の表示物動作はこれ。
	public void ContMain( bool a_uic_flag )
	{
		// A local copy of the flag, passed unchanged to the screen below.
		bool l_uicflag = a_uic_flag;

		// Filled by GetContMainState through the ref argument.
		bool l_isnow = false;
		// Once the screen reports that its init or disable phase has finished, the matching end
		// state is set before the frame is run.
		switch(m_LayoutScreen.GetContMainState(ref l_isnow))
		{
			case LayoutScreen.ContMainState.InitNow:		if(l_isnow == false)	m_LayoutScreen.SetContMainState_EndInit();		break;
			case LayoutScreen.ContMainState.DisableNow:		if(l_isnow == false)	m_LayoutScreen.SetContMainState_EndDisable();	break;
		}

		m_LayoutScreen.ContMain(l_uicflag, true);
	}
	

	/// <summary>
	/// Only the two gray-lock events are forwarded to the pooled items; all other events are
	/// ignored. It always returns true.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Names are compared exactly. Any other event name does nothing but still returns true.
		if( a_eventname == "GetCommand_01_01_280_B_GrayLock" ||
			a_eventname == "GetCommand_01_01_280_D_GrayLock" )
		{
			// Forwarding order is weapons, commands, charas, then rewards, which is not the
			// registration order. Empty pools add nothing.
			for(int ii=0; ii<m_LayoutData_SelectListItemWeaponSet.Length; ii++)
			{
				m_LayoutData_SelectListItemWeaponSet[ii].CollectorEventCallBack(a_eventname, a_value);
			}

			for(int ii=0; ii<m_LayoutData_SelectListItemCommand.Length; ii++)
			{
				m_LayoutData_SelectListItemCommand[ii].CollectorEventCallBack(a_eventname, a_value);
			}

			for(int ii=0; ii<m_LayoutData_SelectListItemCharaSet.Length; ii++)
			{
				m_LayoutData_SelectListItemCharaSet[ii].CollectorEventCallBack(a_eventname, a_value);
			}

			for(int ii=0; ii<m_LayoutData_SelectListItemRewardItemSet.Length; ii++)
			{
				m_LayoutData_SelectListItemRewardItemSet[ii].CollectorEventCallBack(a_eventname, a_value);
			}
		}

		return true;
	}
	

	///////////
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		// Moves the whole screen to another layer. The sub layouts keep the layer one above the
		// original that they were given at construction.
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
	}



	///////////
	//後から横にお出しのリソースを変更したいので、DispとDispModeは(本当は一個にしたい)
	//分けておきます。いちいちモード変更できるのはウゼってことで。
	public void SetDisp_DirectMode(bool a_directmode)
	{
		// Shows all three counters whatever the mode. A later full SetDisp in any mode except
		// trade turns them off again, with direct mode false.
		m_LayoutData_MagicStoneCount.SetDisp(true, LayoutDataResourceCount.IconType.Ryu, a_directmode);
		m_LayoutData_GoldCount.SetDisp(true, LayoutDataResourceCount.IconType.Gold, a_directmode);
		m_LayoutData_MaterialCount.SetDisp(true, LayoutDataResourceCount.IconType.Material, a_directmode);
	}

    /// <summary>
    /// Shows or hides the list. With listlimitbreak false it does a full refresh of the caption,
    /// buttons, header texts and list. With it true only the scroll-driven list rebinding runs,
    /// which is the cheap per-frame path.
    /// </summary>
    public void SetDisp(bool a_disp, int a_sorttype, bool a_listlimitbreak, bool a_resetlist)
    {
		// Hiding returns at once. None of the state below, such as the sort type or the scroll
		// speed, is touched.
		if( a_disp == false )
		{
			//終わるとき
			m_LayoutScreen.SetDispOff();
			return;
		}

		// The result is not used. Starting again partway through a close takes the same path.
		if( m_LayoutScreen.SetDisp() )
		{
			//始まるor閉まっている途中から始まるとき。
		}

		if( a_disp == true )
		{

			if( a_listlimitbreak == false )
			{
				//////////////////
				//リスト中の位置に関係なく更新する部分

				//リスト開始
				m_ScrollView.SetEnable(true);
				// The caption is enabled on every full refresh. The switch below picks its texture
				// entry by mode, and modes not listed use entry 8.
				m_Caption_LayoutImageView.SetEnable(true);
				switch(m_WorkData.m_ModeType)
				{
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:					m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("cap_sel_list_xxxxx"), 7L, true);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:					m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("cap_sel_list_xxxxx"), 13L, true);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:						m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("cap_sel_list_xxxxx"), 18L, true);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:				m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("cap_sel_list_xxxxx"), 15L, true);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:
					{
						m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("cap_sel_list_xxxxx"), 13L, true);
					}	break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:
					{
						// In gacha stamp mode the check-mode flag chooses between two caption
						// entries.
						if( m_WorkData.m_GachaStampMode_CheckMode )	{	m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("cap_sel_list_xxxxx"), 16L, true);	}
						else										{	m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("cap_sel_list_xxxxx"), 17L, true);	}
					}	break;
					default:																				m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("cap_sel_list_xxxxx"), 8L, true);		break;
				}
				// The sort button is enabled, shown and active in every mode on each full refresh.
				m_Sort_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
				// The sort type is kept so the list-item and filter callbacks can refresh with the
				// same value. It is also the index into the sort label table, where index 0 is the
				// empty entry.
				m_Sort_SortType = a_sorttype;
				// For example, sort type 3 picks btn_tx_sel_list_sort_wp_lv_h from the label
				// table.
				m_Sort_LayoutImageView.SetUvTexture(m_Sort_LayoutUvTextureData, m_Sort_SortType, true);
				// The change-state button is active in every listed mode and fully disabled in any
				// other mode.
				switch (m_WorkData.m_ModeType)
				{
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:							
					case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:								
					case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:								
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:									
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:							
					case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:						
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:												
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:											
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:											
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:											
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:											
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:											
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:											
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:		{	m_ChangeState_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);	}	break;
					default:									{	m_ChangeState_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);	}	break;
				}

				m_Header_A_Root_LayoutAbsolute.SetEnable(false);
				m_Header_B_Root_LayoutAbsolute.SetEnable(false);

				// The sell button appears only when sell mode is set. It is active only while at
				// least one panel is selected; otherwise it is shown but inactive.
				if( m_WorkData.m_GachaResultMode_SellFlag )
				{
					// The selected count is read from the shared panel data, so it already
					// includes selections made by item clicks before this refresh.
					if( m_WorkData.m_PanelData.GetSelectCount() > 0 )	{	m_Sell_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);		}
					else												{	m_Sell_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);	}
				}
				else
				{
					m_Sell_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
				}
			}

			//停止制御の計算
			bool l_update = false;
			// Stays 0 while the scroll view is animating, and then no row shift is committed
			// below.
			int l_virtual_line = 0;
			// A full refresh (listlimitbreak false) always rebuilds the list. A scroll-only
			// refresh rebuilds only when the row window moved as checked below.
			if( a_listlimitbreak == false )
			{
				l_update = true;
			}
			else
			{
			}

			// Smoothed scroll speed: 30% of the previous value plus 70% of this frame's movement.
			// For example, with an old speed of 0 and a 10-pixel move, the speed becomes 7. Lines
			// 704 to 720 use it to hold back small row shifts while the list is still moving fast.
			m_ScrollView_Speed = m_ScrollView_Speed * 0.3f + (m_ScrollView.GetTargetY() - m_ScrollView_Old_Y) * 0.7f;
			// The old Y is stored only after the speed update, so the next call measures movement
			// since this call.
			m_ScrollView_Old_Y = m_ScrollView.GetTargetY();
			
			// While a move animation runs, no new start row is computed. A scroll-only call then
			// does nothing to the list, and only a full refresh rebuilds it.
			if( m_ScrollView.IsMoveAnimation() == false )
			{
				// Converts the scroll offset into the first visible row of 120-pixel rows, minus
				// one spare row kept above the view. For example, a target Y of 600 gives 600/120
				// - 1 = 4, and anything under 240 clamps to 0 below.
				int l_new_virtual_line = (int)(m_ScrollView.GetTargetY()/s_ScrollItem_Height) - 1;	//yobiline分
				if( l_new_virtual_line < 0 )
				{
					l_new_virtual_line = 0;
				}
				// The difference from the row the scroll view currently starts at. Zero means the
				// visible window has not moved by a whole row, so the pooled items are left as
				// they are.
				l_virtual_line = l_new_virtual_line - m_ScrollView.GetVirtualLine();	//差分を計算。

				if( l_virtual_line != 0 )
				{
					// A backward jump that lands on row 0 always rebuilds, so the top of the list
					// is filled even when the user flings there quickly.
					if( l_virtual_line < 0 && l_new_virtual_line == 0 )
					{
						l_update = true;	//リストの一番下にかなり強引に飛ばすときは常時更新にしとく。
					}
					else if( l_virtual_line == -1 || l_virtual_line == -2 )
					{
						if( -2.0f < m_ScrollView_Speed && m_ScrollView_Speed < 2.0f )		
						{
							l_update = true;
						}
					}
					else if( l_virtual_line == 1 )
					{
						if( -2.0f < m_ScrollView_Speed && m_ScrollView_Speed < 2.0f )		
						{
							l_update = true;
						}
					}
					else if( l_virtual_line == 2 )
					{
						if( -2.0f < m_ScrollView_Speed && m_ScrollView_Speed < 2.0f )		
						{
							l_update = true;
						}
					}
					else
					{
						// Jumps of three or more rows in either direction rebuild at once,
						// whatever the speed.
						l_update = true;
					}
				}
			}

			//リスト更新。
			if( l_update )
			{
				// Logs each rebuild to the debug output.
				UnityTool.Debug_Log("<color=red>update</color>");






				// The new start row is committed only inside an update. A deferred small shift is
				// therefore recomputed from the old row on the next frame.
				if( l_virtual_line != 0 )
				{
					m_ScrollView.SetVirtualLine(m_ScrollView.GetVirtualLine() + l_virtual_line);
				}


				// How many items of each pool have been bound to on-view panels during this
				// rebuild. Each counter later marks where hiding of unused items starts.
				int l_index_commanditem = 0;
				int l_index_weapon = 0;
				int l_index_chara = 0;
				int l_index_lottery = 0;
				// Counts the slots of panels that survive the filters, including ones outside the
				// view. Filtered-out panels do not advance it, so they take no slot and leave no
				// gap in the list.
				int arialindex = 0;

				for(int j = 0; j < m_WorkData.m_PanelData.m_PanelDataList.Count; j++)
				{
					// The attach flag is cleared for every panel and set again only for panels
					// bound to a pooled item. Select-all reads this flag, so it only ever affects
					// panels bound in the last rebuild.
					m_WorkData.m_PanelData.m_PanelDataList[j].m_ScrollListAttach = false;
					
					//このアイテムが画面内にあるかどうかを計算。
					bool l_onview = false;
					// Two panels share each row, so the slot index divided by 2 is the row. For
					// example, slots 10 and 11 are both row 5.
					int l_arialine = arialindex / 2;
                    // The bound-to-view window is the first visible row plus 1*2 spare rows plus 6
                    // view rows, which is 8 rows or 16 panels. This matches the 16-item weapon,
                    // chara and reward pools created in the constructor.
                    if (m_ScrollView.GetVirtualLine() <= l_arialine && l_arialine < m_ScrollView.GetVirtualLine() + s_ScrollItem_YobiLine * 2 + s_ScrollItem_ViewLine)		{	l_onview = true;	}


					// Command panels skip the kind and text filters and always take a slot.
					if( m_WorkData.m_PanelData.m_PanelDataList[j].m_CommandPanel != null )
					{
						if( l_onview )
						{
							// When more panels are in view than the pool holds, the extra panels
							// get no item and stay unattached. The counter still advances past the
							// pool size, which just stops the hide loops below from running.
							if( l_index_commanditem < m_LayoutData_SelectListItemCommand.Length )
							{
								// Binds the pooled command item to panel index j.
								m_LayoutData_SelectListItemCommand[l_index_commanditem].SetDisp(true, j);
								// The scroll slot number, not the pool index, decides where the
								// item appears. Whichever pooled item draws slot 7 is placed at
								// slot 7.
								m_ScrollView.DummyMode_Attach(arialindex, m_LayoutData_SelectListItemCommand[l_index_commanditem].GetParentIndex());
								m_WorkData.m_PanelData.m_PanelDataList[j].m_ScrollListAttach = true;
							}
							l_index_commanditem++;
						}
						
						arialindex++;
					}
					else if( m_WorkData.m_PanelData.m_PanelDataList[j].m_WeaponPanel != null )
					{
						// Set to true when either filter rejects the panel. A rejected panel takes
						// no slot and no pooled item.
						bool l_continue = false;

						//フィルター
						long l_kindno = m_WorkData.m_PanelData.m_PanelDataList[j].m_WeaponPanel.m_Param_WAC.m_Weapon_Kind;
						// A kind inside the flag array whose flag is false is marked -1 so the
						// panel is hidden. A kind beyond the array length passes the kind filter.
						// A negative kind is always hidden, because it fails the check at 788.
						if( 0 <= l_kindno && l_kindno < m_WorkData.m_Filter_Flag.Length && m_WorkData.m_Filter_Flag[l_kindno] == false )
						{
							l_kindno = -1;
						}

						if( l_kindno >= 0 )
						{
						}
						else
						{
							l_continue = true;
						}

						//文字列フィルター。
						if( m_WorkData.m_Filter_String != null )
						{
							int l_hitcount = 0;
	
							//１個でも該当したら無視しない。
							if( m_WorkData.m_PanelData.m_PanelDataList[j].m_WeaponPanel.m_Param_WAC.m_Weapon_Name != null )
							{
                                // A match in either the weapon name or the chara name is enough.
                                // For example, a filter found only in the weapon name gives a hit
                                // count of 1, and the panel is kept.
                                if (m_WorkData.m_PanelData.m_PanelDataList[j].m_WeaponPanel.m_Param_WAC.m_Weapon_Name.IndexOf(m_WorkData.m_Filter_String) >= 0)
								{
									l_hitcount++;
								}
							}
							if( m_WorkData.m_PanelData.m_PanelDataList[j].m_WeaponPanel.m_Param_WAC.m_Chara_Name != null )
							{
                                if (m_WorkData.m_PanelData.m_PanelDataList[j].m_WeaponPanel.m_Param_WAC.m_Chara_Name.IndexOf(m_WorkData.m_Filter_String) >= 0)
								{
									l_hitcount++;
								}
							}

							if( l_hitcount == 0 )
							{
								l_continue = true;
							}
						}
                        
						if( l_continue == false )
						{
							if( l_onview )
							{
								if( l_index_weapon < m_LayoutData_SelectListItemWeaponSet.Length )
								{
									// Binding to the panel comes first, then the state redraw, so
									// the item is drawn for the new panel in the current panel
									// state.
									m_LayoutData_SelectListItemWeaponSet[l_index_weapon].SetDisp_Item(true, j);
									m_LayoutData_SelectListItemWeaponSet[l_index_weapon].SetDisp_StateChange();
									m_ScrollView.DummyMode_Attach(arialindex, m_LayoutData_SelectListItemWeaponSet[l_index_weapon].GetParentIndex());
									m_WorkData.m_PanelData.m_PanelDataList[j].m_ScrollListAttach = true;
								}
								l_index_weapon++;
							}
							
							//dummy
							arialindex++;
						}
					}
					else if( m_WorkData.m_PanelData.m_PanelDataList[j].m_CharaPanel != null )
					{
						bool l_continue = false;

						//フィルター
						long l_kindno = m_WorkData.m_PanelData.m_PanelDataList[j].m_CharaPanel.m_Param_WAC.m_Chara_Kind;
						if( 0 <= l_kindno && l_kindno < m_WorkData.m_Filter_Flag.Length && m_WorkData.m_Filter_Flag[l_kindno] == false )
						{
							l_kindno = -1;
						}

						if( l_kindno >= 0 )
						{
						}
						else
						{
							l_continue = true;
						}
						
						//文字列フィルター。
						if( m_WorkData.m_Filter_String != null )
						{
							int l_hitcount = 0;
	
							//１個でも該当したら無視しない。
							if( m_WorkData.m_PanelData.m_PanelDataList[j].m_CharaPanel.m_Param_WAC.m_Weapon_Name != null )
							{
                                if (m_WorkData.m_PanelData.m_PanelDataList[j].m_CharaPanel.m_Param_WAC.m_Weapon_Name.IndexOf(m_WorkData.m_Filter_String) >= 0)
								{
									l_hitcount++;
								}
							}
							if( m_WorkData.m_PanelData.m_PanelDataList[j].m_CharaPanel.m_Param_WAC.m_Chara_Name != null )
							{
                                if (m_WorkData.m_PanelData.m_PanelDataList[j].m_CharaPanel.m_Param_WAC.m_Chara_Name.IndexOf(m_WorkData.m_Filter_String) >= 0)
								{
									l_hitcount++;
								}
							}

							if( l_hitcount == 0 )
							{
								l_continue = true;
							}
						}
                        
						if( l_continue == false )
						{
							if( l_onview )
							{
								if( l_index_chara < m_LayoutData_SelectListItemCharaSet.Length )
								{
									m_LayoutData_SelectListItemCharaSet[l_index_chara].SetDisp_Item(true, j);
									m_LayoutData_SelectListItemCharaSet[l_index_chara].SetDisp_StateChange();
									m_ScrollView.DummyMode_Attach(arialindex, m_LayoutData_SelectListItemCharaSet[l_index_chara].GetParentIndex());
									m_WorkData.m_PanelData.m_PanelDataList[j].m_ScrollListAttach = true;
								}
								l_index_chara++;
							}
							
							//dummy
							arialindex++;
						}
					}
					else if( m_WorkData.m_PanelData.m_PanelDataList[j].m_RewardItemPanel != null )
					{
						// Reward panels have no kind filter; only the text filter can hide them.
						bool l_continue = false;
						
						//文字列フィルター。
						if( m_WorkData.m_Filter_String != null )
						{
							int l_hitcount = 0;
                            // A reward with no reward object or no name counts zero hits, so it is
                            // hidden whenever a text filter is set.
                            if (m_WorkData.m_PanelData.m_PanelDataList[j].m_RewardItemPanel.m_Reward != null && m_WorkData.m_PanelData.m_PanelDataList[j].m_RewardItemPanel.m_Reward.Get_Name() != null)	
							{
                                if (m_WorkData.m_PanelData.m_PanelDataList[j].m_RewardItemPanel.m_Reward.Get_Name().IndexOf(m_WorkData.m_Filter_String) >= 0)
								{
									l_hitcount++;
								}
							}

							if( l_hitcount == 0 )
							{
								l_continue = true;
							}
						}
                        
						if( l_continue == false )
						{
							if( l_onview )
							{
								if( l_index_lottery < m_LayoutData_SelectListItemRewardItemSet.Length )
								{
									m_LayoutData_SelectListItemRewardItemSet[l_index_lottery].SetDisp_Item(true, j);
									m_LayoutData_SelectListItemRewardItemSet[l_index_lottery].SetDisp_StateChange();
									m_ScrollView.DummyMode_Attach(arialindex, m_LayoutData_SelectListItemRewardItemSet[l_index_lottery].GetParentIndex());
									m_WorkData.m_PanelData.m_PanelDataList[j].m_ScrollListAttach = true;
								}
								l_index_lottery++;
							}
							
							//dummy
							arialindex++;
						}
					}
				}

				//余りを掃除
				m_ScrollView.DummyMode_CutResize(arialindex);

				// Pooled items past the last one used are unbound with index -1, so they do not
				// keep showing panels from an earlier pass.
				for(int j = l_index_weapon; j < m_LayoutData_SelectListItemWeaponSet.Length; j++)
				{
					m_LayoutData_SelectListItemWeaponSet[j].SetDisp_Item(false, -1);
					m_LayoutData_SelectListItemWeaponSet[j].SetDisp_StateChange();
				}
				
				for(int j = l_index_chara; j < m_LayoutData_SelectListItemCharaSet.Length; j++)
				{
					m_LayoutData_SelectListItemCharaSet[j].SetDisp_Item(false, -1);
					m_LayoutData_SelectListItemCharaSet[j].SetDisp_StateChange();
				}
				
				for(int j = l_index_commanditem; j < m_LayoutData_SelectListItemCommand.Length; j++)
				{
					// Command items are only hidden; they have no separate state redraw.
					m_LayoutData_SelectListItemCommand[j].SetDisp(false, -1);
				}
				
				for(int j = l_index_lottery; j < m_LayoutData_SelectListItemRewardItemSet.Length; j++)
				{
					m_LayoutData_SelectListItemRewardItemSet[j].SetDisp_Item(false, -1);
					m_LayoutData_SelectListItemRewardItemSet[j].SetDisp_StateChange();
				}
				


				//リストを更新。
				if( a_listlimitbreak == false )
				{
					// Only a full refresh passes the caller's reset flag. A scroll-only rebuild
					// always keeps the current position.
					m_ScrollView.SortRequest(a_resetlist);
				}
				else
				{
					m_ScrollView.SortRequest(false);
				}
			}
			

			//////////////////
			//リスト中の位置によって更新する部分
			
			//説明テキスト
			if( a_listlimitbreak == false )
			{
				// Stays -1 in every mode except the two multi modes, and the decide check below
				// needs a value above 0.
				long l_selectcount = -1;
				switch(m_WorkData.m_ModeType)
				{
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:
					// These modes fill four slots, so the count reads as "selected / 4".
					case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:					l_selectcount = m_WorkData.m_PanelData.GetSelectCount();	m_Num_LayoutAbsolute.SetEnable(true);	m_Num_Base_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BaseNumber", 4L);	m_Num_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueNumber", l_selectcount);	break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:						m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:				m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:			m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:				m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:						m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:					m_Num_LayoutAbsolute.SetEnable(false);		break;
					default:												m_Num_LayoutAbsolute.SetEnable(false);		break;
				}
				
				//取引画面用リスト
				long[] l_list_have_dec = null;
				long[] l_list_have_sel = null;
				if( m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade )
				{
					m_WorkData.TradeMode_CalcSelectPointList(out l_list_have_dec, out l_list_have_sel);
				}

				//操作説明文字
				long[] l_list = null;
				switch(m_WorkData.m_ModeType)
				{
					// One guide format key per mode, with a plain placeholder for modes not
					// listed.
					case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_ExpeditionChara");			break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_ExpeditionWeapon");			break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:						m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_TradeWeapon");					break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:				m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Organize_Once");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:				m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Organize_Multi");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Equip_Weapon");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:				m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Gacha_Result");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:			m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Gacha_Stamp");					break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:						m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Support_Hp");					break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Support_Attack");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Support_Defence");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Support_Recover");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Support_VsHuman");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Support_VsDragon");			break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Support_VsBeast");				break;
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:					m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_SelList_GuideText_Support_VsInsect");				break;
					default:																				m_Guide_LayoutTextView.SetTextFormat(true, "---");							break;
				}





				//系情報
				switch(m_WorkData.m_ModeType)
				{
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:
                    {
						// The trade root is not disabled in this branch. It stays as InitStart
						// created it, disabled.
						m_Multi_LayoutAbsolute.SetEnable(true);
						// Decide is active only after the user has changed the selection in this
						// session and at least one slot is filled. Before that it is shown but
						// inactive.
						if( l_selectcount > 0 && m_ChangeFlag )		{	m_Multi_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);	}
						else										{	m_Multi_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);	}
						m_Multi_Clear_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
						// The four slot views exist only in the two modes that reach this case;
						// the constructor creates them for exactly these modes.
						for(int ii=0; ii<m_LayoutData_WeaponAndChara_Multi.Length; ii++)
						{
							int l_templatenum = ii;

							// Slot ii shows the panel whose decide ID equals ii. An empty slot
							// hides both the view and its connect point.
							SelListTool.PanelDatas.PanelDataListItem l_decideitem = m_WorkData.m_PanelData.Find_DecideID(l_templatenum);
							if( l_decideitem != null )
							{
								//武器
								if( l_decideitem.m_WeaponPanel != null )
								{
									// Weapon and chara panels are both shown in the cost-only
									// view.
									m_LayoutData_WeaponAndChara_Multi[ii].SetDisp(true, l_decideitem.m_WeaponPanel.m_Param_WAC, LayoutDataWeaponAndChara.ViewType.CostOnly);
								}
								//キャラ
								else if( l_decideitem.m_CharaPanel != null )
								{
									m_LayoutData_WeaponAndChara_Multi[ii].SetDisp(true, l_decideitem.m_CharaPanel.m_Param_WAC, LayoutDataWeaponAndChara.ViewType.CostOnly);
								}
								else
								{
									// A decided panel that is neither a weapon nor a chara shows
									// an empty view, but its connect point stays enabled.
									m_LayoutData_WeaponAndChara_Multi[ii].SetDisp(true, null, LayoutDataWeaponAndChara.ViewType.None);
								}

								m_Multi_ConnectPoint_LayoutAbsolute[ii].SetEnable(true);
							}
							else
							{
								m_LayoutData_WeaponAndChara_Multi[ii].SetDisp(false, null, LayoutDataWeaponAndChara.ViewType.None);
								m_Multi_ConnectPoint_LayoutAbsolute[ii].SetEnable(false);
							}
						}
					}	break;
					
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:
					{
						// The requirements shown are those of the trade entry at the current list
						// index in the work data.
						TradeTool.TradeListItem l_trade = m_WorkData.m_TradeMode_WorkData.m_TradeList[m_WorkData.m_TradeMode_ListIndex];

						// The multi root is not touched in this branch and stays disabled from
						// InitStart.
						m_Trade_LayoutAbsolute.SetEnable(true);
						//消費量が取引画面武器の在庫に納まっているかを計算
						bool l_trade_cost_complete = true;
                        
						// The requirement at the same index is read for each entry of the
						// selected-count array, so the array needs one entry per requirement in
						// the same order.
						for (int ii = 0; ii < l_list_have_sel.Length; ii++)
						{
							// A weapon requirement is met by the weapons selected on this screen.
							// An item requirement is met by the user's held count, and a
							// requirement with a negative master ID always counts as unmet.
							if (l_trade.from_tradeitem_list[ii].m_Reward.Get_Kind() == eItemKind.WEAPON)
							{
								if (l_trade.from_tradeitem_list[ii].m_Reward.Get_Count() > l_list_have_sel[ii])
								{
									l_trade_cost_complete = false;
								}
							}
							else if (l_trade.from_tradeitem_list[ii].m_Reward.Get_Item_MasterId() >= 0)
							{
								if (l_trade.from_tradeitem_list[ii].m_Reward.Get_Count() > LayoutParam_Reward.GetComUserCount(l_trade.from_tradeitem_list[ii].m_Reward.Get_Item_MasterId()))
								{
									l_trade_cost_complete = false;
								}
							}
							else
							{
								l_trade_cost_complete = false;
							}
						}
						if (l_trade_cost_complete == true)		{	m_Trade_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);	}
						else									{	m_Trade_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);	}
						m_Trade_Clear_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);

						//条件のアイテムをなんか更新
						LayoutImageView[] l_texticon_list = null;
						LayoutTextView[] l_title_list = null;
						LayoutTextView[] l_num_list = null;
						// Three or more requirements use the three-slot layout and only the first
						// three are shown. Two use the two-slot layout. One or zero use only the
						// middle slot of the three-slot layout.
						int l_templimitcount = l_trade.from_tradeitem_list.Count;
						if( l_templimitcount >= 3 )
						{
							m_Trade_Limit_3_1_Root_LayoutAbsolute.SetEnable(true);
							m_Trade_Limit_3_2_Root_LayoutAbsolute.SetEnable(true);
							m_Trade_Limit_3_3_Root_LayoutAbsolute.SetEnable(true);

							l_texticon_list = new LayoutImageView[]
							{
								m_Trade_Limit_3_1_Icon_LayoutTextView,
								m_Trade_Limit_3_2_Icon_LayoutTextView,
								m_Trade_Limit_3_3_Icon_LayoutTextView,
							};
							l_title_list = new LayoutTextView[]
							{
								m_Trade_Limit_3_1_Title_LayoutTextView,
								m_Trade_Limit_3_2_Title_LayoutTextView,
								m_Trade_Limit_3_3_Title_LayoutTextView,
							};
							l_num_list = new LayoutTextView[]
							{
								m_Trade_Limit_3_1_Count_LayoutTextView,
								m_Trade_Limit_3_2_Count_LayoutTextView,
								m_Trade_Limit_3_3_Count_LayoutTextView,
							};
						}
						else if( l_templimitcount == 2 )
						{
							m_Trade_Limit_2_1_Root_LayoutAbsolute.SetEnable(true);
							m_Trade_Limit_2_2_Root_LayoutAbsolute.SetEnable(true);

							l_texticon_list = new LayoutImageView[]
							{
								m_Trade_Limit_2_1_Icon_LayoutTextView,
								m_Trade_Limit_2_2_Icon_LayoutTextView,
							};
							l_title_list = new LayoutTextView[]
							{
								m_Trade_Limit_2_1_Title_LayoutTextView,
								m_Trade_Limit_2_2_Title_LayoutTextView,
							};
							l_num_list = new LayoutTextView[]
							{
								m_Trade_Limit_2_1_Count_LayoutTextView,
								m_Trade_Limit_2_2_Count_LayoutTextView,
							};
						}
						else
						{
							m_Trade_Limit_3_2_Root_LayoutAbsolute.SetEnable(true);
					
							l_texticon_list = new LayoutImageView[]
							{
								m_Trade_Limit_3_2_Icon_LayoutTextView,
							};
							l_title_list = new LayoutTextView[]
							{
								m_Trade_Limit_3_2_Title_LayoutTextView,
							};
							l_num_list = new LayoutTextView[]
							{
								m_Trade_Limit_3_2_Count_LayoutTextView,
							};
						}

						// Requirement ii goes to view ii of the chosen set. With a single
						// requirement it goes to the middle slot of the three-slot layout.
						for( int ii=0; ii<l_title_list.Length; ii++ )
						{
							// The icon is the reward's icon number inside the shared item icon
							// texture.
							l_texticon_list[ii].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), (long)l_trade.from_tradeitem_list[ii].m_Reward.Get_IconNo(), true);
							if( l_trade.from_tradeitem_list[ii].m_Reward.Get_Kind() == eItemKind.WEAPON )
							{
								// A weapon requirement is titled by the first rule that applies: a
								// specific weapon (rarity and name), then kind with or without a
								// rarity limit, then rarity alone, and otherwise any weapon. A
								// rarity value below 0 means no rarity limit. The "only" flag
								// picks the exact-rarity text over the "or above" text.
								if( l_trade.from_tradeitem_list[ii].m_Limit_Weapon_MasterIdMode )
								{
									long l_rarity = l_trade.from_tradeitem_list[ii].m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity;
									string l_wname = l_trade.from_tradeitem_list[ii].m_Reward.Get_Name();
									l_title_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_WeaponMasterId", l_rarity, l_wname);
								}
								else
								{
									if( l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Kind >= 0 )
									{
										if( l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Rarity_Value < 0 )
										{
											l_title_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_WeaponKind", l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Kind);
										}
										else
										{
											if( l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Rarity_Only )
											{
												long l_value = l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Rarity_Value;
												l_title_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_WeaponKindAndRarity_Only", l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Kind, l_value);
											}
											else
											{
												long l_value = l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Rarity_Value;
												l_title_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_WeaponKindAndRarity_Over", l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Kind, l_value);
											}
										}
									}
									else if( l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Rarity_Value >= 0 )
									{
										if( l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Rarity_Only )
										{
											long l_value = l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Rarity_Value;
											l_title_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_Rarity_Only", l_value);
										}
										else
										{
											long l_value = l_trade.from_tradeitem_list[ii].m_Limit_Weapon_Rarity_Value;
											l_title_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_Rarity_Over", l_value);
										}
									}
									else
									{
										l_title_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_AllWeapon");
									}
								}
							}
							else if( l_trade.from_tradeitem_list[ii].m_Reward.Get_Item_MasterId() >= 0 )
							{
								// A non-weapon requirement with a master ID shows the item's name.
								l_title_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_Item", l_trade.from_tradeitem_list[ii].m_Reward.Get_Name());
							}
							else
							{
								l_title_list[ii].SetTextFormat(true, "---");
							}

							// The count line uses the complete text once the held or selected
							// amount reaches the required amount. For example, 3 of 3 shows as
							// complete and 2 of 3 does not.
							if( l_trade.from_tradeitem_list[ii].m_Reward.Get_Kind() == eItemKind.WEAPON )
							{
								// Weapon counts use the amount selected on this screen and enable
								// the count view. The item branch below uses the user's held count
								// and leaves the enable state as it is.
								long l_have = l_list_have_sel[ii];
								long l_should = l_trade.from_tradeitem_list[ii].m_Reward.Get_Count();
								l_num_list[ii].SetEnable(true);
								if( l_have >= l_should )	{	l_num_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_Count_Weapon_Complete", l_have, l_should);	}
								else						{	l_num_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_Count_Weapon_UnComplete", l_have, l_should);	}
							}
							else if( l_trade.from_tradeitem_list[ii].m_Reward.Get_Item_MasterId() >= 0 )
							{
								// For example, holding 5 of an item that needs 3 shows the
								// complete text with 5 and 3.
								long l_have = LayoutParam_Reward.GetComUserCount(l_trade.from_tradeitem_list[ii].m_Reward.Get_Item_MasterId());
								long l_should = l_trade.from_tradeitem_list[ii].m_Reward.Get_Count();
								if( l_have >= l_should )	{	l_num_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_Count_Item_Complete", l_have, l_should);	}
								else						{	l_num_list[ii].SetTextFormat(true, "TextFormat_Trade_Limit_Count_Item_UnComplete", l_have, l_should);	}
							}
							else
							{
								l_num_list[ii].SetTextFormat(true, "---");
							}
						}
					}	break;

					case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:
					case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:
					case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:
					{
						m_Multi_LayoutAbsolute.SetEnable(false);
						m_Trade_LayoutAbsolute.SetEnable(false);
					}	break;
					
					default:
					{
						// Modes not listed also hide both bottom panels.
						m_Multi_LayoutAbsolute.SetEnable(false);
						m_Trade_LayoutAbsolute.SetEnable(false);
					}	break;
				}
				// The close button is shown in every mode. The team power slot appears only in the
				// multi-organize mode.
				m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
				if( m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi )
				{
					m_ConnectPoint_PowerValue_LayoutAbsolute.SetEnable(true);
				}
				else
				{
					m_ConnectPoint_PowerValue_LayoutAbsolute.SetEnable(false);
				}
				// The return button sub layout is shown on every full refresh.
				m_LayoutData_ReturnButton.SetDisp(true);
				if( m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi )
				{
					// One entry per team slot. Empty slots keep 0 in every stat, so they add
					// nothing to the team power.
					long[] l_list_attack = new long[m_LayoutData_WeaponAndChara_Multi.Length];					
					long[] l_list_defence = new long[l_list_attack.Length];					
					long[] l_list_hp = new long[l_list_attack.Length];					
					long[] l_list_recover = new long[l_list_attack.Length];
					long[] l_list_level = new long[l_list_attack.Length];
					long[] l_list_skill = new long[l_list_attack.Length];
					for(int ii=0; ii<l_list_attack.Length; ii++)
					{
						l_list_attack[ii] = 0;
						l_list_defence[ii] = 0;
						l_list_hp[ii] = 0;
						l_list_recover[ii] = 0;
						l_list_level[ii] = 0;
						l_list_skill[ii] = 0;
					}

					// The support value below is computed once and added to the team power as a
					// whole, not per slot.
					long l_support = 0;
					long l_support_hp = 0;
					long l_support_attack = 0;
					long l_support_defence = 0;
					long l_support_recover = 0;
					long l_support_human = 0;
					long l_support_dragon = 0;
					long l_support_beast = 0;
					long l_support_insect = 0;


					// The user's support totals are folded into one value that is added to the
					// team power.
					l_support_hp = ComUser.GetSupportData(ParamSupport.Type.Hp).m_Value;
					l_support_attack = ComUser.GetSupportData(ParamSupport.Type.Attack).m_Value;
					l_support_defence = ComUser.GetSupportData(ParamSupport.Type.Defence).m_Value;
					l_support_recover = ComUser.GetSupportData(ParamSupport.Type.Recover).m_Value;
					l_support_human = ComUser.GetSupportData(ParamSupport.Type.VsHuman).m_Value;
					l_support_dragon = ComUser.GetSupportData(ParamSupport.Type.VsDragon).m_Value;
					l_support_beast = ComUser.GetSupportData(ParamSupport.Type.VsBeast).m_Value;
					l_support_insect = ComUser.GetSupportData(ParamSupport.Type.VsInsect).m_Value;
					// The eight support totals are combined into one support power value.
					l_support = ParamWeapon.GetPowerValue_Support(l_support_hp, l_support_attack, l_support_defence, l_support_recover, l_support_human, l_support_dragon, l_support_beast, l_support_insect);

					
					// Slots are looked up by decide ID 0 to 3, the same way as for the slot views
					// above.
					for(int ii=0; ii<m_LayoutData_WeaponAndChara_Multi.Length; ii++)
					{
						int l_templatenum = ii;

						SelListTool.PanelDatas.PanelDataListItem l_decideitem = m_WorkData.m_PanelData.Find_DecideID(l_templatenum);
						if( l_decideitem != null )
						{
							LayoutParam_WeaponAndChara l_param = null;
							if( l_decideitem.m_WeaponPanel != null )
							{
								l_param = l_decideitem.m_WeaponPanel.m_Param_WAC;
							}
							else if( l_decideitem.m_CharaPanel != null )
							{
								l_param = l_decideitem.m_CharaPanel.m_Param_WAC;
							}
	
							// A slot counts only if it holds a weapon or a chara master ID of 0 or
							// more. Its power uses the base stats by weapon kind with no support
							// bonus, and the first three skills.
							if(l_param != null && (l_param.m_WeaponMasterId >= 0 || l_param.m_CharaMasterId >= 0))
							{
								l_list_attack[ii]	= ParamWeapon.CalcAttack_FacAndSupport(l_param.m_Weapon_Attack, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
								l_list_defence[ii]	= ParamWeapon.CalcDefence_FacAndSupport(l_param.m_Weapon_Defense, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
								l_list_hp[ii]		= ParamWeapon.CalcHp_FacAndSupport(l_param.m_Weapon_Hp, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
								l_list_recover[ii]	= ParamWeapon.CalcRecover_FacAndSupport(l_param.m_Weapon_Recover, (int)l_param.m_Weapon_Kind, false, false, -1, -1);
								// Level comes from the chara level field, and is used for weapon
								// panels too.
								l_list_level[ii]	= l_param.m_Chara_Level;
								// Only the first three skill IDs and levels are read, so each list
								// needs at least three entries.
								l_list_skill[ii]	= ParamWeapon.GetPowerValue_Skill(l_param.m_Weapon_SkillIdList[0], l_param.m_Weapon_SkillLevelList[0], l_param.m_Weapon_SkillIdList[1], l_param.m_Weapon_SkillLevelList[1], l_param.m_Weapon_SkillIdList[2], l_param.m_Weapon_SkillLevelList[2]);
							}
						}
					}

					// The team power comes from the six per-slot arrays plus the support value.
					m_LayoutData_PowerValue.SetDisp(true, ParamWeapon.GetPowerValue_Team(l_list_attack, l_list_defence, l_list_hp, l_list_recover, l_list_level, l_list_skill, l_support));
				}
				else
				{
					// Outside multi-organize mode the power display is hidden and given 0.
					m_LayoutData_PowerValue.SetDisp(false, 0L);
				}

				// Resource counters appear only in trade mode, where they show with their
				// animation. In every other mode their connect points and displays are turned off.
				if( m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade )
				{
					m_ConnectPoint_MagicStoneCount.SetEnable(true);
					m_ConnectPoint_GoldCount.SetEnable(true);
					m_ConnectPoint_MaterialCount.SetEnable(true);

					m_LayoutData_MagicStoneCount.SetDisp(true, LayoutDataResourceCount.IconType.Ryu, false);
					// The counters are shown without direct mode and then switched to animation
					// mode.
					m_LayoutData_MagicStoneCount.SetDisp_AnimetionMode(true);
					m_LayoutData_GoldCount.SetDisp(true, LayoutDataResourceCount.IconType.Gold, false);
					m_LayoutData_GoldCount.SetDisp_AnimetionMode(true);
					m_LayoutData_MaterialCount.SetDisp(true, LayoutDataResourceCount.IconType.Material, false);
					m_LayoutData_MaterialCount.SetDisp_AnimetionMode(true);
				}
				else
				{
					m_ConnectPoint_MagicStoneCount.SetEnable(false);
					m_ConnectPoint_GoldCount.SetEnable(false);
					m_ConnectPoint_MaterialCount.SetEnable(false);
					// Hidden counters are also set back to non-direct mode.
					m_LayoutData_MagicStoneCount.SetDisp(false, LayoutDataResourceCount.IconType.Ryu, false);
					m_LayoutData_GoldCount.SetDisp(false, LayoutDataResourceCount.IconType.Gold, false);
					m_LayoutData_MaterialCount.SetDisp(false, LayoutDataResourceCount.IconType.Material, false);
				}
			}
		}
		else
		{
		}
    }
    
	private void cbButtonSearchWindowOpen()
	{
		// Only forwards the request; the sort type returns later through a new SetDisp call.
		m_CallBack.Req_SortWindow();
	}
    
	/// <summary>
	/// Moves the panel state to the next of 0 and 1, wrapping at 2. Every mode accepts both states,
	/// so the loop ends after the first step. Pooled weapon and chara items are then redrawn in the
	/// new state.
	/// </summary>
	private void cbButtonChangeState()
	{
		for(int ii=0; ii<2; ii++)
		{
			// For example, state 1 becomes 2, wraps to 0, and the loop ends because state 0 is
			// accepted.
			m_WorkData.m_PanelState ++;
			if(m_WorkData.m_PanelState >= 2)
			{
				m_WorkData.m_PanelState = 0;
			}
		
			bool l_flag = false;
			switch( m_WorkData.m_ModeType )
			{
				case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result:
				{
					switch(m_WorkData.m_PanelState)
					{
						case 0:	l_flag = true;	break;
						case 1:	l_flag = true;	break;
					}
				}	break;
				
				case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect:
				{
					switch(m_WorkData.m_PanelState)
					{
						case 0:	l_flag = true;	break;
						case 1:	l_flag = true;	break;
					}
				}	break;
				
				case SelListTool.SelListWindowParamSet.ModeType.Read_Comand_Organize:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Once:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Organize_Multi:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Expedition:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade:
				case SelListTool.SelListWindowParamSet.ModeType.Read_SelectMenu_Gacha_Stamp:
				case SelListTool.SelListWindowParamSet.ModeType.Read_Chara_Expedition:
				{
					switch(m_WorkData.m_PanelState)
					{
						case 0:	l_flag = true;	break;
						case 1:	l_flag = true;	break;
					}
				}	break;

				default:
				{
					switch(m_WorkData.m_PanelState)
					{
						case 0:	l_flag = true;	break;
						case 1:	l_flag = true;	break;
					}
				}	break;
			}
			
			if( l_flag )
			{
				break;
			}
		}
		
		// Only weapon and chara items are redrawn. Command and reward items keep their current
		// look.
		for(int ii=0; ii<m_LayoutData_SelectListItemWeaponSet.Length; ii++)
		{
			m_LayoutData_SelectListItemWeaponSet[ii].SetDisp_StateChange();
		}
		
		for(int ii=0; ii<m_LayoutData_SelectListItemCharaSet.Length; ii++)
		{
			m_LayoutData_SelectListItemCharaSet[ii].SetDisp_StateChange();
		}
	}
    
	private void cbButtonWeaponMaxUp()
	{
		// Only forwards the request to the callback.
		m_CallBack.Req_WeaponMaxUp();
	}

	/// <summary>
	/// Marks the selection as changed, which the decide button needs, and refreshes fully while
	/// keeping the scroll position.
	/// </summary>
	public void cbButtonListItem()
	{
		m_ChangeFlag = true;
		// Uses the stored sort type and a full refresh without reset, so the scroll position stays
		// where it is.
		SetDisp(true, m_Sort_SortType, false, false);
	}

	/// <summary>
	/// Same as a list-item change, but resets the list because the filtered set of panels has
	/// changed.
	/// </summary>
	public void cbButtonFilterString()
	{
		m_ChangeFlag = true;
        // The reset flag is passed to the scroll view's sort request on this full refresh.
        SetDisp(true, m_Sort_SortType, false, true);
	}
    
	private void cbButtonMultiDecide()
	{
		// The multi, trade and pickup decide buttons all send the same decide request.
		m_CallBack.Req_Decide();
	}
    
	private void cbButtonTradeDecide()
	{
		m_CallBack.Req_Decide();
	}
    
	private void cbButtonSelectPickupDecide()
	{
		m_CallBack.Req_Decide();
	}
    
	private void cbButtonSell()
	{
		// Only forwards the request; the sell button is active only while something is selected.
		m_CallBack.Req_Sell();
	}
    
	/// <summary>
	/// Clears every decide ID to -1, rebuilds the decide list, then refreshes through the list-item
	/// path, which also sets the change flag.
	/// </summary>
	private void cbButtonMultiClear()
	{
		for(int ii=0; ii<m_WorkData.m_PanelData.m_PanelDataList.Count; ii++)
		{
			m_WorkData.m_PanelData.m_PanelDataList[ii].m_DecideID = -1;
		}
		// The decide list is rebuilt after every ID is cleared, so the refresh below sees no
		// selection.
		m_WorkData.CreateDecideList();

		cbButtonListItem();
	}
    
	private void cbButtonTradeClear()
	{
		// Same as the multi clear: all decide IDs go back to -1 and the list refreshes.
		for(int ii=0; ii<m_WorkData.m_PanelData.m_PanelDataList.Count; ii++)
		{
			m_WorkData.m_PanelData.m_PanelDataList[ii].m_DecideID = -1;
		}
		m_WorkData.CreateDecideList();

		cbButtonListItem();
	}
    
	private void cbButtonSelectPickupClear()
	{
		// Same clear as the multi and trade buttons.
		for (int ii = 0; ii < m_WorkData.m_PanelData.m_PanelDataList.Count; ii++)
		{
			m_WorkData.m_PanelData.m_PanelDataList[ii].m_DecideID = -1;
		}
		m_WorkData.CreateDecideList();

		cbButtonListItem();
	}

    /// <summary>
    /// Gives each panel bound in the last rebuild the first free decide ID in the range its mode
    /// allows. Panels that are off view or filtered out are skipped.
    /// </summary>
    private void cbButtonAllSelect()
    {
        for (int ii = 0; ii < m_WorkData.m_PanelData.m_PanelDataList.Count; ii++)
        {
            // Stays -1 for panels that are not attached or do not qualify, and such panels are
            // left unchanged.
            int l_search_firstrange = -1;
            if (m_WorkData.m_PanelData.m_PanelDataList[ii].m_ScrollListAttach == true)
            {
                if(m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Trade)
                {
					// In trade mode only weapons that are unlocked and not used in organize,
					// expedition or support qualify. Their free ID is searched within the block
					// for the requirement they match.
					if (m_WorkData.m_PanelData.m_PanelDataList[ii].Get_LockFlag() == false &&
						m_WorkData.m_PanelData.m_PanelDataList[ii].m_OrganizeValue < 0 &&
						m_WorkData.m_PanelData.m_PanelDataList[ii].m_ExpeditionValue < 0 &&
						m_WorkData.m_PanelData.m_PanelDataList[ii].m_SupportValue < 0)
					{
						long[] l_list_have_dec = null;
						long[] l_list_have_sel = null;
						// Recomputed for each panel, so the counts include IDs handed out earlier
						// in this loop.
						m_WorkData.TradeMode_CalcSelectPointList(out l_list_have_dec, out l_list_have_sel);
						// Reads the weapon panel directly, so attached panels in trade mode are
						// expected to be weapon panels.
						LayoutParam_WeaponAndChara l_param = m_WorkData.m_PanelData.m_PanelDataList[ii].m_WeaponPanel.m_Param_WAC;
						// Returns the index of the requirement this weapon still fits, or a
						// negative value when none fits.
						int l_list_index = m_WorkData.m_TradeMode_WorkData.Weapon_LimitCheck(l_param, l_list_have_dec, l_list_have_sel, m_WorkData.m_TradeMode_ListIndex);
						if (l_list_index >= 0)
						{
							// Each requirement owns a block of MaxDecide IDs. For example,
							// requirement 2 with a maximum of 5 searches IDs 10 to 14.
							l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi((int)(l_list_index * m_WorkData.m_TradeMode_MaxDecide), (int)m_WorkData.m_TradeMode_MaxDecide);
						}
					}
				}
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Weapon_Gacha_Result)
                {
					if (m_WorkData.m_PanelData.m_PanelDataList[ii].Get_LockFlag() == false)
					{
						// Gacha results take only unlocked, non-rare weapons.
						if (m_WorkData.m_PanelData.m_PanelDataList[ii].m_WeaponPanel != null && m_WorkData.m_PanelData.m_PanelDataList[ii].Get_IsRareWeapon() == false)
						{
							// Gacha results search one block starting at 0 whose size is the gacha
							// maximum.
							l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_GachaResultMode_MaxDecide);
						}
					}
				}
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Support_Hp)
                {
                    // Every support mode searches the same range, from 0 up to the support
                    // maximum.
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
                }
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Support_Attack)
                {
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
                }
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Support_Defence)
                {
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
                }
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Support_Recover)
                {
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
                }
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsHuman)
                {
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
                }
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsDragon)
                {
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
                }
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsBeast)
                {
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
                }
                else if (m_WorkData.m_ModeType == SelListTool.SelListWindowParamSet.ModeType.Read_Support_VsInsect)
                {
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
                }
                else
                {
                    // Other modes search IDs 0 to 3, which match the four team slots.
                    l_search_firstrange = m_WorkData.Find_FreeDecideID_Multi(0, 4);
                }
            }
            // A negative result means no free ID was found, so the panel's current decide ID is
            // kept.
            if (l_search_firstrange >= 0)
            {
                m_WorkData.m_PanelData.m_PanelDataList[ii].m_DecideID = l_search_firstrange;
                // The decide list is rebuilt after each assignment so the next panel's search sees
                // the ID just taken.
                m_WorkData.CreateDecideList();
            }
        }
        // Refreshes through the list-item path, which also sets the change flag for the decide
        // button.
        cbButtonListItem();
    }

}
