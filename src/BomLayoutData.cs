
/// <summary>
/// Three panels each drive their own LayoutScreen through the same cycle. The constructor sets the
/// layer, callback and collector. InitStart loads the layout and creates the child views. ContMain,
/// run each frame, closes the init or disable state once no animation is running. SetFinish
/// releases the screen and the views. BombDoraLayoutDataCatalogItem shows one m_CatalogList entry
/// as a list row and reports a tap through Req_Product. BombDoraLayoutDataCreateDialog shows an
/// entry with decide and cancel buttons. BombDoraLayoutDataCreateDialogRoot builds that dialog as a
/// sub layout and plays its open and close animation.
/// </summary>
public class BombDoraLayoutDataCatalogItem : IComDispLayoutDataInterface
{
	public const string		s_MyClassName = "BombDoraLayoutDataCatalogItem";

	// インターフェイス.
	//-----------------------------------
	// IComDispLayoutDataInterface.
	private LayoutScreen					m_LayoutScreen;

	/// <summary>
	/// Receives Req_Product with the bound m_CatalogList index when the row's button is tapped.
	/// </summary>
	private IBombDoraLayoutDataCatalogItem	m_CallBack;

	// その他.
	//-----------------------------------
	private BombDoraTool.BombDoraWorkData	m_WorkData;

	//-----------------------------------
	// 作成ページ.

	private BombDoraLayoutDataView			m_Parent;
	/// <summary>
	/// Slot number handed in by the parent view, fixed for this object's life. It only feeds the
	/// button name built in InitStart, so slot 3 gives a button named "LISTITEM_3" and rows stay
	/// distinguishable.
	/// </summary>
	private int							m_ParentIndex	= -1;

	// リストの中になるデータ.
	private int							m_Data_ListIndex	= -1;

	//-----------------------------------

	// リソース.
	private LayoutAbsolute				m_Root_LayoutAbsolute;
	/// <summary>
	/// The view fields below are created in InitStart and filled from one catalog entry in
	/// SetDisp_Item. They stay null between the constructor and InitStart.
	/// </summary>
	private LayoutTextView				m_Count_LayoutTextView;
	private LayoutTextView				m_Detail_LayoutTextView;
	private LayoutTextView				m_Time_LayoutTextView;
	private LayoutTextView				m_Material_LayoutTextView;
	/// <summary>
	/// The row's only tappable part. It is gray-locked by the collector event and switched active
	/// or inactive by the level check in SetDisp_Item.
	/// </summary>
	private LayoutImageButton			m_ListItem_LayoutImageButton;
	private LayoutTextView				m_LockLevel_LayoutTextView;

	/// <summary>
	/// Starts with the IMAGE_ID_BOM_ICO_051_PACK sprite. SetDisp_Item swaps its images 0 to 2 for
	/// the bound entry's texture.
	/// </summary>
	private LayoutSwfView				m_Icon_LayoutSwfView;
	private LayoutImageNumber			m_Level_LayoutImageNumber;

	//-----------------------------------
	public BombDoraLayoutDataCatalogItem(
		BombDoraTool.BombDoraWorkData		a_workdata,
		BombDoraLayoutDataView				a_parent,
		int									a_index,
		IBombDoraLayoutDataCatalogItem		a_callback,
		Render2DManager.eLayer				a_layer,
		LayoutItemCollector					a_layoutitemcollector,
		Layout2TouchManager					a_touchmanager
		)
	{
		m_WorkData		= a_workdata;
		m_Parent		= a_parent;
		m_ParentIndex	= a_index;
		// Runs before m_LayoutScreen exists, which works because InitSetFinishClear touches only
		// the view fields and the data index, never the screen.
		InitSetFinishClear();

		// The screen is named after the runtime type's full name, so each of the three classes
		// gets its own screen name.
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		m_CallBack = a_callback;

		// Hooked up last, after the callback is stored, so collector events reach
		// CollectorEventCallBack from here on.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	//-----------------------------------
	private void InitSetFinishClear(
	)
	{
		// -1 marks "no entry bound"; SetDisp_Item sets a real index on show and puts -1 back on
		// hide.
		m_Data_ListIndex = -1;

		// Each view field is passed by ref so the helper can act on the field itself. Because
		// InitStart calls this first too, running InitStart again drops the views of the earlier
		// run before new ones are made.
		InstanceDeleter.SetFinish(ref m_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Count_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Detail_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Time_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Material_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_LockLevel_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Icon_LayoutSwfView);
		InstanceDeleter.SetFinish(ref m_Level_LayoutImageNumber);
	}
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	//----------------------------------
	// BaseLayoutとは違うので特殊なSetFinish()
	// こちらのSetFinish()はコレクターのメモリー解放をすっ飛ばさないようするため.
	public void SetFinish()
	{
		// The screen is finished first, and only then are the view fields released.
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
	public int GetParentIndex()
	{
		return m_ParentIndex;
	}
	//-----------------------------------
	public void InitStart(
	)
	{
		// Clears views left from any earlier InitStart before the layout is loaded again.
		InitSetFinishClear();

		// ロード(同期で作られるものはロードもする).
		m_LayoutScreen.InitStart(
  "bom_list_panel_layout", 
  new string[]{"bom_pack"}, 
  new string[]{"bom_pack_uvlist"}, 
  LayoutScreen.GuiType.Off
);
		{
			m_LayoutScreen.AddScrollSubLayout
			(
				null,
				null,
				null,
				null,
				null,
				LayoutScreen.GuiType.Off
				, -1
			);
		}

		// GUIActor作成(同期で作られるものは作成もする).
		// アブソリュート.
		{
// The root and the text views hang under the "bom_list" node; the root absolute is the part that
// SetDisp_Item grays out for locked entries.
m_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "bom_list", true);
m_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "bom_list", "tx_bom_count", true);
m_Detail_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "bom_list", "tx_bom_dtl", true);
m_Time_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "bom_list", "tx_bom_cost_time", true);
m_Material_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "bom_list", "tx_bom_cost_mtrl", true);
// The button name gets the parent slot number so every row's button is unique. A tap plays the YES
// sound and runs cbButtonListItem.
m_ListItem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_bom_dummy", "btn", true, cbButtonListItem, new CallBackSoundData(ComSound.eSeList.YES), "LISTITEM_" + m_ParentIndex.ToString());
			m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();
// Unlike the other text views this one has no parent node; it shows either the lock message or
// "---".
m_LockLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_lock", true);
		}

		// The cap image isn't kept in a field, so nothing in this class changes it after creation.
		m_LayoutScreen.CreateLayoutImageView(null, null, "bom_icon", "parts_bom_cap", false);
		// Created with a default sprite, and set to loop label 0 and play, so the icon animates
		// even before an entry's texture replaces its images.
		m_Icon_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, "bom_icon", "bom_dra", "BOM_DRA", true, typeof(nsBOM.bom_anm_data.eBOM_ANM_DATA), nsBOM.bom_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_BOM_ICO_051_PACK);
		m_Icon_LayoutSwfView.SetLabel_Loop(0, 0);
		m_Icon_LayoutSwfView.Play_Loop();
		// Draws the entry's m_SkillLevel with the two fig images and the "common_unit_fig_x" UV
		// data.
		m_Level_LayoutImageNumber = m_LayoutScreen.CreateLayoutImageNumber(null, null, "bom_lv", new string[]{"common_unit_fig_1", "common_unit_fig_2"}, StaticTexturePackage.GetLayoutUvTextureData("common_unit_fig_x"), true);
	}
	public bool IsInitNow(
	)
	{
		// Polled after InitStart until it returns false, before the row is shown.
		return m_LayoutScreen.IsInitNow();
	}
	//-----------------------------------
	public void DisableStart(
		bool	a_fadeout,
		int		a_delay_count
	)
	{
		// Starts hiding with optional fade and delay; ContMain ends the DisableNow state once the
		// animation stops.
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	public bool IsDisableNow(
	)
	{
		return m_LayoutScreen.IsDisableNow();
	}
	//-----------------------------------
	public void ContGuiMain(
	)
	{
		m_LayoutScreen.ContGuiMain();
	}
	//-----------------------------------
	public void ContMain(
		bool	a_uic_flag		// UICがタップされた.
	)
	{
		// GUI処理用.
		bool	uic_flag	= a_uic_flag;

		// Filled by GetContMainState through ref and tells whether a screen animation is still
		// running.
		bool	anime_now	= false;

		// InitNow and DisableNow end only on a frame with no running animation, so a fade finishes
		// before the state moves on. DispNow and any other state need nothing here.
		switch(m_LayoutScreen.GetContMainState(ref anime_now))
		{
			case LayoutScreen.ContMainState.InitNow:
				if(anime_now == false)
				{
					m_LayoutScreen.SetContMainState_EndInit();
				}
				break;

			case LayoutScreen.ContMainState.DisableNow:
				if(anime_now == false)
				{
					m_LayoutScreen.SetContMainState_EndDisable();
				}
				break;

			case LayoutScreen.ContMainState.DispNow:
				break;
		}

		// Runs every frame whatever the state, after any state change above.
		m_LayoutScreen.ContMain(uic_flag, true);
	}
	//-----------------------------------
	public bool CollectorEventCallBack(
		string	a_eventname,
		long	a_value
	)
	{
		// Only this event name is handled, by exact string match. A value above zero turns gray
		// lock on, so 1 locks and 0 or a negative value unlocks.
		if(a_eventname == "GetCommand_01_01_670_A_GrayLock")
		{
			if(a_value > 0)
			{
				m_ListItem_LayoutImageButton.SetGrayLockMode(true);
			}
			else
			{
				m_ListItem_LayoutImageButton.SetGrayLockMode(false);
			}
		}
		// True is returned for every event name, handled or not.
		return true;
	}
	//-----------------------------------
	public void	SetLayer(
		Render2DManager.eLayer		a_layer
	)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}
	//-----------------------------------
	public void	SetDisp_Item(
		bool		a_disp,
		int			a_data_listindex
	)
	{
		// 自分を表示.
		if(a_disp == false)
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			// The result of SetDisp() has no effect; both branches are empty.
			if(m_LayoutScreen.SetDisp() == false)
			{
			}
			else
			{
			}
		}

		// 表示.
		if(a_disp == true)
		{
			// データインデックスのセット.
			m_Data_ListIndex = a_data_listindex;

			// 表示データ取得.
			BombDoraTool.CatalogItem	disp_data = m_WorkData.m_CatalogList[m_Data_ListIndex];

			// 表示.
			m_Level_LayoutImageNumber.SetNumber(disp_data.m_SkillLevel);

			// Entry is locked when its skill level is above m_Fac_Level. For example, level 5 with
			// m_Fac_Level 3 is grayed and its button made inactive with the lock message showing
			// 5, while level 3 with m_Fac_Level 3 shows normally.
			if(disp_data.m_SkillLevel > m_WorkData.m_Fac_Level)
			{
				m_Root_LayoutAbsolute.SetEnable(true);
				m_Root_LayoutAbsolute.SetColor("GRAY");
				// The third argument is false here and true in the unlocked branch, which is the
				// only difference in the button's state between locked and unlocked rows.
				m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
				m_LockLevel_LayoutTextView.SetTextFormat(true, "TextFormat_BombDora_LockMessage", disp_data.m_SkillLevel);
			}
			else
			{
				m_Root_LayoutAbsolute.SetEnable(true);
				m_Root_LayoutAbsolute.SetColor(null);
				m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
				m_LockLevel_LayoutTextView.SetTextFormat(true, "---");
			}

			// These four texts are filled the same way for locked and unlocked entries.
			m_Count_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax", disp_data.m_Count, disp_data.m_CountMax);
			m_Detail_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BombDoraInfoText", disp_data.m_InfoText);
			m_Time_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UseTime_Min", disp_data.m_CreateTime);
			m_Material_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_MaterialCount", disp_data.m_UseMaterial);
			
			// Enabled before the lookup, so if the texture package is missing the icon stays on
			// with whatever images it last had.
			m_Icon_LayoutSwfView.SetEnable(true);

			LayoutRawTextureData	texturedata	= StaticTexturePackage.GetLayoutTextureData("image_id_bom_ico_xxx_pack");
			if(texturedata != null)
			{
				// The key is the item id padded to at least three digits: 7 gives "007", 51 gives
				// "051", and 1234 stays "1234".
				LayoutRawTextureData.Item	item_texturedata	= texturedata.GetItem(((int)disp_data.m_ItemId).ToString("d3"));
				if(item_texturedata != null)
				{
					m_Icon_LayoutSwfView.SetEnable(true);
					// The same texture goes into image slots 0, 1 and 2 so every frame of the
					// looping animation shows this entry.
					m_Icon_LayoutSwfView.ReplaceImage(item_texturedata.tex, 0);
					m_Icon_LayoutSwfView.ReplaceImage(item_texturedata.tex, 1);
					m_Icon_LayoutSwfView.ReplaceImage(item_texturedata.tex, 2);
				}
				else
				{
					// With no texture for this item id the icon is hidden rather than showing the
					// previous entry's image.
					m_Icon_LayoutSwfView.SetEnable(false);
				}
			}
		}
		// 非表示.
		else
		{
			// Hiding unbinds the entry and turns the button fully off, so this row can be rebound
			// to another index later.
			m_Data_ListIndex = -1;
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
		}
	}

	//======================================================================
	//======================================================================
	private void cbButtonListItem()
	{
		// Passes the currently bound index, which is -1 if the row was hidden.
		m_CallBack.Req_Product(m_Data_ListIndex);
	}
}

//**********************************************************************
//**********************************************************************
public class BombDoraLayoutDataCreateDialog : IComDispLayoutDataInterface
{
	/// <summary>
	/// Used as the name this screen is registered under with the layout item collector in
	/// InitStart.
	/// </summary>
	public const string		s_MyClassName = "BombDoraLayoutDataCreateDialog";

	// インターフェイス.
	//-----------------------------------
	// IComDispLayoutDataInterface.
	private LayoutScreen					m_LayoutScreen;

	/// <summary>
	/// Receives Req_CreateDecide or Req_CreateCancel from the two buttons.
	/// </summary>
	private IBombDoraLayoutDataCreateDialog		m_CallBack;

	// その他.
	//-----------------------------------
	private BombDoraTool.BombDoraWorkData	m_WorkData;

	//-----------------------------------
	// リソース.
	private LayoutImageButton	m_Decide_LayoutImageButton;
	private LayoutImageButton	m_Cancel_LayoutImageButton;
	private LayoutSwfView		m_Icon_LayoutSwfView;
	private LayoutTextView		m_Material_Label_LayoutTextView;
	private LayoutTextView		m_Material_Value_LayoutTextView;
	private LayoutTextView		m_Count_Label_LayoutTextView;
	private LayoutTextView		m_Count_Value_LayoutTextView;
	private LayoutTextView		m_Time_Label_LayoutTextView;
	private LayoutTextView		m_Time_Value_LayoutTextView;
	private LayoutTextView		m_Detail_LayoutTextView;
	private LayoutTextView		m_Name_LayoutTextView;

	//-----------------------------------
	public BombDoraLayoutDataCreateDialog(
		BombDoraTool.BombDoraWorkData		a_workdata,
		IBombDoraLayoutDataCreateDialog		a_callback,
		Render2DManager.eLayer				a_layer,
		LayoutItemCollector					a_layoutitemcollector,
		Layout2TouchManager					a_touchmanager
		)
	{
		m_WorkData		= a_workdata;
		// Safe before the screen exists because the clear only releases view fields.
		InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		m_CallBack = a_callback;

		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	//-----------------------------------
	private void InitSetFinishClear(
	)
	{
		// Shared by the constructor, InitStart and SetFinish, so a repeated InitStart drops the
		// old views first.
		InstanceDeleter.SetFinish(ref m_Decide_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Cancel_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Icon_LayoutSwfView);
		InstanceDeleter.SetFinish(ref m_Material_Label_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Material_Value_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Count_Label_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Count_Value_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Time_Label_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Time_Value_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Detail_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Name_LayoutTextView);
	}
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	//----------------------------------
	// BaseLayoutとは違うので特殊なSetFinish()
	// こちらのSetFinish()はコレクターのメモリー解放をすっ飛ばさないようするため.
	public void SetFinish()
	{
		// The screen is finished before the view fields are released.
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
	//-----------------------------------
	public void InitStart(
	)
	{
		InitSetFinishClear();

		// ロード(同期で作られるものはロードもする).
		m_LayoutScreen.InitStart(
  "win_alart_bom_layout", 
  new string[]{"win_alart_pack"}, 
  new string[]{"win_alart_pack_uvlist"}, 
  LayoutScreen.GuiType.Off
);

		// GUIActor作成(同期で作られるものは作成もする).
		// アブソリュート.
		{
			// Registered with the collector before any view is created.
			m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

// Both buttons play the NO sound; their names "DECIDE" and "CANCEL" are fixed, as only one dialog
// exists per root.
m_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_bom_start", "btn", true, cbButtonDecide, new CallBackSoundData(ComSound.eSeList.NO), "DECIDE");
m_Cancel_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_cancel", "btn", true, cbButtonCancel, new CallBackSoundData(ComSound.eSeList.NO), "CANCEL");

			// The icon starts on the default sprite with a looping animation; SetDisp swaps in the
			// chosen entry's texture.
			m_Icon_LayoutSwfView		= m_LayoutScreen.CreateLayoutSwfView(null, null, null, "bom_dra", "BOM_DRA", true, typeof(nsBOM.bom_anm_data.eBOM_ANM_DATA), nsBOM.bom_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_BOM_ICO_051_PACK);
			m_Icon_LayoutSwfView.SetLabel_Loop(0, 0);
			m_Icon_LayoutSwfView.Play_Loop();

			// Label and value text views come in pairs. Labels get fixed text in SetDisp, and
			// values get numbers from the chosen entry.
			m_Material_Label_LayoutTextView	= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_mtrl_hd", true);
			m_Material_Value_LayoutTextView	= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_mtrl", true);
			m_Count_Label_LayoutTextView	= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_count_hd", true);
			m_Count_Value_LayoutTextView	= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_count", true);
			m_Time_Label_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_time_hd", true);
			m_Time_Value_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_time", true);
			m_Detail_LayoutTextView			= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_dtl", true);
			m_Name_LayoutTextView			= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_bom_name", true);
		}
	}
	public bool IsInitNow(
	)
	{
		return m_LayoutScreen.IsInitNow();
	}
	//-----------------------------------
	public void DisableStart(
		bool	a_fadeout,
		int		a_delay_count
	)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	public bool IsDisableNow(
	)
	{
		return m_LayoutScreen.IsDisableNow();
	}
	//-----------------------------------
	public void ContGuiMain(
	)
	{
		m_LayoutScreen.ContGuiMain();
	}
	//-----------------------------------
	public void ContMain(
		bool	a_uic_flag		// UICがタップされた.
	)
	{
		// GUI処理用.
		bool	uic_flag	= a_uic_flag;

		bool	anime_now	= false;

		// Same state handling as the list row: init and disable states end only when no animation
		// is running.
		switch(m_LayoutScreen.GetContMainState(ref anime_now))
		{
			case LayoutScreen.ContMainState.InitNow:
				if(anime_now == false)
				{
					m_LayoutScreen.SetContMainState_EndInit();
				}
				break;

			case LayoutScreen.ContMainState.DisableNow:
				if(anime_now == false)
				{
					m_LayoutScreen.SetContMainState_EndDisable();
				}
				break;

			case LayoutScreen.ContMainState.DispNow:
				break;
		}

		m_LayoutScreen.ContMain(uic_flag, true);
	}
	//-----------------------------------
	public bool CollectorEventCallBack(
		string	a_eventname,
		long	a_value
	)
	{
		// No collector event is handled; true is returned for every name.
		return true;
	}
	//-----------------------------------
	//-----------------------------------
	public void	SetLayer(
		Render2DManager.eLayer		a_layer
	)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}
	//-----------------------------------
	public void	SetDisp(
		bool		a_disp,
		int			a_data_listindex
	)
	{
		// 自分を表示.
		if(a_disp == false)
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			// The result of SetDisp() changes nothing; both branches are empty.
			if(m_LayoutScreen.SetDisp() == false)
			{
			}
			else
			{
			}
		}

		// 表示.
		if(a_disp == true)
		{
			// Showing the dialog makes both buttons fully active before the entry data is read.
			m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			m_Cancel_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);

			// 表示データ取得.
			BombDoraTool.CatalogItem	disp_data = m_WorkData.m_CatalogList[a_data_listindex];

			// 表示.
			m_Icon_LayoutSwfView.SetEnable(true);

			// Same icon rule as the list row: the key is the item id padded to three digits, and a
			// missing item texture hides the icon.
			LayoutRawTextureData	texturedata	= StaticTexturePackage.GetLayoutTextureData("image_id_bom_ico_xxx_pack");
			if(texturedata != null)
			{
				LayoutRawTextureData.Item	item_texturedata	= texturedata.GetItem(((int)disp_data.m_ItemId).ToString("d3"));
				if(item_texturedata != null)
				{
					m_Icon_LayoutSwfView.SetEnable(true);
					m_Icon_LayoutSwfView.ReplaceImage(item_texturedata.tex, 0);
					m_Icon_LayoutSwfView.ReplaceImage(item_texturedata.tex, 1);
					m_Icon_LayoutSwfView.ReplaceImage(item_texturedata.tex, 2);
				}
				else
				{
					m_Icon_LayoutSwfView.SetEnable(false);
				}
			}

			// Label views take a format with no values; the value views take the entry's fields.
			m_Material_Label_LayoutTextView.SetTextFormat(true, "TextFormat_BombDora_MaterialLabel");
			m_Material_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_MaterialCount", disp_data.m_UseMaterial);
			m_Count_Label_LayoutTextView.SetTextFormat(true, "TextFormat_BombDora_CountLabel");
			m_Count_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax", disp_data.m_Count, disp_data.m_CountMax);
			m_Time_Label_LayoutTextView.SetTextFormat(true, "TextFormat_BombDora_TimeLabel");
			m_Time_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UseTime_Min", disp_data.m_CreateTime);
			m_Detail_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BombDoraInfoText", disp_data.m_InfoText);
			// The name is shown only in this dialog, not in the list row.
			m_Name_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BombDoraName", disp_data.m_Name);
		}
		// 非表示.
		else
		{
			// Hiding switches off only the first flag and keeps the other two true, unlike the
			// list row, which clears all three.
			m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, true, true, null);
			m_Cancel_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, true, true, null);
		}
	}

	//======================================================================
	//======================================================================
	private void cbButtonDecide()
	{
		// The button callbacks carry no index; the receiver must already know which entry the
		// dialog was opened for.
		m_CallBack.Req_CreateDecide();
	}
	private void cbButtonCancel()
	{
		m_CallBack.Req_CreateCancel();
	}
}

//**********************************************************************
//**********************************************************************
public class BombDoraLayoutDataCreateDialogRoot : IComDispLayoutDataInterface
{
	/// <summary>
	/// Used as the name this root screen is registered under with the layout item collector in
	/// InitStart.
	/// </summary>
	public const string		s_MyClassName = "BombDoraLayoutDataCreateDialogRoot";

	// インターフェイス.
	//-----------------------------------
	// IComDispLayoutDataInterface.
	private LayoutScreen					m_LayoutScreen;

	/// <summary>
	/// The callback is stored here; the same object is also handed to the inner dialog in the
	/// constructor.
	/// </summary>
	private IBombDoraLayoutDataCreateDialogRoot		m_CallBack;

	// その他.
	//-----------------------------------
	private BombDoraTool.BombDoraWorkData	m_WorkData;

	//-----------------------------------
	// 外部結合.

	// 各ページ(依存度が高いのでハードコードでつなげる).
	private BombDoraLayoutDataCreateDialog			m_LayoutData_Window;

	// リソース.
	private LayoutAbsolute		m_ConnectPoint_Base_LayoutAbsolute;

	//-----------------------------------
	public BombDoraLayoutDataCreateDialogRoot(
		BombDoraTool.BombDoraWorkData		a_workdata,
		IBombDoraLayoutDataCreateDialogRoot	a_callback,
		Render2DManager.eLayer				a_layer,
		LayoutItemCollector					a_layoutitemcollector,
		Layout2TouchManager					a_touchmanager
		)
	{
		m_WorkData		= a_workdata;
		// Runs before the screen exists; it touches only the connect point field.
		InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		m_CallBack = a_callback;

		// 各ページはBaseLayoutDataの機能を使うので.

		// 開放したくてもしない可能性もあるのでdeletedが無用心.
		m_LayoutData_Window			= null;

		// The dialog is built here rather than in InitStart and gets the root's callback, so its
		// decide and cancel requests go to the same receiver.
		m_LayoutData_Window			= new BombDoraLayoutDataCreateDialog(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		// Attached under "info_main_anm", the same node InitStart later creates as
		// m_ConnectPoint_Base_LayoutAbsolute.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_Window, null, null, "info_main_anm");

		// Collector hookup comes after the sub layout is attached.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	//-----------------------------------
	private void InitSetFinishClear(
	)
	{
		// Only the connect point is released here; the dialog stays referenced in
		// m_LayoutData_Window.
		InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
	}
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	//----------------------------------
	// BaseLayoutとは違うので特殊なSetFinish()
	// こちらのSetFinish()はコレクターのメモリー解放をすっ飛ばさないようするため.
	public void SetFinish()
	{
		// The root screen is finished first, and then the connect point is released.
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	//----------------------------------
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
	//-----------------------------------
	public void InitStart(
	)
	{
		// Clears a connect point left from an earlier InitStart before loading.
		InitSetFinishClear();

		// ロード(同期で作られるものはロードもする).
		m_LayoutScreen.InitStart(
			"info_anm_off_layout", 
			new string[]{"info_pack"}, 
			new string[]{"info_pack_uvlist"}, 
			LayoutScreen.GuiType.Off
			);
		{
			m_LayoutScreen.AddScrollSubLayout
			(
				null,
				null,
				null,
				null,
				null,
				LayoutScreen.GuiType.Off
				, -1
			);
		}

		// ロードが終わってからのクラス生成.
		m_LayoutScreen.CreateOpenCloseAnime("info_anm_on_layout", "info_anm_off_layout", null, null);

		// GUIActor作成(同期で作られるものは作成もする).
		// アブソリュート.
		{
			// Registration comes before creating the connect point, which is then used as the
			// dialog's attach node.
			m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);
			m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "info_main_anm", true);
		}

		return;
	}
	public bool IsInitNow(
	)
	{
		return m_LayoutScreen.IsInitNow();
	}
	//-----------------------------------
	public void DisableStart(
		bool	a_fadeout,
		int		a_delay_count
	)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	public bool IsDisableNow(
	)
	{
		return m_LayoutScreen.IsDisableNow();
	}
	//-----------------------------------
	public void ContGuiMain(
	)
	{
		m_LayoutScreen.ContGuiMain();
	}
	//-----------------------------------
	public void ContMain(
		bool	a_uic_flag		// UICがタップされた.
	)
	{
		// GUI処理用.
		bool	uic_flag	= a_uic_flag;

		bool	anime_now	= false;

		// Same rule as the two panels: init and disable end only once no animation is running.
		switch(m_LayoutScreen.GetContMainState(ref anime_now))
		{
			case LayoutScreen.ContMainState.InitNow:
				if(anime_now == false)
				{
					m_LayoutScreen.SetContMainState_EndInit();
				}
				break;

			case LayoutScreen.ContMainState.DisableNow:
				if(anime_now == false)
				{
					m_LayoutScreen.SetContMainState_EndDisable();
				}
				break;

			case LayoutScreen.ContMainState.DispNow:
				break;
		}

		m_LayoutScreen.ContMain(uic_flag, true);
	}
	//-----------------------------------
	// リソースのイベント.
	public bool CollectorEventCallBack(
		string	a_eventname,
		long	a_value
	)
	{
		return true;
	}
	//-----------------------------------
	public void SetLayer(
		Render2DManager.eLayer		a_layer
	)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}
	public void SetDisp_SetOpenAnime(
	)
	{
		// Starts the open animation built in InitStart; poll SetDisp_IsAnime until it returns
		// false.
		m_LayoutScreen.OpenCloseAnime_Open();
	}
	public void SetDisp_SetCloseAnime(
	)
	{
		// Starts the close animation; SetDisp_IsAnime reports when it has finished.
		m_LayoutScreen.OpenCloseAnime_Close();
	}
	public bool SetDisp_IsAnime(
	)
	{
		return m_LayoutScreen.OpenCloseAnime_IsAnime();
	}
	/// <summary>
	/// The root screen's SetDisp() is called whatever a_disp is, so only the inner dialog turns off
	/// when a_disp is false. a_data_listindex passes through to choose the m_CatalogList entry.
	/// </summary>
	public void SetDisp(
		bool		a_disp,
		int			a_data_listindex
	)
	{
		// 自分を表示.
		if(m_LayoutScreen.SetDisp() == false)
		{
		}
		else
		{
		}

		if(m_LayoutData_Window != null)
		{
			// The connect point is enabled before the dialog is filled; it exists only after
			// InitStart, so InitStart must come before SetDisp.
			m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
			m_LayoutData_Window.SetDisp(a_disp, a_data_listindex);
		}
	}
}
