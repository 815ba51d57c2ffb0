/*
 * Runs one cell of a paged list of weapon and character slots: it builds the cell's layout parts,
 * fills them from the shared work-data entry chosen by page and position, and turns touches on the
 * cell into panel-swap or leader-move drags. The owner constructs it, calls InitStart, polls
 * IsInitNow, then binds or unbinds data with SetDisp_Item and calls ContMain each frame to run
 * input and finish any pending weapon-icon load. Drag state lives in the shared OrganizeWorkData,
 * so each cell reads and writes the same m_Change fields, and the cell under the finger claims
 * itself as drop target. Taps and drag starts go out through the
 * IOrganizeLayoutDataNewViewListItemSet callback, and item-collector events can lock the buttons
 * and turn dragging off.
 */
using System;


/// <summary>
/// One instance per visible cell; it owns its LayoutScreen and the views created on it, but shares
/// the work data with the owner.
/// </summary>
public class OrganizeLayoutDataNewViewListItemSet : IComDispLayoutDataInterface
{
	// クラス名称定義
	public const string	s_MyClassName				= "OrganizeLayoutDataNewViewListItemSet";

	// 親クラスの情報
	private LayoutScreen							m_LayoutScreen;

	// コールバック情報
	private IOrganizeLayoutDataNewViewListItemSet	m_CallBack;

	// ワークデータ
	private OrganizeTool.OrganizeWorkData			m_WorkData;

	// 親クラスの情報
	OrganizeLayoutDataNewViewListMenu				m_Parent;

	// パラメータ
	private int										m_ParentIndex = -1;

	// ドラッグシステムの有効フラグ
	private bool									m_DragSystem_Panel				= false;
	/// <summary>
	/// Both drag flags stay off until InitStart turns them on; item-collector lock events clear
	/// them again, and only the leader flag can be turned back on by an event.
	/// </summary>
	private bool									m_DragSystem_Leader				= false;

	// ﾚｲｱｳﾄ情報
	private LayoutSwfView							m_Bg_SSSSS_Layout_SwfView		= null;
	/// <summary>
	/// Five back animations, one per rarity tier; SetDisp_Item enables one of them, or none.
	/// </summary>
	private LayoutSwfView							m_Bg_SSSS_Layout_SwfView		= null;
	private LayoutSwfView							m_Bg_SSS_Layout_SwfView			= null;
	private LayoutSwfView							m_Bg_SS_Layout_SwfView			= null;
	private LayoutSwfView							m_Bg_S_Layout_SwfView			= null;
	private LayoutImageView							m_Bg2_LayoutImageView			= null;
	/// <summary>
	/// Five rarity frames plus a character frame, switched by SetDisp_Item the same way as the back
	/// animations.
	/// </summary>
	private LayoutAbsolute							m_Waku_SSSSS_LayoutAbsolute		= null;
	private LayoutAbsolute							m_Waku_SSSS_LayoutAbsolute		= null;
	private LayoutAbsolute							m_Waku_SSS_LayoutAbsolute		= null;
	private LayoutAbsolute							m_Waku_SS_LayoutAbsolute		= null;
	private LayoutAbsolute							m_Waku_S_LayoutAbsolute			= null;
	private LayoutAbsolute							m_Waku_Chara_LayoutAbsolute		= null;
	private LayoutTextView							m_Attack_LayoutTextView			= null;
	private LayoutTextView							m_Hp_LayoutTextView				= null;
	private LayoutSwfView							m_Bar_1_SwfView					= null;
	private LayoutSwfView							m_Bar_2_SwfView					= null;
	private LayoutTextView							m_Name_1_LayoutTextView			= null;
	private LayoutTextView							m_Name_2_LayoutTextView			= null;
	private LayoutTextView							m_Value_1_LayoutTextView		= null;
	private LayoutTextView							m_Value_2_LayoutTextView		= null;
	private LayoutImageButton						m_Info_LayoutImageButton		= null;
	private LayoutImageButton						m_Equip_LayoutImageButton		= null;

	/// <summary>
	/// The whole-cell button is the tap target for Req_Select and also the hit area and
	/// drag-distance gauge for both drag kinds, the leader drag included.
	/// </summary>
	private LayoutImageButton						m_ListItem_LayoutImageButton	= null;

	/// <summary>
	/// Shows the weapon cost; SetDisp_Item sets the number and hides it when the weapon image
	/// number is 0 or less.
	/// </summary>
	private LayoutImageNumber						m_Cost_LayoutImageNumber		= null;

	/// <summary>
	/// Seven star images, indices 0 to 6; SetDisp_Item enables stars 0 through the weapon rarity.
	/// </summary>
	private LayoutImageView[]						m_Star_LayoutImageView			= null;
	private LayoutImageView							m_Type_LayoutImageView			= null;
	private LayoutImageView							m_TypeMini_LayoutImageView		= null;
	private LayoutImageView							m_WeaponIcon_LayoutImageView	= null;
	private LayoutImageView							m_CharaIcon_LayoutImageView		= null;
	private LayoutImageView							m_LeaderIcon_LayoutImageView	= null;

	//	オリジナルデータ情報
	private int										m_OrganizeData_PageIndex		= -1;
	/// <summary>
	/// -1 in both means no data is bound; the touch code then starts no drag and a finished icon
	/// load is not placed.
	/// </summary>
	private int										m_OrganizeData_Position			= -1;

	// アセットバンドル
	private DataReferenceAssetBundle.LoadItem		m_AssetBundle_LoadItem			= null;

	/// <summary>
	/// Picks the loop label pair for the five back animations in InitStart; values 0 to 4 call
	/// SetLabel_Loop(n, n + 5), and any other value makes no call.
	/// </summary>
	private int										m_AnimeType						= -1;

	// 基本処理
	public	OrganizeLayoutDataNewViewListItemSet(OrganizeTool.OrganizeWorkData				a_workdata,
												 OrganizeLayoutDataNewViewListMenu			a_parent,
												 int										a_index, 
												 IOrganizeLayoutDataNewViewListItemSet		a_callback,
												 Render2DManager.eLayer						a_layer,
												 LayoutItemCollector						a_layoutitemcollector,
												 Layout2TouchManager						a_touchmanager,
												 int										a_animetype)
	{
		// The work data is shared with the owner and the other cells and holds all drag state and
		// the weapon-icon texture cache.
		m_WorkData		= a_workdata;
		m_Parent		= a_parent;
		// The index is used only in this cell's button names and by GetParentIndex; the data slot
		// is bound later through SetDisp_Item.
		m_ParentIndex	= a_index;

		// 作業変数の開放
		InitSetFinishClear();

		// 基本システム
		m_LayoutScreen	= new LayoutScreen(GetType().FullName, a_touchmanager);
		// The view fields are still null here; the parts are created only in InitStart.
		m_LayoutScreen.SetLayer(a_layer);

		// コールバック情報の登録
		m_CallBack		= a_callback;

		// アイテムコレクターの登録
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);

		// アニメのZオーダーマップ登録番号
		m_AnimeType		= a_animetype;
	}

	// ワーク変数の開放
	private	void	InitSetFinishClear()
	{
		//	オリジナルデータ情報
		m_OrganizeData_PageIndex		= -1;
		// Clearing the binding means a released cell reports no page or position to later touch or
		// load checks.
		m_OrganizeData_Position			= -1;

		// ドラッグシステムの有効フラグ
		m_DragSystem_Panel				= false;
		m_DragSystem_Leader				= false;

		// ﾚｲｱｳﾄ情報
		InstanceDeleter.SetFinish(ref m_Bg_SSSSS_Layout_SwfView);
		InstanceDeleter.SetFinish(ref m_Bg_SSSS_Layout_SwfView);
		InstanceDeleter.SetFinish(ref m_Bg_SSS_Layout_SwfView);
		InstanceDeleter.SetFinish(ref m_Bg_SS_Layout_SwfView);
		InstanceDeleter.SetFinish(ref m_Bg_S_Layout_SwfView);
		InstanceDeleter.SetFinish(ref m_Bg2_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Waku_SSSSS_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Waku_SSSS_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Waku_SSS_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Waku_SS_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Waku_S_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Waku_Chara_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Attack_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Hp_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Bar_1_SwfView);
		InstanceDeleter.SetFinish(ref m_Bar_2_SwfView);
		InstanceDeleter.SetFinish(ref m_Name_1_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Name_2_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Value_1_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Value_2_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Info_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Equip_LayoutImageButton);
		
		InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);

		InstanceDeleter.SetFinish(ref m_Cost_LayoutImageNumber);

		InstanceDeleter.SetFinish(ref m_Star_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Type_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_TypeMini_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_WeaponIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_CharaIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_LeaderIcon_LayoutImageView);

		// アセットバンドル
		m_AssetBundle_LoadItem			= null;
	}

	//	管理情報要求
	public	LayoutScreen	GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	// 開放要求
	public	void			SetFinish()
	{
		// The view fields are released afterwards, so SetDisp_Item and the touch path in ContMain
		// need a new InitStart before they run again.
		m_LayoutScreen.SetFinish();

		// ワーク変数の開放
		InitSetFinishClear();
	}

	// 入力受付可能
	public	void			SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}

	// 強制的にイベント発生禁止チェック
	public void		SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	// 取得要求
	public	int				GetParentIndex()
	{
		return m_ParentIndex;
	}

	// セットアップ要求
	public	void			InitStart()
	{
		// ワーク変数の開放
		InitSetFinishClear();

		// 基本システム
		m_LayoutScreen.InitStart("orga_fr_layout",											// ファイル名(拡張子を抜いた物を指定する。).
								new string[2] { "orga_pack", "common_unit_pack" },			// SWF名(専用のＳＷＦパッケージを登録したときのみ、パッケージ名を登録する。入らないときは、null).
								new string[2] { "orga_pack_uvlist", "common_unit_pack_uvlist" },	// UVリスト名(専用のＵＶリストを作成したときのみ、ファイル名を登録する。入らないときは、NULL).
								LayoutScreen.GuiType.Off);								// GuiType.Off(通常のＧＵＩ)/GuiType.On(特殊なＧＵＩの時のみ）.

		// オリジナルデータ情報
		m_OrganizeData_PageIndex		= -1;
		// Any earlier binding is dropped on rebuild; SetDisp_Item supplies the next one.
		m_OrganizeData_Position			= -1;

		// ドラッグシステムの有効フラグ
		m_DragSystem_Panel				= true;
		// Dragging is on from the start of each setup, even if a lock event had turned it off
		// before.
		m_DragSystem_Leader				= true;

		// ﾚｲｱｳﾄ情報の取得
		m_Bg_SSSSS_Layout_SwfView			= m_LayoutScreen.CreateLayoutSwfView(null, null, null, "orga_fr_back_dia", "ORGA_FR_BACK_DIA", false, typeof(nsORGA.orga_anm_data.eORGA_ANM_DATA), nsORGA.orga_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_ORGA_SWF_PACK);
		switch (m_AnimeType)
		{
			case 0:	m_Bg_SSSSS_Layout_SwfView.SetLabel_Loop(0, 5);			break;
			case 1:	m_Bg_SSSSS_Layout_SwfView.SetLabel_Loop(1, 6);			break;
			case 2:	m_Bg_SSSSS_Layout_SwfView.SetLabel_Loop(2, 7);			break;
			case 3:	m_Bg_SSSSS_Layout_SwfView.SetLabel_Loop(3, 8);			break;
			case 4:	m_Bg_SSSSS_Layout_SwfView.SetLabel_Loop(4, 9);			break;
		}

		m_Bg_SSSS_Layout_SwfView		= m_LayoutScreen.CreateLayoutSwfView(null, null, null, "orga_fr_back_pla", "ORGA_FR_BACK_PLA", false, typeof(nsORGA.orga_anm_data.eORGA_ANM_DATA), nsORGA.orga_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_ORGA_SWF_PACK);
		switch (m_AnimeType)
		{
			case 0:	m_Bg_SSSS_Layout_SwfView.SetLabel_Loop(0, 5);			break;
			case 1:	m_Bg_SSSS_Layout_SwfView.SetLabel_Loop(1, 6);			break;
			case 2:	m_Bg_SSSS_Layout_SwfView.SetLabel_Loop(2, 7);			break;
			case 3:	m_Bg_SSSS_Layout_SwfView.SetLabel_Loop(3, 8);			break;
			case 4:	m_Bg_SSSS_Layout_SwfView.SetLabel_Loop(4, 9);			break;
		}

		m_Bg_SSS_Layout_SwfView			= m_LayoutScreen.CreateLayoutSwfView(null, null, null, "orga_fr_back_gol", "ORGA_FR_BACK_GOL", false, typeof(nsORGA.orga_anm_data.eORGA_ANM_DATA), nsORGA.orga_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_ORGA_SWF_PACK);
		switch (m_AnimeType)
		{
			case 0:	m_Bg_SSS_Layout_SwfView.SetLabel_Loop(0, 5);			break;
			case 1:	m_Bg_SSS_Layout_SwfView.SetLabel_Loop(1, 6);			break;
			case 2:	m_Bg_SSS_Layout_SwfView.SetLabel_Loop(2, 7);			break;
			case 3:	m_Bg_SSS_Layout_SwfView.SetLabel_Loop(3, 8);			break;
			case 4:	m_Bg_SSS_Layout_SwfView.SetLabel_Loop(4, 9);			break;
		}

		m_Bg_SS_Layout_SwfView			= m_LayoutScreen.CreateLayoutSwfView(null, null, null, "orga_fr_back_sil", "ORGA_FR_BACK_SIL", false, typeof(nsORGA.orga_anm_data.eORGA_ANM_DATA), nsORGA.orga_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_ORGA_SWF_PACK);
		switch (m_AnimeType)
		{
			case 0:	m_Bg_SS_Layout_SwfView.SetLabel_Loop(0, 5);			break;
			case 1:	m_Bg_SS_Layout_SwfView.SetLabel_Loop(1, 6);			break;
			case 2:	m_Bg_SS_Layout_SwfView.SetLabel_Loop(2, 7);			break;
			case 3:	m_Bg_SS_Layout_SwfView.SetLabel_Loop(3, 8);			break;
			case 4:	m_Bg_SS_Layout_SwfView.SetLabel_Loop(4, 9);			break;
		}

		m_Bg_S_Layout_SwfView			= m_LayoutScreen.CreateLayoutSwfView(null, null, null, "orga_fr_back_bro", "ORGA_FR_BACK_BRO", false, typeof(nsORGA.orga_anm_data.eORGA_ANM_DATA), nsORGA.orga_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_ORGA_SWF_PACK);
		switch (m_AnimeType)
		{
			case 0:	m_Bg_S_Layout_SwfView.SetLabel_Loop(0, 5);			break;
			case 1:	m_Bg_S_Layout_SwfView.SetLabel_Loop(1, 6);			break;
			case 2:	m_Bg_S_Layout_SwfView.SetLabel_Loop(2, 7);			break;
			case 3:	m_Bg_S_Layout_SwfView.SetLabel_Loop(3, 8);			break;
			case 4:	m_Bg_S_Layout_SwfView.SetLabel_Loop(4, 9);			break;
		}

		// The second background takes a UV index from SetDisp_Item: the rarity for weapons, 10 for
		// a character without a weapon.
		m_Bg2_LayoutImageView			= m_LayoutScreen.CreateLayoutImageView(null, null, null, "parts_orga_ch_back", true);
		m_Waku_SSSSS_LayoutAbsolute		= m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "parts_fr_dia", true);
		m_Waku_SSSS_LayoutAbsolute		= m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "parts_fr_pla", true);
		m_Waku_SSS_LayoutAbsolute		= m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "parts_fr_gol", true);
		m_Waku_SS_LayoutAbsolute		= m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "parts_fr_sil", true);
		m_Waku_S_LayoutAbsolute			= m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "parts_fr_bro", true);
		m_Waku_Chara_LayoutAbsolute		= m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "parts_fr_sol", true);
		m_Attack_LayoutTextView			= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_orga_fr_atk", true);	
		m_Hp_LayoutTextView				= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_orga_fr_str", true);
		// Two progress bars share one symbol; SetDisp_Item drives them with the weapon and
		// character experience percentages.
		m_Bar_1_SwfView					= m_LayoutScreen.CreateLayoutSwfView(null, null, null, "common_unit_bar_wp", "COMMON_UNIT_BAR", true, typeof(nsCOMMON_UNIT.common_unit_anm_data.eCOMMON_UNIT_ANM_DATA), nsCOMMON_UNIT.common_unit_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_UNIT_SWF_PACK);
		m_Bar_2_SwfView					= m_LayoutScreen.CreateLayoutSwfView(null, null, null, "common_unit_bar_skill", "COMMON_UNIT_BAR", true, typeof(nsCOMMON_UNIT.common_unit_anm_data.eCOMMON_UNIT_ANM_DATA), nsCOMMON_UNIT.common_unit_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_UNIT_SWF_PACK);
		m_Name_1_LayoutTextView			= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_orga_fr_wp_name", true);	
		m_Name_2_LayoutTextView			= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_orga_fr_skill_name", true);
		m_Value_1_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_orga_fr_wp", true);	
		m_Value_2_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_orga_fr_skill", true);
		// Each button's id and collector key carry m_ParentIndex, so index 3 gives INFO_3 and
		// OrganizeLayoutDataNewViewListItemSet.3.InfoButton, keeping cells apart for the item
		// collector.
		m_Info_LayoutImageButton		= m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_orga_info", "btn", true, cbButtonInfo, new CallBackSoundData(ComSound.eSeList.YES), ("INFO_" + m_ParentIndex.ToString()));
		m_Info_LayoutImageButton.SetDragLimit_ScrollItem();
		m_Info_LayoutImageButton.RegToLayoutItemCollector("OrganizeLayoutDataNewViewListItemSet." + m_ParentIndex.ToString() + ".InfoButton");
		m_Equip_LayoutImageButton		= m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_orga_equip", "btn", true, cbButtonEquip, new CallBackSoundData(ComSound.eSeList.YES), ("EQUIP_" + m_ParentIndex.ToString()));
		m_Equip_LayoutImageButton.SetDragLimit_ScrollItem();
		m_Equip_LayoutImageButton.RegToLayoutItemCollector("OrganizeLayoutDataNewViewListItemSet." + m_ParentIndex.ToString() + ".EquipButton");
		m_ListItem_LayoutImageButton	= m_LayoutScreen.CreateLayoutImageButton(null, null, null, "btn_orga_fr", true, cbButtonListItem, new CallBackSoundData(ComSound.eSeList.YES), ("LISTITEM_" + m_ParentIndex.ToString()));
		m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();
		m_ListItem_LayoutImageButton.RegToLayoutItemCollector("OrganizeLayoutDataNewViewListItemSet." + m_ParentIndex.ToString() + ".ListItemButton");

		// The cost number draws with four digit parts and the glyph set from the static texture
		// package.
		m_Cost_LayoutImageNumber		= m_LayoutScreen.CreateLayoutImageNumber(null, null, null, new string[4] { "common_unit_fig_1", "common_unit_fig_2", "common_unit_fig_3", "common_unit_fig_4" }, StaticTexturePackage.GetLayoutUvTextureData("common_unit_fig_x"), false);

		// The array length follows this name list, so the star loops in SetDisp_Item cover seven
		// entries.
		string[] StarNameList			= { "icon_common_unit_star_1", "icon_common_unit_star_2", "icon_common_unit_star_3", "icon_common_unit_star_4", "icon_common_unit_star_5", "icon_common_unit_star_6", "icon_common_unit_star_7" };
		m_Star_LayoutImageView			= new LayoutImageView[StarNameList.Length];
		for(int i = 0;i < m_Star_LayoutImageView.Length;i++)
		{
			m_Star_LayoutImageView[i]	= m_LayoutScreen.CreateLayoutImageView(null, null, null, StarNameList[i], true);
		}
		m_Type_LayoutImageView			= m_LayoutScreen.CreateLayoutImageView(null, null, null, "icon_common_unit_kind", true);
		m_TypeMini_LayoutImageView		= m_LayoutScreen.CreateLayoutImageView(null, null, null, "icon_common_unit_kind_s", true);

		// These two parts get their real textures from SetDisp_Item or, for the weapon, from a
		// finished asset load in ContMain.
		m_WeaponIcon_LayoutImageView	= m_LayoutScreen.CreateLayoutImageView(null, null, null, "dummy_orga_aegis", true);
		m_CharaIcon_LayoutImageView		= m_LayoutScreen.CreateLayoutImageView(null, null, null, "dummy_orga_ch", true);
		// The leader icon is also the hit area that starts a leader drag in ContMain.
		m_LeaderIcon_LayoutImageView	= m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_orga_lead", false);

		// アセットバンドル
		m_AssetBundle_LoadItem			= null;
	}

	//	初期化中かどうかの確認
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	// ディスエーブル開始
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	//	ディスエーブル中かどうかの確認
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	//	更新(極力使用しないこと。)
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
		return;
	}

	//	更新
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;
		bool busy_flag	= false;

		// GetContMainState fills busy_flag, which the InitNow and DisableNow branches read to know
		// when the transition effect has finished.
		switch(m_LayoutScreen.GetContMainState(ref busy_flag))
		{
			case LayoutScreen.ContMainState.InitNow:	// 初期化中
			{
				if (busy_flag == false)
				{	// 初期化演出が終わった
					m_LayoutScreen.SetContMainState_EndInit();
				}
			}
			break;
			case LayoutScreen.ContMainState.DisableNow:	// ディスエーブル中
			{
				if (busy_flag == false)
				{	// ディスエーブル演出が終わった
					m_LayoutScreen.SetContMainState_EndDisable();
				}
			}
			break;
			case LayoutScreen.ContMainState.DispNow:	// ディスプレイ中
			{
				// The touch code compares against the shared work data, so when several cells run
				// it only the cell that matches the recorded source or lies under the cursor acts.
				MyTouchInfo myTouchInfo = new MyTouchInfo();
				GameInput.eTouchType touchType = GameInput.GetTouchType(out myTouchInfo.x, out myTouchInfo.y);

				// On touch start a cell can claim a drag source; the leader check runs first and
				// sets m_Change_Type to 2, so the panel check, which needs m_Change_Type below 0,
				// is skipped for a touch on the leader icon.
				if(touchType == GameInput.eTouchType.INPUT_START)
				{
					// 凸部ボタンの有効確認
					if (m_DragSystem_Leader && m_WorkData.m_Change_Type < 0 &&
						m_LeaderIcon_LayoutImageView.IsHitCheck(myTouchInfo) && (m_WorkData.m_Current_PageIndex == m_OrganizeData_PageIndex) &&
						m_WorkData.m_Change1_Now == false && m_WorkData.m_Change2_Now == false && m_LayoutScreen.IsInput() && m_OrganizeData_Position >= 0)
					{
						// Type 2 marks a leader drag; it is only a claim until the finger moves
						// far enough in the drag step below.
						m_WorkData.m_Change_Type = 2;

						float x_pos, y_pos;
						float x_size, y_size;
						m_LeaderIcon_LayoutImageView.GetDrawPos(out x_pos, out y_pos);
						m_LeaderIcon_LayoutImageView.GetDrawWidth(out x_size, out y_size);
						// The grab offset is clamped to 0..size on each axis: with the icon at x
						// 100 and 40 wide, a touch at 90 gives 0, at 125 gives 25 and at 150 gives
						// 40.
						float x_ofs = myTouchInfo.x - x_pos;
						float y_ofs = myTouchInfo.y - y_pos;
						if (x_ofs <= 0.0f)
						{
							x_ofs = 0.0f;
						}
						else if (x_ofs >= x_size)
						{
							x_ofs = x_size;
						}
						if (y_ofs <= 0.0f)
						{
							y_ofs = 0.0f;
						}
						else if (y_ofs >= y_size)
						{
							y_ofs = y_size;
						}
						// The source slot recorded here is what the drag-start step compares with
						// this cell's page and position.
						m_WorkData.m_Change2_A_PageIndex	= m_OrganizeData_PageIndex;
						m_WorkData.m_Change2_A_Position		= m_OrganizeData_Position;
						m_WorkData.m_Change2_Offset_X		= x_ofs;
						m_WorkData.m_Change2_Offset_Y		= y_ofs;
					}

					// パネルボタンの有効確認
					if (m_DragSystem_Panel && m_WorkData.m_Change_Type < 0 &&
						m_ListItem_LayoutImageButton.CursorOverCheck(myTouchInfo) && (m_WorkData.m_Current_PageIndex == m_OrganizeData_PageIndex) &&
						m_WorkData.m_Change1_Now == false && m_WorkData.m_Change2_Now == false && m_LayoutScreen.IsInput() && m_OrganizeData_Position >= 0)
					{
						// Type 1 marks a panel drag, claimed on the whole-cell button under the
						// same conditions as the leader drag.
						m_WorkData.m_Change_Type = 1;

						float x_pos, y_pos;
						float x_size, y_size;
						m_ListItem_LayoutImageButton.GetDrawPos(out x_pos, out y_pos);
						m_ListItem_LayoutImageButton.GetDrawWidth(out x_size, out y_size);
						// Same clamp as for the leader icon, against the whole-cell button's drawn
						// rectangle.
						float x_ofs = myTouchInfo.x - x_pos;
						float y_ofs = myTouchInfo.y - y_pos;
						if (x_ofs <= 0.0f)
						{
							x_ofs = 0.0f;
						}
						else if (x_ofs >= x_size)
						{
							x_ofs = x_size;
						}
						if (y_ofs <= 0.0f)
						{
							y_ofs = 0.0f;
						}
						else if (y_ofs >= y_size)
						{
							y_ofs = y_size;
						}
						// These Change1 source fields pick which cell runs the panel drag-start
						// step.
						m_WorkData.m_Change1_A_PageIndex	= m_OrganizeData_PageIndex;
						m_WorkData.m_Change1_A_Position		= m_OrganizeData_Position;
						m_WorkData.m_Change1_Offset_X		= x_ofs;
						m_WorkData.m_Change1_Offset_Y		= y_ofs;
					}
				}
				else if(touchType == GameInput.eTouchType.INPUT_KEEP || touchType == GameInput.eTouchType.INPUT_NOW || touchType == GameInput.eTouchType.INPUT_DRG)
				{
					//	凸部のドラッグ開始確認
					if ((m_WorkData.m_Change2_A_PageIndex == m_OrganizeData_PageIndex) && (m_WorkData.m_Change2_A_Position == m_OrganizeData_Position) &&
						m_WorkData.m_Change2_Now == false && m_DragSystem_Leader && m_WorkData.m_Change_Type == 2)
					{
						// ドラッグ開始の距離か、確認
						m_ListItem_LayoutImageButton.SetDragLimit(50.0f);

						// SetDragLimit(50) arms a distance limit, and CheckDragX2Value returning
						// false is what starts the exchange; until then the touch stays a claim
						// and the buttons can still fire.
						if (m_ListItem_LayoutImageButton.CheckDragX2Value() == false)
						{	// ドラッグ交換開始
							// With m_Change2_Now set this block stops repeating, and every cell
							// sharing the work data refuses new drags and button callbacks.
							m_WorkData.m_Change2_Now	= true;

							// -1 clears the distance limit once the exchange has started.
							m_ListItem_LayoutImageButton.SetDragLimit(-1.0f);

							// コール時間を短縮する為に、ドラッグ処理と同時にお願いする。変更されたなら、コールバックを呼出すこと
							m_WorkData.m_Change2_B_PageIndex		= -1;
							m_WorkData.m_Change2_B_Position		= -1;
							m_WorkData.m_Change2_Target_Position	= -1;
							m_WorkData.m_Change2_Target_PageIndex	= -1;
							// The B and target fields are reset before Req_LeaderChangeStart, so a
							// target left from an earlier drag is not reused; cells the finger
							// passes over fill the target in.
							m_CallBack.Req_LeaderChangeStart();

							// The DRAG colour stays on the leader icon until
							// SetDisp_Change2(false) restores it.
							m_LeaderIcon_LayoutImageView.SetColor("DRAG");
						}
					}

					//	パネルのドラッグ開始確認
					if ((m_WorkData.m_Change1_A_PageIndex == m_OrganizeData_PageIndex) && (m_WorkData.m_Change1_A_Position == m_OrganizeData_Position) &&
						m_WorkData.m_Change1_Now == false && m_DragSystem_Panel && m_WorkData.m_Change_Type == 1)
					{
						// ドラッグ開始の距離か、確認
						m_ListItem_LayoutImageButton.SetDragLimit(50.0f);

						// The panel drag uses the same 50-unit limit on the same button as the
						// leader drag.
						if (m_ListItem_LayoutImageButton.CheckDragX2Value() == false)
						{	// ドラッグ交換開始
							// m_Change1_Now blocks new drags and button callbacks in every cell
							// sharing the work data.
							m_WorkData.m_Change1_Now	= true;

							m_ListItem_LayoutImageButton.SetDragLimit(-1.0f);

							// コール時間を短縮する為に、ドラッグ処理と同時にお願いする。変更されたなら、コールバックを呼出すこと
							m_WorkData.m_Change1_B_PageIndex		= -1;
							m_WorkData.m_Change1_B_Position		= -1;
							m_WorkData.m_Change1_Target_Position	= -1;
							m_WorkData.m_Change1_Target_PageIndex	= -1;
							// Change1 B and target fields are reset before the callback, as for
							// the leader drag.
							m_CallBack.Req_PanelChangeStart();
						}
					}

					//	凸部のドラッグ更新確認
					if (m_WorkData.m_Change2_Now)
					{
						// During a leader drag the cell under the finger writes itself as target;
						// a cell the finger has left clears the target only while it still names
						// itself, so it cannot erase a newer claim by another cell.
						if (m_ListItem_LayoutImageButton.CursorOverCheck(myTouchInfo) && m_DragSystem_Leader)
						{	// ドラッグ先に登録
							m_WorkData.m_Change2_Target_Position	= m_OrganizeData_Position;
							m_WorkData.m_Change2_Target_PageIndex	= m_OrganizeData_PageIndex;
						}
						else
						{	// ドラッグ先を解除
							if (m_WorkData.m_Change2_Target_Position == m_OrganizeData_Position && m_WorkData.m_Change2_Target_PageIndex == m_OrganizeData_PageIndex)
							{
								m_WorkData.m_Change2_Target_Position	= -1;
								m_WorkData.m_Change2_Target_PageIndex	= -1;
							}
						}
					}

					//	パネルのドラッグ更新確認
					if (m_WorkData.m_Change1_Now)
					{
						// Same target rule for a panel drag, gated by the panel flag.
						if (m_ListItem_LayoutImageButton.CursorOverCheck(myTouchInfo) && m_DragSystem_Panel)
						{	// ドラッグ先に登録
							m_WorkData.m_Change1_Target_Position	= m_OrganizeData_Position;
							m_WorkData.m_Change1_Target_PageIndex	= m_OrganizeData_PageIndex;
						}
						else
						{	// ドラッグ先を解除
							if (m_WorkData.m_Change1_Target_Position == m_OrganizeData_Position && m_WorkData.m_Change1_Target_PageIndex == m_OrganizeData_PageIndex)
							{
								m_WorkData.m_Change1_Target_Position	= -1;
								m_WorkData.m_Change1_Target_PageIndex	= -1;
							}
						}

						// A cell tints itself WHITEGRAY only when both target fields name it: with
						// target page 1, position 2, the cell bound to page 1 position 2 turns
						// gray, while page 0 position 2 stays plain.
						if (m_WorkData.m_Change1_Target_Position == m_OrganizeData_Position)
						{
							if (m_WorkData.m_Change1_Target_PageIndex == m_OrganizeData_PageIndex)
							{
								m_ListItem_LayoutImageButton.SetColor("WHITEGRAY");
							}
							else
							{
								m_ListItem_LayoutImageButton.SetColor(null);
							}
						}
						else
						{
							m_ListItem_LayoutImageButton.SetColor(null);
						}
					}
				}
				else
				{	// ドラッグ処理の解除（きつい処理だが、ここしか解除しようがない）
					// Any touch type other than start, keep, now or drag clears the claim; nothing
					// in this class sets m_Change1_Now or m_Change2_Now back to false.
					m_WorkData.m_Change_Type = -1;
				}
			}
			break;
		}

		// 武器アセットバンドルの依頼処理
		if (m_AssetBundle_LoadItem != null)
		{
			// Any result other than None ends the request. Only Success places an icon.
			// On failure the icon simply stays disabled, because Set_ErrorPageRequest(false) asked
			// for no error page.
			if (m_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
			{
				if (m_AssetBundle_LoadItem.Get_Result() == DataReferenceAssetBundle.eResult.Success)
				{
					// The asset is fetched by the load item's asset name; a null TextureChain
					// leaves the icon hidden.
					UnityEngine.Object fileData = AssetBundleData.InitData(m_AssetBundle_LoadItem.GetAssetName(), null);

					TextureChain tex = TextureChain.CreateTextureChain(fileData);
					// SetDisp_Item(false) may have reset the binding while the load was pending,
					// so page and position are checked before indexing the list.
					if (tex != null && m_OrganizeData_PageIndex >= 0 && m_OrganizeData_Position >= 0)
					{
						LayoutParam_WeaponAndChara	logicparam = m_WorkData.m_OrganizeDataList[m_OrganizeData_PageIndex][m_OrganizeData_Position].m_Param_WAC;
						if (logicparam != null)
						{
							TexUVData	uvtex	= new TexUVData();
							// The icon region starts at 0.0078125 on both axes and spans 0.796875
							// by 0.984375, so it ends at 0.8046875 across and 0.9921875 down.
							uvtex.u				= 0.0078125f;
							uvtex.v				= 0.0078125f;
							uvtex.width			= 0.796875f;
							uvtex.height		= 0.984375f;
							// The texture is cached in the shared m_WeaponIcon_Texture under the
							// weapon image number, so later binds on any cell find it with IsExist
							// and need no load.
							m_WorkData.m_WeaponIcon_Texture.AddItem((int)logicparam.m_Weapon_ImageDataNo, uvtex, tex, tex.width, tex.height, "dummy");

							// 管理に登録
							m_WeaponIcon_LayoutImageView.SetEnable(true);
							m_WeaponIcon_LayoutImageView.SetUvTexture(m_WorkData.m_WeaponIcon_Texture, logicparam.m_Weapon_ImageDataNo, true);
						}
					}
				}
				// The request is dropped after any final result, so a failed load is tried again
				// only when SetDisp_Item binds data again.
				m_AssetBundle_LoadItem			= null;
			}
		}

		// The screen's own update runs last, after this frame's drag and icon changes.
		m_LayoutScreen.ContMain(uic_flag);
		return;
	}

	// アイテムコレクター
	public		bool	CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Lock events grey out Info and Equip, put the whole-cell button in non-gray lock mode and
		// switch off both drag kinds.
		if (a_eventname == "GetCommand_01_01_280_A_GrayLock")
		{
			m_ListItem_LayoutImageButton.SetNoGrayLockMode(true);
			m_Info_LayoutImageButton.SetGrayLockMode(true);
			m_Equip_LayoutImageButton.SetGrayLockMode(true);
			m_DragSystem_Leader			= false;
			m_DragSystem_Panel			= false;
		}
		else if (a_eventname == "GetCommand_01_01_280_C_GrayLock")
		{
			if (m_OrganizeData_PageIndex == 0 && m_OrganizeData_Position == 3)
			{
				m_ListItem_LayoutImageButton.SetNoGrayLockMode(true);
				m_Info_LayoutImageButton.SetGrayLockMode(true);
				m_Equip_LayoutImageButton.SetGrayLockMode(true);
			}
			else
			{
				m_ListItem_LayoutImageButton.SetNoGrayLockMode(true);
				m_Info_LayoutImageButton.SetGrayLockMode(true);
				m_Equip_LayoutImageButton.SetGrayLockMode(true);
			}
			m_DragSystem_Leader			= false;
			m_DragSystem_Panel			= false;
		}
		else if (a_eventname == "GetCommand_01_01_280_XXX_GrayLock")
		{
			m_ListItem_LayoutImageButton.SetNoGrayLockMode(true);
			m_Info_LayoutImageButton.SetGrayLockMode(true);
			m_Equip_LayoutImageButton.SetGrayLockMode(true);
			m_DragSystem_Leader			= false;
			m_DragSystem_Panel			= false;
		}
		else if (a_eventname == "GetCommand_01_01_280_XXX_DragStart")
		{
			// DragStart turns on only leader drag; panel drag stays off after a lock event until
			// InitStart runs again.
			m_DragSystem_Leader			= true;
		}
		else if (a_eventname == "GetCommand_01_01_280_XXX_DragEnd")
		{
			m_DragSystem_Leader			= false;
		}
		// Every event name, known or not, returns true.
		return true;
	}
	
	// レイヤーを変更する
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer);
	}

	// 表示を切り替える
	public	void	SetDisp_Change1(bool a_start)
	{
		// Only the end of a panel exchange is handled: false removes the WHITEGRAY target tint and
		// true changes nothing.
		if (a_start == false)
		{	// 元の色に戻す
			m_ListItem_LayoutImageButton.SetColor(null);
		}
	}

	// 表示を切り替える
	public	void	SetDisp_Change2(bool a_start)
	{
		// Only the end of a leader exchange is handled: false removes the DRAG colour from the
		// leader icon.
		if (a_start == false)
		{	// 元の色に戻す
			m_LeaderIcon_LayoutImageView.SetColor(null);
		}
	}

	// データ更新
	public	void	SetDisp_Item(bool a_disp, int a_data_position, int a_data_pageindex)
	{
		// ﾚｲｱｳﾄの表示要求
		if(a_disp == false)
		{	// 表示をOff
			// The screen is hidden, and the binding is reset at the end, which stops this cell
			// from starting drags or placing loaded icons.
			m_LayoutScreen.SetDispOff();
		}
		else if(m_LayoutScreen.SetDisp() == false)
		{
		}

		if (a_disp)
		{
			// オリジナルデータ情報
			m_OrganizeData_PageIndex		= a_data_pageindex;
			// The page and position index m_OrganizeDataList and m_LeaderPosition directly with no
			// range check, so they must name an existing entry.
			m_OrganizeData_Position			= a_data_position;

			LayoutParam_WeaponAndChara	logicparam	= m_WorkData.m_OrganizeDataList[m_OrganizeData_PageIndex][m_OrganizeData_Position].m_Param_WAC;
			// A slot with neither a weapon nor a character save id counts as empty and is drawn
			// like a null entry.
			if(logicparam.m_WeaponSaveId < 0 && logicparam.m_CharaSaveId < 0)
			{	// 無効
				logicparam = null;
			}

			// レアリティの枠を計算する。
			if (logicparam != null)
			{
				// Rarity picks one back animation and frame: 0 or less uses S, 1 SS, 2 to 4 SSS, 5
				// SSSS, 6 or more SSSSS; rarity 3, for example, enables only the SSS animation and
				// frame and plays that loop.
				if (logicparam.m_WeaponSaveId >= 0)
				{
					if (logicparam.m_Weapon_Rarity <= 0)
					{
						m_Bg_S_Layout_SwfView.SetEnable(true);
						m_Bg_SS_Layout_SwfView.SetEnable(false);
						m_Bg_SSS_Layout_SwfView.SetEnable(false);
						m_Bg_SSSS_Layout_SwfView.SetEnable(false);
						m_Bg_SSSSS_Layout_SwfView.SetEnable(false);
						m_Waku_S_LayoutAbsolute.SetEnable(true);
						m_Waku_SS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSSS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSSSS_LayoutAbsolute.SetEnable(false);
						m_Waku_Chara_LayoutAbsolute.SetEnable(false);
						m_Bg_S_Layout_SwfView.Play_Loop();
						m_Bg2_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_orga_ch_back_xxx"), logicparam.m_Weapon_Rarity, true);
					}
					else if (logicparam.m_Weapon_Rarity == 1)
					{
						m_Bg_S_Layout_SwfView.SetEnable(false);
						m_Bg_SS_Layout_SwfView.SetEnable(true);
						m_Bg_SSS_Layout_SwfView.SetEnable(false);
						m_Bg_SSSS_Layout_SwfView.SetEnable(false);
						m_Bg_SSSSS_Layout_SwfView.SetEnable(false);
						m_Waku_S_LayoutAbsolute.SetEnable(false);
						m_Waku_SS_LayoutAbsolute.SetEnable(true);
						m_Waku_SSS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSSS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSSSS_LayoutAbsolute.SetEnable(false);
						m_Waku_Chara_LayoutAbsolute.SetEnable(false);
						m_Bg_SS_Layout_SwfView.Play_Loop();
						m_Bg2_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_orga_ch_back_xxx"), logicparam.m_Weapon_Rarity, true);
					}
					else if (logicparam.m_Weapon_Rarity == 2 || logicparam.m_Weapon_Rarity == 3 || logicparam.m_Weapon_Rarity == 4)
					{
						m_Bg_S_Layout_SwfView.SetEnable(false);
						m_Bg_SS_Layout_SwfView.SetEnable(false);
						m_Bg_SSS_Layout_SwfView.SetEnable(true);
						m_Bg_SSSS_Layout_SwfView.SetEnable(false);
						m_Bg_SSSSS_Layout_SwfView.SetEnable(false);
						m_Waku_S_LayoutAbsolute.SetEnable(false);
						m_Waku_SS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSS_LayoutAbsolute.SetEnable(true);
						m_Waku_SSSS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSSSS_LayoutAbsolute.SetEnable(false);
						m_Waku_Chara_LayoutAbsolute.SetEnable(false);
						m_Bg_SSS_Layout_SwfView.Play_Loop();
						m_Bg2_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_orga_ch_back_xxx"), logicparam.m_Weapon_Rarity, true);
					}
					else if (logicparam.m_Weapon_Rarity == 5)
					{
						m_Bg_S_Layout_SwfView.SetEnable(false);
						m_Bg_SS_Layout_SwfView.SetEnable(false);
						m_Bg_SSS_Layout_SwfView.SetEnable(false);
						m_Bg_SSSS_Layout_SwfView.SetEnable(true);
						m_Bg_SSSSS_Layout_SwfView.SetEnable(false);
						m_Waku_S_LayoutAbsolute.SetEnable(false);
						m_Waku_SS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSSS_LayoutAbsolute.SetEnable(true);
						m_Waku_SSSSS_LayoutAbsolute.SetEnable(false);
						m_Waku_Chara_LayoutAbsolute.SetEnable(false);
						m_Bg_SSSS_Layout_SwfView.Play_Loop();
						m_Bg2_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_orga_ch_back_xxx"), logicparam.m_Weapon_Rarity, true);
					}
					else if (logicparam.m_Weapon_Rarity >= 6)
					{
						m_Bg_S_Layout_SwfView.SetEnable(false);
						m_Bg_SS_Layout_SwfView.SetEnable(false);
						m_Bg_SSS_Layout_SwfView.SetEnable(false);
						m_Bg_SSSS_Layout_SwfView.SetEnable(false);
						m_Bg_SSSSS_Layout_SwfView.SetEnable(true);
						m_Waku_S_LayoutAbsolute.SetEnable(false);
						m_Waku_SS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSSS_LayoutAbsolute.SetEnable(false);
						m_Waku_SSSSS_LayoutAbsolute.SetEnable(true);
						m_Waku_Chara_LayoutAbsolute.SetEnable(false);
						m_Bg_SSSSS_Layout_SwfView.Play_Loop();
						m_Bg2_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_orga_ch_back_xxx"), logicparam.m_Weapon_Rarity, true);
					}
				}
				else
				{
					// A character without a weapon shows no back animation, the S frame with the
					// character frame, and second-background index 10.
					m_Bg_S_Layout_SwfView.SetEnable(false);
					m_Bg_SS_Layout_SwfView.SetEnable(false);
					m_Bg_SSS_Layout_SwfView.SetEnable(false);
					m_Bg_SSSS_Layout_SwfView.SetEnable(false);
					m_Bg_SSSSS_Layout_SwfView.SetEnable(false);
					m_Waku_S_LayoutAbsolute.SetEnable(true);
					m_Waku_SS_LayoutAbsolute.SetEnable(false);
					m_Waku_SSS_LayoutAbsolute.SetEnable(false);
					m_Waku_SSSS_LayoutAbsolute.SetEnable(false);
					m_Waku_SSSSS_LayoutAbsolute.SetEnable(false);
					m_Waku_Chara_LayoutAbsolute.SetEnable(true);
					m_Bg2_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_orga_ch_back_xxx"), 10L, true);
				}
			}
			else
			{
				// An empty slot shows only the character frame and hides the second background.
				m_Bg_S_Layout_SwfView.SetEnable(false);
				m_Bg_SS_Layout_SwfView.SetEnable(false);
				m_Bg_SSS_Layout_SwfView.SetEnable(false);
				m_Bg_SSSS_Layout_SwfView.SetEnable(false);
				m_Bg_SSSSS_Layout_SwfView.SetEnable(false);
				m_Waku_S_LayoutAbsolute.SetEnable(false);
				m_Waku_SS_LayoutAbsolute.SetEnable(false);
				m_Waku_SSS_LayoutAbsolute.SetEnable(false);
				m_Waku_SSSS_LayoutAbsolute.SetEnable(false);
				m_Waku_SSSSS_LayoutAbsolute.SetEnable(false);
				m_Waku_Chara_LayoutAbsolute.SetEnable(true);
				m_Bg2_LayoutImageView.SetEnable(false);
			}

			// 武器の攻撃値
			if (logicparam != null)
			{
				// Attack and HP text depend on the weapon save id alone, so a character-only slot
				// hides them.
				if (logicparam.m_WeaponSaveId >= 0)
				{
					m_Attack_LayoutTextView.SetEnable(true);
					m_Attack_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponAttack", logicparam.m_Weapon_Attack);
				}
				else
				{
					m_Attack_LayoutTextView.SetEnable(false);
				}
			}
			else
			{
				m_Attack_LayoutTextView.SetEnable(false);
			}

			// 武器の体力値
			if (logicparam != null)
			{
				if (logicparam.m_WeaponSaveId >= 0)
				{
					m_Hp_LayoutTextView.SetEnable(true);
					m_Hp_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponHp", logicparam.m_Weapon_Hp);
				}
				else
				{
					m_Hp_LayoutTextView.SetEnable(false);
				}
			}
			else
			{
				m_Hp_LayoutTextView.SetEnable(false);
			}

			if (logicparam != null)
			{
				if (logicparam.m_WeaponSaveId >= 0)
				{
					if (m_Bar_1_SwfView != null)
					{
						// The bar plays the weapon experience percentage; the weapon name line
						// also carries the rank point.
						m_Bar_1_SwfView.Play_Per(logicparam.m_Weapon_ExpPer);
					}
					m_Name_1_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponName", logicparam.m_Weapon_Name, logicparam.m_Weapon_RankPoint);
					m_Name_1_LayoutTextView.SetEnable(true);
					m_Value_1_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponLevel", logicparam.m_Weapon_Level);
					m_Value_1_LayoutTextView.SetEnable(true);

					// Level text turns RED once the level reaches or passes the max, e.g. level 80
					// of max 80; otherwise the colour is reset.
					if (logicparam.m_Weapon_Level >= logicparam.m_Weapon_MaxLevel)
					{
						m_Value_1_LayoutTextView.SetColor("RED");
					}
					else
					{
						m_Value_1_LayoutTextView.SetColor(null);
					}
				}
				else
				{
					if (m_Bar_1_SwfView != null)
					{
						m_Bar_1_SwfView.SetEnable(false);
					}
					m_Name_1_LayoutTextView.SetEnable(false);
					m_Value_1_LayoutTextView.SetEnable(false);
				}
				// The character line works like the weapon line, keyed on the character save id.
				if (logicparam.m_CharaSaveId >= 0)
				{
					if (m_Bar_2_SwfView != null)
					{
						m_Bar_2_SwfView.Play_Per(logicparam.m_Chara_ExpPer);
					}
					m_Name_2_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_CharaName", logicparam.m_Chara_Name);
					m_Name_2_LayoutTextView.SetEnable(true);
					m_Value_2_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_CharaLevel", logicparam.m_Chara_Level);
					m_Value_2_LayoutTextView.SetEnable(true);

					if (logicparam.m_Chara_Level >= logicparam.m_Chara_MaxLevel)
					{
						m_Value_2_LayoutTextView.SetColor("RED");
					}
					else
					{
						m_Value_2_LayoutTextView.SetColor(null);
					}
				}
				else
				{
					if (m_Bar_2_SwfView != null)
					{
						m_Bar_2_SwfView.SetEnable(false);
					}
					m_Name_2_LayoutTextView.SetEnable(false);
					m_Value_2_LayoutTextView.SetEnable(false);
				}
			}
			else
			{
				if (m_Bar_1_SwfView != null)
				{
					m_Bar_1_SwfView.SetEnable(false);
				}
				if (m_Bar_2_SwfView != null)
				{
					m_Bar_2_SwfView.SetEnable(false);
				}
				m_Name_1_LayoutTextView.SetEnable(false);
				m_Name_2_LayoutTextView.SetEnable(false);
				m_Value_1_LayoutTextView.SetEnable(false);
				m_Value_2_LayoutTextView.SetEnable(false);
			}

			// 情報ボタンの有効確認
			if (logicparam != null)
			{
				// Info is active only for a non-empty slot, while Equip and the panel button are
				// activated for every bound cell, so an empty slot can still be equipped or
				// selected.
				m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			else
			{
				m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			}

			// 装備ボタンの有効確認
			m_Equip_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);

			// パネルボタンの有効確認
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);

			// Costの有効確認＆代入
			if (logicparam != null)
			{
				// Cost and stars depend on the weapon image number being above 0, not on the
				// weapon save id.
				if (logicparam.m_Weapon_ImageDataNo > 0)
				{
					m_Cost_LayoutImageNumber.SetEnable(true);
					m_Cost_LayoutImageNumber.SetNumber(logicparam.m_Weapon_Cost);
				}
				else
				{
					m_Cost_LayoutImageNumber.SetEnable(false);
				}
			}
			else
			{
				m_Cost_LayoutImageNumber.SetEnable(false);
			}

			// 星の有効確認
			if (logicparam != null)
			{
				if (logicparam.m_Weapon_ImageDataNo > 0)
				{
					for (int i = 0; i < m_Star_LayoutImageView.Length; i++)
					{
						// Stars 0 through the rarity are shown: rarity 0 shows one star, rarity 2
						// shows three, and rarity 6 or more shows all seven.
						if (i <= logicparam.m_Weapon_Rarity)
						{
							m_Star_LayoutImageView[i].SetEnable(true);
						}
						else
						{
							m_Star_LayoutImageView[i].SetEnable(false);
						}
					}
				}
				else
				{
					for (int i = 0; i < m_Star_LayoutImageView.Length; i++)
					{
						m_Star_LayoutImageView[i].SetEnable(false);
					}
				}
			}
			else
			{
				for (int i = 0; i < m_Star_LayoutImageView.Length; i++)
				{
					m_Star_LayoutImageView[i].SetEnable(false);
				}
			}

			// カテゴリーの有効確認
			if (logicparam != null)
			{
				// The kind icon prefers the weapon's kind; the character's kind is used only when
				// there is no weapon master id.
				if (logicparam.m_WeaponMasterId >= 0)
				{
					m_Type_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_orga_unit_kind_xxx"), logicparam.m_Weapon_Kind, true);
				}
				else if (logicparam.m_CharaMasterId >= 0)
				{
					m_Type_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_orga_unit_kind_xxx"), logicparam.m_Chara_Kind, true);
				}
				else
				{
					m_Type_LayoutImageView.SetEnable(false);
				}
			}
			else
			{
				m_Type_LayoutImageView.SetEnable(false);
			}

			// カテゴリーの有効確認
			if (logicparam != null)
			{
				if (logicparam.m_WeaponMasterId >= 0)
				{
					m_TypeMini_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_s_xxx"), logicparam.m_Weapon_Kind, true);
				}
				else if (logicparam.m_CharaMasterId >= 0)
				{
					m_TypeMini_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_s_xxx"), logicparam.m_Chara_Kind, true);
				}
				else
				{
					m_TypeMini_LayoutImageView.SetEnable(false);
				}
			}
			else
			{
				m_TypeMini_LayoutImageView.SetEnable(false);
			}

			// 武器のイメージの有効確認
			m_AssetBundle_LoadItem		= null;
			// The pending load was cleared just above, so rebinding a cell drops any earlier
			// request before a new one is made.
			if (logicparam != null)
			{
				if (logicparam.m_Weapon_ImageDataNo > 0)
				{
					// A cached icon is shown at once; otherwise the icon is hidden and a texture
					// load is queued for ContMain to finish.
					if (m_WorkData.m_WeaponIcon_Texture.IsExist(logicparam.m_Weapon_ImageDataNo))
					{
						// 管理に登録
						m_WeaponIcon_LayoutImageView.SetEnable(true);
						m_WeaponIcon_LayoutImageView.SetUvTexture(m_WorkData.m_WeaponIcon_Texture, logicparam.m_Weapon_ImageDataNo, true);
					}
					else
					{
						m_WeaponIcon_LayoutImageView.SetEnable(false);

						// アセットバンドルの依頼
						string	id_name		= "org_ico_aigis" + logicparam.m_Weapon_ImageDataNo.ToString("d3") + "_pack";
						m_AssetBundle_LoadItem				= new DataReferenceAssetBundle.LoadItem();
						m_AssetBundle_LoadItem.SetParam_Texture(id_name);
						m_AssetBundle_LoadItem.Set_ErrorPageRequest(false);
					}
				}
				else
				{
					m_WeaponIcon_LayoutImageView.SetEnable(false);
				}
			}
			else
			{
				m_WeaponIcon_LayoutImageView.SetEnable(false);
			}
			// キャラのイメージの有効確認＆代入
			if (logicparam != null)
			{
				if (logicparam.m_Chara_ImageDataNo >= 0)
				{
					m_CharaIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("org_ico_chrxxxxxx"), logicparam.m_CharaMasterId, true);
				}
				else
				{
					m_CharaIcon_LayoutImageView.SetEnable(false);
				}
			}
			else
			{
				m_CharaIcon_LayoutImageView.SetEnable(false);
			}

			// 凸部の有効確認
			if (m_WorkData.m_LeaderPosition[m_OrganizeData_PageIndex] == m_OrganizeData_Position)
			{
				m_LeaderIcon_LayoutImageView.SetEnable(true);
			}
			else
			{
				m_LeaderIcon_LayoutImageView.SetEnable(false);
			}
		}
		else
		{
			// オリジナルデータ情報
			m_OrganizeData_PageIndex		= -1;
			// With page and position at -1 the checks in ContMain fail, so a hidden cell starts no
			// drag and places no icon.
			m_OrganizeData_Position			= -1;
		}
	}

	// 情報ボタン
	private	void	cbButtonInfo()
	{
		// Each button callback does nothing while either exchange runs, and otherwise reports this
		// cell's bound page and position, which are -1 on an unbound cell.
		if(m_WorkData.m_Change1_Now == false && m_WorkData.m_Change2_Now == false)
		{
			// オリジナルデータコールバック
			m_CallBack.Req_Info(m_OrganizeData_PageIndex, m_OrganizeData_Position);
		}
	}
	// 装備ボタン
	private	void	cbButtonEquip()
	{
		// Equip reports the slot even when it is empty, since SetDisp_Item keeps this button
		// active for every bound cell.
		if(m_WorkData.m_Change1_Now == false && m_WorkData.m_Change2_Now == false)
		{
			// オリジナルデータコールバック
			m_CallBack.Req_Equip(m_OrganizeData_PageIndex, m_OrganizeData_Position);
		}
	}
	// パネルボタン
	private	void	cbButtonListItem()
	{
		// A tap reaches here only when the touch did not pass the drag limit and start an
		// exchange.
		if(m_WorkData.m_Change1_Now == false && m_WorkData.m_Change2_Now == false)
		{
			// オリジナルデータコールバック
			m_CallBack.Req_Select(m_OrganizeData_PageIndex, m_OrganizeData_Position);
		}
	}
};
